using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.EtlToDbt.Utils
{
    /// <summary>
    /// Shared building blocks for SSIS package event handlers (OnError, OnTaskFailed,
    /// OnPreExecute, OnPostExecute): handler procedure names and parameters, resolution of
    /// System variables inside a handler, calls to handler procedures and the orchestration
    /// task that calls a package-level handler after its predecessors.
    ///
    /// A handler's container scope is encoded in its ref-id: everything before
    /// ".EventHandlers[" names the container that declares it, and a package-level
    /// handler's owner contains no '\' separator.
    /// </summary>
    public static class SsisPackageEventHandlerSql
    {
        public const string OnError = "OnError";
        public const string OnTaskFailed = "OnTaskFailed";
        public const string OnPreExecute = "OnPreExecute";
        public const string OnPostExecute = "OnPostExecute";

        /// <summary>System variable holding the package GUID.</summary>
        private const string PackageIdVariable = "PackageID";
        private const string PackageNameVariable = "PackageName";

        private static SqlEmit Sql => SqlEmit.Instance;
        private static SfEmit Sf => SfEmit.Instance;

        /// <summary>
        /// True for event handlers owned directly by the package rather than by a child
        /// container: the owner ref-id contains no '\' separator.
        /// </summary>
        public static bool IsPackageLevel(string eventHandlerFullName)
        {
            if (string.IsNullOrEmpty(eventHandlerFullName)) return false;
            return !OwnerRefId(eventHandlerFullName).Contains(TaskNameSeparator);
        }

        /// <summary>True for the exception-type events that fire when a task fails.</summary>
        public static bool IsErrorEventType(string eventType)
            => ErrorEventTypes.Any(type => type.Equals(eventType, StringComparison.OrdinalIgnoreCase));

        /// <summary>True when the task lives inside an OnError or OnTaskFailed event handler.</summary>
        public static bool IsInsideErrorEventHandler(string taskFullName) => IsInsideEventHandler(taskFullName, ErrorEventTypes);

        /// <summary>
        /// True when the task lives inside an event handler owned directly by the package.
        /// </summary>
        public static bool IsInsidePackageLevelEventHandler(string taskFullName)
        {
            if (string.IsNullOrEmpty(taskFullName)) return false;
            // A package-level handler's owner path is just the package ("Package.EventHandlers[OnPreExecute]").
            var marker = taskFullName.IndexOf(EventHandlersMarker, StringComparison.OrdinalIgnoreCase);
            // A marker at position zero has no owner, so it is treated as not package-level; only
            // the first marker is checked here, unlike OwnerRefId, which uses the last.
            return marker > 0 && !taskFullName.Substring(0, marker).Contains(TaskNameSeparator);
        }

        /// <summary>
        /// True when the event handler enclosing the task declares a parameter bound to the
        /// given system variable.
        /// </summary>
        public static bool BindsFromHandlerParameter(string taskFullName, string systemVariableName)
            => FindParameter(ParametersInside(taskFullName), systemVariableName) is not null;

        /// <summary>
        /// Builds a function that maps a System-namespace variable reference inside the
        /// event handler to its bound handler variable — `:System_SourceID` for SourceID,
        /// `:System_ErrorDescription` for ErrorDescription, and so on. Returns null when
        /// the task isn't inside a recognised event handler, so callers can fall through
        /// to the default System variable resolution.
        /// </summary>
        public static Func<string, SqlExpr> CreateSystemVariableResolver(string taskFullName)
        {
            var parameters = ParametersInside(taskFullName);
            // Outside a handler, or in a handler with no parameter list, returning null rather
            // than a resolver that always answers null lets callers skip it.
            if (parameters.Count == 0) return null;

            return reference =>
            {
                var (namespaceName, variableName) = SsisVariableReferenceUtils.ParseVariableReference(reference);
                // Non-System references return null so the caller keeps its own resolution for
                // user variables.
                if (!namespaceName.Equals(SystemNamespaceName, StringComparison.OrdinalIgnoreCase)) return null;

                var parameter = FindParameter(parameters, variableName);
                // The leading colon makes the local name a bind reference inside the generated
                // procedure body.
                return parameter is null ? null : Sql.SingleNameExpr(":" + parameter.LocalName);
            };
        }

        /// <summary>
        /// Like <see cref="CreateSystemVariableResolver"/>, but also answers the package
        /// identity variables (`System::PackageID`, `System::PackageName`) with string
        /// literals of the given package id and name when the handler has no bound
        /// parameter for them. Returns null when the task isn't inside a recognised event
        /// handler.
        /// </summary>
        public static Func<string, SqlExpr> CreateConstraintSystemVariableResolver(string taskFullName, string packageName, string packageId)
        {
            var boundResolver = CreateSystemVariableResolver(taskFullName);
            if (boundResolver is null) return null;

            return reference =>
            {
                // Bound handler parameters win over the literal package id and name, so a handler
                // that declares one keeps the runtime value.
                var bound = boundResolver(reference);
                if (bound is not null) return bound;

                var (namespaceName, variableName) = SsisVariableReferenceUtils.ParseVariableReference(reference);
                if (!namespaceName.Equals(SystemNamespaceName, StringComparison.OrdinalIgnoreCase)) return null;

                if (variableName.Equals(PackageIdVariable, StringComparison.OrdinalIgnoreCase))
                    return StringLiteral(packageId);
                if (variableName.Equals(PackageNameVariable, StringComparison.OrdinalIgnoreCase))
                    return StringLiteral(packageName);
                return null;
            };
        }

        /// <summary>
        /// Procedure name for an event handler: the formatted owner name (the package, or the
        /// package plus the enclosing container for nested handlers) suffixed with the
        /// lower-cased event type, e.g. "myPackage_onerror_handler".
        /// </summary>
        public static string ProcedureName(string eventHandlerFullName, string eventType, string packageName)
        {
            var ownerRefId = OwnerRefId(eventHandlerFullName);

            // Root-level handler: owner id is just the package name
            var ownerName = SsisNameUtilities.GetFormattedSsisIdentifier(packageName);

            // Nested handler: owner id is the enclosing container (e.g. "Package\For Loop" or
            // "Package\Sequence\Inner Sequence").
            if (ownerRefId.Contains(TaskNameSeparator))
            {
                var containerName = SsisNameUtilities.GetComponentNameWithoutPackage(ownerRefId);
                // The package name is put back in front of the container so handlers on equally
                // named containers in different packages get different procedure names.
                ownerName = SsisNameUtilities.GetFormattedSsisIdentifier($"{packageName}{TaskNameSeparator}{containerName}");
            }

            // The event type is lower-cased, so "OnError" and "onerror" map to the same procedure
            // name.
            return $"{ownerName}_{eventType.ToLowerInvariant()}_handler";
        }

        /// <summary>Procedure name for an event handler task, derived from its own metadata.</summary>
        public static string ProcedureName(SsisEventHandlerTask handler)
            => ProcedureName(handler.FullName, handler.EventType, handler.PackageName);

        /// <summary>
        /// The owner's ref-id: the event handler's full name, trimmed down to the container
        /// that declares it (everything before the EventHandlersMarker suffix). For a
        /// package-level handler this is just the package name.
        /// </summary>
        private static string OwnerRefId(string eventHandlerFullName)
        {
            // LastIndexOf picks the innermost handler when handlers nest, and requiring an index
            // above zero keeps a name that starts with the marker whole.
            var markerIndex = eventHandlerFullName.LastIndexOf(EventHandlersMarker, StringComparison.OrdinalIgnoreCase);
            return markerIndex > 0 ? eventHandlerFullName.Substring(0, markerIndex) : eventHandlerFullName;
        }

        /// <summary>
        /// The name of the event handler a task sits inside, given the task's ref-id
        /// ("Package\Sequence.EventHandlers[OnError]\Task" → "Package\Sequence.EventHandlers[OnError]"),
        /// or null when the task isn't inside an event handler.
        /// </summary>
        public static string EnclosingEventHandlerName(string taskFullName)
        {
            if (string.IsNullOrEmpty(taskFullName)) return null;

            var index = taskFullName.LastIndexOf(EventHandlersMarker, StringComparison.OrdinalIgnoreCase);
            if (index < 0) return null;

            // Searches for ']' from the marker onwards, so a task name after the handler that
            // holds its own ']' does not shift the cut.
            var closingParen = taskFullName.IndexOf(EventHandlersClosingParen, index);
            if (closingParen < 0) return null;

            // Keeps the closing bracket, so the result ends in "]" and can be passed back into
            // ParametersInside.
            return taskFullName.Substring(0, closingParen + 1);
        }

        /// <summary>
        /// The name of the failing component — the last segment of its ref-id. Returns
        /// "Package" when the ref-id is blank or its last segment is empty.
        /// </summary>
        public static string FailingComponentName(string refId)
        {
            if (string.IsNullOrWhiteSpace(refId)) return PackageWorkItemDisplayName;

            // Splits on '\', so "Pkg\Seq\Task" yields "Task"; a trailing separator leaves an empty
            // last segment, which falls back to "Package".
            var segments = refId.Split(TaskNameSeparator);
            var name = segments[segments.Length - 1].Trim();
            return string.IsNullOrEmpty(name) ? PackageWorkItemDisplayName : name;
        }

        /// <summary>
        /// Parameters of the event-handler group the task lives in (empty outside any event
        /// handler). The event type is read from the "EventHandlers[Type]" part of the
        /// enclosing handler's name.
        /// </summary>
        private static IReadOnlyList<HandlerParameter> ParametersInside(string taskFullName)
        {
            var eventHandlerName = EnclosingEventHandlerName(taskFullName);
            return eventHandlerName == null
                ? Array.Empty<HandlerParameter>()
                : ParametersOf(eventHandlerName.Substring(
                    eventHandlerName.LastIndexOf('[') + 1,
                    eventHandlerName.Length - eventHandlerName.LastIndexOf('[') - 2));
        }

        private static IReadOnlyList<HandlerParameter> ParametersOf(string eventType)
        {
            if (IsErrorEventType(eventType)) return ErrorHandlerParameters;
            return ExecutionEventTypes.Any(type => type.Equals(eventType, StringComparison.OrdinalIgnoreCase))
                ? ExecutionHandlerParameters
                : Array.Empty<HandlerParameter>();
        }

        private static bool IsInsideEventHandler(string taskFullName, string[] eventTypes)
            => !string.IsNullOrEmpty(taskFullName)
                && eventTypes.Any(type => taskFullName.Contains(EventHandlersMarker + type + EventHandlersClosingParen, StringComparison.OrdinalIgnoreCase));

        private static HandlerParameter FindParameter(IReadOnlyList<HandlerParameter> parameters, string systemVariableName)
            => string.IsNullOrEmpty(systemVariableName)
                ? null
                : parameters.FirstOrDefault(parameter => parameter.SystemVariable.Equals(systemVariableName, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// The `@name` declarations followed by an `= ?` initializer. Each hit carries the
        /// number of `?` placeholders that precede its own placeholder, which is the order
        /// the parameters are assigned in.
        /// </summary>
        public static IReadOnlyList<(string Name, int Index)> DeclaredParameterBindings(string sql)
        {
            if (string.IsNullOrEmpty(sql)) return Array.Empty<(string, int)>();

            var bindings = new List<(string, int)>();
            foreach (Match match in DeclareInitializerPattern.Matches(sql))
            {
                // The match always ends on its '?', so this is the placeholder's position;
                // counting every '?' before it gives its zero-based order, e.g. "SELECT ?; DECLARE
                // @x INT = ?" binds @x to 1. A '?' inside a string literal or comment is counted
                // too.
                var placeholder = match.Index + match.Length - 1;
                var groupIndex = 0;
                // Rescans the text from the start for each match, so cost grows with matches times
                // text length.
                for (var i = 0; i < placeholder; i++)
                {
                    if (sql[i] == '?') groupIndex++;
                }
                bindings.Add((match.Groups["name"].Value, groupIndex));
            }
            return bindings;
        }

        /// <summary>
        /// Optional parameters of an event-handler procedure, each defaulting to NULL.
        /// Unknown event types get no parameters.
        /// </summary>
        public static IReadOnlyList<SqlParameterDeclaration> CreateHandlerParameters(string eventType)
            => ParametersOf(eventType).Select(parameter => CreateOptionalParameter(parameter.Name, parameter.Type)).ToList();

        /// <summary>
        /// Header bindings for an event-handler procedure: each parameter is declared as its
        /// `System_` local with the parameter's type, initialised from the `:PARAMETER` binding.
        /// </summary>
        public static IReadOnlyList<ISqlStatement> CreateHandlerVariableBindings(string eventType)
            => ParametersOf(eventType)
                .Select(parameter => CreateParameterBinding(parameter.LocalName, parameter.Name, parameter.Type))
                .ToList();

        /// <summary>
        /// Call to one event handler procedure with the source name and id as string literals,
        /// qualified with the "public" schema.
        /// </summary>
        public static ISqlStatement CreateCall(string procedureName, string sourceName, string sourceId)
            => CreateCall(procedureName, new[] { StringLiteral(sourceName), StringLiteral(sourceId) });

        /// <summary>
        /// Single-quoted string literal; null becomes SQL NULL.
        /// </summary>
        public static SqlExpr StringLiteral(string value)
        {
            if (value is null) return Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));
            // Doubles embedded single quotes, so O'Brien becomes 'O''Brien' in the literal.
            return Sql.LiteralExpr(Sql.Literal(value.Replace("'", "''")));
        }

        /// <summary>
        /// The tasks no others depend on (those never named in another task's AFTER clause),
        /// as qualified names. When there are none, yields [the root].
        /// </summary>
        public static IReadOnlyList<string> LeafTaskNames(IReadOnlyList<ISqlStatement> childTasks, string rootQualifiedName)
        {
            var names = new List<string>();
            var usedAsPredecessor = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var statement in childTasks)
            {
                if (statement is not SfCreateTask task) continue;
                // Names are compared in qualified form on both sides, so "schema.task" in an AFTER
                // clause matches a task declared with the same two parts; the comparison ignores
                // case.
                names.Add(Qualified(task.Name));
                foreach (var option in task.Options)
                {
                    if (option is not SfAfterClause after) continue;
                    foreach (var name in after.Names)
                        usedAsPredecessor.Add(Qualified(name));
                }
            }

            var leaves = names.Where(name => !usedAsPredecessor.Contains(name)).ToList();
            // With no tasks, or a cycle in which every task is a predecessor, the root stands in
            // so the caller always gets at least one predecessor.
            return leaves.Count > 0 ? leaves : new[] { rootQualifiedName };
        }

        /// <summary>
        /// Orchestration task that runs in the configured warehouse after the given
        /// predecessors and calls the handler procedure with the package name and id.
        /// </summary>
        public static ISqlStatement CreatePackageOnPostExecuteTask(string procedureName, string packageName, string packageId,
            string taskName, IReadOnlyList<string> predecessorQualifiedNames, IEtlOrchestrationLocation orchestrationLocation = null)
        {
            // A missing location falls back to the default schema and warehouse.
            orchestrationLocation ??= EtlOrchestrationLocation.Default;

            // Only two-part names are rebuilt as schema.name; anything else stays a single name
            // with its dots kept in the text.
            ISqlName[] predecessors = predecessorQualifiedNames.Select(ParseQualified).ToArray();
            var builder = new SfCreateTask.Builder
            {
                OrReplace = Sql.OrReplace(),
                Name = Sql.DotName(Sql.SimpleName(orchestrationLocation.TaskSchema), Sql.SimpleName(taskName)),
                Options = Sequence.Create<ISfCreateTaskOption>(
                    Sf.SimpleDdlConfigurationElement(
                        Sf.DdlConfigurationKeyword(DdlConfigurationOption.Warehouse),
                        Sf.DdlIdentConfigurationValue(Sql.SimpleName(orchestrationLocation.TaskWarehouse))),
                    Sf.AfterClause(Sequence.Create<ISqlName, SqlComma>(predecessors))),
                Statement = Sf.Stat(Sql.CompoundStat(
                    new ISqlStatement[] { CreateCall(procedureName, packageName, packageId) }), semicolon: true),
            };
            return builder.Build();
        }

        /// <summary>
        /// Wraps the statements in BEGIN ... EXCEPTION WHEN OTHER THEN ...handler... END,
        /// so the handler statements run when any inner statement errors.
        /// </summary>
        internal static ISqlStatement BeginWithException(IReadOnlyList<ISqlStatement> statements, IReadOnlyList<ISqlStatement> handlerStatements, SqlDeclareStatement declareSection = null)
        {
            // WHEN OTHER catches every exception, so the handler statements run on any failure
            // inside the block; they have to rethrow, for example with RaiseStatement, if the
            // error should still propagate.
            SqlExceptionHandler handler = Sql.ExceptionHandler(when: true, condition:
                Sequence.Create<SqlExceptionCondition, SqlComma>(Sf.ExceptionOther()), then: true, statements: handlerStatements.ToArray());
            return Sf.Stat(Sf.CompoundStat(declareSection, statements.ToArray(),
                Sql.ExceptionHandlerSection(DeclareOrExceptionKeyword.Exception, null, false, new[] { handler })),
                semicolon: true);
        }

        /// <summary>Bare `RAISE`, which rethrows the caught exception.</summary>
        internal static ISqlStatement RaiseStatement()
            => Sql.StatementWithTermination(Sql.Raise(), semicolon: true);

        internal static ISqlStatement CreateCall(string procedureName, IReadOnlyList<SqlExpr> arguments)
        {
            // Handler procedures are always called through the "public" schema, whatever schema
            // the calling task is in.
            var procedureBaseName = Sql.DotName(Sql.SimpleName("public"), Sql.SimpleName(procedureName));
            var argumentList = new List<SqlArgumentBase>(arguments.Count);
            foreach (SqlExpr expression in arguments)
                argumentList.Add(Sql.Argument(expression));
            var invocation = Sql.RoutineInvocation(procedureBaseName, Sql.ArgumentList(argumentList));
            return Sql.StatementWithTermination(Sql.Call(invocation), semicolon: true);
        }

        private static SqlParameterDeclaration CreateOptionalParameter(string parameterName, SqlTypeAlias type)
        {
            var dataType = Sql.SimpleDataType(Sql.TypeAliasKeyword(type));
            // Every handler parameter defaults to NULL, so a call may pass fewer arguments, as
            // CreateCall does with only the source name and id.
            var defaultClause = Sql.DefaultClause(Sql.DefaultOptionExpression(Sql.LiteralExpr(Sql.Literal(LiteralValue.Null))));
            return Sf.ParameterDeclaration(dataType, Sql.SimpleName(parameterName), null, defaultClause);
        }

        private static ISqlStatement CreateParameterBinding(string variableName, string parameterName, SqlTypeAlias type)
        {
            // The local is initialised from the ":PARAMETER" bind, so the body reads
            // System_SourceName and similar locals rather than the parameters themselves.
            var assignment = Sql.LocalVariableAssignExpression(Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)), Sql.SingleNameExpr(":" + parameterName));
            var declare = Sql.LocalVariableDeclare(
                Sql.NameList(new SqlName[] { Sql.SimpleName(variableName) }),
                Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(type))),
                assignment);
            return Sql.StatementWithTermination(Sf.InlineDeclaration(declare), semicolon: true);
        }

        /// <summary>Dot-joined parts of a name; other names fall back to their text.</summary>
        private static string Qualified(ISqlName name) => name is SqlName sfName ? string.Join(SchemaSeparator, sfName.Names) : name.ToString() ?? string.Empty;
        private static ISqlName ParseQualified(string qualified)
        {
            var parts = qualified.Split(SchemaSeparator);
            return parts.Length == 2
                ? Sql.DotName(Sql.SimpleName(parts[0]), Sql.SimpleName(parts[1]))
                : Sql.SimpleName(qualified);
        }

        /// <summary>The exception-type event kinds.</summary>
        private static readonly string[] ErrorEventTypes = { OnError, OnTaskFailed };

        /// <summary>The execution event kinds.</summary>
        private static readonly string[] ExecutionEventTypes = { OnPreExecute, OnPostExecute };

        /// <summary>Separator between package, container and task names in ref-ids.</summary>
        private const char TaskNameSeparator = '\\';

        /// <summary>Separator between schema and object names.</summary>
        private const char SchemaSeparator = '.';

        /// <summary>Namespace of SSIS system variables.</summary>
        private const string SystemNamespaceName = "System";

        /// <summary>Prefix marking event-handler owners in ref-ids ("Name.EventHandlers[OnError]").</summary>
        private const string EventHandlersMarker = ".EventHandlers[";

        /// <summary>Closing bracket that terminates every event handler name.</summary>
        private const char EventHandlersClosingParen = ']';

        /// <summary>Name returned when a ref-id names no component.</summary>
        private const string PackageWorkItemDisplayName = "Package";

        /// <summary>Source parameters shared by all handler kinds.</summary>
        private static readonly HandlerParameter SourceName = new HandlerParameter("SourceName", "SOURCE_NAME", SqlTypeAlias.Varchar);
        /// <summary>
        /// Shared by both parameter lists so the source name and id always map to the same
        /// parameter names and types.
        /// </summary>
        private static readonly HandlerParameter SourceId = new HandlerParameter("SourceID", "SOURCE_ID", SqlTypeAlias.Varchar);

        /// <summary>
        /// The parameters the OnError and OnTaskFailed handler procedures declare, in
        /// declaration order.
        /// </summary>
        private static readonly HandlerParameter[] ErrorHandlerParameters =
        {
            SourceName,
            new HandlerParameter("ErrorDescription", "ERROR_DESCRIPTION", SqlTypeAlias.Varchar),
            new HandlerParameter("ErrorCode", "ERROR_CODE", SqlTypeAlias.Integer),
            SourceId,
        };

        /// <summary>
        /// The parameters the OnPreExecute and OnPostExecute handler procedures declare.
        /// </summary>
        private static readonly HandlerParameter[] ExecutionHandlerParameters =
        {
            SourceName,
            SourceId,
        };

        /// <summary>
        /// `@name type [ ( size[, scale] ) ] = ?` — a declaration initialised from a
        /// prepared-statement placeholder.
        /// </summary>
        private static readonly Regex DeclareInitializerPattern = new Regex(
            @"@(?<name>[A-Za-z_][A-Za-z0-9_]*)\s+[A-Za-z][A-Za-z0-9_]*\s*(?:\(\s*\d+\s*(?:,\s*\d+\s*)?\))?\s*=\s*\?",
            RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>
        /// A handler parameter: the system variable it carries, the procedure parameter name
        /// and its data type.
        /// </summary>
        private sealed record HandlerParameter(string SystemVariable, string Name, SqlTypeAlias Type)
        {
            /// <summary>
            /// Local variable each parameter is bound to inside the handler.
            /// </summary>
            public string LocalName => "System_" + SystemVariable;
        }
    }
}
