using SharpArch.Core.DomainModel;

namespace Peak.Core
{
    /// <summary>
    /// Entity that has business rules
    /// </summary>
    public abstract class EntityWithBusinessRules : Entity, IHasBusinessRules
    {
        /// <summary>
        /// Defaults to true, so roll-ups into parent totals are applied unless a caller turns them
        /// off.
        /// </summary>
        private bool _rulesEnabled = true;

        #region IHasBusinessRules Members

        /// <summary>
        /// Sets whether business rules are enabled
        /// </summary>
        /// <param name="enabled">Whether business rules should be enabled</param>
        public virtual void SetRulesEnabled(bool enabled)
        {
            // While disabled, effort and story point setters change only this entity and leave
            // parent totals as they are.
            this._rulesEnabled = enabled;
        }

        /// <summary>
        /// Returns whether business rules are enabled
        /// </summary>
        public virtual bool RulesEnabled()
        {
            return this._rulesEnabled;
        }

        #endregion
    }
}
