using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining
{
    /// <summary>
    /// Base for testbed mining collectors (ADR-0047). Collectors add to the
    /// shared <see cref="MiningObjectRecord"/> keyed by object.
    /// </summary>
    public abstract class TestbedMiningCollectorBase<TNode>
        : BaseSearchAstDelegate<TNode, PreConversionAssessmentContext>
        where TNode : class, IAst
    {
        /// <summary>
        /// The shared store, so every collector adds to the same record for an object.
        /// </summary>
        private readonly ITestbedMiningStore store;
        private readonly IMigrationDataService migrationDataService;

        protected TestbedMiningCollectorBase(
            ITestbedMiningStore store,
            IMigrationDataService migrationDataService)
        {
            this.store = store;
            this.migrationDataService = migrationDataService;
        }

        /// <summary>
        /// The store's shared record for the current object, keyed by the
        /// object key or, without one, the file's path relative to the input.
        /// </summary>
        protected MiningObjectRecord GetObjectRecord(PreConversionAssessmentContext ctx)
        {
            // Objects without a key fall back to the file path relative to the input, so each file
            // still keeps its own record.
            string objectKey = ctx.CurrentObjectKey;
            if (string.IsNullOrEmpty(objectKey))
            {
                objectKey = migrationDataService.InputPath.GetRelativePath(ctx.CurrentFileName);
            }
            return store.GetOrAdd(objectKey);
        }

        /// <summary>The named target of a stored-procedure argument expression.</summary>
        protected static string? GetTargetName(SqlArgumentBase argument)
            => argument is SqlArgument named && named.HasName
                ? named.GetName().GetName(NameFormat.Simple)
                : null;

        /// <summary>Records a write to a variable under its normalized name.</summary>
        protected void RecordVariableWrite(PreConversionAssessmentContext ctx, string? variableName)
        {
            // Null or empty names record nothing; the rest are normalized so sigil and case
            // variants count as one variable.
            if (string.IsNullOrEmpty(variableName))
            {
                return;
            }
            GetObjectRecord(ctx).VariableWrites.Add(MiningResolution.NormalizeVariableName(variableName));
        }

        /// <summary>
        /// The table's name as an insert target resolves it
        /// (see <see cref="MiningResolution.ResolveInsertTargetTableName"/>).
        /// </summary>
        protected static string ResolvedTable(ISqlName table, PreConversionAssessmentContext ctx)
            => MiningResolution.ResolveInsertTargetTableName(table, ctx.SymbolResolver);

        /// <summary>
        /// An unresolvable declaring table gives an empty table name rather than null.
        /// </summary>
        protected static string DeclaringTable(IColumnSymbol column)
            => MiningResolution.GetQualifiedDeclaringTableName(column) ?? string.Empty;

        protected void AddConstantPredicate(
            PreConversionAssessmentContext ctx,
            IColumnSymbol column,
            string @operator,
            IReadOnlyList<string> values,
            IReadOnlyList<ValueNode>? operands = null,
            LikePattern? like = null)
        {
            // The record uses the declaring table and column, not the alias as written, so
            // predicates in different queries on one column line up.
            GetObjectRecord(ctx).ConstantPredicates.Add(new ConstantPredicateRecord(
                DeclaringTable(column),
                MiningResolution.GetDeclaringColumnName(column, ctx.SymbolResolver),
                @operator,
                values)
            {
                Operands = operands,
                Like = like,
            });
        }

        protected void AddAssignment(
            PreConversionAssessmentContext ctx,
            IColumnSymbol column,
            string value)
        {
            // This takes the column name as given rather than the declaring column name that
            // constant predicates resolve.
            GetObjectRecord(ctx).Assignments.Add(new AssignmentRecord(
                DeclaringTable(column),
                column.Name,
                value));
        }
    }
}
