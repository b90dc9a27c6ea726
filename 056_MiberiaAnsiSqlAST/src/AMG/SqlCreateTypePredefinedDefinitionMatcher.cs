/*
 * Matches a SqlCreateTypePredefinedDefinition by delegating its Type property, a compound, to the
 * matcher passed to the constructor. Match returns the property's failing result directly, or
 * combines a success into a new MatchResult(true). MultiMatchCompound yields every result the Type
 * matcher produces from currBs. GenerateMatchinePattern writes the Type pattern under @`_.Type`.
 */
namespace Miberia.AnsiSql.AST.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

public partial class MatcherProcessor : BaseMatcherProcessor
{
  public class SqlCreateTypePredefinedDefinitionMatcher : BaseTypeMatcher
  {
    private IMatcher TypePropMatcher;
    public SqlCreateTypePredefinedDefinitionMatcher(IMatcher TypePropMatcher)
    {
      this.TypePropMatcher = TypePropMatcher;
    }
    /// <summary>
    /// Any compound that is not a SqlCreateTypePredefinedDefinition gets MatchResult.Fail.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
      IMatchResult resBase;
      var thisValue = compound as SqlCreateTypePredefinedDefinition;
      if (thisValue != null)
      {
        resBase = new MatchResult(true);

        IMatchResult resProp;
        // Type is matched as a compound here, whereas SqlCreateTypeStart matches its Type as an
        // atom.
        resProp = TypePropMatcher.MatchCompound(thisValue.Type);

        if (!resProp.Success)
        {
            return resProp;
        }
        resBase = resBase.Combine(resProp);
      }
      else
      {
        resBase = MatchResult.Fail;
      }
      return resBase;
    }

    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      IMatchResult resBase = currBs;
      var thisValue = compound as SqlCreateTypePredefinedDefinition;
      if (thisValue != null)
      {
        IEnumerable<IMatchResult> resProp;
        // For a compound of another type this method yields no results, rather than a failed
        // result.
        resProp = TypePropMatcher.MultiMatchCompound(thisValue.Type, resBase, ctxt);

        foreach (var res in resProp)
        {
          resBase = res;
          yield return resBase;
        }
      }
    }
    
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");

      builder.Append("SqlCreateTypePredefinedDefinition _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.Type` :");
      TypePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");

      builder.Append(")");
    }
  }
}
