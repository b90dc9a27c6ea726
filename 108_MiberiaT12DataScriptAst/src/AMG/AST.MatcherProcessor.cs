/*
 * Structural matchers are nested in MatcherProcessor, one for each AST node type shown, and each
 * holds one sub-matcher per node property, passed in through its constructor. Match does a single
 * check: it tests the node's runtime type, matches each property in declared order, stops at the
 * first failing sub-result, and otherwise combines all successes. MultiMatchCompound is a lazy
 * search that passes the binding state through nested loops, so each yielded result builds on the
 * result for the property before it. GenerateMatchinePattern writes the same pattern as text, and
 * optional properties all follow one presence-versus-Specified rule through OptionMatcher.
 */
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Linq;
namespace Miberia.T12Data.Script.Ast.AMG {
    #region Model2BinHook/Patterns/MatcherProcessors/MatcherProcessor/MatcherProcessorClass
public abstract partial class MatcherProcessor :
    BaseMatcherProcessor
    #region Model2BinHook/Patterns/MatcherProcessors/MatcherProcessor/MatcherProcessorClass/MatcherProcessorInterfaces
    #endregion Model2BinHook/Patterns/MatcherProcessors/MatcherProcessor/MatcherProcessorClass/MatcherProcessorInterfaces
{
    #region Model2BinHook/Patterns/MatcherProcessors/MatcherProcessor/MatcherProcessorClass/GeneratedMatchers
    #region Model2BinHook/Patterns/Ast2Interface/Matcher
    public partial class TdsFLSleepMatcher : BaseTypeMatcher {
        /// <summary>
        /// Any node that is not a TdsFLSleep gets MatchResult.Fail. Otherwise the Sleep child goes
        /// to SleepPropMatcher as a compound, and a failing sub-result is returned as it is, so the
        /// caller sees the child's own failure.
        /// </summary>
        public override IMatchResult
        Match (ICompound compound) {
            if (compound is TdsFLSleep) {
                // The local is named `_` to match the binder name that GenerateMatchinePattern
                // writes, as in `_.Sleep`.
                var _ = (TdsFLSleep)compound;
                // The walk starts from an empty success so that Combine can add each property's
                // result onto it; with only one property, the final result is this seed merged
                // with the Sleep result.
                var result = new MatchResult(true);
                var subResult = SleepPropMatcher.MatchCompound(_.Sleep);
                // On failure this returns at once without combining, so no partial bindings from
                // the seed leak into the failed result.
                if (!subResult.Success) return subResult;
                result = result.Combine(subResult);
                return result;
            }
            return MatchResult.Fail;
        }
        public override IEnumerable<IMatchResult>
        MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            // bs is the binding state carried forward; each alternative the Sleep matcher produces
            // becomes the current state and is yielded as is.
            var bs = currBs;
            // A node of another type yields an empty sequence here, whereas Match returns a failed
            // result instead.
            if (compound is TdsFLSleep) {
                var _ = (TdsFLSleep)compound;
                foreach (var subBs1 in SleepPropMatcher.MultiMatchCompound(_.Sleep, bs, ctxt)) {
                    bs = subBs1;
                    yield return bs;
                }
            }
        }
        /// <summary>
        /// The text is "(TdsFLSleep _: ((@`_.Sleep` :" followed by the sub-pattern and then ")))";
        /// if the sub-matcher writes X, the builder ends up holding "(TdsFLSleep _: ((@`_.Sleep`
        /// :X)))".
        /// </summary>
        public override void GenerateMatchinePattern (System.Text.StringBuilder builder) {
            builder.Append("(");
            builder.Append("TdsFLSleep _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Sleep` :");
            SleepPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    #endregion Model2BinHook/Patterns/Ast2Interface/Matcher
    #region Model2BinHook/Patterns/Ast2Interface/Matcher
    /// <summary>
    /// Matches TdsFLTenacity nodes in the same way as the Sleep matcher, using the single compound
    /// property Tenacity.
    /// </summary>
    public class TdsFLTenacityMatcher : BaseTypeMatcher {
        /// <summary>
        /// Set once by the constructor and never reassigned, so a matcher instance always checks
        /// Tenacity against the same sub-pattern.
        /// </summary>
        private IMatcher
        TenacityPropMatcher;
        public TdsFLTenacityMatcher (IMatcher TenacityPropMatcher) {
            this.TenacityPropMatcher = TenacityPropMatcher;
        }
        public override IMatchResult
        Match (ICompound compound) {
            if (compound is TdsFLTenacity) {
                var _ = (TdsFLTenacity)compound;
                var result = new MatchResult(true);
                // Tenacity is matched as a compound through MatchCompound, not as an atom.
                var subResult = TenacityPropMatcher.MatchCompound(_.Tenacity);
                if (!subResult.Success) return subResult;
                result = result.Combine(subResult);
                return result;
            }
            return MatchResult.Fail;
        }
        public override IEnumerable<IMatchResult>
        MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var bs = currBs;
            if (compound is TdsFLTenacity) {
                var _ = (TdsFLTenacity)compound;
                // Each alternative binding from the Tenacity matcher is passed straight out; if
                // there are none, the whole sequence is empty.
                foreach (var subBs1 in TenacityPropMatcher.MultiMatchCompound(_.Tenacity, bs, ctxt)) {
                    bs = subBs1;
                    yield return bs;
                }
            }
        }
        /// <summary>
        /// For a sub-pattern X this writes "(TdsFLTenacity _: ((@`_.Tenacity` :X)))".
        /// </summary>
        public override void GenerateMatchinePattern (System.Text.StringBuilder builder) {
            builder.Append("(");
            builder.Append("TdsFLTenacity _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Tenacity` :");
            TenacityPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    #endregion Model2BinHook/Patterns/Ast2Interface/Matcher
    #region Model2BinHook/Patterns/Ast2Interface/Matcher
    /// <summary>
    /// Matches TdsFLText nodes; unlike the Sleep and Tenacity matchers, its single property Value
    /// is an atom, so it uses MatchAtom and MultiMatchAtom.
    /// </summary>
    public class TdsFLTextMatcher : BaseTypeMatcher {
        private IMatcher
        ValuePropMatcher;
        public TdsFLTextMatcher (IMatcher ValuePropMatcher) {
            this.ValuePropMatcher = ValuePropMatcher;
        }
        public override IMatchResult
        Match (ICompound compound) {
            if (compound is TdsFLText) {
                var _ = (TdsFLText)compound;
                var result = new MatchResult(true);
                // MatchAtom is used because Value is a leaf value rather than a child node.
                var subResult = ValuePropMatcher.MatchAtom(_.Value);
                if (!subResult.Success) return subResult;
                result = result.Combine(subResult);
                return result;
            }
            return MatchResult.Fail;
        }
        public override IEnumerable<IMatchResult>
        MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var bs = currBs;
            if (compound is TdsFLText) {
                var _ = (TdsFLText)compound;
                // Each atom binding alternative is yielded directly as the new state.
                foreach (var subBs1 in ValuePropMatcher.MultiMatchAtom(_.Value, bs, ctxt)) {
                    bs = subBs1;
                    yield return bs;
                }
            }
        }
        /// <summary>
        /// For a sub-pattern X this writes "(TdsFLText _: ((@`_.Value` :X)))".
        /// </summary>
        public override void GenerateMatchinePattern (System.Text.StringBuilder builder) {
            builder.Append("(");
            builder.Append("TdsFLText _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Value` :");
            ValuePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    #endregion Model2BinHook/Patterns/Ast2Interface/Matcher
    #region Model2BinHook/Patterns/Ast2Interface/Matcher
    /// <summary>
    /// Matches TdsMLElse nodes using a required compound property, Else, and an optional property,
    /// Statements, checked in that order.
    /// </summary>
    public class TdsMLElseMatcher : BaseTypeMatcher {
        private IMatcher
        ElsePropMatcher;
        /// <summary>
        /// The OptionMatcher's Specified flag says whether the pattern expects Statements to be
        /// present; its inner Matcher is used only when the node has a value and the pattern
        /// specifies one.
        /// </summary>
        private OptionMatcher
        StatementsPropMatcher;
        public TdsMLElseMatcher (IMatcher ElsePropMatcher, OptionMatcher StatementsPropMatcher) {
            this.ElsePropMatcher = ElsePropMatcher;
            this.StatementsPropMatcher = StatementsPropMatcher;
        }
        public override IMatchResult
        Match (ICompound compound) {
            if (compound is TdsMLElse) {
                var _ = (TdsMLElse)compound;
                var result = new MatchResult(true);
                var subResult = ElsePropMatcher.MatchCompound(_.Else);
                if (!subResult.Success) return subResult;
                result = result.Combine(subResult);
              // Presence rule: a value present with Specified set runs the inner matcher, a value
              // absent with Specified unset succeeds without bindings, and either mismatch fails;
              // for example, a node with no Statements fails here against a pattern that specifies
              // Statements, even though Else matched.
              if(_.Statements.HasValue && StatementsPropMatcher.Specified) {
                subResult = StatementsPropMatcher.Matcher.MatchCompound(_.Statements.Value);
              }
              else if (!_.Statements.HasValue && !StatementsPropMatcher.Specified) {
                // A bare success stands in for the missing property, so Combine below adds no
                // bindings for it.
                subResult = new MatchResult(true);
              }
              else {
                subResult = MatchResult.Fail;
              }
              // A failure from the optional step ends the match even after Else has succeeded.
              if (!subResult.Success) return subResult;
                result = result.Combine(subResult);
                return result;
            }
            return MatchResult.Fail;
        }
        public override IEnumerable<IMatchResult>
        MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var bs = currBs;
            if (compound is TdsMLElse) {
                var _ = (TdsMLElse)compound;
                // For each way Else can bind, the optional Statements step is then tried starting
                // from that binding.
                foreach (var subBs1 in ElsePropMatcher.MultiMatchCompound(_.Else, bs, ctxt)) {
                  IEnumerable<IMatchResult> subResult;
                    bs = subBs1;
                  if (_.Statements.HasValue && StatementsPropMatcher.Specified) {
                    subResult = StatementsPropMatcher.Matcher.MultiMatchCompound(_.Statements.Value, bs, ctxt);
                  }
                  else if (!_.Statements.HasValue && !StatementsPropMatcher.Specified) {
                    // SingleElementSequence(bs) passes the current state through unchanged, so the
                    // absent-and-unspecified case counts as exactly one successful alternative.
                    subResult = MatchResult.SingleElementSequence(bs);
                  }
                  else {
                    // yield break ends the whole iterator, not just this pass; because presence
                    // and Specified depend only on the node and the matcher, the test gives the
                    // same answer on every Else alternative, so the break happens before anything
                    // is yielded.
                    yield break;
                  }
                  // Each Statements alternative, or the single pass-through, becomes a complete
                  // result for this node.
                  foreach(var subBs2 in subResult) {
                    bs = subBs2;
                    yield return bs;
                  }
                }
            }
        }
        /// <summary>
        /// Property patterns are joined with "&amp;" in declared order, giving "(TdsMLElse _:
        /// ((@`_.Else` :A)&amp;(@`_.Statements` :B)))" when the sub-matchers write A and B.
        /// </summary>
        public override void GenerateMatchinePattern (System.Text.StringBuilder builder) {
            builder.Append("(");
            builder.Append("TdsMLElse _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Else` :");
            ElsePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Statements` :");
            StatementsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    #endregion Model2BinHook/Patterns/Ast2Interface/Matcher
    #region Model2BinHook/Patterns/Ast2Interface/Matcher
    /// <summary>
    /// Matches TdsMLElseCommand nodes, whose only property is the optional atom Point; a node
    /// without Point therefore matches only a pattern that leaves Point unspecified.
    /// </summary>
    public class TdsMLElseCommandMatcher : BaseTypeMatcher {
        private OptionMatcher
        PointPropMatcher;
        public TdsMLElseCommandMatcher (OptionMatcher PointPropMatcher) {
            this.PointPropMatcher = PointPropMatcher;
        }
        public override IMatchResult
        Match (ICompound compound) {
            if (compound is TdsMLElseCommand) {
                var _ = (TdsMLElseCommand)compound;
                var result = new MatchResult(true);
                // subResult is declared up front because no earlier required property introduces
                // it, as happens in the other matchers.
                IMatchResult subResult;
              // This is the same presence rule used for optional properties elsewhere, applied to
              // an atom, so the inner matcher is called with MatchAtom.
              if(_.Point.HasValue && PointPropMatcher.Specified) {
                subResult = PointPropMatcher.Matcher.MatchAtom(_.Point.Value);
              }
              else if (!_.Point.HasValue && !PointPropMatcher.Specified) {
                subResult = new MatchResult(true);
              }
              else {
                subResult = MatchResult.Fail;
              }
              if (!subResult.Success) return subResult;
                result = result.Combine(subResult);
                return result;
            }
            return MatchResult.Fail;
        }
        public override IEnumerable<IMatchResult>
        MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var bs = currBs;
            if (compound is TdsMLElseCommand) {
                var _ = (TdsMLElseCommand)compound;
                // This is declared as a sequence because the branches below choose between the
                // inner matcher's alternatives and a single pass-through of bs.
                IEnumerable<IMatchResult> subResult;
                  if(_.Point.HasValue && PointPropMatcher.Specified) {
                    subResult = PointPropMatcher.Matcher.MultiMatchAtom(_.Point.Value, bs, ctxt);
                  }
                  else if (!_.Point.HasValue && !PointPropMatcher.Specified) {
                    subResult = MatchResult.SingleElementSequence(bs);
                  }
                  else {
                    // There is no enclosing loop here, so a presence mismatch just produces an
                    // empty sequence.
                    yield break;
                  }
                  foreach(var subBs1 in subResult) {
                    bs = subBs1;
                    yield return bs;
                  }
            }
        }
        /// <summary>
        /// For a sub-pattern P this writes "(TdsMLElseCommand _: ((@`_.Point` :P)))"; the
        /// OptionMatcher writes its own form for an unspecified Point.
        /// </summary>
        public override void GenerateMatchinePattern (System.Text.StringBuilder builder) {
            builder.Append("(");
            builder.Append("TdsMLElseCommand _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Point` :");
            PointPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    #endregion Model2BinHook/Patterns/Ast2Interface/Matcher
    #region Model2BinHook/Patterns/Ast2Interface/Matcher
    /// <summary>
    /// Matches TdsMLEndIfCommand nodes with the same single optional atom Point and the same logic
    /// as the ElseCommand matcher; only the node type and the type name in the pattern differ.
    /// </summary>
    public class TdsMLEndIfCommandMatcher : BaseTypeMatcher {
        private OptionMatcher
        PointPropMatcher;
        public TdsMLEndIfCommandMatcher (OptionMatcher PointPropMatcher) {
            this.PointPropMatcher = PointPropMatcher;
        }
        public override IMatchResult
        Match (ICompound compound) {
            if (compound is TdsMLEndIfCommand) {
                var _ = (TdsMLEndIfCommand)compound;
                var result = new MatchResult(true);
                IMatchResult subResult;
              // Present with Specified set means atom matching; absent with Specified unset means
              // success; any other combination fails.
              if(_.Point.HasValue && PointPropMatcher.Specified) {
                subResult = PointPropMatcher.Matcher.MatchAtom(_.Point.Value);
              }
              else if (!_.Point.HasValue && !PointPropMatcher.Specified) {
                subResult = new MatchResult(true);
              }
              else {
                subResult = MatchResult.Fail;
              }
              if (!subResult.Success) return subResult;
                result = result.Combine(subResult);
                return result;
            }
            return MatchResult.Fail;
        }
        public override IEnumerable<IMatchResult>
        MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var bs = currBs;
            if (compound is TdsMLEndIfCommand) {
                var _ = (TdsMLEndIfCommand)compound;
                IEnumerable<IMatchResult> subResult;
                  if(_.Point.HasValue && PointPropMatcher.Specified) {
                    // The atom alternatives for Point are produced lazily from the current state
                    // bs.
                    subResult = PointPropMatcher.Matcher.MultiMatchAtom(_.Point.Value, bs, ctxt);
                  }
                  else if (!_.Point.HasValue && !PointPropMatcher.Specified) {
                    subResult = MatchResult.SingleElementSequence(bs);
                  }
                  else {
                    // A presence mismatch ends the sequence with no results.
                    yield break;
                  }
                  foreach(var subBs1 in subResult) {
                    bs = subBs1;
                    yield return bs;
                  }
            }
        }
        /// <summary>
        /// For a sub-pattern P this writes "(TdsMLEndIfCommand _: ((@`_.Point` :P)))".
        /// </summary>
        public override void GenerateMatchinePattern (System.Text.StringBuilder builder) {
            builder.Append("(");
            builder.Append("TdsMLEndIfCommand _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Point` :");
            PointPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    #endregion Model2BinHook/Patterns/Ast2Interface/Matcher
    #region Model2BinHook/Patterns/Ast2Interface/Matcher
    /// <summary>
    /// Matches TdsMLIf nodes using four properties in order: IfCommand, then the Statements list,
    /// then the optional Else, then EndIf; each step builds on the bindings of the step before it.
    /// </summary>
    public class TdsMLIfMatcher : BaseTypeMatcher {
        private IMatcher
        IfCommandPropMatcher;
        /// <summary>
        /// This is a sequence matcher over ITdsScriptStatement, so it matches a list of statements
        /// instead of a single child.
        /// </summary>
        private ISeqMatcher<ITdsScriptStatement>
        StatementsPropMatcher;
        private OptionMatcher
        ElsePropMatcher;
        private IMatcher
        EndIfPropMatcher;
        /// <summary>
        /// All four sub-matchers are fixed at construction; the order of the parameters matches the
        /// order in which properties are checked.
        /// </summary>
        public TdsMLIfMatcher (IMatcher IfCommandPropMatcher, ISeqMatcher<ITdsScriptStatement> StatementsPropMatcher, OptionMatcher ElsePropMatcher, IMatcher EndIfPropMatcher) {
            this.IfCommandPropMatcher = IfCommandPropMatcher;
            this.StatementsPropMatcher = StatementsPropMatcher;
            this.ElsePropMatcher = ElsePropMatcher;
            this.EndIfPropMatcher = EndIfPropMatcher;
        }
        public override IMatchResult
        Match (ICompound compound) {
            if (compound is TdsMLIf) {
                var _ = (TdsMLIf)compound;
                var result = new MatchResult(true);
                var subResult = IfCommandPropMatcher.MatchCompound(_.IfCommand);
                if (!subResult.Success) return subResult;
                result = result.Combine(subResult);
                // Match(0, ...) starts matching the statement list at index 0.
                subResult = StatementsPropMatcher.Match(0, _.Statements);
                if (!subResult.Success) return subResult;
                result = result.Combine(subResult);
              // The optional Else is checked only after IfCommand and Statements have both
              // succeeded.
              if(_.Else.HasValue && ElsePropMatcher.Specified) {
                subResult = ElsePropMatcher.Matcher.MatchCompound(_.Else.Value);
              }
              else if (!_.Else.HasValue && !ElsePropMatcher.Specified) {
                subResult = new MatchResult(true);
              }
              else {
                subResult = MatchResult.Fail;
              }
              if (!subResult.Success) return subResult;
                result = result.Combine(subResult);
                // EndIf is a required compound and is checked last, so a mismatch there is
                // reported only after the three earlier steps pass.
                subResult = EndIfPropMatcher.MatchCompound(_.EndIf);
                if (!subResult.Success) return subResult;
                result = result.Combine(subResult);
                return result;
            }
            return MatchResult.Fail;
        }
        public override IEnumerable<IMatchResult>
        MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var bs = currBs;
            if (compound is TdsMLIf) {
                var _ = (TdsMLIf)compound;
                // The four nested loops search depth first, and each innermost yield is one
                // complete binding across all four properties; every EndIf alternative for the
                // first Else alternative comes out before the next Else alternative is tried.
                foreach (var subBs1 in IfCommandPropMatcher.MultiMatchCompound(_.IfCommand, bs, ctxt)) {
                    bs = subBs1;
                    // The sequence matcher can yield several alternatives for the same list, and
                    // each one becomes the starting state for the Else step.
                    foreach (var subBs2 in StatementsPropMatcher.MultiMatch(0, _.Statements, bs, ctxt)) {
                        bs = subBs2;
                      IEnumerable<IMatchResult> subResult;
                      if(_.Else.HasValue && ElsePropMatcher.Specified) {
                        subResult = ElsePropMatcher.Matcher.MultiMatchCompound(_.Else.Value, bs, ctxt);
                      }
                      else if (!_.Else.HasValue && !ElsePropMatcher.Specified) {
                        subResult = MatchResult.SingleElementSequence(bs);
                      }
                      else {
                        // The presence test does not depend on bs, so a mismatch here ends the
                        // iterator on its first pass, before any result has been yielded.
                        yield break;
                      }
                      foreach(var subBs3 in subResult) {
                        bs = subBs3;
                        // The results that come out are exactly the EndIf alternatives reached
                        // through every earlier step.
                        foreach (var subBs4 in EndIfPropMatcher.MultiMatchCompound(_.EndIf, bs, ctxt)) {
                            bs = subBs4;
                            yield return bs;
                        }
                      }
                    }
                }
            }
        }
        /// <summary>
        /// Four property patterns are joined by "&amp;", giving "(TdsMLIf _: ((@`_.IfCommand`
        /// :A)&amp;(@`_.Statements` :B)&amp;(@`_.Else` :C)&amp;(@`_.EndIf` :D)))".
        /// </summary>
        public override void GenerateMatchinePattern (System.Text.StringBuilder builder) {
            builder.Append("(");
            builder.Append("TdsMLIf _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.IfCommand` :");
            IfCommandPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Statements` :");
            StatementsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Else` :");
            ElsePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.EndIf` :");
            EndIfPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    #endregion Model2BinHook/Patterns/Ast2Interface/Matcher
    #region Model2BinHook/Patterns/Ast2Interface/Matcher
    /// <summary>
    /// Matches TdsMLIfCommand nodes: an optional atom Point, a required compound
    /// ConditionalExpression, and an optional atom Then, checked in that order.
    /// </summary>
    public class TdsMLIfCommandMatcher : BaseTypeMatcher {
        private OptionMatcher
        PointPropMatcher;
        private IMatcher
        ConditionalExpressionPropMatcher;
        private OptionMatcher
        ThenPropMatcher;
        public TdsMLIfCommandMatcher (OptionMatcher PointPropMatcher, IMatcher ConditionalExpressionPropMatcher, OptionMatcher ThenPropMatcher) {
            this.PointPropMatcher = PointPropMatcher;
            this.ConditionalExpressionPropMatcher = ConditionalExpressionPropMatcher;
            this.ThenPropMatcher = ThenPropMatcher;
        }
        public override IMatchResult
        Match (ICompound compound) {
            if (compound is TdsMLIfCommand) {
                var _ = (TdsMLIfCommand)compound;
                var result = new MatchResult(true);
                IMatchResult subResult;
              // Point follows the same presence rule as the other optional properties: present
              // with Specified set uses the inner matcher, absent with Specified unset passes, and
              // a mismatch fails.
              if(_.Point.HasValue && PointPropMatcher.Specified) {
                subResult = PointPropMatcher.Matcher.MatchAtom(_.Point.Value);
              }
              else if (!_.Point.HasValue && !PointPropMatcher.Specified) {
                subResult = new MatchResult(true);
              }
              else {
                subResult = MatchResult.Fail;
              }
              if (!subResult.Success) return subResult;
                result = result.Combine(subResult);
                // The condition is checked only after the Point step has succeeded.
                subResult = ConditionalExpressionPropMatcher.MatchCompound(_.ConditionalExpression);
                if (!subResult.Success) return subResult;
                result = result.Combine(subResult);
              // Then gets the same presence check as Point, but after the condition; a mismatch
              // here fails even when both earlier steps succeeded.
              if(_.Then.HasValue && ThenPropMatcher.Specified) {
                subResult = ThenPropMatcher.Matcher.MatchAtom(_.Then.Value);
              }
              else if (!_.Then.HasValue && !ThenPropMatcher.Specified) {
                subResult = new MatchResult(true);
              }
              else {
                subResult = MatchResult.Fail;
              }
              if (!subResult.Success) return subResult;
                result = result.Combine(subResult);
                return result;
            }
            return MatchResult.Fail;
        }
        public override IEnumerable<IMatchResult>
        MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var bs = currBs;
            if (compound is TdsMLIfCommand) {
                var _ = (TdsMLIfCommand)compound;
                // One subResult variable serves both the Point step and the Then step.
                IEnumerable<IMatchResult> subResult;
                  if(_.Point.HasValue && PointPropMatcher.Specified) {
                    subResult = PointPropMatcher.Matcher.MultiMatchAtom(_.Point.Value, bs, ctxt);
                  }
                  else if (!_.Point.HasValue && !PointPropMatcher.Specified) {
                    subResult = MatchResult.SingleElementSequence(bs);
                  }
                  else {
                    yield break;
                  }
                  // foreach evaluates subResult once, when the loop starts, so assigning it again
                  // at the Then step inside this loop does not change what this loop iterates.
                  foreach(var subBs1 in subResult) {
                    bs = subBs1;
                    // Each condition alternative is tried from the state left by the current Point
                    // alternative.
                    foreach (var subBs2 in ConditionalExpressionPropMatcher.MultiMatchCompound(_.ConditionalExpression, bs, ctxt)) {
                        bs = subBs2;
                      if(_.Then.HasValue && ThenPropMatcher.Specified) {
                        subResult = ThenPropMatcher.Matcher.MultiMatchAtom(_.Then.Value, bs, ctxt);
                      }
                      else if (!_.Then.HasValue && !ThenPropMatcher.Specified) {
                        subResult = MatchResult.SingleElementSequence(bs);
                      }
                      else {
                        // Then's presence depends only on the node and the matcher, so a mismatch
                        // breaks on the first pass, before anything has been yielded.
                        yield break;
                      }
                      // Each Then alternative completes one binding for the whole command and is
                      // yielded.
                      foreach(var subBs3 in subResult) {
                        bs = subBs3;
                        yield return bs;
                      }
                    }
                  }
            }
        }
        /// <summary>
        /// For sub-patterns A, B and C this writes "(TdsMLIfCommand _: ((@`_.Point`
        /// :A)&amp;(@`_.ConditionalExpression` :B)&amp;(@`_.Then` :C)))".
        /// </summary>
        public override void GenerateMatchinePattern (System.Text.StringBuilder builder) {
            builder.Append("(");
            builder.Append("TdsMLIfCommand _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Point` :");
            PointPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ConditionalExpression` :");
            ConditionalExpressionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Then` :");
            ThenPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    #endregion Model2BinHook/Patterns/Ast2Interface/Matcher
    #region Model2BinHook/Patterns/Ast2Interface/Matcher
    /// <summary>
    /// Matches TdsMLStatementSequence nodes by handing their single statement list to a sequence
    /// matcher.
    /// </summary>
    public class TdsMLStatementSequenceMatcher : BaseTypeMatcher {
        private ISeqMatcher<ITdsScriptStatement>
        StatementSequencePropMatcher;
        public TdsMLStatementSequenceMatcher (ISeqMatcher<ITdsScriptStatement> StatementSequencePropMatcher) {
            this.StatementSequencePropMatcher = StatementSequencePropMatcher;
        }
        public override IMatchResult
        Match (ICompound compound) {
            if (compound is TdsMLStatementSequence) {
                var _ = (TdsMLStatementSequence)compound;
                var result = new MatchResult(true);
                // Sequence matching starts at index 0 of StatementSequence, so the pattern is
                // applied from the start of the list.
                var subResult = StatementSequencePropMatcher.Match(0, _.StatementSequence);
                if (!subResult.Success) return subResult;
                result = result.Combine(subResult);
                return result;
            }
            return MatchResult.Fail;
        }
        public override IEnumerable<IMatchResult>
        MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var bs = currBs;
            if (compound is TdsMLStatementSequence) {
                var _ = (TdsMLStatementSequence)compound;
                // Each alternative match of the list is passed out as a separate result.
                foreach (var subBs1 in StatementSequencePropMatcher.MultiMatch(0, _.StatementSequence, bs, ctxt)) {
                    bs = subBs1;
                    yield return bs;
                }
            }
        }
        /// <summary>
        /// For a sequence pattern S this writes "(TdsMLStatementSequence _:
        /// ((@`_.StatementSequence` :S)))".
        /// </summary>
        public override void GenerateMatchinePattern (System.Text.StringBuilder builder) {
            builder.Append("(");
            builder.Append("TdsMLStatementSequence _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.StatementSequence` :");
            StatementSequencePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    #endregion Model2BinHook/Patterns/Ast2Interface/Matcher
    #endregion Model2BinHook/Patterns/MatcherProcessors/MatcherProcessor/MatcherProcessorClass/GeneratedMatchers
}
    #endregion Model2BinHook/Patterns/MatcherProcessors/MatcherProcessor/MatcherProcessorClass
}
