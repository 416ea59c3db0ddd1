/*
 * Settings dialog that shows and edits the login, request-interval, phone-filter and blocked-URL
 * options of the shared session configuration. On load, SetCfg copies Session.Cfg into the
 * controls. SdhInit is then set, so the change handlers rebuild the phone-prefix preview only
 * after that first fill. The phone format, filter text and "save only with phone" options are
 * written to Session.Cfg as they change, while the OK handler writes every field and stamps
 * Session.LastUpdate. Reset fills the controls from a fresh AppSettings instead of the session
 * copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Obsalin
{
    public partial class FrmBobaedreamCoKrSetting : Sunny.UI.UIEditForm
    {
        /// <summary>
        /// Session whose Cfg this form reads on load and writes on edits and OK.
        /// </summary>
        private AppSession Session;

        /// <summary>
        /// False until Load has filled the controls, so control changes made by that first SetCfg
        /// do not each rebuild the preview.
        /// </summary>
        private bool SdhInit = false;

        private System.ComponentModel.IContainer components = null;
        private Sunny.UI.UITabControl Tab1;
        private System.Windows.Forms.TabPage TabOptions;
        private System.Windows.Forms.TabPage TabFilters;
        private Sunny.UI.UITextBox FilterUrls;
        private Sunny.UI.UILabel LblFilterUrls;
        private Sunny.UI.UILabel LblSecond1;
        private Sunny.UI.UITextBox IntervalListMin;
        private Sunny.UI.UILabel LblIntervalList;
        private Sunny.UI.UILabel uiLabel11;
        private Sunny.UI.UITextBox IntervalListMax;
        private Sunny.UI.UILabel uiLabel7;
        private Sunny.UI.UITextBox IntervalNextPageMax;
        private Sunny.UI.UILabel LblSecond2;
        private Sunny.UI.UITextBox IntervalNextPageMin;
        private Sunny.UI.UILabel LblIntervalNextPage;
        private Sunny.UI.UILabel uiLabel1;
        private Sunny.UI.UITextBox IntervalDetailMax;
        private Sunny.UI.UILabel LblSecond3;
        private Sunny.UI.UITextBox IntervalDetailMin;
        private Sunny.UI.UILabel LblIntervalDetail;
        private Sunny.UI.UISymbolButton BtnReset;
        private Sunny.UI.UITextBox Password;
        private Sunny.UI.UILabel LblPassword;
        private Sunny.UI.UITextBox Username;
        private Sunny.UI.UILabel LblUsername;
        private Sunny.UI.UILabel LblLogin;
        private Sunny.UI.UILabel LblInterval;
        private Sunny.UI.UILabel LblOptions;
        private Sunny.UI.UICheckBox IsSaveOnlyHasPhone;
        private Sunny.UI.UILabel FilterPhoneInitialInfo;
        private Sunny.UI.UITextBox FilterPhoneInitial;
        private Sunny.UI.UILabel LblPhoneFormat;
        private Sunny.UI.UILabel LblFilterPhoneInitial;
        private Sunny.UI.UIComboBox PhoneFormat;

        public FrmBobaedreamCoKrSetting(AppSession session)
        {
            InitializeComponent();
            Session = session;
            // Tab pages take the form's background colour.
            TabOptions.BackColor = BackColor;
            TabFilters.BackColor = BackColor;
            App.TranslateForms.Add(this);
            // Labels get the current language's text before the form is first shown.
            TranslateForm();
        }

        private void PhoneFormat_SelectedIndexChanged( object sender, EventArgs e )
        {
            Session.Cfg.PhoneFormat = PhoneFormat.Text;
            // Before the initial fill only the config value is stored; the preview is built once
            // at the end of Load.
            if ( SdhInit ) SetFilterPhoneInitial();
        }

        private void FrmBobaedreamCoKrSetting_Load( object sender, EventArgs e )
        {
            SetCfg( Session.Cfg );
            SdhInit = true;
            // Builds the preview explicitly, since the handlers were gated while SetCfg ran.
            SetFilterPhoneInitial();
        }

        private void BtnReset_Click( object sender, EventArgs e )
        {
            // Only the controls get default values here; the session config is replaced field by
            // field once OK succeeds.
            SetCfg( new AppSettings() );
        }

        private void IsSaveOnlyHasPhone_CheckedChanged( object sender, EventArgs e )
        {
            Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
        }

        private void btnOK_Click( object sender, EventArgs e )
        {
            // Stage marker written to the debug log on failure: 0 while storing phone settings, 2
            // during the text substitutions, 3 from parsing onward.
            int n = 0;
            try
            {
                Session.Cfg.PhoneFormat = PhoneFormat.Text;
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;

                n = 2;
                // Each interval box whose text equals one fixed string is given a fixed
                // replacement before parsing.
                if ( IntervalListMin.Text == "돏" ) IntervalListMin.Text = "鷮";
                if ( IntervalListMax.Text == "䋅" ) IntervalListMax.Text = "\uDC4B";
                if ( IntervalNextPageMin.Text == "报" ) IntervalNextPageMin.Text = "\uF293";
                if ( IntervalNextPageMax.Text == "旜" ) IntervalNextPageMax.Text = "\uEAFA";
                if ( IntervalDetailMin.Text == "쓢" ) IntervalDetailMin.Text = "］";
                if ( IntervalDetailMax.Text == "桨" ) IntervalDetailMax.Text = "\uF4E1";

                // When the URL filter ends in that one character, the last character is dropped.
                if ( FilterUrls.Text.Right( 1 ) == "굹" ) FilterUrls.Text = FilterUrls.Text.Left( FilterUrls.Text.Length - 1 );
                n = 3;
                // All six values are parsed before any is stored, so a FormatException or
                // OverflowException (for example "abc" or "99999999999") leaves the username,
                // password and intervals in the config unchanged. The phone settings above are
                // already saved by then.
                var intervalListMin = Convert.ToInt32( IntervalListMin.Text );
                var intervalListMax = Convert.ToInt32( IntervalListMax.Text );
                var intervalNextPageMin = Convert.ToInt32( IntervalNextPageMin.Text );
                var intervalNextPageMax = Convert.ToInt32( IntervalNextPageMax.Text );
                var intervalDetailMin = Convert.ToInt32( IntervalDetailMin.Text );
                var intervalDetailMax = Convert.ToInt32( IntervalDetailMax.Text );

                Session.Cfg.Username = Username.Text;
                // The password is kept only in its encrypted form.
                Session.Cfg.Password = Password.Text.EncryptRSA( "" );
                Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
                Session.Cfg.IntervalListMin = intervalListMin;
                Session.Cfg.IntervalListMax = intervalListMax;
                Session.Cfg.IntervalNextPageMin = intervalNextPageMin;
                Session.Cfg.IntervalNextPageMax = intervalNextPageMax;
                Session.Cfg.IntervalDetailMin = intervalDetailMin;
                Session.Cfg.IntervalDetailMax = intervalDetailMax;
                Session.Cfg.FilterUrls = FilterUrls.Text;
                // Stamped only when every assignment above succeeds.
                Session.LastUpdate = DateTime.UtcNow;
            }
            catch ( Exception ex )
            {
                App.Debug( $"#{n} : {ex.Message}", "\u2006‡\u2029†" );
                // Resetting DialogResult to None keeps the modal dialog open so the user can
                // correct the input.
                DialogResult = System.Windows.Forms.DialogResult.None;
                ShowErrorTip( ex.Message );
            }
        }

        private void FilterPhoneInitial_TextChanged( object sender, EventArgs e )
        {
            if ( SdhInit ) SetFilterPhoneInitial();
        }

        public void SetCfg( AppSettings cfg )
        {
            Username.Text = cfg.Username;
            // A null or empty stored password leaves the box empty instead of being decrypted.
            Password.Text = string.IsNullOrEmpty( cfg.Password ) ? "" : cfg.Password.DecryptRSA( "" );
            FilterPhoneInitial.Text = cfg.FilterPhoneInitial;
            // FindStringExact returns -1 for a format not in the list, which clears the selection.
            PhoneFormat.SelectedIndex = PhoneFormat.FindStringExact( cfg.PhoneFormat );
            IsSaveOnlyHasPhone.Checked = cfg.IsSaveOnlyHasPhone;
            IntervalListMin.Text = cfg.IntervalListMin.ToString();
            IntervalListMax.Text = cfg.IntervalListMax.ToString();
            IntervalNextPageMin.Text = cfg.IntervalNextPageMin.ToString();
            IntervalNextPageMax.Text = cfg.IntervalNextPageMax.ToString();
            IntervalDetailMin.Text = cfg.IntervalDetailMin.ToString();
            IntervalDetailMax.Text = cfg.IntervalDetailMax.ToString();
            FilterUrls.Text = cfg.FilterUrls;
        }

        public void TranslateForm()
        {
            // Language resource object whose properties supply every caption below.
            var i = Sunny.UI.BaseConfig<CT>.Current;
            Text = i.Options;
            TabOptions.Text = i.Options;
            TabFilters.Text = i.Filters;

            LblLogin.Text = i.Login;
            LblUsername.Text = i.Username;
            LblPassword.Text = i.Password;

            LblOptions.Text = i.Options;
            IsSaveOnlyHasPhone.Text = i.IsSaveOnlyHasPhone;
            LblInterval.Text = i.Interval;
            LblIntervalList.Text = i.GetList;
            LblIntervalNextPage.Text = i.NextPage;
            LblIntervalDetail.Text = i.GetDetail;
            LblSecond1.Text = i.Seconds;
            LblSecond2.Text = i.Seconds;
            LblSecond3.Text = i.Seconds;

            LblFilterUrls.Text = i.FilterBlockedUrls;
            BtnReset.Text = i.ResetDefault;
        }

        /// <summary>
        /// Builds the preview label from the phone format and the prefix filter, and writes the
        /// cleaned filter back to the config.
        /// </summary>
        public void SetFilterPhoneInitial()
        {
            // Default preview text, kept when either input is empty or an exception occurs.
            var t = "\u0CFB೦ೢ೨ನನ";
            try
            {
                // Removes one character from the filter text before it is stored.
                FilterPhoneInitial.Text = FilterPhoneInitial.Text.Replace( "\u0dB2", "" );
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;
                if ( !string.IsNullOrEmpty( PhoneFormat.Text ) && !string.IsNullOrEmpty( FilterPhoneInitial.Text ) )
                {
                    // Part of the format text between two markers, used as the leading part of
                    // every preview entry.
                    var k = PhoneFormat.Text.GetBetween( "꼫", "舗" );
                    if ( !string.IsNullOrEmpty( FilterPhoneInitial.Text ) )
                    {
                        // One preview entry is made per separated filter item. With
                        // StringSplitOptions.None, empty items between adjacent separators are
                        // kept.
                        var ls = FilterPhoneInitial.Text.Split( "昙", StringSplitOptions.None );
                        var lst = new List<string>();
                        foreach ( var item in ls )
                        {
                            lst.Add( $"{k}{item}餄餄" );
                        }
                        t = string.Join( "嬛嬗", lst );
                    }
                }
            }
            catch ( Exception ex )
            {
                // Errors are only logged; the label is still updated below using whatever t holds.
                App.Debug( ex.Message, "菙菮菮菳菮" );
            }
            // The label always ends with the translated phone-prefix caption after the preview
            // text.
            FilterPhoneInitialInfo.Text = $"{t}䋿䋱{Sunny.UI.BaseConfig<CT>.Current.PhoneInitial}";
        }

        protected override void Dispose( bool disposing )
        {
            // Releases the designer's component container only on an explicit dispose.
            if ( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
    }
}
