/*
 * SingleSelect is a choice item whose Create marks the option matching the selected key before
 * storing the caller's pairs.
 */
namespace Teltevik.entities.request
{
    public class SingleSelect : ChoiceItem
    {
        public void Create(string id, string label, bool mandatory, KeyValuePair[] keyValuePairList, string selectedKey)
        {
            Id = id;
            Label = label;
            Mandatory = mandatory;
            // Only the first pair whose key equals selectedKey is marked, and the break leaves any
            // later duplicates unselected. If no key matches, none is marked. The caller's pair
            // objects are changed in place.
            for (var i = 0; i < keyValuePairList.Length; i++)
            {
                if (keyValuePairList[i].Key == selectedKey)
                {
                    keyValuePairList[i].Selected = true;
                    break;
                }
            }
            KeyValuePairList = keyValuePairList;
        }
    }
}
