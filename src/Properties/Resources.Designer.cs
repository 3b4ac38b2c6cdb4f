using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace EnvironmentManager.Properties
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("EnvironmentManager.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static Bitmap acceptance
        {
            get { return (Bitmap)ResourceManager.GetObject("acceptance", resourceCulture); }
        }

        internal static Bitmap add_dtap_folder
        {
            get { return (Bitmap)ResourceManager.GetObject("add_dtap_folder", resourceCulture); }
        }

        internal static Bitmap add_environment
        {
            get { return (Bitmap)ResourceManager.GetObject("add_environment", resourceCulture); }
        }

        internal static Bitmap AdminLogo
        {
            get { return (Bitmap)ResourceManager.GetObject("AdminLogo", resourceCulture); }
        }

        internal static Icon AM_Admin_API
        {
            get { return (Icon)ResourceManager.GetObject("AM_Admin_API", resourceCulture); }
        }

        internal static Bitmap AM_Logo
        {
            get { return (Bitmap)ResourceManager.GetObject("AM_Logo", resourceCulture); }
        }

        internal static Icon AMGUI
        {
            get { return (Icon)ResourceManager.GetObject("AMGUI", resourceCulture); }
        }

        internal static Bitmap aMIconWhiteLarge
        {
            get { return (Bitmap)ResourceManager.GetObject("aMIconWhiteLarge", resourceCulture); }
        }

        internal static Bitmap arrow_left
        {
            get { return (Bitmap)ResourceManager.GetObject("arrow_left", resourceCulture); }
        }

        internal static Bitmap arrow_right
        {
            get { return (Bitmap)ResourceManager.GetObject("arrow_right", resourceCulture); }
        }

        internal static Bitmap blue_square
        {
            get { return (Bitmap)ResourceManager.GetObject("blue_square", resourceCulture); }
        }

        internal static Bitmap cog
        {
            get { return (Bitmap)ResourceManager.GetObject("cog", resourceCulture); }
        }

        internal static Bitmap compare
        {
            get { return (Bitmap)ResourceManager.GetObject("compare", resourceCulture); }
        }

        internal static Bitmap copy_environment
        {
            get { return (Bitmap)ResourceManager.GetObject("copy_environment", resourceCulture); }
        }

        internal static Bitmap development
        {
            get { return (Bitmap)ResourceManager.GetObject("development", resourceCulture); }
        }

        internal static Bitmap dtap_folder
        {
            get { return (Bitmap)ResourceManager.GetObject("dtap_folder", resourceCulture); }
        }

        internal static Bitmap dtap_unassigned
        {
            get { return (Bitmap)ResourceManager.GetObject("dtap_unassigned", resourceCulture); }
        }

        internal static string EnvironmentCopyDialog_CopyPrefix
        {
            get { return ResourceManager.GetString("EnvironmentCopyDialog_CopyPrefix", resourceCulture); }
        }

        internal static Bitmap gray_square
        {
            get { return (Bitmap)ResourceManager.GetObject("gray_square", resourceCulture); }
        }

        internal static Bitmap ixteVoLogo
        {
            get { return (Bitmap)ResourceManager.GetObject("ixteVoLogo", resourceCulture); }
        }

        internal static Bitmap Logo
        {
            get { return (Bitmap)ResourceManager.GetObject("Logo", resourceCulture); }
        }

        internal static Bitmap logo_258x50_white
        {
            get { return (Bitmap)ResourceManager.GetObject("logo_258x50_white", resourceCulture); }
        }

        internal static string MainForm_CheckLicense_ExpirationMessage
        {
            get { return ResourceManager.GetString("MainForm_CheckLicense_ExpirationMessage", resourceCulture); }
        }

        internal static string MainForm_CheckLicense_Message
        {
            get { return ResourceManager.GetString("MainForm_CheckLicense_Message", resourceCulture); }
        }

        internal static string MainForm_DeleteDtap_ConfirmationMessage
        {
            get { return ResourceManager.GetString("MainForm_DeleteDtap_ConfirmationMessage", resourceCulture); }
        }

        internal static string MainForm_DeleteEnvironment_ConfirmationMessage
        {
            get { return ResourceManager.GetString("MainForm_DeleteEnvironment_ConfirmationMessage", resourceCulture); }
        }

        internal static string MainForm_DtapTreeView_NewDtapChainNodeText
        {
            get { return ResourceManager.GetString("MainForm_DtapTreeView_NewDtapChainNodeText", resourceCulture); }
        }

        internal static string MainForm_DtapTreeView_UnassignedNodeText
        {
            get { return ResourceManager.GetString("MainForm_DtapTreeView_UnassignedNodeText", resourceCulture); }
        }

        internal static Bitmap mini_admin_api
        {
            get { return (Bitmap)ResourceManager.GetObject("mini_admin_api", resourceCulture); }
        }

        internal static Bitmap mini_am
        {
            get { return (Bitmap)ResourceManager.GetObject("mini_am", resourceCulture); }
        }

        internal static Bitmap move
        {
            get { return (Bitmap)ResourceManager.GetObject("move", resourceCulture); }
        }

        internal static Bitmap pencil
        {
            get { return (Bitmap)ResourceManager.GetObject("pencil", resourceCulture); }
        }

        internal static Bitmap production
        {
            get { return (Bitmap)ResourceManager.GetObject("production", resourceCulture); }
        }

        internal static Bitmap questionsign
        {
            get { return (Bitmap)ResourceManager.GetObject("questionsign", resourceCulture); }
        }

        internal static Bitmap red_Square
        {
            get { return (Bitmap)ResourceManager.GetObject("red_Square", resourceCulture); }
        }

        internal static Bitmap @remove
        {
            get { return (Bitmap)ResourceManager.GetObject("remove", resourceCulture); }
        }

        internal static Bitmap shortcut
        {
            get { return (Bitmap)ResourceManager.GetObject("shortcut", resourceCulture); }
        }

        internal static Bitmap splash_screen_close
        {
            get { return (Bitmap)ResourceManager.GetObject("splash_screen_close", resourceCulture); }
        }

        internal static Bitmap testing
        {
            get { return (Bitmap)ResourceManager.GetObject("testing", resourceCulture); }
        }
    }
}
