/*
 * Story status filter as bit flags; All is 1, 2, 4 and 8 combined, which is 15.
 */
using System;

namespace Peak.Core
{
    [Flags]
    public enum FilterStoryStatus
    {
        None = 0,
        ToDo = 1,
        InProgress = 2,
        Verify = 4,
        Done = 8,
        All = ToDo | InProgress | Verify | Done
    }
}
