namespace lorrevia.com.UCS.BusinessLogic
{
    /// <summary>
    /// Whether a new owner came with a shared order (JsonPrimaryOwner_Insert_Result).
    /// </summary>
    public enum SharedOrderTypeCode
    {
        None,
        Shared,
    }
}
