/*
 * Finds the LEAVE statements that target each labeled compound in a procedure and decorates the
 * tree so the exit can be carried out through a flag variable. Visit skips the label on the
 * procedure body itself and derives the flag name from the label. It then lets DiscoverLeaves walk
 * the compound, which marks each matching LEAVE and every statement on the path down to it. Only
 * when at least one LEAVE is found does Visit record the flag on the labeled statement, note
 * whether an enclosing loop exists, and mark DML references to procedure locals inside the
 * compound.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TdCompoundLeavePreProcess : BaseSearchAstDelegate<SqlLabeledStat, T12PreProcessContext>
    {
        protected override void Visit(SqlLabeledStat node, T12PreProcessContext ctx)
        {
            // A label that wraps the whole procedure body is skipped, so no exit flag is made for
            // it.
            if (IsProcedureBodyLabel(node, ctx))
            {
                return;
            }

            SqlCompoundStat labeledCompound = TdCompoundLeaveSupport.GetLabeledCompound(node);
            if (labeledCompound == null)
            {
                return;
            }

            // Upper-casing and trimming make "outer" and " Outer" give the same flag name,
            // "exit_flag_OUTER". DiscoverLeaves normalizes LEAVE labels the same way before
            // comparing.
            string label = node.Label.LabelName.GetName(NameFormat.Original).ToUpperInvariant().Trim();
            if (string.IsNullOrEmpty(label))
            {
                return;
            }

            string flagName = "exit_flag_" + label;
            // Reference equality keeps distinct but equal-looking nodes apart. It also stops a
            // node reached twice, for example through two wrappers that unwrap to it, from being
            // walked twice.
            HashSet<ISqlStatement> seen = new HashSet<ISqlStatement>(ReferenceEqualityComparer.Instance);
            if (DiscoverLeaves(node.Statement, 0, null, label, flagName, ctx.ItemInstance, seen))
            {
                TdDecorations.SetInnerCompoundLeaveFlagName(node, ctx.ItemInstance, flagName);
                // Checks the ancestors of the labeled statement itself. This differs from the loop
                // depth in DiscoverLeaves, which counts only loops between the compound and the
                // LEAVE.
                if (HasEnclosingLoop(ctx))
                {
                    TdDecorations.SetLabeledCompoundInsideLoop(node, ctx.ItemInstance);
                }

                SqlCreateProcedure procedure = ctx.GetParents().FirstOfType<SqlCreateProcedure>(ctx);
                if (procedure != null)
                {
                    HashSet<string> bindingNames = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
                    HashSet<string> cursorRecordNames = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
                    // Names are gathered from the whole procedure but marked only inside this
                    // compound, so variables and parameters declared outside it are still
                    // recognized in its DML.
                    CollectBindingNames(procedure, bindingNames, cursorRecordNames);
                    MarkDmlLocalBindings(labeledCompound, bindingNames, cursorRecordNames, ctx.ItemInstance, false);
                }
            }
        }

        /// <summary>
        /// Walks the whole procedure body collecting every DECLARE variable name, procedure
        /// parameter name, and FOR cursor record name. These are the locals a Teradata DML
        /// clause can resolve without qualification, and the names the DML executor must bind
        /// as variables rather than columns.
        /// </summary>
        private static void CollectBindingNames(Compound node, HashSet<string> bindingNames, HashSet<string> cursorRecordNames)
        {
            if (node is SqlLocalVariableDeclare declare)
            {
                foreach (SqlName name in declare.VariablesNames.Names)
                {
                    bindingNames.Add(name.GetName(NameFormat.Printing));
                }
            }
            else if (node is SqlParameterDeclaration parameter)
            {
                bindingNames.Add(parameter.GetParameterName());
            }
            else if (node is SqlForStatement forStatement)
            {
                foreach (SqlName record in forStatement.NameList.Names)
                {
                    cursorRecordNames.Add(record.GetName(NameFormat.Printing));
                }
            }

            foreach (Compound child in node.Children(false))
            {
                CollectBindingNames(child, bindingNames, cursorRecordNames);
            }
        }

        /// <summary>
        /// Marks the DML-clause references to the collected binding names: an unqualified column
        /// is a one-part expression (SqlSingleNameExpr); a qualified cursor-record reference is a
        /// two-part expression (SqlQualifiedNameExpr). insideDml switches on when the walk enters a
        /// SQL DML clause and stays on through its descendants.
        /// </summary>
        private static void MarkDmlLocalBindings(Compound node, HashSet<string> bindingNames, HashSet<string> cursorRecordNames, IDecorable instance, bool insideDml)
        {
            bool nowInsideDml = insideDml || node is ISqlDml;
            if (nowInsideDml)
            {
                // A one-part name is matched only against variables and parameters. A two-part
                // name is matched only by its left part against FOR record names, so rec.amount
                // matches when rec is a FOR record. Outside DML nothing is marked.
                if (node is SqlSingleNameExpr single && bindingNames.Contains(single.GetName(NameFormat.Printing)))
                {
                    TdDecorations.SetSnowScriptDmlLocalBinding(single, instance);
                }
                else if (node is SqlQualifiedNameExpr qualified && cursorRecordNames.Contains(qualified.Left.GetName(NameFormat.Printing)))
                {
                    TdDecorations.SetSnowScriptDmlLocalBinding(qualified, instance);
                }
            }

            foreach (Compound child in node.Children(false))
            {
                MarkDmlLocalBindings(child, bindingNames, cursorRecordNames, instance, nowInsideDml);
            }
        }

        private static bool HasEnclosingLoop(T12PreProcessContext ctx)
        {
            return ctx.GetParents().HasOfType<ISqlLoopStatement>(ctx);
        }

        /// <summary>
        /// True when the nearest procedure body ancestor holds this statement directly or inside a
        /// TdStat wrapper. False when no procedure body ancestor exists.
        /// </summary>
        private static bool IsProcedureBodyLabel(SqlLabeledStat node, T12PreProcessContext ctx)
        {
            TdProcedureBody procedureBody = ctx.GetParents().FirstOfType<TdProcedureBody>(ctx);
            if (procedureBody == null)
            {
                return false;
            }

            if (ReferenceEquals(procedureBody.Statement, node))
            {
                return true;
            }

            return procedureBody.Statement is TdStat stat && ReferenceEquals(stat.Stat, node);
        }

        /// <summary>
        /// Returns true when the subtree holds at least one LEAVE of label that lies inside at most
        /// one loop below the labeled compound. loopDepth and enclosingLoop describe the loops
        /// already passed on the way down.
        /// </summary>
        private static bool DiscoverLeaves(
            ISqlStatement statement,
            int loopDepth,
            ISqlLoopStatement enclosingLoop,
            string label,
            string flagName,
            IDecorable instance,
            HashSet<ISqlStatement> seen)
        {
            ISqlStatement unwrapped = TdCompoundLeaveSupport.Unwrap(statement);
            if (unwrapped == null || !seen.Add(unwrapped))
            {
                return false;
            }

            int currentLoopDepth = loopDepth;
            ISqlLoopStatement currentEnclosingLoop = enclosingLoop;
            // The depth includes the current statement when it is a loop. So compound, then WHILE,
            // then LEAVE gives depth 1 at the LEAVE.
            if (unwrapped is ISqlLoopStatement loop)
            {
                currentLoopDepth++;
                currentEnclosingLoop = loop;
            }

            if (unwrapped is SqlFlowInterruptionStatement flowInterruption &&
                flowInterruption.Action.Kind == Miberia.AnsiSql.AST.Keyword.Leave)
            {
                string leaveLabel = string.Empty;
                if (flowInterruption.LabelName.HasValue)
                {
                    leaveLabel = flowInterruption.LabelName.Value.GetName(NameFormat.Original).ToUpperInvariant().Trim();
                }

                if (leaveLabel.Equals(label, System.StringComparison.OrdinalIgnoreCase))
                {
                    // Depth 0 means the LEAVE sits straight in the compound and only sets the
                    // flag. Depth 1 means it must also break its loop, so the loop is told which
                    // flag ends it. Depth 2 or more, such as a LEAVE in a loop inside another
                    // loop, is not marked and returns false.
                    if (currentLoopDepth <= 1)
                    {
                        TdDecorations.SetCompoundLeaveFlagName(flowInterruption, instance, flagName);
                        TdDecorations.AddContainedCompoundLeaveFlag(flowInterruption, instance, flagName);

                        if (currentLoopDepth == 1)
                        {
                            TdDecorations.SetCompoundLeaveNeedsBreak(flowInterruption, instance);
                            if (currentEnclosingLoop != null)
                            {
                                TdDecorations.AddLoopExitedByCompoundLeaveFlag(currentEnclosingLoop, instance, flagName);
                            }
                        }

                        return true;
                    }
                }

                // A LEAVE with no label, or naming another label, is not this compound's exit.
                return false;
            }

            bool foundDirectLeave = false;
            IEnumerable<Sequence<ISqlStatement>> directStatementLists = TdCompoundLeaveSupport.GetDirectStatementLists(unwrapped);
            // All children are walked without stopping at the first hit, so every matching LEAVE
            // gets marked. Each child whose subtree held one also gets the flag, which builds the
            // chain from the compound down to the LEAVE.
            foreach (Sequence<ISqlStatement> statements in directStatementLists)
            {
                foreach (ISqlStatement child in statements)
                {
                    if (DiscoverLeaves(child, currentLoopDepth, currentEnclosingLoop, label, flagName, instance, seen))
                    {
                        TdDecorations.AddContainedCompoundLeaveFlag(
                            TdCompoundLeaveSupport.Unwrap(child) ?? child,
                            instance,
                            flagName);
                        foundDirectLeave = true;
                    }
                }
            }

            return foundDirectLeave;
        }
    }
}
