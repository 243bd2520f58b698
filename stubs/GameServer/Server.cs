// Stand-in for the game server: answers the game's JSON requests over HTTP on 127.0.0.1, applying
// each to the one account it holds and replying in the game's own response classes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        private readonly HttpListener listener = new HttpListener();
        private volatile bool stopping;
        private readonly Dictionary<string, Func<JObject, object>> posts = new Dictionary<string, Func<JObject, object>>();
        private readonly Dictionary<string, Func<Dictionary<string, string>, object>> gets = new Dictionary<string, Func<Dictionary<string, string>, object>>();
        private readonly object gate = new object();
        private Thread thread;

        public Server(int port, RuleFiles rules, string requiredClientVersion)
        {
            Rules = rules;
            RequiredClientVersion = requiredClientVersion;
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
            Now = () => DateTime.UtcNow;
            AddAccountPaths();
            AddEconomyPaths();
            AddLootPaths();
            AddLeaguePaths();
        }

        public string Url { get; private set; }
        public RuleFiles Rules { get; private set; }
        public string RequiredClientVersion { get; set; }

        /// <summary>
        /// The server's clock; a test may move it.
        /// </summary>
        public Func<DateTime> Now { get; set; }

        /// <summary>
        /// The one account; null until the first login creates it.
        /// </summary>
        public Account Account { get; set; }

        /// <summary>
        /// Offers on sale, and promo codes with what they give: server data, not rules.
        /// </summary>
        public readonly List<DbOffer> Offers = new List<DbOffer>();
        public readonly Dictionary<string, TrollsModel.PromoCodeResponse> PromoCodes = new Dictionary<string, TrollsModel.PromoCodeResponse>();

        public void Start()
        {
            listener.Start();
            thread = new Thread(Listen) { IsBackground = true, Name = "GameServer" };
            thread.Start();
        }

        public void Stop()
        {
            stopping = true;
            listener.Stop();
            listener.Close();
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (ObjectDisposedException)
                {
                    // Stopped while answering.
                    return;
                }
                catch (HttpListenerException)
                {
                    return;
                }
                catch (InvalidOperationException) when (stopping)
                {
                    // Its response cut off by the stop.
                    return;
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath.TrimStart('/');
            int status = 200;
            string body;
            try
            {
                object reply;
                lock (gate)
                {
                    reply = Handle(context.Request, path);
                }
                body = JsonConvert.SerializeObject(reply, JsonTools.NetworkSerializerSettings);
            }
            catch (RequestError ex)
            {
                status = 400;
                body = ex.Message;
            }
            catch (KeyNotFoundException)
            {
                status = 404;
                body = "Unknown path " + path + ".";
            }
            Console.WriteLine(context.Request.HttpMethod + " " + path + " -> " + status);

            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = status == 200 ? "application/json" : "text/plain";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.OutputStream.Close();
        }

        private object Handle(HttpListenerRequest request, string path)
        {
            if (request.HttpMethod == "GET")
            {
                var query = new Dictionary<string, string>();
                foreach (var key in request.QueryString.AllKeys)
                {
                    query[key] = request.QueryString[key];
                }
                return gets[path](query);
            }

            string text;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                text = reader.ReadToEnd();
            }
            JObject json;
            try
            {
                json = string.IsNullOrEmpty(text) ? new JObject() : JObject.Parse(text);
            }
            catch (JsonException ex)
            {
                throw new RequestError("Unreadable request: " + ex.Message);
            }
            var handler = posts[path];

            // Every request but the login names the account it is for.
            if (path != "LoginPlayer" && path != "Server/List" && path != "LoadGuestPlayer")
            {
                var playerId = (string)json["PlayerId"];
                if ((Account == null || playerId != Account.Player._id) && !SelectAccount(playerId))
                {
                    throw new RequestError("Unknown player " + playerId + ".");
                }
                Account.Player.Updated = Now();
                RefreshDailyGems();
            }
            return handler(json);
        }

        /// <summary>
        /// The reply most paths give: the account's state after the request.
        /// </summary>
        private PlayerResponse State()
        {
            var player = Account.Player;
            return new PlayerResponse
            {
                Currencies = player.Currencies,
                Upgrades = player.Upgrades,
                ConsumableItems = player.ConsumableItems,
                LootQueue = player.LootQueue,
                Mailbox = player.Mailbox,
                DailyGems = player.DailyGems,
                Achievements = player.Achievements,
                Warchief = player.Warchief,
            };
        }

        private static T Enum<T>(JObject request, string name)
        {
            return (T)System.Enum.ToObject(typeof(T), (int?)request[name] ?? 0);
        }
    }
}
