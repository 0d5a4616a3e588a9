/*
 * Number is a digit item with string bounds, a decimal count and a unit name. Create folds the
 * unit into the label and normalizes the decimal separator of the value.
 */
namespace Teltevik.entities.request
{
    public class Number : DigitItem
    {
        private string minValue = string.Empty;
        private string maxValue = string.Empty;
        private int decimalCount;
        private string unitName = string.Empty;

        public void Create(string id, string label, bool readOnly, bool mandatory, string maxValue, string minValue, string value, int decimalCount, string unitName)
        {
            Id = id;
            Label = label;
            // A non-empty unit is appended to the label. For example, label "Length" with unit
            // "cm" becomes "Length (cm)". A null unitName throws here.
            if (unitName.Length > 0)
            {
                Label = label + " (" + unitName + ")";
            }

            ReadOnly = readOnly;
            Mandatory = mandatory;
            MaxValue = maxValue;
            MinValue = minValue;
            // Only the value has its comma replaced with a dot, so "3,5" becomes "3.5". MinValue
            // and MaxValue are stored unchanged. A null value throws.
            Value = value.Replace(",", ".");
            DecimalCount = decimalCount;
            UnitName = unitName;
        }

        public string MinValue
        {
            get { return minValue; }
            set { minValue = value; }
        }

        public string MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; }
        }

        public int DecimalCount
        {
            get { return decimalCount; }
            set { decimalCount = value; }
        }

        public string UnitName
        {
            get { return unitName; }
            set { unitName = value; }
        }
    }
}
