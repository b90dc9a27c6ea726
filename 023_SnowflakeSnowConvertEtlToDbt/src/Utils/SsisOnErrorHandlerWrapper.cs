#nullable enable

using System.Runtime.CompilerServices;
using global::Zenletia.Common.AST;
using global::Miberia.AnsiSql.AST;
using global::Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Context;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Wraps the statements of SSIS executables in exception blocks that emulate the OnError, OnTaskFailed and OnPostExecute
/// event handlers. Session variables track whether a failure was already reported and hold its code, description and
/// source: ssis_error_handled is BOOLEAN, ssis_err_code STRING and the two others TEXT.
/// </summary>
public static class SsisOnErrorHandlerWrapper
{
    public const string HandledFlag = "ssis_error_handled";
    public const string PropagateVariable = "Propagate";
    private const string ErrorCodeFlag = "ssis_err_code";
    private const string ErrorDescriptionFlag = "ssis_err_desc";
    private const string ErrorSourceFlag = "ssis_err_source";
    private const string SqlCode = "SQLCODE";
    private const string SqlErrorMessage = "SQLERRM";

    private static SqlEmit Sql => SqlEmit.Instance;

    private static SfEmit Sf => SfEmit.Instance;

    /// <summary>Opens the scope of an executable. It is not wrapped when it is a disabled task or nested inside an event
    /// handler body or a suppressed scope, which matches the SSIS runtime.</summary>
    /// <param name="persistStatements">Persists the orchestration variables before the handlers are called.</param>
    /// <param name="reloadStatements">Reloads the orchestration variables before a completion precedence constraint.</param>
    public static SsisExecutableScope Enter(
        SsisOrchestrationConversionContext ssisContext,
        SsisOrchestratorTask task,
        bool startsBody,
        bool hasCompletionEdge,
        Func<IReadOnlyList<ISqlStatement>> persistStatements,
        Func<IReadOnlyList<ISqlStatement>> reloadStatements)
    {
        var isSuppressed = task.IsDisabled
            || ssisContext.ExecutableScopes.Any(scope => scope.IsEventHandlerBody || scope.IsSuppressed);
        var wrapsWithOnError = !isSuppressed && (
            UsesErrorFlags(ssisContext, task)
            || OwnOnPostExecuteProcedure(task) is not null
            || (startsBody && !string.IsNullOrEmpty(ssisContext.PackageOnPostExecuteProcedureName)));
        return Push(ssisContext, new SsisExecutableScope
        {
            Task = task,
            IsSuppressed = isSuppressed,
            StartsBody = startsBody,
            WrapsWithOnError = wrapsWithOnError,
            WrapsWithCompletion = !isSuppressed && hasCompletionEdge,
            PersistStatements = persistStatements,
            ReloadStatements = reloadStatements,
        });
    }

    /// <summary>Opens the scope of the package's own procedure, whose handlers are the package-level event handlers.</summary>
    public static SsisExecutableScope EnterPackageProcedure(
        SsisOrchestrationConversionContext ssisContext,
        Func<IReadOnlyList<ISqlStatement>> persistStatements,
        Func<IReadOnlyList<ISqlStatement>> reloadStatements)
    {
        var wrapsWithOnError = UsesErrorFlags(ssisContext, task: null)
            || !string.IsNullOrEmpty(ssisContext.PackageOnPostExecuteProcedureName);
        return Push(ssisContext, new SsisExecutableScope
        {
            StartsBody = true,
            WrapsWithOnError = wrapsWithOnError,
            PersistStatements = persistStatements,
            ReloadStatements = reloadStatements,
        });
    }

    /// <summary>Opens the scope of an event handler body, inside which no further handlers are invoked, the way the SSIS
    /// runtime does.</summary>
    public static SsisExecutableScope EnterEventHandlerBody(SsisOrchestrationConversionContext ssisContext)
    {
        return Push(ssisContext, new SsisExecutableScope
        {
            IsEventHandlerBody = true,
            IsSuppressed = true,
        });
    }

    public static void Exit(SsisOrchestrationConversionContext ssisContext, SsisExecutableScope scope)
    {
        if (ssisContext.ExecutableScopes.Count > 0 && ReferenceEquals(ssisContext.ExecutableScopes.Peek(), scope))
        {
            ssisContext.ExecutableScopes.Pop();
        }
    }

    /// <summary>The open scope that was entered for the task, if any.</summary>
    public static SsisExecutableScope? FindScope(IOrchestratorTaskTranslationContext context, IOrchestratorTask? task)
    {
        if (task is null || context?.OrchestrationContext is not SsisOrchestrationConversionContext ssisContext)
        {
            return null;
        }

        return ssisContext.ExecutableScopes.FirstOrDefault(scope => ReferenceEquals(scope.Task, task));
    }

    /// <summary>Wraps the statements in a block whose exception handler reports the failure to the OnError and OnTaskFailed
    /// handler chains, calls the OnPostExecute procedures of the scope and of the package, and raises the error again.</summary>
    public static IReadOnlyList<ISqlStatement> Wrap(
        SsisOrchestrationConversionContext ssisContext,
        SsisExecutableScope scope,
        IReadOnlyList<ISqlStatement> statements)
    {
        if (!scope.WrapsWithOnError || statements.Count == 0)
        {
            return statements;
        }

        var handling = new List<ISqlStatement>();
        var chain = HandlerChain(ssisContext, scope.Task, "OnError");
        var onTaskFailedChain = HandlerChain(ssisContext, scope.Task, "OnTaskFailed");
        if (chain.Count > 0 || onTaskFailedChain.Count > 0)
        {
            handling.Add(CreateFirstReportBlock(ssisContext, scope, [.. chain, .. onTaskFailedChain]));
        }

        var procedureName = ssisContext.PackageOnPostExecuteProcedureName;
        var (sourceName, sourceId) = SourceOf(ssisContext, scope);
        if (scope.Task is not null)
        {
            procedureName = OwnOnPostExecuteProcedure(scope.Task);
        }
        if (!string.IsNullOrEmpty(procedureName))
        {
            handling.Add(SsisPackageEventHandlerSql.CreateCall(procedureName, sourceName, sourceId));
        }

        if (scope.Task is not null && scope.StartsBody
            && ssisContext.PackageOnPostExecuteProcedureName is { Length: > 0 } packageProcedure)
        {
            handling.Add(SsisPackageEventHandlerSql.CreateCall(packageProcedure, sourceName, sourceId));
            handling.Add(SsisPackageEventHandlerSql.CreateCall(
                packageProcedure,
                ssisContext.PackageObjectName,
                ssisContext.PackageDtsId));
        }

        handling.Add(SsisPackageEventHandlerSql.RaiseStatement());
        SqlDeclareStatement? declareHandledFlag = null;
        if (scope.OnErrorWrapperInSubtree && !FlagsDeclaredOutside(ssisContext, scope))
        {
            declareHandledFlag = CreateFlagDeclarations();
        }
        return [SsisPackageEventHandlerSql.BeginWithException(statements, handling, declareHandledFlag)];
    }

    /// <summary>The statements that reset the handled flag before the completion precedence constraint of a task, and whether
    /// they can be skipped because no enclosing scope of the same body wraps them.</summary>
    public static (bool Skip, IReadOnlyList<ISqlStatement> Statements) CompletionFlagHandling(
        IOrchestratorTaskTranslationContext context,
        IOrchestratorTask task)
    {
        if (context?.OrchestrationContext is not SsisOrchestrationConversionContext ssisContext)
        {
            return (Skip: false, Statements: []);
        }

        var scope = FindScope(context, task);
        if (scope is null || !scope.OnErrorWrapperInSubtree)
        {
            return (Skip: false, Statements: []);
        }

        var enclosing = EnclosingInBody(ssisContext, scope).ToList();
        var reset = new List<ISqlStatement> { CreateFlagReset() };
        if (!scope.StartsBody)
        {
            // The orchestration variables may have been persisted by a handler, so they are read again.
            reset.AddRange(enclosing.FirstOrDefault(s => s.StartsBody)?.ReloadStatements?.Invoke()
                ?? []);
        }
        return (
            Skip: !enclosing.Any(s => s.WrapsWithOnError || s.WrapsWithCompletion),
            Statements: reset);
    }

    public static SqlDeclareStatement CreateFlagDeclarations()
    {
        return Sql.DeclareStatement(true, Sql.DeclarationItemList(new[]
        {
            Sql.DeclarationItemWithSemiColon(Sql.LocalVariableDeclare(
                Sql.NameList(new SqlName[] { Sql.SimpleName(HandledFlag) }),
                TypeOf(SqlTypeAlias.Boolean),
                Sql.LocalVariableAssignExpression(
                    Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)),
                    Sql.LiteralExpr(Sql.Literal(LiteralValue.False))))),
            Sql.DeclarationItemWithSemiColon(Sql.LocalVariableDeclare(
                Sql.NameList(new SqlName[] { Sql.SimpleName(ErrorCodeFlag) }),
                TypeOf(SqlTypeAlias.String))),
            Sql.DeclarationItemWithSemiColon(Sql.LocalVariableDeclare(
                Sql.NameList(new SqlName[] { Sql.SimpleName(ErrorDescriptionFlag) }),
                TypeOf(SqlTypeAlias.Varchar))),
            Sql.DeclarationItemWithSemiColon(Sql.LocalVariableDeclare(
                Sql.NameList(new SqlName[] { Sql.SimpleName(ErrorSourceFlag) }),
                TypeOf(SqlTypeAlias.Varchar))),
        }));
    }

    public static ISqlStatement CreateFlagReset()
    {
        return Assign(HandledFlag, Sql.LiteralExpr(Sql.Literal(LiteralValue.False)));
    }

    /// <summary>Sets the handled flag before an explicit raise, so the enclosing wrapper does not report the failure
    /// again.</summary>
    public static IReadOnlyList<ISqlStatement> MarkReportedBeforeRaise(IOrchestrationConversionContext context)
    {
        if (context is not SsisOrchestrationConversionContext ssisContext
            || !ssisContext.ExecutableScopes.TryPeek(out var scope)
            || !scope.OnErrorWrapperInSubtree
            || (!scope.WrapsWithOnError && !FlagsDeclaredOutside(ssisContext, scope)))
        {
            return [];
        }

        return [Assign(HandledFlag, Sql.LiteralExpr(Sql.Literal(LiteralValue.True)))];
    }

    /// <summary>Whether the handler has to run for its owner: an enabled error event with a procedure, not under a disabled
    /// owner nor inside any event handler body or other suppressed scope, which matches the SSIS runtime.</summary>
    public static bool IsInvoked(SsisOrchestrationConversionContext? ssisContext, SsisEventHandlerTask handler, SsisOrchestratorTask? owner)
    {
        return ssisContext is not null
            && SsisPackageEventHandlerSql.IsErrorEventType(handler.EventType)
            && !handler.IsDisabled
            && owner?.IsDisabled != true
            && HasProcedure(owner, handler)
            && !ssisContext.ExecutableScopes.Any(s => s.IsEventHandlerBody || (s.IsSuppressed && !ReferenceEquals(s.Task, owner)));
    }

    public static bool HasProcedure(SsisOrchestratorTask? owner, SsisEventHandlerTask handler)
    {
        return owner is null or SsisExecuteSqlTask or SsisSequenceContainerTask
            && handler.GetInnerTasks().Any();
    }

    /// <summary>Whether the failure goes on to the handlers of the enclosing containers: true unless the System::Propagate
    /// variable of the handler is set to false.</summary>
    public static bool Propagates(SsisEventHandlerTask handler)
    {
        var variable = handler.GetDtsxVariables().FirstOrDefault(variable =>
            string.Equals(variable.Namespace.Value.AsString()?.Trim('"'), "System", StringComparison.OrdinalIgnoreCase)
            && string.Equals(variable.ObjectName.Value?.Value.AsString()?.Trim('"'), PropagateVariable, StringComparison.OrdinalIgnoreCase));
        var raw = variable?.VariableValue.FirstOrDefault()?.TextContents.Value.AsString()?.Trim();
        return raw != "0" && !string.Equals(raw, bool.FalseString, StringComparison.OrdinalIgnoreCase);
    }

    private static SsisExecutableScope Push(SsisOrchestrationConversionContext ssisContext, SsisExecutableScope scope)
    {
        if (scope.WrapsWithOnError && UsesErrorFlags(ssisContext, scope.Task))
        {
            scope.OnErrorWrapperInSubtree = true;
            foreach (var enclosed in ssisContext.ExecutableScopes)
            {
                enclosed.OnErrorWrapperInSubtree = true;
                if (enclosed.StartsBody)
                {
                    break;
                }
            }
        }
        ssisContext.ExecutableScopes.Push(scope);
        return scope;
    }

    private static bool UsesErrorFlags(SsisOrchestrationConversionContext ssisContext, SsisOrchestratorTask? task)
    {
        return HandlerChain(ssisContext, task, "OnError").Count > 0
            || HandlerChain(ssisContext, task, "OnTaskFailed").Count > 0;
    }

    /// <summary>The handlers that attach to a task or one of its ancestors, in execution order: the handler of the task is
    /// executed before the ones of the enclosing containers, every one of them as long as the handlers that precede it are
    /// declared to propagate.</summary>
    private static IReadOnlyList<string> HandlerChain(SsisOrchestrationConversionContext ssisContext, SsisOrchestratorTask? task, string eventType)
    {
        var owners = new List<SsisOrchestratorTask?>();
        if (task is not null)
        {
            owners.Add(task);
            owners.AddRange(ssisContext.ExecutableScopes
                .Where(scope => scope.Task is not null && !ReferenceEquals(scope.Task, task))
                .Select(scope => scope.Task));
        }
        owners.Add(null); // The package's own event handlers come last.

        var chain = new List<string>();
        foreach (var owner in owners)
        {
            var handler = (owner?.EventHandlerTasks ?? ssisContext.PackageEventHandlerTasks)
                .FirstOrDefault(handler => handler.EventType.Equals(eventType, StringComparison.OrdinalIgnoreCase));
            if (handler is null || handler.IsDisabled)
            {
                continue;
            }
            if (HasProcedure(owner, handler))
            {
                chain.Add(SsisPackageEventHandlerSql.ProcedureName(handler));
            }
            if (!Propagates(handler))
            {
                break;
            }
        }
        return chain;
    }

    private static string? OwnOnPostExecuteProcedure(SsisOrchestratorTask task)
    {
        var handler = task.EventHandlerTasks
            .FirstOrDefault(handler => handler.EventType.Equals("OnPostExecute", StringComparison.OrdinalIgnoreCase));
        return handler is not null && !handler.IsDisabled && HasProcedure(task, handler)
            ? SsisPackageEventHandlerSql.ProcedureName(handler)
            : null;
    }

    /// <summary>Records the failed state once, guarded by the handled flag: the error code, description and failing
    /// component, with the persist statements of the enclosing body, then calls every procedure of the handler chain.</summary>
    private static ISqlStatement CreateFirstReportBlock(
        SsisOrchestrationConversionContext ssisContext,
        SsisExecutableScope scope,
        IReadOnlyList<string> chain)
    {
        var failingComponent = ssisContext.OrchestratorName;
        if (scope.Task is not null)
        {
            failingComponent = SsisPackageEventHandlerSql.FailingComponentName(scope.Task.FullName);
        }
        var (_, sourceId) = SourceOf(ssisContext, scope);

        var statements = new List<ISqlStatement>
        {
            Assign(HandledFlag, Sql.LiteralExpr(Sql.Literal(LiteralValue.True))),
            Assign(ErrorCodeFlag, Sql.SingleNameExpr(SqlCode)),
            Assign(ErrorDescriptionFlag, Sql.SingleNameExpr(SqlErrorMessage)),
            Assign(ErrorSourceFlag, Sql.LiteralExpr(Sql.Literal(failingComponent.Replace("'", "''")))),
        };
        var bodyScope = scope;
        if (!scope.StartsBody)
        {
            bodyScope = ssisContext.ExecutableScopes.FirstOrDefault(s => s.StartsBody);
        }
        statements.AddRange(bodyScope?.PersistStatements?.Invoke() ?? []);
        foreach (var procedureName in chain)
        {
            statements.Add(SsisPackageEventHandlerSql.CreateCall(
                procedureName,
                [
                    Sql.SingleNameExpr(":ssis_err_source"),
                    Sql.SingleNameExpr(":ssis_err_desc"),
                    Sql.SingleNameExpr(":ssis_err_code"),
                    SsisPackageEventHandlerSql.StringLiteral(sourceId),
                ]));
        }
        var notHandled = Sql.ParenthesizedBooleanValueExpression(
            Sql.Not(Sql.SingleNameExpr(":" + HandledFlag)));
        return Sql.StatementWithTermination(
            Sql.IfStatement(notHandled, statements),
            true);
    }

    private static (string SourceName, string SourceId) SourceOf(
        SsisOrchestrationConversionContext ssisContext,
        SsisExecutableScope scope)
    {
        return scope.Task is null
            ? (ssisContext.PackageObjectName, ssisContext.PackageDtsId)
            : (SsisPackageEventHandlerSql.FailingComponentName(scope.Task.FullName), scope.Task.DtsId);
    }

    /// <summary>Whether the flags are already declared outside the wrapper of the scope: by its own completion handling or by
    /// a wrapping scope of the same body.</summary>
    private static bool FlagsDeclaredOutside(SsisOrchestrationConversionContext ssisContext, SsisExecutableScope scope)
    {
        return scope.WrapsWithCompletion || EnclosingInBody(ssisContext, scope).Any(
            s => s.WrapsWithOnError || s.WrapsWithCompletion);
    }

    private static IEnumerable<SsisExecutableScope> EnclosingInBody(
        SsisOrchestrationConversionContext ssisContext,
        SsisExecutableScope scope)
    {
        if (scope.StartsBody)
        {
            yield break;
        }
        var found = false;
        foreach (var candidate in ssisContext.ExecutableScopes)
        {
            if (!found)
            {
                found = ReferenceEquals(candidate, scope);
                continue;
            }
            yield return candidate;
            if (candidate.StartsBody)
            {
                yield break;
            }
        }
    }

    private static ISqlStatement Assign(string name, SqlExpr value)
    {
        return Sql.StatementWithTermination(
            Sf.AssignStat(
                Sql.SimpleName(name),
                value),
            true);
    }

    private static SqlDataTypeAttribute TypeOf(SqlTypeAlias type)
    {
        return Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(type)));
    }
}
