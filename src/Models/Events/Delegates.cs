/*
 * Container for reusable delegate types with zero, one or two generic arguments.
 */
namespace PellaRa.BridaRa.View.Models.Events
{
    public class Delegates
    {
        public delegate void NoArgDelegate();
        public delegate void OneArgDelegate<T>(T arg);
        public delegate void TwoArgDelegate<T,S>(T arg1,S arg2);
    }
}
