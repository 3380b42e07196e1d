/*
 * Exception that the StoryId getter throws when no story is selected.
 */
using System;

namespace Peak.Web.Controllers
{
    public class StoryNotSelectedException:Exception
    {
    }
}
