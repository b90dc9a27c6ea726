/*
 * Checks whether an AST node is a TdNamespaceXML whose XmlUrl passes one sub-matcher, and writes
 * the check as pattern text. Match returns one result, and MultiMatchCompound yields each result
 * the XmlUrl matcher produces from the caller's running result.
 */
namespace Miberia.T12Data.Sql.Ast.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

public abstract partial class MatcherProcessor
{
public class TdNamespaceXMLMatcher : BaseTypeMatcher
{
    private IMatcher XmlUrlPropMatcher;

    public TdNamespaceXMLMatcher( IMatcher XmlUrlPropMatcher)
    {
      this.XmlUrlPropMatcher = XmlUrlPropMatcher;
    }

    public override IMatchResult Match(ICompound compound)
    {
      if (compound is TdNamespaceXML)
      {
        var TdNamespaceXML = (TdNamespaceXML) compound;

        var result = new MatchResult(true);
        IMatchResult temp;

        // XmlUrl is handed over as a compound. A failure is returned as it is, and a success is
        // merged into the initial result.
        temp = this.XmlUrlPropMatcher.MatchCompound(TdNamespaceXML.XmlUrl);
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

      if (compound is TdNamespaceXML)
      {
        var TdNamespaceXML = (TdNamespaceXML) compound;
               
        // Results are yielded one at a time as the sub-matcher produces them. A node of another
        // type gives an empty sequence.
        foreach (var tmpBs_XmlUrl in this.XmlUrlPropMatcher.MultiMatchCompound(TdNamespaceXML.XmlUrl, accuBs, ctxt))
        {
          accuBs = tmpBs_XmlUrl;
          yield return accuBs;
        }
      }
    }

    public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
    {
      // With a child pattern U, this writes (TdNamespaceXML _: ((@`_.XmlUrl` :U))).
      builder.Append("(");

      builder.Append("TdNamespaceXML _");
      builder.Append(": (");

  builder.Append("(");
  builder.Append("@`_.XmlUrl` :");
  this.XmlUrlPropMatcher.GenerateMatchinePattern(builder);
  builder.Append(")");


      builder.Append(")");

      builder.Append(")");
    }
  }
}
