/*
 * Turns an Oracle procedural source body into a Snowflake routine body. Subclasses build the
 * statement block through the abstract ReplaceNode and record any issues in a dictionary. The
 * sealed override wraps that block in one statement, then in a double-dollar body for a top-level
 * routine or a nested procedure body, and attaches each recorded issue. EnterNode prepares
 * per-routine state on the shared context before base.EnterNode runs: fresh variable dictionaries
 * and the FORALL pattern.
 */
#pragma warning disable SA1409
using Zenletia.Common.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.SnowFlake.Script.Ast;
using Miberia.Ora.Script.Ast;
using System.Collections.Generic;
using System.Linq;
using Miberia.Snow.Constants;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Transforms Oracle's Procedure Body into SnowSql's Procedure Body.
    /// </summary>
    public abstract class OraToSSProcedureBodyReplacer<TNode> : OraToSSSingleReplaceAstDelegate<TNode, SqlRoutineBody, OraToSnowContext> where TNode : OraPlProceduralSourceBody
    {
        /// <summary>
        /// Imported with AllowDefault, so it can be null; subclasses check it before use.
        /// </summary>
        internal readonly IOutParameterHelper OutParameterHelper;

        /// <summary>
        /// Subclasses return the compound statement and may add issue-name/message pairs to ewis,
        /// which the sealed override later attaches to the result.
        /// </summary>
        protected abstract SqlCompoundStat ReplaceNode(TNode node, OraToSnowContext ctx, ref Dictionary<Issues.IssueName, string> ewis);

        [ImportingConstructor]
        protected OraToSSProcedureBodyReplacer(
            [Import(AllowDefault = true)] IOutParameterHelper outParameterHelper)
        {
            OutParameterHelper = outParameterHelper;
        }

        /// <summary>
        /// The replacer applies outside any function definition; inside one, it applies only when
        /// the function is retargeted to a procedure or table function, or inside a package owner
        /// lookup function.
        /// </summary>
        protected override bool CustomIsApplicable(TNode node, OraToSnowContext ctx)
        {
            // Searches every parent for the nearest enclosing function definition, not just the
            // direct parent.
            var oraFunctionDefinition = ctx.GetParents().FirstOfType<OraPlFunctionDefinition>(ctx);
            if (oraFunctionDefinition == null)
            {
                return true;
            }

            var functionKey = OraUdfTransformationService.GetFunctionDefinitionKey(oraFunctionDefinition, ctx.GetImplicitHierarchyName());
            // A failed lookup or any other target transformation still applies when
            // ctx.IsInsidePackageOwnerLookupFunction is true.
            return (UdfToProcedureHelper.GetUserDefinedFunctionTargetTransformation(
                    ctx.UserDefinedFunctionTargetTransformation,
                    functionKey,
                    out var transformation)
                && (transformation == FunctionTargetTransformation.ToSsProcedure
                    || transformation == FunctionTargetTransformation.ToSqlTableFunction))
                || ctx.IsInsidePackageOwnerLookupFunction;
        }

        protected override void EnterNode(TNode node, OraToSnowContext ctx)
        {
            // Each routine gets new case-insensitive dictionaries, so "Total" and "TOTAL" share
            // one key and nothing collected for an earlier routine remains.
            ctx.PackageVariablesToBeDeclared = new Dictionary<string, IType>(System.StringComparer.OrdinalIgnoreCase);
            ctx.RecordVariablesToBeDeclared = new Dictionary<string, Miberia.AnsiSql.SymbolTable.SqlSymbolType>(System.StringComparer.OrdinalIgnoreCase);
            // Shares ctx.ForAllPattern with OraToSSQueryStatReplacer, which sets it per statement
            // and clears it after that statement's children.
            SetForallPattern(node, ctx);

            base.EnterNode(node, ctx);
        }

        protected sealed override bool ReplaceNode(TNode node, OraToSnowContext ctx, out SqlRoutineBody result)
        {
            Dictionary<Issues.IssueName, string> localEwis = new Dictionary<Issues.IssueName, string>();
            var procedureStatements = ReplaceNode(node, ctx, ref localEwis);
            // Nested procedures get no trailing semicolon on the wrapper statement.
            var statWrapper = Sf.Stat(procedureStatements, semicolon: !ctx.IsNestedProcedure);
            SqlStat[] procedureStatementWrapper = [statWrapper];

            // For example, a top-level procedure yields a double-dollar body around one statement,
            // and a nested one yields a nested procedure body around the same single statement.
            result = (!ctx.IsNestedProcedure) ?
                Sf.DoubleDollarSignBody(procedureStatementWrapper) :
                Sf.NestedProcedureBody(procedureStatementWrapper);

            // Each issue becomes a leading decoration on the finished body; keys are unique, so
            // each issue is added once.
            foreach (var localEwi in localEwis)
            {
                EwiProcessor.AddEwiDecoration(result, ctx, localEwi.Key, CommentPos.Leading, localEwi.Value);
            }

            return true;
        }

        /// <summary>
        /// Sets the pattern only when the summary is the default one, reading index 0; otherwise
        /// clears the pattern an earlier routine left.
        /// </summary>
        private void SetForallPattern(TNode node, OraToSnowContext ctx)
        {
            var summary = node.GetForAllPatternSummary(ctx.ItemInstance);
            ctx.ForAllPattern = summary != null && summary.IsDefaultPattern() ? summary.IdentifiedPatterns[0] : null;
        }
    }
}
