using System.Linq;
using Firebase.Analytics;

namespace Dorrimex.Analysis
{
    /// <summary>
    /// Sends analytics events; the arguments after the name are key, value pairs.
    /// </summary>
    public class AnalysisManager : Singleton<AnalysisManager>
    {
        public void Event(string name, params object[] keyValues)
        {
            var parameters = Enumerable.Range(0, keyValues.Length / 2)
                .Select(i => new Parameter(keyValues[2 * i].ToString(), keyValues[2 * i + 1]?.ToString()))
                .ToArray();
            FirebaseAnalytics.LogEvent(name, parameters);
        }
    }
}
