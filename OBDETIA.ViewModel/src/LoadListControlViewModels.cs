/*
 * Grid view models for a position's extra horizontal and vertical point loads. The shared abstract
 * base supplies row creation, the seven column names and their headers. Each subclass only chooses
 * which load list it shows, which factory method makes a new load and which property names signal
 * that the list was replaced. Each row reads and writes the load item directly, converting
 * coordinates and force to and from text in the owner's current units.
 */
using System.Globalization;
using OBDETIA.Contracts;
using OBDETIA.ViewModel.Resources;
using SellaVia.Measurement;

namespace OBDETIA.ViewModel
{
    /// <summary>
    /// A list of point loads in a grid: their rows and columns; the subclasses name the list.
    /// </summary>
    public abstract class PointloadListViewModel : ListInputViewModel<IPointload, PointloadViewModel>
    {
        protected override PointloadViewModel createRow(IPointload item)
        {
            return new PointloadViewModel(item, this);
        }

        protected override string[] DeclaredColumns
        {
            // Empty, so every grid column comes from AddedColumns.
            get { return new string[0]; }
        }

        protected override string[] AddedColumns
        {
            // Each name must match a PointloadViewModel property and is also the key passed to
            // header.
            get { return new[] { "X", "Y", "Z", "RefPt", "Fd", "LoadGrp", "Gamma" }; }
        }

        protected override string columnHeader(string property)
        {
            return PointloadViewModel.header(this, property);
        }
    }

    /// <summary>
    /// The extra horizontal loads of the position (Position.Loads.HorizontalLoads) in a grid.
    /// </summary>
    public class HLoadListControlViewModel : PointloadListViewModel
    {
        protected override INotifyPropertyChangedList<IPointload> List
        {
            // Null while no position is loaded.
            get { return Position != null ? Position.Loads.HorizontalLoads : null; }
        }

        protected override IPointload createItem(IFactoryService factory)
        {
            return factory.createHorizontalLoad();
        }

        protected override bool isListChange(string propertyName)
        {
            // Unlike the vertical list, this one also reacts to Loads.ListSource.
            return propertyName == "Loads.HorizontalLoads" || propertyName == "Loads.ListSource";
        }
    }

    /// <summary>
    /// The extra vertical loads of the position (Position.Loads.VerticalLoads) in a grid.
    /// </summary>
    public class VLoadListControlViewModel : PointloadListViewModel
    {
        protected override INotifyPropertyChangedList<IPointload> List
        {
            get { return Position != null ? Position.Loads.VerticalLoads : null; }
        }

        protected override IPointload createItem(IFactoryService factory)
        {
            return factory.createVerticalLoad();
        }

        protected override bool isListChange(string propertyName)
        {
            return propertyName == "Loads.VerticalLoads";
        }
    }

    /// <summary>
    /// One point load in the grid.
    /// </summary>
    public class PointloadViewModel : ItemViewModel<IPointload>
    {
        public PointloadViewModel(IPointload item, InputViewModel owner) : base(item, owner)
        {
        }

        /// <summary>
        /// Shared by both load grids. Names without a case, here X, Y and Z, fall to the default,
        /// so X becomes "x [" + length unit symbol + "]".
        /// </summary>
        internal static string header(InputViewModel owner, string property)
        {
            switch (property)
            {
                case "Fd": return "F [" + owner.PointloadUnit.Symbol + "]";
                case "RefPt": return GeneralResource.BasePt;
                case "LoadGrp": return GeneralResource.LoadGrp;
                case "Gamma": return SymbolCodes.gamma;
                default: return property.ToLowerInvariant() + " [" + owner.LinearUnit.Symbol + "]";
            }
        }

        public string Fd
        {
            get { return text(Item.Fd, Owner.PointloadUnit); }
            // The force uses the point load unit, while the coordinates below use the length unit.
            set { parse(Item.Fd, Owner.PointloadUnit, value); }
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

        public string Z
        {
            get { return text(Item.z, Owner.LinearUnit); }
            set { parse(Item.z, Owner.LinearUnit, value); }
        }

        public EBasePt RefPt
        {
            // Base point and load group are enum values written straight to the item.
            get { return Item.refPt; }
            set { Item.refPt = value; }
        }

        public ELoadGroup LoadGrp
        {
            get { return Item.loadGrp; }
            set { Item.loadGrp = value; }
        }

        public string Gamma
        {
            // Gamma is a plain factor without a unit, shown in the current culture.
            get { return Item.Gamma.ToString(CultureInfo.CurrentCulture); }
            set
            {
                double d;
                // Text that does not parse as a number is ignored, and the previous factor stays.
                if (double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out d))
                    Item.Gamma = d;
            }
        }
    }
}
