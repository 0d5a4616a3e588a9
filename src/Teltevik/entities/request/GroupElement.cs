/*
 * GroupElement nests other elements, either groups or data elements, which makes the request a
 * tree. Create sets the id, label, description, child list and display order.
 */
namespace Teltevik.entities.request
{
    public class GroupElement : Element
    {
        /// <summary>
        /// Empty by default. Create stores the caller's array itself.
        /// </summary>
        private Element[] elementList = new Element[0];

        public void Create(string id, string label, string description, Element[] elementList, int displayOrder)
        {
            Id = id;
            Label = label;
            Description = description;
            ElementList = elementList;
            DisplayOrder = displayOrder;
        }

        public Element[] ElementList
        {
            get { return elementList; }
            set { elementList = value; }
        }
    }
}
