/*
 * Handles BTEQ script statements that an export has consumed, as well as output-formatting
 * commands. IsApplicable selects a statement in three cases: decorations on ctx.ItemInstance mark
 * it as consumed by, or not applied to, an export; it is an export reset; or a formatting command
 * name resolves for it. Transform comments formatting commands out with an issue that names the
 * command, and comments out an omit that is not applied to an export. Any other matched statement
 * produces no output. Every matched statement is marked migrated.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Assessment.Teradata;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [Export("Script->Snow", typeof(IExtensibleAstDelegate))]
    public class TdsBteqExportCleanupTransformer : TdBaseTransformAstDelegate<TdsStatementSColon, T12ScriptsToSnowTransformerContext>
    {
        /// <summary>
        /// A RETLIMIT parameter with this text counts as "no limit" in IsNoLimitRetLimit.
        /// </summary>
        private const string Asterisk = "*";

        public override PriorityLevel SCPriority => PriorityLevel.SeventhPriority;

        protected override bool IsApplicable(TdsStatementSColon delegator, T12ScriptsToSnowTransformerContext context)
        {
            if (delegator == null) return false;
            // Consumed select, separator, null and omit statements and export resets match here,
            // but Transform adds nothing for them, so they drop out of the output while still
            // being marked migrated.
            return TdDecorations.IsBteqExportSelectConsumed(delegator, context.ItemInstance)
                || TdDecorations.IsBteqSeparatorConsumedByExport(delegator, context.ItemInstance)
                || TdDecorations.IsBteqNullConsumedByExport(delegator, context.ItemInstance)
                || TdDecorations.IsBteqOmitConsumedByExport(delegator, context.ItemInstance)
                || TdDecorations.IsBteqOmitNotAppliedToExport(delegator, context.ItemInstance)
                || delegator.Statement is TdsExportReset
                || GetFormattingCommandName(delegator, context) != null;
        }

        protected override void Transform(TdsStatementSColon node, IBuilderSlot target, T12ScriptsToSnowTransformerContext ctx)
        {
            var formattingCommandName = GetFormattingCommandName(node, ctx);
            if (formattingCommandName != null)
            {
                TargetUtils.Add(target, NodeCommentsUtils.CommentOutSqlNodeWithEwiAsQuery(
                    node,
                    node,
                    ctx,
                    GetFormattingIssue(node, ctx),
                    formattingCommandName));
                // The null statement follows the commented-out command when decorations say the
                // section would otherwise be empty or needs a no-op. It is also added for a
                // FOOTING whose parent is an IF, because && binds tighter than the || operators.
                if (TdDecorations.IsBteqOutputSettingEndsEmptySection(node, ctx.ItemInstance)
                    || TdDecorations.NeedsBteqFormattingNoOpPlaceholder(node, ctx.ItemInstance)
                    || node.Statement is TdsFooting && ctx.Parent is TdsIf)
                {
                    TargetUtils.Add(target, Sf.Stat(Sql.NullStatement()));
                }
            }
            else if (TdDecorations.IsBteqOmitNotAppliedToExport(node, ctx.ItemInstance))
            {
                TargetUtils.Add(target, NodeCommentsUtils.CommentOutSqlNodeWithEwiAsQuery(
                    node,
                    node,
                    ctx,
                    IssueName.BTEQOmitNotAppliedToExport));
            }

            // This runs on all three paths, including the one that emits nothing.
            node.MarkTransformation(ctx, AssessmentStatus.Migrated);
        }

        /// <summary>
        /// General formatting commands are tried first. OMIT and FOOTING are named only under the
        /// console-only or not-written-to-export decorations, while HEADING and QUIET are always
        /// named.
        /// </summary>
        public static string GetOutputSettingName(TdsStatementSColon node, IDecorable instance)
        {
            var formattingCommandName = GetFormattingCommandName(node.Statement);
            if (formattingCommandName != null)
            {
                return formattingCommandName;
            }

            switch (node.Statement)
            {
                case TdsOmit _:
                    return TdDecorations.IsBteqOmitConsoleOnly(node, instance)
                        ? ".SET OMIT"
                        : null;
                case TdsFooting _:
                    return TdDecorations.IsBteqFootingConsoleOnly(node, instance)
                        || TdDecorations.IsBteqFootingNotWrittenToExport(node, instance)
                            ? ".SET FOOTING"
                            : null;
                case TdsHeading _:
                    return ".SET HEADING";
                case TdsQuiet _:
                    return ".SET QUIET";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Most kinds map unconditionally. SUPPRESS and RECORDMODE are named only with an explicit
        /// OFF keyword, and RETLIMIT only when it means no limit.
        /// </summary>
        public static string GetFormattingCommandName(IAst statement)
        {
            switch (statement)
            {
                case TdsWidth _:
                    return ".SET WIDTH";
                case TdsTitleDashes _:
                    return ".SET TITLEDASHES";
                case TdsTitles _:
                    return ".SET TITLES";
                case TdsSideTitles _:
                    return ".SET SIDETITLES";
                case TdsRTitle _:
                    return ".SET RTITLE";
                // SUPPRESS ON, or SUPPRESS with no keyword (Value null), falls through to default
                // and yields null.
                case TdsSuppress suppress when suppress.OnOrOff.Value?.Kind == Miberia.T12Data.Script.Ast.Keyword.Off:
                    return ".SET SUPPRESS";
                case TdsDefaults _:
                    return ".SET DEFAULTS";
                case TdsUnderLine _:
                    return ".SET UNDERLINE";
                case TdsRetLimit retLimit when IsNoLimitRetLimit(retLimit):
                    return ".SET RETLIMIT";
                case TdsRecordMode recordMode when recordMode.OnOrOff.HasValue && recordMode.OnOrOff.Value?.Kind == Miberia.T12Data.Script.Ast.Keyword.Off:
                    return ".SET RECORDMODE OFF";
                default:
                    return null;
            }
        }

        /// <summary>
        /// A footing that is not written to the export gets its own issue; every other formatting
        /// command is reported as an unsupported token.
        /// </summary>
        private static IssueName GetFormattingIssue(TdsStatementSColon node, T12ScriptsToSnowTransformerContext ctx)
        {
            if (TdDecorations.IsBteqFootingNotWrittenToExport(node, ctx.ItemInstance))
            {
                return IssueName.BTEQFootingNotWrittenToExport;
            }
            return IssueName.TokenNotSupported;
        }

        /// <summary>
        /// The check order matters. DEFAULTS inside a separator export and RECORDMODE inside a
        /// record export return null before the general table could name them. PAGEBREAK,
        /// section-dependent and block-bound commands are named only when their decoration is set.
        /// Every section-dependent command is reported as .SET FOLDLINE, and block-bound commands
        /// as .SET PAGELENGTH or .SET FORMAT.
        /// </summary>
        private static string GetFormattingCommandName(TdsStatementSColon node, T12ScriptsToSnowTransformerContext ctx)
        {
            if (TdDecorations.IsBteqDefaultsInsideSeparatorExport(node, ctx.ItemInstance))
            {
                return null;
            }

            if (TdDecorations.IsBteqRecordModeInsideRecordExport(node, ctx.ItemInstance))
            {
                return null;
            }

            if (node.Statement is TdsPageBreak)
            {
                return TdDecorations.IsBteqPageBreakCommentedOut(node, ctx.ItemInstance)
                    ? ".SET PAGEBREAK"
                    : null;
            }

            if (BteqFormattingCommentOutMarker.IsSectionDependentFormattingCommand(node.Statement))
            {
                return TdDecorations.IsBteqFormattingCommentedOut(node, ctx.ItemInstance)
                    ? ".SET FOLDLINE"
                    : null;
            }

            if (BteqFormattingBlockMarker.IsBlockBoundFormattingCommand(node.Statement))
            {
                return TdDecorations.IsBteqFormattingInExecutableBlock(node, ctx.ItemInstance)
                    ? (node.Statement is TdsPageLength ? ".SET PAGELENGTH" : ".SET FORMAT")
                    : null;
            }

            switch (node.Statement)
            {
                case TdsQuiet _:
                case TdsHeading _:
                    // QUIET or HEADING nested under anything other than the unit, such as an IF,
                    // returns null and is not handled by this transformer.
                    if (!(ctx.Parent is TdsUnit))
                    {
                        return null;
                    }
                    break;
            }

            return GetOutputSettingName(node, ctx.ItemInstance);
        }

        /// <summary>
        /// The first parameter must be "*" or a numeric literal equal to 0, and a second parameter,
        /// if present, must be "*". For example, RETLIMIT 0 and RETLIMIT *, * both give true, while
        /// RETLIMIT 10 and RETLIMIT 0, 5 give false.
        /// </summary>
        private static bool IsNoLimitRetLimit(TdsRetLimit retLimit)
        {
            bool firstIsNoLimit;
            switch (retLimit.RetLimitParameterN1.Value)
            {
                case TdsOperator op:
                    firstIsNoLimit = IsAsterisk(op);
                    break;
                case TdsLiteral literal when literal.Kind == Miberia.T12Data.Script.Ast.LiteralKind.Number:
                    firstIsNoLimit = IsZero(literal);
                    break;
                default:
                    firstIsNoLimit = false;
                    break;
            }

            if (!firstIsNoLimit)
            {
                return false;
            }

            if (!retLimit.RetLimitParameterN2.HasValue)
            {
                return true;
            }

            return retLimit.RetLimitParameterN2.Value.N2.Value is TdsOperator op2 && IsAsterisk(op2);
        }

        private static bool IsAsterisk(TdsOperator atom)
        {
            return atom.Text == Asterisk;
        }

        private static bool IsZero(TdsLiteral literal)
        {
            // NumberStyles.None rejects signs, spaces and decimal points, so "00" counts as zero
            // while "0.0", "+0" and values beyond long's range do not.
            return long.TryParse(literal.Text, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out var value)
                && value == 0;
        }
    }
}
