/*
 * Tests whether a node is an OraOptionalModifiedExternal and, if so, hands its ModifiedExternal
 * property to the child matcher given to the constructor. The pattern writer nests the child's
 * pattern text under a label for that property. The single-answer Match merges the child's result
 * into an initial success. MultiMatchCompound passes through each alternative the child produces
 * from the incoming result.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Linq;
using System.Text;
namespace Miberia.Ora.Sql.Ast.AMG
{
    #pragma warning disable RCS1018, RCS1102
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class OraOptionalModifiedExternalMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matcher for ModifiedExternal. It is assigned once in the constructor and
            /// shared by pattern generation and both matching paths.
            /// </summary>
            IMatcher ModifiedExternalPropMatcher;
            public OraOptionalModifiedExternalMatcher(IMatcher ModifiedExternalPropMatcher)
            {
                this.ModifiedExternalPropMatcher = ModifiedExternalPropMatcher;
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraOptionalModifiedExternal _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ModifiedExternal` :");
                ModifiedExternalPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult Bs;
                if (compound is OraOptionalModifiedExternal)
                {
                    var target = (OraOptionalModifiedExternal)compound;
                    // Starts from a success so that Combine can merge in the child's result. When
                    // the child does not fail, the combined result is what Match returns.
                    Bs = new MatchResult(true);
                    IMatchResult currBs = ModifiedExternalPropMatcher.MatchCompound(target.ModifiedExternal);
                    if (!currBs.Success) return currBs;
                    Bs = Bs.Combine(currBs);
                    
                }
                else Bs = MatchResult.Fail;
                return Bs;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // For a node of another type the loop never runs, so the sequence is empty rather
                // than holding a failed result.
                var currBs1 = currBs;
                if (compound is OraOptionalModifiedExternal)
                {
                    var target = (OraOptionalModifiedExternal)compound;
                    foreach (var ModifiedExternalResult in ModifiedExternalPropMatcher.MultiMatchCompound(target.ModifiedExternal, currBs1, ctxt))
                    {
                        currBs1 = ModifiedExternalResult;
                        yield return currBs1;
                        
                    }
                    
                }
            }
        }
    }
}
