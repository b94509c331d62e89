namespace EZContactBook
{
    /// <summary>
    /// A contact group, as read from the category table.
    /// </summary>
    public class Group
    {
        public int ID;
        public string Name = "";
        public bool IsBusiness;
    }
}
