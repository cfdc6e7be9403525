/*
 * Defines a read-only contract of three strings; implementers expose getters only, so callers
 * cannot assign them.
 */
using System;

namespace OBDETIA.Contracts
{
    public interface IVarNameWrapper
    {
        string PropertyName
        {
            get;
        }

        string Name
        {
            get;
        }

        string Index
        {
            get;
        }
    }
}
