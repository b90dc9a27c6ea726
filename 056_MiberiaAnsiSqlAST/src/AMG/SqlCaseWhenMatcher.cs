/*
 * Matches a SqlCaseWhen node by running one child matcher on its Condition and another on its
 * Expr. Match returns one result and stops at the first child that fails. MultiMatchCompound lists
 * every way both children can match, and each Condition result becomes the starting state for the
 * Expr matcher. GenerateMatchinePattern writes the same structure as text, with the children in
 * the same Condition-then-Expr order.
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Text;
using System.Collections.Generic;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class SqlCaseWhenMatcher : BaseTypeMatcher 
        {
            /// <summary>
            /// The constructor stores this as given and nothing reassigns it, so one matcher
            /// instance serves every call on this object.
            /// </summary>
            IMatcher ConditionPropMatcher;
            IMatcher ExprPropMatcher;

            public SqlCaseWhenMatcher(IMatcher ConditionPropMatcher, IMatcher ExprPropMatcher)
            {
                this.ConditionPropMatcher = ConditionPropMatcher;
                this.ExprPropMatcher = ExprPropMatcher;
            }

            /// <summary>
            /// Any input that is not a SqlCaseWhen, including null, fails at once with
            /// MatchResult.Fail and no child matcher runs.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult __MatchResult__;
                if(compound is SqlCaseWhen)
                {
                    SqlCaseWhen __Compound__ = (SqlCaseWhen)compound;
                        __MatchResult__ = new MatchResult(true);

                    IMatchResult __ChildMatchResult__;

                    __ChildMatchResult__ = ConditionPropMatcher.MatchCompound(__Compound__.Condition);
                    // The failing child's own result is returned, not MatchResult.Fail, and Expr
                    // is never examined once Condition fails.
                    if (!__ChildMatchResult__.Success)
                        return __ChildMatchResult__;
                    // Each successful child result is folded into the running result with Combine,
                    // which starts from new MatchResult(true).
                    __MatchResult__ = __MatchResult__.Combine(__ChildMatchResult__);
                    __ChildMatchResult__ = ExprPropMatcher.MatchCompound(__Compound__.Expr);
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

                if (compound is SqlCaseWhen)
                {
                    SqlCaseWhen __Compound__ = (SqlCaseWhen)compound;

                        // This runs lazily, only as the caller enumerates, and a non-SqlCaseWhen
                        // input yields an empty sequence rather than a failure value.
                        foreach (var ConditionPropMatchResult in ConditionPropMatcher.MultiMatchCompound(__Compound__.Condition, __MatchResult__, ctxt))
                        {
                            __MatchResult__ = ConditionPropMatchResult;
                            
                            // This is seeded with the Condition result that led here. With 2
                            // Condition alternatives each allowing 3 Expr alternatives, the caller
                            // receives 6 results.
                            foreach (var ExprPropMatchResult in ExprPropMatcher.MultiMatchCompound(__Compound__.Expr, __MatchResult__, ctxt))
                            {
                                __MatchResult__ = ExprPropMatchResult;
                                yield return __MatchResult__;
                            }
                        }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // For example, if the children append X and Y, the text is (SqlCaseWhen _:
                // ((@`_.Condition` :X)&(@`_.Expr` :Y))).
                builder.Append("("); //Open pattern
                    builder.Append("SqlCaseWhen _");

                    builder.Append(": (");                  //Open Child extractors
                    {
                        builder.Append("("); //Open pattern
                            builder.Append("@`_.Condition` :");
                        ConditionPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")"); //Close pattern
                        
                        builder.Append("&");
                        builder.Append("("); //Open pattern
                            builder.Append("@`_.Expr` :");
                        ExprPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")"); //Close pattern
                    }
                    builder.Append(")");                    //Close Child extractors
                
                builder.Append(")"); //Close pattern
            }
        }
    }
}
