/*
 * Checks whether an AST node is a TdNamedParameter whose Name passes one sub-matcher, and writes
 * the check as pattern text. Match returns one result, and MultiMatchCompound lazily yields every
 * result the Name matcher accepts, starting from the caller's running result.
 */
namespace Miberia.T12Data.Sql.Ast.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

public abstract partial class MatcherProcessor
{
public class TdNamedParameterMatcher : BaseTypeMatcher
{
    private IMatcher NamePropMatcher;

    public TdNamedParameterMatcher( IMatcher NamePropMatcher)
    {
      this.NamePropMatcher = NamePropMatcher;
    }

    public override IMatchResult Match(ICompound compound)
    {
      if (compound is TdNamedParameter)
      {
        var TdNamedParameter = (TdNamedParameter) compound;

        var result = new MatchResult(true);
        IMatchResult temp;

        // A failing Name result is returned unchanged, and a passing one is merged into the
        // initial success.
        temp = this.NamePropMatcher.MatchCompound(TdNamedParameter.Name);
        if (!temp.Success)
        {
          return temp;
        }
        
        result = result.Combine(temp);
    
        return result;
      }
      else
      {
        return MatchResult.Fail;
      }
    }

    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      var accuBs = currBs;

      if (compound is TdNamedParameter)
      {
        var TdNamedParameter = (TdNamedParameter) compound;
               
        // The running result goes in as the base. Each result the sub-matcher yields comes
        // straight back out, and a node of another type yields nothing.
        foreach (var tmpBs_Name in this.NamePropMatcher.MultiMatchCompound(TdNamedParameter.Name, accuBs, ctxt))
        {
          accuBs = tmpBs_Name;
          yield return accuBs;
        }
      }
    }

    public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
    {
      // With a child pattern N, this writes (TdNamedParameter _: ((@`_.Name` :N))).
      builder.Append("(");

      builder.Append("TdNamedParameter _");
      builder.Append(": (");

  builder.Append("(");
  builder.Append("@`_.Name` :");
  this.NamePropMatcher.GenerateMatchinePattern(builder);
  builder.Append(")");


      builder.Append(")");

      builder.Append(")");
    }
  }
}
