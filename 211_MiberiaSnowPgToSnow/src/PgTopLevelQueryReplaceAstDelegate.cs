/*
 * Abstract base that fixes the context of top-level query replacers to PgToSnowContext, limits the
 * replaced node to top-level SQL statements and adds no members.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.PgToSnow;

[ExcludeFromCodeCoverage]
public abstract class PgTopLevelQueryReplaceAstDelegate<TDelegator, TResult>
    : TopLevelQueryReplaceAstDelegate<TDelegator, TResult, PgToSnowContext>
    where TDelegator : class, ISqlTopLevelStatement
    where TResult : class, ICompound
{
}
