/*
 * Nested matchers that test AST nodes of the types TdCreateUser, TdCreateUserFirstOptions,
 * TdCreateUserLastOptions, TdDateform, TdDba, TdDefaultCharacterSet, TdDefaultDatabase,
 * TdDefaultRole, TdDefaultRoleKeywordValue and TdDropProfile against a matcher held for each
 * property; TdDropRoleMatcher contributes only its fields and constructor here. Each matcher with
 * methods first checks the node's runtime type. Match then returns one combined result, and
 * MultiMatchCompound lazily yields every result the property matchers allow, passing the incoming
 * result through them in property order. An optional property matches only when the node has a
 * value and the OptionMatcher is Specified, or when the node has no value and the matcher is not
 * Specified; any other pairing fails. GenerateMatchinePattern writes pattern text naming the node
 * type and each property, and each sub-matcher appends its own text in place, so the patterns nest
 * the same way the matchers do.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TdCreateUserMatcher : BaseTypeMatcher 
        {
            
            /// <summary>
            /// Enumerates every way a TdCreateUser node can match by nesting one loop per property,
            /// in the order UserName, FromDatabase, Permanent, Comma, Password, Comma1,
            /// FirstOptions, Comma2, LastOptions. Each inner loop starts from the result produced
            /// by the loop around it, so a yielded result carries the bindings of all nine
            /// properties. The number of results is the product of the alternatives at each level:
            /// two UserName matches and three Permanent matches, with one for every other property,
            /// give six results. Nothing runs until the caller enumerates, and a node of any other
            /// type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // cs holds the running result. Every level overwrites it with its own current
                // alternative before going deeper, so when an inner loop ends, the next outer
                // alternative reassigns it rather than reusing a deeper value.
                IMatchResult cs = currBs;
                if (compound is TdCreateUser)
                {
                    TdCreateUser c = ((TdCreateUser)(compound));
                    // UserName, Permanent and Password are matched with no presence check; only
                    // FromDatabase, Comma, Comma1, FirstOptions, Comma2 and LastOptions go through
                    // the optional pairing rule.
                    foreach (IMatchResult uc in UserNamePropMatcher.MultiMatchCompound(c.UserName, cs, ctxt))
                    {
                        IEnumerable<IMatchResult> ct;
                        cs = uc;
                        // When the node has FromDatabase and the pattern specified it, the inner
                        // matcher decides. When both are absent, the current result passes through
                        // unchanged as a one-element sequence.
                        if ((c.FromDatabase.HasValue && FromDatabasePropMatcher.Specified))
                        {
                            ct = FromDatabasePropMatcher.Matcher.MultiMatchCompound(c.FromDatabase.Value, cs, ctxt);
                        }
                        else if ((!c.FromDatabase.HasValue && !FromDatabasePropMatcher.Specified))
                        {
                            ct = MatchResult.SingleElementSequence(cs);
                        }
                        else
                        {
                            // Presence and pattern disagree here, for example the node has
                            // FromDatabase but the pattern left it unspecified. The break leaves
                            // the UserName loop, and because nothing follows that loop the method
                            // ends. The test depends only on the node and the matcher, so every
                            // other UserName alternative would fail in the same way.
                            break;
                        }
                        foreach (IMatchResult to in ct)
                        {
                            IEnumerable<IMatchResult> @do;
                            cs = to;
                            // Permanent is matched from the FromDatabase result rather than from
                            // currBs, so the bindings made so far stay in force for it and for
                            // every later level.
                            foreach (IMatchResult ss in PermanentPropMatcher.MultiMatchCompound(c.Permanent, cs, ctxt))
                            {
                                // id, @do, @if, @is and kw are declared at outer levels but are
                                // each assigned just before the loop that reads them, so no value
                                // is carried from one iteration to the next.
                                IEnumerable<IMatchResult> id;
                                cs = ss;
                                // Comma, Comma1 and Comma2 are matched as atoms through
                                // MultiMatchAtom, while FromDatabase, FirstOptions and LastOptions
                                // go through MultiMatchCompound.
                                if ((c.Comma.HasValue && CommaPropMatcher.Specified))
                                {
                                    @do = CommaPropMatcher.Matcher.MultiMatchAtom(c.Comma.Value, cs, ctxt);
                                }
                                else if ((!c.Comma.HasValue && !CommaPropMatcher.Specified))
                                {
                                    @do = MatchResult.SingleElementSequence(cs);
                                }
                                else
                                {
                                    // A mismatch here ends the whole iterator at once. The test
                                    // depends only on the node and the matcher and is reached
                                    // before any result is yielded, because every yield sits
                                    // deeper, so the sequence is simply empty.
                                    yield break;
                                }
                                foreach (IMatchResult sr in @do)
                                {
                                    IEnumerable<IMatchResult> @if;
                                    IEnumerable<IMatchResult> @is;
                                    cs = sr;
                                    // Password is matched from each Comma alternative, so a
                                    // pattern that binds something in both places has to agree
                                    // across them.
                                    foreach (IMatchResult ru in PasswordPropMatcher.MultiMatchCompound(c.Password, cs, ctxt))
                                    {
                                        IEnumerable<IMatchResult> kw;
                                        cs = ru;
                                        // Comma1 follows the same presence rule as Comma; its
                                        // alternatives feed the FirstOptions level.
                                        if ((c.Comma1.HasValue && Comma1PropMatcher.Specified))
                                        {
                                            id = Comma1PropMatcher.Matcher.MultiMatchAtom(c.Comma1.Value, cs, ctxt);
                                        }
                                        else if ((!c.Comma1.HasValue && !Comma1PropMatcher.Specified))
                                        {
                                            id = MatchResult.SingleElementSequence(cs);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        foreach (IMatchResult or in id)
                                        {
                                            cs = or;
                                            // FirstOptions is optional. A node value against an
                                            // unspecified matcher, or a missing value against a
                                            // specified one, ends the enumeration with nothing
                                            // yielded.
                                            if ((c.FirstOptions.HasValue && FirstOptionsPropMatcher.Specified))
                                            {
                                                @if = FirstOptionsPropMatcher.Matcher.MultiMatchCompound(c.FirstOptions.Value, cs, ctxt);
                                            }
                                            else if ((!c.FirstOptions.HasValue && !FirstOptionsPropMatcher.Specified))
                                            {
                                                @if = MatchResult.SingleElementSequence(cs);
                                            }
                                            else
                                            {
                                                yield break;
                                            }
                                            foreach (IMatchResult on in @if)
                                            {
                                                cs = on;
                                                // Comma2 sits between the two option groups and
                                                // follows the same presence rule as the other
                                                // commas.
                                                if ((c.Comma2.HasValue && Comma2PropMatcher.Specified))
                                                {
                                                    @is = Comma2PropMatcher.Matcher.MultiMatchAtom(c.Comma2.Value, cs, ctxt);
                                                }
                                                else if ((!c.Comma2.HasValue && !Comma2PropMatcher.Specified))
                                                {
                                                    @is = MatchResult.SingleElementSequence(cs);
                                                }
                                                else
                                                {
                                                    yield break;
                                                }
                                                foreach (IMatchResult of in @is)
                                                {
                                                    cs = of;
                                                    // LastOptions is the last property, so a result that
                                                    // gets through its matcher has passed all nine
                                                    // levels.
                                                    if ((c.LastOptions.HasValue && LastOptionsPropMatcher.Specified))
                                                    {
                                                        kw = LastOptionsPropMatcher.Matcher.MultiMatchCompound(c.LastOptions.Value, cs, ctxt);
                                                    }
                                                    else if ((!c.LastOptions.HasValue && !LastOptionsPropMatcher.Specified))
                                                    {
                                                        kw = MatchResult.SingleElementSequence(cs);
                                                    }
                                                    else
                                                    {
                                                        yield break;
                                                    }
                                                    foreach (IMatchResult no in kw)
                                                    {
                                                        cs = no;
                                                        // Each complete combination is yielded as soon as it
                                                        // is found, so a caller that stops enumerating early
                                                        // saves the work for the remaining alternatives.
                                                        yield return cs;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes the pattern text for this matcher: the node type with the placeholder _, then
            /// each of the nine properties as a group (@`_.Name` :sub-pattern), joined by &amp;, in
            /// the same order MultiMatchCompound tests them. Each sub-matcher appends to the same
            /// builder in place, so the builder has to be shared between the calls and must not be
            /// reset between them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCreateUser _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.UserName` :");
                this.UserNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FromDatabase` :");
                this.FromDatabasePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Permanent` :");
                this.PermanentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Comma` :");
                this.CommaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Password` :");
                this.PasswordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Comma1` :");
                this.Comma1PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FirstOptions` :");
                this.FirstOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Comma2` :");
                this.Comma2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LastOptions` :");
                this.LastOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closing parentheses balance the one opened before the type name and
                // the one opened after the colon.
                builder.Append(")");
                builder.Append(")");
            }
        }
    
        /// <summary>
        /// Matches a TdCreateUserFirstOptions node, whose only property is a list of TdOption items
        /// tested as a whole by a sequence matcher.
        /// </summary>
        public class TdCreateUserFirstOptionsMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Sequence matcher for the CreateUserFirstOptions list; the constructor sets it once.
            /// </summary>
            private ISeqMatcher<TdOption> CreateUserFirstOptionsPropMatcher;
            
            public TdCreateUserFirstOptionsMatcher(ISeqMatcher<TdOption> CreateUserFirstOptionsPropMatcher)
            {
                this.CreateUserFirstOptionsPropMatcher = CreateUserFirstOptionsPropMatcher;
            }

            /// <summary>
            /// Tries to match the AST node. Returns a failed result if it does not match.
            /// </summary>
            /// <param name="compound">The AST node.</param>
            /// <returns></returns>
            public override IMatchResult Match(ICompound compound)
            {
                {
                    if ((compound is TdCreateUserFirstOptions))
                    {
                        TdCreateUserFirstOptions l = ((TdCreateUserFirstOptions)(compound));
                        IMatchResult r = new MatchResult(true);
                        // The whole list goes to the sequence matcher. A failing result is
                        // returned as it is, so the caller sees that result and not
                        // MatchResult.Fail.
                        IMatchResult s = this.CreateUserFirstOptionsPropMatcher.Match(0, l.CreateUserFirstOptions);
                        if (!s.Success)
                        {
                            return s;
                        }
                        // r starts as a success so that Combine folds in the list's bindings; with
                        // one property, the returned result carries just those bindings.
                        r = r.Combine(s);
                        return r;
                    }
                    else
                    {
                        // Any node of another type fails without calling the property matcher.
                        return MatchResult.Fail;
                    }
                }
            }
            
            /// <summary>
            /// Yields one result for each way the sequence matcher can match the list, each one
            /// extended from currBs; a node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult l = currBs;
                if (compound is TdCreateUserFirstOptions)
                {
                    TdCreateUserFirstOptions c = ((TdCreateUserFirstOptions)(compound));
                    // Every alternative from the sequence matcher is passed straight through, in
                    // the order the matcher produces them.
                    foreach (IMatchResult ou in this.CreateUserFirstOptionsPropMatcher.MultiMatch(0, c.CreateUserFirstOptions, l, ctxt))
                    {
                        l = ou;
                        yield return l;
                    }
                }
            }
            
            /// <summary>
            /// Writes (TdCreateUserFirstOptions _: ((@`_.CreateUserFirstOptions` :sub-pattern))),
            /// and the sequence matcher fills in the sub-pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCreateUserFirstOptions _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CreateUserFirstOptions` :");
                this.CreateUserFirstOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Works like TdCreateUserFirstOptionsMatcher, but for TdCreateUserLastOptions nodes and
        /// their CreateUserLastOptions list.
        /// </summary>
        public class TdCreateUserLastOptionsMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Sequence matcher for the CreateUserLastOptions list; the constructor sets it once.
            /// </summary>
            private ISeqMatcher<TdOption> CreateUserLastOptionsPropMatcher;
            
            public TdCreateUserLastOptionsMatcher(ISeqMatcher<TdOption> CreateUserLastOptionsPropMatcher)
            {
                this.CreateUserLastOptionsPropMatcher = CreateUserLastOptionsPropMatcher;
            }

            /// <summary>
            /// Tries to match the AST node. Returns a failed result if it does not match.
            /// </summary>
            /// <param name="compound">The AST node.</param>
            /// <returns></returns>
            public override IMatchResult Match(ICompound compound)
            {
                {
                    if ((compound is TdCreateUserLastOptions))
                    {
                        TdCreateUserLastOptions l = ((TdCreateUserLastOptions)(compound));
                        IMatchResult r = new MatchResult(true);
                        // The list is matched as a whole. A failure is returned unchanged, before
                        // any combining takes place.
                        IMatchResult s = this.CreateUserLastOptionsPropMatcher.Match(0, l.CreateUserLastOptions);
                        if (!s.Success)
                        {
                            return s;
                        }
                        r = r.Combine(s);
                        return r;
                    }
                    else
                    {
                        // A node of another type fails at once.
                        return MatchResult.Fail;
                    }
                }
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult l = currBs;
                if (compound is TdCreateUserLastOptions)
                {
                    TdCreateUserLastOptions c = ((TdCreateUserLastOptions)(compound));
                    // Each alternative the sequence matcher finds from currBs is yielded
                    // unchanged, so the result count equals the matcher's count.
                    foreach (IMatchResult ou in this.CreateUserLastOptionsPropMatcher.MultiMatch(0, c.CreateUserLastOptions, l, ctxt))
                    {
                        l = ou;
                        yield return l;
                    }
                }
            }
            
            /// <summary>
            /// Writes (TdCreateUserLastOptions _: ((@`_.CreateUserLastOptions` :sub-pattern))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCreateUserLastOptions _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CreateUserLastOptions` :");
                this.CreateUserLastOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a TdDateform node by its DateformKeyword, which is tested as an atom rather than
        /// as a compound.
        /// </summary>
        public class TdDateformMatcher : BaseTypeMatcher 
        {
            
            /// <summary>
            /// Matcher for the DateformKeyword atom; the constructor sets it once.
            /// </summary>
            private IMatcher DateformKeywordPropMatcher;
            
            public TdDateformMatcher(IMatcher DateformKeywordPropMatcher)
            {
                this.DateformKeywordPropMatcher = DateformKeywordPropMatcher;
            }

            /// <summary>
            /// Tries to match the AST node. Returns a failed result if it does not match.
            /// </summary>
            /// <param name="compound">The AST node.</param>
            /// <returns></returns>
            public override IMatchResult Match(ICompound compound)
            {
                {
                    if ((compound is TdDateform))
                    {
                        TdDateform l = ((TdDateform)(compound));
                        IMatchResult r = new MatchResult(true);
                        // MatchAtom is used because the keyword is matched as an atom. A failed
                        // result is returned unchanged.
                        IMatchResult s = this.DateformKeywordPropMatcher.MatchAtom(l.DateformKeyword);
                        if (!s.Success)
                        {
                            return s;
                        }
                        r = r.Combine(s);
                        return r;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult l = currBs;
                if (compound is TdDateform)
                {
                    TdDateform c = ((TdDateform)(compound));
                    // MultiMatchAtom extends currBs with each way the keyword can match, and each
                    // of these results is yielded in turn.
                    foreach (IMatchResult ou in this.DateformKeywordPropMatcher.MultiMatchAtom(c.DateformKeyword, l, ctxt))
                    {
                        l = ou;
                        yield return l;
                    }
                }
            }
            
            /// <summary>
            /// Writes (TdDateform _: ((@`_.DateformKeyword` :sub-pattern))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdDateform _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DateformKeyword` :");
                this.DateformKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a TdDba node, whose single property Not is optional and held by an OptionMatcher
        /// that records whether the pattern specified it.
        /// </summary>
        public class TdDbaMatcher : BaseTypeMatcher 
        {
            
            private OptionMatcher NotPropMatcher;
            
            public TdDbaMatcher(OptionMatcher NotPropMatcher)
            {
                this.NotPropMatcher = NotPropMatcher;
            }

            /// <summary>
            /// Tries to match the AST node. Returns a failed result if it does not match.
            /// </summary>
            /// <param name="compound">The AST node.</param>
            /// <returns></returns>
            public override IMatchResult Match(ICompound compound)
            {
                {
                    if ((compound is TdDba))
                    {
                        TdDba l = ((TdDba)(compound));
                        IMatchResult r = new MatchResult(true);
                        IMatchResult s;
                        // There are four cases. Present and specified hands the value to the inner
                        // matcher. Both absent succeeds with no bindings. Present but unspecified,
                        // or absent but specified, fails: a node with Not set, tested against a
                        // pattern that left Not unspecified, returns MatchResult.Fail.
                        if ((l.Not.HasValue && NotPropMatcher.Specified))
                        {
                            s = NotPropMatcher.Matcher.MatchAtom(l.Not.Value);
                        }
                        else if ((!l.Not.HasValue && !NotPropMatcher.Specified))
                        {
                            s = new MatchResult(true);
                        }
                        else
                        {
                            return MatchResult.Fail;
                        }
                        // This test only matters in the delegated case, since the both-absent case
                        // always succeeds.
                        if (!s.Success)
                        {
                            return s;
                        }
                        r = r.Combine(s);
                        return r;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult l = currBs;
                if (compound is TdDba)
                {
                    TdDba c = ((TdDba)(compound));
                    IEnumerable<IMatchResult> iu;
                    // Applies the same rule as Match, written as nested tests. The first branch
                    // handles the case where both are present, so the inner test catches exactly
                    // the mixed cases, and only the case where both are absent reaches the
                    // pass-through of currBs.
                    if ((c.Not.HasValue && NotPropMatcher.Specified))
                    {
                        iu = NotPropMatcher.Matcher.MultiMatchAtom(c.Not.Value, l, ctxt);
                    }
                    else
                    {
                        if ((c.Not.HasValue || NotPropMatcher.Specified))
                        {
                            // A mixed case ends the sequence with no results.
                            yield break;
                        }
                        iu = MatchResult.SingleElementSequence(l);
                    }
                    foreach (IMatchResult it in iu)
                    {
                        l = it;
                        yield return l;
                    }
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdDba _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Not` :");
                // The OptionMatcher writes the pattern text for Not, whether or not Not was
                // specified.
                this.NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a TdDefaultCharacterSet node through its CharaterSetPhrase property, which is
        /// tested as a compound.
        /// </summary>
        public class TdDefaultCharacterSetMatcher : BaseTypeMatcher 
        {
            
            /// <summary>
            /// Matcher for the CharaterSetPhrase sub-node; the constructor supplies it.
            /// </summary>
            private IMatcher CharaterSetPhrasePropMatcher;
            
            public TdDefaultCharacterSetMatcher(IMatcher CharaterSetPhrasePropMatcher)
            {
                this.CharaterSetPhrasePropMatcher = CharaterSetPhrasePropMatcher;
            }

            /// <summary>
            /// Tries to match the AST node. Returns a failed result if it does not match.
            /// </summary>
            /// <param name="compound">The AST node.</param>
            /// <returns></returns>
            public override IMatchResult Match(ICompound compound)
            {
                {
                    if ((compound is TdDefaultCharacterSet))
                    {
                        TdDefaultCharacterSet l = ((TdDefaultCharacterSet)(compound));
                        IMatchResult r = new MatchResult(true);
                        // MatchCompound is used because CharaterSetPhrase is itself a node. Its
                        // failure is returned unchanged.
                        IMatchResult s = this.CharaterSetPhrasePropMatcher.MatchCompound(l.CharaterSetPhrase);
                        if (!s.Success)
                        {
                            return s;
                        }
                        r = r.Combine(s);
                        return r;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult l = currBs;
                if (compound is TdDefaultCharacterSet)
                {
                    TdDefaultCharacterSet c = ((TdDefaultCharacterSet)(compound));
                    // Each way the phrase matcher extends currBs is yielded in order.
                    foreach (IMatchResult ou in this.CharaterSetPhrasePropMatcher.MultiMatchCompound(c.CharaterSetPhrase, l, ctxt))
                    {
                        l = ou;
                        yield return l;
                    }
                }
            }
            
            /// <summary>
            /// Writes (TdDefaultCharacterSet _: ((@`_.CharaterSetPhrase` :sub-pattern))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdDefaultCharacterSet _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CharaterSetPhrase` :");
                this.CharaterSetPhrasePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a TdDefaultDatabase node by passing its Expression sub-node to a single compound
        /// matcher.
        /// </summary>
        public class TdDefaultDatabaseMatcher : BaseTypeMatcher 
        {
            
            /// <summary>
            /// Matcher for the Expression sub-node; the constructor sets it once.
            /// </summary>
            private IMatcher ExpressionPropMatcher;
            
            public TdDefaultDatabaseMatcher(IMatcher ExpressionPropMatcher)
            {
                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }

            /// <summary>
            /// Tries to match the AST node. Returns a failed result if it does not match.
            /// </summary>
            /// <param name="compound">The AST node.</param>
            /// <returns></returns>
            public override IMatchResult Match(ICompound compound)
            {
                {
                    if ((compound is TdDefaultDatabase))
                    {
                        TdDefaultDatabase l = ((TdDefaultDatabase)(compound));
                        IMatchResult r = new MatchResult(true);
                        // The Expression matcher's own result, success or failure, decides the
                        // outcome; on success its bindings are combined into r.
                        IMatchResult s = this.ExpressionPropMatcher.MatchCompound(l.Expression);
                        if (!s.Success)
                        {
                            return s;
                        }
                        r = r.Combine(s);
                        return r;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult l = currBs;
                if (compound is TdDefaultDatabase)
                {
                    TdDefaultDatabase c = ((TdDefaultDatabase)(compound));
                    // Yields every result the Expression matcher produces from currBs; nothing is
                    // yielded for a node of another type.
                    foreach (IMatchResult ou in this.ExpressionPropMatcher.MultiMatchCompound(c.Expression, l, ctxt))
                    {
                        l = ou;
                        yield return l;
                    }
                }
            }
            
            /// <summary>
            /// Writes (TdDefaultDatabase _: ((@`_.Expression` :sub-pattern))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdDefaultDatabase _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                this.ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a TdDefaultRole node by its DefaultRoleValue, which is tested as a compound.
        /// </summary>
        public class TdDefaultRoleMatcher : BaseTypeMatcher 
        {
            
            /// <summary>
            /// Matcher for the DefaultRoleValue sub-node; the constructor sets it once.
            /// </summary>
            private IMatcher DefaultRoleValuePropMatcher;
            
            public TdDefaultRoleMatcher(IMatcher DefaultRoleValuePropMatcher)
            {
                this.DefaultRoleValuePropMatcher = DefaultRoleValuePropMatcher;
            }

            /// <summary>
            /// Tries to match the AST node. Returns a failed result if it does not match.
            /// </summary>
            /// <param name="compound">The AST node.</param>
            /// <returns></returns>
            public override IMatchResult Match(ICompound compound)
            {
                {
                    if ((compound is TdDefaultRole))
                    {
                        TdDefaultRole l = ((TdDefaultRole)(compound));
                        IMatchResult r = new MatchResult(true);
                        // A failure from the DefaultRoleValue matcher is returned as it is, before
                        // r is combined.
                        IMatchResult s = this.DefaultRoleValuePropMatcher.MatchCompound(l.DefaultRoleValue);
                        if (!s.Success)
                        {
                            return s;
                        }
                        r = r.Combine(s);
                        return r;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult l = currBs;
                if (compound is TdDefaultRole)
                {
                    TdDefaultRole c = ((TdDefaultRole)(compound));
                    // Each alternative for DefaultRoleValue is yielded as it is found, each one
                    // extended from currBs.
                    foreach (IMatchResult ou in this.DefaultRoleValuePropMatcher.MultiMatchCompound(c.DefaultRoleValue, l, ctxt))
                    {
                        l = ou;
                        yield return l;
                    }
                }
            }
            
            /// <summary>
            /// Writes (TdDefaultRole _: ((@`_.DefaultRoleValue` :sub-pattern))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdDefaultRole _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DefaultRoleValue` :");
                this.DefaultRoleValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a TdDefaultRoleKeywordValue node by its RoleValues. Unlike DefaultRoleValue in
        /// TdDefaultRoleMatcher, RoleValues is tested as an atom.
        /// </summary>
        public class TdDefaultRoleKeywordValueMatcher : BaseTypeMatcher 
        {
            
            /// <summary>
            /// Matcher for the RoleValues atom; the constructor sets it once.
            /// </summary>
            private IMatcher RoleValuesPropMatcher;
            
            public TdDefaultRoleKeywordValueMatcher(IMatcher RoleValuesPropMatcher)
            {
                this.RoleValuesPropMatcher = RoleValuesPropMatcher;
            }

            /// <summary>
            /// Tries to match the AST node. Returns a failed result if it does not match.
            /// </summary>
            /// <param name="compound">The AST node.</param>
            /// <returns></returns>
            public override IMatchResult Match(ICompound compound)
            {
                {
                    if ((compound is TdDefaultRoleKeywordValue))
                    {
                        TdDefaultRoleKeywordValue l = ((TdDefaultRoleKeywordValue)(compound));
                        IMatchResult r = new MatchResult(true);
                        // MatchAtom is used here, and a failed result is returned unchanged.
                        IMatchResult s = this.RoleValuesPropMatcher.MatchAtom(l.RoleValues);
                        if (!s.Success)
                        {
                            return s;
                        }
                        r = r.Combine(s);
                        return r;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult l = currBs;
                if (compound is TdDefaultRoleKeywordValue)
                {
                    TdDefaultRoleKeywordValue c = ((TdDefaultRoleKeywordValue)(compound));
                    // MultiMatchAtom yields each way RoleValues can extend currBs.
                    foreach (IMatchResult ou in this.RoleValuesPropMatcher.MultiMatchAtom(c.RoleValues, l, ctxt))
                    {
                        l = ou;
                        yield return l;
                    }
                }
            }
            
            /// <summary>
            /// Writes (TdDefaultRoleKeywordValue _: ((@`_.RoleValues` :sub-pattern))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdDefaultRoleKeywordValue _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RoleValues` :");
                this.RoleValuesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a TdDropProfile node by its Name sub-node, which is tested as a compound.
        /// </summary>
        public class TdDropProfileMatcher : BaseTypeMatcher 
        {
            
            /// <summary>
            /// Matcher for the Name sub-node; the constructor sets it once.
            /// </summary>
            private IMatcher NamePropMatcher;
            
            public TdDropProfileMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }

            /// <summary>
            /// Tries to match the AST node. Returns a failed result if it does not match.
            /// </summary>
            /// <param name="compound">The AST node.</param>
            /// <returns></returns>
            public override IMatchResult Match(ICompound compound)
            {
                {
                    if ((compound is TdDropProfile))
                    {
                        TdDropProfile l = ((TdDropProfile)(compound));
                        IMatchResult r = new MatchResult(true);
                        // A failure from the Name matcher is returned as it is; on success its
                        // bindings are combined into r.
                        IMatchResult s = this.NamePropMatcher.MatchCompound(l.Name);
                        if (!s.Success)
                        {
                            return s;
                        }
                        r = r.Combine(s);
                        return r;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult l = currBs;
                if (compound is TdDropProfile)
                {
                    TdDropProfile c = ((TdDropProfile)(compound));
                    // Each way Name can match from currBs is yielded in turn; a node of another
                    // type yields nothing.
                    foreach (IMatchResult ou in this.NamePropMatcher.MultiMatchCompound(c.Name, l, ctxt))
                    {
                        l = ou;
                        yield return l;
                    }
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Writes (TdDropProfile _: ((@`_.Name` :sub-pattern))).
                builder.Append("(");
                builder.Append("TdDropProfile _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public partial class TdDropRoleMatcher : BaseTypeMatcher 
        {
            
            /// <summary>
            /// External is held in an OptionMatcher, the same wrapper that TdDbaMatcher uses to
            /// pair the presence of Not with Specified.
            /// </summary>
            private OptionMatcher ExternalPropMatcher;
            
            /// <summary>
            /// Matcher for the Name property of a TdDropRole node.
            /// </summary>
            private IMatcher NamePropMatcher;
            
            /// <summary>
            /// Stores both matchers exactly as given, with no checks.
            /// </summary>
            public TdDropRoleMatcher(OptionMatcher ExternalPropMatcher, IMatcher NamePropMatcher)
            {
                this.ExternalPropMatcher = ExternalPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
            }
        }
    }
}
