/*
 * Query child compound collector context that carries a predicate over nodes of type T, settable
 * only during object initialization.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;

namespace Miberia.Snow.Common;
public class GenericQueryCompoundCollectorContext<T> : QueryChildCompoundCollectorContext
    where T : class, IAst
{
    public GenericQueryCompoundCollectorContext(ExceptionHandler exceptionHandler) : base(exceptionHandler)
    {
    }

    public Func<T, bool> CollectDelegate { get; init; }
}
