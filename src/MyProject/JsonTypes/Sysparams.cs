/*
 * Wraps a parsed JSON object and exposes its "version" entry as a read-only string property.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using JsonCSharpClassGenerator;
namespace MyProject.JsonTypes
{
    internal class Sysparams
    {
        private JObject __jobject;

        public Sysparams(JObject obj)
        {
            __jobject = obj;
        }

        public string Version
        {
            get
            {
                // Reads from the held object on each access, so later changes to it show here.
                return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "version"));
            }
        }
    }
    
}
