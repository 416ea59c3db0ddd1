/*
 * Keeps a process-wide list of forms and writes debug text to the console as "[tag] message".
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Obsalin
{
    public static class App
    {
        public static readonly List<Form> TranslateForms = new List<Form>();

        public static void Debug( string message, string tag )
        {
            Console.WriteLine( $"[{tag}] {message}" );
        }
    }
}
