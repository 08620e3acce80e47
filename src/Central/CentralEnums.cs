namespace lorrevia.com.UCS.Central
{
    // The codes of the owner database; its INT columns carry their numbers.

    /// <summary>
    /// C01002 of C01T. Unconfirm is 1000: the count queries read C01002 = 1000 as the
    /// unconfirmed messages.
    /// </summary>
    public enum ConsoleStatusTypeCode
    {
        Confirm = 0,
        Unconfirm = 1000,
        Excepted = 2000,
        ExceptedConfirm = 2001,
    }

    public enum ConsoleMessageTypeCode
    {
        Information,
        Warning,
        Error,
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

    public enum ConsoleInfoTypeCode
    {
        Analytics_CPU,
        Analytics_DiskIO,
        Analytics_DiskUsage,
        Analytics_Memory,
        Analytics_MemoryPage,
        Analytics_Service,
        Analytics_Process,
        Analytics_EP_Ping,
        Analytics_EP_HTTP,
        Analytics_EP_TCPPort,
        Analytics_API_AmazonEC2,
        Analytics_API_AzureAPIforIaaS,
        Analytics_API_AzureAPIforPaaS,
        Analytics_DBSpace,
        Analytics_DBQuery,
        Analytics_EventLog,
        Analytics_TextLog,
        Analytics_AnalyticsMessage,
        Analytics_Custom,
    }

    public enum PhoneNotificationTypeCode
    {
        None,
        Skip_NoMember,
        Skip_Interval,
        Automatic,
        Manual,
    }

    /// <summary>
    /// A node's kind, cloud and sub-type in one code (A01004 of A01T).
    /// </summary>
    public enum AllowSalesNodeTypeCode
    {
        Windows_OnPremises,
        Windows_AzurePaaS,
        Windows_AzureIaaS,
        Windows_AmazonEC2,
        Windows_DraviriaCloud,
        Linux_OnPremises,
        Linux_AzureIaaS,
        Linux_AmazonEC2,
        Linux_DraviriaCloud,
        SQLAzure,
        NetworkDevice,
    }

    public enum NodeStatusTypeCode
    {
        StatusUnknown,
        StatusNormal,
        StatusWarning,
        StatusError,
    }

    public enum MonitorStatusTypeCode
    {
        Unknown,
        Normal,
        Warning,
        Error,
    }

    public enum GraphTypeCode
    {
        PerRatio,
        Value,
    }
}
