namespace Peak.Web.Controllers.Models
{
    /// <summary>
    /// A message shown on its own page.
    /// </summary>
    public class MessageBoxModel
    {
        public string Message { get; set; }
    }
}
