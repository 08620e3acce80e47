using System.Runtime.Serialization;
using lorrevia.com.BCL.DB.ItemRelatedLogic;

namespace lorrevia.com.UCS.Json
{
    /// <summary>
    /// A person who answers for the owner's costs. JsonCommon.CheckCostPerson normalizes the
    /// fields of a request in place.
    /// </summary>
    [DataContract]
    public class JsonCostPerson
    {
        public JsonCostPerson()
        {
        }

        /// <summary>
        /// A null row value leaves every field null.
        /// </summary>
        public JsonCostPerson(CostPersonItem inCostPersonItem)
        {
            if (inCostPersonItem == null)
            {
                return;
            }
            DepartmentName = inCostPersonItem.DepartmentName;
            PersonName = inCostPersonItem.PersonName;
            MailAddr = inCostPersonItem.MailAddr;
        }

        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string DepartmentName { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string PersonName { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string MailAddr { get; set; }
    }

    /// <summary>
    /// Where the owner's costs are moved to. JsonCommon.CheckCostMove normalizes the fields of a
    /// request in place.
    /// </summary>
    [DataContract]
    public class JsonCostMove
    {
        public JsonCostMove()
        {
        }

        /// <summary>
        /// A null row value leaves every field null and Disable false.
        /// </summary>
        public JsonCostMove(CostMoveItem inCostMoveItem)
        {
            if (inCostMoveItem == null)
            {
                return;
            }
            DepartmentName = inCostMoveItem.DepartmentName;
            DestinationNumber = inCostMoveItem.DestinationNumber;
            CostCenterNumber = inCostMoveItem.CostCenterNumber;
            Disable = inCostMoveItem.Disable;
        }

        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string DepartmentName { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string DestinationNumber { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string CostCenterNumber { get; set; }

        [DataMember(EmitDefaultValue = true, IsRequired = false)]
        public bool Disable { get; set; }
    }
}
