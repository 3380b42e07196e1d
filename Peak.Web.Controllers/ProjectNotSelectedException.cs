/*
 * An exception type that adds no message, data or inner exception of its own.
 */
using System;

namespace Peak.Web.Controllers
{
    public class ProjectNotSelectedException:Exception
    {
        public ProjectNotSelectedException()
        {
        }
    }
}
