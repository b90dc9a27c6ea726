/*
 * Matchers that test whether nodes of three AST types fit a pattern built from one sub-matcher per
 * node property, and that print that pattern as text. Each matcher holds one sub-matcher per
 * property: an IMatcher for properties read directly, an OptionMatcher for properties tested with
 * HasValue, and a sequence matcher for list properties. InfPcShortcutMatcher.Match checks
 * properties in a fixed order, returns at the first failure and merges the successes with Combine.
 * MultiMatchCompound instead enumerates every way the properties can match, passing each partial
 * result into the next property's matcher through a chain of nested loops. GenerateMatchinePattern
 * writes the same properties, in the same order, as one &-joined pattern string.
 */
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class InfPcSessTransformationInstMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Lazily yields every complete result with which this node matches, using one nested
            /// loop per property in a fixed order; a compound of any other type yields nothing.
            /// Each yielded value is the state after the last property, Attributes, has matched, so
            /// it holds whatever every earlier matcher added. When a sub-matcher yields several
            /// results, every loop below it reruns once for each of them, so the output count is
            /// the product of the per-property counts. For example, 2 SInstanceName results times 3
            /// TransformationName results gives 6 yields when every other property matches exactly
            /// once.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // curBShadow is the state handed to the next property matcher. Each loop body
                // overwrites it with its own result before it starts the inner call, so every
                // inner matcher receives the state of the path that led to it and not a value left
                // by a sibling iteration.
                var curBShadow = currBs;
                // A type test failure simply ends the iterator, giving an empty sequence rather
                // than a failed result.
                if (compound is InfPcSessTransformationInst)
                {
                    // The cast cannot fail here, because the is-check above has just passed.
                    var c = (InfPcSessTransformationInst)compound;
                    // The first three properties go straight to their matchers with no presence
                    // check; the first one starts from the caller's state currBs.
                    foreach (var SInstanceNameRC in SInstanceNamePropMatcher.MultiMatchCompound(c.SInstanceName, curBShadow, ctxt))
                    {
                        curBShadow = SInstanceNameRC;
                        foreach (var TransformationNameRC in TransformationNamePropMatcher.MultiMatchCompound(c.TransformationName, curBShadow, ctxt))
                        {
                            curBShadow = TransformationNameRC;
                            foreach (var TransformationTypeRC in TransformationTypePropMatcher.MultiMatchCompound(c.TransformationType, curBShadow, ctxt))
                            {
                                curBShadow = TransformationTypeRC;
                                // An optional property pairs the node's HasValue with the
                                // matcher's Specified flag. If both are set, the sub-matcher runs
                                // on the unwrapped value. If both are clear, the current state
                                // passes through unchanged as a one-element sequence. Any other
                                // pairing ends the whole enumeration.
                                IEnumerable<IMatchResult> PartitionTypeRCs;
                                if (c.PartitionType.HasValue && PartitionTypePropMatcher.Specified)
                                    PartitionTypeRCs = PartitionTypePropMatcher.Matcher.MultiMatchCompound(c.PartitionType.Value, curBShadow, ctxt);
                                else if (!c.PartitionType.HasValue && !PartitionTypePropMatcher.Specified)
                                    PartitionTypeRCs = MatchResult.SingleElementSequence(curBShadow);
                                else
                                    yield break;//because of it has no value and specified or has a value and not specified
                                // Each PartitionType result becomes the starting state for
                                // IsRepartitionPoint, and each IsRepartitionPoint result becomes
                                // the starting state for Stage, and so on down the chain.
                                foreach (var PartitionTypeRC in PartitionTypeRCs)
                                {
                                    IEnumerable<IMatchResult> IsRepartitionPointRCs;
                                    curBShadow = PartitionTypeRC;
                                    // This is the same presence rule, evaluated again on every
                                    // PartitionType result; its outcome cannot change between
                                    // iterations because it reads only the node and the matcher.
                                    if (c.IsRepartitionPoint.HasValue && IsRepartitionPointPropMatcher.Specified)
                                        IsRepartitionPointRCs = IsRepartitionPointPropMatcher.Matcher.MultiMatchCompound(c.IsRepartitionPoint.Value, curBShadow, ctxt);
                                    else if (!c.IsRepartitionPoint.HasValue && !IsRepartitionPointPropMatcher.Specified)
                                        IsRepartitionPointRCs = MatchResult.SingleElementSequence(curBShadow);
                                    else
                                        yield break;//because of it has no value and specified or has a value and not specified
                                    foreach (var IsRepartitionPointRC in IsRepartitionPointRCs)
                                    {
                                        IEnumerable<IMatchResult> StageRCs;
                                        curBShadow = IsRepartitionPointRC;
                                        // Stage uses the same presence pairing. If its sub-matcher
                                        // yields no results, the loops below are skipped for this
                                        // path and the outer loops move on.
                                        if (c.Stage.HasValue && StagePropMatcher.Specified)
                                            StageRCs = StagePropMatcher.Matcher.MultiMatchCompound(c.Stage.Value, curBShadow, ctxt);
                                        else if (!c.Stage.HasValue && !StagePropMatcher.Specified)
                                            StageRCs = MatchResult.SingleElementSequence(curBShadow);
                                        else
                                            yield break;//because of it has no value and specified or has a value and not specified
                                        foreach (var StageRC in StageRCs)
                                        {
                                            IEnumerable<IMatchResult> PipelineRCs;
                                            curBShadow = StageRC;
                                            // Pipeline is the last optional scalar property. The
                                            // list properties that follow have no presence test.
                                            if (c.Pipeline.HasValue && PipelinePropMatcher.Specified)
                                                PipelineRCs = PipelinePropMatcher.Matcher.MultiMatchCompound(c.Pipeline.Value, curBShadow, ctxt);
                                            else if (!c.Pipeline.HasValue && !PipelinePropMatcher.Specified)
                                                PipelineRCs = MatchResult.SingleElementSequence(curBShadow);
                                            else
                                                yield break;//because of it has no value and specified or has a value and not specified
                                            foreach (var PipelineRC in PipelineRCs)
                                            {
                                                curBShadow = PipelineRC;
                                                // List properties go to sequence matchers through
                                                // MultiMatch with a first argument of 0 and the
                                                // whole list. An empty list is passed as it is, and
                                                // the sequence matcher alone decides whether it
                                                // matches.
                                                foreach (var SessTransformationGroupsRC in SessTransformationGroupsPropMatcher.MultiMatch(0, c.SessTransformationGroups, curBShadow, ctxt))
                                                {
                                                    curBShadow = SessTransformationGroupsRC;
                                                    // Partitions, HashKeys, FlatFiles and Attributes
                                                    // follow the same pattern, each starting from the
                                                    // result of the list matcher before it.
                                                    foreach (var PartitionsRC in PartitionsPropMatcher.MultiMatch(0, c.Partitions, curBShadow, ctxt))
                                                    {
                                                        curBShadow = PartitionsRC;
                                                        foreach (var HashKeysRC in HashKeysPropMatcher.MultiMatch(0, c.HashKeys, curBShadow, ctxt))
                                                        {
                                                            curBShadow = HashKeysRC;
                                                            foreach (var FlatFilesRC in FlatFilesPropMatcher.MultiMatch(0, c.FlatFiles, curBShadow, ctxt))
                                                            {
                                                                curBShadow = FlatFilesRC;
                                                                foreach (var AttributesRC in AttributesPropMatcher.MultiMatch(0, c.Attributes, curBShadow, ctxt))
                                                                {
                                                                    curBShadow = AttributesRC;
                                                                    // This is reached only after all twelve properties
                                                                    // have matched along the current path. The state
                                                                    // yielded is the same value the caller may pass on
                                                                    // as currBs to a further matcher.
                                                                    yield return curBShadow;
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
                    }
                }
            }
            /// <summary>
            /// Appends this matcher's pattern text to builder. The text is a typed binder
            /// "InfPcSessTransformationInst _" followed by ": (" and one parenthesised clause per
            /// property, joined by "&amp;". With sub-patterns written as P1 to P12, it reads
            /// (InfPcSessTransformationInst _: ((@`_.SInstanceName`
            /// :P1)&amp;(@`_.TransformationName` :P2)&amp;...&amp;(@`_.Attributes` :P12))). The
            /// property order matches the order used by MultiMatchCompound.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // This outer parenthesis is closed by the final Append.
                builder.Append("(");
                builder.Append("InfPcSessTransformationInst _");
                // The parenthesis opened inside ": (" groups the property clauses, and the
                // second-to-last Append closes it.
                builder.Append(": (");
                builder.Append("(");
                // Each clause names its property as a path on the node bound to _, then lets the
                // property's own matcher write its sub-pattern in place.
                builder.Append("@`_.SInstanceName` :");
                SInstanceNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" goes only between clauses, never before the first clause or after the last.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TransformationName` :");
                TransformationNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TransformationType` :");
                TransformationTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                // The OptionMatcher writes its own text here, whether or not it is Specified.
                builder.Append("@`_.PartitionType` :");
                PartitionTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IsRepartitionPoint` :");
                IsRepartitionPointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Stage` :");
                StagePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Pipeline` :");
                PipelinePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                // The list properties are written by their sequence matchers in the same clause
                // form as the scalar properties.
                builder.Append("@`_.SessTransformationGroups` :");
                SessTransformationGroupsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Partitions` :");
                PartitionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.HashKeys` :");
                HashKeysPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FlatFiles` :");
                FlatFilesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Attributes` :");
                AttributesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // This closes the clause group opened by ": (", so the parentheses appended in
                // this method balance.
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches InfPcShortcut nodes property by property. It offers both a single-shot Match and
        /// the enumerating MultiMatchCompound, and both apply the same presence rules in the same
        /// order.
        /// </summary>
        public class InfPcShortcutMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// An IMatcher field is applied directly to its property, with no presence test.
            /// </summary>
            IMatcher NamePropMatcher;
            /// <summary>
            /// An OptionMatcher field is used only together with its property's HasValue: the
            /// Specified flag decides whether a value is required, and Matcher is the inner matcher
            /// for that value.
            /// </summary>
            OptionMatcher DbdNamePropMatcher;
            IMatcher RepositoryNamePropMatcher;
            IMatcher RefObjectNamePropMatcher;
            OptionMatcher ReferencedDbdPropMatcher;
            IMatcher ReferenceTypePropMatcher;
            IMatcher ObjectTypePropMatcher;
            OptionMatcher ObjectSubTypePropMatcher;
            IMatcher FolderNamePropMatcher;
            OptionMatcher FolderVersionNamePropMatcher;
            OptionMatcher CommentSequencePropMatcher;
            OptionMatcher VersionNumberPropMatcher;
            OptionMatcher TemplateIdPropMatcher;
            /// <summary>
            /// Stores the thirteen sub-matchers as given, with no argument checks. The argument
            /// order is the order the properties are matched and printed in.
            /// </summary>
            public InfPcShortcutMatcher(IMatcher NamePropMatcher, OptionMatcher DbdNamePropMatcher, IMatcher RepositoryNamePropMatcher, IMatcher RefObjectNamePropMatcher, OptionMatcher ReferencedDbdPropMatcher, IMatcher ReferenceTypePropMatcher, IMatcher ObjectTypePropMatcher, OptionMatcher ObjectSubTypePropMatcher, IMatcher FolderNamePropMatcher, OptionMatcher FolderVersionNamePropMatcher, OptionMatcher CommentSequencePropMatcher, OptionMatcher VersionNumberPropMatcher, OptionMatcher TemplateIdPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.DbdNamePropMatcher = DbdNamePropMatcher;
                this.RepositoryNamePropMatcher = RepositoryNamePropMatcher;
                this.RefObjectNamePropMatcher = RefObjectNamePropMatcher;
                this.ReferencedDbdPropMatcher = ReferencedDbdPropMatcher;
                this.ReferenceTypePropMatcher = ReferenceTypePropMatcher;
                this.ObjectTypePropMatcher = ObjectTypePropMatcher;
                this.ObjectSubTypePropMatcher = ObjectSubTypePropMatcher;
                this.FolderNamePropMatcher = FolderNamePropMatcher;
                this.FolderVersionNamePropMatcher = FolderVersionNamePropMatcher;
                this.CommentSequencePropMatcher = CommentSequencePropMatcher;
                this.VersionNumberPropMatcher = VersionNumberPropMatcher;
                this.TemplateIdPropMatcher = TemplateIdPropMatcher;
            }
            /// <summary>
            /// Returns a success that combines every property's result, or the first failing
            /// property's result. For example, if Name and DbdName match but RepositoryName fails,
            /// the RepositoryName result is returned and no later property is examined. A compound
            /// of any other type gets MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is InfPcShortcut)
                {
                    var c = (InfPcShortcut)compound;
                    // The accumulator starts as a plain success so that each property's result can
                    // be merged in with Combine.
                    IMatchResult rc = new MatchResult(true);
                    var NameRC = NamePropMatcher.MatchCompound(c.Name);
                    // The failing sub-result is returned as it is, not replaced by
                    // MatchResult.Fail, so the caller sees that property's own failure value.
                    if (!NameRC.Success)
                        return NameRC;
                    else
                        rc = rc.Combine(NameRC);
                    IMatchResult DbdNameRC;
                    // The presence rule from the enumerating path, in single-result form: value
                    // with specified matcher runs the inner matcher, no value with unspecified
                    // matcher is a plain success, and any other pairing is MatchResult.Fail.
                    if (c.DbdName.HasValue && DbdNamePropMatcher.Specified)
                        DbdNameRC = DbdNamePropMatcher.Matcher.MatchCompound(c.DbdName.Value);
                    else if (!c.DbdName.HasValue && !DbdNamePropMatcher.Specified)
                        DbdNameRC = new MatchResult(true);
                    else
                        DbdNameRC = MatchResult.Fail;
                    if (!DbdNameRC.Success)
                        return DbdNameRC;
                    else
                        rc = rc.Combine(DbdNameRC);
                    // RepositoryName and RefObjectName are matched directly, with no presence
                    // test, then merged the same way.
                    var RepositoryNameRC = RepositoryNamePropMatcher.MatchCompound(c.RepositoryName);
                    if (!RepositoryNameRC.Success)
                        return RepositoryNameRC;
                    else
                        rc = rc.Combine(RepositoryNameRC);
                    var RefObjectNameRC = RefObjectNamePropMatcher.MatchCompound(c.RefObjectName);
                    if (!RefObjectNameRC.Success)
                        return RefObjectNameRC;
                    else
                        rc = rc.Combine(RefObjectNameRC);
                    IMatchResult ReferencedDbdRC;
                    if (c.ReferencedDbd.HasValue && ReferencedDbdPropMatcher.Specified)
                        ReferencedDbdRC = ReferencedDbdPropMatcher.Matcher.MatchCompound(c.ReferencedDbd.Value);
                    else if (!c.ReferencedDbd.HasValue && !ReferencedDbdPropMatcher.Specified)
                        ReferencedDbdRC = new MatchResult(true);
                    else
                        ReferencedDbdRC = MatchResult.Fail;
                    if (!ReferencedDbdRC.Success)
                        return ReferencedDbdRC;
                    else
                        rc = rc.Combine(ReferencedDbdRC);
                    var ReferenceTypeRC = ReferenceTypePropMatcher.MatchCompound(c.ReferenceType);
                    if (!ReferenceTypeRC.Success)
                        return ReferenceTypeRC;
                    else
                        rc = rc.Combine(ReferenceTypeRC);
                    var ObjectTypeRC = ObjectTypePropMatcher.MatchCompound(c.ObjectType);
                    if (!ObjectTypeRC.Success)
                        return ObjectTypeRC;
                    else
                        rc = rc.Combine(ObjectTypeRC);
                    IMatchResult ObjectSubTypeRC;
                    // ObjectSubType, FolderVersionName, CommentSequence, VersionNumber and
                    // TemplateId all repeat the optional pattern used for DbdName.
                    if (c.ObjectSubType.HasValue && ObjectSubTypePropMatcher.Specified)
                        ObjectSubTypeRC = ObjectSubTypePropMatcher.Matcher.MatchCompound(c.ObjectSubType.Value);
                    else if (!c.ObjectSubType.HasValue && !ObjectSubTypePropMatcher.Specified)
                        ObjectSubTypeRC = new MatchResult(true);
                    else
                        ObjectSubTypeRC = MatchResult.Fail;
                    if (!ObjectSubTypeRC.Success)
                        return ObjectSubTypeRC;
                    else
                        rc = rc.Combine(ObjectSubTypeRC);
                    var FolderNameRC = FolderNamePropMatcher.MatchCompound(c.FolderName);
                    if (!FolderNameRC.Success)
                        return FolderNameRC;
                    else
                        rc = rc.Combine(FolderNameRC);
                    IMatchResult FolderVersionNameRC;
                    if (c.FolderVersionName.HasValue && FolderVersionNamePropMatcher.Specified)
                        FolderVersionNameRC = FolderVersionNamePropMatcher.Matcher.MatchCompound(c.FolderVersionName.Value);
                    else if (!c.FolderVersionName.HasValue && !FolderVersionNamePropMatcher.Specified)
                        FolderVersionNameRC = new MatchResult(true);
                    else
                        FolderVersionNameRC = MatchResult.Fail;
                    if (!FolderVersionNameRC.Success)
                        return FolderVersionNameRC;
                    else
                        rc = rc.Combine(FolderVersionNameRC);
                    IMatchResult CommentSequenceRC;
                    if (c.CommentSequence.HasValue && CommentSequencePropMatcher.Specified)
                        CommentSequenceRC = CommentSequencePropMatcher.Matcher.MatchCompound(c.CommentSequence.Value);
                    else if (!c.CommentSequence.HasValue && !CommentSequencePropMatcher.Specified)
                        CommentSequenceRC = new MatchResult(true);
                    else
                        CommentSequenceRC = MatchResult.Fail;
                    if (!CommentSequenceRC.Success)
                        return CommentSequenceRC;
                    else
                        rc = rc.Combine(CommentSequenceRC);
                    IMatchResult VersionNumberRC;
                    if (c.VersionNumber.HasValue && VersionNumberPropMatcher.Specified)
                        VersionNumberRC = VersionNumberPropMatcher.Matcher.MatchCompound(c.VersionNumber.Value);
                    else if (!c.VersionNumber.HasValue && !VersionNumberPropMatcher.Specified)
                        VersionNumberRC = new MatchResult(true);
                    else
                        VersionNumberRC = MatchResult.Fail;
                    if (!VersionNumberRC.Success)
                        return VersionNumberRC;
                    else
                        rc = rc.Combine(VersionNumberRC);
                    IMatchResult TemplateIdRC;
                    if (c.TemplateId.HasValue && TemplateIdPropMatcher.Specified)
                        TemplateIdRC = TemplateIdPropMatcher.Matcher.MatchCompound(c.TemplateId.Value);
                    else if (!c.TemplateId.HasValue && !TemplateIdPropMatcher.Specified)
                        TemplateIdRC = new MatchResult(true);
                    else
                        TemplateIdRC = MatchResult.Fail;
                    if (!TemplateIdRC.Success)
                        return TemplateIdRC;
                    else
                        rc = rc.Combine(TemplateIdRC);
                    // This point is reached only when all thirteen properties have succeeded; rc
                    // then holds every sub-result merged in matching order.
                    return rc;
                }
                else
                    return MatchResult.Fail;
            }
            /// <summary>
            /// Enumerating counterpart of Match. It yields one combined state for every way the
            /// thirteen properties can match along the nested loops, starting from currBs, and
            /// nothing for other compound types.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // As in the other enumerating matcher, this variable is reassigned at the top of
                // each loop body so that each inner matcher starts from the state of its own path.
                var curBShadow = currBs;
                if (compound is InfPcShortcut)
                {
                    var c = (InfPcShortcut)compound;
                    foreach (var NameRC in NamePropMatcher.MultiMatchCompound(c.Name, curBShadow, ctxt))
                    {
                        IEnumerable<IMatchResult> DbdNameRCs;
                        curBShadow = NameRC;
                        // A presence mismatch on DbdName runs break rather than yield break. break
                        // leaves the Name loop, which is the last statement of the method, so the
                        // enumeration ends here just as it does after a mismatch on any later
                        // optional property.
                        if (c.DbdName.HasValue && DbdNamePropMatcher.Specified)
                            DbdNameRCs = DbdNamePropMatcher.Matcher.MultiMatchCompound(c.DbdName.Value, curBShadow, ctxt);
                        else if (!c.DbdName.HasValue && !DbdNamePropMatcher.Specified)
                            DbdNameRCs = MatchResult.SingleElementSequence(curBShadow);
                        else
                            break;//because of it has no value and specified or has a value and not specified
                        foreach (var DbdNameRC in DbdNameRCs)
                        {
                            curBShadow = DbdNameRC;
                            foreach (var RepositoryNameRC in RepositoryNamePropMatcher.MultiMatchCompound(c.RepositoryName, curBShadow, ctxt))
                            {
                                curBShadow = RepositoryNameRC;
                                foreach (var RefObjectNameRC in RefObjectNamePropMatcher.MultiMatchCompound(c.RefObjectName, curBShadow, ctxt))
                                {
                                    IEnumerable<IMatchResult> ReferencedDbdRCs;
                                    curBShadow = RefObjectNameRC;
                                    // ReferencedDbd is checked only after Name, DbdName,
                                    // RepositoryName and RefObjectName have produced a state, so a
                                    // node whose earlier properties yield no result never reaches
                                    // this test.
                                    if (c.ReferencedDbd.HasValue && ReferencedDbdPropMatcher.Specified)
                                        ReferencedDbdRCs = ReferencedDbdPropMatcher.Matcher.MultiMatchCompound(c.ReferencedDbd.Value, curBShadow, ctxt);
                                    else if (!c.ReferencedDbd.HasValue && !ReferencedDbdPropMatcher.Specified)
                                        ReferencedDbdRCs = MatchResult.SingleElementSequence(curBShadow);
                                    else
                                        yield break;//because of it has no value and specified or has a value and not specified
                                    foreach (var ReferencedDbdRC in ReferencedDbdRCs)
                                    {
                                        curBShadow = ReferencedDbdRC;
                                        foreach (var ReferenceTypeRC in ReferenceTypePropMatcher.MultiMatchCompound(c.ReferenceType, curBShadow, ctxt))
                                        {
                                            curBShadow = ReferenceTypeRC;
                                            foreach (var ObjectTypeRC in ObjectTypePropMatcher.MultiMatchCompound(c.ObjectType, curBShadow, ctxt))
                                            {
                                                curBShadow = ObjectTypeRC;
                                                IEnumerable<IMatchResult> ObjectSubTypeRCs;
                                                if (c.ObjectSubType.HasValue && ObjectSubTypePropMatcher.Specified)
                                                    ObjectSubTypeRCs = ObjectSubTypePropMatcher.Matcher.MultiMatchCompound(c.ObjectSubType.Value, curBShadow, ctxt);
                                                else if (!c.ObjectSubType.HasValue && !ObjectSubTypePropMatcher.Specified)
                                                    ObjectSubTypeRCs = MatchResult.SingleElementSequence(curBShadow);
                                                else
                                                    yield break;//because of it has no value and specified or has a value and not specified
                                                foreach (var ObjectSubTypeRC in ObjectSubTypeRCs)
                                                {
                                                    curBShadow = ObjectSubTypeRC;
                                                    foreach (var FolderNameRC in FolderNamePropMatcher.MultiMatchCompound(c.FolderName, curBShadow, ctxt))
                                                    {
                                                        IEnumerable<IMatchResult> FolderVersionNameRCs;
                                                        curBShadow = FolderNameRC;
                                                        if (c.FolderVersionName.HasValue && FolderVersionNamePropMatcher.Specified)
                                                            FolderVersionNameRCs = FolderVersionNamePropMatcher.Matcher.MultiMatchCompound(c.FolderVersionName.Value, curBShadow, ctxt);
                                                        else if (!c.FolderVersionName.HasValue && !FolderVersionNamePropMatcher.Specified)
                                                            FolderVersionNameRCs = MatchResult.SingleElementSequence(curBShadow);
                                                        else
                                                            yield break;//because of it has no value and specified or has a value and not specified
                                                        foreach (var FolderVersionNameRC in FolderVersionNameRCs)
                                                        {
                                                            IEnumerable<IMatchResult> CommentSequenceRCs;
                                                            curBShadow = FolderVersionNameRC;
                                                            if (c.CommentSequence.HasValue && CommentSequencePropMatcher.Specified)
                                                                CommentSequenceRCs = CommentSequencePropMatcher.Matcher.MultiMatchCompound(c.CommentSequence.Value, curBShadow, ctxt);
                                                            else if (!c.CommentSequence.HasValue && !CommentSequencePropMatcher.Specified)
                                                                CommentSequenceRCs = MatchResult.SingleElementSequence(curBShadow);
                                                            else
                                                                yield break;//because of it has no value and specified or has a value and not specified
                                                            foreach (var CommentSequenceRC in CommentSequenceRCs)
                                                            {
                                                                IEnumerable<IMatchResult> VersionNumberRCs;
                                                                curBShadow = CommentSequenceRC;
                                                                if (c.VersionNumber.HasValue && VersionNumberPropMatcher.Specified)
                                                                    VersionNumberRCs = VersionNumberPropMatcher.Matcher.MultiMatchCompound(c.VersionNumber.Value, curBShadow, ctxt);
                                                                else if (!c.VersionNumber.HasValue && !VersionNumberPropMatcher.Specified)
                                                                    VersionNumberRCs = MatchResult.SingleElementSequence(curBShadow);
                                                                else
                                                                    yield break;//because of it has no value and specified or has a value and not specified
                                                                foreach (var VersionNumberRC in VersionNumberRCs)
                                                                {
                                                                    IEnumerable<IMatchResult> TemplateIdRCs;
                                                                    curBShadow = VersionNumberRC;
                                                                    if (c.TemplateId.HasValue && TemplateIdPropMatcher.Specified)
                                                                        TemplateIdRCs = TemplateIdPropMatcher.Matcher.MultiMatchCompound(c.TemplateId.Value, curBShadow, ctxt);
                                                                    else if (!c.TemplateId.HasValue && !TemplateIdPropMatcher.Specified)
                                                                        TemplateIdRCs = MatchResult.SingleElementSequence(curBShadow);
                                                                    else
                                                                        yield break;//because of it has no value and specified or has a value and not specified
                                                                    // TemplateId is the innermost property, so each of
                                                                    // its results is a complete match.
                                                                    foreach (var TemplateIdRC in TemplateIdRCs)
                                                                    {
                                                                        curBShadow = TemplateIdRC;
                                                                        // A yielded state carries the additions of all
                                                                        // thirteen property matchers along the current path.
                                                                        yield return curBShadow;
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
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the Shortcut pattern in the same form as the other matcher: (InfPcShortcut _:
            /// ((@`_.Name` :P1)&amp;(@`_.DbdName` :P2)&amp;...&amp;(@`_.TemplateId` :P13))), where
            /// each P is written by the property's own matcher, in the order used for matching.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcShortcut _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DbdName` :");
                DbdNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RepositoryName` :");
                RepositoryNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RefObjectName` :");
                RefObjectNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ReferencedDbd` :");
                ReferencedDbdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ReferenceType` :");
                ReferenceTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ObjectType` :");
                ObjectTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ObjectSubType` :");
                ObjectSubTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FolderName` :");
                FolderNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FolderVersionName` :");
                FolderVersionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CommentSequence` :");
                CommentSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.VersionNumber` :");
                VersionNumberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TemplateId` :");
                TemplateIdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // This closes the clause group, and the next Append closes the outer parenthesis.
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class InfPcSourceElementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Name and DatabaseType use a plain IMatcher; the other scalar properties use
            /// OptionMatcher, following the same split between direct and presence-checked matchers
            /// as the Shortcut matcher.
            /// </summary>
            IMatcher NamePropMatcher;
            OptionMatcher DbdNamePropMatcher;
            OptionMatcher BusinessNamePropMatcher;
            OptionMatcher DescriptionPropMatcher;
            OptionMatcher ObjectVersionPropMatcher;
            OptionMatcher OwnerNamePropMatcher;
            OptionMatcher IbmCompPropMatcher;
            IMatcher DatabaseTypePropMatcher;
            OptionMatcher DatabaseSubTypePropMatcher;
            OptionMatcher VersionNumberPropMatcher;
            OptionMatcher ComponentVersionPropMatcher;
            OptionMatcher CrcValuePropMatcher;
            OptionMatcher FlatFilePropMatcher;
            OptionMatcher XmlInfoPropMatcher;
            /// <summary>
            /// Sequence matchers are typed by element type and take the node's list properties. In
            /// the enumerating matcher above, a field like this is called through MultiMatch with
            /// the whole list.
            /// </summary>
            ISeqMatcher<InfPcGroup> GroupsPropMatcher;
            ISeqMatcher<InfPcNameValuePair> TableAttributesPropMatcher;
            ISeqMatcher<InfPcSourceField> SourceFieldsPropMatcher;
            /// <summary>
            /// MetadataExtensions is the last property field; together these eighteen fields hold
            /// one sub-matcher for each matched property.
            /// </summary>
            ISeqMatcher<InfPcMetadataExtension> MetadataExtensionsPropMatcher;
        }
    }
}
