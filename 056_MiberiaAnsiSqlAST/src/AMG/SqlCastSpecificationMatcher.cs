/*
 * Matches a SqlCastSpecification node by running one child matcher on CastOperand and another on
 * Target, both passed as compounds. Match returns a single combined result and stops at the first
 * child that fails. MultiMatchCompound enumerates every pairing of alternatives, and each
 * CastOperand result becomes the starting state for Target. GenerateMatchinePattern renders the
 * pattern as text, with the children in that same order.
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Text;
using System.Collections.Generic;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class SqlCastSpecificationMatcher : BaseTypeMatcher 
        {
            /// <summary>
            /// This is applied to CastOperand and TargetPropMatcher to Target. Both are fixed by
            /// the constructor.
            /// </summary>
            IMatcher CastOperandPropMatcher;
            IMatcher TargetPropMatcher;

            public SqlCastSpecificationMatcher(IMatcher CastOperandPropMatcher, IMatcher TargetPropMatcher)
            {
                this.CastOperandPropMatcher = CastOperandPropMatcher;
                this.TargetPropMatcher = TargetPropMatcher;
            }

            /// <summary>
            /// Input of any other type, including null, gives MatchResult.Fail. Otherwise the
            /// result starts as a success and each child result is combined into it.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult __MatchResult__;
                if(compound is SqlCastSpecification)
                {
                    SqlCastSpecification __Compound__ = (SqlCastSpecification)compound;
                        __MatchResult__ = new MatchResult(true);

                    IMatchResult __ChildMatchResult__;

                    // CastOperand is cast to ICompound so that it goes to MatchCompound, and the
                    // same is done for Target below.
                    __ChildMatchResult__ = CastOperandPropMatcher.MatchCompound((ICompound)__Compound__.CastOperand);
                    // Returning the child's result as is ends the match early, so Target is never
                    // checked once CastOperand fails.
                    if (!__ChildMatchResult__.Success)
                        return __ChildMatchResult__;
                    __MatchResult__ = __MatchResult__.Combine(__ChildMatchResult__);
                    __ChildMatchResult__ = TargetPropMatcher.MatchCompound((ICompound)__Compound__.Target);
                    if (!__ChildMatchResult__.Success)
                        return __ChildMatchResult__;
                    __MatchResult__ = __MatchResult__.Combine(__ChildMatchResult__);
                }
                else __MatchResult__ = MatchResult.Fail;
                return __MatchResult__;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult __MatchResult__ = currBs;

                if (compound is SqlCastSpecification)
                {
                    SqlCastSpecification __Compound__ = (SqlCastSpecification)compound;

                        // Nothing runs until the caller enumerates. An input of another type ends
                        // the sequence with no results.
                        foreach (var CastOperandPropMatchResult in CastOperandPropMatcher.MultiMatchCompound((ICompound)__Compound__.CastOperand, __MatchResult__, ctxt))
                        {
                            __MatchResult__ = CastOperandPropMatchResult;
                            
                            // Each Target alternative starts from the CastOperand result that
                            // produced it. For example, 2 CastOperand results with 3 Target
                            // results each give 6 yields.
                            foreach (var TargetPropMatchResult in TargetPropMatcher.MultiMatchCompound((ICompound)__Compound__.Target, __MatchResult__, ctxt))
                            {
                                __MatchResult__ = TargetPropMatchResult;
                                // Results are yielded only here, after both properties have
                                // matched.
                                yield return __MatchResult__;
                            }
                        }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The output shape is (SqlCastSpecification _: ((@`_.CastOperand` :A)&(@`_.Target`
                // :B))), where A and B are whatever the child matchers append.
                builder.Append("("); //Open pattern
                    builder.Append("SqlCastSpecification _");

                    builder.Append(": (");                  //Open Child extractors
                    {
                        builder.Append("("); //Open pattern
                            builder.Append("@`_.CastOperand` :");
                        CastOperandPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")"); //Close pattern
                        
                        builder.Append("&");
                        builder.Append("("); //Open pattern
                            builder.Append("@`_.Target` :");
                        TargetPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")"); //Close pattern
                    }
                    builder.Append(")");                    //Close Child extractors
                
                builder.Append(")"); //Close pattern
            }
        }
    }
}
