/*
 * Matches a SqlExprAlias node, whose Expr is required and whose Alias is optional. Expr goes to a
 * plain child matcher. Alias goes through an OptionMatcher: an absent Alias with Specified false
 * is an empty success, a present Alias with Specified true is matched, and any other pairing
 * fails. Match checks Expr first and then Alias, stopping at the first failure. MultiMatchCompound
 * nests the Alias alternatives inside each Expr alternative, and GenerateMatchinePattern writes
 * both parts.
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Text;
using System.Collections.Generic;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class SqlExprAliasMatcher : BaseTypeMatcher 
        {
            IMatcher ExprPropMatcher;
            /// <summary>
            /// Matcher is consulted only when Specified is true, and it matches Alias.Value as a
            /// compound.
            /// </summary>
            OptionMatcher AliasPropMatcher;

            public SqlExprAliasMatcher(IMatcher ExprPropMatcher, OptionMatcher AliasPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
                this.AliasPropMatcher = AliasPropMatcher;
            }

            /// <summary>
            /// A non-SqlExprAlias input, null included, gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult __MatchResult__;
                if(compound is SqlExprAlias)
                {
                    SqlExprAlias __Compound__ = (SqlExprAlias)compound;
                        __MatchResult__ = new MatchResult(true);

                    IMatchResult __ChildMatchResult__;

                    __ChildMatchResult__ = ExprPropMatcher.MatchCompound(__Compound__.Expr);
                    // Expr is always matched before the Alias presence check, so an Alias mismatch
                    // still costs one Expr match.
                    if (!__ChildMatchResult__.Success)
                        return __ChildMatchResult__;
                    __MatchResult__ = __MatchResult__.Combine(__ChildMatchResult__);
                    // For example, an absent Alias with Specified true falls to the last branch
                    // and fails. An absent Alias with Specified false yields new
                    // MatchResult(true), which Combine folds in without adding anything from
                    // Alias.
                    if(__Compound__.Alias.HasValue && AliasPropMatcher.Specified) __ChildMatchResult__ = AliasPropMatcher.Matcher.MatchCompound(__Compound__.Alias.Value);
                    else if(!__Compound__.Alias.HasValue && !AliasPropMatcher.Specified) __ChildMatchResult__ = new MatchResult(true);
                    else __ChildMatchResult__ = MatchResult.Fail;

                    // On the mismatch path the returned value is MatchResult.Fail itself. On the
                    // matched path it is the inner matcher's result.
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

                if (compound is SqlExprAlias)
                {
                    SqlExprAlias __Compound__ = (SqlExprAlias)compound;

                        // Each Expr alternative becomes the running result before the Alias choice
                        // is made for it.
                        foreach (var ExprPropMatchResult in ExprPropMatcher.MultiMatchCompound(__Compound__.Expr, __MatchResult__, ctxt))
                        {
                            __MatchResult__ = ExprPropMatchResult;
                            
                            IEnumerable<IMatchResult> AliasPropMatchResults;
                            // A present and specified Alias gives the inner matcher's
                            // alternatives. Both sides absent gives one element holding the
                            // current result, so the Expr bindings pass through unchanged.
                            if(__Compound__.Alias.HasValue && AliasPropMatcher.Specified)
                                AliasPropMatchResults = AliasPropMatcher.Matcher.MultiMatchCompound(__Compound__.Alias.Value, __MatchResult__, ctxt);
                            else if(!__Compound__.Alias.HasValue && !AliasPropMatcher.Specified)
                                AliasPropMatchResults = MatchResult.SingleElementSequence(__MatchResult__);
                            else yield break;
                            
                            // For example, 2 Expr results with an absent, unspecified Alias give 2
                            // yields, each equal to its Expr result.
                            foreach (var AliasPropMatchResult in AliasPropMatchResults)
                            {
                                __MatchResult__ = AliasPropMatchResult;
                                yield return __MatchResult__;
                            }
                        }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The output shape is (SqlExprAlias _: ((@`_.Expr` :A)&(@`_.Alias` :B))). B comes
                // from OptionMatcher.GenerateMatchinePattern, which decides how an unspecified
                // Alias appears.
                builder.Append("("); //Open pattern
                    builder.Append("SqlExprAlias _");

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
