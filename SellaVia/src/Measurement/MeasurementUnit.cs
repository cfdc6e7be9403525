namespace SellaVia.Measurement
{
    /// <summary>
    /// A unit of measurement. Factor is the number of this unit in one base (SI) unit, e.g. 100 for cm.
    /// Units are singletons (the static fields of the quantities) and are compared by reference.
    /// </summary>
    public class MeasurementUnit
    {
        internal MeasurementUnit(string symbol, decimal factor)
        {
            Symbol = symbol;
            DecimalFactor = factor;
        }

        public string Symbol { get; private set; }

        public double Factor
        {
            get { return (double)DecimalFactor; }
        }

        /// <summary>
        /// The exact factor, used for conversion.
        /// </summary>
        internal decimal DecimalFactor { get; private set; }

        public override string ToString()
        {
            return Symbol;
        }
    }

    /// <summary>
    /// A unit of the quantity TMeasurement.
    /// </summary>
    public class MeasurementUnit<TMeasurement> : MeasurementUnit where TMeasurement : MeasurementBase
    {
        internal MeasurementUnit(string symbol, decimal factor) : base(symbol, factor)
        {
        }
    }
}
