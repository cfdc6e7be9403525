/*
 * Grid view model for a position's openings, plus the row view model for one opening. The list
 * side picks Position.OpeningList, makes new openings through the factory, treats both
 * Opening_List and OpeningList as a list replacement, and builds column headers from resources and
 * the current units. Each row exposes the opening's position, size and loads as text in the
 * owner's units, and passes its base point and wind flag through as they are.
 */
using OBDETIA.Contracts;
using OBDETIA.ViewModel.Resources;
using SellaVia.Measurement;

namespace OBDETIA.ViewModel
{
    /// <summary>
    /// The openings of the position (Position.OpeningList) in a grid.
    /// </summary>
    public class OpeningInputViewModel : ListInputViewModel<IOpening, OpeningViewModel>
    {
        /// <summary>
        /// Also serves as the Weight column header, so its unit symbol follows PointloadUnit.
        /// </summary>
        public string Weight_label
        {
            get { return GeneralResource.Weight + " [" + PointloadUnit.Symbol + "]"; }
        }

        public string WindLoad_label
        {
            get { return GeneralResource.windload_label; }
        }

        protected override INotifyPropertyChangedList<IOpening> List
        {
            // Null while no position is loaded.
            get { return Position != null ? Position.OpeningList : null; }
        }

        protected override IOpening createItem(IFactoryService factory)
        {
            return factory.createOpening();
        }

        protected override OpeningViewModel createRow(IOpening item)
        {
            return new OpeningViewModel(item, this);
        }

        protected override bool isListChange(string propertyName)
        {
            return propertyName == "Opening_List" || propertyName == "OpeningList";
        }

        protected override string[] DeclaredColumns
        {
            // Each declared or added name must match an OpeningViewModel property; columnHeader
            // switches on the same names.
            get { return new[] { "SpecWeight", "Weight", "Wind" }; }
        }

        protected override string[] AddedColumns
        {
            get { return new[] { "X", "Y", "B", "H", "RefPt" }; }
        }

        protected override string columnHeader(string property)
        {
            switch (property)
            {
                // Specific weight is in the distributed load unit, while Weight uses the point
                // load unit.
                case "SpecWeight": return GeneralResource.SWeight + " [" + DistributedloadUnit.Symbol + "]";
                case "Weight": return Weight_label;
                case "Wind": return WindLoad_label;
                case "RefPt": return GeneralResource.BasePt;
                // X, Y, B and H land here, so B becomes "b [" + length unit symbol + "]".
                default: return property.ToLowerInvariant() + " [" + LinearUnit.Symbol + "]";
            }
        }
    }

    /// <summary>
    /// One opening in the grid.
    /// </summary>
    public class OpeningViewModel : ItemViewModel<IOpening>
    {
        public OpeningViewModel(IOpening item, InputViewModel owner) : base(item, owner)
        {
        }

        public string X
        {
            get { return text(Item.x, Owner.LinearUnit); }
            set { parse(Item.x, Owner.LinearUnit, value); }
        }

        public string Y
        {
            get { return text(Item.y, Owner.LinearUnit); }
            set { parse(Item.y, Owner.LinearUnit, value); }
        }

        public string B
        {
            // B and H edit Item.b and Item.h in the length unit, like X and Y.
            get { return text(Item.b, Owner.LinearUnit); }
            set { parse(Item.b, Owner.LinearUnit, value); }
        }

        public string H
        {
            get { return text(Item.h, Owner.LinearUnit); }
            set { parse(Item.h, Owner.LinearUnit, value); }
        }

        public EBasePt RefPt
        {
            get { return Item.refPt; }
            set { Item.refPt = value; }
        }

        public string SpecWeight
        {
            get { return text(Item.specificweight, Owner.DistributedloadUnit); }
            set { parse(Item.specificweight, Owner.DistributedloadUnit, value); }
        }

        public string Weight
        {
            get { return text(Item.weight, Owner.PointloadUnit); }
            set { parse(Item.weight, Owner.PointloadUnit, value); }
        }

        public bool Wind
        {
            // The wind flag is passed straight through to the item.
            get { return Item.bWindload; }
            set { Item.bWindload = value; }
        }
    }
}
