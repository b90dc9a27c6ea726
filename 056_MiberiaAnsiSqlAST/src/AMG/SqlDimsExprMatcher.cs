/*
 * Matches a SqlDimsExpr node by handing its single Expr property to one child matcher. Match
 * either returns the child's failure as is or combines the child's success into a new successful
 * result. MultiMatchCompound passes each Expr alternative through, and GenerateMatchinePattern
 * writes a one-child pattern.
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Text;
using System.Collections.Generic;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class SqlDimsExprMatcher : BaseTypeMatcher 
        {
            /// <summary>
            /// This is set once by the constructor and used by all three methods.
            /// </summary>
            IMatcher ExprPropMatcher;

            public SqlDimsExprMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }

            /// <summary>
            /// A non-SqlDimsExpr input, null included, returns MatchResult.Fail without calling
            /// ExprPropMatcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult __MatchResult__;
                if(compound is SqlDimsExpr)
                {
                    SqlDimsExpr __Compound__ = (SqlDimsExpr)compound;
                        __MatchResult__ = new MatchResult(true);

                    IMatchResult __ChildMatchResult__;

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

                if (compound is SqlDimsExpr)
                {
                    SqlDimsExpr __Compound__ = (SqlDimsExpr)compound;

                        // The incoming currBs is handed to the child as its starting state, and
                        // every alternative the child produces is yielded unchanged, so there are
                        // as many results as the child gives.
                        foreach (var ExprPropMatchResult in ExprPropMatcher.MultiMatchCompound(__Compound__.Expr, __MatchResult__, ctxt))
                        {
                            __MatchResult__ = ExprPropMatchResult;
                            yield return __MatchResult__;
                        }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // For example, a child writing X produces (SqlDimsExpr _: ((@`_.Expr` :X))). No &
                // appears, because there is only one child.
                builder.Append("("); //Open pattern
                    builder.Append("SqlDimsExpr _");

                    builder.Append(": (");                  //Open Child extractors
                    {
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
