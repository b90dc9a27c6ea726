/*
 * Recognizes a TD_JSONSHRED table operator call, either bare or qualified by TD_SYSFNLIB, and
 * pulls out its parts only when the call has one narrow shape. IsBuiltin checks the operator name.
 * TryRead calls IsBuiltin first, then checks the ON subquery and the USING specs, and fills three
 * lists: input column names, output field names and their return types. One case-insensitive set
 * of used names, seeded with the payload name, keeps inputs and outputs from colliding. TryText
 * unwraps the quoted string literals that the USING values must be.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.Json;

/// <summary>Teradata TD_JSONSHRED table operator shape.</summary>
public static class TdJsonShredShape
{
    public const string OperatorName = "TD_JSONSHRED";
    public const string PayloadName = "ssc_jsonshred_payload";
    private const string RowExprSpec = "ROWEXPR";
    private const string ColExprSpec = "COLEXPR";
    private const string ReturnTypesSpec = "RETURNTYPES";
    private const int MaxVarcharWidth = 64000;
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    /// <summary>
    /// Accepts only identifier-like names: a letter or underscore, then letters, digits or
    /// underscores.
    /// </summary>
    private static readonly Regex FieldName = new(@"^[A-Za-z_][A-Za-z0-9_]*$", RegexOptions.CultureInvariant | RegexOptions.Compiled);
    /// <summary>
    /// Captures the width digits of a VARCHAR(n) type, allowing spaces inside the parentheses and
    /// any letter case.
    /// </summary>
    private static readonly Regex VarcharType = new(@"^VARCHAR\s*\(\s*([0-9]+)\s*\)$", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase | RegexOptions.Compiled);

    public static bool IsBuiltin(TdTableOperator node)
    {
        var name = node.Name;
        // Each name part is compared with quotes removed and case ignored, so "td_jsonshred" and
        // TD_SYSFNLIB.TD_JSONSHRED both match.
        return (name is SqlSimpleName && IsIdentifier(name, OperatorName)) ||
               (name is SqlDotName dot && dot.Left is SqlSimpleName && dot.Right is SqlSimpleName &&
                IsIdentifier(dot.Left, "TD_SYSFNLIB") && IsIdentifier(dot.Right, OperatorName));
    }

    private static bool IsIdentifier(SqlName name, string expected) => string.Equals(name.GetName().RemoveQuotes(), expected, System.StringComparison.OrdinalIgnoreCase);

    public static bool TryRead(TdTableOperator node, out List<SqlName> inputNames, out List<string> fields,
        out List<SqlSimpleDataType> returnTypes)
    {
        // The lists are set before any check, so on a false return they can be empty or partly
        // filled and should not be used.
        inputNames = [];
        fields = [];
        returnTypes = [];
        // Rejects the call if it has more than one ON clause, EXECUTE MAP, OUT TABLE, a
        // column-name list or an alias column list, or if it has no USING clause.
        if (!IsBuiltin(node) || node.TableOperatorOnClauseSequence.Count != 1 || node.ExecuteMap.HasValue ||
            node.OutTableSequence.HasValue || node.ColumnNamesSequence.HasValue ||
            node.AsCorrelationName is TdAsClause { ColumnNameList.HasValue: true } ||
            !node.UsingNameValues.HasValue) return false;
        var on = node.TableOperatorOnClauseSequence.First;
        // The single ON clause must be a plain SELECT subquery with no alias, no HASH, PARTITION
        // or DIMENSION, and no ORDER BY.
        if (on.AsClause.HasValue || on.HashOrPartitionOrDimension.HasValue || on.OrderBy.HasValue ||
            on.OnExpression.Expression is not SqlSubQuery
            {
                QueryExpression: SqlSelect select
            }) return false;
        // The payload name is reserved up front, so no input column or output field may take it.
        var used = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase) { PayloadName };
        foreach (var expr in select.SelectBody.Columns)
        {
            // A column's name comes from its alias, its bare name, or the right part of a
            // qualified name; any other expression yields null and rejects the call.
            SqlName? name = expr switch
            {
                SqlExprAlias { Alias.HasValue: true } alias => alias.Alias.Value.Name,
                SqlSingleNameExpr direct => (SqlSimpleName)direct.Name,
                SqlQualifiedNameExpr { Right: SqlSingleNameExpr right } => (SqlSimpleName)right.Name,
                _ => null
            };
            // A name that fails the identifier pattern or repeats one already seen, in any letter
            // case, rejects the call.
            if (name is not SqlSimpleName simple || !FieldName.IsMatch(simple.GetName()) ||
                !used.Add(simple.GetName())) return false;
            inputNames.Add(simple);
        }
        if (inputNames.Count == 0) return false;
        var specs = node.UsingNameValues.Value.UsingSpecs;
        // Exactly three USING specs are allowed, and each of ROWEXPR, COLEXPR and RETURNTYPES must
        // be among them.
        if (specs.Count != 3) return false;
        var rowSpec = specs.FirstOrDefault(s => s.Name.GetName().Equals(RowExprSpec, System.StringComparison.OrdinalIgnoreCase));
        var colSpec = specs.FirstOrDefault(s => s.Name.GetName().Equals(ColExprSpec, System.StringComparison.OrdinalIgnoreCase));
        var typeSpec = specs.FirstOrDefault(s => s.Name.GetName().Equals(ReturnTypesSpec, System.StringComparison.OrdinalIgnoreCase));
        // ROWEXPR must be one string literal whose text is empty. COLEXPR needs at least one entry
        // and exactly as many entries as RETURNTYPES, because the two lists are paired by index.
        if (rowSpec == null || colSpec == null || typeSpec == null || rowSpec.ExpressionList.Count != 1 ||
            !TryText(rowSpec.ExpressionList.First, out var row) || row.Length != 0 ||
            colSpec.ExpressionList.Count == 0 || colSpec.ExpressionList.Count != typeSpec.ExpressionList.Count) return false;
        // Frees the last input column's name, so an output field may reuse it. With inputs id and
        // doc, a COLEXPR field named doc is accepted, but one named id is not.
        used.Remove(inputNames[^1].GetName());
        for (var i = 0; i < colSpec.ExpressionList.Count; i++)
        {
            if (!TryText(colSpec.ExpressionList[i], out var field) || !FieldName.IsMatch(field) || !used.Add(field) ||
                !TryText(typeSpec.ExpressionList[i], out var type)) return false;
            SqlSimpleDataType returnType;
            // Only INTEGER and VARCHAR(n) are mapped; any other type text rejects the call.
            if (type.Trim().Equals("INTEGER", System.StringComparison.OrdinalIgnoreCase))
            {
                returnType = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Integer));
            }
            else
            {
                var match = VarcharType.Match(type.Trim());
                // NumberStyles.None rejects signs and spaces, and the width must be between 1 and
                // 64000. 'varchar( 200 )' gives 200, while 'VARCHAR(0)' or 'VARCHAR(70000)'
                // returns false.
                if (!match.Success || !int.TryParse(match.Groups[1].Value, NumberStyles.None, CultureInfo.InvariantCulture, out var width) ||
                    width <= 0 || width > MaxVarcharWidth) return false;
                returnType = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar), Sql.DataTypeSize(Sql.LiteralPrecision(width)));
            }
            fields.Add(field);
            returnTypes.Add(returnType);
        }
        return true;
    }

    /// <summary>
    /// Returns the unquoted text of a string, N or X literal whose raw text starts and ends with a
    /// single quote, and returns false for any other expression.
    /// </summary>
    private static bool TryText(SqlExpr expression, out string text)
    {
        text = string.Empty;
        if (expression is not SqlLiteralExpr
            {
                Literal.Kind: Miberia.AnsiSql.AST.LiteralKind.String or Miberia.AnsiSql.AST.LiteralKind.NLiteral or Miberia.AnsiSql.AST.LiteralKind.XString
            } literalExpr)
            return false;
        var raw = literalExpr.Literal.Text;
        if (raw.Length < 2 || raw[0] != '\'' || raw[^1] != '\'') return false;
        // Strips the outer quotes and turns each doubled quote into one, so 'it''s' becomes it's.
        text = raw[1..^1].Replace("''", "'", System.StringComparison.Ordinal);
        return true;
    }
}
