/*
 * Binds T-SQL variables to the values and lookup results of a flat lookup body and resolves reads
 * of them into Snowflake expressions. Each instance is one immutable binding linked to the one
 * before it, searched from the newest back, so later assignments shadow earlier ones. Value
 * bindings convert their expression when read; lookup bindings read a shared row source as a
 * joined column while the joins box holds a list, or as a scalar subquery otherwise. All lookup
 * bindings from one Emit call share the same joins and marker boxes, so the measurement marker is
 * added at most once per call.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold;
using Miberia.Transact.Sql.Ast;
using static Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold.TSqlScalarUdfFoldShape;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfFlatLookup
{
    /// <summary>
    /// Stateful scope carrying lookup read resolution and measurement marker emission.
    /// </summary>
    public class TSqlScalarUdfFlatLookupScope : ITSqlFoldScope
    {
        private readonly string variable;
        private readonly TSqlScalarUdfFlatLookupScope previous;
        private readonly TSqlFunctionToSqlContext context;
        private readonly SqlExpr value;
        private readonly SqlDataType storedType;
        /// <summary>
        /// Chooses which fields apply: value and storedType for value bindings, the lookup fields
        /// for lookup bindings.
        /// </summary>
        private readonly bool isLookup;
        private readonly TSqlScalarUdfFlatLookupRowSource lookup;
        private readonly int assignment;
        private readonly SqlSelect source;
        /// <summary>
        /// Boxes shared with Emit and every sibling binding; their contents at read time, not at
        /// creation, decide how a read resolves.
        /// </summary>
        private readonly StrongBox<List<TSqlScalarUdfFlatLookupRowSource>> joins;
        private readonly StrongBox<bool> markerPending;
        private readonly IEwiProcessor ewiProcessor;

        private TSqlScalarUdfFlatLookupScope(
            string variable,
            TSqlScalarUdfFlatLookupScope previous,
            TSqlFunctionToSqlContext context,
            SqlDataType storedType,
            SqlExpr value = null,
            bool isLookup = false,
            TSqlScalarUdfFlatLookupRowSource lookup = null,
            int assignment = default,
            SqlSelect source = null,
            StrongBox<List<TSqlScalarUdfFlatLookupRowSource>> joins = null,
            StrongBox<bool> markerPending = null,
            IEwiProcessor ewiProcessor = null)
        {
            this.variable = variable;
            this.previous = previous;
            this.context = context;
            this.storedType = storedType;
            this.value = value;
            this.isLookup = isLookup;
            this.lookup = lookup;
            this.assignment = assignment;
            this.source = source;
            this.joins = joins;
            this.markerPending = markerPending;
            this.ewiProcessor = ewiProcessor;
        }

        /// <summary>
        /// Creates a scalar expression binding.
        /// </summary>
        public static TSqlScalarUdfFlatLookupScope ForValue(
            string variable,
            SqlExpr value,
            SqlDataType storedType,
            TSqlScalarUdfFlatLookupScope previous,
            TSqlFunctionToSqlContext context)
        {
            return new TSqlScalarUdfFlatLookupScope(variable, previous, context, storedType, value);
        }

        /// <summary>
        /// Creates a lookup assignment binding sharing a joined row source.
        /// </summary>
        public static TSqlScalarUdfFlatLookupScope ForLookup(
            string variable,
            TSqlScalarUdfFlatLookupRowSource lookup,
            int assignment,
            SqlSelect source,
            StrongBox<List<TSqlScalarUdfFlatLookupRowSource>> joins,
            StrongBox<bool> markerPending,
            IEwiProcessor ewiProcessor,
            TSqlScalarUdfFlatLookupScope previous,
            TSqlFunctionToSqlContext context)
        {
            return new TSqlScalarUdfFlatLookupScope(
                variable,
                previous,
                context,
                null,
                null,
                true,
                lookup,
                assignment,
                source,
                joins,
                markerPending,
                ewiProcessor);
        }

        /// <inheritdoc/>
        public bool Binds(string name)
        {
            // True if this binding or any earlier one matches the name.
            return this.Find(name) is not null;
        }

        /// <inheritdoc/>
        public SqlExpr Resolve(TSqlAtNameExpr read)
        {
            var binding = this.Find(read.GetName(NameFormat.Value));
            if (binding is null)
            {
                // Unbound reads become the NULL literal.
                return TSqlScalarUdfFoldEmitter.NullLiteral();
            }
            if (!binding.isLookup)
            {
                // Passing previous rather than the binding resolves reads inside the value against
                // bindings made before it, so @x = @x + 1 refers to the earlier @x and not to
                // itself.
                return TSqlScalarUdfFlatLookupEmitter.StoredValue(
                    binding.value,
                    binding.storedType,
                    binding.previous,
                    binding.context);
            }
            // A single read of a multi-value lookup attaches its whole
            // source as a hard-joined LATERAL block, making the elimination
            // decision independent of the number of result columns.
            var nested = binding.joins?.Value;
            if (nested is not null)
            {
                // Each row source is added once however many of its columns are read; a failed
                // conversion leaves lookup null and the read becomes NULL.
                if (binding.lookup is not null && !nested.Contains(binding.lookup))
                {
                    nested.Add(binding.lookup);
                }
                // Dependencies of joined sources are inline references.
                return TSqlScalarUdfFlatLookupEmitter.JoinedRead(
                    binding.lookup,
                    binding.assignment);
            }
            var read_value =
                TSqlScalarUdfFlatLookupEmitter.LookupRead(binding.lookup, binding.assignment);
            // Correlated reads inline their dependencies, so only reads of
            // uncorrelated lookups emit the measurement marker.
            if (binding.source is { } source
                && binding.markerPending is { Value: true } pending
                && binding.ewiProcessor is not null)
            {
                // Clearing the shared flag before decorating limits the marker to the first such
                // read across all bindings of the body.
                pending.Value = false;
                // The issue is attached at the start of the returned subquery and tied to the
                // lookup's source SELECT.
                binding.ewiProcessor.AddEwiDecoration(
                    read_value,
                    source,
                    binding.context,
                    IssueName.TSqlScalarUdfLookupPatternEliminated,
                    CommentPos.Begin);
            }
            return read_value;
        }

        /// <summary>
        /// Finds the innermost binding matching the Transact name.
        /// </summary>
        private TSqlScalarUdfFlatLookupScope Find(string name)
        {
            // Walks from the newest binding back to the first, so the first match is the most
            // recent assignment.
            for (var scope = this; scope is not null; scope = scope.previous)
            {
                if (SameVariable(scope.variable, name))
                {
                    return scope;
                }
            }
            return null;
        }
    }
}
