/*
 * Maps one node's database rows into a JSON data-contract object and back. The table constructor
 * copies configuration from a TBLNode and asks that row for the owner-dependent flags through the
 * TBLOwner. It fills every status count and heartbeat time with -1 placeholders, which
 * SetStatusCount later replaces from monitor rows and SQL counts, so SetStatusCount must run after
 * InstanceType and NodeID are set. Timestamps travel as Int64 numbers, and *_UTCDateTime wrappers
 * convert them through JsonBase, mapping -1 to a fixed sentinel date. The static
 * GetObject/GetJsonString pair round-trips the object through DataContractJsonSerializer.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Data;
using System.IO;
using System.Text;
using lorrevia.com.Bridge.Common;
using lorrevia.com.Bridge.Json;
using lorrevia.com.UCS.Central;

namespace lorrevia.com.UCS.Json
{
    /// <summary>
    /// Only members marked DataMember reach the JSON; the UTCDateTime wrappers and derived values
    /// such as Removed and InstanceCount are IgnoreDataMember and are recomputed from the
    /// serialized numbers after parsing.
    /// </summary>
    [DataContract]
    public class JsonNode : JsonNodeBase
    {
        //
        //
        // common
        //
        public static JsonNode GetObject( string inJsonString )
        {
            // The string is turned into UTF-16 bytes, an encoding the JSON reader detects by
            // itself, so any .NET string can be passed; malformed JSON makes ReadObject throw
            // instead of returning null.
            var dc = new DataContractJsonSerializer( typeof( JsonNode ) );
            var ms = new MemoryStream( Encoding.Unicode.GetBytes( inJsonString ) );

            return ( JsonNode )( dc.ReadObject( ms ) );
        }

        /// <summary>
        /// The serializer writes UTF-8 into the memory stream and StreamReader reads it back with
        /// its UTF-8 default; resetting Position to 0 first is required, because after WriteObject
        /// the stream sits at its end and ReadToEnd would return an empty string.
        /// </summary>
        public static String GetJsonString( JsonNode inJsonNode )
        {
            var dc = new DataContractJsonSerializer( typeof( JsonNode ) );
            var ms = new MemoryStream();

            dc.WriteObject( ms, inJsonNode );

            ms.Position = 0;

            return ( new StreamReader( ms ).ReadToEnd() );
        }

        /// <summary>
        /// Doubles each single quote so NodeID can sit inside a quoted SQL literal, e.g. ab'c
        /// becomes ab''c; null passes through as null, which String.Format renders as an empty
        /// string.
        /// </summary>
        private static string EscapeSqlLiteral( string inValue )
        {
            return ( inValue == null ? null : inValue.Replace( "'", "''" ) );
        }
        //
        //
        // データ転送用
        //
        public JsonNode()
        {
        }

        /// <summary>
        /// The owner row is passed to TBLNode for the agent, custom-watch and TCP-port flags,
        /// because those depend on it; the other values are copied directly. Status counts,
        /// UnconfirmMessage and heartbeat times start at -1, so until SetStatusCount runs they read
        /// -1 and not a real count.
        /// </summary>
        public JsonNode( TBLOwner inTBLOwner, TBLNode inTBLNode )
        {
            //
            // DB値
            //
            NodeID = inTBLNode.NodeID;
            NodeCD = inTBLNode.NodeCD;
            NodeName = inTBLNode.NodeName;

            SetAllowSalesNodeType( inTBLNode.AllowSalesNodeType );
            // InstanceType is the switch SetStatusCount later uses to choose between counting one
            // instance and querying B03T.
            if ( inTBLNode.IsMultiInstanceNode )
            {
                InstanceType = InstanceTypeCode.Multi;
            }
            else
            {
                InstanceType = InstanceTypeCode.Single;
            }

            LimitDays = inTBLNode.StatisticsLimitDays;

            EndpointNumber = inTBLNode.EndpointWatchMaxNumber;

            AllowAPIWatch = inTBLNode.AllowAPIWatch;

            AllowAgentResource = inTBLNode.GetAllowAgentResource( inTBLOwner );
            AllowAgentProcess = inTBLNode.GetAllowAgentProcess( inTBLOwner );
            AllowAgentLog = inTBLNode.GetAllowAgentLog( inTBLOwner );

            PingWatchMaxNumber = inTBLNode.PingWatchMaxNumber;
            HttpWatchMaxNumber = inTBLNode.HttpWatchMaxNumber;
            TCPPortWatchMaxNumber = inTBLNode.TCPPortWatchMaxNumber;

            AllowPhoneCall = inTBLNode.AllowPhoneCall;
            AllowCustomWatch = inTBLNode.UseCustomWatch( inTBLOwner );

            IntranetPingWatch = inTBLNode.UsePing;
            IntranetHttpWatch = inTBLNode.UseHttp;
            IntranetTCPPortWatch = inTBLNode.UseTCPPort( inTBLOwner );

            // These assignments go through the UTCDateTime setters, so a PutMessageEndTime equal
            // to MaxDateTime is stored as EndTime -1.
            StartTime_UTCDateTime = inTBLNode.PutMessageStartTime;
            EndTime_UTCDateTime = inTBLNode.PutMessageEndTime;

            //
            // 初期値
            // 
            Status = StatusCode.Unknown;

            // With all four at -1, InstanceCount reads -4 until SetStatusCount resets them.
            GoodInstance = -1;
            WarningInstance = -1;
            ErrorInstance = -1;
            UnknownInstance = -1;

            UnconfirmMessage = -1;

            //
            // データ表示
            // 
            UseHeartBeatWatch = inTBLNode.UseHeartBeatWatch;
            // Timeout and repeat values are copied as the node's minute counts, without
            // conversion.
            HeartBeatWatchTimeout = inTBLNode.HeartBeatIntervalMinutes;
            UseHeartBeatRepeat = inTBLNode.UseHeartBeatRepeat;
            HeartBeatRepeatTimeout = inTBLNode.HeartBeatRepeatMinutes;
            PutMessage = inTBLNode.IsEnablePutMessages;
            UseMail = inTBLNode.UseMail;
            UsePhone = inTBLNode.UsePhone;
            UseKicker = inTBLNode.UseKicker;
            Tags = inTBLNode.SelectTags;

            //
            // データ表示(初期値は編集画面で使用)
            // 
            HeartBeat1stTime = -1;
            HeartBeatTime = -1;
            HeartBeatErrorTime = -1;
            HeartBeatErrorNextTime = -1;
        }

        public override string GetJsonString()
        {
            return ( GetJsonString( this ) );
        }


        [DataMember]
        public string NodeID
        {
            get;
            set;
        }

        [DataMember]
        public string NodeCD
        {
            get;
            set;
        }

        [DataMember]
        public string NodeName
        {
            get;
            set;
        }
        /// <summary>
        /// NodeType, CloudType and CloudSubType keep no state of their own; they read and write the
        /// Base_ members of JsonNodeBase, so the base class and the JSON always see the same value.
        /// </summary>
        [DataMember]
        public NodeTypeCode NodeType
        {
            get
            {
                return ( base.Base_NodeType );
            }
            set
            {
                base.Base_NodeType = value;
            }
        }

        [DataMember]
        public CloudTypeCode CloudType
        {
            get
            {
                return ( base.Base_CloudType );
            }
            set
            {
                base.Base_CloudType = value;
            }
        }

        [DataMember]
        public CloudSubTypeCode CloudSubType
        {
            get
            {
                return ( base.Base_CloudSubType );
            }
            set
            {
                base.Base_CloudSubType = value;
            }
        }

        [DataMember]
        public InstanceTypeCode InstanceType
        {
            get;
            set;
        }

        [DataMember]
        public int LimitDays
        {
            get;
            set;
        }

        [DataMember]
        public int EndpointNumber
        {
            get;
            set;
        }

        [DataMember]
        public Boolean AllowAPIWatch
        {
            get;
            set;
        }

        [DataMember]
        public Boolean AllowAgentResource
        {
            get;
            set;
        }

        [DataMember]
        public Boolean AllowAgentProcess
        {
            get;
            set;
        }

        [DataMember]
        public Boolean AllowAgentLog
        {
            get;
            set;
        }

        [DataMember]
        public int PingWatchMaxNumber
        {
            get;
            set;
        }

        [DataMember]
        public int HttpWatchMaxNumber
        {
            get;
            set;
        }

        [DataMember]
        public int TCPPortWatchMaxNumber
        {
            get;
            set;
        }

        [DataMember]
        public Boolean AllowPhoneCall
        {
            get;
            set;
        }

        [DataMember]
        public Boolean AllowCustomWatch
        {
            get;
            set;
        }

        [DataMember]
        public Boolean IntranetPingWatch
        {
            get;
            set;
        }

        [DataMember]
        public Boolean IntranetHttpWatch
        {
            get;
            set;
        }

        [DataMember]
        public Boolean IntranetTCPPortWatch
        {
            get;
            set;
        }

        [DataMember]
        public Boolean UseHeartBeatWatch
        {
            get;
            set;
        }

        [DataMember]
        public int HeartBeatWatchTimeout
        {
            get;
            set;
        }

        [DataMember]
        public Boolean UseHeartBeatRepeat
        {
            get;
            set;
        }

        [DataMember]
        public int HeartBeatRepeatTimeout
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
        public String[] Tags
        {
            get;
            set;
        }

        /// <summary>
        /// StartTime has no -1 sentinel, unlike EndTime and the heartbeat times; its wrapper always
        /// converts through JsonBase.
        /// </summary>
        [DataMember]
        public Int64 StartTime
        {
            get;
            set;
        }
        [IgnoreDataMember]
        public UTCDateTime StartTime_UTCDateTime
        {
            get
            {
                return ( JsonBase.GetUTCDateTime( StartTime ) );
            }
            set
            {
                StartTime = JsonBase.GetTimeNumber( value );
            }
        }

        [DataMember]
        public Int64 EndTime
        {
            get;
            set;
        }
        /// <summary>
        /// -1 and MaxDateTime stand for each other in both directions: a MaxDateTime end is written
        /// as -1 and read back as MaxDateTime without passing through GetTimeNumber. The setter
        /// compares the DateTime values, not the UTCDateTime objects.
        /// </summary>
        [IgnoreDataMember]
        public UTCDateTime EndTime_UTCDateTime
        {
            get
            {
                if ( EndTime == -1 )
                {
                    return ( lorrevia.com.Bridge.Common.UTCDateTime.MaxDateTime );
                }
                else
                {
                    return ( JsonBase.GetUTCDateTime( EndTime ) );
                }
            }
            set
            {
                if ( value.DateTime == lorrevia.com.Bridge.Common.UTCDateTime.MaxDateTime.DateTime )
                {
                    EndTime = -1;
                }
                else
                {
                    EndTime = JsonBase.GetTimeNumber( value );
                }
            }
        }
        /// <summary>
        /// Recomputed against the current time on every read; an end time exactly equal to now
        /// already counts as removed, and EndTime -1 is compared as MaxDateTime.
        /// </summary>
        [IgnoreDataMember]
        public Boolean Removed
        {
            get
            {
                if ( EndTime_UTCDateTime.DateTime <= UTCDateTime.NowDateTime.DateTime )
                {
                    return ( true );
                }
                else
                {
                    return ( false );
                }
            }
        }

        [DataMember]
        public StatusCode Status
        {
            get;
            set;
        }

        /// <summary>
        /// Plain sum of the four counters, not serialized; it only makes sense after
        /// SetStatusCount, since the constructor's -1 placeholders add up to -4.
        /// </summary>
        [IgnoreDataMember]
        public int InstanceCount
        {
            get
            {
                return ( GoodInstance + WarningInstance + ErrorInstance + UnknownInstance );
            }
        }
        [DataMember]
        public int GoodInstance
        {
            get;
            set;
        }

        [DataMember]
        public int WarningInstance
        {
            get;
            set;
        }

        [DataMember]
        public int ErrorInstance
        {
            get;
            set;
        }

        [DataMember]
        public int UnknownInstance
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

        [DataMember]
        public Int64 HeartBeat1stTime
        {
            get;
            set;
        }
        /// <summary>
        /// Same sentinel scheme as EndTime but with InitialDateTime: -1 reads as InitialDateTime,
        /// and an InitialDateTime value is written as -1.
        /// </summary>
        [IgnoreDataMember]
        public UTCDateTime HeartBeat1stTime_UTCDateTime
        {
            get
            {
                if ( HeartBeat1stTime == -1 )
                {
                    return ( lorrevia.com.Bridge.Common.UTCDateTime.InitialDateTime );
                }
                else
                {
                    return ( JsonBase.GetUTCDateTime( HeartBeat1stTime ) );
                }
            }
            set
            {
                if ( value.DateTime == lorrevia.com.Bridge.Common.UTCDateTime.InitialDateTime.DateTime )
                {
                    HeartBeat1stTime = -1;
                }
                else
                {
                    HeartBeat1stTime = JsonBase.GetTimeNumber( value );
                }
            }
        }

        [DataMember]
        public Int64 HeartBeatTime
        {
            get;
            set;
        }
        /// <summary>
        /// Uses the InitialDateTime sentinel in both directions, like HeartBeat1stTime.
        /// </summary>
        [IgnoreDataMember]
        public UTCDateTime HeartBeatTime_UTCDateTime
        {
            get
            {
                if ( HeartBeatTime == -1 )
                {
                    return ( lorrevia.com.Bridge.Common.UTCDateTime.InitialDateTime );
                }
                else
                {
                    return ( JsonBase.GetUTCDateTime( HeartBeatTime ) );
                }
            }
            set
            {
                if ( value.DateTime == lorrevia.com.Bridge.Common.UTCDateTime.InitialDateTime.DateTime )
                {
                    HeartBeatTime = -1;
                }
                else
                {
                    HeartBeatTime = JsonBase.GetTimeNumber( value );
                }
            }
        }

        [DataMember]
        public Int64 HeartBeatErrorTime
        {
            get;
            set;
        }
        /// <summary>
        /// Uses the InitialDateTime sentinel in both directions, like HeartBeat1stTime.
        /// </summary>
        [IgnoreDataMember]
        public UTCDateTime HeartBeatErrorTime_UTCDateTime
        {
            get
            {
                if ( HeartBeatErrorTime == -1 )
                {
                    return ( lorrevia.com.Bridge.Common.UTCDateTime.InitialDateTime );
                }
                else
                {
                    return ( JsonBase.GetUTCDateTime( HeartBeatErrorTime ) );
                }
            }
            set
            {
                if ( value.DateTime == lorrevia.com.Bridge.Common.UTCDateTime.InitialDateTime.DateTime )
                {
                    HeartBeatErrorTime = -1;
                }
                else
                {
                    HeartBeatErrorTime = JsonBase.GetTimeNumber( value );
                }
            }
        }

        [DataMember]
        public Int64 HeartBeatErrorNextTime
        {
            get;
            set;
        }
        /// <summary>
        /// Unlike the other three heartbeat times, this one uses MaxDateTime as its -1 sentinel.
        /// </summary>
        [IgnoreDataMember]
        public UTCDateTime HeartBeatErrorNextTime_UTCDateTime
        {
            get
            {
                if ( HeartBeatErrorNextTime == -1 )
                {
                    return ( lorrevia.com.Bridge.Common.UTCDateTime.MaxDateTime );
                }
                else
                {
                    return ( JsonBase.GetUTCDateTime( HeartBeatErrorNextTime ) );
                }
            }
            set
            {
                if ( value.DateTime == lorrevia.com.Bridge.Common.UTCDateTime.MaxDateTime.DateTime )
                {
                    HeartBeatErrorNextTime = -1;
                }
                else
                {
                    HeartBeatErrorNextTime = JsonBase.GetTimeNumber( value );
                }
            }
        }

        /// <summary>
        /// Status comes from the single TBLMonitorNode row; a missing row, or any status other than
        /// normal, warning or error, becomes Unknown. Heartbeat times are copied only when the node
        /// uses an agent and the row exists, and are reset to -1 otherwise. The counters are zeroed
        /// before counting, so repeated calls do not accumulate. inTBLNode must not be null because
        /// UseAgent is read from it.
        /// </summary>
        public void SetStatusCount( TBLNode inTBLNode, TBLMonitorNode inTBLMonitorNode, UCSDBConnectOwner inUCSDBConnectOwner )
        {
            //
            // 共通部分
            //
            if ( inTBLMonitorNode == null )
            {
                Status = StatusCode.Unknown;
            }
            else if ( inTBLMonitorNode.NodeStatusType == NodeStatusTypeCode.StatusNormal )
            {
                Status = StatusCode.Good;
            }
            else if ( inTBLMonitorNode.NodeStatusType == NodeStatusTypeCode.StatusWarning )
            {
                Status = StatusCode.Warning;
            }
            else if ( inTBLMonitorNode.NodeStatusType == NodeStatusTypeCode.StatusError )
            {
                Status = StatusCode.Error;
            }
            else
            {
                Status = StatusCode.Unknown;
            }

            if ( inTBLNode.UseAgent && inTBLMonitorNode != null )
            {
                // Assigning through the UTCDateTime wrappers applies the sentinel rules;
                // HeartBeatErrorNextTime is filled from the monitor row's HeartBeatTimeout.
                this.HeartBeat1stTime_UTCDateTime = inTBLMonitorNode.HeartBeat1stTime;
                this.HeartBeatTime_UTCDateTime = inTBLMonitorNode.HeartBeatTime;
                this.HeartBeatErrorTime_UTCDateTime = inTBLMonitorNode.HeartBeatErrorTime;
                this.HeartBeatErrorNextTime_UTCDateTime = inTBLMonitorNode.HeartBeatTimeout;
            }
            else
            {
                this.HeartBeat1stTime = -1;
                this.HeartBeatTime = -1;
                this.HeartBeatErrorTime = -1;
                this.HeartBeatErrorNextTime = -1;
            }

            //
            // 各ノードの配下
            //
            GoodInstance = 0;
            WarningInstance = 0;
            ErrorInstance = 0;
            UnknownInstance = 0;

            // A single-instance node counts as exactly one instance, in the bucket that matches
            // Status; e.g. Status Warning gives good 0, warning 1, error 0, unknown 0 and
            // InstanceCount 1.
            if ( InstanceType == InstanceTypeCode.Single )
            {
                //
                // 通常 or Cloudの単一インスタンス
                //
                if ( Status == StatusCode.Good )
                {
                    GoodInstance++;
                }
                else if ( Status == StatusCode.Warning )
                {
                    WarningInstance++;
                }
                else if ( Status == StatusCode.Error )
                {
                    ErrorInstance++;
                }
                else
                {
                    UnknownInstance++;
                }
            }
            else
            {
                //
                // Cloudの複数インスタンス
                //
                foreach ( TBLMonitorInstance tblMonitorInstance in TBLMonitorInstance.GetTBLMonitorInstances(
                    String.Format( "Select * From B03T Where B03001 = '{0}'",
                    EscapeSqlLiteral( this.NodeID ) ),
                    inUCSDBConnectOwner ) )
                {
                    // Each B03T row whose B03001 equals the escaped NodeID is counted once by its
                    // own status; with no rows all four counts stay 0, even though Status was
                    // already set from the monitor row.
                    if ( tblMonitorInstance.NodeStatusType == NodeStatusTypeCode.StatusNormal )
                    {
                        GoodInstance++;
                    }
                    else if ( tblMonitorInstance.NodeStatusType == NodeStatusTypeCode.StatusWarning )
                    {
                        WarningInstance++;
                    }
                    else if ( tblMonitorInstance.NodeStatusType == NodeStatusTypeCode.StatusError )
                    {
                        ErrorInstance++;
                    }
                    else
                    {
                        UnknownInstance++;
                    }
                }
            }


            // Counts C01T rows for this node whose C01002 equals 1000, with NodeID escaped the
            // same way as in the instance query.
            UnconfirmMessage = JsonCommon.GetCount( inUCSDBConnectOwner,
                String.Format( "select count(*) from C01T where C01001 = '{0}' and C01002 = 1000",
                    EscapeSqlLiteral( NodeID ) ) );
        }
    }
}
