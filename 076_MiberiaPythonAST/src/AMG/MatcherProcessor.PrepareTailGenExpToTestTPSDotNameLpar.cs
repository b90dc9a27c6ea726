/*
 * Builds matchers for eight Python AST node kinds that each wrap a single child node. Every method
 * casts the incoming compound to its node type, prepares a matcher for the child through
 * PrepareTypeMatcher with the same context, and hands that to the matching Factory method. Nested
 * nodes thus produce nested matchers built from the inside out.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        /// <summary>
        /// Virtual, so a subclass can change how one node kind is matched without touching the
        /// others.
        /// </summary>
        public virtual IMatcher PrepareTailGenExpMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // An explicit cast throws InvalidCastException when xP is another node type, so
            // callers must pick the method by node kind.
            var e = (PyTailGenExp)xP;
            // The child matcher is built before the wrapper, and ctxt is passed down unchanged so
            // the child sees the same preparation state.
            return Factory.CreatePyTailGenExpMatcher(PrepareTypeMatcher(e.GenExp, ctxt));
        }
        public virtual IMatcher PrepareTestArgumentsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var e = (PyTestArguments)xP;
            return Factory.CreatePyTestArgumentsMatcher(PrepareTypeMatcher(e.Arguments, ctxt));
        }
        public virtual IMatcher PrepareTestDelStatNewLineMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var e = (PyTestDelStatNewLine)xP;
            return Factory.CreatePyTestDelStatNewLineMatcher(PrepareTypeMatcher(e.DelStat, ctxt));
        }
        public virtual IMatcher PrepareTestDelStatSemiColonMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var e = (PyTestDelStatSemiColon)xP;
            return Factory.CreatePyTestDelStatSemiColonMatcher(PrepareTypeMatcher(e.DelStat, ctxt));
        }
        public virtual IMatcher PrepareTestTPrimaryDotMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var e = (PyTestTPrimaryDot)xP;
            return Factory.CreatePyTestTPrimaryDotMatcher(PrepareTypeMatcher(e.TPrimary, ctxt));
        }
        public virtual IMatcher PrepareTestTPrimaryDotNameCommaMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var e = (PyTestTPrimaryDotNameComma)xP;
            return Factory.CreatePyTestTPrimaryDotNameCommaMatcher(PrepareTypeMatcher(e.TPrimaryDotName, ctxt));
        }
        public virtual IMatcher PrepareTestTPrimarySuffixDotMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var e = (PyTestTPrimarySuffixDot)xP;
            return Factory.CreatePyTestTPrimarySuffixDotMatcher(PrepareTypeMatcher(e.TPrimarySuffix, ctxt));
        }
        public virtual IMatcher PrepareTestTPSDotNameLparMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The same cast-then-wrap pattern applies here, with TPSDotName as the only child that
            // gets prepared.
            var e = (PyTestTPSDotNameLpar)xP;
            return Factory.CreatePyTestTPSDotNameLparMatcher(PrepareTypeMatcher(e.TPSDotName, ctxt));
        }
    }
}
