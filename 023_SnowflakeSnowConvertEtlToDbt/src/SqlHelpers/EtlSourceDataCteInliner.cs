using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Search;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.EtlToDbt.SqlHelpers
{
    /// <summary>
    /// Inlines the common ETL pass-through pattern:
    ///     WITH source_data AS (SELECT col AS out_name FROM source_alias ...)
    ///     SELECT ... FROM source_data
    /// into:
    ///     SELECT ... col ... FROM source_alias ...
    /// </summary>
    public static class EtlSourceDataCteInliner
    {
        /// <summary>
        /// Returns the body unchanged unless every precondition holds, so callers can always use
        /// the result in place of the original WITH query.
        /// </summary>
        public static SqlQuery InlinePassThroughSourceData(SqlWithCte body)
        {
            // The name check is case-sensitive here while the FROM match later ignores case, so
            // only a CTE spelled exactly "source_data" is considered.
            if (body is not null &&
                // Exactly one CTE, named source_data.
                body.CTEs is { Count: 1 } &&
                body.CTEs[0] is SqlCommonTableExpression passThroughCte &&
            // The consumer: a plain SELECT.
            body.Statement is SqlSelect consumer &&
                passThroughCte.QueryName.GetName(NameFormat.Simple) == "source_data" &&
                TryInline(passThroughCte, consumer, out var inlined))
            {
                return inlined;
            }

            return body;
        }

        private static bool TryInline(
            SqlCommonTableExpression passThroughCte,
            SqlSelect consumer,
            [NotNullWhen(true)] out SqlSelect? inlined)
        {
            inlined = null;

            if (passThroughCte.Query is not SqlSelect inner)
            {
                return false;
            }

            // Start options such as DISTINCT or TOP on the pass-through would change the row set,
            // so folding them into the consumer is refused.
            if (inner.SelectBody.StartOptions.Count > 0)
            {
                return false;
            }

            // The pass-through body holds nothing but its FROM clause.
            if (inner.SelectBody.SelectBodyClauses is not { Count: 1 } ||
                inner.SelectBody.SelectBodyClauses[0] is not SqlFromClause
                pass_through_from)
            {
                return false;
            }

            // The checks run cheapest-first and each one bails out with the body untouched;
            // nothing is rewritten until all of them pass.
            if (!TryCollectRenames(inner, out var renames))
            {
                return false;
            }

            if (!ReadsOnlyUnaliased(consumer, passThroughCte))
            {
                return false;
            }

            if (MentionsSourceDataOutsideFrom(consumer))
            {
                return false;
            }

            if (!IsRenameSetSafe(renames, consumer))
            {
                return false;
            }

            // FROM is replaced and every other clause has its renamed names substituted;
            // MentionsSourceDataOutsideFrom already rejected any clause that names the CTE.
            var builder = consumer.SelectBody.SelectBodyClauses.ToBuilder();
            for (int i = 0; i < builder.Count; i++)
            {
                if (builder[i] is SqlFromClause)
                {
                    // The consumer's FROM source_data is swapped for the pass-through's own FROM,
                    // carrying its tables and aliases over verbatim.
                    builder[i] = pass_through_from;
                }
                else
                {
                    builder[i] = SubstituteRenames(builder[i], renames);
                }
            }

            // The consumer's start options are kept, so a DISTINCT on the consumer survives the
            // rewrite.
            inlined = consumer.Copy(
                consumer.SelectBody.Copy(
                    startOptions: consumer.SelectBody.StartOptions,
                    columns: SubstituteRenamesAndDropIdentityAliases(consumer.SelectBody.Columns, renames),
                    selectBodyClauses: builder.Build()));
            return true;
        }

        /// <summary>
        /// Collects the rename map (output name -> source column) from the
        /// pass-through SELECT's column list. Returns false for shapes we do
        /// not model (star, computed expressions, qualified names).
        /// </summary>
        private static bool TryCollectRenames(
            SqlSelect inner,
            out Dictionary<string, SqlSingleNameExpr> renames)
        {
            renames = new Dictionary<string, SqlSingleNameExpr>(StringComparer.OrdinalIgnoreCase);
            foreach (var column in inner.SelectBody.Columns)
            {
                switch (column)
                {
                    // A bare star would expose columns whose names are unknown here, so no rename
                    // map can be built.
                    case SqlSingleNameExpr all_name when IsSelectAll(all_name):
                        return false;
                    // An unaliased column keeps its own name, so it needs no rename entry.
                    case SqlSingleNameExpr:
                        continue;
                    case SqlExprAlias { Expr: SqlSingleNameExpr star_name } when IsSelectAll(star_name):
                        return false;
                    case SqlExprAlias { Expr: SqlSingleNameExpr source_name } alias:
                        var alias_name = alias.Alias.Value?.Name.GetName(NameFormat.Simple);
                        if (string.IsNullOrEmpty(alias_name))
                        {
                            return false;
                        }
                        // An identity alias such as "id AS ID" adds no entry; the comparison
                        // ignores case, matching the map's comparer.
                        if (!string.Equals(alias_name, source_name.Name.Text, StringComparison.OrdinalIgnoreCase))
                        {
                            // A repeated output name overwrites the earlier entry, so the last
                            // column with that alias wins.
                            renames[alias_name] = source_name;
                        }
                        continue;
                    default:
                        return false;
                }
            }

            return true;
        }

        private static bool IsSelectAll(SqlSingleNameExpr name)
            => name.Name.Text == "*";

        /// <summary>
        /// The consumer must read the CTE as the sole, unaliased FROM
        /// source. Aliased reads ("FROM Y y") keep the CTE.
        /// </summary>
        private static bool ReadsOnlyUnaliased(SqlSelect consumer, SqlCommonTableExpression cte)
        {
            var from = consumer.SelectBody.FromClause;
            // Joins, several tables or a correlation name would let columns be qualified by a name
            // that disappears after inlining.
            if (from is not { Tables.Count: 1 } ||
                from.Tables[0] is not SqlTableOrQueryFactor source ||
                source.GetOption<SqlAsCorrelationName>() is not null)
            {
                return false;
            }

            return string.Equals(
                source.TableOrQuery?.GetName(NameFormat.Simple),
                cte.QueryName.GetName(NameFormat.Simple),
                StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Outside of FROM the name "source_data" must not appear anywhere in
        /// the consumer (column lists, WHERE/QUALIFY/...), neither as an
        /// identifier nor inside a literal, because the CTE would then still
        /// be referenced after inlining. A false positive only disables the
        /// inlining.
        /// </summary>
        private static bool MentionsSourceDataOutsideFrom(SqlSelect consumer)
        {
            bool found = false;

            Action<SqlIdent> identSpec = (ident =>
            {
                if (string.Equals(ident.Text, "source_data", StringComparison.OrdinalIgnoreCase))
                {
                    found = true;
                }
            });
            Action<SqlLiteralExpr> literalSpec = (literal =>
            {
                // Literals are searched as substrings, so 'my_source_data_x' also blocks inlining;
                // this only costs a missed simplification.
                var text = literal.GetLiteral(LiteralFormat.Raw);
                if (text is not null &&
                    text.IndexOf("source_data", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    found = true;
                }
            });

            SpecDef<SearchState> spec = Spec.New<SqlIdent>(identSpec);
            spec |= Spec.New<SqlLiteralExpr>(literalSpec);
            var searcher = new Searcher { Spec = spec };

            foreach (var column in consumer.SelectBody.Columns)
            {
                searcher.Execute(column);
            }

            foreach (var clause in consumer.SelectBody.SelectBodyClauses)
            {
                if (clause is SqlFromClause)
                {
                    continue;
                }

                searcher.Execute(clause);
            }

            return found;
        }

        /// <summary>
        /// A rename "col AS out_name" cannot be undone by substituting the
        /// source name when that source name collides with a renamed output
        /// name or an existing alias of the consumer column list.
        /// </summary>
        private static bool IsRenameSetSafe(
            Dictionary<string, SqlSingleNameExpr> renames,
            SqlSelect consumer)
        {
            // With no renames, substitution is a no-op and cannot cause a collision.
            if (renames.Count == 0)
            {
                return true;
            }

            var output_names = new HashSet<string>(renames.Keys, StringComparer.OrdinalIgnoreCase);
            foreach (var column in consumer.SelectBody.Columns)
            {
                if (column is SqlExprAlias alias)
                {
                    var name = alias.Alias.Value?.Name.GetName(NameFormat.Simple);
                    if (!string.IsNullOrEmpty(name))
                    {
                        output_names.Add(name);
                    }
                }
            }

            foreach (var source in renames.Values)
            {
                // Example: with renames {b -> a, a -> c}, undoing b would produce a, which also
                // names another output, so the rewrite is refused.
                if (output_names.Contains(source.Name.Text))
                {
                    return false;
                }
            }

            return true;
        }

        private static Sequence<SqlExpr, SqlComma> SubstituteRenamesAndDropIdentityAliases(
            Sequence<SqlExpr, SqlComma> columns,
            Dictionary<string, SqlSingleNameExpr> renames)
        {
            var builder = columns.ToBuilder();
            for (int i = 0; i < builder.Count; i++)
            {
                // Substitution runs first so that "out_name AS col" becomes "col AS col", which
                // the next step reduces to plain "col".
                builder[i] = DropRedundantIdentityAlias(SubstituteRenames(builder[i], renames));
            }

            return builder.Build();
        }

        /// <summary>
        /// Replaces references to renamed names with their source columns.
        /// Works for column expressions and WHERE clauses.
        /// </summary>
        private static T SubstituteRenames<T>(T node, Dictionary<string, SqlSingleNameExpr> renames)
            where T : class, IAst
        {
            if (renames.Count == 0)
            {
                return node;
            }

            var replaceSearcher = new ReplaceSearcher();
            replaceSearcher.Spec = RSpec<ReplaceState>.New<SqlSingleNameExpr, SqlExpr>(
                name => renames.TryGetValue(name.Name.Text, out var source) ? source : name);

            var result = node;
            replaceSearcher.Execute(ref result);
            return result;
        }

        /// <summary>
        /// The comparison is ordinal, so "a AS A" keeps its alias and the output column's case
        /// stays as written.
        /// </summary>
        private static SqlExpr DropRedundantIdentityAlias(SqlExpr column)
            => column is SqlExprAlias { Expr: SqlSingleNameExpr source } alias &&
               alias.Alias.Value?.Name.GetName(NameFormat.Simple) is { } name &&
               string.Equals(name, source.Name.Text, StringComparison.Ordinal)
                ? source
                : column;
    }
}
