/*
 * Matches a Db2TypeDeclaration by its TypeName and then its DataType, each through a child matcher
 * passed to the constructor. Match stops at the first failing child. MultiMatchCompound nests the
 * two so that DataType matching starts from the bindings TypeName produced.
 * GenerateMatchinePattern writes both tests joined by &.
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
    public class Db2TypeDeclarationMatcher : BaseTypeMatcher
    {
      private IMatcher TypeNamePropMatcher;

      private IMatcher DataTypePropMatcher;

      public Db2TypeDeclarationMatcher(IMatcher TypeNamePropMatcher, IMatcher DataTypePropMatcher) {
        this.TypeNamePropMatcher = TypeNamePropMatcher;
        this.DataTypePropMatcher = DataTypePropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        if (compound is Db2TypeDeclaration Db2TypeDeclaration)
        {
          IMatchResult result = new MatchResult(true);
          IMatchResult temp;
          // TypeName is tested first; a failure here returns before DataType is looked at.
          temp = this.TypeNamePropMatcher.MatchCompound(Db2TypeDeclaration.TypeName);
          if (!temp.Success)
          { return temp; }
          result = result.Combine(temp);
          // DataType is reached only when TypeName succeeded, and its success is merged into the
          // running result with Combine.
          temp = this.DataTypePropMatcher.MatchCompound(Db2TypeDeclaration.DataType);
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
        if (compound is Db2TypeDeclaration Db2TypeDeclaration)
        {
          // Results multiply: if TypeName yields 2 binding sets and DataType yields 2 for each, 4
          // results are yielded. If either stage yields nothing, no results come out.
          foreach (IMatchResult t0 in this.TypeNamePropMatcher.MultiMatchCompound(Db2TypeDeclaration.TypeName, result, ctxt))
          {
            result = t0;
            foreach (IMatchResult t1 in this.DataTypePropMatcher.MultiMatchCompound(Db2TypeDeclaration.DataType, result, ctxt))
            {
              result = t1;
              yield return result;
            }
          }
        }
      }

      /// <summary>
      /// Writes (Db2TypeDeclaration _: ((@`_.TypeName` :…)&amp;(@`_.DataType` :…))), and each child
      /// matcher fills in its own part.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("Db2TypeDeclaration _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.TypeName` :");
        this.TypeNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.DataType` :");
        this.DataTypePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
  }
}
