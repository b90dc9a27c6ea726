/*
 * Matches a SqlExplicitCast node by running one child matcher on its Expr and another on its
 * DataType, both as compounds. Match returns one combined result and stops at the first failing
 * child. MultiMatchCompound enumerates every Expr/DataType pairing, and each Expr result becomes
 * the starting state for DataType. GenerateMatchinePattern writes both child patterns, in the same
 * order, joined by &.
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Text;
using System.Collections.Generic;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class SqlExplicitCastMatcher : BaseTypeMatcher 
        {
            /// <summary>
            /// This is applied to Expr and DataTypePropMatcher to DataType. The constructor stores
            /// both as given.
            /// </summary>
            IMatcher ExprPropMatcher;
            IMatcher DataTypePropMatcher;

            public SqlExplicitCastMatcher(IMatcher ExprPropMatcher, IMatcher DataTypePropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
            }

            /// <summary>
            /// A non-SqlExplicitCast input, including null, gives MatchResult.Fail without running
            /// either child matcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult __MatchResult__;
                if(compound is SqlExplicitCast)
                {
                    SqlExplicitCast __Compound__ = (SqlExplicitCast)compound;
                        __MatchResult__ = new MatchResult(true);

                    IMatchResult __ChildMatchResult__;

                    __ChildMatchResult__ = ExprPropMatcher.MatchCompound(__Compound__.Expr);
                    // The failing child's own result is returned, so DataType is never matched
                    // when Expr fails.
                    if (!__ChildMatchResult__.Success)
                        return __ChildMatchResult__;
                    __MatchResult__ = __MatchResult__.Combine(__ChildMatchResult__);
                    __ChildMatchResult__ = DataTypePropMatcher.MatchCompound(__Compound__.DataType);
                    if (!__ChildMatchResult__.Success)
                        return __ChildMatchResult__;
                    // Both successes are combined into a result that started as new
                    // MatchResult(true).
                    __MatchResult__ = __MatchResult__.Combine(__ChildMatchResult__);
                }
                else __MatchResult__ = MatchResult.Fail;
                return __MatchResult__;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult __MatchResult__ = currBs;

                if (compound is SqlExplicitCast)
                {
                    SqlExplicitCast __Compound__ = (SqlExplicitCast)compound;

                        // Evaluation is lazy, and a wrong node type gives an empty sequence. Each
                        // Expr alternative is set as the running result before DataType is tried
                        // on it.
                        foreach (var ExprPropMatchResult in ExprPropMatcher.MultiMatchCompound(__Compound__.Expr, __MatchResult__, ctxt))
                        {
                            __MatchResult__ = ExprPropMatchResult;
                            
                            // Every DataType alternative builds on the current Expr result. For
                            // example, 3 Expr results with 2 DataType results each give 6 yields.
                            foreach (var DataTypePropMatchResult in DataTypePropMatcher.MultiMatchCompound(__Compound__.DataType, __MatchResult__, ctxt))
                            {
                                __MatchResult__ = DataTypePropMatchResult;
                                yield return __MatchResult__;
                            }
                        }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The output shape is (SqlExplicitCast _: ((@`_.Expr` :A)&(@`_.DataType` :B))),
                // where A and B are the child matchers' text.
                builder.Append("("); //Open pattern
                    builder.Append("SqlExplicitCast _");

                    builder.Append(": (");                  //Open Child extractors
                    {
                        builder.Append("("); //Open pattern
                            builder.Append("@`_.Expr` :");
                        ExprPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")"); //Close pattern
                        
                        builder.Append("&");
                        builder.Append("("); //Open pattern
                            builder.Append("@`_.DataType` :");
                        DataTypePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")"); //Close pattern
                    }
                    builder.Append(")");                    //Close Child extractors
                
                builder.Append(")"); //Close pattern
            }
        }
    }
}
