// Stands in for the vendor framework's AutomationMachine.UI.Common (AMSplashScreen, AMMessageBox,
// AMColors) and AutomationMachine.UI.Common.Properties (GlobalResources).
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Telerik.WinControls;

namespace AutomationMachine.UI.Common
{
    /// <summary>
    /// A splash window running on its own UI thread until CloseSplash.
    /// </summary>
    public static class AMSplashScreen
    {
        private static readonly ManualResetEvent Created = new ManualResetEvent(false);
        private static volatile bool _closeRequested;

        public static Form MySplashScreen { get; private set; }

        public static void ShowSplashScreen()
        {
            // Mono shares one context control per process, made by the first thread that asks for it:
            // made here, the caller's awaits resume on its own thread and not on the splash thread.
            new WindowsFormsSynchronizationContext();
            // The text is drawn here: libgdiplus text calls are not safe on two threads at once,
            // so the splash thread only paints this picture and this call returns once it shows.
            var picture = new Bitmap(420, 200);
            using (var graphics = Graphics.FromImage(picture))
            using (var font = new Font(FontFamily.GenericSansSerif, 14F))
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                graphics.Clear(AMColors.Color1());
                graphics.DrawString("Environment Manager\n\nLoading...", font, Brushes.White, new RectangleF(0, 0, 420, 200), format);
            }

            _closeRequested = false;
            Created.Reset();
            var thread = new Thread(() =>
            {
                var form = new Form
                {
                    Name = "SplashScreen",
                    Text = "Environment Manager",
                    FormBorderStyle = FormBorderStyle.None,
                    StartPosition = FormStartPosition.CenterScreen,
                    ShowInTaskbar = false,
                    ClientSize = picture.Size,
                    BackgroundImage = picture
                };
                form.Shown += (sender, e) =>
                {
                    Created.Set();
                    if (_closeRequested)
                    {
                        form.Close();
                    }
                };
                MySplashScreen = form;
                Application.Run(form);
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Created.WaitOne(5000);
        }

        /// <summary>
        /// Waits up to the given time for the splash window; true when it is there.
        /// </summary>
        public static bool WaitForSplashscreen(int seconds)
        {
            return Created.WaitOne(seconds * 1000) && !MySplashScreen.IsDisposed;
        }

        public static void CloseSplash()
        {
            _closeRequested = true;
            var form = MySplashScreen;
            if (form != null && form.IsHandleCreated && !form.IsDisposed)
            {
                form.BeginInvoke(new Action(form.Close));
            }
        }
    }

    public static class AMMessageBox
    {
        public static DialogResult ShowErrorMessage(Exception exception)
        {
            return ShowErrorMessage(exception.Message);
        }

        public static DialogResult ShowErrorMessage(string message)
        {
            return RadMessageBox.Show(message, "Error", MessageBoxButtons.OK, RadMessageIcon.Error);
        }

        public static DialogResult ShowWarningMessage(string message)
        {
            return ShowWarningMessage(message, MessageBoxButtons.OK);
        }

        public static DialogResult ShowWarningMessage(string message, MessageBoxButtons buttons)
        {
            return RadMessageBox.Show(message, "Warning", buttons, RadMessageIcon.Exclamation);
        }

        public static DialogResult ShowConfirmationMessage(string message, MessageBoxButtons buttons)
        {
            return RadMessageBox.Show(message, "Confirmation", buttons, RadMessageIcon.Question);
        }
    }

    public static class AMColors
    {
        /// <summary>
        /// The brand's dark blue.
        /// </summary>
        public static Color Color1()
        {
            return Color.FromArgb(25, 71, 138);
        }
    }
}

namespace AutomationMachine.UI.Common.Properties
{
    /// <summary>
    /// Placeholder images drawn in code.
    /// </summary>
    public static class GlobalResources
    {
        internal static readonly Image MenuImage = Placeholder(16, Color.Goldenrod, null);
        internal static readonly Image ItemImage = Placeholder(16, Color.SteelBlue, null);
        private static readonly Image HelpImage = Placeholder(24, Color.Transparent, "?");
        private static readonly Image OptionsImage = Placeholder(24, Color.Transparent, "\u2261");

        public static Image help
        {
            get { return HelpImage; }
        }

        public static Image options
        {
            get { return OptionsImage; }
        }

        private static Image Placeholder(int size, Color color, string glyph)
        {
            var bitmap = new Bitmap(size, size);
            using (var graphics = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, size / 2F, FontStyle.Bold))
            {
                graphics.Clear(color);
                if (glyph != null)
                {
                    graphics.DrawString(glyph, font, Brushes.White, size / 6F, size / 8F);
                }
            }
            return bitmap;
        }
    }
}
