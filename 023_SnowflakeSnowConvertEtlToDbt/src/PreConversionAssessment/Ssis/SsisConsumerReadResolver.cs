/*
 * Collects the reads whose consumer type can be checked against query results for one control-flow
 * executable. These come from three places: columns of SQL-query sources in data-flow pipelines,
 * variables bound from Execute SQL task results, and variables mapped by For Each ADO loops over a
 * rowset variable. ReadsOf runs these three collectors in that order into one list, and
 * SourceQueriesOf separately lists each source's SQL text with its connection database. Consumer
 * types come from SSIS type names: integers carry their value range and strings their declared
 * length. The rowset tracker field keeps its state across calls, so a rowset and a loop registered
 * while visiting different executables can still be paired.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.Etl.AST;
using Snowflake.Etl.AST.Mining;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis
{
    public sealed class SsisConsumerReadResolver
    {
        // AccessMode ("2"/"3") is read as text from the source component's properties.
        private const string AccessModeProperty = "AccessMode";
        /// <summary>
        /// Names the package variable whose value is the query when AccessMode is the variable
        /// mode.
        /// </summary>
        private const string SqlCommandVariableProperty = "SqlCommandVariable";
        /// <summary>
        /// Execute SQL ResultSetType values, compared case-insensitively; single-row results bind
        /// each column directly, while rowset results go through the loop tracker.
        /// </summary>
        private const string SingleRowResult = "ResultSetType_SingleRow";
        private const string RowsetResult = "ResultSetType_Rowset";
        private const string ObjectDataType = "13";
        /// <summary>
        /// EnumType of an ADO loop that walks tables rather than rows; such loops yield no rowset
        /// variable.
        /// </summary>
        private const string EnumerateTables = "EnumerateTables";

        // OLE DB source AccessMode values: SQL command, and SQL command taken from a variable.
        private const string SqlCommandMode = "2";
        private const string SqlCommandFromVariableMode = "3";

        /// <summary>
        /// Resolves variable values and Execute SQL statement text; shared by source and result
        /// reads.
        /// </summary>
        private readonly SsisExecuteSqlStatementReader statements = new SsisExecuteSqlStatementReader();
        /// <summary>
        /// Outlives each ReadsOf call, so a rowset stored by one Execute SQL task can be matched
        /// with a loop visited in another call.
        /// </summary>
        private readonly SsisRowsetLoopTracker rowsetLoops = new SsisRowsetLoopTracker();

        public IReadOnlyList<EtlMiningConsumerRead> ReadsOf(IEtlCompound node, SsisPreConversionAssessmentContext ctx)
        {
            // Nodes that are not control-flow executables, such as individual components,
            // contribute no reads.
            if (node is not DtsxControlFlowExecutable task)
            {
                return Array.Empty<EtlMiningConsumerRead>();
            }

            var reads = new List<EtlMiningConsumerRead>();
            // Each collector appends to the same list, so the result lists source reads first,
            // then result reads, then loop reads.
            AddSourceReads(task, ctx, reads);
            AddResultReads(task, ctx, reads);
            AddLoopReads(task, ctx, reads);
            return reads;
        }

        // The ETL-mining shape of the type a port's consumer declares (SSIS has no SQL catalog to ask),
        // resolved through the same shared rules as the downstream stage. Null when the column carries
        // no type at all.
        public static TestbedColumnConsumerType ConsumerTypeOf(
            IEtlMiningComponent component, IEtlMiningPort port, SsisPreConversionAssessmentContext ctx)
        {
            // Components of another model have no DTSX refIds to name the consumer, so no type is
            // reported.
            if (component is not DtsxComponent consumer)
            {
                return null;
            }

            return ConsumerTypeOf(port.GetMiningDataType(), port.GetMiningDeclaredSize(), ConsumerName(consumer, port), ctx);
        }

        /// <summary>
        /// Uses the same SqlQuery filter as AddSourceReads, but returns the query text instead of
        /// per-column reads.
        /// </summary>
        public IReadOnlyList<EtlMiningSourceQuery> SourceQueriesOf(IEtlCompound node, SsisPreConversionAssessmentContext ctx)
        {
            if (node is not DtsxControlFlowExecutable task)
            {
                return Array.Empty<EtlMiningSourceQuery>();
            }

            var queries = new List<EtlMiningSourceQuery>();
            foreach (var pipeline in task.ObjectData.OfType<DtsxPipeline>())
            foreach (var component in pipeline.Components.Components)
            {
                if (component.GetMiningSourceKind() != EtlMiningSourceKind.SqlQuery)
                {
                    continue;
                }

                var query = QueryOf(component, task, ctx);
                // Sources whose access mode is neither a direct nor a variable SQL command, or
                // whose text is blank, are left out.
                if (query is null)
                {
                    continue;
                }

                queries.Add(new EtlMiningSourceQuery(
                    query, ctx.ResolveConnection(component)?.Database, SourceName(component)));
            }

            return queries;
        }

        // An integer type carries its value range; a string type carries its declared length.
        // Null when the type is unknown, or a string type has no positive declared length.
        private static TestbedColumnConsumerType ConsumerTypeOf(
            string ssisType, string declaredSize, string consumer, SsisPreConversionAssessmentContext ctx)
        {
            // An unknown SSIS type or a whitespace-only name gives null.
            var type = EtlColumnTypeCategory.SsisTypeName(ssisType)?.Trim();
            if (string.IsNullOrEmpty(type))
            {
                return null;
            }

            var integerRange = DataConvertDispositionRules.IntegerRange(type);
            if (integerRange is { } range)
            {
                // Integer types keep the range bounds from the shared rules, whatever declared
                // size the port reports.
                return new TestbedColumnConsumerType(ctx.MapToSnowflakeType(type), type, consumer, range.Item1, range.Item2);
            }

            // Example: a string type with declaredSize " 50 " trims to "50", so width is 50 and
            // the type reads as the mapped name plus "(50)". NumberStyles.None rejects signs, so
            // "+50" fails to parse, and "0" fails the width check.
            return DataConvertDispositionRules.IsStringType(type)
                   && int.TryParse(declaredSize?.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out var width)
                   && width > 0
                ? new TestbedColumnConsumerType($"{ctx.MapToSnowflakeType(type)}({width})", type, consumer, IntegerLow: null, IntegerHigh: null, MaxLength: width)
                : null;
        }

        // A source that reads its SQL command from a variable binds each port by name against that
        // variable's query; a port without a name is left unbound.
        private static EtlMiningPortBinding BindingOf(
            DtsxComponent source, IEtlMiningPort port, string variableQuery)
        {
            if (variableQuery is null)
            {
                // A source reading a literal command keeps the component's own port binding.
                return source.GetMiningPortBinding(port);
            }

            var portName = port.GetMiningPortName();
            return string.IsNullOrWhiteSpace(portName) ? null : new EtlMiningPortBinding(null, variableQuery, portName);
        }

        private string QueryOf(
            DtsxComponent source, DtsxControlFlowExecutable dataFlow, SsisPreConversionAssessmentContext ctx)
        {
            // A query taken from a variable takes precedence; the embedded text is used only when
            // AccessMode is exactly "2" after trimming.
            var variableQuery = VariableQueryOf(source, dataFlow, ctx);
            if (variableQuery is not null)
            {
                return variableQuery;
            }

            var embedded = source.GetMiningEmbeddedQuery();
            return string.Equals(source.GetMiningProperty(AccessModeProperty)?.Trim(), SqlCommandMode, StringComparison.Ordinal)
                   && !string.IsNullOrWhiteSpace(embedded)
                ? embedded
                : null;
        }

        /// <summary>
        /// Returns null unless AccessMode trims to "3", the variable name is non-empty, and its
        /// resolved value is not blank.
        /// </summary>
        public string VariableQueryOf(
            DtsxComponent source, DtsxControlFlowExecutable dataFlow, SsisPreConversionAssessmentContext ctx)
        {
            if (!string.Equals(source.GetMiningProperty(AccessModeProperty)?.Trim(), SqlCommandFromVariableMode, StringComparison.Ordinal))
            {
                return null;
            }

            var variableName = source.GetMiningProperty(SqlCommandVariableProperty)?.Trim();
            if (string.IsNullOrEmpty(variableName))
            {
                return null;
            }

            // The variable is looked up relative to the data-flow task, so its enclosing scopes
            // decide which declaration wins.
            var text = statements.VariableValue(variableName, dataFlow, ctx);
            return string.IsNullOrWhiteSpace(text) ? null : text;
        }

        private static string ConsumerName(DtsxComponent component, IEtlMiningPort port)
        {
            // An output column's own refId names the column exactly; otherwise the component's
            // refId is joined with the port name.
            if (port is DtsxOutputColumn column
                && column.RefId.Value.AsString() is { Length: > 0 } columnRefId)
            {
                return columnRefId;
            }

            // Example: component refId "DF\Src" and port "Id" give "DF\Src.Id"; a null component
            // refId leaves just ".Id".
            return component.RefId.Value?.Value.AsString() + "." + port.GetMiningPortName();
        }

        private static string SourceName(DtsxComponent source)
        {
            // Falls back to the component's name when it has no refId.
            return source.RefId.Value?.Value.AsString() ?? source.GetMiningComponentName();
        }

        /// <summary>
        /// Prefers the variable's own declared type and otherwise takes the type of its first
        /// value.
        /// </summary>
        private static string DataTypeOf(DtsxVariable variable)
            => variable.DataType.Value?.Value.AsString()
               ?? variable.VariableValue.FirstOrDefault()?.DataType.Value?.Value.AsString();

        private static bool IsResultSetType(DtsxSqlTaskData task, string resultSetType)
            => string.Equals(task.ResultSetType.Value?.Value.AsString()?.Trim(), resultSetType, StringComparison.OrdinalIgnoreCase);

        // A variable with a declared type other than Object ("13") cannot take a null value.
        private static bool RefusesNull(string dataType)
            => !string.IsNullOrWhiteSpace(dataType)
               && !string.Equals(dataType.Trim(), ObjectDataType, StringComparison.Ordinal);

        // The distinct declared variables an Execute SQL task's result bindings store into.
        private static IEnumerable<DtsxVariable> StoredVariablesOf(
            DtsxSqlTaskData data, IReadOnlyList<IEnumerable<DtsxVariable>> scopes)
            => data.ResultBinding
                .Select(b => SsisEmbeddedSqlEnumerator.DeclaredVariable(b.DtsVariableName.Value?.Value.AsString()?.Trim(), scopes))
                .OfType<DtsxVariable>()
                .Distinct<DtsxVariable>(ReferenceEqualityComparer.Instance);

        // The rowset variable a For Each ADO loop enumerates; a table enumeration yields none.
        private static string EnumeratedRowsetOf(DtsxControlFlowExecutable loop)
        {
            // The first ADO enumerator that passes every check and names a non-empty variable
            // wins.
            foreach (var enumerator in loop.ForEachEnumerator)
            {
                // Skips non-ADO enumerators, enumerators with a missing or non-ADO element, and
                // table enumerations.
                if (!string.Equals(enumerator.CreationName.Value.AsString(), "Microsoft.ForEachADOEnumerator", StringComparison.OrdinalIgnoreCase)
                    || !enumerator.ObjectData.ForeachElement.HasValue
                    || enumerator.ObjectData.ForeachElement.Value is not DtsxFeeAdo fea
                    || string.Equals(fea.EnumType.Value.AsString()?.Trim(), EnumerateTables, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                var variable = fea.VarName.Value.AsString()?.Trim();
                if (!string.IsNullOrEmpty(variable))
                {
                    return variable;
                }
            }

            return null;
        }

        private static void AddResultRead(
            SsisResultColumnBinding binding, SsisRowsetLoopTracker.Rowset rowset,
            SsisPreConversionAssessmentContext ctx, List<EtlMiningConsumerRead> reads)
        {
            // The rowset supplies both the statement text and the database shared by every binding
            // of that result.
            var read = ResultRead(binding, rowset.Statement, rowset.Database, ctx);
            if (read is not null)
            {
                reads.Add(read);
            }
        }

        // A bound variable resolves by the exact name the result binding names, innermost scope first;
        // an unknown name yields no read.
        private static EtlMiningConsumerRead ResultRead(
            SsisResultColumnBinding binding, string statement, string database,
            SsisPreConversionAssessmentContext ctx)
        {
            // A blank column or variable name, or a name not declared in any of the binding's
            // scopes, gives no read.
            if (string.IsNullOrEmpty(binding.Column) || string.IsNullOrEmpty(binding.Variable)
                || SsisEmbeddedSqlEnumerator.DeclaredVariable(binding.Variable, binding.Scopes) is not { } variable)
            {
                return null;
            }

            var dataType = DataTypeOf(variable);
            // No declared size is passed, so a string-typed variable never gets a consumer type
            // here; it can only yield a null-refusal read.
            var consumerType = ConsumerTypeOf(dataType, null, binding.Variable, ctx);

            // A variable that cannot take null is named, so a null cell in the result can be
            // reported against it.
            var missingWouldRefuse = RefusesNull(dataType) ? binding.Variable : null;
            // A read is kept if at least one check applies: a type comparison or a null refusal.
            if (consumerType is null && missingWouldRefuse is null)
            {
                return null;
            }

            // Example: column "0" parses to ordinal 0, while a named column such as "Total" leaves
            // the ordinal null and binds by name only.
            var ordinal = int.TryParse(
                binding.Column, NumberStyles.None, CultureInfo.InvariantCulture, out var parsed) ? (int?)parsed : null;

            return new EtlMiningConsumerRead(
                new EtlMiningPortBinding(null, statement, binding.Column), ordinal, database, consumerType, missingWouldRefuse);
        }

        private void AddSourceReads(
            DtsxControlFlowExecutable dataFlow, SsisPreConversionAssessmentContext ctx, List<EtlMiningConsumerRead> reads)
        {
            foreach (var pipeline in dataFlow.ObjectData.OfType<DtsxPipeline>())
            foreach (var component in pipeline.Components.Components)
            {
                if (component.GetMiningSourceKind() != EtlMiningSourceKind.SqlQuery)
                {
                    continue;
                }

                // Resolved once per component and shared by all its ports; it is null when the
                // connection is unknown.
                var source = ctx.ResolveConnection(component)?.Database;
                // Computed once per component so that every port binds against the same variable
                // query.
                var variableQuery = VariableQueryOf(component, dataFlow, ctx);
                foreach (var port in component.GetMiningSchemaColumns())
                {
                    var consumerType = ConsumerTypeOf(
                        port.GetMiningDataType(), port.GetMiningDeclaredSize(), ConsumerName(component, port), ctx);
                    // Ports without a usable type are dropped before any binding is built.
                    if (consumerType is null)
                    {
                        continue;
                    }

                    var binding = BindingOf(component, port, variableQuery);
                    if (binding is not null)
                    {
                        // Source reads carry no ordinal and no null refusal; they check the type
                        // only.
                        reads.Add(new EtlMiningConsumerRead(binding, null, source, consumerType, null));
                    }
                }
            }
        }

        private void AddResultReads(
            DtsxControlFlowExecutable task, SsisPreConversionAssessmentContext ctx, List<EtlMiningConsumerRead> reads)
        {
            // Without a package, no variable scopes can be built, so no binding could resolve.
            if (ctx.Package is not { } package)
            {
                return;
            }

            foreach (var data in task.ObjectData.OfType<DtsxSqlTaskData>())
            {
                // True marks a single-row result; a task with any other result-set type is
                // skipped.
                var mode = IsResultSetType(data, SingleRowResult);
                if (!mode && !IsResultSetType(data, RowsetResult))
                {
                    continue;
                }

                var statement = statements.StatementOf(data, task, ctx);
                if (string.IsNullOrWhiteSpace(statement))
                {
                    continue;
                }

                // The database comes from the task's connection, resolved through the connection
                // catalogs.
                var rowset = new SsisRowsetLoopTracker.Rowset(
                    statement, SsisEmbeddedSqlEnumerator.ResolveImplicitScope(data.Connection.Value?.Value.AsString(), ctx.ConnectionCatalogs));
                // Scopes run from the task outward to the package, matching the innermost-first
                // lookup in ResultRead.
                var scopes = SsisEmbeddedSqlEnumerator.VariableScopes(task, ctx.ExecutableParents, package);
                if (mode)
                {
                    // With a single row, each binding's ResultName is the column, either by name
                    // or by ordinal, and the read is immediate.
                    foreach (var binding in data.ResultBinding)
                    {
                        AddResultRead(
                            new SsisResultColumnBinding(
                                binding.ResultName.Value.AsString()?.Trim(),
                                binding.DtsVariableName.Value?.Value.AsString()?.Trim(), scopes),
                            rowset, ctx, reads);
                    }
                }
                else
                {
                    // With a rowset, each distinct stored variable is registered, and the tracker
                    // returns any loop bindings it can now pair with this rowset.
                    foreach (var variable in StoredVariablesOf(data, scopes))
                    foreach (var (targetRowset, targetBinding) in rowsetLoops.AddRowset(variable, rowset))
                    {
                        AddResultRead(targetBinding, targetRowset, ctx, reads);
                    }
                }
            }
        }

        private void AddLoopReads(
            DtsxControlFlowExecutable loop, SsisPreConversionAssessmentContext ctx,
            List<EtlMiningConsumerRead> reads)
        {
            // Only loops that enumerate an ADO rowset variable, inside a known package, produce
            // reads.
            if (ctx.Package is not { } package
                || EnumeratedRowsetOf(loop) is not { } rowsetVariable)
            {
                return;
            }

            var scopes = SsisEmbeddedSqlEnumerator.VariableScopes(loop, ctx.ExecutableParents, package);
            // The enumerated variable must resolve in the loop's own scopes so that it matches the
            // same variable a task stored into.
            if (SsisEmbeddedSqlEnumerator.DeclaredVariable(rowsetVariable, scopes) is not { } rowsetVar)
            {
                return;
            }

            // ValueIndex becomes the column, so ResultRead reads it as an ordinal when it is
            // numeric.
            var columns = loop.ForEachVariableMappings
                .Select(m => new SsisResultColumnBinding(
                    m.ValueIndex.Value.AsString()?.Trim(),
                    m.VariableName.Value.AsString()?.Trim(), scopes))
                .ToList();
            // Pairs come back for any rowset already stored into this variable; otherwise the
            // tracker holds the columns for a later AddRowset.
            foreach (var (rowset, target) in rowsetLoops.AddLoop(rowsetVar, columns))
            {
                AddResultRead(target, rowset, ctx, reads);
            }
        }
    }
}
