/*
 * Wraps a parsed JSON object of sport settings and exposes five of its keys as read-only string
 * properties, mostly URLs plus a form flag. Each getter fetches its key from the stored JObject as
 * a JValue on every call and converts it with ReadString, so values are never cached.
 */
namespace MyProject.JsonTypes {
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    
    
    internal class SportsParameters {
        private Newtonsoft.Json.Linq.JObject __jobject;
        public SportsParameters(Newtonsoft.Json.Linq.JObject obj) {
            __jobject = obj;
        }
        /// <summary>
        /// The property names drop the underscores of the JSON keys. The key literal, not the
        /// property name, decides which field is read, so renaming a property leaves its mapping
        /// unchanged.
        /// </summary>
        public string LiveScoreFeedURL {
            get {
                return JsonCSharpClassGenerator.JsonClassHelper.ReadString(JsonCSharpClassGenerator.JsonClassHelper.GetJToken<Newtonsoft.Json.Linq.JValue>(__jobject, "liveScoreFeed_URL"));
            }
        }
        public string MvMicrositeURL {
            get {
                return JsonCSharpClassGenerator.JsonClassHelper.ReadString(JsonCSharpClassGenerator.JsonClassHelper.GetJToken<Newtonsoft.Json.Linq.JValue>(__jobject, "mvMicrosite_URL"));
            }
        }
        public string LiveScoreDetailURL {
            get {
                return JsonCSharpClassGenerator.JsonClassHelper.ReadString(JsonCSharpClassGenerator.JsonClassHelper.GetJToken<Newtonsoft.Json.Linq.JValue>(__jobject, "liveScoreDetail_URL"));
            }
        }
        public string FormYN {
            get {
                return JsonCSharpClassGenerator.JsonClassHelper.ReadString(JsonCSharpClassGenerator.JsonClassHelper.GetJToken<Newtonsoft.Json.Linq.JValue>(__jobject, "form_YN"));
            }
        }
        public string FormURL {
            get {
                return JsonCSharpClassGenerator.JsonClassHelper.ReadString(JsonCSharpClassGenerator.JsonClassHelper.GetJToken<Newtonsoft.Json.Linq.JValue>(__jobject, "form_URL"));
            }
        }
    }
}
