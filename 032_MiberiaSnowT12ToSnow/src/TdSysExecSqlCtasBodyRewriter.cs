/*
 * Carries facts about a CREATE TABLE ... AS statement inside a SYSEXECSQL call over to the rewrite
 * of the string-built SQL text of that call. CaptureSourceCtas reads the parsed source and records
 * whether it ended in WITH NO DATA and whether the destination or source table names end in _bkp.
 * The context's CurrentSysExecSqlCtasMetadata holds this record: MarkPrimaryIndexRemoved updates
 * it, and ClearPendingMetadata resets it. RewriteResolvedBody walks the concatenated body
 * expression and rewrites its string literals using those flags. It also collects host parameter
 * names and stores the chosen one back into the same metadata as RuntimeObjectName.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Immutable; every change is a with-copy that is assigned back to the context.
    /// </summary>
    public sealed record TdSysExecSqlCtasMetadata(
        string? RuntimeObjectName,
        bool HadWithNoData,
        bool HadDestinationBackupSuffix,
        bool HadSourceBackupSuffix,
        bool RemovedNonUniquePrimaryIndex);

    /// <summary>
    /// Final SQLEM body rewrites for the run-time CTAS variants that do not
    /// already have a dedicated factory rewrite.
    /// </summary>
    public static class TdSysExecSqlCtasBodyRewriter
    {
        private const string WithNoDataClause = "WITH NO DATA";
        private const string LimitZeroClause = "LIMIT 0";
        private const string CreateTableClause = "CREATE TABLE";
        private const string CreateOrReplaceTableClause = "CREATE OR REPLACE TABLE";
        private const string BackupSuffix = "_bkp";
        private const string LeadingSpaceBackupSuffix = " _bkp";
        private const string TableNameParam = "TABLE_NAME";
        private const string TableKeyword = "TABLE";
        private const string LeadingAsClause = " AS";

        public static TdSysExecSqlCtasMetadata? CaptureSourceCtas(
            SqlCreateTable source, T12ToSnowReplacerContext ctx)
        {
            // Returns null outside a SYSEXECSQL call, or when the table contents do not come from
            // an AS subquery.
            if (!ctx.IsInsideCallSysExecSql
                || source.TableContentsSource.Value is not SqlAsSubqueryClause asClause)
            {
                return null;
            }

            // Only a present clause with its NO token counts, so WITH DATA or no clause at all
            // yields false.
            var hadWithNoData = asClause.WithOrWithoutData.HasValue
                && asClause.WithOrWithoutData.Value is SqlWithOrWithoutData withClause
                && withClause.No.HasValue;
            // RuntimeObjectName stays null until the body rewrite, and the primary-index flag
            // stays false until MarkPrimaryIndexRemoved sets it.
            return new TdSysExecSqlCtasMetadata(
                RuntimeObjectName: null,
                HadWithNoData: hadWithNoData,
                HadDestinationBackupSuffix: HasDestinationBackupSuffix(source, ctx),
                HadSourceBackupSuffix: ContainsSourceWithBackupSuffix(asClause, ctx),
                RemovedNonUniquePrimaryIndex: false);
        }

        public static void MarkPrimaryIndexRemoved(T12ToSnowReplacerContext ctx)
        {
            var metadata = ctx.CurrentSysExecSqlCtasMetadata;
            // Does nothing when no CTAS metadata is pending.
            if (metadata is null) return;
            ctx.CurrentSysExecSqlCtasMetadata = metadata with
            {
                RemovedNonUniquePrimaryIndex = true
            };
        }

        public static void ClearPendingMetadata(T12ToSnowReplacerContext ctx)
        {
            ctx.CurrentSysExecSqlCtasMetadata = null;
        }

        public static SqlExpr RewriteResolvedBody(
            SqlExpr bodyExpr, ToSnowContext ctx)
        {
            // Leaves the body unchanged unless a replacer context is holding pending metadata.
            if (ctx is not T12ToSnowReplacerContext replacerCtx
                || replacerCtx.CurrentSysExecSqlCtasMetadata is not { } metadata)
            {
                return bodyExpr;
            }

            var state = new RewriteState();
            var rewritten = RewriteExpression(bodyExpr, metadata, state);
            // A TABLE_NAME parameter is preferred over the leftmost one; for parameters :SCH then
            // :TABLE_NAME the result is TABLE_NAME, for only :X it is X, and with none it is null.
            replacerCtx.CurrentSysExecSqlCtasMetadata = metadata with
            {
                RuntimeObjectName = state.TableNameParameter ?? state.FirstHostParameter
            };
            return rewritten;
        }

        private static SqlExpr RewriteExpression(
            SqlExpr expr, TdSysExecSqlCtasMetadata metadata, RewriteState state)
        {
            // The left side is visited before the right, so literals are seen in text order; this
            // makes the one-time CREATE rewrite hit the first literal and makes FirstHostParameter
            // the leftmost. Any other expression kind is returned as is and its contents are not
            // searched.
            switch (expr)
            {
                case SqlLiteralExpr literal:
                    return RewriteLiteral(literal, metadata, state);
                case SqlHostParameterName hostParameter:
                    CollectRuntimeObjectName(hostParameter, state);
                    return hostParameter;
                case SqlConcatenation concatenation:
                    return SqlEmit.Instance.Concatenation(
                        RewriteExpression(concatenation.Left, metadata, state),
                        RewriteExpression(concatenation.Right, metadata, state));
                default:
                    return expr;
            }
        }

        private static SqlExpr RewriteLiteral(
            SqlLiteralExpr literal, TdSysExecSqlCtasMetadata metadata, RewriteState state)
        {
            var originalText = literal.GetLiteral();
            var text = originalText;

            // Only the first literal containing CREATE TABLE is changed, and only its first
            // occurrence.
            if (!state.CreateClauseRewritten)
            {
                var createTableIndex = text.IndexOf(CreateTableClause, StringComparison.OrdinalIgnoreCase);
                if (createTableIndex >= 0)
                {
                    // The case-insensitive match is replaced by the uppercase constant, so 'create
                    // table ' becomes 'CREATE OR REPLACE TABLE '.
                    text = text[..createTableIndex]
                        + CreateOrReplaceTableClause
                        + text[(createTableIndex + CreateTableClause.Length)..];
                    state.CreateClauseRewritten = true;
                }
            }

            // For example, ') WITH NO DATA;' becomes ') LIMIT 0;'.
            if (metadata.HadWithNoData
                && TryFindTrailingNoDataClause(text, out var noDataIndex))
            {
                text = text[..noDataIndex]
                    + LimitZeroClause
                    + text[(noDataIndex + WithNoDataClause.Length)..];
            }

            // A literal ending in TABLE gets a trailing space, keeping the keyword apart from
            // whatever is concatenated after it.
            if (text.EndsWith(TableKeyword, StringComparison.OrdinalIgnoreCase)) text += " ";

            // When the destination name had _bkp, a literal such as ' AS SELECT' that lacks it
            // becomes '_bkp AS SELECT', which puts the suffix on the name concatenated just before
            // it.
            if (metadata.HadDestinationBackupSuffix
                && text.StartsWith(LeadingAsClause, StringComparison.OrdinalIgnoreCase)
                && text.IndexOf(BackupSuffix, StringComparison.OrdinalIgnoreCase) < 0)
            {
                text = BackupSuffix + text;
            }

            // Drops the space in a leading ' _bkp', so the suffix joins the name concatenated
            // before it, e.g. ' _bkp WHERE' becomes '_bkp WHERE'.
            if (metadata.HadSourceBackupSuffix
                && text.StartsWith(LeadingSpaceBackupSuffix, StringComparison.OrdinalIgnoreCase))
            {
                text = text[1..];
            }

            // Keeps the original node when nothing changed; otherwise emits a new string literal.
            return string.Equals(text, originalText, StringComparison.Ordinal)
                ? literal
                : SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.NlString(text));
        }

        private static bool TryFindTrailingNoDataClause(string text, out int index)
        {
            // Takes the last occurrence, which counts only if nothing but whitespace or semicolons
            // follows: 'WITH NO DATA ;' matches, 'WITH NO DATA AND STATS' does not.
            index = text.LastIndexOf(WithNoDataClause, StringComparison.OrdinalIgnoreCase);
            if (index < 0) return false;
            for (var i = index + WithNoDataClause.Length; i < text.Length; i++)
            {
                if (!char.IsWhiteSpace(text[i]) && text[i] != ';') return false;
            }
            return true;
        }

        private static void CollectRuntimeObjectName(
            SqlHostParameterName hostParameter, RewriteState state)
        {
            var name = hostParameter.GetName(NameFormat.Unaliased);
            // Empty names are ignored; the first non-empty one is kept, and a TABLE_NAME match is
            // recognised case-insensitively.
            if (string.IsNullOrEmpty(name)) return;
            state.FirstHostParameter ??= name;
            if (string.Equals(name, TableNameParam, StringComparison.OrdinalIgnoreCase))
            {
                state.TableNameParameter = name;
            }
        }

        private static bool HasBackupSuffix(ICompound? node, T12ToSnowReplacerContext ctx)
        {
            if (node is null) return false;
            // Pretty-prints the node and checks for _bkp at the end after trimming trailing
            // whitespace; a null node gives false.
            var text = CommonUtils.PrettyPrint(node,
                ctx.CurrentFileLocator);
            return text.TrimEnd().EndsWith(BackupSuffix, StringComparison.OrdinalIgnoreCase);
        }

        private static bool HasDestinationBackupSuffix(SqlCreateTable source, T12ToSnowReplacerContext ctx)
        {
            // Checks every property option, whether it is an ident-name option on its own or
            // wrapped in a create-table property.
            foreach (var option in source.PropertiesOptions)
            {
                if (TryGetIdentNameOption(option, out var identNameOption)
                    && HasBackupSuffix(identNameOption, ctx))
                {
                    return true;
                }
            }

            return false;
        }

        public static bool TryGetIdentNameOption(
            ICompound node, out TdIdentNameOption? option)
        {
            // The option is null, and the result false, when the node has neither form.
            option = node switch
            {
                TdCreateTableProperty { TableOption: TdIdentNameOption createOption } => createOption,
                TdIdentNameOption identOption => identOption,
                _ => null
            };
            return option is not null;
        }

        private static bool ContainsSourceWithBackupSuffix(
            SqlAsSubqueryClause asClause, T12ToSnowReplacerContext ctx)
        {
            return ContainsSourceWithBackupSuffix(
                asClause.TableSubquery?.QueryExpression, ctx);
        }

        private static bool ContainsSourceWithBackupSuffix(IAst? node, T12ToSnowReplacerContext ctx)
        {
            // A depth-first search that stops at the first table reference ending in _bkp; a
            // reference without the suffix is still searched below.
            if (node is ISqlTableReference sourceReference
                && HasBackupSuffix(sourceReference, ctx)) return true;
            if (node is not ICompound compound) return false;
            foreach (var child in compound.Children(false))
            {
                if (ContainsSourceWithBackupSuffix(child, ctx)) return true;
            }
            return false;
        }

        /// <summary>
        /// A new instance is made for each RewriteResolvedBody call, so nothing carries over
        /// between bodies.
        /// </summary>
        private sealed class RewriteState
        {
            public bool CreateClauseRewritten { get; set; }
            public string? FirstHostParameter { get; set; }
            public string? TableNameParameter { get; set; }
        }
    }
}
