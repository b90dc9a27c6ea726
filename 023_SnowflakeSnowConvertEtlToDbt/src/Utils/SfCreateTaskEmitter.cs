/*
 * Builds Snowflake CREATE OR REPLACE TASK statements for the tasks of an orchestration and for its
 * root task. Every task is placed in the configured task schema and runs on the configured
 * warehouse. A child task gets an AFTER clause naming its predecessors, or the root task when it
 * has none, so the task graph always hangs from the root. The root task can also carry a
 * description COMMENT and a CONFIG holding dollar-quoted JSON. Every task body first passes
 * through PrependRunContextIfNeeded and then the exception-handler wrapper. If the wrapper returns
 * nothing, the body is wrapped in a compound statement, or replaced by SELECT 1 when it is empty.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using SfCreateTask = Miberia.SnowFlake.Sql.Ast.SfCreateTask;
using System;
using System.Collections.Generic;
using System.Linq;
using static Miberia.AnsiSql.AST.SqlEmit;
using static Miberia.SnowFlake.Sql.Ast.SfEmit;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

public abstract class SfCreateTaskEmitter : ISfCreateTaskEmitter
{
    private readonly IObjectTaggingProvider objectTaggingProvider;
    private readonly ITaskConfigJsonGenerator configJsonGenerator;
    private readonly IEtlOrchestrationLocation orchestrationLocation;

    protected SfCreateTaskEmitter(
        IObjectTaggingProvider objectTaggingProvider,
        ITaskConfigJsonGenerator configJsonGenerator,
        IEtlOrchestrationLocation? orchestrationLocation = null)
    {
        this.objectTaggingProvider = objectTaggingProvider;
        this.configJsonGenerator = configJsonGenerator;
        // When no location is given, EtlOrchestrationLocation.Default is used, so TaskSchema and
        // TaskWarehouse are always read from a non-null object.
        this.orchestrationLocation = orchestrationLocation ?? EtlOrchestrationLocation.Default;
    }

    private static SqlEmit Sql => SqlEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;

    public virtual ISqlStatement EmitCreateTaskStatement(
        IOrchestratorTask orchestratorTask,
        IOrchestratorTaskTranslationContext translationContext,
        IEnumerable<ISqlStatement>? sqlStatements = null,
        bool shouldEncapsulate = true
    )
    {
        // The options come in a fixed order: WAREHOUSE, then AFTER, then any options a subclass
        // adds. Child bodies are encapsulated by default, so even a single statement ends up
        // inside a compound block.
        var createTask = new SfCreateTask.Builder
        {
            OrReplace = Sql.OrReplace(),
            Name = GetSnowflakeTaskName(orchestratorTask),
            Options = Sequence.Create((ISfCreateTaskOption[])[
                BuildWarehouseClause(),
                BuildPredecessorClause(orchestratorTask, translationContext),
                ..GetAdditionalTaskOptions(orchestratorTask, translationContext)
            ]),
            Statement = BuildTaskBodyStatement(sqlStatements, shouldEncapsulate, orchestratorTask, translationContext),
        };
        return createTask.Build();
    }


    public virtual ISqlStatement EmitRootCreateTaskStatement(
        IEtlOrchestrator orchestrator,
        IOrchestrationConversionContext conversionContext,
        IEnumerable<ISqlStatement>? sqlStatements = null,
        bool shouldEncapsulate = false
    )
    {
        // The root name passes through two overridable hooks. Child tasks without predecessors
        // point at GetRootTaskName, which formats translationContext.OrchestratorName on its own.
        // Overrides must keep the two names equal or the AFTER clause names a task that is not
        // created.
        var orchestratorName = GetRootTaskOrchestratorName(orchestrator, conversionContext);
        var taskName = FormatRootTaskName(orchestratorName);
        SqlDotName rootTaskName = Sql.DotName(
            Sql.SimpleName(orchestrationLocation.TaskSchema),
            Sql.SimpleName(taskName)
        );

        var createTaskOptions = new List<ISfCreateTaskOption>
        {
            BuildWarehouseClause(),
        };
        // The COMMENT option is added only when the tagging provider returns a clause for the
        // description tag.
        var commentClause = GetCommentClause(orchestrator);
        if (commentClause != null)
        {
            createTaskOptions.Add(commentClause);
        }
        createTaskOptions.AddRange(GetRootTaskAdditionalOptions(orchestrator, conversionContext));

        // CONFIG is emitted only when the context has at least one definition and the generator
        // returns non-blank JSON. The JSON is embedded as a dollar-quoted string.
        if (conversionContext.AllDefinitions.Count > 0)
        {
            var sflog2Config = configJsonGenerator.BuildConfigJson(conversionContext);
            if (!string.IsNullOrWhiteSpace(sflog2Config))
            {
                var configClause = Sf.ConfigClause(Sf.DollarQuotedString(sflog2Config));
                createTaskOptions.Add(configClause);
            }
        }

        // No task or context is passed for the body here. ShouldPrependRunContext therefore
        // returns false for the root, and no SetRunContext call is added.
        var createTask = new SfCreateTask.Builder
        {
            OrReplace = Sql.OrReplace(),
            Name = rootTaskName,
            Options = Sequence.Create((ISfCreateTaskOption[])[.. createTaskOptions]),
            Statement = BuildTaskBodyStatement(sqlStatements, shouldEncapsulate),
        };

        return createTask.Build();
    }

    private ISfCreateTaskOption BuildWarehouseClause()
    {
        return Sf.SimpleDdlConfigurationElement(
            Sf.DdlConfigurationKeyword(DdlConfigurationOption.Warehouse),
            Sf.DdlIdentConfigurationValue(Sql.SimpleName(orchestrationLocation.TaskWarehouse))
        );
    }

    protected virtual IEnumerable<ISfCreateTaskOption> GetRootTaskAdditionalOptions(IEtlOrchestrator orchestrator, IOrchestrationConversionContext conversionContext) =>
        Array.Empty<ISfCreateTaskOption>();

    /// <summary>
    /// Builds the AFTER clause from the predecessor node names that the translation context reports
    /// for this task.
    /// </summary>
    protected virtual ISfCreateTaskOption BuildPredecessorClause(IOrchestratorTask orchestratorTask, IOrchestratorTaskTranslationContext translationContext)
    {
        var predecessors = translationContext.GetPredecessorNodeNames(orchestratorTask);
        var afterNames = GetPredecessorNames(predecessors, translationContext);
        return Sf.AfterClause(Sequence.Create<ISqlName, SqlComma>(afterNames, null, false));
    }

    /// <summary>
    /// Rebuilds the root task's schema-qualified name from the orchestrator name in the translation
    /// context, formatted with the same SSIS identifier rule that FormatRootTaskName uses by
    /// default.
    /// </summary>
    protected SqlDotName GetRootTaskName(IOrchestratorTaskTranslationContext translationContext)
    {
        return Sql.DotName(
            Sql.SimpleName(orchestrationLocation.TaskSchema),
            Sql.SimpleName(SsisNameUtilities.GetFormattedSsisIdentifier(translationContext.OrchestratorName))
        );
    }

    protected virtual IEnumerable<ISfCreateTaskOption> GetAdditionalTaskOptions(IOrchestratorTask orchestratorTask, IOrchestratorTaskTranslationContext translationContext) =>
        Array.Empty<ISfCreateTaskOption>();

    protected virtual string FormatRootTaskName(string orchestratorName) =>
        SsisNameUtilities.GetFormattedSsisIdentifier(orchestratorName);

    protected virtual string GetRootTaskOrchestratorName(IEtlOrchestrator orchestrator, IOrchestrationConversionContext conversionContext) =>
        orchestrator.GetName();

    /// <summary>
    /// The task's DdlIdentifierName is used unchanged as the unqualified name; only the schema is
    /// prefixed.
    /// </summary>
    private SqlDotName GetSnowflakeTaskName(IOrchestratorTask orchestratorTask)
    {
        return new SqlDotName.Builder
        {
            Left = Sql.SimpleName(orchestrationLocation.TaskSchema),
            Right = Sql.SimpleName(orchestratorTask.DdlIdentifierName),
        }.Build();
    }

    /// <summary>
    /// With no predecessors, the result is the single root task name. Otherwise each name is
    /// qualified with TaskSchema, keeping input order and duplicates. For example, predecessors A
    /// and B give schema.A and schema.B.
    /// </summary>
    private IList<ISqlName> GetPredecessorNames(
        IEnumerable<string> predecessors,
        IOrchestratorTaskTranslationContext translationContext)
    {
        if (!predecessors.Any())
        {
            return [GetRootTaskName(translationContext)];
        }

        var afterNames = new List<ISqlName>();

        foreach (var predecessorNames in predecessors)
        {
            var predecessorSchemaName = Sql.SimpleName(orchestrationLocation.TaskSchema);
            var predecessorTaskName = Sql.SimpleName(predecessorNames);

            afterNames.Add(Sql.DotName(predecessorSchemaName, predecessorTaskName));
        }

        return afterNames;
    }

    /// <summary>
    /// Builds SELECT 1 as a placeholder body, so a task with nothing to run still has a statement.
    /// </summary>
    private ISqlStatement GetDummyInnerStatement()
    {
        return Sql.Select(Sql.SelectBody(null, new List<SqlExpr>
        {
            Sql.LiteralExpr(1)
        }, null));
    }

    protected virtual ISqlStatement BuildTaskBodyStatement(
        IEnumerable<ISqlStatement>? sqlStatements,
        bool shouldEncapsulate,
        IOrchestratorTask? task = null,
        IOrchestratorTaskTranslationContext? context = null
    )
    {
        // The run-context call is inserted before exception wrapping, so it sits inside any
        // handler the wrapper adds.
        var wrappedStatements = PrependRunContextIfNeeded(sqlStatements, task, context);

        var wrappedWithExceptionHandler = SsisTaskExceptionHandlerWrapper.WrapStatementsWithExceptionHandler(
            wrappedStatements, task, context);

        // A non-null wrapper result is returned as it is, and shouldEncapsulate has no effect on
        // it.
        if (wrappedWithExceptionHandler is not null)
        {
            return wrappedWithExceptionHandler;
        }

        // No statements gives SELECT 1. One statement without encapsulation is returned bare. One
        // statement that flattens becomes a compound of its inner statements, so blocks are not
        // nested. Anything else, including one statement that cannot be flattened, becomes a
        // compound of the list.
        var actualInnerStatement = wrappedStatements.Count switch
        {
            0 => Sf.Stat(GetDummyInnerStatement(), true),
            1 when !shouldEncapsulate => wrappedStatements[0],
            1 when shouldEncapsulate &&
                SfAstUtils.TryToFlattenCompoundStat(wrappedStatements[0], out var statements)
                => Sf.Stat(Sql.CompoundStat(statements.ToArray()), true),
            _ => Sf.Stat(Sql.CompoundStat(wrappedStatements), true),
        };

        return actualInnerStatement;
    }

    protected List<ISqlStatement> PrependRunContextIfNeeded(
        IEnumerable<ISqlStatement>? sqlStatements,
        IOrchestratorTask? task,
        IOrchestratorTaskTranslationContext? context)
    {
        // The input is always copied into a new list, with null becoming empty, so the insert
        // below never changes the caller's collection.
        var statements = sqlStatements?.ToList() ?? [];

        if (!ShouldPrependRunContext(statements, task, context))
        {
            return statements;
        }

        // A lone compound statement is unpacked first, so the SetRunContext call ends up in the
        // same block as its statements rather than ahead of a nested block.
        if (statements.Count == 1 && SfAstUtils.TryToFlattenCompoundStat(statements[0], out var flattened) && flattened is not null)
        {
            statements = flattened.ToList();
        }

        statements.Insert(0, VariableCodeGenerationHelper.CreateSetRunContextCall());
        return statements;
    }

    protected virtual bool ShouldPrependRunContext(
        IReadOnlyList<ISqlStatement> statements,
        IOrchestratorTask? task,
        IOrchestratorTaskTranslationContext? context = null)
    {
        // Returns false without a task (as for root tasks) or with an empty body.
        if (task is null || statements.Count == 0)
        {
            return false;
        }

        var referencesRunContextDependentRoutine = false;
        // Names are checked in order. The first name found in RunContextAlreadySetRoutines returns
        // false, even if a dependent routine appeared earlier. Otherwise the result is true when
        // any dependent routine was seen.
        foreach (var name in EnumerateRoutineNames(statements))
        {
            if (RunContextAlreadySetRoutines.Contains(name))
            {
                return false;
            }

            if (RunContextDependentRoutines.Contains(name))
            {
                referencesRunContextDependentRoutine = true;
            }
        }

        return referencesRunContextDependentRoutine;
    }

    /// <summary>
    /// Matches whole names only, ignoring case, against every name found in the statements.
    /// </summary>
    protected static bool BodyNamesRoutine(IReadOnlyList<ISqlStatement> statements, string fullyQualifiedRoutineName)
    {
        return EnumerateRoutineNames(statements).Any(
            routineName => string.Equals(routineName, fullyQualifiedRoutineName, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Yields every ISqlName in each statement's descendants, not only routine names, and skips
    /// null statements. It is lazy, so an early return in a caller stops the walk.
    /// </summary>
    private static IEnumerable<string> EnumerateRoutineNames(IReadOnlyList<ISqlStatement> statements)
    {
        foreach (var statement in statements)
        {
            if (statement is null)
            {
                continue;
            }

            foreach (var ast in statement.Descendants())
            {
                if (ast is ISqlName sqlName)
                {
                    yield return sqlName.GetName(NameFormat.Normal);
                }
            }
        }
    }

    /// <summary>
    /// Generates the Snowflake COMMENT clause containing object tag JSON from the orchestrator description.
    /// The description tag value is sanitized using ObjectTagValueSanitizer.
    /// </summary>
    /// <returns>The comment clause, or null if the tagging provider yields none</returns>
    private SfCommentClause? GetCommentClause(IEtlOrchestrator orchestrator)
    {
        var sanitizedDescription = ObjectTagValueSanitizer.SanitizeValue(
            orchestrator.GetDescription()
        );

        // The sanitized description is wrapped in literal double quotes and stored as a
        // one-element list under the key description.
        var objectTags = new Dictionary<string, IList<string>>
        {
            { "description", [$"\"{sanitizedDescription}\""] }
        };
        return objectTaggingProvider.GetObjectTagComment(objectTags);
    }

    /// <summary>
    /// A body naming any of these routines, ignoring case, needs a SetRunContext call prepended.
    /// </summary>
    private static readonly HashSet<string> RunContextDependentRoutines = new(StringComparer.OrdinalIgnoreCase)
    {
        "public.GetControlVariableUDF",
        "public.UpdateControlVariable",
        "public.InsertControlVariable",
        "public.BuildDbtVarsJsonUDF",
        "public.ResolveVariablePlaceholders",
        "public.ApplyInheritedVariables",
        "public.GetRunScopePrefix",
        "public.StageParentVariableHandoff",
        "public.LoadParameterFile",
    };

    /// <summary>
    /// A body naming any of these routines suppresses the prepended SetRunContext call.
    /// </summary>
    private static readonly HashSet<string> RunContextAlreadySetRoutines = new(StringComparer.OrdinalIgnoreCase)
    {
        "public.SetRunContext",
        "public.ClearVariables",
        "public.InitVariablesFromConfig",
    };
}
