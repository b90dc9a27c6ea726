/*
 * Matches a DtsxPackageVariable node with two sequence matchers, one over its Property collection
 * and one over its PropertyExpression collection, each run from position 0. Match requires both to
 * succeed and combines their results. MultiMatchCompound pairs every Property alternative with
 * each PropertyExpression alternative reachable from that alternative's bindings.
 * GenerateMatchinePattern prints both clauses joined by &.
 */
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Dtsx.AST.AMG
{
    public abstract partial class MatcherProcessor
    {
        
        public class DtsxPackageVariableMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<DtsxPackageVariableProperty> PropertyPropMatcher;
            private ISeqMatcher<DtsxPropertyExpression> PropertyExpressionPropMatcher;
        
            public DtsxPackageVariableMatcher (ISeqMatcher<DtsxPackageVariableProperty> PropertyPropMatcher, ISeqMatcher<DtsxPropertyExpression> PropertyExpressionPropMatcher)
            {
                this.PropertyPropMatcher = PropertyPropMatcher;
                this.PropertyExpressionPropMatcher = PropertyExpressionPropMatcher;
            }
        
            public override IMatchResult Match(ICompound compound)
            {
                DtsxPackageVariable compoundElem = compound as DtsxPackageVariable;
                if (compoundElem == null) return MatchResult.Fail;
        
                IMatchResult success = new MatchResult(true), currRes;
                // Property is checked first; if it fails, that result is returned without touching
                // PropertyExpression.
                currRes = this.PropertyPropMatcher.Match(0, compoundElem.Property);
                if (!currRes.Success) return currRes;
                success = success.Combine (currRes);
                currRes = this.PropertyExpressionPropMatcher.Match(0, compoundElem.PropertyExpression);
                if (!currRes.Success) return currRes;
                success = success.Combine (currRes);
                return success;
            }
        
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult resMatch = currBs;
                DtsxPackageVariable compoundElem = compound as DtsxPackageVariable;
                if (compoundElem == null) yield break;
        
                // For each Property alternative, PropertyExpression is matched with that
                // alternative's bindings. Two Property alternatives that each admit one
                // PropertyExpression alternative therefore yield two results.
                foreach (var m0 in this.PropertyPropMatcher.MultiMatch(0, compoundElem.Property, resMatch, ctxt))
                {
                    resMatch = m0;
                    foreach (var m1 in this.PropertyExpressionPropMatcher.MultiMatch(0, compoundElem.PropertyExpression, resMatch, ctxt))
                    {
                        resMatch = m1;
                        yield return resMatch;
                    }
                }
            }
        
            /// <summary>
            /// Emits (DtsxPackageVariable _: ((@`_.Property` :…)&amp;(@`_.PropertyExpression`
            /// :…))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DtsxPackageVariable _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Property` :");
                this.PropertyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PropertyExpression` :");
                this.PropertyExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
