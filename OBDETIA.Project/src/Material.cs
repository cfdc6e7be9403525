/*
 * Holds a project's material settings: the concrete grade name, unit weight, reinforcement ratio
 * and diameter, and whether the reinforcement is dense. Each setter raises a change notification
 * with the old and new values, but only when the value actually changes. GetXMLValues writes the
 * settings as a Material element, and SetXMLValues reads them back through the same setters.
 * Equals compares two materials by their XML text.
 */
namespace OBDETIA.Project
{
    using System;
    using System.Text;
    using System.Xml;

    using SellaVia.Data;

    using OBDETIA.Contracts;

    /// <summary>
    /// 材料クラス
    /// </summary>
    [Serializable]
    class Material : NotifyPropertyChanged , IMaterial
    {
        /// <summary>
        /// Holds a grade name only, not a Concrete object; SetXMLValues replaces it with an empty
        /// string when the element is missing.
        /// </summary>
        private string m_concrete = "C25/30";
        /// <summary>
        /// Defaults to false here, while SetXMLValues falls back to true when IsDenseReinforced is
        /// absent from the XML.
        /// </summary>
        private bool isDenseReinforced = false;
        private double reinforcement = 1.88;
        private double reinforcementd = 6;
        private double specweight = 25;

        /// <summary>
        /// 材料
        /// </summary>
        public Material() { }

        #region IMaterial の実装（コンクリート）
        /// <summary>
        /// コンクリート強度データベース
        /// </summary>
        public string Concrete
        {
            get
            {
                return this.m_concrete;
            }
            set
            {
                // string.Equals treats two nulls as equal, so assigning null again after null
                // raises no second notification.
                if (!string.Equals(this.Concrete, value))
                {
                    string oldValue = this.Concrete;
                    string newValue = value;

                    this.m_concrete = newValue;
                    this.firePropertyChanged("Concrete", oldValue, newValue);
                }
            }
        }
        #endregion

        /// <summary>
        /// 鉄筋の施工状態
        /// </summary>
        public bool IsDenseReinforced
        {
            get
            {
                return this.isDenseReinforced;
            }
            set
            {
                if (this.isDenseReinforced != value)
                {
                    var old = this.isDenseReinforced;
                    this.isDenseReinforced = value;

                    firePropertyChanged("IsDenseReinforced", old, isDenseReinforced);
                }
            }
        }
        /// <summary>
        /// 鉄筋コンクリートの割合
        /// </summary>
        public double Reinforcement
        {
            get
            {
                return this.reinforcement;
            }
            set
            {
                // object.Equals boxes both doubles and uses Double.Equals, so assigning NaN over
                // NaN raises no notification, unlike a plain != test.
                if (!object.Equals(this.reinforcement, value))
                {
                    double oldValue = this.Reinforcement;
                    double newValue = value;
                    reinforcement = newValue;

                    this.firePropertyChanged("Reinforcement", oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// 鉄筋径
        /// </summary>
        public double ReinforcementD
        {
            get
            {
                return this.reinforcementd;
            }
            set
            {
                if (!object.Equals(this.reinforcementd, value))
                {
                    double oldValue = this.ReinforcementD;
                    double newValue = value;
                    reinforcementd = newValue;

                    this.firePropertyChanged("ReinforcementD", oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// 単位重量ｋｎ／ｍ３
        /// </summary>
        public double SpecWeight
        {
            get
            {
                return this.specweight;
            }
            set
            {
                if (!object.Equals(this.SpecWeight, value))
                {
                    double oldValue = this.SpecWeight;
                    double newValue = value;
                    specweight = newValue;

                    this.firePropertyChanged("SpecWeight", oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// XMLファイルへの書き込みのための文字列取得
        /// </summary>
        /// <returns></returns>
        public string GetXMLValues()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<Material>");
            // A null grade leaves out the Concrete element entirely, and SetXMLValues then reads
            // it back as an empty string, not as null.
            if (this.Concrete != null) sb.Append(SellaVia.XML.ValueString("Concrete", this.Concrete));
            // Numbers and the bool are written with ToString and no format or culture argument;
            // element order does not matter to SetXMLValues, which looks up each element by name.
            sb.Append(SellaVia.XML.ValueString("SpecWeight", this.specweight.ToString()));
            sb.Append(SellaVia.XML.ValueString("Reinforcement", this.Reinforcement.ToString()));
            sb.Append(SellaVia.XML.ValueString("IsDenseReinforced", this.isDenseReinforced.ToString()));
            sb.Append(SellaVia.XML.ValueString("ReinforcementD", this.ReinforcementD.ToString()));
            sb.Append("</Material>");
            return sb.ToString();
        }
        /// <summary>
        /// XMLファイルからの読み込み用文字列の設定
        /// </summary>
        public void SetXMLValues(XmlNode xmlNode)
        {
            if (xmlNode == null) return;
            // Expects the parent of the Material element, not the element itself; if either is
            // null, the method returns with nothing changed.
            xmlNode = xmlNode.SelectSingleNode("Material");
            if (xmlNode == null) return;

            // Each value goes through its property setter, so every changed value raises its own
            // notification; missing elements fall back to 25, 1.88, true and 6.
            this.Concrete = SellaVia.XML.GetAttributes<string>(xmlNode.SelectSingleNode("Concrete"), "value", "");
            this.SpecWeight = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("SpecWeight"), "value", 25);
            this.Reinforcement = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("Reinforcement"), "value", 1.88);
            this.IsDenseReinforced = SellaVia.XML.GetAttributes<bool>(xmlNode.SelectSingleNode("IsDenseReinforced"), "value", true);
            this.ReinforcementD = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("ReinforcementD"), "value", 6);
        }

        /// <summary>
        /// 等値判定
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool Equals(IMaterial obj)
        {
            if (obj == null) return false;

            // Two materials are equal when their XML strings match exactly, so every written field
            // counts; obj must also implement IDataXMLValues or the cast throws.
            return (string.Equals(this.GetXMLValues(), ((IDataXMLValues)obj).GetXMLValues()));
        }
    }
}
