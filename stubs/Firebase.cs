// Stand-in for the Firebase SDK (Firebase, Firebase.Analytics): dependencies are always available
// and analytics events are printed.
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableOther,
    }

    public class FirebaseApp
    {
        public static FirebaseApp DefaultInstance { get; } = new FirebaseApp();

        /// <summary>
        /// Always answers Available at once without checking anything, whereas the real call checks
        /// the device and can report missing dependencies.
        /// </summary>
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        public string name;
        public string value;

        public Parameter(string name, string value)
        {
            this.name = name;
            this.value = value;
        }
    }

    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Console.WriteLine("Analytics " + name + " " + string.Join(" ", parameters.Select(p => p.name + "=" + p.value)));
        }
    }
}
