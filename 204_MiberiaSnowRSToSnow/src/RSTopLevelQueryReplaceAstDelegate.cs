/*
 * Abstract base that binds TopLevelQueryReplaceAstDelegate to RSToSnowContext. The source must be
 * a top-level SQL statement and the result a compound. The class is excluded from code coverage
 * measurement.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Replacers;

namespace Miberia.Snow.RSToSnow
{
    [ExcludeFromCodeCoverage]
    public abstract class RSTopLevelQueryReplaceAstDelegate<TDelegator, TResult> :
        TopLevelQueryReplaceAstDelegate<TDelegator, TResult, RSToSnowContext>
        where TDelegator : class, ISqlTopLevelStatement
        where TResult : class, ICompound
    {
        protected RSTopLevelQueryReplaceAstDelegate()
        {
        }
    }
}
