using System;

namespace Peak.Web.Controllers
{
    /// <summary>
    /// Thrown by SessionService when no sprint id is in the session.
    /// </summary>
    public class SprintNotSelectedException : Exception
    {
    }
}
