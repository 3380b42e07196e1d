/*
 * Turns business rules back on for each loaded entity that implements IHasBusinessRules once
 * NHibernate has filled it, ending the pause PreLoadEventListener starts.
 */
using NHibernate.Engine;
using NHibernate.Event;
using NHibernate.Event.Default;

using Peak.Core;

namespace Peak.Data
{
    public class PostLoadEventListener : DefaultPostLoadEventListener
    {
        public override void OnPostLoad(PostLoadEvent @event)
        {
            if (@event.Entity is IHasBusinessRules)
            {
                (@event.Entity as IHasBusinessRules).SetRulesEnabled(true);
            }
            base.OnPostLoad(@event);
        }
    }
}
