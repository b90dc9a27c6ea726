/*
 * Matches an HvInputFormat node by checking InputClassName and then OutputClassName, each with its
 * own atom sub-matcher. Match combines the two results and returns the first failure it meets.
 * MultiMatchCompound nests one loop per property, so every InputClassName alternative is extended
 * by every OutputClassName alternative. GenerateMatchinePattern describes the same two property
 * checks as text.
 */
using System.Runtime.CompilerServices;

namespace Miberia.Hv.Sql.Ast.AMG;

using System.Text;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public class HvInputFormatMatcher : BaseTypeMatcher
    {
        private IMatcher InputClassNamePropMatcher;
        private IMatcher OutputClassNamePropMatcher;

        public HvInputFormatMatcher(IMatcher InputClassNamePropMatcher, IMatcher OutputClassNamePropMatcher)
        {
            this.InputClassNamePropMatcher = InputClassNamePropMatcher;
            this.OutputClassNamePropMatcher = OutputClassNamePropMatcher;
        }

        #region Match structure.
        /// <summary>
        /// Starts from success and combines in each property result in order. It returns early with
        /// the failing sub-result, so a failing InputClassName is reported without OutputClassName
        /// ever being tried.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;
            if (compound is HvInputFormat)
            {
                var c = (HvInputFormat)compound;
                IMatchResult m;
                res = new MatchResult(true);
                // Both class names are atoms, so MatchAtom is used rather than MatchCompound.
                m = InputClassNamePropMatcher.MatchAtom(c.InputClassName);
                if (!m.Success) return m;
                res = res.Combine(m);
                m = OutputClassNamePropMatcher.MatchAtom(c.OutputClassName);
                if (!m.Success) return m;
                res = res.Combine(m);
            }
            else
            {
                res = MatchResult.Fail;
            }
            return res;
        }

        #endregion

        #region MultiMatch structure.
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var res = currBs;
            if (compound is HvInputFormat)
            {
                var c = (HvInputFormat)compound;
                // Each InputClassName alternative seeds a separate OutputClassName enumeration.
                // For example, two alternatives for the first and three for the second give up to
                // six results.
                foreach (var item3 in InputClassNamePropMatcher.MultiMatchAtom(c.InputClassName, res, ctxt))
                {
                    res = item3;
                    foreach (var item1 in OutputClassNamePropMatcher.MultiMatchAtom(c.OutputClassName, res, ctxt))
                    {
                        res = item1;
                        yield return res;
                    }
                }
            }
        }
        #endregion
        #region PatternMatch structure
        /// <summary>
        /// Writes "(HvInputFormat _: ((@`_.InputClassName` :...)&amp;(@`_.OutputClassName`
        /// :...)))". Each "..." is filled in by the sub-matcher.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("HvInputFormat _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.InputClassName` :");
            InputClassNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.OutputClassName` :");
            OutputClassNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
        #endregion 
    }
}
