// Stands in for the vendor's Telerik UI for WinForms library (Telerik.WinControls): the thin
// controls, the form base, the theming service and the shared enums, built on WinForms.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls
{
    public enum RadDropDownStyle
    {
        DropDown,
        DropDownList
    }

    public enum GradientStyles
    {
        Solid,
        Linear
    }

    /// <summary>
    /// The theming engine. No theme is applied here, so it needs no theme file.
    /// </summary>
    public static class ThemeResolutionService
    {
        public static string ApplicationThemeName { get; set; }

        public static bool LoadPackageResource(string resourcePath)
        {
            return true;
        }
    }
}

namespace Telerik.WinControls.Enumerations
{
    public enum ToggleState
    {
        Off,
        On,
        Indeterminate
    }
}

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The form's root visual element; only the shape flag is kept.
    /// </summary>
    public class FormRootElement
    {
        public bool ApplyShapeToControl { get; set; }
    }

    public class RadForm : Form, ISupportInitialize
    {
        private readonly FormRootElement _rootElement = new FormRootElement();

        public FormRootElement RootElement
        {
            get { return _rootElement; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RadLabel : Label, ISupportInitialize
    {
        public RadLabel()
        {
            // Sizes itself to its text, as the designer's 2x2 empty labels expect.
            AutoSize = true;
        }

        /// <summary>
        /// Never 0x0: under Mono an empty auto-sized label of no size upsets its siblings' z-order.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            Size size = base.GetPreferredSize(proposedSize);
            return new Size(System.Math.Max(size.Width, 1), System.Math.Max(size.Height, 1));
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RadButton : Button, ISupportInitialize
    {
        public ContentAlignment ImageAlignment
        {
            get { return ImageAlign; }
            set { ImageAlign = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RadTextBox : TextBox, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RadCheckBox : CheckBox, ISupportInitialize
    {
        public ToggleState ToggleState
        {
            get
            {
                return CheckState == CheckState.Checked ? ToggleState.On
                    : CheckState == CheckState.Unchecked ? ToggleState.Off : ToggleState.Indeterminate;
            }
            set
            {
                CheckState = value == ToggleState.On ? CheckState.Checked
                    : value == ToggleState.Off ? CheckState.Unchecked : CheckState.Indeterminate;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RadPanel : Panel, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class SplitPanel : Panel, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>
    /// Lays its SplitPanel children out side by side: the first keeps its Width, the last fills
    /// the rest. The gap between them is a splitter the mouse can drag.
    /// </summary>
    public class RadSplitContainer : Panel, ISupportInitialize
    {
        private const int SplitterWidth = 4;
        private bool _dragging;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private SplitPanel[] Panels()
        {
            var panels = new System.Collections.Generic.List<SplitPanel>();
            foreach (Control control in Controls)
            {
                if (control is SplitPanel)
                {
                    panels.Add((SplitPanel)control);
                }
            }
            return panels.ToArray();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            var panels = Panels();
            int x = 0;
            // Until the last panel is added the first one would be the last and lose its Width.
            for (int i = 0; i < panels.Length && panels.Length > 1; i++)
            {
                int width = i == panels.Length - 1 ? ClientSize.Width - x : panels[i].Width;
                panels[i].SetBounds(x, 0, System.Math.Max(0, width), ClientSize.Height);
                x += width + SplitterWidth;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _dragging = e.Button == MouseButtons.Left && Panels().Length > 1;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Cursor = Cursors.VSplit;
            var panels = Panels();
            if (_dragging && e.X > 20 && e.X < ClientSize.Width - 20)
            {
                panels[0].Width = e.X;
                PerformLayout();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _dragging = false;
        }
    }
}
