/*
 * Wraps a parsed JSON document and exposes five of its top-level members, "sysparams",
 * "runnerprices", "marketupdates", "runners" and "sportsParameters", as typed objects or arrays.
 * Each property reads its member through JsonClassHelper only on first access and caches the
 * result in a private field, so later reads return the same instance. The string constructor
 * parses with JObject.Parse and forwards to the JObject constructor, so malformed JSON throws at
 * construction. A member is not touched until its property is read, so any problem with that
 * member can surface only then.
 */
namespace MyProject
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using JsonCSharpClassGenerator;

    internal class ScrapperData {
        private Newtonsoft.Json.Linq.JObject __jobject;

        /// <summary>
        /// DebuggerBrowsable Never hides the cache fields in the debugger, leaving the lazily
        /// loading properties as the view of the data.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private MyProject.JsonTypes.Sysparams _sysparams;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private MyProject.JsonTypes.Runnerprice[] _runnerprices;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private MyProject.JsonTypes.Marketupdates _marketupdates;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private MyProject.JsonTypes.Runner[] _runners;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private MyProject.JsonTypes.SportsParameters _sportsParameters;

        /// <summary>
        /// Throws on malformed JSON, and also if the root is not a JSON object, since JObject.Parse
        /// requires one.
        /// </summary>
        public ScrapperData(string json) : 
                this(Newtonsoft.Json.Linq.JObject.Parse(json)) {
        }

        public ScrapperData(Newtonsoft.Json.Linq.JObject obj) {
            __jobject = obj;
        }

        public MyProject.JsonTypes.Sysparams Sysparams {
            get {
                // The null check is the only guard: if the helper returns null, the read is
                // repeated on each access, and concurrent first reads may both run it.
                if ((this._sysparams == null)) {
                    this._sysparams = JsonCSharpClassGenerator.JsonClassHelper.ReadStronglyTypedObject<MyProject.JsonTypes.Sysparams>(JsonCSharpClassGenerator.JsonClassHelper.GetJToken<Newtonsoft.Json.Linq.JObject>(this.__jobject, "sysparams"));
                }
                return this._sysparams;
            }
        }

        public MyProject.JsonTypes.Runnerprice[] Runnerprices {
            get {
                if ((this._runnerprices == null)) {
                    // ReadArray gets the JArray, a ValueReader delegate wrapping
                    // ReadStronglyTypedObject for the elements, and the target array type; its
                    // result is cast to Runnerprice[], and Runners follows the same pattern.
                    this._runnerprices = ((MyProject.JsonTypes.Runnerprice[])(JsonCSharpClassGenerator.JsonClassHelper.ReadArray<MyProject.JsonTypes.Runnerprice>(JsonCSharpClassGenerator.JsonClassHelper.GetJToken<Newtonsoft.Json.Linq.JArray>(this.__jobject, "runnerprices"), new JsonCSharpClassGenerator.JsonClassHelper.ValueReader<MyProject.JsonTypes.Runnerprice>(JsonCSharpClassGenerator.JsonClassHelper.ReadStronglyTypedObject<MyProject.JsonTypes.Runnerprice>), typeof(MyProject.JsonTypes.Runnerprice[]))));
                }
                return this._runnerprices;
            }
        }

        public MyProject.JsonTypes.Marketupdates Marketupdates {
            get {
                if ((this._marketupdates == null)) {
                    this._marketupdates = JsonCSharpClassGenerator.JsonClassHelper.ReadStronglyTypedObject<MyProject.JsonTypes.Marketupdates>(JsonCSharpClassGenerator.JsonClassHelper.GetJToken<Newtonsoft.Json.Linq.JObject>(this.__jobject, "marketupdates"));
                }
                return this._marketupdates;
            }
        }

        public MyProject.JsonTypes.Runner[] Runners {
            get {
                if ((this._runners == null)) {
                    this._runners = ((MyProject.JsonTypes.Runner[])(JsonCSharpClassGenerator.JsonClassHelper.ReadArray<MyProject.JsonTypes.Runner>(JsonCSharpClassGenerator.JsonClassHelper.GetJToken<Newtonsoft.Json.Linq.JArray>(this.__jobject, "runners"), new JsonCSharpClassGenerator.JsonClassHelper.ValueReader<MyProject.JsonTypes.Runner>(JsonCSharpClassGenerator.JsonClassHelper.ReadStronglyTypedObject<MyProject.JsonTypes.Runner>), typeof(MyProject.JsonTypes.Runner[]))));
                }
                return this._runners;
            }
        }

        public MyProject.JsonTypes.SportsParameters SportsParameters {
            get {
                if ((this._sportsParameters == null)) {
                    this._sportsParameters = JsonCSharpClassGenerator.JsonClassHelper.ReadStronglyTypedObject<MyProject.JsonTypes.SportsParameters>(JsonCSharpClassGenerator.JsonClassHelper.GetJToken<Newtonsoft.Json.Linq.JObject>(this.__jobject, "sportsParameters"));
                }
                return this._sportsParameters;
            }
        }
    }
}
