/*
 * Declares identity-insert lookups under a TSqlToSnowContext, with result types nested in
 * TSqlIdentityRetrievalHelper and TSqlIdentityColumnHelper.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>The contract of <see cref="TSqlIdentityInsertResolver"/>, as its callers use it.</summary>
public interface ITSqlIdentityInsertResolver
{
    TSqlIdentityRetrievalHelper.IdentityInsertResolution ResolveLastIdentityInsert(TSqlToSnowContext ctx, bool acceptUndefinedTarget);
    /// <summary>
    /// Takes a statement list and an index into it, not a single statement.
    /// </summary>
    bool CapturesUndefinedIdentityInsert(IList<ISqlStatement> statements, int index, TSqlToSnowContext ctx);
    TSqlIdentityColumnHelper.FindIdentityColumnResult FindInsertTargetIdentityColumn(string tableName, TSqlToSnowContext ctx);
    /// <summary>
    /// The bool gives success, and both info and failureReason are out parameters, so each is
    /// assigned on every normal return.
    /// </summary>
    bool TryResolveIdentityInsert( ISqlStatement statement, TSqlToSnowContext ctx, bool generatedInsideTransaction, out TSqlIdentityRetrievalHelper.IdentityInsertInfo info, out TSqlIdentityRetrievalHelper.IdentityInsertFailureReason failureReason);
}
