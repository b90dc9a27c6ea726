/*
 * Translates an sp_send_dbmail EXEC with no captured return status into a Snowflake
 * SYSTEM$SEND_SNOWFLAKE_NOTIFICATION call. There are two entry points: the inherited
 * ITSqlsStatHandler path (IsApplicable then BuildResult), and the explicit ITSqlStatHandler path,
 * which applies only inside a script node when migrating to Snowflake script. Both paths decorate
 * and comment out the original statement, then return it followed by the same synthesised call.
 * BuildSendSnowflakeNotificationCall gathers named arguments and converts the known ones through
 * ConvertArgument. It drops cc/bcc when there are no recipients, chooses HTML or plain text,
 * reports every parameter it could not translate, and assembles the call.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.AgentJob;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.AgentJob;

/// <summary>
/// Replaces T-SQL sp_send_dbmail calls with Snowflake SYSTEM$SEND_SNOWFLAKE_NOTIFICATION calls.
/// Builds the entire call from scratch with all params.
/// </summary>
[Export(typeof(ITSqlsStatHandler))]
[Export(typeof(ITSqlStatHandler))]
public class TSqlSpSendDbmailReplacer : TSqlAgentJobBaseStatHandler, ITSqlStatHandler
{
    /// <summary>
    /// Passed to TSqlAtNameReferenceBuilder.Build when a parameter value is a variable reference
    /// rather than a literal.
    /// </summary>
    private readonly ITSqlProcedureVariableTransformationProvider variableTransformationProvider;

    [ImportingConstructor]
    public TSqlSpSendDbmailReplacer(ITSqlProcedureVariableTransformationProvider variableTransformationProvider)
    {
        this.variableTransformationProvider = variableTransformationProvider;
    }

    #region Parameter Maps

    /// <summary>
    /// Argument names are compared against these '@'-prefixed constants, case-insensitively,
    /// through the sets below.
    /// </summary>
    private const string ParamRecipients = "@recipients";
    private const string ParamCopyRecipients = "@copy_recipients";
    private const string ParamBlindCopyRecipients = "@blind_copy_recipients";
    private const string ParamSubject = "@subject";
    private const string ParamBody = "@body";
    private const string ParamBodyFormat = "@body_format";
    private const string HtmlBodyFormat = "HTML";

    /// <summary>
    /// Params whose string values are split and wrapped in TRANSFORM/STRTOK_TO_ARRAY.
    /// </summary>
    private static readonly HashSet<string> RecipientParams = new(StringComparer.OrdinalIgnoreCase)
    {
        ParamRecipients, ParamCopyRecipients, ParamBlindCopyRecipients
    };

    /// <summary>
    /// All params we know how to translate. Any other param triggers EWI.
    /// @from_address, @from_name, @reply_to, @reply_to_name, @attachments are NOT translated.
    /// </summary>
    private static readonly HashSet<string> TranslatedParams = new(StringComparer.OrdinalIgnoreCase)
    {
        ParamRecipients, ParamCopyRecipients, ParamBlindCopyRecipients,
        ParamSubject, ParamBody, ParamBodyFormat
    };

    /// <summary>
    /// Shared emitter used for every Snowflake node this class builds.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    #endregion

    #region Match

    public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
    {
        if (node.Statement is SqlExecute exec && IsWithoutReturnStatus(exec))
            return IsHandledExecute(exec, context);
        return false;
    }

    #endregion

    #region Handle → TSqlsStat

    /// <summary>
    /// Uses the same guard as the base path, but only when output goes to Snowflake script and the
    /// statement sits inside a script node.
    /// </summary>
    bool ITSqlStatHandler.IsApplicable(TSqlStat node, TSqlToSnowContext context)
    {
        if (context.ShouldMigrateToSnowScript && context.IsInsideScriptNode())
        {
            if (node.Stat is SqlExecute exec && IsWithoutReturnStatus(exec))
                return IsHandledExecute(exec, context);
        }
        return false;
    }

    void ITSqlStatHandler.BeforeChildren(TSqlStat node, TSqlToSnowContext context)
    {
        // The statement is rebuilt from its arguments, so its children are not visited separately.
        context.Visitor.SkipChildren();
    }

    bool ITSqlStatHandler.ReplaceNode(TSqlStat node, TSqlToSnowContext ctx, out SqlStat[] result)
    {
        // A non-EXEC statement produces no replacement and leaves the node to other handlers.
        if (node.Stat is not SqlExecute exec)
        {
            result = [];
            return false;
        }

        // The original statement stays in the output, decorated with the unsupported-procedure
        // issue and commented out.
        AddEwiDecoration(exec, ctx, IssueName.SpSendDbMailNotSupported);
        PrettyPrinter.CommentOut(ctx.ItemInstance, node);

        // Paso 3: TSqlStat directo (para CallStatementCorrection y mapeo standalone)
        SqlCall replacementCall = BuildSendSnowflakeNotificationCall(exec, ctx);
        // The commented original comes first and the new call follows it, wrapped as a TSqlStat.
        result = [node, TSqlEmit.Instance.Stat(replacementCall, true)];
        return true;
    }

    #endregion

    #region Helper: Match

    /// <summary>
    /// Case-insensitive, so SP_SEND_DBMAIL also matches.
    /// </summary>
    protected override bool MatchesProcedure(AgentJobNodeContext context)
        => context.ProcedureName.Equals("sp_send_dbmail", StringComparison.OrdinalIgnoreCase);

    #endregion

    #region Helper: Build

    /// <summary>
    /// Same outcome as ReplaceNode, but for TSqlsStat trees, and the new call ends with a
    /// semicolon.
    /// </summary>
    protected override ITSqlsStatement[] BuildResult(
        SqlExecute exec, AgentJobNodeContext agentCtx, TSqlsStat statNode, TSqlToSnowContext ctx)
    {
        // Add EWI comment to original node
        CommentOutWithEwi(exec, ctx, IssueName.SpSendDbMailNotSupported);

        // Generate the replacement call
        SqlCall replacementCall = BuildSendSnowflakeNotificationCall(exec, ctx);

        // Wrap into TSqlsStat with standard terminator
        TSqlsStatementTermination terminator = TSqlsEmit.Instance.StatementTermination(StatementTerminationEnum.Semicolon);
        return
        [
            statNode,
            TSqlsEmit.Instance.Stat(replacementCall, terminator)
        ];
    }

    #endregion

    #region Core Logic

    private static bool IsWithoutReturnStatus(SqlExecute exec)
    {
        // True when the body is not a TSqlExecuteBody or has no return-status variable.
        return exec.ExecuteBody is not TSqlExecuteBody { ReturnStatusName.HasValue: true };
    }

    private static List<(string Name, SqlExpr Value)> GetNamedArguments(SqlExecute exec)
    {
        // Any other body form yields no arguments, so the call is built entirely from defaults.
        if (exec.ExecuteBody is not TSqlExecuteBody teb)
            return [];

        // Positional (unnamed) arguments are dropped, so only name = value pairs take part in
        // translation.
        return teb.Parameters.OfType<TSqlExecuteProcedureArg>()
            .Where(arg => arg.Name.HasValue)
            .Select(arg => (arg.Name!.Value.GetName(NameFormat.UseOriginalIdentifier), arg.Value))
            .ToList();
    }

    /// <summary>
    /// Builds a Snowflake function call with the given name and arguments.
    /// </summary>
    private static SqlFunctionExpr Function(string name, params SqlExpr[] arguments)
    {
        // Arguments keep the given order; the name is emitted as one name, dots included.
        return Sql.FunctionExpr(Sql.SingleNameExpr(name), Sql.ArgumentList(
            [.. arguments.Select(argument =>
                Sql.Argument(argument))]
        ));
    }

    private static SqlExpr StringLiteral(string value)
    {
        return Sql.LiteralExpr(Sql.NlString(value));
    }

    /// <summary>
    /// Constructs:
    /// SYSTEM$SEND_SNOWFLAKE_NOTIFICATION(
    ///     SNOWFLAKE.NOTIFICATION.TEXT_PLAIN(body),
    ///     SNOWFLAKE.NOTIFICATION.EMAIL_INTEGRATION_CONFIG('&lt;your_email_notification_integration&gt;', subject, to[, cc, bcc])
    /// )
    /// </summary>
    private const string IntegrationPlaceholder = "<your_email_notification_integration>";
    /// <summary>
    /// Used both to split literal recipient lists and as the STRTOK_TO_ARRAY delimiter, so the two
    /// always agree.
    /// </summary>
    private const string RecipientSeparator = ";";
    /// <summary>
    /// Parameter name of the TRIM lambda built for variable recipient lists.
    /// </summary>
    private const string TrimLambdaParameter = "a";

    private SqlCall BuildSendSnowflakeNotificationCall(SqlExecute exec, TSqlToSnowContext ctx)
    {
        List<(string Name, SqlExpr Value)> namedArgs = GetNamedArguments(exec);

        // Paso 1: Convertir params traducidos
        Dictionary<string, SqlExpr> converted = new(StringComparer.OrdinalIgnoreCase);
        // A repeated parameter overwrites the earlier converted value. Values that convert to null
        // stay out of the dictionary and are reported as unhandled later.
        foreach ((string name, SqlExpr value) in namedArgs)
        {
            if (!TranslatedParams.Contains(name))
                continue;
            SqlExpr? result = ConvertArgument(name, value, ctx);
            if (result != null)
                converted[name] = result;
        }

        // Regla: sin @recipients → ignorar @copy_recipients y @blind_copy_recipients
        if (!converted.ContainsKey(ParamRecipients))
        {
            // Because they are removed here, cc/bcc given without @recipients end up in the
            // unhandled list below.
            converted.Remove(ParamCopyRecipients);
            converted.Remove(ParamBlindCopyRecipients);
        }

        // Paso 2: Determinar función según body_format
        bool isHtml = converted.ContainsKey(ParamBodyFormat)
            && namedArgs.Any(arg =>
                arg.Name.Equals(ParamBodyFormat, StringComparison.OrdinalIgnoreCase)
                && string.Equals(AgentJobReplacerHelper.GetLiteralValue(arg.Value), HtmlBodyFormat, StringComparison.OrdinalIgnoreCase));

        // HTML is chosen only for a literal @body_format equal to HTML in any case, e.g. 'html' →
        // TEXT_HTML. A variable format is never converted, so it stays plain text and is reported
        // as unhandled.
        if (isHtml)
        {
            // The HTML body is still translated; the decoration only flags the format.
            AddEwiDecoration(exec, ctx, IssueName.SendDbMailBodyFormatHtmlNotSupported);
        }

        // Paso 4: Params no traducidos → EWI
        List<string> unhandled = namedArgs
            .Select(arg => arg.Name)
            .Where(name => !converted.ContainsKey(name))
            .ToList();

        // This covers untranslated parameters (e.g. @from_address), NULL values, unconverted
        // expressions and dropped cc/bcc, all listed in one comma-separated message.
        if (unhandled.Count > 0)
        {
            AddEwiDecoration(exec, ctx, IssueName.SendDbMailParameterNotImplemented,
                string.Join(", ", unhandled));
        }

        string function = isHtml
            ? "SNOWFLAKE.NOTIFICATION.TEXT_HTML"
            : "SNOWFLAKE.NOTIFICATION.TEXT_PLAIN";

        // Paso 3: Armar la llamada
        SqlFunctionExpr textContent = Function(
            function,
            converted.GetValueOrDefault(ParamBody) ?? StringLiteral(string.Empty));

        // Construir integration con to, cc, bcc
        SqlExpr integrationTo = converted.GetValueOrDefault(ParamRecipients)
            ?? Function("STRTOK_TO_ARRAY", StringLiteral(string.Empty), StringLiteral(RecipientSeparator));

        // Fixed positional order: integration placeholder, subject (empty string when absent),
        // then the To array.
        List<SqlExpr> integrationArgs =
        [
            StringLiteral(IntegrationPlaceholder),
            converted.GetValueOrDefault(ParamSubject) ?? StringLiteral(string.Empty),
            integrationTo
        ];

        // cc/bcc solo se agregan si alguno tiene valor
        SqlExpr? integrationCc = converted.GetValueOrDefault(ParamCopyRecipients);
        SqlExpr? integrationBcc = converted.GetValueOrDefault(ParamBlindCopyRecipients);

        // cc and bcc are positional, so bcc alone produces (…, to, NULL, bcc). When neither is
        // present, the config keeps three arguments.
        if (integrationCc != null || integrationBcc != null)
        {
            SqlLiteralExpr nullLiteral = Sql.LiteralExpr(Sql.Literal("NULL", LiteralKind.Null));
            integrationArgs.Add(integrationCc ?? nullLiteral);
            integrationArgs.Add(integrationBcc ?? nullLiteral);
        }

        SqlExpr integration = Function("SNOWFLAKE.NOTIFICATION.EMAIL_INTEGRATION_CONFIG",
            integrationArgs.ToArray());

        SqlRoutineInvocation routine = Sql.RoutineInvocation(
            Sql.SimpleName("SYSTEM$SEND_SNOWFLAKE_NOTIFICATION"),
            Sql.ArgumentList(new SqlArgumentBase[]
            {
                Sql.Argument(textContent),
                Sql.Argument(integration)
            }));

        SqlCall replacementCall = Sql.Call(routine);

        // Marks the call as produced by conversion, not copied from the source.
        TSqlDecorations.MarkAsConversionSynthesisedCall(replacementCall, ctx.ItemInstance);

        return replacementCall;
    }

    #endregion

    #region Param Converters

    /// <summary>
    /// Converts a param value to its Snowflake equivalent.
    /// </summary>
    private SqlExpr? ConvertArgument(string name, SqlExpr value, TSqlToSnowContext ctx)
    {
        // Both a missing value and a literal NULL give null, which makes the caller report the
        // parameter as unhandled.
        if (value == null || ExpressionUtils.IsNullExpression(value))
            return null;

        string? literal = AgentJobReplacerHelper.GetLiteralValue(value);
        if (literal != null)
        {
            // Recipients: trim each address and rejoin with ";"
            if (RecipientParams.Contains(name))
            {
                IEnumerable<string> trimmed = literal.Split(RecipientSeparator).Select(address => address.Trim());
                return Function("STRTOK_TO_ARRAY", StringLiteral(string.Join(RecipientSeparator, trimmed)), StringLiteral(RecipientSeparator));
            }

            // Subject, body and body_format literals are copied as plain string literals.
            return StringLiteral(literal);
        }

        // Skip HTML body format variables — the text_html marker carries the format
        if (name.Equals(ParamBodyFormat, StringComparison.OrdinalIgnoreCase))
            return null;

        // Only variable references the builder reports as converted are used; any other
        // expression, such as a concatenation, returns null.
        if (value is not TSqlAtNameExpr atName || !TSqlAtNameReferenceBuilder.IsConverted(atName, ctx))
            return null;

        SqlExpr reference = TSqlAtNameReferenceBuilder.Build(atName, ctx, variableTransformationProvider);

        // Subject and body variables are passed through as the bare reference.
        if (!RecipientParams.Contains(name))
            return reference;

        // A variable's contents are unknown during conversion, so trimming happens at run time:
        // TRANSFORM(STRTOK_TO_ARRAY(ref, ';'), a -> TRIM(a)).
        SfLambdaExpression trimLambda = SfEmit.Instance.LambdaArrowExpression(
            Sql.SingleNameExpr(TrimLambdaParameter),
            Function("TRIM", Sql.SingleNameExpr(TrimLambdaParameter)));

        return Function("TRANSFORM",
            Function("STRTOK_TO_ARRAY", reference, StringLiteral(RecipientSeparator)),
            trimLambda);
    }

    #endregion
}
