/*
 * Scrapes ad listings into leads on a background task while the window shows progress. Start hands
 * Run to the thread pool. Run signs in when a username is set, reads list pages from Session.Page
 * onward, fetches each ad and passes a Lead to Save, which inserts it, updates it or counts it as
 * ignored. Save, AddLog and Timer1_Tick all lock the AppSession, which is the state shared between
 * the task and the UI thread. AddLog stamps Session.LastUpdate, and the 500 ms timer rebuilds its
 * lists only when that stamp changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmBobaedreamCoKr : Form
    {
        public readonly AppSession Session;

        private readonly Random Rnd = new Random();

        private bool IsClosed = false;

        /// <summary>
        /// Holds the last LastUpdate the timer painted; it starts at DateTime's default, so the
        /// first logged message triggers a repaint.
        /// </summary>
        private DateTime LastShown;

        public FrmBobaedreamCoKr( Account account, dynamic frmMenu )
        {
            InitializeComponent();
            Session = new AppSession( account.Code, account.Id, new AppSettings() );
            BtnOptions.Text = Sunny.UI.BaseConfig<CT>.Current.Options;
        }

        /// <summary>
        /// Checked before each list page, each ad and each page advance, so closing the form or
        /// reaching TargetLimit stops the run at the next check; a wait or request already under
        /// way finishes first.
        /// </summary>
        private bool Done => IsClosed || IsDisposed || Session.JmlInsert >= Session.TargetLimit;

        public void Start()
        {
            // A second Start while a run is marked processing does nothing; Run clears the flag at
            // its end, also after an exception.
            if ( Session.IsProcessing ) return;
            Session.IsProcessing = true;
            Task.Run( Run );
        }

        public void ResetCount()
        {
            Session.JmlInsert = 0;
            Session.JmlUpdate = 0;
            Session.JmlIgnored = 0;
        }

        private async Task Run()
        {
            var cfg = Session.Cfg;
            // The BOBAEDREAM_URL environment variable replaces the site root; the tests point it
            // at a local server.
            var site = Environment.GetEnvironmentVariable( "BOBAEDREAM_URL" ) ?? "https://www.bobaedream.co.kr";
            try
            {
                // The cookie container keeps the cookie set by the sign-in response, so later
                // requests from this client carry it.
                using ( var http = new HttpClient( new HttpClientHandler { CookieContainer = new CookieContainer() } ) )
                {
                    if ( !string.IsNullOrEmpty( cfg.Username ) )
                    {
                        // The stored password is Base64 RSA ciphertext; the empty key selects the
                        // plug-in's own key container, the one the tests and the settings dialog
                        // encrypt with.
                        var form = new Dictionary<string, string> { ["user"] = cfg.Username, ["password"] = cfg.Password.DecryptRSA( "" ) };
                        var login = await http.PostAsync( $"{site}/login", new FormUrlEncodedContent( form ) );
                        // A refused sign-in is only logged, and the run goes on without the
                        // session cookie.
                        AddLog( login.IsSuccessStatusCode ? $"Signed in as {cfg.Username}" : $"Sign-in refused ({(int)login.StatusCode})" );
                    }
                    // For example, "cat=D, " gives ["cat=D"], and that entry blocks any ad URL
                    // containing it.
                    var blocked = cfg.FilterUrls.Split( ',' ).Select( x => x.Trim() ).Where( x => x != "" ).ToList();
                    // Spaces go first, so " 2, 31" gives ["2", "31"]; an empty setting gives no
                    // initials and turns this filter off.
                    var initials = cfg.FilterPhoneInitial.Replace( " ", "" ).Split( new[] { ',' }, StringSplitOptions.RemoveEmptyEntries );
                    var prefix = cfg.PhoneFormat.GetBetween( "(", ")" );
                    while ( !Done )
                    {
                        await Wait( cfg.IntervalListMin, cfg.IntervalListMax );
                        if ( Done ) break;
                        var list = await http.GetStringAsync( $"{site}/list?page={Session.Page}" );
                        var links = Regex.Matches( list, "href=\"(/view\\?[^\"]+)\"" ).Cast<Match>().Select( m => m.Groups[1].Value ).ToList();
                        AddLog( $"Page {Session.Page}: {links.Count} ads" );
                        // An empty page ends the listing: paging rewinds to 1 and the run ends, so
                        // the next Start begins at page 1.
                        if ( links.Count == 0 )
                        {
                            Session.Page = 1;
                            break;
                        }
                        foreach ( var link in links )
                        {
                            if ( Done ) break;
                            var url = site + link;
                            // A blocked ad costs no detail wait or request and counts as ignored.
                            if ( blocked.Any( url.Contains ) )
                            {
                                Session.JmlIgnored++;
                                AddLog( $"Blocked {url}" );
                                continue;
                            }
                            await Wait( cfg.IntervalDetailMin, cfg.IntervalDetailMax );
                            var html = await http.GetStringAsync( url );
                            var national = Regex.Replace( html.GetBetween( "<p class=\"phone\">", "</p>" ), "\\D", "" );
                            // Removes a leading 82 or a leading 0. For example, "010-2345-6789"
                            // becomes "01023456789" and then "1023456789", and "02-555-1234"
                            // becomes "25551234".
                            national = national.StartsWith( "82" ) ? national.Substring( 2 ) : national.StartsWith( "0" ) ? national.Substring( 1 ) : national;
                            // Id is the text between "no=" and the next "&", so "/view?no=3&cat=I"
                            // gives "3". Phone is the prefix plus the national number, for example
                            // "+821023456789", or "" when the ad has no digits.
                            var lead = new Lead
                            {
                                Id = link.GetBetween( "no=", "&" ),
                                Name = html.GetBetween( "<h1>", "</h1>" ),
                                Phone = national == "" ? "" : ( prefix == "" ? "0" : prefix ) + national,
                                Url = url
                            };
                            // && binds before ||, so a lead is ignored when phones are required
                            // and it has none, or when initials are set and the national number
                            // starts with none of them. An empty number matches no initial. The
                            // word that Save returns opens the log line.
                            AddLog( $"{Save( lead, cfg.IsSaveOnlyHasPhone && national == "" || initials.Length > 0 && !initials.Any( national.StartsWith ) )} {lead.Id} {lead.Name} {lead.Phone}" );
                        }
                        if ( Done ) break;
                        // The page advances only after all its ads are handled. The next-page wait
                        // then runs before the list wait at the top of the loop.
                        Session.Page++;
                        await Wait( cfg.IntervalNextPageMin, cfg.IntervalNextPageMax );
                    }
                }
            }
            catch ( Exception ex )
            {
                // Any failure, such as a non-success status from GetStringAsync, ends the run, and
                // its message goes to the log and to the console.
                AddLog( ex.Message );
                App.Debug( ex.Message, nameof( FrmBobaedreamCoKr ) );
            }
            Session.IsProcessing = false;
        }

        /// <summary>
        /// Ignoring is checked before the duplicate check, so an ignored ad already in Results
        /// keeps its earlier data. A known Id replaces the stored lead at the same index, which
        /// keeps list order; this relies on ListIds and Results holding the same Ids.
        /// </summary>
        private string Save( Lead lead, bool ignore )
        {
            lock ( Session )
            {
                if ( ignore )
                {
                    Session.JmlIgnored++;
                    return "Ignored";
                }
                if ( Session.ListIds.Contains( lead.Id ) )
                {
                    Session.Results[Session.Results.FindIndex( x => x.Id == lead.Id )] = lead;
                    Session.JmlUpdate++;
                    return "Updated";
                }
                Session.Results.Add( lead );
                Session.ListIds.Add( lead.Id );
                Session.JmlInsert++;
                return "Inserted";
            }
        }

        /// <summary>
        /// Each message also becomes LastProcess for the status label, and the UTC stamp is what
        /// tells Timer1_Tick to repaint.
        /// </summary>
        private void AddLog( string message )
        {
            lock ( Session )
            {
                Session.Logs.Add( new Log { Time = DateTime.Now, Message = message } );
                Session.LastProcess = message;
                Session.LastUpdate = DateTime.UtcNow;
            }
        }

        private Task Wait( int min, int max )
        {
            // Random.Next excludes its upper bound, so the +1 makes max reachable: 2 and 5 give 2
            // to 5 seconds, and 0 and 0 give no delay. A max more than one below min makes
            // Random.Next throw, which ends the run through Run's catch.
            return Task.Delay( Rnd.Next( min, max + 1 ) * 1000 );
        }

        private void BtnOptions_Click( object sender, EventArgs e )
        {
            using ( var frm = new FrmBobaedreamCoKrSetting( Session ) ) frm.ShowDialog( this );
        }

        /// <summary>
        /// Runs on the UI thread. The counter line refreshes on every tick; the two lists are
        /// rebuilt in full, under the lock, only after AddLog has stamped a newer LastUpdate.
        /// </summary>
        private void Timer1_Tick( object sender, EventArgs e )
        {
            LblCount.Text = $"Insert: {Session.JmlInsert}   Update: {Session.JmlUpdate}   Ignored: {Session.JmlIgnored}   {Session.LastProcess}";
            if ( Session.LastUpdate == LastShown ) return;
            lock ( Session )
            {
                LastShown = Session.LastUpdate;
                LvLeads.Items.Clear();
                LvLeads.Items.AddRange( Session.Results.Select( x => new ListViewItem( new[] { x.Id, x.Name, x.Phone, x.Url } ) ).ToArray() );
                LstLog.Items.Clear();
                LstLog.Items.AddRange( Session.Logs.Select( x => $"{x.Time:HH:mm:ss} {x.Message}" ).ToArray() );
            }
        }

        protected override void OnFormClosed( FormClosedEventArgs e )
        {
            // Makes Done true, so the background run stops at its next check.
            IsClosed = true;
            base.OnFormClosed( e );
        }
    }
}
