/*
 * No-op start and end visit hooks that subclasses override selectively.
 */
using Zenletia.Common.AST;
using Miberia.Snow.Common.Interfaces;

namespace Miberia.Snow.Common.VisitEvents;

public class SqlVisitEventHandler : IVisitEventHandler
{
    public virtual void StartVisitEvent(IAst node, ToSnowContext context)
    {
    }

    public virtual void EndVisitEvent(IAst node, ToSnowContext context)
    {
    }
}
