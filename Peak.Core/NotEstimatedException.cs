/*
 * Thrown by Sprint.Status when leaving Planning while any story lacks estimates.
 */
using System;

namespace Peak.Core
{
    public class NotEstimatedException : Exception
    {
        public NotEstimatedException() {}
    }
}
