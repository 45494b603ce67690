using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

using Newtonsoft.Json;

using WordSlide.Data;
using WordSlide.GameCore;
using WordSlide.Store;

namespace WordSlide.Analytics
{
    /// <summary>
    /// Reports game events to the collection server: one JSON POST per event to COLLECT + "/" +
    /// ENV_KEY, sent in the background; a failed send is dropped.
    /// </summary>
    static class AnalyticsController
    {
        /// <summary>
        /// When set, this environment variable replaces Credentials.COLLECT.
        /// </summary>
        internal const string COLLECT_SETTING = "WORDSLIDE_ANALYTICS_URL";

        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        private static string collectUrl => (Environment.GetEnvironmentVariable(COLLECT_SETTING) ?? Credentials.COLLECT) + "/" + Credentials.ENV_KEY;

        internal static Task OpenedStore()
        {
            return Send("opened_store", new Dictionary<string, object>());
        }

        internal static Task AttemptedPurchase(int amount)
        {
            return Send("attempted_purchase", new Dictionary<string, object> { { "amount", amount } });
        }

        internal static Task Transaction(StoreItem item)
        {
            return Send("transaction", new Dictionary<string, object> { { "sku", item.Sku }, { "amount", item.Amount }, { "price", item.Price }, { "currency", item.CurrencyCode } });
        }

        internal static Task WentToGriddition(string source)
        {
            return Send("went_to_griddition", new Dictionary<string, object> { { "source", source } });
        }

        internal static Task WentToWordCluster(string source)
        {
            return Send("went_to_word_cluster", new Dictionary<string, object> { { "source", source } });
        }

        internal static Task LevelCompleted(Level level, int seconds)
        {
            return Send("level_completed", new Dictionary<string, object> { { "level", level.Number }, { "type", level.LevelType }, { "seconds", seconds }, { "hints_used", level.HintsUsed } });
        }

        internal static Task RatingAnswer(Player.RatingType answer)
        {
            return Send("rating_answer", new Dictionary<string, object> { { "answer", answer.ToString() } });
        }

        internal static Task InAppPurchaseException(string error)
        {
            return Send("in_app_purchase_exception", new Dictionary<string, object> { { "error", error } });
        }

        /// <summary>
        /// The body is built on the caller's thread; the POST runs on the thread pool, so a frame
        /// never waits for it.
        /// </summary>
        private static Task Send(string name, Dictionary<string, object> parameters)
        {
            string body = JsonConvert.SerializeObject(new Dictionary<string, object>
            {
                { "event", name },
                { "user_id", GameRoot.Instance.Player.Uuid },
                { "time", DateTime.UtcNow.ToString("o") },
                { "parameters", parameters }
            });
            string url = collectUrl;
            return Task.Run(async () =>
            {
                try
                {
                    using (var content = new StringContent(body, Encoding.UTF8, "application/json"))
                    using (await client.PostAsync(url, content))
                    {
                    }
                }
                catch (Exception)
                {
                    // No network, or the placeholder URL as shipped: the event is dropped.
                }
            });
        }
    }
}
