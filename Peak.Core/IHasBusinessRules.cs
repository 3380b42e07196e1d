/*
 * Lets an object switch its business rules on or off and report the current setting.
 */
namespace Peak.Core
{
    public interface IHasBusinessRules
    {
        void SetRulesEnabled(bool enabled);
        bool RulesEnabled();
    }
}
