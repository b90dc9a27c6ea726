using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// A <c>nodes()</c> call whose receiver is a variable and whose single XPath literal parses as a
/// <see cref="TSqlXmlNodesDerivedPath"/> - translated as a derived table.
/// </summary>
public class TSqlXmlNodesDerivedShred
{
    private TSqlXmlNodesDerivedShred(TSqlAtName variable, TSqlXmlNodesDerivedPath path, string columnName, string correlationName)
    {
        Variable = variable;
        Path = path;
        ColumnName = columnName;
        CorrelationName = correlationName;
    }

    /// <summary>The input variable holding the shredded XML.</summary>
    public TSqlAtName Variable { get; }

    /// <summary>The XPath parsed off the literal argument.</summary>
    public TSqlXmlNodesDerivedPath Path { get; }

    /// <summary>The shred table's column name.</summary>
    public string ColumnName { get; }

    /// <summary>The AS correlation name.</summary>
    public string CorrelationName { get; }

    /// <summary>
    /// The derived-table shape of a <c>nodes()</c> factor with a correlation name, or <c>null</c> for every
    /// other factor, receiver shape and XPath.
    /// </summary>
    public static TSqlXmlNodesDerivedShred TryRead(TSqlVariableFactor factor)
    {
        // The shared shred reader must accept the factor first; the checks below only narrow it.
        var shred = TSqlXmlNodesShredFactor.TryRead(factor);
        // Without a correlation name there is nothing to bind the derived table to, so such
        // factors fall to other translations.
        if (shred == null || string.IsNullOrEmpty(shred.CorrelationName)
            || factor.Variable is not TSqlAtName variable
            || !factor.ArgumentList.HasValue
            || factor.ArgumentList.Value.Arguments.Count != 1
            || factor.ArgumentList.Value.Arguments.First is not SqlArgument { Expr: SqlLiteralExpr literalExpr }
            || TSqlXmlNodesDerivedPath.TryParse(literalExpr.Literal.Text) is not { } path)
        {
            return null;
        }

        return new TSqlXmlNodesDerivedShred(variable, path, shred.ColumnName, shred.CorrelationName);
    }
}
