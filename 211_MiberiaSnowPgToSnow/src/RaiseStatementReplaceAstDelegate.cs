/*
 * Converts a PostgreSQL RAISE statement into Snowflake statements. An INFO raise inside a FOR loop
 * classified Elide or CaptureHandlerField, whose arguments read a field of the loop record,
 * becomes one SYSTEM$LOG_INFO call. Every other raise registers RAISE_MESSAGE_UDP and
 * STRING_FORMAT_UDF and becomes a CALL to PUBLIC.RAISE_MESSAGE_UDP with the level literal from the
 * local raise context. Subclasses pick an issue decoration through IssueToUse and may append
 * statements through AddFinalStats.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Keyword = Miberia.Pg.Sql.Ast.Keyword;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.Collections.Generic;
using System.Linq;


namespace Miberia.Snow.PgToSnow;

public abstract class RaiseStatementReplaceAstDelegate : MultiReplaceAstDelegate<PgStat, SqlStat, PgToSnowContext, LocalRaiseContext>
{
    private static readonly PgEmit Pg = PgEmit.Instance;
    private const string RaiseMessage = "RAISE_MESSAGE_UDP";
    private const string StringFormatUDF = "STRING_FORMAT_UDF";
    /// <summary>
    /// Levels accepted by IsValidLevel; any other level keyword makes that check false.
    /// </summary>
    private static readonly HashSet<Keyword> ValidLevels = new()
    {
        Keyword.Notice,
        Keyword.Warning,
        Keyword.Exception,
        Keyword.Info,
        Keyword.Log
    };

    /// <summary>
    /// Null means no EWI decoration; a subclass value tags both the SYSTEM$LOG_INFO form and the
    /// CALL form.
    /// </summary>
    protected virtual IssueName? IssueToUse => null;

    protected override SqlStat[] NewNodes(PgStat node, PgToSnowContext ctx, ref LocalRaiseContext localContext)
    {
        var raiseStat = (PgRaiseStat)node.Stat;
        // The log form also needs the first option to be an expression, since it serves as the
        // message.
        if (IsConvertibleRecordInfo(raiseStat, ctx) &&
            raiseStat.Options.First is SqlExpr message)
        {
            var recordInfoStat = CreateSystemLogInfo(raiseStat, message);
            if (IssueToUse != null)
            {
                EwiProcessor.AddEwiDecoration(recordInfoStat, ctx, IssueToUse.Value);
            }

            return new SqlStat[] { recordInfoStat };
        }

        // With no UdfManager nothing is registered, but the CALL statement is still produced.
        ctx.UdfManager?.AddUDF(RaiseMessage, ctx, udfSourceLanguage: null);
        ctx.UdfManager?.AddUDF(StringFormatUDF, ctx, udfSourceLanguage: null);
        return GetStats(raiseStat, ctx, ref localContext).ToArray();
    }

    private static bool IsConvertibleRecordInfo(PgRaiseStat raiseStat, PgToSnowContext ctx)
    {
        // Only INFO qualifies, and only when record-usage classification is enabled for this
        // context.
        if (!PgRecordUsageClassifier.IsEnabledFor(ctx) || !raiseStat.Level.HasValue || raiseStat.Level.Value.Kind != Keyword.Info)
        {
            return false;
        }

        // The nearest enclosing FOR statement supplies the loop record; with a single option there
        // are no arguments that could read it.
        var loop = ctx.GetParents().FirstOfType<SqlForStatement>(ctx);
        if (raiseStat.Options.Count <= 1 || loop is null)
        {
            return false;
        }

        var usage = PgRecordUsageClassifier.ClassificationOf(loop, ctx);
        return usage is PgRecordUsageKind.Elide or PgRecordUsageKind.CaptureHandlerField &&
            ReadsLoopRecordField(raiseStat, loop);
    }

    private static bool ReadsLoopRecordField(PgRaiseStat raiseStat, SqlForStatement loop)
    {
        if (!loop.NameList.Names.Any())
        {
            return false;
        }

        // Only the first loop variable is treated as the record.
        var recordName = PgRecordUsageClassifier.SimpleNameOf(loop.NameList.Names.First);
        if (string.IsNullOrEmpty(recordName))
        {
            return false;
        }

        // The first option is the format string, so only the arguments after it are searched.
        return raiseStat.Options.Skip(1).OfType<SqlExpr>()
            .Any(expression => ExpressionReadsRecordField(expression, recordName));
    }

    private static bool ExpressionReadsRecordField(SqlExpr expr, string recordName)
    {
        if (IsRecordField(expr, recordName))
        {
            return true;
        }

        // Besides the expression itself, every descendant expression is checked, so a field read
        // nested inside a function call also counts.
        return ((Compound)expr).DescendentCompounds(includeSelf: false).OfType<SqlExpr>()
            .Any(descendant => IsRecordField(descendant, recordName));
    }

    /// <summary>
    /// Recognizes three shapes of a record field read: member access on the record, a qualified
    /// name whose left part is the record, or a dotted name whose simple name matches.
    /// </summary>
    private static bool IsRecordField(SqlExpr expr, string recordName)
    {
        if (expr is SqlMemberAccessExpr memberAccess &&
            memberAccess.Owner is ISqlName owner &&
            memberAccess.Member != null &&
            PgRecordUsageClassifier.NamesMatch(PgRecordUsageClassifier.SimpleNameOf(owner), recordName))
        {
            return true;
        }

        if (expr is SqlQualifiedNameExpr qualified &&
            qualified.Left is ISqlName left &&
            qualified.Right is ISqlName right &&
            !string.IsNullOrEmpty(PgRecordUsageClassifier.SimpleNameOf(right)) &&
            PgRecordUsageClassifier.NamesMatch(PgRecordUsageClassifier.SimpleNameOf(left), recordName))
        {
            return true;
        }

        if (expr is ISqlName name)
        {
            var fullName = name.GetName(NameFormat.FullyQualified) ?? string.Empty;
            return fullName.Contains('.') && PgRecordUsageClassifier.NamesMatch(
                PgRecordUsageClassifier.SimpleNameOf(name), recordName);
        }

        return false;
    }

    private static SqlStat CreateSystemLogInfo(PgRaiseStat raiseStat, SqlExpr message)
    {
        // Every expression option is collected, with the format string first.
        var formatArguments = new List<SqlArgumentBase>();
        foreach (var option in raiseStat.Options.OfType<SqlExpr>())
        {
            formatArguments.Add(Sql.Argument(option));
        }

        // With arguments, everything is concatenated; e.g. RAISE INFO 'v %', rec.x gives
        // SYSTEM$LOG_INFO(CONCAT('v %', rec.x)).
        if (formatArguments.Count > 1)
        {
            message = Sql.FunctionExpr(Sql.SingleNameExpr("CONCAT"), Sql.ArgumentList(formatArguments));
        }

        return Pg.Stat(Sql.FunctionExpr(Sql.SingleNameExpr("SYSTEM$LOG_INFO"), Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(message) })), true);
    }

    /// <summary>
    /// Only the immediate parent is checked, so a raise nested deeper inside a handler gives false.
    /// </summary>
    protected bool IsInsideException(PgToSnowContext context)
    {
        var parent = context.GetParents().FirstOrDefault();
        return parent is SqlExceptionHandler;
    }

    protected bool HasRaiseExpression(PgRaiseStat node) => node.Options.First is SqlExpr;

    protected bool IsValidLevel(PgRaiseStat node) => node.Level.HasValue && ValidLevels.Contains(node.Level.Value.Kind);

    private IList<SqlStat> GetStats(PgRaiseStat node, PgToSnowContext ctx, ref LocalRaiseContext localContext)
    {
        var newStats = new List<SqlStat>();

        // Once any raise goes through the CALL form the flag stays set on the shared context.
        if(!ctx.HasLetRaiseMessage)
        {
            ctx.HasLetRaiseMessage = true;
        }

        var call = CreateCallStat(node, ref localContext);

        if (IssueToUse != null)
        {
            EwiProcessor.AddEwiDecoration(call, ctx, IssueToUse.Value);
        }
        newStats.Add(call);

        // The hook runs after the call is added, so statements from a subclass follow it.
        AddFinalStats(newStats);

        return newStats;
    }

    protected virtual void AddFinalStats(List<SqlStat> newStats)
    {
    }

    private SqlStat CreateCallStat(PgRaiseStat node, ref LocalRaiseContext localContext) =>
    Pg.Stat(Sql.Call(Sql.RoutineInvocation(Sql.SimpleName($"PUBLIC.{RaiseMessage}"), CreateRaise(node, ref localContext))), true);

    private SqlArgumentList CreateRaise(PgRaiseStat node, ref LocalRaiseContext localContext)
    {
        // Calcular la expresión del nivel SQL y la de los argumentos
        var levelArg = Sql.Argument(Sql.LiteralExpr(localContext.LevelName));

        // With only a message, the call takes two arguments: the level literal and the message.
        if (node.Options.Count == 1)
        {
            return Sql.ArgumentList(new List<SqlArgumentBase> { levelArg, Sql.Argument(ObtainExprFromRaiseExpression(node.Options.First)) });
        }

        var arrayArguments = new List<SqlArgumentBase>();
        var option = ObtainExprFromRaiseExpression(node.Options.First);

        // A bare name used as the format is passed as a host parameter; other expressions pass as
        // they are.
        if (option is SqlSingleNameExpr)
        {
            option = Sql.HostParameterName(option);
        }

        // Each remaining argument gets the same treatment: single names become host parameters.
        foreach (var expr in node.Options.Skip(1))
        {
            if (ObtainExprFromRaiseExpression(expr) is SqlSingleNameExpr)
            {
                arrayArguments.Add(Sql.Argument(Sql.HostParameterName(ObtainExprFromRaiseExpression(expr))));
            }
            else
            {
                arrayArguments.Add(Sql.Argument(ObtainExprFromRaiseExpression(expr)));
            }
        }

        // The remaining arguments are packed into one array; e.g. RAISE NOTICE 'a % b %', x, 1
        // yields (level, 'a % b %', ARRAY_CONSTRUCT(x as host parameter, 1)).
        var formatCall = Sql.FunctionExpr(Sql.SingleNameExpr("ARRAY_CONSTRUCT"), Sql.ArgumentList(arrayArguments));

        return Sql.ArgumentList(new List<SqlArgumentBase> { levelArg, Sql.Argument(option), Sql.Argument(formatCall) });
    }

    /// <summary>
    /// Callers rely on every raise option being a SqlExpr; the cast performs no conversion.
    /// </summary>
    private SqlExpr ObtainExprFromRaiseExpression(ISqlRaiseOption node)
    {
        return (SqlExpr)node;
    }
}
