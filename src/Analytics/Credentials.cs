/*
 * Holds two internal constant strings, COLLECT and ENV_KEY, for analytics.
 */
namespace WordSlide.Analytics
{
    static class Credentials
    {
        internal const string COLLECT = "INSERT COLLECTION URL HERE";
        internal const string ENV_KEY = "INSERT ENV KEY HERE";
    }
}
