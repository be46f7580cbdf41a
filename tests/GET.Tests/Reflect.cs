using System.Reflection;

namespace GET.Tests
{
    /// <summary>Reaches the program's own members that are not public, as the tests run its steps.</summary>
    internal static class Reflect
    {
        internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>Calls the object's method of that name.</summary>
        internal static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, Any).Invoke(o, args);
        }
    }
}
