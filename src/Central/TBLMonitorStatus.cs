/*
 * Data holders for the last status of each monitored resource: the base class carries the status,
 * the last heartbeat time and the monitor kind, and each subclass adds the values of one kind of
 * monitor. No class here reads or writes the database.
 */
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.UCS.Central
{
    /// <summary>
    /// The last status of one monitored resource; a subclass a kind of monitor.
    /// </summary>
    public class TBLMonitorStatus
    {
        public MonitorStatusTypeCode MonitorStatusType { get; set; }
        public UTCDateTime HeartBeatTime { get; set; }
        /// <summary>
        /// Uses the same enum as TBLConsoleInfo.ConsoleInfoType.
        /// </summary>
        public ConsoleInfoTypeCode MonitorType { get; set; }
    }

    public class TBLMonitorStatus_CPUBusy : TBLMonitorStatus
    {
        public string CPUName { get; set; }
        public int BusyPercent { get; set; }
    }

    public class TBLMonitorStatus_DiskBusy : TBLMonitorStatus
    {
        public string DriveName { get; set; }
        public int BusyPercent { get; set; }
    }

    public class TBLMonitorStatus_DiskSpace : TBLMonitorStatus
    {
        public string DriveName { get; set; }
        /// <summary>
        /// Used space is not stored; it is CapacityBytes minus FreeSpaceBytes, so 500 capacity with
        /// 100 free is 400 used.
        /// </summary>
        public long CapacityBytes { get; set; }
        public long FreeSpaceBytes { get; set; }
    }

    public class TBLMonitorStatus_PhysicalMemory : TBLMonitorStatus
    {
        public long CapacityBytes { get; set; }
        public long FreeSpaceBytes { get; set; }
    }

    public class TBLMonitorStatus_VirtualMemory : TBLMonitorStatus
    {
        public long CapacityBytes { get; set; }
        public long FreeSpaceBytes { get; set; }
    }

    public class TBLMonitorStatus_NTService : TBLMonitorStatus
    {
        public string ServiceName { get; set; }
    }

    public class TBLMonitorStatus_Process : TBLMonitorStatus
    {
        public string ProcessName { get; set; }
        public int ProcessCount { get; set; }
    }

    public class TBLMonitorStatus_Ping : TBLMonitorStatus
    {
        /// <summary>
        /// Ping, Http and TCPPort hold identical members; only the class and MonitorType tell them
        /// apart.
        /// </summary>
        public string ForDisplayEndpoint { get; set; }
        public long AverageResponseTimeMilliSeconds { get; set; }
    }

    public class TBLMonitorStatus_Http : TBLMonitorStatus
    {
        public string ForDisplayEndpoint { get; set; }
        public long AverageResponseTimeMilliSeconds { get; set; }
    }

    public class TBLMonitorStatus_TCPPort : TBLMonitorStatus
    {
        public string ForDisplayEndpoint { get; set; }
        public long AverageResponseTimeMilliSeconds { get; set; }
    }

    /// <summary>
    /// The two VM watches and AzureInstance add no members: their status is only the base's fields.
    /// </summary>
    public class TBLMonitorStatus_VMWatch_Amazon : TBLMonitorStatus
    {
    }

    public class TBLMonitorStatus_VMWatch_Azure : TBLMonitorStatus
    {
    }

    public class TBLMonitorStatus_AzureInstance : TBLMonitorStatus
    {
    }

    public class TBLMonitorStatus_DBSpace : TBLMonitorStatus
    {
        public string DBNameForDisplay { get; set; }
        /// <summary>
        /// Database space uses MaximumBytes where the disk and memory classes use CapacityBytes.
        /// </summary>
        public long MaximumBytes { get; set; }
        public long FreeSpaceBytes { get; set; }
    }

    public class TBLMonitorStatus_DBQuery : TBLMonitorStatus
    {
        public string DBNameForDisplay { get; set; }
        public string QueryCDForDisplay { get; set; }
        /// <summary>
        /// This is one response time, not an average as in the endpoint classes.
        /// </summary>
        public long ResponseTimeMilliSeconds { get; set; }
    }

    public class TBLMonitorStatus_Custom : TBLMonitorStatus
    {
        public string CustomOrderName { get; set; }
        public string CustomKeyString { get; set; }
        public GraphTypeCode GraphType { get; set; }
        /// <summary>
        /// A double, unlike the integer values of the other kinds; GraphType takes PerRatio or
        /// Value.
        /// </summary>
        public double CustomValue { get; set; }
    }
}
