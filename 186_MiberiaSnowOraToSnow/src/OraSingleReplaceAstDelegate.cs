/*
 * Declares two abstract bases for Oracle-to-Snowflake replacers that swap one node for one result
 * node. One base has no per-node local context; the other carries a local context struct.
 */
using System.Buffers;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// The three-parameter form needs a replace-state context with location tracking, and it
    /// exposes OraEmit as Ora so derived classes can build Oracle nodes.
    /// </summary>
    public abstract class OraSingleReplaceAstDelegate<TDelegator,TResult,TContext>
        : SingleReplaceAstDelegate<TDelegator,TResult,TContext>
        where TDelegator: class, IAst
        where TResult : class, IAst
        where TContext : ReplaceState, IReplaceContext, IExtensibleAstDelegateContext, Miberia.Assessment.AssessmentMode.Interfaces.ILocationContext
    {
        protected static OraEmit Ora => OraEmit.Instance;
    }

    /// <summary>
    /// The four-parameter form also needs a symbol resolver on the context and a value-type local
    /// state. It declares no members, not even the Ora shortcut.
    /// </summary>
    public abstract class OraSingleReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext>
        : SingleReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext>
        where TDelegator : class, IAst
        where TResult : class, IAst
        where TContext : Zenletia.Common.Tools.ReplaceState, Zenletia.Common.Tools.Transform.IReplaceContext, Zenletia.Common.Tools.Composition.IExtensibleAstDelegateContext, Miberia.Snow.Common.IReplacerSymbolResolverContext, Miberia.Assessment.AssessmentMode.Interfaces.ILocationContext
        where TLocalContext : struct
    {
    }
}
