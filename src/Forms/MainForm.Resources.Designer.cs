using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace IpPbx.RemoteAdminConnector.Forms
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    internal partial class MainForm
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal MainForm()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("IpPbx.RemoteAdminConnector.Forms.MainForm", typeof(MainForm).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static Point timerConnected_TrayLocation
        {
            get
            {
                return (Point)ResourceManager.GetObject("timerConnected.TrayLocation", resourceCulture);
            }
        }

        internal static Point timerReconnect_TrayLocation
        {
            get
            {
                return (Point)ResourceManager.GetObject("timerReconnect.TrayLocation", resourceCulture);
            }
        }

        internal static Point toolTipStatus_TrayLocation
        {
            get
            {
                return (Point)ResourceManager.GetObject("toolTipStatus.TrayLocation", resourceCulture);
            }
        }
    }
}
