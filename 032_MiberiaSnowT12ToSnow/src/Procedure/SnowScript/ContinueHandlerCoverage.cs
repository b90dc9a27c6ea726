/*
 * Computes, for each node of a procedure tree, a coverage kind and a set of continue-handler
 * facts, and stores both as per-instance decorations that later code can look up. The work runs
 * bottom-up: Fold decorates any undecorated children first and then merges their facts, so one
 * call on a root labels the whole subtree except the insides of exception handler sections.
 * Structural facts (nothing can raise, holds statements, deferred cursor) are folded from the
 * children. The Accounted and NeedsWrap bits are either passed on from the children or rebuilt
 * from the statement's classification. Statements classified NotCovered get an AnsiContinueHandler
 * issue comment, unless a nested handler-declaring block takes that over under the plan.
 */
using System;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow;

namespace Miberia.Snow.T12ToSnow.Procedure.SnowScript
{
    /// <summary>
    /// Classifies and folds per-node continue-handler coverage.
    /// </summary>
    public static class ContinueHandlerCoverage
    {
        /// <summary>
        /// These two bits pass unchanged from children into non-statement nodes and recursing
        /// statements, and are rebuilt for every other statement; all other fact bits describe
        /// structure and are folded separately.
        /// </summary>
        private const TdContinueHandlerFacts CoverageFacts =
            TdContinueHandlerFacts.Accounted
            | TdContinueHandlerFacts.NeedsWrap;

        /// <summary>
        /// Decorates a node's continue-handler coverage classification and
        /// folded facts.
        /// </summary>
        public static void Decorate(
            ICompound node,
            IDecorable instance,
            TdContinueHandlerPlan plan,
            IEwiProcessor ewiProcessor,
            ToSnowContext ctx)
        {
            // Existing facts mark the node as done, which prevents repeated work and a second
            // disclosure when a node is reached both from its parent's fold and from a direct
            // call.
            if (TdDecorations.TryGetContinueHandlerFacts(node, instance, out _))
            {
                return;
            }

            // Handler sections are labelled Inert and never folded, so nothing inside them is
            // decorated or disclosed here. HoldsStatements still tells enclosing nodes that they
            // contain statements, and the absent EvaluatesNothingThatCanRaise bit makes the parent
            // count as possibly raising.
            if (node is SqlExceptionHandlerSection)
            {
                TdDecorations.SetContinueHandlerCoverageKind(
                    node,
                    instance,
                    ContinueHandlerCoverageKind.Inert);
                TdDecorations.SetContinueHandlerFacts(
                    node,
                    instance,
                    TdContinueHandlerFacts.HoldsStatements);
                return;
            }

            // Fold decorates the children before this node, so child decorations already exist
            // when the wrapper and label checks below read them.
            TdContinueHandlerFacts nodeFacts = Fold(
                node,
                instance,
                plan,
                ewiProcessor,
                ctx);
            // Only the coverage bits gathered from children; for a statement they are replaced by
            // its classification unless it recurses.
            TdContinueHandlerFacts outwardFacts =
                nodeFacts & (TdContinueHandlerFacts.Accounted |
                    TdContinueHandlerFacts.NeedsWrap);

            // A terminating wrapper takes over the kind and facts of the statement it wraps, so
            // the two never get separate classifications. If the inner statement lacks either
            // decoration, classification carries on for the wrapper itself.
            if (node is ISqlStatementWithTermination terminationWrapper)
            {
                ICompound inner = terminationWrapper.GetStatement();
                if (inner is not null
                    && !ReferenceEquals(inner, node)
                    && TryCopyCoverage(node, inner, instance))
                {
                    return;
                }
            }

            // A labelled statement copies its body's decorations only when the body recurses
            // (loop, IF or plain block). Labelled simple statements, and label types that
            // LabeledBody returns null for, are classified on their own below.
            if (node is SqlBaseLabeledStat labeled
                && LabeledBody(labeled) is ICompound labeledBody
                && TdDecorations.TryGetContinueHandlerCoverageKind(
                    labeledBody,
                    instance,
                    out ContinueHandlerCoverageKind bodyKind)
                && (bodyKind == ContinueHandlerCoverageKind.RecurseLoopBody
                    || bodyKind == ContinueHandlerCoverageKind.RecurseBranches
                    || bodyKind == ContinueHandlerCoverageKind.RecurseBlock)
                && TryCopyCoverage(node, labeledBody, instance))
            {
                return;
            }

            TdContinueHandlerFacts outerFacts = outwardFacts;
            // Structural bits are kept and coverage bits are rebuilt below.
            TdContinueHandlerFacts facts = nodeFacts & ~CoverageFacts;

            if (node is ISqlStatement statement)
            {
                ContinueHandlerCoverageKind kind = Classify(statement, facts);
                bool accounted = false;
                bool needsWrap = false;

                switch (kind)
                {
                    // A guarded statement is always accounted for, and it needs wrapping as well
                    // only under the MixedUnresolved plan.
                    case ContinueHandlerCoverageKind.Guard:
                        accounted = true;
                        needsWrap = plan == TdContinueHandlerPlan.MixedUnresolved;
                        break;

                    // Recursing kinds leave the decision to their inner statements and pass on
                    // what the children reported; for example, if any child reported NeedsWrap,
                    // the loop or IF keeps NeedsWrap.
                    case ContinueHandlerCoverageKind.RecurseLoopBody:
                    case ContinueHandlerCoverageKind.RecurseBranches:
                    case ContinueHandlerCoverageKind.RecurseBlock:
                        accounted = (outerFacts &
                            TdContinueHandlerFacts.Accounted) != 0;
                        needsWrap = (outerFacts &
                            TdContinueHandlerFacts.NeedsWrap) != 0;
                        break;

                    // A statement that can raise from inside nested statements cannot be guarded
                    // as a whole. It is still marked Accounted because it is either disclosed here
                    // or left to a nested block that declares its own handlers.
                    case ContinueHandlerCoverageKind.NotCovered:
                        accounted = true;
                        if (SqlStatementUtils.GetStatement(statement)
                                is SqlCompoundStat nestedNotCovered
                            && DeclaresItsOwnHandlers(nestedNotCovered)
                            && OwnsContinueDisclosure(
                                plan,
                                nestedNotCovered,
                                instance))
                        {
                            break;
                        }

                        Disclose(node, ewiProcessor, ctx);
                        break;
                }

                // Inert sets neither bit, so a NULL statement, for example, reports no coverage
                // even when a child did.
                if (accounted)
                {
                    facts |= TdContinueHandlerFacts.Accounted;
                }

                if (needsWrap)
                {
                    facts |= TdContinueHandlerFacts.NeedsWrap;
                }

                TdDecorations.SetContinueHandlerCoverageKind(
                    node,
                    instance,
                    kind);
            }
            else
            {
                // Expressions and other non-statement nodes forward their children's coverage bits
                // upward.
                facts |= outerFacts;
            }

            // Writing the facts last also marks the node as done for the check at the top.
            TdDecorations.SetContinueHandlerFacts(node, instance, facts);
        }

        /// <summary>
        /// Returns true when this block carries its own exception handler
        /// section.
        /// </summary>
        public static bool DeclaresItsOwnHandlers(SqlCompoundStat block)
        {
            // Either form counts: a declared exception part, or a handler section among the
            // block's statements after each one is unwrapped.
            return block.Exception.HasValue
                || block.Statements.Any(statement =>
                    SqlStatementUtils.GetStatement(statement)
                    is SqlExceptionHandlerSection);
        }

        /// <summary>
        /// Returns true when a nested block that declares its own handlers
        /// needs no continue disclosure of its own under the outer plan.
        /// </summary>
        private static bool OwnsContinueDisclosure(
            TdContinueHandlerPlan outerPlan,
            SqlCompoundStat nested,
            IDecorable instance)
        {
            // Under a ContinueOnly outer plan every handler-declaring nested block is exempt, and
            // under any plan other than MixedUnresolved none is.
            if (outerPlan == TdContinueHandlerPlan.ContinueOnly)
            {
                return true;
            }

            if (outerPlan != TdContinueHandlerPlan.MixedUnresolved)
            {
                return false;
            }

            // Under MixedUnresolved, a sub-block marked as generated is exempt. Otherwise the
            // nested block must itself plan CONTINUE handling, and its conditions must cover those
            // of the enclosing block.
            if (TdDecorations.IsGeneratedContinueHandlerSubBlock(
                nested,
                instance))
            {
                return true;
            }

            TdContinueHandlerPlan nestedPlan =
                TdDecorations.GetContinueHandlerPlan(nested, instance);
            return (nestedPlan == TdContinueHandlerPlan.ContinueOnly
                    || nestedPlan == TdContinueHandlerPlan.MixedUnresolved)
                   && TdDecorations.ContinueConditionsCoverEnclosing(
                       nested,
                       instance);
        }

        /// <summary>
        /// Copies both decorations or neither. It returns false when the source lacks either one,
        /// and the caller then classifies the target itself.
        /// </summary>
        private static bool TryCopyCoverage(
            ICompound target,
            ICompound source,
            IDecorable instance)
        {
            if (TdDecorations.TryGetContinueHandlerCoverageKind(
                    source,
                    instance,
                    out ContinueHandlerCoverageKind kind)
                && TdDecorations.TryGetContinueHandlerFacts(
                    source,
                    instance,
                    out TdContinueHandlerFacts facts))
            {
                TdDecorations.SetContinueHandlerCoverageKind(
                    target,
                    instance,
                    kind);
                TdDecorations.SetContinueHandlerFacts(
                    target,
                    instance,
                    facts);
                return true;
            }

            return false;
        }

        private static TdContinueHandlerFacts Fold(
            ICompound node,
            IDecorable instance,
            TdContinueHandlerPlan plan,
            IEwiProcessor ewiProcessor,
            ToSnowContext ctx)
        {
            // Starts from the node itself: queries and expression forms outside the
            // IsNonRaisingForm list can raise, while other nodes raise only through their
            // children.
            bool noneRaise = node is not ISqlQuery
                && (node is not SqlExpr sqlExpr || IsNonRaisingForm(sqlExpr));
            bool holdsStatements =
                node is ISqlControlOfFlowStatement
                || node is ISqlStatementBlock
                || node is SqlBaseLoopBody
                || node is SqlExceptionHandlerSection;
            bool deferredCursor = node is SqlCursorSetQueryOrName
                || node is ISqlCursor;

            var direct = TdContinueHandlerFacts.None;
            // Non-raising is an AND over the node and all its children, while HoldsStatements and
            // ContainsDeferredCursor are ORs. For example, a SqlPlus whose operands are a literal
            // and a name keeps EvaluatesNothingThatCanRaise, but one with an unlisted expression
            // operand loses it.
            foreach (Compound child in node.Children(false))
            {
                if (!TdDecorations.TryGetContinueHandlerFacts(
                    child,
                    instance,
                    out TdContinueHandlerFacts childFacts))
                {
                    // Decorating on demand drives the recursion, because the child's own fold
                    // reaches that child's children in turn.
                    Decorate(
                        child,
                        instance,
                        plan,
                        ewiProcessor,
                        ctx);

                    if (!TdDecorations.TryGetContinueHandlerFacts(
                        child,
                        instance,
                        out childFacts))
                    {
                        // A child that could not be decorated gives no
                        // evidence, so this node must be disclosed rather than
                        // left silent behind facts that claim it is safe.
                        noneRaise = false;
                        continue;
                    }
                }

                // Coverage bits are collected apart from the structural ones and merged into the
                // result unchanged.
                direct |= childFacts & CoverageFacts;
                if ((childFacts
                    & TdContinueHandlerFacts.EvaluatesNothingThatCanRaise) == 0)
                {
                    noneRaise = false;
                }

                if ((childFacts & TdContinueHandlerFacts.HoldsStatements) != 0)
                {
                    holdsStatements = true;
                }

                if ((childFacts
                    & TdContinueHandlerFacts.ContainsDeferredCursor) != 0)
                {
                    deferredCursor = true;
                }
            }

            var folded = TdContinueHandlerFacts.None;
            if (noneRaise)
            {
                folded |= TdContinueHandlerFacts.EvaluatesNothingThatCanRaise;
            }

            if (holdsStatements)
            {
                folded |= TdContinueHandlerFacts.HoldsStatements;
            }

            if (deferredCursor)
            {
                folded |= TdContinueHandlerFacts.ContainsDeferredCursor;
            }

            return folded | direct;
        }

        /// <summary>
        /// Chooses a kind from the unwrapped statement's type, checked in order. The folded
        /// structural facts decide only for declarations, assignments and the fallback case.
        /// </summary>
        private static ContinueHandlerCoverageKind Classify(
            ISqlStatement statement,
            TdContinueHandlerFacts facts)
        {
            bool nonRaising =
                (facts & TdContinueHandlerFacts.EvaluatesNothingThatCanRaise)
                != 0;
            bool holds =
                (facts & TdContinueHandlerFacts.HoldsStatements) != 0;
            bool deferred =
                (facts & TdContinueHandlerFacts.ContainsDeferredCursor) != 0;

            ISqlStatement demasked =
                SqlStatementUtils.GetStatement(statement);

            // This catches handler sections that arrive wrapped, which the type check at the start
            // of Decorate does not see.
            if (demasked is SqlExceptionHandlerSection)
            {
                return ContinueHandlerCoverageKind.Inert;
            }

            switch (demasked)
            {
                case SfEmptyQuery:
                case SqlNullStatement:
                    return ContinueHandlerCoverageKind.Inert;

                case SfInlineDeclaration:
                case SqlDeclareStatement:
                case ISqlDeclarationItem:
                    // A declaration is Inert when it contains a deferred cursor or evaluates
                    // nothing that can raise. Otherwise it cannot be guarded and is NotCovered.
                    return deferred || nonRaising
                        ? ContinueHandlerCoverageKind.Inert
                        : ContinueHandlerCoverageKind.NotCovered;

                case ISqlVariableAssignment:
                    // An assignment whose value can raise is guarded rather than disclosed.
                    return nonRaising
                        ? ContinueHandlerCoverageKind.Inert
                        : ContinueHandlerCoverageKind.Guard;

                case SqlWhile:
                case SqlForStatement:
                case SfForWithDeclarationStat:
                    return ContinueHandlerCoverageKind.RecurseLoopBody;

                case SqlBaseIf:
                    return ContinueHandlerCoverageKind.RecurseBranches;

                // A block that declares its own handlers falls to the default case, where it is
                // NotCovered once its facts include HoldsStatements, for instance from a handler
                // section child.
                case SqlCompoundStat nestedCompound
                    when !DeclaresItsOwnHandlers(nestedCompound):
                    // A block that declares its own handlers is classified
                    // like any other statement below.
                    return ContinueHandlerCoverageKind.RecurseBlock;

                default:
                    // Any other statement is guarded when it holds no nested statements. An
                    // unrecognised statement that contains a statement block becomes NotCovered
                    // instead.
                    return holds
                        ? ContinueHandlerCoverageKind.NotCovered
                        : ContinueHandlerCoverageKind.Guard;
            }
        }

        private static bool IsNonRaisingForm(SqlExpr expression)
        {
            // Only these forms keep the node's own non-raising flag; their operands still decide
            // through Fold.
            return expression is SqlLiteralExpr
                || expression is SqlNLiteralExpr
                || expression is SqlExprName
                || expression is SqlParenthesizedExpr
                || expression is SqlPositive
                || expression is SqlNegate
                || expression is SqlPlus
                || expression is SqlMinus
                || expression is SqlMult;
        }

        private static ISqlStatement LabeledBody(
            SqlBaseLabeledStat labeled)
        {
            // Other labelled forms give null, which makes the label check in Decorate fail.
            return labeled switch
            {
                SqlLabeledStat labeledStat => labeledStat.Statement,
                SqlEndLabeledStat endLabeled => endLabeled.Statement,
                _ => null,
            };
        }

        private static void Disclose(
            ICompound node,
            IEwiProcessor ewiProcessor,
            ToSnowContext ctx)
        {
            ewiProcessor.AddEwiDecoration(
                node,
                ctx,
                IssueName.AnsiContinueHandler,
                CommentPos.Leading);
        }
    }
}
