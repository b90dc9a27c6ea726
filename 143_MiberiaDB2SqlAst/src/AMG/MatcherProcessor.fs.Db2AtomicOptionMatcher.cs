/*
 * Matches a Db2AtomicOption by its one optional property, Not, through an OptionMatcher. A present
 * value needs a Specified option and goes to the inner matcher as an atom, an absent value needs
 * an unspecified option, and any other pairing fails.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

#nullable enable

namespace Miberia.DB2.Sql.Ast.AMG
{
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {
    public partial class Db2AtomicOptionMatcher : BaseTypeMatcher
    {
      private OptionMatcher NotPropMatcher;

      public Db2AtomicOptionMatcher(OptionMatcher NotPropMatcher) {
        this.NotPropMatcher = NotPropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        if (compound is Db2AtomicOption Db2AtomicOption)
        {
          IMatchResult result = new MatchResult(true);
          IMatchResult temp;
          // Example: for a node without Not and an unspecified NotPropMatcher, the middle branch
          // is taken and the match succeeds without any matcher being called.
          if (Db2AtomicOption.Not.HasValue && this.NotPropMatcher.Specified)
          { temp = this.NotPropMatcher.Matcher.MatchAtom(Db2AtomicOption.Not.Value); }
          else if (!Db2AtomicOption.Not.HasValue && !this.NotPropMatcher.Specified)
          { temp = new MatchResult(true); }
          else
          { temp = MatchResult.Fail; }
          if (!temp.Success)
          { return temp; }
          result = result.Combine(temp);
          return result;
        }
        else
        { return MatchResult.Fail; }
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult result = currBs;
        if (compound is Db2AtomicOption Db2AtomicOption)
        {
          IEnumerable<IMatchResult> temp;
          // On a pairing mismatch the sequence ends empty. In the no-value case the incoming
          // bindings are passed on as a one-item array.
          if (Db2AtomicOption.Not.HasValue && this.NotPropMatcher.Specified)
          { temp = this.NotPropMatcher.Matcher.MultiMatchAtom(Db2AtomicOption.Not.Value, result, ctxt); }
          else if (!Db2AtomicOption.Not.HasValue && !this.NotPropMatcher.Specified)
          { temp = new[]{result};}
          else
          { yield break; }
          // Each binding set produced for Not is yielded as a final result.
          foreach (IMatchResult t0 in temp)
          {
            result = t0;
            yield return result;
          }
        }
      }
    }
  }
}
