/*
 * Stand-in for the used-car listing site, which can't be reached here: an HttpListener on 127.0.0.1
 * serving its own dozen ads. GET /list?page=N lists five ads a page, GET /view?no=N&cat=C shows an
 * ad's seller, and the seller's phone only to a visitor signed in through POST /login (user, password).
 * Start: mono Site.exe [port] [user] [password]
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace Site
{
    public class SiteServer
    {
        // number, category (I imported, D domestic), seller, phone
        private static readonly string[][] Ads =
        {
            new[] { "1", "I", "Kim Minsu", "010-2345-6789" },
            new[] { "2", "D", "Lee Jiwoo", "010-3456-7890" },
            new[] { "3", "I", "Park Seoyeon", "02-555-1234" },
            new[] { "4", "D", "Choi Hyunwoo", "010-4567-8901" },
            new[] { "5", "I", "Jung Hana", "010-5678-9012" },
            new[] { "6", "D", "Kang Doyun", "02-333-4444" },
            new[] { "7", "I", "Yoon Jisu", "" },
            new[] { "8", "D", "Han Sora", "010-6789-0123" },
            new[] { "9", "I", "Lim Taeho", "010-7890-1234" },
            new[] { "10", "D", "Oh Mina", "02-777-8888" },
            new[] { "11", "I", "Seo Junho", "010-8901-2345" },
            new[] { "12", "D", "Shin Yuna", "010-9012-3456" },
        };

        private readonly HttpListener Listener = new HttpListener();
        private readonly HashSet<string> Signed = new HashSet<string>();
        private readonly string User;
        private readonly string Password;

        public SiteServer( int port, string user, string password )
        {
            User = user;
            Password = password;
            Listener.Prefixes.Add( $"http://127.0.0.1:{port}/" );
            Listener.Start();
            new Thread( () => { while ( true ) Handle( Listener.GetContext() ); } ) { IsBackground = true }.Start();
        }

        private void Handle( HttpListenerContext context )
        {
            var request = context.Request;
            var response = context.Response;
            var body = "";
            try
            {
                var path = request.Url.AbsolutePath;
                if ( path == "/login" && request.HttpMethod == "POST" )
                {
                    var form = new StreamReader( request.InputStream ).ReadToEnd().Split( '&' ).Select( p => p.Split( '=' ) )
                        .ToDictionary( p => p[0], p => Uri.UnescapeDataString( p.Last().Replace( '+', ' ' ) ) );
                    if ( form.TryGetValue( "user", out var user ) && user == User && form.TryGetValue( "password", out var password ) && password == Password )
                    {
                        var sid = Guid.NewGuid().ToString( "N" );
                        lock ( Signed ) Signed.Add( sid );
                        response.Headers.Add( "Set-Cookie", $"sid={sid}; Path=/" );
                        body = "Signed in";
                    }
                    else
                    {
                        response.StatusCode = 403;
                        body = "Wrong user or password";
                    }
                }
                else if ( path == "/list" )
                {
                    var page = int.Parse( request.QueryString["page"] ?? "1" );
                    body = string.Concat( Ads.Skip( ( page - 1 ) * 5 ).Take( 5 ).Select( a => $"<li><a href=\"/view?no={a[0]}&cat={a[1]}\">Car {a[0]}</a></li>" ) );
                }
                else if ( path == "/view" && Ads.FirstOrDefault( a => a[0] == request.QueryString["no"] ) is string[] ad )
                {
                    bool signed;
                    lock ( Signed ) signed = Signed.Contains( request.Cookies["sid"]?.Value ?? "" );
                    body = $"<h1>{ad[2]}</h1>" + ( signed && ad[3] != "" ? $"<p class=\"phone\">{ad[3]}</p>" : "" );
                }
                else
                {
                    response.StatusCode = 404;
                }
            }
            catch ( Exception ex )
            {
                response.StatusCode = 400;
                body = ex.Message;
            }
            var bytes = Encoding.UTF8.GetBytes( $"<html><body>{body}</body></html>" );
            response.ContentType = "text/html; charset=utf-8";
            response.Close( bytes, false );
        }

        public static void Main( string[] args )
        {
            var port = args.Length > 0 ? int.Parse( args[0] ) : 8085;
            new SiteServer( port, args.Length > 1 ? args[1] : "demo", args.Length > 2 ? args[2] : "demo" );
            Console.WriteLine( $"Listening on http://127.0.0.1:{port}/" );
            Thread.Sleep( Timeout.Infinite );
        }
    }
}
