/*
 * Matchers for several Vt SQL AST node kinds. Each one tests a node's type and then its properties
 * against sub-matchers handed to its constructor. Match returns one combined result and stops at
 * the first failing property. MultiMatchCompound lazily yields every binding state reachable by
 * threading the incoming state through the property matchers in declaration order.
 * GenerateMatchinePattern writes a textual pattern with the same shape. Optional properties are
 * paired with OptionMatcher values that agree only when node value and matcher are both present or
 * both absent, and sequence properties go to sequence matchers starting at index 0.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Text;

namespace Miberia.Vt.Sql.Ast.AMG
{
   public abstract partial class MatcherProcessor : BaseMatcherProcessor
   {
      #region Basic Matchers
      #region Definition of VtSetUsingClauseMatcher
      public partial class VtSetUsingClauseMatcher : BaseTypeMatcher
      {
        /// <summary>
        /// Writes the pattern for a VtSetUsingClause node with its single Expr property: if
        /// ExprPropMatcher writes P, the builder receives "(VtSetUsingClause _: ((@`_.Expr` :P)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
           builder.Append(@"(");
           builder.Append(@"VtSetUsingClause _");
           builder.Append(@": (");
           builder.Append(@"(");
           // The "@`_.Expr` :" prefix ties the sub-pattern written next to the Expr property of
           // the node named _, so the sub-matcher must append directly after it.
           builder.Append(@"@`_.Expr` :");
           this.ExprPropMatcher.GenerateMatchinePattern(builder);
           builder.Append(@")");
           builder.Append(@")");
           builder.Append(@")");
        }
      } // End class VtSetUsingClauseMatcher
      #endregion // Definition of VtSetUsingClauseMatcher
      #region Definition of VtSetUsingColumnConstraintMatcher
      /// <summary>
      /// Matches a VtSetUsingColumnConstraint node: an optional NameDefinition checked through an
      /// OptionMatcher, then a required UsingClause compound.
      /// </summary>
      public class VtSetUsingColumnConstraintMatcher : BaseTypeMatcher
      {
        /// <summary>
        /// Specified says whether a NameDefinition is expected; its inner Matcher is called only
        /// when both this flag and the node's value are present.
        /// </summary>
        private OptionMatcher NameDefinitionPropMatcher;
        /// <summary>
        /// Applied to every constraint's UsingClause, with no presence check before the call.
        /// </summary>
        private IMatcher UsingClausePropMatcher;

        /// <summary>
        /// Stores both property matchers as given, without validation; the same instances serve
        /// Match, MultiMatchCompound and GenerateMatchinePattern.
        /// </summary>
        public VtSetUsingColumnConstraintMatcher
          (OptionMatcher NameDefinitionPropMatcher, IMatcher UsingClausePropMatcher)
          : base()
        {
          this.NameDefinitionPropMatcher = NameDefinitionPropMatcher;
          this.UsingClausePropMatcher = UsingClausePropMatcher;
        }

        /// <summary>
        /// A node that is not a VtSetUsingColumnConstraint gets MatchResult.Fail. Otherwise
        /// matching starts from a success seed and folds in each property result with Combine. The
        /// first failing property result is returned as is, so later properties are never examined.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
          IMatchResult matchResult;
          if (compound is VtSetUsingColumnConstraint)
          {
            IMatchResult curMatch;
            VtSetUsingColumnConstraint concreteNod = (VtSetUsingColumnConstraint)compound;
            matchResult = new MatchResult(true);
            // Four-way option rule: value present and matcher specified runs the sub-matcher on
            // the value; both absent succeeds; the two mixed cases fail. For example, a constraint
            // with no name tested against a matcher that expects one fails here before UsingClause
            // is tried.
            if (concreteNod.NameDefinition.HasValue && this.NameDefinitionPropMatcher.Specified)
            {
              curMatch =
                 this.NameDefinitionPropMatcher.Matcher.MatchCompound(concreteNod
                   .NameDefinition.Value);
            }
            else if (!concreteNod.NameDefinition.HasValue
             && !this.NameDefinitionPropMatcher.Specified)
              curMatch = new MatchResult(true);
            else
              curMatch = MatchResult.Fail;
            // The early return hands back the sub-matcher's own failing result, not
            // MatchResult.Fail.
            if (!curMatch.Success)
              return curMatch;
            // Combine merges this property's result into the running one; after both properties
            // pass, the merged value is what the call returns.
            matchResult = matchResult.Combine(curMatch);
            curMatch =
               this.UsingClausePropMatcher.MatchCompound(concreteNod.UsingClause);
            if (!curMatch.Success)
              return curMatch;
            matchResult = matchResult.Combine(curMatch);
          }
          else
            matchResult = MatchResult.Fail;
          return matchResult;
        }

        /// <summary>
        /// Lazily yields binding states. currBs goes to the NameDefinition matcher, and each state
        /// it yields goes to the UsingClause matcher; every state that comes out of the inner
        /// matcher is yielded. A wrong node type or a mixed option case yields no states, which is
        /// how failure shows here.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
          IMatchResult curBs = currBs;
          if (compound is VtSetUsingColumnConstraint)
          {
            VtSetUsingColumnConstraint concreteNod = (VtSetUsingColumnConstraint)compound;
            if (concreteNod.NameDefinition.HasValue && this.NameDefinitionPropMatcher.Specified)
            {
              // Results multiply: if NameDefinition yields n1 and n2 and UsingClause yields two
              // states for each, the caller sees four states, the n1-based ones first.
              foreach (IMatchResult matchResult0 in this.NameDefinitionPropMatcher.Matcher.MultiMatchCompound(concreteNod.NameDefinition.Value, curBs, ctxt))
              {
                // curBs is reset to each outer result before the inner search starts, so every
                // UsingClause search begins from its own NameDefinition state and not from one
                // left by an earlier pass.
                curBs = matchResult0;
                foreach (IMatchResult matchResult1 in this.UsingClausePropMatcher.MultiMatchCompound(concreteNod.UsingClause, curBs, ctxt))
                {
                  curBs = matchResult1;
                  // Each state is yielded as soon as it is found, so a caller that stops early
                  // never runs the remaining searches.
                  yield return curBs;
                }
              }
            }
            else if (!concreteNod.NameDefinition.HasValue
             && !this.NameDefinitionPropMatcher.Specified)
            {
              // NameDefinition is absent on both sides, so UsingClause is matched directly from
              // the incoming state.
              foreach (IMatchResult matchResult2 in this.UsingClausePropMatcher.MultiMatchCompound(concreteNod.UsingClause, curBs, ctxt))
              {
                curBs = matchResult2;
                yield return curBs;
              }
            }
          }
        }

        /// <summary>
        /// Writes "(VtSetUsingColumnConstraint _: ((@`_.NameDefinition` :N)&amp;(@`_.UsingClause`
        /// :U)))", where N and U come from the two property matchers; "&amp;" joins the property
        /// parts in the order Match checks them.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
           builder.Append(@"(");
           builder.Append(@"VtSetUsingColumnConstraint _");
           builder.Append(@": (");
           builder.Append(@"(");
           builder.Append(@"@`_.NameDefinition` :");
           // The OptionMatcher writes its own part here, so that matcher decides how an
           // unspecified NameDefinition is rendered.
           this.NameDefinitionPropMatcher.GenerateMatchinePattern(builder);
           builder.Append(@")");
           builder.Append(@"&");
           builder.Append(@"(");
           builder.Append(@"@`_.UsingClause` :");
           this.UsingClausePropMatcher.GenerateMatchinePattern(builder);
           builder.Append(@")");
           builder.Append(@")");
           builder.Append(@")");
        }
      } // End class VtSetUsingColumnConstraintMatcher
      #endregion // Definition of VtSetUsingColumnConstraintMatcher
      #region Definition of VtInheritedPrivilegesOptionMatcher
      /// <summary>
      /// Matches a VtInheritedPrivilegesOption node by its one required InheritedPrivileges
      /// property.
      /// </summary>
      public class VtInheritedPrivilegesOptionMatcher : BaseTypeMatcher
      {
        /// <summary>
        /// Applied to the InheritedPrivileges value of every matching node; it has no option
        /// wrapper.
        /// </summary>
        private IMatcher InheritedPrivilegesPropMatcher;

        public VtInheritedPrivilegesOptionMatcher
          (IMatcher InheritedPrivilegesPropMatcher)
          : base()
        {
          this.InheritedPrivilegesPropMatcher = InheritedPrivilegesPropMatcher;
        }

        /// <summary>
        /// The type test comes first, and any other node type gives MatchResult.Fail. For the right
        /// type, the result is the success seed combined with the InheritedPrivileges result, or
        /// that result itself when it fails.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
          IMatchResult matchResult;
          if (compound is VtInheritedPrivilegesOption)
          {
            IMatchResult curMatch;
            VtInheritedPrivilegesOption concreteNod = (VtInheritedPrivilegesOption)compound;
            matchResult = new MatchResult(true);
            curMatch =
               this.InheritedPrivilegesPropMatcher.MatchCompound(concreteNod
                 .InheritedPrivileges);
            if (!curMatch.Success)
              return curMatch;
            matchResult = matchResult.Combine(curMatch);
          }
          else
            matchResult = MatchResult.Fail;
          return matchResult;
        }

        /// <summary>
        /// For a VtInheritedPrivilegesOption, yields each state the property matcher derives from
        /// currBs; any other node yields nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
          IMatchResult curBs = currBs;
          if (compound is VtInheritedPrivilegesOption)
          {
            VtInheritedPrivilegesOption concreteNod = (VtInheritedPrivilegesOption)compound;
            foreach (IMatchResult matchResult0 in this.InheritedPrivilegesPropMatcher.MultiMatchCompound(concreteNod.InheritedPrivileges, curBs, ctxt))
            {
              curBs = matchResult0;
              yield return curBs;
            }
          }
        }

        /// <summary>
        /// Produces "(VtInheritedPrivilegesOption _: ((@`_.InheritedPrivileges` :P)))" around the
        /// property matcher's pattern P.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
           builder.Append(@"(");
           builder.Append(@"VtInheritedPrivilegesOption _");
           builder.Append(@": (");
           builder.Append(@"(");
           builder.Append(@"@`_.InheritedPrivileges` :");
           this.InheritedPrivilegesPropMatcher.GenerateMatchinePattern(builder);
           builder.Append(@")");
           builder.Append(@")");
           builder.Append(@")");
        }
      } // End class VtInheritedPrivilegesOptionMatcher
      #endregion // Definition of VtInheritedPrivilegesOptionMatcher
      #region Definition of VtKsafeOptionMatcher
      /// <summary>
      /// Matches a VtKsafeOption, whose only property, NumericConstant, is optional.
      /// </summary>
      public class VtKsafeOptionMatcher : BaseTypeMatcher
      {
        /// <summary>
        /// Specified tells whether a NumericConstant is required; the inner Matcher is consulted
        /// only when the node also has one.
        /// </summary>
        private OptionMatcher NumericConstantPropMatcher;
        public VtKsafeOptionMatcher(OptionMatcher NumericConstantPropMatcher) : base()
        {
          this.NumericConstantPropMatcher = NumericConstantPropMatcher;
        }

        /// <summary>
        /// With a single optional property, the outcome rests on the option rule alone: present
        /// plus specified runs the sub-matcher, absent plus unspecified succeeds, and the mixed
        /// cases fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
          IMatchResult matchResult;
          if (compound is VtKsafeOption)
          {
            IMatchResult curMatch;
            VtKsafeOption concreteNod = (VtKsafeOption)compound;
            matchResult = new MatchResult(true);
            if (concreteNod.NumericConstant.HasValue && this.NumericConstantPropMatcher.Specified)
            {
              curMatch =
                 this.NumericConstantPropMatcher.Matcher.MatchCompound(concreteNod
                   .NumericConstant.Value);
            }
            else if (!concreteNod.NumericConstant.HasValue
             && !this.NumericConstantPropMatcher.Specified)
              curMatch = new MatchResult(true);
            else
              curMatch = MatchResult.Fail;
            if (!curMatch.Success)
              return curMatch;
            matchResult = matchResult.Combine(curMatch);
          }
          else
            matchResult = MatchResult.Fail;
          return matchResult;
        }

        /// <summary>
        /// With no NumericConstant on either side there is no sub-matcher to run, so the incoming
        /// state is yielded unchanged exactly once. Mixed cases and other node types yield nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
          IMatchResult curBs = currBs;
          if (compound is VtKsafeOption)
          {
            VtKsafeOption concreteNod = (VtKsafeOption)compound;
            if (concreteNod.NumericConstant.HasValue && this.NumericConstantPropMatcher.Specified)
            {
              foreach (IMatchResult matchResult0 in this.NumericConstantPropMatcher.Matcher.MultiMatchCompound(concreteNod.NumericConstant.Value, curBs, ctxt))
              {
                curBs = matchResult0;
                yield return curBs;
              }
            }
            else if (!concreteNod.NumericConstant.HasValue
             && !this.NumericConstantPropMatcher.Specified)
              yield return curBs;
          }
        }

        /// <summary>
        /// Emits "(VtKsafeOption _: ((@`_.NumericConstant` :K)))", where K is the option matcher's
        /// pattern.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
           builder.Append(@"(");
           builder.Append(@"VtKsafeOption _");
           builder.Append(@": (");
           builder.Append(@"(");
           builder.Append(@"@`_.NumericConstant` :");
           this.NumericConstantPropMatcher.GenerateMatchinePattern(builder);
           builder.Append(@")");
           builder.Append(@")");
           builder.Append(@")");
        }
      } // End class VtKsafeOptionMatcher
      #endregion // Definition of VtKsafeOptionMatcher
      #region Definition of VtPartitionClauseOptionMatcher
      /// <summary>
      /// Matches a VtPartitionClauseOption: a required PartitionExpr, then an optional
      /// GroupByClause, then an optional ActivePartitionCountExpr, always checked in that order.
      /// </summary>
      public class VtPartitionClauseOptionMatcher : BaseTypeMatcher
      {
        /// <summary>
        /// Required-property matcher, run first in both Match and MultiMatchCompound.
        /// </summary>
        private IMatcher PartitionExprPropMatcher;
        /// <summary>
        /// Option matcher for GroupByClause, judged by the present/specified pairing independently
        /// of the other option.
        /// </summary>
        private OptionMatcher GroupByClausePropMatcher;
        /// <summary>
        /// Option matcher for ActivePartitionCountExpr, checked last.
        /// </summary>
        private OptionMatcher ActivePartitionCountExprPropMatcher;

        public VtPartitionClauseOptionMatcher
          (IMatcher PartitionExprPropMatcher, OptionMatcher GroupByClausePropMatcher, OptionMatcher ActivePartitionCountExprPropMatcher)
          : base()
        {
          this.PartitionExprPropMatcher = PartitionExprPropMatcher;
          this.GroupByClausePropMatcher = GroupByClausePropMatcher;
          this.ActivePartitionCountExprPropMatcher = ActivePartitionCountExprPropMatcher;
        }

        /// <summary>
        /// Checks the three properties in order and stops at the first failure. Example:
        /// PartitionExpr succeeds, GroupByClause is absent and unspecified (success), and
        /// ActivePartitionCountExpr is present but unspecified, so Fail is returned and the
        /// successes combined so far are discarded.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
          IMatchResult matchResult;
          if (compound is VtPartitionClauseOption)
          {
            IMatchResult curMatch;
            VtPartitionClauseOption concreteNod = (VtPartitionClauseOption)compound;
            matchResult = new MatchResult(true);
            curMatch =
               this.PartitionExprPropMatcher.MatchCompound(concreteNod.PartitionExpr);
            if (!curMatch.Success)
              return curMatch;
            matchResult = matchResult.Combine(curMatch);
            // GroupByClause is reached only after PartitionExpr has succeeded.
            if (concreteNod.GroupByClause.HasValue && this.GroupByClausePropMatcher.Specified)
            {
              curMatch =
                 this.GroupByClausePropMatcher.Matcher.MatchCompound(concreteNod
                   .GroupByClause.Value);
            }
            else if (!concreteNod.GroupByClause.HasValue
             && !this.GroupByClausePropMatcher.Specified)
              curMatch = new MatchResult(true);
            else
              curMatch = MatchResult.Fail;
            if (!curMatch.Success)
              return curMatch;
            matchResult = matchResult.Combine(curMatch);
            // Applies the same option rule to ActivePartitionCountExpr, reached only after
            // GroupByClause has passed.
            if (concreteNod.ActivePartitionCountExpr.HasValue && this.ActivePartitionCountExprPropMatcher.Specified)
            {
              curMatch =
                 this.ActivePartitionCountExprPropMatcher.Matcher.MatchCompound(concreteNod
                   .ActivePartitionCountExpr.Value);
            }
            else if (!concreteNod.ActivePartitionCountExpr.HasValue
             && !this.ActivePartitionCountExprPropMatcher.Specified)
              curMatch = new MatchResult(true);
            else
              curMatch = MatchResult.Fail;
            if (!curMatch.Success)
              return curMatch;
            matchResult = matchResult.Combine(curMatch);
          }
          else
            matchResult = MatchResult.Fail;
          return matchResult;
        }

        /// <summary>
        /// Threads states through up to three nested enumerations, with PartitionExpr outermost,
        /// and yields each state that reaches the innermost level. The option checks sit inside the
        /// PartitionExpr loop, so if that matcher produces no state, nothing is yielded whatever
        /// the options are.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
          IMatchResult curBs = currBs;
          if (compound is VtPartitionClauseOption)
          {
            VtPartitionClauseOption concreteNod = (VtPartitionClauseOption)compound;
            // Example: if PartitionExpr yields states a and b, and both options are absent on both
            // sides, the caller sees two states, a then b.
            foreach (IMatchResult matchResult0 in this.PartitionExprPropMatcher.MultiMatchCompound(concreteNod.PartitionExpr, curBs, ctxt))
            {
              curBs = matchResult0;
              // The option conditions depend only on the node and the matchers, not on the loop
              // state, so every pass takes the same branch.
              if (concreteNod.GroupByClause.HasValue && this.GroupByClausePropMatcher.Specified)
              {
                foreach (IMatchResult matchResult1 in this.GroupByClausePropMatcher.Matcher.MultiMatchCompound(concreteNod.GroupByClause.Value, curBs, ctxt))
                {
                  curBs = matchResult1;
                  // In the mixed ActivePartitionCountExpr case, the yield break below ends the
                  // whole enumeration, outer loops included, rather than skipping one state.
                  if (concreteNod.ActivePartitionCountExpr.HasValue && this.ActivePartitionCountExprPropMatcher.Specified)
                  {
                    foreach (IMatchResult matchResult2 in this.ActivePartitionCountExprPropMatcher.Matcher.MultiMatchCompound(concreteNod.ActivePartitionCountExpr.Value, curBs, ctxt))
                    {
                      curBs = matchResult2;
                      yield return curBs;
                    }
                  }
                  else if (!concreteNod.ActivePartitionCountExpr.HasValue
                   && !this.ActivePartitionCountExprPropMatcher.Specified)
                    yield return curBs;
                  else
                    yield break;
                }
              }
              else if (!concreteNod.GroupByClause.HasValue
               && !this.GroupByClausePropMatcher.Specified)
              {
                // GroupByClause is absent on both sides, so the PartitionExpr state goes straight
                // to the ActivePartitionCountExpr check.
                if (concreteNod.ActivePartitionCountExpr.HasValue && this.ActivePartitionCountExprPropMatcher.Specified)
                {
                  foreach (IMatchResult 
                  matchResult3 in this.ActivePartitionCountExprPropMatcher.Matcher.MultiMatchCompound(concreteNod
                   .ActivePartitionCountExpr.Value, curBs, ctxt))
                  {
                    curBs = matchResult3;
                    yield return curBs;
                  }
                }
                else if (!concreteNod.ActivePartitionCountExpr.HasValue
                 && !this.ActivePartitionCountExprPropMatcher.Specified)
                  yield return curBs;
                else
                  yield break;
              }
              else
                yield break;
            }
          }
        }

        /// <summary>
        /// Writes three "&amp;"-joined parts: "(VtPartitionClauseOption _: ((@`_.PartitionExpr`
        /// :P)&amp;(@`_.GroupByClause` :G)&amp;(@`_.ActivePartitionCountExpr` :A)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
           builder.Append(@"(");
           builder.Append(@"VtPartitionClauseOption _");
           builder.Append(@": (");
           builder.Append(@"(");
           builder.Append(@"@`_.PartitionExpr` :");
           this.PartitionExprPropMatcher.GenerateMatchinePattern(builder);
           builder.Append(@")");
           builder.Append(@"&");
           builder.Append(@"(");
           builder.Append(@"@`_.GroupByClause` :");
           this.GroupByClausePropMatcher.GenerateMatchinePattern(builder);
           builder.Append(@")");
           builder.Append(@"&");
           builder.Append(@"(");
           builder.Append(@"@`_.ActivePartitionCountExpr` :");
           this.ActivePartitionCountExprPropMatcher.GenerateMatchinePattern(builder);
           builder.Append(@")");
           builder.Append(@")");
           builder.Append(@")");
        }
      } // End class VtPartitionClauseOptionMatcher
      #endregion // Definition of VtPartitionClauseOptionMatcher
      #region Definition of VtSegmentationSpecOptionMatcher
      /// <summary>
      /// Matches a VtSegmentationSpecOption by its single required SegmentationSpec.
      /// </summary>
      public class VtSegmentationSpecOptionMatcher : BaseTypeMatcher
      {
        /// <summary>
        /// Applied to the SegmentationSpec of every node that passes the type test.
        /// </summary>
        private IMatcher SegmentationSpecPropMatcher;

        public VtSegmentationSpecOptionMatcher
          (IMatcher SegmentationSpecPropMatcher)
          : base()
        {
          this.SegmentationSpecPropMatcher = SegmentationSpecPropMatcher;
        }

        /// <summary>
        /// Uses the same single-property scheme: a wrong type gives Fail; otherwise the
        /// SegmentationSpec result is returned, combined with the success seed when it succeeds.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
          IMatchResult matchResult;
          if (compound is VtSegmentationSpecOption)
          {
            IMatchResult curMatch;
            VtSegmentationSpecOption concreteNod = (VtSegmentationSpecOption)compound;
            matchResult = new MatchResult(true);
            curMatch =
               this.SegmentationSpecPropMatcher.MatchCompound(concreteNod.SegmentationSpec);
            if (!curMatch.Success)
              return curMatch;
            matchResult = matchResult.Combine(curMatch);
          }
          else
            matchResult = MatchResult.Fail;
          return matchResult;
        }

        /// <summary>
        /// Yields each state the SegmentationSpec matcher derives from currBs; other node types
        /// yield no states.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
          IMatchResult curBs = currBs;
          if (compound is VtSegmentationSpecOption)
          {
            VtSegmentationSpecOption concreteNod = (VtSegmentationSpecOption)compound;
            foreach (IMatchResult matchResult0 in this.SegmentationSpecPropMatcher.MultiMatchCompound(concreteNod.SegmentationSpec, curBs, ctxt))
            {
              curBs = matchResult0;
              yield return curBs;
            }
          }
        }

        /// <summary>
        /// Pattern: "(VtSegmentationSpecOption _: ((@`_.SegmentationSpec` :S)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
           builder.Append(@"(");
           builder.Append(@"VtSegmentationSpecOption _");
           builder.Append(@": (");
           builder.Append(@"(");
           builder.Append(@"@`_.SegmentationSpec` :");
           this.SegmentationSpecPropMatcher.GenerateMatchinePattern(builder);
           builder.Append(@")");
           builder.Append(@")");
           builder.Append(@")");
        }
      } // End class VtSegmentationSpecOptionMatcher
      #endregion // Definition of VtSegmentationSpecOptionMatcher
      #region Definition of VtAsCopyColumnsMatcher
      /// <summary>
      /// Matches a VtAsCopyColumns node: optional Column and Option_ values passed to the atom
      /// entry points, then the ColumnDefinitions sequence of SqlColumnDefinition items.
      /// </summary>
      public class VtAsCopyColumnsMatcher : BaseTypeMatcher
      {
        /// <summary>
        /// Its inner Matcher is called through MatchAtom and MultiMatchAtom, not the compound
        /// variants, for the Column value.
        /// </summary>
        private OptionMatcher ColumnPropMatcher;
        /// <summary>
        /// Also called through the atom entry points, for the Option_ value.
        /// </summary>
        private OptionMatcher Option_PropMatcher;
        /// <summary>
        /// Sequence matcher started at position 0 of ColumnDefinitions in both matching methods.
        /// </summary>
        private ISeqMatcher<SqlColumnDefinition> ColumnDefinitionsPropMatcher;
        public VtAsCopyColumnsMatcher(OptionMatcher ColumnPropMatcher, OptionMatcher Option_PropMatcher, ISeqMatcher<SqlColumnDefinition> ColumnDefinitionsPropMatcher) : base()
        {
          this.ColumnPropMatcher = ColumnPropMatcher;
          this.Option_PropMatcher = Option_PropMatcher;
          this.ColumnDefinitionsPropMatcher = ColumnDefinitionsPropMatcher;
        }

        /// <summary>
        /// Checks Column, then Option_, then ColumnDefinitions, with an early exit on the first
        /// failure. Example: Column absent and unspecified passes; Option_ present and specified
        /// runs MatchAtom, and if that fails, its result is returned and the sequence matcher is
        /// never called.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
          IMatchResult matchResult;
          if (compound is VtAsCopyColumns)
          {
            IMatchResult curMatch;
            VtAsCopyColumns concreteNod = (VtAsCopyColumns)compound;
            matchResult = new MatchResult(true);
            if (concreteNod.Column.HasValue && this.ColumnPropMatcher.Specified)
            {
              curMatch =
                 this.ColumnPropMatcher.Matcher.MatchAtom(concreteNod.Column.Value);
            }
            else if (!concreteNod.Column.HasValue && !this.ColumnPropMatcher
             .Specified)
              curMatch = new MatchResult(true);
            else
              curMatch = MatchResult.Fail;
            if (!curMatch.Success)
              return curMatch;
            matchResult = matchResult.Combine(curMatch);
            if (concreteNod.Option_.HasValue && this.Option_PropMatcher.Specified)
            {
              curMatch = this.Option_PropMatcher.Matcher.MatchAtom(concreteNod.Option_.Value);
            }
            else if (!concreteNod.Option_.HasValue && !this.Option_PropMatcher.Specified)
              curMatch = new MatchResult(true);
            else
              curMatch = MatchResult.Fail;
            if (!curMatch.Success)
              return curMatch;
            matchResult = matchResult.Combine(curMatch);
            // The sequence matcher receives the list and start index 0; what counts as a match of
            // the list is decided by that matcher.
            curMatch =
               this.ColumnDefinitionsPropMatcher.Match(0, concreteNod
                 .ColumnDefinitions);
            if (!curMatch.Success)
              return curMatch;
            matchResult = matchResult.Combine(curMatch);
          }
          else
            matchResult = MatchResult.Fail;
          return matchResult;
        }

        /// <summary>
        /// Handles the four combinations where Column and Option_ each agree with their matcher,
        /// nesting the Column, Option_ and ColumnDefinitions enumerations, and yields every state
        /// produced by the sequence matcher. Any mixed option case yields nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
          IMatchResult curBs = currBs;
          if (compound is VtAsCopyColumns)
          {
            VtAsCopyColumns concreteNod = (VtAsCopyColumns)compound;
            if (concreteNod.Column.HasValue && this.ColumnPropMatcher.Specified)
            {
              // Each Column state starts its own Option_ and sequence search.
              foreach (IMatchResult matchResult0 in this.ColumnPropMatcher.Matcher.MultiMatchAtom(concreteNod.Column.Value, curBs, ctxt))
              {
                curBs = matchResult0;
                // This condition ignores the loop state. In the mixed Option_ case, the yield
                // break below stops the entire enumeration on the first Column state.
                if (concreteNod.Option_.HasValue && this.Option_PropMatcher.Specified)
                {
                  foreach (IMatchResult matchResult1 in this.Option_PropMatcher.Matcher.MultiMatchAtom(concreteNod.Option_.Value, curBs, ctxt))
                  {
                    curBs = matchResult1;
                    foreach (IMatchResult matchResult2 in this.ColumnDefinitionsPropMatcher.MultiMatch(0, concreteNod.ColumnDefinitions, curBs, ctxt))
                    {
                      curBs = matchResult2;
                      yield return curBs;
                    }
                  }
                }
                else if (!concreteNod.Option_.HasValue && !this.Option_PropMatcher
                   .Specified)
                {
                  // Option_ is absent on both sides, so the sequence matcher continues directly
                  // from the Column state.
                  foreach (IMatchResult matchResult3 in this.ColumnDefinitionsPropMatcher.MultiMatch(0, concreteNod.ColumnDefinitions, curBs, ctxt))
                  {
                    curBs = matchResult3;
                    yield return curBs;
                  }
                }
                else
                  yield break;
              }
            }
            else if (!concreteNod.Column.HasValue && !this.ColumnPropMatcher
             .Specified)
            {
              // Column is absent on both sides, so the Column level is skipped. A mixed Option_
              // case here matches neither branch and yields nothing.
              if (concreteNod.Option_.HasValue && this.Option_PropMatcher.Specified)
              {
                foreach (IMatchResult matchResult4 in this.Option_PropMatcher.Matcher.MultiMatchAtom(concreteNod.Option_.Value, curBs, ctxt))
                {
                  curBs = matchResult4;
                  foreach (IMatchResult matchResult5 in this.ColumnDefinitionsPropMatcher.MultiMatch(0, concreteNod.ColumnDefinitions, curBs, ctxt))
                  {
                    curBs = matchResult5;
                    yield return curBs;
                  }
                }
              }
              else if (!concreteNod.Option_.HasValue && !this.Option_PropMatcher
                 .Specified)
              {
                // Neither optional value takes part, so the output is just the sequence matcher's
                // states from the incoming state.
                foreach (IMatchResult matchResult6 in this.ColumnDefinitionsPropMatcher.MultiMatch(0, concreteNod.ColumnDefinitions, curBs, ctxt))
                {
                  curBs = matchResult6;
                  yield return curBs;
                }
              }
            }
          }
        }

        /// <summary>
        /// Emits "(VtAsCopyColumns _: ((@`_.Column` :C)&amp;(@`_.Option_`
        /// :O)&amp;(@`_.ColumnDefinitions` :D)))"; the sequence matcher writes D itself.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
           builder.Append(@"(");
           builder.Append(@"VtAsCopyColumns _");
           builder.Append(@": (");
           builder.Append(@"(");
           builder.Append(@"@`_.Column` :");
           this.ColumnPropMatcher.GenerateMatchinePattern(builder);
           builder.Append(@")");
           builder.Append(@"&");
           builder.Append(@"(");
           builder.Append(@"@`_.Option_` :");
           this.Option_PropMatcher.GenerateMatchinePattern(builder);
           builder.Append(@")");
           builder.Append(@"&");
           builder.Append(@"(");
           builder.Append(@"@`_.ColumnDefinitions` :");
           this.ColumnDefinitionsPropMatcher.GenerateMatchinePattern(builder);
           builder.Append(@")");
           builder.Append(@")");
           builder.Append(@")");
        }
      } // End class VtAsCopyColumnsMatcher
      #endregion // Definition of VtAsCopyColumnsMatcher
      #region Definition of VtAsCopyFromMatcher
      /// <summary>
      /// Matches a VtAsCopyFrom node: an optional CopyColumnOption compound, then a FromSource
      /// sequence of VtAsCopyFromSource items.
      /// </summary>
      public class VtAsCopyFromMatcher : BaseTypeMatcher
      {
        /// <summary>
        /// Option matcher for CopyColumnOption, checked before the sequence.
        /// </summary>
        private OptionMatcher CopyColumnOptionPropMatcher;
        /// <summary>
        /// Sequence matcher for FromSource, started at index 0 in both Match and
        /// MultiMatchCompound.
        /// </summary>
        private ISeqMatcher<VtAsCopyFromSource> FromSourcePropMatcher;

        public VtAsCopyFromMatcher
          (OptionMatcher CopyColumnOptionPropMatcher, ISeqMatcher<VtAsCopyFromSource> FromSourcePropMatcher)
          : base()
        {
          this.CopyColumnOptionPropMatcher = CopyColumnOptionPropMatcher;
          this.FromSourcePropMatcher = FromSourcePropMatcher;
        }

        /// <summary>
        /// Applies the option rule to CopyColumnOption and then runs the sequence match; the first
        /// failing result is returned unchanged.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
          IMatchResult matchResult;
          if (compound is VtAsCopyFrom)
          {
            IMatchResult curMatch;
            VtAsCopyFrom concreteNod = (VtAsCopyFrom)compound;
            matchResult = new MatchResult(true);
            if (concreteNod.CopyColumnOption.HasValue && this.CopyColumnOptionPropMatcher.Specified)
            {
              curMatch =
                 this.CopyColumnOptionPropMatcher.Matcher.MatchCompound(concreteNod
                   .CopyColumnOption.Value);
            }
            else if (!concreteNod.CopyColumnOption.HasValue
             && !this.CopyColumnOptionPropMatcher.Specified)
              curMatch = new MatchResult(true);
            else
              curMatch = MatchResult.Fail;
            if (!curMatch.Success)
              return curMatch;
            matchResult = matchResult.Combine(curMatch);
            curMatch =
               this.FromSourcePropMatcher.Match(0, concreteNod.FromSource);
            if (!curMatch.Success)
              return curMatch;
            matchResult = matchResult.Combine(curMatch);
          }
          else
            matchResult = MatchResult.Fail;
          return matchResult;
        }

        /// <summary>
        /// Nests the FromSource sequence search inside the CopyColumnOption search, or runs it
        /// alone from currBs when CopyColumnOption is absent on both sides. Mixed cases and other
        /// node types give no states.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
          IMatchResult curBs = currBs;
          if (compound is VtAsCopyFrom)
          {
            VtAsCopyFrom concreteNod = (VtAsCopyFrom)compound;
            if (concreteNod.CopyColumnOption.HasValue && this.CopyColumnOptionPropMatcher.Specified)
            {
              foreach (IMatchResult matchResult0 in this.CopyColumnOptionPropMatcher.Matcher.MultiMatchCompound(concreteNod.CopyColumnOption.Value, curBs, ctxt))
              {
                curBs = matchResult0;
                // Each CopyColumnOption state restarts the sequence search at index 0 from that
                // state.
                foreach (IMatchResult matchResult1 in this.FromSourcePropMatcher.MultiMatch(0, concreteNod.FromSource, curBs, ctxt))
                {
                  curBs = matchResult1;
                  yield return curBs;
                }
              }
            }
            else if (!concreteNod.CopyColumnOption.HasValue
             && !this.CopyColumnOptionPropMatcher.Specified)
            {
              foreach (IMatchResult matchResult2 in this.FromSourcePropMatcher.MultiMatch(0, concreteNod.FromSource, curBs, ctxt))
              {
                curBs = matchResult2;
                yield return curBs;
              }
            }
          }
        }

        /// <summary>
        /// Pattern: "(VtAsCopyFrom _: ((@`_.CopyColumnOption` :O)&amp;(@`_.FromSource` :F)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
           builder.Append(@"(");
           builder.Append(@"VtAsCopyFrom _");
           builder.Append(@": (");
           builder.Append(@"(");
           builder.Append(@"@`_.CopyColumnOption` :");
           this.CopyColumnOptionPropMatcher.GenerateMatchinePattern(builder);
           builder.Append(@")");
           builder.Append(@"&");
           builder.Append(@"(");
           builder.Append(@"@`_.FromSource` :");
           this.FromSourcePropMatcher.GenerateMatchinePattern(builder);
           builder.Append(@")");
           builder.Append(@")");
           builder.Append(@")");
        }
      } // End class VtAsCopyFromMatcher
      #endregion // Definition of VtAsCopyFromMatcher
      #region Definition of VtAsCopyFromSourceMatcher
      public partial class VtAsCopyFromSourceMatcher : BaseTypeMatcher
      {
        /// <summary>
        /// Matcher for the Source property, assigned once by the constructor.
        /// </summary>
        private IMatcher SourcePropMatcher;
        /// <summary>
        /// OptionMatcher for the OnOption property, assigned once by the constructor.
        /// </summary>
        private OptionMatcher OnOptionPropMatcher;
        /// <summary>
        /// Keeps both matchers as given, with no checks.
        /// </summary>
        public VtAsCopyFromSourceMatcher(IMatcher SourcePropMatcher, OptionMatcher OnOptionPropMatcher) : base()
        {
          this.SourcePropMatcher = SourcePropMatcher;
          this.OnOptionPropMatcher = OnOptionPropMatcher;
        }
      } // End class VtAsCopyFromSourceMatcher
      #endregion // Definition of VtAsCopyFromSourceMatcher
      #endregion // Basic Matchers
   } // End MatcherProcessor class
} // End namespace Miberia.Vt.Sql.Ast.AMG
