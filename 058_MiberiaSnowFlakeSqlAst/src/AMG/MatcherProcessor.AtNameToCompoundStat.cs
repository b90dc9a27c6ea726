/*
 * Matchers for several Snowflake AST node types, nested in MatcherProcessor, each testing a
 * compound node's runtime type and then checking its properties with matchers received through the
 * constructor. Match walks the properties in a fixed order, combines each success into one result
 * and returns the first failing result as soon as one appears. MultiMatchCompound threads an
 * accumulated result through nested enumerations and yields every combined alternative.
 * GenerateMatchinePattern writes a textual pattern with the same structure into a shared
 * StringBuilder. Optional properties pair with an OptionMatcher whose Specified flag must agree
 * with whether the node holds a value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.SnowFlake.Sql.Ast.AMG;

/// <summary>
/// A MatcherProcessor abstract class that implements the visitor pattern.
/// Defines a Match/Multi-Match for all the 
/// derivations of Zenletia.Common.AST.Node 
/// </summary>
///
public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    #region Node matchers

    // Match a node not a sequence
    public partial class SfAtNameMatcher : BaseTypeMatcher
    {
        #region Matchers for the properties
        #endregion Matchers for the properties

        #region Constructor
        #endregion Constructor
        #region Single matchers

        /// <summary>
        /// Writes "(SfAtName _: ((@`_.Name` :" and then lets NamePropMatcher append its own pattern
        /// into the same builder before the three closing parentheses. The result is one nested
        /// expression, so the property pattern must not close any bracket it did not open.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SfAtName _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Name` :");
            NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }

        #endregion Single matchers

        #region Multi matchers
        #endregion Multi matchers
    }


    // Match a node not a sequence
    public class SfBeginMatcher : BaseTypeMatcher
    {
        #region Matchers for the properties
        #endregion Matchers for the properties

        #region Constructor

        /// <summary>
        /// SfBegin carries no property matchers, so the constructor stores nothing and the runtime
        /// type alone decides a match.
        /// </summary>
        public SfBeginMatcher()
        {
        }

        #endregion Constructor

        #region Single matchers

        /// <summary>
        /// Any SfBegin, whatever its contents, gets a fresh successful result. Every other node
        /// type, including other statement nodes, gets MatchResult.Fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SfBegin defkNd)
            {
                return new MatchResult(true);
            }
            else
            {
                return MatchResult.Fail;
            }
        }

        /// <summary>
        /// An SfBegin yields the incoming accumulated result unchanged, exactly once. Any other
        /// node yields nothing, and an empty sequence is how the multi-match path reports no match.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            if (compound is SfBegin defkNd)
            {
                yield return currBs;
            }
            yield break;
        }


        /// <summary>
        /// With no properties there is no ": (...)" clause, so the pattern is just "(SfBegin _)".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SfBegin _");
            builder.Append(")");
        }

        #endregion Single matchers

        #region Multi matchers
        #endregion Multi matchers
    }



    // Match a node not a sequence
    public class SfCallerMatcher : BaseTypeMatcher
    {
        #region Matchers for the properties
        #endregion Matchers for the properties

        #region Constructor

        public SfCallerMatcher()
        {
        }

        #endregion Constructor

        #region Single matchers

        /// <summary>
        /// Pure type test, like the other property-less matchers in this class: an SfCaller
        /// succeeds and everything else fails.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SfCaller defkNd)
            {
                return new MatchResult(true);
            }
            else
            {
                return MatchResult.Fail;
            }
        }

        /// <summary>
        /// Yields currBs once for an SfCaller and no alternatives for anything else.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            if (compound is SfCaller defkNd)
            {
                yield return currBs;
            }
            yield break;
        }


        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SfCaller _");
            builder.Append(")");
        }

        #endregion Single matchers

        #region Multi matchers
        #endregion Multi matchers
    }



    // Match a node not a sequence
    public class SfOwnerMatcher : BaseTypeMatcher
    {
        #region Matchers for the properties
        #endregion Matchers for the properties

        #region Constructor

        public SfOwnerMatcher()
        {
        }

        #endregion Constructor

        #region Single matchers

        /// <summary>
        /// An SfOwner matches with a fresh success, with no property checks.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SfOwner defkNd)
            {
                return new MatchResult(true);
            }
            else
            {
                return MatchResult.Fail;
            }
        }

        /// <summary>
        /// Passes the accumulated result through unchanged for an SfOwner; other nodes end the
        /// sequence empty.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            if (compound is SfOwner defkNd)
            {
                yield return currBs;
            }
            yield break;
        }


        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SfOwner _");
            builder.Append(")");
        }

        #endregion Single matchers

        #region Multi matchers
        #endregion Multi matchers
    }



    // Match a node not a sequence
    public class SfCloneStatementMatcher : BaseTypeMatcher
    {
        #region Matchers for the properties

        /// <summary>
        /// Optional-property matcher: its Specified flag must agree with whether the node's
        /// AtBeforeTimeTravel holds a value.
        /// </summary>
        OptionMatcher AtBeforeTimeTravelPropMatcher;
        /// <summary>
        /// Required-property matcher; it is consulted on every SfCloneStatement, with no presence
        /// check.
        /// </summary>
        IMatcher SourceNamePropMatcher;

        #endregion Matchers for the properties

        #region Constructor

        /// <summary>
        /// The parameter order differs from the field declaration order, but Match,
        /// MultiMatchCompound and the pattern all visit SourceName first and AtBeforeTimeTravel
        /// second.
        /// </summary>
        public SfCloneStatementMatcher(
        IMatcher SourceNamePropMatcher,
        OptionMatcher AtBeforeTimeTravelPropMatcher)
        {

            this.SourceNamePropMatcher = SourceNamePropMatcher;
            this.AtBeforeTimeTravelPropMatcher = AtBeforeTimeTravelPropMatcher;

        }

        #endregion Constructor

        #region Single matchers

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SfCloneStatement defkNd)
            {
                IMatchResult bs = new MatchResult(true);


                // The failing result from the source-name matcher is returned as it is rather than
                // replaced with MatchResult.Fail, so callers see that matcher's own outcome.
                IMatchResult currBs = SourceNamePropMatcher.MatchCompound(defkNd.SourceName);
                if (!currBs.Success) return currBs;
                bs = bs.Combine(currBs);



                // There are three cases. If the node has the clause and the matcher is specified,
                // the inner matcher decides. If both are absent, the step succeeds. If exactly one
                // side is present, the step fails. For example, a clone with no time-travel clause
                // checked against a specified matcher fails here.
                if (defkNd.AtBeforeTimeTravel.HasValue && AtBeforeTimeTravelPropMatcher.Specified)
                    currBs = AtBeforeTimeTravelPropMatcher.Matcher.MatchCompound(defkNd.AtBeforeTimeTravel.Value);
                else if (!defkNd.AtBeforeTimeTravel.HasValue && !AtBeforeTimeTravelPropMatcher.Specified)
                    currBs = new MatchResult(true);
                else
                    currBs = MatchResult.Fail;

                if (!currBs.Success) return currBs;
                // bs starts as a plain success and absorbs each property's result through Combine,
                // so the returned value carries whatever both property matchers contributed.
                bs = bs.Combine(currBs);




                return bs;
            }
            else
            {
                return MatchResult.Fail;
            }
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            if (compound is SfCloneStatement defkNd)
            {
                // localBs carries the accumulated result forward; each SourceName alternative
                // becomes the input for the AtBeforeTimeTravel step.
                var localBs = currBs;


                foreach (var srcbs in SourceNamePropMatcher.MultiMatchCompound(defkNd.SourceName, localBs, ctxt))
                {
                    localBs = srcbs;

                    // For every SourceName alternative, a present-and-specified clause yields
                    // every alternative from the inner matcher, and an absent-and-unspecified
                    // clause yields the source alternative itself. A disagreement ends the whole
                    // enumeration. That condition depends only on the node and the matcher, so it
                    // is the same for every alternative and triggers on the first one.
                    if (defkNd.AtBeforeTimeTravel.HasValue && AtBeforeTimeTravelPropMatcher.Specified)
                        foreach (var bs in AtBeforeTimeTravelPropMatcher.Matcher.MultiMatchCompound(defkNd.AtBeforeTimeTravel.Value, localBs, ctxt))
                        {
                            localBs = bs;
                            yield return localBs;
                        }
                    else if (!defkNd.AtBeforeTimeTravel.HasValue && !AtBeforeTimeTravelPropMatcher.Specified)
                        yield return localBs;
                    else
                        yield break;

                }
            }
        }


        /// <summary>
        /// Property clauses are joined with "&amp;", each labelled with its path, such as
        /// @`_.SourceName`, and then followed by the nested matcher's own pattern.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SfCloneStatement _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.SourceName` :");
            SourceNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.AtBeforeTimeTravel` :");
            AtBeforeTimeTravelPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }

        #endregion Single matchers

        #region Multi matchers
        #endregion Multi matchers
    }



    // Match a node not a sequence
    public class SfColonAssignMatcher : BaseTypeMatcher
    {
        #region Matchers for the properties
        #endregion Matchers for the properties

        #region Constructor

        public SfColonAssignMatcher(
        )
        {

        }

        #endregion Constructor

        #region Single matchers

        /// <summary>
        /// An SfColonAssign matches on type alone; its constructor takes no arguments and stores
        /// nothing.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SfColonAssign defkNd)
            {
                return new MatchResult(true);
            }
            else
            {
                return MatchResult.Fail;
            }
        }

        /// <summary>
        /// Yields currBs once for an SfColonAssign and nothing for any other node.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            if (compound is SfColonAssign defkNd)
            {
                yield return currBs;
            }
            yield break;
        }


        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SfColonAssign _");
            builder.Append(")");
        }

        #endregion Single matchers

        #region Multi matchers
        #endregion Multi matchers
    }



    // Match a node not a sequence
    public class SfCommentOnMatcher : BaseTypeMatcher
    {
        #region Matchers for the properties

        /// <summary>
        /// All four properties of SfCommentOn are optional. The fields are declared alphabetically,
        /// but matching visits IfExists, On, CommentedObjectType and AsIsComment in that order.
        /// </summary>
        OptionMatcher AsIsCommentPropMatcher;
        OptionMatcher CommentedObjectTypePropMatcher;
        OptionMatcher IfExistsPropMatcher;
        OptionMatcher OnPropMatcher;

        #endregion Matchers for the properties

        #region Constructor

        public SfCommentOnMatcher(
        OptionMatcher IfExistsPropMatcher,
        OptionMatcher OnPropMatcher,
        OptionMatcher CommentedObjectTypePropMatcher,
        OptionMatcher AsIsCommentPropMatcher)
        {

            this.IfExistsPropMatcher = IfExistsPropMatcher;
            this.OnPropMatcher = OnPropMatcher;
            this.CommentedObjectTypePropMatcher = CommentedObjectTypePropMatcher;
            this.AsIsCommentPropMatcher = AsIsCommentPropMatcher;

        }

        #endregion Constructor

        #region Single matchers

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SfCommentOn defkNd)
            {
                IMatchResult bs = new MatchResult(true);


                IMatchResult currBs;
                // The same three-way presence rule as the clone matcher: both present delegates,
                // both absent succeeds, and a mismatch fails.
                if (defkNd.IfExists.HasValue && IfExistsPropMatcher.Specified)
                    currBs = IfExistsPropMatcher.Matcher.MatchCompound(defkNd.IfExists.Value);
                else if (!defkNd.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                    currBs = new MatchResult(true);
                else
                    currBs = MatchResult.Fail;

                if (!currBs.Success) return currBs;
                bs = bs.Combine(currBs);

                // On is checked with MatchAtom rather than MatchCompound, so its value goes
                // through the atom path of the matcher instead of being treated as a node.
                if (defkNd.On.HasValue && OnPropMatcher.Specified)
                    currBs = OnPropMatcher.Matcher.MatchAtom(defkNd.On.Value);
                else if (!defkNd.On.HasValue && !OnPropMatcher.Specified)
                    currBs = new MatchResult(true);
                else
                    currBs = MatchResult.Fail;

                if (!currBs.Success) return currBs;
                bs = bs.Combine(currBs);



                if (defkNd.CommentedObjectType.HasValue && CommentedObjectTypePropMatcher.Specified)
                    currBs = CommentedObjectTypePropMatcher.Matcher.MatchCompound(defkNd.CommentedObjectType.Value);
                else if (!defkNd.CommentedObjectType.HasValue && !CommentedObjectTypePropMatcher.Specified)
                    currBs = new MatchResult(true);
                else
                    currBs = MatchResult.Fail;

                if (!currBs.Success) return currBs;
                bs = bs.Combine(currBs);



                // The last optional check. Only when all four steps succeed is the accumulated bs
                // returned.
                if (defkNd.AsIsComment.HasValue && AsIsCommentPropMatcher.Specified)
                    currBs = AsIsCommentPropMatcher.Matcher.MatchCompound(defkNd.AsIsComment.Value);
                else if (!defkNd.AsIsComment.HasValue && !AsIsCommentPropMatcher.Specified)
                    currBs = new MatchResult(true);
                else
                    currBs = MatchResult.Fail;

                if (!currBs.Success) return currBs;
                bs = bs.Combine(currBs);






                return bs;
            }
            else
            {
                return MatchResult.Fail;
            }
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            if (compound is SfCommentOn defkNd)
            {
                var localBs = currBs;


                // Each level of nesting chooses the inner matcher's alternatives, a one-element
                // sequence carrying localBs forward when both sides are absent, or yield break on
                // a mismatch. The one-element sequence keeps all four levels the same shape, so
                // the nested loops need no special case for missing clauses.
                IEnumerable<IMatchResult> ifExistsResults;
                if (defkNd.IfExists.HasValue && IfExistsPropMatcher.Specified)
                    ifExistsResults = IfExistsPropMatcher.Matcher.MultiMatchCompound(defkNd.IfExists.Value, localBs, ctxt);
                else if (!defkNd.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                    ifExistsResults = MatchResult.SingleElementSequence(localBs);
                else
                    yield break;

                // The inner presence checks run only when an outer level yields at least one
                // alternative. For example, if IfExists yields 2 alternatives, On yields 3, and
                // the last two each yield 1, up to 6 combined results come out.
                foreach (var bs in ifExistsResults)
                {
                    localBs = bs;

                    IEnumerable<IMatchResult> onResults;
                    // The On level uses MultiMatchAtom, matching its atom-based check in Match.
                    if (defkNd.On.HasValue && OnPropMatcher.Specified)
                        onResults = OnPropMatcher.Matcher.MultiMatchAtom(defkNd.On.Value, localBs, ctxt);
                    else if (!defkNd.On.HasValue && !OnPropMatcher.Specified)
                        onResults = MatchResult.SingleElementSequence(localBs);
                    else
                        yield break;

                    foreach (var bs4428 in onResults)
                    {
                        localBs = bs4428;

                        IEnumerable<IMatchResult> commentedObjectTypeResults;
                        if (defkNd.CommentedObjectType.HasValue && CommentedObjectTypePropMatcher.Specified)
                            commentedObjectTypeResults = CommentedObjectTypePropMatcher.Matcher.MultiMatchCompound(defkNd.CommentedObjectType.Value, localBs, ctxt);
                        else if (!defkNd.CommentedObjectType.HasValue && !CommentedObjectTypePropMatcher.Specified)
                            commentedObjectTypeResults = MatchResult.SingleElementSequence(localBs);
                        else
                            yield break;

                        foreach (var bs4429 in commentedObjectTypeResults)
                        {
                            localBs = bs4429;

                            IEnumerable<IMatchResult> asIsCommentResults;
                            if (defkNd.AsIsComment.HasValue && AsIsCommentPropMatcher.Specified)
                                asIsCommentResults = AsIsCommentPropMatcher.Matcher.MultiMatchCompound(defkNd.AsIsComment.Value, localBs, ctxt);
                            else if (!defkNd.AsIsComment.HasValue && !AsIsCommentPropMatcher.Specified)
                                asIsCommentResults = MatchResult.SingleElementSequence(localBs);
                            else
                                yield break;

                            // Only alternatives that survived all four levels reach this loop, and
                            // each one is yielded as a complete combined result.
                            foreach (var bs4430 in asIsCommentResults)
                            {
                                localBs = bs4430;
                                yield return localBs;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// The pattern lists the four property clauses joined with "&amp;", in the same order that
        /// Match checks them.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SfCommentOn _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.IfExists` :");
            IfExistsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.On` :");
            OnPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.CommentedObjectType` :");
            CommentedObjectTypePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.AsIsComment` :");
            AsIsCommentPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }

        #endregion Single matchers

        #region Multi matchers
        #endregion Multi matchers
    }



    // Match a node not a sequence
    public class SfCommentOnDynamicTableMatcher : BaseTypeMatcher
    {
        #region Matchers for the properties

        /// <summary>
        /// Required matcher for the single ObjectName property; the node type has no optional
        /// parts.
        /// </summary>
        IMatcher ObjectNamePropMatcher;

        #endregion Matchers for the properties

        #region Constructor

        public SfCommentOnDynamicTableMatcher(
        IMatcher ObjectNamePropMatcher)
        {

            this.ObjectNamePropMatcher = ObjectNamePropMatcher;

        }

        #endregion Constructor

        #region Single matchers

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SfCommentOnDynamicTable defkNd)
            {
                IMatchResult bs = new MatchResult(true);


                // The object name is always matched, and its failure result is passed back
                // directly.
                IMatchResult currBs = ObjectNamePropMatcher.MatchCompound(defkNd.ObjectName);
                if (!currBs.Success) return currBs;
                bs = bs.Combine(currBs);




                return bs;
            }
            else
            {
                return MatchResult.Fail;
            }
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            if (compound is SfCommentOnDynamicTable defkNd)
            {
                var localBs = currBs;


                // Each alternative from the object-name matcher is a complete match for this node,
                // so it is yielded at once.
                foreach (var onbs in ObjectNamePropMatcher.MultiMatchCompound(defkNd.ObjectName, localBs, ctxt))
                {
                    localBs = onbs;
                    yield return localBs;
                }
            }
        }


        /// <summary>
        /// The pattern has a single labelled clause for ObjectName inside the node's ": (...)"
        /// wrapper.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SfCommentOnDynamicTable _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.ObjectName` :");
            ObjectNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }

        #endregion Single matchers

        #region Multi matchers
        #endregion Multi matchers
    }



    // Match a node not a sequence
    public class SfCommitMatcher : BaseTypeMatcher
    {
        #region Matchers for the properties
        #endregion Matchers for the properties

        #region Constructor

        public SfCommitMatcher()
        {
        }

        #endregion Constructor

        #region Single matchers

        /// <summary>
        /// An SfCommit matches on type alone, with no property matchers.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SfCommit defkNd)
            {
                return new MatchResult(true);
            }
            else
            {
                return MatchResult.Fail;
            }
        }

        /// <summary>
        /// Yields currBs once for an SfCommit and otherwise an empty sequence.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            if (compound is SfCommit defkNd)
            {
                yield return currBs;
            }
            yield break;
        }


        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SfCommit _");
            builder.Append(")");
        }

        #endregion Single matchers

        #region Multi matchers
        #endregion Multi matchers
    }



    // Match a node not a sequence
    public partial class SfCompoundStatMatcher : BaseTypeMatcher
    {
        #region Matchers for the properties

        /// <summary>
        /// Four optional matchers plus one sequence matcher for the statement list; the constructor
        /// takes them in a different order from this declaration.
        /// </summary>
        OptionMatcher AtomicPropMatcher;
        OptionMatcher DeclareSectionPropMatcher;
        OptionMatcher EndLabelNamePropMatcher;
        OptionMatcher ExceptionPropMatcher;
        /// <summary>
        /// Sequence matcher over the statement list, used instead of an OptionMatcher because the
        /// list is always present.
        /// </summary>
        ISeqMatcher<ISqlStatement> StatementsPropMatcher;

        #endregion Matchers for the properties

        #region Constructor

        public SfCompoundStatMatcher(
        OptionMatcher DeclareSectionPropMatcher,
        OptionMatcher AtomicPropMatcher,
        ISeqMatcher<ISqlStatement> StatementsPropMatcher,
        OptionMatcher ExceptionPropMatcher,
        OptionMatcher EndLabelNamePropMatcher)
        {

            this.DeclareSectionPropMatcher = DeclareSectionPropMatcher;
            this.AtomicPropMatcher = AtomicPropMatcher;
            this.StatementsPropMatcher = StatementsPropMatcher;
            this.ExceptionPropMatcher = ExceptionPropMatcher;
            this.EndLabelNamePropMatcher = EndLabelNamePropMatcher;

        }

        #endregion Constructor

        #region Single matchers

        /// <summary>
        /// Properties are checked in the order DeclareSection, Atomic, Statements, Exception and
        /// EndLabelName, stopping at the first failure and returning that failing result.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SfCompoundStat defkNd)
            {
                IMatchResult bs = new MatchResult(true);


                IMatchResult currBs;
                if (defkNd.DeclareSection.HasValue && DeclareSectionPropMatcher.Specified)
                    currBs = DeclareSectionPropMatcher.Matcher.MatchCompound(defkNd.DeclareSection.Value);
                else if (!defkNd.DeclareSection.HasValue && !DeclareSectionPropMatcher.Specified)
                    currBs = new MatchResult(true);
                else
                    currBs = MatchResult.Fail;

                if (!currBs.Success) return currBs;
                bs = bs.Combine(currBs);



                // Atomic goes through MatchAtom, like On in SfCommentOn, while the other optional
                // properties here use MatchCompound.
                if (defkNd.Atomic.HasValue && AtomicPropMatcher.Specified)
                    currBs = AtomicPropMatcher.Matcher.MatchAtom(defkNd.Atomic.Value);
                else if (!defkNd.Atomic.HasValue && !AtomicPropMatcher.Specified)
                    currBs = new MatchResult(true);
                else
                    currBs = MatchResult.Fail;

                if (!currBs.Success) return currBs;
                bs = bs.Combine(currBs);

                // Statements has no presence check: the sequence matcher always runs, receiving 0
                // and the full Statements list, and a failed sequence match ends the whole match.
                currBs = StatementsPropMatcher.Match(0, defkNd.Statements);
                if (!currBs.Success) return currBs;
                bs = bs.Combine(currBs);


                if (defkNd.Exception.HasValue && ExceptionPropMatcher.Specified)
                    currBs = ExceptionPropMatcher.Matcher.MatchCompound(defkNd.Exception.Value);
                else if (!defkNd.Exception.HasValue && !ExceptionPropMatcher.Specified)
                    currBs = new MatchResult(true);
                else
                    currBs = MatchResult.Fail;

                if (!currBs.Success) return currBs;
                bs = bs.Combine(currBs);



                // EndLabelName is the last check, so a compound statement whose label presence
                // disagrees with the matcher fails even after every earlier property has matched.
                if (defkNd.EndLabelName.HasValue && EndLabelNamePropMatcher.Specified)
                    currBs = EndLabelNamePropMatcher.Matcher.MatchCompound(defkNd.EndLabelName.Value);
                else if (!defkNd.EndLabelName.HasValue && !EndLabelNamePropMatcher.Specified)
                    currBs = new MatchResult(true);
                else
                    currBs = MatchResult.Fail;

                if (!currBs.Success) return currBs;
                bs = bs.Combine(currBs);



                return bs;
            }
            else
            {
                return MatchResult.Fail;
            }
        }

        #endregion Single matchers
    }

    #endregion
}
