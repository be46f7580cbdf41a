/*
 * Feeds the client's internal ApplicationArguments a command line through reflection and reads
 * back each named argument: the value that follows the switch's prefix, a default for a switch
 * that is not given, and null for an absent flag.
 */
using System;
using System.Reflection;
using Xunit;

namespace GET.Tests.Frame
{
    public class ApplicationArgumentsTests
    {
        // ApplicationArguments is internal to the program, so it is reached by reflection.
        private static readonly Type Args = typeof(Com.Sydevan.GET.ClientApp.TaskSelectedEventArgs).Assembly.GetType("Com.Sydevan.GET.ClientApp.ApplicationArguments");

        /// <summary>
        /// Call invokes a public static method with a single argument. new[] { arg } builds an
        /// object[], so a string[] argument is passed whole as that one parameter.
        /// </summary>
        private static object Call(string method, object arg)
        {
            return Args.GetMethod(method, BindingFlags.Public | BindingFlags.Static).Invoke(null, new[] { arg });
        }

        [Fact]
        public void CommandLineGivesServerConfigLanguageAndLogin()
        {
            // The last entry has no switch prefix and does not show up in any of the arguments
            // checked.
            Call("SetArguments", new[] { "-s:http://127.0.0.1:8080/GET/", "-C:other.xml", "-fl:de", "-u:alice", "-p:se:cret", "ignored" });

            Assert.Equal("http://127.0.0.1:8080/GET/", Call("GetArgument", "ForcedServerURL"));
            Assert.Equal("other.xml", Call("GetArgument", "ForcedConfigFile"));
            Assert.Equal("de", Call("GetArgument", "ForceLanguage"));
            Assert.Equal("alice", Call("GetArgument", "Username"));
            // Only the first colon ends the switch, so a value that itself holds a colon is kept
            // whole.
            Assert.Equal("se:cret", Call("GetArgument", "Password"));
            // QueryConfigFile is not on the command line and reads "N". Help is not given either
            // and reads null.
            Assert.Equal("N", Call("GetArgument", "QueryConfigFile"));
            Assert.Null(Call("GetArgument", "Help"));
        }
    }
}
