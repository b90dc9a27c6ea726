/*
 * Matchers that test nodes of an Oracle SQL syntax tree (row pattern clauses and their parts,
 * shards clauses, unpivot literal items) against one sub-matcher per node property. Match checks
 * the properties in declaration order, folds each success into a result that starts as a plain
 * success, and returns the first failing sub-result as it is. MultiMatchCompound threads a binding
 * result from property to property through nested enumerations, so it yields one result per
 * combination of alternatives the sub-matchers produce. GenerateMatchinePattern writes the matcher
 * back out as text in the form "(Type _: ((@`_.Prop` :...)&(...)))". Optional properties go
 * through OptionMatcher and its Specified flag, and choice properties go through ChoiceMatcher and
 * its Kind.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor {
  public partial class OraRowPatternClauseMatcher : BaseTypeMatcher {
    /// <summary>
    /// Walks PartitionBy, OrderBy, Measures, RowsPerMatch, Pattern and Define in that order, each
    /// level feeding the binding it got from the level above into the next sub-matcher. If
    /// PartitionBy yields two bindings and every later property yields one, the method yields two
    /// results. A node of another type yields nothing, which callers see as no match.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
      IMatchResult bs = currBs;
      if (compound is OraRowPatternClause c) {
        IEnumerable<IMatchResult> bss8;
        // An optional property matches only when the node value and the matcher agree: present
        // with a Specified matcher, or absent with an unspecified one. For example, PartitionBy
        // present but PartitionByPropMatcher not Specified ends the enumeration with zero results.
        // The absent-on-both case passes the current binding through unchanged as a one-element
        // sequence.
        if (c.PartitionBy.HasValue && PartitionByPropMatcher.Specified) bss8 = PartitionByPropMatcher.Matcher.MultiMatchCompound(c.PartitionBy.Value, bs, ctxt);
        else if (!c.PartitionBy.HasValue && !PartitionByPropMatcher.Specified) bss8 = MatchResult.SingleElementSequence(bs);
        else yield break;
        // bs is reassigned from the loop variable before it is used, so each branch passes its own
        // binding down and no binding leaks from a sibling branch.
        foreach (var bs9 in bss8) {
          bs = bs9;
          IEnumerable<IMatchResult> bss7;
          // On a mismatch, break leaves the loop over the PartitionBy results. Nothing follows
          // that loop, so the enumeration ends, with the same effect as the yield break used at
          // the other levels. The check runs only once the PartitionBy level has produced a
          // binding.
          if (c.OrderBy.HasValue && OrderByPropMatcher.Specified) bss7 = OrderByPropMatcher.Matcher.MultiMatchCompound(c.OrderBy.Value, bs, ctxt);
          else if (!c.OrderBy.HasValue && !OrderByPropMatcher.Specified) bss7 = MatchResult.SingleElementSequence(bs);
          else break;
          foreach (var bs8 in bss7) {
            bs = bs8;
            IEnumerable<IMatchResult> bss6;
            if (c.Measures.HasValue && MeasuresPropMatcher.Specified) bss6 = MeasuresPropMatcher.Matcher.MultiMatchCompound(c.Measures.Value, bs, ctxt);
            else if (!c.Measures.HasValue && !MeasuresPropMatcher.Specified) bss6 = MatchResult.SingleElementSequence(bs);
            else yield break;
            foreach (var bs7 in bss6) {
              bs = bs7;
              IEnumerable<IMatchResult> bss5;
              if (c.RowsPerMatch.HasValue && RowsPerMatchPropMatcher.Specified) bss5 = RowsPerMatchPropMatcher.Matcher.MultiMatchCompound(c.RowsPerMatch.Value, bs, ctxt);
              else if (!c.RowsPerMatch.HasValue && !RowsPerMatchPropMatcher.Specified) bss5 = MatchResult.SingleElementSequence(bs);
              else yield break;
              foreach (var bs6 in bss5) {
                bs = bs6;
                IEnumerable<IMatchResult> bss4;
                // Pattern and Define have no presence check, so they are always handed to their
                // matchers directly.
                bss4 = PatternPropMatcher.MultiMatchCompound(c.Pattern, bs, ctxt);
                foreach (var bs5 in bss4) {
                  bs = bs5;
                  IEnumerable<IMatchResult> bss3;
                  bss3 = DefinePropMatcher.MultiMatchCompound(c.Define, bs, ctxt);
                  foreach (var bs4 in bss3) {
                    bs = bs4;
                    yield return bs;
          } } } } } } }
    }

    /// <summary>
    /// Property sections are joined with "&amp;" inside an outer pair of parentheses. Each
    /// sub-matcher appends its own text between "@`_.Prop` :" and the closing parenthesis, so the
    /// output nests as deeply as the matcher tree.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder) {
      builder.Append("(");
      builder.Append("OraRowPatternClause _");
      builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.PartitionBy` :");
        PartitionByPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.OrderBy` :");
        OrderByPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Measures` :");
        MeasuresPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.RowsPerMatch` :");
        RowsPerMatchPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Pattern` :");
        PatternPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Define` :");
        DefinePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }
  /// <summary>
  /// Matches an OraRowPatternDefine node on its Definitions sequence alone.
  /// </summary>
  public class OraRowPatternDefineMatcher : BaseTypeMatcher {
    ISeqMatcher<OraRowPatternDefinition> DefinitionsPropMatcher;
    public OraRowPatternDefineMatcher(
        ISeqMatcher<OraRowPatternDefinition> DefinitionsPropMatcher) {
      this.DefinitionsPropMatcher = DefinitionsPropMatcher;
    }

    /// <summary>
    /// Starts from a plain success and combines in the sequence result, so a successful match
    /// carries whatever the sequence matcher returned. A node of another type gives
    /// MatchResult.Fail.
    /// </summary>
    public override IMatchResult Match(ICompound compound) {
      IMatchResult res;
      if (compound is OraRowPatternDefine c) {
        IMatchResult bs;
        res = new MatchResult(true);
        // The sequence matcher is started at index 0, so the whole Definitions list is matched.
        bs = DefinitionsPropMatcher.Match(0, c.Definitions);
        if (!bs.Success) return bs;
        res = res.Combine(bs);
      }
      else res = MatchResult.Fail;
      return res;
    }

    /// <summary>
    /// Yields every binding the sequence matcher produces from currBs. A node of another type
    /// yields an empty sequence rather than a failure value.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
      IMatchResult bs = currBs;
      if (compound is OraRowPatternDefine c) {
        foreach (var bs28 in DefinitionsPropMatcher.MultiMatch(0, c.Definitions, bs, ctxt)) {
          bs = bs28;
          yield return bs;
        }
      }
    }

    /// <summary>
    /// Writes the single Definitions section, with no "&amp;" since there is only one property.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder) {
      builder.Append("(");
      builder.Append("OraRowPatternDefine _");
      builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Definitions` :");
        DefinitionsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }
  /// <summary>
  /// Matches an OraRowPatternDefinition node on Name and then Condition, both required compound
  /// properties.
  /// </summary>
  public class OraRowPatternDefinitionMatcher : BaseTypeMatcher {
    IMatcher NamePropMatcher;
    IMatcher ConditionPropMatcher;
    public OraRowPatternDefinitionMatcher(
        IMatcher NamePropMatcher, 
        IMatcher ConditionPropMatcher) {
      this.NamePropMatcher = NamePropMatcher;
      this.ConditionPropMatcher = ConditionPropMatcher;
    }

    /// <summary>
    /// Name is checked before Condition. A failing Name returns its own failure result, so
    /// Condition is not examined.
    /// </summary>
    public override IMatchResult Match(ICompound compound) {
      IMatchResult res;
      if (compound is OraRowPatternDefinition c) {
        IMatchResult bs;
        res = new MatchResult(true);
        bs = NamePropMatcher.MatchCompound(c.Name);
        if (!bs.Success) return bs;
        res = res.Combine(bs);
        bs = ConditionPropMatcher.MatchCompound(c.Condition);
        if (!bs.Success) return bs;
        res = res.Combine(bs);
      }
      else res = MatchResult.Fail;
      return res;
    }

    /// <summary>
    /// Every Name binding is tried against every Condition binding. Two Name results and three
    /// Condition results give six yielded results, grouped by Name result.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
      IMatchResult bs = currBs;
      if (compound is OraRowPatternDefinition c) {
        foreach (var bs15 in NamePropMatcher.MultiMatchCompound(c.Name, bs, ctxt)) {
          bs = bs15;
          foreach (var bs14 in ConditionPropMatcher.MultiMatchCompound(c.Condition, bs, ctxt)) {
            bs = bs14;
            yield return bs;
          }
        }
      }
    }

    public override void GenerateMatchinePattern(StringBuilder builder) {
      builder.Append("(");
      builder.Append("OraRowPatternDefinition _");
      builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Name` :");
        NamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Condition` :");
        ConditionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }
  /// <summary>
  /// Matches an OraRowPatternMeasures node on its Items sequence of expression-and-alias entries.
  /// </summary>
  public class OraRowPatternMeasuresMatcher : BaseTypeMatcher {
    ISeqMatcher<OraExprAndAlias> ItemsPropMatcher;
    public OraRowPatternMeasuresMatcher(
        ISeqMatcher<OraExprAndAlias> ItemsPropMatcher) {
      this.ItemsPropMatcher = ItemsPropMatcher;
    }

    public override IMatchResult Match(ICompound compound) {
      IMatchResult res;
      if (compound is OraRowPatternMeasures c) {
        IMatchResult bs;
        res = new MatchResult(true);
        // The sequence is matched from index 0. A failure here is returned as the method's result.
        bs = ItemsPropMatcher.Match(0, c.Items);
        if (!bs.Success) return bs;
        res = res.Combine(bs);
      }
      else res = MatchResult.Fail;
      return res;
    }

    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
      IMatchResult bs = currBs;
      if (compound is OraRowPatternMeasures c) {
        // Each binding from the Items sequence matcher is yielded in the order the sequence
        // matcher produces it.
        foreach (var bs43 in ItemsPropMatcher.MultiMatch(0, c.Items, bs, ctxt)) {
          bs = bs43;
          yield return bs;
        }
      }
    }

    public override void GenerateMatchinePattern(StringBuilder builder) {
      builder.Append("(");
      builder.Append("OraRowPatternMeasures _");
      builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Items` :");
        ItemsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }
  /// <summary>
  /// Matches an OraRowPatternPattern node on its Terms sequence, which the clause matcher reaches
  /// through its Pattern property.
  /// </summary>
  public class OraRowPatternPatternMatcher : BaseTypeMatcher {
    ISeqMatcher<OraRowPatternTerm> TermsPropMatcher;
    public OraRowPatternPatternMatcher(
        ISeqMatcher<OraRowPatternTerm> TermsPropMatcher) {
      this.TermsPropMatcher = TermsPropMatcher;
    }

    public override IMatchResult Match(ICompound compound) {
      IMatchResult res;
      if (compound is OraRowPatternPattern c) {
        IMatchResult bs;
        res = new MatchResult(true);
        bs = TermsPropMatcher.Match(0, c.Terms);
        if (!bs.Success) return bs;
        res = res.Combine(bs);
      }
      else res = MatchResult.Fail;
      return res;
    }

    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
      IMatchResult bs = currBs;
      if (compound is OraRowPatternPattern c) {
        // Yields the Terms sequence bindings from index 0, one per way the sequence matcher aligns
        // with the terms.
        foreach (var bs57 in TermsPropMatcher.MultiMatch(0, c.Terms, bs, ctxt)) {
          bs = bs57;
          yield return bs;
        }
      }
    }

    public override void GenerateMatchinePattern(StringBuilder builder) {
      builder.Append("(");
      builder.Append("OraRowPatternPattern _");
      builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Terms` :");
        TermsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }
  /// <summary>
  /// Matches an OraRowPatternRowsPerMatch node on its single Per property.
  /// </summary>
  public class OraRowPatternRowsPerMatchMatcher : BaseTypeMatcher {
    IMatcher PerPropMatcher;
    public OraRowPatternRowsPerMatchMatcher(
        IMatcher PerPropMatcher) {
      this.PerPropMatcher = PerPropMatcher;
    }

    public override IMatchResult Match(ICompound compound) {
      IMatchResult res;
      if (compound is OraRowPatternRowsPerMatch c) {
        IMatchResult bs;
        res = new MatchResult(true);
        // Per is matched as a compound with no presence check, so it is treated as always set.
        bs = PerPropMatcher.MatchCompound(c.Per);
        if (!bs.Success) return bs;
        res = res.Combine(bs);
      }
      else res = MatchResult.Fail;
      return res;
    }

    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
      IMatchResult bs = currBs;
      if (compound is OraRowPatternRowsPerMatch c) {
        foreach (var bs71 in PerPropMatcher.MultiMatchCompound(c.Per, bs, ctxt)) {
          bs = bs71;
          yield return bs;
        }
      }
    }

    public override void GenerateMatchinePattern(StringBuilder builder) {
      builder.Append("(");
      builder.Append("OraRowPatternRowsPerMatch _");
      builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Per` :");
        PerPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }
  /// <summary>
  /// Matches an OraRowPatternTerm node on a required Name and an optional atomic Plus value.
  /// </summary>
  public class OraRowPatternTermMatcher : BaseTypeMatcher {
    IMatcher NamePropMatcher;
    OptionMatcher PlusPropMatcher;
    public OraRowPatternTermMatcher(
        IMatcher NamePropMatcher, 
        OptionMatcher PlusPropMatcher) {
      this.NamePropMatcher = NamePropMatcher;
      this.PlusPropMatcher = PlusPropMatcher;
    }

    public override IMatchResult Match(ICompound compound) {
      IMatchResult res;
      if (compound is OraRowPatternTerm c) {
        IMatchResult bs;
        res = new MatchResult(true);
        bs = NamePropMatcher.MatchCompound(c.Name);
        if (!bs.Success) return bs;
        res = res.Combine(bs);
        // Plus uses the same presence rule as the clause's optional properties, but matches as an
        // atom. With Plus absent and PlusPropMatcher unspecified, it contributes a plain success.
        // With only one side present, it contributes MatchResult.Fail.
        if (c.Plus.HasValue && PlusPropMatcher.Specified) bs = PlusPropMatcher.Matcher.MatchAtom(c.Plus.Value);
        else if (!c.Plus.HasValue && !PlusPropMatcher.Specified) bs = new MatchResult(true);
        else bs = MatchResult.Fail;
        if (!bs.Success) return bs;
        res = res.Combine(bs);
      }
      else res = MatchResult.Fail;
      return res;
    }

    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
      IMatchResult bs = currBs;
      if (compound is OraRowPatternTerm c) {
        foreach (var bs93 in NamePropMatcher.MultiMatchCompound(c.Name, bs, ctxt)) {
          bs = bs93;
          IEnumerable<IMatchResult> bss2;
          // A Plus mismatch breaks out of the Name loop, which ends the enumeration. The mismatch
          // is noticed only after Name has produced at least one binding.
          if (c.Plus.HasValue && PlusPropMatcher.Specified) bss2 = PlusPropMatcher.Matcher.MultiMatchAtom(c.Plus.Value, bs, ctxt);
          else if (!c.Plus.HasValue && !PlusPropMatcher.Specified) bss2 = MatchResult.SingleElementSequence(bs);
          else break;
          foreach (var bs3 in bss2) {
            bs = bs3;
            yield return bs;
      } } }
    }

    /// <summary>
    /// Writes the Name and Plus sections. PlusPropMatcher writes its own text for the specified and
    /// unspecified cases.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder) {
      builder.Append("(");
      builder.Append("OraRowPatternTerm _");
      builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Name` :");
        NamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Plus` :");
        PlusPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }
  /// <summary>
  /// Matches an OraShardsClause node on a compound Name and a sequence of ISqlTableFactorOption
  /// options.
  /// </summary>
  public class OraShardsClauseMatcher : BaseTypeMatcher {
    IMatcher NamePropMatcher;
    ISeqMatcher<Miberia.AnsiSql.AST.ISqlTableFactorOption> OptionsPropMatcher;
    public OraShardsClauseMatcher(
        IMatcher NamePropMatcher, 
        ISeqMatcher<Miberia.AnsiSql.AST.ISqlTableFactorOption> OptionsPropMatcher) {
      this.NamePropMatcher = NamePropMatcher;
      this.OptionsPropMatcher = OptionsPropMatcher;
    }

    public override IMatchResult Match(ICompound compound) {
      IMatchResult res;
      if (compound is OraShardsClause c) {
        IMatchResult bs;
        res = new MatchResult(true);
        bs = NamePropMatcher.MatchCompound(c.Name);
        if (!bs.Success) return bs;
        res = res.Combine(bs);
        // Options is matched as a whole sequence from index 0, and only after Name has succeeded.
        bs = OptionsPropMatcher.Match(0, c.Options);
        if (!bs.Success) return bs;
        res = res.Combine(bs);
      }
      else res = MatchResult.Fail;
      return res;
    }

    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
      IMatchResult bs = currBs;
      if (compound is OraShardsClause c) {
        foreach (var bs103 in NamePropMatcher.MultiMatchCompound(c.Name, bs, ctxt)) {
          bs = bs103;
          // Each Name binding is extended by each Options binding, giving the cross product of the
          // two.
          foreach (var bs104 in OptionsPropMatcher.MultiMatch(0, c.Options, bs, ctxt)) {
            bs = bs104;
            yield return bs;
      } } }
    }

    public override void GenerateMatchinePattern(StringBuilder builder) {
      builder.Append("(");
      builder.Append("OraShardsClause _");
      builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Name` :");
        NamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Options` :");
        OptionsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }
  /// <summary>
  /// Matches an OraUnPivotInAsLiteral node whose Literals property is a two-way choice.
  /// </summary>
  public class OraUnPivotInAsLiteralMatcher : BaseTypeMatcher {
    ChoiceMatcher LiteralsPropMatcher;
    public OraUnPivotInAsLiteralMatcher(
        ChoiceMatcher LiteralsPropMatcher) {
      this.LiteralsPropMatcher = LiteralsPropMatcher;
    }

    public override IMatchResult Match(ICompound compound) {
      IMatchResult res;
      if (compound is OraUnPivotInAsLiteral c) {
        IMatchResult bs;
        res = new MatchResult(true);
        // The node's Kind must equal the matcher's Kind before any value is compared. Kind 1
        // matches Value1 as a compound, Kind 2 matches Value2 as an atom, and any other Kind fails
        // even when the two Kinds agree.
        if (c.Literals.Kind == LiteralsPropMatcher.Kind) {
          if (c.Literals.Kind == 1) bs = LiteralsPropMatcher.Matcher.MatchCompound(c.Literals.Value1);
          else if (c.Literals.Kind == 2) bs = LiteralsPropMatcher.Matcher.MatchAtom(c.Literals.Value2);
          else bs = MatchResult.Fail;
        }
        else bs = MatchResult.Fail;
        if (!bs.Success) return bs;
        res = res.Combine(bs);
      }
      else res = MatchResult.Fail;
      return res;
    }

    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
      IMatchResult bs = currBs;
      if (compound is OraUnPivotInAsLiteral c) {
        // A Kind that differs from the matcher's, or one outside 1 and 2, yields no results.
        if (c.Literals.Kind == LiteralsPropMatcher.Kind) {
          IEnumerable<IMatchResult> bss5;
          if (c.Literals.Kind == 1) bss5 = LiteralsPropMatcher.Matcher.MultiMatchCompound(c.Literals.Value1, bs, ctxt);
          else if (c.Literals.Kind == 2) bss5 = LiteralsPropMatcher.Matcher.MultiMatchAtom(c.Literals.Value2, bs, ctxt);
          else yield break;
          foreach (var bs128 in bss5) {
            bs = bs128;
            yield return bs;
      } } }
    }

    /// <summary>
    /// Only the Literals section is written, and LiteralsPropMatcher writes the choice it holds.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder) {
      builder.Append("(");
      builder.Append("OraUnPivotInAsLiteral _");
      builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Literals` :");
        LiteralsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }
  public partial class OraUnPivotInClauseItemMatcher : BaseTypeMatcher {
    /// <summary>
    /// Choice matcher for the Columns property. It is compared by Kind in the same way as
    /// LiteralsPropMatcher above.
    /// </summary>
    ChoiceMatcher ColumnsPropMatcher;
    /// <summary>
    /// Optional matcher for AsLiteral. Its Specified flag decides whether an absent AsLiteral can
    /// match.
    /// </summary>
    OptionMatcher AsLiteralPropMatcher;
    /// <summary>
    /// Stores both property matchers for the matching methods declared in other parts of this
    /// partial class.
    /// </summary>
    public OraUnPivotInClauseItemMatcher(
        ChoiceMatcher ColumnsPropMatcher, 
        OptionMatcher AsLiteralPropMatcher) {
      this.ColumnsPropMatcher = ColumnsPropMatcher;
      this.AsLiteralPropMatcher = AsLiteralPropMatcher;
    }
  }
}
