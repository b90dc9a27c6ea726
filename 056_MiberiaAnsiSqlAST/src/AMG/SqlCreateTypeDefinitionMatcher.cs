/*
 * Matches a SqlCreateTypeDefinition node by delegating its single DefinitionBody property to the
 * matcher passed to the constructor. Match returns the inner result if it fails; otherwise it
 * combines that result into a fresh success. MultiMatchCompound passes currBs through and yields
 * each result the inner matcher produces. GenerateMatchinePattern wraps the inner pattern under
 * the @`_.DefinitionBody` label.
 */
namespace Miberia.AnsiSql.AST.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

public partial class MatcherProcessor : BaseMatcherProcessor
{
  public class SqlCreateTypeDefinitionMatcher : BaseTypeMatcher
  {
    private IMatcher DefinitionBodyPropMatcher;
    /// <summary>
    /// DefinitionBody has no presence check, so once the compound type matches, it is handed to
    /// this matcher every time.
    /// </summary>
    public SqlCreateTypeDefinitionMatcher(IMatcher DefinitionBodyPropMatcher)
    {
      this.DefinitionBodyPropMatcher = DefinitionBodyPropMatcher;
    }
    public override IMatchResult Match(ICompound compound)
    {
      IMatchResult resBase;
      var thisValue = compound as SqlCreateTypeDefinition;
      if (thisValue != null)
      {
        resBase = new MatchResult(true);

        IMatchResult resProp;
        resProp = DefinitionBodyPropMatcher.MatchCompound(thisValue.DefinitionBody);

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

    /// <summary>
    /// Yields nothing when the compound is not a SqlCreateTypeDefinition; otherwise yields as many
    /// results as the DefinitionBody matcher does.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      IMatchResult resBase = currBs;
      var thisValue = compound as SqlCreateTypeDefinition;
      if (thisValue != null)
      {
        IEnumerable<IMatchResult> resProp;
        resProp = DefinitionBodyPropMatcher.MultiMatchCompound(thisValue.DefinitionBody, resBase, ctxt);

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

      builder.Append("SqlCreateTypeDefinition _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.DefinitionBody` :");
      DefinitionBodyPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");

      builder.Append(")");
    }
  }
}
