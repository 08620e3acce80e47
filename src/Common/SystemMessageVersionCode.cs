namespace lorrevia.com.UCS.Common
{
    /// <summary>
    /// The version of the system messages an owner receives.
    /// </summary>
    public enum SystemMessageVersionCode
    {
        Version1 = 1,
        Version2 = 2,
    }
}
