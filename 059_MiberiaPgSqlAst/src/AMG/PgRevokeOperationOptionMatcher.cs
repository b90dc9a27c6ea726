/*
 * Matches a PgRevokeOperationOption node by checking its RevokeOperation value with a single
 * property matcher on the atom path, and writes the matching pattern as text. Match returns a
 * combined result or the property's failure. MultiMatchCompound yields each result that matcher
 * produces from the running result. A node of another type fails in Match and yields nothing in
 * MultiMatchCompound.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using System.Collections.Generic;
using System.Text;

namespace Miberia.Pg.Sql.Ast.AMG;

abstract public partial class MatcherProcessor : BaseMatcherProcessor
{
  public class PgRevokeOperationOptionMatcher : BaseTypeMatcher
  {
    /// <summary>
    /// RevokeOperation is not optional here, so this matcher is always run on the node's value.
    /// </summary>
    private IMatcher RevokeOperationPropMatcher;

    public PgRevokeOperationOptionMatcher(IMatcher RevokeOperationPropMatcher)
    {
      this.RevokeOperationPropMatcher = RevokeOperationPropMatcher;
    }

    public override IMatchResult Match(ICompound compound)
    {
      IMatchResult mrs;

      if(compound is PgRevokeOperationOption)
      {
         var _compound = (PgRevokeOperationOption) compound;
         mrs = new MatchResult(true);
         IMatchResult mr;
                  
         //Match RevokeOperation
         mr = this.RevokeOperationPropMatcher.MatchAtom(_compound.RevokeOperation);
         // On failure the matcher's own result is returned rather than Fail, so the caller sees
         // that result.
         if (mr.Success) { mrs = mrs.Combine(mr); } else { return mr; }

      }
      else
      {
         mrs = MatchResult.Fail;
      }

      return mrs;
    }

	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      IMatchResult cb = currBs;

      if(compound is PgRevokeOperationOption)
      {
         var _compound = (PgRevokeOperationOption) compound;
                  
         //Match RevokeOperation
         foreach(var res1 in this.RevokeOperationPropMatcher.MultiMatchAtom(_compound.RevokeOperation, cb, ctxt))
            {
               // The atom matcher may yield several results from the same starting cb, and each
               // one is passed on.
               cb = res1;
               yield return cb;
            }
      }

    }



    /// <summary>
    /// For a pattern R the text is (PgRevokeOperationOption _: ((@`_.RevokeOperation` :R))).
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
		builder.Append("(");
		builder.Append("PgRevokeOperationOption _"); 
		builder.Append(": (");
				builder.Append("(");
		builder.Append("@`_.RevokeOperation` :"); 
		this.RevokeOperationPropMatcher.GenerateMatchinePattern(builder); 
				builder.Append(")");
		builder.Append(")");
		builder.Append(")");
    }
  }
}
