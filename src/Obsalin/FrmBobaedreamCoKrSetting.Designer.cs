using System.Windows.Forms;

namespace Obsalin
{
    partial class FrmBobaedreamCoKrSetting
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Tab1 = new Sunny.UI.UITabControl { Name = "Tab1", Dock = DockStyle.Fill };
            TabOptions = new TabPage { Name = "TabOptions" };
            TabFilters = new TabPage { Name = "TabFilters" };
            Tab1.TabPages.AddRange( new[] { TabOptions, TabFilters } );

            Put( LblLogin = new Sunny.UI.UILabel(), TabOptions, "LblLogin", 10, 10, 300 );
            Put( LblUsername = new Sunny.UI.UILabel(), TabOptions, "LblUsername", 20, 40, 100 );
            Put( Username = new Sunny.UI.UITextBox(), TabOptions, "Username", 130, 37, 200 );
            Put( LblPassword = new Sunny.UI.UILabel(), TabOptions, "LblPassword", 20, 70, 100 );
            Put( Password = new Sunny.UI.UITextBox { PasswordChar = '*' }, TabOptions, "Password", 130, 67, 200 );
            Put( LblOptions = new Sunny.UI.UILabel(), TabOptions, "LblOptions", 10, 105, 300 );
            Put( IsSaveOnlyHasPhone = new Sunny.UI.UICheckBox(), TabOptions, "IsSaveOnlyHasPhone", 20, 130, 300 );
            Put( LblInterval = new Sunny.UI.UILabel(), TabOptions, "LblInterval", 10, 165, 300 );
            Put( LblIntervalList = new Sunny.UI.UILabel(), TabOptions, "LblIntervalList", 20, 195, 100 );
            Put( IntervalListMin = new Sunny.UI.UITextBox(), TabOptions, "IntervalListMin", 130, 192, 50 );
            Put( uiLabel11 = new Sunny.UI.UILabel(), TabOptions, "uiLabel11", 185, 195, 15, "-" );
            Put( IntervalListMax = new Sunny.UI.UITextBox(), TabOptions, "IntervalListMax", 205, 192, 50 );
            Put( LblSecond1 = new Sunny.UI.UILabel(), TabOptions, "LblSecond1", 260, 195, 80 );
            Put( LblIntervalNextPage = new Sunny.UI.UILabel(), TabOptions, "LblIntervalNextPage", 20, 225, 100 );
            Put( IntervalNextPageMin = new Sunny.UI.UITextBox(), TabOptions, "IntervalNextPageMin", 130, 222, 50 );
            Put( uiLabel7 = new Sunny.UI.UILabel(), TabOptions, "uiLabel7", 185, 225, 15, "-" );
            Put( IntervalNextPageMax = new Sunny.UI.UITextBox(), TabOptions, "IntervalNextPageMax", 205, 222, 50 );
            Put( LblSecond2 = new Sunny.UI.UILabel(), TabOptions, "LblSecond2", 260, 225, 80 );
            Put( LblIntervalDetail = new Sunny.UI.UILabel(), TabOptions, "LblIntervalDetail", 20, 255, 100 );
            Put( IntervalDetailMin = new Sunny.UI.UITextBox(), TabOptions, "IntervalDetailMin", 130, 252, 50 );
            Put( uiLabel1 = new Sunny.UI.UILabel(), TabOptions, "uiLabel1", 185, 255, 15, "-" );
            Put( IntervalDetailMax = new Sunny.UI.UITextBox(), TabOptions, "IntervalDetailMax", 205, 252, 50 );
            Put( LblSecond3 = new Sunny.UI.UILabel(), TabOptions, "LblSecond3", 260, 255, 80 );
            Put( BtnReset = new Sunny.UI.UISymbolButton(), TabOptions, "BtnReset", 20, 290, 150 );

            Put( LblPhoneFormat = new Sunny.UI.UILabel(), TabFilters, "LblPhoneFormat", 20, 15, 120, "Phone format" );
            Put( PhoneFormat = new Sunny.UI.UIComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, TabFilters, "PhoneFormat", 150, 12, 200 );
            PhoneFormat.Items.AddRange( new object[] { "Local (0)", "International (+82)" } );
            Put( LblFilterPhoneInitial = new Sunny.UI.UILabel(), TabFilters, "LblFilterPhoneInitial", 20, 50, 120, "Phone initials" );
            Put( FilterPhoneInitial = new Sunny.UI.UITextBox(), TabFilters, "FilterPhoneInitial", 150, 47, 200 );
            Put( FilterPhoneInitialInfo = new Sunny.UI.UILabel(), TabFilters, "FilterPhoneInitialInfo", 150, 75, 270 );
            Put( LblFilterUrls = new Sunny.UI.UILabel(), TabFilters, "LblFilterUrls", 20, 110, 400 );
            Put( FilterUrls = new Sunny.UI.UITextBox { Multiline = true }, TabFilters, "FilterUrls", 20, 135, 400 ).Height = 130;

            Name = "FrmBobaedreamCoKrSetting";
            ClientSize = new System.Drawing.Size( 460, 400 );
            Controls.Add( Tab1 );
            Tab1.BringToFront();
            Load += FrmBobaedreamCoKrSetting_Load;
            btnOK.Click += btnOK_Click;
            BtnReset.Click += BtnReset_Click;
            PhoneFormat.SelectedIndexChanged += PhoneFormat_SelectedIndexChanged;
            FilterPhoneInitial.TextChanged += FilterPhoneInitial_TextChanged;
            IsSaveOnlyHasPhone.CheckedChanged += IsSaveOnlyHasPhone_CheckedChanged;
        }

        private static Control Put( Control control, Control parent, string name, int x, int y, int width, string text = null )
        {
            control.Name = name;
            control.SetBounds( x, y, width, 23 );
            if ( text != null ) control.Text = text;
            parent.Controls.Add( control );
            return control;
        }
    }
}
