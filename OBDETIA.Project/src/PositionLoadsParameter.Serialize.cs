/*
 * Persists a PositionLoads in two forms: binary serialization through ISerializable, and an XML
 * text that is built by hand and read back from an XmlNode. GetObjectData and the protected
 * constructor must use the same keys, and GetXMLValues and SetXMLValues must use the same element
 * names, so a change on one side needs the matching change on the other. The binary constructor
 * assigns every member through its property setter, so PropertyChanged handlers are hooked to the
 * restored objects. Equals compares two load sets by comparing their XML text.
 */
using OBDETIA.Contracts;
using OBDETIA.Services;
using SellaVia;
using SellaVia.Data;
using SellaVia.Measurement;
using System;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
namespace OBDETIA.Project
{
    internal partial class PositionLoads : IDataXMLValues, ISerializable
    {
        /// <summary>
        /// Defaults are created first, and each restored value then replaces its default through
        /// the setter. The setter unhooks the default's PropertyChanged handler and hooks the
        /// restored object's. The keys read here must match those written by GetObjectData.
        /// </summary>
        protected PositionLoads(SerializationInfo info, StreamingContext context)
        {
            this.HorizontalLoads = new NotifyPropertyChangedList<IPointload>();
            this.VerticalLoads = new NotifyPropertyChangedList<IPointload>();
            this.Windload = new WindLoad();
            this.Weight = new VerticalLoad();
            this.DowelFixing_1 = new NotifyPropertyChangedList<IPointload>();
            this.DowelFixing_2 = new NotifyPropertyChangedList<IPointload>();
            this.LoadType = (ELoadType)info.GetValue("LoadType", typeof(ELoadType));
            this.HorizontalLoads = (INotifyPropertyChangedList<IPointload>)info.GetValue("HorizontalLoads", typeof(INotifyPropertyChangedList<IPointload>));
            this.VerticalLoads = (INotifyPropertyChangedList<IPointload>)info.GetValue("VerticalLoads", typeof(INotifyPropertyChangedList<IPointload>));
            this.Windload = (IWindLoad)info.GetValue("Windload", typeof(IWindLoad));
            this.Weight = (IPointload)info.GetValue("WeightLoad", typeof(IPointload));
            this.DowelFixing_1 = (INotifyPropertyChangedList<IPointload>)info.GetValue("DowelFixing_1", typeof(INotifyPropertyChangedList<IPointload>));
            this.DowelFixing_2 = (INotifyPropertyChangedList<IPointload>)info.GetValue("DowelFixing_2", typeof(INotifyPropertyChangedList<IPointload>));
            this.DeadLoadFactor = info.GetDouble("DeadLoadFactor");
            this.LiveLoadFactor = info.GetDouble("LiveLoadFactor");
        }
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // SetType records the runtime type, so the formatter rebuilds the object through the
            // protected constructor of that type.
            info.SetType(this.GetType());
            info.AddValue("LoadType", this.LoadType);
            // Weight is stored under the key WeightLoad, which is the key the constructor reads
            // back.
            info.AddValue("WeightLoad", this.Weight);
            info.AddValue("HorizontalLoads", this.HorizontalLoads);
            info.AddValue("VerticalLoads", this.VerticalLoads);
            info.AddValue("Windload", this.Windload);
            info.AddValue("DowelFixing_1", this.DowelFixing_1);
            info.AddValue("DowelFixing_2", this.DowelFixing_2);
            info.AddValue("DeadLoadFactor", this.DeadLoadFactor);
            info.AddValue("LiveLoadFactor", this.LiveLoadFactor);
        }
        #region - IDataXML -
        /// <summary>
        /// Writes LoadType and both factors as value entries, then the weight wrapped in
        /// WeightLoad. Each of the four lists is written only when it holds items, and the wind
        /// load's XML is appended without a wrapper. For example, an empty horizontal list with one
        /// vertical load gives a VerticalLoads element and no HorizontalLoads element. The doubles
        /// are formatted with ToString in the current culture.
        /// </summary>
        public string GetXMLValues()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<Loads>");
            sb.Append(XML.ValueString("LoadType", m_loadType.ToString()));
            sb.Append(XML.ValueString("DeadLoadFactor", this.DeadLoadFactor.ToString()));
            sb.Append(XML.ValueString("LiveLoadFactor", this.LiveLoadFactor.ToString()));
            sb.Append("<WeightLoad>");
            sb.Append(((IDataXMLValues)m_weight).GetXMLValues());
            sb.Append("</WeightLoad>");
            if (this.m_horizontalloads.Count > 0)
            {
                sb.Append("<HorizontalLoads>");
                sb.Append(((IDataXMLValues)m_horizontalloads).GetXMLValues());
                sb.Append("</HorizontalLoads>");
            }
            if (this.m_verticalloads.Count > 0)
            {
                sb.Append("<VerticalLoads>");
                sb.Append(((IDataXMLValues)m_verticalloads).GetXMLValues());
                sb.Append("</VerticalLoads>");
            }
            sb.Append(((IDataXMLValues)m_windload).GetXMLValues());
            if (this.m_dowelfixing_1.Count > 0)
            {
                sb.Append("<DowelFixing_1>");
                sb.Append(((IDataXMLValues)m_dowelfixing_1).GetXMLValues());
                sb.Append("</DowelFixing_1>");
            }
            if (this.m_dowelfixing_2.Count > 0)
            {
                sb.Append("<DowelFixing_2>");
                sb.Append(((IDataXMLValues)m_dowelfixing_2).GetXMLValues());
                sb.Append("</DowelFixing_2>");
            }
            sb.Append("</Loads>");
            return sb.ToString();
        }
        /// <summary>
        /// Expects the node that contains a Loads element, not the Loads element itself. A null
        /// node or a missing Loads element leaves the object unchanged.
        /// </summary>
        public void SetXMLValues(XmlNode xmlNode)
        {
            if (xmlNode == null) return;
            xmlNode = xmlNode.SelectSingleNode("Loads");
            if (xmlNode == null) return;
            // Assigns the field directly and bypasses the LoadType setter, so that setter neither
            // clears the lists nor raises a LoadType change here. Wind is passed as the fallback
            // type.
            m_loadType = xmlNode.SelectSingleNode("LoadType").ParseEnum<ELoadType>("value", ELoadType.Wind);
            // The current factors are passed as fallbacks, so a missing entry keeps the existing
            // value.
            this.DeadLoadFactor = xmlNode.SelectSingleNode("DeadLoadFactor").GetAttributes<double>("value", this.DeadLoadFactor);
            this.LiveLoadFactor = xmlNode.SelectSingleNode("LiveLoadFactor").GetAttributes<double>("value", this.LiveLoadFactor);
            // Only the first WeightLoad element counts, and its first child is handed to a new
            // VerticalLoad. Without that element the current weight stays.
            XmlNodeList nodes = xmlNode.SelectNodes("WeightLoad");
            if (nodes != null && nodes.Count > 0)
            {
                XmlNode itemNode = nodes[0];
                IPointload item = new VerticalLoad();
                ((IDataXMLValues)item).SetXMLValues(itemNode.ChildNodes[0]);
                this.Weight = item;
            }
            // All four lists are emptied before reading, so an absent HorizontalLoads or
            // VerticalLoads element leaves that list empty instead of keeping its old items.
            this.m_horizontalloads.Clear();
            this.m_verticalloads.Clear();
            this.m_dowelfixing_1.Clear();
            this.m_dowelfixing_2.Clear();
            nodes = xmlNode.SelectNodes("HorizontalLoads");
            if (nodes != null && nodes.Count > 0)
            {
                XmlNode itemNode = nodes[0];
                IPointload item = null;
                // Each child element becomes one HorizontalLoad, in document order.
                for (int i = 0; i < itemNode.ChildNodes.Count; i++)
                {
                    item = new HorizontalLoad();
                    if (item != null)
                    {
                        ((IDataXMLValues)item).SetXMLValues(itemNode.ChildNodes[i]);
                        this.m_horizontalloads.Add(item);
                    }
                }
            }
            nodes = xmlNode.SelectNodes("VerticalLoads");
            if (nodes != null && nodes.Count > 0)
            {
                XmlNode itemNode = nodes[0];
                IPointload item = null;
                // Each child element becomes one VerticalLoad, in document order.
                for (int i = 0; i < itemNode.ChildNodes.Count; i++)
                {
                    item = new VerticalLoad();
                    if (item != null)
                    {
                        ((IDataXMLValues)item).SetXMLValues(itemNode.ChildNodes[i]);
                        this.m_verticalloads.Add(item);
                    }
                }
            }
            ((IDataXMLValues)this.Windload).SetXMLValues(xmlNode.SelectSingleNode("WindLoad"));
            // Before this step the existing wind load is updated in place from the WindLoad child,
            // not replaced. When DowelFixing_1 is absent, three left-based loads are added,
            // matching the public constructor. Because GetXMLValues omits an empty dowel list,
            // writing and then reading an empty list gives back three loads.
            nodes = xmlNode.SelectNodes("DowelFixing_1");
            if (nodes != null && nodes.Count > 0)
            {
                XmlNode itemNode = nodes[0];
                IPointload item = null;
                for (int i = 0; i < itemNode.ChildNodes.Count; i++)
                {
                    item = new HorizontalLoad();
                    if (item != null)
                    {
                        ((IDataXMLValues)item).SetXMLValues(itemNode.ChildNodes[i]);
                        this.m_dowelfixing_1.Add(item);
                    }
                }
            }
            else
            {
                this.DowelFixing_1.Add(new HorizontalLoad(EBasePt.Left));
                this.DowelFixing_1.Add(new HorizontalLoad(EBasePt.Left));
                this.DowelFixing_1.Add(new HorizontalLoad(EBasePt.Left));
            }
            // Same rule as DowelFixing_1, with right-based defaults.
            nodes = xmlNode.SelectNodes("DowelFixing_2");
            if (nodes != null && nodes.Count > 0)
            {
                XmlNode itemNode = nodes[0];
                IPointload item = null;
                for (int i = 0; i < itemNode.ChildNodes.Count; i++)
                {
                    item = new HorizontalLoad();
                    if (item != null)
                    {
                        ((IDataXMLValues)item).SetXMLValues(itemNode.ChildNodes[i]);
                        this.m_dowelfixing_2.Add(item);
                    }
                }
            }
            else
            {
                this.DowelFixing_2.Add(new HorizontalLoad(EBasePt.Right));
                this.DowelFixing_2.Add(new HorizontalLoad(EBasePt.Right));
                this.DowelFixing_2.Add(new HorizontalLoad(EBasePt.Right));
            }
        }
        #endregion
        #region - ILoads -
        /// <summary>
        /// Two load sets are equal when their GetXMLValues strings match exactly, so both item
        /// order and number formatting count. obj must also implement IDataXMLValues for the cast
        /// to succeed.
        /// </summary>
        public bool Equals(ILoads obj)
        {
            return (null != obj && string.Equals(this.GetXMLValues(), ((IDataXMLValues)obj).GetXMLValues()));
        }
        #endregion
    }
}
