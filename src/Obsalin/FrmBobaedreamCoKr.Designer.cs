using System.Windows.Forms;

namespace Obsalin
{
    partial class FrmBobaedreamCoKr
    {
        private System.ComponentModel.IContainer components = null;
        private Sunny.UI.UISymbolButton BtnOptions;
        private Sunny.UI.UILabel LblCount;
        private ListView LvLeads;
        private ListBox LstLog;
        private Timer Timer1;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            BtnOptions = new Sunny.UI.UISymbolButton { Name = "BtnOptions", AutoSize = true };
            LblCount = new Sunny.UI.UILabel { Name = "LblCount", AutoSize = true, Padding = new Padding( 0, 8, 0, 0 ) };
            var top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            top.Controls.AddRange( new Control[] { BtnOptions, LblCount } );
            LvLeads = new ListView { Name = "LvLeads", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            LvLeads.Columns.Add( "Id", 60 );
            LvLeads.Columns.Add( "Name", 160 );
            LvLeads.Columns.Add( "Phone", 140 );
            LvLeads.Columns.Add( "Url", 400 );
            LstLog = new ListBox { Name = "LstLog", Dock = DockStyle.Bottom, Height = 150 };
            Timer1 = new Timer( components ) { Interval = 500, Enabled = true };

            Name = "FrmBobaedreamCoKr";
            ClientSize = new System.Drawing.Size( 800, 500 );
            Controls.AddRange( new Control[] { LvLeads, LstLog, top } );
            BtnOptions.Click += BtnOptions_Click;
            Timer1.Tick += Timer1_Tick;
        }

        protected override void Dispose( bool disposing )
        {
            if ( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
    }
}
