/*
 * Carries a decimal low/high pair as event data, formats it as "low - high" and compares two
 * instances by value.
 */
using System;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    public class RangeEventArgs : EventArgs
    {
        // Fields
        private readonly decimal low = decimal.MinValue;
        private readonly decimal high = decimal.MaxValue;

        // Methods
        public RangeEventArgs(decimal low, decimal high)
        {
            this.low = low;
            this.high = high;
        }

        public override string ToString()
        {
            return string.Format("{0} - {1}", low, high);
        }

        public string ToString(int nDecimals)
        {
            // Math.Round on decimal rounds midpoints to even, so 2.5 with nDecimals 0 shows as 2;
            // nDecimals outside 0 to 28 throws.
            return string.Format("{0} - {1}", Math.Round(low, nDecimals), Math.Round(high, nDecimals));
        }

        public override int GetHashCode()
        {
            return (this.low.GetHashCode() ^ this.high.GetHashCode());
        }

        public override bool Equals(object obj)
        {
            // Requires an exact type match, so derived types never equal this one.
            if (obj == null || obj.GetType() != typeof(RangeEventArgs))
            {
                return false;
            }
            RangeEventArgs objB = (RangeEventArgs)obj;
            return ((objB.HighValue == this.HighValue) && (objB.LowValue == this.LowValue));
        }
        // Properties
        public decimal LowValue
        {
            get { return this.low; }
        }

        public decimal HighValue
        {
            get { return this.high; }
        }
    }
}
