/*
 * A parameterless exception type that adds no members of its own.
 */
using System;

namespace Peak.Core
{
    public class NotFinishedTasksOrBugsException : Exception
    {
        public NotFinishedTasksOrBugsException() {}
    }
}
