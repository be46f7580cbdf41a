using System.Runtime.CompilerServices;
using Com.Sydevan.GET.MessagingLayer;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace GET.Tests
{
    internal static class TestSetup
    {
        // Messaging reads GlobalWebServiceEndpointUri from App.config once, on its first use; under Mono, once System.Web
        // has been used, appSettings come from its configuration instead, so Messaging is initialised before any test runs.
        [ModuleInitializer]
        internal static void Initialize()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Messaging).TypeHandle);
        }
    }
}
