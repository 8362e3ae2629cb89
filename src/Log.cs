/*
 * One log entry: its text, a type string, whether it succeeded and when.
 */
using System;

namespace Obsalin
{
    public class Log
    {
        public string Message { get; set; }
        public string Type { get; set; }
        public bool IsSuccess { get; set; }
        public DateTime DateTime { get; set; }
    }
}
