/*
 * Wraps a parsed JSON object describing a runner and exposes five of its fields as typed,
 * read-only properties. The constructor keeps a reference to the JObject. Each getter looks up one
 * key on every access, fetching it as a JValue through the helper and converting it with the
 * matching Read method. Nothing is cached, so later edits to the object show up in later reads.
 */
namespace MyProject.JsonTypes {
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    
    
    internal class Runner {
        /// <summary>
        /// Set only by the constructor; every property reads from it.
        /// </summary>
        private Newtonsoft.Json.Linq.JObject __jobject;
        public Runner(Newtonsoft.Json.Linq.JObject obj) {
            __jobject = obj;
        }
        public int MarketId {
            get {
                return JsonCSharpClassGenerator.JsonClassHelper.ReadInteger(JsonCSharpClassGenerator.JsonClassHelper.GetJToken<Newtonsoft.Json.Linq.JValue>(__jobject, "marketId"));
            }
        }
        public string Name {
            get {
                return JsonCSharpClassGenerator.JsonClassHelper.ReadString(JsonCSharpClassGenerator.JsonClassHelper.GetJToken<Newtonsoft.Json.Linq.JValue>(__jobject, "name"));
            }
        }
        public int RunnerId {
            get {
                return JsonCSharpClassGenerator.JsonClassHelper.ReadInteger(JsonCSharpClassGenerator.JsonClassHelper.GetJToken<Newtonsoft.Json.Linq.JValue>(__jobject, "runnerId"));
            }
        }
        public int SelectionId {
            get {
                return JsonCSharpClassGenerator.JsonClassHelper.ReadInteger(JsonCSharpClassGenerator.JsonClassHelper.GetJToken<Newtonsoft.Json.Linq.JValue>(__jobject, "selectionId"));
            }
        }
        public bool Vacant {
            get {
                return JsonCSharpClassGenerator.JsonClassHelper.ReadBoolean(JsonCSharpClassGenerator.JsonClassHelper.GetJToken<Newtonsoft.Json.Linq.JValue>(__jobject, "vacant"));
            }
        }
    }
}
