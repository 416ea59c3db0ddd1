/*
 * Stand-in for the host program that loads the plug-in: its side of the plug-in contract (IPlugin2,
 * Account, FrmTemplate) and a main window that loads the plug-in DLL named on the command line,
 * docks its PluginForm() and calls Start(), ResetCount() and Stop() from three buttons.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Obsalin
{
    public interface IPlugin2
    {
        string Name();
        FrmTemplate PluginForm();
        void Stop();
        void ResetCount();
        Task Start();
    }

    public class Account
    {
        public string Code { get; set; }
        public string Id { get; set; }
    }

    public class FrmTemplate : Form
    {
        public FrmTemplate( Account account, dynamic frmMenu, Form plugin )
        {
            Text = account.Code;
            plugin.TopLevel = false;
            plugin.FormBorderStyle = FormBorderStyle.None;
            plugin.Dock = DockStyle.Fill;
            Controls.Add( plugin );
            plugin.Show();
        }
    }

    public static class Program
    {
        [STAThread]
        public static void Main( string[] args )
        {
            var type = Assembly.LoadFrom( args[0] ).GetTypes().First( t => t.IsClass && typeof( IPlugin2 ).IsAssignableFrom( t ) );
            var account = new Account { Code = args.Length > 1 ? args[1] : "bobaedream", Id = args.Length > 2 ? args[2] : "1" };
            var main = new Form { Width = 1000, Height = 700 };
            var plugin = (IPlugin2)Activator.CreateInstance( type, account, main );
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            buttons.Controls.Add( Button( "Start", () => plugin.Start() ) );
            buttons.Controls.Add( Button( "Reset count", plugin.ResetCount ) );
            buttons.Controls.Add( Button( "Stop", plugin.Stop ) );
            var template = plugin.PluginForm();
            template.TopLevel = false;
            template.Dock = DockStyle.Fill;
            main.Controls.AddRange( new Control[] { template, buttons } );
            template.Show();
            main.Text = plugin.Name();
            Application.Run( main );
        }

        private static Button Button( string text, Action click )
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += ( s, e ) => click();
            return button;
        }
    }
}
