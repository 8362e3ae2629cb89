using System;

namespace Obsalin
{
    /// <summary>Carries the address a browser notice is about.</summary>
    public class ObsalinEventArgs : EventArgs
    {
        public ObsalinEventArgs() { }

        public ObsalinEventArgs(string url) { Url = url; }

        public string Url { get; set; }
    }
}
