/*
 * Time is a digit item whose Create stores the value string unchanged, unlike Date and Number,
 * which reformat theirs.
 */
namespace Teltevik.entities.request
{
    public class Time : DigitItem
    {
        public void Create(string id, string label, bool readOnly, bool mandatory, string value)
        {
            Id = id;
            Label = label;
            ReadOnly = readOnly;
            Mandatory = mandatory;
            Value = value;
        }
    }
}
