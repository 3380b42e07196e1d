/*
 * Task status filter as bit flags; All combines the three bits into 7.
 */
using System;

namespace Peak.Core
{
    [Flags]
    public enum FilterTaskStatus
    {
        None = 0,
        ToDo = 1,
        InProgress = 2,
        Done = 4,
        All = ToDo | InProgress | Done
    }
}
