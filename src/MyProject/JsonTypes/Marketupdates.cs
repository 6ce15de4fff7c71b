/*
 * Gives typed, read-only access to one market update JSON object. Each property reads its named
 * key from the wrapped JObject through JsonClassHelper every time it is read, and nothing is
 * cached.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using JsonCSharpClassGenerator;

   namespace MyProject.JsonTypes {
       internal class Marketupdates {
           /// <summary>
           /// Holds the object passed to the constructor by reference, so properties reflect any
           /// later change to that JObject.
           /// </summary>
           private JObject __jobject;
           public Marketupdates(JObject obj) {
               this.__jobject = obj;

           }

           public Int32 BetDelay {
             get {
                 return JsonCSharpClassGenerator.JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(__jobject, "betDelay"));
             }
           }


           public Boolean BspReconciled {
             get {
                 return JsonCSharpClassGenerator.JsonClassHelper.ReadBoolean(JsonClassHelper.GetJToken<JValue>(__jobject, "bspReconciled"));
             }
           }


           public Int32 Id {
             get {
                 return JsonCSharpClassGenerator.JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(__jobject, "id"));
             }
           }


           public Double ProfitAndLossForSettledBets {
             get {
                 return JsonCSharpClassGenerator.JsonClassHelper.ReadFloat(JsonClassHelper.GetJToken<JValue>(__jobject, "profitAndLossForSettledBets"));
             }
           }


           public String Status {
             get {
                 return JsonCSharpClassGenerator.JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "status"));
             }
           }


           /// <summary>
           /// totalMoneyMatched is read as a string, unlike profitAndLossForSettledBets, which is
           /// read as a double.
           /// </summary>
           public String TotalMoneyMatched {
             get {
                 return JsonCSharpClassGenerator.JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "totalMoneyMatched"));
             }
           }


       }

   }
