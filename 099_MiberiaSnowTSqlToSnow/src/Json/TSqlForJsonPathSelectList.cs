using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Json
{
    /// <summary>
    /// Reads the FOR JSON PATH keys from the column aliases (or, unaliased, the column names) of a
    /// SELECT list and checks that every column value is a direct column reference or a literal whose
    /// source spelling can be rendered as JSON: strings, NULL and unsigned integers of at most 18 digits.
    /// </summary>
    public static class TSqlForJsonPathSelectList
    {
        private const int MaxIntegerLiteralDigits = 18;
        /// <summary>
        /// If any column fails to yield a key, the list is cleared, so TryBuild returns false
        /// through its empty-list check.
        /// </summary>
        public static bool TryGetKeyTree(Sequence<SqlExpr, SqlComma> columns, AstLocatorToken locator,
            out TSqlForJsonPathKeyNode root)
        {
            var keys = new List<string>();
            if (!TryGetKeys(columns, locator, keys))
                keys.Clear();
            return TSqlForJsonPathKeyNode.TryBuild(keys, out root);
        }

        /// <summary>
        /// An empty select list is not renderable.
        /// </summary>
        public static bool AreValuesRenderable(Sequence<SqlExpr, SqlComma> columns, AstLocatorToken locator)
        {
            if (!columns.Any())
                return false;
            foreach (var column in columns)
            {
                if (!IsRenderableValue(column, locator))
                    return false;
            }
            return true;
        }

        private static bool TryGetKeys(Sequence<SqlExpr, SqlComma> columns, AstLocatorToken locator,
            List<string> keys)
        {
            if (!columns.Any())
                return false;
            foreach (var column in columns)
            {
                if (!IsRenderableValue(column, locator) || !TryGetKey(column, locator, out var key))
                    return false;
                keys.Add(key);
            }
            return true;
        }

        private static bool TryGetKey(SqlExpr column, AstLocatorToken locator, out string key)
        {
            key = string.Empty;
            // An unaliased column reference is keyed by its column name, as SQL Server names the property.
            var columnName = ColumnNameAtom(column);
            if (columnName != null)
                return TSqlForJsonSourceSpelling.IsIntact(columnName, locator) &&
                    TSqlForJsonQuotedText.TryRead(columnName.Text, out key) && key.Length > 0;
            // Otherwise a key requires an alias whose source spelling is intact and whose quoted text reads
            // to a non-empty string.
            return column is SqlExprAlias aliased && aliased.Alias.HasValue &&
                TSqlForJsonSourceSpelling.IsNameIntact(aliased.Alias.Value.Name, locator) &&
                TSqlForJsonQuotedText.TryRead(aliased.Alias.Value.Name.GetName(NameFormat.Original), out key) && key.Length > 0;
        }

        private static Atom ColumnNameAtom(SqlExpr column) => column switch
        {
            TSqlSingleNameExpr singleName => singleName.Name,
            TSqlQualifiedNameExpr { Right: not null } qualifiedName => qualifiedName.Right.Name,
            _ => null,
        };

        private static bool IsIntegerText(string text)
        {
            // 18 digits always fit in a signed 64-bit integer, since 999,999,999,999,999,999 is
            // less than 2^63.
            if (text.Length == 0 || text.Length > MaxIntegerLiteralDigits)
                return false;
            foreach (var character in text)
            {
                if (character < '0' || character > '9')
                    return false;
            }
            return true;
        }
        private static bool IsRenderableValue(SqlExpr column, AstLocatorToken locator)
        {
            var value = column;
            if (column is SqlExprAliasBase aliased)
                value = aliased.Expr;
            // A column's value reaches the object through the positional source column as it is.
            if (ColumnNameAtom(value) != null)
                return true;
            if (!(value is SqlLiteralExpr literal) || !TSqlForJsonSourceSpelling.IsIntact(literal.Literal, locator))
                return false;
            // A sign in front of a number rejects it, so -1 and +1 are not rendered.
            if (value is SqlSignedNumericLiteral signed && signed.Sign.HasValue)
                return false;
            switch (literal.Literal.Kind)
            {
                case LiteralKind.String:
                case LiteralKind.NlString:
                case LiteralKind.NationalString:
                    // String literals may be empty. Keys, checked in TryBuild, may not.
                    return TSqlForJsonRenderableText.IsRenderableOrEmpty(literal.Literal.Text);
                case LiteralKind.Null:
                    return true;
                default:
                    // Every other literal kind is accepted only if its text is plain decimal
                    // digits. Decimals, exponents and hex are therefore rejected.
                    return IsIntegerText(literal.Literal.Text);
            }
        }
    }
}
