using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    /// <summary>
    /// <C2SHelper>
    /// Looks for a FROM clause that holds exactly one chain of joins in which exactly one factor is a
    /// built-in system type catalog. That catalog must be joined with an inner or left join on its
    /// type key to a column catalog that reroutes to INFORMATION_SCHEMA.COLUMNS. Every reference to
    /// the type catalog must be its selected "name" column.
    /// When all of this holds, the type catalog join and factor are marked as eliminable. The join is
    /// also marked when its key is not unique, and the "name" references are repointed at the
    /// column catalog.
    /// </C2SHelper>
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlTypeCatalogJoinPreProcess : BaseSearchAstDelegate<SqlSelectBody, TSqlPreProcessContext>
    {
        private readonly ISystemCatalogMapper systemCatalogMapper;

        [ImportingConstructor]
        public TSqlTypeCatalogJoinPreProcess(ISystemCatalogMapper systemCatalogMapper)
        {
            this.systemCatalogMapper = systemCatalogMapper;
        }

        protected override void EnterNodeLogic(SqlSelectBody node, TSqlPreProcessContext ctx)
        {
            SqlFromClause fromClause = node.FromClause;

            // A single join chain and nothing else to hide them in
            if (fromClause == null || fromClause.IsError || fromClause.Tables == null
                || fromClause.Tables.Count != 1
                || fromClause.Tables.First is not SqlJoinedTable join)
            {
                return;
            }
            if (!TryCollectLeftDeepChain(join, out List<SqlJoinedTable> joins, out List<SqlTableOrQueryFactor> factors)
                || !TryGetTypeCatalogJoin(joins, factors, ctx, out int typeJoinIndex, out SystemTypeCatalogInfo catalog)
                || catalog == null)
            {
                return;
            }

            SqlTableOrQueryFactor typeFactor = factors[typeJoinIndex];
            // Only an explicit alias counts, because references are matched by alias. A catalog
            // used without an alias is left alone.
            string aliasName = GetExplicitAlias(typeFactor);
            if (string.IsNullOrEmpty(aliasName))
            {
                return;
            }

            // The linkage ON condition that equates the type to its column catalog
            if (!TryGetOnCondition(joins[typeJoinIndex], out SqlOnCondition typeLinkage) || typeLinkage == null
                || !TryGetLinkage(typeLinkage.Condition, aliasName, catalog,
                    out string columnCatalogAlias, out string joinKeyColumn)
                || !TryGetColumnCatalogIndex(factors, typeJoinIndex, columnCatalogAlias, ctx, out int columnCatalogIndex)
                || IsFilteringInnerTypeJoin(joins, typeJoinIndex, columnCatalogIndex))
            {
                return;
            }

            // Every reference to the catalog must be its "name" column
            if (!TryCollectTypeNameReferences(node, ctx, aliasName, catalog, typeLinkage,
                    out List<SqlQualifiedNameExprBase> typeNameReferences))
            {
                return;
            }

            // Empty when the factor has no name. That empty value is still stored on the
            // decorations below.
            string typeCatalogSourceName = typeFactor.GetName()?.GetName(NameFormat.FullName) ?? string.Empty;
            // The join is marked here only after every check has passed. A query that returns
            // early above is left unmarked.
            TSqlTypeCatalogJoinDecorations.MarkEliminableTypeCatalogJoin(joins[typeJoinIndex], ctx.ItemInstance);
            TSqlTypeCatalogJoinDecorations.MarkEliminatedTypeCatalogFactor(typeFactor, ctx.ItemInstance);
            // A non-unique key can match several catalog rows per column. The join is flagged so
            // the later rewrite knows that removing it changes the row count.
            if (catalog.NonUniqueJoinKeyColumns.Contains(joinKeyColumn))
            {
                TSqlTypeCatalogJoinDecorations.MarkTypeCatalogJoinCollapsesRows(
                    joins[typeJoinIndex], ctx.ItemInstance, typeCatalogSourceName, joinKeyColumn);
            }
            RepointTypeNameReferences(typeNameReferences, columnCatalogAlias, typeCatalogSourceName, ctx);
        }

        private static void RepointTypeNameReferences(
            List<SqlQualifiedNameExprBase> typeNameReferences,
            string columnCatalogAlias,
            string typeCatalogSourceName,
            TSqlPreProcessContext ctx)
        {
            foreach (SqlQualifiedNameExprBase typeNameReference in typeNameReferences)
            {
                TSqlTypeCatalogJoinDecorations.SetTypeNameColumnTargetAlias(
                    typeNameReference, ctx.ItemInstance, columnCatalogAlias);
                TSqlTypeCatalogJoinDecorations.SetTypeNameValueSourceCatalog(
                    typeNameReference, ctx.ItemInstance, typeCatalogSourceName);
            }
        }

        /// <summary>
        /// Walks from the outermost join inward. joins[i] brings in factors[i] as its right
        /// operand, and the innermost left operand is appended last. So factors.Count is always
        /// joins.Count + 1. For "a JOIN b JOIN c", joins holds the two joins, outermost first, and
        /// factors is [c, b, a].
        /// </summary>
        private static bool TryCollectLeftDeepChain(
            SqlJoinedTable outermostJoin,
            out List<SqlJoinedTable> joins,
            out List<SqlTableOrQueryFactor> factors)
        {
            joins = new List<SqlJoinedTable>();
            factors = new List<SqlTableOrQueryFactor>();

            SqlTableReference current = outermostJoin;
            while (current is SqlJoinedTable joined)
            {
                // A right operand that is anything but a plain table or query factor, such as a
                // parenthesized join, rejects the whole chain.
                if (joined.Join is not { TableReference2: { HasValue: true, Value: SqlTableOrQueryFactor operand } })
                {
                    return false;
                }
                joins.Add(joined);
                factors.Add(operand);
                current = joined.TableReference;
            }
            // The innermost left operand must also be a plain factor. Otherwise the chain is not
            // left deep.
            if (current is not SqlTableOrQueryFactor firstOperand)
            {
                return false;
            }
            factors.Add(firstOperand);
            return true;
        }

        /// <summary>
        /// Picks out the one type catalog of the chain. A second catalog, or a catalog as the
        /// chain's base factor, rejects the chain.
        /// </summary>
        private bool TryGetTypeCatalogJoin(
            List<SqlJoinedTable> joins,
            List<SqlTableOrQueryFactor> factors,
            TSqlPreProcessContext ctx,
            out int typeJoinIndex,
            out SystemTypeCatalogInfo catalog)
        {
            typeJoinIndex = -1;
            catalog = null;
            for (int i = 0; i < factors.Count; i++)
            {
                if (!SystemTypeCatalog.TryGetCatalog(GetBuiltinObjectKey(factors[i], ctx), out SystemTypeCatalogInfo info))
                {
                    continue;
                }
                // An index equal to joins.Count is the base factor. No join brings it in, so there
                // is no join that could be eliminated.
                if (catalog != null || i >= joins.Count)
                {
                    return false;
                }
                typeJoinIndex = i;
                catalog = info;
            }
            return catalog != null;
        }

        /// <summary>
        /// Only a join that is not natural, not partitioned and has an ON condition qualifies, and its
        /// declared type, when there is one, must be inner or left.
        /// </summary>
        private static bool TryGetOnCondition(SqlJoinedTable joined, out SqlOnCondition onCondition)
        {
            onCondition = null;
            // The join is taken only when it is a qualified join with an ON specification and has
            // no NATURAL keyword and no PARTITION BY on either side. USING, natural and
            // partitioned joins are all rejected.
            if (joined.Join is not SqlNaturalQualifiedJoin { Natural.HasValue: false, PartitionBy: not { HasValue: true }, PartitionBy2: not { HasValue: true }, Specification: { HasValue: true, Value: SqlOnCondition condition } })
            {
                return false;
            }
            // A null join type means no type keyword was written. That is treated the same as an
            // inner join and accepted.
            SqlJoinType joinType = joined.GetDeclaredJoinType();
            if (joinType != null)
            {
                string joinTypeName = joinType.GetJoinTypeName();
                if (joinTypeName != "inner" && joinTypeName != "left")
                {
                    return false;
                }
            }
            onCondition = condition;
            return true;
        }

        /// <summary>
        /// The linkage is either one equality between a catalog key and the column catalog's type id
        /// column, or a conjunction of two such equalities that pairs the catalog's unique key with
        /// its non unique key.
        /// </summary>
        private static bool TryGetLinkage(SqlExpr condition, string typeAlias, SystemTypeCatalogInfo catalog, out string columnCatalogAlias, out string joinKeyColumn)
        {
            columnCatalogAlias = string.Empty;
            joinKeyColumn = string.Empty;
            SqlExpr expr = condition.GetExpr();
            if (expr is SqlEql equality)
            {
                return TryMatchLinkageEquality(equality, typeAlias, catalog, out columnCatalogAlias, out joinKeyColumn, out _);
            }
            return expr is SqlAnd conjunction && TryGetImpliedKeyPairLinkage(conjunction, typeAlias, catalog, out columnCatalogAlias, out joinKeyColumn);
        }

        private static bool TryGetImpliedKeyPairLinkage(
            SqlAnd conjunction,
            string typeAlias,
            SystemTypeCatalogInfo catalog,
            out string columnCatalogAlias,
            out string joinKeyColumn)
        {
            columnCatalogAlias = string.Empty;
            joinKeyColumn = string.Empty;
            if (conjunction.Left.GetExpr() is not SqlEql leftEquality || conjunction.Right.GetExpr() is not SqlEql rightEquality
                || !TryMatchSameNamedKeyEquality(leftEquality, typeAlias, catalog, out string leftCatalogAlias, out string leftKeyColumn)
                || !TryMatchSameNamedKeyEquality(rightEquality, typeAlias, catalog, out string rightCatalogAlias, out string rightKeyColumn)
                || !SameIdentifier(leftCatalogAlias, rightCatalogAlias))
            {
                return false;
            }

            // Both equalities must use the same key name on each side, as in t.k1 = c.k1 AND t.k2
            // = c.k2. One of them must be the unique key and the other the non-unique key. The
            // unique key is reported, so this form never gets marked as collapsing rows.
            if (catalog.UniqueJoinKeyColumns.Contains(leftKeyColumn) && catalog.NonUniqueJoinKeyColumns.Contains(rightKeyColumn))
            {
                joinKeyColumn = leftKeyColumn;
            }
            else if (catalog.UniqueJoinKeyColumns.Contains(rightKeyColumn) && catalog.NonUniqueJoinKeyColumns.Contains(leftKeyColumn))
            {
                joinKeyColumn = rightKeyColumn;
            }
            else
            {
                return false;
            }
            columnCatalogAlias = leftCatalogAlias;
            return true;
        }

        private static bool TryMatchSameNamedKeyEquality(
            SqlEql equality,
            string typeAlias,
            SystemTypeCatalogInfo catalog,
            out string columnCatalogAlias,
            out string keyColumn)
        {
            return TryMatchLinkageEquality(equality, typeAlias, catalog, out columnCatalogAlias, out keyColumn, out string columnCatalogColumn)
                && SameIdentifier(keyColumn, columnCatalogColumn);
        }

        /// <summary>
        /// Matches a linkage equality with its sides in either order. The column side must be the
        /// column catalog's type id column. Also returns that column's name.
        /// </summary>
        private static bool TryMatchLinkageEquality(
            SqlEql equality,
            string typeAlias,
            SystemTypeCatalogInfo catalog,
            out string columnCatalogAlias,
            out string joinKeyColumn,
            out string columnCatalogColumn)
        {
            return TryMatchLinkageOperands(equality.Left, equality.Right, typeAlias, catalog, out columnCatalogAlias, out joinKeyColumn, out columnCatalogColumn)
                || TryMatchLinkageOperands(equality.Right, equality.Left, typeAlias, catalog, out columnCatalogAlias, out joinKeyColumn, out columnCatalogColumn);
        }

        private static bool TryMatchLinkageOperands(
            SqlExpr typeOperand,
            SqlExpr columnOperand,
            string typeAlias,
            SystemTypeCatalogInfo catalog,
            out string columnCatalogAlias,
            out string joinKeyColumn,
            out string columnCatalogColumn)
        {
            columnCatalogAlias = string.Empty;
            joinKeyColumn = string.Empty;
            columnCatalogColumn = string.Empty;
            if (!TryGetQualifiedColumn(typeOperand, out string qualifier, out string column)
                || !SameIdentifier(qualifier, typeAlias)
                || (!catalog.UniqueJoinKeyColumns.Contains(column) && !catalog.NonUniqueJoinKeyColumns.Contains(column))
                || !TryGetQualifiedColumn(columnOperand, out string otherQualifier, out string otherColumn)
                || SameIdentifier(otherQualifier, typeAlias)
                || !SystemTypeCatalog.IsColumnCatalogTypeIdColumn(otherColumn))
            {
                return false;
            }
            columnCatalogAlias = otherQualifier;
            joinKeyColumn = column;
            columnCatalogColumn = otherColumn;
            return true;
        }

        /// <summary>
        /// Finds the factor after the type catalog whose alias is the column catalog alias. That
        /// factor must reroute to the column catalog.
        /// </summary>
        private bool TryGetColumnCatalogIndex(
            List<SqlTableOrQueryFactor> factors,
            int typeJoinIndex,
            string columnCatalogAlias,
            TSqlPreProcessContext ctx,
            out int columnCatalogIndex)
        {
            columnCatalogIndex = -1;
            // Only factors after the type catalog are searched, meaning factors joined earlier or
            // the base factor. The first alias match decides the result, even if it does not
            // reroute.
            for (int i = typeJoinIndex + 1; i < factors.Count; i++)
            {
                if (SameIdentifier(GetExplicitAlias(factors[i]), columnCatalogAlias))
                {
                    columnCatalogIndex = i;
                    return ReroutesToColumnCatalog(factors[i], ctx);
                }
            }
            return false;
        }

        /// <summary>
        /// An inner type catalog join filters rows in two cases. The first is when the column catalog
        /// is joined with a left or full join. The second is when a join before the column catalog is
        /// a right or full join.
        /// </summary>
        private static bool IsFilteringInnerTypeJoin(List<SqlJoinedTable> joins, int typeJoinIndex, int columnCatalogIndex)
        {
            SqlJoinType typeJoinType = joins[typeJoinIndex].GetDeclaredJoinType();
            // A left type join never removes column rows, so eliminating it is always allowed.
            // Only an inner type join can filter.
            if (typeJoinType != null && typeJoinType.GetJoinTypeName() != "inner")
            {
                return false;
            }
            // A columnCatalogIndex equal to joins.Count is the base factor, which no join brings
            // in.
            if (columnCatalogIndex < joins.Count)
            {
                string joinTypeName = joins[columnCatalogIndex].GetDeclaredJoinType()?.GetJoinTypeName();
                if (joinTypeName == "left" || joinTypeName == "full")
                {
                    return true;
                }
            }
            // Joins with a smaller index are outermost. A right or full join there keeps rows in
            // which the column catalog is null, and the inner type join would drop those rows.
            for (int i = 0; i < columnCatalogIndex && i < joins.Count; i++)
            {
                string joinTypeName = joins[i].GetDeclaredJoinType()?.GetJoinTypeName();
                if (joinTypeName == "right" || joinTypeName == "full")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Yes when the factor is a builtin object that the system catalog mapper maps to
        /// INFORMATION_SCHEMA.COLUMNS.
        /// </summary>
        private bool ReroutesToColumnCatalog(SqlTableOrQueryFactor factor, TSqlPreProcessContext ctx)
        {
            return systemCatalogMapper.TryGetMapping(ResolveBuiltinSymbol(factor, ctx), out ISystemCatalogMapper.ObjectMapping mapping)
                && mapping != null
                && mapping.TargetObject.Equals("INFORMATION_SCHEMA.COLUMNS", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Every descendant of the query outside the linkage that refers to the catalog alias must be a
        /// qualified "name" reference outside nested select bodies. An asterisk that may take in the
        /// catalog's columns rejects the query. So does an unqualified name that matches a catalog
        /// column.
        /// </summary>
        private static bool TryCollectTypeNameReferences(
            SqlSelectBody selectBody,
            TSqlPreProcessContext ctx,
            string typeAlias,
            SystemTypeCatalogInfo catalog,
            SqlOnCondition linkage,
            out List<SqlQualifiedNameExprBase> typeNameReferences)
        {
            typeNameReferences = new List<SqlQualifiedNameExprBase>();
            List<Compound> descendants = selectBody.DescendentCompounds(false).ToList();
            HashSet<object> linkageNodes = CollectSubtree(linkage);
            HashSet<object> nestedSelectBodyNodes = CollectNestedScopeNodes(selectBody, descendants);
            HashSet<object> qualifiedNameParts = CollectQualifiedNameParts(descendants);
            HashSet<object> aggregateArgumentNodes = CollectAggregateArgumentNodes(descendants, ctx.AggregateFunctionsInventory);
            foreach (Compound descendant in descendants)
            {
                // The linkage is skipped because its references to the alias, the key columns, are
                // consumed by the elimination.
                if (linkageNodes.Contains(descendant))
                {
                    continue;
                }
                switch (descendant)
                {
                    case SqlQualifiedNameExprBase qualifiedName when SameIdentifier(QualifierOf(qualifiedName), typeAlias):
                        // A reference from a nested select to the outer alias is a correlation
                        // that repointing does not handle, so it rejects the query.
                        if (nestedSelectBodyNodes.Contains(qualifiedName))
                        {
                            return false;
                        }
                        if (qualifiedName is not TSqlQualifiedNameExpr || !SameIdentifier(ColumnOf(qualifiedName), "name"))
                        {
                            return false;
                        }
                        typeNameReferences.Add(qualifiedName);
                        break;
                    // A star with no qualifier, or one qualified by the type alias, could expand
                    // to the catalog's columns. A star qualified by another alias is harmless.
                    // Stars inside aggregates, such as COUNT(*), are ignored.
                    case SqlQualifiedAsterisk asterisk
                        when !nestedSelectBodyNodes.Contains(asterisk) && !aggregateArgumentNodes.Contains(asterisk):
                        string asteriskQualifier = QualifiedAsteriskQualifier(asterisk);
                        if (!string.IsNullOrEmpty(asteriskQualifier) && !SameIdentifier(asteriskQualifier, typeAlias))
                        {
                            break;
                        }
                        return false;
                    case ISqlSelectAllColumns selectAll
                        when selectAll.HasAsterisk
                            && !nestedSelectBodyNodes.Contains(selectAll)
                            && !aggregateArgumentNodes.Contains(selectAll):
                        if (!string.IsNullOrEmpty(selectAll.ReferencedTable)
                            && !SameIdentifier(selectAll.ReferencedTable, typeAlias))
                        {
                            break;
                        }
                        return false;
                    // Query scope unqualified name?
                    case TSqlSingleNameExpr singleName
                        when !qualifiedNameParts.Contains(singleName)
                            && !nestedSelectBodyNodes.Contains(singleName)
                            && catalog.Columns.Contains(CommonUtils.StripIdentifierDelimiters(singleName.GetName(NameFormat.LiteralName))):
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The left and right name parts of every qualified name.
        /// </summary>
        private static HashSet<object> CollectQualifiedNameParts(List<Compound> descendants)
        {
            // Reference equality is used so that structurally equal nodes in different places stay
            // distinct.
            HashSet<object> nodes = new HashSet<object>(ReferenceEqualityComparer.Instance);
            foreach (Compound descendant in descendants)
            {
                if (descendant is SqlQualifiedNameExprBase qualifiedName)
                {
                    if (qualifiedName.GetLeftPart() is Compound left)
                    {
                        nodes.Add(left);
                    }
                    if (qualifiedName.GetRightPart() is Compound right)
                    {
                        nodes.Add(right);
                    }
                }
            }
            return nodes;
        }

        /// <summary>
        /// Every node inside a select body nested in the query.
        /// </summary>
        private static HashSet<object> CollectNestedScopeNodes(SqlSelectBody selectBody, List<Compound> descendants)
        {
            HashSet<object> nodes = new HashSet<object>(ReferenceEqualityComparer.Instance);
            foreach (Compound descendant in descendants)
            {
                if (descendant is SqlSelectBody nested && !ReferenceEquals(nested, selectBody))
                {
                    nodes.UnionWith(CollectSubtree(nested));
                }
            }
            return nodes;
        }

        /// <summary>
        /// Every node inside a call of an aggregate function.
        /// </summary>
        private static HashSet<object> CollectAggregateArgumentNodes(List<Compound> descendants, HashSet<string> aggregateNames)
        {
            HashSet<object> nodes = new HashSet<object>(ReferenceEqualityComparer.Instance);
            foreach (Compound descendant in descendants)
            {
                if (descendant is SqlFunctionExpr functionExpr
                    && aggregateNames.Contains(Snow.Common.FunctionArgumentUtils.GetFunctionName(functionExpr, NameFormat.LiteralName) ?? string.Empty))
                {
                    nodes.UnionWith(CollectSubtree(functionExpr));
                }
            }
            return nodes;
        }

        private static string QualifiedAsteriskQualifier(SqlQualifiedAsterisk asterisk)
        {
            if (asterisk.QualifiedAsterisk.HasValue1) // {alias}.*
            {
                return StripOrEmpty(asterisk.ReferencedTable);
            }
            if (asterisk.QualifiedAsterisk.HasValue2
                && asterisk.QualifiedAsterisk.Value2.ValueExpressionPrimary.GetExpr() is SqlExprName viewName)
            {
                return StripOrEmpty(viewName.GetName(NameFormat.LiteralName));
            }
            return string.Empty;
        }

        private static HashSet<object> CollectSubtree(ICompound root)
        {
            HashSet<object> nodes = new HashSet<object>(ReferenceEqualityComparer.Instance) { root };
            foreach (Compound descendant in root.DescendentCompounds(false))
            {
                nodes.Add(descendant);
            }
            return nodes;
        }

        private static bool TryGetQualifiedColumn(SqlExpr expr, out string qualifier, out string column)
        {
            qualifier = string.Empty;
            column = string.Empty;
            if (expr.GetExpr() is not SqlQualifiedNameExprBase qualifiedName)
            {
                return false;
            }
            qualifier = QualifierOf(qualifiedName);
            column = ColumnOf(qualifiedName);
            return !string.IsNullOrEmpty(qualifier) && !string.IsNullOrEmpty(column);
        }

        private static string QualifierOf(SqlQualifiedNameExprBase qualified)
        {
            return StripOrEmpty(qualified.GetLeftPart()?.GetName(NameFormat.FullName));
        }

        private static string ColumnOf(SqlQualifiedNameExprBase qualified)
        {
            return StripOrEmpty(qualified.GetRightPart()?.GetName(NameFormat.LiteralName));
        }

        private static string GetExplicitAlias(SqlTableOrQueryFactor factor)
        {
            return StripOrEmpty(factor.GetTableAlias()?.GetName(NameFormat.LiteralName));
        }

        private static string StripOrEmpty(string name)
        {
            return string.IsNullOrEmpty(name) ? string.Empty : CommonUtils.StripIdentifierDelimiters(name);
        }

        private static bool SameIdentifier(string left, string right)
        {
            // Returns false whenever either side is null or empty, so two empty aliases never
            // count as the same.
            return !string.IsNullOrEmpty(left) && !string.IsNullOrEmpty(right)
                && CommonUtils.StripIdentifierDelimiters(left).Equals(CommonUtils.StripIdentifierDelimiters(right), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The builtin object's key, schema qualified when the symbol has a schema.
        /// </summary>
        private string GetBuiltinObjectKey(SqlTableOrQueryFactor factor, TSqlPreProcessContext ctx)
        {
            IDdlSymbol builtin = ResolveBuiltinSymbol(factor, ctx);
            if (builtin == null)
            {
                return string.Empty;
            }
            // For example, schema "sys" and object "types" give "sys.types". With no schema, the
            // key is the bare object name.
            return string.IsNullOrEmpty(builtin.SchemaName) ? builtin.ObjectName : $"{builtin.SchemaName}.{builtin.ObjectName}";
        }

        /// <summary>
        /// The factor's symbol when it is a builtin view or table, null for anything else.
        /// </summary>
        private IDdlSymbol ResolveBuiltinSymbol(SqlTableOrQueryFactor factor, TSqlPreProcessContext ctx)
        {
            string objectName = factor.GetName()?.GetName(NameFormat.FullName);
            if (string.IsNullOrEmpty(objectName))
            {
                return null;
            }
            IDdlSymbol symbol = ctx.SymbolResolver.GetSymbol<IDdlSymbol>(objectName);
            // A non-builtin symbol yields null. Because of that, a user table that shares a
            // catalog's name is never treated as a catalog.
            return systemCatalogMapper.IsBuiltinViewOrTable(symbol) ? symbol : null;
        }
    }
}
