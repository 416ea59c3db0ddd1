/*
 * Drives the settings dialog through its named controls on a shown form. The first test checks
 * that the shown values come from the session's AppSettings, that OK writes edits back with the
 * password stored as RSA ciphertext, and that Reset puts default values into the controls. The
 * second empties one interval and checks that OK then saves no field at all, leaves DialogResult
 * at None and writes a report to the console, which the test captures.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Obsalin;
using Xunit;

namespace Tests
{
    public class SettingsTests
    {
        private static T Find<T>( Form form, string name ) where T : Control
        {
            // Searches child controls at every depth. Single throws when a name is missing or used
            // twice, and the cast throws when the control is not a T.
            return (T)form.Controls.Find( name, true ).Single();
        }

        [Fact]
        public void The_dialog_shows_saves_and_resets_the_settings()
        {
            var session = new AppSession( "abc", "42", new AppSettings { Username = "kim", IntervalDetailMax = 9, FilterUrls = "cat=D" } );
            using ( var form = new FrmBobaedreamCoKrSetting( session ) )
            {
                // Showing the form raises Load, which fills the controls from the session's
                // settings.
                form.Show();
                Assert.Equal( "kim", Find<TextBox>( form, "Username" ).Text );
                Assert.Equal( "9", Find<TextBox>( form, "IntervalDetailMax" ).Text );
                Assert.Equal( "cat=D", Find<TextBox>( form, "FilterUrls" ).Text );

                Find<TextBox>( form, "Password" ).Text = "secret";
                Find<TextBox>( form, "IntervalListMax" ).Text = "7";
                Find<CheckBox>( form, "IsSaveOnlyHasPhone" ).Checked = true;
                Find<ComboBox>( form, "PhoneFormat" ).SelectedIndex = 1;
                Find<Button>( form, "btnOK" ).PerformClick();
                Assert.Equal( 7, session.Cfg.IntervalListMax );
                Assert.True( session.Cfg.IsSaveOnlyHasPhone );
                Assert.Equal( "International (+82)", session.Cfg.PhoneFormat );
                Assert.NotEqual( "secret", session.Cfg.Password );
                // Decrypts with the same default key container, so the password round-trips.
                Assert.Equal( "secret", session.Cfg.Password.DecryptRSA( "" ) );

                Find<Button>( form, "BtnReset" ).PerformClick();
                Assert.Equal( "", Find<TextBox>( form, "Username" ).Text );
                // 5 is the default list maximum that Reset restores.
                Assert.Equal( "5", Find<TextBox>( form, "IntervalListMax" ).Text );
                Assert.Equal( "", Find<TextBox>( form, "FilterUrls" ).Text );
            }
        }

        [Fact]
        public void An_emptied_interval_saves_nothing_keeps_the_dialog_open_and_is_reported()
        {
            var session = new AppSession( "abc", "42", new AppSettings() );
            var console = Console.Out;
            var output = new StringWriter();
            Console.SetOut( output );
            using ( var form = new FrmBobaedreamCoKrSetting( session ) )
            {
                form.Show();
                Find<TextBox>( form, "IntervalListMin" ).Text = "";
                Find<TextBox>( form, "IntervalDetailMax" ).Text = "9";
                Find<TextBox>( form, "Username" ).Text = "kim";
                Find<Button>( form, "btnOK" ).PerformClick();
                Assert.Equal( DialogResult.None, form.DialogResult );
            }
            // Puts back the console writer that was swapped out for the capture.
            Console.SetOut( console );

            // 5 and "" are the defaults, so neither the valid detail interval nor the username was
            // saved.
            Assert.Equal( 5, session.Cfg.IntervalDetailMax );
            Assert.Equal( "", session.Cfg.Username );
            Assert.Contains( "#3 : ", output.ToString() );
        }
    }
}
