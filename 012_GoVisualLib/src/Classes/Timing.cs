/*
 * Measures the time since construction and reports it as the seconds and milliseconds components
 * of that span.
 */
using System;

namespace GoVisualLib.Classes
{
    class Timing
    {
        private DateTime _dateDeb;
        public Timing()
        {
            _dateDeb = DateTime.Now;
        }

        public string SecondsMs()
        {
            TimeSpan res = DateTime.Now-_dateDeb;
            return res.Seconds+"s "+ res.Milliseconds;
        }
    }
}
