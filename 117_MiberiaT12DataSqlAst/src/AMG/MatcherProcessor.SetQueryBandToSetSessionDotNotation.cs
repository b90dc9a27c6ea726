/*
 * Matches nodes of a syntax tree against patterns, with one matcher class per node type and one
 * sub-matcher per property of that node. Match checks the node's runtime type, then runs the
 * property sub-matchers in a fixed order. It stops at the first failure and returns it; otherwise
 * it folds every success into one result with Combine. MultiMatchCompound is the backtracking
 * form: it passes the current match state through nested enumerations of each sub-matcher's
 * alternatives and lazily yields one state per complete combination. GenerateMatchinePattern
 * writes the same structure as text, each property wrapped as "(@`_.Name` :sub-pattern)", joined
 * by "&" and enclosed in "(TypeName _: (...))".
 */
using System.Linq;

using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public partial class TdSetQueryBandMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Checks QueryBandSpecification, then the optional Update, then ForSetQueryBand. Each
            /// step runs only if all earlier ones succeeded, so a failing step's own result is
            /// returned as is and later sub-matchers are never called. A node of any other type
            /// gives MatchResult.Fail.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // The pattern test both filters and casts; a null compound also fails this test
                // and falls through to the Fail at the end.
                if( compound is  TdSetQueryBand tdSetQueryBand )
                {
                    // Starting from a successful result lets every property's success be folded in
                    // the same way, so a node whose sub-matchers all succeed returns the
                    // combination of their results.
                    var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    var propresult = this.QueryBandSpecificationPropMatcher.MatchCompound(tdSetQueryBand.QueryBandSpecification);
                    if(!propresult.Success)
                    {
                        // The sub-matcher's own failure result is passed up instead of
                        // MatchResult.Fail, so whatever it reports about the failure reaches the
                        // caller.
                        return propresult;
                    }
                    
                    // Combine hands back the merged value, which is kept in result; only this
                    // reassigned value reaches the return at the end.
                    result = result.Combine(propresult);
                    // Update is a nullable value and UpdatePropMatcher may or may not be
                    // Specified, so four cases arise. Value and matcher both present compares the
                    // value, and both absent counts as success. A value without a matcher, or a
                    // matcher without a value, fails; for example, a node with no Update checked
                    // against a Specified matcher takes the final else and returns Fail.
                    if(tdSetQueryBand.Update.HasValue && this.UpdatePropMatcher.Specified)
                    {
                        // The atom check goes through the wrapper's inner Matcher, not through
                        // UpdatePropMatcher itself.
                        propresult = this.UpdatePropMatcher.Matcher.MatchAtom(tdSetQueryBand.Update.Value);
                    }
                    else if(! tdSetQueryBand.Update.HasValue && ! this.UpdatePropMatcher.Specified)
                    {
                        propresult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        propresult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if(!propresult.Success)
                    {
                        return propresult;
                    }
                    
                    result = result.Combine(propresult);
                    propresult = this.ForSetQueryBandPropMatcher.MatchCompound(tdSetQueryBand.ForSetQueryBand);
                    if(!propresult.Success)
                    {
                        return propresult;
                    }
                    
                    result = result.Combine(propresult);
                    return result;
                }
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
                
            /// <summary>
            /// Backtracking form of Match: currBs is the match state reached so far, and each
            /// sub-matcher is asked for every way it can extend that state. For example, 2 states
            /// from QueryBandSpecification, 1 from Update and 3 from ForSetQueryBand for each of
            /// those give 6 yields. As an iterator, nothing runs until the caller enumerates, and a
            /// node of another type gives an empty sequence.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // CurrBs is overwritten at every nesting level. Each inner sub-matcher call reads
                // it right after the enclosing loop stored its own item, and the assignment at the
                // top of each loop body resets it, so each branch starts from its own enclosing
                // alternative and not from a sibling's.
                var CurrBs = currBs;
                if( compound is  TdSetQueryBand tdSetQueryBand )
                {
                    foreach(var item_0 in this.QueryBandSpecificationPropMatcher.MultiMatchCompound(tdSetQueryBand.QueryBandSpecification, CurrBs, ctxt))
                    {
                        CurrBs = item_0;
                        IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> propresult;
                        // Same four cases as in Match. When both are absent, the incoming state is
                        // wrapped as a one-element sequence so the ForSetQueryBand loop below
                        // still runs once with it unchanged.
                        if(tdSetQueryBand.Update.HasValue && this.UpdatePropMatcher.Specified)
                        {
                            propresult = this.UpdatePropMatcher.Matcher.MultiMatchAtom(tdSetQueryBand.Update.Value, CurrBs, ctxt);
                        }
                        else if(! tdSetQueryBand.Update.HasValue && ! this.UpdatePropMatcher.Specified)
                        {
                            propresult = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(CurrBs);
                        }
                        else
                        {
                            // break leaves the loop over QueryBandSpecification alternatives, not
                            // just this step. Since the Update case does not depend on item_0, the
                            // first alternative already ends the whole sequence with nothing
                            // yielded, matching the Fail that Match returns here.
                            break;
                        }    
                        
                        foreach(var item_1 in propresult)
                        {
                            CurrBs = item_1;
                            
                            foreach(var item_2 in this.ForSetQueryBandPropMatcher.MultiMatchCompound(tdSetQueryBand.ForSetQueryBand, CurrBs, ctxt))
                            {
                                CurrBs = item_2;
                                // Only states that passed all three properties are yielded; a
                                // sub-matcher yielding nothing at any level prunes that branch
                                // without error.
                                yield return CurrBs;
                            }
                        }
                    }
                }
            }
        
        
        
            /// <summary>
            /// Writes a textual pattern. With sub-patterns A, B and C the output is (TdSetQueryBand
            /// _: ((@`_.QueryBandSpecification` :A)&amp;(@`_.Update` :B)&amp;(@`_.ForSetQueryBand`
            /// :C))). Every sub-matcher appends into the same builder in place, and properties
            /// appear in the order Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdSetQueryBand _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.QueryBandSpecification` :");
                this.QueryBandSpecificationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                builder.Append("(");
                builder.Append("@`_.Update` :");
                // Unlike Match, this calls UpdatePropMatcher itself rather than its inner Matcher,
                // so the wrapper writes this slot whether or not it is Specified.
                this.UpdatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                builder.Append("(");
                builder.Append("@`_.ForSetQueryBand` :");
                this.ForSetQueryBandPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                // These two closers balance the "(" and ": (" written at the start; dropping
                // either leaves the pattern text unbalanced.
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        
        
        /// <summary>
        /// Matcher for TdSetSessionAccount nodes, checking SetSession, Account and SessionOrRequest
        /// in that order, all as compound children.
        /// </summary>
        public class TdSetSessionAccountMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matchers for the node's three properties; the constructor sets them once and
            /// nothing in this class reassigns them.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher SetSessionPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher AccountPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher SessionOrRequestPropMatcher;
            
            /// <summary>
            /// Stores the three sub-matchers as given. Nothing is checked here, so a null argument
            /// only shows when a match or pattern call reaches it.
            /// </summary>
            public TdSetSessionAccountMatcher(Zenletia.Common.Tools.Matching.IMatcher SetSessionPropMatcher, Zenletia.Common.Tools.Matching.IMatcher AccountPropMatcher, Zenletia.Common.Tools.Matching.IMatcher SessionOrRequestPropMatcher)
            {
            this.SetSessionPropMatcher = SetSessionPropMatcher;
            this.AccountPropMatcher = AccountPropMatcher;
            this.SessionOrRequestPropMatcher = SessionOrRequestPropMatcher;
            }
            
            /// <summary>
            /// Returns at the first failing property with that property's own result. For example,
            /// if SetSession matches but Account does not, SessionOrRequest is never tried and the
            /// Account failure is returned.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if( compound is  TdSetSessionAccount tdSetSessionAccount )
                {
                    var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Every Match method in this file checks SetSession first, so a node whose
                    // SetSession fails is rejected before its own specific property is looked at.
                    var propresult = this.SetSessionPropMatcher.MatchCompound(tdSetSessionAccount.SetSession);
                    if(!propresult.Success)
                    {
                        return propresult;
                    }
                    
                    result = result.Combine(propresult);
                    propresult = this.AccountPropMatcher.MatchCompound(tdSetSessionAccount.Account);
                    if(!propresult.Success)
                    {
                        return propresult;
                    }
                    
                    result = result.Combine(propresult);
                    propresult = this.SessionOrRequestPropMatcher.MatchCompound(tdSetSessionAccount.SessionOrRequest);
                    if(!propresult.Success)
                    {
                        return propresult;
                    }
                    
                    result = result.Combine(propresult);
                    return result;
                }
                // A null compound or a node of another type ends here without calling any
                // sub-matcher.
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
                
            /// <summary>
            /// Three nested loops, one per property. The yield count is the SetSession alternatives
            /// times the Account alternatives each allows times the SessionOrRequest alternatives
            /// each of those allows, so 1, 2 and 2 give 4 states.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var CurrBs = currBs;
                if( compound is  TdSetSessionAccount tdSetSessionAccount )
                {
                    foreach(var item_0 in this.SetSessionPropMatcher.MultiMatchCompound(tdSetSessionAccount.SetSession, CurrBs, ctxt))
                    {
                        CurrBs = item_0;
                        
                        foreach(var item_1 in this.AccountPropMatcher.MultiMatchCompound(tdSetSessionAccount.Account, CurrBs, ctxt))
                        {
                            CurrBs = item_1;
                            
                            foreach(var item_2 in this.SessionOrRequestPropMatcher.MultiMatchCompound(tdSetSessionAccount.SessionOrRequest, CurrBs, ctxt))
                            {
                                CurrBs = item_2;
                                // Each yielded state has passed all three properties along one
                                // path of alternatives.
                                yield return CurrBs;
                            }
                            
                        }
                    }
                }
            }
        
        
        
            /// <summary>
            /// Produces (TdSetSessionAccount _: ((@`_.SetSession` :A)&amp;(@`_.Account`
            /// :B)&amp;(@`_.SessionOrRequest` :C))) for sub-patterns A, B and C.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdSetSessionAccount _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.SetSession` :");
                this.SetSessionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                builder.Append("(");
                builder.Append("@`_.Account` :");
                this.AccountPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                builder.Append("(");
                builder.Append("@`_.SessionOrRequest` :");
                this.SessionOrRequestPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for TdSetSessionCalendar nodes. SetSession is matched as a compound child and
        /// CalendarName as an atom, each through the sub-matcher entry point for its kind.
        /// </summary>
        public class TdSetSessionCalendarMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher SetSessionPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher CalendarNamePropMatcher;
            
            public TdSetSessionCalendarMatcher(Zenletia.Common.Tools.Matching.IMatcher SetSessionPropMatcher, Zenletia.Common.Tools.Matching.IMatcher CalendarNamePropMatcher)
            {
            this.SetSessionPropMatcher = SetSessionPropMatcher;
            this.CalendarNamePropMatcher = CalendarNamePropMatcher;
            }
            
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if( compound is  TdSetSessionCalendar tdSetSessionCalendar )
                {
                    var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    var propresult = this.SetSessionPropMatcher.MatchCompound(tdSetSessionCalendar.SetSession);
                    if(!propresult.Success)
                    {
                        return propresult;
                    }
                    
                    result = result.Combine(propresult);
                    // CalendarName goes to MatchAtom, and the backtracking form uses
                    // MultiMatchAtom for it, so both forms treat it the same way.
                    propresult = this.CalendarNamePropMatcher.MatchAtom(tdSetSessionCalendar.CalendarName);
                    if(!propresult.Success)
                    {
                        return propresult;
                    }
                    
                    result = result.Combine(propresult);
                    return result;
                }
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
                
            /// <summary>
            /// Yields one state per CalendarName alternative for each SetSession alternative; 1 and
            /// 2 alternatives respectively give 2 states.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var CurrBs = currBs;
                if( compound is  TdSetSessionCalendar tdSetSessionCalendar )
                {
                    foreach(var item_0 in this.SetSessionPropMatcher.MultiMatchCompound(tdSetSessionCalendar.SetSession, CurrBs, ctxt))
                    {
                        CurrBs = item_0;
                        
                        foreach(var item_1 in this.CalendarNamePropMatcher.MultiMatchAtom(tdSetSessionCalendar.CalendarName, CurrBs, ctxt))
                        {
                            CurrBs = item_1;
                            yield return CurrBs;
                        }
                        
                    }
                }
            }
        
        
        
            /// <summary>
            /// Produces (TdSetSessionCalendar _: ((@`_.SetSession` :A)&amp;(@`_.CalendarName` :B)))
            /// for sub-patterns A and B.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdSetSessionCalendar _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.SetSession` :");
                this.SetSessionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                builder.Append("(");
                builder.Append("@`_.CalendarName` :");
                this.CalendarNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for TdSetSessionCollation nodes, with the same two-step shape as the calendar
        /// matcher: CollationSequence is the atom checked after SetSession.
        /// </summary>
        public class TdSetSessionCollationMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher SetSessionPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher CollationSequencePropMatcher;
            
            public TdSetSessionCollationMatcher(Zenletia.Common.Tools.Matching.IMatcher SetSessionPropMatcher, Zenletia.Common.Tools.Matching.IMatcher CollationSequencePropMatcher)
            {
            this.SetSessionPropMatcher = SetSessionPropMatcher;
            this.CollationSequencePropMatcher = CollationSequencePropMatcher;
            }
            
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if( compound is  TdSetSessionCollation tdSetSessionCollation )
                {
                    var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    var propresult = this.SetSessionPropMatcher.MatchCompound(tdSetSessionCollation.SetSession);
                    if(!propresult.Success)
                    {
                        return propresult;
                    }
                    
                    result = result.Combine(propresult);
                    // Reached only when SetSession matched; if the collation atom fails, its own
                    // failure result is returned unchanged.
                    propresult = this.CollationSequencePropMatcher.MatchAtom(tdSetSessionCollation.CollationSequence);
                    if(!propresult.Success)
                    {
                        return propresult;
                    }
                    
                    result = result.Combine(propresult);
                    return result;
                }
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
                
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var CurrBs = currBs;
                if( compound is  TdSetSessionCollation tdSetSessionCollation )
                {
                    foreach(var item_0 in this.SetSessionPropMatcher.MultiMatchCompound(tdSetSessionCollation.SetSession, CurrBs, ctxt))
                    {
                        CurrBs = item_0;
                        
                        // Runs once per SetSession alternative, starting from that alternative's
                        // state.
                        foreach(var item_1 in this.CollationSequencePropMatcher.MultiMatchAtom(tdSetSessionCollation.CollationSequence, CurrBs, ctxt))
                        {
                            CurrBs = item_1;
                            yield return CurrBs;
                        }
                        
                    }
                }
            }
        
        
        
            /// <summary>
            /// Produces (TdSetSessionCollation _: ((@`_.SetSession` :A)&amp;(@`_.CollationSequence`
            /// :B))) for sub-patterns A and B.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdSetSessionCollation _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.SetSession` :");
                this.SetSessionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                builder.Append("(");
                builder.Append("@`_.CollationSequence` :");
                this.CollationSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for TdSetSessionConstraint nodes. ConstraintExpression is a sequence of
        /// TdConstraint items, handled by a sequence matcher instead of a single-value matcher.
        /// </summary>
        public class TdSetSessionConstraintMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher SetSessionPropMatcher;
            /// <summary>
            /// Typed as ISeqMatcher&lt;TdConstraint&gt;, so it is handed the whole
            /// ConstraintExpression with a leading 0 argument, unlike the single-value IMatcher
            /// fields.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<TdConstraint> ConstraintExpressionPropMatcher;
            
            public TdSetSessionConstraintMatcher(Zenletia.Common.Tools.Matching.IMatcher SetSessionPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<TdConstraint> ConstraintExpressionPropMatcher)
            {
            this.SetSessionPropMatcher = SetSessionPropMatcher;
            this.ConstraintExpressionPropMatcher = ConstraintExpressionPropMatcher;
            }
            
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if( compound is  TdSetSessionConstraint tdSetSessionConstraint )
                {
                    var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    var propresult = this.SetSessionPropMatcher.MatchCompound(tdSetSessionConstraint.SetSession);
                    if(!propresult.Success)
                    {
                        return propresult;
                    }
                    
                    result = result.Combine(propresult);
                    // The sequence matcher gets 0 and the full ConstraintExpression. Its result
                    // then goes through the same failure check and Combine as any other property.
                    propresult = this.ConstraintExpressionPropMatcher.Match(0, tdSetSessionConstraint.ConstraintExpression );
                    if(!propresult.Success)
                    {
                        return propresult;
                    }
                    
                    result = result.Combine(propresult);
                    return result;
                }
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
                
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var CurrBs = currBs;
                if( compound is  TdSetSessionConstraint tdSetSessionConstraint )
                {
                    foreach(var item_0 in this.SetSessionPropMatcher.MultiMatchCompound(tdSetSessionConstraint.SetSession, CurrBs, ctxt))
                    {
                        CurrBs = item_0;
                        
                        // The backtracking call passes the same 0 and sequence plus the current
                        // state, so every alternative the sequence matcher finds becomes a
                        // separate yield.
                        foreach(var item_1 in this.ConstraintExpressionPropMatcher.MultiMatch(0, tdSetSessionConstraint.ConstraintExpression, CurrBs, ctxt))
                        {
                            CurrBs = item_1;
                            yield return CurrBs;
                        }
                        
                    }
                }
            }
        
        
        
            /// <summary>
            /// The sequence matcher writes its own text into the ConstraintExpression slot, giving
            /// (TdSetSessionConstraint _: ((@`_.SetSession` :A)&amp;(@`_.ConstraintExpression`
            /// :B))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdSetSessionConstraint _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.SetSession` :");
                this.SetSessionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                builder.Append("(");
                builder.Append("@`_.ConstraintExpression` :");
                this.ConstraintExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for TdSetSessionDataBase nodes. Unlike the calendar and collation matchers, its
        /// second property, Name, is matched as a compound child, not an atom.
        /// </summary>
        public class TdSetSessionDataBaseMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher SetSessionPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
            
            public TdSetSessionDataBaseMatcher(Zenletia.Common.Tools.Matching.IMatcher SetSessionPropMatcher, Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher)
            {
            this.SetSessionPropMatcher = SetSessionPropMatcher;
            this.NamePropMatcher = NamePropMatcher;
            }
            
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if( compound is  TdSetSessionDataBase tdSetSessionDataBase )
                {
                    var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    var propresult = this.SetSessionPropMatcher.MatchCompound(tdSetSessionDataBase.SetSession);
                    if(!propresult.Success)
                    {
                        return propresult;
                    }
                    
                    result = result.Combine(propresult);
                    // Name goes through MatchCompound, and through MultiMatchCompound in the
                    // backtracking form, so its sub-matcher must accept compound nodes.
                    propresult = this.NamePropMatcher.MatchCompound(tdSetSessionDataBase.Name);
                    if(!propresult.Success)
                    {
                        return propresult;
                    }
                    
                    result = result.Combine(propresult);
                    return result;
                }
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
                
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var CurrBs = currBs;
                if( compound is  TdSetSessionDataBase tdSetSessionDataBase )
                {
                    foreach(var item_0 in this.SetSessionPropMatcher.MultiMatchCompound(tdSetSessionDataBase.SetSession, CurrBs, ctxt))
                    {
                        CurrBs = item_0;
                        
                        // Runs once per SetSession alternative; an empty result for Name drops
                        // that alternative.
                        foreach(var item_1 in this.NamePropMatcher.MultiMatchCompound(tdSetSessionDataBase.Name, CurrBs, ctxt))
                        {
                            CurrBs = item_1;
                            yield return CurrBs;
                        }
                        
                    }
                }
            }
        
        
        
            /// <summary>
            /// Produces (TdSetSessionDataBase _: ((@`_.SetSession` :A)&amp;(@`_.Name` :B))) for
            /// sub-patterns A and B.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdSetSessionDataBase _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.SetSession` :");
                this.SetSessionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for TdSetSessionDateform nodes, checking SetSession as a compound child and then
        /// DateformValue as an atom.
        /// </summary>
        public class TdSetSessionDateformMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher SetSessionPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher DateformValuePropMatcher;
            
            public TdSetSessionDateformMatcher(Zenletia.Common.Tools.Matching.IMatcher SetSessionPropMatcher, Zenletia.Common.Tools.Matching.IMatcher DateformValuePropMatcher)
            {
            this.SetSessionPropMatcher = SetSessionPropMatcher;
            this.DateformValuePropMatcher = DateformValuePropMatcher;
            }
            
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if( compound is  TdSetSessionDateform tdSetSessionDateform )
                {
                    var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    var propresult = this.SetSessionPropMatcher.MatchCompound(tdSetSessionDateform.SetSession);
                    if(!propresult.Success)
                    {
                        return propresult;
                    }
                    
                    result = result.Combine(propresult);
                    // Only reached after SetSession succeeded; a DateformValue failure is returned
                    // as the sub-matcher produced it.
                    propresult = this.DateformValuePropMatcher.MatchAtom(tdSetSessionDateform.DateformValue);
                    if(!propresult.Success)
                    {
                        return propresult;
                    }
                    
                    result = result.Combine(propresult);
                    return result;
                }
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
                
            /// <summary>
            /// Two nested loops yield every pairing of a SetSession alternative with a
            /// DateformValue alternative reachable from it.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var CurrBs = currBs;
                if( compound is  TdSetSessionDateform tdSetSessionDateform )
                {
                    foreach(var item_0 in this.SetSessionPropMatcher.MultiMatchCompound(tdSetSessionDateform.SetSession, CurrBs, ctxt))
                    {
                        CurrBs = item_0;
                        
                        foreach(var item_1 in this.DateformValuePropMatcher.MultiMatchAtom(tdSetSessionDateform.DateformValue, CurrBs, ctxt))
                        {
                            CurrBs = item_1;
                            yield return CurrBs;
                        }
                        
                    }
                }
            }
        
        
        
            /// <summary>
            /// Produces (TdSetSessionDateform _: ((@`_.SetSession` :A)&amp;(@`_.DateformValue`
            /// :B))) for sub-patterns A and B.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdSetSessionDateform _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.SetSession` :");
                this.SetSessionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                builder.Append("(");
                builder.Append("@`_.DateformValue` :");
                this.DateformValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for TdSetSessionDebugFunction nodes, whose four properties alternate in kind:
        /// SetSession and Name are compound children, DebugType and OnOrOff are atoms.
        /// </summary>
        public class TdSetSessionDebugFunctionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher SetSessionPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher DebugTypePropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher OnOrOffPropMatcher;
            
            /// <summary>
            /// Arguments are stored in the same order the properties are checked and written.
            /// </summary>
            public TdSetSessionDebugFunctionMatcher(Zenletia.Common.Tools.Matching.IMatcher SetSessionPropMatcher, Zenletia.Common.Tools.Matching.IMatcher DebugTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher OnOrOffPropMatcher)
            {
            this.SetSessionPropMatcher = SetSessionPropMatcher;
            this.DebugTypePropMatcher = DebugTypePropMatcher;
            this.NamePropMatcher = NamePropMatcher;
            this.OnOrOffPropMatcher = OnOrOffPropMatcher;
            }
            
            /// <summary>
            /// Four checks with early return. For example, a node whose DebugType fails returns
            /// that failure before Name or OnOrOff are examined.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if( compound is  TdSetSessionDebugFunction tdSetSessionDebugFunction )
                {
                    var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    var propresult = this.SetSessionPropMatcher.MatchCompound(tdSetSessionDebugFunction.SetSession);
                    if(!propresult.Success)
                    {
                        return propresult;
                    }
                    
                    result = result.Combine(propresult);
                    propresult = this.DebugTypePropMatcher.MatchAtom(tdSetSessionDebugFunction.DebugType);
                    if(!propresult.Success)
                    {
                        return propresult;
                    }
                    
                    result = result.Combine(propresult);
                    propresult = this.NamePropMatcher.MatchCompound(tdSetSessionDebugFunction.Name);
                    if(!propresult.Success)
                    {
                        return propresult;
                    }
                    
                    result = result.Combine(propresult);
                    propresult = this.OnOrOffPropMatcher.MatchAtom(tdSetSessionDebugFunction.OnOrOff);
                    if(!propresult.Success)
                    {
                        return propresult;
                    }
                    
                    result = result.Combine(propresult);
                    return result;
                }
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
                
            /// <summary>
            /// Four nested loops in property order, each yielding one state per OnOrOff alternative
            /// reached. The total is the product along each branch, so 1, 2, 1 and 1 alternatives
            /// give 2 states.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var CurrBs = currBs;
                if( compound is  TdSetSessionDebugFunction tdSetSessionDebugFunction )
                {
                    foreach(var item_0 in this.SetSessionPropMatcher.MultiMatchCompound(tdSetSessionDebugFunction.SetSession, CurrBs, ctxt))
                    {
                        CurrBs = item_0;
                        
                        foreach(var item_1 in this.DebugTypePropMatcher.MultiMatchAtom(tdSetSessionDebugFunction.DebugType, CurrBs, ctxt))
                        {
                            CurrBs = item_1;
                            
                            foreach(var item_2 in this.NamePropMatcher.MultiMatchCompound(tdSetSessionDebugFunction.Name, CurrBs, ctxt))
                            {
                                CurrBs = item_2;
                                
                                // Innermost level: every state yielded here has passed all four
                                // properties.
                                foreach(var item_3 in this.OnOrOffPropMatcher.MultiMatchAtom(tdSetSessionDebugFunction.OnOrOff, CurrBs, ctxt))
                                {
                                    CurrBs = item_3;
                                    yield return CurrBs;
                                }
                                
                            }
                            
                        }
                    }
                }
            }
        
        
        
            /// <summary>
            /// Produces (TdSetSessionDebugFunction _: ((@`_.SetSession` :A)&amp;(@`_.DebugType`
            /// :B)&amp;(@`_.Name` :C)&amp;(@`_.OnOrOff` :D))) for sub-patterns A to D.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdSetSessionDebugFunction _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.SetSession` :");
                this.SetSessionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                builder.Append("(");
                builder.Append("@`_.DebugType` :");
                this.DebugTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                builder.Append("(");
                builder.Append("@`_.OnOrOff` :");
                this.OnOrOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class TdSetSessionDotNotationMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matchers for SetSession and NotationSequence. They are private, so only members
            /// of this class can use them.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher SetSessionPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher NotationSequencePropMatcher;
            
            /// <summary>
            /// Stores both sub-matchers exactly as given, without checking them.
            /// </summary>
            public TdSetSessionDotNotationMatcher(Zenletia.Common.Tools.Matching.IMatcher SetSessionPropMatcher, Zenletia.Common.Tools.Matching.IMatcher NotationSequencePropMatcher)
            {
            this.SetSessionPropMatcher = SetSessionPropMatcher;
            this.NotationSequencePropMatcher = NotationSequencePropMatcher;
            }
            
        }
    }
}
