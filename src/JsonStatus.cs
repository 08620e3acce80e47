/*
 * Turns one monitored reading, a TBLMonitorStatus or one of its subtypes, into a flat status
 * record and converts such records to and from JSON text with DataContractJsonSerializer. The
 * converting constructor maps the source status to a StatusCode and stores the heartbeat time. It
 * then picks one branch by the runtime type of the reading to fill the monitor type, key, unit and
 * value. Every reading's number travels as a string in MonitorValue, whether it is a percentage
 * from doGetUsePercent, a count or a response time, and MonitorUnit tells a reader how to parse
 * it. Compare orders records by status, then type, then key, for sorting lists of them.
 */
using System.IO;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using lorrevia.com.Bridge.Json;
using lorrevia.com.UCS.Central;

namespace lorrevia.com.UCS.Json
{
	/// <summary>
	/// Only members marked as data members reach the JSON, so MonitorLastTime_UTCDateTime is left
	/// out and the time travels only as the long MonitorLastTime.
	/// </summary>
	[DataContractAttribute()]
	public class JsonStatus : JsonBase
	{
		/// <summary>
		/// Encoding.Unicode turns the text into UTF-16 little-endian bytes, which the serializer
		/// recognises on reading. Malformed JSON makes ReadObject throw. ReadObject runs no
		/// constructor, so members absent from the JSON keep their defaults: null strings and
		/// zero-valued enums and numbers.
		/// </summary>
		public static JsonStatus GetObject(string inJsonString)
		{
			DataContractJsonSerializer theSerializer = new DataContractJsonSerializer(typeof(JsonStatus));
			MemoryStream theMemoryStream = new MemoryStream(Encoding.Unicode.GetBytes(inJsonString));

			return (JsonStatus)theSerializer.ReadObject(theMemoryStream);
		}

		public static string GetJsonString(JsonStatus inJsonStatus)
		{
			DataContractJsonSerializer theSerializer = new DataContractJsonSerializer(typeof(JsonStatus));
			MemoryStream theMemoryStream = new MemoryStream();

			theSerializer.WriteObject(theMemoryStream, inJsonStatus);
			// WriteObject leaves the stream at the end of what it wrote; without rewinding to 0,
			// ReadToEnd would return an empty string. The serializer writes UTF-8, which
			// StreamReader reads by default.
			theMemoryStream.Position = 0;

			return new StreamReader(theMemoryStream).ReadToEnd();
		}

		public JsonStatus()
		: base()
		{
		}

		public JsonStatus(TBLMonitorStatus inTBLMonitorStatus)
		: base()
		{
			// A status outside these three falls back to Unknown instead of failing, unlike an
			// unlisted monitor type below, which throws.
			if (inTBLMonitorStatus.MonitorStatusType == MonitorStatusTypeCode.Normal)
			{
				MonitorStatus = StatusCode.Good;
			}
			else if(inTBLMonitorStatus.MonitorStatusType == MonitorStatusTypeCode.Warning)
			{
				MonitorStatus = StatusCode.Warning;
			}
			else if(inTBLMonitorStatus.MonitorStatusType == MonitorStatusTypeCode.Error)
			{
				MonitorStatus = StatusCode.Error;
			}
			else
			{
				MonitorStatus = StatusCode.Unknown;
			}

			// Goes through the setter of MonitorLastTime_UTCDateTime, which stores the time as the
			// serialized long.
			MonitorLastTime_UTCDateTime = inTBLMonitorStatus.HeartBeatTime;

			// Only the Custom branch overwrites this, so every other monitor type serializes an
			// empty order name.
			MonitorOrderName = string.Empty;

			// The type tests run top to bottom and the first match wins, so a class deriving from
			// a listed one takes the earlier branch. A new monitor type needs its own branch here,
			// or it reaches the exception at the end.
			if(inTBLMonitorStatus is TBLMonitorStatus_CPUBusy)
			{
				TBLMonitorStatus_CPUBusy theTBLMonitorStatus = (TBLMonitorStatus_CPUBusy)inTBLMonitorStatus;

				MonitorType = MonitorTypeCode.CPUBusy;
				MonitorKey = theTBLMonitorStatus.CPUName;
				MonitorUnit = MonitorUnitCode.Percent;
				MonitorValue = theTBLMonitorStatus.BusyPercent.ToString();
			}
			else if(inTBLMonitorStatus is TBLMonitorStatus_DiskBusy)
			{
				TBLMonitorStatus_DiskBusy theTBLMonitorStatus = (TBLMonitorStatus_DiskBusy)inTBLMonitorStatus;

				MonitorType = MonitorTypeCode.DiskBusy;
				MonitorKey = theTBLMonitorStatus.DriveName;
				MonitorUnit = MonitorUnitCode.Percent;
				MonitorValue = theTBLMonitorStatus.BusyPercent.ToString();
			}
			else if(inTBLMonitorStatus is TBLMonitorStatus_DiskSpace)
			{
				TBLMonitorStatus_DiskSpace theTBLMonitorStatus = (TBLMonitorStatus_DiskSpace)inTBLMonitorStatus;

				MonitorType = MonitorTypeCode.DiskSpace;
				MonitorKey = theTBLMonitorStatus.DriveName;
				MonitorUnit = MonitorUnitCode.Percent;
				// Space and memory readings report the used share, not the free share: capacity
				// 200 with 50 free gives 150 * 100 / 200 = 75.
				MonitorValue = this.doGetUsePercent(theTBLMonitorStatus.CapacityBytes, theTBLMonitorStatus.FreeSpaceBytes);
			}
			else if(inTBLMonitorStatus is TBLMonitorStatus_PhysicalMemory)
			{
				TBLMonitorStatus_PhysicalMemory theTBLMonitorStatus = (TBLMonitorStatus_PhysicalMemory)inTBLMonitorStatus;

				MonitorType = MonitorTypeCode.PhysicalMemory;
				MonitorKey = string.Empty;
				MonitorUnit = MonitorUnitCode.Percent;
				MonitorValue = this.doGetUsePercent(theTBLMonitorStatus.CapacityBytes, theTBLMonitorStatus.FreeSpaceBytes);
			}
			else if(inTBLMonitorStatus is TBLMonitorStatus_VirtualMemory)
			{
				TBLMonitorStatus_VirtualMemory theTBLMonitorStatus = (TBLMonitorStatus_VirtualMemory)inTBLMonitorStatus;

				MonitorType = MonitorTypeCode.VirtualMemory;
				MonitorKey = string.Empty;
				MonitorUnit = MonitorUnitCode.Percent;
				MonitorValue = this.doGetUsePercent(theTBLMonitorStatus.CapacityBytes, theTBLMonitorStatus.FreeSpaceBytes);
			}
			else if(inTBLMonitorStatus is TBLMonitorStatus_NTService)
			{
				TBLMonitorStatus_NTService theTBLMonitorStatus = (TBLMonitorStatus_NTService)inTBLMonitorStatus;

				MonitorType = MonitorTypeCode.Service;
				MonitorKey = theTBLMonitorStatus.ServiceName;
				// A service has no number to report, so NoData and an empty value leave only the
				// status meaningful.
				MonitorUnit = MonitorUnitCode.NoData;
				MonitorValue = string.Empty;
			}
			else if(inTBLMonitorStatus is TBLMonitorStatus_Process)
			{
				TBLMonitorStatus_Process theTBLMonitorStatus = (TBLMonitorStatus_Process)inTBLMonitorStatus;

				MonitorType = MonitorTypeCode.Process;
				MonitorKey = theTBLMonitorStatus.ProcessName;
				MonitorUnit = MonitorUnitCode.Int;
				MonitorValue = theTBLMonitorStatus.ProcessCount.ToString();
			}
			else if(inTBLMonitorStatus is TBLMonitorStatus_Ping)
			{
				TBLMonitorStatus_Ping theTBLMonitorStatus = (TBLMonitorStatus_Ping)inTBLMonitorStatus;

				MonitorType = MonitorTypeCode.EndPoint_Ping;
				MonitorKey = theTBLMonitorStatus.ForDisplayEndpoint;
				MonitorUnit = MonitorUnitCode.Long;
				MonitorValue = theTBLMonitorStatus.AverageResponseTimeMilliSeconds.ToString();
			}
			else if(inTBLMonitorStatus is TBLMonitorStatus_Http)
			{
				TBLMonitorStatus_Http theTBLMonitorStatus = (TBLMonitorStatus_Http)inTBLMonitorStatus;

				MonitorType = MonitorTypeCode.EndPoint_HTTP;
				MonitorKey = theTBLMonitorStatus.ForDisplayEndpoint;
				MonitorUnit = MonitorUnitCode.Long;
				MonitorValue = theTBLMonitorStatus.AverageResponseTimeMilliSeconds.ToString();
			}
			else if(inTBLMonitorStatus is TBLMonitorStatus_TCPPort)
			{
				TBLMonitorStatus_TCPPort theTBLMonitorStatus = (TBLMonitorStatus_TCPPort)inTBLMonitorStatus;

				MonitorType = MonitorTypeCode.EndPoint_TCPPort;
				MonitorKey = theTBLMonitorStatus.ForDisplayEndpoint;
				MonitorUnit = MonitorUnitCode.Long;
				MonitorValue = theTBLMonitorStatus.AverageResponseTimeMilliSeconds.ToString();
			}
			else if(inTBLMonitorStatus is TBLMonitorStatus_VMWatch_Amazon)
			{
				// The cloud-watch branches read no subtype fields, so these records carry only
				// status, heartbeat time and type.
				MonitorType = MonitorTypeCode.API_AmazonEC2;
				MonitorKey = string.Empty;
				MonitorUnit = MonitorUnitCode.NoData;
				MonitorValue = string.Empty;
			}
			else if(inTBLMonitorStatus is TBLMonitorStatus_VMWatch_Azure)
			{
				MonitorType = MonitorTypeCode.API_AzureIaaS;
				MonitorKey = string.Empty;
				MonitorUnit = MonitorUnitCode.NoData;
				MonitorValue = string.Empty;
			}
			else if(inTBLMonitorStatus is TBLMonitorStatus_AzureInstance)
			{
				MonitorType = MonitorTypeCode.API_AzurePaaS;
				MonitorKey = string.Empty;
				MonitorUnit = MonitorUnitCode.NoData;
				MonitorValue = string.Empty;
			}
			else if(inTBLMonitorStatus is TBLMonitorStatus_DBSpace)
			{
				TBLMonitorStatus_DBSpace theTBLMonitorStatus = (TBLMonitorStatus_DBSpace)inTBLMonitorStatus;

				MonitorType = MonitorTypeCode.DBSpace;
				MonitorKey = theTBLMonitorStatus.DBNameForDisplay;
				MonitorUnit = MonitorUnitCode.Percent;
				// Database space is measured against MaximumBytes through the same helper, so a
				// maximum of 0 also gives an empty value.
				MonitorValue = this.doGetUsePercent(theTBLMonitorStatus.MaximumBytes, theTBLMonitorStatus.FreeSpaceBytes);
			}
			else if(inTBLMonitorStatus is TBLMonitorStatus_DBQuery)
			{
				TBLMonitorStatus_DBQuery theTBLMonitorStatus = (TBLMonitorStatus_DBQuery)inTBLMonitorStatus;

				MonitorType = MonitorTypeCode.DBQuery;
				// Joins both display names with a slash: database Sales and query Q1 give the key
				// Sales/Q1.
				MonitorKey = theTBLMonitorStatus.DBNameForDisplay + "/" + theTBLMonitorStatus.QueryCDForDisplay;
				MonitorUnit = MonitorUnitCode.Long;
				MonitorValue = theTBLMonitorStatus.ResponseTimeMilliSeconds.ToString();
			}
			else if(inTBLMonitorStatus is TBLMonitorStatus_Custom)
			{
				TBLMonitorStatus_Custom theTBLMonitorStatus = (TBLMonitorStatus_Custom)inTBLMonitorStatus;

				MonitorType = MonitorTypeCode.Custom;
				MonitorOrderName = theTBLMonitorStatus.CustomOrderName;
				MonitorKey = theTBLMonitorStatus.CustomKeyString;

				// Only PerRatio custom values are labelled as percentages; any other graph type is
				// reported as a plain float.
				if(theTBLMonitorStatus.GraphType == GraphTypeCode.PerRatio)
				{
					MonitorUnit = MonitorUnitCode.Percent;
				}
				else
				{
					MonitorUnit = MonitorUnitCode.Float;
				}

				MonitorValue = theTBLMonitorStatus.CustomValue.ToString();
			}
			else
			{
				// Uses the source's own MonitorType in the message, so the log shows which type
				// had no branch.
				throw new Bridge.Common.UserException("Unknown MonitorType : " + inTBLMonitorStatus.MonitorType.ToString());
			}
		}

		/// <summary>
		/// Used share as a percent. The subtraction and the division happen on longs, so the result
		/// is a whole number before the float cast. For example, capacity 1000 and free 250 gives
		/// 750 * 100 / 1000 = 75. A capacity of 0, such as a drive that is not ready, has no share
		/// and gives an empty value.
		/// </summary>
		private string doGetUsePercent(long inCapacity, long inFree)
		{
			if (inCapacity == 0)
			{
				return string.Empty;
			}
			// Free space above capacity gives a negative share: capacity 100 and free 150 give
			// -50.
			return ((float)((inCapacity - inFree) * 100 / inCapacity)).ToString();
		}

		public override string GetJsonString()
		{
			return JsonStatus.GetJsonString(this);
		}

		[DataMemberAttribute]
		public MonitorTypeCode MonitorType { get; set; }

		[DataMemberAttribute]
		public string MonitorOrderName { get; set; }

		[DataMemberAttribute]
		public string MonitorKey { get; set; }

		[DataMemberAttribute]
		public StatusCode MonitorStatus { get; set; }

		[DataMemberAttribute]
		public MonitorUnitCode MonitorUnit { get; set; }

		[DataMemberAttribute]
		public string MonitorValue { get; set; }

		/// <summary>
		/// Holds the time as the number GetTimeNumber produces; setting times through
		/// MonitorLastTime_UTCDateTime keeps both views consistent.
		/// </summary>
		[DataMemberAttribute]
		public long MonitorLastTime { get; set; }

		/// <summary>
		/// Has no storage of its own; each get converts MonitorLastTime back, so it also works on
		/// records read from JSON.
		/// </summary>
		[IgnoreDataMember()]
		public Bridge.Common.UTCDateTime MonitorLastTime_UTCDateTime
		{
			get
			{
				return JsonStatus.GetUTCDateTime(this.MonitorLastTime);
			}

			set
			{
				this.MonitorLastTime = JsonStatus.GetTimeNumber(value);
			}
		}

		/// <summary>
		/// Subtracts the underlying enum values, so the order follows their numeric declaration
		/// values, not their names. Ties fall to the key, compared ignoring case: equal status and
		/// type with keys D: and c: put c: first. A null key sorts before any other key, but both
		/// records must be non-null. The signature fits a Comparison delegate for List.Sort.
		/// </summary>
		public static int Compare(JsonStatus inX, JsonStatus inY)
		{
			int theResult = (int)inX.MonitorStatus - (int)inY.MonitorStatus;
			if(theResult != 0) return theResult;

			theResult = (int)inX.MonitorType - (int)inY.MonitorType;
			if(theResult != 0) return theResult;

			return string.Compare(inX.MonitorKey, inY.MonitorKey, true);
		}
	}
}
