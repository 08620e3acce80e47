/*
 * Wraps an array of JsonOwner objects and a hasNext flag as one JSON document, serialized and
 * parsed with DataContractJsonSerializer like the single-owner type.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Data;
using System.IO;
using System.Text;
using lorrevia.com.Bridge.Json;

namespace lorrevia.com.UCS.Json
{
    [DataContract]
    public class JsonOwners : JsonBase
    {
        //
        //
        // common
        //
        public static JsonOwners GetObject( string inJsonString )
        {
            var dc = new DataContractJsonSerializer( typeof( JsonOwners ) );
            var ms = new MemoryStream( Encoding.Unicode.GetBytes( inJsonString ) );

            return ( ( JsonOwners )( dc.ReadObject( ms ) ) );
        }

        public static String GetJsonString( JsonOwners inJsonOwners )
        {
            var dc = new DataContractJsonSerializer( typeof( JsonOwners ) );
            var ms = new MemoryStream();

            dc.WriteObject( ms, inJsonOwners );

            ms.Position = 0;

            return ( ( new StreamReader( ms ).ReadToEnd() ) );
        }
        //
        //
        // データ転送用
        //
        public JsonOwners()
        {
        }

        public override string GetJsonString()
        {
            return ( GetJsonString( this ) );
        }

        /// <summary>
        /// Each owner contributes only its DataMember fields; the cached UTCDateTime values and
        /// Removed are not written and are recomputed from the date strings after parsing.
        /// </summary>
        [DataMember]
        public JsonOwner[] Owners
        {
            get;
            set;
        }

        [DataMember]
        public Boolean hasNext
        {
            get;
            set;
        }
    }
}
