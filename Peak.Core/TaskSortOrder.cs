/*
 * Task sort keys as bit flags, so Name and Category together give 9.
 */
using System;

namespace Peak.Core
{
    [Flags]
    public enum TaskSortOrder
    {
        Name = 1,
        Status = 4,
        Category = 8
    }
}
