/*
 * Start and end callbacks around visiting an AST node with a context.
 */
using Zenletia.Common.AST;

namespace Miberia.Snow.Common.Interfaces;

public interface IVisitEventHandler
{
    void StartVisitEvent(IAst node, ToSnowContext context);
    void EndVisitEvent(IAst node, ToSnowContext context);
}
