/*
 * Runs the plug-in end to end against the local SiteServer, which serves twelve ads, five to a
 * page. The static constructor starts one server for the class and points BOBAEDREAM_URL at it,
 * and the assembly attribute turns off parallel test runs. Each test builds a fresh plug-in.
 * SignedIn sets the credentials and zero intervals, and Run waits for the background run to finish
 * and returns its insert, update and ignored counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json;
using Obsalin;
using Site;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace Tests
{
    public class PluginTests
    {
        static PluginTests()
        {
            // Binding port 0 lets the OS pick a free port; the listener stops at once so
            // SiteServer can take that port.
            var free = new TcpListener( IPAddress.Loopback, 0 );
            free.Start();
            var port = ( (IPEndPoint)free.LocalEndpoint ).Port;
            free.Stop();
            new SiteServer( port, "demo", "secret" );
            Environment.SetEnvironmentVariable( "BOBAEDREAM_URL", $"http://127.0.0.1:{port}" );
        }

        private static AppPlugin Plugin()
        {
            return new AppPlugin( new Account { Code = "abc", Id = "42" }, null );
        }

        private static AppSession SignedIn( AppPlugin plugin, string password )
        {
            var cfg = plugin.FrmPlugin.Session.Cfg;
            cfg.Username = "demo";
            // Encrypted with the default key container, which the scraper also uses to decrypt.
            cfg.Password = password.EncryptRSA( "" );
            // With every interval at zero, each Wait is a zero delay.
            cfg.IntervalListMin = cfg.IntervalListMax = cfg.IntervalNextPageMin = cfg.IntervalNextPageMax = cfg.IntervalDetailMin = cfg.IntervalDetailMax = 0;
            return plugin.FrmPlugin.Session;
        }

        private static int[] Run( AppPlugin plugin )
        {
            plugin.Start().Wait();
            var session = plugin.FrmPlugin.Session;
            // Polls for up to 300 × 50 ms, about 15 s, for the run to clear IsProcessing.
            for ( var i = 0; i < 300 && session.IsProcessing; i++ ) Thread.Sleep( 50 );
            Assert.False( session.IsProcessing );
            return new[] { session.JmlInsert, session.JmlUpdate, session.JmlIgnored };
        }

        private static IEnumerable<string> Leads( AppSession session )
        {
            return session.Results.Select( x => $"{x.Id} {x.Name} {x.Phone}" );
        }

        [Fact]
        public void Name_joins_code_and_id()
        {
            Assert.Equal( "abc-42", Plugin().Name() );
        }

        [Fact]
        public void Start_reads_the_site_into_leads_and_a_second_start_updates_them()
        {
            var plugin = Plugin();
            var session = SignedIn( plugin, "secret" );
            session.Cfg.IsSaveOnlyHasPhone = true;
            session.Cfg.FilterUrls = "cat=D, ";
            session.Cfg.PhoneFormat = "International (+82)";
            var leads = new[] { "1 Kim Minsu +821023456789", "3 Park Seoyeon +8225551234", "5 Jung Hana +821056789012", "9 Lim Taeho +821078901234", "11 Seo Junho +821089012345" };

            // Pages 1 to 3 hold ads 1 to 5, 6 to 10 and 11 to 12, and page 4 is empty. "cat=D"
            // blocks the six domestic ads and ad 7 has no phone, giving 5 inserts and 7 ignored;
            // the empty page rewinds Page to 1.
            Assert.Equal( new[] { 5, 0, 7 }, Run( plugin ) );
            Assert.Equal( leads, Leads( session ) );
            Assert.Equal( 1, session.Page );
            // Counters are not reset between runs, so the second pass adds 5 updates and 7 more
            // ignored while the leads stay the same.
            Assert.Equal( new[] { 5, 5, 14 }, Run( plugin ) );
            Assert.Equal( leads, Leads( session ) );
            plugin.ResetCount();
            Assert.Equal( new[] { 0, 0, 0 }, new[] { session.JmlInsert, session.JmlUpdate, session.JmlIgnored } );
        }

        [Fact]
        public void Phone_initials_and_the_target_limit_cut_the_run()
        {
            var plugin = Plugin();
            var session = SignedIn( plugin, "secret" );
            session.Cfg.FilterPhoneInitial = " 2, 31";
            session.TargetLimit = 2;

            // Ads 1 and 2 start with 1 and are ignored. Ad 3 (25551234) is inserted, ads 4 and 5
            // are ignored, and ad 6 is the second insert, which meets TargetLimit 2 and stops the
            // run with 4 ignored.
            Assert.Equal( new[] { 2, 0, 4 }, Run( plugin ) );
            Assert.Equal( new[] { "3 Park Seoyeon 025551234", "6 Kang Doyun 023334444" }, Leads( session ) );
        }

        [Fact]
        public void A_refused_sign_in_is_logged_and_no_ad_has_a_phone()
        {
            var plugin = Plugin();
            var session = SignedIn( plugin, "wrong" );

            // Without the cookie no ad has a phone and nothing filters, so the inserts stop at ten
            // of twelve ads, which is the session's default TargetLimit.
            Assert.Equal( new[] { 10, 0, 0 }, Run( plugin ) );
            Assert.Contains( session.Logs, x => x.Message.StartsWith( "Sign-in refused" ) );
            Assert.All( session.Results, x => Assert.Equal( "", x.Phone ) );
        }

        [Fact]
        public void Stop_ends_a_run_under_way()
        {
            var plugin = Plugin();
            // The first run is not awaited; Run below polls until no run is marked processing and
            // expects nothing saved.
            plugin.Start();
            plugin.Stop();

            Assert.Equal( new[] { 0, 0, 0 }, Run( plugin ) );
        }

        [Fact]
        public void SetData_swaps_in_whole_lists()
        {
            var session = Plugin().FrmPlugin.Session;
            var results = new List<Lead> { new Lead { Id = "7" } };
            var logs = new List<Log>();
            session.SetData( results, logs );

            // The session keeps the very lists passed in, not copies.
            Assert.Same( results, session.Results );
            Assert.Same( logs, session.Logs );
        }

        [Fact]
        public void The_user_model_deserialises()
        {
            // Sample JSON with a nested data object, one empty image and an empty showroom
            // address.
            var user = JsonConvert.DeserializeObject<IndonetworkUser>( "{\"data\":{\"id\":7,\"name\":\"Kim\",\"has_phone\":true,\"phone\":\"010-2345-6789\",\"images\":[{}],\"showroom_address\":{}}}" );

            Assert.Equal( 7, user.data.id );
            Assert.True( user.data.has_phone );
            Assert.Equal( "010-2345-6789", user.data.phone );
            Assert.Single( user.data.images );
        }
    }
}
