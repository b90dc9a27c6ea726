/*
 * Builds the Snowflake SQL calls that seed or update control-table variables for one connector
 * task and appends them to the context's Statements list. Execute drives the sequence and fills
 * each group from a helper: pre-session references become UpdateControlVariable calls, and
 * built-ins, override SQL and location seeds become InsertControlVariable calls. Override SQL
 * passes through the injected migrator, token-to-Jinja substitution and a regex rewrite before
 * being wrapped as a string literal. Unsupported references and parameter-file fallbacks register
 * issues against the task's full name. Parameter-file fallbacks also get an issue comment on the
 * emitted statement.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging.Abstractions;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.InfPc.AST;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Utilities;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorVariableWrappers.Informatica
{
    /// <summary>
    /// Emits one connector task's var-loading statements as Snowflake SQL expression
    /// statements - no <c>execSql</c> wrapper.
    /// <para>
    /// The calls are queued through the context's <c>Statements</c> collection: pre-session
    /// assignments, parameter-file loads, built-in variables, override SQL and location seeds.
    /// </para>
    /// </summary>
    [Export("InfPcToDbtAndSnowflakeScripting", typeof(IInfPcVariableLoadingVariableWrappingPhase))]
    public class InfPcVariableLoadingVariableWrappingPhase : IInfPcVariableLoadingVariableWrappingPhase
    {
        // Snowflake logical type passed as p_var_type to InsertControlVariable. String
        // scalars are VARCHAR; timestamp built-ins (e.g. SESSSTARTTIME) are TIMESTAMP.
        private const string VarcharDataType = "VARCHAR";
        /// <summary>
        /// Passed with SESSSTARTTIME; all other built-ins, override SQL and location seeds are
        /// registered as VARCHAR.
        /// </summary>
        private const string TimestampDataType = "TIMESTAMP";

        /// <summary>
        /// Used only by MigrateSql to translate override SQL text and to collect the issues raised
        /// while doing so.
        /// </summary>
        private readonly IInfPcSqlValueMigrator sqlValueMigrator;
        /// <summary>
        /// Attaches the ParameterFileNotFound comment to parameter-file load statements whose stage
        /// path is a placeholder fallback.
        /// </summary>
        private readonly IIssueCommentGenerator issueCommentGenerator;

        // Matches the Jinja {{var('x')}} call; after migration it is rewritten to {{x}}.
        private static readonly Regex JinjaVarRegex = new Regex(@"\{\{\s*var\('([^']+)'\)\s*\}\}", RegexOptions.Compiled);

        /// <summary>
        /// Shared emitter singletons: Sql builds the generic AST nodes (calls, literals,
        /// arguments), and Sf supplies the dollar-quoted and multi-line literal forms.
        /// </summary>
        private static SqlEmit Sql => SqlEmit.Instance;
        private static SfEmit Sf => SfEmit.Instance;

        [ImportingConstructor]
        public InfPcVariableLoadingVariableWrappingPhase(
            IInfPcSqlValueMigrator sqlValueMigrator,
            IIssueCommentGenerator issueCommentGenerator)
        {
            this.sqlValueMigrator = sqlValueMigrator;
            this.issueCommentGenerator = issueCommentGenerator;
        }

        /// <summary>
        /// Phase ordering value exposed through the interface.
        /// </summary>
        public int Order => 200;

        public void Execute(InfPcDataPipelineTaskVariableWrappingContext context)
        {
            // Case-insensitive lookup set, so a reference context "$$count" matches a mapping
            // variable named "$$COUNT".
            var validMappingVariableNames = context.MappingVariables
                .Select(variable => variable.Name)
                .ToHashSet(StringComparer.OrdinalIgnoreCase);

            // A reference is supported only if it has a context, its referenced variable has a
            // name, and that context names a known mapping variable.
            var supportedReferences = context.Task.PreSessionAssignmentVariables
                .Where(reference => !string.IsNullOrEmpty(reference.ReferenceContext)
                    && !string.IsNullOrEmpty(reference.ReferencedVariable?.Name)
                    && validMappingVariableNames.Contains(reference.ReferenceContext))
                .ToList();

            // Except yields distinct items, so one reference object listed twice registers a
            // single UnsupportedPreSessionVariableAssignmentDetected issue.
            foreach (var unsupportedReference in context.Task.PreSessionAssignmentVariables.Except(supportedReferences))
            {
                context.TranslationContext.OrchestratorAssessmentBuilder.RegisterEwi(
                    context.Task.FullName,
                    IssueName.UnsupportedPreSessionVariableAssignmentDetected);
            }

            foreach (var reference in supportedReferences)
            {
                // Same case-insensitive match as the filter above; if nothing is found, the raw
                // reference context is used as the target name below.
                var mappingVariable = context.MappingVariables.FirstOrDefault(variable =>
                    string.Equals(variable.Name, reference.ReferenceContext, StringComparison.OrdinalIgnoreCase));

                // Inside a worklet procedure, a referenced variable that carries a ConfigOuterKey
                // is read from the parent scope instead of the procedure's own scope.
                EtlVariableDefinition? parentScopeDefinition = null;
                if (context.IsInsideWorkletProcedure)
                {
                    // Takes the first definition that has a ConfigOuterKey and whose name matches
                    // the referenced variable, ignoring case.
                    parentScopeDefinition = context.VariableContext.AllDefinitions
                        .FirstOrDefault(variable => variable.ConfigOuterKey != null
                            && string.Equals(variable.Name, reference.ReferencedVariable!.Name, StringComparison.OrdinalIgnoreCase));
                }

                // A parent-scope definition is read through the parent-scope UDF. Otherwise the
                // value comes from the control table under the orchestrator name, or under an
                // empty string when there is no orchestration context.
                SqlExpr retrieveStatement = parentScopeDefinition != null
                    ? InfPcVariableCodeGenerationHelper.BuildGetControlVariableUdfCallFromPScope(parentScopeDefinition.Name)
                    : VariableCodeGenerationHelper.CallToRetrieveVariableFromControlTable(
                        reference.ReferencedVariable!,
                        InfPcToSnowflakeTypeMapper.Instance,
                        context.TranslationContext.OrchestrationContext?.OrchestratorName ?? string.Empty,
                        false);

                // Writes into the mapping variable's ConstantReference when present, else into the
                // reference context name, within the current scope variable.
                context.Statements.Add(VariableCodeGenerationHelper.BuildUpdateControlVariableCall(
                    mappingVariable?.ConstantReference ?? reference.ReferenceContext,
                    retrieveStatement,
                    context.ScopeVariableName));
            }

            // -- Parameter-file loads ----------------------------------------------------------
            context.Statements.AddRange(BuildParameterFileStatements(context));

            // The built-in PM variables (PMSESSIONNAME, PMWORKFLOWNAME, SESSSTARTTIME, ...) are not
            // mapping/session variables; store each detected one in the control table here.
            foreach (var builtInName in context.Task.ReferencedBuiltInVariables)
            {
                // Needs its own branch: BuildBuiltInVariableValue has no case for PMWORKFLOWRUNID
                // and would throw, so the continue below must stay.
                if (string.Equals(builtInName, "PMWORKFLOWRUNID", StringComparison.OrdinalIgnoreCase))
                {
                    // The workflow run id is read from the run-id scope and stored for this task.
                    context.Statements.Add(CreateInsertControlVariableCall(
                        builtInName,
                        VariableCodeGenerationHelper.BuildGetControlVariableUdfCallFromLiteral(
                            "PMWORKFLOWRUNID", WorkflowRunIdScope(context.Task)),
                        VarcharDataType,
                        context.ScopeVariableName));
                    continue;
                }

                // Any built-in name other than the four handled there throws
                // InvalidOperationException and stops this phase.
                var (value, builtInVariableType) = BuildBuiltInVariableValue(builtInName, context.Task);

                context.Statements.Add(CreateInsertControlVariableCall(
                    builtInName, value, builtInVariableType, context.ScopeVariableName));
            }

            // -- Override-SQL loads ------------------------------------------------------------
            if (context.HasSqlQualifierOverrides)
                context.Statements.AddRange(BuildOverrideInsertStatements(context.Task.SessionSqOverrides, context));

            // Target overrides use the same key scheme and migration as source-qualifier overrides
            // and are emitted after them.
            if (context.HasTargetOverrides)
                context.Statements.AddRange(BuildOverrideInsertStatements(context.Task.SessionTargetOverrides, context));

            // -- Source/target location seeds ---------------------------------------------------
            if (context.HasLocationSeeds)
            {
                // Seed values are raw text; they skip MigrateSql and go straight to literal
                // wrapping, with Jinja resolution if they contain "{{".
                foreach (var seed in context.Task.SessionLocationSeeds)
                {
                    context.Statements.Add(BuildInsertControlVariableStatement(
                        seed.VarKey,
                        seed.Value,
                        context.ScopeVariableName));
                }
            }
        }

        /// <summary>
        /// Builds the SQL value expression for a recognized built-in variable and the Snowflake
        /// logical type to register for it in the control table. Throws for an unrecognized name:
        /// silently seeding a guessed value would mask a variable the migration does not understand.
        /// </summary>
        private static (SqlExpr Value, string VarType) BuildBuiltInVariableValue(
            string builtInName,
            InfPcDataPipelineTask task)
        {
            // Matching uses ToUpperInvariant, so "PMSessionName" selects the PMSESSIONNAME case
            // and yields the task name as a VARCHAR literal.
            SqlExpr literalValue;
            string variableType;

            switch (builtInName.ToUpperInvariant())
            {
                case "SESSSTARTTIME":
                    literalValue = Sql.FunctionExpr(Sql.SingleNameExpr("CURRENT_TIMESTAMP"), Sql.ArgumentList());
                    variableType = TimestampDataType;
                    break;

                case "PMSESSIONNAME":
                    literalValue = Sql.LiteralExpr(Sql.Literal(task.Name));
                    variableType = VarcharDataType;
                    break;

                case "PMWORKFLOWNAME":
                    literalValue = Sql.LiteralExpr(Sql.Literal(task.OrchestratorName ?? string.Empty));
                    variableType = VarcharDataType;
                    break;

                case "PMFOLDERNAME":
                    literalValue = Sql.LiteralExpr(Sql.Literal(task.FolderName));
                    variableType = VarcharDataType;
                    break;

                default:
                    throw new InvalidOperationException(
                        $"No value builder registered for built-in variable '{builtInName}'. " +
                        "Add a case to BuildBuiltInVariableValue.");
            }

            // Every branch is wrapped in TO_VARIANT; for example, SESSSTARTTIME gives
            // TO_VARIANT(CURRENT_TIMESTAMP()) registered as TIMESTAMP.
            var castValue = Sql.FunctionExpr(
                Sql.SingleNameExpr("TO_VARIANT"),
                Sql.ArgumentList(Sql.Argument(literalValue)));

            return (castValue, variableType);
        }

        /// <summary>
        /// Scope the PMWORKFLOWRUNID value is read from: the task's shared control scope when it
        /// has one, otherwise the orchestrator's name.
        /// </summary>
        private static string WorkflowRunIdScope(InfPcDataPipelineTask task)
        {
            // Example: a SharedControlScope of "wf_shared" returns "wf_shared"; null or "" falls
            // through to OrchestratorName, and then to "" when that is null too.
            if (!string.IsNullOrEmpty(task.SharedControlScope))
            {
                return task.SharedControlScope!;
            }

            var orchestratorName = task.OrchestratorName ?? string.Empty;
            return orchestratorName;
        }

        private IReadOnlyList<ISqlStatement> BuildParameterFileStatements(InfPcDataPipelineTaskVariableWrappingContext context)
        {
            // Used by both non-worklet branches; the worklet branch calls the same method again
            // inline.
            string? verifiedMappingPrefix = MappingVariableNamePrefix(context);

            // A worklet procedure with user variables reads the stage path and ancestor scopes
            // from its p_paramfile_path and p_ancestor_scopes parameters.
            if (context.IsInsideWorkletProcedure && context.HasUserVariables)
            {
                // Inside a worklet proc the stage location is only known when the task names
                // its own parameter file.
                string? workletParamFileStageLocation = null;
                if (!string.IsNullOrWhiteSpace(context.Task.ParameterFileName))
                {
                    // The extracted file name is appended to the stage placeholder path and passed
                    // as a static fallback for the stage path.
                    var backup = InfPcParameterFileUtils.ExtractParameterFilename(context.Task.ParameterFileName);
                    workletParamFileStageLocation = $"@<STAGE_PLACEHOLDER>/{backup}";
                }

                // The let-variable names for ancestors and the parameter file are derived from the
                // task name, so each task in a procedure gets distinct locals.
                var preSqlStatements = VariableCodeGenerationHelper.CreateLoadParameterFileCallInsideProcedure(
                    stagePathVariable: "p_paramfile_path",
                    staticStagePathFallback: workletParamFileStageLocation,
                    ancestorsVariable: "p_ancestor_scopes",
                    scopeVariableName: context.ScopeVariableName,
                    ancestorsLetName: InfPcNameUtilities.GetAncestorsVariableName(context.Task.Name),
                    paramfileLetName: InfPcNameUtilities.GetParamfileVariableName(context.Task.Name),
                    variableNamePrefix: MappingVariableNamePrefix(context));

                // With no task-level parameter file there is no fallback path, so no issue is
                // registered and the statements are returned unchanged.
                if (workletParamFileStageLocation == null)
                {
                    return preSqlStatements;
                }

                // The issue is registered whenever the placeholder fallback is used, even if no
                // statement ends up carrying the comment.
                context.TranslationContext.OrchestratorAssessmentBuilder.RegisterEwi(
                    context.Task.FullName,
                    IssueName.ParameterFileNotFound);

                // The issue comment goes on the second statement; the order of the statements
                // is kept.
                var issuedPreSqlStatements = new List<ISqlStatement>(preSqlStatements);
                // With fewer than two statements the list comes back without an issue comment,
                // although the issue was already registered above.
                if (issuedPreSqlStatements.Count >= 2)
                {
                    var anchor = issuedPreSqlStatements[1];
                    // The commented node replaces the second statement in place; for example, [A,
                    // B, C] becomes [A, B', C].
                    var preprocessorIssueStatement = issueCommentGenerator.AddIssueCommentToSqlNode(
                        anchor,
                        (IssueName.ParameterFileNotFound, Array.Empty<object>()));

                    return new List<ISqlStatement>
                    {
                        issuedPreSqlStatements[0],
                        preprocessorIssueStatement,
                    }
                    .Concat(issuedPreSqlStatements.Skip(2))
                    .ToList();
                }

                return issuedPreSqlStatements;
            }

            // Non-worklet: emit a per-task parameter-file load only when the project actually has
            // user variables and a parameter file to apply.
            if (!context.HasUserVariables || !context.HasAnyParameterFile)
            {
                return Array.Empty<ISqlStatement>();
            }

            // The stage file is named after the basename of the effective parameter file.
            string? freshParamFileName = string.IsNullOrWhiteSpace(context.WorkflowParameterFileName)
                ? InfPcParameterFileUtils.ExtractParameterFilename(context.EffectiveParameterFileName)
                : null;

            var taskPrefixName = context.Task.OrchestratorName;

            // The parameter file is loaded for the orchestrator's scope.
            string[] loadingScopeChain = new[] { taskPrefixName };
            // A workflow-level parameter file loads from configuration, with no placeholder path
            // and no issue.
            if (!string.IsNullOrWhiteSpace(context.WorkflowParameterFileName))
            {
                return new List<ISqlStatement>
                {
                    VariableCodeGenerationHelper.CreateLoadParameterFileCallFromConfig(
                        loadingScopeChain,
                        context.ScopeVariableName,
                        verifiedMappingPrefix)
                };
            }

            // Fallback path: a stage placeholder plus the effective file's name. It needs a
            // registered issue and an attached comment so the placeholder is flagged in the
            // output.
            var parameterFileBackupVar = "@<STAGE_PLACEHOLDER>/" + freshParamFileName;

            var parameterFilLoadingEwi = VariableCodeGenerationHelper.CreateLoadParameterFileCall(
                parameterFileBackupVar,
                loadingScopeChain,
                context.ScopeVariableName,
                verifiedMappingPrefix);

            context.TranslationContext.OrchestratorAssessmentBuilder.RegisterEwi(
                context.Task.FullName,
                IssueName.ParameterFileNotFound);

            parameterFilLoadingEwi = issueCommentGenerator.AddIssueCommentToSqlNode(
                parameterFilLoadingEwi,
                (IssueName.ParameterFileNotFound, Array.Empty<object>()));

            return new List<ISqlStatement> { parameterFilLoadingEwi };
        }

        /// <summary>
        /// Resolves the explicit mapping-variable prefix for a parameter-file load: the first
        /// scope name of a mapping variable that equals the task's mapping name and is a scoped
        /// mapping variable. Returns null when none matches.
        /// </summary>
        private static string? MappingVariableNamePrefix(InfPcDataPipelineTaskVariableWrappingContext context)
        {
            // Without a mapping name no prefix can match, so the load runs unprefixed.
            var mappingName = context.Task.MappingName;
            if (string.IsNullOrEmpty(mappingName))
            {
                return null;
            }

            foreach (var definition in context.MappingVariables)
            {
                // Only the first scope in each hierarchy is compared. The returned value keeps the
                // definition's casing: mapping "m_Load" with scope "M_LOAD" returns "M_LOAD" if
                // the scoped-mapping check passes.
                var scopeName = definition.ScopeHierarchy.FirstOrDefault();
                if (!string.IsNullOrEmpty(scopeName)
                    && string.Equals(scopeName, mappingName, StringComparison.OrdinalIgnoreCase)
                    && EtlVariableDefinition.IsScopedMappingVariable(definition, scopeName))
                {
                    return scopeName;
                }
            }

            return null;
        }

        /// <summary>
        /// Yields one InsertControlVariable call per non-empty SQL text captured off
        /// <paramref name="overrides"/> - sql_override, pre_sql, and post_sql each produce an
        /// independent statement keyed as <c>{MappingName}_{InstanceName_lower}_{sql_override|pre_sql|post_sql}</c>.
        /// </summary>
        private IEnumerable<ISqlStatement> BuildOverrideInsertStatements(
            IReadOnlyList<SessionTransformationOverride> overrides,
            InfPcDataPipelineTaskVariableWrappingContext context)
        {
            foreach (var transformOverride in overrides)
            {
                // Example: mapping "m_orders" and instance "SQ_Orders" give the prefix
                // "m_orders_sq_orders". Only the instance name is lowercased.
                var variablePrefix = $"{context.Task.MappingName}_{transformOverride.InstanceName.ToLowerInvariant()}";
                var entries = new (string? Source, string Suffix)[]
                {
                    (transformOverride.SqlQueryOverride, "_sql_override"),
                    (transformOverride.PreSql, "_pre_sql"),
                    (transformOverride.PostSql, "_post_sql"),
                };

                foreach (var (rawSql, suffix) in entries)
                {
                    // Null or empty text is skipped; whitespace-only text is still migrated and
                    // stored.
                    if (string.IsNullOrEmpty(rawSql))
                    {
                        continue;
                    }

                    // For an inlined SQ override, the known LOB column types come from the
                    // source qualifier's sources.
                    IReadOnlyDictionary<string, SqlType>? knownLobColumnTypes = null;
                    // LOB column types are gathered only for the sql_override entry of an inline
                    // procedure call; pre_sql and post_sql never receive them.
                    if (string.Equals(suffix, "_sql_override", StringComparison.Ordinal)
                        && context.IsInlineProcedureCall)
                    {
                        knownLobColumnTypes = InfPcKnownLobColumnTypes.Build(
                            SourcesForSessionSqlOverride(transformOverride.InstanceName, context));
                    }

                    // Issues raised while migrating the SQL are registered against the task.
                    var (migrated, switchOrderIssues) = MigrateSql(rawSql, transformOverride.InstanceName, context.Task.MappingName, context.VariableContext.AllDefinitions, knownLobColumnTypes);
                    // Each migration issue is registered against the task with its arguments.
                    foreach (var switchOrderIssue in switchOrderIssues)
                    {
                        context.TranslationContext.OrchestratorAssessmentBuilder.RegisterEwi(
                            context.Task.FullName, switchOrderIssue.Issue, switchOrderIssue.Args);
                    }

                    // The method is a lazy iterator; Execute's AddRange enumerates it at once, so
                    // issue registration happens during Execute.
                    yield return BuildInsertControlVariableStatement(
                        $"{variablePrefix}{suffix}",
                        migrated,
                        context.ScopeVariableName);
                }
            }
        }

        /// <summary>
        /// Runs <paramref name="rawSql"/> through the SQL value migrator, replaces variable tokens
        /// with Jinja placeholders (via <see cref="SqlPlaceholderUtils.ReplacePlaceholdersWithJinja"/>)
        /// using the variable definitions, and rewrites <c>{{var('x')}}</c> to <c>{{x}}</c>.
        /// </summary>
        private (string Migrated, IReadOnlyList<(IssueName Issue, object[] Args)> SwitchIssues) MigrateSql(
            string rawSql,
            string instanceName,
            string mappingName,
            IReadOnlyList<EtlVariableDefinition> variableDefinitions,
            IReadOnlyDictionary<string, SqlType>? knownLobColumnTypes = null)
        {
            // A per-instance name such as SessionSqOverride_SQ_Orders.sql is given to the migrator
            // as the file name for this text.
            var syntheticFileName = $"SessionSqOverride_{instanceName}.sql";

            // The overload taking LOB column types is used only when types were supplied.
            var (migratedSql, switchIssues) = knownLobColumnTypes == null
                ? sqlValueMigrator.MigrateWithIssues(rawSql, syntheticFileName, string.Empty, variableDefinitions, mappingName)
                : sqlValueMigrator.MigrateWithIssues(rawSql, syntheticFileName, string.Empty, variableDefinitions, mappingName, knownLobColumnTypes);

            // A null migration result falls back to the untouched raw SQL.
            var working = migratedSql ?? rawSql;

            // Substitute variable tokens; when any were found, turn them into Jinja placeholders.
            var (tokenizedSql, tokenEntries) = SqlPlaceholderUtils.SubstituteVariableTokens(working);
            // Jinja replacement runs only when token substitution found at least one variable
            // token; otherwise working keeps the migrated text.
            if (tokenEntries.Count > 0)
            {
                working = SqlPlaceholderUtils.ReplacePlaceholdersWithJinja(
                    tokenizedSql, tokenEntries, variableDefinitions, mappingName);
            }

            // Rewrite {{ var('name') }} -> {{name}}.
            var normalized = JinjaVarRegex.Replace(working, m => $"{{{{{m.Groups[1].Value}}}}}");
            // The regex rewrite above turns "{{ var('run_date') }}" into "{{run_date}}" and leaves
            // other placeholders untouched.
            return (normalized, switchIssues);
        }

        /// <summary>
        /// Collects trimmed source-instance names for a source qualifier. Duplicates are dropped
        /// case-insensitively, keeping the first occurrence and its order.
        /// </summary>
        private static List<string> SourceInstanceNamesForSessionOverride(InfPcInstanceElement sqInstance, InfPcMapping mapping)
        {
            var names = new List<string>();
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var source in sqInstance.AssociatedSourceInstances)
            {
                var name = source.Name.Value.AsString()?.Trim();
                if (!string.IsNullOrEmpty(name) && seen.Add(name))
                {
                    names.Add(name);
                }
            }

            // Connectors are consulted only when the qualifier lists no associated sources and the
            // mapping has connectors.
            if (names.Count > 0 || mapping.Connectors == null)
            {
                return names;
            }

            // Keeps only connectors that point into this qualifier from a "Source Definition"
            // instance, adding their trimmed from-instance names.
            foreach (var connector in mapping.Connectors)
            {
                var toInstance = connector.ToInstance.Value?.AsString()?.Trim();
                if (!string.Equals(toInstance, sqInstance.GetName(), StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                var fromKind = connector.FromInstanceType.Value?.AsString();
                if (!string.Equals(fromKind, "Source Definition", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                var fromInstance = connector.FromInstance.Value?.AsString()?.Trim();
                if (!string.IsNullOrEmpty(fromInstance) && seen.Add(fromInstance))
                {
                    names.Add(fromInstance);
                }
            }

            return names;
        }

        /// <summary>
        /// Builds source models with columns for a source qualifier. It returns an empty list when
        /// the current folder, the mapping or the qualifier instance cannot be found.
        /// </summary>
        private static IReadOnlyList<Snowflake.SnowConvert.EtlToDbt.Models.Source> SourcesForSessionSqlOverride(
            string instanceName,
            InfPcDataPipelineTaskVariableWrappingContext context)
        {
            var currentFolder = context.InfPcContext?.CurrentFolder;
            if (currentFolder == null)
            {
                return Array.Empty<Snowflake.SnowConvert.EtlToDbt.Models.Source>();
            }

            var mapping = InfPcAstUtilities.FindMappingByName(currentFolder, context.Task.MappingName);
            if (mapping == null)
            {
                return Array.Empty<Snowflake.SnowConvert.EtlToDbt.Models.Source>();
            }

            var sqInstance = mapping.Instances.FirstOrDefault(instance =>
                string.Equals(instance.GetName(), instanceName, StringComparison.OrdinalIgnoreCase));
            if (sqInstance == null)
            {
                return Array.Empty<Snowflake.SnowConvert.EtlToDbt.Models.Source>();
            }

            // The resolver is given shared folders built from all folders, with logging discarded
            // through NullLogger.
            var sharedFolders = InfPcSharedFolders.From(
                context.InfPcContext?.AllFolders ?? Array.Empty<InfPcFolder>(),
                NullLogger.Instance);
            var powerMartResolver = new PowrmartDefinitionResolver(
                mapping,
                currentFolder,
                sharedFolders,
                new PowrmartDefinitionIndex(mapping, currentFolder));

            var sources = new List<Snowflake.SnowConvert.EtlToDbt.Models.Source>();
            var associatedNames = SourceInstanceNamesForSessionOverride(sqInstance, mapping);
            foreach (var associatedName in associatedNames)
            {
                var associatedInstance = mapping.Instances.FirstOrDefault(instance =>
                    string.Equals(instance.GetName(), associatedName, StringComparison.OrdinalIgnoreCase));

                // The transformation name falls back to the associated name when the instance is
                // missing or has no name.
                var definitionName = associatedInstance?.TransformationName.Value?.Value.AsString();
                if (string.IsNullOrEmpty(definitionName))
                {
                    definitionName = associatedName;
                }

                InfPcSourceElement? sourceDefinition = null;
                // The resolver is used when the instance exists. If it fails, the source stays
                // null and is skipped. The folder is searched by name only when there is no
                // instance, and the last match wins.
                if (associatedInstance != null
                    && powerMartResolver.TryGetSourceDefinition(associatedInstance, out var resolvedSource, out _))
                {
                    sourceDefinition = resolvedSource;
                }
                else if (associatedInstance == null)
                {
                    // Without a mapping instance, look the source up by name in the current folder.
                    sourceDefinition = currentFolder.Sources.LastOrDefault(source =>
                        string.Equals(source.Name.Value.AsString(), definitionName, StringComparison.OrdinalIgnoreCase));
                }

                if (sourceDefinition == null)
                {
                    continue;
                }

                var resolvedInstance = sourceDefinition;

                var columns = new List<Snowflake.SnowConvert.EtlToDbt.Models.Columns.Column>();
                // Fields without a name are skipped; a missing data type becomes an empty string.
                foreach (var field in resolvedInstance.SourceFields)
                {
                    var fieldName = field.Name.Value.AsString();
                    if (string.IsNullOrEmpty(fieldName))
                    {
                        continue;
                    }

                    columns.Add(new Snowflake.SnowConvert.EtlToDbt.Models.Columns.Column
                    {
                        Name = fieldName,
                        DataType = field.DataType.Value?.Value.AsString() ?? string.Empty
                    });
                }

                // The source is named after the mapping instance when one exists, otherwise after
                // the associated name.
                var sourceName = associatedInstance?.GetName();
                if (string.IsNullOrEmpty(sourceName))
                {
                    sourceName = associatedName;
                }

                // TableName is the trimmed definition name and Schema is its owner name, which may
                // be null.
                sources.Add(new Snowflake.SnowConvert.EtlToDbt.Models.Source
                {
                    Name = sourceName!,
                    TableName = resolvedInstance.Name.Value.AsString()?.Trim(),
                    Schema = resolvedInstance.OwnerName.Value?.Value.AsString(),
                    Columns = columns
                });
            }

            return sources;
        }

        /// <summary>
        /// Wraps the already-migrated <paramref name="migratedSql"/> text (see
        /// <see cref="MigrateSql"/>) in a <c>$$</c>-delimited string - or a multi-line literal
        /// when the text already contains <c>$$</c> - and calls the pre-deployed
        /// <c>public.InsertControlVariable</c> to store it as a VARIANT keyed by
        /// <paramref name="variableName"/> in <paramref name="scopeVariableName"/>'s scope.
        /// </summary>
        private static ISqlStatement BuildInsertControlVariableStatement(
            string variableName,
            string migratedSql,
            string scopeVariableName)
        {
            SqlExpr sqlAsStringLiteralCall;
            // A dollar-quoted string cannot hold "$$", so such text takes the multi-line literal
            // form instead.
            if (migratedSql.Contains("$$", StringComparison.Ordinal))
            {
                // A $$-delimited string cannot hold $$ itself.
                var dollarLit = Sf.MultiLineLiteral(migratedSql);
                sqlAsStringLiteralCall = Sf.MultiLineLiteralExpr(dollarLit);
            }
            else
            {
                var dollarStr = Sf.DollarQuotedString(migratedSql);
                sqlAsStringLiteralCall = Sf.DollarQuotedStringExpr(dollarStr);
            }

            // Checked after the literal is built, so the placeholder resolver wraps whichever
            // literal form was chosen.
            if (migratedSql.Contains("{{", StringComparison.Ordinal))
            {
                // SQL that still carries Jinja placeholders is resolved at read time through
                // ResolveVariablePlaceholders against the scope.
                sqlAsStringLiteralCall = Sql.FunctionExpr(
                    Sql.SingleNameExpr("public.ResolveVariablePlaceholders"),
                    Sql.ArgumentList(
                        Sql.Argument(sqlAsStringLiteralCall),
                        Sql.Argument(Sql.HostParameterName(Sql.SingleNameExpr(scopeVariableName)))));
            }

            // The result is always cast to VARIANT and registered as VARCHAR, whether or not
            // placeholder resolution was added.
            var castValue = Sql.FunctionExpr(
                Sql.SingleNameExpr("TO_VARIANT"),
                Sql.ArgumentList(Sql.Argument(sqlAsStringLiteralCall)));

            return CreateInsertControlVariableCall(variableName, castValue, VarcharDataType, scopeVariableName);
        }

        /// <summary>
        /// Emits the canonical 4-arg InsertControlVariable call, terminated with a semicolon.
        /// </summary>
        private static ISqlStatement CreateInsertControlVariableCall(
            string variableName, SqlExpr valueExpression, string variableType, string scopeVariableName)
        {
            // Argument order is variable name literal, scope variable as a host parameter, value
            // expression, then type literal.
            var call = Sql.RoutineInvocation(
                Sql.SimpleName("public.InsertControlVariable"),
                Sql.ArgumentList(
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal(variableName))),
                    Sql.Argument(Sql.HostParameterName(Sql.SingleNameExpr(scopeVariableName))),
                    Sql.Argument(valueExpression),
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal(variableType)))));

            // True requests the statement terminator, so each emitted call ends with a semicolon.
            return Sql.StatementWithTermination(Sql.Call(call), true);
        }
    }
}
