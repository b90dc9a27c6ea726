/*
 * Decides whether a SELECT body using FOR XML EXPLICIT fits the flat shape and, if it does, builds
 * a plan for it. TryRead runs a series of checks, and any failed check returns false with no plan.
 * It checks the FOR arguments, the allowed clauses, the fixed Tag and Parent prefix, every
 * attribute column's alias and type, and finally the ORDER BY keys. The checks run in that order
 * because the sort keys are found among the attributes already read. Everything is static, so the
 * only shared state is the read-only constants and frozen sets. The getSymbol callback is passed
 * through to type solving and to column symbol lookup.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using AnsiSqlAst = Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.XML
{
    /// <summary>
    /// Reads a <c>SELECT ... FOR XML EXPLICIT</c> body that is already flat enough to lower
    /// without reproducing SQL Server's sorted union. All columns form one element shape:
    /// column zero is the <c>Tag</c>, column one is the <c>Parent</c>, and additional
    /// <c>ElementName!1!AttributeName</c> columns become direct XML attributes.
    /// </summary>
    public static class TSqlForXmlExplicitFlatShapeReader
    {
        private const string Xml = "XML";
        private const string BinaryKeyword = "BINARY";
        private const string Base64Mode = "BASE64";
        private const string TagColumnAlias = "Tag";
        private const string ParentColumnAlias = "Parent";
        private const string FlatTagNumber = "1";
        private const string DescendingDirection = "DESC";
        private const char AliasPartSeparator = '!';
        private const int AliasPartCount = 3;
        private const int ElementNamePart = 0;
        private const int TagNumberPart = 1;
        private const int AttributeNamePart = 2;
        private const int FirstAttributeColumn = 2;
        private static readonly char[] NameDelimiters = ['"', '\'', '[', ']'];
        /// <summary>
        /// A column whose constraint type names include this string carries an explicit COLLATE,
        /// which OrdersUnderDefaultCollation treats as not using default ordering.
        /// </summary>
        private static readonly string CollateOptionTypeName = typeof(AnsiSqlAst.SqlCollate).ToString();

        private static readonly FrozenSet<AnsiSqlAst.SqlType> TextTypes = new[]
        {
            AnsiSqlAst.SqlType.Char,
            AnsiSqlAst.SqlType.NChar,
            AnsiSqlAst.SqlType.Varchar,
            AnsiSqlAst.SqlType.NVarchar,
        }.ToFrozenSet();

        /// <summary>
        /// Base64Binary is left out, so an ORDER BY on a binary attribute makes the whole read
        /// fail.
        /// </summary>
        private static readonly FrozenSet<TSqlForXmlExplicitAttributeKind> SortableKinds =
            FrozenSet.Create(TSqlForXmlExplicitAttributeKind.Text, TSqlForXmlExplicitAttributeKind.Integer);

        private static readonly FrozenSet<AnsiSqlAst.SqlType> IntegerTypes = new[]
        {
            AnsiSqlAst.SqlType.Tinyint,
            AnsiSqlAst.SqlType.Smallint,
            AnsiSqlAst.SqlType.Int,
            AnsiSqlAst.SqlType.Bigint,
        }.ToFrozenSet();

        private static readonly FrozenSet<AnsiSqlAst.SqlType> BinaryTypes = new[]
        {
            AnsiSqlAst.SqlType.Binary,
            AnsiSqlAst.SqlType.Varbinary,
        }.ToFrozenSet();

        public static bool TryRead(
            TSqlSelectBody node,
            Func<ISymbolKey, ISymbol> getSymbol,
            out TSqlForXmlExplicitFlatPlan plan)
        {
            // Set before any early return, so callers see null whenever the result is false.
            plan = null;
            if (node.ForClause == null || !TryReadArguments(node.ForClause, out var allowsBase64))
            {
                return false;
            }

            // Any start option rejects the body, even when every clause is supported.
            if (!HasOnlySupportedClauses(node) || node.StartOptions.Any())
            {
                return false;
            }

            var columns = node.Columns.ToList();
            if (!HasFlatTagAndParent(columns)
                || !TryReadAttributes(columns, getSymbol, allowsBase64, out var elementName, out var attributes))
            {
                return false;
            }

            var orderBy = node.OrderByClause;
            // A missing ORDER BY rejects the body, so a successful plan always has at least one
            // sort key.
            if (orderBy == null || !TryReadSortKeys(orderBy, columns, attributes, out var sortKeys))
            {
                return false;
            }

            plan = new TSqlForXmlExplicitFlatPlan(elementName, attributes, sortKeys);
            return true;
        }

        /// <summary>
        /// Succeeds only when the browse keyword is XML and EXPLICIT appears exactly once. The only
        /// other argument allowed is a single BINARY BASE64, which sets allowsBase64. For example,
        /// FOR XML EXPLICIT, BINARY BASE64 returns true with allowsBase64 true. A repeated
        /// EXPLICIT, a repeated BINARY BASE64, or any other argument returns false.
        /// </summary>
        private static bool TryReadArguments(TSqlForClause forClause, out bool allowsBase64)
        {
            allowsBase64 = false;
            if (!forClause.Arguments.Browse.Text.Equals(Xml, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            bool explicitMode = false;
            foreach (var argument in forClause.Arguments.Arguments)
            {
                switch (argument)
                {
                    // EXPLICIT with a name attached does not match this case, so it falls to the
                    // default branch and is rejected.
                    case TSqlForArgumentsCallsOptions callsOptions
                        when callsOptions.Auto is { HasValue: true, Value.Text: var autoMode }
                             && !callsOptions.Name.HasValue
                             && autoMode.Equals("EXPLICIT", StringComparison.OrdinalIgnoreCase):
                        if (explicitMode)
                        {
                            return false;
                        }

                        explicitMode = true;
                        break;
                    case TSqlForArgumentsOption { Binary: { HasValue: true, Value.Text: var binaryText }, Mode.HasValue: true } optionClause
                        when binaryText.Equals(BinaryKeyword, StringComparison.OrdinalIgnoreCase)
                             && IsBase64(optionClause.Mode.Value):
                        if (allowsBase64)
                        {
                            return false;
                        }

                        allowsBase64 = true;
                        break;
                    default:
                        return false;
                }
            }

            return explicitMode;
        }

        private static bool IsBase64(AnsiSqlAst.SqlExpr mode)
        {
            // The mode expression is printed back to text and compared, so any expression that
            // prints as BASE64 in any letter case is accepted.
            return NodePrinter.PrettyPrint(mode).Trim()
                .Equals(Base64Mode, StringComparison.OrdinalIgnoreCase);
        }

        private static bool HasOnlySupportedClauses(TSqlSelectBody node)
        {
            // Any clause type other than these four, whether GROUP BY, HAVING or something else,
            // makes the body unsupported.
            return node.SelectBodyClauses.All(clause => clause is
                AnsiSqlAst.SqlFromClause or
                AnsiSqlAst.SqlWhereClause or
                AnsiSqlAst.SqlOrderBy or
                TSqlForClause);
        }

        private static bool HasFlatTagAndParent(List<AnsiSqlAst.SqlExpr> columns)
        {
            // At least three columns are needed: Tag, Parent and one attribute. Tag must be an
            // integer literal whose text is exactly "1", so "01" fails. Parent must be aliased
            // Parent and be a NULL literal, which is checked on the return line.
            if (columns.Count <= FirstAttributeColumn
                || columns[0] is not AnsiSqlAst.SqlExprAlias tagAlias
                || !Undelimited(tagAlias.GetAliasName()).Equals(TagColumnAlias, StringComparison.OrdinalIgnoreCase)
                || tagAlias.Expr is not AnsiSqlAst.SqlLiteralExpr tagLiteral
                || tagLiteral.Literal?.Kind != AnsiSqlAst.LiteralKind.Integer
                || tagLiteral.Literal.Text != FlatTagNumber
                || columns[1] is not AnsiSqlAst.SqlExprAlias parentAlias
                || !Undelimited(parentAlias.GetAliasName()).Equals(ParentColumnAlias, StringComparison.OrdinalIgnoreCase)
                || parentAlias.Expr is not AnsiSqlAst.SqlLiteralExpr parentLiteral)
            {
                return false;
            }

            return parentLiteral.Literal?.Kind == AnsiSqlAst.LiteralKind.Null;
        }

        private static bool TryReadAttributes(
            List<AnsiSqlAst.SqlExpr> columns,
            Func<ISymbolKey, ISymbol> getSymbol,
            bool allowsBase64,
            out string elementName,
            out List<TSqlForXmlExplicitFlatAttribute> attributes)
        {
            elementName = string.Empty;
            attributes = [];
            for (var index = FirstAttributeColumn; index < columns.Count; index++)
            {
                if (columns[index] is not AnsiSqlAst.SqlExprAlias aliased)
                {
                    return false;
                }

                // An alias such as [Customer!1!Id] becomes Customer, 1 and Id. An alias with a
                // fourth directive part, or with a tag number other than 1, fails here.
                var parts = Undelimited(aliased.GetAliasName()).Split(AliasPartSeparator);
                if (parts.Length != AliasPartCount
                    || parts[TagNumberPart] != FlatTagNumber
                    || !IsXmlName(parts[ElementNamePart])
                    || !IsXmlName(parts[AttributeNamePart]))
                {
                    return false;
                }

                // The first attribute sets the element name. Later attributes must match it
                // ordinally, so Customer and customer count as different elements and the read
                // fails.
                if (attributes.Count == 0)
                {
                    elementName = parts[ElementNamePart];
                }
                else if (!parts[ElementNamePart].Equals(elementName, StringComparison.Ordinal))
                {
                    return false;
                }

                if (!TryReadAttributeKind(aliased.Expr, getSymbol, allowsBase64, out var kind, out var ordersUnderDefaultCollation))
                {
                    return false;
                }

                // The stored index is the position in the full column list, starting at 2. Sort
                // keys use it later to find the attribute's alias again.
                attributes.Add(new TSqlForXmlExplicitFlatAttribute(
                    index,
                    parts[AttributeNamePart],
                    kind,
                    ordersUnderDefaultCollation));
            }

            // When called from TryRead this holds whenever the loop finishes, because
            // HasFlatTagAndParent already made sure there is a third column.
            return attributes.Count > 0;
        }

        private static bool TryReadAttributeKind(
            AnsiSqlAst.SqlExpr expr,
            Func<ISymbolKey, ISymbol> getSymbol,
            bool allowsBase64,
            out TSqlForXmlExplicitAttributeKind kind,
            out bool ordersUnderDefaultCollation)
        {
            kind = TSqlForXmlExplicitAttributeKind.Text;
            ordersUnderDefaultCollation = false;
            // If the type solver cannot give a type, the read is rejected rather than treating the
            // value as text by default.
            if (TSqlTypeSolver.Instance.GetType(expr, getSymbol, null, true)?.Value is not { } sqlType)
            {
                return false;
            }

            if (TextTypes.Contains(sqlType))
            {
                // Only text attributes need the collation flag, because integers sort the same way
                // whatever the collation.
                ordersUnderDefaultCollation = OrdersUnderDefaultCollation(expr, getSymbol);
                return true;
            }

            if (IntegerTypes.Contains(sqlType))
            {
                kind = TSqlForXmlExplicitAttributeKind.Integer;
                return true;
            }

            // Binary columns are only accepted when the FOR clause has BINARY BASE64; otherwise
            // they fall through and are rejected.
            if (allowsBase64 && BinaryTypes.Contains(sqlType))
            {
                kind = TSqlForXmlExplicitAttributeKind.Base64Binary;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true only for a bare column name that resolves to a column symbol with a
        /// constraint list that has no COLLATE entry. Computed expressions and unresolved names
        /// return false, and OrdersAsRestated then refuses to sort on them.
        /// </summary>
        private static bool OrdersUnderDefaultCollation(AnsiSqlAst.SqlExpr expr, Func<ISymbolKey, ISymbol> getSymbol)
        {
            if (expr is not AnsiSqlAst.ISqlName { } name
                || getSymbol(TSqlSymbolKeyFactory.Instance.CreateKey(
                    name.GetName(AnsiSqlAst.NameFormat.LastNameWithoutIndexContext))) is not IColumnSymbol
                {
                    ColumnConstraintTypes: { } constraintTypes
                })
            {
                return false;
            }

            return !constraintTypes.Contains(CollateOptionTypeName);
        }

        private static bool TryReadSortKeys(
            AnsiSqlAst.SqlOrderBy orderBy,
            List<AnsiSqlAst.SqlExpr> columns,
            List<TSqlForXmlExplicitFlatAttribute> attributes,
            out List<TSqlForXmlExplicitFlatSortKey> sortKeys)
        {
            sortKeys = [];
            foreach (var item in orderBy.Columns)
            {
                // Keys with NULLS FIRST or NULLS LAST, or any item that is not a plain direction,
                // reject the body.
                if (item is not AnsiSqlAst.SqlOrderDirection { NullsDirec.HasValue: false } direction)
                {
                    return false;
                }

                // The key is matched by its printed text against the attribute aliases, ignoring
                // delimiters and letter case. ORDER BY [Customer!1!Id] matches the alias
                // Customer!1!Id, but ordering by the source column name matches no attribute and
                // fails.
                var keyName = Undelimited(NodePrinter.PrettyPrint(direction.Expr).Trim());
                var sorted = attributes.FirstOrDefault(attribute =>
                    Undelimited(GetAliasName(columns[attribute.ColumnIndex])).Equals(keyName, StringComparison.OrdinalIgnoreCase));
                if (sorted is null
                    || !SortableKinds.Contains(sorted.Kind)
                    || !OrdersAsRestated(sorted))
                {
                    return false;
                }

                sortKeys.Add(new TSqlForXmlExplicitFlatSortKey(
                    sorted.ColumnIndex,
                    IsDescending(direction),
                    sorted.Kind));
            }

            return sortKeys.Count > 0;
        }

        /// <summary>
        /// Integer keys always qualify. Text keys qualify only when they come from a column without
        /// an explicit collation.
        /// </summary>
        private static bool OrdersAsRestated(TSqlForXmlExplicitFlatAttribute sorted)
        {
            return sorted.Kind != TSqlForXmlExplicitAttributeKind.Text || sorted.OrdersUnderDefaultCollation;
        }

        private static string GetAliasName(AnsiSqlAst.SqlExpr column)
        {
            return column is AnsiSqlAst.SqlExprAlias aliasedColumn ? aliasedColumn.GetAliasName() : string.Empty;
        }

        private static bool IsDescending(AnsiSqlAst.SqlOrderDirection direction)
        {
            // A missing direction, or ASC, counts as ascending.
            return direction.Direc.HasValue
                   && direction.Direc.Value is AnsiSqlAst.SqlAscDescDirection
                   {
                       Direction.Text: var text,
                   }
                   && text.Equals(DescendingDirection, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Trims whitespace first, then quote and bracket characters from both ends. For example,
        /// [Tag] becomes Tag, and "Parent" becomes Parent.
        /// </summary>
        private static string Undelimited(string name) => name.Trim().Trim(NameDelimiters);

        /// <summary>
        /// The first character must be a letter or an underscore. The rest may be letters, digits,
        /// '-', '.' or '_'. So 1abc and a:b are both rejected, and an empty part fails as well.
        /// </summary>
        private static bool IsXmlName(string name)
        {
            return name.Length > 0
                   && (char.IsLetter(name[0]) || name[0] == '_')
                   && name.All(character => char.IsLetterOrDigit(character)
                                            || character is '-' or '.' or '_');
        }
    }
}
