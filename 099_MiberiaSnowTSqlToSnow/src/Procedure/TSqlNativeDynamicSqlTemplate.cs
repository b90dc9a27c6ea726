using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data.SqlTypes;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.Tools;
using Zenletia.JavaScript.AST;
using Miberia.Snow.Constants;

namespace Miberia.Snow.TSqlToSnow.Procedure;

/// <summary>
///  Represents a parsed T-SQL dynamic SQL template for native execution.
///  Example input:
///  
///   EXEC sp_executesql N'select id, Request_number FROM ITTEST_ASSESSMENT.TT_TEST_ONLY.TT_TEST_TABLE where Request_number = @P0 AND id = @P1 and dateTimeVal = @P2', 
///   N'@P0 int, @P1 varchar(1), @P2 datetime2', @P0 = @intIn, @P1 = @charIn, @P2 = @dtIn_1234;
///   - Sql: The raw SQL text to be formatted. 
///        Example: SELECT * FROM Test WHERE id = {0} AND name = '{1}'
///   - Bindings: The list of placeholders found in the SQL, which map to external bindings.
///        Example: { "@P0", "@P1" }
///
///   - AssemblyVariables: The ordered list of variables used to populate the '{N}' markers.
///        Example: { "v_intVar01", "v_charVar01" }
///
///   - BackPropId: An identifier used to map runtime back-propagation
///                 (e.g., OutputParameters) to its source code.
///                 Can be 0 (zero) if no back-propagation is needed.
/// </summary>
public sealed record TSqlNativeDynamicSqlTemplate(
    string Sql,
    IReadOnlyList<string> Bindings,
    IReadOnlyList<string> AssemblyVariables,
    int BackPropId = 0,
    string? SourceSql = null);
