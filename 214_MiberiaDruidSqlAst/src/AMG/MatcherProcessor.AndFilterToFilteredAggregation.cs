/*
 * Builds tree-pattern matchers for Druid SQL AST nodes: each nested matcher class checks that a
 * compound node has one exact runtime type, then checks each of that node's properties, in a fixed
 * order, with the sub-matchers it holds. Match gives a single yes/no result, combining the
 * per-property results and stopping at the first property that fails. MultiMatchCompound threads a
 * binding state (currBs) through nested loops, one loop per property, and yields every combined
 * binding the sub-matchers allow. GenerateMatchinePattern writes a textual form of the same
 * pattern, recursing into each sub-matcher, so the text mirrors the order in which properties are
 * matched.
 */
namespace Miberia.Druid.Sql.Ast.AMG {
  using global::System;
  using global::System.Collections.Generic;
  using global::System.Collections.Immutable;
  using global::System.Linq;
  using global::System.Text;
  using global::Zenletia.Common.AST;
  using global::Zenletia.Common.Tools.Matching;
  using global::Miberia.Druid.Sql.Ast;
  public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor {
    public partial class DrAndFilterMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher {
      /// <summary>
      /// Succeeds only when the node is a DrAndFilter and its Fields satisfy FieldsPropMatcher; for
      /// any other node type it fails without looking further.
      /// </summary>
      public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound) {
        if (compound is global::Miberia.Druid.Sql.Ast.DrAndFilter) {
          global::Miberia.Druid.Sql.Ast.DrAndFilter check = (global::Miberia.Druid.Sql.Ast.DrAndFilter)(compound);
          // The result starts as a plain success, so a DrAndFilter whose Fields match adds only
          // what the Fields match carries.
          global::Zenletia.Common.Tools.Matching.IMatchResult result = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
          // The Fields collection is handed to FieldsPropMatcher together with the argument 0,
          // rather than through MatchCompound as single-valued properties are.
          var fieldsMatch = this.FieldsPropMatcher.Match(0, check.Fields);
          // A failing Fields match is returned as is, so the caller sees that failure result
          // instead of a combined one.
          if (!fieldsMatch.Success) return fieldsMatch;
          result = result.Combine(fieldsMatch);
          return result;
        } else {
          // A node of any other type, including a different filter, is rejected before any
          // property is read.
          return global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
      }
      /// <summary>
      /// Yields one binding state for each way FieldsPropMatcher can match the Fields collection,
      /// starting from currBs; a node of another type yields nothing.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
        var currBsC = currBs;
        if (compound is global::Miberia.Druid.Sql.Ast.DrAndFilter) {
          global::Miberia.Druid.Sql.Ast.DrAndFilter c = (global::Miberia.Druid.Sql.Ast.DrAndFilter)(compound);
          // Each Fields result already extends the incoming currBs, so it is yielded unchanged;
          // with no Fields matches the sequence is empty.
          foreach (var fieldsMatch in this.FieldsPropMatcher.MultiMatch(0, c.Fields, currBsC, ctxt)) {
            currBsC = fieldsMatch;
            yield return currBsC;
          }
        }
      }
      /// <summary>
      /// For a Fields pattern that writes F, the output is "(DrAndFilter _: ((@`_.Fields` :F)))":
      /// the node type, the placeholder "_", then one property clause naming "_.Fields".
      /// </summary>
      public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder) {
        builder.Append("(");
        {
          builder.Append("DrAndFilter");
          builder.Append(" ");
          builder.Append("_");
          builder.Append(": ");
          builder.Append("(");
          builder.Append("(");
          builder.Append("@`");
          builder.Append("_");
          builder.Append(".");
          builder.Append("Fields");
          builder.Append("` :");
          this.FieldsPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append(")");
        }
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches DrAnyValueAggregation nodes on a required OutputName and an optional FieldName; the
    /// same two-property shape is used for the other aggregation matchers below.
    /// </summary>
    public class DrAnyValueAggregationMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher {
      /// <summary>
      /// Applied to OutputName on every node of the matched type.
      /// </summary>
      private global::Zenletia.Common.Tools.Matching.IMatcher OutputNamePropMatcher;
      /// <summary>
      /// Holds whether a FieldName pattern was given (Specified) and, if so, the matcher for it
      /// (Matcher); the node's FieldName presence must agree with Specified.
      /// </summary>
      private global::Zenletia.Common.Tools.Matching.OptionMatcher FieldNamePropMatcher;
      public DrAnyValueAggregationMatcher(global::Zenletia.Common.Tools.Matching.IMatcher OutputNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher FieldNamePropMatcher) {
        this.OutputNamePropMatcher = OutputNamePropMatcher;
        this.FieldNamePropMatcher = FieldNamePropMatcher;
      }
      /// <summary>
      /// Checks OutputName first, then FieldName; the first failing property's result is returned,
      /// otherwise the two results are combined onto an initial success.
      /// </summary>
      public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound) {
        if (compound is global::Miberia.Druid.Sql.Ast.DrAnyValueAggregation) {
          global::Miberia.Druid.Sql.Ast.DrAnyValueAggregation check = (global::Miberia.Druid.Sql.Ast.DrAnyValueAggregation)(compound);
          global::Zenletia.Common.Tools.Matching.IMatchResult result = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
          var OutputNameMatch = this.OutputNamePropMatcher.MatchCompound(check.OutputName);
          // Returning here skips the FieldName check entirely when OutputName does not match.
          if (!OutputNameMatch.Success) return OutputNameMatch;
          result = result.Combine(OutputNameMatch);
          global::Zenletia.Common.Tools.Matching.IMatchResult FieldNameMatch;
          // When the node has a FieldName and the pattern gives one, the value is matched by the
          // inner matcher of the option.
          if (check.FieldName.HasValue && this.FieldNamePropMatcher.Specified) {
            FieldNameMatch = this.FieldNamePropMatcher.Matcher.MatchCompound(check.FieldName.Value);
          } else if(!check.FieldName.HasValue && !this.FieldNamePropMatcher.Specified) {
            // A node without FieldName matched against a pattern without one counts as a success
            // with nothing to combine.
            FieldNameMatch = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
          } else {
            // The remaining cases are presence mismatches: for example a node with a FieldName
            // against a pattern that leaves it unspecified, or a node without one against a
            // pattern that requires one, both fail.
            FieldNameMatch = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
          }
          // Reached only after OutputName succeeded, so a FieldName failure here is the whole
          // result.
          if (!FieldNameMatch.Success) return FieldNameMatch;
          result = result.Combine(FieldNameMatch);
          return result;
        } else {
          return global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
      }
      /// <summary>
      /// Enumerates bindings: for each OutputName binding, it enumerates the FieldName bindings
      /// that extend it and yields each one; non-matching node types yield nothing.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
        var currBsC = currBs;
        if (compound is global::Miberia.Druid.Sql.Ast.DrAnyValueAggregation) {
          global::Miberia.Druid.Sql.Ast.DrAnyValueAggregation c = (global::Miberia.Druid.Sql.Ast.DrAnyValueAggregation)(compound);
          // currBsC is passed in as the starting state, so OutputName bindings build on the
          // caller's state.
          foreach (var OutputNameMatch in this.OutputNamePropMatcher.MultiMatchCompound(c.OutputName, currBsC, ctxt)) {
            currBsC = OutputNameMatch;
            global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> FieldNameMatches;
            if (c.FieldName.HasValue && this.FieldNamePropMatcher.Specified) {
              // The FieldName sequence is created from the OutputName binding of this iteration,
              // so each yielded state carries both.
              FieldNameMatches = this.FieldNamePropMatcher.Matcher.MultiMatchCompound(c.FieldName.Value, currBsC, ctxt);
            } else if(!c.FieldName.HasValue && !this.FieldNamePropMatcher.Specified) {
              // With FieldName absent on both sides, the OutputName binding passes through as a
              // one-element sequence, giving exactly one yield per OutputName binding.
              FieldNameMatches = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currBsC);
            } else {
              // A presence mismatch does not depend on the OutputName binding, so leaving the
              // outer loop at its first iteration makes the whole enumeration empty, matching what
              // Match returns in that case.
              break;
            }
            // currBsC is overwritten here and reset by the next outer iteration before it is used
            // again.
            foreach(var FieldNameMatch in FieldNameMatches) {
              currBsC = FieldNameMatch;
              yield return currBsC;
            }
          }
        }
      }
      /// <summary>
      /// Writes "(DrAnyValueAggregation _: ((@`_.OutputName` :O)&amp;(@`_.FieldName` :F)))", where
      /// O and F are whatever the two sub-matchers write.
      /// </summary>
      public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder) {
        builder.Append("(");
        {
          builder.Append("DrAnyValueAggregation");
          builder.Append(" ");
          builder.Append("_");
          builder.Append(": ");
          builder.Append("(");
          builder.Append("(");
          builder.Append("@`");
          builder.Append("_");
          builder.Append(".");
          builder.Append("OutputName");
          builder.Append("` :");
          this.OutputNamePropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          // The "&" joins the property clauses, so every listed property must match.
          builder.Append("&");
          builder.Append("(");
          builder.Append("@`");
          builder.Append("_");
          builder.Append(".");
          builder.Append("FieldName");
          builder.Append("` :");
          // The option matcher writes its own text, which covers both the specified and the
          // unspecified FieldName case.
          this.FieldNamePropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append(")");
        }
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches DrApproxCountDistinctAggregation nodes with the same required-OutputName,
    /// optional-FieldName logic as the DrAnyValueAggregation matcher.
    /// </summary>
    public class DrApproxCountDistinctAggregationMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher {
      private global::Zenletia.Common.Tools.Matching.IMatcher OutputNamePropMatcher;
      private global::Zenletia.Common.Tools.Matching.OptionMatcher FieldNamePropMatcher;
      public DrApproxCountDistinctAggregationMatcher(global::Zenletia.Common.Tools.Matching.IMatcher OutputNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher FieldNamePropMatcher) {
        this.OutputNamePropMatcher = OutputNamePropMatcher;
        this.FieldNamePropMatcher = FieldNamePropMatcher;
      }
      /// <summary>
      /// OutputName is checked before FieldName; the first failing result is returned, otherwise
      /// both are combined onto an initial success.
      /// </summary>
      public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound) {
        if (compound is global::Miberia.Druid.Sql.Ast.DrApproxCountDistinctAggregation) {
          global::Miberia.Druid.Sql.Ast.DrApproxCountDistinctAggregation check = (global::Miberia.Druid.Sql.Ast.DrApproxCountDistinctAggregation)(compound);
          global::Zenletia.Common.Tools.Matching.IMatchResult result = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
          var OutputNameMatch = this.OutputNamePropMatcher.MatchCompound(check.OutputName);
          if (!OutputNameMatch.Success) return OutputNameMatch;
          result = result.Combine(OutputNameMatch);
          global::Zenletia.Common.Tools.Matching.IMatchResult FieldNameMatch;
          // FieldName matches only if present on both the node and the pattern, or absent on both;
          // any other combination fails at the else branch.
          if (check.FieldName.HasValue && this.FieldNamePropMatcher.Specified) {
            FieldNameMatch = this.FieldNamePropMatcher.Matcher.MatchCompound(check.FieldName.Value);
          } else if(!check.FieldName.HasValue && !this.FieldNamePropMatcher.Specified) {
            FieldNameMatch = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
          } else {
            FieldNameMatch = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
          }
          if (!FieldNameMatch.Success) return FieldNameMatch;
          result = result.Combine(FieldNameMatch);
          return result;
        } else {
          return global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
      }
      /// <summary>
      /// Yields every OutputName binding extended by every FieldName binding, starting from currBs.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
        var currBsC = currBs;
        if (compound is global::Miberia.Druid.Sql.Ast.DrApproxCountDistinctAggregation) {
          global::Miberia.Druid.Sql.Ast.DrApproxCountDistinctAggregation c = (global::Miberia.Druid.Sql.Ast.DrApproxCountDistinctAggregation)(compound);
          foreach (var OutputNameMatch in this.OutputNamePropMatcher.MultiMatchCompound(c.OutputName, currBsC, ctxt)) {
            currBsC = OutputNameMatch;
            global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> FieldNameMatches;
            if (c.FieldName.HasValue && this.FieldNamePropMatcher.Specified) {
              FieldNameMatches = this.FieldNamePropMatcher.Matcher.MultiMatchCompound(c.FieldName.Value, currBsC, ctxt);
            } else if(!c.FieldName.HasValue && !this.FieldNamePropMatcher.Specified) {
              // Both sides lack FieldName, so the OutputName binding is yielded once as it is.
              FieldNameMatches = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currBsC);
            } else {
              // A presence mismatch ends the enumeration with no results.
              break;
            }
            foreach(var FieldNameMatch in FieldNameMatches) {
              currBsC = FieldNameMatch;
              yield return currBsC;
            }
          }
        }
      }
      /// <summary>
      /// The text has the same shape as the other aggregation patterns, differing only in the node
      /// type name.
      /// </summary>
      public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder) {
        builder.Append("(");
        {
          builder.Append("DrApproxCountDistinctAggregation");
          builder.Append(" ");
          builder.Append("_");
          builder.Append(": ");
          builder.Append("(");
          builder.Append("(");
          builder.Append("@`");
          builder.Append("_");
          builder.Append(".");
          builder.Append("OutputName");
          builder.Append("` :");
          this.OutputNamePropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          builder.Append("@`");
          builder.Append("_");
          builder.Append(".");
          builder.Append("FieldName");
          builder.Append("` :");
          this.FieldNamePropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append(")");
        }
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches DrContainsFilter nodes on two required properties, Dimension and Value, each with
    /// its own sub-matcher.
    /// </summary>
    public class DrContainsFilterMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher {
      private global::Zenletia.Common.Tools.Matching.IMatcher DimensionPropMatcher;
      private global::Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher;
      public DrContainsFilterMatcher(global::Zenletia.Common.Tools.Matching.IMatcher DimensionPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher) {
        this.DimensionPropMatcher = DimensionPropMatcher;
        this.ValuePropMatcher = ValuePropMatcher;
      }
      /// <summary>
      /// Dimension is checked before Value; a failing Dimension result is returned without
      /// evaluating Value.
      /// </summary>
      public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound) {
        if (compound is global::Miberia.Druid.Sql.Ast.DrContainsFilter) {
          global::Miberia.Druid.Sql.Ast.DrContainsFilter check = (global::Miberia.Druid.Sql.Ast.DrContainsFilter)(compound);
          global::Zenletia.Common.Tools.Matching.IMatchResult result = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
          var DimensionMatch = this.DimensionPropMatcher.MatchCompound(check.Dimension);
          if (!DimensionMatch.Success) return DimensionMatch;
          result = result.Combine(DimensionMatch);
          // Reached only when Dimension matched, so its result is already folded into result.
          var ValueMatch = this.ValuePropMatcher.MatchCompound(check.Value);
          if (!ValueMatch.Success) return ValueMatch;
          result = result.Combine(ValueMatch);
          return result;
        } else {
          return global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
      }
      /// <summary>
      /// Yields the cross product of Dimension and Value bindings, each Value enumeration starting
      /// from the Dimension binding of its iteration.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
        var currBsC = currBs;
        if (compound is global::Miberia.Druid.Sql.Ast.DrContainsFilter) {
          global::Miberia.Druid.Sql.Ast.DrContainsFilter c = (global::Miberia.Druid.Sql.Ast.DrContainsFilter)(compound);
          foreach (var DimensionMatch in this.DimensionPropMatcher.MultiMatchCompound(c.Dimension, currBsC, ctxt)) {
            currBsC = DimensionMatch;
            // For example, two Dimension bindings that each allow three Value bindings give six
            // yielded states; a Dimension binding with no Value bindings contributes none.
            foreach (var ValueMatch in this.ValuePropMatcher.MultiMatchCompound(c.Value, currBsC, ctxt)) {
              currBsC = ValueMatch;
              yield return currBsC;
            }
          }
        }
      }
      /// <summary>
      /// Writes "(DrContainsFilter _: ((@`_.Dimension` :D)&amp;(@`_.Value` :V)))", where D and V
      /// come from the sub-matchers.
      /// </summary>
      public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder) {
        builder.Append("(");
        {
          builder.Append("DrContainsFilter");
          builder.Append(" ");
          builder.Append("_");
          builder.Append(": ");
          builder.Append("(");
          builder.Append("(");
          builder.Append("@`");
          builder.Append("_");
          builder.Append(".");
          builder.Append("Dimension");
          builder.Append("` :");
          this.DimensionPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          builder.Append("@`");
          builder.Append("_");
          builder.Append(".");
          builder.Append("Value");
          builder.Append("` :");
          this.ValuePropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append(")");
        }
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches DrCountAggregation nodes on a required OutputName and an optional FieldName, the
    /// same logic as the other aggregation matchers.
    /// </summary>
    public class DrCountAggregationMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher {
      private global::Zenletia.Common.Tools.Matching.IMatcher OutputNamePropMatcher;
      private global::Zenletia.Common.Tools.Matching.OptionMatcher FieldNamePropMatcher;
      public DrCountAggregationMatcher(global::Zenletia.Common.Tools.Matching.IMatcher OutputNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher FieldNamePropMatcher) {
        this.OutputNamePropMatcher = OutputNamePropMatcher;
        this.FieldNamePropMatcher = FieldNamePropMatcher;
      }
      /// <summary>
      /// Returns the first failing property result, or the combined OutputName and FieldName
      /// results when both succeed.
      /// </summary>
      public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound) {
        if (compound is global::Miberia.Druid.Sql.Ast.DrCountAggregation) {
          global::Miberia.Druid.Sql.Ast.DrCountAggregation check = (global::Miberia.Druid.Sql.Ast.DrCountAggregation)(compound);
          global::Zenletia.Common.Tools.Matching.IMatchResult result = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
          var OutputNameMatch = this.OutputNamePropMatcher.MatchCompound(check.OutputName);
          if (!OutputNameMatch.Success) return OutputNameMatch;
          result = result.Combine(OutputNameMatch);
          global::Zenletia.Common.Tools.Matching.IMatchResult FieldNameMatch;
          // Present-and-specified delegates to the inner matcher; absent-and-unspecified succeeds;
          // a mismatch in either direction fails.
          if (check.FieldName.HasValue && this.FieldNamePropMatcher.Specified) {
            FieldNameMatch = this.FieldNamePropMatcher.Matcher.MatchCompound(check.FieldName.Value);
          } else if(!check.FieldName.HasValue && !this.FieldNamePropMatcher.Specified) {
            FieldNameMatch = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
          } else {
            FieldNameMatch = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
          }
          if (!FieldNameMatch.Success) return FieldNameMatch;
          result = result.Combine(FieldNameMatch);
          return result;
        } else {
          return global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
      }
      /// <summary>
      /// Yields each combined binding of OutputName and FieldName, nesting the FieldName
      /// enumeration inside each OutputName binding.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
        var currBsC = currBs;
        if (compound is global::Miberia.Druid.Sql.Ast.DrCountAggregation) {
          global::Miberia.Druid.Sql.Ast.DrCountAggregation c = (global::Miberia.Druid.Sql.Ast.DrCountAggregation)(compound);
          foreach (var OutputNameMatch in this.OutputNamePropMatcher.MultiMatchCompound(c.OutputName, currBsC, ctxt)) {
            currBsC = OutputNameMatch;
            global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> FieldNameMatches;
            if (c.FieldName.HasValue && this.FieldNamePropMatcher.Specified) {
              FieldNameMatches = this.FieldNamePropMatcher.Matcher.MultiMatchCompound(c.FieldName.Value, currBsC, ctxt);
            } else if(!c.FieldName.HasValue && !this.FieldNamePropMatcher.Specified) {
              FieldNameMatches = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currBsC);
            } else {
              // A FieldName presence mismatch stops the enumeration, so a node that Match rejects
              // yields nothing.
              break;
            }
            foreach(var FieldNameMatch in FieldNameMatches) {
              currBsC = FieldNameMatch;
              yield return currBsC;
            }
          }
        }
      }
      /// <summary>
      /// Same pattern text shape as the other aggregations, with "DrCountAggregation" as the node
      /// type.
      /// </summary>
      public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder) {
        builder.Append("(");
        {
          builder.Append("DrCountAggregation");
          builder.Append(" ");
          builder.Append("_");
          builder.Append(": ");
          builder.Append("(");
          builder.Append("(");
          builder.Append("@`");
          builder.Append("_");
          builder.Append(".");
          builder.Append("OutputName");
          builder.Append("` :");
          this.OutputNamePropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          builder.Append("@`");
          builder.Append("_");
          builder.Append(".");
          builder.Append("FieldName");
          builder.Append("` :");
          this.FieldNamePropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append(")");
        }
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches DrDimension nodes where Expression is required and OutputName is the optional
    /// property, unlike the aggregation matchers where OutputName is required.
    /// </summary>
    public class DrDimensionMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher {
      private global::Zenletia.Common.Tools.Matching.IMatcher ExpressionPropMatcher;
      /// <summary>
      /// An OptionMatcher, so a node's OutputName presence must agree with whether the pattern
      /// specifies one.
      /// </summary>
      private global::Zenletia.Common.Tools.Matching.OptionMatcher OutputNamePropMatcher;
      public DrDimensionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExpressionPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OutputNamePropMatcher) {
        this.ExpressionPropMatcher = ExpressionPropMatcher;
        this.OutputNamePropMatcher = OutputNamePropMatcher;
      }
      /// <summary>
      /// Expression is checked first; OutputName follows only if Expression succeeded.
      /// </summary>
      public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound) {
        if (compound is global::Miberia.Druid.Sql.Ast.DrDimension) {
          global::Miberia.Druid.Sql.Ast.DrDimension check = (global::Miberia.Druid.Sql.Ast.DrDimension)(compound);
          global::Zenletia.Common.Tools.Matching.IMatchResult result = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
          var ExpressionMatch = this.ExpressionPropMatcher.MatchCompound(check.Expression);
          if (!ExpressionMatch.Success) return ExpressionMatch;
          result = result.Combine(ExpressionMatch);
          global::Zenletia.Common.Tools.Matching.IMatchResult OutputNameMatch;
          // Same presence rule as for FieldName elsewhere: both present delegates to the inner
          // matcher, both absent succeeds, otherwise Fail.
          if (check.OutputName.HasValue && this.OutputNamePropMatcher.Specified) {
            OutputNameMatch = this.OutputNamePropMatcher.Matcher.MatchCompound(check.OutputName.Value);
          } else if(!check.OutputName.HasValue && !this.OutputNamePropMatcher.Specified) {
            OutputNameMatch = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
          } else {
            OutputNameMatch = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
          }
          if (!OutputNameMatch.Success) return OutputNameMatch;
          result = result.Combine(OutputNameMatch);
          return result;
        } else {
          return global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
      }
      /// <summary>
      /// For each Expression binding, enumerates the OutputName bindings built on it and yields
      /// each combined state.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
        var currBsC = currBs;
        if (compound is global::Miberia.Druid.Sql.Ast.DrDimension) {
          global::Miberia.Druid.Sql.Ast.DrDimension c = (global::Miberia.Druid.Sql.Ast.DrDimension)(compound);
          foreach (var ExpressionMatch in this.ExpressionPropMatcher.MultiMatchCompound(c.Expression, currBsC, ctxt)) {
            currBsC = ExpressionMatch;
            global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> OutputNameMatches;
            // The inner OutputName matcher starts from the current Expression binding, so its
            // results carry both properties.
            if (c.OutputName.HasValue && this.OutputNamePropMatcher.Specified) {
              OutputNameMatches = this.OutputNamePropMatcher.Matcher.MultiMatchCompound(c.OutputName.Value, currBsC, ctxt);
            } else if(!c.OutputName.HasValue && !this.OutputNamePropMatcher.Specified) {
              // With OutputName absent on both sides, each Expression binding is yielded once as
              // it is.
              OutputNameMatches = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currBsC);
            } else {
              // A presence mismatch holds for every Expression binding, so leaving the loop yields
              // nothing at all.
              break;
            }
            foreach(var OutputNameMatch in OutputNameMatches) {
              currBsC = OutputNameMatch;
              yield return currBsC;
            }
          }
        }
      }
      /// <summary>
      /// Writes "(DrDimension _: ((@`_.Expression` :E)&amp;(@`_.OutputName` :O)))", where the
      /// optional OutputName text comes from the option matcher.
      /// </summary>
      public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder) {
        builder.Append("(");
        {
          builder.Append("DrDimension");
          builder.Append(" ");
          builder.Append("_");
          builder.Append(": ");
          builder.Append("(");
          builder.Append("(");
          builder.Append("@`");
          builder.Append("_");
          builder.Append(".");
          builder.Append("Expression");
          builder.Append("` :");
          this.ExpressionPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          builder.Append("@`");
          builder.Append("_");
          builder.Append(".");
          builder.Append("OutputName");
          builder.Append("` :");
          this.OutputNamePropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append(")");
        }
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches DrEarliestAggregation nodes with the shared aggregation logic: a required OutputName
    /// and an optional FieldName.
    /// </summary>
    public class DrEarliestAggregationMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher {
      private global::Zenletia.Common.Tools.Matching.IMatcher OutputNamePropMatcher;
      private global::Zenletia.Common.Tools.Matching.OptionMatcher FieldNamePropMatcher;
      public DrEarliestAggregationMatcher(global::Zenletia.Common.Tools.Matching.IMatcher OutputNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher FieldNamePropMatcher) {
        this.OutputNamePropMatcher = OutputNamePropMatcher;
        this.FieldNamePropMatcher = FieldNamePropMatcher;
      }
      /// <summary>
      /// The first failing property result is returned; otherwise OutputName and FieldName results
      /// are combined onto an initial success.
      /// </summary>
      public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound) {
        if (compound is global::Miberia.Druid.Sql.Ast.DrEarliestAggregation) {
          global::Miberia.Druid.Sql.Ast.DrEarliestAggregation check = (global::Miberia.Druid.Sql.Ast.DrEarliestAggregation)(compound);
          global::Zenletia.Common.Tools.Matching.IMatchResult result = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
          var OutputNameMatch = this.OutputNamePropMatcher.MatchCompound(check.OutputName);
          if (!OutputNameMatch.Success) return OutputNameMatch;
          result = result.Combine(OutputNameMatch);
          global::Zenletia.Common.Tools.Matching.IMatchResult FieldNameMatch;
          // A present FieldName is matched only when the pattern specifies one; the else branch
          // rejects presence mismatches.
          if (check.FieldName.HasValue && this.FieldNamePropMatcher.Specified) {
            FieldNameMatch = this.FieldNamePropMatcher.Matcher.MatchCompound(check.FieldName.Value);
          } else if(!check.FieldName.HasValue && !this.FieldNamePropMatcher.Specified) {
            FieldNameMatch = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
          } else {
            FieldNameMatch = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
          }
          if (!FieldNameMatch.Success) return FieldNameMatch;
          result = result.Combine(FieldNameMatch);
          return result;
        } else {
          return global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
      }
      /// <summary>
      /// Yields every OutputName binding extended by every allowed FieldName binding, in that
      /// nesting order.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
        var currBsC = currBs;
        if (compound is global::Miberia.Druid.Sql.Ast.DrEarliestAggregation) {
          global::Miberia.Druid.Sql.Ast.DrEarliestAggregation c = (global::Miberia.Druid.Sql.Ast.DrEarliestAggregation)(compound);
          foreach (var OutputNameMatch in this.OutputNamePropMatcher.MultiMatchCompound(c.OutputName, currBsC, ctxt)) {
            currBsC = OutputNameMatch;
            global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> FieldNameMatches;
            if (c.FieldName.HasValue && this.FieldNamePropMatcher.Specified) {
              FieldNameMatches = this.FieldNamePropMatcher.Matcher.MultiMatchCompound(c.FieldName.Value, currBsC, ctxt);
            } else if(!c.FieldName.HasValue && !this.FieldNamePropMatcher.Specified) {
              FieldNameMatches = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currBsC);
            } else {
              // Ends the enumeration when the node and pattern disagree on FieldName presence.
              break;
            }
            foreach(var FieldNameMatch in FieldNameMatches) {
              currBsC = FieldNameMatch;
              yield return currBsC;
            }
          }
        }
      }
      /// <summary>
      /// Same text shape as the other aggregation patterns, naming "DrEarliestAggregation".
      /// </summary>
      public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder) {
        builder.Append("(");
        {
          builder.Append("DrEarliestAggregation");
          builder.Append(" ");
          builder.Append("_");
          builder.Append(": ");
          builder.Append("(");
          builder.Append("(");
          builder.Append("@`");
          builder.Append("_");
          builder.Append(".");
          builder.Append("OutputName");
          builder.Append("` :");
          this.OutputNamePropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          builder.Append("@`");
          builder.Append("_");
          builder.Append(".");
          builder.Append("FieldName");
          builder.Append("` :");
          this.FieldNamePropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append(")");
        }
        builder.Append(")");
      }
    }
    public partial class DrFilteredAggregationMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher {
      /// <summary>
      /// The four property matchers are applied in this field order: OutputName, FieldName,
      /// Aggregator, then Filter; FieldName alone is optional.
      /// </summary>
      private global::Zenletia.Common.Tools.Matching.IMatcher OutputNamePropMatcher;
      private global::Zenletia.Common.Tools.Matching.OptionMatcher FieldNamePropMatcher;
      private global::Zenletia.Common.Tools.Matching.IMatcher AggregatorPropMatcher;
      private global::Zenletia.Common.Tools.Matching.IMatcher FilterPropMatcher;
      public DrFilteredAggregationMatcher(global::Zenletia.Common.Tools.Matching.IMatcher OutputNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher FieldNamePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher AggregatorPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FilterPropMatcher) {
        this.OutputNamePropMatcher = OutputNamePropMatcher;
        this.FieldNamePropMatcher = FieldNamePropMatcher;
        this.AggregatorPropMatcher = AggregatorPropMatcher;
        this.FilterPropMatcher = FilterPropMatcher;
      }
      /// <summary>
      /// Checks the four properties in order and returns the first failure, so a failing OutputName
      /// means Aggregator and Filter are never matched.
      /// </summary>
      public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound) {
        if (compound is global::Miberia.Druid.Sql.Ast.DrFilteredAggregation) {
          global::Miberia.Druid.Sql.Ast.DrFilteredAggregation check = (global::Miberia.Druid.Sql.Ast.DrFilteredAggregation)(compound);
          global::Zenletia.Common.Tools.Matching.IMatchResult result = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
          var OutputNameMatch = this.OutputNamePropMatcher.MatchCompound(check.OutputName);
          if (!OutputNameMatch.Success) return OutputNameMatch;
          result = result.Combine(OutputNameMatch);
          global::Zenletia.Common.Tools.Matching.IMatchResult FieldNameMatch;
          if (check.FieldName.HasValue && this.FieldNamePropMatcher.Specified) {
            FieldNameMatch = this.FieldNamePropMatcher.Matcher.MatchCompound(check.FieldName.Value);
          } else if(!check.FieldName.HasValue && !this.FieldNamePropMatcher.Specified) {
            FieldNameMatch = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
          } else {
            FieldNameMatch = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
          }
          if (!FieldNameMatch.Success) return FieldNameMatch;
          result = result.Combine(FieldNameMatch);
          // Aggregator is matched as a compound, so its sub-matcher can itself be another type
          // matcher from this class.
          var AggregatorMatch = this.AggregatorPropMatcher.MatchCompound(check.Aggregator);
          if (!AggregatorMatch.Success) return AggregatorMatch;
          result = result.Combine(AggregatorMatch);
          // Filter is checked last; its result is combined only after the other three succeeded.
          var FilterMatch = this.FilterPropMatcher.MatchCompound(check.Filter);
          if (!FilterMatch.Success) return FilterMatch;
          result = result.Combine(FilterMatch);
          return result;
        } else {
          return global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
      }
      /// <summary>
      /// Four nested loops, one per property, yield the full cross product of bindings, each level
      /// starting from the binding of the level above.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
        var currBsC = currBs;
        if (compound is global::Miberia.Druid.Sql.Ast.DrFilteredAggregation) {
          global::Miberia.Druid.Sql.Ast.DrFilteredAggregation c = (global::Miberia.Druid.Sql.Ast.DrFilteredAggregation)(compound);
          foreach (var OutputNameMatch in this.OutputNamePropMatcher.MultiMatchCompound(c.OutputName, currBsC, ctxt)) {
            currBsC = OutputNameMatch;
            global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> FieldNameMatches;
            if (c.FieldName.HasValue && this.FieldNamePropMatcher.Specified) {
              FieldNameMatches = this.FieldNamePropMatcher.Matcher.MultiMatchCompound(c.FieldName.Value, currBsC, ctxt);
            } else if(!c.FieldName.HasValue && !this.FieldNamePropMatcher.Specified) {
              FieldNameMatches = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currBsC);
            } else {
              // A FieldName presence mismatch stops everything before Aggregator or Filter is
              // enumerated.
              break;
            }
            foreach(var FieldNameMatch in FieldNameMatches) {
              currBsC = FieldNameMatch;
              // The Aggregator enumeration is started once for each FieldName binding, from that
              // binding.
              foreach (var AggregatorMatch in this.AggregatorPropMatcher.MultiMatchCompound(c.Aggregator, currBsC, ctxt)) {
                currBsC = AggregatorMatch;
                // For example, one OutputName, one FieldName, two Aggregator and two Filter
                // bindings yield four states.
                foreach (var FilterMatch in this.FilterPropMatcher.MultiMatchCompound(c.Filter, currBsC, ctxt)) {
                  currBsC = FilterMatch;
                  // Each yielded state carries bindings from all four properties, in the order
                  // they were matched.
                  yield return currBsC;
                }
              }
            }
          }
        }
      }
    }
  }
}
