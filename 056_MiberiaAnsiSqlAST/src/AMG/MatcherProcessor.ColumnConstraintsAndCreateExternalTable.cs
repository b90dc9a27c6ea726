/*
 * Matches SQL column-constraint and CREATE EXTERNAL TABLE syntax-tree nodes against patterns built
 * from per-property child matchers, and writes those patterns out as text. Each matcher first
 * checks the node's runtime type, then visits its properties in a fixed order. Match returns one
 * combined result and stops at the first failing property. MultiMatchCompound threads a running
 * result through nested loops and yields every combination the child matchers accept. Optional
 * properties go through an OptionMatcher whose Specified flag must agree with whether the node
 * actually holds a value, and GenerateMatchinePattern writes the same property order as &-joined
 * @`_.Prop` groups inside a typed group.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
namespace Miberia.AnsiSql.AST.AMG
{
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {
    public partial class SqlConstraintNameDefinitionMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Yields one result per binding the name matcher produces for the Name property, each one
      /// extending currBs. A node of any other type yields an empty sequence, which is how the
      /// multi-match form reports failure, rather than a failure value.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult cbs = currBs;
        if (compound is SqlConstraintNameDefinition)
        {
          SqlConstraintNameDefinition _SqlConstraintNameDefinition = (SqlConstraintNameDefinition)compound;
          foreach (IMatchResult x in NamePropMatcher.MultiMatchCompound(_SqlConstraintNameDefinition.Name, cbs, ctxt))
          {
            cbs = x;
            yield return cbs;
          }
        }
      }
      /// <summary>
      /// Writes "(SqlConstraintNameDefinition _: ((@`_.Name` :", then the name matcher's own
      /// pattern, then ")))". The three closing parentheses balance the leading "(", the "(" after
      /// the colon and the property group, so the output stays balanced as long as the nested
      /// pattern is.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        _ = builder.Append("SqlConstraintNameDefinition _");
        _ = builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Name` :");
        NamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches a default column constraint by an optional name definition and then a required
    /// default clause.
    /// </summary>
    public class SqlDefaultColumnConstraintMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Matcher for the optional NameDefinition property; its Specified flag states whether the
      /// pattern expects the node to carry a name at all.
      /// </summary>
      OptionMatcher NameDefinitionPropMatcher;
      /// <summary>
      /// Applied with no presence check, so DefaultClause is treated as a property every matched
      /// node has.
      /// </summary>
      IMatcher DefaultClausePropMatcher;
      public SqlDefaultColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, IMatcher DefaultClausePropMatcher)
      {
        this.NameDefinitionPropMatcher = NameDefinitionPropMatcher;
        this.DefaultClausePropMatcher = DefaultClausePropMatcher;
      }
      /// <summary>
      /// Starts from a fresh success and combines each property's result onto it in order. The
      /// first failing property's own result is returned unchanged, so the caller sees that child's
      /// failure. A node of another type returns MatchResult.Fail.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult rbs;
        if (compound is SqlDefaultColumnConstraint)
        {
          IMatchResult cbs;
          SqlDefaultColumnConstraint _SqlDefaultColumnConstraint = (SqlDefaultColumnConstraint)compound;
          rbs = new MatchResult(true);
          // Optional-property rule: if both the node value and the pattern are present, the inner
          // matcher decides; if both are absent, the step succeeds. Any mismatch fails outright
          // without consulting the inner matcher, for example a named constraint against a pattern
          // with no name.
          if (_SqlDefaultColumnConstraint.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified)
          {
            cbs = NameDefinitionPropMatcher.Matcher.MatchCompound(_SqlDefaultColumnConstraint.NameDefinition.Value);
          }
          else if (!_SqlDefaultColumnConstraint.NameDefinition.HasValue && !NameDefinitionPropMatcher.Specified)
          {
            cbs = new MatchResult(true);
          }
          else
          {
            return MatchResult.Fail;
          }
          if (!cbs.Success)
          {
            return cbs;
          }
          rbs = rbs.Combine(cbs);
          // Reached only after the name step has succeeded, so the default clause is never
          // examined for a node that has already failed.
          cbs = DefaultClausePropMatcher.MatchCompound(_SqlDefaultColumnConstraint.DefaultClause);
          if (!cbs.Success)
          {
            return cbs;
          }
          rbs = rbs.Combine(cbs);
        }
        else
        {
          return MatchResult.Fail;
        }
        return rbs;
      }
      /// <summary>
      /// Enumerates lazily. For every binding produced for the name, or for currBs alone when
      /// neither side has a name, it runs the default-clause matcher from that binding and yields
      /// each result. For example, two name bindings with three clause bindings each give up to six
      /// results, ordered by name first.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult cbs = currBs;
        if (compound is SqlDefaultColumnConstraint)
        {
          SqlDefaultColumnConstraint _SqlDefaultColumnConstraint = (SqlDefaultColumnConstraint)compound;
          IEnumerable<IMatchResult> rbsStream;
          if (_SqlDefaultColumnConstraint.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified)
          {
            rbsStream = NameDefinitionPropMatcher.Matcher.MultiMatchCompound(_SqlDefaultColumnConstraint.NameDefinition.Value, cbs, ctxt);
          }
          else if (!_SqlDefaultColumnConstraint.NameDefinition.HasValue && !NameDefinitionPropMatcher.Specified)
          {
            // With no name on either side, the incoming result becomes the only starting binding,
            // so the default clause is still matched from currBs.
            rbsStream = MatchResult.SingleElementSequence(cbs);
          }
          else
          {
            // Ends the enumeration with no results, the multi-match counterpart of
            // MatchResult.Fail.
            yield break;
          }
          foreach (IMatchResult item in rbsStream)
          {
            // Reassigned for each candidate so the clause matcher extends this candidate's
            // bindings and not those of the previously yielded result.
            cbs = item;
            foreach (IMatchResult item1 in DefaultClausePropMatcher.MultiMatchCompound(_SqlDefaultColumnConstraint.DefaultClause, cbs, ctxt))
            {
              cbs = item1;
              yield return cbs;
            }
          }
        }
      }
      /// <summary>
      /// Joins the two property groups with &amp;, producing "(SqlDefaultColumnConstraint _:
      /// ((@`_.NameDefinition` :…)&amp;(@`_.DefaultClause` :…)))". The OptionMatcher is asked for
      /// its text even when it is unspecified, so it decides how an absent option is rendered.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        _ = builder.Append("SqlDefaultColumnConstraint _");
        _ = builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.NameDefinition` :");
        NameDefinitionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.DefaultClause` :");
        DefaultClausePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches an identity column option whose only property, Expr, is optional.
    /// </summary>
    public class SqlIdentityColumnOptionMatcher : BaseTypeMatcher
    {
      OptionMatcher ExprPropMatcher;
      public SqlIdentityColumnOptionMatcher(OptionMatcher ExprPropMatcher)
      {
        this.ExprPropMatcher = ExprPropMatcher;
      }
      /// <summary>
      /// Follows the same optional-property rule as the default constraint, with Expr as its single
      /// step. A successful inner result is combined onto a fresh success instead of being returned
      /// directly.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult rbs;
        if (compound is SqlIdentityColumnOption)
        {
          IMatchResult cbs;
          SqlIdentityColumnOption _SqlIdentityColumnOption = (SqlIdentityColumnOption)compound;
          rbs = new MatchResult(true);
          // Both present delegates to the Expr matcher. Both absent succeeds, and a presence
          // mismatch fails.
          if (_SqlIdentityColumnOption.Expr.HasValue && ExprPropMatcher.Specified)
          {
            cbs = ExprPropMatcher.Matcher.MatchCompound(_SqlIdentityColumnOption.Expr.Value);
          }
          else if (!_SqlIdentityColumnOption.Expr.HasValue && !ExprPropMatcher.Specified)
          {
            cbs = new MatchResult(true);
          }
          else
          {
            return MatchResult.Fail;
          }
          if (!cbs.Success)
          {
            return cbs;
          }
          rbs = rbs.Combine(cbs);
        }
        else
        {
          return MatchResult.Fail;
        }
        return rbs;
      }
      /// <summary>
      /// Yields each binding from the Expr matcher, or currBs alone when neither the node nor the
      /// pattern has an Expr. A presence mismatch yields nothing.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult cbs = currBs;
        if (compound is SqlIdentityColumnOption)
        {
          SqlIdentityColumnOption _SqlIdentityColumnOption = (SqlIdentityColumnOption)compound;
          IEnumerable<IMatchResult> rbsStream;
          if (_SqlIdentityColumnOption.Expr.HasValue && ExprPropMatcher.Specified)
          {
            rbsStream = ExprPropMatcher.Matcher.MultiMatchCompound(_SqlIdentityColumnOption.Expr.Value, cbs, ctxt);
          }
          else if (!_SqlIdentityColumnOption.Expr.HasValue && !ExprPropMatcher.Specified)
          {
            rbsStream = MatchResult.SingleElementSequence(cbs);
          }
          else
          {
            yield break;
          }
          foreach (IMatchResult item in rbsStream)
          {
            cbs = item;
            yield return cbs;
          }
        }
      }
      /// <summary>
      /// Produces "(SqlIdentityColumnOption _: ((@`_.Expr` :" followed by the option's pattern and
      /// ")))". This is a single group with no &amp; because there is only one property.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        _ = builder.Append("SqlIdentityColumnOption _");
        _ = builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Expr` :");
        ExprPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches a NULL column constraint through two optional properties, the name definition and
    /// Not, each checked with the both-present or both-absent rule.
    /// </summary>
    public class SqlNullColumnConstraintMatcher : BaseTypeMatcher
    {
      OptionMatcher NameDefinitionPropMatcher;
      /// <summary>
      /// A node with Not set matches only when this option is specified, and a node without Not
      /// matches only when it is unspecified.
      /// </summary>
      OptionMatcher NotPropMatcher;
      public SqlNullColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, OptionMatcher NotPropMatcher)
      {
        this.NameDefinitionPropMatcher = NameDefinitionPropMatcher;
        this.NotPropMatcher = NotPropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult rbs;
        if (compound is SqlNullColumnConstraint)
        {
          IMatchResult cbs;
          SqlNullColumnConstraint _SqlNullColumnConstraint = (SqlNullColumnConstraint)compound;
          rbs = new MatchResult(true);
          if (_SqlNullColumnConstraint.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified)
          {
            cbs = NameDefinitionPropMatcher.Matcher.MatchCompound(_SqlNullColumnConstraint.NameDefinition.Value);
          }
          else if (!_SqlNullColumnConstraint.NameDefinition.HasValue && !NameDefinitionPropMatcher.Specified)
          {
            cbs = new MatchResult(true);
          }
          else
          {
            return MatchResult.Fail;
          }
          if (!cbs.Success)
          {
            return cbs;
          }
          rbs = rbs.Combine(cbs);
          // Checked only after the name step has succeeded. For example, a node that has a name
          // but no Not, against a pattern specifying both, passes the first check and returns
          // MatchResult.Fail here.
          if (_SqlNullColumnConstraint.Not.HasValue && NotPropMatcher.Specified)
          {
            cbs = NotPropMatcher.Matcher.MatchCompound(_SqlNullColumnConstraint.Not.Value);
          }
          else if (!_SqlNullColumnConstraint.Not.HasValue && !NotPropMatcher.Specified)
          {
            cbs = new MatchResult(true);
          }
          else
          {
            return MatchResult.Fail;
          }
          if (!cbs.Success)
          {
            return cbs;
          }
          rbs = rbs.Combine(cbs);
        }
        else
        {
          return MatchResult.Fail;
        }
        return rbs;
      }
      /// <summary>
      /// Nests the Not step inside the loop over name bindings, so each name binding is extended by
      /// each Not binding, or passed through unchanged when Not is absent on both sides.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult cbs = currBs;
        if (compound is SqlNullColumnConstraint)
        {
          SqlNullColumnConstraint _SqlNullColumnConstraint = (SqlNullColumnConstraint)compound;
          IEnumerable<IMatchResult> rbsStream;
          if (_SqlNullColumnConstraint.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified)
          {
            rbsStream = NameDefinitionPropMatcher.Matcher.MultiMatchCompound(_SqlNullColumnConstraint.NameDefinition.Value, cbs, ctxt);
          }
          else if (!_SqlNullColumnConstraint.NameDefinition.HasValue && !NameDefinitionPropMatcher.Specified)
          {
            rbsStream = MatchResult.SingleElementSequence(cbs);
          }
          else
          {
            yield break;
          }
          foreach (IMatchResult item in rbsStream)
          {
            cbs = item;
            IEnumerable<IMatchResult> item1;
            // The presence test for Not depends only on the node and the pattern, not on item. A
            // mismatch therefore ends the whole enumeration at the first name candidate, and if
            // the name step yields nothing this test is never reached.
            if (_SqlNullColumnConstraint.Not.HasValue && NotPropMatcher.Specified)
            {
              item1 = NotPropMatcher.Matcher.MultiMatchCompound(_SqlNullColumnConstraint.Not.Value, cbs, ctxt);
            }
            else if (!_SqlNullColumnConstraint.Not.HasValue && !NotPropMatcher.Specified)
            {
              item1 = MatchResult.SingleElementSequence(cbs);
            }
            else
            {
              yield break;
            }
            foreach (IMatchResult item2 in item1)
            {
              cbs = item2;
              yield return cbs;
            }
          }
        }
      }
      /// <summary>
      /// Two optional groups joined by &amp;: "(SqlNullColumnConstraint _: ((@`_.NameDefinition`
      /// :…)&amp;(@`_.Not` :…)))".
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        _ = builder.Append("SqlNullColumnConstraint _");
        _ = builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.NameDefinition` :");
        NameDefinitionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Not` :");
        NotPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches a REFERENCES column constraint by an optional name definition and then a required
    /// references specification.
    /// </summary>
    public class SqlReferencesColumnConstraintMatcher : BaseTypeMatcher
    {
      OptionMatcher NameDefinitionPropMatcher;
      /// <summary>
      /// Used with no presence check, so ReferencesSpecification is matched on every node of this
      /// type.
      /// </summary>
      IMatcher ReferencesSpecificationPropMatcher;
      public SqlReferencesColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, IMatcher ReferencesSpecificationPropMatcher)
      {
        this.NameDefinitionPropMatcher = NameDefinitionPropMatcher;
        this.ReferencesSpecificationPropMatcher = ReferencesSpecificationPropMatcher;
      }
      /// <summary>
      /// Uses the same two-step shape as the default constraint: the optional name first, then the
      /// required specification. Each step returns at the first failure.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult rbs;
        if (compound is SqlReferencesColumnConstraint)
        {
          IMatchResult cbs;
          SqlReferencesColumnConstraint _SqlReferencesColumnConstraint = (SqlReferencesColumnConstraint)compound;
          rbs = new MatchResult(true);
          if (_SqlReferencesColumnConstraint.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified)
          {
            cbs = NameDefinitionPropMatcher.Matcher.MatchCompound(_SqlReferencesColumnConstraint.NameDefinition.Value);
          }
          else if (!_SqlReferencesColumnConstraint.NameDefinition.HasValue && !NameDefinitionPropMatcher.Specified)
          {
            cbs = new MatchResult(true);
          }
          else
          {
            return MatchResult.Fail;
          }
          if (!cbs.Success)
          {
            return cbs;
          }
          rbs = rbs.Combine(cbs);
          // Runs only when the name step succeeded. Its failure result is passed back to the
          // caller as-is.
          cbs = ReferencesSpecificationPropMatcher.MatchCompound(_SqlReferencesColumnConstraint.ReferencesSpecification);
          if (!cbs.Success)
          {
            return cbs;
          }
          rbs = rbs.Combine(cbs);
        }
        else
        {
          return MatchResult.Fail;
        }
        return rbs;
      }
      /// <summary>
      /// For each name binding, or currBs alone when the name is absent on both sides, this yields
      /// every binding the specification matcher extends it to. A name presence mismatch yields
      /// nothing.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult cbs = currBs;
        if (compound is SqlReferencesColumnConstraint)
        {
          SqlReferencesColumnConstraint _SqlReferencesColumnConstraint = (SqlReferencesColumnConstraint)compound;
          IEnumerable<IMatchResult> rbsStream;
          if (_SqlReferencesColumnConstraint.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified)
          {
            rbsStream = NameDefinitionPropMatcher.Matcher.MultiMatchCompound(_SqlReferencesColumnConstraint.NameDefinition.Value, cbs, ctxt);
          }
          else if (!_SqlReferencesColumnConstraint.NameDefinition.HasValue && !NameDefinitionPropMatcher.Specified)
          {
            rbsStream = MatchResult.SingleElementSequence(cbs);
          }
          else
          {
            yield break;
          }
          foreach (IMatchResult item in rbsStream)
          {
            cbs = item;
            foreach (IMatchResult item1 in ReferencesSpecificationPropMatcher.MultiMatchCompound(_SqlReferencesColumnConstraint.ReferencesSpecification, cbs, ctxt))
            {
              cbs = item1;
              yield return cbs;
            }
          }
        }
      }
      /// <summary>
      /// Writes the NameDefinition and ReferencesSpecification groups joined by &amp;, inside the
      /// typed "(SqlReferencesColumnConstraint _: (…))" wrapper.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        _ = builder.Append("SqlReferencesColumnConstraint _");
        _ = builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.NameDefinition` :");
        NameDefinitionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.ReferencesSpecification` :");
        ReferencesSpecificationPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches a UNIQUE column constraint by an optional name definition and then a required Unique
    /// property.
    /// </summary>
    public class SqlUniqueColumnConstraintMatcher : BaseTypeMatcher
    {
      OptionMatcher NameDefinitionPropMatcher;
      /// <summary>
      /// Applied to Unique with no presence check, so that property is matched on every node of
      /// this type.
      /// </summary>
      IMatcher UniquePropMatcher;
      public SqlUniqueColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, IMatcher UniquePropMatcher)
      {
        this.NameDefinitionPropMatcher = NameDefinitionPropMatcher;
        this.UniquePropMatcher = UniquePropMatcher;
      }
      /// <summary>
      /// Follows the name-then-property order of the other constraint matchers. The first failing
      /// step's result is returned unchanged, and a node of another type returns MatchResult.Fail.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult rbs;
        if (compound is SqlUniqueColumnConstraint)
        {
          IMatchResult cbs;
          SqlUniqueColumnConstraint _SqlUniqueColumnConstraint = (SqlUniqueColumnConstraint)compound;
          rbs = new MatchResult(true);
          if (_SqlUniqueColumnConstraint.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified)
          {
            cbs = NameDefinitionPropMatcher.Matcher.MatchCompound(_SqlUniqueColumnConstraint.NameDefinition.Value);
          }
          else if (!_SqlUniqueColumnConstraint.NameDefinition.HasValue && !NameDefinitionPropMatcher.Specified)
          {
            cbs = new MatchResult(true);
          }
          else
          {
            return MatchResult.Fail;
          }
          if (!cbs.Success)
          {
            return cbs;
          }
          rbs = rbs.Combine(cbs);
          cbs = UniquePropMatcher.MatchCompound(_SqlUniqueColumnConstraint.Unique);
          if (!cbs.Success)
          {
            return cbs;
          }
          rbs = rbs.Combine(cbs);
        }
        else
        {
          return MatchResult.Fail;
        }
        return rbs;
      }
      /// <summary>
      /// Threads cbs through the name step and then the Unique step, yielding each combined
      /// binding. It yields nothing when the type or the name presence does not match.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult cbs = currBs;
        if (compound is SqlUniqueColumnConstraint)
        {
          SqlUniqueColumnConstraint _SqlUniqueColumnConstraint = (SqlUniqueColumnConstraint)compound;
          IEnumerable<IMatchResult> rbsStream;
          if (_SqlUniqueColumnConstraint.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified)
          {
            rbsStream = NameDefinitionPropMatcher.Matcher.MultiMatchCompound(_SqlUniqueColumnConstraint.NameDefinition.Value, cbs, ctxt);
          }
          else if (!_SqlUniqueColumnConstraint.NameDefinition.HasValue && !NameDefinitionPropMatcher.Specified)
          {
            rbsStream = MatchResult.SingleElementSequence(cbs);
          }
          else
          {
            yield break;
          }
          foreach (IMatchResult item in rbsStream)
          {
            cbs = item;
            foreach (IMatchResult item1 in UniquePropMatcher.MultiMatchCompound(_SqlUniqueColumnConstraint.Unique, cbs, ctxt))
            {
              cbs = item1;
              yield return cbs;
            }
          }
        }
      }
      /// <summary>
      /// Writes the NameDefinition and Unique groups joined by &amp;, inside
      /// "(SqlUniqueColumnConstraint _: (…))".
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        _ = builder.Append("SqlUniqueColumnConstraint _");
        _ = builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.NameDefinition` :");
        NameDefinitionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Unique` :");
        UniquePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches a CREATE EXTERNAL TABLE node across five properties: a required table start and
    /// table name, a property sequence, an optional contents source and an option sequence.
    /// </summary>
    public class SqlCreateExternalTableMatcher : BaseTypeMatcher
    {
      IMatcher TableStartPropMatcher;
      IMatcher TableNamePropMatcher;
      /// <summary>
      /// Sequence matcher for the table's property list. Unlike the single-node matchers, it
      /// receives a start index together with the list.
      /// </summary>
      ISeqMatcher<ISqlCreateTableProperty> PropertiesOptionsPropMatcher;
      OptionMatcher TableContentsSourcePropMatcher;
      /// <summary>
      /// Sequence matcher for the trailing option list. It is called the same way as
      /// PropertiesOptionsPropMatcher, with a start index of 0.
      /// </summary>
      ISeqMatcher<ISqlCreateTableOption> CreateTableOptionsPropMatcher;
      public SqlCreateExternalTableMatcher(IMatcher TableStartPropMatcher, IMatcher TableNamePropMatcher, ISeqMatcher<ISqlCreateTableProperty> PropertiesOptionsPropMatcher, OptionMatcher TableContentsSourcePropMatcher, ISeqMatcher<ISqlCreateTableOption> CreateTableOptionsPropMatcher)
      {
        this.TableStartPropMatcher = TableStartPropMatcher;
        this.TableNamePropMatcher = TableNamePropMatcher;
        this.PropertiesOptionsPropMatcher = PropertiesOptionsPropMatcher;
        this.TableContentsSourcePropMatcher = TableContentsSourcePropMatcher;
        this.CreateTableOptionsPropMatcher = CreateTableOptionsPropMatcher;
      }
      /// <summary>
      /// Checks properties in the order TableStart, TableName, PropertiesOptions,
      /// TableContentsSource, CreateTableOptions and returns at the first failure. Later properties
      /// are never inspected once an earlier one fails.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult rbs;
        if (compound is SqlCreateExternalTable)
        {
          IMatchResult cbs;
          SqlCreateExternalTable _SqlCreateExternalTable = (SqlCreateExternalTable)compound;
          rbs = new MatchResult(true);
          cbs = TableStartPropMatcher.MatchCompound(_SqlCreateExternalTable.TableStart);
          if (!cbs.Success)
          {
            return cbs;
          }
          rbs = rbs.Combine(cbs);
          cbs = TableNamePropMatcher.MatchCompound(_SqlCreateExternalTable.TableName);
          if (!cbs.Success)
          {
            return cbs;
          }
          rbs = rbs.Combine(cbs);
          // Matching starts at index 0, so the whole PropertiesOptions list goes to the sequence
          // matcher, and its result is combined like any single-node result.
          cbs = PropertiesOptionsPropMatcher.Match(0, _SqlCreateExternalTable.PropertiesOptions);
          if (!cbs.Success)
          {
            return cbs;
          }
          rbs = rbs.Combine(cbs);
          // TableContentsSource is the only optional property here. Presence on the node must
          // agree with Specified, or the match fails before CreateTableOptions is looked at.
          if (_SqlCreateExternalTable.TableContentsSource.HasValue && TableContentsSourcePropMatcher.Specified)
          {
            cbs = TableContentsSourcePropMatcher.Matcher.MatchCompound(_SqlCreateExternalTable.TableContentsSource.Value);
          }
          else if (!_SqlCreateExternalTable.TableContentsSource.HasValue && !TableContentsSourcePropMatcher.Specified)
          {
            cbs = new MatchResult(true);
          }
          else
          {
            return MatchResult.Fail;
          }
          if (!cbs.Success)
          {
            return cbs;
          }
          rbs = rbs.Combine(cbs);
          // The last step, also started from index 0. On success, rbs holds the combination of all
          // five property results.
          cbs = CreateTableOptionsPropMatcher.Match(0, _SqlCreateExternalTable.CreateTableOptions);
          if (!cbs.Success)
          {
            return cbs;
          }
          rbs = rbs.Combine(cbs);
        }
        else
        {
          return MatchResult.Fail;
        }
        return rbs;
      }
      /// <summary>
      /// Five nested loops, one per property, each starting from the binding produced by the level
      /// above. The yielded results are every combination the child matchers allow, in depth-first
      /// order with CreateTableOptions varying fastest. If any level yields nothing for a
      /// candidate, the levels below it are not entered for that candidate.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult cbs = currBs;
        if (compound is SqlCreateExternalTable)
        {
          SqlCreateExternalTable _SqlCreateExternalTable = (SqlCreateExternalTable)compound;
          foreach (IMatchResult item in TableStartPropMatcher.MultiMatchCompound(_SqlCreateExternalTable.TableStart, cbs, ctxt))
          {
            cbs = item;
            foreach (IMatchResult item1 in TableNamePropMatcher.MultiMatchCompound(_SqlCreateExternalTable.TableName, cbs, ctxt))
            {
              cbs = item1;
              foreach (IMatchResult item2 in PropertiesOptionsPropMatcher.MultiMatch(0, _SqlCreateExternalTable.PropertiesOptions, cbs, ctxt))
              {
                cbs = item2;
                IEnumerable<IMatchResult> item3;
                // Evaluated once for each PropertiesOptions binding. The test does not change
                // between iterations, so a presence mismatch ends the entire enumeration,
                // including any remaining TableStart and TableName candidates.
                if (_SqlCreateExternalTable.TableContentsSource.HasValue && TableContentsSourcePropMatcher.Specified)
                {
                  item3 = TableContentsSourcePropMatcher.Matcher.MultiMatchCompound(_SqlCreateExternalTable.TableContentsSource.Value, cbs, ctxt);
                }
                else if (!_SqlCreateExternalTable.TableContentsSource.HasValue && !TableContentsSourcePropMatcher.Specified)
                {
                  // When neither side has a contents source, the current binding passes straight
                  // through, so CreateTableOptions is still matched from it.
                  item3 = MatchResult.SingleElementSequence(cbs);
                }
                else
                {
                  yield break;
                }
                foreach (IMatchResult item4 in item3)
                {
                  cbs = item4;
                  // Begins at index 0 of CreateTableOptions for every upstream binding, so each
                  // combination re-matches the whole option list.
                  foreach (IMatchResult item5 in CreateTableOptionsPropMatcher.MultiMatch(0, _SqlCreateExternalTable.CreateTableOptions, cbs, ctxt))
                  {
                    cbs = item5;
                    yield return cbs;
                  }
                }
              }
            }
          }
        }
      }
      /// <summary>
      /// Writes five property groups joined by four &amp; separators inside
      /// "(SqlCreateExternalTable _: (…))". The order matches the order used by Match and
      /// MultiMatchCompound.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        _ = builder.Append("SqlCreateExternalTable _");
        _ = builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.TableStart` :");
        TableStartPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.TableName` :");
        TableNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.PropertiesOptions` :");
        PropertiesOptionsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.TableContentsSource` :");
        TableContentsSourcePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.CreateTableOptions` :");
        CreateTableOptionsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    public partial class SqlCreateExternalTableStartMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// OrReplace, TableScope and IfNotExists are each held as an OptionMatcher, so each carries
      /// its own Specified flag.
      /// </summary>
      OptionMatcher OrReplacePropMatcher;
      OptionMatcher TableScopePropMatcher;
      OptionMatcher IfNotExistsPropMatcher;
      /// <summary>
      /// The three option matchers are stored by position in the order OrReplace, TableScope,
      /// IfNotExists. Callers must pass them in that order, because swapping arguments swaps which
      /// property each option applies to.
      /// </summary>
      public SqlCreateExternalTableStartMatcher(OptionMatcher OrReplacePropMatcher, OptionMatcher TableScopePropMatcher, OptionMatcher IfNotExistsPropMatcher)
      {
        this.OrReplacePropMatcher = OrReplacePropMatcher;
        this.TableScopePropMatcher = TableScopePropMatcher;
        this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
      }
    }
  }
}
