using System.Reflection;

namespace IpPbx.RemoteAdminConnector.Tests
{
    /// <summary>
    /// Reaches the forms' private handlers and fields, as the user's clicks would.
    /// </summary>
    internal static class Priv
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        public static object Call(object target, string method, params object[] args) =>
            (target as System.Type ?? target.GetType()).GetMethod(method, Flags).Invoke(target is System.Type ? null : target, args);

        public static T Get<T>(object target, string field) => (T)target.GetType().GetField(field, Flags).GetValue(target);

        public static void Set(object target, string field, object value) => target.GetType().GetField(field, Flags).SetValue(target, value);
    }
}
