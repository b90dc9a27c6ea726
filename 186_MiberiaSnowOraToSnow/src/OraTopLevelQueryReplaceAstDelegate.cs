/*
 * Declares an abstract base that binds TopLevelQueryReplaceAstDelegate to OraToSnowContext for
 * top-level statement inputs and exposes OraEmit as Ora to derived classes.
 */
using System.ComponentModel.Composition;
using System.Buffers;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Constants;

namespace Miberia.Snow.OraToSnow
{
    public abstract class OraTopLevelQueryReplaceAstDelegate<TDelegator, TResult>
        : Snow.Common.Replacers.TopLevelQueryReplaceAstDelegate<TDelegator, TResult, OraToSnowContext>
        where TDelegator : class, ISqlTopLevelStatement
        where TResult : class, ICompound
    {
        protected static OraEmit Ora => OraEmit.Instance;
    }
}
