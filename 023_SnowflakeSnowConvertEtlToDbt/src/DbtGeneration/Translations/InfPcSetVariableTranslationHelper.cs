using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Provides helper methods for Set Variable translation.
/// </summary>
public static class InfPcSetVariableTranslationHelper
{
    /// <summary>
    /// Determines whether a column is a local port that sets a $$variable.
    /// </summary>
    public static bool IsSetVariableLocalPort(ColumnExpression colExpr) =>
        colExpr.IsLocal && colExpr.SetVariableKind != SetVariableKind.None;
}
