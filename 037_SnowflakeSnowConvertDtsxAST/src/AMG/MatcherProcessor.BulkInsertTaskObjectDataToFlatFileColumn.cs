/*
 * Tests whether an AST node is a DtsxBulkInsertTaskObjectData whose eighteen properties each
 * satisfy a per-property matcher, and holds the fields and constructor of the matcher for
 * DtsxFlatFileColumn. Match walks the properties in a fixed order, stops at the first one that
 * fails, and folds every success into one result. MultiMatchCompound walks the same properties in
 * the same order as nested loops. It passes the running result bs from each property's candidates
 * into the next property and yields one result per complete combination. GenerateMatchinePattern
 * writes a textual pattern naming the same properties in the same order, each followed by what its
 * own matcher writes. For every optional property, having a value and having a specified matcher
 * must agree, or the node does not match.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Snowflake.SnowConvert.Dtsx.AST.AMG
{
public abstract partial class MatcherProcessor : BaseMatcherProcessor
{

public partial class DtsxBulkInsertTaskObjectDataMatcher : BaseTypeMatcher
{

    /// <summary>
    /// Returns success only if compound is a DtsxBulkInsertTaskObjectData and every property
    /// passes. Otherwise it returns the first failing property's result, or MatchResult.Fail for a
    /// node of another type. No property after the first failure is examined, so the order of the
    /// blocks below decides which failure the caller sees. Example: if SourceConnection passes, but
    /// DestinationConnection has a value while its matcher is unspecified, MatchResult.Fail comes
    /// back and DestinationTableName is never matched.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
        // Assigned on every path that reaches the final return: either the combined successes or
        // MatchResult.Fail.
        IMatchResult result;
        // The type test comes first, so the cast below cannot throw; a null compound fails the is
        // test and lands in the else branch.
        if (compound is DtsxBulkInsertTaskObjectData)
        {
            {var _ = (DtsxBulkInsertTaskObjectData)compound;
            // Starts from an empty success so that each property result can be folded in with
            // Combine; if nothing fails, this seed combined with eighteen property results is what
            // comes back.
            result = new MatchResult(true) { };
            {IMatchResult optionMatchResult;
            // Match of option property SourceConnection
            if (_.SourceConnection.HasValue && SourceConnectionPropMatcher.Specified)
            {
                
                // Both sides present: the outcome is whatever the wrapped matcher decides for the
                // property's value, and that may itself be a failure.
                optionMatchResult = SourceConnectionPropMatcher.Matcher.MatchCompound(_.SourceConnection.Value);
            }
            else if (!_.SourceConnection.HasValue && !SourceConnectionPropMatcher.Specified)
            {
                // Neither side present: an absent property agrees with an unspecified matcher, so
                // this step succeeds without calling any matcher.
                optionMatchResult = new MatchResult(true){};
            }
            else
            {
                // Exactly one side present, for example the node has a SourceConnection but the
                // pattern gave no matcher for it, or the reverse: the property cannot match.
                optionMatchResult = MatchResult.Fail;
            }
            // Exiting early hands the failed result back as it is, instead of combining it with
            // earlier successes.
            if (!optionMatchResult.Success)
            {
                return optionMatchResult;
            }
            // Only successful results reach Combine, so result is built from successes alone.
            result = result.Combine(optionMatchResult);}
            {IMatchResult optionMatchResult;
            // Match of option property DestinationConnection
            if (_.DestinationConnection.HasValue && DestinationConnectionPropMatcher.Specified)
            {
                
                // Same four-way rule as SourceConnection: both present delegates, both absent
                // succeeds, one present without the other fails.
                optionMatchResult = DestinationConnectionPropMatcher.Matcher.MatchCompound(_.DestinationConnection.Value);
            }
            else if (!_.DestinationConnection.HasValue && !DestinationConnectionPropMatcher.Specified)
            {
                optionMatchResult = new MatchResult(true){};
            }
            else
            {
                optionMatchResult = MatchResult.Fail;
            }
            if (!optionMatchResult.Success)
            {
                return optionMatchResult;
            }
            result = result.Combine(optionMatchResult);}
            {IMatchResult matchresult5;
            // DestinationTableName is the only property matched without the presence test: its
            // matcher is called directly on the property, with no HasValue or Specified check.
            matchresult5 = DestinationTableNamePropMatcher.MatchCompound(_.DestinationTableName);
            if (!matchresult5.Success)
            {
                // Returned as DestinationTableNamePropMatcher produced it, so whatever that
                // failure carries reaches the caller unchanged.
                return matchresult5;
            }
            result = result.Combine(matchresult5);}
            {IMatchResult optionMatchResult;
            // Match of option property DataFileType
            if (_.DataFileType.HasValue && DataFileTypePropMatcher.Specified)
            {
                
                // From here on, every optional property repeats the same rule; only the property
                // and its matcher change.
                optionMatchResult = DataFileTypePropMatcher.Matcher.MatchCompound(_.DataFileType.Value);
            }
            else if (!_.DataFileType.HasValue && !DataFileTypePropMatcher.Specified)
            {
                optionMatchResult = new MatchResult(true){};
            }
            else
            {
                optionMatchResult = MatchResult.Fail;
            }
            if (!optionMatchResult.Success)
            {
                return optionMatchResult;
            }
            result = result.Combine(optionMatchResult);}
            {IMatchResult optionMatchResult;
            // Match of option property FieldTerminator
            if (_.FieldTerminator.HasValue && FieldTerminatorPropMatcher.Specified)
            {
                
                optionMatchResult = FieldTerminatorPropMatcher.Matcher.MatchCompound(_.FieldTerminator.Value);
            }
            else if (!_.FieldTerminator.HasValue && !FieldTerminatorPropMatcher.Specified)
            {
                optionMatchResult = new MatchResult(true){};
            }
            else
            {
                optionMatchResult = MatchResult.Fail;
            }
            if (!optionMatchResult.Success)
            {
                return optionMatchResult;
            }
            result = result.Combine(optionMatchResult);}
            {IMatchResult optionMatchResult;
            // Match of option property RowTerminator
            if (_.RowTerminator.HasValue && RowTerminatorPropMatcher.Specified)
            {
                
                optionMatchResult = RowTerminatorPropMatcher.Matcher.MatchCompound(_.RowTerminator.Value);
            }
            else if (!_.RowTerminator.HasValue && !RowTerminatorPropMatcher.Specified)
            {
                optionMatchResult = new MatchResult(true){};
            }
            else
            {
                optionMatchResult = MatchResult.Fail;
            }
            if (!optionMatchResult.Success)
            {
                return optionMatchResult;
            }
            result = result.Combine(optionMatchResult);}
            {IMatchResult optionMatchResult;
            // Match of option property FirstRow
            if (_.FirstRow.HasValue && FirstRowPropMatcher.Specified)
            {
                
                // FirstRow and LastRow are tested independently. A node with only FirstRow set
                // needs a specified FirstRow matcher and an unspecified LastRow matcher to pass
                // both blocks.
                optionMatchResult = FirstRowPropMatcher.Matcher.MatchCompound(_.FirstRow.Value);
            }
            else if (!_.FirstRow.HasValue && !FirstRowPropMatcher.Specified)
            {
                optionMatchResult = new MatchResult(true){};
            }
            else
            {
                optionMatchResult = MatchResult.Fail;
            }
            if (!optionMatchResult.Success)
            {
                return optionMatchResult;
            }
            result = result.Combine(optionMatchResult);}
            {IMatchResult optionMatchResult;
            // Match of option property LastRow
            if (_.LastRow.HasValue && LastRowPropMatcher.Specified)
            {
                
                optionMatchResult = LastRowPropMatcher.Matcher.MatchCompound(_.LastRow.Value);
            }
            else if (!_.LastRow.HasValue && !LastRowPropMatcher.Specified)
            {
                optionMatchResult = new MatchResult(true){};
            }
            else
            {
                optionMatchResult = MatchResult.Fail;
            }
            if (!optionMatchResult.Success)
            {
                return optionMatchResult;
            }
            result = result.Combine(optionMatchResult);}
            {IMatchResult optionMatchResult;
            // Match of option property MaximumErrors
            if (_.MaximumErrors.HasValue && MaximumErrorsPropMatcher.Specified)
            {
                
                optionMatchResult = MaximumErrorsPropMatcher.Matcher.MatchCompound(_.MaximumErrors.Value);
            }
            else if (!_.MaximumErrors.HasValue && !MaximumErrorsPropMatcher.Specified)
            {
                optionMatchResult = new MatchResult(true){};
            }
            else
            {
                optionMatchResult = MatchResult.Fail;
            }
            if (!optionMatchResult.Success)
            {
                return optionMatchResult;
            }
            result = result.Combine(optionMatchResult);}
            {IMatchResult optionMatchResult;
            // Match of option property BatchSize
            if (_.BatchSize.HasValue && BatchSizePropMatcher.Specified)
            {
                
                optionMatchResult = BatchSizePropMatcher.Matcher.MatchCompound(_.BatchSize.Value);
            }
            else if (!_.BatchSize.HasValue && !BatchSizePropMatcher.Specified)
            {
                optionMatchResult = new MatchResult(true){};
            }
            else
            {
                optionMatchResult = MatchResult.Fail;
            }
            if (!optionMatchResult.Success)
            {
                return optionMatchResult;
            }
            result = result.Combine(optionMatchResult);}
            {IMatchResult optionMatchResult;
            // Match of option property CheckConstraints
            if (_.CheckConstraints.HasValue && CheckConstraintsPropMatcher.Specified)
            {
                
                // A property the node leaves unset matches only a pattern that also leaves it
                // unspecified; no default value is filled in for the comparison.
                optionMatchResult = CheckConstraintsPropMatcher.Matcher.MatchCompound(_.CheckConstraints.Value);
            }
            else if (!_.CheckConstraints.HasValue && !CheckConstraintsPropMatcher.Specified)
            {
                optionMatchResult = new MatchResult(true){};
            }
            else
            {
                optionMatchResult = MatchResult.Fail;
            }
            if (!optionMatchResult.Success)
            {
                return optionMatchResult;
            }
            result = result.Combine(optionMatchResult);}
            {IMatchResult optionMatchResult;
            // Match of option property KeepNulls
            if (_.KeepNulls.HasValue && KeepNullsPropMatcher.Specified)
            {
                
                optionMatchResult = KeepNullsPropMatcher.Matcher.MatchCompound(_.KeepNulls.Value);
            }
            else if (!_.KeepNulls.HasValue && !KeepNullsPropMatcher.Specified)
            {
                optionMatchResult = new MatchResult(true){};
            }
            else
            {
                optionMatchResult = MatchResult.Fail;
            }
            if (!optionMatchResult.Success)
            {
                return optionMatchResult;
            }
            result = result.Combine(optionMatchResult);}
            {IMatchResult optionMatchResult;
            // Match of option property KeepIdentity
            if (_.KeepIdentity.HasValue && KeepIdentityPropMatcher.Specified)
            {
                
                optionMatchResult = KeepIdentityPropMatcher.Matcher.MatchCompound(_.KeepIdentity.Value);
            }
            else if (!_.KeepIdentity.HasValue && !KeepIdentityPropMatcher.Specified)
            {
                optionMatchResult = new MatchResult(true){};
            }
            else
            {
                optionMatchResult = MatchResult.Fail;
            }
            if (!optionMatchResult.Success)
            {
                return optionMatchResult;
            }
            result = result.Combine(optionMatchResult);}
            {IMatchResult optionMatchResult;
            // Match of option property TableLock
            if (_.TableLock.HasValue && TableLockPropMatcher.Specified)
            {
                
                optionMatchResult = TableLockPropMatcher.Matcher.MatchCompound(_.TableLock.Value);
            }
            else if (!_.TableLock.HasValue && !TableLockPropMatcher.Specified)
            {
                optionMatchResult = new MatchResult(true){};
            }
            else
            {
                optionMatchResult = MatchResult.Fail;
            }
            if (!optionMatchResult.Success)
            {
                return optionMatchResult;
            }
            result = result.Combine(optionMatchResult);}
            {IMatchResult optionMatchResult;
            // Match of option property FireTriggers
            if (_.FireTriggers.HasValue && FireTriggersPropMatcher.Specified)
            {
                
                optionMatchResult = FireTriggersPropMatcher.Matcher.MatchCompound(_.FireTriggers.Value);
            }
            else if (!_.FireTriggers.HasValue && !FireTriggersPropMatcher.Specified)
            {
                optionMatchResult = new MatchResult(true){};
            }
            else
            {
                optionMatchResult = MatchResult.Fail;
            }
            if (!optionMatchResult.Success)
            {
                return optionMatchResult;
            }
            result = result.Combine(optionMatchResult);}
            {IMatchResult optionMatchResult;
            // Match of option property SortedData
            if (_.SortedData.HasValue && SortedDataPropMatcher.Specified)
            {
                
                optionMatchResult = SortedDataPropMatcher.Matcher.MatchCompound(_.SortedData.Value);
            }
            else if (!_.SortedData.HasValue && !SortedDataPropMatcher.Specified)
            {
                optionMatchResult = new MatchResult(true){};
            }
            else
            {
                optionMatchResult = MatchResult.Fail;
            }
            if (!optionMatchResult.Success)
            {
                return optionMatchResult;
            }
            result = result.Combine(optionMatchResult);}
            {IMatchResult optionMatchResult;
            // Match of option property FormatFile
            if (_.FormatFile.HasValue && FormatFilePropMatcher.Specified)
            {
                
                optionMatchResult = FormatFilePropMatcher.Matcher.MatchCompound(_.FormatFile.Value);
            }
            else if (!_.FormatFile.HasValue && !FormatFilePropMatcher.Specified)
            {
                optionMatchResult = new MatchResult(true){};
            }
            else
            {
                optionMatchResult = MatchResult.Fail;
            }
            if (!optionMatchResult.Success)
            {
                return optionMatchResult;
            }
            result = result.Combine(optionMatchResult);}
            {IMatchResult optionMatchResult;
            // Match of option property CodePage
            if (_.CodePage.HasValue && CodePagePropMatcher.Specified)
            {
                
                // CodePage is the last option checked, so a mismatch here is reported only after
                // every earlier property has passed.
                optionMatchResult = CodePagePropMatcher.Matcher.MatchCompound(_.CodePage.Value);
            }
            else if (!_.CodePage.HasValue && !CodePagePropMatcher.Specified)
            {
                optionMatchResult = new MatchResult(true){};
            }
            else
            {
                optionMatchResult = MatchResult.Fail;
            }
            if (!optionMatchResult.Success)
            {
                return optionMatchResult;
            }
            // The final fold: after CodePage, result holds the seed combined with all eighteen
            // property results.
            result = result.Combine(optionMatchResult);}
            }
        }
        else
        {
            // Any other node type, including null, fails without touching the property matchers.
            result = MatchResult.Fail;
        }
        // Either the failure for a non-matching type or the combined successes; property failures
        // have already returned above.
        return result;
    }

    /// <summary>
    /// Lazily enumerates every way the node can match, starting from currBs. Each property level
    /// takes bs from the level above and asks its matcher for candidate results built on that bs.
    /// It then continues to the next property once per candidate; a candidate is yielded only after
    /// CodePage. Example: if DataFileType gives two candidates and CodePage three for each bs they
    /// receive, and every other level gives one, six results come out. ctxt is passed unchanged to
    /// every inner matcher call.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        // bs is shared by all nesting levels and overwritten at the start of each loop body, so
        // each level reads the value chosen by the level directly above it.
        var bs = currBs;
        // With no else branch, a node of another type, or null, simply ends the method and yields
        // an empty sequence.
        if (compound is DtsxBulkInsertTaskObjectData)
        {
            var _ = (DtsxBulkInsertTaskObjectData)compound;
            {IEnumerable<IMatchResult> optionMatchResults;
            // Option matching for property SourceConnection
            if (_.SourceConnection.HasValue && SourceConnectionPropMatcher.Specified)
            {
                
                // Both present: the property's matcher supplies the candidates, given the current
                // bs and ctxt.
                optionMatchResults = SourceConnectionPropMatcher.Matcher.MultiMatchCompound(_.SourceConnection.Value, bs, ctxt);
            }
            else if (!_.SourceConnection.HasValue && !SourceConnectionPropMatcher.Specified)
            {
                    // Both absent: the single candidate is bs itself, so this level passes
                    // straight through without changing anything.
                    optionMatchResults = MatchResult.SingleElementSequence(bs);
                
            }
            else
            {
                 // yield break ends the whole enumeration, not just this level. The presence test
                 // depends only on the node and the matcher, never on bs, so it gives the same
                 // answer on every visit. A mismatch therefore fails on the first visit, before
                 // anything is yielded, and the sequence is empty.
                 yield break;
            }
            // Each candidate becomes bs for the remaining properties; an empty candidate sequence
            // ends this branch without a result.
            foreach (var optionMatchResult in optionMatchResults)
            {bs = optionMatchResult;{IEnumerable<IMatchResult> optionMatchResults1;
            // Option matching for property DestinationConnection
            if (_.DestinationConnection.HasValue && DestinationConnectionPropMatcher.Specified)
            {
                
                optionMatchResults1 = DestinationConnectionPropMatcher.Matcher.MultiMatchCompound(_.DestinationConnection.Value, bs, ctxt);
            }
            else if (!_.DestinationConnection.HasValue && !DestinationConnectionPropMatcher.Specified)
            {
                    optionMatchResults1 = MatchResult.SingleElementSequence(bs);
                
            }
            else
            {
                 yield break;
            }
            foreach (var optionMatchResult2 in optionMatchResults1)
            {bs = optionMatchResult2;{
            // DestinationTableName again has no presence test; each result its matcher returns for
            // the current bs becomes bs for DataFileType and the levels after it.
            foreach(var innerMatchResult in DestinationTableNamePropMatcher.MultiMatchCompound(_.DestinationTableName, bs, ctxt))
            { bs = innerMatchResult;{IEnumerable<IMatchResult> optionMatchResults3;
            // Option matching for property DataFileType
            if (_.DataFileType.HasValue && DataFileTypePropMatcher.Specified)
            {
                
                optionMatchResults3 = DataFileTypePropMatcher.Matcher.MultiMatchCompound(_.DataFileType.Value, bs, ctxt);
            }
            else if (!_.DataFileType.HasValue && !DataFileTypePropMatcher.Specified)
            {
                    optionMatchResults3 = MatchResult.SingleElementSequence(bs);
                
            }
            else
            {
                 yield break;
            }
            // Every level below follows the same pattern, and the nesting order equals the
            // property order used by Match and GenerateMatchinePattern.
            foreach (var optionMatchResult4 in optionMatchResults3)
            {bs = optionMatchResult4;{IEnumerable<IMatchResult> optionMatchResults5;
            // Option matching for property FieldTerminator
            if (_.FieldTerminator.HasValue && FieldTerminatorPropMatcher.Specified)
            {
                
                optionMatchResults5 = FieldTerminatorPropMatcher.Matcher.MultiMatchCompound(_.FieldTerminator.Value, bs, ctxt);
            }
            else if (!_.FieldTerminator.HasValue && !FieldTerminatorPropMatcher.Specified)
            {
                    optionMatchResults5 = MatchResult.SingleElementSequence(bs);
                
            }
            else
            {
                 yield break;
            }
            foreach (var optionMatchResult6 in optionMatchResults5)
            {bs = optionMatchResult6;{IEnumerable<IMatchResult> optionMatchResults7;
            // Option matching for property RowTerminator
            if (_.RowTerminator.HasValue && RowTerminatorPropMatcher.Specified)
            {
                
                optionMatchResults7 = RowTerminatorPropMatcher.Matcher.MultiMatchCompound(_.RowTerminator.Value, bs, ctxt);
            }
            else if (!_.RowTerminator.HasValue && !RowTerminatorPropMatcher.Specified)
            {
                    optionMatchResults7 = MatchResult.SingleElementSequence(bs);
                
            }
            else
            {
                 yield break;
            }
            foreach (var optionMatchResult8 in optionMatchResults7)
            {bs = optionMatchResult8;{IEnumerable<IMatchResult> optionMatchResults9;
            // Option matching for property FirstRow
            if (_.FirstRow.HasValue && FirstRowPropMatcher.Specified)
            {
                
                optionMatchResults9 = FirstRowPropMatcher.Matcher.MultiMatchCompound(_.FirstRow.Value, bs, ctxt);
            }
            else if (!_.FirstRow.HasValue && !FirstRowPropMatcher.Specified)
            {
                    optionMatchResults9 = MatchResult.SingleElementSequence(bs);
                
            }
            else
            {
                 yield break;
            }
            foreach (var optionMatchResult10 in optionMatchResults9)
            {bs = optionMatchResult10;{IEnumerable<IMatchResult> optionMatchResults11;
            // Option matching for property LastRow
            if (_.LastRow.HasValue && LastRowPropMatcher.Specified)
            {
                
                optionMatchResults11 = LastRowPropMatcher.Matcher.MultiMatchCompound(_.LastRow.Value, bs, ctxt);
            }
            else if (!_.LastRow.HasValue && !LastRowPropMatcher.Specified)
            {
                    optionMatchResults11 = MatchResult.SingleElementSequence(bs);
                
            }
            else
            {
                 yield break;
            }
            // Each inner matcher is called inside the loop of the level above, so it runs once per
            // candidate reaching it, and the work multiplies with the candidate counts above it.
            foreach (var optionMatchResult12 in optionMatchResults11)
            {bs = optionMatchResult12;{IEnumerable<IMatchResult> optionMatchResults13;
            // Option matching for property MaximumErrors
            if (_.MaximumErrors.HasValue && MaximumErrorsPropMatcher.Specified)
            {
                
                optionMatchResults13 = MaximumErrorsPropMatcher.Matcher.MultiMatchCompound(_.MaximumErrors.Value, bs, ctxt);
            }
            else if (!_.MaximumErrors.HasValue && !MaximumErrorsPropMatcher.Specified)
            {
                    optionMatchResults13 = MatchResult.SingleElementSequence(bs);
                
            }
            else
            {
                 yield break;
            }
            foreach (var optionMatchResult14 in optionMatchResults13)
            {bs = optionMatchResult14;{IEnumerable<IMatchResult> optionMatchResults15;
            // Option matching for property BatchSize
            if (_.BatchSize.HasValue && BatchSizePropMatcher.Specified)
            {
                
                optionMatchResults15 = BatchSizePropMatcher.Matcher.MultiMatchCompound(_.BatchSize.Value, bs, ctxt);
            }
            else if (!_.BatchSize.HasValue && !BatchSizePropMatcher.Specified)
            {
                    optionMatchResults15 = MatchResult.SingleElementSequence(bs);
                
            }
            else
            {
                 yield break;
            }
            foreach (var optionMatchResult16 in optionMatchResults15)
            {bs = optionMatchResult16;{IEnumerable<IMatchResult> optionMatchResults17;
            // Option matching for property CheckConstraints
            if (_.CheckConstraints.HasValue && CheckConstraintsPropMatcher.Specified)
            {
                
                optionMatchResults17 = CheckConstraintsPropMatcher.Matcher.MultiMatchCompound(_.CheckConstraints.Value, bs, ctxt);
            }
            else if (!_.CheckConstraints.HasValue && !CheckConstraintsPropMatcher.Specified)
            {
                    optionMatchResults17 = MatchResult.SingleElementSequence(bs);
                
            }
            else
            {
                 yield break;
            }
            foreach (var optionMatchResult18 in optionMatchResults17)
            {bs = optionMatchResult18;{IEnumerable<IMatchResult> optionMatchResults19;
            // Option matching for property KeepNulls
            if (_.KeepNulls.HasValue && KeepNullsPropMatcher.Specified)
            {
                
                optionMatchResults19 = KeepNullsPropMatcher.Matcher.MultiMatchCompound(_.KeepNulls.Value, bs, ctxt);
            }
            else if (!_.KeepNulls.HasValue && !KeepNullsPropMatcher.Specified)
            {
                    optionMatchResults19 = MatchResult.SingleElementSequence(bs);
                
            }
            else
            {
                 yield break;
            }
            foreach (var optionMatchResult20 in optionMatchResults19)
            {bs = optionMatchResult20;{IEnumerable<IMatchResult> optionMatchResults21;
            // Option matching for property KeepIdentity
            if (_.KeepIdentity.HasValue && KeepIdentityPropMatcher.Specified)
            {
                
                optionMatchResults21 = KeepIdentityPropMatcher.Matcher.MultiMatchCompound(_.KeepIdentity.Value, bs, ctxt);
            }
            else if (!_.KeepIdentity.HasValue && !KeepIdentityPropMatcher.Specified)
            {
                    optionMatchResults21 = MatchResult.SingleElementSequence(bs);
                
            }
            else
            {
                 yield break;
            }
            foreach (var optionMatchResult22 in optionMatchResults21)
            {bs = optionMatchResult22;{IEnumerable<IMatchResult> optionMatchResults23;
            // Option matching for property TableLock
            if (_.TableLock.HasValue && TableLockPropMatcher.Specified)
            {
                
                optionMatchResults23 = TableLockPropMatcher.Matcher.MultiMatchCompound(_.TableLock.Value, bs, ctxt);
            }
            else if (!_.TableLock.HasValue && !TableLockPropMatcher.Specified)
            {
                    optionMatchResults23 = MatchResult.SingleElementSequence(bs);
                
            }
            else
            {
                 yield break;
            }
            foreach (var optionMatchResult24 in optionMatchResults23)
            {bs = optionMatchResult24;{IEnumerable<IMatchResult> optionMatchResults25;
            // Option matching for property FireTriggers
            if (_.FireTriggers.HasValue && FireTriggersPropMatcher.Specified)
            {
                
                optionMatchResults25 = FireTriggersPropMatcher.Matcher.MultiMatchCompound(_.FireTriggers.Value, bs, ctxt);
            }
            else if (!_.FireTriggers.HasValue && !FireTriggersPropMatcher.Specified)
            {
                    optionMatchResults25 = MatchResult.SingleElementSequence(bs);
                
            }
            else
            {
                 yield break;
            }
            foreach (var optionMatchResult26 in optionMatchResults25)
            {bs = optionMatchResult26;{IEnumerable<IMatchResult> optionMatchResults27;
            // Option matching for property SortedData
            if (_.SortedData.HasValue && SortedDataPropMatcher.Specified)
            {
                
                optionMatchResults27 = SortedDataPropMatcher.Matcher.MultiMatchCompound(_.SortedData.Value, bs, ctxt);
            }
            else if (!_.SortedData.HasValue && !SortedDataPropMatcher.Specified)
            {
                    optionMatchResults27 = MatchResult.SingleElementSequence(bs);
                
            }
            else
            {
                 yield break;
            }
            foreach (var optionMatchResult28 in optionMatchResults27)
            {bs = optionMatchResult28;{IEnumerable<IMatchResult> optionMatchResults29;
            // Option matching for property FormatFile
            if (_.FormatFile.HasValue && FormatFilePropMatcher.Specified)
            {
                
                optionMatchResults29 = FormatFilePropMatcher.Matcher.MultiMatchCompound(_.FormatFile.Value, bs, ctxt);
            }
            else if (!_.FormatFile.HasValue && !FormatFilePropMatcher.Specified)
            {
                    optionMatchResults29 = MatchResult.SingleElementSequence(bs);
                
            }
            else
            {
                 yield break;
            }
            foreach (var optionMatchResult30 in optionMatchResults29)
            {bs = optionMatchResult30;{IEnumerable<IMatchResult> optionMatchResults31;
            // Option matching for property CodePage
            if (_.CodePage.HasValue && CodePagePropMatcher.Specified)
            {
                
                optionMatchResults31 = CodePagePropMatcher.Matcher.MultiMatchCompound(_.CodePage.Value, bs, ctxt);
            }
            else if (!_.CodePage.HasValue && !CodePagePropMatcher.Specified)
            {
                    optionMatchResults31 = MatchResult.SingleElementSequence(bs);
                
            }
            else
            {
                 yield break;
            }
            // Innermost level: every candidate from CodePage is a complete match over all eighteen
            // properties. Each is yielded at once, before the next candidate is requested from any
            // level.
            foreach (var optionMatchResult32 in optionMatchResults31)
            {bs = optionMatchResult32;{yield return bs;
            }}
            
            }}}}} }}}}} }}}}} }}}}} }}}}} }}}}} }}}}}
            
        }
    }

    /// <summary>
    /// Appends a textual form of the pattern this matcher tests, in the same property order as
    /// Match. The shape is (DtsxBulkInsertTaskObjectData _: ((@`_.SourceConnection`
    /// :X)&amp;(@`_.DestinationConnection` :X)&amp;...&amp;(@`_.CodePage` :X))), where each X is
    /// whatever that property's matcher appends. Every property is written whether or not it is
    /// specified; how an unspecified option renders is left to its matcher. Nothing is returned:
    /// text goes into builder in place.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder) {
        // Outer parenthesis, closed by the last Append in this method.
        builder.Append("(");
        builder.Append("DtsxBulkInsertTaskObjectData _");
        // Opens the group of property clauses; it is closed by the second-to-last Append.
        builder.Append(": (");
        builder.Append("(");
        // Verbatim string: the @ and backticks are literal text, and _ refers to the name written
        // just before the colon above.
        builder.Append(@"@`_.SourceConnection` :");
        // The property matcher appends straight into the same builder, so its text lands between
        // this label and the closing parenthesis.
        SourceConnectionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        // & goes only between groups, never after the last one, so every group except CodePage's
        // is followed by exactly one.
        builder.Append("&");
        builder.Append("(");
        builder.Append(@"@`_.DestinationConnection` :");
        DestinationConnectionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        // The required DestinationTableName gets the same label form as the optional properties;
        // the pattern text does not mark which ones are optional.
        builder.Append(@"@`_.DestinationTableName` :");
        DestinationTableNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append(@"@`_.DataFileType` :");
        DataFileTypePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append(@"@`_.FieldTerminator` :");
        FieldTerminatorPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append(@"@`_.RowTerminator` :");
        RowTerminatorPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append(@"@`_.FirstRow` :");
        FirstRowPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append(@"@`_.LastRow` :");
        LastRowPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append(@"@`_.MaximumErrors` :");
        MaximumErrorsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append(@"@`_.BatchSize` :");
        BatchSizePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append(@"@`_.CheckConstraints` :");
        CheckConstraintsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append(@"@`_.KeepNulls` :");
        KeepNullsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append(@"@`_.KeepIdentity` :");
        KeepIdentityPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append(@"@`_.TableLock` :");
        TableLockPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append(@"@`_.FireTriggers` :");
        FireTriggersPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append(@"@`_.SortedData` :");
        SortedDataPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append(@"@`_.FormatFile` :");
        FormatFilePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append(@"@`_.CodePage` :");
        CodePagePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        // Closes the group list opened by ": (".
        builder.Append(")");
        // Closes the outer parenthesis. Every "(" written by this method now has its ")", provided
        // each property matcher appends balanced text.
        builder.Append(")");
    }
}
    public partial class DtsxFlatFileColumnMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// One of twelve property matchers for a flat file column, all set by the constructor
        /// below. Dtsid, ObjectName and CreationName use plain IMatcher. The other nine are
        /// OptionMatcher, the type whose Specified flag and inner Matcher the bulk insert matcher
        /// above uses to accept an absent property.
        /// </summary>
        private IMatcher DtsidPropMatcher;

        private IMatcher ObjectNamePropMatcher;

        /// <summary>
        /// First OptionMatcher field: Description may be left unspecified in a pattern, unlike the
        /// two plain matchers declared before it.
        /// </summary>
        private Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher;

        private IMatcher CreationNamePropMatcher;

        private Zenletia.Common.Tools.Matching.OptionMatcher ColumnTypePropMatcher;

        private Zenletia.Common.Tools.Matching.OptionMatcher ColumnDelimiterPropMatcher;

        private Zenletia.Common.Tools.Matching.OptionMatcher ColumnWidthPropMatcher;

        private Zenletia.Common.Tools.Matching.OptionMatcher MaximumWidthPropMatcher;

        /// <summary>
        /// DataType, DataPrecision and DataScale each get their own OptionMatcher, so each can be
        /// specified or left out independently of the others.
        /// </summary>
        private Zenletia.Common.Tools.Matching.OptionMatcher DataTypePropMatcher;

        private Zenletia.Common.Tools.Matching.OptionMatcher DataPrecisionPropMatcher;

        private Zenletia.Common.Tools.Matching.OptionMatcher DataScalePropMatcher;

        private Zenletia.Common.Tools.Matching.OptionMatcher TextQualifiedPropMatcher;

        /// <summary>
        /// Takes one matcher per property, in declaration order. The arguments are positional, so
        /// swapping two of the same type, such as ColumnWidthPropMatcher and
        /// MaximumWidthPropMatcher, still compiles but pairs the matchers with the wrong
        /// properties.
        /// </summary>
        public DtsxFlatFileColumnMatcher(IMatcher DtsidPropMatcher, IMatcher ObjectNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, IMatcher CreationNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ColumnTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ColumnDelimiterPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ColumnWidthPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher MaximumWidthPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DataTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DataPrecisionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DataScalePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TextQualifiedPropMatcher)
        {
            // this. is required because each parameter has the same name as its field and would
            // otherwise hide it.
            this.DtsidPropMatcher = DtsidPropMatcher;
            this.ObjectNamePropMatcher = ObjectNamePropMatcher;
            this.DescriptionPropMatcher = DescriptionPropMatcher;
            this.CreationNamePropMatcher = CreationNamePropMatcher;
            this.ColumnTypePropMatcher = ColumnTypePropMatcher;
            this.ColumnDelimiterPropMatcher = ColumnDelimiterPropMatcher;
            this.ColumnWidthPropMatcher = ColumnWidthPropMatcher;
            this.MaximumWidthPropMatcher = MaximumWidthPropMatcher;
            this.DataTypePropMatcher = DataTypePropMatcher;
            this.DataPrecisionPropMatcher = DataPrecisionPropMatcher;
            this.DataScalePropMatcher = DataScalePropMatcher;
            // No argument is checked for null here, so a null argument is stored as given.
            this.TextQualifiedPropMatcher = TextQualifiedPropMatcher;
        }
    }
}
}
