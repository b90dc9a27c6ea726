using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        /// <summary>
        /// Matches class OraHierAncestorExpression.
        /// </summary>
        public partial class OraHierAncestorExpressionMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Checks for all the matches between the compound provided and this matcher's
            /// structure, but only for sub AST trees, not for atom properties; all by using
            /// the context provided as a reference.
            /// </summary>
            /// <param name="compound">An ICompound node that represents the root of 
            ///     the sub AST tree against which we want to match this matcher's 
            ///     structure.</param>
            /// <param name="ctxt">The context to use as reference when searching for matches.
            /// </param>
            /// <returns>An IEnumerable of IMatchResults, which upon evaluation, returns 
            /// a new IMatchResult for each one of the different matches between the 
            /// compound provided and this matcher's structure.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Each nested loop receives the result built so far, so the bindings made for
                // MemberExpression are visible while Keyword and then Expr are matched. For
                // example, two alternatives for MemberExpression, one for Keyword and three for
                // Expr yield up to six results.
                IMatchResult matchResult = currBs;

                // A node of any other type yields an empty sequence rather than a failed result,
                // so a caller sees no match simply by getting nothing.
                if (compound is OraHierAncestorExpression)
                {
                    OraHierAncestorExpression typedCompound = (OraHierAncestorExpression)compound;
                    foreach (IMatchResult matchResult_MemberExpressionProp in 
                        this.MemberExpressionPropMatcher.MultiMatchCompound(
                            typedCompound.MemberExpression, matchResult, ctxt))
                    {
                      // Rebinding matchResult here makes the next nested matcher start from the
                      // bindings of this alternative; the inner loops therefore always extend the
                      // most recent outer alternative.
                      matchResult = matchResult_MemberExpressionProp;
                        // Keyword is an atom property, so it goes through MultiMatchAtom, while
                        // the other two properties are sub-trees and go through
                        // MultiMatchCompound.
                        foreach (IMatchResult matchResult_KeywordProp in 
                            this.KeywordPropMatcher.MultiMatchAtom(
                                typedCompound.Keyword, matchResult, ctxt))
                        {
                          matchResult = matchResult_KeywordProp;
                            // Expr is matched last, so each yielded result carries the bindings of
                            // all three properties of this node.
                            foreach (IMatchResult matchResult_ExprProp in 
                                this.ExprPropMatcher.MultiMatchCompound(
                                    typedCompound.Expr, matchResult, ctxt))
                            {
                              matchResult = matchResult_ExprProp;
                                // Results are produced lazily; nothing is matched until the caller
                                // enumerates, and stopping the enumeration early skips the
                                // remaining alternatives.
                                yield return matchResult;
                            }
                        }
                        
                    }
                    
                }
            }

            /// <summary>
            /// Contructs a string that semantically matches this matcher's structure,
            /// according to the syntax convention supported by the Matchine tool.
            /// </summary>
            /// <param name="builder">The builder whose already constructed contents 
            /// serve as reference to construct the string that works as this matcher's
            /// representation for the Matchine tool.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The pattern has the form (OraHierAncestorExpression _: ((@`_.MemberExpression`
                // :p1)&(@`_.Keyword` :p2)&(@`_.Expr` :p3))), where each p is the text written by
                // the matching sub-matcher; the parentheses opened here must stay balanced with
                // the closing ones at the end.
                builder.Append("(");
                builder.Append("OraHierAncestorExpression ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                // Each property is addressed through the node bound to the underscore, and the
                // sub-matcher writes its own pattern straight after the colon.
                builder.Append("@`_.MemberExpression` :");
                this.MemberExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The ampersand joins the property patterns, so all of them must hold for the node
                // to match.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closing parentheses pair with the opening ones at the start and after
                // the colon; removing either leaves the pattern unbalanced.
                builder.Append(")");
                builder.Append(")");
            }

        }
        /// <summary>
        /// Matches class OraHierLeadLagClause.
        /// </summary>
        public class OraHierLeadLagClauseMatcher : BaseTypeMatcher
        {

            private IMatcher MemberExpressionPropMatcher;

            private IMatcher OffSetExprPropMatcher;

            private OptionMatcher WithPropMatcher;

            /// <summary>
            /// The three sub-matchers are stored as given and used by every later match, so they
            /// must be set before Match or MultiMatchCompound is called.
            /// </summary>
            public OraHierLeadLagClauseMatcher(
                                IMatcher MemberExpressionPropMatcher,
                                IMatcher OffSetExprPropMatcher,
                                OptionMatcher WithPropMatcher)
            {
              this.MemberExpressionPropMatcher = MemberExpressionPropMatcher;
              this.OffSetExprPropMatcher = OffSetExprPropMatcher;
              this.WithPropMatcher = WithPropMatcher;
            }

            /// <summary>
            /// Checks if a compound structure matches this matcher's structure, but only for 
            /// sub AST trees, not for atom properties. If it matches the structure, it 
            /// returns a structurally typed IMatchResult that upon evaluation returns an 
            /// IMatchResult that retains the single match between the structures; otherwise 
            /// if it doesn't match the structure, it returns a weakly typed IMatchResult 
            /// that upon evaluation returns a failed IMatchResult.
            /// </summary>
            /// <param name="compound">An ICompound node that represents the root of 
            ///     the sub AST tree against which we want to match this matcher's 
            ///     structure.</param>
            /// <returns>It is an IMatchResult.</returns>
            /// <remarks>The IMatchResult returned holds information about the 
            /// element that was sent in as parameter.</remarks>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult overallMatchResult;

                // Only a node of the matched type can succeed; any other node, including one that
                // merely shares a base type, falls to the failed result at the end.
                if (compound is OraHierLeadLagClause)
                {
                    OraHierLeadLagClause typedCompound = 
                                            (OraHierLeadLagClause)compound;

                    // The overall result starts as an empty success and each property result is
                    // merged into it, so the final value carries the bindings of every property.
                    overallMatchResult = new MatchResult(true);

                    IMatchResult currMatchResult;
                    
                    currMatchResult = 
                        this.MemberExpressionPropMatcher.MatchCompound(
                                                typedCompound.MemberExpression);

                    // The first failing property ends the match at once and its own failed result
                    // is returned, so later properties are never checked.
                    if (!currMatchResult.Success)
                        return currMatchResult;
                    
                    else
                      overallMatchResult = overallMatchResult.Combine(currMatchResult);
                    
                    // OffSetExpr is checked only after MemberExpression has succeeded; the order
                    // matters only for which failure is reported.
                    currMatchResult = 
                        this.OffSetExprPropMatcher.MatchCompound(
                                                typedCompound.OffSetExpr);

                    if (!currMatchResult.Success)
                        return currMatchResult;
                    
                    else
                      overallMatchResult = overallMatchResult.Combine(currMatchResult);
                    
                    // The optional With property follows the same rule as in MultiMatchCompound:
                    // both present means the inner matcher decides, both absent counts as a
                    // success that adds nothing, and a mismatch in presence fails the whole match.
                    if (typedCompound.With.HasValue && this.WithPropMatcher.Specified)
                        currMatchResult = 
                            this.WithPropMatcher.Matcher.MatchCompound(typedCompound.With.Value);
                    
                    else if (!typedCompound.With.HasValue && !this.WithPropMatcher.Specified)
                        currMatchResult = new MatchResult(true);
                    
                    else
                        currMatchResult = MatchResult.Fail;

                    if (!currMatchResult.Success)
                        return currMatchResult;
                    
                    else
                      overallMatchResult = overallMatchResult.Combine(currMatchResult);
                    
                }

                else
                {
                    overallMatchResult = MatchResult.Fail;
                }

                return overallMatchResult;
            }

            /// <summary>
            /// Checks for all the matches between the compound provided and this matcher's
            /// structure, but only for sub AST trees, not for atom properties; all by using
            /// the context provided as a reference.
            /// </summary>
            /// <param name="compound">An ICompound node that represents the root of 
            ///     the sub AST tree against which we want to match this matcher's 
            ///     structure.</param>
            /// <param name="ctxt">The context to use as reference when searching for matches.
            /// </param>
            /// <returns>An IEnumerable of IMatchResults, which upon evaluation, returns 
            /// a new IMatchResult for each one of the different matches between the 
            /// compound provided and this matcher's structure.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Every alternative of MemberExpression is combined with every alternative of
                // OffSetExpr and then with the With alternatives, so the count of results is the
                // product of the counts of each part.
                IMatchResult matchResult = currBs;

                if (compound is OraHierLeadLagClause)
                {
                    OraHierLeadLagClause typedCompound = (OraHierLeadLagClause)compound;
                    foreach (IMatchResult matchResult_MemberExpressionProp in 
                        this.MemberExpressionPropMatcher.MultiMatchCompound(
                            typedCompound.MemberExpression, matchResult, ctxt))
                    {
                      // Each alternative becomes the starting point for the OffSetExpr matcher, so
                      // its bindings flow into the deeper properties.
                      matchResult = matchResult_MemberExpressionProp;
                        foreach (IMatchResult matchResult_OffSetExprProp in 
                            this.OffSetExprPropMatcher.MultiMatchCompound(
                                typedCompound.OffSetExpr, matchResult, ctxt))
                        {
                          matchResult = matchResult_OffSetExprProp;
                            IEnumerable<IMatchResult> list_WithPropMatchResult;
                
                            // The With property is optional, so it is matched in three cases: both
                            // the node value and the sub-pattern present, so the inner matcher
                            // enumerates the alternatives; both absent, so the current result
                            // passes through unchanged as a single alternative; or exactly one
                            // present, which can never match.
                            if (typedCompound.With.HasValue && this.WithPropMatcher.Specified)
                                list_WithPropMatchResult = 
                                    this.WithPropMatcher.Matcher
                                          .MultiMatchCompound(typedCompound.With.Value,
                                                              matchResult,
                                                              ctxt);
                
                            else if (!typedCompound.With.HasValue && !this.WithPropMatcher.Specified)
                                list_WithPropMatchResult = 
                                            MatchResult.SingleElementSequence(matchResult);
                
                            else
                                yield break;
                
                            // Every With alternative yields one complete match of the whole
                            // clause.
                            foreach (IMatchResult matchResult_WithProp in 
                                     list_WithPropMatchResult)
                            {
                              matchResult = matchResult_WithProp;
                                yield return matchResult;
                            }
                        }
                        
                    }
                    
                }
            }

            /// <summary>
            /// Contructs a string that semantically matches this matcher's structure,
            /// according to the syntax convention supported by the Matchine tool.
            /// </summary>
            /// <param name="builder">The builder whose already constructed contents 
            /// serve as reference to construct the string that works as this matcher's
            /// representation for the Matchine tool.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The pattern has the form (OraHierLeadLagClause _: ((@`_.MemberExpression`
                // :p1)&(@`_.OffSetExpr` :p2)&(@`_.With` :p3))); the optional With part is written
                // by the OptionMatcher itself.
                builder.Append("(");
                builder.Append("OraHierLeadLagClause ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.MemberExpression` :");
                this.MemberExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OffSetExpr` :");
                this.OffSetExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.With` :");
                // The OptionMatcher writes its own text for the optional property, whether or not
                // a pattern was specified for it.
                this.WithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }
        /// <summary>
        /// Matches class OraHierLeadLagExpression.
        /// </summary>
        public class OraHierLeadLagExpressionMatcher : BaseTypeMatcher
        {

            private IMatcher LeadOrLagPropMatcher;

            private IMatcher ClausePropMatcher;

            /// <summary>
            /// Both sub-matchers are stored as given and reused by every match.
            /// </summary>
            public OraHierLeadLagExpressionMatcher(
                                IMatcher LeadOrLagPropMatcher,
                                IMatcher ClausePropMatcher)
            {
              this.LeadOrLagPropMatcher = LeadOrLagPropMatcher;
              this.ClausePropMatcher = ClausePropMatcher;
            }

            /// <summary>
            /// Checks if a compound structure matches this matcher's structure, but only for 
            /// sub AST trees, not for atom properties. If it matches the structure, it 
            /// returns a structurally typed IMatchResult that upon evaluation returns an 
            /// IMatchResult that retains the single match between the structures; otherwise 
            /// if it doesn't match the structure, it returns a weakly typed IMatchResult 
            /// that upon evaluation returns a failed IMatchResult.
            /// </summary>
            /// <param name="compound">An ICompound node that represents the root of 
            ///     the sub AST tree against which we want to match this matcher's 
            ///     structure.</param>
            /// <returns>It is an IMatchResult.</returns>
            /// <remarks>The IMatchResult returned holds information about the 
            /// element that was sent in as parameter.</remarks>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult overallMatchResult;

                if (compound is OraHierLeadLagExpression)
                {
                    OraHierLeadLagExpression typedCompound = 
                                            (OraHierLeadLagExpression)compound;

                    // The overall result starts as an empty success so each property result can be
                    // merged into it.
                    overallMatchResult = new MatchResult(true);
                    IMatchResult currMatchResult;
                    
                    // LeadOrLag is an atom property, so MatchAtom is used rather than
                    // MatchCompound.
                    currMatchResult = 
                        this.LeadOrLagPropMatcher.MatchAtom(typedCompound.LeadOrLag);
                    
                    // A failed LeadOrLag ends the match before Clause is examined, and that failed
                    // result is what the caller sees.
                    if (!currMatchResult.Success)
                        return currMatchResult;
                    
                    else
                      overallMatchResult = overallMatchResult.Combine(currMatchResult);
                    
                    // Clause is checked only when LeadOrLag has matched.
                    currMatchResult = 
                        this.ClausePropMatcher.MatchCompound(typedCompound.Clause);
                    
                    if (!currMatchResult.Success)
                        return currMatchResult;
                    
                    else
                      overallMatchResult = overallMatchResult.Combine(currMatchResult);
                    
                }

                else
                {
                    overallMatchResult = MatchResult.Fail;
                }

                return overallMatchResult;
            }

            /// <summary>
            /// Checks for all the matches between the compound provided and this matcher's
            /// structure, but only for sub AST trees, not for atom properties; all by using
            /// the context provided as a reference.
            /// </summary>
            /// <param name="compound">An ICompound node that represents the root of 
            ///     the sub AST tree against which we want to match this matcher's 
            ///     structure.</param>
            /// <param name="ctxt">The context to use as reference when searching for matches.
            /// </param>
            /// <returns>An IEnumerable of IMatchResults, which upon evaluation, returns 
            /// a new IMatchResult for each one of the different matches between the 
            /// compound provided and this matcher's structure.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult matchResult = currBs;

                if (compound is OraHierLeadLagExpression)
                {
                    OraHierLeadLagExpression typedCompound = (OraHierLeadLagExpression)compound;
                    // Each LeadOrLag alternative is paired with every Clause alternative, so for
                    // example two and three alternatives give six results.
                    foreach (IMatchResult matchResult_LeadOrLagProp in 
                        this.LeadOrLagPropMatcher.MultiMatchAtom(
                            typedCompound.LeadOrLag, matchResult, ctxt))
                    {
                      // The Clause matcher starts from the bindings of the current LeadOrLag
                      // alternative.
                      matchResult = matchResult_LeadOrLagProp;
                        foreach (IMatchResult matchResult_ClauseProp in 
                            this.ClausePropMatcher.MultiMatchCompound(
                                typedCompound.Clause, matchResult, ctxt))
                        {
                          matchResult = matchResult_ClauseProp;
                            yield return matchResult;
                        }
                        
                    }
                    
                }
            }

            /// <summary>
            /// Contructs a string that semantically matches this matcher's structure,
            /// according to the syntax convention supported by the Matchine tool.
            /// </summary>
            /// <param name="builder">The builder whose already constructed contents 
            /// serve as reference to construct the string that works as this matcher's
            /// representation for the Matchine tool.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The pattern has the form (OraHierLeadLagExpression _: ((@`_.LeadOrLag`
                // :p1)&(@`_.Clause` :p2))).
                builder.Append("(");
                builder.Append("OraHierLeadLagExpression ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LeadOrLag` :");
                this.LeadOrLagPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Clause` :");
                this.ClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }
        /// <summary>
        /// Matches class OraHierParentExpression.
        /// </summary>
        public class OraHierParentExpressionMatcher : BaseTypeMatcher
        {

            private IMatcher MemberExpressionPropMatcher;

            public OraHierParentExpressionMatcher(
                                IMatcher MemberExpressionPropMatcher)
            {
              this.MemberExpressionPropMatcher = MemberExpressionPropMatcher;
            }

            /// <summary>
            /// Checks if a compound structure matches this matcher's structure, but only for 
            /// sub AST trees, not for atom properties. If it matches the structure, it 
            /// returns a structurally typed IMatchResult that upon evaluation returns an 
            /// IMatchResult that retains the single match between the structures; otherwise 
            /// if it doesn't match the structure, it returns a weakly typed IMatchResult 
            /// that upon evaluation returns a failed IMatchResult.
            /// </summary>
            /// <param name="compound">An ICompound node that represents the root of 
            ///     the sub AST tree against which we want to match this matcher's 
            ///     structure.</param>
            /// <returns>It is an IMatchResult.</returns>
            /// <remarks>The IMatchResult returned holds information about the 
            /// element that was sent in as parameter.</remarks>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult overallMatchResult;

                // A node of another type fails at once without calling the sub-matcher.
                if (compound is OraHierParentExpression)
                {
                    OraHierParentExpression typedCompound = 
                                            (OraHierParentExpression)compound;

                    overallMatchResult = new MatchResult(true);
                    IMatchResult currMatchResult;
                    
                    // The only property decides the match; its failed result is returned as it
                    // stands.
                    currMatchResult = 
                        this.MemberExpressionPropMatcher.MatchCompound(
                                                typedCompound.MemberExpression);
                    
                    if (!currMatchResult.Success)
                        return currMatchResult;
                    
                    else
                      overallMatchResult = overallMatchResult.Combine(currMatchResult);
                    
                }

                else
                {
                    overallMatchResult = MatchResult.Fail;
                }

                return overallMatchResult;
            }

            /// <summary>
            /// Checks for all the matches between the compound provided and this matcher's
            /// structure, but only for sub AST trees, not for atom properties; all by using
            /// the context provided as a reference.
            /// </summary>
            /// <param name="compound">An ICompound node that represents the root of 
            ///     the sub AST tree against which we want to match this matcher's 
            ///     structure.</param>
            /// <param name="ctxt">The context to use as reference when searching for matches.
            /// </param>
            /// <returns>An IEnumerable of IMatchResults, which upon evaluation, returns 
            /// a new IMatchResult for each one of the different matches between the 
            /// compound provided and this matcher's structure.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult matchResult = currBs;

                if (compound is OraHierParentExpression)
                {
                    OraHierParentExpression typedCompound = (OraHierParentExpression)compound;
                    // The result count equals the number of MemberExpression alternatives, and
                    // none when the node has another type.
                    foreach (IMatchResult matchResult_MemberExpressionProp in 
                        this.MemberExpressionPropMatcher.MultiMatchCompound(
                            typedCompound.MemberExpression, matchResult, ctxt))
                    {
                      matchResult = matchResult_MemberExpressionProp;
                        yield return matchResult;
                    }
                    
                }
            }

            /// <summary>
            /// Contructs a string that semantically matches this matcher's structure,
            /// according to the syntax convention supported by the Matchine tool.
            /// </summary>
            /// <param name="builder">The builder whose already constructed contents 
            /// serve as reference to construct the string that works as this matcher's
            /// representation for the Matchine tool.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The pattern has the form (OraHierParentExpression _: ((@`_.MemberExpression`
                // :p))).
                builder.Append("(");
                builder.Append("OraHierParentExpression ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.MemberExpression` :");
                this.MemberExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }
        /// <summary>
        /// Matches class OraMemberExpressionAll.
        /// </summary>
        public class OraMemberExpressionAllMatcher : BaseTypeMatcher
        {

            public OraMemberExpressionAllMatcher()
            {
            }

            /// <summary>
            /// Checks if a compound structure matches this matcher's structure, but only for 
            /// sub AST trees, not for atom properties. If it matches the structure, it 
            /// returns a structurally typed IMatchResult that upon evaluation returns an 
            /// IMatchResult that retains the single match between the structures; otherwise 
            /// if it doesn't match the structure, it returns a weakly typed IMatchResult 
            /// that upon evaluation returns a failed IMatchResult.
            /// </summary>
            /// <param name="compound">An ICompound node that represents the root of 
            ///     the sub AST tree against which we want to match this matcher's 
            ///     structure.</param>
            /// <returns>It is an IMatchResult.</returns>
            /// <remarks>The IMatchResult returned holds information about the 
            /// element that was sent in as parameter.</remarks>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult overallMatchResult;

                // Only the node type is checked, so every node of this type matches.
                if (compound is OraMemberExpressionAll)
                {
                    OraMemberExpressionAll typedCompound = 
                                            (OraMemberExpressionAll)compound;

                    // The success carries no bindings, since no property is inspected.
                    overallMatchResult = new MatchResult(true);
                }

                else
                {
                    overallMatchResult = MatchResult.Fail;
                }

                return overallMatchResult;
            }

            /// <summary>
            /// Checks for all the matches between the compound provided and this matcher's
            /// structure, but only for sub AST trees, not for atom properties; all by using
            /// the context provided as a reference.
            /// </summary>
            /// <param name="compound">An ICompound node that represents the root of 
            ///     the sub AST tree against which we want to match this matcher's 
            ///     structure.</param>
            /// <param name="ctxt">The context to use as reference when searching for matches.
            /// </param>
            /// <returns>An IEnumerable of IMatchResults, which upon evaluation, returns 
            /// a new IMatchResult for each one of the different matches between the 
            /// compound provided and this matcher's structure.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult matchResult = currBs;

                // At most one result is produced, the incoming result unchanged; any other node
                // type yields an empty sequence.
                if (compound is OraMemberExpressionAll)
                {
                    OraMemberExpressionAll typedCompound = (OraMemberExpressionAll)compound;
                    yield return matchResult;
                    
                }
            }

            /// <summary>
            /// Contructs a string that semantically matches this matcher's structure,
            /// according to the syntax convention supported by the Matchine tool.
            /// </summary>
            /// <param name="builder">The builder whose already constructed contents 
            /// serve as reference to construct the string that works as this matcher's
            /// representation for the Matchine tool.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With no properties, the pattern is just the type and the underscore binder, with
                // no property list.
                builder.Append("(");
                builder.Append("OraMemberExpressionAll ");
                builder.Append("_");
                builder.Append(")");
            }

        }
        /// <summary>
        /// Matches class OraMemberExpressionExpr.
        /// </summary>
        public class OraMemberExpressionExprMatcher : BaseTypeMatcher
        {

            private IMatcher LevelRefPropMatcher;

            private IMatcher ExprPropMatcher;

            public OraMemberExpressionExprMatcher(
                                IMatcher LevelRefPropMatcher,
                                IMatcher ExprPropMatcher)
            {
              this.LevelRefPropMatcher = LevelRefPropMatcher;
              this.ExprPropMatcher = ExprPropMatcher;
            }

            /// <summary>
            /// Checks if a compound structure matches this matcher's structure, but only for 
            /// sub AST trees, not for atom properties. If it matches the structure, it 
            /// returns a structurally typed IMatchResult that upon evaluation returns an 
            /// IMatchResult that retains the single match between the structures; otherwise 
            /// if it doesn't match the structure, it returns a weakly typed IMatchResult 
            /// that upon evaluation returns a failed IMatchResult.
            /// </summary>
            /// <param name="compound">An ICompound node that represents the root of 
            ///     the sub AST tree against which we want to match this matcher's 
            ///     structure.</param>
            /// <returns>It is an IMatchResult.</returns>
            /// <remarks>The IMatchResult returned holds information about the 
            /// element that was sent in as parameter.</remarks>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult overallMatchResult;

                if (compound is OraMemberExpressionExpr)
                {
                    OraMemberExpressionExpr typedCompound = 
                                            (OraMemberExpressionExpr)compound;

                    overallMatchResult = new MatchResult(true);
                    IMatchResult currMatchResult;
                    
                    // LevelRef is checked first and a failure there is returned without checking
                    // Expr.
                    currMatchResult = 
                        this.LevelRefPropMatcher.MatchCompound(typedCompound.LevelRef);
                    
                    if (!currMatchResult.Success)
                        return currMatchResult;
                    
                    else
                      overallMatchResult = overallMatchResult.Combine(currMatchResult);
                    
                    currMatchResult = 
                        this.ExprPropMatcher.MatchCompound(typedCompound.Expr);
                    
                    // Expr is reached only after LevelRef has succeeded.
                    if (!currMatchResult.Success)
                        return currMatchResult;
                    
                    else
                      overallMatchResult = overallMatchResult.Combine(currMatchResult);
                    
                }

                else
                {
                    overallMatchResult = MatchResult.Fail;
                }

                return overallMatchResult;
            }

            /// <summary>
            /// Checks for all the matches between the compound provided and this matcher's
            /// structure, but only for sub AST trees, not for atom properties; all by using
            /// the context provided as a reference.
            /// </summary>
            /// <param name="compound">An ICompound node that represents the root of 
            ///     the sub AST tree against which we want to match this matcher's 
            ///     structure.</param>
            /// <param name="ctxt">The context to use as reference when searching for matches.
            /// </param>
            /// <returns>An IEnumerable of IMatchResults, which upon evaluation, returns 
            /// a new IMatchResult for each one of the different matches between the 
            /// compound provided and this matcher's structure.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult matchResult = currBs;

                if (compound is OraMemberExpressionExpr)
                {
                    OraMemberExpressionExpr typedCompound = (OraMemberExpressionExpr)compound;
                    // Each LevelRef alternative is paired with every Expr alternative.
                    foreach (IMatchResult matchResult_LevelRefProp in 
                        this.LevelRefPropMatcher.MultiMatchCompound(
                            typedCompound.LevelRef, matchResult, ctxt))
                    {
                      // The Expr matcher starts from the bindings of the current LevelRef
                      // alternative.
                      matchResult = matchResult_LevelRefProp;
                        foreach (IMatchResult matchResult_ExprProp in 
                            this.ExprPropMatcher.MultiMatchCompound(
                                typedCompound.Expr, matchResult, ctxt))
                        {
                          matchResult = matchResult_ExprProp;
                            yield return matchResult;
                        }
                        
                    }
                    
                }
            }

            /// <summary>
            /// Contructs a string that semantically matches this matcher's structure,
            /// according to the syntax convention supported by the Matchine tool.
            /// </summary>
            /// <param name="builder">The builder whose already constructed contents 
            /// serve as reference to construct the string that works as this matcher's
            /// representation for the Matchine tool.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The pattern has the form (OraMemberExpressionExpr _: ((@`_.LevelRef`
                // :p1)&(@`_.Expr` :p2))).
                builder.Append("(");
                builder.Append("OraMemberExpressionExpr ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LevelRef` :");
                this.LevelRefPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }
        /// <summary>
        /// Matches class OraMemberExpressionHier.
        /// </summary>
        public class OraMemberExpressionHierMatcher : BaseTypeMatcher
        {

            private IMatcher HierNavigationPropMatcher;

            public OraMemberExpressionHierMatcher(
                                IMatcher HierNavigationPropMatcher)
            {
              this.HierNavigationPropMatcher = HierNavigationPropMatcher;
            }

            /// <summary>
            /// Checks if a compound structure matches this matcher's structure, but only for 
            /// sub AST trees, not for atom properties. If it matches the structure, it 
            /// returns a structurally typed IMatchResult that upon evaluation returns an 
            /// IMatchResult that retains the single match between the structures; otherwise 
            /// if it doesn't match the structure, it returns a weakly typed IMatchResult 
            /// that upon evaluation returns a failed IMatchResult.
            /// </summary>
            /// <param name="compound">An ICompound node that represents the root of 
            ///     the sub AST tree against which we want to match this matcher's 
            ///     structure.</param>
            /// <returns>It is an IMatchResult.</returns>
            /// <remarks>The IMatchResult returned holds information about the 
            /// element that was sent in as parameter.</remarks>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult overallMatchResult;

                if (compound is OraMemberExpressionHier)
                {
                    OraMemberExpressionHier typedCompound = 
                                            (OraMemberExpressionHier)compound;

                    overallMatchResult = new MatchResult(true);
                    IMatchResult currMatchResult;
                    
                    // The only property decides the match; its failed result is returned
                    // unchanged.
                    currMatchResult = 
                        this.HierNavigationPropMatcher.MatchCompound(
                                                typedCompound.HierNavigation);
                    
                    if (!currMatchResult.Success)
                        return currMatchResult;
                    
                    else
                      overallMatchResult = overallMatchResult.Combine(currMatchResult);
                    
                }

                else
                {
                    overallMatchResult = MatchResult.Fail;
                }

                return overallMatchResult;
            }

            /// <summary>
            /// Checks for all the matches between the compound provided and this matcher's
            /// structure, but only for sub AST trees, not for atom properties; all by using
            /// the context provided as a reference.
            /// </summary>
            /// <param name="compound">An ICompound node that represents the root of 
            ///     the sub AST tree against which we want to match this matcher's 
            ///     structure.</param>
            /// <param name="ctxt">The context to use as reference when searching for matches.
            /// </param>
            /// <returns>An IEnumerable of IMatchResults, which upon evaluation, returns 
            /// a new IMatchResult for each one of the different matches between the 
            /// compound provided and this matcher's structure.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult matchResult = currBs;

                if (compound is OraMemberExpressionHier)
                {
                    OraMemberExpressionHier typedCompound = (OraMemberExpressionHier)compound;
                    // The result count equals the number of HierNavigation alternatives.
                    foreach (IMatchResult matchResult_HierNavigationProp in 
                        this.HierNavigationPropMatcher.MultiMatchCompound(
                            typedCompound.HierNavigation, matchResult, ctxt))
                    {
                      matchResult = matchResult_HierNavigationProp;
                        yield return matchResult;
                    }
                    
                }
            }

            /// <summary>
            /// Contructs a string that semantically matches this matcher's structure,
            /// according to the syntax convention supported by the Matchine tool.
            /// </summary>
            /// <param name="builder">The builder whose already constructed contents 
            /// serve as reference to construct the string that works as this matcher's
            /// representation for the Matchine tool.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The pattern has the form (OraMemberExpressionHier _: ((@`_.HierNavigation`
                // :p))).
                builder.Append("(");
                builder.Append("OraMemberExpressionHier ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.HierNavigation` :");
                this.HierNavigationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }
        /// <summary>
        /// Matches class OraMemberExpressionMember.
        /// </summary>
        public class OraMemberExpressionMemberMatcher : BaseTypeMatcher
        {

            private IMatcher CurrentMemberPropMatcher;

            public OraMemberExpressionMemberMatcher(
                                IMatcher CurrentMemberPropMatcher)
            {
              this.CurrentMemberPropMatcher = CurrentMemberPropMatcher;
            }

            /// <summary>
            /// Checks if a compound structure matches this matcher's structure, but only for 
            /// sub AST trees, not for atom properties. If it matches the structure, it 
            /// returns a structurally typed IMatchResult that upon evaluation returns an 
            /// IMatchResult that retains the single match between the structures; otherwise 
            /// if it doesn't match the structure, it returns a weakly typed IMatchResult 
            /// that upon evaluation returns a failed IMatchResult.
            /// </summary>
            /// <param name="compound">An ICompound node that represents the root of 
            ///     the sub AST tree against which we want to match this matcher's 
            ///     structure.</param>
            /// <returns>It is an IMatchResult.</returns>
            /// <remarks>The IMatchResult returned holds information about the 
            /// element that was sent in as parameter.</remarks>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult overallMatchResult;

                if (compound is OraMemberExpressionMember)
                {
                    OraMemberExpressionMember typedCompound = 
                                            (OraMemberExpressionMember)compound;

                    overallMatchResult = new MatchResult(true);
                    IMatchResult currMatchResult;
                    
                    // The only property decides the match; its failed result is returned
                    // unchanged.
                    currMatchResult = 
                        this.CurrentMemberPropMatcher.MatchCompound(
                                                typedCompound.CurrentMember);
                    
                    if (!currMatchResult.Success)
                        return currMatchResult;
                    
                    else
                      overallMatchResult = overallMatchResult.Combine(currMatchResult);
                    
                }

                else
                {
                    overallMatchResult = MatchResult.Fail;
                }

                return overallMatchResult;
            }

            /// <summary>
            /// Checks for all the matches between the compound provided and this matcher's
            /// structure, but only for sub AST trees, not for atom properties; all by using
            /// the context provided as a reference.
            /// </summary>
            /// <param name="compound">An ICompound node that represents the root of 
            ///     the sub AST tree against which we want to match this matcher's 
            ///     structure.</param>
            /// <param name="ctxt">The context to use as reference when searching for matches.
            /// </param>
            /// <returns>An IEnumerable of IMatchResults, which upon evaluation, returns 
            /// a new IMatchResult for each one of the different matches between the 
            /// compound provided and this matcher's structure.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult matchResult = currBs;

                if (compound is OraMemberExpressionMember)
                {
                    OraMemberExpressionMember typedCompound = (OraMemberExpressionMember)compound;
                    // The result count equals the number of CurrentMember alternatives.
                    foreach (IMatchResult matchResult_CurrentMemberProp in 
                        this.CurrentMemberPropMatcher.MultiMatchCompound(
                            typedCompound.CurrentMember, matchResult, ctxt))
                    {
                      matchResult = matchResult_CurrentMemberProp;
                        yield return matchResult;
                    }
                    
                }
            }

            /// <summary>
            /// Contructs a string that semantically matches this matcher's structure,
            /// according to the syntax convention supported by the Matchine tool.
            /// </summary>
            /// <param name="builder">The builder whose already constructed contents 
            /// serve as reference to construct the string that works as this matcher's
            /// representation for the Matchine tool.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The pattern has the form (OraMemberExpressionMember _: ((@`_.CurrentMember`
                // :p))).
                builder.Append("(");
                builder.Append("OraMemberExpressionMember ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CurrentMember` :");
                this.CurrentMemberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }
        /// <summary>
        /// Matches class OraMemberExpressionNull.
        /// </summary>
        public class OraMemberExpressionNullMatcher : BaseTypeMatcher
        {

            public OraMemberExpressionNullMatcher()
            {
            }

            /// <summary>
            /// Checks if a compound structure matches this matcher's structure, but only for 
            /// sub AST trees, not for atom properties. If it matches the structure, it 
            /// returns a structurally typed IMatchResult that upon evaluation returns an 
            /// IMatchResult that retains the single match between the structures; otherwise 
            /// if it doesn't match the structure, it returns a weakly typed IMatchResult 
            /// that upon evaluation returns a failed IMatchResult.
            /// </summary>
            /// <param name="compound">An ICompound node that represents the root of 
            ///     the sub AST tree against which we want to match this matcher's 
            ///     structure.</param>
            /// <returns>It is an IMatchResult.</returns>
            /// <remarks>The IMatchResult returned holds information about the 
            /// element that was sent in as parameter.</remarks>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult overallMatchResult;

                // Every node of this type matches, with a success that carries no bindings.
                if (compound is OraMemberExpressionNull)
                {
                    OraMemberExpressionNull typedCompound = 
                                            (OraMemberExpressionNull)compound;

                    overallMatchResult = new MatchResult(true);
                }

                else
                {
                    overallMatchResult = MatchResult.Fail;
                }

                return overallMatchResult;
            }

            /// <summary>
            /// Checks for all the matches between the compound provided and this matcher's
            /// structure, but only for sub AST trees, not for atom properties; all by using
            /// the context provided as a reference.
            /// </summary>
            /// <param name="compound">An ICompound node that represents the root of 
            ///     the sub AST tree against which we want to match this matcher's 
            ///     structure.</param>
            /// <param name="ctxt">The context to use as reference when searching for matches.
            /// </param>
            /// <returns>An IEnumerable of IMatchResults, which upon evaluation, returns 
            /// a new IMatchResult for each one of the different matches between the 
            /// compound provided and this matcher's structure.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult matchResult = currBs;

                // At most one result is produced, the incoming result unchanged.
                if (compound is OraMemberExpressionNull)
                {
                    OraMemberExpressionNull typedCompound = (OraMemberExpressionNull)compound;
                    yield return matchResult;
                    
                }
            }

            /// <summary>
            /// Contructs a string that semantically matches this matcher's structure,
            /// according to the syntax convention supported by the Matchine tool.
            /// </summary>
            /// <param name="builder">The builder whose already constructed contents 
            /// serve as reference to construct the string that works as this matcher's
            /// representation for the Matchine tool.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With no properties, the pattern is only the type and the underscore binder.
                builder.Append("(");
                builder.Append("OraMemberExpressionNull ");
                builder.Append("_");
                builder.Append(")");
            }

        }
        /// <summary>
        /// Matches class OraShareClauseRefLevel.
        /// </summary>
        public class OraShareClauseRefLevelMatcher : BaseTypeMatcher
        {

            private IMatcher LevelRefPropMatcher;

            public OraShareClauseRefLevelMatcher(
                                IMatcher LevelRefPropMatcher)
            {
              this.LevelRefPropMatcher = LevelRefPropMatcher;
            }

            /// <summary>
            /// Checks if a compound structure matches this matcher's structure, but only for 
            /// sub AST trees, not for atom properties. If it matches the structure, it 
            /// returns a structurally typed IMatchResult that upon evaluation returns an 
            /// IMatchResult that retains the single match between the structures; otherwise 
            /// if it doesn't match the structure, it returns a weakly typed IMatchResult 
            /// that upon evaluation returns a failed IMatchResult.
            /// </summary>
            /// <param name="compound">An ICompound node that represents the root of 
            ///     the sub AST tree against which we want to match this matcher's 
            ///     structure.</param>
            /// <returns>It is an IMatchResult.</returns>
            /// <remarks>The IMatchResult returned holds information about the 
            /// element that was sent in as parameter.</remarks>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult overallMatchResult;

                if (compound is OraShareClauseRefLevel)
                {
                    OraShareClauseRefLevel typedCompound = 
                                            (OraShareClauseRefLevel)compound;

                    overallMatchResult = new MatchResult(true);
                    IMatchResult currMatchResult;
                    
                    // The only property decides the match; its failed result is returned
                    // unchanged.
                    currMatchResult = 
                        this.LevelRefPropMatcher.MatchCompound(typedCompound.LevelRef);
                    
                    if (!currMatchResult.Success)
                        return currMatchResult;
                    
                    else
                      overallMatchResult = overallMatchResult.Combine(currMatchResult);
                    
                }

                else
                {
                    overallMatchResult = MatchResult.Fail;
                }

                return overallMatchResult;
            }

            /// <summary>
            /// Checks for all the matches between the compound provided and this matcher's
            /// structure, but only for sub AST trees, not for atom properties; all by using
            /// the context provided as a reference.
            /// </summary>
            /// <param name="compound">An ICompound node that represents the root of 
            ///     the sub AST tree against which we want to match this matcher's 
            ///     structure.</param>
            /// <param name="ctxt">The context to use as reference when searching for matches.
            /// </param>
            /// <returns>An IEnumerable of IMatchResults, which upon evaluation, returns 
            /// a new IMatchResult for each one of the different matches between the 
            /// compound provided and this matcher's structure.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult matchResult = currBs;

                if (compound is OraShareClauseRefLevel)
                {
                    OraShareClauseRefLevel typedCompound = (OraShareClauseRefLevel)compound;
                    // The result count equals the number of LevelRef alternatives.
                    foreach (IMatchResult matchResult_LevelRefProp in 
                        this.LevelRefPropMatcher.MultiMatchCompound(
                            typedCompound.LevelRef, matchResult, ctxt))
                    {
                      matchResult = matchResult_LevelRefProp;
                        yield return matchResult;
                    }
                    
                }
            }

            /// <summary>
            /// Contructs a string that semantically matches this matcher's structure,
            /// according to the syntax convention supported by the Matchine tool.
            /// </summary>
            /// <param name="builder">The builder whose already constructed contents 
            /// serve as reference to construct the string that works as this matcher's
            /// representation for the Matchine tool.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The pattern has the form (OraShareClauseRefLevel _: ((@`_.LevelRef` :p))).
                builder.Append("(");
                builder.Append("OraShareClauseRefLevel ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LevelRef` :");
                this.LevelRefPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }
        /// <summary>
        /// Matches class OraShareClauseRefMember.
        /// </summary>
        public class OraShareClauseRefMemberMatcher : BaseTypeMatcher
        {

            private IMatcher MemberExprPropMatcher;

            public OraShareClauseRefMemberMatcher(
                                IMatcher MemberExprPropMatcher)
            {
              this.MemberExprPropMatcher = MemberExprPropMatcher;
            }

            /// <summary>
            /// Checks if a compound structure matches this matcher's structure, but only for 
            /// sub AST trees, not for atom properties. If it matches the structure, it 
            /// returns a structurally typed IMatchResult that upon evaluation returns an 
            /// IMatchResult that retains the single match between the structures; otherwise 
            /// if it doesn't match the structure, it returns a weakly typed IMatchResult 
            /// that upon evaluation returns a failed IMatchResult.
            /// </summary>
            /// <param name="compound">An ICompound node that represents the root of 
            ///     the sub AST tree against which we want to match this matcher's 
            ///     structure.</param>
            /// <returns>It is an IMatchResult.</returns>
            /// <remarks>The IMatchResult returned holds information about the 
            /// element that was sent in as parameter.</remarks>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult overallMatchResult;

                if (compound is OraShareClauseRefMember)
                {
                    OraShareClauseRefMember typedCompound = 
                                            (OraShareClauseRefMember)compound;

                    overallMatchResult = new MatchResult(true);
                    IMatchResult currMatchResult;
                    
                    // The only property decides the match; its failed result is returned
                    // unchanged.
                    currMatchResult = 
                        this.MemberExprPropMatcher.MatchCompound(typedCompound.MemberExpr);
                    
                    if (!currMatchResult.Success)
                        return currMatchResult;
                    
                    else
                      overallMatchResult = overallMatchResult.Combine(currMatchResult);
                    
                }

                else
                {
                    overallMatchResult = MatchResult.Fail;
                }

                return overallMatchResult;
            }

            /// <summary>
            /// Checks for all the matches between the compound provided and this matcher's
            /// structure, but only for sub AST trees, not for atom properties; all by using
            /// the context provided as a reference.
            /// </summary>
            /// <param name="compound">An ICompound node that represents the root of 
            ///     the sub AST tree against which we want to match this matcher's 
            ///     structure.</param>
            /// <param name="ctxt">The context to use as reference when searching for matches.
            /// </param>
            /// <returns>An IEnumerable of IMatchResults, which upon evaluation, returns 
            /// a new IMatchResult for each one of the different matches between the 
            /// compound provided and this matcher's structure.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult matchResult = currBs;

                if (compound is OraShareClauseRefMember)
                {
                    OraShareClauseRefMember typedCompound = (OraShareClauseRefMember)compound;
                    // The result count equals the number of MemberExpr alternatives.
                    foreach (IMatchResult matchResult_MemberExprProp in 
                        this.MemberExprPropMatcher.MultiMatchCompound(
                            typedCompound.MemberExpr, matchResult, ctxt))
                    {
                      matchResult = matchResult_MemberExprProp;
                        yield return matchResult;
                    }
                    
                }
            }

            /// <summary>
            /// Contructs a string that semantically matches this matcher's structure,
            /// according to the syntax convention supported by the Matchine tool.
            /// </summary>
            /// <param name="builder">The builder whose already constructed contents 
            /// serve as reference to construct the string that works as this matcher's
            /// representation for the Matchine tool.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The pattern has the form (OraShareClauseRefMember _: ((@`_.MemberExpr` :p))).
                builder.Append("(");
                builder.Append("OraShareClauseRefMember ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.MemberExpr` :");
                this.MemberExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }
        /// <summary>
        /// Matches class OraShareClauseRefParent.
        /// </summary>
        public class OraShareClauseRefParentMatcher : BaseTypeMatcher
        {

            public OraShareClauseRefParentMatcher()
            {
            }

            /// <summary>
            /// Checks if a compound structure matches this matcher's structure, but only for 
            /// sub AST trees, not for atom properties. If it matches the structure, it 
            /// returns a structurally typed IMatchResult that upon evaluation returns an 
            /// IMatchResult that retains the single match between the structures; otherwise 
            /// if it doesn't match the structure, it returns a weakly typed IMatchResult 
            /// that upon evaluation returns a failed IMatchResult.
            /// </summary>
            /// <param name="compound">An ICompound node that represents the root of 
            ///     the sub AST tree against which we want to match this matcher's 
            ///     structure.</param>
            /// <returns>It is an IMatchResult.</returns>
            /// <remarks>The IMatchResult returned holds information about the 
            /// element that was sent in as parameter.</remarks>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult overallMatchResult;

                // Every node of this type matches, with a success that carries no bindings.
                if (compound is OraShareClauseRefParent)
                {
                    OraShareClauseRefParent typedCompound = 
                                            (OraShareClauseRefParent)compound;

                    overallMatchResult = new MatchResult(true);
                }

                else
                {
                    overallMatchResult = MatchResult.Fail;
                }

                return overallMatchResult;
            }

            /// <summary>
            /// Checks for all the matches between the compound provided and this matcher's
            /// structure, but only for sub AST trees, not for atom properties; all by using
            /// the context provided as a reference.
            /// </summary>
            /// <param name="compound">An ICompound node that represents the root of 
            ///     the sub AST tree against which we want to match this matcher's 
            ///     structure.</param>
            /// <param name="ctxt">The context to use as reference when searching for matches.
            /// </param>
            /// <returns>An IEnumerable of IMatchResults, which upon evaluation, returns 
            /// a new IMatchResult for each one of the different matches between the 
            /// compound provided and this matcher's structure.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult matchResult = currBs;

                // At most one result is produced, the incoming result unchanged.
                if (compound is OraShareClauseRefParent)
                {
                    OraShareClauseRefParent typedCompound = (OraShareClauseRefParent)compound;
                    yield return matchResult;
                    
                }
            }

            /// <summary>
            /// Contructs a string that semantically matches this matcher's structure,
            /// according to the syntax convention supported by the Matchine tool.
            /// </summary>
            /// <param name="builder">The builder whose already constructed contents 
            /// serve as reference to construct the string that works as this matcher's
            /// representation for the Matchine tool.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With no properties, the pattern is only the type and the underscore binder.
                builder.Append("(");
                builder.Append("OraShareClauseRefParent ");
                builder.Append("_");
                builder.Append(")");
            }

        }
        /// <summary>
        /// Matches class OraWithInLevelParentAcross.
        /// </summary>
        public partial class OraWithInLevelParentAcrossMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Clause takes one of several forms, so its matcher is a ChoiceMatcher rather than a
            /// plain IMatcher.
            /// </summary>
            private ChoiceMatcher ClausePropMatcher;

            /// <summary>
            /// The choice matcher is stored as given and must be set before any match is made.
            /// </summary>
            public OraWithInLevelParentAcrossMatcher(
                                ChoiceMatcher ClausePropMatcher)
            {
              this.ClausePropMatcher = ClausePropMatcher;
            }
        }
    }
}
