/*
 * Matches a PgNameWithAsterisk node against a pattern with one part for its Name and one optional
 * part for its Multiply value, and writes that pattern back as text. Match checks Name first, then
 * Multiply, and stops at the first failure. MultiMatchCompound carries a running result through
 * Name and then Multiply and yields every combination the two property matchers produce.
 * GenerateMatchinePattern prints both property patterns joined by &.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using System.Collections.Generic;
using System.Text;

namespace Miberia.Pg.Sql.Ast.AMG;

abstract public partial class MatcherProcessor : BaseMatcherProcessor
{
  public class PgNameWithAsteriskMatcher : BaseTypeMatcher
  {
    private IMatcher NamePropMatcher;
    /// <summary>
    /// Optional sub-pattern: Specified says whether the pattern expects a Multiply value, and its
    /// Matcher is used only when one is present.
    /// </summary>
    private OptionMatcher MultiplyPropMatcher;

    public PgNameWithAsteriskMatcher(IMatcher NamePropMatcher, OptionMatcher MultiplyPropMatcher)
    {
      this.NamePropMatcher = NamePropMatcher;
      this.MultiplyPropMatcher = MultiplyPropMatcher;
    }

    public override IMatchResult Match(ICompound compound)
    {
      IMatchResult mrs;

      if(compound is PgNameWithAsterisk)
      {
         var _compound = (PgNameWithAsterisk) compound;
         mrs = new MatchResult(true);
         IMatchResult mr;
                  
         //Match Name
         mr = this.NamePropMatcher.MatchCompound(_compound.Name);
         // On failure the property's own result is returned instead of Fail, so the caller sees
         // that result; on success it is merged into the running result.
         if (mr.Success) { mrs = mrs.Combine(mr); } else { return mr; }

         //Match Multiply
         if (_compound.Multiply.HasValue && this.MultiplyPropMatcher.Specified)
         {
            // Multiply and the option must agree. A value with a specified pattern is checked on
            // the atom path. No value and no pattern succeeds. A value without a pattern, or a
            // pattern without a value, fails.
            mr = this.MultiplyPropMatcher.Matcher.MatchAtom(_compound.Multiply.Value);
         }
         else if (!_compound.Multiply.HasValue && !this.MultiplyPropMatcher.Specified)
         {
            mr = new MatchResult(true);
         }
         else
         {
            mr = MatchResult.Fail;
         }
         if (mr.Success) { mrs = mrs.Combine(mr); } else { return mr; }

      }
      else
      {
         // A node of any other type fails at once and no property matcher runs.
         mrs = MatchResult.Fail;
      }

      return mrs;
    }

	/// <summary>
	/// Unlike Match, a node of another type yields an empty sequence rather than a failed result.
	/// </summary>
	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      IMatchResult cb = currBs;

      if(compound is PgNameWithAsterisk)
      {
         var _compound = (PgNameWithAsterisk) compound;
                  
         //Match Name
         foreach(var res1 in this.NamePropMatcher.MultiMatchCompound(_compound.Name, cb, ctxt))
         {
            cb = res1;
            IEnumerable<IMatchResult> multiplyResults;
            if (_compound.Multiply.HasValue && this.MultiplyPropMatcher.Specified)
            {
               multiplyResults = this.MultiplyPropMatcher.Matcher.MultiMatchAtom(_compound.Multiply.Value, cb, ctxt);
            }
            else if (!_compound.Multiply.HasValue && !this.MultiplyPropMatcher.Specified)
            {
               multiplyResults = MatchResult.SingleElementSequence(cb);
            }
            else
            {
               // This presence test does not depend on res1, so a mismatch ends the whole
               // enumeration on the first Name result and yields nothing.
               yield break;
            }
            foreach (var res2 in multiplyResults)
            {
               cb = res2;
               yield return cb;
            }
         }
      }

    }



    /// <summary>
    /// For a name pattern N and an option pattern M the text is (PgNameWithAsterisk _: ((@`_.Name`
    /// :N)&amp;(@`_.Multiply` :M))).
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
		builder.Append("(");
		builder.Append("PgNameWithAsterisk _"); 
		builder.Append(": (");
				builder.Append("(");
		builder.Append("@`_.Name` :"); 
		this.NamePropMatcher.GenerateMatchinePattern(builder); 
				builder.Append(")");
		builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.Multiply` :"); 
		this.MultiplyPropMatcher.GenerateMatchinePattern(builder); 
				builder.Append(")");
		builder.Append(")");
		builder.Append(")");
    }
  }
}
