using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Constants;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Enums;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.Variables;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorVariableWrappers.SSIS
{
    /// <summary>
    /// Exported through MEF as an IOrchestratorTaskVariableWrapper; the base class is generic over
    /// the SQL-execution task type and the SSIS orchestration context.
    /// </summary>
    [Export(typeof(IOrchestratorTaskVariableWrapper))]
    public class SsisExecuteSqlTaskVariableWrapper : BaseOrchestratorTaskVariableWrapper<SsisExecuteSqlTask, SsisOrchestrationConversionContext>
    {
        [ImportingConstructor]
        public SsisExecuteSqlTaskVariableWrapper(
            [Import("SsisToDbt")] IEtlOrchestratorVariablesConverter<SsisOrchestrationConversionContext> variablesConverter)
            : base(variablesConverter) { }

        /// <summary>
        /// Adds a start-time declaration to the base declarations, but only when the run reads
        /// "StartTime" and a parameter binding of this task references the start-time system
        /// variable.
        /// </summary>
        protected override IEnumerable<ISqlStatement> GetVariableDeclarations(
            SsisExecuteSqlTask task,
            IOrchestratorTaskTranslationContext context)
        {
            var baseDeclarations = base.GetVariableDeclarations(task, context);

            // With any other orchestration context, the base declarations come back unchanged.
            if (context.OrchestrationContext is not SsisOrchestrationConversionContext ssisCtx)
                return baseDeclarations;
            if (!ssisCtx.RunValuesRead.Contains("StartTime"))
                return baseDeclarations;
            // Result bindings and dynamic SQL references are not checked here; only parameter
            // bindings can add the start-time declaration.
            if (!task.ParameterBindings.Any(binding =>
            {
                var varDef = binding.ReferencedVariable;
                return varDef != null && SsisSystemVariableMapper.IsStartTime(varDef);
            }))
                return baseDeclarations;

            // Declares the start-time constant as TIMESTAMP_NTZ, assigned from the staged
            // start-time read in the current variable scope.
            return baseDeclarations.Append(
                Sql.StatementWithTermination(
                    Sf.InlineDeclaration(
                        Sql.LocalVariableDeclare(
                            Sql.NameList(new SqlName[] { Sql.SimpleName(SsisSystemVariableMapper.StartTimeConstantReference) }),
                            Sql.DataTypeAttribute(Sql.DateTimeType(Sql.TimestampNTZ())),
                            Sql.LocalVariableAssignExpression(
                                Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)),
                                SsisSystemVariableMapper.CreateStagedStartTimeRead(ssisCtx.VariableScope)))),
                    true));
        }

        /// <summary>
        /// Returns the direct references of the task plus every variable their expressions reach,
        /// so expressions can be evaluated after declaration.
        /// </summary>
        protected override IEnumerable<EtlVariableDefinition> GetRequiredVariables(
            SsisExecuteSqlTask task,
            IContextWithVariables context)
        {
            // For SSIS tasks, we need:
            // 1. ALL variables referenced in the task (inputs, outputs, dynamic SQL references) - these need declarations
            // 2. TRANSITIVE DEPENDENCIES - variables referenced in those variables' expressions

            var taskVariables = GetAllVariableDefinitions(task);

            // Collect transitive dependencies - variables referenced within expressions
            var allRequiredVariables = CollectTransitiveDependencies(taskVariables, context.AllDefinitions);

            return allRequiredVariables;
        }

        /// <summary>
        /// Parameter bindings are always included; result bindings only for SingleRow or None
        /// result types. Distinct drops a variable bound on both sides.
        /// </summary>
        protected override IEnumerable<EtlVariableDefinition> GetVariablesNeedingUpdates(
            SsisExecuteSqlTask task,
            IContextWithVariables context)
        {
            // For SSIS tasks, variables that need updates are:
            // 1. Variables referenced by ParameterBindings
            // 2. Variables referenced by ResultBindings
            // 3. Only the variable itself needs update, NOT its entire dependency tree

            var parameterBindingVariables = task.ParameterBindings
                .Where(binding => binding.ReferencedVariable != null)
                .Select(binding => binding.ReferencedVariable);

            // Result bindings (output variables) are only considered for SingleRow or None result types
            var resultBindingVariables = task.ResultBindings
                .Where(binding => binding.ReferencedVariable != null
                       && (task.ResultSetType == SsisResultSetType.SingleRow
                           || task.ResultSetType == SsisResultSetType.None))
                .Select(binding => binding.ReferencedVariable);

            // No transitive dependencies - only the direct variable references need updates
            return parameterBindingVariables.Concat(resultBindingVariables).Distinct();
        }

        /// <summary>
        /// Gets all variable definitions referenced by a task.
        /// </summary>
        private IEnumerable<EtlVariableDefinition> GetAllVariableDefinitions(SsisExecuteSqlTask sqlTask)
        {
            // Keyed by ConstantReference, so a variable bound twice is kept once, and the last
            // binding seen wins.
            var variables = new Dictionary<string, EtlVariableDefinition>();

            // Add input parameter bindings (for read operations in SQL)
            foreach (var binding in sqlTask.ParameterBindings)
            {
                // References with a null or empty ConstantReference are skipped and never
                // declared.
                if (binding.ReferencedVariable != null && !string.IsNullOrEmpty(binding.ReferencedVariable.ConstantReference))
                {
                    variables[binding.ReferencedVariable.ConstantReference] = binding.ReferencedVariable;
                }
            }

            // Add output result bindings (only for the SingleRow result type)
            if (sqlTask.ResultSetType == SsisResultSetType.SingleRow)
            {
                // Result bindings count here only for SingleRow, whereas the update list also
                // takes them for None.
                foreach (var binding in sqlTask.ResultBindings)
                {
                    if (binding.ReferencedVariable != null && !string.IsNullOrEmpty(binding.ReferencedVariable.ConstantReference))
                    {
                        variables[binding.ReferencedVariable.ConstantReference] = binding.ReferencedVariable;
                    }
                }
            }

            // Also add dynamic SQL variable references
            foreach (var dynamicRef in sqlTask.DynamicSqlVariableReferences)
            {
                if (dynamicRef.ReferencedVariable != null && !string.IsNullOrEmpty(dynamicRef.ReferencedVariable.ConstantReference))
                {
                    variables[dynamicRef.ReferencedVariable.ConstantReference] = dynamicRef.ReferencedVariable;
                }
            }


            return variables.Values;
        }

        /// <summary>
        /// Collects all transitive dependencies for a set of variables.
        /// For each variable, finds all variables referenced within its expression and recursively collects their dependencies.
        /// </summary>
        private static IEnumerable<EtlVariableDefinition> CollectTransitiveDependencies(
            IEnumerable<EtlVariableDefinition> directVariables,
            IReadOnlyList<EtlVariableDefinition> allDefinitions)
        {
            // Breadth-first walk; visited is keyed by ConstantReference, so cyclic expressions end
            // instead of looping forever.
            var visited = new Dictionary<string, EtlVariableDefinition>();
            var queue = new Queue<EtlVariableDefinition>(directVariables);

            while (queue.Count > 0)
            {
                var currentVar = queue.Dequeue();

                // Skip if already processed
                if (!visited.TryAdd(currentVar.ConstantReference, currentVar))
                    continue;

                // If this variable has an expression, extract variables referenced in it
                if (currentVar.HasExpression && currentVar.Expression != null)
                {
                    var referencedVarNames = SsisVariableReferenceUtils.ExtractVariableReferencesFromExpression(
                        currentVar.Expression,
                        allDefinitions);

                    // Find the referenced variable definitions and add them to the queue
                    foreach (var varRef in referencedVarNames)
                    {
                        var (varNamespace, varName) = SsisVariableReferenceUtils.ParseVariableReference(varRef);
                        // References that match no definition by namespace and name are dropped
                        // without error.
                        var referencedVar = allDefinitions.FirstOrDefault(v =>
                            v.Namespace == varNamespace && v.Name == varName);

                        // This check only trims the queue; the TryAdd above still guards against
                        // duplicates queued earlier.
                        if (referencedVar != null && !visited.ContainsKey(referencedVar.ConstantReference))
                        {
                            queue.Enqueue(referencedVar);
                        }
                    }
                }
            }

            return visited.Values;
        }
    }
}
