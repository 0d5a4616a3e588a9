/*
 * One option of a choice item, made of a key, a shown value, a display order and a Selected flag.
 */
namespace Teltevik.entities.request
{
    public class KeyValuePair
    {
        private string key = string.Empty;
        private string value = string.Empty;
        /// <summary>
        /// False by default. Nothing in this class sets it.
        /// </summary>
        private bool selected;
        private int displayOrder;

        /// <summary>
        /// Create leaves Selected false. SingleSelect.Create sets it afterwards on the pair whose
        /// key matches the selected key.
        /// </summary>
        public void Create(string key, string value, int displayOrder)
        {
            Key = key;
            Value = value;
            DisplayOrder = displayOrder;
        }

        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        public int DisplayOrder
        {
            get { return displayOrder; }
            set { displayOrder = value; }
        }
    }
}
