/*
 * Tracks, for each Oracle select body, the set of range variables visible inside it and the select
 * itself, on two context stacks pushed in BeforeChildren and popped in AfterChildren in reverse
 * order. While inside, Visit marks select bodies with a bare * column and multi-part names whose
 * first part is a visible range variable. The JSON_TABLE correlation helper is notified on entry
 * and finalized on exit, so its state follows the same nesting.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.Snow.OraToSnow;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraSelectBodyPreProcess : BaseSearchAstDelegate<Compound, OraPreprocessContext>
    {
        private const string AsteriskString = "*";

        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected override void BeforeChildren(Compound node, OraPreprocessContext ctx)
        {
            if (node is not OraSelectBody selectBody)
            {
                return;
            }

            HashSet<string> rangeVariables = new(StringComparer.Ordinal);
            // A nested select inherits the enclosing select's range variables: with FROM emp e
            // outside and FROM dept d inside, the inner set holds both e and d in normalized form.
            if (ctx.VisibleRangeVariables.Count > 0)
            {
                rangeVariables.UnionWith(ctx.VisibleRangeVariables.Peek());
            }

            if (selectBody.FromClause is not null)
            {
                CollectRangeVariables(rangeVariables, selectBody.FromClause);
            }

            ctx.VisibleRangeVariables.Push(rangeVariables);
            // Runs after the new set is pushed and before this select becomes current, so the
            // helper still sees the enclosing select.
            OraJsonTableCorrelatedPreProcess.MarkEnclosingHasNested(ctx);
            ctx.CurrentSelect.Push(selectBody);
            base.BeforeChildren(node, ctx);
        }

        protected override void Visit(Compound node, OraPreprocessContext ctx)
        {
            if (node is OraSelectBody selectBody && HasColumnWithAsteriskExpression(selectBody))
            {
                Decorations.SetDecorationSelectBodyHasAsterisk(selectBody, ctx.ItemInstance);
            }

            // Needs at least two name parts so there is a qualifier; for e.sal the qualifier e is
            // normalized before being checked against the innermost visible set.
            if (node is SqlExprName possibleEnclosingRangeVariableReference &&
                ctx.VisibleRangeVariables.Count > 0 &&
                possibleEnclosingRangeVariableReference.Names.Count() >= 2)
            {
                string qualifier = OraIdentifierUtils.NormalizeIdentifier(
                    possibleEnclosingRangeVariableReference.Names.First());
                if (ctx.VisibleRangeVariables.Peek().Contains(qualifier))
                {
                    OraDecorations.SetDecorationSelfQualifiedRangeVariable(
                        possibleEnclosingRangeVariableReference,
                        ctx.ItemInstance);
                }
            }
        }

        protected override void AfterChildren(Compound node, OraPreprocessContext ctx)
        {
            if (node is not OraSelectBody selectBody)
            {
                return;
            }

            // Finalized while this select is still on top of CurrentSelect, then both stacks are
            // popped in reverse order of their pushes.
            OraJsonTableCorrelatedPreProcess.FinalizeSelect(selectBody, ctx);
            ctx.CurrentSelect.Pop();
            ctx.VisibleRangeVariables.Pop();
            base.AfterChildren(node, ctx);
        }

        private bool HasColumnWithAsteriskExpression(OraSelectBody node)
        {
            foreach (SqlExpr column in node.Columns)
            {
                if (column is SqlSingleNameExpr { Name.Text: AsteriskString })
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Adds each table reference's alias, or its name when it has none, and each correlation
        /// name found among the FROM subtree's descendant compounds.
        /// </summary>
        private static void CollectRangeVariables(HashSet<string> rangeVariables, Compound subtree)
        {
            foreach (Compound compound in subtree.DescendentCompounds())
            {
                if (compound is ISqlTableReference tableReference)
                {
                    OraIdentifierUtils.AddRangeVariable(
                        rangeVariables,
                        tableReference.GetTableAlias() ?? tableReference.GetName());
                }
                else if (compound is SqlAsCorrelationName correlationName)
                {
                    OraIdentifierUtils.AddRangeVariable(
                        rangeVariables,
                        correlationName.CorrelationName.Value);
                }
            }
        }
    }
}
