using lorrevia.com.Bridge.Common;
using lorrevia.com.BCL.DB.ItemRelatedLogic;

namespace lorrevia.com.BCL.DB
{
    public enum BillingTypeCode
    {
        Sales,
        Online,
        Internal,
        Admin,
    }

    /// <summary>
    /// A primary owner row of the central database, as the caller hands it in.
    /// </summary>
    public class TBLUniversalOwner
    {
        public string OwnerID { get; set; }
        public string OwnerCD { get; set; }
        public string OwnerName { get; set; }
        public BillingTypeCode BillingType { get; set; }
        public bool NoCharge { get; set; }
        public string BillingCD { get; set; }
        public string PrimaryOwnerAttributeCD { get; set; }
        public UTCDateTime OwnerStartTime { get; set; }
        /// <summary>
        /// MaxDateTime: no end.
        /// </summary>
        public UTCDateTime OwnerEndTime { get; set; }

        public CostPersonItem CostPerson_Manager { get; set; }
        public CostPersonItem CostPerson_Operator { get; set; }
        public UTCDateTime CostPerson_UpdateTime { get; set; }

        public CostMoveItem CostMove { get; set; }
        /// <summary>
        /// The cost move that CostMove replaced at CostMove_UpdateTime.
        /// </summary>
        public CostMoveItem CostMove_Before { get; set; }
        public UTCDateTime CostMove_UpdateTime { get; set; }

        public UCS.Json.KickerPlanCode? KickerPlan { get; set; }
        /// <summary>
        /// The kicker plan that KickerPlan replaced at KickerPlan_UpdateTime.
        /// </summary>
        public UCS.Json.KickerPlanCode? KickerPlan_Before { get; set; }
        public UTCDateTime KickerPlan_UpdateTime { get; set; }

        /// <summary>
        /// The cost move in force in the month before inThisMonth: CostMove_Before when CostMove
        /// was set in that month of inThisMonth or later, else CostMove.
        /// </summary>
        public CostMoveItem GetCurrentCostMove_LastMonth(UTCDateTime inThisMonth)
        {
            if (doChangedThisMonth(CostMove_UpdateTime, inThisMonth) == true)
            {
                return CostMove_Before;
            }
            return CostMove;
        }

        /// <summary>
        /// The kicker plan in force in the month before inThisMonth, by the same rule as
        /// GetCurrentCostMove_LastMonth.
        /// </summary>
        public UCS.Json.KickerPlanCode? GetCurrentKickerPlan_LastMonth(UTCDateTime inThisMonth)
        {
            if (doChangedThisMonth(KickerPlan_UpdateTime, inThisMonth) == true)
            {
                return KickerPlan_Before;
            }
            return KickerPlan;
        }

        /// <summary>
        /// True when the update time is on or after the 1st of inThisMonth's month (UTC); a null
        /// update time was never changed.
        /// </summary>
        private static bool doChangedThisMonth(UTCDateTime inUpdateTime, UTCDateTime inThisMonth)
        {
            if (inUpdateTime == null)
            {
                return false;
            }
            System.DateTime tMonthStart = new System.DateTime(inThisMonth.DateTime.Year, inThisMonth.DateTime.Month, 1, 0, 0, 0, System.DateTimeKind.Utc);
            return inUpdateTime.DateTime >= tMonthStart;
        }
    }

    public class TBLDepartment
    {
        public string DepartmentCD { get; set; }
    }

    /// <summary>
    /// An application owner row: the app's own ID and period.
    /// </summary>
    public class TBLOwnerApp
    {
        public string AppOwnerID { get; set; }
        public UTCDateTime AppStartTime { get; set; }
        /// <summary>
        /// MaxDateTime: no end.
        /// </summary>
        public UTCDateTime AppEndTime { get; set; }
    }
}
