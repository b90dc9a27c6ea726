/*
 * Rewrites an EXEC whose target procedure is held in a variable into a call the generated script
 * can run. IsApplicable accepts a node through either of two checks: the general dynamic-call
 * check, or a narrower check for calls with OUTPUT arguments inside procedural objects.
 * ReplaceTopLevel re-inspects the original node: if any argument is OUTPUT it builds a direct CALL
 * through a helper variable; otherwise it emits EXECUTE IMMEDIATE 'CALL IDENTIFIER(?)(...)' with
 * USING binds. Helper variables are named from the shared context counter
 * DynamicProcedureCallIndex, which each replacement reads and then increments, so the order of
 * replacements decides the suffixes. Declarations go to the anonymous-block or procedure
 * declaration list held on the context.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<
    Miberia.AnsiSql.AST.SqlExecute,
    Miberia.AnsiSql.AST.ISqlStatement,
    Miberia.Snow.TSqlToSnow.TSqlToSnowContext>;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Exported for both the TSql-&gt;Snow and Sy-&gt;Snow pipelines; all three dependencies are
/// supplied through the importing constructor.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[method: ImportingConstructor]
public class TSqlDynamicProcedureExecuteReplacer(TSqlExecuteProcedureUtilities executeProcedureUtilities,
    ITSqlProcedureVariableTransformationProvider nameProvider,
    [Import("TSql->Snow", typeof(ISqlDataTypeMapper))] ISqlDataTypeMapper dataTypeMapper)
    : TopLevelUnitReplaceAstDelegate<SqlExecute, ISqlStatement, TSqlToSnowContext>
{
    /// <summary>
    /// Base name of the helper that holds the qualified procedure name. The first dynamic call uses
    /// it unchanged, the second gets _2, the third _3, through GetHelperName.
    /// </summary>
    private const string QualifiedProcedureName = "SSC_EXEC_PROC_NAME";
    /// <summary>
    /// Prefix for argument helper variables, followed by the 1-based argument position: the second
    /// argument of the first call is SSC_EXEC_ARG_2, and of the third call SSC_EXEC_ARG_2_3.
    /// </summary>
    private const string ArgumentNamePrefix = "SSC_EXEC_ARG_";

    public override PriorityLevel SCPriority => PriorityLevel.RootLevel;

    /// <summary>
    /// Passing either check is enough; ReplaceTopLevel then chooses the output-call path only by
    /// whether the original EXEC has an OUTPUT argument.
    /// </summary>
    protected override bool IsApplicable(SqlExecute node, TSqlToSnowContext context) =>
        CanTransform(node, context) || CanTransformOutputCall(node, context);

    internal static bool CanTransform(SqlExecute node, TSqlToSnowContext context)
    {
        if (!context.ShouldMigrateToSnowScript || context.IsInsideExec) return false;
        // Anonymous-block batches are only handled when they produce exactly one result set.
        if (context.BatchToAnonymousBlock && context.TotalResultSet != 1) return false;
        // A decoration on the node flags a loop-driven dynamic call whose results cannot be
        // handled, and such a call is left untouched.
        if (TSqlDecorations.HasUnsupportedLoopDynamicProcedureResult(node, context.ItemInstance))
        {
            return false;
        }

        // Looks for the nearest enclosing routine body; a call inside a routine flagged for a
        // conflict between multiple results and a scalar return value is rejected.
        var returnValueConflict = AncestorSearchExtensions.FirstOfType<TSqlRoutineBody>(context.GetParents(), context);
        if (returnValueConflict != null &&
            TSqlDecorations.HasDynamicProcedureMultipleResultScalarReturnConflict(returnValueConflict, context.ItemInstance))
        {
            return false;
        }

        // The last admission rule for the variable-target call is decided by the shared utility;
        // every earlier check only rejects.
        if (!TSqlDynamicProcedureCallUtilities.IsAdmittedVariableProcedureExecute(
                node, context, context.ItemInstance))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Output-call path: only inside a procedural object, never in an anonymous-block batch, inside
    /// another exec, or under an INSERT ... EXEC.
    /// </summary>
    private static bool CanTransformOutputCall(SqlExecute node, TSqlToSnowContext context)
    {
        if (!context.ShouldMigrateToSnowScript || !context.IsInsideProceduralObject ||
            context.BatchToAnonymousBlock || context.IsInsideExec ||
            AncestorSearchExtensions.HasOfType<TSqlInsertIntoExecute>(context.GetParents(), context))
        {
            return false;
        }

        // The target must be an @-variable of scalar type. A return-status capture (EXEC @rc = @p)
        // or a WITH clause disqualifies the call.
        if (node.ExecuteBody is not TSqlExecuteBody body ||
            body.ModuleName?.Name is not TSqlAtName ||
            body.ReturnStatusName.HasValue ||
            body.WithClause.HasValue ||
            !IsScalarVariable(body.ModuleName.Name.GetName(NameFormat.CI), context))
        {
            return false;
        }

        // The count comparison ensures every parameter is a plain procedure argument; at least one
        // of them must also be marked OUTPUT.
        var arguments = body.Parameters.OfType<TSqlExecuteProcedureArg>().ToList();
        if (arguments.Count != body.Parameters.Count ||
            !arguments.Any(argument => argument.Output.HasValue))
        {
            return false;
        }

        // Arguments must be all named or all positional; for example, three arguments with one
        // named are rejected.
        var namedArguments = arguments.Count(argument => argument.Name.HasValue);
        if (namedArguments != 0 && namedArguments != arguments.Count)
        {
            return false;
        }

        // A single unbindable argument, such as an arithmetic expression or a function call,
        // rejects the whole call.
        return arguments.All(argument => IsBindableOutputCallArgument(argument, context));
    }

    /// <summary>
    /// Scalar variables bind whether or not they are OUTPUT. Literals and negated literals are
    /// accepted only as input and only when they are not hex literals. Every other value kind is
    /// rejected.
    /// </summary>
    private static bool IsBindableOutputCallArgument(TSqlExecuteProcedureArg argument, TSqlToSnowContext context)
    {
        return argument.Value switch
        {
            TSqlAtNameExpr name => IsScalarVariable(name.GetName(NameFormat.CI), context),
            ISqlLiteral literal => !argument.Output.HasValue && !IsBinaryLiteral(literal),
            SqlNegate { Expr: ISqlLiteral inner } => !argument.Output.HasValue && !IsBinaryLiteral(inner),
            _ => false
        };
    }

    private static bool IsBinaryLiteral(ISqlLiteral literal) =>
        literal is SqlLiteralExpr expression && TSqlHexIntegerLiteral.IsHexLiteral(expression);

    /// <summary>
    /// Resolves the case-insensitive name through the symbol resolver. Only a local variable or
    /// parameter with a known type counts, and table and cursor types are excluded.
    /// </summary>
    private static bool IsScalarVariable(string name, TSqlToSnowContext context)
    {
        var symbol = context.SymbolResolver.GetSymbol(TSqlSymbolKeyFactory.Instance.CreateKey(name));
        if (symbol is not (ILocalVariableSymbol or IParameterSymbol) ||
            ((ISqlTypeSymbol)symbol).Type is not { } symbolType)
        {
            return false;
        }
        var typeValue = symbolType.Value;
        return typeValue is not SqlType.Table and not SqlType.Cursor;
    }

    /// <summary>
    /// Source-level facts (the target variable, OUTPUT flags, original arguments) are read from the
    /// original node when the context supplies one; converted argument values come from the
    /// converted node. If either shape is wrong, the node is returned unchanged and false is
    /// reported.
    /// </summary>
    protected override bool ReplaceTopLevel(SqlExecute node, TSqlToSnowContext ctx, out ISqlStatement result)
    {
        var originalExecute = ctx.OriginalNode as SqlExecute ?? node;
        if (originalExecute.ExecuteBody is not TSqlExecuteBody originalBody ||
            originalBody.ModuleName?.Name is not TSqlAtName procedureVariable ||
            node.ExecuteBody is not TSqlExecuteBody convertedBody)
        {
            result = node;
            return false;
        }

        if (originalBody.Parameters.Any(argument =>
            argument is TSqlExecuteProcedureArg procedureArgument && procedureArgument.Output.HasValue))
        {
            result = BuildOutputCall(procedureVariable, originalBody, convertedBody, ctx);
            return true;
        }

        if (ctx.BatchToAnonymousBlock)
        {
            ctx.TotalResultSet = 0;
        }

        // The callee may be null. Null makes the arguments be copied without parameter mapping,
        // and the procedure name be qualified by a run-time CASE instead of from the symbol.
        var callee = TSqlDynamicProcedureCallUtilities.ResolveLiteralCallee(
            originalExecute,
            procedureVariable,
            originalBody.Parameters.Count,
            ctx.SymbolResolver,
            ctx.ItemInstance);

        var executeContext = new ExecuteProcedureContext
        {
            ProcedureSymbol = callee,
            OutputCursors = []
        };

        // The index is taken and the counter bumped before any helper is named, so the name helper
        // and the argument helpers of this call share one suffix.
        var helperIndex = ctx.DynamicProcedureCallIndex;
        ctx.DynamicProcedureCallIndex++;

        var helperName = GetHelperName(QualifiedProcedureName, helperIndex);
        // With a resolved callee the arguments are mapped against its parameters; without one each
        // argument is copied, with variable names passed through the name provider.
        var arguments = callee is null
            ? BuildUnresolvedArguments(originalBody.Parameters, ctx)
            : executeProcedureUtilities.ObtainArgumentList(
                originalBody.Parameters,
                executeContext,
                ctx);
        var variableName = GetEmittedVariableName(procedureVariable, ctx);
        var callVariableSymbol = ctx.SymbolResolver.GetSymbol(
            TSqlSymbolKeyFactory.Instance.CreateKey(procedureVariable.GetName(NameFormat.CI)));
        // The variable's declared default supplies a transform-time name only when it is a
        // literal, for example DECLARE @p ... = 'dbo.p'; any other initializer yields null.
        var initialValue = GetLiteralProcedureName(
            callVariableSymbol is ILocalVariableSymbol callVariable ? callVariable.DefaultValue : null);
        // In an anonymous block, literal names recorded as decorations on the converted node, then
        // on the original node, are tried when the default gave none.
        if (ctx.BatchToAnonymousBlock)
        {
            initialValue ??= TSqlDecorations.GetLiteralDynamicProcedureName(node, ctx.ItemInstance);
            initialValue ??= TSqlDecorations.GetLiteralDynamicProcedureName(
                originalExecute, ctx.ItemInstance);
        }
        var qualifiedName = BuildQualifiedProcedureExpression(
            variableName,
            initialValue,
            callee,
            ctx);
        // When true, the helper is declared without an initializer and assigned at the call site
        // from a run-time expression, so it reflects the variable's value at that point. Outside
        // anonymous blocks this holds when no callee was resolved and the target is a local rather
        // than a parameter. Inside anonymous blocks it holds when the literal is reassigned or no
        // literal was found.
        var variableSymbolHasNoLiteral = callee is null && callVariableSymbol is ILocalVariableSymbol;
        if (ctx.BatchToAnonymousBlock)
        {
            variableSymbolHasNoLiteral =
                TSqlDecorations.IsLiteralDynamicProcedureNameReassigned(
                    originalExecute, ctx.ItemInstance) ||
                initialValue is null;
        }
        SqlExpr initializer = qualifiedName;
        if (variableSymbolHasNoLiteral)
        {
            qualifiedName = BuildQualifiedProcedureExpression(variableName, null, null, ctx);
            initializer = null;
        }
        AddDeclaration(ctx, helperName, Sf.StringType(), initializer);
        // The first USING item feeds the IDENTIFIER(?) placeholder, so it must precede every
        // argument bind.
        var procedureIdentifier = Sql.UsingItem(Sql.SingleNameExpr(helperName));
        var usingItems = new List<ISqlUsingItem> { procedureIdentifier };
        var argumentReferences = new List<string>();
        // Null when the callee is unresolved; ParameterType then yields null and no argument is
        // treated as VARIANT.
        var parameters = callee?.GetParameters(ctx.SymbolResolver.KeyFactory);
        // Each argument adds one USING item and one placeholder in the same position, keeping
        // binds and placeholders aligned.
        for (var index = 0; index < arguments.Count; index++)
        {
            var argument = (SqlExpr)arguments[index];
            var argumentExpression = argument.GetExpr();
            var bind = GetBindExpression(
                argumentExpression, originalBody.Parameters, parameters, index, helperIndex, ctx);
            usingItems.Add(Sql.UsingItem(bind));
            string argumentReference = "?";
            // For a VARIANT parameter the bound value is wrapped in TO_VARIANT. Its helper is
            // declared as VARIANT in GetBindExpression.
            if (IsVariantParameter(parameters, index))
            {
                argumentReference = "TO_VARIANT(?)";
            }
            // A named argument keeps its name in the call text, so with three arguments where the
            // second is named NAME the list reads ?, NAME => ?, ?.
            if (argument is SqlNamedArgument named)
            {
                argumentReference =
                    $"{named.ParameterName.GetName(NameFormat.CI)} => {argumentReference}";
            }
            argumentReferences.Add(argumentReference);
        }
        // For example, two positional arguments give CALL IDENTIFIER(?)(?, ?) bound USING
        // (SSC_EXEC_PROC_NAME, first bind, second bind).
        var sql =
            $"CALL IDENTIFIER(?)({string.Join(", ", argumentReferences)})";
        var usingClause = Sql.Using(true, Sequence.Create<ISqlUsingItem, SqlComma>(usingItems, null, false), true);
        var execute = Sql.Execute(
            Sql.ExecuteImmediate(),
            Sql.ExecuteBodyExpr(
                Sql.LiteralExpr(sql),
                Sequence.Create<SqlExecuteBodyOption>(Sql.ExecuteBodyUsing(usingClause))));
        // Outside anonymous blocks the execute is decorated as one that returns values.
        if (!ctx.BatchToAnonymousBlock)
        {
            TSqlDecorations.SetIsExecuteWithReturnValues(execute, ctx.ItemInstance);
        }

        // The run-time assignment must run before the execute that reads the helper, so both are
        // returned as one compound statement in that order.
        if (variableSymbolHasNoLiteral)
        {
            var assignHelper = Sf.Stat(
                Sf.AssignStat(Sql.SimpleName(helperName), qualifiedName), semicolon: true);

            var terminatedExecute = TerminateExecute(execute, ctx);
            List<ISqlStatement> statements = [assignHelper, terminatedExecute];
            result = Sql.CompoundStat(statements, null, null);
            return true;
        }
        result = execute;
        return true;
    }

    /// <summary>
    /// Inside an anonymous block or under a loop statement the execute is wrapped as a
    /// semicolon-terminated statement; elsewhere it is returned as is.
    /// </summary>
    private static ISqlStatement TerminateExecute(SqlExecute execute, TSqlToSnowContext ctx)
    {
        if (ctx.BatchToAnonymousBlock ||
            AncestorSearchExtensions.HasOfType<ISqlLoopStatement>(ctx.GetParents(), ctx))
        {
            return Sf.Stat(execute, semicolon: true);
        }

        return execute;
    }

    /// <summary>
    /// Builds a direct CALL instead of EXECUTE IMMEDIATE. The helper is declared without an
    /// initializer and assigned the run-time qualified name, and the CALL names its target through
    /// that helper as a host parameter. Variable arguments are passed as host-parameter references
    /// under their transformed names.
    /// </summary>
    private ISqlStatement BuildOutputCall(
        TSqlAtName procedureVariable,
        TSqlExecuteBody originalBody,
        TSqlExecuteBody convertedBody,
        TSqlToSnowContext ctx)
    {
        var helperName = GetHelperName(QualifiedProcedureName, ctx.DynamicProcedureCallIndex);
        ctx.DynamicProcedureCallIndex++;
        AddDeclaration(ctx, helperName, Sf.StringType(), null);

        var qualifiedName = BuildQualifiedProcedureExpression(
            GetEmittedVariableName(procedureVariable, ctx),
            null,
            null,
            ctx);
        var assignHelper = Sf.Stat(
            Sf.AssignStat(Sql.SimpleName(helperName), qualifiedName),
            semicolon: true);

        var arguments = new List<SqlArgumentBase>();
        var convertedArguments = convertedBody.Parameters;
        // If conversion changed the argument count, positions no longer line up, so literal values
        // are read from the original arguments instead.
        if (convertedArguments.Count != originalBody.Parameters.Count)
        {
            convertedArguments = originalBody.Parameters;
        }
        for (var index = 0; index < originalBody.Parameters.Count; index++)
        {
            // Arguments that are not procedure arguments are dropped, so later positions shift in
            // the emitted list.
            if (originalBody.Parameters[index] is not TSqlExecuteProcedureArg procedureArgument)
            {
                continue;
            }

            SqlExpr expression = procedureArgument.Value;
            if (procedureArgument.Value is TSqlAtNameExpr variable)
            {
                var procedureVariableName =
                    nameProvider.TransformName(variable.GetName(NameFormat.CI));
                expression = Sql.HostParameterName(Sql.SingleNameExpr(procedureVariableName));
            }
            else if (convertedArguments[index] is TSqlExecuteProcedureArg { Value: { } literal })
            {
                expression = literal;
            }

            if (procedureArgument.Name.HasValue)
            {
                var name = GetEmittedVariableName(procedureArgument.Name.Value, ctx);
                arguments.Add(Sql.NamedArgument(Sql.SimpleName(name), expression));
            }
            else
            {
                arguments.Add(Sql.Argument(expression));
            }
        }

        var call = Sql.Call(
            Sql.RoutineInvocation(
                Sf.IdentifierName(Sql.HostParameterName(Sql.SingleNameExpr(helperName))),
                Sql.ArgumentList(arguments)));
        List<ISqlStatement> statements = [assignHelper, Sf.Stat(call, semicolon: true)];
        return Sql.CompoundStat(statements, null, null);
    }

    /// <summary>
    /// Used only when the callee is unresolved. Name-valued arguments become plain names through
    /// the name provider, other values pass through unchanged, and non-procedure arguments are
    /// skipped.
    /// </summary>
    private List<SqlArgumentBase> BuildUnresolvedArguments(
        Sequence<TSqlExecuteArg> arguments,
        TSqlToSnowContext ctx)
    {
        var result = new List<SqlArgumentBase>();
        foreach (var argument in arguments)
        {
            if (argument is not TSqlExecuteProcedureArg procedureArgument)
            {
                continue;
            }

            SqlExpr expression = procedureArgument.Value;
            if (procedureArgument.Value is ISqlName variable)
            {
                expression = Sql.SingleNameExpr(GetEmittedVariableName(variable, ctx));
            }
            if (procedureArgument.Name.HasValue)
            {
                var name = GetEmittedVariableName(procedureArgument.Name.Value, ctx);
                result.Add(Sql.NamedArgument(Sql.SimpleName(name), expression));
            }
            else
            {
                result.Add(Sql.Argument(expression));
            }
        }

        return result;
    }

    /// <summary>
    /// Shared renaming rule for target variables, argument variables and argument names: the
    /// case-insensitive name run through the name provider.
    /// </summary>
    private string GetEmittedVariableName(ISqlName name, TSqlToSnowContext ctx)
    {
        var identifier = name.GetName(NameFormat.CI);
        return nameProvider.TransformName(identifier);
    }

    /// <summary>
    /// Outside anonymous blocks, a resolved callee gives CURRENT_DATABASE() joined to the callee's
    /// scope name through the public-schema separator. Otherwise a CASE over the bracket-stripped
    /// variable value qualifies the name at run time.
    /// </summary>
    private static SqlExpr BuildQualifiedProcedureExpression(
        string procedureVariableName,
        string literalProcedureName,
        IProcedureSymbol callee,
        TSqlToSnowContext ctx)
    {
        if (ctx.BatchToAnonymousBlock)
        {
            return BuildAnonymousBlockQualifiedProcedureExpression(
                procedureVariableName, literalProcedureName);
        }

        var schemaSeparator = "." + CommonUtils.PublicSchema + ".";
        if (callee is not null)
        {
            return PrefixWithCurrentDatabase(
                Sql.LiteralExpr(CommonUtils.ToSnowflakeIdentifier(
                    callee.ScopeName, null, false, true, ctx)),
                schemaSeparator);
        }

        // Worked cases for the CASE below: 'p' and 'dbo.p' become the current database, the public
        // schema and p; 'sales.p' becomes the current database, a dot and sales.p; 'db.dbo.p'
        // becomes db, the public schema and p; 'db.sales.p' stays as written.
        var noDot = Sql.Eql(BuildDotCount(procedureVariableName), Sql.SignedNumericLiteral(0));
        var oneDot = Sql.Eql(BuildDotCount(procedureVariableName), Sql.SignedNumericLiteral(1));
        var twoDot = Sql.Eql(BuildDotCount(procedureVariableName), Sql.SignedNumericLiteral(2));
        var firstPart = Sql.Eql(
            BuildFunction("UPPER", BuildSplitPart(procedureVariableName, 1)),
            Sql.LiteralExpr("DBO"));
        var secondPart = Sql.Eql(
            BuildFunction("UPPER", BuildSplitPart(procedureVariableName, 2)),
            Sql.LiteralExpr("DBO"));

        var databaseProcedureName = PrefixWithCurrentDatabase(
            BuildNormalizedProcedureName(procedureVariableName), ".");
        var schemaProcedureName = PrefixWithCurrentDatabase(
            BuildNormalizedProcedureName(procedureVariableName), schemaSeparator);
        var schemaProcedurePart = PrefixWithCurrentDatabase(
            BuildSplitPart(procedureVariableName, 2), schemaSeparator);
        var databaseSchemaProcedureName = Sql.Concatenation(
            Sql.Concatenation(
                BuildSplitPart(procedureVariableName, 1),
                Sql.LiteralExpr(schemaSeparator)),
            BuildSplitPart(procedureVariableName, 3));

        // Order matters: the one-dot dbo check must come before the plain one-dot branch, or
        // 'dbo.p' would keep dbo as its schema.
        return Sql.CaseExpr(null,
            Sequence.Create<SqlCaseOption>(
                Sql.CaseWhen(noDot, schemaProcedureName),
                Sql.CaseWhen(Sql.And(oneDot, firstPart), schemaProcedurePart),
                Sql.CaseWhen(oneDot, databaseProcedureName),
                Sql.CaseWhen(Sql.And(twoDot, secondPart), databaseSchemaProcedureName),
                Sql.CaseElse(BuildNormalizedProcedureName(procedureVariableName))));
    }

    // Inside an anonymous block an unqualified callee is qualified with CURRENT_DATABASE() and
    // CURRENT_SCHEMA(), a schema-qualified one with CURRENT_DATABASE() only, and a fully qualified
    // one is used as written. A literal name is resolved at transform time; a variable reference
    // has its brackets removed and is UPPER()-normalized at run time.
    private static SqlExpr BuildAnonymousBlockQualifiedProcedureExpression(
        string procedureVariableName, string literalProcedureName)
    {
        var currentDatabase = BuildFunction("CURRENT_DATABASE");
        if (literalProcedureName is not null)
        {
            // The literal is resolved at transform time. Brackets are removed and the name is
            // upper-cased, so [dbo].[p] becomes DBO.P. One dot counts as a schema qualifier, and
            // then only the database is prepended; with more dots the name is used as written.
            var normalized = literalProcedureName
                .Replace("[", string.Empty)
                .Replace("]", string.Empty)
                .ToUpperInvariant();
            if (normalized.Count(c => c == '.') > 1)
            {
                return Sql.LiteralExpr(normalized);
            }
            // For example, 'sales.p' becomes CURRENT_DATABASE() concatenated with '.SALES.P', and
            // a bare 'p' gets the database and schema prefix before '.P'.
            return normalized.Contains('.', StringComparison.Ordinal)
                ? Sql.Concatenation(currentDatabase, Sql.LiteralExpr("." + normalized))
                : Sql.Concatenation(
                    BuildDatabaseAndSchemaPrefix(currentDatabase),
                    Sql.LiteralExpr("." + normalized));
        }

        // A local function, so each CASE branch gets its own expression rather than a shared node.
        SqlExpr DynamicName() => BuildFunction(
            "UPPER", BuildNormalizedProcedureName(procedureVariableName));
        // Dot counts of 0 and 1 are checked on the run-time value; two or more dots fall to the
        // ELSE branch and are used only normalized.
        return Sql.CaseExpr(null,
            Sequence.Create<SqlCaseOption>(
                Sql.CaseWhen(
                    Sql.Eql(BuildDotCount(procedureVariableName), Sql.SignedNumericLiteral(0)),
                    Sql.Concatenation(
                        Sql.Concatenation(
                            BuildDatabaseAndSchemaPrefix(currentDatabase),
                            Sql.LiteralExpr(".")),
                        DynamicName())),
                Sql.CaseWhen(
                    Sql.Eql(BuildDotCount(procedureVariableName), Sql.SignedNumericLiteral(1)),
                    Sql.Concatenation(
                        Sql.Concatenation(BuildFunction("CURRENT_DATABASE"), Sql.LiteralExpr(".")),
                        DynamicName())),
                Sql.CaseElse(DynamicName())));
    }

    /// <summary>
    /// Builds CURRENT_DATABASE() || '.' || CURRENT_SCHEMA(), which is the prefix for an unqualified
    /// name.
    /// </summary>
    private static SqlExpr BuildDatabaseAndSchemaPrefix(SqlExpr currentDatabase) =>
        Sql.Concatenation(
            Sql.Concatenation(currentDatabase, Sql.LiteralExpr(".")),
            BuildFunction("CURRENT_SCHEMA"));

    // The literal text a call target was initialized with, or null when the initializer is
    // not a literal.
    private static string GetLiteralProcedureName(SqlExpr expression) =>
        expression is ISqlLiteral literal ? literal.GetLiteral() : null;

    /// <summary>
    /// The separator decides the shape: '.' yields database.name, and the public-schema separator
    /// yields database.schema.name.
    /// </summary>
    private static SqlExpr PrefixWithCurrentDatabase(SqlExpr procedureName, string separator)
    {
        var currentDatabase = BuildFunction("CURRENT_DATABASE");
        return Sql.Concatenation(
            Sql.Concatenation(currentDatabase, Sql.LiteralExpr(separator)),
            procedureName);
    }

    /// <summary>
    /// The character class '[.]' makes REGEXP_COUNT count literal dots, measured after brackets are
    /// removed.
    /// </summary>
    private static SqlExpr BuildDotCount(string procedureVariableName) =>
        BuildFunction("REGEXP_COUNT",
            BuildNormalizedProcedureName(procedureVariableName),
            Sql.LiteralExpr("[.]"));

    /// <summary>
    /// SPLIT_PART on '.' with a 1-based part number, applied to the bracket-stripped value.
    /// </summary>
    private static SqlExpr BuildSplitPart(string procedureVariableName, int part) =>
        BuildFunction("SPLIT_PART",
            BuildNormalizedProcedureName(procedureVariableName),
            Sql.LiteralExpr("."),
            Sql.SignedNumericLiteral(part));

    /// <summary>
    /// Two nested REPLACE calls strip both bracket kinds at run time, so '[dbo].[p]' becomes
    /// 'dbo.p'.
    /// </summary>
    private static SqlExpr BuildNormalizedProcedureName(string procedureVariableName) =>
        BuildFunction("REPLACE",
            BuildFunction("REPLACE",
                Sql.SingleNameExpr(procedureVariableName),
                Sql.LiteralExpr("["),
                Sql.LiteralExpr(string.Empty)),
            Sql.LiteralExpr("]"),
            Sql.LiteralExpr(string.Empty));

    private static SqlExpr BuildFunction(string functionName, params SqlExpr[] arguments)
    {
        var argumentList = arguments.Select<SqlExpr, SqlArgumentBase>(argument => Sql.Argument(argument)).ToList();
        return Sql.FunctionExpr(
            Sql.SingleNameExpr(functionName),
            Sql.ArgumentList(argumentList));
    }

    /// <summary>
    /// Produces the USING item for one argument. N-prefixed literals become plain literals with the
    /// same text. Names are bound directly with leading ':' or '@' trimmed. Any other value is
    /// stored in a declared helper. For example, the literal 5 as the second argument of the first
    /// call declares SSC_EXEC_ARG_2 initialized to 5 and binds that name.
    /// </summary>
    private SqlExpr GetBindExpression(
        SqlExpr expression,
        Sequence<TSqlExecuteArg> originalArguments,
        IReadOnlyList<IParameterSymbol> calleeParameters,
        int index,
        int dynamicProcedureCallIndex,
        TSqlToSnowContext ctx)
    {
        if (expression is SqlNLiteralExpr nationalLiteral)
        {
            expression = Sql.LiteralExpr(nationalLiteral.GetLiteral());
        }
        if (expression is ISqlName variable)
        {
            var variableName = variable.GetName(NameFormat.Unchanged).TrimStart(':', '@');
            return Sql.SingleNameExpr(variableName);
        }

        // Position is 1-based in the helper name, so index 0 gives SSC_EXEC_ARG_1.
        var helperName = GetHelperName(ArgumentNamePrefix + (index + 1),
            dynamicProcedureCallIndex);
        var sourceArgument = originalArguments[index].GetExpr();
        // The argument's own type wins; the callee parameter type is the fallback.
        var type = TSqlTypeSolver.Instance.GetType(
                sourceArgument, key => ctx.SymbolResolver.GetSymbol(key), null, true) as IType
            ?? ParameterType(calleeParameters, index);
        SqlDataType bindType = dataTypeMapper.Transform(type, ctx, true);
        // A VARIANT callee parameter overrides the mapped type, matching the TO_VARIANT(?)
        // placeholder built in ReplaceTopLevel.
        if (IsVariantParameter(calleeParameters, index))
        {
            bindType = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Variant));
        }

        AddDeclaration(ctx, helperName, bindType, expression);
        return Sql.SingleNameExpr(helperName);
    }

    /// <summary>
    /// Index 0 returns the bare base name; index n returns base_(n+1), so index 2 gives
    /// SSC_EXEC_PROC_NAME_3.
    /// </summary>
    private static string GetHelperName(string baseName, int dynamicProcedureCallIndex) =>
        dynamicProcedureCallIndex == 0 ? baseName : $"{baseName}_{dynamicProcedureCallIndex + 1}";

    /// <summary>
    /// Null when parameters are unknown or the argument position is past the last parameter.
    /// </summary>
    private static IType ParameterType(IReadOnlyList<IParameterSymbol> parameters, int index) =>
        parameters is not null && index < parameters.Count ? parameters[index].Type as IType : null;

    private static bool IsVariantParameter(IReadOnlyList<IParameterSymbol> parameters, int index) =>
        ParameterType(parameters, index) is { Value: SqlType.VariantType };

    /// <summary>
    /// A null initializer produces a declaration with no assignment. The item goes to the
    /// anonymous-block list or the procedure list, each created on first use.
    /// </summary>
    private static void AddDeclaration(
        TSqlToSnowContext ctx,
        string name,
        SqlDataType type,
        SqlExpr initializer)
    {
        SqlLocalVariableAssignExpression assignment = null;
        if (initializer is not null)
        {
            var operation = Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal));
            assignment = Sql.LocalVariableAssignExpression(operation, initializer);
        }
        List<SqlName> names = [Sql.SimpleName(name)];
        var declaration = Sql.LocalVariableDeclare(
            Sql.NameList(names),
            Sql.DataTypeAttribute(type),
            assignment);
        var item = Sql.DeclarationItemWithSemiColon(declaration);
        if (ctx.BatchToAnonymousBlock)
        {
            (ctx.AnonymousBlockDeclarations ??= []).Add(item);
        }
        else
        {
            (ctx.SnowScriptProcedureDeclarations ??= []).Add(item);
        }
    }
}
