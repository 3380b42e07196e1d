/*
 * Switches business rules off for entities that implement IHasBusinessRules before NHibernate
 * assigns their loaded values; PostLoadEventListener turns them back on afterwards.
 */
using NHibernate.Engine;
using NHibernate.Event;
using NHibernate.Event.Default;

using Peak.Core;



namespace Peak.Data
{
    public class PreLoadEventListener : DefaultPreLoadEventListener
    {
        public override void OnPreLoad(PreLoadEvent @event)
        {
            if (@event.Entity is IHasBusinessRules)
            {
                (@event.Entity as IHasBusinessRules).SetRulesEnabled(false);
            }
            base.OnPreLoad(@event);
        }
    }
}
