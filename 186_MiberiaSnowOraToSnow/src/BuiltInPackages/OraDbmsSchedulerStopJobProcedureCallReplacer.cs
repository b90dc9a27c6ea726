/*
 * Turns DBMS_SCHEDULER.STOP_JOB('name') into a SELECT of
 * SYSTEM$USER_TASK_CANCEL_ONGOING_EXECUTIONS on that name, decorated with an abort EWI. A call
 * qualifies only if it has no nested calls and its name has exactly two parts matching the package
 * and member, case-insensitively. The package must also be recognised as built-in. The call must
 * pass one argument, positional or named JOB_NAME, holding a quoted string literal with a plain
 * one- or two-part name. TryGetJobName both validates this in CustomIsApplicable and extracts the
 * name again in NewNode.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Script.Ast;
using Miberia.Ora.Sql.Ast;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using System;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.OraToSnow.BuiltInPackages
{
    /// <summary>
    /// Converts a single-argument call to the <b>DBMS_SCHEDULER.STOP_JOB</b> built-in package procedure
    /// into a <c>SELECT</c> of the <c>SYSTEM$USER_TASK_CANCEL_ONGOING_EXECUTIONS</c> system function, which aborts
    /// ongoing executions of the referenced Snowflake task.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraDbmsSchedulerStopJobProcedureCallReplacer : OraToSSSingleReplaceAstDelegate<OraPlProcedureCall, SqlStat, OraToSnowContext>
    {
        /// <summary>
        /// Taking both parts from the selection key string keeps the name check in step with the
        /// key; this part yields DBMS_SCHEDULER.
        /// </summary>
        private static readonly string DbmsSchedulerPackage = "DBMS_SCHEDULER.STOP_JOB".Split('.')[0];

        /// <summary>
        /// This part yields STOP_JOB.
        /// </summary>
        private static readonly string StopJobMember = "DBMS_SCHEDULER.STOP_JOB".Split('.')[1];

        private const string JobNameParameter = "JOB_NAME";

        /// <summary>
        /// Used twice: the call name must have exactly this many parts, while the job name may have
        /// at most this many; for example, SCHEMA.JOB passes but DB.SCHEMA.JOB does not.
        /// </summary>
        private const int MaxNameParts = 2;

        /// <summary>
        /// The fourth slot turns new lines off before its content and back on after it, so that
        /// part of the select body prints on one line.
        /// </summary>
        private static readonly CompoundTemplate SingleLineSelectBodyTemplate = Template.New(
            null,
            null,
            Template.NewSlot(),
            Template.NewSlot(null, new[] { PrintOp.DisableNewLines }, new[] { PrintOp.EnableNewLines }),
            Template.NewSlot());

        private readonly IOraBuiltInPackageUtils oraBuiltInPackageUtils;
        private readonly ISnowflakeReservedKeywords snowflakeReservedKeywords;

        [ImportingConstructor]
        public OraDbmsSchedulerStopJobProcedureCallReplacer(
            IOraBuiltInPackageUtils oraBuiltInPackageUtils,
            ISnowflakeReservedKeywords snowflakeReservedKeywords)
        {
            this.oraBuiltInPackageUtils = oraBuiltInPackageUtils;
            this.snowflakeReservedKeywords = snowflakeReservedKeywords;
        }

        /// <inheritdoc />
        public override PriorityLevel SCPriority => PriorityLevel.High;

        /// <inheritdoc />
        protected override object SelectionKey
        {
            get { return "DBMS_SCHEDULER.STOP_JOB"; }
        }

        /// <inheritdoc />
        protected override bool CustomIsApplicable(OraPlProcedureCall node, OraToSnowContext ctx)
        {
            return node.NestedCall.Count == 0
                && IsSchedulerStopJob(node, ctx)
                && TryGetJobName(node, out _);
        }

        /// <inheritdoc />
        protected override SqlStat NewNode(OraPlProcedureCall node, OraToSnowContext ctx)
        {
            TryGetJobName(node, out var jobName);

            // The function argument is built from the job name with its surrounding quotes already
            // removed.
            var functionCall = Sql.FunctionExpr(
                Sql.SingleNameExpr("SYSTEM$USER_TASK_CANCEL_ONGOING_EXECUTIONS"),
                Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(Sql.Argument(Sql.LiteralExpr(jobName)))));

            var selectBody = Sql.SelectBody(null, Sequence.Create<SqlExpr, SqlComma>(functionCall));
            // The template is attached to the select body so the printed SELECT keeps the function
            // call on a single line.
            PrettyPrinter.SetTemplate(ctx.ItemInstance, selectBody, SingleLineSelectBodyTemplate);

            var replacement = Sql.Select(selectBody);
            EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.SF1372_DBMS_SCHEDULER_STOP_JOB_ABORT, default, jobName);
            return replacement;
        }

        private bool IsSchedulerStopJob(OraPlProcedureCall node, OraToSnowContext ctx)
        {
            // A SYS-qualified call has three name parts and is rejected by the count check.
            var names = node.Name.Names.ToList();
            if (names.Count != MaxNameParts
                || !names[1].Equals(StopJobMember, StringComparison.OrdinalIgnoreCase)
                || !names[0].Equals(DbmsSchedulerPackage, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // The built-in package lookup is only reached after both name parts match.
            return oraBuiltInPackageUtils.IsBuiltInPkg(DbmsSchedulerPackage, ctx);
        }

        private bool TryGetJobName(OraPlProcedureCall node, out string jobName)
        {
            jobName = string.Empty;
            // A missing parameter list value gives null here, which is treated like a wrong
            // argument count.
            var arguments = node.ParameterList.Value?.Arguments;
            if (arguments == null || arguments.Count != 1)
            {
                return false;
            }

            var argument = arguments[0];
            // Positional arguments are accepted as is; a named argument must be JOB_NAME in any
            // letter case.
            if (argument is SqlNamedArgument named
                && !named.ParameterName.GetName().Equals(JobNameParameter, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // Literal text includes its quotes, so 'MY_JOB' (length 8) passes the quote checks and
            // yields MY_JOB. The text '' yields an empty name, which IsPlainIdentifier rejects.
            // Text not both starting and ending with a quote fails here.
            if (argument.GetExpr() is SqlLiteralExpr { Literal.Kind: LiteralKind.String or LiteralKind.NLiteral or LiteralKind.NlString } literalExpr
                && literalExpr.Literal.Text is { Length: >= 2 } text
                && text[0] == '\''
                && text[text.Length - 1] == '\''
                && IsPlainJobName(text.Substring(1, text.Length - 2)))
            {
                jobName = text.Substring(1, text.Length - 2);
                return true;
            }

            return false;
        }

        private bool IsPlainJobName(string text)
        {
            // Splitting on dots means "A..B" or "A." produce an empty part, which
            // IsPlainIdentifier rejects.
            var parts = text.Split('.');
            return parts.Length <= MaxNameParts && parts.All(IsPlainIdentifier);
        }

        private bool IsPlainIdentifier(string part)
        {
            // The first character must be an ASCII letter, so names like 1JOB or _JOB fail.
            if (part.Length == 0 || !char.IsAsciiLetter(part[0]))
            {
                return false;
            }

            // Later characters may be ASCII letters, digits, $ or _. Each part is upper-cased
            // before the reserved-keyword check, so lowercase spellings are tested the same way.
            return part.All(character => char.IsAsciiLetterOrDigit(character) || character == '$' || character == '_')
                && !snowflakeReservedKeywords.IsAnAnsiOrSnowflakeReservedKeyword(part.ToUpperInvariant());
        }
    }
}
