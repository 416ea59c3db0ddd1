/*
 * Stand-in for the Sunny.UI WinForms control library, which no registry here serves: only the
 * types the plug-in uses, as thin subclasses of the WinForms controls.
 */
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIEditForm : Form
    {
        protected Button btnOK = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK };
        protected Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
        private readonly ToolTip tip = new ToolTip();

        public UIEditForm()
        {
            var foot = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            foot.Controls.AddRange( new Control[] { btnCancel, btnOK } );
            Controls.Add( foot );
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            StartPosition = FormStartPosition.CenterParent;
        }

        public void ShowErrorTip( string text )
        {
            tip.Show( text, this, 8, ClientSize.Height - 64, 3000 );
        }
    }

    public class UITabControl : TabControl { }

    /// <summary>
    /// Derives from the WinForms TextBox, so the tests can find it as a TextBox; Sunny.UI's own
    /// UITextBox instead wraps an edit box inside a panel.
    /// </summary>
    public class UITextBox : TextBox { }

    public class UILabel : Label { }

    public class UISymbolButton : Button { }

    public class UICheckBox : CheckBox { }

    public class UIComboBox : ComboBox { }

    public class BaseConfig<T> where T : new()
    {
        public static T Current { get; } = new T();
    }
}
