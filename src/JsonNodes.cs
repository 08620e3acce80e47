/*
 * Wraps an array of JsonNode objects and a hasNext flag as one JSON document, with the same
 * DataContractJsonSerializer round-trip helpers as the single-node type.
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
    public class JsonNodes : JsonBase
    {
        //
        //
        // common
        //
        public static JsonNodes GetObject( string inJsonString )
        {
            var dc = new DataContractJsonSerializer( typeof( JsonNodes ) );
            var ms = new MemoryStream( Encoding.Unicode.GetBytes( inJsonString ) );

            return ( ( JsonNodes )( dc.ReadObject( ms ) ) );
        }

        public static String GetJsonString( JsonNodes inJsonNodes )
        {
            var dc = new DataContractJsonSerializer( typeof( JsonNodes ) );
            var ms = new MemoryStream();

            dc.WriteObject( ms, inJsonNodes );

            // Rewinding is needed before reading, or ReadToEnd would see nothing after
            // WriteObject.
            ms.Position = 0;

            return ( ( new StreamReader( ms ).ReadToEnd() ) );
        }
        //
        //
        // データ転送用
        //
        public JsonNodes()
        {
        }

        public override string GetJsonString()
        {
            return ( GetJsonString( this ) );
        }

        /// <summary>
        /// Each element is written through JsonNode's own data contract; a null array is written as
        /// JSON null.
        /// </summary>
        [DataMember]
        public JsonNode[] Nodes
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
