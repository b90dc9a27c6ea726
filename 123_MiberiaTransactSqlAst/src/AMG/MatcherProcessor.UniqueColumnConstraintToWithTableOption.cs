/*
 * Provides pattern matchers for T-SQL syntax-tree nodes: unique column constraints, unique index
 * constraints, fill factor, index options, XML compression, column sets, FILESTREAM_ON,
 * TEXTIMAGE_ON and table WITH options. Each matcher is built with one sub-matcher per property of
 * its node type and checks those properties in a fixed order. Match returns a single result: the
 * first failing property's result, or all passing results merged with Combine. MultiMatchCompound
 * passes an accumulated result from one property matcher to the next and yields one result for
 * every path through the nested sub-match sequences. GenerateMatchinePattern writes the same
 * property order as text, one "@`_.Property` :" clause per property, joined by "&".
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor {
  public partial class TSqlUniqueColumnConstraintMatcher : BaseTypeMatcher {
    /// <summary>
    /// Matches properties in the order NameDefinition, Unique, Keyword, WithNode, Value,
    /// ColumnNameList, using one nested foreach per property. For example, 2 name matches, 1 unique
    /// match, 3 keyword matches and single matches for the rest give up to 6 yielded results. Each
    /// result carries everything bound along its path.
    /// </summary>
    public override IEnumerable<IMatchResult>
    MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      // res is reassigned at every nesting level so each inner matcher starts from the outer
      // candidate it belongs to. If the node is not a TSqlUniqueColumnConstraint, the sequence is
      // empty.
      IMatchResult res = currBs;
      if (compound is TSqlUniqueColumnConstraint c) {
        IEnumerable<IMatchResult> nameMatches;
        // An optional property passes only when its presence agrees with the OptionMatcher. If
        // both are present, the inner matcher runs on the value. If both are absent, res is passed
        // through unchanged as a one-element sequence. Any mismatch gives no results.
        if (c.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified)
          nameMatches = NameDefinitionPropMatcher.Matcher.MultiMatchCompound(c.NameDefinition.Value, res, ctxt);
        else if (!c.NameDefinition.HasValue && !NameDefinitionPropMatcher.Specified)
          nameMatches = MatchResult.SingleElementSequence(res);
        else
          yield break;
        foreach (var i0 in nameMatches) {
          // Overwriting res with the current candidate means the Unique matcher continues from
          // what the name match bound.
          res = i0;
          foreach (var ch in UniquePropMatcher.MultiMatchCompound(c.Unique, res, ctxt)) {
            res = ch;
            IEnumerable<IMatchResult> keywordMatches;
            // The presence check depends only on c and the matcher, not on res. So if it fails, it
            // fails on the first pass, before anything has been yielded, and yield break leaves
            // the whole sequence empty.
            if (c.Keyword.HasValue && KeywordPropMatcher.Specified)
              keywordMatches = KeywordPropMatcher.Matcher.MultiMatchCompound(c.Keyword.Value, res, ctxt);
            else if (!c.Keyword.HasValue && !KeywordPropMatcher.Specified)
              keywordMatches = MatchResult.SingleElementSequence(res);
            else
              yield break;
            foreach (var i1 in keywordMatches) {
              res = i1;
              IEnumerable<IMatchResult> withNodeMatches;
              // The same presence rule applies to WithNode. A mismatch ends the enumeration before
              // any result is produced.
              if (c.WithNode.HasValue && WithNodePropMatcher.Specified)
                withNodeMatches = WithNodePropMatcher.Matcher.MultiMatchCompound(c.WithNode.Value, res, ctxt);
              else if (!c.WithNode.HasValue && !WithNodePropMatcher.Specified)
                withNodeMatches = MatchResult.SingleElementSequence(res);
              else
                yield break;
              foreach (var i2 in withNodeMatches) {
                res = i2;
                IEnumerable<IMatchResult> valueMatches;
                // The same presence rule applies to Value. Note that c.Value.Value reads the
                // wrapped node out of the optional Value property.
                if (c.Value.HasValue && ValuePropMatcher.Specified)
                  valueMatches = ValuePropMatcher.Matcher.MultiMatchCompound(c.Value.Value, res, ctxt);
                else if (!c.Value.HasValue && !ValuePropMatcher.Specified)
                  valueMatches = MatchResult.SingleElementSequence(res);
                else
                  yield break;
                foreach (var i3 in valueMatches) {
                  res = i3;
                  IEnumerable<IMatchResult> columnListMatches;
                  // ColumnNameList is the last property. Each of its matches is the final
                  // accumulated result for one complete path.
                  if (c.ColumnNameList.HasValue && ColumnNameListPropMatcher.Specified)
                    columnListMatches = ColumnNameListPropMatcher.Matcher.MultiMatchCompound(c.ColumnNameList.Value, res, ctxt);
                  else if (!c.ColumnNameList.HasValue && !ColumnNameListPropMatcher.Specified)
                    columnListMatches = MatchResult.SingleElementSequence(res);
                  else
                    yield break;
                  foreach (var i4 in columnListMatches) {
                    res = i4;
                    yield return res;
                  }
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Writes "(TSqlUniqueColumnConstraint _: (" followed by one parenthesised "@`_.Prop` :" clause
    /// per property, joined with "&amp;", and then two closing parentheses. Each sub-matcher
    /// appends its own pattern inside its clause. The clause order mirrors the order
    /// MultiMatchCompound uses.
    /// </summary>
    public override void
    GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("TSqlUniqueColumnConstraint _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.NameDefinition` :");
      NameDefinitionPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.Unique` :");
      UniquePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.Keyword` :");
      KeywordPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.WithNode` :");
      WithNodePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.Value` :");
      ValuePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.ColumnNameList` :");
      ColumnNameListPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }
  /// <summary>
  /// Matches a TSqlUniqueIndexColumnConstraint on three properties. Only NameDefinition is optional
  /// and goes through an OptionMatcher. Unique and HashClause are always matched directly.
  /// </summary>
  public class TSqlUniqueIndexColumnConstraintMatcher : BaseTypeMatcher {
    /// <summary>
    /// Wraps the inner matcher together with a Specified flag. That flag must agree with whether
    /// the node's NameDefinition has a value.
    /// </summary>
    OptionMatcher NameDefinitionPropMatcher;
    IMatcher UniquePropMatcher;
    IMatcher HashClausePropMatcher;

    public TSqlUniqueIndexColumnConstraintMatcher(
        OptionMatcher NameDefinitionPropMatcher,
        IMatcher UniquePropMatcher,
        IMatcher HashClausePropMatcher)
    {
      this.NameDefinitionPropMatcher = NameDefinitionPropMatcher;
      this.UniquePropMatcher = UniquePropMatcher;
      this.HashClausePropMatcher = HashClausePropMatcher;
    }

    /// <summary>
    /// Checks the type first. Then it matches NameDefinition, Unique and HashClause in that order
    /// and stops at the first failure, returning that failing result instead of the accumulated
    /// one. A name-presence mismatch therefore returns MatchResult.Fail before Unique is ever
    /// examined.
    /// </summary>
    public override IMatchResult
    Match(ICompound compound)
    {
      if (!(compound is TSqlUniqueIndexColumnConstraint c))
        return MatchResult.Fail;
      // resMatch starts as a successful result, and each passing property's result is combined
      // into it.
      IMatchResult resMatch = new MatchResult(true),
                  currMatch;
      // Both present means delegate to the inner matcher; both absent counts as a success; a
      // one-sided presence fails.
      if (c.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified)
        currMatch = NameDefinitionPropMatcher.Matcher.MatchCompound(c.NameDefinition.Value);
      else if (!c.NameDefinition.HasValue && !NameDefinitionPropMatcher.Specified)
        currMatch = new MatchResult(true);
      else
        currMatch = MatchResult.Fail;
      if (!currMatch.Success) { return currMatch; }
      // Combine is only reached after a success check, so failed results are never merged into
      // resMatch.
      resMatch = resMatch.Combine(currMatch);
      currMatch = UniquePropMatcher.MatchCompound(c.Unique);
      if (!currMatch.Success) { return currMatch; }
      resMatch = resMatch.Combine(currMatch);
      currMatch = HashClausePropMatcher.MatchCompound(c.HashClause);
      if (!currMatch.Success) { return currMatch; }
      resMatch = resMatch.Combine(currMatch);
      return resMatch;
    }

    /// <summary>
    /// Uses the same nested enumeration as Match, in the same property order. Each yielded result
    /// extends currBs through one name match, one Unique match and one HashClause match.
    /// </summary>
    public override IEnumerable<IMatchResult>
    MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      IMatchResult res = currBs;
      if (compound is TSqlUniqueIndexColumnConstraint c) {
        IEnumerable<IMatchResult> nameMatches;
        // An optional-name presence mismatch yields nothing.
        if (c.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified)
          nameMatches = NameDefinitionPropMatcher.Matcher.MultiMatchCompound(c.NameDefinition.Value, res, ctxt);
        else if (!c.NameDefinition.HasValue && !NameDefinitionPropMatcher.Specified)
          nameMatches = MatchResult.SingleElementSequence(res);
        else
          yield break;
        foreach (var i0 in nameMatches) {
          res = i0;
          foreach (var ch in UniquePropMatcher.MultiMatchCompound(c.Unique, res, ctxt)) {
            res = ch;
            foreach (var i1 in HashClausePropMatcher.MultiMatchCompound(c.HashClause, res, ctxt)) {
              res = i1;
              yield return res;
            }
          }
        }
      }
    }
    public override void
    GenerateMatchinePattern(StringBuilder builder)
    {
      // Produces "(TSqlUniqueIndexColumnConstraint _: (" followed by the NameDefinition, Unique
      // and HashClause clauses joined by "&", then closes both parentheses.
      builder.Append("(");
      builder.Append("TSqlUniqueIndexColumnConstraint _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.NameDefinition` :");
      NameDefinitionPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.Unique` :");
      UniquePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.HashClause` :");
      HashClausePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }
  /// <summary>
  /// Matches a TSqlWithFillFactor on its single Fillfactor property. The pass or fail outcome of
  /// Match is the sub-matcher's own outcome.
  /// </summary>
  public class TSqlWithFillFactorMatcher : BaseTypeMatcher {
    IMatcher FillfactorPropMatcher;

    public TSqlWithFillFactorMatcher(
        IMatcher FillfactorPropMatcher)
    {
      this.FillfactorPropMatcher = FillfactorPropMatcher;
    }

    public override IMatchResult
    Match(ICompound compound)
    {
      if (!(compound is TSqlWithFillFactor c))
        return MatchResult.Fail;
      IMatchResult resMatch = new MatchResult(true),
                  currMatch;
      currMatch = FillfactorPropMatcher.MatchCompound(c.Fillfactor);
      if (!currMatch.Success) { return currMatch; }
      resMatch = resMatch.Combine(currMatch);
      return resMatch;
    }

    public override IEnumerable<IMatchResult>
    MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      IMatchResult res = currBs;
      if (compound is TSqlWithFillFactor c) {
        // Each Fillfactor match is yielded as is, so the number of results equals the
        // sub-matcher's count.
        foreach (var i0 in FillfactorPropMatcher.MultiMatchCompound(c.Fillfactor, res, ctxt)) {
          res = i0;
          yield return res;
        }
      }
    }
    public override void
    GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("TSqlWithFillFactor _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.Fillfactor` :");
      FillfactorPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }
  /// <summary>
  /// Matches a TSqlWithIndexOption by running a sequence matcher over its IndexOption list, not a
  /// single-node matcher.
  /// </summary>
  public class TSqlWithIndexOptionMatcher : BaseTypeMatcher {
    ISeqMatcher<TSqlIndexOption> IndexOptionPropMatcher;

    public TSqlWithIndexOptionMatcher(
        ISeqMatcher<TSqlIndexOption> IndexOptionPropMatcher)
    {
      this.IndexOptionPropMatcher = IndexOptionPropMatcher;
    }

    public override IMatchResult
    Match(ICompound compound)
    {
      if (!(compound is TSqlWithIndexOption c))
        return MatchResult.Fail;
      IMatchResult resMatch = new MatchResult(true),
                  currMatch;
      // Passes 0 as the first argument to the sequence matcher's Match along with the IndexOption
      // list.
      currMatch = IndexOptionPropMatcher.Match(0, c.IndexOption);
      if (!currMatch.Success) { return currMatch; }
      resMatch = resMatch.Combine(currMatch);
      return resMatch;
    }

    public override IEnumerable<IMatchResult>
    MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      IMatchResult res = currBs;
      if (compound is TSqlWithIndexOption c) {
        // MultiMatch takes the same 0 and yields each candidate the sequence matcher produces for
        // the IndexOption list.
        foreach (var i0 in IndexOptionPropMatcher.MultiMatch(0, c.IndexOption, res, ctxt)) {
          res = i0;
          yield return res;
        }
      }
    }
    public override void
    GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("TSqlWithIndexOption _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.IndexOption` :");
      IndexOptionPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }
  /// <summary>
  /// Matches a TSqlXMLCompression. OnOff is handled as an atom, through MatchAtom and
  /// MultiMatchAtom, while OnPartitions is an optional compound behind an OptionMatcher.
  /// </summary>
  public class TSqlXMLCompressionMatcher : BaseTypeMatcher {
    IMatcher OnOffPropMatcher;
    OptionMatcher OnPartitionsPropMatcher;

    public TSqlXMLCompressionMatcher(
        IMatcher OnOffPropMatcher,
        OptionMatcher OnPartitionsPropMatcher)
    {
      this.OnOffPropMatcher = OnOffPropMatcher;
      this.OnPartitionsPropMatcher = OnPartitionsPropMatcher;
    }

    public override IMatchResult
    Match(ICompound compound)
    {
      if (!(compound is TSqlXMLCompression c))
        return MatchResult.Fail;
      IMatchResult resMatch = new MatchResult(true),
                  currMatch;
      // OnOff is checked first. A failure here returns before the OnPartitions presence check
      // runs.
      currMatch = OnOffPropMatcher.MatchAtom(c.OnOff);
      if (!currMatch.Success) { return currMatch; }
      resMatch = resMatch.Combine(currMatch);
      // The OnPartitions presence must agree with OnPartitionsPropMatcher.Specified. Both absent
      // passes; a one-sided presence returns MatchResult.Fail.
      if (c.OnPartitions.HasValue && OnPartitionsPropMatcher.Specified)
        currMatch = OnPartitionsPropMatcher.Matcher.MatchCompound(c.OnPartitions.Value);
      else if (!c.OnPartitions.HasValue && !OnPartitionsPropMatcher.Specified)
        currMatch = new MatchResult(true);
      else
        currMatch = MatchResult.Fail;
      if (!currMatch.Success) { return currMatch; }
      resMatch = resMatch.Combine(currMatch);
      return resMatch;
    }

    public override IEnumerable<IMatchResult>
    MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      IMatchResult res = currBs;
      if (compound is TSqlXMLCompression c) {
        // Each OnOff atom match becomes the starting state for the OnPartitions matching.
        foreach (var i0 in OnOffPropMatcher.MultiMatchAtom(c.OnOff, res, ctxt)) {
          res = i0;
          IEnumerable<IMatchResult> partitionMatches;
          // On a presence mismatch, break leaves the outer loop, and since nothing follows it the
          // method ends. Because the condition does not depend on i0, this happens on the first
          // pass, so the sequence is empty, just as yield break gives elsewhere.
          if (c.OnPartitions.HasValue && OnPartitionsPropMatcher.Specified)
            partitionMatches = OnPartitionsPropMatcher.Matcher.MultiMatchCompound(c.OnPartitions.Value, res, ctxt);
          else if (!c.OnPartitions.HasValue && !OnPartitionsPropMatcher.Specified)
            partitionMatches = MatchResult.SingleElementSequence(res);
          else
            break;
          foreach (var i1 in partitionMatches) {
            res = i1;
            yield return res;
          }
        }
      }
    }
    public override void
    GenerateMatchinePattern(StringBuilder builder)
    {
      // Produces "(TSqlXMLCompression _: ((@`_.OnOff` :…)&(@`_.OnPartitions` :…)))", with each "…"
      // filled in by the sub-matcher.
      builder.Append("(");
      builder.Append("TSqlXMLCompression _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.OnOff` :");
      OnOffPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.OnPartitions` :");
      OnPartitionsPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }
  /// <summary>
  /// Matches a TSqlColumnSetDefinition on its ColumnSetName property alone, both in single-result
  /// and multi-result form.
  /// </summary>
  public class TSqlColumnSetDefinitionMatcher : BaseTypeMatcher {
    IMatcher ColumnSetNamePropMatcher;

    public TSqlColumnSetDefinitionMatcher(
        IMatcher ColumnSetNamePropMatcher)
    {
      this.ColumnSetNamePropMatcher = ColumnSetNamePropMatcher;
    }

    public override IMatchResult
    Match(ICompound compound)
    {
      if (!(compound is TSqlColumnSetDefinition c))
        return MatchResult.Fail;
      IMatchResult resMatch = new MatchResult(true),
                  currMatch;
      currMatch = ColumnSetNamePropMatcher.MatchCompound(c.ColumnSetName);
      if (!currMatch.Success) { return currMatch; }
      resMatch = resMatch.Combine(currMatch);
      return resMatch;
    }

    public override IEnumerable<IMatchResult>
    MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      IMatchResult res = currBs;
      if (compound is TSqlColumnSetDefinition c) {
        // Yields one result per ColumnSetName match, each continuing from currBs.
        foreach (var i0 in ColumnSetNamePropMatcher.MultiMatchCompound(c.ColumnSetName, res, ctxt)) {
          res = i0;
          yield return res;
        }
      }
    }
    public override void
    GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("TSqlColumnSetDefinition _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.ColumnSetName` :");
      ColumnSetNamePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }
  /// <summary>
  /// Matches a TSqlFileStreamOnOption on its FileStreamOn property. Match returns the first failure
  /// directly, and MultiMatchCompound yields each sub-match.
  /// </summary>
  public class TSqlFileStreamOnOptionMatcher : BaseTypeMatcher {
    IMatcher FileStreamOnPropMatcher;

    public TSqlFileStreamOnOptionMatcher(
        IMatcher FileStreamOnPropMatcher)
    {
      this.FileStreamOnPropMatcher = FileStreamOnPropMatcher;
    }

    public override IMatchResult
    Match(ICompound compound)
    {
      if (!(compound is TSqlFileStreamOnOption c))
        return MatchResult.Fail;
      IMatchResult resMatch = new MatchResult(true),
                  currMatch;
      currMatch = FileStreamOnPropMatcher.MatchCompound(c.FileStreamOn);
      if (!currMatch.Success) { return currMatch; }
      resMatch = resMatch.Combine(currMatch);
      return resMatch;
    }

    public override IEnumerable<IMatchResult>
    MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      IMatchResult res = currBs;
      if (compound is TSqlFileStreamOnOption c) {
        // The number of results equals the number of FileStreamOn sub-matches; a type mismatch
        // yields none.
        foreach (var i0 in FileStreamOnPropMatcher.MultiMatchCompound(c.FileStreamOn, res, ctxt)) {
          res = i0;
          yield return res;
        }
      }
    }
    public override void
    GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("TSqlFileStreamOnOption _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.FileStreamOn` :");
      FileStreamOnPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }
  /// <summary>
  /// Matches a TSqlTextImageOn on its FileGroupOrDefault property alone.
  /// </summary>
  public class TSqlTextImageOnMatcher : BaseTypeMatcher {
    IMatcher FileGroupOrDefaultPropMatcher;

    public TSqlTextImageOnMatcher(
        IMatcher FileGroupOrDefaultPropMatcher)
    {
      this.FileGroupOrDefaultPropMatcher = FileGroupOrDefaultPropMatcher;
    }

    public override IMatchResult
    Match(ICompound compound)
    {
      if (!(compound is TSqlTextImageOn c))
        return MatchResult.Fail;
      IMatchResult resMatch = new MatchResult(true),
                  currMatch;
      currMatch = FileGroupOrDefaultPropMatcher.MatchCompound(c.FileGroupOrDefault);
      if (!currMatch.Success) { return currMatch; }
      resMatch = resMatch.Combine(currMatch);
      return resMatch;
    }

    public override IEnumerable<IMatchResult>
    MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      IMatchResult res = currBs;
      if (compound is TSqlTextImageOn c) {
        // Each FileGroupOrDefault match extends the incoming currBs and is yielded unchanged.
        foreach (var i0 in FileGroupOrDefaultPropMatcher.MultiMatchCompound(c.FileGroupOrDefault, res, ctxt)) {
          res = i0;
          yield return res;
        }
      }
    }
    public override void
    GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("TSqlTextImageOn _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.FileGroupOrDefault` :");
      FileGroupOrDefaultPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }
  public partial class TSqlWithTableOptionMatcher : BaseTypeMatcher {
    /// <summary>
    /// A sequence matcher for the TableOption list. Its elements are typed as
    /// ISqlCreateTableOption.
    /// </summary>
    ISeqMatcher<ISqlCreateTableOption> TableOptionPropMatcher;

    public TSqlWithTableOptionMatcher(
        ISeqMatcher<ISqlCreateTableOption> TableOptionPropMatcher)
    {
      this.TableOptionPropMatcher = TableOptionPropMatcher;
    }

    /// <summary>
    /// Fails on any other node type. Otherwise the outcome is that of matching the TableOption
    /// list.
    /// </summary>
    public override IMatchResult
    Match(ICompound compound)
    {
      if (!(compound is TSqlWithTableOption c))
        return MatchResult.Fail;
      IMatchResult resMatch = new MatchResult(true),
                  currMatch;
      // Passes 0 as the first argument to the sequence matcher's Match along with the TableOption
      // list. The TableOption result is returned directly if it fails, and combined into resMatch
      // if it succeeds.
      currMatch = TableOptionPropMatcher.Match(0, c.TableOption);
      if (!currMatch.Success) { return currMatch; }
      resMatch = resMatch.Combine(currMatch);
      return resMatch;
    }
  }
}
