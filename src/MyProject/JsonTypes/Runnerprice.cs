/*
 * Wraps a parsed JSON object and keeps only a reference to it. BestBacks looks up its "bestBacks"
 * array and converts each element to a BestBack through JsonClassHelper's strongly typed reader.
 */
namespace MyProject.JsonTypes {
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    
    
    /// <summary>
    /// Read-only view over one runner's prices; the best backs are read anew on each access.
    /// </summary>
    internal class Runnerprice {
        private Newtonsoft.Json.Linq.JObject __jobject;
        public Runnerprice(Newtonsoft.Json.Linq.JObject obj) {
            __jobject = obj;
        }
        public MyProject.JsonTypes.BestBack[] BestBacks {
            get {
                // The conversion runs on every read, so a loop over BestBacks should keep the
                // returned array rather than read the property again.
                return ((MyProject.JsonTypes.BestBack[])(JsonCSharpClassGenerator.JsonClassHelper.ReadArray<MyProject.JsonTypes.BestBack>(JsonCSharpClassGenerator.JsonClassHelper.GetJToken<Newtonsoft.Json.Linq.JArray>(__jobject, "bestBacks"), new JsonCSharpClassGenerator.JsonClassHelper.ValueReader<MyProject.JsonTypes.BestBack>(JsonCSharpClassGenerator.JsonClassHelper.ReadStronglyTypedObject<MyProject.JsonTypes.BestBack>), typeof(MyProject.JsonTypes.BestBack[]))));
            }
        }
    }
}
