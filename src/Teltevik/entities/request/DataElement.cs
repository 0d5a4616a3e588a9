/*
 * DataElement is a layout element holding a flat list of data items. Create sets its id, label,
 * description, items and display order together.
 */
namespace Teltevik.entities.request
{
    public class DataElement : Element
    {
        /// <summary>
        /// Empty until Create or the setter replaces it. The array passed in is stored itself, not
        /// copied.
        /// </summary>
        private DataItem[] dataItemList = new DataItem[0];

        public void Create(string id, string label, string description, DataItem[] dataItemList, int displayOrder)
        {
            Id = id;
            Label = label;
            Description = description;
            DataItemList = dataItemList;
            DisplayOrder = displayOrder;
        }

        public DataItem[] DataItemList
        {
            get { return dataItemList; }
            set { dataItemList = value; }
        }
    }
}
