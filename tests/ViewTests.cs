/*
 * Checks the JSON views built from database rows: JsonNode, JsonMessage, JsonMessageNotification,
 * JsonStatus, JsonPrimaryOwner, JsonProfile, JsonAppOwner, JsonUser, JsonPhoneNumber and
 * JsonNodeCostInfo. Each view is built from a row object filled by a small factory, and the mapped
 * fields, enum translations and sort orders are then asserted. Several payloads are written with
 * GetJsonString and read back with GetObject, and must produce the same text again. Times are
 * compared as Unix milliseconds through Ms. A maximum end time is expected to become -1 or an
 * empty date string. Enum values that a view cannot map are expected to raise UserException.
 */
using System;
using System.Collections.Generic;
using lorrevia.com.BCL.DB;
using lorrevia.com.BCL.DB.ItemRelatedLogic;
using lorrevia.com.Bridge.Common;
using lorrevia.com.UCS.Central;
using Xunit;
using CI = lorrevia.com.UCS.Central.ConsoleInfoTypeCode;
using CR = lorrevia.com.UCS.Central.OccurrenceReasonCode;
using CP = lorrevia.com.UCS.Central.PhoneNotificationTypeCode;
using CM = lorrevia.com.UCS.Central.ConsoleMessageTypeCode;
using CS = lorrevia.com.UCS.Central.ConsoleStatusTypeCode;
using MT = lorrevia.com.UCS.Json.MonitorTypeCode;
using MU = lorrevia.com.UCS.Json.MonitorUnitCode;
using MS = lorrevia.com.UCS.Central.MonitorStatusTypeCode;
using DB = lorrevia.com.BCL.DB;

namespace lorrevia.com.UCS.Json.Tests
{
    /// <summary>
    /// The payloads written and read back, and the views built from database rows.
    /// </summary>
    public class ViewTests
    {
        /// <summary>
        /// Fixed UTC start and end times, so the expected time numbers and yyyyMMdd dates do not
        /// depend on the machine's time zone.
        /// </summary>
        private static readonly DateTime s_Start = new DateTime(2026, 3, 15, 12, 0, 0, DateTimeKind.Utc);
        private static readonly DateTime s_End = new DateTime(2027, 3, 15, 12, 0, 0, DateTimeKind.Utc);

        // The time number the API expects: milliseconds since 1970 UTC.
        private static long Ms(DateTime inTime)
        {
            // The inputs have DateTimeKind.Utc, so the offset is zero and the result is exact; a
            // Local-kind value would be shifted by the local offset.
            return new DateTimeOffset(inTime).ToUnixTimeMilliseconds();
        }

        private static TBLOwner NewOwner(string inOwnerCD)
        {
            // The owner name is built from the code, so the order of a sorted list can be seen in
            // the names as well.
            return new TBLOwner { OwnerCD = inOwnerCD, OwnerName = "Owner " + inOwnerCD, OwnerAttributeCD = "STANDARD", WebGateRouteCD = "jp01" };
        }

        private static TBLUniversalOwner NewUniversalOwner()
        {
            // The cost move was updated now and the kicker plan two months ago, so the two fields
            // fall on opposite sides of the last-month rule.
            return new TBLUniversalOwner
            {
                OwnerID = "o1", OwnerCD = "ACME01", OwnerName = "Acme", BillingType = DB.BillingTypeCode.Online, NoCharge = true, BillingCD = "B-1",
                PrimaryOwnerAttributeCD = "STANDARD", OwnerStartTime = new UTCDateTime(s_Start), OwnerEndTime = new UTCDateTime(s_End),
                CostPerson_Manager = new CostPersonItem { PersonName = "Kato" }, CostPerson_Operator = new CostPersonItem { MailAddr = "mori@example.com" },
                CostPerson_UpdateTime = new UTCDateTime(s_Start), CostMove_UpdateTime = UTCDateTime.NowDateTime,
                CostMove = new CostMoveItem { DepartmentName = "Now" }, CostMove_Before = new CostMoveItem { DepartmentName = "Before", Disable = true },
                KickerPlan = KickerPlanCode.Premium, KickerPlan_Before = KickerPlanCode.Basic, KickerPlan_UpdateTime = new UTCDateTime(DateTime.UtcNow.AddMonths(-2)),
            };
        }

        private static TBLConsoleInfo NewConsoleInfo()
        {
            return new TBLConsoleInfo
            {
                ConsoleID = "m1", NodeID = "n1", NodeInstanceID = "i1", MessageCreateTime = new UTCDateTime(s_Start), MessageCreateSequence = 7,
                ConsoleMessageType = CM.Warning, OccurrenceReason = CR.WarningOccurred, ConsoleStatusType = CS.Unconfirm, ConsoleInfoType = CI.Analytics_DiskUsage,
                OccurredTime = new UTCDateTime(s_End), MessageCD = "DSK0001", Subject = "ディスク容量", Body = "C: 95%",
            };
        }

        private static TBLUser NewUser(DB.UserRoleTypeCode inRole)
        {
            // Flags not set here, such as LoginLockout and AllowWebLogin, stay false and are
            // expected as false in the user view.
            return new TBLUser
            {
                UserID = "u1", UserCD = "kato", UserName = "Kato", MailAddr = "k@example.com", UserRoleType = inRole, Enable = true, Remarks = "night",
                AllowAPI = true, AllowDTSDownload = true, ForceTwoFactorAuth = true, ReceiveMailNotification = true,
                PhoneNumber = "+81312345678", PhoneNumberStatus = DB.PhoneNumberStatusCode.Ready, PhoneIncidentID = "inc-1", CallTimeoutSeconds = 45,
            };
        }

        // 1 write and read API payloads

        [Fact]
        public void Payloads_ComeBackEqualFromTheirOwnJson()
        {
            string tJson;
            using (OwnerDatabase tDB = new OwnerDatabase())
            {
                // A multi-instance Linux_AmazonEC2 node with a maximum end time, so the payload
                // carries EndTime -1.
                tDB.AddNode("n1", UTCDateTime.MaxDateTime, true, AllowSalesNodeTypeCode.Linux_AmazonEC2);
                TBLNode tNode = TBLNode.GetTBLNodes("Select * From A01T", tDB.Connection)[0];
                tJson = new JsonNodes { Nodes = new JsonNode[] { new JsonNode(NewOwner("ACME01"), tNode) }, hasNext = true }.GetJsonString();
            }
            // Reading a payload back and writing it again must give the same text, so every
            // written field must also be read back.
            Assert.Equal(tJson, JsonNodes.GetObject(tJson).GetJsonString());
            // The start time comes from OwnerDatabase.AddNode and is written as Unix milliseconds.
            Assert.Contains("\"StartTime\":" + Ms(new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc)), tJson);
            Assert.Contains("\"EndTime\":-1", tJson);

            // Non-ASCII text: written as UTF-8, read back as UTF-16.
            tJson = new JsonMessage(NewConsoleInfo()).GetJsonString();
            // The subject holds Japanese text, so the round trip also covers non-ASCII characters.
            Assert.Equal(tJson, JsonMessage.GetObject(tJson).GetJsonString());
            Assert.Contains("\"MessageType\":1", tJson);
            Assert.Contains("\"CreateTime\":" + Ms(s_Start), tJson);

            // The department passed next to the owner row supplies DepartmentCD; passing null
            // gives an empty string.
            tJson = new JsonPrimaryOwner(NewUniversalOwner(), new TBLDepartment { DepartmentCD = "dep1" }).GetJsonString();
            Assert.Equal(tJson, JsonPrimaryOwner.GetObject(tJson).GetJsonString());
            Assert.Contains("\"BillingType\":2", tJson);
            Assert.Contains("\"KickerPlan\":3", tJson);
            Assert.Contains("\"DepartmentCD\":\"dep1\"", tJson);
            // The owner's end time is written as a yyyyMMdd date string, not as a time number.
            Assert.Contains("\"EndDate\":\"20270315\"", tJson);
        }

        // 11 console message views

        [Fact]
        public void Message_FromConsoleRow()
        {
            // Maps one console row; the notification fields are not filled from this row and are
            // expected to be false or empty.
            JsonMessage tMessage = new JsonMessage(NewConsoleInfo());

            Assert.Equal(new long[] { Ms(s_Start), 7, Ms(s_End) }, new long[] { tMessage.CreateTime, tMessage.CreateSequence, tMessage.OccurredTime });
            Assert.Equal(new string[] { "m1", "n1", "i1", "DSK0001", "C: 95%" }, new string[] { tMessage.MessageID, tMessage.NodeID, tMessage.InstanceID, tMessage.MessageCD, tMessage.Body });
            Assert.False(tMessage.NotificationRoute || tMessage.MailNotification);
            Assert.All(new string[] { tMessage.NotificationRouteID, tMessage.NotificationRouteCD, tMessage.MailNotificationID, tMessage.MailNotificationCD, tMessage.PhoneNotificationID, tMessage.PhoneNotificationCD, tMessage.PhoneIncidentID }, s => Assert.Equal("", s));
        }

        // Types and reasons map by name (any other type is Warning); the statuses by the table.
        [Theory]
        [InlineData(CM.Error, CR.ErrorOccurred, CS.Confirm, MessageStatusCode.ConfirmError)]
        [InlineData(CM.Information, CR.ErrorRecovery, CS.Unconfirm, MessageStatusCode.UnconfirmError)]
        [InlineData(CM.Warning, CR.WarningOccurred, CS.Excepted, MessageStatusCode.ExceptedMessage)]
        [InlineData(CM.Error, CR.WarningRecovery, CS.ExceptedConfirm, MessageStatusCode.ExceptedConfirm)]
        [InlineData(CM.Information, CR.MessageAccept, CS.Confirm, MessageStatusCode.ConfirmError)]
        [InlineData(CM.Warning, CR.SystemMessage, CS.Unconfirm, MessageStatusCode.UnconfirmError)]
        public void Message_TypeReasonAndStatusMapping(CM inType, CR inReason, CS inStatus, MessageStatusCode inExpectedStatus)
        {
            // Each case changes only type, reason and status, so the remaining fields come from
            // NewConsoleInfo.
            TBLConsoleInfo tInfo = NewConsoleInfo();
            tInfo.ConsoleMessageType = inType;
            tInfo.OccurrenceReason = inReason;
            tInfo.ConsoleStatusType = inStatus;

            JsonMessage tMessage = new JsonMessage(tInfo);

            // Compared by name because the console and JSON enums are separate types.
            Assert.Equal(inType.ToString(), tMessage.MessageType.ToString());
            Assert.Equal(inReason.ToString(), tMessage.OccurrenceReason.ToString());
            // Unconfirm maps to UnconfirmError whatever the type: an Information type with
            // Unconfirm status still gives UnconfirmError.
            Assert.Equal(inExpectedStatus, tMessage.MessageStatus);
        }

        [Theory]
        [InlineData(CI.Analytics_CPU, MT.CPUBusy)]
        [InlineData(CI.Analytics_DiskIO, MT.DiskBusy)]
        [InlineData(CI.Analytics_DiskUsage, MT.DiskSpace)]
        [InlineData(CI.Analytics_Memory, MT.PhysicalMemory)]
        [InlineData(CI.Analytics_MemoryPage, MT.VirtualMemory)]
        [InlineData(CI.Analytics_Service, MT.Service)]
        [InlineData(CI.Analytics_Process, MT.Process)]
        [InlineData(CI.Analytics_EP_Ping, MT.EndPoint_Ping)]
        [InlineData(CI.Analytics_EP_HTTP, MT.EndPoint_HTTP)]
        [InlineData(CI.Analytics_EP_TCPPort, MT.EndPoint_TCPPort)]
        [InlineData(CI.Analytics_API_AmazonEC2, MT.API_AmazonEC2)]
        [InlineData(CI.Analytics_API_AzureAPIforIaaS, MT.API_AzureIaaS)]
        [InlineData(CI.Analytics_API_AzureAPIforPaaS, MT.API_AzurePaaS)]
        [InlineData(CI.Analytics_DBSpace, MT.DBSpace)]
        [InlineData(CI.Analytics_DBQuery, MT.DBQuery)]
        [InlineData(CI.Analytics_EventLog, MT.EventLog)]
        [InlineData(CI.Analytics_TextLog, MT.TextLog)]
        [InlineData(CI.Analytics_AnalyticsMessage, MT.Message)]
        [InlineData(CI.Analytics_Custom, MT.Custom)]
        public void Message_MonitorTypeMapping(CI inInfoType, MT inExpected)
        {
            TBLConsoleInfo tInfo = NewConsoleInfo();
            tInfo.ConsoleInfoType = inInfoType;

            Assert.Equal(inExpected, new JsonMessage(tInfo).MonitorType);
        }

        [Theory]
        [InlineData(5, 0)]
        [InlineData(0, 99)]
        public void Message_UnknownStatusOrInfoTypeThrows(int inStatus, int inInfoType)
        {
            // Each row casts one of the enum fields from an integer; either cast value is expected
            // to make the constructor throw.
            TBLConsoleInfo tInfo = NewConsoleInfo();
            tInfo.ConsoleStatusType = (CS)inStatus;
            tInfo.ConsoleInfoType = (CI)inInfoType;

            Assert.Throws<UserException>(() => new JsonMessage(tInfo));
        }

        // Phone types map by name. Unused channels are blanked: mail IDs without mail, phone IDs
        // with None, the incident without a call.
        [Theory]
        [InlineData(CP.None, true, "m|mc|||")]
        [InlineData(CP.Skip_NoMember, false, "||p|pc|")]
        [InlineData(CP.Skip_Interval, true, "m|mc|p|pc|")]
        [InlineData(CP.Automatic, false, "||p|pc|i")]
        [InlineData(CP.Manual, true, "m|mc|p|pc|i")]
        public void Notification_Mapping(CP inPhoneType, bool inMail, string inExpectedIDs)
        {
            // Every ID field is filled, so any ID that comes back empty was blanked by the
            // mapping.
            TBLConsoleNotification tRow = new TBLConsoleNotification
            {
                ConsoleNotificaionID = "c", NotificationRouteID = "r", NotificationRouteCD = "rc", MailNotification = inMail, MailNotificationID = "m",
                MailNotificationCD = "mc", PhoneNotificationType = inPhoneType, PhoneNotificationID = "p", PhoneNotificationCD = "pc", PhoneIncidentID = "i",
            };

            JsonMessageNotification tView = new JsonMessageNotification(tRow);

            Assert.Equal(new string[] { "c", "r", "rc" }, new string[] { tView.MessageNotificationID, tView.NotificationRouteID, tView.NotificationRouteCD });
            Assert.Equal(inMail, tView.MailNotification);
            Assert.Equal(inPhoneType.ToString(), tView.PhoneNotificationType.ToString());
            // The five expected entries are mail ID, mail code, phone ID, phone code and incident.
            // For Skip_NoMember with mail off, "||p|pc|" means the mail pair and the incident are
            // empty while the phone pair is kept.
            Assert.Equal(inExpectedIDs.Split('|'), new string[] { tView.MailNotificationID, tView.MailNotificationCD, tView.PhoneNotificationID, tView.PhoneNotificationCD, tView.PhoneIncidentID });
        }

        // 12 monitor status view and order

        [Fact]
        public void Status_RowsSortedByStatusTypeAndKey()
        {
            UTCDateTime tTime = new UTCDateTime(s_Start);
            List<JsonStatus> tList = new List<JsonStatus>();
            // The rows are added out of order, with mixed status and mixed case in their keys.
            tList.Add(new JsonStatus(new TBLMonitorStatus_CPUBusy { MonitorStatusType = MS.Error, HeartBeatTime = tTime, CPUName = "cpu0" }));
            tList.Add(new JsonStatus(new TBLMonitorStatus_NTService { MonitorStatusType = MS.Normal, HeartBeatTime = tTime, ServiceName = "D" }));
            tList.Add(new JsonStatus(new TBLMonitorStatus_Process { MonitorStatusType = MS.Warning, HeartBeatTime = tTime, ProcessName = "x" }));
            tList.Add(new JsonStatus(new TBLMonitorStatus_NTService { MonitorStatusType = MS.Normal, HeartBeatTime = tTime, ServiceName = "c" }));
            tList.Add(new JsonStatus(new TBLMonitorStatus_CPUBusy { MonitorStatusType = MS.Normal, HeartBeatTime = tTime, CPUName = "CPU1" }));
            tList.Add(new JsonStatus(new TBLMonitorStatus_Process { MonitorStatusType = MS.Unknown, HeartBeatTime = tTime, ProcessName = "w3wp" }));

            // JsonStatus.Compare is passed as a Comparison delegate to List.Sort.
            tList.Sort(JsonStatus.Compare);

            // The order is Unknown first, then Good, Warning and Error. Among the Good rows the
            // CPU key comes before the service keys, and the service key "c" comes before "D". An
            // ordinal comparison would put "D" first, so the key comparison ignores case.
            Assert.Equal(new string[] { "w3wp", "CPU1", "c", "D", "x", "cpu0" }, tList.ConvertAll(s => s.MonitorKey).ToArray());
            // Monitor statuses map Normal to Good; the other statuses keep their names.
            Assert.Equal(new StatusCode[] { StatusCode.Unknown, StatusCode.Good, StatusCode.Good, StatusCode.Good, StatusCode.Warning, StatusCode.Error }, tList.ConvertAll(s => s.MonitorStatus).ToArray());
            Assert.Contains("\"MonitorLastTime\":" + Ms(s_Start), tList[0].GetJsonString());
        }

        public static TheoryData<TBLMonitorStatus, MT, MU, string> StatusRows()
        {
            // Each entry gives a row, its expected type and unit, and "key|value". Used
            // percentages are (capacity - free) / capacity: 1000 and 250 give 75, 10 and 3 give
            // 70, and 3 and 1 give 66.67, which is written as 66. DB space uses MaximumBytes the
            // same way: 400 and 100 give 75.
            return new TheoryData<TBLMonitorStatus, MT, MU, string>
            {
                { new TBLMonitorStatus_CPUBusy { CPUName = "k", BusyPercent = 42 }, MT.CPUBusy, MU.Percent, "k|42" },
                { new TBLMonitorStatus_DiskBusy { DriveName = "k", BusyPercent = 17 }, MT.DiskBusy, MU.Percent, "k|17" },
                { new TBLMonitorStatus_DiskSpace { DriveName = "k", CapacityBytes = 1000, FreeSpaceBytes = 250 }, MT.DiskSpace, MU.Percent, "k|75" },
                { new TBLMonitorStatus_PhysicalMemory { CapacityBytes = 10, FreeSpaceBytes = 3 }, MT.PhysicalMemory, MU.Percent, "|70" },
                { new TBLMonitorStatus_VirtualMemory { CapacityBytes = 3, FreeSpaceBytes = 1 }, MT.VirtualMemory, MU.Percent, "|66" },
                { new TBLMonitorStatus_NTService { ServiceName = "k" }, MT.Service, MU.NoData, "k|" },
                { new TBLMonitorStatus_Process { ProcessName = "k", ProcessCount = 3 }, MT.Process, MU.Int, "k|3" },
                { new TBLMonitorStatus_Ping { ForDisplayEndpoint = "k", AverageResponseTimeMilliSeconds = 12 }, MT.EndPoint_Ping, MU.Long, "k|12" },
                { new TBLMonitorStatus_Http { ForDisplayEndpoint = "k", AverageResponseTimeMilliSeconds = 340 }, MT.EndPoint_HTTP, MU.Long, "k|340" },
                { new TBLMonitorStatus_TCPPort { ForDisplayEndpoint = "k", AverageResponseTimeMilliSeconds = 5 }, MT.EndPoint_TCPPort, MU.Long, "k|5" },
                { new TBLMonitorStatus_VMWatch_Amazon(), MT.API_AmazonEC2, MU.NoData, "|" },
                { new TBLMonitorStatus_VMWatch_Azure(), MT.API_AzureIaaS, MU.NoData, "|" },
                { new TBLMonitorStatus_AzureInstance(), MT.API_AzurePaaS, MU.NoData, "|" },
                { new TBLMonitorStatus_DBSpace { DBNameForDisplay = "k", MaximumBytes = 400, FreeSpaceBytes = 100 }, MT.DBSpace, MU.Percent, "k|75" },
                { new TBLMonitorStatus_DBQuery { DBNameForDisplay = "db", QueryCDForDisplay = "query", ResponseTimeMilliSeconds = 880 }, MT.DBQuery, MU.Long, "db/query|880" },
                { new TBLMonitorStatus_Custom { CustomOrderName = "O", CustomKeyString = "k", GraphType = GraphTypeCode.PerRatio, CustomValue = 40 }, MT.Custom, MU.Percent, "k|40" },
                { new TBLMonitorStatus_Custom { CustomOrderName = "O", CustomKeyString = "k", GraphType = GraphTypeCode.Value, CustomValue = 12.5 }, MT.Custom, MU.Float, "k|12.5" },
            };
        }

        // Type, unit, key and value per subtype; only custom monitors have an order name.
        [Theory]
        [MemberData(nameof(StatusRows))]
        public void Status_PerSubtype(TBLMonitorStatus inRow, MT inType, MU inUnit, string inKeyAndValue)
        {
            // The heartbeat is set on every row, since the view reads it for all subtypes.
            inRow.HeartBeatTime = new UTCDateTime(s_Start);

            JsonStatus tStatus = new JsonStatus(inRow);

            Assert.Equal(inType, tStatus.MonitorType);
            Assert.Equal(inUnit, tStatus.MonitorUnit);
            // MonitorValue is compared as a string: a row with no value, such as a service, gives
            // "", and a custom Value graph keeps its decimal "12.5".
            Assert.Equal(inKeyAndValue.Split('|'), new string[] { tStatus.MonitorKey, tStatus.MonitorValue });
            // Only the custom rows set CustomOrderName, and every other subtype is expected to
            // leave the order name empty.
            Assert.Equal(inType == MT.Custom ? "O" : "", tStatus.MonitorOrderName);
        }

        [Fact]
        public void Status_PlainBaseRowThrows()
        {
            // A base TBLMonitorStatus row is not one of the subtypes, so even a MonitorType that
            // has a mapping for messages is rejected.
            TBLMonitorStatus tRow = new TBLMonitorStatus { MonitorStatusType = MS.Normal, HeartBeatTime = new UTCDateTime(s_Start), MonitorType = CI.Analytics_EventLog };

            UserException tException = Assert.Throws<UserException>(() => new JsonStatus(tRow));
            // The message ends with the monitor type's enum name.
            Assert.Equal("Unknown MonitorType : Analytics_EventLog", tException.Message);
        }

        // 13 owner, profile and app-owner views

        [Fact]
        public void PrimaryOwner_AndProfile_FromRows()
        {
            TBLUniversalOwner tRow = NewUniversalOwner();
            // With the maximum end time, EndDate is expected to come out empty.
            tRow.OwnerEndTime = UTCDateTime.MaxDateTime;

            // A null department gives an empty DepartmentCD.
            JsonPrimaryOwner tOwner = new JsonPrimaryOwner(tRow, null);

            Assert.Equal(new string[] { "o1", "ACME01", "Acme", "B-1", "", "STANDARD", "20260315", "" }, new string[] { tOwner.OwnerID, tOwner.OwnerCD, tOwner.OwnerName, tOwner.BillingCD, tOwner.DepartmentCD, tOwner.OwnerAttributeCD, tOwner.StartDate, tOwner.EndDate });
            Assert.True(tOwner.NoCharge);
            Assert.Equal("Kato", tOwner.CostPerson_Manager.PersonName);
            // The cost person update time is written as Unix milliseconds.
            Assert.Equal(Ms(s_Start), tOwner.CostPerson_UpdateTime);
            // The cost move changed this month: last month's is the one it replaced.
            Assert.Equal("Now", tOwner.CostMove.DepartmentName);
            Assert.Equal("Before", tOwner.CostMove_LastMonth.DepartmentName);
            // The kicker plan changed two months ago: last month's is the current one.
            Assert.Equal(KickerPlanCode.Premium, tOwner.KickerPlan_LastMonth);
            Assert.Contains("\"DepartmentCD\":\"\"", tOwner.GetJsonString());

            JsonProfile tProfile = new JsonProfile(tRow, NewUser(DB.UserRoleTypeCode.User));
            // The keys appear in alphabetical order, so the serializer's member order is part of
            // the expected text.
            Assert.Equal("{\"MailAddr\":\"k@example.com\",\"OwnerCD\":\"ACME01\",\"OwnerID\":\"o1\",\"OwnerName\":\"Acme\",\"UserCD\":\"kato\",\"UserID\":\"u1\",\"UserName\":\"Kato\"}", tProfile.GetJsonString());
        }

        // Last month's value is the replaced one only when the update falls on or after the 1st of
        // the current month (UTC); a row never updated keeps its current value.
        [Theory]
        [InlineData(null, false)]
        [InlineData(0L, true)]
        [InlineData(-1L, false)]
        public void PrimaryOwner_LastMonthCostMoveAndKickerPlan(long? inMsFromMonthStart, bool inExpectBefore)
        {
            DateTime tNow = DateTime.UtcNow;
            // Midnight UTC on the 1st of the current month, computed at run time so the boundary
            // moves with the clock.
            DateTime tMonthStart = new DateTime(tNow.Year, tNow.Month, 1, 0, 0, 0, DateTimeKind.Utc);
            TBLUniversalOwner tRow = NewUniversalOwner();
            // A null update time stands for a row never updated; 0 ms falls exactly on the month
            // start, and -1 ms falls on the last millisecond of the previous month.
            tRow.CostMove_UpdateTime = inMsFromMonthStart.HasValue ? new UTCDateTime(tMonthStart.AddMilliseconds(inMsFromMonthStart.Value)) : null;
            // Both fields share one update time, so the cost move and the kicker plan must follow
            // the same rule.
            tRow.KickerPlan_UpdateTime = tRow.CostMove_UpdateTime;

            JsonPrimaryOwner tOwner = new JsonPrimaryOwner(tRow, null);

            Assert.Equal(inExpectBefore ? "Before" : "Now", tOwner.CostMove_LastMonth.DepartmentName);
            // At 0 ms the replaced values (Before, Basic) are last month's; at -1 ms and for null
            // the current values (Now, Premium) are.
            Assert.Equal(inExpectBefore ? KickerPlanCode.Basic : KickerPlanCode.Premium, tOwner.KickerPlan_LastMonth);
        }

        [Theory]
        [InlineData(DB.BillingTypeCode.Sales, BillingTypeCode.Sales)]
        [InlineData(DB.BillingTypeCode.Online, BillingTypeCode.Online)]
        [InlineData(DB.BillingTypeCode.Internal, BillingTypeCode.Internal)]
        [InlineData(DB.BillingTypeCode.Admin, BillingTypeCode.Admin)]
        [InlineData((DB.BillingTypeCode)9, BillingTypeCode.Admin)]
        public void PrimaryOwner_BillingTypeMapping(DB.BillingTypeCode inDBType, BillingTypeCode inExpected)
        {
            TBLUniversalOwner tRow = NewUniversalOwner();
            tRow.BillingType = inDBType;

            // The cast value 9 is not a named member and is expected to map to Admin, like Admin
            // itself.
            Assert.Equal(inExpected, new JsonPrimaryOwner(tRow, null).BillingType);
        }

        [Fact]
        public void AppOwner_ViewsSortedByCode()
        {
            List<JsonAppOwner> tList = new List<JsonAppOwner>();
            // Added with the later code first, so a passing sort must swap them.
            tList.Add(new JsonAppOwner(new TBLOwnerApp { AppOwnerID = "a2", AppStartTime = new UTCDateTime(s_Start), AppEndTime = UTCDateTime.MaxDateTime }, NewOwner("ZETA02")));
            tList.Add(new JsonAppOwner(new TBLOwnerApp { AppOwnerID = "a1", AppStartTime = new UTCDateTime(s_Start), AppEndTime = new UTCDateTime(s_End) }, NewOwner("ACME01")));

            tList.Sort(JsonAppOwner.Compare);

            // The app owner's code, name, attribute and route come from the TBLOwner, while ID and
            // dates come from the TBLOwnerApp row; the keys are serialized in alphabetical order.
            Assert.Equal("{\"AppOwnerCD\":\"ACME01\",\"AppOwnerID\":\"a1\",\"AppOwnerName\":\"Owner ACME01\",\"EndDate\":\"20270315\",\"OwnerAttributeCD\":\"STANDARD\",\"StartDate\":\"20260315\",\"WebGateRouteCD\":\"jp01\"}", tList[0].GetJsonString());
            // The maximum end time gives an empty EndDate.
            Assert.Equal("", tList[1].EndDate);
        }

        // 14 user and phone views

        [Fact]
        public void User_AndPhoneNumber_FromRow()
        {
            TBLUser tRow = NewUser(DB.UserRoleTypeCode.Admin);

            // The allowed owner codes are passed in separately and kept in the given order.
            JsonUser tUser = new JsonUser(tRow, new string[] { "ACME01", "ZETA02" });
            JsonPhoneNumber tPhone = new JsonPhoneNumber(tRow);

            Assert.Equal(new string[] { "u1", "kato", "Kato", "k@example.com", "night" }, new string[] { tUser.UserID, tUser.UserCD, tUser.UserName, tUser.MailAddr, tUser.UserRemarks });
            Assert.Equal(new string[] { "ACME01", "ZETA02" }, tUser.AllowOwnerCDs);
            // Fields set in NewUser come out true, and the rest come out false.
            Assert.Equal(new bool[] { true, false, false, true, false, true, false, true, false, false, true },
                new bool[] { tUser.Enable, tUser.LoginLockout, tUser.AllowWebLogin, tUser.AllowAPI, tUser.AllowDTSUpload, tUser.AllowDTSDownload, tUser.UseTwoFactorAuth, tUser.ForceTwoFactorAuth, tUser.AllowViewBillingInfo, tUser.ReceiveCenterNotification, tUser.ReceiveMailNotification });
            // Admin is serialized as role number 0.
            Assert.Contains("\"UserRoleType\":0", tUser.GetJsonString());
            // CallTimeoutSeconds surfaces as CallTimeout, unchanged.
            Assert.Equal(new string[] { "+81312345678", "Ready", "inc-1", "45" }, new string[] { tPhone.PhoneNumber, tPhone.PhoneNumberStatus.ToString(), tPhone.PhoneIncidentID, tPhone.CallTimeout.ToString() });
        }

        // Admin is FullController (see above); the other roles keep their names.
        [Theory]
        [InlineData(DB.UserRoleTypeCode.Controller, "Controller")]
        [InlineData(DB.UserRoleTypeCode.Sales, "Sales")]
        [InlineData(DB.UserRoleTypeCode.EnterpriseAdmin, "EnterpriseAdmin")]
        [InlineData(DB.UserRoleTypeCode.NodeAdmin, "NodeAdmin")]
        [InlineData(DB.UserRoleTypeCode.ServiceAdmin, "ServiceAdmin")]
        [InlineData(DB.UserRoleTypeCode.User, "User")]
        public void User_RoleMapping(DB.UserRoleTypeCode inRole, string inExpected)
        {
            Assert.Equal(inExpected, new JsonUser(NewUser(inRole), new string[0]).UserRoleType.ToString());
        }

        [Fact]
        public void User_UnsupportedRoleThrows()
        {
            UserException tException = Assert.Throws<UserException>(() => new JsonUser(NewUser((DB.UserRoleTypeCode)99), new string[0]));
            // The message is "Role Not Support:" followed by the user's code.
            Assert.Equal("Role Not Support:kato", tException.Message);
        }

        [Theory]
        [InlineData(DB.PhoneNumberStatusCode.None, PhoneNumberStatusCode.None)]
        [InlineData(DB.PhoneNumberStatusCode.Confirming, PhoneNumberStatusCode.Confirming)]
        [InlineData(DB.PhoneNumberStatusCode.Ready, PhoneNumberStatusCode.Ready)]
        [InlineData(DB.PhoneNumberStatusCode.Rejected, PhoneNumberStatusCode.Reject)]
        public void PhoneNumber_StatusMapping(DB.PhoneNumberStatusCode inStatus, PhoneNumberStatusCode inExpected)
        {
            TBLUser tRow = NewUser(DB.UserRoleTypeCode.User);
            tRow.PhoneNumberStatus = inStatus;

            // The names match except Rejected, which maps to Reject.
            Assert.Equal(inExpected, new JsonPhoneNumber(tRow).PhoneNumberStatus);
        }

        // 15 node cost info view

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void NodeCostInfo_FromRow(bool inNoEnd)
        {
            // UTCDateTime.MaxDateTime stands for "no end" and must become -1 when written.
            DateTime tEnd = inNoEnd ? UTCDateTime.MaxDateTime.DateTime : s_End;

            TBLNodePriceJunction tRow = new TBLNodePriceJunction
            {
                ServiceStartTime = new UTCDateTime(s_Start), ServiceEndTime = new UTCDateTime(tEnd), StatisticsLimitDays = 31, EndpointWatchMaxNumber = 10,
                AllowAPIWatch = true, AllowAgentProcess = true, PingWatchMaxNumber = 4, HttpWatchMaxNumber = 3, TCPPortWatchMaxNumber = 2, AllowPhoneCall = true,
            };

            JsonNodeCostInfo tInfo = new JsonNodeCostInfo(tRow);

            // An open end gives EndTime -1, and EndpointWatchMaxNumber surfaces as EndpointNumber.
            Assert.Equal(new long[] { Ms(s_Start), inNoEnd ? -1 : Ms(s_End), 31, 10, 4, 3, 2 }, new long[] { tInfo.StartTime, tInfo.EndTime, tInfo.LimitDays, tInfo.EndpointNumber, tInfo.PingWatchMaxNumber, tInfo.HttpWatchMaxNumber, tInfo.TCPPortWatchMaxNumber });
            // AllowAgentResource and AllowAgentLog are not set on the row and are expected as
            // false.
            Assert.Equal(new bool[] { true, false, true, false, true }, new bool[] { tInfo.AllowAPIWatch, tInfo.AllowAgentResource, tInfo.AllowAgentProcess, tInfo.AllowAgentLog, tInfo.AllowPhoneCall });
            // Reading -1 back must restore MaxDateTime, so the "no end" value survives a round
            // trip.
            Assert.Equal(tEnd, JsonNodeCostInfo.GetObject(tInfo.GetJsonString()).EndTime_UTCDateTime.DateTime);
        }

        // 16 sales node type mapping

        public static TheoryData<AllowSalesNodeTypeCode> SalesNodeTypes()
        {
            // Enum.GetValues yields every member, so a member added to AllowSalesNodeTypeCode
            // becomes a new case with no further change.
            return new TheoryData<AllowSalesNodeTypeCode>((AllowSalesNodeTypeCode[])Enum.GetValues(typeof(AllowSalesNodeTypeCode)));
        }

        [Theory]
        [MemberData(nameof(SalesNodeTypes))]
        public void SalesNodeType_RoundTripsAndPassesTheChecks(AllowSalesNodeTypeCode inType)
        {
            JsonNode tNode = new JsonNode();

            // SetAllowSalesNodeType splits the sales type into node, cloud and cloud subtype, and
            // GetAllowSalesNodeType must rebuild the same value from them.
            tNode.SetAllowSalesNodeType(inType);

            Assert.Equal(inType, tNode.GetAllowSalesNodeType());
            // The node type's name is a prefix of the sales type's name, as Linux is for
            // Linux_AmazonEC2.
            Assert.StartsWith(tNode.Base_NodeType.ToString(), inType.ToString());
            // The check functions return their input unchanged only for an allowed combination, so
            // every split must already be allowed.
            Assert.Equal(tNode.Base_CloudType, JsonCommon.CheckCloudType(tNode.Base_NodeType, tNode.Base_CloudType));
            Assert.Equal(tNode.Base_CloudSubType, JsonCommon.CheckCloudSubType(tNode.Base_NodeType, tNode.Base_CloudType, tNode.Base_CloudSubType));
        }
    }
}
