/*
 * Matches an OraSetTransactionStatement node whose seven properties are all optional. Each
 * property is paired with an OptionMatcher that says whether the pattern expects that property
 * and, if so, which matcher tests it. Every property follows the same rule: if it is present in
 * the node and specified in the pattern, the matcher runs; if it is absent and unspecified, the
 * step succeeds automatically; any other pairing fails the whole match. Match walks the properties
 * in a fixed order and stops at the first failure. MultiMatchCompound nests one loop per property
 * in the same order, so each yielded result has passed all seven steps, each step starting from
 * the result of the step before.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Linq;
using System.Text;
namespace Miberia.Ora.Sql.Ast.AMG
{
    #pragma warning disable RCS1018, RCS1102
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class OraSetTransactionStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// One OptionMatcher per optional property. Specified marks whether the pattern
            /// includes the property, and Matcher holds the test used when it does.
            /// </summary>
            OptionMatcher TransactionModePropMatcher;
            OptionMatcher UsePropMatcher;
            OptionMatcher RollbackPropMatcher;
            OptionMatcher SegmentPropMatcher;
            OptionMatcher RollbackSegmentNamePropMatcher;
            OptionMatcher NamePropMatcher;
            OptionMatcher TransactionNamePropMatcher;
            /// <summary>
            /// Arguments are stored in the same order as the properties are checked below:
            /// TransactionMode, Use, Rollback, Segment, RollbackSegmentName, Name, TransactionName.
            /// </summary>
            public OraSetTransactionStatementMatcher(OptionMatcher TransactionModePropMatcher, OptionMatcher UsePropMatcher, OptionMatcher RollbackPropMatcher, OptionMatcher SegmentPropMatcher, OptionMatcher RollbackSegmentNamePropMatcher, OptionMatcher NamePropMatcher, OptionMatcher TransactionNamePropMatcher)
            {
                this.TransactionModePropMatcher = TransactionModePropMatcher;
                this.UsePropMatcher = UsePropMatcher;
                this.RollbackPropMatcher = RollbackPropMatcher;
                this.SegmentPropMatcher = SegmentPropMatcher;
                this.RollbackSegmentNamePropMatcher = RollbackSegmentNamePropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.TransactionNamePropMatcher = TransactionNamePropMatcher;
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Writes each property as a labelled slot, such as (@`_.Use` : followed by that
                // OptionMatcher's own pattern and a closing parenthesis. The seven slots are
                // joined with & in checking order.
                builder.Append("(");
                builder.Append("OraSetTransactionStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TransactionMode` :");
                TransactionModePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Use` :");
                UsePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rollback` :");
                RollbackPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Segment` :");
                SegmentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RollbackSegmentName` :");
                RollbackSegmentNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TransactionName` :");
                TransactionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult Bs;
                if (compound is OraSetTransactionStatement)
                {
                    var target = (OraSetTransactionStatement)compound;
                    // Match starts from a success so that each property step can be folded in with
                    // Combine.
                    Bs = new MatchResult(true);
                    IMatchResult currBs;
                    // Three-way rule, repeated for each property. If TransactionMode is present
                    // and its matcher is specified, the value is matched. If both are absent, the
                    // step succeeds without a test. If a value is present but not in the pattern,
                    // or expected but missing, Match returns Fail at once.
                    if (target.TransactionMode.HasValue && TransactionModePropMatcher.Specified) currBs = TransactionModePropMatcher.Matcher.MatchCompound(target.TransactionMode.Value);
                    else if (!target.TransactionMode.HasValue && !TransactionModePropMatcher.Specified) currBs = new MatchResult(true);
                    else return MatchResult.Fail;
                    // A matcher that runs and fails ends Match with its own result, before any
                    // later property is looked at.
                    if (!currBs.Success) return currBs;
                    Bs = Bs.Combine(currBs);
                    // Use is matched as an atom through MatchAtom, as are Rollback, Segment, Name
                    // and TransactionName. Only TransactionMode and RollbackSegmentName are passed
                    // to MatchCompound.
                    if (target.Use.HasValue && UsePropMatcher.Specified) currBs = UsePropMatcher.Matcher.MatchAtom(target.Use.Value);
                    else if (!target.Use.HasValue && !UsePropMatcher.Specified) currBs = new MatchResult(true);
                    else return MatchResult.Fail;
                    if (!currBs.Success) return currBs;
                    Bs = Bs.Combine(currBs);
                    if (target.Rollback.HasValue && RollbackPropMatcher.Specified) currBs = RollbackPropMatcher.Matcher.MatchAtom(target.Rollback.Value);
                    else if (!target.Rollback.HasValue && !RollbackPropMatcher.Specified) currBs = new MatchResult(true);
                    else return MatchResult.Fail;
                    if (!currBs.Success) return currBs;
                    Bs = Bs.Combine(currBs);
                    if (target.Segment.HasValue && SegmentPropMatcher.Specified) currBs = SegmentPropMatcher.Matcher.MatchAtom(target.Segment.Value);
                    else if (!target.Segment.HasValue && !SegmentPropMatcher.Specified) currBs = new MatchResult(true);
                    else return MatchResult.Fail;
                    if (!currBs.Success) return currBs;
                    Bs = Bs.Combine(currBs);
                    // Example: with RollbackSegmentName absent and RollbackSegmentNamePropMatcher
                    // not specified, this step is a plain success and matching moves on to Name.
                    if (target.RollbackSegmentName.HasValue && RollbackSegmentNamePropMatcher.Specified) currBs = RollbackSegmentNamePropMatcher.Matcher.MatchCompound(target.RollbackSegmentName.Value);
                    else if (!target.RollbackSegmentName.HasValue && !RollbackSegmentNamePropMatcher.Specified) currBs = new MatchResult(true);
                    else return MatchResult.Fail;
                    if (!currBs.Success) return currBs;
                    Bs = Bs.Combine(currBs);
                    if (target.Name.HasValue && NamePropMatcher.Specified) currBs = NamePropMatcher.Matcher.MatchAtom(target.Name.Value);
                    else if (!target.Name.HasValue && !NamePropMatcher.Specified) currBs = new MatchResult(true);
                    else return MatchResult.Fail;
                    if (!currBs.Success) return currBs;
                    Bs = Bs.Combine(currBs);
                    // TransactionName is the last property checked. A failure or mismatch here
                    // still discards everything combined so far.
                    if (target.TransactionName.HasValue && TransactionNamePropMatcher.Specified) currBs = TransactionNamePropMatcher.Matcher.MatchAtom(target.TransactionName.Value);
                    else if (!target.TransactionName.HasValue && !TransactionNamePropMatcher.Specified) currBs = new MatchResult(true);
                    else return MatchResult.Fail;
                    if (!currBs.Success) return currBs;
                    // After the seventh Combine, Bs holds the initial success merged with every
                    // step's result.
                    Bs = Bs.Combine(currBs);
                    
                }
                else Bs = MatchResult.Fail;
                // Input that is not an OraSetTransactionStatement reaches here as
                // MatchResult.Fail.
                return Bs;
            }
            /// <summary>
            /// Enumerates results level by level. Each level takes one result from the level above
            /// as its starting point and asks the next property's matcher for alternatives, so the
            /// number of outputs is the product of the alternatives. Example: two results for
            /// TransactionMode, each followed by three for Use and then one for every later
            /// property, gives six yielded results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBs1 = currBs;
                // A node of another type skips the body, and the sequence ends empty.
                if (compound is OraSetTransactionStatement)
                {
                    var target = (OraSetTransactionStatement)compound;
                    IEnumerable<IMatchResult> matchTransactionMode;
                    // yield break ends the whole iterator, not just one loop. The
                    // present-versus-specified check depends only on the node and the matchers, so
                    // a mismatch at any level is met on its first pass, before anything is
                    // yielded, and the sequence comes out empty.
                    if (target.TransactionMode.HasValue && TransactionModePropMatcher.Specified) matchTransactionMode = TransactionModePropMatcher.Matcher.MultiMatchCompound(target.TransactionMode.Value, currBs1, ctxt);
                    else if (!target.TransactionMode.HasValue && !TransactionModePropMatcher.Specified) matchTransactionMode = MatchResult.SingleElementSequence(currBs1);
                    else yield break;
                    foreach (var TransactionModeResult in matchTransactionMode)
                    {
                        IEnumerable<IMatchResult> matchUse;
                        // Each level gets its own variable, which keeps that level's starting
                        // result fixed while the deeper loops run.
                        var currBs2 = TransactionModeResult;
                        // When Use is absent and unspecified, currBs2 is passed through as a
                        // one-element sequence, so this level still runs exactly once.
                        if (target.Use.HasValue && UsePropMatcher.Specified) matchUse = UsePropMatcher.Matcher.MultiMatchAtom(target.Use.Value, currBs2, ctxt);
                        else if (!target.Use.HasValue && !UsePropMatcher.Specified) matchUse = MatchResult.SingleElementSequence(currBs2);
                        else yield break;
                        foreach (var UseResult in matchUse)
                        {
                            IEnumerable<IMatchResult> matchRollback;
                            var currBs3 = UseResult;
                            if (target.Rollback.HasValue && RollbackPropMatcher.Specified) matchRollback = RollbackPropMatcher.Matcher.MultiMatchAtom(target.Rollback.Value, currBs3, ctxt);
                            else if (!target.Rollback.HasValue && !RollbackPropMatcher.Specified) matchRollback = MatchResult.SingleElementSequence(currBs3);
                            else yield break;
                            foreach (var RollbackResult in matchRollback)
                            {
                                IEnumerable<IMatchResult> matchSegment;
                                var currBs4 = RollbackResult;
                                // Segment, like Rollback, is matched as an atom, starting from the
                                // result left by the Rollback level.
                                if (target.Segment.HasValue && SegmentPropMatcher.Specified) matchSegment = SegmentPropMatcher.Matcher.MultiMatchAtom(target.Segment.Value, currBs4, ctxt);
                                else if (!target.Segment.HasValue && !SegmentPropMatcher.Specified) matchSegment = MatchResult.SingleElementSequence(currBs4);
                                else yield break;
                                foreach (var SegmentResult in matchSegment)
                                {
                                    IEnumerable<IMatchResult> matchRollbackSegmentName;
                                    var currBs5 = SegmentResult;
                                    // RollbackSegmentName is the second compound-valued property.
                                    // Its alternatives are enumerated from currBs5, the result
                                    // after Segment.
                                    if (target.RollbackSegmentName.HasValue && RollbackSegmentNamePropMatcher.Specified) matchRollbackSegmentName = RollbackSegmentNamePropMatcher.Matcher.MultiMatchCompound(target.RollbackSegmentName.Value, currBs5, ctxt);
                                    else if (!target.RollbackSegmentName.HasValue && !RollbackSegmentNamePropMatcher.Specified) matchRollbackSegmentName = MatchResult.SingleElementSequence(currBs5);
                                    else yield break;
                                    foreach (var RollbackSegmentNameResult in matchRollbackSegmentName)
                                    {
                                        IEnumerable<IMatchResult> matchName;
                                        var currBs6 = RollbackSegmentNameResult;
                                        // Name is matched starting from currBs6. A missing Name
                                        // with an unspecified NamePropMatcher simply forwards
                                        // currBs6.
                                        if (target.Name.HasValue && NamePropMatcher.Specified) matchName = NamePropMatcher.Matcher.MultiMatchAtom(target.Name.Value, currBs6, ctxt);
                                        else if (!target.Name.HasValue && !NamePropMatcher.Specified) matchName = MatchResult.SingleElementSequence(currBs6);
                                        else yield break;
                                        foreach (var NameResult in matchName)
                                        {
                                            IEnumerable<IMatchResult> matchTransactionName;
                                            var currBs7 = NameResult;
                                            // Innermost level: TransactionName's alternatives,
                                            // starting from the result after Name.
                                            if (target.TransactionName.HasValue && TransactionNamePropMatcher.Specified) matchTransactionName = TransactionNamePropMatcher.Matcher.MultiMatchAtom(target.TransactionName.Value, currBs7, ctxt);
                                            else if (!target.TransactionName.HasValue && !TransactionNamePropMatcher.Specified) matchTransactionName = MatchResult.SingleElementSequence(currBs7);
                                            else yield break;
                                            foreach (var TransactionNameResult in matchTransactionName)
                                            {
                                                var currBs8 = TransactionNameResult;
                                                // Each result that reaches here has passed all seven
                                                // properties and is yielded as it is. The caller
                                                // receives them lazily, one per innermost iteration.
                                                yield return currBs8;
                                                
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
