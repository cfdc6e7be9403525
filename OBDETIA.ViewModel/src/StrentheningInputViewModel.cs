/*
 * Shows the strengthenings of the current position as grid rows. StrentheningInputViewModel gives
 * its list base class what it needs: the position's list, a factory for new items, a row wrapper
 * for each item, the property names that mean the list was replaced, and the column names with
 * their headers. Each StrentheningViewModel row turns the fields of one IStrenthening into
 * editable text in the owner's length and point-load units, through the inherited text and parse
 * helpers. RefPt and RefSide pass their enum values straight through. SpecWeight is the one value
 * kept in fixed kN/m³ and parsed here directly.
 */
using System;
using System.Collections;
using System.Globalization;
using OBDETIA.Contracts;
using OBDETIA.ViewModel.Resources;
using SellaVia.Measurement;

namespace OBDETIA.ViewModel
{
    /// <summary>
    /// The strengthenings of the position (Position.StrentheningList) in a grid.
    /// </summary>
    public class StrentheningInputViewModel : ListInputViewModel<IStrenthening, StrentheningViewModel>
    {
        public string Weight_label
        {
            // The resource text followed by the current point-load unit symbol in brackets; it is
            // built on every read, so it follows the owner's unit as it is at that moment.
            get { return GeneralResource.Weight + " [" + PointloadUnit.Symbol + "]"; }
        }

        public string BaseSide_label
        {
            get { return GeneralResource.BaseSide; }
        }

        /// <summary>
        /// The sides a strengthening can lie on.
        /// </summary>
        public IEnumerable AvailableBaseSides
        {
            // Every defined EBaseSide value, in the order Enum.GetValues returns them; these are
            // the choices offered in the RefSide column.
            get { return Enum.GetValues(typeof(EBaseSide)); }
        }

        protected override INotifyPropertyChangedList<IStrenthening> List
        {
            // Null while no position is set.
            get { return Position != null ? Position.StrentheningList : null; }
        }

        protected override IStrenthening createItem(IFactoryService factory)
        {
            return factory.createStrenthening();
        }

        protected override StrentheningViewModel createRow(IStrenthening item)
        {
            return new StrentheningViewModel(item, this);
        }

        protected override bool isListChange(string propertyName)
        {
            // Either name counts as the list being replaced. The comparison is exact and
            // case-sensitive, so any other spelling is not treated as a list change.
            return propertyName == "Strenthening_List" || propertyName == "StrentheningList";
        }

        protected override string[] DeclaredColumns
        {
            // Each of these names has its own case in columnHeader.
            get { return new[] { "RefSide", "Weight" }; }
        }

        protected override string[] AddedColumns
        {
            // X, Y, B, H and D have no case of their own in columnHeader, so they get the default
            // length header; RefPt and SpecWeight are matched by name.
            get { return new[] { "X", "Y", "B", "H", "D", "RefPt", "SpecWeight" }; }
        }

        protected override string columnHeader(string property)
        {
            switch (property)
            {
                case "RefSide": return BaseSide_label;
                case "Weight": return Weight_label;
                // The unit in this header is fixed because SpecWeight is never converted to the
                // owner's units.
                case "SpecWeight": return GeneralResource.SWeight + " [kN/m³]";
                case "RefPt": return GeneralResource.BasePt;
                // The property name in lower case plus the length unit; for example "B" with a
                // unit symbol of "cm" gives "b [cm]".
                default: return property.ToLowerInvariant() + " [" + LinearUnit.Symbol + "]";
            }
        }
    }

    /// <summary>
    /// One strengthening in the grid.
    /// </summary>
    public class StrentheningViewModel : ItemViewModel<IStrenthening>
    {
        /// <summary>
        /// The owner is kept by the base class; its LinearUnit and PointloadUnit are read on every
        /// get and set below, so a unit change applies to the next read or edit.
        /// </summary>
        public StrentheningViewModel(IStrenthening item, InputViewModel owner) : base(item, owner)
        {
        }

        public string X
        {
            get { return text(Item.x, Owner.LinearUnit); }
            // The text is converted through the inherited parse helper in the owner's length unit;
            // Y, B, H and D below work the same way.
            set { parse(Item.x, Owner.LinearUnit, value); }
        }

        public string Y
        {
            get { return text(Item.y, Owner.LinearUnit); }
            set { parse(Item.y, Owner.LinearUnit, value); }
        }

        public string B
        {
            get { return text(Item.b, Owner.LinearUnit); }
            set { parse(Item.b, Owner.LinearUnit, value); }
        }

        public string H
        {
            get { return text(Item.h, Owner.LinearUnit); }
            set { parse(Item.h, Owner.LinearUnit, value); }
        }

        public string D
        {
            get { return text(Item.d, Owner.LinearUnit); }
            set { parse(Item.d, Owner.LinearUnit, value); }
        }

        public EBasePt RefPt
        {
            get { return Item.refPt; }
            // The enum value is stored as it is, with no conversion.
            set { Item.refPt = value; }
        }

        public EBaseSide RefSide
        {
            get { return Item.refSide; }
            set { Item.refSide = value; }
        }

        /// <summary>
        /// Specific weight in kN/m³.
        /// </summary>
        public string SpecWeight
        {
            // The value is written in the current culture with no unit conversion, so the same
            // culture reads it back in the setter.
            get { return Item.specificweight.ToString(CultureInfo.CurrentCulture); }
            set
            {
                double d;
                // NumberStyles.Float accepts a sign, the culture's decimal separator and an
                // exponent, but not thousands separators. With a comma as the decimal separator,
                // "7,85" gives 7.85. With a point as the decimal separator, "7,85" fails to parse,
                // and the stored weight stays as it was without any message.
                if (double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out d))
                    Item.specificweight = d;
            }
        }

        public string Weight
        {
            get { return text(Item.weight, Owner.PointloadUnit); }
            // Uses the owner's point-load unit, not the length unit used by the dimensions.
            set { parse(Item.weight, Owner.PointloadUnit, value); }
        }
    }
}
