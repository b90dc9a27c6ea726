/*
 * Declares a single name conversion that maps a SqlName to a SqlName within the T-SQL to Snowflake
 * conversion context.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Transact.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Common.BindableDatabase;
using Miberia.Snow.Common.Interfaces;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>The contract of <see cref="TSqlTableNameConverter"/>, as its callers use it.</summary>
public interface ITSqlTableNameConverter
{
    /// <summary>
    /// isCreateTarget tells the converter whether the name is being created rather than referenced.
    /// </summary>
    SqlName Convert(SqlName node, TSqlToSnowContext ctx, bool isCreateTarget);
}
