/*
 * Rewrites an admitted FOR XML EXPLICIT flat select body into a query that builds the whole XML
 * text with a single LISTAGG. The plan is read from the decoration on the original node. Each row
 * yields one self-closing element whose attributes come from the planned column indexes, with text
 * values escaped and Base64 binary values encoded. Rows are ordered inside the aggregate by the
 * planned sort keys, using SQL Server NULL placement and the source default collation for text.
 * The ORDER BY and FOR clauses are dropped, and a HAVING guard is added so that an empty source
 * yields no row.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.Runtime.CompilerServices;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Declarations;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;
using System.IO;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.XML
{
    internal static class TSqlForXmlExplicitFlatSelectBodyRewrite
    {
        private const string ElementStart = "<";
        private const string SelfClosingElementEnd = "/>";
        private const string AttributeAssign = "=\"";
        private const string AttributeEnd = "\"";
        private const string AllColumns = "*";
        private const int FirstControlCode = 0x00;
        private const int LastControlCode = 0x1f;
        private static readonly string SourceDefaultCollationSpecification = ResolveSourceDefaultCollationSpecification();
        private static readonly (string Source, string Target)[] XmlSyntaxEscapes = new[]
        {
            ("&", "&amp;"),
            ("<", "&lt;"),
            (">", "&gt;"),
            ("\"", "&quot;"),
        };

        private static SqlEmit Sql => SqlEmit.Instance;

        private static string ResolveSourceDefaultCollationSpecification()
        {
            // Falls back to the fixed specification when the mapper fails or returns empty text.
            return TSqlCollationMapper.TryMap("sql_latin1_general_cp1_ci_as", out var outputCollation, out _)
                && outputCollation.Length > 0
                ? outputCollation
                : "EN-ci-as";
        }

        internal static TSqlSelectBody Lower(TSqlSelectBody node, TSqlToSnowContext ctx)
        {
            // Columns are looked up by the plan's ColumnIndex values, so this list must keep the
            // select list's order.
            var columns = node.Columns.ToList();
            if (!TryReadPlan(ctx, out var plan) || plan is null
                || plan.Attributes.Any(attribute => attribute.ColumnIndex >= columns.Count)
                || plan.SortKeys.Any(key => key.ColumnIndex >= columns.Count))
            {
                // A malformed plan declines locally.
                return null;
            }

            var elementOrder = Sql.WithinGroup(true, true, BuildElementOrder(plan, columns));
            // The per-row element text is the aggregated value, ordered by elementOrder.
            var listagg = Sql.ListaggFunction(BuildDocument(plan, columns), null, null, null, null, elementOrder);
            // ORDER BY is dropped because ordering now happens inside WITHIN GROUP, and the FOR
            // clause is dropped because the XML is built explicitly.
            var clauses = node.SelectBodyClauses
                .RemoveElementsFromSequence<SqlSelectBodyClause, SqlOrderBy>()
                .RemoveElementsFromSequence<SqlSelectBodyClause, TSqlForClause>()
                .ToList();
            // An aggregate without GROUP BY returns one row even when there is no input; HAVING
            // COUNT(*) > 0 removes that row, so an empty source gives an empty result.
            clauses.Add(BuildNonEmptyRowsetGuard());
            // The aggregate replaces the whole select list.
            return node.Copy(null, Sequence.Create<SqlExpr, SqlComma>(listagg), clauses, ctx);
        }

        private static bool TryReadPlan(TSqlToSnowContext ctx, out TSqlForXmlExplicitFlatPlan plan)
        {
            // The plan decoration is looked up on the original node; any other kind of original
            // node gives no plan.
            plan = ctx.OriginalNode is TSqlSelectBody body
                ? TSqlDecorations.GetFlatForXmlExplicitPlan(body, ctx.ItemInstance)
                : null;
            return plan is not null;
        }

        private static SqlExpr BuildDocument(
            TSqlForXmlExplicitFlatPlan plan,
            List<SqlExpr> columns)
        {
            // For element name row with attributes id and name, the result is <row id="1"
            // name="a"/>, or <row id="1"/> when name is NULL.
            var document = TextLiteral(ElementStart + plan.ElementName);
            foreach (var attribute in plan.Attributes)
            {
                document = Sql.Concatenation(document, BuildAttribute(attribute, columns[attribute.ColumnIndex]));
            }

            return Sql.Concatenation(document, TextLiteral(SelfClosingElementEnd));
        }

        /// <summary>
        /// A NULL value omits the attribute: the concatenation becomes NULL and NVL turns it into empty text.
        /// </summary>
        private static SqlExpr BuildAttribute(
            TSqlForXmlExplicitFlatAttribute attribute,
            SqlExpr column)
        {
            // Aliases are stripped because the column is reused inside larger expressions, where
            // an alias cannot appear.
            var valueTarget = Unaliased(column);
            var attributeDocument = Sql.Concatenation(
                Sql.Concatenation(TextLiteral(" " + attribute.Name + AttributeAssign), BuildAttributeValue(attribute, valueTarget)),
                TextLiteral(AttributeEnd));
            return Call("NVL", attributeDocument, TextLiteral(string.Empty));
        }

        /// <summary>
        /// Text attributes escape the XML syntax characters and the C0 control block with character references.
        /// Base64 binary attributes are encoded; other kinds use their value as it is.
        /// </summary>
        private static SqlExpr BuildAttributeValue(TSqlForXmlExplicitFlatAttribute attribute, SqlExpr value) => attribute.Kind switch
        {
            TSqlForXmlExplicitAttributeKind.Text => BuildEscapedText(value),
            TSqlForXmlExplicitAttributeKind.Base64Binary => Call("BASE64_ENCODE", value),
            _ => value,
        };

        private static SqlExpr BuildEscapedText(SqlExpr value)
        {
            var escaped = value;
            // Ampersand must be replaced first; otherwise the "&" in later replacements such as
            // "&lt;" would be escaped again.
            foreach (var (source, target) in XmlSyntaxEscapes)
            {
                escaped = Call(
                    "REPLACE",
                    escaped,
                    TextLiteral(source),
                    TextLiteral(target));
            }

            // Covers codes 0 through 31; for example character 9 becomes "&#x09;".
            for (var character = FirstControlCode; character <= LastControlCode; character++)
            {
                // With the four syntax escapes and these 32 codes, the value ends up nested in 36
                // REPLACE calls; for example, code 31 becomes "&#x1F;".
                escaped = Call(
                    "REPLACE",
                    escaped,
                    Call("CHR", NumberLiteral(character)),
                    TextLiteral($"&#x{character:X2};"));
            }

            return escaped;
        }

        /// <summary>
        /// Snowflake's default NULLS placement is last for ascending keys and first for descending keys, while
        /// SQL Server's default is the opposite in both directions.
        /// </summary>
        private static SqlOrderBy BuildElementOrder(TSqlForXmlExplicitFlatPlan plan, List<SqlExpr> columns)
        {
            var values = new List<SqlOrderByValue>();
            foreach (var key in plan.SortKeys)
            {
                // Sort keys use the raw column value, not the escaped or encoded attribute text.
                var sortedValue = BuildSortedValue(key, columns[key.ColumnIndex]);
                values.Add(Sql.OrderDirection(sortedValue, BuildDirection(key), BuildNullPlacement(key)));
            }

            return Sql.OrderBy(values);
        }

        private static SqlExpr BuildSortedValue(TSqlForXmlExplicitFlatSortKey key, SqlExpr column)
        {
            var value = Unaliased(column);
            // Only text keys get a collation; other kinds sort by their native value.
            if (key.Kind is not TSqlForXmlExplicitAttributeKind.Text)
            {
                return value;
            }

            // The collation name is emitted as a quoted literal, for example COLLATE 'EN-ci-as'
            // when the mapper gives nothing.
            return Sql.ExprCollate(value, Sql.Collate(Sql.SimpleName($"'{SourceDefaultCollationSpecification}'")));
        }

        private static SqlDirection BuildDirection(TSqlForXmlExplicitFlatSortKey key)
        {
            // Ascending keys emit no direction keyword and rely on the default ascending order.
            return key.IsDescending
                ? Sql.AscDescDirection(Direction.Desc)
                : null;
        }

        private static SqlNullsFirstLast BuildNullPlacement(TSqlForXmlExplicitFlatSortKey key)
        {
            // The NULL placement is written out for both directions instead of relying on the
            // target's default.
            return key.IsDescending
                ? Sql.NullsFirstLast(NullDirection.Last)
                : Sql.NullsFirstLast(NullDirection.First);
        }

        private static SqlHavingClause BuildNonEmptyRowsetGuard()
        {
            // The star is emitted as a plain name, so the call renders as COUNT(*).
            var rowCount = Call("COUNT", Sql.SingleNameExpr(AllColumns));
            return Sql.HavingClause(Sequence.Create<SqlExpr, SqlComma>(Sql.Gt(rowCount, NumberLiteral(0))));
        }

        private static SqlExpr Unaliased(SqlExpr column)
            => column is SqlExprAlias alias ? alias.Expr : column;

        /// <summary>
        /// Wraps each expression as an argument and calls the function by its bare name, so names
        /// such as NVL and REPLACE are emitted exactly as given.
        /// </summary>
        private static SqlExpr Call(string name, params SqlExpr[] arguments)
        {
            var cells = arguments
                .Select<SqlExpr, SqlArgumentBase>(argument => Sql.Argument(argument))
                .ToList();
            return Sql.FunctionExpr(Sql.SingleNameExpr(name), Sql.ArgumentList(cells));
        }

        private static SqlExpr TextLiteral(string text)
            => Sql.LiteralExpr(Sql.Literal(text));

        private static SqlExpr NumberLiteral(int value)
            => Sql.LiteralExpr(Sql.Literal(value));
    }
}
