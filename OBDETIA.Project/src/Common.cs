/*
 * Holds per-project common settings (design code, remark, count) and raises a change notification
 * carrying the old and new value whenever a setter changes one of them. The same three values are
 * written to and read back from an XML fragment rooted at a Common element. Equality compares
 * those serialized fragments, not the fields. A second class prepares the project's structure data
 * with the file extension that is opened as a project.
 */
namespace OBDETIA.Project
{
    using System;
    using System.Text;
    using System.Xml;
    using OBDETIA.Contracts;
    using OBDETIA.Services;
    using SellaVia;
    using SellaVia.Data;

    [Serializable]
    internal class Common : NotifyPropertyChanged, ICommon
    {
        #region Fields

        private EDesignCode   designCode = EDesignCode.Classic;
        private string        remark     = string.Empty;
        private int           count      = 1;

        #endregion

        #region Constructors

        public Common()
        {
        }

        #endregion

        #region Properties

        public int Count
        {
            get { return count; }
            set
            {
                // The notification fires only when the new value differs, so setting the same
                // count twice raises one event at most.
                if (!object.Equals(Count, value))
                {
                    var oldValue = Count;
                    var newValue = value;
                    
                    count = newValue;
                    firePropertyChanged(nameof(Count), oldValue, newValue);
                }
            }
        }

        public EDesignCode DesignCode
        {
            get { return designCode; }
            set
            {
                if (value != DesignCode)
                {
                    // A design code is accepted only if the design code service returns an entry
                    // for it. Otherwise the call is silently ignored: no field change and no
                    // notification.
                    var dcSvc = ApplicationServices.getService<IDesignCodeService>();

                    if (dcSvc[value] == null)
                        return;

                    var oldValue = DesignCode;
                    var newValue = value;

                    designCode = newValue;
                    firePropertyChanged(nameof(DesignCode), oldValue, newValue);
                }
            }
        }

        public string Remark
        {
            get { return remark; }
            set
            {
                if (!string.Equals(Remark, value))
                {
                    var oldValue = Remark;
                    var newValue = value;
                    
                    remark = newValue;
                    firePropertyChanged(nameof(Remark), oldValue, newValue);
                }
            }
        }
        #endregion

        #region Methods
        public bool Equals(ICommon obj)
        {
            // Two instances are equal when their XML strings match character for character, so all
            // three values must match, including the remark text exactly.
            return ((obj != null) && string.Equals(GetXMLValues(), ((IDataXMLValues)obj).GetXMLValues()));
        }

        public string GetXMLValues()
        {
            StringBuilder strb;
        
            strb = new StringBuilder();
        
            // The element order here is DesignCode, Remark, Count, and the Common element name
            // must match what SetXMLValues selects.
            strb.Append(@"<Common>");
            strb.Append(XML.ValueString(nameof(DesignCode), this.DesignCode.ToString() ));
            strb.Append(XML.ValueString(nameof(Remark), this.Remark ));
            strb.Append(XML.ValueString(nameof(Count), this.Count.ToString() ));
            strb.Append(@"</Common>");
        
            return strb.ToString();
        }

        public void SetXMLValues(XmlNode xmlNode)
        {
            if (xmlNode == null)
                return;
    
            // The node passed in is expected to be the parent of the Common element, not the
            // Common element itself.
            xmlNode = xmlNode.SelectSingleNode(@"Common");
            if (xmlNode == null)
                return;
    
            // Fields are assigned directly, bypassing the setters, so loading raises no
            // notifications and skips the design code service check. A missing DesignCode node
            // yields ADC, while a new instance starts with Classic.
            designCode = XML.ParseEnum(xmlNode.SelectSingleNode(nameof(DesignCode)), "value", EDesignCode.ADC);
            remark     = XML.GetAttributes(xmlNode.SelectSingleNode(nameof(Remark)), "value", string.Empty);
            count      = XML.GetAttributes(xmlNode.SelectSingleNode(nameof(Count)), "value", 1);
        }
        #endregion
    }

    internal sealed class OBDETIAData : StructureData
    {
        internal OBDETIAData() : base(typeof(OBDETIAData).Assembly, string.Empty)
        {
            //
            //Default file extension that will be opened as OBDETIA project.
            //
            base.DefaultFileExtension = @"OBDETIA";
        }
    }
}
