/*
 * Matches three table-type node kinds, anchored, element-of and named, with one matcher class for
 * each. Every class tests the node's runtime type and then hands one required property to a single
 * child matcher given at construction. Match returns the child's result on failure and the
 * combined success otherwise. MultiMatchCompound yields each binding set the child produces, and
 * GenerateMatchinePattern wraps the child's pattern text in a type test.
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
    /// <summary>
    /// Accepts only Db2TableTypeAnchored nodes and checks their AnchoredType property.
    /// </summary>
    public class Db2TableTypeAnchoredMatcher : BaseTypeMatcher
    {
      private IMatcher AnchoredTypePropMatcher;

      public Db2TableTypeAnchoredMatcher(IMatcher AnchoredTypePropMatcher) {
        this.AnchoredTypePropMatcher = AnchoredTypePropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        if (compound is Db2TableTypeAnchored Db2TableType)
        {
          IMatchResult result = new MatchResult(true);
          IMatchResult temp;
          // On failure the child's own result is returned as it is, not a fresh failure.
          temp = this.AnchoredTypePropMatcher.MatchCompound(Db2TableType.AnchoredType);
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
        if (compound is Db2TableTypeAnchored Db2TableType)
        {
          // Yields once for each binding set the child matcher yields for AnchoredType, starting
          // from currBs. A node of another type yields nothing.
          foreach (IMatchResult t0 in this.AnchoredTypePropMatcher.MultiMatchCompound(Db2TableType.AnchoredType, result, ctxt))
          {
            result = t0;
            yield return result;
          }
        }
      }

      /// <summary>
      /// Writes (Db2TableTypeAnchored _: ((@`_.AnchoredType` :…))), and the child matcher fills in
      /// the inner part.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("Db2TableTypeAnchored _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.AnchoredType` :");
        this.AnchoredTypePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    /// <summary>
    /// Has the same shape as the anchored matcher, but applies to Db2TableTypeElementOf and its
    /// ElementOf property.
    /// </summary>
    public class Db2TableTypeElementOfMatcher : BaseTypeMatcher
    {
      private IMatcher ElementOfPropMatcher;

      public Db2TableTypeElementOfMatcher(IMatcher ElementOfPropMatcher) {
        this.ElementOfPropMatcher = ElementOfPropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        if (compound is Db2TableTypeElementOf Db2TableType)
        {
          IMatchResult result = new MatchResult(true);
          IMatchResult temp;
          // On failure the child's result is returned directly; on success it is merged into the
          // running result.
          temp = this.ElementOfPropMatcher.MatchCompound(Db2TableType.ElementOf);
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
        if (compound is Db2TableTypeElementOf Db2TableType)
        {
          // If the child yields no binding sets for ElementOf, this sequence is empty too.
          foreach (IMatchResult t0 in this.ElementOfPropMatcher.MultiMatchCompound(Db2TableType.ElementOf, result, ctxt))
          {
            result = t0;
            yield return result;
          }
        }
      }

      /// <summary>
      /// Writes (Db2TableTypeElementOf _: ((@`_.ElementOf` :…))).
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("Db2TableTypeElementOf _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.ElementOf` :");
        this.ElementOfPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    /// <summary>
    /// Has the same shape again, applied to Db2TableTypeName and its Name property.
    /// </summary>
    public class Db2TableTypeNameMatcher : BaseTypeMatcher
    {
      private IMatcher NamePropMatcher;

      public Db2TableTypeNameMatcher(IMatcher NamePropMatcher) {
        this.NamePropMatcher = NamePropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        if (compound is Db2TableTypeName Db2TableType)
        {
          IMatchResult result = new MatchResult(true);
          IMatchResult temp;
          // Name is the only property tested, so the child's result decides the whole match.
          temp = this.NamePropMatcher.MatchCompound(Db2TableType.Name);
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
        if (compound is Db2TableTypeName Db2TableType)
        {
          // Passes currBs to the child and yields each binding set it produces, unchanged.
          foreach (IMatchResult t0 in this.NamePropMatcher.MultiMatchCompound(Db2TableType.Name, result, ctxt))
          {
            result = t0;
            yield return result;
          }
        }
      }

      /// <summary>
      /// Writes (Db2TableTypeName _: ((@`_.Name` :…))).
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("Db2TableTypeName _");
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
}
