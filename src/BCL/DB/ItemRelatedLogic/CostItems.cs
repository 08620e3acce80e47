namespace lorrevia.com.BCL.DB.ItemRelatedLogic
{
    /// <summary>
    /// A cost person kept in TBLUniversalOwner.
    /// </summary>
    public class CostPersonItem
    {
        public string DepartmentName { get; set; }
        public string PersonName { get; set; }
        public string MailAddr { get; set; }
    }

    /// <summary>
    /// A cost move kept in TBLUniversalOwner.
    /// </summary>
    public class CostMoveItem
    {
        public string DepartmentName { get; set; }
        public string DestinationNumber { get; set; }
        public string CostCenterNumber { get; set; }
        public bool Disable { get; set; }
    }
}
