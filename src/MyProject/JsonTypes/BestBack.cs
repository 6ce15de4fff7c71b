/*
 * Wraps a JSON object and reads its "price" and "size" members as doubles on every property
 * access, with nothing cached.
 */
namespace MyProject.JsonTypes
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using JsonCSharpClassGenerator;

    internal class BestBack {
        
        private Newtonsoft.Json.Linq.JObject __jobject;
        
        public BestBack(Newtonsoft.Json.Linq.JObject obj) {
            __jobject = obj;
        }
        
        /// <summary>
        /// The member name goes to GetJToken with JValue as the expected token type, and ReadFloat
        /// turns that token into the double.
        /// </summary>
        public double Price {
            get {
                return JsonCSharpClassGenerator.JsonClassHelper.ReadFloat(JsonCSharpClassGenerator.JsonClassHelper.GetJToken<Newtonsoft.Json.Linq.JValue>(this.__jobject, "price"));
            }
        }
        
        public double Size {
            get {
                return JsonCSharpClassGenerator.JsonClassHelper.ReadFloat(JsonCSharpClassGenerator.JsonClassHelper.GetJToken<Newtonsoft.Json.Linq.JValue>(this.__jobject, "size"));
            }
        }
    }
}
