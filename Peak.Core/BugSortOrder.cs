/*
 * Bug sort keys as bit flags, so Name and Status together give 5.
 */
using System;

namespace Peak.Core
{
    [Flags]
    public enum BugSortOrder
    {
        Name = 1,
        Status = 4
    }
}
