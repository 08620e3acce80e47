/*
 * Reads a batch of messages posted through the API and validates them before returning them.
 * JsonMessage_Entries.GetObject deserializes the batch, passes the host name through JsonCommon,
 * rejects a missing Messages array and then runs Check on each JsonMessage_Entry.
 * JsonMessage_Entry.GetObject applies the same Check to a single posted message. The GetJsonString
 * methods only serialize and run no checks.
 */
namespace lorrevia.com.UCS.Json
{
    [System.Runtime.Serialization.DataContractAttribute()]
    public class JsonMessage_Entries : lorrevia.com.Bridge.Json.JsonBase
    {
        // オブジェクトに変換（API用）
        public static JsonMessage_Entries GetObject(string inJsonString)
        {
            System.Runtime.Serialization.Json.DataContractJsonSerializer ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(JsonMessage_Entries));
            System.IO.MemoryStream mem = new System.IO.MemoryStream(System.Text.Encoding.Unicode.GetBytes(inJsonString));
            JsonMessage_Entries entries = (JsonMessage_Entries)ser.ReadObject(mem);
            // The checked host name replaces the posted one, so the returned object carries the
            // value JsonCommon produced rather than the raw input.
            entries.HostName = JsonCommon.CheckHostName(entries.HostName);
            // Each entry is validated in turn, and the first entry that fails stops the whole
            // batch. A payload with no Messages key leaves the array null, which is refused.
            if (entries.Messages == null)
            {
                throw new JsonCheckException("Invalid Messages(Null)");
            }
            // An empty array passes: the loop runs zero times and the batch is returned with no
            // messages.
            foreach (JsonMessage_Entry entry in entries.Messages)
            {
                entry.Check();
            }
            return entries;
        }
        // JSON文字列に変換（API用）
        public static string GetJsonString(JsonMessage_Entries inJsonMessage_Entries)
        {
            System.Runtime.Serialization.Json.DataContractJsonSerializer ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(JsonMessage_Entries));
            System.IO.MemoryStream mem = new System.IO.MemoryStream();
            ser.WriteObject(mem, inJsonMessage_Entries);
            mem.Position = 0;
            return new System.IO.StreamReader(mem).ReadToEnd();
        }
        //============================================
        public JsonMessage_Entries()
        {
        }
        //----------------------------------------
        public override string GetJsonString()
        {
            return JsonMessage_Entries.GetJsonString(this);
        }
        //----------------------------------------
        [System.Runtime.Serialization.DataMemberAttribute(Name = "HostName", EmitDefaultValue = true)]
        public string HostName { get; set; }

        /// <summary>
        /// Explicit Name values pin the JSON keys, so renaming a property does not change the wire
        /// format.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "Messages", EmitDefaultValue = true)]
        public JsonMessage_Entry[] Messages { get; set; }
    }
    //============================================
    [System.Runtime.Serialization.DataContractAttribute()]
    public class JsonMessage_Entry : lorrevia.com.Bridge.Json.JsonBase
    {
        // オブジェクトに変換（API用）
        public static JsonMessage_Entry GetObject(string inJsonString)
        {
            System.Runtime.Serialization.Json.DataContractJsonSerializer ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(JsonMessage_Entry));
            System.IO.MemoryStream mem = new System.IO.MemoryStream(System.Text.Encoding.Unicode.GetBytes(inJsonString));
            JsonMessage_Entry e = (JsonMessage_Entry)ser.ReadObject(mem);
            // Running Check here keeps single-message input under the same rules as each element
            // of a batch.
            e.Check();
            return e;
        }
        // JSON文字列に変換（API用）
        public static string GetJsonString(JsonMessage_Entry inJsonMessage)
        {
            System.Runtime.Serialization.Json.DataContractJsonSerializer ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(JsonMessage_Entry));
            System.IO.MemoryStream mem = new System.IO.MemoryStream();
            ser.WriteObject(mem, inJsonMessage);
            mem.Position = 0;
            return new System.IO.StreamReader(mem).ReadToEnd();
        }
        //============================================
        public JsonMessage_Entry()
        {
        }
        //----------------------------------------
        public override string GetJsonString()
        {
            return JsonMessage_Entry.GetJsonString(this);
        }
        //----------------------------------------
        public void Check()
        {
            // Check changes the entry as well as examining it. MessageCD and Subject are replaced
            // by the values JsonCommon returns, while the results of the MessageType and Body
            // checks are not stored. Callers therefore read MessageCD and Subject after Check, not
            // before.
            JsonCommon.CheckMessageType(this.MessageType);
            this.MessageCD = JsonCommon.CheckNotificationCD_SendxxxEx(this.MessageCD);
            this.Subject = JsonCommon.CheckSubject(this.Subject);
            JsonCommon.CheckBody(this.Body);
        }
        //----------------------------------------
        [System.Runtime.Serialization.DataMemberAttribute(Name = "MessageType", EmitDefaultValue = true)]
        public MessageTypeCode MessageType { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name = "MessageCD", EmitDefaultValue = true)]
        public string MessageCD { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name = "Subject", EmitDefaultValue = true)]
        public string Subject { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name = "Body", EmitDefaultValue = true)]
        public string Body { get; set; }
    }
}
