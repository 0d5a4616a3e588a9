/*
 * Unlike SingleSelect.Create, this Create stores the pairs exactly as given and marks none of them
 * selected.
 */
namespace Teltevik.entities.request
{
    public class MultiCheckbox : ChoiceItem
    {
        public void Create(string id, string label, bool mandatory, KeyValuePair[] keyValuePairList)
        {
            Id = id;
            Label = label;
            Mandatory = mandatory;
            KeyValuePairList = keyValuePairList;
        }
    }
}
