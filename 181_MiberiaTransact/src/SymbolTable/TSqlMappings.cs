// Added: the T-SQL language mappings are not in the first commit; the T-SQL type solver is built on them
// (TSqlTypeSolver: base(typeAnalyzer, new TSqlMappings())), as are the Sybase type solver and the T-SQL
// conversion rules (099: NumericTypes, BinaryTypes, FunctionTypes, ValueFunctions, ...). Written like the
// other dialects' mappings (AnsiMappings and its overrides): what SQL Server differs in from the ANSI baseline.
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Transact.SymbolTable;

public class TSqlMappings : AnsiMappings
{
    public TSqlMappings()
    {
        UpdateFunctionTypes();
        UpdatePredefinedSingleAccess();
    }

    /// <summary>LIKE patterns read bracketed character classes ([a-f], [^0-9]).</summary>
    public override LikePatternSyntax LikePatternSyntax => LikePatternSyntax.BracketCharacterClass;

    /// <summary>Index keys are limited to 900 bytes (clustered) and 1700 bytes (nonclustered).</summary>
    public override IndexKeyByteBudget? IndexKeyByteBudget { get; } = new IndexKeyByteBudget(900, 1700);

    /// <summary>
    /// The @@ system variables the T-SQL rules name (TSqlSystemVariableUtils.IsSessionGlobal reads them here, keyed
    /// with their @@ as the node spells them), with their SQL Server types.
    /// </summary>
    private void UpdatePredefinedSingleAccess()
    {
        foreach (var name in new[] { "@@ERROR", "@@ROWCOUNT", "@@TRANCOUNT", "@@FETCH_STATUS", "@@CURSOR_ROWS", "@@NESTLEVEL",
                     "@@OPTIONS", "@@PROCID", "@@MICROSOFTVERSION" })
            PredefinedSingleAccess[name] = SqlPredefinedTypes.Integer;
        PredefinedSingleAccess["@@SPID"] = SqlPredefinedTypes.Smallint;
        PredefinedSingleAccess["@@DATEFIRST"] = SqlPredefinedTypes.Tinyint;
        PredefinedSingleAccess["@@IDENTITY"] = SqlPredefinedTypes.Decimal;
        PredefinedSingleAccess["@@VERSION"] = TSqlPredefinedTypes.NVarchar;
        PredefinedSingleAccess["@@SERVERNAME"] = TSqlPredefinedTypes.NVarchar;
    }

    /// <summary>The return types of the SQL Server built-in functions whose type does not depend on their arguments.</summary>
    private void UpdateFunctionTypes()
    {
        // Indexer assignment replaces a base entry of the same name instead of throwing as Add would.
        FunctionTypes["getdate"] = SqlPredefinedTypes.Datetime;
        FunctionTypes["getutcdate"] = SqlPredefinedTypes.Datetime;
        FunctionTypes["current_timestamp"] = SqlPredefinedTypes.Datetime;
        FunctionTypes["sysdatetime"] = TSqlPredefinedTypes.Datetime2;
        FunctionTypes["sysutcdatetime"] = TSqlPredefinedTypes.Datetime2;
        FunctionTypes["sysdatetimeoffset"] = TSqlPredefinedTypes.Datetimeoffset;
        FunctionTypes["newid"] = TSqlPredefinedTypes.UniqueIdentifier;
        FunctionTypes["newsequentialid"] = TSqlPredefinedTypes.UniqueIdentifier;
        FunctionTypes["len"] = SqlPredefinedTypes.Integer;
        FunctionTypes["datalength"] = SqlPredefinedTypes.Integer;
        FunctionTypes["charindex"] = SqlPredefinedTypes.Integer;
        FunctionTypes["patindex"] = SqlPredefinedTypes.Integer;
        FunctionTypes["datediff"] = SqlPredefinedTypes.Integer;
        FunctionTypes["datepart"] = SqlPredefinedTypes.Integer;
        FunctionTypes["day"] = SqlPredefinedTypes.Integer;
        FunctionTypes["month"] = SqlPredefinedTypes.Integer;
        FunctionTypes["year"] = SqlPredefinedTypes.Integer;
        FunctionTypes["datediff_big"] = SqlPredefinedTypes.Bigint;
        FunctionTypes["count_big"] = SqlPredefinedTypes.Bigint;
        FunctionTypes["row_number"] = SqlPredefinedTypes.Bigint;
        FunctionTypes["rank"] = SqlPredefinedTypes.Bigint;
        FunctionTypes["dense_rank"] = SqlPredefinedTypes.Bigint;
        FunctionTypes["ntile"] = SqlPredefinedTypes.Bigint;
        FunctionTypes["datename"] = TSqlPredefinedTypes.NVarchar;
        FunctionTypes["db_name"] = TSqlPredefinedTypes.NVarchar;
        FunctionTypes["object_name"] = TSqlPredefinedTypes.Sysname;
        FunctionTypes["suser_sname"] = TSqlPredefinedTypes.NVarchar;
        FunctionTypes["error_message"] = TSqlPredefinedTypes.NVarchar;
        FunctionTypes["error_number"] = SqlPredefinedTypes.Integer;
        FunctionTypes["error_severity"] = SqlPredefinedTypes.Integer;
        FunctionTypes["error_state"] = SqlPredefinedTypes.Integer;
        FunctionTypes["error_line"] = SqlPredefinedTypes.Integer;
        FunctionTypes["error_procedure"] = TSqlPredefinedTypes.NVarchar;
        FunctionTypes["object_id"] = SqlPredefinedTypes.Integer;
        FunctionTypes["db_id"] = SqlPredefinedTypes.Smallint;
        FunctionTypes["isnumeric"] = SqlPredefinedTypes.Integer;
        FunctionTypes["isdate"] = SqlPredefinedTypes.Integer;
        FunctionTypes["scope_identity"] = SqlPredefinedTypes.Decimal;
        FunctionTypes["ident_current"] = SqlPredefinedTypes.Decimal;
    }
}
