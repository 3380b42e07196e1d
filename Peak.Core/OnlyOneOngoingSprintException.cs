/*
 * Thrown by Project.AddSprint and Sprint.Status when another unfinished sprint is already current.
 */
using System;

namespace Peak.Core
{
    public class OnlyOneOngoingSprintException : Exception
    {
        public OnlyOneOngoingSprintException() {}
    }
}
