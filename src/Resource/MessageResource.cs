using System;
using System.Collections.Generic;
using System.IO;

namespace lorrevia.com.UCS.Resource
{
    /// <summary>
    /// The text of a message code, from MessageResource.txt beside the program: one code a line,
    /// MessageCD, Subject and Body separated by tabs.
    /// </summary>
    public class MessageResource
    {
        private const string c_FileName = "MessageResource.txt";

        private static readonly Lazy<Dictionary<string, MessageResource>> s_MessageResources = new Lazy<Dictionary<string, MessageResource>>(doLoad);

        public string MessageCD { get; private set; }
        public string Subject { get; private set; }
        public string Body { get; private set; }

        /// <summary>
        /// The resource of the code, or null when there is none.
        /// </summary>
        public static MessageResource GetMessageResource(string inMessageCD)
        {
            MessageResource tMessageResource;
            if (inMessageCD == null || s_MessageResources.Value.TryGetValue(inMessageCD, out tMessageResource) == false)
            {
                return null;
            }
            return tMessageResource;
        }

        private static Dictionary<string, MessageResource> doLoad()
        {
            Dictionary<string, MessageResource> tMessageResources = new Dictionary<string, MessageResource>();
            foreach (string tLine in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, c_FileName)))
            {
                string[] tFields = tLine.Split('\t');
                if (tFields.Length != 3)
                {
                    continue;
                }
                MessageResource tMessageResource = new MessageResource();
                tMessageResource.MessageCD = tFields[0];
                tMessageResource.Subject = tFields[1];
                tMessageResource.Body = tFields[2];
                tMessageResources[tMessageResource.MessageCD] = tMessageResource;
            }
            return tMessageResources;
        }
    }
}
