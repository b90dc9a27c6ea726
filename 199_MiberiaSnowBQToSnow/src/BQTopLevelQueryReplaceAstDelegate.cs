/*
 * Binds the shared top-level query delegate to BQToSnowContext and limits delegators to top-level
 * statements. BQSelectReplacer derives from it, and it adds no members.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Replacers;

namespace Miberia.Snow.BQToSnow
{
    [ExcludeFromCodeCoverage]
    public abstract class BQTopLevelQueryReplaceAstDelegate<TDelegator, TResult> : TopLevelQueryReplaceAstDelegate<TDelegator, TResult, BQToSnowContext>
        where TResult : class, ICompound
        where TDelegator : class, ISqlTopLevelStatement
    {
    }
}
