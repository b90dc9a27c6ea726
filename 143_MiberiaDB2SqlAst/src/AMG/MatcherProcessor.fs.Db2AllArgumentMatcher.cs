/*
 * Accepts an AST node by its type alone: a Db2AllArgument matches and any other node fails. Match
 * returns a fresh success, MultiMatchCompound passes the incoming bindings on unchanged, and the
 * written pattern is a bare type test.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

#nullable enable

namespace Miberia.DB2.Sql.Ast.AMG
{
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {
    public class Db2AllArgumentMatcher : BaseTypeMatcher
    {
      public Db2AllArgumentMatcher() {
      }

      public override IMatchResult Match(ICompound compound)
      {
        if (compound is Db2AllArgument Db2AllArgument)
        { return new MatchResult(true); }
        else
        { return MatchResult.Fail; }
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult result = currBs;
        // No properties are checked, so currBs is yielded once as it is. A node of another type
        // yields nothing.
        if (compound is Db2AllArgument Db2AllArgument)
        { yield return result; }
        else
        { yield break; }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("Db2AllArgument _");
        builder.Append(")");
      }
    }
  }
}
