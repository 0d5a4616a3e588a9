/*
 * One returned element's id and status, with data items and extra data items. Both lists default
 * to empty arrays.
 */
namespace Teltevik.entities.response
{
    public class ElementList
    {
        public string Id = string.Empty;
        public string Status = string.Empty;
        public DataItem[] DataItemList = new DataItem[0];
        public DataItem[] ExtraDataItemList = new DataItem[0];
    }
}
