// A plain stand-in for the game's own server ("OGServer", OGKey.OGServerApiPath), not that
// server: a small HTTP server on 127.0.0.1, written from the game's calls only. It answers the
// routes the game posts to with the shapes the game parses, from what it is given:
//   POST .../config                 form key, environment -> the config text held under key (the
//                                   RemoteConfig XML for "cc_trick", OGRemote.cs; the cross-sell
//                                   XML for "cross_sell", OGCrossSell.cs), or "Error: ..." if none.
//                                   Both environments get the same copy.
//   POST .../promotion/redeem       form sku, promotion_code -> JSON with the keys
//                                   OGPromotion.ApiResponse reads, checked against its code list.
//   POST .../rate-us/feedback       form sku, comment (escaped by the game) -> stored.
//   POST .../clound-data/put-user-data | get-user-data (form key[, value]),
//        .../put-multiple-user-data | get-multiple-user-data (form json_str) -> stored / returned
//                                   as {"result_set":[{"key":..,"value":..}]} (OGCloudDataRequest.cs).
//   GET  anything else              a file of that name under <data folder>/files (cross-sell
//                                   images named by URL in the cross-sell config), or 404.
// The api_key header is recorded, not checked. Redemption counts, feedback and cloud data are
// kept in memory and, when a data folder is given, in <data folder>/state.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace OGServerStandIn
{
    /// <summary>
    /// One promotion code. Codes file line: CODE REWARD_QUANTITY REWARD_CURRENCY EXPIRY MAX [SKU] [disabled]
    /// e.g. "WELCOME100 100 Coin 2099-12-31 1" (EXPIRY yyyy-MM-dd or "-", SKU "*" for any; the game
    /// grants coins only for the currency "Coin", and also knows "Solution" and "Clue").
    /// </summary>
    public class PromoCode
    {
        public string Code;
        public int RewardQuantity;
        public string RewardCurrency = "Coin";
        public DateTime? Expiry;
        public int MaxRedemptions = 1;
        public string Sku = "*";
        public bool Disabled;

        public static PromoCode Parse(string line)
        {
            string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (f.Length < 5) throw new FormatException("promo code line needs 5 fields: " + line);
            var c = new PromoCode
            {
                Code = f[0].ToUpperInvariant(),
                RewardQuantity = int.Parse(f[1], CultureInfo.InvariantCulture),
                RewardCurrency = f[2],
                Expiry = f[3] == "-" ? (DateTime?)null : DateTime.ParseExact(f[3], "yyyy-MM-dd", CultureInfo.InvariantCulture),
                MaxRedemptions = int.Parse(f[4], CultureInfo.InvariantCulture),
            };
            foreach (string extra in f.Skip(5))
                if (extra.Equals("disabled", StringComparison.OrdinalIgnoreCase)) c.Disabled = true; else c.Sku = extra;
            return c;
        }

        public static List<PromoCode> ReadFile(string path)
        {
            return File.ReadAllLines(path).Select(l => l.Trim())
                .Where(l => l.Length > 0 && !l.StartsWith("#")).Select(Parse).ToList();
        }
    }

    public class Feedback
    {
        public string Sku { get; set; }
        public string Comment { get; set; }
    }

    public class OGServer : IDisposable
    {
        class State
        {
            public Dictionary<string, int> Redeemed { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Cloud { get; set; } = new Dictionary<string, string>();
            public List<Feedback> Feedback { get; set; } = new List<Feedback>();
        }

        readonly object gate = new object();
        readonly Dictionary<string, string> configs = new Dictionary<string, string>();
        readonly Dictionary<string, PromoCode> codes = new Dictionary<string, PromoCode>();
        readonly List<string> requests = new List<string>();
        readonly string dataDir;
        State state = new State();
        HttpListener listener;
        Thread thread;

        /// <param name="dataDir">Folder for state.json and files/ (null: memory only).</param>
        public OGServer(string dataDir = null)
        {
            this.dataDir = dataDir;
            if (dataDir != null && File.Exists(StatePath))
                state = JsonSerializer.Deserialize<State>(File.ReadAllText(StatePath));
        }

        string StatePath { get { return Path.Combine(dataDir, "state.json"); } }

        public int Port { get; private set; }
        /// <summary>The address to give the game (OGSERVER_URL).</summary>
        public string ApiUrl { get { return "http://127.0.0.1:" + Port + "/api/v4"; } }
        /// <summary>Each request as "METHOD path", in order; optional echo for the program.</summary>
        public Action<string> Log;

        /// <summary>Serves text (e.g. a RemoteConfig XML) for a /config key such as "cc_trick".</summary>
        public OGServer SetConfig(string key, string text) { lock (gate) configs[key] = text; return this; }
        public OGServer SetConfigFile(string key, string path) { return SetConfig(key, File.ReadAllText(path)); }
        public OGServer AddCode(PromoCode c) { lock (gate) codes[c.Code.ToUpperInvariant()] = c; return this; }
        public OGServer AddCodes(IEnumerable<PromoCode> list) { foreach (var c in list) AddCode(c); return this; }

        public List<string> Requests { get { lock (gate) return requests.ToList(); } }
        public List<Feedback> ReceivedFeedback { get { lock (gate) return state.Feedback.ToList(); } }
        public int Redemptions(string code) { lock (gate) { int n; return state.Redeemed.TryGetValue(code.ToUpperInvariant(), out n) ? n : 0; } }

        /// <summary>Listens on 127.0.0.1:port (0: a free port). Returns the port.</summary>
        public int Start(int port = 0)
        {
            if (port == 0) port = FreePort();
            Port = port;
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            thread = new Thread(Loop) { IsBackground = true, Name = "OGServer" };
            thread.Start();
            return port;
        }

        public void Stop()
        {
            if (listener == null) return;
            try { listener.Stop(); listener.Close(); } catch (Exception) { }
            listener = null;
            thread.Join(2000);
        }

        public void Dispose() { Stop(); }

        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int p = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return p;
        }

        void Loop()
        {
            HttpListener l = listener;
            while (l.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = l.GetContext(); } catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
            }
        }

        void Serve(HttpListenerContext ctx)
        {
            int status = 200;
            string type = "application/json; charset=utf-8";
            byte[] body;
            try
            {
                string path = ctx.Request.Url.AbsolutePath;
                lock (gate) requests.Add(ctx.Request.HttpMethod + " " + path);
                if (Log != null) Log(ctx.Request.HttpMethod + " " + path);
                if (ctx.Request.HttpMethod == "POST")
                {
                    Dictionary<string, string> form = ReadForm(ctx.Request);
                    string text = Route(path, form, out status);
                    if (path.EndsWith("/config")) type = "text/plain; charset=utf-8";
                    body = Encoding.UTF8.GetBytes(text);
                }
                else
                {
                    string file = dataDir == null ? null : Path.Combine(dataDir, "files", Path.GetFileName(path));
                    if (file != null && File.Exists(file)) { body = File.ReadAllBytes(file); type = "application/octet-stream"; }
                    else { status = 404; body = Encoding.UTF8.GetBytes("404 Not Found"); type = "text/plain"; }
                }
            }
            catch (Exception e)
            {
                status = 500;
                type = "text/plain";
                body = Encoding.UTF8.GetBytes("Error: " + e.Message);
            }
            try
            {
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = type;
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
            catch (Exception) { }
        }

        string Route(string path, Dictionary<string, string> form, out int status)
        {
            status = 200;
            lock (gate)
            {
                if (path.EndsWith("/config"))
                {
                    string key = Field(form, "key"), text;
                    return configs.TryGetValue(key, out text) ? text : "Error: config [ " + key + " ] not found";
                }
                if (path.EndsWith("/promotion/redeem"))
                    return Json(Redeem(Field(form, "sku"), Field(form, "promotion_code").ToUpperInvariant()));
                if (path.EndsWith("/rate-us/feedback"))
                {
                    // The game escapes the comment (Uri.EscapeDataString) before putting it in the form.
                    state.Feedback.Add(new Feedback { Sku = Field(form, "sku"), Comment = Uri.UnescapeDataString(Field(form, "comment")) });
                    Save();
                    return Json(new Dictionary<string, object> { { "isSuccess", true } });
                }
                if (path.EndsWith("/clound-data/put-user-data"))
                {
                    state.Cloud[Field(form, "key")] = Field(form, "value");
                    Save();
                    return Json(new Dictionary<string, object> { { "isSuccess", true } });
                }
                if (path.EndsWith("/clound-data/put-multiple-user-data"))
                {
                    foreach (JsonElement item in JsonDocument.Parse(Field(form, "json_str")).RootElement.EnumerateArray())
                        state.Cloud[item.GetProperty("key").GetString()] = item.GetProperty("value").GetString();
                    Save();
                    return Json(new Dictionary<string, object> { { "isSuccess", true } });
                }
                if (path.EndsWith("/clound-data/get-user-data"))
                    return ResultSet(new[] { Field(form, "key") });
                if (path.EndsWith("/clound-data/get-multiple-user-data"))
                    return ResultSet(JsonDocument.Parse(Field(form, "json_str")).RootElement.EnumerateArray().Select(e => e.GetString()));
            }
            status = 404;
            return "404 Not Found";
        }

        /// <summary>
        /// The first failing check sets its flag: unknown code (no flag: the game calls it
        /// invalid), different sku, disabled, expired, then all redemptions used (isExceed). The
        /// server cannot tell devices apart (the game sends only sku and code), so a second
        /// redemption on one device is refused by the game itself (PlayerPrefs, OGPromotion.cs),
        /// and by this server once MaxRedemptions is reached.
        /// </summary>
        Dictionary<string, object> Redeem(string sku, string code)
        {
            var r = new Dictionary<string, object>
            {
                { "isSuceess", false }, { "isDifferentSku", false }, { "isDisableCode", false },
                { "isExceed", false }, { "code_redemption_quantity", 0 }, { "isExpired", false },
                { "promotion_expiry_date", "" }, { "reward_quantity", 0 }, { "reward_currency", "" },
            };
            PromoCode c;
            if (!codes.TryGetValue(code, out c)) return r;
            int used;
            state.Redeemed.TryGetValue(code, out used);
            if (c.Sku != "*" && c.Sku != sku) r["isDifferentSku"] = true;
            else if (c.Disabled) r["isDisableCode"] = true;
            else if (c.Expiry.HasValue && DateTime.Today > c.Expiry.Value)
            {
                r["isExpired"] = true;
                r["promotion_expiry_date"] = c.Expiry.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            else if (used >= c.MaxRedemptions)
            {
                r["isExceed"] = true;
                r["code_redemption_quantity"] = c.MaxRedemptions;
            }
            else
            {
                state.Redeemed[code] = used + 1;
                Save();
                r["isSuceess"] = true;
                r["reward_quantity"] = c.RewardQuantity;
                r["reward_currency"] = c.RewardCurrency;
            }
            return r;
        }

        string ResultSet(IEnumerable<string> keys)
        {
            var set = keys.Where(k => state.Cloud.ContainsKey(k))
                .Select(k => new Dictionary<string, object> { { "key", k }, { "value", state.Cloud[k] } }).ToList();
            return Json(new Dictionary<string, object> { { "result_set", set } });
        }

        void Save()
        {
            if (dataDir == null) return;
            Directory.CreateDirectory(dataDir);
            File.WriteAllText(StatePath, JsonSerializer.Serialize(state, new JsonSerializerOptions { WriteIndented = true }));
        }

        static string Json(object o) { return JsonSerializer.Serialize(o); }

        static string Field(Dictionary<string, string> form, string name)
        {
            string v;
            return form.TryGetValue(name, out v) ? v : "";
        }

        /// <summary>A WWWForm body: url-encoded, or multipart/form-data (text fields only).</summary>
        static Dictionary<string, string> ReadForm(HttpListenerRequest req)
        {
            var form = new Dictionary<string, string>();
            string body;
            using (var reader = new StreamReader(req.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            string ct = req.ContentType ?? "";
            int b = ct.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
            if (ct.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase) && b >= 0)
            {
                string boundary = "--" + ct.Substring(b + 9).Split(';')[0].Trim('"');
                foreach (string part in body.Split(new[] { boundary }, StringSplitOptions.None))
                {
                    int split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                    int n = part.IndexOf("name=\"", StringComparison.Ordinal);
                    if (split < 0 || n < 0 || n > split) continue;
                    string name = part.Substring(n + 6, part.IndexOf('"', n + 6) - n - 6);
                    string value = part.Substring(split + 4);
                    form[name] = value.EndsWith("\r\n") ? value.Substring(0, value.Length - 2) : value;
                }
                return form;
            }
            foreach (string pair in body.Split('&'))
            {
                if (pair.Length == 0) continue;
                int eq = pair.IndexOf('=');
                string k = eq < 0 ? pair : pair.Substring(0, eq), v = eq < 0 ? "" : pair.Substring(eq + 1);
                form[Uri.UnescapeDataString(k.Replace('+', ' '))] = Uri.UnescapeDataString(v.Replace('+', ' '));
            }
            return form;
        }
    }
}
