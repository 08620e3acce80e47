namespace lorrevia.com.UCS.Json
{
    // The enums of the API's payloads; the JSON carries their numbers.

    /// <summary>
    /// No member is 0: BillingType is written with EmitDefaultValue false and IsRequired true.
    /// </summary>
    public enum BillingTypeCode
    {
        Sales = 1,
        Online = 2,
        Internal = 3,
        Admin = 4,
    }

    /// <summary>
    /// Default is None: JsonNodeBase writes Default where the checks ask for None.
    /// </summary>
    public enum CloudTypeCode
    {
        None = 0,
        Default = 0,
        AzurePaaS = 1,
        AzureIaaS = 2,
        AmazonEC2 = 3,
    }

    /// <summary>
    /// NotUse is None: JsonNodeBase writes NotUse where the checks ask for None.
    /// </summary>
    public enum CloudSubTypeCode
    {
        None = 0,
        NotUse = 0,
        OnPremises = 1,
        DraviriaCloud = 2,
    }

    public enum NodeTypeCode
    {
        Windows,
        Linux,
        NetworkDevice,
        SQLAzure,
    }

    public enum InstanceTypeCode
    {
        Single,
        Multi,
    }

    public enum UserRoleTypeCode
    {
        FullController,
        Controller,
        Sales,
        EnterpriseAdmin,
        NodeAdmin,
        ServiceAdmin,
        User,
    }

    public enum MessageTypeCode
    {
        Error,
        Warning,
        Information,
    }

    public enum StatusCode
    {
        Unknown,
        Good,
        Warning,
        Error,
    }

    public enum MonitorUnitCode
    {
        Percent,
        NoData,
        Int,
        Long,
        Float,
    }

    public enum MessageStatusCode
    {
        ConfirmError,
        UnconfirmError,
        ExceptedMessage,
        ExceptedConfirm,
    }

    public enum OccurrenceReasonCode
    {
        ErrorOccurred,
        ErrorRecovery,
        WarningOccurred,
        WarningRecovery,
        MessageAccept,
        SystemMessage,
    }

    public enum PhoneNotificationTypeCode
    {
        None,
        Skip_NoMember,
        Skip_Interval,
        Automatic,
        Manual,
    }

    public enum PhoneNumberStatusCode
    {
        None,
        Confirming,
        Ready,
        Reject,
    }

    public enum MonitorTypeCode
    {
        CPUBusy,
        DiskBusy,
        DiskSpace,
        PhysicalMemory,
        VirtualMemory,
        Service,
        Process,
        EndPoint_Ping,
        EndPoint_HTTP,
        EndPoint_TCPPort,
        API_AmazonEC2,
        API_AzureIaaS,
        API_AzurePaaS,
        DBSpace,
        DBQuery,
        EventLog,
        TextLog,
        Message,
        Custom,
    }

    /// <summary>
    /// The result of INISystemValues.CheckPhoneNumber: CountryCode when the settings do not allow
    /// the number's country code.
    /// </summary>
    public enum PhoneCheckResultCode
    {
        OK,
        CountryCode,
    }

    public enum KickerPlanCode
    {
        Basic = 1,
        Standard = 2,
        Premium = 3,
    }

    public enum NotificationTypeCode
    {
        Mail = 1,
        Phone = 2,
        Webhook = 3,
    }

    public enum PhoneNumberActionCode
    {
        Register = 1,
        Confirm = 2,
        Delete = 3,
    }
}
