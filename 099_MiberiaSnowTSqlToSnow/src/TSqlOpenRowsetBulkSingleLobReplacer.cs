/*
 * Replaces an OPENROWSET(BULK ...) call with a derived table that selects the first staged column
 * as BulkColumn from a stage path ending in the file's name. The call must carry one bare
 * SINGLE_CLOB or SINGLE_NCLOB option and a quoted, wildcard-free path. IsApplicable and NewNode
 * read the path the same way through GetSourcePath, which prefers the context's original node.
 * TryGetFileName both gates applicability and supplies the name that NewNode builds into the stage
 * reference. The new factor keeps the call's Options and gets a warning carrying the raw path and
 * an encoding hint.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using System;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlOpenRowsetBulkSingleLobReplacer : TSqlSingleReplaceAstDelegate<
        TSqlOpenRowsetBulkFunctionCall, SqlTableFactor, TSqlToSnowContext>
    {
        /// <summary>
        /// Accepts only dot-separated runs of letters, digits, underscores and hyphens, so
        /// "data.v2.txt" matches but "my file.txt" and an empty name do not.
        /// </summary>
        private static readonly Regex LiteralFileName =
            new Regex(@"^[A-Za-z0-9_\-]+(\.[A-Za-z0-9_\-]+)*$", RegexOptions.Compiled);

        private static readonly char[] PathSeparators = { '\\', '/' };

        private const string SingleClob = "SINGLE_CLOB";
        private const string SingleNclob = "SINGLE_NCLOB";
        private const string BulkColumn = "BulkColumn";
        private const string FirstStagedColumn = "$1";
        private const string PlaceholderStage = "@OPENROWSET_STAGE";
        private const string Utf16LeEncoding = "'UTF16LE'";
        private const string FileEncodingPlaceholder = "'<FILE_ENCODING>'";

        public override PriorityLevel SCPriority => PriorityLevel.Highly;

        protected override bool IsApplicable(TSqlOpenRowsetBulkFunctionCall node, TSqlToSnowContext context)
        {
            return HasSingleLobOptionOnly(node)
                && TryGetFileName(GetSourcePath(node, context), out _);
        }

        protected override SqlTableFactor NewNode(TSqlOpenRowsetBulkFunctionCall node, TSqlToSnowContext ctx)
        {
            var path = GetSourcePath(node, ctx);
            // The result is ignored because IsApplicable already required this same path to
            // succeed.
            TryGetFileName(path, out var fileName);

            // For a path 'C:\in\data.txt' the stage reference becomes @OPENROWSET_STAGE/data.txt.
            var stage = Sf.StageTableFactor(
                Sf.AtName(Sql.Ident($"{PlaceholderStage}/{fileName}")));
            var projection = Sql.ExprAlias(Sql.SingleNameExpr(FirstStagedColumn), Sql.AsClause(Sql.SimpleName(BulkColumn)));
            var from = Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(stage));
            var select = Sql.Select(Sql.SelectBody(null, Sequence.Create<SqlExpr, SqlComma>(projection), Sequence.Create<SqlSelectBodyClause>(from)));
            var subQuery = Sql.SubQuery(select);

            var factor = Sql.DerivedTableFactor(subQuery, node.Options);
            EwiProcessor.AddEwiDecoration(
                factor,
                ctx,
                IssueName.OpenRowsetBulkSingleLob,
                CommentPos.Right,
                path.GetLiteral(LiteralFormat.Raw),
                GetStageEncoding(node));
            return factor;
        }

        private static SqlLiteralExpr GetSourcePath(TSqlOpenRowsetBulkFunctionCall node, TSqlToSnowContext ctx)
        {
            // Prefer the path of the original source node when available.
            if (ctx.OriginalNode is TSqlOpenRowsetBulkFunctionCall original)
            {
                return original.Path;
            }

            return node.Path;
        }

        private static string GetStageEncoding(TSqlOpenRowsetBulkFunctionCall node)
        {
            // Indexing [0] relies on HasSingleLobOptionOnly having required exactly one option;
            // SINGLE_CLOB falls to the encoding placeholder.
            return node.BulkOptions[0].Key.Equals(SingleNclob, StringComparison.OrdinalIgnoreCase)
                ? Utf16LeEncoding
                : FileEncodingPlaceholder;
        }

        private static bool HasSingleLobOptionOnly(TSqlOpenRowsetBulkFunctionCall node)
        {
            if (node.BulkOptions.Count != 1)
            {
                return false;
            }

            var option = node.BulkOptions[0];
            // An option written with "=" or a value is rejected, so only the bare keyword form
            // qualifies.
            if (option.Equal.HasValue || option.Value.HasValue)
            {
                return false;
            }

            return option.Key.Equals(SingleClob, StringComparison.OrdinalIgnoreCase)
                || option.Key.Equals(SingleNclob, StringComparison.OrdinalIgnoreCase);
        }

        private static bool TryGetFileName(SqlLiteralExpr path, out string fileName)
        {
            fileName = string.Empty;
            var literal = path.GetLiteral(LiteralFormat.Raw);
            // The raw literal must begin and end with a single quote and hold at least those two
            // characters.
            if (literal.Length < 2 || literal[0] != '\'' || literal[^1] != '\'')
            {
                return false;
            }

            var value = path.GetLiteral();
            // LastIndexOfAny returns -1 with no separator, so the whole value is the name;
            // 'C:\in\data.txt' gives "data.txt", and a trailing separator gives an empty name that
            // the regex rejects.
            var name = value[(value.LastIndexOfAny(PathSeparators) + 1)..];
            // Wildcards are checked over the whole value, so a pattern such as 'C:\dir*\a.txt' is
            // rejected even though its last segment is valid.
            if (!LiteralFileName.IsMatch(name) || value.Contains('*') || value.Contains('?'))
            {
                return false;
            }

            fileName = name;
            return true;
        }
    }
}
