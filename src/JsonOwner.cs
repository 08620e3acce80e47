/*
 * Builds JSON data-contract views of an owner and of an application owner from database rows.
 * JsonOwner copies owner settings and dates in its constructor and starts all node counts at -1.
 * Its SetStatusCount then counts nodes from A01T through their monitor rows and derives one
 * overall status from those counts. JsonAppOwner only carries identity, dates and WebGate routing
 * fields, and can be sorted with Compare. Both keep dates as local date strings and parse them
 * lazily into cached UTCDateTime values.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Data;
using System.IO;
using System.Text;
using lorrevia.com.Bridge.Common;
using lorrevia.com.Bridge.Json;
using lorrevia.com.UCS.Common;
using lorrevia.com.UCS.Central;

namespace lorrevia.com.UCS.Json
{
    [DataContract]
    public class JsonOwner : JsonBase
    {
        //
        //
        // common
        //
        public static JsonOwner GetObject(string inJsonString)
        {
            var dc = new DataContractJsonSerializer(typeof(JsonOwner));
            // UTF-16 bytes are handed to the reader, which detects that encoding itself.
            var ms = new MemoryStream(Encoding.Unicode.GetBytes(inJsonString));

            return ((JsonOwner)(dc.ReadObject(ms)));
        }

        public static string GetJsonString(JsonOwner inJsonOwner)
        {
            var dc = new DataContractJsonSerializer(typeof(JsonOwner));
            var ms = new MemoryStream();

            dc.WriteObject(ms, inJsonOwner);

            // Without this rewind ReadToEnd would start at the end of the written data and return
            // an empty string.
            ms.Position = 0;

            return ((new StreamReader(ms).ReadToEnd()));
        }
        //
        //
        // データ転送用
        //
        public JsonOwner()
        {
        }

        /// <summary>
        /// The start date is stored as a local date string; an end time equal to MaxDateTime
        /// becomes an empty EndDate, which EndDate_UTCDateTime turns back into MaxDateTime.
        /// </summary>
        public JsonOwner(TBLOwner inTBLOwner)
        {
            // Actual Owner
            OwnerID = inTBLOwner.OwnerID;
            OwnerCD = inTBLOwner.OwnerCD;
            OwnerName = inTBLOwner.OwnerName;

            StartDate = inTBLOwner.PutMessageStartTime.SaveLocalDate;
            if (inTBLOwner.PutMessageEndTime.DateTime == UTCDateTime.MaxDateTime.DateTime)
            {
                EndDate = String.Empty;
            }
            else
            {
                EndDate = inTBLOwner.PutMessageEndTime.SaveLocalDate;
            }
            UseHeartBeatWatch = inTBLOwner.UseHeartBeatWatch;
            PutMessage = inTBLOwner.IsEnablePutMessages;
            UseMail = inTBLOwner.UseMail;
            UsePhone = inTBLOwner.UsePhone;
            UseKicker = inTBLOwner.UseKicker;
            SystemMessageVersion = inTBLOwner.SystemMessageVersion;

            // Initial status value
            Status = StatusCode.Unknown;

            // Node counts and UnconfirmMessage stay -1 until SetStatusCount runs, so NodeCount
            // reads -4 before then.
            GoodNode = -1;
            WarningNode = -1;
            ErrorNode = -1;
            UnknownNode = -1;

            UnconfirmMessage = -1;
        }

        public override string GetJsonString()
        {
            return (GetJsonString(this));
        }


        [DataMember]
        public String OwnerID
        {
            get;
            set;
        }

        [DataMember]
        public String OwnerCD
        {
            get;
            set;
        }

        [DataMember]
        public string OwnerName
        {
            get;
            set;
        }

        [DataMember]
        public string StartDate
        {
            get;
            set;
        }
        /// <summary>
        /// Cache for StartDate_UTCDateTime: it is filled on first read and never cleared, so
        /// StartDate must be set before that first read for the parsed value to match it.
        /// </summary>
        UTCDateTime m_StartDate_UTCDateTime;
        [IgnoreDataMember]
        public UTCDateTime StartDate_UTCDateTime
        {
            get
            {
                if(m_StartDate_UTCDateTime == null)
                {
                    m_StartDate_UTCDateTime = new UTCDateTime(StartDate, true);
                }
                 return (m_StartDate_UTCDateTime);
            }
        }

        [DataMember]
        public string EndDate
        {
            get;
            set;
        }
        /// <summary>
        /// Cache for EndDate_UTCDateTime, filled on first read and never cleared, so it does not
        /// follow later changes to EndDate.
        /// </summary>
        UTCDateTime m_EndDate_UTCDateTime;
        [IgnoreDataMember]
        public UTCDateTime EndDate_UTCDateTime
        {
            get
            {
                if (m_EndDate_UTCDateTime == null)
                {
                    // A null or empty EndDate means no end and maps to MaxDateTime; any other
                    // string is parsed and cached like StartDate.
                    if (string.IsNullOrEmpty(EndDate))
                    {
                        m_EndDate_UTCDateTime = UTCDateTime.MaxDateTime;
                    }
                    else
                    {
                        m_EndDate_UTCDateTime = new UTCDateTime(EndDate, true);
                    }
                }
                return (m_EndDate_UTCDateTime);
            }
        }
        /// <summary>
        /// True once the end date is at or before the current time; with no EndDate it compares
        /// against MaxDateTime.
        /// </summary>
        [IgnoreDataMember]
        public Boolean Removed
        {
            get
            {
                if (EndDate_UTCDateTime.DateTime <= UTCDateTime.NowDateTime.DateTime)
                {
                    return (true);
                }
                else
                {
                    return (false);
                }
            }
        }

        [DataMember]
        public Boolean UseHeartBeatWatch
        {
            get;
            set;
        }

        [DataMember]
        public Boolean PutMessage
        {
            get;
            set;
        }

        [DataMember]
        public Boolean UseMail
        {
            get;
            set;
        }

        [DataMember]
        public Boolean UsePhone
        {
            get;
            set;
        }

        [DataMember]
        public Boolean UseKicker
        {
            get;
            set;
        }

        [DataMember]
        public SystemMessageVersionCode SystemMessageVersion
        {
            get;
            set;
        }

        [DataMember]
        public StatusCode Status
        {
            get;
            set;
        }

        /// <summary>
        /// Sum of the four node counters, not serialized: -4 before SetStatusCount and 0 when no
        /// node was found.
        /// </summary>
        [IgnoreDataMember]
        public int NodeCount
        {
            get
            {
                return (GoodNode + WarningNode + ErrorNode + UnknownNode);
            }
        }

        [DataMember]
        public int GoodNode
        {
            get;
            set;
        }

        [DataMember]
        public int WarningNode
        {
            get;
            set;
        }

        [DataMember]
        public int ErrorNode
        {
            get;
            set;
        }

        [DataMember]
        public int UnknownNode
        {
            get;
            set;
        }

        [DataMember]
        public int UnconfirmMessage
        {
            get;
            set;
        }

        /// <summary>
        /// Counters are zeroed first, then every A01T row whose A01802 column compares greater than
        /// the current time, formatted with milliseconds and quoted as a string, is loaded and
        /// looked up in the monitor table one at a time. Nodes without a monitor row are skipped,
        /// so NodeCount can be smaller than the number of rows loaded.
        /// </summary>
        public void SetStatusCount(UCSDBConnectOwner inUCSDBConnectOwner)
        {
            GoodNode = 0;
            WarningNode = 0;
            ErrorNode = 0;
            UnknownNode = 0;

            var tblNodes = TBLNode.GetTBLNodes(
                String.Format(
                "Select * From A01T Where A01802 > '{0}'",
                UTCDateTime.NowDateTime.SaveDateTimeWithMillisec),
                inUCSDBConnectOwner);

            // With no rows Status becomes Unknown and the method returns early, leaving
            // UnconfirmMessage at its earlier value, which is -1 right after construction.
            if (tblNodes.Length == 0)
            {
                Status = StatusCode.Unknown;
                return;
            }
            else
            {
                foreach (TBLNode tblNode in tblNodes)
                {
                    TBLMonitorNode tblMonitorNode = TBLMonitorNode.GetTBLMonitorNode(inUCSDBConnectOwner, tblNode.NodeID);

                    if (tblMonitorNode != null)
                    {
                        if (tblMonitorNode.NodeStatusType == NodeStatusTypeCode.StatusNormal)
                        {
                            GoodNode++;
                        }
                        else if (tblMonitorNode.NodeStatusType == NodeStatusTypeCode.StatusWarning)
                        {
                            WarningNode++;
                        }
                        else if (tblMonitorNode.NodeStatusType == NodeStatusTypeCode.StatusError)
                        {
                            ErrorNode++;
                        }
                        else
                        {
                            UnknownNode++;
                        }
                    }
                }
            }


            // The worst state wins: any error gives Error, else any warning gives Warning, else
            // any unknown gives Unknown, else Good. For example 5 good, 1 warning and 2 unknown
            // nodes yield Warning. If nodes exist but none has a monitor row, every count is 0 and
            // Status is Good.
            if (ErrorNode > 0)
            {
                Status = StatusCode.Error;
            }
            else if (WarningNode > 0)
            {
                Status = StatusCode.Warning;
            }
            else if (UnknownNode > 0)
            {
                Status = StatusCode.Unknown;
            }
            else
            {
                Status = StatusCode.Good;
            }

            // Unlike the per-node count in JsonNode, this query of C01T rows with C01002 equal to
            // 1000 has no node or owner filter.
            UnconfirmMessage = JsonCommon.GetCount(inUCSDBConnectOwner,
                "select count(*) from C01T where C01002 = 1000");
        }

    }


    /// <summary>
    /// Carries an application owner's identity, dates and WebGate fields, with no status counting;
    /// its values are combined from an app row and an owner row.
    /// </summary>
    [DataContract]
    public class JsonAppOwner : JsonBase
    {
        //
        //
        // common
        //
        public static JsonAppOwner GetObject(string inJsonString)
        {
            // UTF-16 bytes are handed to the reader, which detects that encoding itself.
            var dc = new DataContractJsonSerializer(typeof(JsonAppOwner));
            var ms = new MemoryStream(Encoding.Unicode.GetBytes(inJsonString));

            return ((JsonAppOwner)(dc.ReadObject(ms)));
        }

        public static string GetJsonString(JsonAppOwner inJsonAppOwner)
        {
            var dc = new DataContractJsonSerializer(typeof(JsonAppOwner));
            var ms = new MemoryStream();

            dc.WriteObject(ms, inJsonAppOwner);

            // Rewinding is needed before reading, or ReadToEnd would return an empty string.
            ms.Position = 0;

            return ((new StreamReader(ms).ReadToEnd()));
        }

        /// <summary>
        /// Orders by AppOwnerCD with String.Compare, which is culture-sensitive and sorts a null
        /// code before any string; the signature fits Comparison&lt;JsonAppOwner&gt;, e.g. for
        /// Array.Sort. inX and inY themselves must not be null.
        /// </summary>
        public static int Compare(JsonAppOwner inX, JsonAppOwner inY)
        {
            return (String.Compare(inX.AppOwnerCD, inY.AppOwnerCD));
        }
        //
        //
        // データ転送用
        //
        public JsonAppOwner()
        {
        }

        /// <summary>
        /// The ID comes from the app row while the code and name come from the owner row; start and
        /// end dates come from the app row's AppStartTime and AppEndTime, with a MaxDateTime end
        /// stored as an empty EndDate.
        /// </summary>
        public JsonAppOwner(BCL.DB.TBLOwnerApp inTBLOwnerApp, TBLOwner inTBLOwner)
        {
            // AppOwner
            AppOwnerID = inTBLOwnerApp.AppOwnerID;
            AppOwnerCD = inTBLOwner.OwnerCD;
            AppOwnerName = inTBLOwner.OwnerName;

            StartDate = inTBLOwnerApp.AppStartTime.SaveLocalDate;
            if (inTBLOwnerApp.AppEndTime.DateTime == UTCDateTime.MaxDateTime.DateTime)
            {
                EndDate = String.Empty;
            }
            else
            {
                EndDate = inTBLOwnerApp.AppEndTime.SaveLocalDate;
            }

            //
            // WebGate用
            //
            WebGateRouteCD = inTBLOwner.WebGateRouteCD;
            OwnerAttributeCD = inTBLOwner.OwnerAttributeCD;
        }

        public override string GetJsonString()
        {
            return (GetJsonString(this));
        }


        [DataMember]
        public String AppOwnerID
        {
            get;
            set;
        }

        [DataMember]
        public String AppOwnerCD
        {
            get;
            set;
        }

        [DataMember]
        public string AppOwnerName
        {
            get;
            set;
        }

        [DataMember]
        public string WebGateRouteCD
        {
            get;
            set;
        }

        [DataMember]
        public string OwnerAttributeCD
        {
            get;
            set;
        }

        [DataMember]
        public string StartDate
        {
            get;
            set;
        }
        /// <summary>
        /// Cache for StartDate_UTCDateTime, filled on first read and never cleared, so StartDate
        /// must be set before that read.
        /// </summary>
        UTCDateTime m_StartDate_UTCDateTime;
        [IgnoreDataMember]
        public UTCDateTime StartDate_UTCDateTime
        {
            get
            {
                if (m_StartDate_UTCDateTime == null)
                {
                    m_StartDate_UTCDateTime = new UTCDateTime(StartDate, true);
                }
                return (m_StartDate_UTCDateTime);
            }
        }

        [DataMember]
        public string EndDate
        {
            get;
            set;
        }
        UTCDateTime m_EndDate_UTCDateTime;
        /// <summary>
        /// Same lazy parse and cache as in JsonOwner: a null or empty EndDate reads as MaxDateTime,
        /// and the cached value does not follow later changes to EndDate.
        /// </summary>
        [IgnoreDataMember]
        public UTCDateTime EndDate_UTCDateTime
        {
            get
            {
                if (m_EndDate_UTCDateTime == null)
                {
                    if (string.IsNullOrEmpty(EndDate))
                    {
                        m_EndDate_UTCDateTime = UTCDateTime.MaxDateTime;
                    }
                    else
                    {
                        m_EndDate_UTCDateTime = new UTCDateTime(EndDate, true);
                    }
                }
                return (m_EndDate_UTCDateTime);
            }
        }
    }
}
