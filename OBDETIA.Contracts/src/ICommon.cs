/*
 * The common part of an IPosition: design code, remark and count, with change notification and a
 * typed Equals.
 */
namespace OBDETIA.Contracts
{
    public interface ICommon : System.ComponentModel.INotifyPropertyChanged, SellaVia.Data.IDataXMLValues
    {
        EDesignCode DesignCode { get; set; }
        string Remark { get; set; }
        int Count { get; set; }

        bool Equals(ICommon obj);
    }
}
