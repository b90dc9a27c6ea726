/*
 * Declares four builders that each return an SqlExpr. Two take an IdentityInsertInfo and the
 * context, and two take a converted SqlName.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>The contract of <see cref="TSqlIdentityReadQueryBuilder"/>, as its callers use it.</summary>
public interface ITSqlIdentityReadQueryBuilder
{
    SqlExpr BuildAtStatementQuery(TSqlIdentityRetrievalHelper.IdentityInsertInfo info, TSqlToSnowContext ctx);
    SqlExpr BuildIdentityColumnLookup(SqlName convertedTarget);
    SqlExpr BuildLiveIdentityMaxQuery(TSqlIdentityRetrievalHelper.IdentityInsertInfo info, TSqlToSnowContext ctx);
    /// <summary>
    /// Only this builder takes the timeTravel flag.
    /// </summary>
    SqlExpr BuildLookedUpIdentityMaxQuery(SqlName convertedTarget, bool timeTravel, TSqlToSnowContext ctx);
}
