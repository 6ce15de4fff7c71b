// Stand-in for the Betfair API servers, which can't be had here: the global service's login, the
// exchange service's getAllMarkets, getMarket and getMarketPricesCompressed (SOAP), and the results
// RSS feed, all on one port of localhost. Every answer is made from a book file (see book.xml),
// read anew on each request.
using System;
using System.Globalization;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace BetfairStub
{
    public class Server
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private readonly string _bookFile;
        private readonly HashSet<string> _sessionTokens = new HashSet<string>();
        private readonly HttpListener _listener = new HttpListener();

        public static void Main(string[] args)
        {
            string bookFile = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "book.xml");
            int port = args.Length > 1 ? Convert.ToInt32(args[1]) : 8731;
            new Server(bookFile).Start(port);
            Console.WriteLine("Betfair stand-in on http://localhost:{0}/ serving {1}", port, bookFile);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }

        public Server(string bookFile)
        {
            _bookFile = bookFile;
        }

        public void Start(int port)
        {
            _listener.Prefixes.Add(string.Format("http://localhost:{0}/", port));
            _listener.Start();
            _listener.BeginGetContext(OnRequest, null);
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void OnRequest(IAsyncResult ar)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.EndGetContext(ar);
                _listener.BeginGetContext(OnRequest, null);
            }
            catch (Exception)
            {
                return; // stopped
            }
            string answer;
            try
            {
                XElement book = XElement.Load(_bookFile);
                if (context.Request.Url.AbsolutePath.StartsWith("/results"))
                {
                    context.Response.ContentType = "application/rss+xml";
                    answer = Results(book).ToString();
                }
                else
                {
                    XElement call = XElement.Load(context.Request.InputStream).Descendants(Soap + "Body").Elements().First();
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    answer = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
                        new XElement(Soap + "Body", Answer(book, call))).ToString();
                }
            }
            catch (Exception e)
            {
                context.Response.StatusCode = 500;
                answer = e.ToString();
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private XElement Answer(XElement book, XElement call)
        {
            XNamespace ns = call.Name.Namespace;
            XElement request = call.Elements().First();
            string operation = call.Name.LocalName;
            if (operation == "login")
            {
                string token = string.Empty, error = "INVALID_USERNAME_OR_PASSWORD";
                // Any non-empty username and password gets a session here, unlike the real login
                // service, which checks them against an account.
                if (!string.IsNullOrEmpty(Field(request, "username")) && !string.IsNullOrEmpty(Field(request, "password")))
                {
                    token = Guid.NewGuid().ToString("N");
                    // Tokens stay valid until the process ends, unlike real Betfair sessions,
                    // which lapse after a spell without calls.
                    lock (_sessionTokens) _sessionTokens.Add(token);
                    error = "OK";
                }
                return Response(ns, operation, token, error);
            }

            string sessionToken = Field(request.Element(ns + "header"), "sessionToken");
            bool known;
            lock (_sessionTokens) known = sessionToken != null && _sessionTokens.Contains(sessionToken);
            if (!known) return Response(ns, operation, sessionToken, "NO_SESSION");

            if (operation == "getAllMarkets")
            {
                string records = string.Concat(book.Elements("market").Select(m => ":" + string.Join("~",
                    m.Attribute("id").Value, Escape(m.Attribute("name").Value), m.Attribute("status").Value,
                    ((long)(Start(m) - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds).ToString(CultureInfo.InvariantCulture),
                    Escape(m.Attribute("menuPath").Value), m.Elements("runner").Count(), Winners(m),
                    Number(m.Elements("runner").Sum(r => (double)r.Attribute("matched"))))));
                return Response(ns, operation, sessionToken, "OK", new XElement(ns + "marketData", records));
            }

            XElement market = book.Elements("market").FirstOrDefault(m => m.Attribute("id").Value == Field(request, "marketId"));
            if (market == null) return Response(ns, operation, sessionToken, "INVALID_MARKET");
            if (operation == "getMarket")
            {
                return Response(ns, operation, sessionToken, "OK", new XElement(ns + "market", new XElement(ns + "runners",
                    market.Elements("runner").Select(r => new XElement(ns + "Runner",
                        new XElement(ns + "selectionId", r.Attribute("id").Value), new XElement(ns + "name", r.Attribute("name").Value))))));
            }
            // Some values are fixed here rather than taken from the market as the real service
            // does. Currency is always GBP, discount and base rate are constant, and the in-play
            // delay and refresh time are 0. Each runner's last price matched, handicap, reduction
            // factor and SP prices are also 0.
            if (operation == "getMarketPricesCompressed")
            {
                // header: marketId~currency~status~inPlayDelay~winners~information~discountAllowed~baseRate~refreshTime,
                // then a record a runner: its ten fields and '|' price~amount~B or L~depth for each price.
                string prices = string.Join("~", market.Attribute("id").Value, "GBP", market.Attribute("status").Value, 0,
                    Winners(market), Escape(market.Attribute("name").Value), "true", "5.0", 0)
                    + string.Concat(market.Elements("runner").Select((r, index) => ":" + string.Join("~", r.Attribute("id").Value, index,
                        Number((double)r.Attribute("matched")), 0, 0, 0, "false", 0, 0, 0) + string.Concat(
                        r.Elements().Select((p, depth) => "|" + string.Join("~", Number((double)p.Attribute("price")), Number((double)p.Attribute("amount")),
                            p.Name.LocalName == "back" ? "B" : "L", depth + 1)))));
                return Response(ns, operation, sessionToken, "OK", new XElement(ns + "marketPrices", prices));
            }
            throw new NotSupportedException(operation);
        }

        /// <summary>
        /// One RSS item for each market of the book that has a winner.
        /// </summary>
        private static XElement Results(XElement book)
        {
            return new XElement("rss", new XAttribute("version", "2.0"), new XElement("channel",
                new XElement("title", "Betfair results"),
                book.Elements("market").Where(m => Winners(m) == 1).Select(m => new XElement("item",
                    new XElement("title", m.Attribute("menuPath").Value + " / " + m.Attribute("name").Value),
                    new XElement("link", "http://localhost/results?marketID=" + m.Attribute("id").Value),
                    new XElement("description", "Winner(s): " + m.Attribute("winner").Value)))));
        }

        private static XElement Response(XNamespace ns, string operation, string sessionToken, string errorCode, XElement content = null)
        {
            return new XElement(ns + (operation + "Response"), new XElement(ns + "Result",
                new XElement(ns + "header", new XElement(ns + "errorCode", errorCode == "NO_SESSION" ? errorCode : "OK"), new XElement(ns + "sessionToken", sessionToken)),
                new XElement(ns + "errorCode", errorCode), content));
        }

        /// <summary>
        /// A start written as a whole number is minutes from now; anything else is a date.
        /// </summary>
        private static DateTime Start(XElement market)
        {
            string start = market.Attribute("start").Value;
            int minutes;
            if (int.TryParse(start, out minutes)) return DateTime.UtcNow.AddMinutes(minutes);
            return DateTime.Parse(start, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }

        /// <summary>
        /// A market has at most one winner here, whereas the real exchange can settle markets with
        /// several.
        /// </summary>
        private static int Winners(XElement market)
        {
            return string.IsNullOrEmpty((string)market.Attribute("winner")) ? 0 : 1;
        }

        private static string Field(XElement element, string name)
        {
            return element == null ? null : element.Elements().Where(e => e.Name.LocalName == name).Select(e => e.Value).FirstOrDefault();
        }

        private static string Escape(string text)
        {
            return text.Replace(":", "\\:");
        }

        private static string Number(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
