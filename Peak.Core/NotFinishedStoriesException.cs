/*
 * Thrown by Sprint.Status when finishing a sprint that has a story not Done.
 */
using System;

namespace Peak.Core
{
    public class NotFinishedStoriesException : Exception
    {
        public NotFinishedStoriesException() {}
    }
}
