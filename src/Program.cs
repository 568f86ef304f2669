using System;
using System.IO;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using SWConfigDataSharedLib.Tracing;


namespace IpPbx.RemoteAdminConnector
{
    /// <summary>
    /// Start-up entry point. It refuses to run beside a second instance, the Lync plugin or the
    /// desktop client, each of which it detects through a named kernel object.
    /// </summary>
    static class Program
    {

        /// <summary>
        /// The name of the mutex used to synchronize all instances
        /// </summary>
        const string SINGLETON_MUTEXNAME = "Global\\RemoteAdminConnector";

        /// <summary>
        /// The name of the mutex used to synchronize with the Lync plugin
        /// </summary>
        const string SINGLETON_MUTEXNAME_PLUGIN = "IpPbx.Client.Lync.Plugin.Singleton";

        /// <summary>
        /// The name of the semaphore used to synchronize with VelvodexIt!
        /// </summary>
        const string SINGLETON_MUTEXNAME_SWYXIT = "VelvodexIt!";

        /// <summary>
        /// Level "2" is TraceLevel.Warning. A config entry for the "RAConn" switch overrides it.
        /// </summary>
        private static STraceInfo logger = new STraceInfo(new TraceSwitch("RAConn", "RAConn", "2"), typeof(Program), true);

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Any exception during start-up is only traced. The process then ends without showing
            // the user a message.
            try
            {
                logger.TraceInfo("Main", "Remote admin connector is starting");
                // Make sure we have the right culture. Sometimes VS messes that up.
                string applicationIconFile = null;
                // If the configured culture name is invalid or unavailable, the threads keep the
                // operating system culture.
                try
                {
                    Application.CurrentCulture = new CultureInfo(Properties.Settings.Default.Culture);
                    Thread.CurrentThread.CurrentCulture = Application.CurrentCulture;
                    Thread.CurrentThread.CurrentUICulture = Application.CurrentCulture;
                }
                catch (Exception)
                {
                    // It is a good idea to ignore this error because if the Lync language pack is not installed,
                    // the user can only use the US-English culture.
                }

                // Check if we also have an icon file we can use.
                try
                {
                    string path = Application.ExecutablePath;
                    // Drops the last four characters, assuming a ".exe" extension, e.g.
                    // C:\Tools\RAConn.exe gives C:\Tools\RAConn.ico. If the file is missing,
                    // applicationIconFile stays null.
                    path = String.Format("{0}.ico", path.Substring(0, path.Length - 4));
                    if (File.Exists(path))
                    {
                        applicationIconFile = path;
                    }
                }
                catch (Exception)
                { }

                // True for a first argument such as "-t", "/T" or "/tray": the first character is
                // '-' or '/' and the second is 't' or 'T'.
                bool hidden = ((args.Length > 0) && (args[0].Length > 1) && ("-/".Contains(args[0].Substring(0, 1))) && ("tT".Contains(args[0].Substring(1, 1))));
                // Both calls must come before the first window is created, including the message
                // boxes below.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // Upgrade the settings as needed
                UpgradeSettingsIfNeeded();

                // Avoid multiple instances
                using (var mutex = new Mutex(false, SINGLETON_MUTEXNAME))
                {
                    // The "Global\" prefix makes the name machine-wide, so instances in other
                    // sessions count too. The 1 ms wait fails if another process already owns the
                    // mutex.
                    if (!mutex.WaitOne(1))
                    {
                        MessageBox.Show(Properties.Resources.ErrorAlreadyRunning, Properties.Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        logger.TraceWarning("Main", "Quitting because another instance is running");
                        return;
                    }

                    // Avoid running concurrently with the Lormevan Lync Plugin because it also listens to the same named pipe.
                    // So we check if it is running and if so we display a message and terminate since it is not usefull 
                    // to have both the standalone and the Lync plugin running at the same time
                    Mutex pluginmutex;
                    // Only the object's existence matters. Without a "Global\" prefix the name is
                    // looked up in the current session only.
                    if (Mutex.TryOpenExisting(SINGLETON_MUTEXNAME_PLUGIN, out pluginmutex))
                    {
                        MessageBox.Show(Properties.Resources.ErrorRunningLyncPlugin, Properties.Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        logger.TraceWarning("Main", "Quitting because Lync Plugin is running");
                        return;
                    }

                    Semaphore velvodexITSem;
                    // The client is detected through a named semaphore, so
                    // Semaphore.TryOpenExisting is used here rather than Mutex.
                    if (Semaphore.TryOpenExisting(SINGLETON_MUTEXNAME_SWYXIT, out velvodexITSem))
                    {
                        MessageBox.Show(Properties.Resources.ErrorRunningClient, Properties.Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        logger.TraceWarning("Main", "Quitting because VelvodexIt! is running");
                        return;
                    }
                    // Running the form inside the using block keeps the single-instance mutex
                    // owned until the main form closes.
                    Application.Run(new Forms.MainForm(applicationIconFile));
                }
            }
            catch (Exception ex)
            {
                logger.TraceError("Remote Admin connector start failed: " + ex.Message);
                logger.TraceException(ex);
            }
        }

        /// <summary>
        /// Updates the settings to from a previous version to this version.
        /// </summary>
        static void UpgradeSettingsIfNeeded()
        {
            // NeedsUpgrade defaults to True, so it is true whenever the user settings are fresh,
            // as after a version change. Clearing and saving it makes the upgrade run once per
            // version.
            if (Properties.Settings.Default.NeedsUpgrade)
            {
                logger.TraceInfo("UpgradeSettingsIfNeeded", "The settings are going to be upgraded");
                // Only need to upgrade if we are changing assemblies and the settings version has changed.
                Properties.Settings.Default.Upgrade();

                // If there are any addresses from the previous assembly, move them to a new tenant.
                StringCollection oldAdresses = Properties.Settings.Default.Adresses;
                // Null when there is no previous version or it stored no addresses.
                if (oldAdresses != null)
                {
                    // Make sure we have somewhere to place old tenants
                    if (Properties.Settings.Default.Tenants == null)
                    {
                        Properties.Settings.Default.Tenants = new StringCollection();
                    }

                    // Move all the old addresses to the new location
                    foreach (string address in oldAdresses)
                    {
                        // The empty part before '|' leaves the name blank and keeps only the
                        // address, e.g. "pbx01" becomes "|pbx01".
                        Properties.Settings.Default.Tenants.Add("|" + address);
                    }
                    // Moved: the next version's upgrade finds none to add again.
                    Properties.Settings.Default.Adresses = null;
                }
                // Cleared before Save so that the saved file records it. If Save throws, the file
                // keeps the old value and the next start tries the upgrade again.
                Properties.Settings.Default.NeedsUpgrade = false;

                // Save the settings to disk.
                try
                {
                    Properties.Settings.Default.Save();
                    // Reload re-reads the stored values so that memory matches what was written.
                    Properties.Settings.Default.Reload();
                    logger.TraceInfo("UpgradeSettingsIfNeeded", "The settings were successfully upgraded");
                }
                catch (Exception ex)
                {
                    logger.TraceError("UpgradeSettingsIfNeeded", String.Format("The settings could not be upgraded: {0}", ex.Message));
                    logger.TraceExceptionStackTraceOnVerbose(ex);
                }
            }
            else
            {
                logger.TraceInfo("UpgradeSettingsIfNeeded", "The settings do not need upgrade");
            }
            return;
        }
    }
}
