/*
 * Translates SSIS System-namespace variables into Snowflake SQL expressions and staging
 * statements. SupportedMappings builds one expression per variable name and takes the referencing
 * task id for task-scoped values. RunValues pairs run-scoped names with a Snowflake type and a
 * read expression, and most of those reuse SupportedMappings with an empty task id.
 * CreateRunValueStagingCalls writes these values into control-variable storage, and
 * CreateStagedStartTimeRead later reads StartTime back with the same TIMESTAMP_NTZ type. Name
 * lookups in both tables and in the predicate helpers ignore case.
 */
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

public static class SsisSystemVariableMapper
{
    public const string SystemNamespace = "System";
    public const string ExecutionInstanceGuid = "ExecutionInstanceGUID";
    public const string StartTime = "StartTime";
    public const string MachineName = "MachineName";
    public const string UserName = "UserName";
    public const string PackageId = "PackageID";
    public const string PackageName = "PackageName";
    private const string TaskNameVariable = "TaskName";
    private const string InteractiveModeVariable = "InteractiveMode";
    public static readonly string StartTimeConstantReference = new EtlVariableDefinition
    {
        Namespace = SystemNamespace,
        Name = StartTime
    }.ConstantReference;

    /// <summary>
    /// Each factory receives the referencing task id, but only TaskName uses it. The TaskName
    /// literal doubles single quotes, so a task name containing an apostrophe stays a single SQL
    /// literal.
    /// </summary>
    private static readonly Dictionary<string, Func<string, SqlExpr>> SupportedMappings = new(StringComparer.OrdinalIgnoreCase)
    {
        // PackageID/PackageName/ExecutionInstanceGUID are run-scoped
        // and read from staging during package variable loading.
        [UserName] = _ => CreateCurrentUser(),

        [PackageName] = _ => CreateTaskRuntimeInfoCall("CURRENT_ROOT_TASK_NAME"),

        [PackageId] = _ => CreateTaskRuntimeInfoCall("CURRENT_ROOT_TASK_UUID"),

        [ExecutionInstanceGuid] = _ => CreateTaskRuntimeInfoCall("CURRENT_TASK_GRAPH_RUN_GROUP_ID"),

        [TaskNameVariable] = taskRefId => Sql.LiteralExpr(Sql.Literal(TaskObjectName(taskRefId).Replace("'", "''"))),
        [InteractiveModeVariable] = _ => Sql.LiteralExpr(Sql.Literal(LiteralValue.False))
    };

    /// <summary>
    /// StartTime is the only entry not backed by SupportedMappings; it captures CURRENT_TIMESTAMP
    /// cast to TIMESTAMP_NTZ. The type string is passed as the last staging argument and is also
    /// what GetRunValueDataType returns.
    /// </summary>
    private static readonly Dictionary<string, (string SnowflakeType, Func<SqlExpr> ReadExpression)> RunValues = new(StringComparer.OrdinalIgnoreCase)
    {
        [StartTime] = ("TIMESTAMP_NTZ", () => Sql.ExplicitCast(
            expr: Sql.FunctionExpr(Sql.SingleNameExpr("CURRENT_TIMESTAMP"), Sql.ArgumentList(null)),
            dataType: Sql.DateTimeType(Sql.TimestampNTZ(null))
        )),
        [ExecutionInstanceGuid] = ("VARCHAR", RunScopedMapping(ExecutionInstanceGuid)),
        [UserName] = ("VARCHAR", RunScopedMapping(UserName)),
        [PackageId] = ("VARCHAR", RunScopedMapping(PackageId)),
        [PackageName] = ("VARCHAR", RunScopedMapping(PackageName))
    };

    private static SqlEmit Sql => SqlEmit.Instance;

    public static IEnumerable<ISqlStatement> CreateRunValueStagingCalls(
        string scope,
        ICollection<string> variableNames)
    {
        // The query is deferred, so variableNames is read only when the result is enumerated. Each
        // RunValues key found in variableNames yields one InsertControlVariable call taking the
        // System constant reference, the scope, the value wrapped as a variant and the type name.
        // Names outside RunValues are ignored, and whether matching ignores case depends on the
        // Contains of the collection passed in.
        return from runValue in RunValues
               where variableNames.Contains(runValue.Key)
               select Sql.StatementWithTermination(
                   Sql.Call(
                       Sql.RoutineInvocation(
                           Sql.SimpleName("public.InsertControlVariable"),
                           Sql.ArgumentList(
                               new SqlArgument[]
                               {
                                   Sql.Argument(
                                       Sql.LiteralExpr(
                                           Sql.Literal(new EtlVariableDefinition
                                           {
                                               Namespace = SystemNamespace,
                                               Name = runValue.Key
                                           }.ConstantReference)
                                       )
                                   ),
                                   Sql.Argument(Sql.LiteralExpr(Sql.Literal(scope))),
                                   Sql.Argument(
                                       VariableCodeGenerationHelper.WrapWithToVariant(runValue.Value.ReadExpression())
                                   ),
                                   Sql.Argument(Sql.LiteralExpr(Sql.Literal(runValue.Value.SnowflakeType)))
                               }
                           )
                       )
                   ),
                   semicolon: true
               );
    }

    public static string? GetRunValueDataType(EtlVariableDefinition variable)
    {
        // Returns null for non-System variables and for System names that are not staged, such as
        // TaskName or InteractiveMode.
        return IsSystemVariable(variable) && RunValues.TryGetValue(variable.Name, out var runValue)
            ? runValue.SnowflakeType
            : null;
    }

    public static SqlExpr CreateStagedStartTimeRead(string? scope)
    {
        // The value is staged wrapped as a variant, so it is cast back to TIMESTAMP_NTZ here to
        // match the type StartTime was staged with.
        return Sql.ExplicitCast(
            expr: VariableCodeGenerationHelper.BuildGetControlVariableUdfCallFromLiteral(
                StartTimeConstantReference,
                scope
            ),
            dataType: Sql.DateTimeType(Sql.TimestampNTZ(null))
        );
    }

    public static bool IsStartTime(EtlVariableDefinition variable)
    {
        return IsSystemVariable(variable)
               && string.Equals(variable.Name, StartTime, StringComparison.OrdinalIgnoreCase);
    }

    public static bool IsStartTimeReference(string? variableReference)
    {
        // Null or blank references return false before any parsing happens.
        if (string.IsNullOrWhiteSpace(variableReference))
        {
            return false;
        }

        var (reference, name) = SsisVariableReferenceUtils.ParseVariableReference(variableReference);
        return string.Equals(reference, SystemNamespace, StringComparison.OrdinalIgnoreCase)
               && string.Equals(name, StartTime, StringComparison.OrdinalIgnoreCase);
    }

    public static bool IsSystemVariable(EtlVariableDefinition variable)
    {
        // The namespace comparison ignores case, so a lowercase system namespace also counts.
        return string.Equals(variable.Namespace, SystemNamespace, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Maps a System-namespace constant reference (e.g. <c>System_ExecutionInstanceGUID</c>) to its semantic
    /// Snowflake expression. TaskName is task-scoped, so the caller must supply the referencing task id.
    /// Unmapped names that are not bound through a package event handler parameter resolve to <c>RequiresOverride</c>.
    /// </summary>
    public static (string? Variable, SqlExpr? Expression, bool RequiresOverride) TryMapFromConstantReference(
        string constantReference,
        string taskRefId)
    {
        // Splits at the first underscore only, so System_Foo_Bar yields the name Foo_Bar. A string
        // with no underscore, or with a prefix other than System, returns (null, null, false).
        var separatorIndex = constantReference.IndexOf('_');
        if (separatorIndex < 0)
        {
            return (null, null, false);
        }

        var reference = constantReference.Substring(0, separatorIndex);
        if (!string.Equals(reference, SystemNamespace, StringComparison.OrdinalIgnoreCase))
        {
            return (null, null, false);
        }

        var name = constantReference.Substring(separatorIndex + 1);
        // Example: System_TaskName with task id Package\Load has the name TaskName and maps to the
        // literal 'Load'.
        if (SupportedMappings.TryGetValue(name, out var expressionFactory))
        {
            return (name, expressionFactory(taskRefId), false);
        }

        // An unmapped name needs an override unless a package event handler parameter supplies it.
        // In both cases Variable still carries the name while Expression stays null.
        var bindsFromHandlerParameter = SsisPackageEventHandlerSql.BindsFromHandlerParameter(taskRefId, name);
        return (name, null, !bindsFromHandlerParameter);
    }

    /// <summary>Resolves task-scoped System values (currently only TaskName) to the task's object name.</summary>
    public static string? TryGetTaskScopedValue(string constantReference, string taskRefId)
    {
        // Unlike the TaskName mapping, this returns the raw task name without doubling single
        // quotes.
        return string.Equals(constantReference, "System_TaskName", StringComparison.OrdinalIgnoreCase)
            ? TaskObjectName(taskRefId)
            : null;
    }

    /// <summary>
    /// Takes the text after the last backslash. With no backslash, LastIndexOf returns -1, the
    /// slice starts at 0, and the whole id is returned.
    /// </summary>
    private static string TaskObjectName(string taskRefId) => taskRefId[(taskRefId.LastIndexOf('\\') + 1)..];

    /// <summary>
    /// The SupportedMappings lookup happens when the returned delegate runs, not when RunValues is
    /// built. The empty task id is harmless because the mappings reused here ignore it.
    /// </summary>
    private static Func<SqlExpr> RunScopedMapping(string variableName) =>
        () => SupportedMappings[variableName](string.Empty);

    private static SqlExpr CreateCurrentUser()
    {
        return Sql.FunctionExpr(Sql.SingleNameExpr("CURRENT_USER"), Sql.ArgumentList(null));
    }

    public static SqlExpr? TryMapContextFreeReference(string variableReference)
    {
        var (reference, name) = SsisVariableReferenceUtils.ParseVariableReference(variableReference);
        // Only the System InteractiveMode reference resolves without task context; every other
        // reference returns null.
        if (!reference.Equals(SystemNamespace, StringComparison.OrdinalIgnoreCase) ||
            !name.Equals(InteractiveModeVariable, StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        return SupportedMappings[InteractiveModeVariable](string.Empty);
    }

    private static SqlExpr CreateTaskRuntimeInfoCall(string parameterName)
    {
        // Emits SYSTEM$TASK_RUNTIME_INFO with the parameter name as a string literal, for example
        // 'CURRENT_ROOT_TASK_NAME' for PackageName.
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("SYSTEM$TASK_RUNTIME_INFO"),
            Sql.ArgumentList(new SqlArgumentBase[]
            {
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(parameterName)))
            })
        );
    }
}
