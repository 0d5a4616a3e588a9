/*
 * Holds the settings of one request as plain properties: dates and language kept as strings, two
 * flags and an array of child elements. Create fills these and the Id, Label, Description and
 * DisplayOrder inherited from Element in one call.
 */
namespace Teltevik.entities.request
{
    public class Main : Element
    {
        private string displayDate = string.Empty;
        private string endDate = string.Empty;
        private string language = string.Empty;
        private bool multiApprovalEnabled;
        private bool fastNavigationEnabled;
        /// <summary>
        /// Starts as an empty array, so ElementList is not null unless a caller passes null to
        /// Create or the setter.
        /// </summary>
        private Element[] elementList = new Element[0];

        /// <summary>
        /// Arguments are stored unchecked through the property setters: null strings stay null, and
        /// the caller's array is kept by reference rather than copied.
        /// </summary>
        public void Create(string id, string label, string description, int displayOrder, string displayDate, string endDate, string language, bool multiApprovalEnabled, bool fastNavigationEnabled, Element[] elementList)
        {
            Id = id;
            Label = label;
            Description = description;
            DisplayOrder = displayOrder;
            DisplayDate = displayDate;
            EndDate = endDate;
            Language = language;
            MultiApprovalEnabled = multiApprovalEnabled;
            FastNavigationEnabled = fastNavigationEnabled;
            ElementList = elementList;
        }

        public string DisplayDate
        {
            get { return displayDate; }
            set { displayDate = value; }
        }

        public string EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }

        public string Language
        {
            get { return language; }
            set { language = value; }
        }

        public bool MultiApprovalEnabled
        {
            get { return multiApprovalEnabled; }
            set { multiApprovalEnabled = value; }
        }

        public bool FastNavigationEnabled
        {
            get { return fastNavigationEnabled; }
            set { fastNavigationEnabled = value; }
        }

        public Element[] ElementList
        {
            get { return elementList; }
            set { elementList = value; }
        }
    }
}
