/*
 * Declares an empty abstract base that binds BaseTopLevelReplaceAstDelegate to OraToSnowContext
 * for Oracle top-level object replacers.
 */
using System.ComponentModel.Composition;
using System.Buffers;
using Microsoft.Extensions.Logging;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Constants;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Both the input node type and the result type must be compound nodes.
    /// </summary>
    public abstract class OraTopLevelObjectReplaceAstDelegate<TDelegator, TResult>
        : Snow.Common.Replacers.BaseTopLevelReplaceAstDelegate<TDelegator, TResult, OraToSnowContext>
        where TDelegator : class, ICompound
        where TResult : class, ICompound
    {
    }
}
