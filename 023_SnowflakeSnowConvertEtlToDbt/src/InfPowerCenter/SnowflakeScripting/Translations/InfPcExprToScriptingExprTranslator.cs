/*
 * Translates Informatica PowerCenter expression trees into Snowflake Scripting SQL expressions by
 * overriding the base translator's handling of stored-procedure calls, lookup calls, function
 * calls and variable references. A lookup call is matched by name against the unconnected lookups.
 * A match becomes one of four things: CURRENT_USER, an inline flat-file scalar subquery, a NULL
 * placeholder carrying issue markers, or a call to a generated UDF with any promoted variables
 * appended. Function names starting with "$$" are picked at run time, so they become a CASE that
 * chooses RPAD or LPAD from the parameter's value. Variable references become host parameters, and
 * a constant reference found in the context is used in place of the stripped name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfExpr.AST;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

public class InfPcExprToScriptingExprTranslator : InformaticaExpressionTranslator
{
    private readonly IReadOnlyDictionary<string, InfPcUnconnectedLookup> unconnectedLookups;
    private readonly string mappingName;
    private readonly IReadOnlyDictionary<string, IReadOnlyList<string>> lookupPromotedVariables;
    /// <summary>
    /// Optional; when null, every stored-procedure call goes straight to the base translation.
    /// </summary>
    private readonly InfPcConstantSpCallLiftSession constantSpCallLiftSession;
    /// <summary>
    /// When set, calls to abort are replaced by NULL instead of being translated by the base class.
    /// </summary>
    private readonly bool abortGateActive;

    public InfPcExprToScriptingExprTranslator(
        IReadOnlyDictionary<string, InfPcUnconnectedLookup> unconnectedLookups,
        string mappingName,
        IReadOnlyDictionary<string, IReadOnlyList<string>> lookupPromotedVariables = null,
        InfPcConstantSpCallLiftSession constantSpCallLiftSession = null,
        bool abortGateActive = false)
    {
        this.unconnectedLookups = unconnectedLookups;
        this.mappingName = mappingName;
        this.lookupPromotedVariables = lookupPromotedVariables;
        this.constantSpCallLiftSession = constantSpCallLiftSession;
        this.abortGateActive = abortGateActive;
    }

    protected override SqlExpr TranslateSpCall(TranslationContext ctx, InfExprSpCall spCall)
    {
        // Falls back to the base translation if there is no session, if TryLift fails, or if it
        // succeeds with a null result. Arguments are lifted with this same context.
        if (constantSpCallLiftSession != null &&
            constantSpCallLiftSession.TryLift(spCall, arg => Translate(arg, ctx), out var lifted) &&
            lifted is not null)
        {
            return lifted;
        }

        return base.TranslateSpCall(ctx, spCall);
    }

    protected override SqlExpr TranslateLookupCall(TranslationContext ctx, InfExprLookupCall infExprLookupCall)
    {
        if (unconnectedLookups != null &&
            unconnectedLookups.TryGetValue(infExprLookupCall.Name.Text, out var unconnectedLookup))
        {
            // A session-user override turns the call into CURRENT_USER() with no arguments, so the
            // lookup arguments are never translated on this path.
            if (InfPcSessionUserSqlOverride.Matches(unconnectedLookup.SqlOverride))
            {
                var fnExpr = SqlEmit.Instance.FunctionExpr(
                    SqlEmit.Instance.SingleNameExpr(SqlEmit.Instance.Ident("CURRENT_USER")),
                    SqlEmit.Instance.ArgumentList(arguments: null));
                // The reported name is the return column's name if there is one, otherwise the
                // lookup's own name.
                var lookupOutName = unconnectedLookup.ReturnColumn?.Name ?? infExprLookupCall.Name.Text;
                return ctx.AddEwiToExpression(
                    fnExpr,
                    IssueName.LookupCallInsideTransformation,
                    lookupOutName);
            }

            var udfName = InfPcUnconnectedLookupUdfBuilder.BuildQualifiedName(
                unconnectedLookup,
                mappingName ?? string.Empty);
            var argsList = new List<SqlArgument>();
            var rawArgs = new List<SqlExpr>();
            for (var i = 0; i < infExprLookupCall.Args.Count; i++)
            {
                var arg = infExprLookupCall.Args[i];
                // A bare port reference that the context can inline is swapped for that port's
                // expression before translation, so the call receives the expression rather than
                // the port name.
                if (arg is InfExprIdAccess idArg &&
                    ctx.TryGetInlinableLocalPortExpression(idArg.Id.Text, out var inlineExpr, out _) &&
                    inlineExpr is not null)
                {
                    arg = inlineExpr;
                }

                var argExpr = Translate(arg, ctx.WithInsideLookupArgument());
                // The bare expressions are kept apart from the wrapped arguments because the
                // flat-file builder takes plain expressions, while the UDF call takes argument
                // nodes.
                rawArgs.Add(argExpr);
                argsList.Add(SqlEmit.Instance.Argument(argExpr));
            }

            // The flat-file path applies only when there is no SQL override; a flat-file lookup
            // that has an override goes on to the UDF call below.
            if (unconnectedLookup.FlatFileSource != null &&
                string.IsNullOrWhiteSpace(unconnectedLookup.SqlOverride))
            {
                var inlineSubquery = InfPcUnconnectedFlatFileLookupBuilder.BuildScalarSubquery(
                    unconnectedLookup,
                    rawArgs,
                    mappingName ?? string.Empty,
                    unconnectedLookup.FlatFileSource!.SourceFolderName);

                if (inlineSubquery is not null)
                {
                    return inlineSubquery;
                }

                // Reached when the builder cannot produce a subquery; the lookup then yields NULL,
                // annotated with why.
                SqlExpr nullPlaceholder = SqlEmit.Instance.LiteralExpr(
                    SqlEmit.Instance.Literal("NULL", LiteralKind.Null));

                if (!unconnectedLookup.FlatFileSource.IsDelimited)
                {
                    var personality = InfPcFlatFileDiagnostics.ForSource(
                        unconnectedLookup.FlatFileSource);
                    // Each diagnostic wraps the result of the one before, so all of them stay
                    // attached to the same placeholder.
                    foreach (var (issueName, parameters) in personality)
                    {
                        nullPlaceholder = ctx.AddEwiToExpression(nullPlaceholder, issueName, parameters);
                    }
                }
                else
                {
                    nullPlaceholder = ctx.AddEwiToExpression(
                        nullPlaceholder,
                        IssueName.LookupDependentTransformationNotMigrated,
                        ":LKP." + infExprLookupCall.Name.Text);
                }

                return nullPlaceholder;
            }

            // Promoted variables follow the translated arguments in list order; for example, a
            // promoted name X adds the host parameter v__X as an extra trailing argument.
            if (lookupPromotedVariables != null &&
                lookupPromotedVariables.TryGetValue(infExprLookupCall.Name.Text, out var promotedNames))
            {
                foreach (var promotedName in promotedNames)
                {
                    argsList.Add(SqlEmit.Instance.Argument(
                        SqlEmit.Instance.HostParameterName(
                            SqlEmit.Instance.SingleNameExpr(SqlEmit.Instance.Ident("v__" + promotedName)))));
                }
            }

            return SqlEmit.Instance.FunctionExpr(
                SqlEmit.Instance.SingleNameExpr(SqlEmit.Instance.Ident(udfName)),
                SqlEmit.Instance.ArgumentList(argsList.ToArray()));
        }

        // Reached when there is no lookup table or the name has no match; the lookup is reported
        // as ":LKP." followed by its name.
        SqlExpr nullLiteral = SqlEmit.Instance.LiteralExpr(
            SqlEmit.Instance.Literal("NULL", LiteralKind.Null));

        return ctx.AddEwiToExpression(
            nullLiteral,
            IssueName.LookupDependentTransformationNotMigrated,
            ":LKP." + infExprLookupCall.Name.Text);
    }

    protected override SqlExpr TranslateFunctionExpr(TranslationContext ctx, InfExprCall e)
    {
        // An ordinal prefix test; such names are resolved by TranslateParameterizedFunctionName
        // rather than the base function mapping.
        if (e.FunctionName.Text.StartsWith("$$", StringComparison.Ordinal))
        {
            return TranslateParameterizedFunctionName(ctx, e);
        }

        // The name is compared case-insensitively, and the call's arguments are dropped.
        if (abortGateActive &&
            string.Equals(e.FunctionName.Text, "abort", StringComparison.OrdinalIgnoreCase))
        {
            return SqlEmit.Instance.LiteralExpr(
                SqlEmit.Instance.Literal("NULL", LiteralKind.Null));
        }

        return base.TranslateFunctionExpr(ctx, e);
    }

    private SqlExpr TranslateParameterizedFunctionName(TranslationContext ctx, InfExprCall e)
    {
        var rawName = e.FunctionName.Text;
        var hostParameterName = ResolveHostParameterName(rawName, ctx);

        // BuildPadCall runs once per branch, so the arguments are translated twice. The CASE has
        // no ELSE, so any parameter value other than RPAD or LPAD gives NULL.
        var rpadWhen = SqlEmit.Instance.CaseWhen(
            SqlEmit.Instance.Eql(
                BuildUpperHostParam(hostParameterName),
                BuildStringLiteral("RPAD")),
            BuildPadCall("RPAD", e, ctx));

        var lpadWhen = SqlEmit.Instance.CaseWhen(
            SqlEmit.Instance.Eql(
                BuildUpperHostParam(hostParameterName),
                BuildStringLiteral("LPAD")),
            BuildPadCall("LPAD", e, ctx));

        // A null operand makes this a searched CASE, so each WHEN holds its own equality test.
        var searchedCase = SqlEmit.Instance.CaseExpr(
            null,
            new SqlCaseOption[] { rpadWhen, lpadWhen });

        return ctx.AddEwiToExpression(
            searchedCase,
            IssueName.DataDrivenFunctionNameNotLiftedToCase,
            hostParameterName);
    }

    protected override SqlExpr TranslateVariableAccess(InfExprVarRefAccess varRef, TranslationContext ctx)
    {
        // Built-in variables keep the base translation; all other names become host parameters.
        if (InfPcNameUtilities.IsBuiltInVariable(varRef.VarRef.Text))
        {
            return base.TranslateVariableAccess(varRef, ctx);
        }

        var hostParameterName = ResolveHostParameterName(varRef.VarRef.Text, ctx);

        return SqlEmit.Instance.HostParameterName(
            SqlEmit.Instance.SingleNameExpr(SqlEmit.Instance.Ident(hostParameterName)));
    }

    private string ResolveHostParameterName(string rawName, TranslationContext ctx)
    {
        var stripped = InfPcNameUtilities.StripVariablePrefix(rawName);
        var varRef = ctx.FindVariableReference(stripped);

        // If the context finds no reference, or the reference has no constant, the stripped name
        // is used.
        return varRef?.ReferencedVariable.ConstantReference ?? stripped;
    }

    private SqlExpr BuildUpperHostParam(string hostParameterName)
    {
        var hostParameter = SqlEmit.Instance.HostParameterName(
            SqlEmit.Instance.SingleNameExpr(SqlEmit.Instance.Ident(hostParameterName)));

        // Upper-casing the value lets rpad, Rpad and RPAD all match the same branch.
        return SqlEmit.Instance.FunctionExpr(
            SqlEmit.Instance.SingleNameExpr(SqlEmit.Instance.Ident("UPPER")),
            SqlEmit.Instance.ArgumentList(new SqlArgumentBase[] { SqlEmit.Instance.Argument(hostParameter) }));
    }

    private SqlExpr BuildPadCall(string padFunctionName, InfExprCall e, TranslationContext ctx)
    {
        // Arguments keep their source order and are translated in the caller's context.
        var args = e.Args.Select(arg => SqlEmit.Instance.Argument(Translate(arg, ctx))).ToArray();

        return SqlEmit.Instance.FunctionExpr(
            SqlEmit.Instance.SingleNameExpr(SqlEmit.Instance.Ident(padFunctionName)),
            SqlEmit.Instance.ArgumentList(args));
    }

    /// <summary>
    /// The text is placed between single quotes as is; the only callers pass RPAD and LPAD.
    /// </summary>
    private static SqlExpr BuildStringLiteral(string unquoted) =>
        SqlEmit.Instance.LiteralExpr(
            SqlEmit.Instance.Literal($"'{unquoted}'", LiteralKind.String));
}
