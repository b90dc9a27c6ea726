using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>The contract of <see cref="TSqlSysconstraintsObjectIdPredicate"/>, as its callers use it.</summary>
public interface ITSqlSysconstraintsObjectIdPredicate
{
    bool TryRead(SqlEql comparison, TSqlToSnowContext ctx, out string schemaName, out string tableName);
}
