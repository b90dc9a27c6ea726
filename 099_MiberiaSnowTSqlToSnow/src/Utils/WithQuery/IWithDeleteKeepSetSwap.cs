/*
 * Declares an interface whose members take WITH nodes or a compound statement, some together with
 * the translation context, and answer with a flag, a nullable statement array or nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.Common.Tools;

namespace Miberia.Snow.TSqlToSnow.Utils.WithQuery;

/// <summary>The contract of <see cref="WithDeleteKeepSetSwap"/>, as its callers use it.</summary>
public interface IWithDeleteKeepSetSwap
{
    bool IsRewritable(SqlWithCte node);
    bool IsSwappedInPlace(SqlWithCte node, TSqlToSnowContext ctx);
    /// <summary>
    /// Takes both the transformed node and the pristine one, and the nullable return means callers
    /// must check for null.
    /// </summary>
    ISqlTopLevelStatement[]? BuildSwapStatements(SqlWithCte transformed, SqlWithCte pristine);
    void DeclineUnreadableKeepSet(ICompound statement, TSqlToSnowContext ctx);
}
