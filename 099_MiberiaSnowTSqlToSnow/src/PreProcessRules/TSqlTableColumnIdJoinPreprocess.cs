/*
 * Finds equalities that join SYS.TABLES and SYS.COLUMNS on object_id within one select body and
 * marks them. EnterNodeLogic flattens the FROM clause into table factors and joins, maps aliases
 * to catalog keys through GetRewritableCatalogKey, and stops unless both catalogs appear. WHERE
 * conjuncts are checked without restriction. ON conjuncts count only for inner, left and right
 * joins, and only when the SYS.TABLES factor lies on a side that the join admits. The mark records
 * which side of the equality is the tables catalog.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.SystemTables;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlTableColumnIdJoinPreprocess : BaseSearchAstDelegate<SqlSelectBody, TSqlPreProcessContext>
    {
        /// <summary>
        /// Matched case-sensitively by the switch in TryGetRestrictingCondition.
        /// </summary>
        private const string InnerJoinType = "inner";
        private const string LeftJoinType = "left";
        private const string RightJoinType = "right";
        /// <summary>
        /// Injected through MEF and used only when mapping FROM factors to catalog keys.
        /// </summary>
        private readonly ISystemCatalogMapper systemCatalogMapper;

        [ImportingConstructor]
        public TSqlTableColumnIdJoinPreprocess(ISystemCatalogMapper systemCatalogMapper)
        {
            this.systemCatalogMapper = systemCatalogMapper;
        }

        protected override void EnterNodeLogic(SqlSelectBody node, TSqlPreProcessContext ctx)
        {
            SqlFromClause? fromClause = node.FromClause;
            if (fromClause is null ||
                fromClause.IsError ||
                fromClause.Tables is null)
            {
                return;
            }

            // CollectFromItems fills both lists: base factors for alias lookup, and joins whose ON
            // clauses are inspected later.
            List<SqlTableOrQueryFactor> fromFactors = [];
            List<SqlJoinedTable> joins = [];
            foreach (SqlTableReference tableReference in fromClause.Tables.OfType<SqlTableReference>())
            {
                TSqlFromClauseReader.CollectFromItems(tableReference, fromFactors, joins);
            }

            Dictionary<string, (string CatalogKey, SqlTableOrQueryFactor Factor)> catalogKeys =
                TSqlFromClauseReader.GetCatalogsByAlias(
                    fromFactors,
                    factor => GetRewritableCatalogKey(factor, ctx));
            // Without both catalogs no object_id equality could qualify, so the body is left
            // untouched.
            if (!catalogKeys.Values.Any(catalog => IsCatalog(catalog, "SYS.TABLES")) ||
                !catalogKeys.Values.Any(catalog => IsCatalog(catalog, "SYS.COLUMNS")))
            {
                return;
            }

            foreach (SqlEql equality in TSqlFromClauseReader.Conjuncts(node.WhereClause?.Condition))
            {
                // A null admitted set means any SYS.TABLES factor is accepted for WHERE conjuncts.
                MarkIfIdJoin(equality, catalogKeys, null, ctx);
            }

            foreach (SqlJoinedTable joined in joins)
            {
                if (TryGetRestrictingCondition(joined, out SqlExpr? restricting, out HashSet<SqlTableOrQueryFactor>? admitted))
                {
                    foreach (SqlEql equality in TSqlFromClauseReader.Conjuncts(restricting))
                    {
                        MarkIfIdJoin(equality, catalogKeys, admitted, ctx);
                    }
                }
            }
        }

        private static bool TryGetRestrictingCondition(SqlJoinedTable joined, out SqlExpr? condition, out HashSet<SqlTableOrQueryFactor>? admittedTablesFactors)
        {
            admittedTablesFactors = null;
            if (!TSqlFromClauseReader.TryGetOnCondition(joined, out condition))
            {
                return false;
            }

            // A join with no declared type is treated as inner.
            string join_type = joined.GetDeclaredJoinType()?.GetJoinTypeName() ?? InnerJoinType;
            List<SqlTableOrQueryFactor> admitted = [];
            List<SqlJoinedTable> _ = [];
            switch (join_type)
            {
                // An inner join admits factors from both sides, a left join only from the
                // right-hand reference, and a right join only from the left.
                case InnerJoinType:
                    TSqlFromClauseReader.CollectFromItems(joined.TableReference, admitted, _);
                    TSqlFromClauseReader.CollectFromItems(joined.Join.TableReference2!.Value, admitted, _);
                    break;
                // For sys.columns c LEFT JOIN sys.tables t ON t.object_id = c.object_id, only t is
                // admitted, so the equality is marked; with the tables on the left, it is not.
                case LeftJoinType:
                    TSqlFromClauseReader.CollectFromItems(joined.Join.TableReference2!.Value, admitted, _);
                    break;
                case RightJoinType:
                    TSqlFromClauseReader.CollectFromItems(joined.TableReference, admitted, _);
                    break;
                // Any other join type clears the condition, so its ON clause is not inspected.
                default:
                    condition = null;
                    return false;
            }

            // Copied into a set for membership checks in MarkIfIdJoin.
            HashSet<SqlTableOrQueryFactor> admittedSet = [];
            foreach (SqlTableOrQueryFactor factor in admitted)
            {
                admittedSet.Add(factor);
            }
            admittedTablesFactors = admittedSet;
            return true;
        }

        private static void MarkIfIdJoin(SqlEql equality, Dictionary<string, (string CatalogKey, SqlTableOrQueryFactor Factor)> catalogKeys, HashSet<SqlTableOrQueryFactor>? admittedTablesFactors, TSqlPreProcessContext ctx)
        {
            // Both operands must be alias.object_id references whose alias maps to a catalog.
            if (!TryGetObjectIdCatalog(equality.Left, catalogKeys, out (string CatalogKey, SqlTableOrQueryFactor Factor) left) ||
                !TryGetObjectIdCatalog(equality.Right, catalogKeys, out (string CatalogKey, SqlTableOrQueryFactor Factor) right))
            {
                return;
            }

            // At most one of these can be true; both stay false when both sides name the same
            // catalog.
            bool left_is_tables = IsCatalog(left, "SYS.TABLES") && IsCatalog(right, "SYS.COLUMNS");
            bool right_is_tables = IsCatalog(left, "SYS.COLUMNS") && IsCatalog(right, "SYS.TABLES");
            if (!left_is_tables && !right_is_tables)
            {
                return;
            }

            // catalogTable always ends up as the SYS.TABLES factor, whichever side it appears on.
            SqlTableOrQueryFactor catalogTable = right.Factor;
            if (left_is_tables)
            {
                catalogTable = left.Factor;
            }

            if (admittedTablesFactors is not null && !admittedTablesFactors.Contains(catalogTable))
            {
                return;
            }

            // left_is_tables tells the decoration which operand belongs to the tables catalog.
            TSqlTableColumnIdJoinDecorations.MarkTableColumnIdJoin(
                equality, ctx.ItemInstance, left_is_tables);
        }

        /// <summary>
        /// Catalog keys are compared case-insensitively.
        /// </summary>
        private static bool IsCatalog((string CatalogKey, SqlTableOrQueryFactor) catalog, string catalogKey)
        {
            return catalog.CatalogKey.Equals(catalogKey, StringComparison.OrdinalIgnoreCase);
        }

        private static bool TryGetObjectIdCatalog(
            SqlExpr operand,
            Dictionary<string, (string CatalogKey, SqlTableOrQueryFactor Factor)> catalogKeys,
            out (string CatalogKey, SqlTableOrQueryFactor Factor) catalog)
        {
            catalog = default;
            if (operand is not TSqlQualifiedNameExpr qualified)
            {
                return false;
            }

            // Delimiters are stripped from both parts, so [t].[object_id] is read as alias t and
            // column object_id.
            string column_name = CommonUtils.StripIdentifierDelimiters(
                qualified.Right.GetName(NameFormat.Resolved));
            string alias = CommonUtils.StripIdentifierDelimiters(
                qualified.Left.GetName(NameFormat.Resolved));
            return column_name.Equals("object_id", StringComparison.OrdinalIgnoreCase) &&
                catalogKeys.TryGetValue(alias, out catalog);
        }

        /// <summary>
        /// Factors that are not builtin catalogs, or not one of the two pairs below, get an empty
        /// key; a catalog matching the SYS.COLUMNS pair is checked before the SYS.TABLES pair.
        /// </summary>
        private string GetRewritableCatalogKey(SqlTableOrQueryFactor factor, TSqlPreProcessContext ctx)
        {
            if (!TSqlFromClauseReader.TryGetBuiltinCatalog(factor, ctx, this.systemCatalogMapper, out Miberia.AnsiSql.SymbolTable.Interfaces.IDdlSymbol? catalog))
            {
                return string.Empty;
            }

            if (TSqlFromClauseReader.IsReroutedTo(catalog, this.systemCatalogMapper, "SYS.COLUMNS", "INFORMATION_SCHEMA.COLUMNS"))
            {
                return "SYS.COLUMNS";
            }

            if (TSqlFromClauseReader.IsReroutedTo(catalog, this.systemCatalogMapper, "SYS.TABLES", "INFORMATION_SCHEMA.TABLES"))
            {
                return "SYS.TABLES";
            }

            return string.Empty;
        }
    }
}
