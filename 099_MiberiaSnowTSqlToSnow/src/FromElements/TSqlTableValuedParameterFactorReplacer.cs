using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.FromElements
{
    /// <summary>
    /// Lowers a <c>READONLY</c> table-valued stored-procedure parameter reference
    /// that appears in a row-source position (FROM, JOIN, subquery source) to a
    /// literal <c>VALUES</c> table built by the table-valued parameter flatten builder.
    /// </summary>
    /// <example>
    /// With <c>CREATE TYPE dbo.IntList AS TABLE (Id INT NOT NULL, Weight DECIMAL(4,2))</c>
    /// and a procedure declared as
    /// <c>CREATE PROCEDURE p(@Items dbo.IntList READONLY)</c>, the following T-SQL:
    /// <code>
    /// SELECT Id, Weight FROM @Items
    /// </code>
    /// becomes:
    /// <code>
    /// SELECT Id, Weight
    /// FROM (VALUES (1, 0.98),(2, 82.24),(3, 23.94),(4, 75.01)) AS "@Items"(Id, Weight)
    /// </code>
    /// Anything the flatten builder cannot lower falls back to the plain
    /// <c>@Param</c> → <c>PARAM</c> rename, decorated with an EWI marker.
    /// </example>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlTableValuedParameterFactorReplacer : TSqlSingleReplaceAstDelegate<TSqlVariableFactor, SqlTableFactor, TSqlToSnowContext>
    {
        private readonly ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider;
        private readonly ITSqlTableValuedParameterFlattenBuilder flattenBuilder;

        [ImportingConstructor]
        public TSqlTableValuedParameterFactorReplacer(
            ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider,
            ITSqlTableValuedParameterFlattenBuilder flattenBuilder)
        {
            this.procedureVariableTransformationProvider = procedureVariableTransformationProvider;
            this.flattenBuilder = flattenBuilder;
        }

        /// <summary>
        /// Medium priority orders this replacer relative to the other TSql-to-Snow delegates that
        /// can match the same node.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override bool IsApplicable(TSqlVariableFactor node, TSqlToSnowContext context)
        {
            // Only table-valued parameters that are NOT followed by an argument list
            // (which would make them a table-valued function call) belong here.
            return !node.ArgumentList.HasValue
                && node.Variable is TSqlAtName variable
                && TSqlDecorations.IsTableValuedParameterReference(variable, context.ItemInstance);
        }

        protected override SqlTableFactor NewNode(TSqlVariableFactor node, TSqlToSnowContext ctx)
        {
            // Use the pristine, unrenamed name when the replacer itself re-runs
            // (e.g. inside a WHILE loop body, or a CALL argument) against an
            // already-renamed ReplaceTree; otherwise the provider's symbol lookup
            // and the row type schema resolution below fail.
            SqlName originalName = (ctx.OriginalNode as TSqlVariableFactor)?.Variable ?? node.Variable;
            // The trailing false and null arguments are passed as they stand; the returned name is
            // used both for the fallback rename and as the VALUES alias.
            var parameterName = procedureVariableTransformationProvider.TransformTSqlName(
                originalName, ctx, false, null);

            // A null result means the flatten builder could not lower this reference; only then
            // does the plain rename below run.
            SqlTableFactor lowered = TryLower(originalName, parameterName, node, ctx);
            if (lowered != null)
            {
                return lowered;
            }

            // Fallback keeps the reference as a renamed variable factor with the original options,
            // so the query still parses but needs manual follow-up.
            var replacement = TSql.VariableFactor(Sql.SimpleName(parameterName), null, node.Options);
            // The marker names the original, unrenamed identifier so the issue points at the name
            // as written in the T-SQL source.
            EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.CouldNotResolveVariableName, CommentPos.Above, new[]
            {
                originalName.GetName(NameFormat.IdentifierName)
            });
            return replacement;
        }

        /// <summary>
        /// Tries to render the reference as a literal <c>VALUES</c> row source; returns
        /// <c>null</c> when the flatten builder cannot lower it, so the caller falls back
        /// to the plain parameter-name rename.
        /// </summary>
        private SqlTableFactor TryLower(ISqlName originalName, string parameterName, TSqlVariableFactor node,
            TSqlToSnowContext ctx)
        {
            // Resolved from the original name, not the renamed one, because the row type is looked
            // up against the T-SQL symbol as declared.
            var rowTypeName = TSqlDecorations.GetLowerableTableValuedParameterType(originalName, ctx.ItemInstance);
            return flattenBuilder.TryBuildRowSource(rowTypeName, parameterName, node.Options, ctx);
        }
    }
}
