/*
 * Bug status filter as bit flags, with None as 0 and All as 15.
 */
using System;

namespace Peak.Core
{
    [Flags]
    public enum FilterBugStatus
    {
        None = 0,
        ToDo = 1,
        /// <summary>
        /// These bits differ from BugStatus, where InProgress is 1, so a plain cast does not map
        /// between them.
        /// </summary>
        InProgress = 2,
        ReadyForTest = 4,
        Done = 8,
        All = ToDo | InProgress | ReadyForTest | Done
    }
}
