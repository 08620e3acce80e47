using lorrevia.com.Bridge.Common;
using lorrevia.com.UCS.Common;

namespace lorrevia.com.UCS.Central
{
    /// <summary>
    /// An owner row of the central database, as the caller hands it in.
    /// </summary>
    public class TBLOwner
    {
        public string OwnerID { get; set; }
        public string OwnerCD { get; set; }
        public string OwnerName { get; set; }
        public UTCDateTime PutMessageStartTime { get; set; }
        /// <summary>
        /// MaxDateTime: no end.
        /// </summary>
        public UTCDateTime PutMessageEndTime { get; set; }
        public bool UseHeartBeatWatch { get; set; }
        public bool UseMail { get; set; }
        public bool UsePhone { get; set; }
        public bool UseKicker { get; set; }
        public SystemMessageVersionCode SystemMessageVersion { get; set; }
        public string WebGateRouteCD { get; set; }
        public string OwnerAttributeCD { get; set; }

        /// <summary>
        /// Messages are taken from the start time up to, not including, the end time.
        /// </summary>
        public bool IsEnablePutMessages
        {
            get { return TBLNode.IsWithin(PutMessageStartTime, PutMessageEndTime); }
        }

        /// <summary>
        /// The system settings' attribute of OwnerAttributeCD; null when the settings have none.
        /// </summary>
        public INIOwnerAttribute INIOwnerAttribute
        {
            get { return INISystemValues.GetInstance().GetINIOwnerAttribute(OwnerAttributeCD); }
        }
    }
}
