/*
 * Matches T-SQL syntax tree nodes against structural patterns, using one nested matcher class per
 * node type: a WITH table option, a table index, an index column item, a data consistency check, a
 * history table and an OFF migration state. Each matcher keeps one sub-matcher per node property,
 * supplied through its constructor, and delegates to them in a fixed property order. Match returns
 * a single combined result and stops at the first property that fails. MultiMatchCompound passes a
 * running binding result through nested loops, so every alternative of an earlier property is
 * tried against every later one. GenerateMatchinePattern writes that same property order out as
 * pattern text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
namespace Miberia.Transact.Sql.Ast.AMG
{
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
  {
    public partial class TSqlWithTableOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      /// <summary>
      /// Yields one result for each way TableOptionPropMatcher can match the node's TableOption,
      /// each built on the incoming binding currBs. A node of any other type yields nothing, so the
      /// caller gets an empty sequence rather than a failure result.
      /// </summary>
      public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        // res carries the latest binding and starts as the caller's currBs.
        Zenletia.Common.Tools.Matching.IMatchResult res= currBs;
        if(compound is TSqlWithTableOption)
        {
          var c = (TSqlWithTableOption)compound;
          // Start index 0 has the property matcher match TableOption from its beginning. The
          // enumeration is created once with currBs, so later alternatives do not build on earlier
          // ones even though res is reassigned.
          foreach (var b6 in TableOptionPropMatcher.MultiMatch(0, c.TableOption, res, ctxt))
          {
            res = b6;
            yield return res;
          }
        }
      }
      /// <summary>
      /// Writes this matcher's pattern text. For a TableOption sub-pattern P the output is
      /// "(TSqlWithTableOption _: ((@`_.TableOption` :P)))": the three closing parens balance the
      /// opening "(", the "(" in ": (" and the property group.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TSqlWithTableOption _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.TableOption` :");
        this.TableOptionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches a table index node property by property. IndexName and TableIndexSequence are
    /// required. The other eight properties are optional, and for each one an OptionMatcher's
    /// Specified flag must agree with whether the node has a value.
    /// </summary>
    public class TSqlTableIndexMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      private Zenletia.Common.Tools.Matching.IMatcher IndexNamePropMatcher;
      private Zenletia.Common.Tools.Matching.OptionMatcher UniquePropMatcher;
      private Zenletia.Common.Tools.Matching.OptionMatcher ClusteredNonClusteredPropMatcher;
      private Zenletia.Common.Tools.Matching.OptionMatcher ColumnstorePropMatcher;
      private Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher;
      /// <summary>
      /// Matches the index's column list as a sequence of SqlColumnNameElement items.
      /// </summary>
      private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlColumnNameElement> TableIndexSequencePropMatcher;
      private Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher;
      private Zenletia.Common.Tools.Matching.OptionMatcher WithIndexOptionPropMatcher;
      private Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher;
      private Zenletia.Common.Tools.Matching.OptionMatcher FileStreamOnPropMatcher;
      /// <summary>
      /// Stores each sub-matcher exactly as given, without checking it; a null argument surfaces
      /// only when a later method dereferences that field.
      /// </summary>
      public TSqlTableIndexMatcher(Zenletia.Common.Tools.Matching.IMatcher IndexNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher UniquePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ClusteredNonClusteredPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ColumnstorePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlColumnNameElement> TableIndexSequencePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher WithIndexOptionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FileStreamOnPropMatcher)
      {
        this.IndexNamePropMatcher = IndexNamePropMatcher;
        this.UniquePropMatcher = UniquePropMatcher;
        this.ClusteredNonClusteredPropMatcher = ClusteredNonClusteredPropMatcher;
        this.ColumnstorePropMatcher = ColumnstorePropMatcher;
        this.LparPropMatcher = LparPropMatcher;
        this.TableIndexSequencePropMatcher = TableIndexSequencePropMatcher;
        this.RparPropMatcher = RparPropMatcher;
        this.WithIndexOptionPropMatcher = WithIndexOptionPropMatcher;
        this.ValuePropMatcher = ValuePropMatcher;
        this.FileStreamOnPropMatcher = FileStreamOnPropMatcher;
      }
      /// <summary>
      /// Returns one combined result. It starts from a success, combines each property's result
      /// into r in turn, and returns the first failing result as is, without combining it with r. A
      /// node that is not a TSqlTableIndex fails.
      /// </summary>
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
      {
        Zenletia.Common.Tools.Matching.IMatchResult r;
        if(compound is TSqlTableIndex)
        {
          Zenletia.Common.Tools.Matching.IMatchResult res;
          var c = (TSqlTableIndex)compound;
          // Seed r with a success so that each property's result can be folded in with Combine.
          r = new Zenletia.Common.Tools.Matching.MatchResult(true);
          res = this.IndexNamePropMatcher.MatchCompound(c.IndexName);
          if(!res.Success)
          {
            return res;
          }
          r = r.Combine(res);
          // Presence rule used for each optional property below. If the value is present and the
          // pattern is specified, the value is matched; if both are absent, the result is success;
          // if only one is present, the result is Fail. For example, a node with Unique set,
          // checked against a matcher whose Specified is false, fails here before any value is
          // compared.
          if(c.Unique.HasValue && this.UniquePropMatcher.Specified)
          {
            // Unique, Columnstore, Lpar and Rpar are matched with MatchAtom, while
            // ClusteredNonClustered, WithIndexOption, Value and FileStreamOn use MatchCompound;
            // each call has to stay paired with its property's kind.
            res = this.UniquePropMatcher.Matcher.MatchAtom(c.Unique.Value);
            if(!res.Success)
            {
              return res;
            }
          }
          else if(!c.Unique.HasValue && !this.UniquePropMatcher.Specified)
          {
            // An absent value that agrees with an unspecified pattern counts as success, and the
            // OptionMatcher's inner Matcher is never called on this path.
            res = new Zenletia.Common.Tools.Matching.MatchResult(true);
          }
          else
          {
            // Presence mismatch: returns the shared Fail result and drops everything combined into
            // r so far.
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
          }
          r = r.Combine(res);
          if(c.ClusteredNonClustered.HasValue && this.ClusteredNonClusteredPropMatcher.Specified)
          {
            // ClusteredNonClustered holds a compound, so it is matched structurally rather than as
            // an atom.
            res = this.ClusteredNonClusteredPropMatcher.Matcher.MatchCompound(c.ClusteredNonClustered.Value);
            if(!res.Success)
            {
              return res;
            }
          }
          else if(!c.ClusteredNonClustered.HasValue && !this.ClusteredNonClusteredPropMatcher.Specified)
          {
            res = new Zenletia.Common.Tools.Matching.MatchResult(true);
          }
          else
          {
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
          }
          r = r.Combine(res);
          if(c.Columnstore.HasValue && this.ColumnstorePropMatcher.Specified)
          {
            res = this.ColumnstorePropMatcher.Matcher.MatchAtom(c.Columnstore.Value);
            if(!res.Success)
            {
              return res;
            }
          }
          else if(!c.Columnstore.HasValue && !this.ColumnstorePropMatcher.Specified)
          {
            res = new Zenletia.Common.Tools.Matching.MatchResult(true);
          }
          else
          {
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
          }
          r = r.Combine(res);
          // Lpar and Rpar are checked separately around TableIndexSequence, so each parenthesis
          // only has to agree with its own OptionMatcher's Specified flag.
          if(c.Lpar.HasValue && this.LparPropMatcher.Specified)
          {
            res = this.LparPropMatcher.Matcher.MatchAtom(c.Lpar.Value);
            if(!res.Success)
            {
              return res;
            }
          }
          else if(!c.Lpar.HasValue && !this.LparPropMatcher.Specified)
          {
            res = new Zenletia.Common.Tools.Matching.MatchResult(true);
          }
          else
          {
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
          }
          r = r.Combine(res);
          // The column list is matched from index 0 and yields a single result here; it has no
          // presence test because it is a required property.
          res = this.TableIndexSequencePropMatcher.Match(0, c.TableIndexSequence);
          if(!res.Success)
          {
            return res;
          }
          r = r.Combine(res);
          if(c.Rpar.HasValue && this.RparPropMatcher.Specified)
          {
            res = this.RparPropMatcher.Matcher.MatchAtom(c.Rpar.Value);
            if(!res.Success)
            {
              return res;
            }
          }
          else if(!c.Rpar.HasValue && !this.RparPropMatcher.Specified)
          {
            res = new Zenletia.Common.Tools.Matching.MatchResult(true);
          }
          else
          {
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
          }
          r = r.Combine(res);
          if(c.WithIndexOption.HasValue && this.WithIndexOptionPropMatcher.Specified)
          {
            res = this.WithIndexOptionPropMatcher.Matcher.MatchCompound(c.WithIndexOption.Value);
            if(!res.Success)
            {
              return res;
            }
          }
          else if(!c.WithIndexOption.HasValue && !this.WithIndexOptionPropMatcher.Specified)
          {
            res = new Zenletia.Common.Tools.Matching.MatchResult(true);
          }
          else
          {
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
          }
          r = r.Combine(res);
          if(c.Value.HasValue && this.ValuePropMatcher.Specified)
          {
            res = this.ValuePropMatcher.Matcher.MatchCompound(c.Value.Value);
            if(!res.Success)
            {
              return res;
            }
          }
          else if(!c.Value.HasValue && !this.ValuePropMatcher.Specified)
          {
            res = new Zenletia.Common.Tools.Matching.MatchResult(true);
          }
          else
          {
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
          }
          r = r.Combine(res);
          if(c.FileStreamOn.HasValue && this.FileStreamOnPropMatcher.Specified)
          {
            res = this.FileStreamOnPropMatcher.Matcher.MatchCompound(c.FileStreamOn.Value);
            if(!res.Success)
            {
              return res;
            }
          }
          else if(!c.FileStreamOn.HasValue && !this.FileStreamOnPropMatcher.Specified)
          {
            res = new Zenletia.Common.Tools.Matching.MatchResult(true);
          }
          else
          {
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
          }
          r = r.Combine(res);
        }
        else
        {
          // A node of any other type fails the whole match.
          r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        return r;
      }
      /// <summary>
      /// Enumerates every full binding through nested loops in the same property order as Match,
      /// each loop passing its current binding to the next property's matcher. The number of
      /// results is the product of the alternatives at each level. For example, two IndexName
      /// alternatives and three column-list alignments, with every other part giving one result,
      /// yield six bindings.
      /// </summary>
      public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res= currBs;
        if(compound is TSqlTableIndex)
        {
          var c = (TSqlTableIndex)compound;
          foreach (var b6 in this.IndexNamePropMatcher.MultiMatchCompound(c.IndexName, res, ctxt))
          {
            IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> b7;
            res = b6;
            // Presence tests look only at the node and the matchers, never at res, so a mismatch
            // found here would recur for every alternative of an outer loop.
            if(c.Unique.HasValue && this.UniquePropMatcher.Specified)
            {
              b7 = this.UniquePropMatcher.Matcher.MultiMatchAtom(c.Unique.Value, res, ctxt);
            }
            else if(!c.Unique.HasValue && !this.UniquePropMatcher.Specified)
            {
              // When the value is absent and the pattern unspecified, the current binding passes
              // through unchanged as a one-element sequence, so the next loop still runs once.
              b7 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
            }
            else
            {
              // This break leaves the outermost loop, which ends the method. It runs before
              // anything has been yielded, because the mismatch already shows on the first
              // IndexName alternative.
              break;
            }
            foreach (var b8 in b7)
            {
              IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> b9;
              res = b8;
              if(c.ClusteredNonClustered.HasValue && this.ClusteredNonClusteredPropMatcher.Specified)
              {
                b9 = this.ClusteredNonClusteredPropMatcher.Matcher.MultiMatchCompound(c.ClusteredNonClustered.Value, res, ctxt);
              }
              else if(!c.ClusteredNonClustered.HasValue && !this.ClusteredNonClusteredPropMatcher.Specified)
              {
                b9 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
              }
              else
              {
                // Ends the whole enumeration, not just this level; because the presence test
                // ignores res, no other outer alternative could pass it either.
                yield break;
              }
              foreach (var b10 in b9)
              {
                IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> b11;
                res = b10;
                if(c.Columnstore.HasValue && this.ColumnstorePropMatcher.Specified)
                {
                  b11 = this.ColumnstorePropMatcher.Matcher.MultiMatchAtom(c.Columnstore.Value, res, ctxt);
                }
                else if(!c.Columnstore.HasValue && !this.ColumnstorePropMatcher.Specified)
                {
                  b11 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
                }
                else
                {
                  yield break;
                }
                foreach (var b12 in b11)
                {
                  IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> b13;
                  res = b12;
                  if(c.Lpar.HasValue && this.LparPropMatcher.Specified)
                  {
                    b13 = this.LparPropMatcher.Matcher.MultiMatchAtom(c.Lpar.Value, res, ctxt);
                  }
                  else if(!c.Lpar.HasValue && !this.LparPropMatcher.Specified)
                  {
                    b13 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
                  }
                  else
                  {
                    yield break;
                  }
                  foreach (var b14 in b13)
                  {
                    res = b14;
                    // The sequence matcher may yield several alignments of the column list for one
                    // incoming binding, and each alignment is carried through the remaining
                    // properties.
                    foreach (var b15 in this.TableIndexSequencePropMatcher.MultiMatch(0, c.TableIndexSequence, res, ctxt))
                    {
                      IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> b16;
                      res = b15;
                      if(c.Rpar.HasValue && this.RparPropMatcher.Specified)
                      {
                        b16 = this.RparPropMatcher.Matcher.MultiMatchAtom(c.Rpar.Value, res, ctxt);
                      }
                      else if(!c.Rpar.HasValue && !this.RparPropMatcher.Specified)
                      {
                        b16 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
                      }
                      else
                      {
                        yield break;
                      }
                      foreach (var b17 in b16)
                      {
                        IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> b18;
                        res = b17;
                        if(c.WithIndexOption.HasValue && this.WithIndexOptionPropMatcher.Specified)
                        {
                          b18 = this.WithIndexOptionPropMatcher.Matcher.MultiMatchCompound(c.WithIndexOption.Value, res, ctxt);
                        }
                        else if(!c.WithIndexOption.HasValue && !this.WithIndexOptionPropMatcher.Specified)
                        {
                          b18 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
                        }
                        else
                        {
                          yield break;
                        }
                        foreach (var b19 in b18)
                        {
                          IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> b20;
                          res = b19;
                          if(c.Value.HasValue && this.ValuePropMatcher.Specified)
                          {
                            b20 = this.ValuePropMatcher.Matcher.MultiMatchCompound(c.Value.Value, res, ctxt);
                          }
                          else if(!c.Value.HasValue && !this.ValuePropMatcher.Specified)
                          {
                            b20 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
                          }
                          else
                          {
                            yield break;
                          }
                          foreach (var b21 in b20)
                          {
                            IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> b22;
                            res = b21;
                            if(c.FileStreamOn.HasValue && this.FileStreamOnPropMatcher.Specified)
                            {
                              b22 = this.FileStreamOnPropMatcher.Matcher.MultiMatchCompound(c.FileStreamOn.Value, res, ctxt);
                            }
                            else if(!c.FileStreamOn.HasValue && !this.FileStreamOnPropMatcher.Specified)
                            {
                              b22 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
                            }
                            else
                            {
                              yield break;
                            }
                            foreach (var b23 in b22)
                            {
                              res = b23;
                              // Only bindings that have passed all ten properties reach this
                              // point.
                              yield return res;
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
      /// Writes the node type followed by one group per property, joined with "&amp;" and in the
      /// same order Match checks them, for example "(TSqlTableIndex _: ((@`_.IndexName`
      /// :A)&amp;(@`_.Unique` :B)&amp;…))", where A and B are the text written by the sub-matchers.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TSqlTableIndex _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.IndexName` :");
        this.IndexNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Unique` :");
        this.UniquePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.ClusteredNonClustered` :");
        this.ClusteredNonClusteredPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Columnstore` :");
        this.ColumnstorePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Lpar` :");
        this.LparPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.TableIndexSequence` :");
        this.TableIndexSequencePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Rpar` :");
        this.RparPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.WithIndexOption` :");
        this.WithIndexOptionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Value` :");
        this.ValuePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.FileStreamOn` :");
        this.FileStreamOnPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        // These two close the property list and the outer group opened by ": (" and the first "(".
        builder.Append(")");
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches an index column item: a required ColumnName followed by an optional AscDescKeyword.
    /// </summary>
    public class TSqlTableIndexColumnItemMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      private Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher;
      private Zenletia.Common.Tools.Matching.OptionMatcher AscDescKeywordPropMatcher;
      public TSqlTableIndexColumnItemMatcher(Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AscDescKeywordPropMatcher)
      {
        this.ColumnNamePropMatcher = ColumnNamePropMatcher;
        this.AscDescKeywordPropMatcher = AscDescKeywordPropMatcher;
      }
      /// <summary>
      /// Follows the same steps as the table index Match over two properties: ColumnName must match
      /// as a compound, then AscDescKeyword follows the presence rule and is matched as an atom.
      /// </summary>
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
      {
        Zenletia.Common.Tools.Matching.IMatchResult r;
        if(compound is TSqlTableIndexColumnItem)
        {
          Zenletia.Common.Tools.Matching.IMatchResult res;
          var c = (TSqlTableIndexColumnItem)compound;
          r = new Zenletia.Common.Tools.Matching.MatchResult(true);
          // If ColumnName fails, its own result is returned and AscDescKeyword is never looked at.
          res = this.ColumnNamePropMatcher.MatchCompound(c.ColumnName);
          if(!res.Success)
          {
            return res;
          }
          r = r.Combine(res);
          if(c.AscDescKeyword.HasValue && this.AscDescKeywordPropMatcher.Specified)
          {
            res = this.AscDescKeywordPropMatcher.Matcher.MatchAtom(c.AscDescKeyword.Value);
            if(!res.Success)
            {
              return res;
            }
          }
          else if(!c.AscDescKeyword.HasValue && !this.AscDescKeywordPropMatcher.Specified)
          {
            res = new Zenletia.Common.Tools.Matching.MatchResult(true);
          }
          else
          {
            // Fail when exactly one of the keyword value and the pattern specification is present.
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
          }
          r = r.Combine(res);
        }
        else
        {
          r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        return r;
      }
      /// <summary>
      /// For each ColumnName alternative, yields every AscDescKeyword alternative built on it; when
      /// both keyword and specification are absent, the ColumnName binding passes through once.
      /// </summary>
      public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res= currBs;
        if(compound is TSqlTableIndexColumnItem)
        {
          var c = (TSqlTableIndexColumnItem)compound;
          foreach (var b6 in this.ColumnNamePropMatcher.MultiMatchCompound(c.ColumnName, res, ctxt))
          {
            IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> b7;
            res = b6;
            if(c.AscDescKeyword.HasValue && this.AscDescKeywordPropMatcher.Specified)
            {
              b7 = this.AscDescKeywordPropMatcher.Matcher.MultiMatchAtom(c.AscDescKeyword.Value, res, ctxt);
            }
            else if(!c.AscDescKeyword.HasValue && !this.AscDescKeywordPropMatcher.Specified)
            {
              b7 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
            }
            else
            {
              // Leaves the only outer loop, so the sequence ends empty: the mismatch already shows
              // on the first ColumnName alternative, before any yield.
              break;
            }
            foreach (var b8 in b7)
            {
              res = b8;
              yield return res;
            }
          }
        }
      }
      /// <summary>
      /// For sub-patterns N and K the text is "(TSqlTableIndexColumnItem _: ((@`_.ColumnName`
      /// :N)&amp;(@`_.AscDescKeyword` :K)))".
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TSqlTableIndexColumnItem _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.ColumnName` :");
        this.ColumnNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.AscDescKeyword` :");
        this.AscDescKeywordPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches a data consistency check node by its single OnOff property, which is treated as an
    /// atom.
    /// </summary>
    public class TSqlDataConsistencyCheckMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      private Zenletia.Common.Tools.Matching.IMatcher OnOffPropMatcher;
      public TSqlDataConsistencyCheckMatcher(Zenletia.Common.Tools.Matching.IMatcher OnOffPropMatcher)
      {
        this.OnOffPropMatcher = OnOffPropMatcher;
      }
      /// <summary>
      /// A failing OnOff result is returned itself; a successful one is combined into the seeded
      /// success.
      /// </summary>
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
      {
        Zenletia.Common.Tools.Matching.IMatchResult r;
        if(compound is TSqlDataConsistencyCheck)
        {
          Zenletia.Common.Tools.Matching.IMatchResult res;
          var c = (TSqlDataConsistencyCheck)compound;
          r = new Zenletia.Common.Tools.Matching.MatchResult(true);
          res = this.OnOffPropMatcher.MatchAtom(c.OnOff);
          if(!res.Success)
          {
            return res;
          }
          r = r.Combine(res);
        }
        else
        {
          r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        return r;
      }
      public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res= currBs;
        if(compound is TSqlDataConsistencyCheck)
        {
          var c = (TSqlDataConsistencyCheck)compound;
          // Each alternative from the atom matcher becomes one yielded binding; the node type test
          // is the only other gate.
          foreach (var b6 in this.OnOffPropMatcher.MultiMatchAtom(c.OnOff, res, ctxt))
          {
            res = b6;
            yield return res;
          }
        }
      }
      /// <summary>
      /// For an OnOff sub-pattern P this writes "(TSqlDataConsistencyCheck _: ((@`_.OnOff` :P)))".
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TSqlDataConsistencyCheck _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.OnOff` :");
        this.OnOffPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches a history table node through its SchemaName property alone, which is matched as a
    /// compound.
    /// </summary>
    public class TSqlHistoryTableMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      private Zenletia.Common.Tools.Matching.IMatcher SchemaNamePropMatcher;
      public TSqlHistoryTableMatcher(Zenletia.Common.Tools.Matching.IMatcher SchemaNamePropMatcher)
      {
        this.SchemaNamePropMatcher = SchemaNamePropMatcher;
      }
      /// <summary>
      /// The outcome depends only on the node type and the SchemaName result; a failing SchemaName
      /// result is returned without being combined.
      /// </summary>
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
      {
        Zenletia.Common.Tools.Matching.IMatchResult r;
        if(compound is TSqlHistoryTable)
        {
          Zenletia.Common.Tools.Matching.IMatchResult res;
          var c = (TSqlHistoryTable)compound;
          r = new Zenletia.Common.Tools.Matching.MatchResult(true);
          res = this.SchemaNamePropMatcher.MatchCompound(c.SchemaName);
          if(!res.Success)
          {
            return res;
          }
          r = r.Combine(res);
        }
        else
        {
          r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        return r;
      }
      public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res= currBs;
        if(compound is TSqlHistoryTable)
        {
          var c = (TSqlHistoryTable)compound;
          // Each SchemaName alternative, built on currBs, is yielded directly.
          foreach (var b6 in this.SchemaNamePropMatcher.MultiMatchCompound(c.SchemaName, res, ctxt))
          {
            res = b6;
            yield return res;
          }
        }
      }
      /// <summary>
      /// For a SchemaName sub-pattern S this writes "(TSqlHistoryTable _: ((@`_.SchemaName` :S)))".
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TSqlHistoryTable _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.SchemaName` :");
        this.SchemaNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    public partial class TSqlOffMigrationStateMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      /// <summary>
      /// Off is compared as an atom and MigrationState as a compound, each by its own sub-matcher.
      /// </summary>
      private Zenletia.Common.Tools.Matching.IMatcher OffPropMatcher;
      private Zenletia.Common.Tools.Matching.IMatcher MigrationStatePropMatcher;
      public TSqlOffMigrationStateMatcher(Zenletia.Common.Tools.Matching.IMatcher OffPropMatcher, Zenletia.Common.Tools.Matching.IMatcher MigrationStatePropMatcher)
      {
        this.OffPropMatcher = OffPropMatcher;
        this.MigrationStatePropMatcher = MigrationStatePropMatcher;
      }
      /// <summary>
      /// Checks Off before MigrationState and returns the first failing result; the combined result
      /// holds only when both succeed.
      /// </summary>
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
      {
        Zenletia.Common.Tools.Matching.IMatchResult r;
        if(compound is TSqlOffMigrationState)
        {
          Zenletia.Common.Tools.Matching.IMatchResult res;
          var c = (TSqlOffMigrationState)compound;
          r = new Zenletia.Common.Tools.Matching.MatchResult(true);
          res = this.OffPropMatcher.MatchAtom(c.Off);
          if(!res.Success)
          {
            return res;
          }
          r = r.Combine(res);
          // MigrationState is reached only after Off has already succeeded and been combined into
          // r.
          res = this.MigrationStatePropMatcher.MatchCompound(c.MigrationState);
          if(!res.Success)
          {
            return res;
          }
          r = r.Combine(res);
        }
        else
        {
          r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        return r;
      }
      public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res= currBs;
        if(compound is TSqlOffMigrationState)
        {
          var c = (TSqlOffMigrationState)compound;
          // For every way Off matches, MigrationState is tried with that binding, so the results
          // are every pairing of the two matchers' alternatives, ordered by Off's alternatives
          // first.
          foreach (var b6 in this.OffPropMatcher.MultiMatchAtom(c.Off, res, ctxt))
          {
            res = b6;
            foreach (var b7 in this.MigrationStatePropMatcher.MultiMatchCompound(c.MigrationState, res, ctxt))
            {
              res = b7;
              yield return res;
            }
          }
        }
      }
    }
  }
}
