/*
 * Structural matchers for Snowflake SQL syntax-tree nodes. Each matcher first checks a node's
 * runtime type, then checks each of its properties against child matchers given to its
 * constructor. Match returns a single result: it stops at the first property that fails, and
 * otherwise merges every property's result with Combine. MultiMatchCompound threads a binding
 * state through one nested loop per property, in declaration order, and lazily yields every
 * combined way that all properties can match. GenerateMatchinePattern writes a text pattern of the
 * same shape into a StringBuilder and recurses into the child matchers. An optional property takes
 * an OptionMatcher, whose Specified flag has to agree with whether the node's nullable property
 * has a value.
 */
namespace Miberia.SnowFlake.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using System.Linq;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using Zenletia.JavaScript.AST;
    using Miberia.AnsiSql.AST;
    using Miberia.SnowFlake.Sql.Ast;
    using global::SnowFlake.Common.Script.Ast;
    
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SfCreateTagMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Stores one child matcher per SfCreateTag property. The three OptionMatcher arguments
            /// pair with the nullable properties OrReplace, IfNotExists and CommentClause. Name is
            /// always matched, so it takes a plain IMatcher. All three methods below dereference
            /// these matchers once the node has the right type, so each argument has to be non-null
            /// before any of them runs on an SfCreateTag.
            /// </summary>
            public SfCreateTagMatcher(OptionMatcher OrReplacePropMatcher, OptionMatcher IfNotExistsPropMatcher, IMatcher NamePropMatcher, OptionMatcher CommentClausePropMatcher) : 
                    base()
            {
                this.OrReplacePropMatcher = OrReplacePropMatcher;
                this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.CommentClausePropMatcher = CommentClausePropMatcher;
            }
            
            /// <summary>
            /// Returns MatchResult.Fail for any node that is not an SfCreateTag. Otherwise it
            /// checks OrReplace, IfNotExists, Name and CommentClause in that order. The first
            /// unsuccessful result is returned as is, so the property matchers after it never run.
            /// Each successful result is folded into retVal with Combine, starting from a plain
            /// MatchResult(true).
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retVal;
                if ((compound is SfCreateTag))
                {
                    IMatchResult lmrData;
                    SfCreateTag lData = ((SfCreateTag)(compound));
                    // Seed value that the property results are combined into. If every property
                    // succeeds without contributing anything, this plain success is what comes
                    // back.
                    retVal = new MatchResult(true);
                    // Property OrReplace
                    if (((lData.OrReplace.HasValue 
                                && OrReplacePropMatcher.Specified) 
                                || (lData.OrReplace.HasValue == false 
                                && OrReplacePropMatcher.Specified == false)))
                    {
                        // Control reaches here only when presence and specification agree. For
                        // example, a null OrReplace paired with an unspecified OptionMatcher
                        // succeeds here without consulting any inner matcher. A set OrReplace
                        // paired with a specified one is delegated to the inner matcher below.
                        if ((lData.OrReplace.HasValue == false))
                        {
                            lmrData = new MatchResult(true);
                        }
                        else
                        {
                            // The stored value goes to MatchCompound, so the inner matcher treats
                            // it as a compound node.
                            lmrData = OrReplacePropMatcher.Matcher.MatchCompound(lData.OrReplace.Value);
                        }
                    }
                    else
                    {
                        // Presence and specification disagree. A node with OrReplace set fails
                        // against an unspecified OptionMatcher, and a node without it fails
                        // against a specified one. An OptionMatcher therefore works as an exact
                        // presence test, not as a wildcard that accepts either case.
                        lmrData = MatchResult.Fail;
                    }
                    // The early return hands back the failing property's own result, not
                    // MatchResult.Fail, and skips every later property.
                    if ((lmrData.Success == false))
                    {
                        return lmrData;
                    }
                    // The combined value is assigned back, so each successful property adds to
                    // what is finally returned.
                    retVal = retVal.Combine(lmrData);
                    // Property IfNotExists
                    if (((lData.IfNotExists.HasValue 
                                && IfNotExistsPropMatcher.Specified) 
                                || (lData.IfNotExists.HasValue == false 
                                && IfNotExistsPropMatcher.Specified == false)))
                    {
                        // Same presence rule as OrReplace: an absent IfNotExists with an
                        // unspecified matcher is an automatic success.
                        if ((lData.IfNotExists.HasValue == false))
                        {
                            lmrData = new MatchResult(true);
                        }
                        else
                        {
                            lmrData = IfNotExistsPropMatcher.Matcher.MatchCompound(lData.IfNotExists.Value);
                        }
                    }
                    else
                    {
                        // An IfNotExists whose presence does not match the matcher's Specified
                        // flag fails the whole node at this point.
                        lmrData = MatchResult.Fail;
                    }
                    if ((lmrData.Success == false))
                    {
                        return lmrData;
                    }
                    retVal = retVal.Combine(lmrData);
                    // Property Name
                    lmrData = NamePropMatcher.MatchCompound(lData.Name);
                    // Name has no presence check because it is not optional. NamePropMatcher alone
                    // decides, and its failure ends the match before CommentClause is looked at.
                    if ((lmrData.Success == false))
                    {
                        return lmrData;
                    }
                    retVal = retVal.Combine(lmrData);
                    // Property CommentClause
                    if (((lData.CommentClause.HasValue 
                                && CommentClausePropMatcher.Specified) 
                                || (lData.CommentClause.HasValue == false 
                                && CommentClausePropMatcher.Specified == false)))
                    {
                        // CommentClause follows the same presence rule as the other optional
                        // properties: absent with an unspecified matcher succeeds outright.
                        if ((lData.CommentClause.HasValue == false))
                        {
                            lmrData = new MatchResult(true);
                        }
                        else
                        {
                            // A present comment clause is passed to the inner matcher as a
                            // compound node.
                            lmrData = CommentClausePropMatcher.Matcher.MatchCompound(lData.CommentClause.Value);
                        }
                    }
                    else
                    {
                        lmrData = MatchResult.Fail;
                    }
                    if ((lmrData.Success == false))
                    {
                        return lmrData;
                    }
                    // After this last property, retVal holds the combined results of all four
                    // properties.
                    retVal = retVal.Combine(lmrData);
                }
                else
                {
                    // A type mismatch fails at once, without touching any property matcher.
                    retVal = MatchResult.Fail;
                }
                return retVal;
            }
            
            /// <summary>
            /// Enumerates every way the node can match, starting from the binding state currBs.
            /// Each property level starts from a result produced by the level before it, so
            /// bindings flow through OrReplace, IfNotExists, Name and CommentClause in order, and
            /// each yielded result carries all of them. A node that is not an SfCreateTag yields
            /// nothing. Because this is an iterator, no matcher runs until the sequence is
            /// enumerated. Example: if the OrReplace matcher yields two results and every later
            /// level yields one result per input, two results are yielded in total.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult lbs = currBs;
                if ((compound is SfCreateTag))
                {
                    SfCreateTag lc = ((SfCreateTag)(compound));
                    // Property OrReplace
                    IEnumerable<IMatchResult> matches;
                    // Present and specified: the inner matcher may produce zero, one or several
                    // continuation states from the current state.
                    if ((lc.OrReplace.HasValue && OrReplacePropMatcher.Specified))
                    {
                        matches = OrReplacePropMatcher.Matcher.MultiMatchCompound(lc.OrReplace.Value, lbs, ctxt);
                    }
                    else if (((lc.OrReplace.HasValue == false) 
                                && (OrReplacePropMatcher.Specified == false)))
                    {
                        // Absent and unspecified: the current state passes through unchanged as
                        // the single candidate, so the next level still runs.
                        matches = MatchResult.SingleElementSequence(lbs);
                    }
                    else
                    {
                        // Presence and specification disagree: the sequence is empty, so the loops
                        // below never run and nothing is yielded for this node.
                        matches = new IMatchResult[0] ;
                    }
                    foreach (IMatchResult m_1 in matches)
                    {
                        // Property IfNotExists
                        IEnumerable<IMatchResult> matches_1;
                        // lbs is overwritten with each candidate, and the next level starts from
                        // that candidate.
                        lbs = m_1;
                        if ((lc.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified))
                        {
                            matches_1 = IfNotExistsPropMatcher.Matcher.MultiMatchCompound(lc.IfNotExists.Value, lbs, ctxt);
                        }
                        else if (((lc.IfNotExists.HasValue == false) 
                                    && (IfNotExistsPropMatcher.Specified == false)))
                        {
                            matches_1 = MatchResult.SingleElementSequence(lbs);
                        }
                        else
                        {
                            matches_1 = new IMatchResult[0] ;
                        }
                        foreach (IMatchResult m_2 in matches_1)
                        {
                            // Property Name
                            lbs = m_2;
                            // Name is required, so every state coming out of IfNotExists is fed
                            // straight into NamePropMatcher, and each of its results becomes a
                            // separate path.
                            foreach (IMatchResult m_3 in NamePropMatcher.MultiMatchCompound(lc.Name, lbs, ctxt))
                            {
                                // Property CommentClause
                                IEnumerable<IMatchResult> matches_2;
                                lbs = m_3;
                                if ((lc.CommentClause.HasValue && CommentClausePropMatcher.Specified))
                                {
                                    matches_2 = CommentClausePropMatcher.Matcher.MultiMatchCompound(lc.CommentClause.Value, lbs, ctxt);
                                }
                                else if (((lc.CommentClause.HasValue == false) 
                                            && (CommentClausePropMatcher.Specified == false)))
                                {
                                    matches_2 = MatchResult.SingleElementSequence(lbs);
                                }
                                else
                                {
                                    matches_2 = new IMatchResult[0] ;
                                }
                                // Innermost level: every state that survives CommentClause is a
                                // complete match and is yielded to the caller.
                                foreach (IMatchResult m_4 in matches_2)
                                {
                                    lbs = m_4;
                                    yield return lbs;
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes this matcher's pattern text. With child patterns A, B, C and D the output is
            /// (SfCreateTag _: ((@`_.OrReplace` :A)&amp;(@`_.IfNotExists` :B)&amp;(@`_.Name`
            /// :C)&amp;(@`_.CommentClause` :D))). Properties appear in the same order that Match
            /// checks them, joined by &amp;, and each child matcher appends its own text in place.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfCreateTag _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OrReplace` :");
                this.OrReplacePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IfNotExists` :");
                this.IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CommentClause` :");
                this.CommentClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches SfDefaultNotNull by type alone. It has no property matchers, so any node of that
        /// type succeeds, and no other node does.
        /// </summary>
        public class SfDefaultNotNullMatcher : BaseTypeMatcher
        {
            public SfDefaultNotNullMatcher() : 
                    base()
            {
            }
            
            /// <summary>
            /// Returns a plain success for an SfDefaultNotNull and MatchResult.Fail for everything
            /// else; nothing is combined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retVal;
                if ((compound is SfDefaultNotNull))
                {
                    _ = ((SfDefaultNotNull)(compound));
                    retVal = new MatchResult(true);
                }
                else
                {
                    retVal = MatchResult.Fail;
                }
                return retVal;
            }
            
            /// <summary>
            /// Yields the incoming state exactly once for an SfDefaultNotNull, adding no bindings.
            /// For any other node it yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult lbs = currBs;
                if ((compound is SfDefaultNotNull))
                {
                    _ = ((SfDefaultNotNull)(compound));
                    yield return lbs;
                }
            }
            
            /// <summary>
            /// The pattern is just (SfDefaultNotNull _) because there are no properties to
            /// describe.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfDefaultNotNull _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches SfCreateStage nodes on five properties: three optional ones checked under the
        /// OptionMatcher presence rule, a required Name, and an Options sequence matched from index
        /// 0.
        /// </summary>
        public class SfCreateStageMatcher : BaseTypeMatcher
        {
            private OptionMatcher OrReplacePropMatcher;
            /// <summary>
            /// Unlike OrReplace and IfNotExist, the Temporary value is matched as an atom
            /// (MatchAtom and MultiMatchAtom), not as a compound node.
            /// </summary>
            private OptionMatcher TemporaryPropMatcher;
            private OptionMatcher IfNotExistPropMatcher;
            private IMatcher NamePropMatcher;
            /// <summary>
            /// Sequence matcher over the stage options collection. Both Match and MultiMatch start
            /// it at position 0 and give it the whole collection.
            /// </summary>
            private ISeqMatcher<ISfStageOption> OptionsPropMatcher;
            
            /// <summary>
            /// Captures one matcher per SfCreateStage property. The methods below dereference every
            /// one of them when given an SfCreateStage, so none may be null.
            /// </summary>
            public SfCreateStageMatcher(OptionMatcher OrReplacePropMatcher, OptionMatcher TemporaryPropMatcher, OptionMatcher IfNotExistPropMatcher, IMatcher NamePropMatcher, ISeqMatcher<ISfStageOption> OptionsPropMatcher) : 
                    base()
            {
                this.OrReplacePropMatcher = OrReplacePropMatcher;
                this.TemporaryPropMatcher = TemporaryPropMatcher;
                this.IfNotExistPropMatcher = IfNotExistPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            
            /// <summary>
            /// Checks OrReplace, Temporary, IfNotExist, Name and Options in that order, returning
            /// the first failing result. Successful results are accumulated into retVal with
            /// Combine. A node that is not an SfCreateStage gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retVal;
                if ((compound is SfCreateStage))
                {
                    IMatchResult lmrData;
                    SfCreateStage lData = ((SfCreateStage)(compound));
                    retVal = new MatchResult(true);
                    // Property OrReplace
                    if (((lData.OrReplace.HasValue 
                                && OrReplacePropMatcher.Specified) 
                                || (lData.OrReplace.HasValue == false 
                                && OrReplacePropMatcher.Specified == false)))
                    {
                        if ((lData.OrReplace.HasValue == false))
                        {
                            lmrData = new MatchResult(true);
                        }
                        else
                        {
                            lmrData = OrReplacePropMatcher.Matcher.MatchCompound(lData.OrReplace.Value);
                        }
                    }
                    else
                    {
                        // OrReplace present against an unspecified matcher, or absent against a
                        // specified one, fails the stage.
                        lmrData = MatchResult.Fail;
                    }
                    if ((lmrData.Success == false))
                    {
                        return lmrData;
                    }
                    retVal = retVal.Combine(lmrData);
                    // Property Temporary
                    if (((lData.Temporary.HasValue 
                                && TemporaryPropMatcher.Specified) 
                                || (lData.Temporary.HasValue == false 
                                && TemporaryPropMatcher.Specified == false)))
                    {
                        if ((lData.Temporary.HasValue == false))
                        {
                            lmrData = new MatchResult(true);
                        }
                        else
                        {
                            // The Temporary value is handed to MatchAtom rather than
                            // MatchCompound, so its inner matcher has to accept an atom value.
                            lmrData = TemporaryPropMatcher.Matcher.MatchAtom(lData.Temporary.Value);
                        }
                    }
                    else
                    {
                        lmrData = MatchResult.Fail;
                    }
                    if ((lmrData.Success == false))
                    {
                        return lmrData;
                    }
                    retVal = retVal.Combine(lmrData);
                    // Property IfNotExist
                    if (((lData.IfNotExist.HasValue 
                                && IfNotExistPropMatcher.Specified) 
                                || (lData.IfNotExist.HasValue == false 
                                && IfNotExistPropMatcher.Specified == false)))
                    {
                        if ((lData.IfNotExist.HasValue == false))
                        {
                            lmrData = new MatchResult(true);
                        }
                        else
                        {
                            // IfNotExist is matched as a compound, as OrReplace is, once presence
                            // and specification agree.
                            lmrData = IfNotExistPropMatcher.Matcher.MatchCompound(lData.IfNotExist.Value);
                        }
                    }
                    else
                    {
                        lmrData = MatchResult.Fail;
                    }
                    if ((lmrData.Success == false))
                    {
                        return lmrData;
                    }
                    retVal = retVal.Combine(lmrData);
                    // Property Name
                    lmrData = NamePropMatcher.MatchCompound(lData.Name);
                    if ((lmrData.Success == false))
                    {
                        return lmrData;
                    }
                    retVal = retVal.Combine(lmrData);
                    // Property Options
                    lmrData = OptionsPropMatcher.Match(0, lData.Options);
                    // OptionsPropMatcher.Match was called with start index 0 and the full Options
                    // collection. Its verdict is used as is, and a failure ends the match here.
                    if ((lmrData.Success == false))
                    {
                        return lmrData;
                    }
                    retVal = retVal.Combine(lmrData);
                }
                else
                {
                    retVal = MatchResult.Fail;
                }
                return retVal;
            }
            
            /// <summary>
            /// Five nested levels, one per property, each starting from a state produced by the
            /// level above. The total count multiplies along each path. For example, two OrReplace
            /// candidates, one each for Temporary and IfNotExist, three Name results per state and
            /// one Options result per state yield six results. Any level with no candidates for a
            /// state cuts that path off silently.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult lbs = currBs;
                if ((compound is SfCreateStage))
                {
                    SfCreateStage lc = ((SfCreateStage)(compound));
                    // Property OrReplace
                    IEnumerable<IMatchResult> matches;
                    if ((lc.OrReplace.HasValue && OrReplacePropMatcher.Specified))
                    {
                        matches = OrReplacePropMatcher.Matcher.MultiMatchCompound(lc.OrReplace.Value, lbs, ctxt);
                    }
                    else if (((lc.OrReplace.HasValue == false) 
                                && (OrReplacePropMatcher.Specified == false)))
                    {
                        matches = MatchResult.SingleElementSequence(lbs);
                    }
                    else
                    {
                        // An empty candidate set: the presence mismatch on OrReplace means no
                        // result is yielded for this node at all.
                        matches = new IMatchResult[0] ;
                    }
                    foreach (IMatchResult m_1 in matches)
                    {
                        // Property Temporary
                        IEnumerable<IMatchResult> matches_1;
                        lbs = m_1;
                        if ((lc.Temporary.HasValue && TemporaryPropMatcher.Specified))
                        {
                            // Temporary candidates come from MultiMatchAtom, which matches the
                            // atom form used in Match.
                            matches_1 = TemporaryPropMatcher.Matcher.MultiMatchAtom(lc.Temporary.Value, lbs, ctxt);
                        }
                        else if (((lc.Temporary.HasValue == false) 
                                    && (TemporaryPropMatcher.Specified == false)))
                        {
                            // Absent and unspecified Temporary keeps the current state as the only
                            // candidate.
                            matches_1 = MatchResult.SingleElementSequence(lbs);
                        }
                        else
                        {
                            matches_1 = new IMatchResult[0] ;
                        }
                        foreach (IMatchResult m_2 in matches_1)
                        {
                            // Property IfNotExist
                            IEnumerable<IMatchResult> matches_2;
                            lbs = m_2;
                            if ((lc.IfNotExist.HasValue && IfNotExistPropMatcher.Specified))
                            {
                                matches_2 = IfNotExistPropMatcher.Matcher.MultiMatchCompound(lc.IfNotExist.Value, lbs, ctxt);
                            }
                            else if (((lc.IfNotExist.HasValue == false) 
                                        && (IfNotExistPropMatcher.Specified == false)))
                            {
                                // An absent IfNotExist with an unspecified matcher passes the
                                // state through, so Name is still reached.
                                matches_2 = MatchResult.SingleElementSequence(lbs);
                            }
                            else
                            {
                                matches_2 = new IMatchResult[0] ;
                            }
                            foreach (IMatchResult m_3 in matches_2)
                            {
                                // Property Name
                                lbs = m_3;
                                foreach (IMatchResult m_4 in NamePropMatcher.MultiMatchCompound(lc.Name, lbs, ctxt))
                                {
                                    // Property Options
                                    lbs = m_4;
                                    // The Options sequence matcher starts at index 0 from the
                                    // current state, and each result it yields becomes a final
                                    // match.
                                    foreach (IMatchResult m_5 in OptionsPropMatcher.MultiMatch(0, lc.Options, lbs, ctxt))
                                    {
                                        lbs = m_5;
                                        yield return lbs;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Produces (SfCreateStage _: ((@`_.OrReplace` :A)&amp;(@`_.Temporary`
            /// :B)&amp;(@`_.IfNotExist` :C)&amp;(@`_.Name` :D)&amp;(@`_.Options` :E))), where A to
            /// E are the child matchers' own pattern text.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfCreateStage _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OrReplace` :");
                this.OrReplacePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Temporary` :");
                this.TemporaryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IfNotExist` :");
                this.IfNotExistPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                this.OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches an SfNameExprStageOption whose single Value property satisfies ValuePropMatcher.
        /// Value has no presence check, so it is always passed to that matcher.
        /// </summary>
        public class SfNameExprStageOptionMatcher : BaseTypeMatcher
        {
            private IMatcher ValuePropMatcher;
            
            public SfNameExprStageOptionMatcher(IMatcher ValuePropMatcher) : 
                    base()
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }
            
            /// <summary>
            /// Succeeds only for an SfNameExprStageOption whose Value matches. A failing Value
            /// result is returned as is, and a successful one is combined onto a plain success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retVal;
                if ((compound is SfNameExprStageOption))
                {
                    IMatchResult lmrData;
                    SfNameExprStageOption lData = ((SfNameExprStageOption)(compound));
                    retVal = new MatchResult(true);
                    // Property Value
                    lmrData = ValuePropMatcher.MatchCompound(lData.Value);
                    if ((lmrData.Success == false))
                    {
                        return lmrData;
                    }
                    retVal = retVal.Combine(lmrData);
                }
                else
                {
                    retVal = MatchResult.Fail;
                }
                return retVal;
            }
            
            /// <summary>
            /// Yields one result for each result ValuePropMatcher produces from the current state.
            /// A wrong node type, or no Value matches, yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult lbs = currBs;
                if ((compound is SfNameExprStageOption))
                {
                    SfNameExprStageOption lc = ((SfNameExprStageOption)(compound));
                    // Property Value
                    foreach (IMatchResult m_1 in ValuePropMatcher.MultiMatchCompound(lc.Value, lbs, ctxt))
                    {
                        lbs = m_1;
                        yield return lbs;
                    }
                }
            }
            
            /// <summary>
            /// Pattern text is (SfNameExprStageOption _: ((@`_.Value` :V))), where V is the child's
            /// own pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfNameExprStageOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Type-only matcher for SfForce nodes: there are no properties, so the type test is the
        /// whole check.
        /// </summary>
        public class SfForceMatcher : BaseTypeMatcher
        {
            public SfForceMatcher() : 
                    base()
            {
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retVal;
                if ((compound is SfForce))
                {
                    _ = ((SfForce)(compound));
                    retVal = new MatchResult(true);
                }
                else
                {
                    retVal = MatchResult.Fail;
                }
                return retVal;
            }
            
            /// <summary>
            /// Yields the unchanged incoming state once for an SfForce, and nothing for any other
            /// node.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult lbs = currBs;
                if ((compound is SfForce))
                {
                    _ = ((SfForce)(compound));
                    yield return lbs;
                }
            }
            
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfForce _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Type-only matcher for SfOrAlter: success depends solely on the node's runtime type.
        /// </summary>
        public class SfOrAlterMatcher : BaseTypeMatcher
        {
            public SfOrAlterMatcher() : 
                    base()
            {
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retVal;
                if ((compound is SfOrAlter))
                {
                    _ = ((SfOrAlter)(compound));
                    retVal = new MatchResult(true);
                }
                else
                {
                    retVal = MatchResult.Fail;
                }
                return retVal;
            }
            
            /// <summary>
            /// For an SfOrAlter the incoming state is yielded once, untouched. Otherwise the
            /// sequence is empty.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult lbs = currBs;
                if ((compound is SfOrAlter))
                {
                    _ = ((SfOrAlter)(compound));
                    yield return lbs;
                }
            }
            
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfOrAlter _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Type-only matcher for SfSecure nodes, with no child matchers and no bindings added.
        /// </summary>
        public class SfSecureMatcher : BaseTypeMatcher
        {
            public SfSecureMatcher() : 
                    base()
            {
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retVal;
                if ((compound is SfSecure))
                {
                    _ = ((SfSecure)(compound));
                    retVal = new MatchResult(true);
                }
                else
                {
                    retVal = MatchResult.Fail;
                }
                return retVal;
            }
            
            /// <summary>
            /// Yields currBs once for an SfSecure, and nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult lbs = currBs;
                if ((compound is SfSecure))
                {
                    _ = ((SfSecure)(compound));
                    yield return lbs;
                }
            }
            
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfSecure _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches SfTemporaryType on an optional LocalOrGlobal value, matched as an atom, and a
        /// required ScopedTemporary compound.
        /// </summary>
        public class SfTemporaryTypeMatcher : BaseTypeMatcher
        {
            private OptionMatcher LocalOrGlobalPropMatcher;
            private IMatcher ScopedTemporaryPropMatcher;
            
            public SfTemporaryTypeMatcher(OptionMatcher LocalOrGlobalPropMatcher, IMatcher ScopedTemporaryPropMatcher) : 
                    base()
            {
                this.LocalOrGlobalPropMatcher = LocalOrGlobalPropMatcher;
                this.ScopedTemporaryPropMatcher = ScopedTemporaryPropMatcher;
            }
            
            /// <summary>
            /// LocalOrGlobal is checked under the OptionMatcher presence rule before
            /// ScopedTemporary. A failure on either is returned at once, and a node of another type
            /// gets MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retVal;
                if ((compound is SfTemporaryType))
                {
                    IMatchResult lmrData;
                    SfTemporaryType lData = ((SfTemporaryType)(compound));
                    retVal = new MatchResult(true);
                    // Property LocalOrGlobal
                    if (((lData.LocalOrGlobal.HasValue 
                                && LocalOrGlobalPropMatcher.Specified) 
                                || (lData.LocalOrGlobal.HasValue == false 
                                && LocalOrGlobalPropMatcher.Specified == false)))
                    {
                        if ((lData.LocalOrGlobal.HasValue == false))
                        {
                            lmrData = new MatchResult(true);
                        }
                        else
                        {
                            // A present LocalOrGlobal is matched with MatchAtom, the same way as
                            // Temporary on a stage.
                            lmrData = LocalOrGlobalPropMatcher.Matcher.MatchAtom(lData.LocalOrGlobal.Value);
                        }
                    }
                    else
                    {
                        lmrData = MatchResult.Fail;
                    }
                    if ((lmrData.Success == false))
                    {
                        return lmrData;
                    }
                    retVal = retVal.Combine(lmrData);
                    // Property ScopedTemporary
                    lmrData = ScopedTemporaryPropMatcher.MatchCompound(lData.ScopedTemporary);
                    if ((lmrData.Success == false))
                    {
                        return lmrData;
                    }
                    retVal = retVal.Combine(lmrData);
                }
                else
                {
                    retVal = MatchResult.Fail;
                }
                return retVal;
            }
            
            /// <summary>
            /// Two nested levels: each LocalOrGlobal candidate state is passed into the
            /// ScopedTemporary matcher, and every resulting state is yielded. A presence mismatch
            /// on LocalOrGlobal yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult lbs = currBs;
                if ((compound is SfTemporaryType))
                {
                    SfTemporaryType lc = ((SfTemporaryType)(compound));
                    // Property LocalOrGlobal
                    IEnumerable<IMatchResult> matches;
                    if ((lc.LocalOrGlobal.HasValue && LocalOrGlobalPropMatcher.Specified))
                    {
                        matches = LocalOrGlobalPropMatcher.Matcher.MultiMatchAtom(lc.LocalOrGlobal.Value, lbs, ctxt);
                    }
                    else if (((lc.LocalOrGlobal.HasValue == false) 
                                && (LocalOrGlobalPropMatcher.Specified == false)))
                    {
                        matches = MatchResult.SingleElementSequence(lbs);
                    }
                    else
                    {
                        // Presence and specification disagree on LocalOrGlobal, so no candidate
                        // continues to ScopedTemporary.
                        matches = new IMatchResult[0] ;
                    }
                    foreach (IMatchResult m_1 in matches)
                    {
                        // Property ScopedTemporary
                        lbs = m_1;
                        foreach (IMatchResult m_2 in ScopedTemporaryPropMatcher.MultiMatchCompound(lc.ScopedTemporary, lbs, ctxt))
                        {
                            lbs = m_2;
                            yield return lbs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Pattern text is (SfTemporaryType _: ((@`_.LocalOrGlobal`
            /// :L)&amp;(@`_.ScopedTemporary` :S))), in the same order as the match checks.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfTemporaryType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LocalOrGlobal` :");
                this.LocalOrGlobalPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ScopedTemporary` :");
                this.ScopedTemporaryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public partial class SfCreateStreamMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matchers for SfCreateStream properties. The OptionMatcher fields pair with
            /// optional properties under the rule that presence and Specified must agree. The
            /// IMatcher fields pair with properties that are always matched.
            /// </summary>
            private OptionMatcher OrReplacePropMatcher;
            private OptionMatcher IfNotExistsPropMatcher;
            private IMatcher NamePropMatcher;
            private OptionMatcher CopyGrantsPropMatcher;
            private IMatcher StreamSourcePropMatcher;
            private IMatcher SourceNamePropMatcher;
            /// <summary>
            /// An OptionMatcher, so a time-travel clause is optional and follows the same presence
            /// rule as OrReplace.
            /// </summary>
            private OptionMatcher AtBeforeTimeTravelPropMatcher;
            /// <summary>
            /// A sequence matcher over create-table options, typed to ISqlCreateTableOption rather
            /// than to a stream-specific option type.
            /// </summary>
            private ISeqMatcher<ISqlCreateTableOption> ConfigurationElementsPropMatcher;
            
            /// <summary>
            /// Stores all eight property matchers in the order given, with no checks or defaults.
            /// </summary>
            public SfCreateStreamMatcher(OptionMatcher OrReplacePropMatcher, OptionMatcher IfNotExistsPropMatcher, IMatcher NamePropMatcher, OptionMatcher CopyGrantsPropMatcher, IMatcher StreamSourcePropMatcher, IMatcher SourceNamePropMatcher, OptionMatcher AtBeforeTimeTravelPropMatcher, ISeqMatcher<ISqlCreateTableOption> ConfigurationElementsPropMatcher) : 
                    base()
            {
                this.OrReplacePropMatcher = OrReplacePropMatcher;
                this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.CopyGrantsPropMatcher = CopyGrantsPropMatcher;
                this.StreamSourcePropMatcher = StreamSourcePropMatcher;
                this.SourceNamePropMatcher = SourceNamePropMatcher;
                this.AtBeforeTimeTravelPropMatcher = AtBeforeTimeTravelPropMatcher;
                this.ConfigurationElementsPropMatcher = ConfigurationElementsPropMatcher;
            }
        }
    }
}
