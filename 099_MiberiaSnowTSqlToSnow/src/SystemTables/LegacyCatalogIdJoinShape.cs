/*
 * Decides whether a parsed T-SQL SELECT joins an object catalog to a column catalog in a form that
 * can be described by a few captured parts, and returns those parts if so. TryRecognize resolves
 * the FROM factors through the symbol resolver and flattens the WHERE clause into equalities. From
 * those it picks the id join, the object-type predicate and any equalities on name columns, then
 * collects name columns that are projected or used for ordering and grouping. The shape is
 * returned only after AccountsForEveryReference checks the remaining aliased column references
 * against the catalog mapper and HasUnattributableName finds no stray bare names. All state is set
 * once in the private constructor and read through get-only properties.
 */
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables
{
    /// <summary>
    /// Recognizes a legacy SQL Server system-catalog shape: one object catalog and one column
    /// catalog in the FROM list, joined on their id columns, with exactly one object-type
    /// predicate that selects tables or views. The shape is kept only when every other catalog
    /// column reference in the SELECT is accounted for.
    /// </summary>
    public sealed class LegacyCatalogIdJoinShape
    {
        /// <summary>
        /// Catalog key used for the column side in every case, whichever accepted column catalog
        /// appears in FROM; the mapper must know it, and CatalogKeyForQualifier returns it for the
        /// column alias.
        /// </summary>
        public const string ColumnCatalogKey = "SYS.COLUMNS";

        private const string IdColumnName = "id";
        private const string NameColumnName = "name";
        private const string CountStarText = "*";

        /// <summary>
        /// Schema-qualified names in the form built by ResolvedCatalogName, compared
        /// case-insensitively.
        /// </summary>
        private static readonly System.Collections.Generic.HashSet<string> ObjectCatalogNames = new(System.StringComparer.OrdinalIgnoreCase)
        {
            "SYS.SYSOBJECTS",
            "SYS.OBJECTS"
        };

        /// <summary>
        /// Column catalogs accepted on the other side of the join; a factor resolving to a name in
        /// neither set is ignored rather than rejecting the query.
        /// </summary>
        private static readonly System.Collections.Generic.HashSet<string> ColumnCatalogNames = new(System.StringComparer.OrdinalIgnoreCase)
        {
            "SYS.SYSCOLUMNS",
            "SYS.COLUMNS",
            "SYS.ALL_COLUMNS"
        };

        /// <summary>
        /// Reached only from TryRecognize after the FROM, WHERE and mapper checks pass; the
        /// instance may still be discarded by AccountsForEveryReference.
        /// </summary>
        private LegacyCatalogIdJoinShape(
            SqlTableOrQueryFactor objectFactor,
            SqlTableOrQueryFactor columnFactor,
            string objectAlias,
            string columnAlias,
            string objectCatalogKey,
            SqlEql idJoin,
            SqlEql kindPredicate,
            System.Collections.Generic.IReadOnlyList<SqlEql> nameEqualities,
            System.Collections.Generic.IReadOnlyList<TSqlQualifiedNameExpr> projectedNameReferences)
        {
            ObjectFactor = objectFactor;
            ColumnFactor = columnFactor;
            ObjectAlias = objectAlias;
            ColumnAlias = columnAlias;
            ObjectCatalogKey = objectCatalogKey;
            IdJoin = idJoin;
            KindPredicate = kindPredicate;
            NameEqualities = nameEqualities;
            ProjectedNameReferences = projectedNameReferences;
        }

        public SqlTableOrQueryFactor ObjectFactor { get; }
        public SqlTableOrQueryFactor ColumnFactor { get; }
        public string ObjectAlias { get; }
        public string ColumnAlias { get; }
        /// <summary>
        /// Not the catalog named in FROM but the key the object-type literal maps to, which
        /// TryGetKindCatalogKey limits to SYS.TABLES or SYS.VIEWS.
        /// </summary>
        public string ObjectCatalogKey { get; }
        /// <summary>
        /// True when the type predicate selects tables rather than views.
        /// </summary>
        public bool NarrowsByTableType => ObjectCatalogKey.Equals("SYS.TABLES", System.StringComparison.OrdinalIgnoreCase);
        public SqlEql IdJoin { get; }
        public SqlEql KindPredicate { get; }
        /// <summary>
        /// Every WHERE equality with an alias.name reference on either side, whatever the other
        /// operand is.
        /// </summary>
        public System.Collections.Generic.IReadOnlyList<SqlEql> NameEqualities { get; }
        /// <summary>
        /// SELECT terms that carry a result alias and consist of nothing but one alias.name
        /// reference.
        /// </summary>
        public System.Collections.Generic.IReadOnlyList<TSqlQualifiedNameExpr> ProjectedNameReferences { get; }

        public static LegacyCatalogIdJoinShape? TryRecognize(SqlSelectBody selectBody, IAnsiSymbolResolver symbolResolver, ISystemCatalogMapper mapper)
        {
            // Missing inputs end recognition with null instead of throwing.
            if (selectBody is null || symbolResolver is null || mapper is null)
                return null;

            GetCatalogFactors(selectBody, symbolResolver, out SqlTableOrQueryFactor objectFactor, out SqlTableOrQueryFactor columnFactor);
            // Both stay null unless FROM holds exactly one object catalog and exactly one column
            // catalog.
            if (objectFactor is null || columnFactor is null) return null;

            string objectAlias = GetQualifier(objectFactor);
            string columnAlias = GetQualifier(columnFactor);
            // References are matched to factors by alias text alone, so each factor needs its own
            // non-empty alias.
            if (string.IsNullOrEmpty(objectAlias) || string.IsNullOrEmpty(columnAlias) || objectAlias.Equals(columnAlias, System.StringComparison.OrdinalIgnoreCase))
                return null;
            // Only equalities reachable through AND and parentheses are collected; a WHERE clause
            // whose top level is OR, or any other form, contributes none.
            var conjuncts = Conjuncts(selectBody.WhereClause?.Condition).ToList();
            var idJoins = conjuncts.Where(eql => IsIdJoin(eql, objectAlias, columnAlias)).ToList();
            var kindPredicates = conjuncts.Where(eql => TryGetKindCatalogKey(eql, objectAlias, out _)).ToList();
            // A query with zero or several id joins, or zero or several type predicates, is not
            // recognized.
            if (idJoins.Count != 1 || kindPredicates.Count != 1)
                return null;

            // Rerun only to obtain the key; the filter above already showed that this predicate
            // maps.
            TryGetKindCatalogKey(kindPredicates[0], objectAlias, out string objectCatalogKey);
            // Both sides of the join need mapper entries; the column side is looked up under
            // ColumnCatalogKey, not under the catalog named in FROM.
            if (!mapper.TryGetMapping(objectCatalogKey, out _) || !mapper.TryGetMapping(ColumnCatalogKey, out _))
                return null;

            var nameEqualities = conjuncts.Where(eql => IsNameReference(eql.Left, objectAlias, columnAlias) || IsNameReference(eql.Right, objectAlias, columnAlias)).ToList();
            var projectedNameReferences = FindProjectedNameReferences(selectBody, objectAlias, columnAlias).ToList();
            var recognized = new LegacyCatalogIdJoinShape(
                objectFactor,
                columnFactor,
                objectAlias,
                columnAlias,
                objectCatalogKey,
                idJoins[0],
                kindPredicates[0],
                nameEqualities,
                projectedNameReferences);
            // The instance is built before the check because the check reads its aliases and
            // captured predicates.
            return recognized.AccountsForEveryReference(selectBody, mapper) ? recognized : null;
        }

        public string CatalogKeyForQualifier(string qualifier)
        {
            // Null becomes empty, which matches neither alias because TryRecognize only keeps
            // non-empty aliases.
            string clean = CommonUtils.StripIdentifierDelimiters(qualifier ?? string.Empty);
            if (clean.Equals(ObjectAlias, System.StringComparison.OrdinalIgnoreCase)) return ObjectCatalogKey;
            if (clean.Equals(ColumnAlias, System.StringComparison.OrdinalIgnoreCase)) return ColumnCatalogKey;
            // An empty key marks a qualifier outside the shape; AccountsForEveryReference skips
            // such references.
            return string.Empty;
        }

        private bool AccountsForEveryReference(SqlSelectBody selectBody, ISystemCatalogMapper mapper)
        {
            // References placed in this set are already represented by captured parts and are
            // exempt from the mapper check below.
            var accounted = new System.Collections.Generic.HashSet<TSqlQualifiedNameExpr>();
            AddIfQualified(accounted, IdJoin.Left);
            AddIfQualified(accounted, IdJoin.Right);
            // Only the left side of the type predicate is a column reference; its right side is a
            // literal.
            AddIfQualified(accounted, KindPredicate.Left);
            foreach (SqlEql converted in NameEqualities)
            {
                AddIfQualified(accounted, converted.Left);
                AddIfQualified(accounted, converted.Right);
            }

            // Adds projected name columns and bare name references from ORDER BY and GROUP BY.
            foreach (var operand in RenderingReferences(selectBody))
                accounted.Add(operand);
            // A leftover reference under one of the two aliases rejects the shape when the mapper
            // translates its column to exactly one candidate that is not a derived column;
            // references under other qualifiers, and columns with zero or several candidates, let
            // the loop continue. The local named qualifier holds a catalog key, not an alias.
            foreach (TSqlQualifiedNameExpr reference in selectBody.Descendants(false).OfType<TSqlQualifiedNameExpr>())
            {
                if (accounted.Contains(reference)) continue;
                string qualifier = CatalogKeyForQualifier(reference.Left.GetName(NameFormat.SourceText));
                if (string.IsNullOrEmpty(qualifier)) continue;
                string columnName = reference.Right.GetName(NameFormat.SourceText);
                if (mapper.TryToMapColumn(qualifier, columnName, out System.Collections.Generic.IReadOnlyList<string> candidates)
                    && candidates.Count == 1
                    && !SystemCatalogDerivedColumn.IsDerived(qualifier, columnName))
                    return false;
            }

            // Checked last with COUNT(*) not admitted, so a COUNT star parsed as a bare name also
            // rejects the shape.
            return !HasUnattributableName(selectBody);
        }

        /// <summary>
        /// True when a SELECT holds a name that is neither part of a qualified name, a function
        /// name, a SELECT ... INTO target, a variable or parameter, nor (when admitted) the Star
        /// argument of COUNT(*).
        /// </summary>
        public static bool HasUnattributableName(SqlSelectBody selectBody, bool admitsCountStar = false)
        {
            // Every part of each qualified name is collected first, so component names inside
            // o.name are not counted as stray.
            var accounted = new System.Collections.Generic.HashSet<ICompound>();
            foreach (SqlQualifiedNameExprBase qualified in selectBody.DescendentCompounds(false).OfType<SqlQualifiedNameExprBase>())
                foreach (Compound part in qualified.DescendentCompounds(false))
                    accounted.Add(part);
            foreach (SqlFunctionExpr function in selectBody.DescendentCompounds(false).OfType<SqlFunctionExpr>())
            {
                accounted.Add(function.Name);
                // The star is exempt only when the caller admits it and CountStarArgument
                // recognizes the call.
                if (admitsCountStar && CountStarArgument(function) is SqlExprName star) accounted.Add(star);
            }
            // Names under a SELECT ... INTO target are exempt as well.
            SqlInto intoClause = selectBody.IntoClause;
            if (intoClause != null)
                foreach (ICompound target in intoClause.DescendentCompounds(false))
                    accounted.Add(target);

            // For example, an unqualified name in the select list is unaccounted and yields true,
            // while an @-prefixed variable does not.
            return selectBody.DescendentCompounds(false).OfType<SqlExprName>().Any(name => !accounted.Contains(name) && !IsVariableOrParameter(name));
        }

        private static SqlExprName? CountStarArgument(SqlFunctionExpr call)
        {
            // Returns the argument only for a call named COUNT in any case, with exactly one
            // argument that has no Colon, whose expression is a bare name with source text exactly
            // "*"; anything else gives null.
            if (!FunctionArgumentUtils.GetFunctionName(call, NameFormat.Unmodified).Equals("COUNT", System.StringComparison.OrdinalIgnoreCase)
                || call.ArgumentList.Arguments.Count != 1
                || call.ArgumentList.Arguments[0] is not SqlArgument { Colon.HasValue: false, Expr: SqlExprName { } only }
                || !only.GetName(NameFormat.SourceText).Equals(CountStarText, System.StringComparison.Ordinal))
                return null;
            return only;
        }

        private static bool IsVariableOrParameter(SqlExprName name)
        {
            // Either the parser produced an @-name node or the unmodified text begins with '@'.
            return name is TSqlAtNameExpr || name.GetName(NameFormat.Unmodified).StartsWith('@');
        }

        private System.Collections.Generic.IEnumerable<TSqlQualifiedNameExpr> RenderingReferences(SqlSelectBody selectBody)
        {
            // Projected references come first, then references from ordering and grouping terms.
            foreach (TSqlQualifiedNameExpr reference in ProjectedNameReferences)
                yield return reference;

            foreach (ICompound term in OrderingTerms(selectBody))
            {
                var reference = BareReference(term);
                // Unlike projected terms, ordering terms need no result alias; only alias.name
                // references are taken.
                if (reference is not null && IsNameReference(reference, ObjectAlias, ColumnAlias))
                    yield return reference;
            }
        }

        private static System.Collections.Generic.IEnumerable<TSqlQualifiedNameExpr> FindProjectedNameReferences(SqlSelectBody selectBody, string objectAlias, string columnAlias)
        {
            foreach (ICompound term in ProjectedTerms(selectBody))
            {
                // A projected term without its own result alias is skipped, so a plain o.name in
                // the select list stays unaccounted and must pass the mapper check.
                if (!NamesItsResultColumn(term)) continue;
                var reference = BareReference(term);
                if (reference is not null && IsNameReference(reference, objectAlias, columnAlias))
                    yield return reference;
            }
        }

        private static System.Collections.Generic.IEnumerable<ICompound> ProjectedTerms(SqlSelectBody selectBody)
        {
            // Only select-list entries that are ICompound nodes are yielded.
            foreach (ICompound column in selectBody.Columns.OfType<ICompound>())
                yield return column;
        }

        // ORDER BY and GROUP BY terms; their bare name references are accounted for directly.
        private static System.Collections.Generic.IEnumerable<ICompound> OrderingTerms(SqlSelectBody selectBody)
        {
            SqlOrderBy? orderBy = selectBody.OrderByClause;
            if (orderBy is not null)
                foreach (ICompound column in orderBy.Columns.OfType<ICompound>())
                    yield return column;

            SqlGroupBy? groupBy = selectBody.GroupByClause;
            if (groupBy is not null)
                foreach (ICompound column in groupBy.Columns.OfType<ICompound>())
                    yield return column;
        }

        private static bool NamesItsResultColumn(ICompound term)
        {
            return term is SqlExprAliasBase aliased && !string.IsNullOrEmpty(aliased.GetAliasName());
        }

        private static TSqlQualifiedNameExpr? BareReference(ICompound term)
        {
            // All operands are tested, not just the one whose name provides column identity.
            var operands = term.DescendentCompounds(false).OfType<SqlExpr>().ToList();
            // Exactly one qualified reference is allowed; a term such as o.name + c.name holds two
            // and gives null.
            var references = operands.OfType<TSqlQualifiedNameExpr>().ToList();
            if (references.Count != 1) return null;

            TSqlQualifiedNameExpr reference = references[0];
            var referenceParts = new System.Collections.Generic.HashSet<ICompound>(reference.DescendentCompounds(false));
            // Every other operand must be an alias wrapper or a piece of the reference itself, so
            // any other expression node beside or around the reference makes the term non-bare.
            foreach (SqlExpr operand in operands)
                if (operand is not SqlExprAliasBase && !referenceParts.Contains(operand))
                    return null;
            return reference;
        }

        private static void AddIfQualified(System.Collections.Generic.HashSet<TSqlQualifiedNameExpr> accounted, SqlExpr operand)
        {
            // Operands that are not qualified names, such as the literal of the type predicate,
            // are ignored.
            if (operand is TSqlQualifiedNameExpr reference) accounted.Add(reference);
        }

        private static bool IsNameReference(SqlExpr operand, string objectAlias, string columnAlias)
        {
            // Matches the name column under either alias.
            return ReferencesColumn(operand, objectAlias, NameColumnName) || ReferencesColumn(operand, columnAlias, NameColumnName);
        }

        private static System.Collections.Generic.IEnumerable<SqlEql> Conjuncts(SqlExpr? condition)
        {
            switch (condition)
            {
                // A single equality is its own conjunct.
                case SqlEql eql:
                    yield return eql;
                    yield break;
                // AND is split recursively, left side before right, so nested ANDs flatten into
                // one list.
                case SqlAnd and:
                    foreach (SqlEql eql in Conjuncts(and.Left)) yield return eql;
                    foreach (SqlEql eql in Conjuncts(and.Right)) yield return eql;
                    yield break;
                case SqlParenthesizedExpr parenthesized:
                    // Parentheses are looked through by recursing into their inner expression.
                    foreach (SqlEql eql in parenthesized.Expr.OfType<SqlExpr>().SelectMany(Conjuncts)) yield return eql;
                    yield break;
            }
        }

        private static void GetCatalogFactors(SqlSelectBody selectBody, IAnsiSymbolResolver symbolResolver,
            out SqlTableOrQueryFactor? objectFactor, out SqlTableOrQueryFactor? columnFactor)
        {
            objectFactor = null;
            columnFactor = null;

            // Without a FROM clause both outputs stay null.
            var factors = selectBody.FromClause?.Tables;
            if (factors is null) return;

            var objectFactors = new System.Collections.Generic.List<SqlTableOrQueryFactor>();
            var columnFactors = new System.Collections.Generic.List<SqlTableOrQueryFactor>();
            foreach (SqlTableOrQueryFactor factor in factors.OfType<SqlTableOrQueryFactor>())
            {
                // The comparison uses the resolver's schema and object names rather than how the
                // query spells the table.
                string resolvedName = ResolvedCatalogName(factor, symbolResolver);
                if (ObjectCatalogNames.Contains(resolvedName)) objectFactors.Add(factor);
                else if (ColumnCatalogNames.Contains(resolvedName)) columnFactors.Add(factor);
            }

            // A missing side, or two factors of the same kind, leaves both outputs null.
            if (objectFactors.Count != 1 || columnFactors.Count != 1) return;
            objectFactor = objectFactors[0];
            columnFactor = columnFactors[0];
        }

        public static string ResolvedCatalogName(SqlTableOrQueryFactor factor, IAnsiSymbolResolver symbolResolver)
        {
            string text = factor.GetName()?.GetName(NameFormat.SourceText);
            // A factor without a name text yields an empty string, which matches neither catalog
            // set.
            if (string.IsNullOrEmpty(text)) return string.Empty;
            IDdlSymbol? symbol = symbolResolver.GetSymbol<IDdlSymbol>(text);
            if (symbol is null) return string.Empty;
            // Built as schema.object, the form held in ObjectCatalogNames and ColumnCatalogNames.
            return symbol.SchemaName + "." + symbol.ObjectName;
        }

        private static string GetQualifier(SqlTableOrQueryFactor factor)
        {
            // Empty when the factor has no alias, which makes TryRecognize reject the query.
            return CommonUtils.StripIdentifierDelimiters(factor.GetTableAlias()?.GetName(NameFormat.Unmodified) ?? string.Empty);
        }

        private static bool IsIdJoin(SqlEql equality, string objectAlias, string columnAlias)
        {
            // Accepted in either orientation: column alias id equal to object alias id, or the
            // reverse.
            return ReferencesColumn(equality.Left, columnAlias, IdColumnName) && ReferencesColumn(equality.Right, objectAlias, IdColumnName)
                || ReferencesColumn(equality.Left, objectAlias, IdColumnName) && ReferencesColumn(equality.Right, columnAlias, IdColumnName);
        }

        private static bool TryGetKindCatalogKey(SqlEql equality, string objectAlias, out string catalogKey)
        {
            catalogKey = string.Empty;
            // Only the form alias.type = literal is recognized; literal = alias.type is not.
            if (!ReferencesColumn(equality.Left, objectAlias, "type")
                || equality.Right is not SqlLiteralExpr literal)
                return false;

            // The literal must map to a catalog key and that key must be SYS.TABLES or SYS.VIEWS;
            // when the key is some other catalog, false is returned while catalogKey still holds
            // that key.
            return TSqlSystemTablesUtilities.TryMapObjectTypeCodeToCatalogKey(literal.GetValue(), out catalogKey)
                && (catalogKey.Equals("SYS.TABLES", System.StringComparison.OrdinalIgnoreCase)
                    || catalogKey.Equals("SYS.VIEWS", System.StringComparison.OrdinalIgnoreCase));
        }

        private static bool ReferencesColumn(SqlExpr operand, string qualifier, string columnName)
        {
            // Unqualified names and all other expression kinds never match.
            if (operand is not TSqlQualifiedNameExpr reference) return false;
            string actualQualifier = CommonUtils.StripIdentifierDelimiters(reference.Left.GetName(NameFormat.SourceText));
            string actualColumn = CommonUtils.StripIdentifierDelimiters(reference.Right.GetName(NameFormat.SourceText));
            // Both qualifier and column compare case-insensitively after delimiters are stripped.
            return actualQualifier.Equals(qualifier, System.StringComparison.OrdinalIgnoreCase)
                && actualColumn.Equals(columnName, System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
