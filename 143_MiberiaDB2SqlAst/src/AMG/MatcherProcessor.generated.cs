/*
 * Each matcher here checks whether a syntax-tree node has one particular DB2 SQL node type and
 * whether that node's properties satisfy the property matchers passed to its constructor. Match
 * gives a single result: it tests the properties in a fixed order, returns the first failing
 * result, and otherwise combines the successes into one. MultiMatchCompound starts from an
 * incoming binding state and feeds it through nested loops, one per property, yielding every
 * combined result the property matchers produce. GenerateMatchinePattern writes a textual pattern
 * for the matcher, recursing into each property matcher. Optional properties go through an
 * OptionMatcher, which succeeds only when the node's value and the matcher's Specified flag are
 * both present or both absent.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

namespace Miberia.DB2.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
  public partial class Db2AlterNicknameStatementMatcher : BaseTypeMatcher
  {
    /// <summary>
    /// Writes the three property clauses joined by "&amp;" inside one group. With property patterns
    /// A, B and C the output is "(Db2AlterNicknameStatement _: ((@`_.Name`
    /// :A)&amp;(@`_.OptionActions` :B)&amp;(@`_.RequiredStatements` :C)))".
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("Db2AlterNicknameStatement _");
      builder.Append(": (");
      builder.Append("(");
      // The underscore written after the type name above is the name that each property clause
      // refers back to, as in _.Name here.
      builder.Append("@`_.Name` :");
      this.NamePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.OptionActions` :");
      this.OptionActionsPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.RequiredStatements` :");
      this.RequiredStatementsPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      // The first ")" closes the property group opened by ": (" and the second closes the outer
      // "(", so these must stay in step with the opening appends.
      builder.Append(")");
      builder.Append(")");
    }
  }

  /// <summary>
  /// Matches a Db2CheckOrConstraintClause by its single CheckOrConstraint atom property.
  /// </summary>
  public class Db2CheckOrConstraintClauseMatcher : BaseTypeMatcher
  {
    /// <summary>
    /// Stores the property matcher as given; no null check is made, so a null argument only fails
    /// later when a match or pattern call dereferences it.
    /// </summary>
    public Db2CheckOrConstraintClauseMatcher(IMatcher CheckOrConstraintPropMatcher)
    {
      this.CheckOrConstraintPropMatcher = CheckOrConstraintPropMatcher;
    }

    /// <summary>
    /// Starts from an empty success and folds in the property result; a failing property result is
    /// returned as it is instead of being replaced by MatchResult.Fail, so the caller receives the
    /// sub-matcher's own failure value.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
      if (compound is Miberia.DB2.Sql.Ast.Db2CheckOrConstraintClause)
      {
        var c = (Miberia.DB2.Sql.Ast.Db2CheckOrConstraintClause)compound;
        var r = new MatchResult(true);
        var m = this.CheckOrConstraintPropMatcher.MatchAtom(c.CheckOrConstraint);
        if (!m.Success)
          return m;
        else
          r = r.Combine(m);
        return r;
      }
      // Any node of another type, including a subclass-unrelated compound, fails here without
      // consulting the property matcher.
      return MatchResult.Fail;
    }

    /// <summary>
    /// For a node of another type nothing is yielded, so the sequence is empty rather than holding
    /// a failure result.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      var curr = currBs;
      if (compound is Miberia.DB2.Sql.Ast.Db2CheckOrConstraintClause)
      {
        var c = (Miberia.DB2.Sql.Ast.Db2CheckOrConstraintClause)compound;
        // With a single property, each result of the property matcher, seeded with the incoming
        // state, is passed straight through; if the property matcher yields nothing, neither does
        // this method.
        foreach (var m1 in this.CheckOrConstraintPropMatcher.MultiMatchAtom(c.CheckOrConstraint, curr, ctxt))
        {
          curr = m1;
          yield return curr;
        }
      }
    }

    /// <summary>
    /// Produces "(Db2CheckOrConstraintClause _: ((@`_.CheckOrConstraint` :P)))" where P is the
    /// property matcher's pattern.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("Db2CheckOrConstraintClause _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.CheckOrConstraint` :");
      this.CheckOrConstraintPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
    private IMatcher CheckOrConstraintPropMatcher;

  }

  /// <summary>
  /// Matches a Db2ForeignKeyClause purely by its type; no property is inspected, so any node of
  /// that type succeeds.
  /// </summary>
  public class Db2ForeignKeyClauseMatcher : BaseTypeMatcher
  {
    public Db2ForeignKeyClauseMatcher()
    {
    }

    /// <summary>
    /// Returns a fresh success with no bindings for the right type, and MatchResult.Fail otherwise.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
      if (compound is Miberia.DB2.Sql.Ast.Db2ForeignKeyClause)
      {
        var c = (Miberia.DB2.Sql.Ast.Db2ForeignKeyClause)compound;
        var r = new MatchResult(true);
        return r;
      }
      return MatchResult.Fail;
    }

    /// <summary>
    /// For the right type the incoming state is yielded once, unchanged; for any other type the
    /// method ends at yield break with no results.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      var curr = currBs;
      if (compound is Miberia.DB2.Sql.Ast.Db2ForeignKeyClause)
      {
        var c = (Miberia.DB2.Sql.Ast.Db2ForeignKeyClause)compound;
        yield return curr;
      }
      yield break;
    }

    /// <summary>
    /// With no properties, the pattern is only "(Db2ForeignKeyClause _)" and has no ": (...)"
    /// group.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("Db2ForeignKeyClause _");
      builder.Append(")");
    }
  }

  /// <summary>
  /// Matches a Db2AlterNicknameOption by its keyword atom, its option-name compound and an optional
  /// string constant, in that order.
  /// </summary>
  public class Db2AlterNicknameOptionMatcher : BaseTypeMatcher
  {
    public Db2AlterNicknameOptionMatcher(IMatcher KeywordAddSetDropPropMatcher, IMatcher NicknameOptionNamePropMatcher, OptionMatcher StringConstantPropMatcher)
    {
      this.KeywordAddSetDropPropMatcher = KeywordAddSetDropPropMatcher;
      this.NicknameOptionNamePropMatcher = NicknameOptionNamePropMatcher;
      this.StringConstantPropMatcher = StringConstantPropMatcher;
    }

    /// <summary>
    /// Checks the properties in declaration order and stops at the first failure, so a keyword
    /// mismatch is reported without evaluating the option name.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
      if (compound is Miberia.DB2.Sql.Ast.Db2AlterNicknameOption)
      {
        var c = (Miberia.DB2.Sql.Ast.Db2AlterNicknameOption)compound;
        var r = new MatchResult(true);
        var m = this.KeywordAddSetDropPropMatcher.MatchAtom(c.KeywordAddSetDrop);
        if (!m.Success)
          return m;
        else
          r = r.Combine(m);
        // NicknameOptionName is a compound property, so it goes through MatchCompound rather than
        // MatchAtom like the keyword.
        m = this.NicknameOptionNamePropMatcher.MatchCompound(c.NicknameOptionName);
        if (!m.Success)
          return m;
        else
          r = r.Combine(m);
        // Four cases decide the optional constant: a present value with a specified matcher is
        // matched, an absent value with an unspecified matcher succeeds, and both mixed cases
        // fail. For example, an option without a string constant fails against a matcher whose
        // constant is specified.
        if (c.StringConstant.HasValue && this.StringConstantPropMatcher.Specified)
          m = this.StringConstantPropMatcher.Matcher.MatchAtom(c.StringConstant.Value);
        else if (!c.StringConstant.HasValue && !this.StringConstantPropMatcher.Specified)
          m = new MatchResult(true);
        else
          m = MatchResult.Fail;
        if (!m.Success)
          return m;
        else
          r = r.Combine(m);
        return r;
      }
      return MatchResult.Fail;
    }

    /// <summary>
    /// Nested loops yield the cross product of results: two keyword results and three name results,
    /// with the constant passing once each time, give up to six yields.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      var curr = currBs;
      if (compound is Miberia.DB2.Sql.Ast.Db2AlterNicknameOption)
      {
        var c = (Miberia.DB2.Sql.Ast.Db2AlterNicknameOption)compound;
        foreach (var m0 in this.KeywordAddSetDropPropMatcher.MultiMatchAtom(c.KeywordAddSetDrop, curr, ctxt))
        {
          curr = m0;
          foreach (var m1 in this.NicknameOptionNamePropMatcher.MultiMatchCompound(c.NicknameOptionName, curr, ctxt))
          {
            curr = m1;
            IEnumerable<IMatchResult> m2;
            // The presence check does not depend on curr, so a mismatch would fail every branch;
            // ending the whole enumeration with yield break therefore drops no results.
            if (c.StringConstant.HasValue && this.StringConstantPropMatcher.Specified)
              m2 = this.StringConstantPropMatcher.Matcher.MultiMatchAtom(c.StringConstant.Value, curr, ctxt);
            else if (!c.StringConstant.HasValue && !this.StringConstantPropMatcher.Specified)
              m2 = MatchResult.SingleElementSequence(curr);
            else
              yield break;
            // Each result of the constant step becomes the new current state and is yielded as one
            // complete match of all three properties.
            foreach (var m3 in m2)
            {
              curr = m3;
              yield return curr;
            }
          }
        }
      }
    }

    /// <summary>
    /// Writes the keyword, option-name and string-constant clauses joined by "&amp;", in the same
    /// order the Match method checks them.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("Db2AlterNicknameOption _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.KeywordAddSetDrop` :");
      this.KeywordAddSetDropPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.NicknameOptionName` :");
      this.NicknameOptionNamePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.StringConstant` :");
      // The OptionMatcher writes its own pattern, so whatever it emits for the unspecified case
      // appears after "@`_.StringConstant` :".
      this.StringConstantPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
    /// <summary>
    /// Matcher for the KeywordAddSetDrop atom, used by Match, MultiMatchCompound and the pattern
    /// writer.
    /// </summary>
    private IMatcher KeywordAddSetDropPropMatcher;

    private IMatcher NicknameOptionNamePropMatcher;

    /// <summary>
    /// Wraps the constant matcher together with the Specified flag that the presence rule above
    /// reads.
    /// </summary>
    private OptionMatcher StringConstantPropMatcher;

  }

  /// <summary>
  /// Matches a Db2AlterNicknameOptionClause by running a sequence matcher over its OptionActions
  /// list.
  /// </summary>
  public class Db2AlterNicknameOptionClauseMatcher : BaseTypeMatcher
  {
    public Db2AlterNicknameOptionClauseMatcher(ISeqMatcher<Miberia.DB2.Sql.Ast.Db2AlterNicknameOption> OptionActionsPropMatcher)
    {
      this.OptionActionsPropMatcher = OptionActionsPropMatcher;
    }

    public override IMatchResult Match(ICompound compound)
    {
      if (compound is Miberia.DB2.Sql.Ast.Db2AlterNicknameOptionClause)
      {
        var c = (Miberia.DB2.Sql.Ast.Db2AlterNicknameOptionClause)compound;
        var r = new MatchResult(true);
        // The sequence matcher is started at index 0 of OptionActions; whether it must consume the
        // whole list is decided by the ISeqMatcher, not here.
        var m = this.OptionActionsPropMatcher.Match(0, c.OptionActions);
        if (!m.Success)
          return m;
        else
          r = r.Combine(m);
        return r;
      }
      return MatchResult.Fail;
    }

    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      var curr = currBs;
      if (compound is Miberia.DB2.Sql.Ast.Db2AlterNicknameOptionClause)
      {
        var c = (Miberia.DB2.Sql.Ast.Db2AlterNicknameOptionClause)compound;
        // Each binding the sequence matcher yields from index 0, seeded with the incoming state,
        // is passed on; an empty enumeration from it means no match.
        foreach (var m0 in this.OptionActionsPropMatcher.MultiMatch(0, c.OptionActions, curr, ctxt))
        {
          curr = m0;
          yield return curr;
        }
      }
    }

    /// <summary>
    /// Writes "(Db2AlterNicknameOptionClause _: ((@`_.OptionActions` :S)))" where S is the sequence
    /// matcher's pattern.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("Db2AlterNicknameOptionClause _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.OptionActions` :");
      this.OptionActionsPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
    /// <summary>
    /// Typed to Db2AlterNicknameOption elements, so it can only be built for lists of that node
    /// type.
    /// </summary>
    private ISeqMatcher<Miberia.DB2.Sql.Ast.Db2AlterNicknameOption> OptionActionsPropMatcher;

  }

  /// <summary>
  /// Matches a Db2CloseYesNo by its Keyword atom alone.
  /// </summary>
  public class Db2CloseYesNoMatcher : BaseTypeMatcher
  {
    public Db2CloseYesNoMatcher(IMatcher KeywordPropMatcher)
    {
      this.KeywordPropMatcher = KeywordPropMatcher;
    }

    /// <summary>
    /// Type test first, then the keyword; a failing keyword result is returned unchanged.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
      if (compound is Miberia.DB2.Sql.Ast.Db2CloseYesNo)
      {
        var c = (Miberia.DB2.Sql.Ast.Db2CloseYesNo)compound;
        var r = new MatchResult(true);
        var m = this.KeywordPropMatcher.MatchAtom(c.Keyword);
        if (!m.Success)
          return m;
        else
          r = r.Combine(m);
        return r;
      }
      return MatchResult.Fail;
    }

    /// <summary>
    /// Passes through every keyword result seeded with the incoming state; other node types yield
    /// nothing.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      var curr = currBs;
      if (compound is Miberia.DB2.Sql.Ast.Db2CloseYesNo)
      {
        var c = (Miberia.DB2.Sql.Ast.Db2CloseYesNo)compound;
        foreach (var m0 in this.KeywordPropMatcher.MultiMatchAtom(c.Keyword, curr, ctxt))
        {
          curr = m0;
          yield return curr;
        }
      }
    }

    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("Db2CloseYesNo _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.Keyword` :");
      this.KeywordPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
    private IMatcher KeywordPropMatcher;

  }

  /// <summary>
  /// Matches a Db2Cluster whose only property is the optional Not atom.
  /// </summary>
  public class Db2ClusterMatcher : BaseTypeMatcher
  {
    public Db2ClusterMatcher(OptionMatcher NotPropMatcher)
    {
      this.NotPropMatcher = NotPropMatcher;
    }

    /// <summary>
    /// Success needs both sides to agree on presence: a Db2Cluster with Not set and an unspecified
    /// matcher fails, even though no value is compared.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
      if (compound is Miberia.DB2.Sql.Ast.Db2Cluster)
      {
        var c = (Miberia.DB2.Sql.Ast.Db2Cluster)compound;
        var r = new MatchResult(true);
        IMatchResult m;
        if (c.Not.HasValue && this.NotPropMatcher.Specified)
          m = this.NotPropMatcher.Matcher.MatchAtom(c.Not.Value);
        else if (!c.Not.HasValue && !this.NotPropMatcher.Specified)
          m = new MatchResult(true);
        else
          m = MatchResult.Fail;
        if (!m.Success)
          return m;
        else
          r = r.Combine(m);
        return r;
      }
      return MatchResult.Fail;
    }

    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      var curr = currBs;
      if (compound is Miberia.DB2.Sql.Ast.Db2Cluster)
      {
        var c = (Miberia.DB2.Sql.Ast.Db2Cluster)compound;
        IEnumerable<IMatchResult> nxt;
        // On a presence mismatch the method ends with no results; when both are absent the
        // incoming state is yielded once through SingleElementSequence.
        if (c.Not.HasValue && this.NotPropMatcher.Specified)
          nxt = this.NotPropMatcher.Matcher.MultiMatchAtom(c.Not.Value, curr, ctxt);
        else if (!c.Not.HasValue && !this.NotPropMatcher.Specified)
          nxt = MatchResult.SingleElementSequence(curr);
        else
          yield break;
        foreach (var m0 in nxt)
        {
          curr = m0;
          yield return curr;
        }
      }
    }

    /// <summary>
    /// Writes "(Db2Cluster _: ((@`_.Not` :N)))" with N supplied by the OptionMatcher.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("Db2Cluster _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.Not` :");
      this.NotPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
    private OptionMatcher NotPropMatcher;

  }

  /// <summary>
  /// Matches a Db2CollectStatistics by its optional DetailedClause, which is a compound node rather
  /// than an atom.
  /// </summary>
  public class Db2CollectStatisticsMatcher : BaseTypeMatcher
  {
    public Db2CollectStatisticsMatcher(OptionMatcher DetailedClausePropMatcher)
    {
      this.DetailedClausePropMatcher = DetailedClausePropMatcher;
    }

    public override IMatchResult Match(ICompound compound)
    {
      if (compound is Miberia.DB2.Sql.Ast.Db2CollectStatistics)
      {
        var c = (Miberia.DB2.Sql.Ast.Db2CollectStatistics)compound;
        var r = new MatchResult(true);
        IMatchResult m;
        // Because DetailedClause is a compound, the specified case delegates to MatchCompound, so
        // a nested type matcher can check the clause's own properties.
        if (c.DetailedClause.HasValue && this.DetailedClausePropMatcher.Specified)
          m = this.DetailedClausePropMatcher.Matcher.MatchCompound(c.DetailedClause.Value);
        else if (!c.DetailedClause.HasValue && !this.DetailedClausePropMatcher.Specified)
          m = new MatchResult(true);
        else
          m = MatchResult.Fail;
        if (!m.Success)
          return m;
        else
          r = r.Combine(m);
        return r;
      }
      return MatchResult.Fail;
    }

    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      var curr = currBs;
      if (compound is Miberia.DB2.Sql.Ast.Db2CollectStatistics)
      {
        var c = (Miberia.DB2.Sql.Ast.Db2CollectStatistics)compound;
        IEnumerable<IMatchResult> nxt;
        // The specified case enumerates the inner matcher's MultiMatchCompound results, so every
        // binding of the nested clause becomes a separate yield here.
        if (c.DetailedClause.HasValue && this.DetailedClausePropMatcher.Specified)
          nxt = this.DetailedClausePropMatcher.Matcher.MultiMatchCompound(c.DetailedClause.Value, curr, ctxt);
        else if (!c.DetailedClause.HasValue && !this.DetailedClausePropMatcher.Specified)
          nxt = MatchResult.SingleElementSequence(curr);
        else
          yield break;
        foreach (var m0 in nxt)
        {
          curr = m0;
          yield return curr;
        }
      }
    }

    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("Db2CollectStatistics _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.DetailedClause` :");
      this.DetailedClausePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
    /// <summary>
    /// Optional wrapper for the DetailedClause matcher; its Specified flag alone decides whether an
    /// absent clause is accepted.
    /// </summary>
    private OptionMatcher DetailedClausePropMatcher;

  }

  /// <summary>
  /// Matches a Db2CopyYesNo by its Keyword atom alone, following the same single-property shape as
  /// Db2CloseYesNoMatcher.
  /// </summary>
  public class Db2CopyYesNoMatcher : BaseTypeMatcher
  {
    public Db2CopyYesNoMatcher(IMatcher KeywordPropMatcher)
    {
      this.KeywordPropMatcher = KeywordPropMatcher;
    }

    public override IMatchResult Match(ICompound compound)
    {
      if (compound is Miberia.DB2.Sql.Ast.Db2CopyYesNo)
      {
        var c = (Miberia.DB2.Sql.Ast.Db2CopyYesNo)compound;
        var r = new MatchResult(true);
        var m = this.KeywordPropMatcher.MatchAtom(c.Keyword);
        if (!m.Success)
          return m;
        else
          r = r.Combine(m);
        return r;
      }
      return MatchResult.Fail;
    }

    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      var curr = currBs;
      if (compound is Miberia.DB2.Sql.Ast.Db2CopyYesNo)
      {
        var c = (Miberia.DB2.Sql.Ast.Db2CopyYesNo)compound;
        // Each keyword result, seeded with the incoming state, is yielded unchanged.
        foreach (var m0 in this.KeywordPropMatcher.MultiMatchAtom(c.Keyword, curr, ctxt))
        {
          curr = m0;
          yield return curr;
        }
      }
    }

    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("Db2CopyYesNo _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.Keyword` :");
      this.KeywordPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
    private IMatcher KeywordPropMatcher;

  }

  /// <summary>
  /// Matches a Db2DeferYesNo by its Keyword atom alone.
  /// </summary>
  public class Db2DeferYesNoMatcher : BaseTypeMatcher
  {
    public Db2DeferYesNoMatcher(IMatcher KeywordPropMatcher)
    {
      this.KeywordPropMatcher = KeywordPropMatcher;
    }

    public override IMatchResult Match(ICompound compound)
    {
      if (compound is Miberia.DB2.Sql.Ast.Db2DeferYesNo)
      {
        var c = (Miberia.DB2.Sql.Ast.Db2DeferYesNo)compound;
        var r = new MatchResult(true);
        // The keyword result either ends the match as a failure or is combined into the starting
        // success.
        var m = this.KeywordPropMatcher.MatchAtom(c.Keyword);
        if (!m.Success)
          return m;
        else
          r = r.Combine(m);
        return r;
      }
      return MatchResult.Fail;
    }

    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      var curr = currBs;
      if (compound is Miberia.DB2.Sql.Ast.Db2DeferYesNo)
      {
        var c = (Miberia.DB2.Sql.Ast.Db2DeferYesNo)compound;
        // Yields one result per keyword binding; a node of another type yields none.
        foreach (var m0 in this.KeywordPropMatcher.MultiMatchAtom(c.Keyword, curr, ctxt))
        {
          curr = m0;
          yield return curr;
        }
      }
    }

    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("Db2DeferYesNo _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.Keyword` :");
      this.KeywordPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
    private IMatcher KeywordPropMatcher;

  }

  /// <summary>
  /// Matches a Db2Define by its Keyword atom alone.
  /// </summary>
  public class Db2DefineMatcher : BaseTypeMatcher
  {
    public Db2DefineMatcher(IMatcher KeywordPropMatcher)
    {
      this.KeywordPropMatcher = KeywordPropMatcher;
    }

    public override IMatchResult Match(ICompound compound)
    {
      if (compound is Miberia.DB2.Sql.Ast.Db2Define)
      {
        var c = (Miberia.DB2.Sql.Ast.Db2Define)compound;
        var r = new MatchResult(true);
        // Returns the keyword's failure as it is, so the failure value comes from the keyword
        // matcher.
        var m = this.KeywordPropMatcher.MatchAtom(c.Keyword);
        if (!m.Success)
          return m;
        else
          r = r.Combine(m);
        return r;
      }
      return MatchResult.Fail;
    }

    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      var curr = currBs;
      if (compound is Miberia.DB2.Sql.Ast.Db2Define)
      {
        var c = (Miberia.DB2.Sql.Ast.Db2Define)compound;
        // Yields each keyword binding in turn, each starting from the same incoming state.
        foreach (var m0 in this.KeywordPropMatcher.MultiMatchAtom(c.Keyword, curr, ctxt))
        {
          curr = m0;
          yield return curr;
        }
      }
    }

    /// <summary>
    /// Writes "(Db2Define _: ((@`_.Keyword` :K)))" with K from the keyword matcher.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("Db2Define _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.Keyword` :");
      this.KeywordPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
    private IMatcher KeywordPropMatcher;

  }

  public partial class Db2DetailedMatcher : BaseTypeMatcher
  {
    /// <summary>
    /// Takes an OptionMatcher because SampledUnsampled is optional on Db2Detailed nodes.
    /// </summary>
    public Db2DetailedMatcher(OptionMatcher SampledUnsampledPropMatcher)
    {
      this.SampledUnsampledPropMatcher = SampledUnsampledPropMatcher;
    }

    /// <summary>
    /// Applies the presence rule to SampledUnsampled: a present value with a specified matcher is
    /// matched as an atom, both absent succeeds, and a mismatch fails.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
      if (compound is Miberia.DB2.Sql.Ast.Db2Detailed)
      {
        var c = (Miberia.DB2.Sql.Ast.Db2Detailed)compound;
        var r = new MatchResult(true);
        IMatchResult m;
        if (c.SampledUnsampled.HasValue && this.SampledUnsampledPropMatcher.Specified)
          m = this.SampledUnsampledPropMatcher.Matcher.MatchAtom(c.SampledUnsampled.Value);
        else if (!c.SampledUnsampled.HasValue && !this.SampledUnsampledPropMatcher.Specified)
          m = new MatchResult(true);
        else
          m = MatchResult.Fail;
        if (!m.Success)
          return m;
        else
          r = r.Combine(m);
        return r;
      }
      return MatchResult.Fail;
    }

    /// <summary>
    /// Holds the optional SampledUnsampled matcher and its Specified flag, read by Match.
    /// </summary>
    private OptionMatcher SampledUnsampledPropMatcher;

  }
}
