/*
 * Carries console notification records out through the API as JSON and reads them back in. The
 * constructor flattens a central TBLConsoleNotification row into serializable properties. In doing
 * so it blanks the mail and phone fields that do not apply to that row's settings. The static
 * GetObject and GetJsonString pair round-trips an instance through DataContractJsonSerializer.
 * JsonMessageNotifications wraps an array of these records with a hasNext flag and serializes the
 * whole set in one call.
 */
namespace lorrevia.com.UCS.Json
{
    [System.Runtime.Serialization.DataContractAttribute()]
    public class JsonMessageNotification : lorrevia.com.Bridge.Json.JsonBase
    {
        // オブジェクトに変換（API用）
        public static JsonMessageNotification GetObject(string inJsonString)
        {
            System.Runtime.Serialization.Json.DataContractJsonSerializer ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(JsonMessageNotification));
            // The string becomes UTF-16 little-endian bytes, and the serializer's JSON reader
            // detects that encoding as well as UTF-8, so no re-encoding is needed first. A null
            // string makes GetBytes throw, and malformed JSON makes ReadObject throw, so neither
            // case returns null.
            System.IO.MemoryStream mem = new System.IO.MemoryStream(System.Text.Encoding.Unicode.GetBytes(inJsonString));
            return (JsonMessageNotification)ser.ReadObject(mem);
        }
        // JSON文字列に変換（API用）
        public static string GetJsonString(JsonMessageNotification inJsonMessageNotification)
        {
            System.Runtime.Serialization.Json.DataContractJsonSerializer ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(JsonMessageNotification));
            System.IO.MemoryStream mem = new System.IO.MemoryStream();
            ser.WriteObject(mem, inJsonMessageNotification);
            // WriteObject leaves the stream positioned at its end, so without this rewind
            // ReadToEnd would return an empty string. The reader then decodes the serializer's
            // UTF-8 output.
            mem.Position = 0;
            return new System.IO.StreamReader(mem).ReadToEnd();
        }
        //============================================
        public JsonMessageNotification()
        {
        }
        /// <summary>
        /// Identifiers are copied as they are, and MessageNotificationID is taken from the row's
        /// ConsoleNotificaionID. The mail and phone groups are then normalised so that fields which
        /// do not apply hold string.Empty rather than whatever the row contains.
        /// </summary>
        public JsonMessageNotification(lorrevia.com.UCS.Central.TBLConsoleNotification inTBLConsoleNotification)
        {
            this.MessageNotificationID = inTBLConsoleNotification.ConsoleNotificaionID;
            this.NotificationRouteID = inTBLConsoleNotification.NotificationRouteID;
            this.NotificationRouteCD = inTBLConsoleNotification.NotificationRouteCD;
            //----------
            if (inTBLConsoleNotification.MailNotification == true)
            {
                this.MailNotification = true;
                this.MailNotificationID = inTBLConsoleNotification.MailNotificationID;
                this.MailNotificationCD = inTBLConsoleNotification.MailNotificationCD;
            }
            else
            {
                this.MailNotification = false;
                this.MailNotificationID = string.Empty;
                this.MailNotificationCD = string.Empty;
            }
            //----------
            if (inTBLConsoleNotification.PhoneNotificationType == lorrevia.com.UCS.Central.PhoneNotificationTypeCode.None)
            {
                this.PhoneNotificationType = PhoneNotificationTypeCode.None;
                this.PhoneNotificationID = string.Empty;
                this.PhoneNotificationCD = string.Empty;
                this.PhoneIncidentID = string.Empty;
            }
            else if (inTBLConsoleNotification.PhoneNotificationType == lorrevia.com.UCS.Central.PhoneNotificationTypeCode.Skip_NoMember)
            {
                this.PhoneNotificationType = PhoneNotificationTypeCode.Skip_NoMember;
                this.PhoneNotificationID = inTBLConsoleNotification.PhoneNotificationID;
                this.PhoneNotificationCD = inTBLConsoleNotification.PhoneNotificationCD;
                this.PhoneIncidentID = string.Empty;
            }
            else if (inTBLConsoleNotification.PhoneNotificationType == lorrevia.com.UCS.Central.PhoneNotificationTypeCode.Skip_Interval)
            {
                this.PhoneNotificationType = PhoneNotificationTypeCode.Skip_Interval;
                this.PhoneNotificationID = inTBLConsoleNotification.PhoneNotificationID;
                this.PhoneNotificationCD = inTBLConsoleNotification.PhoneNotificationCD;
                this.PhoneIncidentID = string.Empty;
            }
            else
            {
                // Only this branch copies PhoneIncidentID. Automatic stays Automatic, and any
                // other central value not tested above surfaces as Manual.
                this.PhoneNotificationID = inTBLConsoleNotification.PhoneNotificationID;
                this.PhoneNotificationCD = inTBLConsoleNotification.PhoneNotificationCD;
                this.PhoneIncidentID = inTBLConsoleNotification.PhoneIncidentID;
                //----------
                if (inTBLConsoleNotification.PhoneNotificationType == lorrevia.com.UCS.Central.PhoneNotificationTypeCode.Automatic)
                {
                    this.PhoneNotificationType = PhoneNotificationTypeCode.Automatic;
                }
                else
                {
                    this.PhoneNotificationType = PhoneNotificationTypeCode.Manual;
                }
            }
        }
        //----------------------------------------
        public override string GetJsonString()
        {
            // Delegates to the static serializer, so the JsonBase override and the static call
            // produce identical text.
            return JsonMessageNotification.GetJsonString(this);
        }
        //----------------------------------------
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public string MessageNotificationID { get; set; }
        /// <summary>
        /// EmitDefaultValue = true makes null strings, false and zero appear as explicit JSON
        /// members instead of being omitted, so each key is present in the output.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public string NotificationRouteID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public string NotificationRouteCD { get; set; }
        //----------
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public bool MailNotification { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public string MailNotificationID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public string MailNotificationCD { get; set; }
        //----------
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public PhoneNotificationTypeCode PhoneNotificationType { get; set; }
        /// <summary>
        /// PhoneNotificationID and the CD below are filled for every phone type except None, but
        /// PhoneIncidentID only for Automatic and Manual.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public string PhoneNotificationID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public string PhoneNotificationCD { get; set; }
        //----------
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public string PhoneIncidentID { get; set; }
    }
    //============================================
    public class JsonMessageNotifications : lorrevia.com.Bridge.Json.JsonBase
    {
        // オブジェクトに変換（API用）
        public static JsonMessageNotifications GetObject(string inJsonString)
        {
            // Same decode path as the single record. An absent MessageNotifications key leaves the
            // array null, and an empty JSON array gives a zero-length array.
            System.Runtime.Serialization.Json.DataContractJsonSerializer ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(JsonMessageNotifications));
            System.IO.MemoryStream mem = new System.IO.MemoryStream(System.Text.Encoding.Unicode.GetBytes(inJsonString));
            return (JsonMessageNotifications)ser.ReadObject(mem);
        }
        // JSON文字列に変換（API用）
        public static string GetJsonString(JsonMessageNotifications inJsonMessageNotifications)
        {
            System.Runtime.Serialization.Json.DataContractJsonSerializer ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(JsonMessageNotifications));
            System.IO.MemoryStream mem = new System.IO.MemoryStream();
            ser.WriteObject(mem, inJsonMessageNotifications);
            mem.Position = 0;
            return new System.IO.StreamReader(mem).ReadToEnd();
        }
        //============================================
        public JsonMessageNotifications()
        {
        }
        //----------------------------------------
        public override string GetJsonString()
        {
            // With one argument this binds to the static overload, not back to this parameterless
            // override, so there is no recursion.
            return JsonMessageNotifications.GetJsonString(this);
        }
        //----------------------------------------
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public JsonMessageNotification[] MessageNotifications { get; set; }

        /// <summary>
        /// hasNext is serialized next to the array; nothing in this type sets it, so whoever builds
        /// the response assigns it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public bool hasNext { get; set; }
    }
}
