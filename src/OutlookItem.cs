namespace OutLookNewAddins
{
    using System.Reflection;
    using Outlook = Microsoft.Office.Interop.Outlook;

    /// <summary>
    /// Wraps any Outlook item. Items share no type, so Class is read late-bound.
    /// </summary>
    internal class OutlookItem
    {
        private object m_Item;

        public OutlookItem(object item)
        {
            m_Item = item;
        }

        public Outlook.OlObjectClass Class
        {
            get
            {
                return (Outlook.OlObjectClass)m_Item.GetType().InvokeMember("Class", BindingFlags.GetProperty, null, m_Item, null);
            }
        }
    }
}
