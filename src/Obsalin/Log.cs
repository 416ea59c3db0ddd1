/*
 * One log line, stamped with local time and shown as HH:mm:ss.
 */
using System;

namespace Obsalin
{
    public class Log
    {
        public DateTime Time { get; set; }
        public string Message { get; set; }
    }
}
