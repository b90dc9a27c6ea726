using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;

namespace Miberia.Snow.PowerBIRepointing
{
    public class SuffixRenameUpdater
    {
        private readonly PbiConnectorReaderHelper connectorReaderHelper = PbiConnectorReaderHelper.Instance;

        private static readonly Lazy<SuffixRenameUpdater> LazyInstance =
            new Lazy<SuffixRenameUpdater>(() => new SuffixRenameUpdater());

        public static SuffixRenameUpdater Instance => LazyInstance.Value;

        /// <summary>
        /// Cross-references Snowflake-generated column names in a SqlHelpers suffix against the actual
        /// MApplyIfNoResult-formatted SQL so &quot;Rename To&quot; columns survive Import Mode table
        /// scans. For example, the Statistics connector reports
        /// <c>DATE({ fn CONVERT(...) }) as "DATE"</c> while the migrated SQL no-results branch emits
        /// <c>CCSCAT_TEMP_LOCAL."DATE"</c> — this method substitutes the migrated expression.
        ///
        /// The migrated column expressions are obtained through
        /// <see cref="ExtractMigratedSqlColumnExpressions"/>: an AST-based path with a
        /// text-parsing fallback for simple SELECTs.
        /// </summary>
        public string UpdateSuffixRenameOldNames(string suffix, PbiRepointingContext context)
        {
            if (string.IsNullOrEmpty(suffix) || string.IsNullOrEmpty(context.CurrentMigratedSqlQuery))
            {
                return suffix;
            }

            // Positional correlation is skipped for set-operator or wildcard projections because
            // the suffix's columns cannot be aligned one-to-one with explicit SELECT items.
            if (IsUnsafeForSuffixRenameCorrelation(PbiConnectorReaderHelper.StripMLanguageQuoting(context.CurrentMigratedSqlQuery)))
            {
                return suffix;
            }

            var renamePairs = connectorReaderHelper.ExtractRenamePairsWithPositionsFromSuffix(suffix);
            if (renamePairs.Count == 0)
            {
                return suffix;
            }

            // Expressions are computed from the M-quoted query; the AST tier may be skipped when
            // context.SqlQueryParser is null.
            var migratedExpressions = ExtractMigratedSqlColumnExpressions(context.CurrentMigratedSqlQuery, context.SqlQueryParser);
            if (migratedExpressions.Count == 0)
            {
                return suffix;
            }

            // Skip rename pairs where the "from" name was created by an M-apply custom column
            // (e.g. replace/concatenate). These must not be treated as old SQL source names.
            var mCreatedColumnNames = MCreatedColumnCollector.Collect(suffix, renamePairs);

            // Replacements hold suffix character offsets from
            // ExtractRenamePairsWithPositionsFromSuffix, so the suffix must not change between
            // extraction and ApplyReplacements.
            var replacements = ComputeReplacements(renamePairs, migratedExpressions, mCreatedColumnNames);
            if (replacements.Count == 0)
            {
                return suffix;
            }

            return ApplyReplacements(suffix, replacements);
        }

        /// <summary>
        /// Extracts the per-column migrated SQL expressions from the MApplyIfNoResult-formatted SQL,
        /// stripping the outer M-Language quoting before parsing.
        ///
        /// Uses a two-tier strategy:
        /// 1. <see cref="TryExtractViaAst"/> — delegate to Miberia.AnsiSql.AST via <see cref="ISqlQueryParser"/>.
        ///    Authoritative: handles CASE/ROW_NUMBER/nested functions/JSON paths that the
        ///    text heuristic mis-splits.
        /// 2. <see cref="ExtractViaTextParsing"/> — manual scan-based extraction. Handles simple
        ///    SELECTs and function calls where the AST traversal returns no columns (e.g.
        ///    Statistics.Date DATE({ fn CONVERT(...) })).
        /// </summary>
        public List<string> ExtractMigratedSqlColumnExpressions(
            string migratedSqlMFormatted,
            ISqlQueryParser? sqlQueryParser)
        {
            var rawSql = PbiConnectorReaderHelper.StripMLanguageQuoting(migratedSqlMFormatted);
            if (string.IsNullOrWhiteSpace(rawSql))
            {
                return new List<string>();
            }

            // Tier 1: AST-based extraction
            if (sqlQueryParser != null)
            {
                var astResult = TryExtractViaAst(rawSql, sqlQueryParser);
                if (astResult.Count > 0)
                {
                    return astResult;
                }
            }

            // Tier 2: Fallback to text parsing when AST extraction fails
            // (e.g., function calls like DATE({ fn CONVERT(...) })).
            // This handles cases where the parser cannot navigate the nested structure
            // of scalar functions, but the text-based approach can.
            return ExtractViaTextParsing(rawSql);
        }

        /// <summary>
        /// Primary extraction path: parse migratedSql via <see cref="ISqlQueryParser"/> and
        /// walk the AST for the outermost SELECT's projected columns. Returns one unquoted,
        /// uppercased expression text per top-level column, or empty on parse failure or when
        /// no columns can be extracted (e.g., function calls the parser cannot navigate).
        /// Callers should fall back to text-based extraction when this returns empty.
        /// </summary>
        private List<string> TryExtractViaAst(string rawSql, ISqlQueryParser sqlQueryParser)
        {
            try
            {
                var parseResult = sqlQueryParser.ParseQuery(
                    SourceLanguage.Snowflake,
                    "suffix_rename.sql",
                    rawSql);

                if (parseResult?.Root == null)
                {
                    return new List<string>();
                }

                var selectStatement = ExtractSelectStatementFromAst(parseResult.Root);
                if (selectStatement?.SelectBody?.Columns == null || selectStatement.SelectBody.Columns.Count == 0)
                {
                    return new List<string>();
                }

                var result = new List<string>();
                foreach (var columnExpr in selectStatement.SelectBody.Columns)
                {
                    var columnText = ExtractColumnExpressionText(columnExpr);
                    if (string.IsNullOrEmpty(columnText))
                    {
                        // One unreadable column empties the whole result so the caller falls back
                        // to text parsing; a partial list would shift positional pairing.
                        return new List<string>();
                    }

                    result.Add(columnText);
                }

                return result;
            }
            catch (Exception)
            {
                return new List<string>();
            }
        }

        private SqlSelect? ExtractSelectStatementFromAst(object? root)
        {
            if (root is SqlSelect directSelect)
            {
                return directSelect;
            }

            // Handle Snowflake script units
            if (root is IScriptUnit scriptUnit)
            {
                return ExtractFromScriptUnit(scriptUnit);
            }

            // Handle generic compounds
            if (root is ICompound compoundNode)
            {
                // Direct children are searched before all descendants, so the outermost SELECT is
                // preferred over nested subqueries.
                return compoundNode.Children(false)
                    .OfType<SqlSelect>()
                    .FirstOrDefault()
                    ?? compoundNode.DescendentCompounds(false)
                        .OfType<SqlSelect>()
                        .FirstOrDefault();
            }

            return null;
        }

        private SqlSelect? ExtractFromScriptUnit(IScriptUnit scriptUnit)
        {
            foreach (var statement in scriptUnit.GetStatements())
            {
                // The first statement yielding a SELECT wins; later statements in the script are
                // ignored.
                var candidate = statement switch
                {
                    SqlSelect directSelect => directSelect,
                    IScriptStatWithTermination stmtWithTerm => stmtWithTerm.GetStat() switch
                    {
                        SqlSelect sel => sel,
                        ICompound compound => compound.DescendentCompounds(false)
                            .OfType<SqlSelect>()
                            .FirstOrDefault(),
                        _ => null
                    },
                    _ => null
                };

                if (candidate != null)
                {
                    return candidate;
                }
            }

            return null;
        }

        private string? ExtractColumnExpressionText(SqlExpr columnExpr)
        {
            // Handle "expr AS alias" — alias names were already extracted by the regex;
            // we want the underlying expression so the replacement matches what Statistics sees.
            if (columnExpr is SqlExprAlias aliasExpr && aliasExpr.Alias.HasValue)
            {
                // For aliased columns the alias name, not the underlying expression, is returned,
                // quotes stripped and uppercased.
                return StripIdentifierQuoting(aliasExpr.Alias.Value.Name.GetName() ?? string.Empty).ToUpperInvariant();
            }

            // Bare column reference: `"DATE"` or `NAME`
            if (columnExpr is SqlSingleNameExpr singleName)
            {
                var nameText = singleName.Name.Text;
                return nameText?.ToUpperInvariant() ?? string.Empty;
            }

            // Qualified name: `table."column"` -> extract just the column (last segment)
            if (columnExpr is SqlQualifiedNameExpr qualifiedName)
            {
                // For a name such as T."COL" the last dot segment is used; a dot inside a quoted
                // column name would split it as well.
                var fullName = qualifiedName.GetName();
                var segments = fullName?.Split('.');
                if (segments == null || segments.Length == 0)
                {
                    return string.Empty;
                }
                var columnSegment = segments[segments.Length - 1];
                return StripIdentifierQuoting(columnSegment).ToUpperInvariant();
            }

            // For function calls like DATE({ fn CONVERT(...) }) the AST traversal will not recover
            // the structure cleanly; caller falls back to text-based parsing.
            return string.Empty;
        }

        /// <summary>
        /// Text-parsing fallback: finds top-level commas in
        /// <c>SELECT expr1 [AS alias], expr2 [AS alias2] FROM ...</c>
        /// and returns the expression for each top-level comma split.
        /// Used when the AST-based extraction path fails to recover columns
        /// (e.g., function calls like DATE({ fn CONVERT(...) })).
        /// </summary>
        internal List<string> ExtractViaTextParsing(string rawSql)
        {
            var results = new List<string>();

            // Locate the SELECT keyword (case-insensitive)
            int selectIdx = rawSql.IndexOf("SELECT", StringComparison.OrdinalIgnoreCase);
            if (selectIdx < 0)
            {
                return results;
            }

            // Skip over the SELECT keyword itself
            int afterSelect = selectIdx + "SELECT".Length;
            // Advance past a single whitespace character
            if (afterSelect < rawSql.Length && char.IsWhiteSpace(rawSql[afterSelect]))
            {
                afterSelect++;
            }

            // Find the top-level FROM that terminates the column list, so commas inside it are ignored.
            int fromPos = connectorReaderHelper.FindTopLevelFrom(rawSql, afterSelect);
            // When no top-level FROM is found, the rest of the text after SELECT is taken as the
            // column list.
            string columnSegment = fromPos > afterSelect
                ? rawSql.Substring(afterSelect, fromPos - afterSelect).Trim()
                : rawSql.Substring(afterSelect).Trim();

            foreach (var segment in connectorReaderHelper.SplitByTopLevelCommas(columnSegment))
            {
                var trimmed = segment.Trim();
                var expression = StripTrailingAlias(trimmed);
                if (!string.IsNullOrEmpty(expression))
                {
                    // Unlike ExtractSelectColumnExpressions, the text tier uppercases results so
                    // they compare like the AST tier's output.
                    results.Add(expression.ToUpperInvariant());
                }
            }

            return results;
        }

        /// <summary>
        /// Returns the SELECT-list expressions (without their AS aliases) of the M-formatted SQL,
        /// or an empty list for SELECT * and set-operator queries.
        /// </summary>
        public List<string> ExtractSelectColumnExpressions(string sqlMFormatted)
        {
            var results = new List<string>();

            if (string.IsNullOrEmpty(sqlMFormatted))
            {
                return results;
            }

            var rawSql = PbiConnectorReaderHelper.StripMLanguageQuoting(sqlMFormatted);

            // No column expressions for SELECT * or set-operator queries.
            if (string.IsNullOrWhiteSpace(rawSql) || IsSelectStar(rawSql) || HasTopLevelSetOperator(rawSql))
            {
                return results;
            }

            int selectIdx = rawSql.IndexOf("SELECT", StringComparison.OrdinalIgnoreCase);
            if (selectIdx < 0)
            {
                return results;
            }

            int afterSelect = selectIdx + "SELECT".Length;
            if (afterSelect < rawSql.Length && char.IsWhiteSpace(rawSql[afterSelect]))
            {
                afterSelect++;
            }

            // Find the top-level FROM that terminates the column list, so commas inside it are ignored.
            int fromPos = connectorReaderHelper.FindTopLevelFrom(rawSql, afterSelect);
            string columnSegment = fromPos > afterSelect
                ? rawSql.Substring(afterSelect, fromPos - afterSelect).Trim()
                : rawSql.Substring(afterSelect).Trim();

            foreach (var segment in connectorReaderHelper.SplitByTopLevelCommas(columnSegment))
            {
                var trimmed = segment.Trim();
                var expression = StripTrailingAlias(trimmed);
                if (!string.IsNullOrEmpty(expression))
                {
                    results.Add(expression);
                }
            }

            return results;
        }

        private string StripTrailingAlias(string segment)
        {
            // Find a top-level " AS " (depth 0)
            int asIdx = connectorReaderHelper.FindTopLevelAsKeyword(segment);
            // An index of 0 is treated as no alias, so a segment starting with AS is kept whole.
            if (asIdx > 0)
            {
                return segment.Substring(0, asIdx).TrimEnd();
            }

            return segment;
        }

        private List<(int, int, string)> ComputeReplacements(
            List<(string oldName, string newName, int renameStart, int renameEnd)> renamePairs, 
            List<string> migratedExpressions,
            HashSet<string> mCreatedColumnNames)
        {
            // Build a set of migrated expressions that already appear verbatim as old names,
            // so we can skip function expressions whose expression text was already matched to
            // a rename pair (by case-insensitive string matching) and avoid double-mapping them.
            var migratedExpressionSet = new HashSet<string>(migratedExpressions, StringComparer.OrdinalIgnoreCase);

            // Find rename pairs where the "from" name is a function call (Snowflake-side output name).
            // Two categories are skipped:
            //   1. mCreatedColumnNames: columns created by M apply steps (replace, concatenate, etc.)
            //      — these are not direct SQL source expressions and already have correct refs.
            //   2. Function-like expressions that were already paired by case-insensitive string matching.
            var functionOldNames = new List<(string oldName, string newName, int renameStart, int renameEnd)>();
            foreach (var p in renamePairs)
            {
                // Only function-like old names with no verbatim migrated counterpart are
                // candidates for replacement; order follows the rename pairs' order in the suffix.
                if(!migratedExpressionSet.Contains(p.oldName) &&
                   !mCreatedColumnNames.Contains(p.oldName) &&
                   IsFunctionLikeExpression(p.oldName))
                    functionOldNames.Add(p);
            }

            if (functionOldNames.Count == 0)
            {
                return new List<(int, int, string)>();
            }

            // Remove migrated expressions already matched by a rename pair (case-insensitive match),
            // to prevent those expressions from being consumed again by the positional fallback
            // and to avoid double-mapping both the function name and its equivalent column name.
            // Also remove any SELECT * / *.* wildcard expressions — these are not positionally
            // meaningful and should not pollute the expression list, which would cause index
            // mismatches and incorrectly replace the first explicit column expression with *.
            var matchedOldNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var p in renamePairs)
            {
                // Rename pairs from M-apply columns (e.g. ConcatenateKeyFields) have no direct
                // SQL source expression — skip them entirely.
                if (mCreatedColumnNames.Contains(p.oldName))
                    continue;

                // Plain identifiers count as already matched even when no migrated expression
                // equals them, so they never take a positional slot.
                if (!IsFunctionLikeExpression(p.oldName) || migratedExpressionSet.Contains(p.oldName))
                {
                    matchedOldNames.Add(p.oldName);
                }
            }

            // An expression is dropped when any rename pair's old name equals it, including
            // M-created names, so it cannot be paired a second time by position.
            var remainingExpressions = migratedExpressions
                .Where(expr => !matchedOldNames.Contains(expr))
                .Where(expr => !renamePairs.Any(p => p.oldName.Equals(expr, StringComparison.OrdinalIgnoreCase)))
                .Where(expr => !IsWildcardExpression(expr))
                .ToList();

            // Pair unmatched function names with unmatched migrated expressions positionally
            var replacements = new List<(int Start, int End, string NewName)>();
            // Pairing is purely positional: the i-th unmatched function-like old name is paired
            // with the i-th remaining migrated expression. Extra names or extra expressions on
            // either side are left unreplaced.
            int pairCount = Math.Min(functionOldNames.Count, remainingExpressions.Count);
            for (int i = 0; i < pairCount; i++)
            {
                var rename = functionOldNames[i];
                var migratedExpr = remainingExpressions[i];

                replacements.Add((
                    Start: rename.renameStart,
                    End: rename.renameEnd,
                    NewName: migratedExpr
                ));
            }

            return replacements;
        }

        /// <summary>
        /// Determines whether a column name contains a function/expression operator
        /// and cannot be safely passed as an SQL identifier.
        /// </summary>
        public static bool IsFunctionLikeExpression(string columnName)
        {
            if (string.IsNullOrEmpty(columnName)) return false;

            // Complete SQL identifiers must not be mistaken for expressions merely because
            // they contain spaces, underscores or dots. This is especially important for
            // quoted names like "CHANNEL GROUPING LEVEL 5" and fully qualified names like
            // "ANALYTICS"."ECONOMICS"."CHANNEL GROUPING LEVEL 5".
            if (IsSingleQuotedIdentifier(columnName))
            {
                return false;
            }
            if (IsWildcardExpression(columnName))
            {
                return false;
            }
            if (IsQualifiedIdentifier(columnName))
            {
                return false;
            }

            // Explicit keywords that definitely indicate functions, casts, or complex expressions
            var words = columnName.Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries);
            // AS or CAST as separate words marks an expression even when every character is
            // identifier-legal.
            if (words.Any(w => w.Equals("AS", StringComparison.OrdinalIgnoreCase) ||
                               w.Equals("CAST", StringComparison.OrdinalIgnoreCase)))
            {
                return true;
            }

            // Otherwise check for any non-identifier characters (e.g. (), {}, etc.)
            // Allow letters, numbers, underscores, dots (for qualified names like schema.col or table.col), and spaces.
            foreach (var c in columnName)
            {
                // Letters, digits, whitespace, underscore, dot, dollar and hash are
                // identifier-legal; any other character such as a parenthesis or brace marks an
                // expression.
                if (!char.IsWhiteSpace(c) && !char.IsLetterOrDigit(c) && c != '_' && c != '.' && c != '$' && c != '#') return true;
            }

            return false;
        }

        private static bool IsSingleQuotedIdentifier(string value)
        {
            var trimmed = value.Trim();
            if (trimmed.Length < 2) return false;

            // A doubled quote inside the name is an escaped quote; a lone inner quote means the
            // text holds more than one quoted part, e.g. "A"."B".
            if (trimmed[0] == '"' && trimmed[^1] == '"')
            {
                for (int i = 1; i < trimmed.Length - 1; i++)
                {
                    if (trimmed[i] != '"') continue;
                    if (i + 1 < trimmed.Length - 1 && trimmed[i + 1] == '"') i++;
                    else return false;
                }
                return true;
            }

            // Bracketed names qualify only with exactly one opening and one closing bracket at the
            // ends.
            return trimmed[0] == '[' && trimmed[^1] == ']' &&
                   trimmed.IndexOf('[', 1) == -1 &&
                   trimmed.IndexOf(']', 0, trimmed.Length - 1) == -1;
        }

        private static bool IsQualifiedIdentifier(string value)
        {
            var trimmed = value.Trim();
            if (trimmed.Length < 3) return false;

            int index = 0;
            int partCount = 0;
            while (index < trimmed.Length)
            {
                if (!TryConsumeIdentifierPart(trimmed, ref index)) return false;
                partCount++;
                // At least two parts are required, so "A.B" qualifies but a lone bare word does
                // not.
                if (index == trimmed.Length) return partCount >= 2;
                if (trimmed[index] != '.') return false;
                index++;
            }

            return false;
        }

        private static bool TryConsumeIdentifierPart(string value, ref int index)
        {
            if (index >= value.Length) return false;

            if (value[index] == '"' || value[index] == '[')
            {
                // Quoted parts are measured by IsQuotedPrefix, so a dot inside "A.B" does not
                // split the part.
                if (!IsQuotedPrefix(value[index..], out var consumed)) return false;
                index += consumed;
                return true;
            }

            var start = index;
            while (index < value.Length &&
                   (char.IsLetterOrDigit(value[index]) || value[index] == '_' || value[index] == '$' || value[index] == '#'))
            {
                index++;
            }

            return index > start;
        }

        private static bool IsQuotedPrefix(string value, out int consumed)
        {
            consumed = 0;
            if (value.Length < 2) return false;

            if (value[0] == '"')
            {
                for (int i = 1; i < value.Length; i++)
                {
                    if (value[i] != '"') continue;
                    if (i + 1 < value.Length && value[i + 1] == '"') i++;
                    else
                    {
                        consumed = i + 1;
                        // An empty quoted name "" still counts (consumed is 2).
                        return consumed >= 2;
                    }
                }
                return false;
            }

            if (value[0] == '[')
            {
                var close = value.IndexOf(']', 1);
                if (close < 1) return false;
                consumed = close + 1;
                return true;
            }

            return false;
        }

        private static string StripIdentifierQuoting(string name)
        {
            if (name.Length >= 2)
            {
                if (name[0] == '"' && name[^1] == '"')
                    return name[1..^1];
                if (name[0] == '[' && name[^1] == ']')
                    return name[1..^1];
            }
            return name;
        }

        private string ApplyReplacements(string suffix, List<(int Start, int End, string NewName)> replacements)
        {
            var sb = new StringBuilder(suffix);
            // Replacements are applied from the highest start offset down so earlier offsets stay
            // valid; applying them in ascending order would shift every later position by the
            // length difference.
            foreach (var r in replacements.OrderByDescending(r => r.Start))
            {
                // The new name is written as a quoted identifier, doubling embedded quotes, e.g.
                // A"B becomes "A""B".
                var escaped = r.NewName.Replace("\"", "\"\"");
                var replacementText = "\"" + escaped + "\"";
                sb.Remove(r.Start, r.End - r.Start);
                sb.Insert(r.Start, replacementText);
            }
            return sb.ToString();
        }

        /// <summary>
        /// For every SELECT-list segment that is a function call (has no top-level AS alias),
        /// appends ` AS "_CN"` (N is the 1-based index among function columns, in left-to-right
        /// order) whenever the segment is <see cref="IsFunctionLikeExpression"/>. Segments that
        /// already carry an alias (top-level AS or implicit trailing alias) are left unchanged.
        ///
        /// SELECT * / *.* queries are skipped entirely — wildcard projections have no
        /// explicit columns to alias. Set-operator SELECTs (UNION / INTERSECT / EXCEPT / MINUS)
        /// are skipped as well: applying aliases per branch would silently change the
        /// positional column names callers rely on.
        ///
        /// This mirrors the `_C1`, `_C2` … positional aliases so that Power BI Import Mode can
        /// always discover a concrete column name from the metadata probe.
        /// </summary>
        public string AddExplicitColumnAliases(
            string migratedSqlMFormatted,
            ISqlQueryParser? sqlQueryParser = null,
            ISet<int>? skipFunctionColumnIndices = null)
        {
            return AddExplicitColumnAliasesCore(
                migratedSqlMFormatted,
                sqlQueryParser,
                skipFunctionColumnIndices,
                generatedAliases: null);
        }

        /// <summary>
        /// Returns the positional aliases previously generated by
        /// <see cref="AddExplicitColumnAliases"/> for the same SQL. Callers can use this to
        /// distinguish connector-derived positional aliases from explicit output aliases like
        /// "RPT_ID", which must still be retargeted during Custom SQL rewriting.
        /// </summary>
        internal ISet<string> GetGeneratedPositionalAliases(
            string migratedSqlMFormatted,
            ISqlQueryParser? sqlQueryParser = null,
            ISet<int>? skipFunctionColumnIndices = null)
        {
            var aliases = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            AddExplicitColumnAliasesCore(
                migratedSqlMFormatted,
                sqlQueryParser,
                skipFunctionColumnIndices,
                aliases);
            // When nothing new was generated (e.g. the SQL already carries the aliases), existing
            // _CN aliases are read from the SQL instead.
            if (aliases.Count == 0)
            {
                CollectExistingPositionalAliases(migratedSqlMFormatted, aliases);
            }

            return aliases;
        }

        private void CollectExistingPositionalAliases(string migratedSqlMFormatted, ISet<string> aliases)
        {
            var rawSql = PbiConnectorReaderHelper.StripMLanguageQuoting(migratedSqlMFormatted);
            int selectIdx = rawSql.IndexOf("SELECT", StringComparison.OrdinalIgnoreCase);
            if (selectIdx < 0)
            {
                return;
            }

            int afterSelect = selectIdx + "SELECT".Length;
            int fromPos = connectorReaderHelper.FindTopLevelFrom(rawSql, afterSelect);
            var columnSegment = fromPos > afterSelect ? rawSql.Substring(afterSelect, fromPos - afterSelect) : rawSql.Substring(afterSelect);
            foreach (var segment in connectorReaderHelper.SplitByTopLevelCommas(columnSegment))
            {
                var asIdx = connectorReaderHelper.FindTopLevelAsKeyword(segment);
                if (asIdx < 0)
                {
                    continue;
                }

                // The 2 skips the AS keyword itself; FindTopLevelAsKeyword is assumed to return
                // the index of A.
                var alias = segment.Substring(asIdx + 2).Trim().Trim('"');
                // Only names of the form _C followed by digits, e.g. _C3, are collected; aliases
                // such as RPT_ID are left out.
                if (alias.Length > 2 &&
                    alias.StartsWith("_C", StringComparison.OrdinalIgnoreCase) &&
                    alias.Substring(2).All(char.IsDigit))
                {
                    aliases.Add(alias);
                }
            }
        }

        private string AddExplicitColumnAliasesCore(
            string migratedSqlMFormatted,
            ISqlQueryParser? sqlQueryParser,
            ISet<int>? skipFunctionColumnIndices,
            ISet<string>? generatedAliases)
        {
            if (string.IsNullOrEmpty(migratedSqlMFormatted))
            {
                return migratedSqlMFormatted;
            }

            // Concatenation expressions are left untouched: injecting `AS "_C1"` into such a
            // concatenation produces code that Power BI Desktop's parser rejects.
            if (connectorReaderHelper.IsConcatenationExpression(migratedSqlMFormatted))
            {
                return migratedSqlMFormatted;
            }

            var rawSql = PbiConnectorReaderHelper.StripMLanguageQuoting(migratedSqlMFormatted);

            if (string.IsNullOrWhiteSpace(rawSql))
            {
                return migratedSqlMFormatted;
            }

            // Set-operator queries are left unchanged.
            if (HasTopLevelSetOperator(rawSql))
            {
                return migratedSqlMFormatted;
            }

            int selectIdx = rawSql.IndexOf("SELECT", StringComparison.OrdinalIgnoreCase);
            if (selectIdx < 0)
            {
                return migratedSqlMFormatted;
            }

            int afterSelect = selectIdx + "SELECT".Length;
            if (afterSelect < rawSql.Length && char.IsWhiteSpace(rawSql[afterSelect])) afterSelect++;

            if (afterSelect >= rawSql.Length)
            {
                return migratedSqlMFormatted;
            }

            // Do not apply to SELECT * / SELECT *.*.
            var trailingText = rawSql.Substring(afterSelect).TrimStart();
            // Only a leading * is caught here; "SELECT a, t.*" still proceeds, and t.* is not
            // function-like, so it is left unaliased.
            if (trailingText.StartsWith("*"))
            {
                return migratedSqlMFormatted;
            }

            int fromPos = connectorReaderHelper.FindTopLevelFrom(rawSql, afterSelect);
            var columnSegment = fromPos > afterSelect ? rawSql.Substring(afterSelect, fromPos - afterSelect) : rawSql.Substring(afterSelect);

            var segments = connectorReaderHelper.SplitByTopLevelCommas(columnSegment);
            var astAliasFlags = TryGetAstAliasFlags(rawSql, sqlQueryParser);
            // AST flags are used only when the parser produced exactly one flag per text segment;
            // otherwise indices could refer to different columns.
            var useAstAliasFlags = astAliasFlags != null && astAliasFlags.Count == segments.Count;

            bool changed = false;
            var rebuiltSegments = new List<string>(segments.Count);
            var fnIdx = 0;
            for (var i = 0; i < segments.Count; i++)
            {
                var segment = segments[i];
                var trimmedSegment = segment.Trim();
                // Detection runs on the parser-safe form of the segment, but the original segment
                // text is what is written back.
                var sanitizedSegment = connectorReaderHelper.CreateParserSafeSql(trimmedSegment).Trim();

                var hasAlias = useAstAliasFlags ? astAliasFlags![i] : HasColumnAlias(sanitizedSegment);
                if (hasAlias || !IsFunctionLikeExpression(sanitizedSegment))
                {
                    rebuiltSegments.Add(segment);
                    continue;
                }

                // Numbering counts only function-like, unaliased columns, so in "SELECT a, f(x),
                // g(y)" the aliases are _C1 and _C2.
                var fnColumnIndex = fnIdx;
                fnIdx++;

                // Function columns whose index the caller asked to skip keep their original text;
                // the alias numbering still counts them.
                if (skipFunctionColumnIndices != null && skipFunctionColumnIndices.Contains(fnColumnIndex))
                {
                    rebuiltSegments.Add(segment);
                    continue;
                }

                var aliasName = $"_C{fnColumnIndex + 1}";

                var trimmedEnd = segment.TrimEnd();
                var trailing = segment.Substring(trimmedEnd.Length);
                // The alias is inserted before trailing whitespace so line breaks around commas
                // keep their layout.
                rebuiltSegments.Add($"{trimmedEnd} AS \"{aliasName}\"{trailing}");
                generatedAliases?.Add(aliasName);
                changed = true;
            }

            // The original M-formatted text is returned unchanged when nothing was aliased,
            // keeping its exact quoting.
            if (!changed)
            {
                return migratedSqlMFormatted;
            }

            var prefix = rawSql.Substring(0, afterSelect);
            var newColumnSegment = string.Join(",", rebuiltSegments);
            var rebuilt = new StringBuilder();
            rebuilt.Append(prefix);
            rebuilt.Append(newColumnSegment);
            // Without a top-level FROM, the rebuilt column list already reaches the end of the
            // SQL, so nothing more is appended.
            if (fromPos > afterSelect)
            {
                rebuilt.Append(rawSql.Substring(fromPos));
            }

            // The result is re-wrapped as an M string literal with embedded quotes doubled,
            // matching the form StripMLanguageQuoting accepts.
            var escaped = rebuilt.ToString().Replace("\"", "\"\"");
            return "\"" + escaped + "\"";
        }

        /// <summary>
        /// Returns true when the rename suffix cannot safely be correlated positionally with the
        /// migrated SQL output columns: either the query has a top-level set operator
        /// (UNION / INTERSECT / EXCEPT / MINUS), or its projection contains a wildcard.
        /// </summary>
        internal static bool IsUnsafeForSuffixRenameCorrelation(string rawSql)
        {
            return HasTopLevelSetOperator(rawSql) || HasWildcardProjection(rawSql);
        }

        /// <summary>
        /// Returns true when the top-level projection contains any wildcard expression:
        /// SELECT * / SELECT table.* / SELECT alias.*, including SELECT DISTINCT * and
        /// multiple comma-separated projections where only one item is a wildcard.
        /// </summary>
        internal static bool HasWildcardProjection(string rawSql)
        {
            if (IsSelectStar(rawSql))
            {
                return true;
            }

            if (string.IsNullOrWhiteSpace(rawSql))
            {
                return false;
            }

            int selectIdx = rawSql.IndexOf("SELECT", StringComparison.OrdinalIgnoreCase);
            if (selectIdx < 0)
            {
                return false;
            }

            int afterSelect = selectIdx + "SELECT".Length;
            if (afterSelect < rawSql.Length && char.IsWhiteSpace(rawSql[afterSelect]))
            {
                afterSelect++;
            }

            // Static members reach the helper through the singleton instance because it is an
            // instance field.
            int fromPos = Instance.connectorReaderHelper.FindTopLevelFrom(rawSql, afterSelect);
            var columnSegment = fromPos > afterSelect
                ? rawSql.Substring(afterSelect, fromPos - afterSelect)
                : rawSql.Substring(afterSelect);

            foreach (var segment in Instance.connectorReaderHelper.SplitByTopLevelCommas(columnSegment))
            {
                if (IsWildcardExpression(segment.Trim()))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool IsWildcardExpression(string expression)
        {
            if (string.IsNullOrEmpty(expression))
            {
                return false;
            }

            var trimmed = expression.Trim();
            if (IsWildcardToken(trimmed))
            {
                return true;
            }

            // DISTINCT modifier produces "DISTINCT *" or "DISTINCT table.*" within a single
            // top-level comma segment, so also check the first whitespace-delimited token.
            var distinctSplit = trimmed.Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries);
            var firstToken = distinctSplit.FirstOrDefault();
            return firstToken != null && IsWildcardToken(firstToken);
        }

        private static bool IsWildcardToken(string token)
        {
            return token == "*" ||
                   token.EndsWith(".*", StringComparison.Ordinal) ||
                   token.Equals("\"*\"", StringComparison.Ordinal);
        }

        /// <summary>Returns true for "SELECT * ..." or "SELECT *.* ..." queries.</summary>
        public static bool IsSelectStar(string rawSql)
        {
            if (string.IsNullOrWhiteSpace(rawSql)) return false;
            int selectIdx = rawSql.IndexOf("SELECT", StringComparison.OrdinalIgnoreCase);
            if (selectIdx < 0) return false;
            int afterSelect = selectIdx + "SELECT".Length;
            if (afterSelect < rawSql.Length && char.IsWhiteSpace(rawSql[afterSelect])) afterSelect++;
            // Text ending right after SELECT counts as a wildcard query.
            return afterSelect >= rawSql.Length ||
                   rawSql.Substring(afterSelect).TrimStart().StartsWith("*");
        }

        public static bool HasTopLevelSetOperator(string rawSql)
        {
            if (string.IsNullOrEmpty(rawSql))
            {
                return false;
            }

            var keywords = new[] { "UNION", "INTERSECT", "EXCEPT", "MINUS" };
            int depth = 0;
            bool inSingleQuote = false;
            char previous = '\0';

            for (int i = 0; i < rawSql.Length; i++)
            {
                var current = rawSql[i];
                // A quote preceded by a backslash does not toggle string state; doubled '' toggles
                // twice and stays balanced.
                if (current == '\'' && previous != '\\')
                {
                    inSingleQuote = !inSingleQuote;
                    previous = current;
                    continue;
                }

                if (!inSingleQuote)
                {
                    if (current == '(')
                    {
                        depth++;
                    }
                    else if (current == ')')
                    {
                        depth--;
                    }
                    else if (depth == 0 && (i == 0 || char.IsWhiteSpace(previous)))
                    {
                        foreach (var keyword in keywords)
                        {
                            if (i + keyword.Length > rawSql.Length ||
                                string.Compare(rawSql, i, keyword, 0, keyword.Length, StringComparison.OrdinalIgnoreCase) != 0)
                            {
                                continue;
                            }

                            if (i + keyword.Length == rawSql.Length || char.IsWhiteSpace(rawSql[i + keyword.Length]))
                            {
                                return true;
                            }
                        }
                    }
                }

                previous = current;
            }

            return false;
        }

        /// <summary>
        /// Uses the parser to produce per-column alias flags matching the raw-text segment order.
        /// Returns null when the parser is unavailable or the AST shape is not recognised as
        /// having top-level output columns, in which case the caller falls back to the
        /// text-based heuristic.
        /// </summary>
        private List<bool>? TryGetAstAliasFlags(string rawSql, ISqlQueryParser? sqlQueryParser)
        {
            if (sqlQueryParser == null)
            {
                return null;
            }

            try
            {
                var sqlForParse = connectorReaderHelper.CreateParserSafeSql(rawSql);
                var parseResult = sqlQueryParser.ParseQuery(
                    SourceLanguage.Snowflake,
                    "add_aliases.sql",
                    sqlForParse);

                if (parseResult?.Root == null)
                {
                    return null;
                }

                var selectStatement = ExtractSelectStatementFromAst(parseResult.Root);
                if (selectStatement?.SelectBody?.Columns == null || selectStatement.SelectBody.Columns.Count == 0)
                {
                    return null;
                }

                var flags = new List<bool>(selectStatement.SelectBody.Columns.Count);
                foreach (var columnExpr in selectStatement.SelectBody.Columns)
                {
                    bool hasAlias = columnExpr is SqlExprAlias aliasExpr && aliasExpr.Alias.HasValue;
                    // Plain identifier / qualified-name columns behave like aliased columns:
                    // Snowflake returns a concrete column name, so no AS "_CN" is added to them.
                    flags.Add(hasAlias || IsPlainNameExpression(columnExpr));
                }

                return flags;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Checks whether a SELECT list segment already carries a column alias, either via the
        /// explicit <c>AS</c> keyword or as an implicit trailing alias
        /// (<c>expr alias</c>, including quoted <c>expr "Alias"</c>).
        /// </summary>
        private bool HasColumnAlias(string segment)
        {
            return connectorReaderHelper.FindTopLevelAsKeyword(segment) > 0 ||
                HasTrailingImplicitAlias(segment);
        }

        private static bool HasTrailingImplicitAlias(string segment)
        {
            if (!TryGetTrailingAliasToken(segment, out var tokenStart, out var token))
            {
                return false;
            }

            if (ImplicitAliasReservedWords.Contains(token))
            {
                return false;
            }

            // The token must be separated from the expression by whitespace; "f(x)y" or a token
            // starting the segment is not an implicit alias.
            if (tokenStart == 0 || !char.IsWhiteSpace(segment[tokenStart - 1]))
            {
                return false;
            }

            var beforeToken = segment.Substring(0, tokenStart).TrimEnd();
            if (beforeToken.Length == 0)
            {
                return false;
            }

            // A trailing operator or opening bracket means the token is an operand, e.g. "a + b"
            // or "x || y", not an alias.
            var previous = beforeToken[^1];
            if (previous == '.' || "+-*/%<>=|&^~,(.".Contains(previous))
            {
                return false;
            }

            // A preceding operator keyword makes the token an operand too, e.g. "a AND b" or "x IS
            // y".
            var previousWord = GetTrailingBareWord(beforeToken);
            return previousWord == null || !TrailingOperatorKeywords.Contains(previousWord);
        }

        private static bool TryGetTrailingAliasToken(string segment, out int tokenStart, out string token)
        {
            tokenStart = -1;
            token = string.Empty;

            int end = segment.Length - 1;
            while (end >= 0 && char.IsWhiteSpace(segment[end]))
            {
                end--;
            }

            if (end < 0)
            {
                return false;
            }

            if (segment[end] == '"')
            {
                tokenStart = FindQuotedIdentifierStart(segment, end, '"', '"');
            }
            else if (segment[end] == ']')
            {
                tokenStart = FindQuotedIdentifierStart(segment, end, '[', ']');
            }
            else
            {
                int i = end;
                while (i >= 0 &&
                       (char.IsLetterOrDigit(segment[i]) ||
                        segment[i] == '_' ||
                        segment[i] == '$' ||
                        segment[i] == '#'))
                {
                    i--;
                }

                tokenStart = i + 1;
                // A bare token must start with a letter or underscore, so numeric literals like
                // "1" or "3.5" are not taken as aliases.
                if (tokenStart > end || (!char.IsLetter(segment[tokenStart]) && segment[tokenStart] != '_'))
                {
                    return false;
                }
            }

            if (tokenStart < 0)
            {
                return false;
            }

            // The returned token has quotes or brackets stripped, so reserved-word checks see the
            // bare name; tokenStart still points at the opening quote.
            token = segment.Substring(tokenStart, end - tokenStart + 1).Trim('"', '[', ']');
            return token.Length > 0;
        }

        private static int FindQuotedIdentifierStart(string value, int end, char opening, char closing)
        {
            for (int i = end - 1; i >= 0; i--)
            {
                if (value[i] != opening)
                {
                    continue;
                }

                // For doubled-quote escaping ("" inside "..."), a pair of quotes is skipped as one
                // escaped character; for brackets the opening and closing characters differ, so no
                // escaping is checked.
                if (opening == closing && i > 0 && value[i - 1] == opening)
                {
                    i--;
                    continue;
                }

                return i;
            }

            return -1;
        }

        private static string? GetTrailingBareWord(string value)
        {
            int index = value.Length - 1;
            while (index >= 0 && char.IsWhiteSpace(value[index]))
            {
                index--;
            }

            if (index < 0 || !char.IsLetter(value[index]))
            {
                return null;
            }

            int wordStart = index;
            while (wordStart >= 0 && char.IsLetter(value[wordStart]))
            {
                wordStart--;
            }

            return value.Substring(wordStart + 1, index - wordStart);
        }

        private static readonly HashSet<string> ImplicitAliasReservedWords = new(StringComparer.OrdinalIgnoreCase)
        {
            "ALL", "AND", "AS", "ASC", "AT", "BETWEEN", "BY", "COLLATE", "DATE", "DESC", "ELSE", "END",
            "EXCEPT", "FALSE", "FOLLOWING", "FROM", "GROUP", "HAVING", "ILIKE", "IN", "INTERSECT", "INTERVAL",
            "IS", "LIKE", "LIMIT", "MINUS", "NOT", "NULL", "NULLS", "OFFSET", "ON", "OR", "ORDER", "OVER",
            "PARTITION", "PRECEDING", "QUALIFY", "RANGE", "ROWS", "THEN", "TIME", "TIMESTAMP", "TRUE",
            "UNBOUNDED", "UNION", "WHEN", "WHERE", "WINDOW", "WITH", "ZONE"
        };

        private static readonly HashSet<string> TrailingOperatorKeywords = new(StringComparer.OrdinalIgnoreCase)
        {
            "AND", "AS", "AT", "BETWEEN", "COLLATE", "ILIKE", "IN", "IS", "LIKE", "NOT", "OR", "WHEN"
        };

        private static bool IsPlainNameExpression(SqlExpr columnExpr)
        {
            var unwrapped = columnExpr is SqlExprAlias alias ? alias.Expr : columnExpr;
            // An alias wrapper is looked through, so "t.col AS x" is also plain.
            return unwrapped is SqlSingleNameExpr || unwrapped is SqlQualifiedNameExpr;
        }
    }
}
