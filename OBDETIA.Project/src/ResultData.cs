/*
 * Holds one set of result data and moves it in and out of two formats: input and output text,
 * validation messages, two lists of load combinations, six lists of point-load forces and six
 * flags. Binary serialization goes through the SerializationInfo constructor and GetObjectData,
 * and hand-built XML goes through GetXMLValues and SetXMLValues. LoadCombination stores a name,
 * number, rule text and load-case numbers and writes and reads its own XML fragment, which Results
 * nests inside its combination elements. Clear and SetXMLValues change the shared lists in place
 * rather than replacing them. SetXMLValues expects the node that contains the Results element that
 * GetXMLValues writes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Runtime.Serialization;

using SellaVia;
using SellaVia.Data;
using SellaVia.Measurement;

using OBDETIA.Contracts;

namespace OBDETIA.Project
{
    /// <summary>
    /// Each list field starts as an empty List, so Clear, GetXMLValues and SetXMLValues can call
    /// Count, Clear and Add without null checks, as long as no property setter assigns null.
    /// </summary>
    [Serializable]
    internal class Results : NotifyPropertyChanged, IResults
    {
        /// <summary>
        /// Plain text written and read as the Output and Input values in both formats; Clear and
        /// SetXMLValues assign these fields directly rather than through the properties.
        /// </summary>
        string output = string.Empty;
        string input = string.Empty;

        /// <summary>
        /// Kept free of repeats by AddMsg; GetObjectData saves this list but neither XML method
        /// writes or reads it, so an XML load leaves the messages as they were.
        /// </summary>
        IList<IValidationMessage> messageList = new List<IValidationMessage>();

        /// <summary>
        /// Load combinations for the two result groups; in XML each entry is written by
        /// LoadCombination.GetXMLValues and read back as a new LoadCombination.
        /// </summary>
        IList<ILoadCombination> fpaloadcombiList = new List<ILoadCombination>();
        IList<ILoadCombination> spacerboltloadcombiList = new List<ILoadCombination>();
        /// <summary>
        /// In XML only the Pointload.N entry of each item is kept, under the element name Fv for
        /// the two FPAnchor lists, Do for TL and TR, and Du for BL and BR; writing and reading both
        /// walk the elements in sequence, so list order survives.
        /// </summary>
        IList<IMeasurementProperty<Pointload>> fpanchorforcesL = new List<IMeasurementProperty<Pointload>>();
        IList<IMeasurementProperty<Pointload>> fpanchorforcesR = new List<IMeasurementProperty<Pointload>>();
        IList<IMeasurementProperty<Pointload>> spacerboltforcesTL = new List<IMeasurementProperty<Pointload>>();
        IList<IMeasurementProperty<Pointload>> spacerboltforcesTR = new List<IMeasurementProperty<Pointload>>();
        IList<IMeasurementProperty<Pointload>> spacerboltforcesBL = new List<IMeasurementProperty<Pointload>>();
        IList<IMeasurementProperty<Pointload>> spacerboltforcesBR = new List<IMeasurementProperty<Pointload>>();

        /// <summary>
        /// Relies on the field initialisers, so a new instance has empty lists, empty strings and
        /// all flags false.
        /// </summary>
        public Results() { }

        /// <summary>
        /// The keys read here must match the ones GetObjectData writes; renaming a key on only one
        /// side makes loading of saved data fail.
        /// </summary>
        protected Results(SerializationInfo info, StreamingContext context)
        {
            // These empty lists are replaced by the stored values below, and each stored value is
            // cast to List<T>, so it must have been saved as a List of that element type.
            messageList = new List<IValidationMessage>();

            fpaloadcombiList = new List<ILoadCombination>();
            spacerboltloadcombiList = new List<ILoadCombination>();
            fpanchorforcesL = new List<IMeasurementProperty<Pointload>>();
            fpanchorforcesR = new List<IMeasurementProperty<Pointload>>();
            spacerboltforcesTL = new List<IMeasurementProperty<Pointload>>();
            spacerboltforcesTR = new List<IMeasurementProperty<Pointload>>();
            spacerboltforcesBL = new List<IMeasurementProperty<Pointload>>();
            spacerboltforcesBR = new List<IMeasurementProperty<Pointload>>();

            messageList = (List<IValidationMessage>)info.GetValue("MessageList", typeof(List<IValidationMessage>));

            fpaloadcombiList = (List<ILoadCombination>)info.GetValue("OBDETIALoadCombiList", typeof(List<ILoadCombination>));
            spacerboltloadcombiList = (List<ILoadCombination>)info.GetValue("SpacerBoltLoadCombiList", typeof(List<ILoadCombination>));
            fpanchorforcesL = (List<IMeasurementProperty<Pointload>>)info.GetValue("FPAnchorForcesL", typeof(List<IMeasurementProperty<Pointload>>));
            fpanchorforcesR = (List<IMeasurementProperty<Pointload>>)info.GetValue("FPAnchorForcesR", typeof(List<IMeasurementProperty<Pointload>>));
            spacerboltforcesTL = (List<IMeasurementProperty<Pointload>>)info.GetValue("SpacerBoltForcesTL", typeof(List<IMeasurementProperty<Pointload>>));
            spacerboltforcesTR = (List<IMeasurementProperty<Pointload>>)info.GetValue("SpacerBoltForcesTR", typeof(List<IMeasurementProperty<Pointload>>));
            spacerboltforcesBL = (List<IMeasurementProperty<Pointload>>)info.GetValue("SpacerBoltForcesBL", typeof(List<IMeasurementProperty<Pointload>>));
            spacerboltforcesBR = (List<IMeasurementProperty<Pointload>>)info.GetValue("SpacerBoltForcesBR", typeof(List<IMeasurementProperty<Pointload>>));

            // Input and Output go through their setters, which assign only when the stored text
            // differs from the current field.
            Input = info.GetString("Input");
            Output = info.GetString("Output");
        }


        public IList<ILoadCombination> OBDETIALoadCombiList { get { return fpaloadcombiList; } set { fpaloadcombiList = value; } }
        public IList<ILoadCombination> SpacerBoltLoadCombiList { get { return spacerboltloadcombiList; } set { spacerboltloadcombiList = value; } }
        public IList<IMeasurementProperty<Pointload>> FPAnchorForcesL { get { return fpanchorforcesL; } set { fpanchorforcesL = value; } }
        public IList<IMeasurementProperty<Pointload>> FPAnchorForcesR { get { return fpanchorforcesR; } set { fpanchorforcesR = value; } }
        public IList<IMeasurementProperty<Pointload>> SpacerBoltForcesTL { get { return spacerboltforcesTL; } set { spacerboltforcesTL = value; } }
        public IList<IMeasurementProperty<Pointload>> SpacerBoltForcesTR { get { return spacerboltforcesTR; } set { spacerboltforcesTR = value; } }
        public IList<IMeasurementProperty<Pointload>> SpacerBoltForcesBL { get { return spacerboltforcesBL; } set { spacerboltforcesBL = value; } }
        public IList<IMeasurementProperty<Pointload>> SpacerBoltForcesBR { get { return spacerboltforcesBR; } set { spacerboltforcesBR = value; } }



        /// <summary>
        /// The setter compares with the string == operator, which is an ordinal comparison, and
        /// raises no change notification.
        /// </summary>
        public string Input
        { 
            get { return input; }
            set
            {
                if (input != value)
                {
                    input = value;
                }
            }
        }

        public string Output
        { 
            get { return output; }
            set
            {
                if (output != value)
                {
                    output = value;
                }
            }
        }

        /// <summary>
        /// Setting this replaces the list that AddMsg, both RemoveMsg overloads and Clear work on,
        /// so a null value would make those calls throw.
        /// </summary>
        public IList<IValidationMessage> MessageList
        {
            get { return messageList; }
            set { messageList = value; }
        }

        /// <summary>
        /// Only Clear resets these flags, and neither GetObjectData nor the XML methods write or
        /// read them, so a deserialized instance starts with all six false.
        /// </summary>
        bool invalidPt_FPAL = false;
        bool invalidPt_FPAR = false;
        bool invalidPt_DSTL = false;
        bool invalidPt_DSTR = false;
        bool invalidPt_DSBL = false;
        bool invalidPt_DSBR = false;

        public bool InvalidPt_FPAL { get => invalidPt_FPAL; set => invalidPt_FPAL = value; }
        public bool InvalidPt_FPAR { get => invalidPt_FPAR; set => invalidPt_FPAR = value; }
        public bool InvalidPt_DSTL { get => invalidPt_DSTL; set => invalidPt_DSTL = value; }
        public bool InvalidPt_DSTR { get => invalidPt_DSTR; set => invalidPt_DSTR = value; }
        public bool InvalidPt_DSBL { get => invalidPt_DSBL; set => invalidPt_DSBL = value; }
        public bool InvalidPt_DSBR { get => invalidPt_DSBR; set => invalidPt_DSBR = value; }

        /// <summary>
        /// Add message to the message list.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="id"></param>
        /// <param name="messageString"></param>
        public void AddMsg(EValidationMessageType type, EValidationMessageID id, string messageString)
        {
            // The message is added only when Contains finds no equal entry already in the list;
            // with a List that test uses ValidationMessage's Equals, so whether a repeat is
            // skipped depends on how that type defines equality.
            ValidationMessage message = new ValidationMessage(id, type, messageString);
            if (!messageList.Contains(message)) MessageList.Add(message);
        }

        /// <summary>
        /// Remove a message to the message list.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="id"></param>
        /// <param name="messageString"></param>
        public void RemoveMsg(EValidationMessageType type, EValidationMessageID id, string messageString)
        {
            // Removes at most one equal message; the loop breaks right after Remove because
            // changing a List while foreach walks it throws on the next step, and the foreach
            // casts each item, so the list is expected to hold only ValidationMessage objects.
            ValidationMessage message = new ValidationMessage(id, type, messageString);
            foreach (ValidationMessage mess in messageList)
            {
                if (mess.Equals(message))
                {
                    messageList.Remove(mess);
                    break;
                }
            }
        }

        /// <summary>
        /// Remove every message of this type and id, whatever its text.
        /// </summary>
        public void RemoveMsg(EValidationMessageType type, EValidationMessageID id)
        {
            // Walks from the end so that RemoveAt shifts only entries already checked: with
            // matches at indexes 0, 1 and 2 it removes 2, then 1, then 0, while a forward loop
            // would skip whatever moved into a removed slot. The enum id is compared as its int
            // value.
            for (int i = messageList.Count - 1; i >= 0; i--)
                if (messageList[i].Type == type && messageList[i].ID == (int)id) messageList.RemoveAt(i);
        }

        /// <summary>
        /// Clear the Output and message list.
        /// </summary>
        public void Clear()
        {
            // The lists are emptied in place, so a caller holding a reference to one of them sees
            // it emptied too; the flags are reset through their properties.
            output = string.Empty;
            input = string.Empty;

            messageList.Clear();

            fpaloadcombiList.Clear();
            spacerboltloadcombiList.Clear();
            fpanchorforcesL.Clear();
            fpanchorforcesR.Clear();
            spacerboltforcesTL.Clear();
            spacerboltforcesTR.Clear();
            spacerboltforcesBL.Clear();
            spacerboltforcesBR.Clear();

            InvalidPt_FPAL = false;
            InvalidPt_FPAR = false;
            InvalidPt_DSTL = false;
            InvalidPt_DSTR = false;
            InvalidPt_DSBL = false;
            InvalidPt_DSBR = false;
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Records the runtime type of this object, so the stored data names the actual class,
            // including a subclass.
            info.SetType(GetType());

            // Values are stored through the properties, so whatever list objects are currently set
            // are saved under these keys.
            info.AddValue("MessageList", MessageList);

            info.AddValue("OBDETIALoadCombiList", OBDETIALoadCombiList);
            info.AddValue("SpacerBoltLoadCombiList", SpacerBoltLoadCombiList);
            info.AddValue("FPAnchorForcesL", FPAnchorForcesL);
            info.AddValue("FPAnchorForcesR", FPAnchorForcesR);
            info.AddValue("SpacerBoltForcesTL", SpacerBoltForcesTL);
            info.AddValue("SpacerBoltForcesTR", SpacerBoltForcesTR);
            info.AddValue("SpacerBoltForcesBL", SpacerBoltForcesBL);
            info.AddValue("SpacerBoltForcesBR", SpacerBoltForcesBR);

            info.AddValue("Input", Input);
            info.AddValue("Output", Output);
        }

        /// <summary>
        /// Builds the XML by hand as one string: a Results element with Output and Input, followed
        /// by each group only when its list has entries, so an empty group leaves no element at
        /// all. SetXMLValues reads the same element names back.
        /// </summary>
        public string GetXMLValues()
        {
            // initialize string builder
            StringBuilder strBld = new StringBuilder();

            // append inital part to xml
            strBld.Append("<Results>");

            // Output
            strBld.Append(XML.ValueString("Output", output));
            // Input
            strBld.Append(XML.ValueString("Input", input));
            
            // The OBDETIA load combinations are written only when left anchor forces exist, so with an
            // empty FPAnchorForcesL the combinations are left out even if OBDETIALoadCombiList has
            // entries.
            if (fpanchorforcesL.Count > 0)
            {
                // Each combination writes its own LoadCombination element, so this wrapper holds
                // one child per entry.
                strBld.Append("<OBDETIALoadcombination>");
                for (int n = 0; n < fpaloadcombiList.Count; n++)
                {
                    // LoadCombi
                    strBld.Append(fpaloadcombiList[n].GetXMLValues());
                }
                strBld.Append("</OBDETIALoadcombination>");
            }
            
            
            if (fpanchorforcesL.Count > 0)
            {
                strBld.Append("<OBDETIAForcesL>");
                // N
                for (int n = 0; n < fpanchorforcesL.Count; n++)
                {
                    // Each force becomes an Fv element holding only its Pointload.N value,
                    // formatted with 0.##: 12.5 gives 12.5, 3.0 gives 3 and 1.236 gives 1.24. The
                    // formatting follows the current culture, so the decimal separator can differ
                    // between machines.
                    strBld.Append(XML.ValueString("Fv", fpanchorforcesL[n][Pointload.N].ToString("0.##")));
                }
                strBld.Append("</OBDETIAForcesL>");
            }

            // Gated on its own count, independently of the L list, so either side can appear
            // alone.
            if (fpanchorforcesR.Count > 0)
            {
                strBld.Append("<OBDETIAForcesR>");
                // N
                for (int n = 0; n < fpanchorforcesR.Count; n++)
                {
                    strBld.Append(XML.ValueString("Fv", fpanchorforcesR[n][Pointload.N].ToString("0.##")));
                }
                strBld.Append("</OBDETIAForcesR>");
            }

            // SetXMLValues reads the four spacer-bolt force lists only when this element is
            // present, so those forces are restored only if this combination list has entries.
            if (spacerboltloadcombiList.Count > 0)
            {
                strBld.Append("<SpacerBoltLoadCombination>");
                for (int n = 0; n < spacerboltloadcombiList.Count; n++)
                {
                    // LoadCombi
                    strBld.Append(spacerboltloadcombiList[n].GetXMLValues());
                }
                strBld.Append("</SpacerBoltLoadCombination>");
            }
            
            if (spacerboltforcesTL.Count > 0)
            {
                strBld.Append("<SpacerBoltForcesTL>");
                // N
                for (int n = 0; n < spacerboltforcesTL.Count; n++)
                {
                    // TL and TR are written as Do elements and BL and BR as Du; SetXMLValues looks
                    // for the same names for each list, so changing one side means changing the
                    // other.
                    strBld.Append(XML.ValueString("Do", spacerboltforcesTL[n][Pointload.N].ToString("0.##")));
                }
                strBld.Append("</SpacerBoltForcesTL>");
            }

            if (spacerboltforcesTR.Count > 0)
            {
                strBld.Append("<SpacerBoltForcesTR>");
                // N
                for (int n = 0; n < spacerboltforcesTR.Count; n++)
                {
                    strBld.Append(XML.ValueString("Do", spacerboltforcesTR[n][Pointload.N].ToString("0.##")));
                }
                strBld.Append("</SpacerBoltForcesTR>");
            }

            if (spacerboltforcesBL.Count > 0)
            {
                strBld.Append("<SpacerBoltForcesBL>");
                // N
                for (int n = 0; n < spacerboltforcesBL.Count; n++)
                {
                    strBld.Append(XML.ValueString("Du", spacerboltforcesBL[n][Pointload.N].ToString("0.##")));
                }
                strBld.Append("</SpacerBoltForcesBL>");
            }

            if (spacerboltforcesBR.Count > 0)
            {
                strBld.Append("<SpacerBoltForcesBR>");
                // N
                for (int n = 0; n < spacerboltforcesBR.Count; n++)
                {
                    strBld.Append(XML.ValueString("Du", spacerboltforcesBR[n][Pointload.N].ToString("0.##")));
                }
                strBld.Append("</SpacerBoltForcesBR>");
            }

            // finish
            strBld.Append("</Results>");

            // return string
            return strBld.ToString();
        }
            
        /// <summary>
        /// Takes the parent of the Results element. If the argument or its Results child is
        /// missing, the method returns before clearing anything, so the earlier data stays.
        /// </summary>
        public void SetXMLValues(XmlNode xmlNode)
        {
            if (xmlNode == null) return;
            // Load "Results" from Project Class
            xmlNode = xmlNode.SelectSingleNode("Results");
            if (xmlNode == null) return;
            // Load attributes from XML node
            output = XML.GetAttributes<string>(xmlNode.SelectSingleNode("Output"), "value", string.Empty);
            input = XML.GetAttributes<string>(xmlNode.SelectSingleNode("Input"), "value", string.Empty);


            // Recherches-Loadcombination
            fpaloadcombiList.Clear();

            // Cleared before reading so that a load replaces the earlier content instead of adding
            // to it.
            fpanchorforcesL.Clear();
            fpanchorforcesR.Clear();

            // The OBDETIA load combinations are read from this element when present. The OBDETIA
            // forces and the spacer-bolt part below are read whether or not it exists.
            XmlNode node = xmlNode.SelectSingleNode("OBDETIALoadcombination");
            if (node != null)
            {
                ILoadCombination loadcombi = null;
                // Every child node of the element, whatever its name, becomes one new
                // LoadCombination that fills itself through its own SetXMLValues.
                for (int i = 0; i < node.ChildNodes.Count; i++)
                {
                    loadcombi = new LoadCombination();
                    if (loadcombi != null)
                    {
                        loadcombi.SetXMLValues(node.ChildNodes[i]);
                        fpaloadcombiList.Add(loadcombi);
                    }
                }
            }

            {
                //OBDETIA-Forces
                XmlNodeList nodeList = null;
                // Each Fv child becomes a new force named Fv with its value stored at Pointload.N,
                // with 0 passed as fallback for the value attribute. An element with no Fv
                // children leaves the list empty.
                node = xmlNode.SelectSingleNode("OBDETIAForcesL");
                if (node != null)
                {
                    // Recherches-Horizontal
                    nodeList = node.SelectNodes("Fv");
                    if (nodeList != null && nodeList.Count > 0)
                    {
                        IMeasurementProperty<Pointload> fpaforce = null;
                        for (int j = 0; j < nodeList.Count; j++)
                        {
                            fpaforce = new MeasurementProperty<Pointload>("Fv");
                            if (fpaforce != null)
                            {
                                fpaforce[Pointload.N] = XML.GetAttributes<double>(nodeList[j], "value", 0);
                                fpanchorforcesL.Add(fpaforce);
                            }
                        }
                    }
                }

                // Same reading for the R list; it doesn't depend on whether the L element was
                // found.
                node = xmlNode.SelectSingleNode("OBDETIAForcesR");
                if (node != null)
                {
                    // Recherches-Horizontal
                    nodeList = node.SelectNodes("Fv");
                    if (nodeList != null && nodeList.Count > 0)
                    {
                        IMeasurementProperty<Pointload> fpaforce = null;
                        for (int j = 0; j < nodeList.Count; j++)
                        {
                            fpaforce = new MeasurementProperty<Pointload>("Fv");
                            if (fpaforce != null)
                            {
                                fpaforce[Pointload.N] = XML.GetAttributes<double>(nodeList[j], "value", 0);
                                fpanchorforcesR.Add(fpaforce);
                            }
                        }
                    }
                }
            }



            // SpacerBolt-Loadcombination
            SpacerBoltLoadCombiList.Clear();
            // The spacer-bolt lists are always cleared here. A
            // missing SpacerBoltLoadCombination element then leaves them empty.
            SpacerBoltForcesTL.Clear();
            SpacerBoltForcesTR.Clear();
            SpacerBoltForcesBL.Clear();
            SpacerBoltForcesBR.Clear();

            // The force elements read below are siblings of this element under Results, matching
            // the layout GetXMLValues writes, but they are looked up only inside this check.
            node = xmlNode.SelectSingleNode("SpacerBoltLoadCombination");
            if (node != null)
            {
                ILoadCombination loadcombi = null;
                for (int i = 0; i < node.ChildNodes.Count; i++)
                {
                    loadcombi = new LoadCombination();
                    if (loadcombi != null)
                    {
                        loadcombi.SetXMLValues(node.ChildNodes[i]);
                        spacerboltloadcombiList.Add(loadcombi);
                    }
                }


                // SpacerBolt
                node = xmlNode.SelectSingleNode("SpacerBoltForcesTL");
                XmlNodeList nodeList = null;
                if (node != null)
                {
                    // Vertical
                    nodeList = node.SelectNodes("Do");
                    if (nodeList != null && nodeList.Count > 0)
                    {
                        IMeasurementProperty<Pointload> spacerforce = null;
                        for (int j = 0; j < nodeList.Count; j++)
                        {
                            // Mirrors the writer: TL and TR read Do children, BL and BR read Du,
                            // and each value lands at Pointload.N with 0 as fallback.
                            spacerforce = new MeasurementProperty<Pointload>("Do");
                            if (spacerforce != null)
                            {
                                spacerforce[Pointload.N] = XML.GetAttributes<double>(nodeList[j], "value", 0);
                                spacerboltforcesTL.Add(spacerforce);
                            }
                        }
                    }
                }

                node = xmlNode.SelectSingleNode("SpacerBoltForcesTR");
                if (node != null)
                {
                    // Vertical
                    nodeList = node.SelectNodes("Do");
                    if (nodeList != null && nodeList.Count > 0)
                    {
                        IMeasurementProperty<Pointload> spacerforce = null;
                        for (int j = 0; j < nodeList.Count; j++)
                        {
                            spacerforce = new MeasurementProperty<Pointload>("Do");
                            if (spacerforce != null)
                            {
                                spacerforce[Pointload.N] = XML.GetAttributes<double>(nodeList[j], "value", 0);
                                spacerboltforcesTR.Add(spacerforce);
                            }
                        }
                    }
                }

                node = xmlNode.SelectSingleNode("SpacerBoltForcesBL");
                if (node != null)
                {
                    // Vertical
                    nodeList = node.SelectNodes("Du");
                    if (nodeList != null && nodeList.Count > 0)
                    {
                        IMeasurementProperty<Pointload> spacerforce = null;
                        for (int j = 0; j < nodeList.Count; j++)
                        {
                            spacerforce = new MeasurementProperty<Pointload>("Du");
                            if (spacerforce != null)
                            {
                                spacerforce[Pointload.N] = XML.GetAttributes<double>(nodeList[j], "value", 0);
                                spacerboltforcesBL.Add(spacerforce);
                            }
                        }
                    }
                }

                node = xmlNode.SelectSingleNode("SpacerBoltForcesBR");
                if (node != null)
                {
                    // Vertical
                    nodeList = node.SelectNodes("Du");
                    if (nodeList != null && nodeList.Count > 0)
                    {
                        IMeasurementProperty<Pointload> spacerforce = null;
                        for (int j = 0; j < nodeList.Count; j++)
                        {
                            spacerforce = new MeasurementProperty<Pointload>("Du");
                            if (spacerforce != null)
                            {
                                spacerforce[Pointload.N] = XML.GetAttributes<double>(nodeList[j], "value", 0);
                                spacerboltforcesBR.Add(spacerforce);
                            }
                        }
                    }
                }
            }
            else
            { }
        }
    }

    /// <summary>
    /// Holds a combination's name, number, rule text and load-case numbers. Results nests its XML
    /// form inside the two combination elements.
    /// </summary>
    [Serializable]
    public class LoadCombination : NotifyPropertyChanged, ILoadCombination
    {
        protected string name;
        protected int id;
        protected string rule;
        /// <summary>
        /// Starts empty so that SetXMLValues can append cases directly; the four-argument
        /// constructor replaces it with the caller's list.
        /// </summary>
        protected List<int> loadcases = new List<int>();

        public LoadCombination() { }

        /// <summary>
        /// Class to define a load combination
        /// </summary>
        /// <param name="lc"></param>
        /// <param name="no"></param>
        /// <param name="regel"></param>
        /// <param name="cases"></param>
        public LoadCombination(string lc, int no, string regel, List<int> cases)
        {
            // The cases argument is stored as given, not copied, so later changes to that list by
            // the caller show up here, and a null argument leaves Loadcases null.
            name = lc;
            id = no;
            rule = regel;
            loadcases = cases;
        }

        public List<int> Loadcases
        {
            get { return loadcases; }
            set { loadcases = value; }
        }

        public string Name
        { get { return name; } set { name = value; } }

        public int Id
        { get { return id; } set { id = value; } }

        public string Rule
        { get { return rule; } set { rule = value; } }

        /// <summary>
        /// Return Loadcombination instance as xml string.
        /// </summary>
        /// <returns></returns>
        public string GetXMLValues()
        {
            StringBuilder strB = new StringBuilder();

            // Name, Id and Rule are always written, with Id as its decimal text.
            strB.Append("<LoadCombination>");
            strB.Append(XML.ValueString("Name", name));
            strB.Append(XML.ValueString("Id", id.ToString()));
            strB.Append(XML.ValueString("Rule", rule));
            // The Loadcases wrapper is left out when there are no cases, which SetXMLValues treats
            // as nothing to read; for cases 1 and 3 it holds two Case elements with values 1 and
            // 3.
            if (loadcases.Count > 0)
            {
                strB.Append("<Loadcases>");
                for (int i = 0; i < loadcases.Count; i++)
                {
                    strB.Append(XML.ValueString("Case", loadcases[i].ToString()));
                }
                strB.Append("</Loadcases>");
            }
            strB.Append("</LoadCombination>");

            return strB.ToString();
        }

        /// <summary>
        /// Set Loadcombination isnatnce from xml node.
        /// </summary>
        /// <returns></returns>
        public void SetXMLValues(XmlNode xmlNode)
        {
            // A null node leaves the instance unchanged.
            if (xmlNode == null) return;

            // Missing Name, Id or Rule elements are read with string.Empty or 0 as the fallback
            // values.
            name = XML.GetAttributes<string>(xmlNode.SelectSingleNode("Name"), "value", string.Empty);
            id = XML.GetAttributes<int>(xmlNode.SelectSingleNode("Id"), "value", 0);
            Rule = XML.GetAttributes<string>(xmlNode.SelectSingleNode("Rule"), "value", string.Empty);

            XmlNode node = xmlNode.SelectSingleNode("Loadcases");
            // Without a Loadcases element the method stops here and leaves the current list as it
            // is.
            if (node == null) return;
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                // Each child becomes one case number, read from its value attribute with 0 as
                // fallback, and is appended to the existing list; instances created by Results
                // start with an empty list, so the list then matches the file.
                int c = XML.GetAttributes<int>(node.ChildNodes[i], "value", 0);
                loadcases.Add(c);
            }
        }
    }
}
