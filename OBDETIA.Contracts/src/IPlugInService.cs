/*
 * Lists plug-ins as proxies, each giving an Id, a Name, a System.Drawing image and its IPlugIn.
 */
using SellaVia.Common;
using System.Collections.Generic;

namespace OBDETIA.Contracts
{
    public interface IPlugInProxy
    {
        string Id { get; }
        System.Drawing.Image Image { get; }
        string Name { get; }
        IPlugIn PlugIn { get; }
    }

    public interface IPlugInService : IService
    {
        List<IPlugInProxy> List { get; }
    }
}
