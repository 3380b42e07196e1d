// Stand-in for Inflector.Net (Inflector.Net): English pluralisation, handed on to Humanizer.
using Humanizer;

namespace Inflector.Net
{
    /// <summary>Turns a singular English word into its plural.</summary>
    public static class Inflector
    {
        public static string Pluralize(string word)
        {
            return word.Pluralize();
        }
    }
}
