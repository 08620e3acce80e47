using System;
using lorrevia.com.Bridge.Common;
using lorrevia.com.UCS.Central;
using Xunit;

namespace lorrevia.com.UCS.Json.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void OwnerCounts()
        {
            using (OwnerDatabase tDB = new OwnerDatabase())
            {
                UTCDateTime tFuture = new UTCDateTime(DateTime.UtcNow.AddDays(10));
                tDB.AddNode("n1", tFuture);
                tDB.AddNode("n2", tFuture);
                tDB.AddNode("n3", new UTCDateTime(DateTime.UtcNow.AddDays(-1)));
                tDB.AddMonitorNode("n1", NodeStatusTypeCode.StatusNormal, UTCDateTime.NowDateTime);
                tDB.AddMonitorNode("n2", NodeStatusTypeCode.StatusWarning, UTCDateTime.NowDateTime);
                tDB.AddMessage("n1", ConsoleStatusTypeCode.Unconfirm);
                TBLOwner tOwner = new TBLOwner { OwnerID = "o", OwnerCD = "ACME01", OwnerName = "Acme", PutMessageStartTime = UTCDateTime.MinDateTime, PutMessageEndTime = UTCDateTime.MaxDateTime, OwnerAttributeCD = "STANDARD", SystemMessageVersion = Common.SystemMessageVersionCode.Version1 };
                JsonOwner tJson = new JsonOwner(tOwner);
                tJson.SetStatusCount(tDB.Connection);
                Console.WriteLine(tJson.GetJsonString());
                Assert.Equal(1, tJson.GoodNode);
                Assert.Equal(1, tJson.WarningNode);
                Assert.Equal(1, tJson.UnconfirmMessage);
            }
        }

        [Fact]
        public void Insert()
        {
            INICentralValues tC; INIBillingAttribute tB;
            var tIns = JsonPrimaryOwner_Insert.GetObject("{\"OwnerCD\":\"\",\"OwnerName\":\" Acme \",\"BillingType\":2,\"NoCharge\":true,\"DepartmentCD\":\"dep1\",\"OwnerAttributeCD\":\"standard\",\"UserPassword\":\"abc12345\",\"WebGateRouteCD\":\"jp01\",\"StartDate\":\"20270115\",\"UserCD\":\"Admin1\",\"UserName\":\"Admin\",\"UserMailAddr\":\"A@B.com\",\"UserEnable\":true,\"UserRemarks\":\"\",\"UserAllowWebLogin\":true,\"UserAllowAPI\":true,\"UserReceiveCenterNotification\":true}", out tC, out tB);
            Console.WriteLine(tIns.GetJsonString() + " " + tIns.StartTime.DateTime.ToString("o") + " " + tIns.EndTime.DateTime.ToString("o"));
        }
    }
}
