/*
 * Matches a SqlExprAsLiteral node by running one child matcher on Expr and another on Alias, both
 * as compounds. Unlike SqlExprAliasMatcher, Alias here is required and has a plain matcher with no
 * presence check. Match stops at the first failing child. MultiMatchCompound pairs every Expr
 * alternative with every Alias alternative, and GenerateMatchinePattern writes both.
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Text;
using System.Collections.Generic;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class SqlExprAsLiteralMatcher : BaseTypeMatcher 
        {
            IMatcher ExprPropMatcher;
            /// <summary>
            /// This is a plain IMatcher, so Alias goes to MatchCompound directly, with no Specified
            /// check.
            /// </summary>
            IMatcher AliasPropMatcher;

            public SqlExprAsLiteralMatcher(IMatcher ExprPropMatcher, IMatcher AliasPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
                this.AliasPropMatcher = AliasPropMatcher;
            }

            /// <summary>
            /// A non-SqlExprAsLiteral input, including null, gives MatchResult.Fail without running
            /// either matcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult __MatchResult__;
                if(compound is SqlExprAsLiteral)
                {
                    SqlExprAsLiteral __Compound__ = (SqlExprAsLiteral)compound;
                        __MatchResult__ = new MatchResult(true);

                    IMatchResult __ChildMatchResult__;

                    __ChildMatchResult__ = ExprPropMatcher.MatchCompound(__Compound__.Expr);
                    // The failing child's own result is returned, and Alias is skipped.
                    if (!__ChildMatchResult__.Success)
                        return __ChildMatchResult__;
                    __MatchResult__ = __MatchResult__.Combine(__ChildMatchResult__);
                    __ChildMatchResult__ = AliasPropMatcher.MatchCompound(__Compound__.Alias);
                    if (!__ChildMatchResult__.Success)
                        return __ChildMatchResult__;
                    // The result began as new MatchResult(true) and has now absorbed both
                    // successes through Combine.
                    __MatchResult__ = __MatchResult__.Combine(__ChildMatchResult__);
                }
                else __MatchResult__ = MatchResult.Fail;
                return __MatchResult__;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult __MatchResult__ = currBs;

                if (compound is SqlExprAsLiteral)
                {
                    SqlExprAsLiteral __Compound__ = (SqlExprAsLiteral)compound;

                        // This runs lazily, and a wrong node type gives an empty sequence.
                        foreach (var ExprPropMatchResult in ExprPropMatcher.MultiMatchCompound(__Compound__.Expr, __MatchResult__, ctxt))
                        {
                            __MatchResult__ = ExprPropMatchResult;
                            
                            // Each Alias match starts from the Expr result that led here. With 2
                            // Expr results and 2 Alias results each, the caller receives 4 yields.
                            foreach (var AliasPropMatchResult in AliasPropMatcher.MultiMatchCompound(__Compound__.Alias, __MatchResult__, ctxt))
                            {
                                __MatchResult__ = AliasPropMatchResult;
                                yield return __MatchResult__;
                            }
                        }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // For example, children writing A and B produce (SqlExprAsLiteral _: ((@`_.Expr`
                // :A)&(@`_.Alias` :B))).
                builder.Append("("); //Open pattern
                    builder.Append("SqlExprAsLiteral _");

                    builder.Append(": (");                  //Open Child extractors
                    {
                        builder.Append("("); //Open pattern
                            builder.Append("@`_.Expr` :");
                        ExprPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")"); //Close pattern
                        
                        builder.Append("&");
                        builder.Append("("); //Open pattern
                            builder.Append("@`_.Alias` :");
                        AliasPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")"); //Close pattern
                    }
                    builder.Append(")");                    //Close Child extractors
                
                builder.Append(")"); //Close pattern
            }
        }
    }
}
