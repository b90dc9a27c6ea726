/*
 * Matches a SqlExplicitLiteralCast node by matching its Expr as a compound and its Ident as an
 * atom, each with its own child matcher. Match returns one result and stops at the first failing
 * child. MultiMatchCompound yields every Expr/Ident combination, seeding the Ident matcher with
 * each Expr result. GenerateMatchinePattern writes the pattern with the same child order.
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Text;
using System.Collections.Generic;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class SqlExplicitLiteralCastMatcher : BaseTypeMatcher 
        {
            IMatcher ExprPropMatcher;
            /// <summary>
            /// This is used only through MatchAtom and MultiMatchAtom, because Ident is treated as
            /// an atom.
            /// </summary>
            IMatcher IdentPropMatcher;

            public SqlExplicitLiteralCastMatcher(IMatcher ExprPropMatcher, IMatcher IdentPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
                this.IdentPropMatcher = IdentPropMatcher;
            }

            /// <summary>
            /// An input of another type, null included, returns MatchResult.Fail at once.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult __MatchResult__;
                if(compound is SqlExplicitLiteralCast)
                {
                    SqlExplicitLiteralCast __Compound__ = (SqlExplicitLiteralCast)compound;
                        __MatchResult__ = new MatchResult(true);

                    IMatchResult __ChildMatchResult__;

                    // Expr is cast to ICompound so that it goes to MatchCompound, while Ident
                    // below is cast to Atom for MatchAtom.
                    __ChildMatchResult__ = ExprPropMatcher.MatchCompound((ICompound)__Compound__.Expr);
                    // A failed Expr returns its own result, and Ident is not examined.
                    if (!__ChildMatchResult__.Success)
                        return __ChildMatchResult__;
                    __MatchResult__ = __MatchResult__.Combine(__ChildMatchResult__);
                    __ChildMatchResult__ = IdentPropMatcher.MatchAtom((Atom)__Compound__.Ident);
                    if (!__ChildMatchResult__.Success)
                        return __ChildMatchResult__;
                    // Both child successes accumulate, in order, into the result that began as new
                    // MatchResult(true).
                    __MatchResult__ = __MatchResult__.Combine(__ChildMatchResult__);
                }
                else __MatchResult__ = MatchResult.Fail;
                return __MatchResult__;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult __MatchResult__ = currBs;

                if (compound is SqlExplicitLiteralCast)
                {
                    SqlExplicitLiteralCast __Compound__ = (SqlExplicitLiteralCast)compound;

                        // Nothing runs until enumeration, and a wrong node type yields no results.
                        foreach (var ExprPropMatchResult in ExprPropMatcher.MultiMatchCompound(__Compound__.Expr, __MatchResult__, ctxt))
                        {
                            __MatchResult__ = ExprPropMatchResult;
                            
                            // Each Ident alternative starts from the Expr result that led here.
                            // With 2 Expr results and 1 Ident result each, the caller gets 2
                            // yields.
                            foreach (var IdentPropMatchResult in IdentPropMatcher.MultiMatchAtom(__Compound__.Ident, __MatchResult__, ctxt))
                            {
                                __MatchResult__ = IdentPropMatchResult;
                                yield return __MatchResult__;
                            }
                        }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // For example, children writing A and B give (SqlExplicitLiteralCast _:
                // ((@`_.Expr` :A)&(@`_.Ident` :B))).
                builder.Append("("); //Open pattern
                    builder.Append("SqlExplicitLiteralCast _");

                    builder.Append(": (");                  //Open Child extractors
                    {
                        builder.Append("("); //Open pattern
                            builder.Append("@`_.Expr` :");
                        ExprPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")"); //Close pattern
                        
                        builder.Append("&");
                        builder.Append("("); //Open pattern
                            builder.Append("@`_.Ident` :");
                        IdentPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")"); //Close pattern
                    }
                    builder.Append(")");                    //Close Child extractors
                
                builder.Append(")"); //Close pattern
            }
        }
    }
}
