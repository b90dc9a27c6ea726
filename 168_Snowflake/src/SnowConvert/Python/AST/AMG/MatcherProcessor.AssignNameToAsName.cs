/*
 * Matches Python assignment-related syntax nodes against patterns, with one matcher class per node
 * kind, each holding one sub-matcher per node property supplied through its constructor. Match
 * tests a node once: it checks the runtime type, runs the property matchers in declaration order,
 * stops at the first failure and returns that failing result, and otherwise combines every
 * property result into one. MultiMatchCompound does the same as a lazy backtracking search,
 * threading the result reached so far into the next property's matcher and yielding each full
 * combination. GenerateMatchinePattern writes the equivalent pattern text into a StringBuilder by
 * recursing into the property matchers. For an optional property, held in an OptionMatcher,
 * presence on the node must agree with whether the pattern specified that property.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Text;

namespace Snowflake.SnowConvert.Python.AST.AMG
{
    public abstract partial class MatcherProcessor: BaseMatcherProcessor{ 
        public partial class PyAssignAugAssignMatcher: BaseTypeMatcher {
            /// <summary>
            /// Stores the three property matchers used by Match, MultiMatchCompound and
            /// GenerateMatchinePattern; none is checked for null here, so a null one only shows up
            /// when a matching or pattern method calls it.
            /// </summary>
            public PyAssignAugAssignMatcher(IMatcher SingleTargetPropMatcher, IMatcher AugAssignPropMatcher, IMatcher AnnotatedPropMatcher) {
                this.SingleTargetPropMatcher = SingleTargetPropMatcher;
                this.AugAssignPropMatcher = AugAssignPropMatcher;
                this.AnnotatedPropMatcher = AnnotatedPropMatcher;
            }
    
            /// <summary>
            /// Returns MatchResult.Fail for any other node type; otherwise checks SingleTarget,
            /// then AugAssign, then Annotated, returning the first unsuccessful result unchanged so
            /// the caller sees that property's failure, and on success the combination of all
            /// three.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if(compound is PyAssignAugAssign) {
                    var node = (PyAssignAugAssign)compound;
                    // The fold starts from a fresh successful result, so the value returned on
                    // success is the three property results combined in order.
                    var bs = new MatchResult(true);
                    var mr = this.SingleTargetPropMatcher.MatchCompound(node.SingleTarget);
                    // Returning early means later properties are never matched after a failure;
                    // for example, a node whose SingleTarget fails never reaches
                    // AugAssignPropMatcher.
                    if(!mr.Success) {
                        return mr;
                    }
                    bs = bs.Combine(mr);
                    mr = this.AugAssignPropMatcher.MatchCompound(node.AugAssign);
                    if(!mr.Success) {
                        return mr;
                    }
                    bs = bs.Combine(mr);
                    mr = this.AnnotatedPropMatcher.MatchCompound(node.Annotated);
                    if(!mr.Success) {
                        return mr;
                    }
                    bs = bs.Combine(mr);
                    return bs;
                } else {
                    return MatchResult.Fail;
                }
            }
    
            /// <summary>
            /// Enumerates every way the three properties can match together, depth first: each
            /// result the SingleTarget matcher yields from currBs is fed to the AugAssign matcher,
            /// and each of those to the Annotated matcher. Each innermost result is yielded as a
            /// complete match, so 2 SingleTarget results, each followed by 1 AugAssign and 3
            /// Annotated results, give 6 results. A node of another type yields nothing rather than
            /// a failure value.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // nextBs is overwritten at each level before the next matcher is called, and each
                // inner call captures it at that moment, so every inner matcher starts from the
                // result of the loop directly enclosing it, not from a sibling alternative.
                var nextBs = currBs;
                if(compound is PyAssignAugAssign) {
                    var node = (PyAssignAugAssign)compound;
                    foreach(var mr in this.SingleTargetPropMatcher.MultiMatchCompound(node.SingleTarget, nextBs, ctxt)) {
                        nextBs = mr;
                        foreach(var mr2 in this.AugAssignPropMatcher.MultiMatchCompound(node.AugAssign, nextBs, ctxt)) {
                            nextBs = mr2;
                            foreach(var mr3 in this.AnnotatedPropMatcher.MultiMatchCompound(node.Annotated, nextBs, ctxt)) {
                                nextBs = mr3;
                                yield return nextBs;
                            }
                        }
                    }
                }
            }
    
            /// <summary>
            /// Writes "(PyAssignAugAssign _: ((@`_.SingleTarget` :A)&amp;(@`_.AugAssign`
            /// :B)&amp;(@`_.Annotated` :C)))", where A, B and C are the text each property matcher
            /// appends; the clauses are joined by &amp; in the order Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("PyAssignAugAssign _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SingleTarget` :");
                SingleTargetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AugAssign` :");
                AugAssignPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Annotated` :");
                AnnotatedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches PyAssignName nodes on four properties: Name as an atom, TypeHint as a compound,
        /// and two optional ones, BackSlash (an atom) and AssignAnnotatedRhs (a compound), whose
        /// matchers are OptionMatcher instances.
        /// </summary>
        public class PyAssignNameMatcher: BaseTypeMatcher {
            private IMatcher NamePropMatcher;
            private IMatcher TypeHintPropMatcher;
            /// <summary>
            /// An OptionMatcher supplies Specified, telling whether the pattern gives this
            /// property, and Matcher, the inner matcher that is used only when both the pattern and
            /// the node have a value.
            /// </summary>
            private OptionMatcher BackSlashPropMatcher;
            private OptionMatcher AssignAnnotatedRhsPropMatcher;

            public PyAssignNameMatcher(IMatcher NamePropMatcher, IMatcher TypeHintPropMatcher, OptionMatcher BackSlashPropMatcher, OptionMatcher AssignAnnotatedRhsPropMatcher) {
                this.NamePropMatcher = NamePropMatcher;
                this.TypeHintPropMatcher = TypeHintPropMatcher;
                this.BackSlashPropMatcher = BackSlashPropMatcher;
                this.AssignAnnotatedRhsPropMatcher = AssignAnnotatedRhsPropMatcher;
            }
    
            public override IMatchResult Match(ICompound compound) {
                if(compound is PyAssignName) {
                    var node = (PyAssignName)compound;
                    var bs = new MatchResult(true);
                    // Name is matched with MatchAtom rather than MatchCompound, so the name
                    // matcher must handle an atom value; TypeHint below goes through
                    // MatchCompound.
                    var mr = this.NamePropMatcher.MatchAtom(node.Name);
                    if(!mr.Success) {
                        return mr;
                    }
                    bs = bs.Combine(mr);
                    mr = this.TypeHintPropMatcher.MatchCompound(node.TypeHint);
                    if(!mr.Success) {
                        return mr;
                    }
                    bs = bs.Combine(mr);
                    // Four cases decide the optional BackSlash: node has a value and pattern
                    // specified one, so the inner matcher decides; neither has one, so a fresh
                    // success is used; otherwise the mismatch fails. For example, a node carrying
                    // a BackSlash matched against a pattern that left BackSlash unspecified fails
                    // here even if Name and TypeHint matched.
                    if(node.BackSlash.HasValue && BackSlashPropMatcher.Specified){
                        mr = this.BackSlashPropMatcher.Matcher.MatchAtom(node.BackSlash.Value);
                    }
                    else if(!node.BackSlash.HasValue && !BackSlashPropMatcher.Specified) {
                        mr = new MatchResult(true);
                    }
                    else {
                        mr = MatchResult.Fail;
                    }
                    if(!mr.Success) {
                        return mr;
                    }
                    bs = bs.Combine(mr);
                    // Same presence rule for AssignAnnotatedRhs, but its value is a compound and
                    // goes through MatchCompound; a node with this property never matches a
                    // pattern that leaves it unspecified, and a node without it never matches a
                    // pattern that specifies it.
                    if(node.AssignAnnotatedRhs.HasValue && AssignAnnotatedRhsPropMatcher.Specified){
                        mr = this.AssignAnnotatedRhsPropMatcher.Matcher.MatchCompound(node.AssignAnnotatedRhs.Value);
                    }
                    else if(!node.AssignAnnotatedRhs.HasValue && !AssignAnnotatedRhsPropMatcher.Specified) {
                        mr = new MatchResult(true);
                    }
                    else {
                        mr = MatchResult.Fail;
                    }
                    if(!mr.Success) {
                        return mr;
                    }
                    bs = bs.Combine(mr);
                    return bs;
                } else {
                    return MatchResult.Fail;
                }
            }
    
            /// <summary>
            /// Backtracking version of Match over the same four properties, nesting one loop per
            /// property so each alternative of an earlier property is tried with every alternative
            /// of the later ones. When an optional property is absent on both sides,
            /// MatchResult.SingleElementSequence passes the current result on as the single
            /// continuation, so the nesting stays the same whether or not the property is present.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var nextBs = currBs;
                if(compound is PyAssignName) {
                    var node = (PyAssignName)compound;
                    foreach(var mr in this.NamePropMatcher.MultiMatchAtom(node.Name, nextBs, ctxt)) {
                        nextBs = mr;
                        foreach(var mr2 in this.TypeHintPropMatcher.MultiMatchCompound(node.TypeHint, nextBs, ctxt)) {
                            nextBs = mr2;
                            // mr3 holds the continuation sequence for BackSlash, chosen by the
                            // same presence rule Match uses; choosing the sequence first lets one
                            // loop body serve all three cases.
                            IEnumerable<IMatchResult> mr3;
                            if(node.BackSlash.HasValue && BackSlashPropMatcher.Specified){
                                mr3 = this.BackSlashPropMatcher.Matcher.MultiMatchAtom(node.BackSlash.Value, nextBs, ctxt);
                            }
                            else if(!node.BackSlash.HasValue && !BackSlashPropMatcher.Specified) {
                                // Wraps the current result as the only continuation, so an option
                                // absent on both sides adds no branching.
                                mr3 = MatchResult.SingleElementSequence(nextBs);
                            }
                            else {
                                // yield break ends the whole enumeration, not just this branch.
                                // The presence test depends only on the node and the pattern, not
                                // on the Name or TypeHint alternative being tried, so if it fails
                                // it fails the first time it is reached and the method yields
                                // nothing, the multi-match counterpart of Match returning Fail.
                                yield break;
                            }
                            foreach(var mr4 in mr3) {
                                nextBs = mr4;
                                IEnumerable<IMatchResult> mr5;
                                if(node.AssignAnnotatedRhs.HasValue && AssignAnnotatedRhsPropMatcher.Specified){
                                    mr5 = this.AssignAnnotatedRhsPropMatcher.Matcher.MultiMatchCompound(node.AssignAnnotatedRhs.Value, nextBs, ctxt);
                                }
                                else if(!node.AssignAnnotatedRhs.HasValue && !AssignAnnotatedRhsPropMatcher.Specified) {
                                    mr5 = MatchResult.SingleElementSequence(nextBs);
                                }
                                else {
                                    // Same early stop for AssignAnnotatedRhs; the check runs
                                    // before the innermost loop, so a mismatch ends the sequence
                                    // before its first yield.
                                    yield break;
                                }
                                foreach(var mr6 in mr5) {
                                    nextBs = mr6;
                                    yield return nextBs;
                                }
                            }
                        }
                    }
                }
            }
    
            /// <summary>
            /// Emits "(PyAssignName _: ((@`_.Name` :N)&amp;(@`_.TypeHint` :T)&amp;(@`_.BackSlash`
            /// :B)&amp;(@`_.AssignAnnotatedRhs` :R)))"; the option clauses B and R come from
            /// calling GenerateMatchinePattern on the OptionMatcher itself rather than on its inner
            /// Matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("PyAssignName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TypeHint` :");
                TypeHintPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.BackSlash` :");
                BackSlashPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AssignAnnotatedRhs` :");
                AssignAnnotatedRhsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches PyAssignSingle nodes: SingleTarget and TypeHint are required compound properties
        /// and AssignAnnotatedRhs is optional, checked with the same both-present, both-absent or
        /// fail rule as the other optional properties here.
        /// </summary>
        public class PyAssignSingleMatcher: BaseTypeMatcher {
            private IMatcher SingleTargetPropMatcher;
            private IMatcher TypeHintPropMatcher;
            private OptionMatcher AssignAnnotatedRhsPropMatcher;

            public PyAssignSingleMatcher(IMatcher SingleTargetPropMatcher, IMatcher TypeHintPropMatcher, OptionMatcher AssignAnnotatedRhsPropMatcher) {
                this.SingleTargetPropMatcher = SingleTargetPropMatcher;
                this.TypeHintPropMatcher = TypeHintPropMatcher;
                this.AssignAnnotatedRhsPropMatcher = AssignAnnotatedRhsPropMatcher;
            }
    
            /// <summary>
            /// Tests the three properties in order and returns the first failing result as is; a
            /// node of any other type fails at the type check without running any property matcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if(compound is PyAssignSingle) {
                    var node = (PyAssignSingle)compound;
                    var bs = new MatchResult(true);
                    var mr = this.SingleTargetPropMatcher.MatchCompound(node.SingleTarget);
                    if(!mr.Success) {
                        return mr;
                    }
                    bs = bs.Combine(mr);
                    mr = this.TypeHintPropMatcher.MatchCompound(node.TypeHint);
                    if(!mr.Success) {
                        return mr;
                    }
                    bs = bs.Combine(mr);
                    // When neither the node nor the pattern has AssignAnnotatedRhs, this step adds
                    // only a fresh success, so the outcome rests on SingleTarget and TypeHint
                    // alone.
                    if(node.AssignAnnotatedRhs.HasValue && AssignAnnotatedRhsPropMatcher.Specified){
                        mr = this.AssignAnnotatedRhsPropMatcher.Matcher.MatchCompound(node.AssignAnnotatedRhs.Value);
                    }
                    else if(!node.AssignAnnotatedRhs.HasValue && !AssignAnnotatedRhsPropMatcher.Specified) {
                        mr = new MatchResult(true);
                    }
                    else {
                        mr = MatchResult.Fail;
                    }
                    if(!mr.Success) {
                        return mr;
                    }
                    bs = bs.Combine(mr);
                    return bs;
                } else {
                    return MatchResult.Fail;
                }
            }
    
            /// <summary>
            /// Yields every combined result for SingleTarget, then TypeHint, then the optional
            /// AssignAnnotatedRhs, each level starting from the result produced by the level above
            /// it; currBs is the starting point fed to the SingleTarget matcher.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var nextBs = currBs;
                if(compound is PyAssignSingle) {
                    var node = (PyAssignSingle)compound;
                    foreach(var mr in this.SingleTargetPropMatcher.MultiMatchCompound(node.SingleTarget, nextBs, ctxt)) {
                        nextBs = mr;
                        foreach(var mr2 in this.TypeHintPropMatcher.MultiMatchCompound(node.TypeHint, nextBs, ctxt)) {
                            nextBs = mr2;
                            IEnumerable<IMatchResult> mr3;
                            if(node.AssignAnnotatedRhs.HasValue && AssignAnnotatedRhsPropMatcher.Specified){
                                mr3 = this.AssignAnnotatedRhsPropMatcher.Matcher.MultiMatchCompound(node.AssignAnnotatedRhs.Value, nextBs, ctxt);
                            }
                            else if(!node.AssignAnnotatedRhs.HasValue && !AssignAnnotatedRhsPropMatcher.Specified) {
                                mr3 = MatchResult.SingleElementSequence(nextBs);
                            }
                            else {
                                // Stops the entire sequence on a presence mismatch; since the
                                // mismatch does not depend on the earlier alternatives, once it is
                                // reached no result is produced for this node.
                                yield break;
                            }
                            foreach(var mr4 in mr3) {
                                nextBs = mr4;
                                yield return nextBs;
                            }
                        }
                    }
                }
            }
    
            /// <summary>
            /// Writes "(PyAssignSingle _: ((@`_.SingleTarget` :S)&amp;(@`_.TypeHint`
            /// :T)&amp;(@`_.AssignAnnotatedRhs` :R)))", with S, T and R appended by the property
            /// matchers in the order Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("PyAssignSingle _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SingleTarget` :");
                SingleTargetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TypeHint` :");
                TypeHintPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AssignAnnotatedRhs` :");
                AssignAnnotatedRhsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Same shape as PyAssignSingleMatcher except that the first property is
        /// SingleSubscrptAttributeTarget instead of SingleTarget; the TypeHint and optional
        /// AssignAnnotatedRhs handling is identical.
        /// </summary>
        public class PyAssignSingleSubsMatcher: BaseTypeMatcher {
            private IMatcher SingleSubscrptAttributeTargetPropMatcher;
            private IMatcher TypeHintPropMatcher;
            private OptionMatcher AssignAnnotatedRhsPropMatcher;

            public PyAssignSingleSubsMatcher(IMatcher SingleSubscrptAttributeTargetPropMatcher, IMatcher TypeHintPropMatcher, OptionMatcher AssignAnnotatedRhsPropMatcher) {
                this.SingleSubscrptAttributeTargetPropMatcher = SingleSubscrptAttributeTargetPropMatcher;
                this.TypeHintPropMatcher = TypeHintPropMatcher;
                this.AssignAnnotatedRhsPropMatcher = AssignAnnotatedRhsPropMatcher;
            }
    
            public override IMatchResult Match(ICompound compound) {
                if(compound is PyAssignSingleSubs) {
                    var node = (PyAssignSingleSubs)compound;
                    var bs = new MatchResult(true);
                    // SingleSubscrptAttributeTarget is checked first; a failure there returns
                    // before TypeHint is looked at.
                    var mr = this.SingleSubscrptAttributeTargetPropMatcher.MatchCompound(node.SingleSubscrptAttributeTarget);
                    if(!mr.Success) {
                        return mr;
                    }
                    bs = bs.Combine(mr);
                    mr = this.TypeHintPropMatcher.MatchCompound(node.TypeHint);
                    if(!mr.Success) {
                        return mr;
                    }
                    bs = bs.Combine(mr);
                    if(node.AssignAnnotatedRhs.HasValue && AssignAnnotatedRhsPropMatcher.Specified){
                        mr = this.AssignAnnotatedRhsPropMatcher.Matcher.MatchCompound(node.AssignAnnotatedRhs.Value);
                    }
                    else if(!node.AssignAnnotatedRhs.HasValue && !AssignAnnotatedRhsPropMatcher.Specified) {
                        mr = new MatchResult(true);
                    }
                    else {
                        mr = MatchResult.Fail;
                    }
                    if(!mr.Success) {
                        return mr;
                    }
                    bs = bs.Combine(mr);
                    return bs;
                } else {
                    return MatchResult.Fail;
                }
            }
    
            /// <summary>
            /// Nests the target, TypeHint and optional AssignAnnotatedRhs matchers as in the other
            /// multi-match methods; if the pattern and node disagree about AssignAnnotatedRhs, the
            /// yield break ends the sequence before any result is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var nextBs = currBs;
                if(compound is PyAssignSingleSubs) {
                    var node = (PyAssignSingleSubs)compound;
                    foreach(var mr in this.SingleSubscrptAttributeTargetPropMatcher.MultiMatchCompound(node.SingleSubscrptAttributeTarget, nextBs, ctxt)) {
                        nextBs = mr;
                        foreach(var mr2 in this.TypeHintPropMatcher.MultiMatchCompound(node.TypeHint, nextBs, ctxt)) {
                            nextBs = mr2;
                            IEnumerable<IMatchResult> mr3;
                            if(node.AssignAnnotatedRhs.HasValue && AssignAnnotatedRhsPropMatcher.Specified){
                                mr3 = this.AssignAnnotatedRhsPropMatcher.Matcher.MultiMatchCompound(node.AssignAnnotatedRhs.Value, nextBs, ctxt);
                            }
                            else if(!node.AssignAnnotatedRhs.HasValue && !AssignAnnotatedRhsPropMatcher.Specified) {
                                mr3 = MatchResult.SingleElementSequence(nextBs);
                            }
                            else {
                                yield break;
                            }
                            foreach(var mr4 in mr3) {
                                nextBs = mr4;
                                yield return nextBs;
                            }
                        }
                    }
                }
            }
    
            /// <summary>
            /// Pattern text has the form "(PyAssignSingleSubs _:
            /// ((@`_.SingleSubscrptAttributeTarget` :X)&amp;(@`_.TypeHint`
            /// :T)&amp;(@`_.AssignAnnotatedRhs` :R)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("PyAssignSingleSubs _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SingleSubscrptAttributeTarget` :");
                SingleSubscrptAttributeTargetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TypeHint` :");
                TypeHintPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AssignAnnotatedRhs` :");
                AssignAnnotatedRhsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches PyAssignStar nodes, whose StarTargetsAssign property is a list of
        /// PyStarTargetsAssign elements handled by a sequence matcher, followed by a required
        /// AnnotatedRhs compound.
        /// </summary>
        public class PyAssignStarMatcher: BaseTypeMatcher {
            /// <summary>
            /// ISeqMatcher is typed by element and receives the whole StarTargetsAssign list, so
            /// the star targets are matched as a list rather than one compound at a time.
            /// </summary>
            private ISeqMatcher<PyStarTargetsAssign> StarTargetsAssignPropMatcher;
            private IMatcher AnnotatedRhsPropMatcher;

            public PyAssignStarMatcher(ISeqMatcher<PyStarTargetsAssign> StarTargetsAssignPropMatcher, IMatcher AnnotatedRhsPropMatcher) {
                this.StarTargetsAssignPropMatcher = StarTargetsAssignPropMatcher;
                this.AnnotatedRhsPropMatcher = AnnotatedRhsPropMatcher;
            }
    
            public override IMatchResult Match(ICompound compound) {
                if(compound is PyAssignStar) {
                    var node = (PyAssignStar)compound;
                    var bs = new MatchResult(true);
                    // The sequence matcher gets 0 together with the whole StarTargetsAssign list;
                    // its result is treated like any other property result, returned at once on
                    // failure and otherwise combined.
                    var mr = this.StarTargetsAssignPropMatcher.Match(0, node.StarTargetsAssign);
                    if(!mr.Success) {
                        return mr;
                    }
                    bs = bs.Combine(mr);
                    mr = this.AnnotatedRhsPropMatcher.MatchCompound(node.AnnotatedRhs);
                    if(!mr.Success) {
                        return mr;
                    }
                    bs = bs.Combine(mr);
                    return bs;
                } else {
                    return MatchResult.Fail;
                }
            }
    
            /// <summary>
            /// The sequence matcher's alternatives come first, each continuing into AnnotatedRhs;
            /// for example, if the list can match in two ways and the right-hand side matches once
            /// after each, two results are yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var nextBs = currBs;
                if(compound is PyAssignStar) {
                    var node = (PyAssignStar)compound;
                    // Passes 0 as the first argument, as Match does, so both methods hand the
                    // sequence matcher the same list and starting argument.
                    foreach(var mr in this.StarTargetsAssignPropMatcher.MultiMatch(0, node.StarTargetsAssign, nextBs, ctxt)) {
                        nextBs = mr;
                        foreach(var mr2 in this.AnnotatedRhsPropMatcher.MultiMatchCompound(node.AnnotatedRhs, nextBs, ctxt)) {
                            nextBs = mr2;
                            yield return nextBs;
                        }
                    }
                }
            }
    
            /// <summary>
            /// Produces "(PyAssignStar _: ((@`_.StarTargetsAssign` :Q)&amp;(@`_.AnnotatedRhs`
            /// :R)))", where Q is whatever pattern text the sequence matcher writes for the list.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("PyAssignStar _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StarTargetsAssign` :");
                StarTargetsAssignPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AnnotatedRhs` :");
                AnnotatedRhsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches one PyStarTargetsAssign element: a required StarTargets compound followed by two
        /// optional atoms, BackSlash1 and BackSlash2, each under the presence rule used throughout
        /// these matchers.
        /// </summary>
        public class PyStarTargetsAssignMatcher: BaseTypeMatcher {
            private IMatcher StarTargetsPropMatcher;
            /// <summary>
            /// The two backslash options are independent; a node with only BackSlash2 present
            /// matches only a pattern that specifies BackSlash2 and leaves BackSlash1 unspecified.
            /// </summary>
            private OptionMatcher BackSlash1PropMatcher;
            private OptionMatcher BackSlash2PropMatcher;

            public PyStarTargetsAssignMatcher(IMatcher StarTargetsPropMatcher, OptionMatcher BackSlash1PropMatcher, OptionMatcher BackSlash2PropMatcher) {
                this.StarTargetsPropMatcher = StarTargetsPropMatcher;
                this.BackSlash1PropMatcher = BackSlash1PropMatcher;
                this.BackSlash2PropMatcher = BackSlash2PropMatcher;
            }
    
            public override IMatchResult Match(ICompound compound) {
                if(compound is PyStarTargetsAssign) {
                    var node = (PyStarTargetsAssign)compound;
                    var bs = new MatchResult(true);
                    var mr = this.StarTargetsPropMatcher.MatchCompound(node.StarTargets);
                    if(!mr.Success) {
                        return mr;
                    }
                    bs = bs.Combine(mr);
                    // BackSlash1 goes through MatchAtom on its value; if only one of node or
                    // pattern has it, Fail is returned here before BackSlash2 is examined.
                    if(node.BackSlash1.HasValue && BackSlash1PropMatcher.Specified){
                        mr = this.BackSlash1PropMatcher.Matcher.MatchAtom(node.BackSlash1.Value);
                    }
                    else if(!node.BackSlash1.HasValue && !BackSlash1PropMatcher.Specified) {
                        mr = new MatchResult(true);
                    }
                    else {
                        mr = MatchResult.Fail;
                    }
                    if(!mr.Success) {
                        return mr;
                    }
                    bs = bs.Combine(mr);
                    // BackSlash2 follows the same rule; with neither side having either backslash,
                    // the final result is the StarTargets result combined with two fresh
                    // successes.
                    if(node.BackSlash2.HasValue && BackSlash2PropMatcher.Specified){
                        mr = this.BackSlash2PropMatcher.Matcher.MatchAtom(node.BackSlash2.Value);
                    }
                    else if(!node.BackSlash2.HasValue && !BackSlash2PropMatcher.Specified) {
                        mr = new MatchResult(true);
                    }
                    else {
                        mr = MatchResult.Fail;
                    }
                    if(!mr.Success) {
                        return mr;
                    }
                    bs = bs.Combine(mr);
                    return bs;
                } else {
                    return MatchResult.Fail;
                }
            }
    
            /// <summary>
            /// Loops over StarTargets alternatives, then BackSlash1, then BackSlash2 continuations;
            /// an option absent on both sides continues with the current result alone, so two
            /// StarTargets alternatives with no backslashes anywhere yield two results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var nextBs = currBs;
                if(compound is PyStarTargetsAssign) {
                    var node = (PyStarTargetsAssign)compound;
                    foreach(var mr in this.StarTargetsPropMatcher.MultiMatchCompound(node.StarTargets, nextBs, ctxt)) {
                        nextBs = mr;
                        IEnumerable<IMatchResult> mr2;
                        if(node.BackSlash1.HasValue && BackSlash1PropMatcher.Specified){
                            mr2 = this.BackSlash1PropMatcher.Matcher.MultiMatchAtom(node.BackSlash1.Value, nextBs, ctxt);
                        }
                        else if(!node.BackSlash1.HasValue && !BackSlash1PropMatcher.Specified) {
                            mr2 = MatchResult.SingleElementSequence(nextBs);
                        }
                        else {
                            // A presence mismatch on BackSlash1 ends the whole enumeration, so no
                            // result is yielded for this element.
                            yield break;
                        }
                        foreach(var mr3 in mr2) {
                            nextBs = mr3;
                            IEnumerable<IMatchResult> mr4;
                            if(node.BackSlash2.HasValue && BackSlash2PropMatcher.Specified){
                                mr4 = this.BackSlash2PropMatcher.Matcher.MultiMatchAtom(node.BackSlash2.Value, nextBs, ctxt);
                            }
                            else if(!node.BackSlash2.HasValue && !BackSlash2PropMatcher.Specified) {
                                mr4 = MatchResult.SingleElementSequence(nextBs);
                            }
                            else {
                                // Same for BackSlash2: the check comes before the innermost loop,
                                // so a mismatch stops the sequence before its first yield.
                                yield break;
                            }
                            foreach(var mr5 in mr4) {
                                nextBs = mr5;
                                yield return nextBs;
                            }
                        }
                    }
                }
            }
    
            /// <summary>
            /// Writes "(PyStarTargetsAssign _: ((@`_.StarTargets` :S)&amp;(@`_.BackSlash1`
            /// :A)&amp;(@`_.BackSlash2` :B)))", with the two option clauses written by the
            /// OptionMatcher fields.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("PyStarTargetsAssign _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StarTargets` :");
                StarTargetsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.BackSlash1` :");
                BackSlash1PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.BackSlash2` :");
                BackSlash2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class PyAsNameMatcher: BaseTypeMatcher {
            /// <summary>
            /// BackSlash1 and BackSlash2 are OptionMatcher instances, so they expose Specified and
            /// Matcher, the pair the other matchers here use to decide optional properties; Name is
            /// a plain IMatcher.
            /// </summary>
            private OptionMatcher BackSlash1PropMatcher;
            private OptionMatcher BackSlash2PropMatcher;
            private IMatcher NamePropMatcher;
        }
    }
}
