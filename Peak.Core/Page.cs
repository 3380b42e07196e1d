using System;

namespace Peak.Core
{
    /// <summary>
    /// Represents a page of items.
    /// </summary>
    [Serializable]
    public class Page<T>
    {
        /// <summary>
        /// The items on one page; TotalCount covers every match across all pages.
        /// </summary>
        public T[] Results { get; set; }
        public int TotalCount { get; set; }

        public Page()
        {
            // Starts with an empty array rather than null.
            Results = new T[0];
        }
    }
}
