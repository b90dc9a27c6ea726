using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Replacers;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.Db2ToSnow
{
    // This class is intentionally excluded from coverage because their infraestructure is tested by inheritance in other .cs files.
    [ExcludeFromCodeCoverage]
    public abstract class Db2TopLevelQueryReplaceAstDelegate<TDelegator, TResult> :
        TopLevelQueryReplaceAstDelegate<TDelegator, TResult, Db2ToSnowContext>
        where TDelegator : class, ISqlTopLevelStatement
        where TResult : class, ICompound
    {
    }
}
