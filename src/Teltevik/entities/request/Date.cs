/*
 * Date is a digit item whose value, and optionally its bounds, are strings. Both Create overloads
 * pass the value through ConvertDate, so a day-first date is stored year-first.
 */
namespace Teltevik.entities.request
{
    public class Date : DigitItem
    {
        private string minValue = string.Empty;
        private string maxValue = string.Empty;

        /// <summary>
        /// Reorders a day-first string of at least ten characters into year-month-day. For example,
        /// "25.12.2023" has '1' at index 3 and '2' at index 7, so it becomes "2023-12-25". An input
        /// like "2023-12-25" has '-' at index 7, so it is returned unchanged. A null input throws
        /// on Length.
        /// </summary>
        private string ConvertDate(string input)
        {
            if (input.Length >= 10 && !input.Substring(3, 1).Equals("-") && !input.Substring(7, 1).Equals("-"))
            {
                return input.Substring(6, 4) + "-" + input.Substring(3, 2) + "-" + input.Substring(0, 2);
            }
            return input;
        }

        public void Create(string id, string label, bool readOnly, bool mandatory, string maxValue, string minValue, string value)
        {
            Id = id;
            Label = label;
            ReadOnly = readOnly;
            Mandatory = mandatory;
            MaxValue = maxValue;
            MinValue = minValue;
            Value = ConvertDate(value);
        }

        /// <summary>
        /// This overload takes mandatory before readOnly, the reverse of the other overload, and
        /// leaves MinValue and MaxValue empty.
        /// </summary>
        public void Create(string id, string label, bool mandatory, bool readOnly, string dateAsXMLstring)
        {
            Id = id;
            Label = label;
            Mandatory = mandatory;
            ReadOnly = readOnly;
            Value = ConvertDate(dateAsXMLstring);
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
    }
}
