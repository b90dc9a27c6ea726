/*
 * Builds matchers for TPump syntax nodes. Each method casts the incoming compound to one node
 * type, prepares a matcher for that node's single child with the shared context, and passes it to
 * the matching Factory method. Rate, retry-times, robust and serialize children are matched as
 * atom values, sleep and tenacity as types, and the unit's Stats as a compound sequence.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public virtual IMatcher PrepareTPumpRateMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The explicit cast throws InvalidCastException for any other node type; a null xP
            // passes the cast and fails at the field access instead.
            var xTree = (TdsTPumpRate)xP;

            return Factory.CreateTdsTPumpRateMatcher(
                PrepareAtomValueMatcher(xTree.StatementRate, ctxt)
                );
        }
        public virtual IMatcher PrepareTPumpRetryTimesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xTree = (TdsTPumpRetryTimes)xP;

            return Factory.CreateTdsTPumpRetryTimesMatcher(
                PrepareAtomValueMatcher(xTree.Times, ctxt)
                );
        }
        public virtual IMatcher PrepareTPumpRobustMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xTree = (TdsTPumpRobust)xP;

            return Factory.CreateTdsTPumpRobustMatcher(
                PrepareAtomValueMatcher(xTree.OnOff, ctxt)
                );
        }
        public virtual IMatcher PrepareTPumpSerializeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xTree = (TdsTPumpSerialize)xP;

            return Factory.CreateTdsTPumpSerializeMatcher(
                PrepareAtomValueMatcher(xTree.OnOrOff, ctxt)
                );
        }
        public virtual IMatcher PrepareTPumpSleepMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xTree = (TdsTPumpSleep)xP;

            // Unlike the atom-valued methods above, Sleep goes through PrepareTypeMatcher with the
            // same context.
            return Factory.CreateTdsTPumpSleepMatcher(
                PrepareTypeMatcher(xTree.Sleep, ctxt)
                );
        }
        public virtual IMatcher PrepareTPumpTenacityMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xTree = (TdsTPumpTenacity)xP;

            return Factory.CreateTdsTPumpTenacityMatcher(
                PrepareTypeMatcher(xTree.Tenacity, ctxt)
                );
        }
        public virtual IMatcher PrepareTpumpUnitMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xTree = (TdsTpumpUnit)xP;

            // The whole Stats sequence becomes one matcher argument, not one per element.
            return Factory.CreateTdsTpumpUnitMatcher(
                PrepareCompoundSequenceTypeMatcher(xTree.Stats, ctxt)
                );
        }
    }
}
