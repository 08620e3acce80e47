namespace lorrevia.com.BCL.DB
{
    public enum UserRoleTypeCode
    {
        Admin,
        Controller,
        Sales,
        EnterpriseAdmin,
        NodeAdmin,
        ServiceAdmin,
        User,
    }

    public enum PhoneNumberStatusCode
    {
        None,
        Confirming,
        Ready,
        Rejected,
    }

    /// <summary>
    /// A user row of the central database, as the caller hands it in.
    /// </summary>
    public class TBLUser
    {
        public string UserID { get; set; }
        public string UserCD { get; set; }
        public string UserName { get; set; }
        public string MailAddr { get; set; }
        public UserRoleTypeCode UserRoleType { get; set; }
        public bool Enable { get; set; }
        public string Remarks { get; set; }
        public bool LoginLockout { get; set; }
        public bool AllowWebLogin { get; set; }
        public bool AllowAPI { get; set; }
        public bool AllowDTSUpload { get; set; }
        public bool AllowDTSDownload { get; set; }
        public bool UseTwoFactorAuth { get; set; }
        public bool ForceTwoFactorAuth { get; set; }
        public bool AllowViewBillingInfo { get; set; }
        public bool ReceiveCenterNotification { get; set; }
        public bool ReceiveMailNotification { get; set; }
        public string PhoneNumber { get; set; }
        public PhoneNumberStatusCode PhoneNumberStatus { get; set; }
        public string PhoneIncidentID { get; set; }
        public int CallTimeoutSeconds { get; set; }
    }
}
