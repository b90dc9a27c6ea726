/*
 * Decides whether a pipelined row projection provably has the same broad type class as a target
 * column, and returns false whenever that cannot be shown. MatchesColumnType classifies the target
 * type, then the projection. Literals are classified directly, function parameters through their
 * declared types, and record.field references by tracing the field into the source cursor's SELECT
 * list. That trace follows select items through aliases, character-producing expressions and
 * column references. A reference resolves through one level of a plain CTE or through a single
 * base table whose column type comes from the symbol resolver, and every ambiguous or unsupported
 * form yields Unknown.
 */
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

namespace Miberia.Snow.OraToSnow
{
    public static class OraPipelinedProjectionTypeGuard
    {
        /// <summary>
        /// Coarse type buckets. Unknown results from every unproved case and never equals a target
        /// class, while Null is accepted against any target.
        /// </summary>
        private enum TypeClass
        {
            Unknown = 0,
            Null = 1,
            Character = 2,
            Number = 3
        }

        /// <summary>
        /// Function names whose call, as a cursor select item, is classed as Character; looked up
        /// without regard to case.
        /// </summary>
        private static readonly System.Collections.Generic.HashSet<string> CharacterResultFunctions =
            new System.Collections.Generic.HashSet<string>(System.StringComparer.OrdinalIgnoreCase)
            {
                "UPPER", "LOWER", "LTRIM", "RTRIM", "TO_CHAR"
            };

        /// <summary>
        /// Returns true only when the target class is Character or Number and the projection class
        /// is Null or equal to it. For example, a VARCHAR2 column with projection 'abc' compares
        /// Character with Character and gives true, while a NUMBER column fed rec.name, where name
        /// traces to UPPER(...), compares Number with Character and gives false.
        /// </summary>
        public static bool MatchesColumnType(
            SqlExpr projection,
            SqlSymbolType columnType,
            bool isScalarElement,
            string recordName,
            OraPlCursorDefinition sourceCursor,
            System.Collections.Generic.IReadOnlyDictionary<string, SqlParameterDeclaration> functionParameters,
            System.Collections.Generic.IReadOnlySet<string> localNames,
            IAnsiSymbolResolver symbolResolver)
        {
            var targetClass = ClassifyType(columnType.Value);
            // A scalar element typed NUMBER with a declared precision or scale, such as
            // NUMBER(5,2), is refused outright because the class comparison ignores precision and
            // scale.
            if (targetClass == TypeClass.Unknown ||
                (isScalarElement && targetClass == TypeClass.Number &&
                 columnType.Size != null && (columnType.Size.HasPrecision || columnType.Size.HasScale)))
            {
                return false;
            }

            // Single-element parentheses are stripped first, so (NULL) or ('x') classify like the
            // bare literal.
            var projectionClass = ClassifyProjection(
                Unparenthesize(projection),
                recordName,
                sourceCursor,
                functionParameters,
                localNames,
                symbolResolver);
            return projectionClass == TypeClass.Null || projectionClass == targetClass;
        }

        private static TypeClass ClassifyProjection(
            SqlExpr projection,
            string recordName,
            OraPlCursorDefinition sourceCursor,
            System.Collections.Generic.IReadOnlyDictionary<string, SqlParameterDeclaration> functionParameters,
            System.Collections.Generic.IReadOnlySet<string> localNames,
            IAnsiSymbolResolver symbolResolver)
        {
            switch (projection)
            {
                case SqlLiteralExpr literal:
                    return ClassifyLiteral(literal);

                case SqlSingleNameExpr name:
                {
                    // A bare name is typed only from a function parameter, and only when no local
                    // of that name shadows it and the parameter declares a SqlDataType; locals and
                    // other names stay Unknown.
                    var localName = name.GetName(NameFormat.Preserve);
                    if (!localNames.Contains(localName) &&
                        functionParameters.TryGetValue(localName, out var declaration) &&
                        declaration.GetParameterType() is SqlDataType dataType)
                    {
                        return ClassifyType(dataType.Value);
                    }

                    return TypeClass.Unknown;
                }

                // Two-part names whose qualifier equals the record name, ignoring case, are read
                // as record.field and traced into the cursor query; other qualified names fall
                // through to Unknown.
                case SqlExprName columnReference when columnReference.Names.ToList() is
                    { Count: 2 } names &&
                    string.Equals(names[0], recordName, System.StringComparison.OrdinalIgnoreCase):
                    return ClassifyCursorColumn(sourceCursor, names[1], symbolResolver);
            }

            return TypeClass.Unknown;
        }

        private static TypeClass ClassifyCursorColumn(
            OraPlCursorDefinition sourceCursor,
            string fieldName,
            IAnsiSymbolResolver symbolResolver)
        {
            var queryExpression = sourceCursor.SelectQuery.QueryExpression;
            // The cursor query must be a plain SELECT or a WITH whose main statement is a plain
            // SELECT; any other query shape gives Unknown.
            var root = queryExpression as SqlSelect ?? (queryExpression as SqlWithCte)?.Statement as SqlSelect;
            if (root == null)
            {
                return TypeClass.Unknown;
            }

            // CTE names are keyed without regard to case so that table references in the main
            // SELECT can be redirected to the CTE body.
            var ctes = new System.Collections.Generic.Dictionary<string, SqlSelectBody>(System.StringComparer.OrdinalIgnoreCase);
            if (queryExpression is SqlWithCte withCte)
            {
                foreach (var element in withCte.CTEs)
                {
                    AddCte(element, ctes);
                }
            }

            // insideCte starts false, which allows exactly one hop from the main SELECT into a
            // CTE.
            return ClassifySelectItem(root.SelectBody, fieldName, ctes, false, symbolResolver);
        }

        private static void AddCte(SqlWithElement element, System.Collections.Generic.Dictionary<string, SqlSelectBody> ctes)
        {
            if (element is not SqlCommonTableExpression cte)
            {
                return;
            }

            // Every CTE name gets an entry, possibly null, and a null entry makes the name
            // unresolvable. Keeping the entry stops a reference from falling back to a base table
            // of the same name.
            var key = cte.QueryName.GetName(NameFormat.Preserve);
            SqlSelectBody body = null;
            // Recursive CTEs, ones with a column list, non-SELECT bodies and any repeated name get
            // null; a repeat overwrites the earlier body with null, so both copies become Unknown.
            if (!cte.Recursive.HasValue && !cte.WithColumnNameList.HasValue &&
                cte.Query is SqlSelect { } select && !ctes.ContainsKey(key))
            {
                body = select.SelectBody;
            }

            ctes[key] = body;
        }

        private static TypeClass ClassifySelectItem(
            SqlSelectBody body,
            string itemName,
            System.Collections.Generic.IReadOnlyDictionary<string, SqlSelectBody> ctes,
            bool insideCte,
            IAnsiSymbolResolver symbolResolver)
        {
            // Quoted field names are not matched, because the comparison below ignores case.
            if (IsQuoted(itemName))
            {
                return TypeClass.Unknown;
            }

            // Exactly one select item must carry the name; zero matches, or two items both aliased
            // TOTAL, give Unknown.
            var matches = body.Columns.Where(item =>
                string.Equals(GetItemName(item), itemName, System.StringComparison.OrdinalIgnoreCase)).ToList();
            if (matches.Count != 1)
            {
                return TypeClass.Unknown;
            }

            // An aliased item is classified by the expression under its alias.
            var item = matches[0] is SqlExprAlias { Expr: var aliased } ? aliased : matches[0];
            switch (Unparenthesize(item))
            {
                // Concatenations and string value functions count as Character whatever their
                // operand types.
                case SqlConcatenation:
                case SqlStringValueFunctionExpr:
                    return TypeClass.Character;
                case SqlFunctionExpr { Name: SqlSingleNameExpr name }
                    when CharacterResultFunctions.Contains(name.GetName(NameFormat.Preserve)):
                    return TypeClass.Character;
                case SqlLiteralExpr literal: return ClassifyLiteral(literal);
                case SqlExprName reference:
                    // A plain column reference is resolved against this SELECT's FROM clause.
                    return ClassifyColumnReference(reference.Names.ToList(), body, ctes, insideCte, symbolResolver);
            }

            return TypeClass.Unknown;
        }

        /// <summary>
        /// Gives the name under which a select item is visible: its explicit alias, else the last
        /// part of a column reference (a.b.c gives c). Unaliased expressions get null and never
        /// match.
        /// </summary>
        private static string GetItemName(SqlExpr item)
        {
            return item switch
            {
                SqlExprAlias { Alias.HasValue: true } alias => alias.GetAliasName(),
                SqlExprAlias { Expr: SqlExprName name } => name.Names.LastOrDefault(),
                SqlExprName name => name.Names.LastOrDefault(),
                _ => null
            };
        }

        private static TypeClass ClassifyColumnReference(
            System.Collections.Generic.List<string> parts,
            SqlSelectBody body,
            System.Collections.Generic.IReadOnlyDictionary<string, SqlSelectBody> ctes,
            bool insideCte,
            IAnsiSymbolResolver symbolResolver)
        {
            // Types are proved from one unambiguous base table.
            if (parts.Count < 1 || parts.Count > 2 || parts.Any(IsQuoted) ||
                body.FromClause is not { } fromClause ||
                fromClause.DescendentCompounds(false).OfType<SqlSelectBody>().Any())
            {
                return TypeClass.Unknown;
            }

            // Reject every FROM form except one ordinary base-table factor.
            var tables = fromClause.DescendentCompounds(false).OfType<SqlTableFactor>().ToList();
            if (tables.Any(table => table is not ISqlSingleTableReference))
            {
                return TypeClass.Unknown;
            }

            // With one part every table qualifies, so a bare column in a two-table join is
            // ambiguous and gives Unknown. With two parts, only the table whose alias, or last
            // name part when unaliased, equals the qualifier counts.
            var references = tables.OfType<ISqlSingleTableReference>()
                .Where(table => parts.Count == 1 ||
                    string.Equals(GetCorrelationName(table), parts[0], System.StringComparison.OrdinalIgnoreCase)).ToList();
            if (references.Count != 1)
            {
                return TypeClass.Unknown;
            }

            var columnName = parts[^1];
            var table = references[0].GetBaseTableName();
            // A single-part table name found among the CTEs is followed into its body only from
            // the main SELECT. A CTE reached from inside another CTE, or a null entry, gives
            // Unknown, which caps the recursion at one level.
            if (table.Names.Count() == 1 && ctes.TryGetValue(table.GetName(NameFormat.Preserve), out var cteBody))
            {
                return insideCte || cteBody == null
                    ? TypeClass.Unknown
                    : ClassifySelectItem(cteBody, columnName, ctes, true, symbolResolver);
            }

            // Otherwise the column must appear exactly once in the resolved table symbol and carry
            // a type; a table without a symbol gives Unknown.
            var tableSymbol = symbolResolver.GetSymbol<ITableSymbol>(table.GetName(NameFormat.Preserve));
            var columns = tableSymbol?.Symbols.OfType<IColumnSymbol>()
                .Where(column => string.Equals(column.Name, columnName, System.StringComparison.OrdinalIgnoreCase)).ToList();
            return columns != null && columns.Count == 1 && columns[0] is { } columnSymbol &&
                columnSymbol.Type is { } type
                ? ClassifyType(type.Value)
                : TypeClass.Unknown;
        }

        private static string GetCorrelationName(ISqlSingleTableReference table)
        {
            // The alias wins; an unaliased table is matched by the last part of its name, so s.emp
            // is matched as emp.
            return table.GetTableAlias()?.GetName(NameFormat.Preserve) ?? table.GetBaseTableName().Names.LastOrDefault();
        }

        private static TypeClass ClassifyLiteral(SqlLiteralExpr literal)
        {
            // Boolean literals are classed as Number here; literal kinds not listed give Unknown.
            return literal.Literal.Kind switch
            {
                LiteralKind.Null => TypeClass.Null,

                LiteralKind.CharString or LiteralKind.NationalCharString or LiteralKind.NlString
                
                => TypeClass.Character,

                LiteralKind.Integer or LiteralKind.Decimal or
                LiteralKind.Float or
                LiteralKind.Real or LiteralKind.ApproximateNumericLiteral or
                LiteralKind.Numeric or
                LiteralKind.Boolean => TypeClass.Number,

                _ => TypeClass.Unknown
            };
        }

        /// <summary>
        /// Only varying character types and NUMBER are classed; any other SqlType gives Unknown, so
        /// a target column of such a type never matches.
        /// </summary>
        private static TypeClass ClassifyType(SqlType type)
        {
            return type switch
            {
                _ when IsVaryingCharacterType(type) => TypeClass.Character,
                SqlType.Number => TypeClass.Number,
                _ => TypeClass.Unknown
            };
        }

        /// <summary>
        /// Loops so that nested wrappers like ((x)) are all removed; parentheses holding more than
        /// one expression are left in place.
        /// </summary>
        private static SqlExpr Unparenthesize(SqlExpr expression)
        {
            while (expression is SqlParenthesizedExpr { Expr: { Count: 1 } } parenthesized)
            {
                expression = parenthesized.Expr.First;
            }

            return expression;
        }

        private static bool IsQuoted(string name)
        {
            // A leading double quote marks a quoted identifier.
            return name.StartsWith('"');
        }

        /// <summary>
        /// Covers the VARCHAR, VARCHAR2, NVARCHAR and CHARACTER or NATIONAL CHARACTER VARYING
        /// spellings; it is internal and so visible outside this class.
        /// </summary>
        internal static bool IsVaryingCharacterType(SqlType type)
        {
            return type == SqlType.CharacterVarying ||
                   type == SqlType.CharVarying ||
                   type == SqlType.NCharVarying ||
                   type == SqlType.NationalCharacterVarying ||
                   type == SqlType.NationalCharacterVarying ||
                   type == SqlType.CharacterVarying ||
                   type == SqlType.NVarchar ||
                   type == SqlType.Varchar ||
                   type == SqlType.Varchar2;
        }
    }
}
