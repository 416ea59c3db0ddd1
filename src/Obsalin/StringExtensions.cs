/*
 * Small string helpers used to cut values out of fetched HTML and to keep passwords as Base64 RSA
 * ciphertext. EncryptRSA and DecryptRSA must be given the same key name, because each call opens
 * the key container by that name.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Obsalin
{
    public static class StringExtensions
    {
        public static string Left( this string s, int n )
        {
            // n is clamped to the length, so "abc".Left(5) is "abc"; Right likewise gives the last
            // n characters, or the whole string.
            return s.Substring( 0, Math.Min( n, s.Length ) );
        }

        public static string Right( this string s, int n )
        {
            return s.Substring( Math.Max( 0, s.Length - n ) );
        }

        public static string GetBetween( this string s, string start, string end )
        {
            // Searches ordinally, and for end only after start: "/view?no=3&cat=I" with "no=" and
            // "&" gives "3". A missing start or end gives "".
            var i = s.IndexOf( start, StringComparison.Ordinal );
            if ( i < 0 ) return "";
            i += start.Length;
            var j = s.IndexOf( end, i, StringComparison.Ordinal );
            return j < 0 ? "" : s.Substring( i, j - i );
        }

        public static string[] Split( this string s, string separator, StringSplitOptions options )
        {
            return s.Split( new[] { separator }, options );
        }

        public static string EncryptRSA( this string s, string key )
        {
            using ( var rsa = Rsa( key ) ) return Convert.ToBase64String( rsa.Encrypt( Encoding.UTF8.GetBytes( s ), false ) );
        }

        public static string DecryptRSA( this string s, string key )
        {
            using ( var rsa = Rsa( key ) ) return Encoding.UTF8.GetString( rsa.Decrypt( Convert.FromBase64String( s ), false ) );
        }

        // An empty container name is not persisted under Mono, so the plug-in keeps its own.
        private static RSACryptoServiceProvider Rsa( string key )
        {
            return new RSACryptoServiceProvider( new CspParameters { KeyContainerName = key == "" ? "Obsalin.BobaedreamCoKr" : key } );
        }
    }
}
