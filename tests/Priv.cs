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

        private static readonly System.Collections.Generic.List<object> kept = new System.Collections.Generic.List<object>();

        /// <summary>
        /// Keeps a form that the test does not dispose from being finalized: Mono's finalizer
        /// thread fails to release its window buffers, and the test run then stalls at its end.
        /// </summary>
        public static T Keep<T>(T form)
        {
            kept.Add(form);
            return form;
        }

        public static T Get<T>(object target, string field) => (T)target.GetType().GetField(field, Flags).GetValue(target);

        public static void Set(object target, string field, object value) => target.GetType().GetField(field, Flags).SetValue(target, value);

        /// <summary>
        /// Runs the message loop, as the program's would, until done or 20 seconds have passed.
        /// </summary>
        public static void PumpUntil(System.Func<bool> done)
        {
            var until = System.DateTime.Now.AddSeconds(20);
            while (!done() && System.DateTime.Now < until)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }
    }
}
