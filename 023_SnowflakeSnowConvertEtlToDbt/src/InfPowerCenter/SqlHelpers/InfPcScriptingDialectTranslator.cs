/*
 * Translates SQL embedded in Informatica transformations into Snowflake SQL, based on the dialect
 * of the upstream Source node. Informatica variable tokens are first replaced by synthetic
 * alphanumeric placeholders, and a lookup built from the context's variable definitions is passed
 * to the SQL processor. TranslateToPlaceholderAst returns an AST that still holds the
 * placeholders, together with the mapping. Translate prints the AST and puts the original token
 * text back. DetermineUpstreamSourceDialect supplies the dialect argument by walking the DAG, and
 * both translate methods catch any exception, add a SqlProcessingFailedEmbedded EWI, log it and
 * return a fallback instead of throwing.
 */
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers
{
    /// <summary>
    /// Dialect-aware SQL translator for Informatica IR transformations. Given raw SQL plus a
    /// target dialect (resolved from upstream pipeline nodes), returns Snowflake /
    /// ANSI SQL. Falls back to the original SQL on failure.
    /// </summary>
    public static class InfPcScriptingDialectTranslator
    {
        /// <summary>
        /// Translates <paramref name="rawSql"/> into a script AST, with variable tokens replaced by
        /// synthetic placeholders. Returns the built script, the placeholder mapping and the
        /// pending EWIs collected while building it.
        /// Returns <c>(null, placeholderMapping, pendingEwis)</c> on failure.
        /// </summary>
        public static (AstSourceBuilder Script, IReadOnlyList<(string Placeholder, string OriginalName)> PlaceholderMapping, IReadOnlyList<PendingEwi> PendingEwis) TranslateToPlaceholderAst(
            string? rawSql,
            SourceLanguage dialect,
            string ownerId,
            string ownerDescription,
            IInfPcEtlIrToSnowflakeContext context,
            bool outerJoinsToOnlyAnsiSyntax = false,
            IReadOnlyDictionary<string, SqlType>? knownLobColumnTypes = null)
        {
            // Null or empty input returns a null script, as on failure, but with no EWI recorded.
            if (string.IsNullOrEmpty(rawSql))
            {
                return (null, Array.Empty<(string, string)>(), Array.Empty<PendingEwi>());
            }
            // Substitution runs before the dialect check, so Snowflake SQL is also parsed with
            // placeholders in place of the tokens.
            var substitution = SqlPlaceholderUtils.SubstituteVariableTokens(rawSql!);
            var substitutedSql = substitution.Sql;
            var placeholderMapping = substitution.VariableTokens;
            var placeholderLookup = SqlPlaceholderUtils.BuildPlaceholderMapping(
                placeholderMapping, context.VariableDefinitions, context.MappingName);
            var pendingEwis = new List<PendingEwi>();
            try
            {
                AstSourceBuilder? script;
                // NONE is handled like Snowflake: the SQL is only parsed, not transformed, so
                // placeholderLookup is not used and no EWIs are collected on this path.
                if (dialect == SourceLanguage.Snowflake || dialect == SourceLanguage.NONE)
                {
                    script = context.SqlProcessor
                        .ParseSqlQuery(substitutedSql!, context.CurrentFileName, SourceLanguage.Snowflake)
                        ?.ToBuilder();
                }
                else
                {
                    var result = TransformWithDialect(
                        substitutedSql, dialect, context, placeholderLookup,
                        outerJoinsToOnlyAnsiSyntax, knownLobColumnTypes);
                    script = result.Script;
                    foreach (var (ewiCode, ewiArgs) in result.PendingEwis)
                    {
                        pendingEwis.Add(new PendingEwi(ewiCode, ewiArgs));
                    }
                }

                // A null parse result or a missing root is turned into an exception, so it goes
                // through the same catch block as a processing error.
                if (script?.Root == null)
                {
                    throw new NotSupportedException("Embedded SQL did not produce an AST");
                }

                return (script, placeholderMapping, pendingEwis);
            }
            catch (Exception ex)
            {
                // The EWI argument is a single string made of the dialect name followed by the
                // owner description in parentheses.
                pendingEwis.Add(new PendingEwi(DbtMappingIssues.SqlProcessingFailedEmbedded, new object[] { $"{dialect} ({ownerDescription})" }));
                context.Logger.LogError(ex,
                    "Dialect-aware SQL processing failed for {OwnerDescription} (dialect {Dialect})",
                    ownerDescription, dialect);
                // The placeholder mapping is still returned on failure, next to the collected
                // EWIs.
                return (null, placeholderMapping, pendingEwis);
            }
        }

        public static (string ProcessedSql, IReadOnlyList<PendingEwi> PendingEwis) Translate(
            string? rawSql,
            SourceLanguage dialect,
            string ownerId,
            string ownerDescription,
            IInfPcEtlIrToSnowflakeContext context,
            bool outerJoinsToOnlyAnsiSyntax = false,
            IReadOnlyDictionary<string, SqlType>? knownLobColumnTypes = null)
        {
            // Unlike TranslateToPlaceholderAst, Translate returns the raw text unchanged for empty
            // input and for the Snowflake and NONE dialects, without parsing, substitution or
            // EWIs.
            if (string.IsNullOrEmpty(rawSql))
            {
                return (rawSql!, Array.Empty<PendingEwi>());
            }

            if (dialect == SourceLanguage.Snowflake || dialect == SourceLanguage.NONE)
            {
                return (rawSql!, Array.Empty<PendingEwi>());
            }

            var substitution = SqlPlaceholderUtils.SubstituteVariableTokens(rawSql!);
            var substitutedSql = substitution.Sql;
            var placeholderMapping = substitution.VariableTokens;

            var placeholderLookup = SqlPlaceholderUtils.BuildPlaceholderMapping(
                placeholderMapping, context.VariableDefinitions, context.MappingName);

            var pendingEwis = new List<PendingEwi>();
            try
            {
                var (processedQuery, transformIssues) = TransformWithDialect(
                    substitutedSql, dialect, context, placeholderLookup,
                    outerJoinsToOnlyAnsiSyntax, knownLobColumnTypes);
                foreach (var (ewiCode, ewiArgs) in transformIssues)
                {
                    pendingEwis.Add(new PendingEwi(ewiCode, ewiArgs));
                }
                // The printed text still contains the synthetic placeholder names at this point.
                var restored = SqlPlaceholderUtils.AstToString(processedQuery);

                // Restore the original raw SQL text for each placeholder token. We iterate by the
                // synthetic name (not the original token) so we pair the *same* tuple the SQL
                // rewriter saw — preserving which occurrence corresponds to which #name#. The
                // alphanumeric name survived the transformer verbatim; the tokens (`%`, `#`, ...)
                // did not, which is exactly what made the round-trip unreliable.
                for (int i = 0; i < placeholderMapping.Count; i++)
                {
                    // This assumes the i-th token was replaced by this name. The VAR suffix stops
                    // index 1 from matching inside index 10, because SCPLACEHOLDER1VAR is not a
                    // substring of SCPLACEHOLDER10VAR.
                    var syntheticName = $"SCPLACEHOLDER{i}VAR";
                    // Matching ignores case, so a placeholder whose case was changed is still
                    // replaced with the original token text.
                    restored = restored.Replace(syntheticName, placeholderMapping[i].Item1,
                        StringComparison.OrdinalIgnoreCase);
                }

                // Surrounding whitespace and trailing semicolons are removed, so "SELECT 1;\n"
                // becomes "SELECT 1".
                return (restored.Trim().TrimEnd(';'), pendingEwis);
            }
            catch (Exception ex)
            {
                pendingEwis.Add(new PendingEwi(DbtMappingIssues.SqlProcessingFailedEmbedded, new object[] { $"{dialect} ({ownerDescription})" }));
                context.Logger.LogError(ex,
                    "Dialect-aware SQL processing failed for {OwnerDescription} (dialect {Dialect}); keeping raw SQL",
                    ownerDescription, dialect);
                // On failure the caller gets the untouched raw SQL, original tokens included,
                // together with the failure EWI.
                return (rawSql!, pendingEwis);
            }
        }

        /// <summary>
        /// Walks the upstream chain starting from <paramref name="node"/> until it reaches a
        /// <see cref="Source"/> node (carries dialect) or hits the start. Returns
        /// <see cref="SourceLanguage.Snowflake"/> when no Source dialect is found.
        /// </summary>
        public static SourceLanguage DetermineUpstreamSourceDialect(
            Transformation node,
            IInfPcEtlIrToSnowflakeContext context)
        {
            // Tracking visited Ids stops the walk from looping on cycles and from revisiting a
            // node reachable by more than one path.
            var visited = new HashSet<string>();
            // This is a stack, so the search is depth-first: the predecessor pushed last is
            // explored first, and the first Source reached decides the dialect even when other
            // branches lead to Sources of a different dialect.
            var queue = new Stack<Transformation>();
            queue.Push(node);

            while (queue.Count > 0)
            {
                var current = queue.Pop();
                // Null nodes and already-visited Ids are skipped without looking up their
                // predecessors.
                if (current == null || !visited.Add(current.Id))
                {
                    continue;
                }

                if (current is Source source)
                {
                    return source.Dialect;
                }

                // Predecessors are found by scanning every pipeline edge for one whose target has
                // the current Id, so each visited node costs a full pass over the edges.
                foreach (var predecessor in context.DagPipeline.Edges
                    .Where(e => e.To?.Element?.Id == current.Id)
                    .Select(e => e.From?.Element)
                    .Where(n => n != null))
                {
                    queue.Push(predecessor!);
                }
            }

            // When no Source is reachable the result is Snowflake, which makes both translate
            // methods skip the dialect transformation.
            return SourceLanguage.Snowflake;
        }

        private static (AstSourceBuilder Script, IEnumerable<(IssueName Ewi, object[] Args)> PendingEwis) TransformWithDialect(
            string templateSql,
            SourceLanguage dialect,
            IInfPcEtlIrToSnowflakeContext context,
            Dictionary<string, string> placeholderMapping,
            bool outerJoinsToOnlyAnsiSyntax = false,
            IReadOnlyDictionary<string, SqlType>? knownLobColumnTypes = null)
        {
            // The overload with the LOB column types is called only when such types are supplied;
            // otherwise the shorter overload is used.
            return knownLobColumnTypes == null
                ? context.SqlProcessor.TransformSqlQuery(templateSql, context.CurrentFileName, dialect, null, null, placeholderMapping, outerJoinsToOnlyAnsiSyntax)
                : context.SqlProcessor.TransformSqlQuery(templateSql, context.CurrentFileName, dialect, null, null, placeholderMapping, outerJoinsToOnlyAnsiSyntax, knownLobColumnTypes);
        }
    }
}
