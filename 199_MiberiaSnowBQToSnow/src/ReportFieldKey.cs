/*
 * Supplies the string keys under which conversion report figures are stored: rates, totals,
 * occurrence counts and lines-of-code counts for each kind of SQL object. Most keys come from
 * nameof, so their text equals the constant name and changes if the constant is renamed.
 */
namespace Miberia.Snow.BQToSnow;

public static class ReportFieldKey
{
    public const string SqlSchemaObjectConversionRate = nameof(SqlSchemaObjectConversionRate);
    public const string SqlSchemaCharacterConversionRate = nameof(SqlSchemaCharacterConversionRate);
    public const string SqlSchemaLoCConversionRate = nameof(SqlSchemaLoCConversionRate);

    public const string SqlSchemaTotalLinesOfCode = nameof(SqlSchemaTotalLinesOfCode);
    public const string SqlSchemaTotalOccurrences = nameof(SqlSchemaTotalOccurrences);
    public const string SqlSchemaTotalParsingErrors = nameof(SqlSchemaTotalParsingErrors);

    public const string SqlScalarFunctionTotalOccurrences = nameof(SqlScalarFunctionTotalOccurrences);
    public const string SqlScalarFunctionLoC = nameof(SqlScalarFunctionLoC);

    /// <summary>
    /// This key is a literal that differs from its constant name ("SqlTableValueFunction").
    /// Renaming the constant leaves the key text as it is, and readers of the report must match the
    /// literal. The same holds for the remote and JavaScript function counts below.
    /// </summary>
    public const string SqlTableFunctionTotalOccurrences = "SqlTableValueFunction";
    public const string SqlTableFunctionLoC = nameof(SqlTableFunctionLoC);

    public const string SqlRemoteFunctionTotalOccurrences = "SqlRemoteFunction";
    public const string SqlRemoteFunctionLoC = nameof(SqlRemoteFunctionLoC);

    public const string SqlJavaScriptFunctionTotalOccurrences = "SqlJavaScriptFunction";
    public const string SqlJavaScriptFunctionLoC = nameof(SqlJavaScriptFunctionLoC);

    public const string SqlAlterTableTotalOccurrences = nameof(SqlAlterTableTotalOccurrences);
    public const string SqlAlterTableLoC = nameof(SqlAlterTableLoC);

    public const string SqlAlterViewTotalOccurrences = nameof(SqlAlterViewTotalOccurrences);
    public const string SqlAlterViewLoC = nameof(SqlAlterViewLoC);

    public const string BQAlterMaterializedViewTotalOccurrences = nameof(BQAlterMaterializedViewTotalOccurrences);
    public const string BQAlterMaterializedViewLoC = nameof(BQAlterMaterializedViewLoC);

    public const string BQAlterSchemaTotalOccurrences = nameof(BQAlterSchemaTotalOccurrences);
    public const string BQAlterSchemaLoC = nameof(BQAlterSchemaLoC);

    /// <summary>
    /// This literal equals the constant name but is not tied to it by nameof, so it would not
    /// follow a rename of the constant.
    /// </summary>
    public const string SqlAlterTotalOccurrences = "SqlAlterTotalOccurrences";
    public const string SqlAlterLoC = nameof(SqlAlterLoC);
}
