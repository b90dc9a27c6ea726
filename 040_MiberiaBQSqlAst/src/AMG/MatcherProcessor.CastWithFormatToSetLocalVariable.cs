/*
 * Decides whether a BigQuery-dialect syntax node fits a pattern built from nested sub-matchers,
 * with one matcher class per node type inside the partial MatcherProcessor. Each matcher first
 * tests the node's runtime type with `is`, then hands the node's properties to the sub-matchers
 * supplied for them, in a fixed order. Match gives one combined result or stops at the first
 * failing property. MultiMatchCompound threads a running binding set through nested enumerations
 * and yields every combination that survives, and GenerateMatchinePattern writes the pattern as
 * text. Optional properties pair a node value exposing HasValue with an OptionMatcher whose
 * Specified flag must agree with whether that value is present.
 */
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Collections;

using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.BQ.Sql.Ast.AMG
{
  /// <summary>
    /// Représente un processeur de correspondance pour les arbres syntaxiques abstraits (AST)
    /// ciblant Miberia.BQ.Sql.AST.dll.
    /// </summary>
    /// <remarks>
    /// Cette classe fournit les vérificateurs (matchers) pour analyser et faire correspondre
    /// des motifs dans les AST.
    /// </remarks>
    /// <seealso cref="Artinsoft.Common.Tools.Matching.BaseMatcherProcessor" />
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
      public partial class BQCastWithFormatMatcher : BaseTypeMatcher 
      {
        /// <summary>
        /// Single-result check with no incoming bindings: the node must be a BQCastWithFormat, then
        /// CastOperand, Target and FormatString are matched in that order, and the first failure
        /// ends the check.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
          if (compound is BQCastWithFormat __compatt)
          {
            IMatchResult MatchResult = new MatchResult(true);
            var OpMatchResult = CastOperandPropMatcher.MatchCompound(__compatt.CastOperand);
            if (!OpMatchResult.Success)
            {
              // On failure the sub-matcher's own result is returned rather than MatchResult.Fail,
              // so whatever it carries reaches the caller; later properties are never examined.
              return OpMatchResult;
            }
            // Combine merges each successful sub-result into the running result, which starts as a
            // bare success; when all three succeed, the returned value holds the three results
            // merged in order.
            MatchResult = MatchResult.Combine(OpMatchResult);
            OpMatchResult = TargetPropMatcher.MatchCompound(__compatt.Target);
            if (!OpMatchResult.Success)
            {
              return OpMatchResult;
            }
            MatchResult = MatchResult.Combine(OpMatchResult);
            OpMatchResult = FormatStringPropMatcher.MatchCompound(__compatt.FormatString);
            if (!OpMatchResult.Success)
            {
              return OpMatchResult;
            }
            MatchResult = MatchResult.Combine(OpMatchResult);
            return MatchResult;
          }
          else
          {
            // Any other node type fails outright; outside the if block the name MatchResult refers
            // to the type again, so its Fail member can be reached directly.
            return MatchResult.Fail;
          }
        }
        /// <summary>
        /// Backtracking variant: each property matcher receives the bindings produced so far and
        /// may yield several extended binding sets, one per way it can match. The nested loops form
        /// a cross product: if CastOperand yields 2 sets and, for each, Target yields 3 and
        /// FormatString 1, six results are yielded. A node of another type yields nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
          IMatchResult CurrentBindings = currBs;
          if (compound is BQCastWithFormat __compatt)
          {
            foreach (var m in CastOperandPropMatcher.MultiMatchCompound(__compatt.CastOperand, CurrentBindings, ctxt))
            {
              // CurrentBindings is overwritten on every iteration, so each inner matcher starts
              // from the bindings of the current outer alternative, not from currBs.
              CurrentBindings = m;
              foreach (var m1 in TargetPropMatcher.MultiMatchCompound(__compatt.Target, CurrentBindings, ctxt))
              {
                CurrentBindings = m1;
                foreach (var m2 in FormatStringPropMatcher.MultiMatchCompound(__compatt.FormatString, CurrentBindings, ctxt))
                {
                  CurrentBindings = m2;
                  // Results are produced lazily; nothing is matched until the caller enumerates,
                  // and a caller that stops early skips the remaining alternatives.
                  yield return CurrentBindings;
                }
              }
            }
          }
        }
        /// <summary>
        /// Writes the pattern in the matcher's text notation: the node type bound to `_`, then each
        /// property path in backticks followed by its sub-matcher's own pattern, joined with
        /// `&amp;`. With sub-patterns A, B and C the output is (BQCastWithFormat _:
        /// ((@`_.CastOperand` :A)&amp;(@`_.Target` :B)&amp;(@`_.FormatString` :C))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
          builder.Append("(");
          builder.Append("BQCastWithFormat _");
          builder.Append(": (");
          builder.Append("(");
          builder.Append("@`_.CastOperand` :");
          CastOperandPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          builder.Append("@`_.Target` :");
          TargetPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          builder.Append("@`_.FormatString` :");
          FormatStringPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          // These two closing parentheses end the property group opened by ": (" and the outer
          // group opened first; dropping either leaves the text unbalanced.
          builder.Append(")");
          builder.Append(")");
        }
      }
      
      /// <summary>
      /// Matches a BQCollate node from three parts: an optional Lpar, the Literal sequence and an
      /// optional Rpar.
      /// </summary>
      public class BQCollateMatcher : BaseTypeMatcher 
      {
        /// <summary>
        /// Lpar and Rpar are optional on the node, so their matchers are OptionMatchers: Specified
        /// says whether the pattern expects the part, and Matcher is consulted only when both the
        /// node and the pattern have it.
        /// </summary>
        private OptionMatcher LparPropMatcher;
        private ISeqMatcher<SqlLiteralExpr> LiteralPropMatcher;
        private OptionMatcher RparPropMatcher;
        /// <summary>
        /// Stores the three sub-matchers as given; nothing is checked here, but Match and
        /// MultiMatchCompound dereference all three, so none may be null by then.
        /// </summary>
        public BQCollateMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<SqlLiteralExpr> LiteralPropMatcher, OptionMatcher RparPropMatcher)
        {
          this.LparPropMatcher = LparPropMatcher;
          this.LiteralPropMatcher = LiteralPropMatcher;
          this.RparPropMatcher = RparPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
          if (compound is BQCollate __compatt)
          {
            IMatchResult MatchResult = new MatchResult(true);
            // Three cases. If the node has Lpar and the pattern specifies one, the inner matcher
            // checks it as an atom. If neither has it, this step succeeds with a plain success. If
            // exactly one side has it, the match fails. The full namespace on Fail is needed
            // because, inside this block, the local named MatchResult hides the type.
            var OpMatchResult = __compatt.Lpar.HasValue && LparPropMatcher.Specified ? LparPropMatcher.Matcher.MatchAtom(__compatt.Lpar.Value) : (!__compatt.Lpar.HasValue && !LparPropMatcher.Specified ? new MatchResult(true) : Zenletia.Common.Tools.Matching.MatchResult.Fail);
            if (!OpMatchResult.Success)
            {
              return OpMatchResult;
            }
            MatchResult = MatchResult.Combine(OpMatchResult);
            // The whole Literal list goes to the sequence matcher with 0 as its first argument; a
            // failure there stops the check before Rpar is looked at.
            OpMatchResult = LiteralPropMatcher.Match(0, __compatt.Literal);
            if (!OpMatchResult.Success)
            {
              return OpMatchResult;
            }
            MatchResult = MatchResult.Combine(OpMatchResult);
            // Rpar follows the same present/absent agreement rule as Lpar.
            OpMatchResult = __compatt.Rpar.HasValue && RparPropMatcher.Specified ? RparPropMatcher.Matcher.MatchAtom(__compatt.Rpar.Value) : (!__compatt.Rpar.HasValue && !RparPropMatcher.Specified ? new MatchResult(true) : Zenletia.Common.Tools.Matching.MatchResult.Fail);
            if (!OpMatchResult.Success)
            {
              return OpMatchResult;
            }
            MatchResult = MatchResult.Combine(OpMatchResult);
            return MatchResult;
          }
          else
          {
            return MatchResult.Fail;
          }
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
          IMatchResult CurrentBindings = currBs;
          if (compound is BQCollate __compatt)
          {
            IEnumerable<IMatchResult> tempResult0;
            // The Lpar step is chosen once, up front, from three options. It is an inner atom
            // match that may branch, or the incoming bindings passed through unchanged when both
            // sides lack the part. On disagreement the sequence ends at once with no results.
            if (__compatt.Lpar.HasValue && LparPropMatcher.Specified)
              tempResult0 = LparPropMatcher.Matcher.MultiMatchAtom(__compatt.Lpar.Value, CurrentBindings, ctxt);
            else if(!__compatt.Lpar.HasValue && !LparPropMatcher.Specified)
              tempResult0 = MatchResult.SingleElementSequence(CurrentBindings); 
            else
              yield break;
            // Each Lpar alternative seeds the Literal step with its own bindings.
            foreach (var m in tempResult0)
            {
              CurrentBindings = m;
              foreach (var m1 in LiteralPropMatcher.MultiMatch(0, __compatt.Literal, CurrentBindings, ctxt))
              {
                CurrentBindings = m1;
                IEnumerable<IMatchResult> tempResult1;
                // This check depends only on the node and the pattern, not on the bindings. A
                // disagreement is therefore met at the first Literal alternative, before anything
                // has been yielded, and yield break ends the whole enumeration with no results.
                if (__compatt.Rpar.HasValue && RparPropMatcher.Specified)
                  tempResult1 = RparPropMatcher.Matcher.MultiMatchAtom(__compatt.Rpar.Value, CurrentBindings, ctxt);
                else if(!__compatt.Rpar.HasValue && !RparPropMatcher.Specified)
                  tempResult1 = MatchResult.SingleElementSequence(CurrentBindings); 
                else
                  yield break;
                foreach (var m2 in tempResult1)
                {
                  CurrentBindings = m2;
                  yield return CurrentBindings;
                }
              }
            }
          }
        }
        /// <summary>
        /// Produces (BQCollate _: ((@`_.Lpar` :L)&amp;(@`_.Literal` :S)&amp;(@`_.Rpar` :R))), where
        /// L, S and R are whatever the three matchers write.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
          builder.Append("(");
          builder.Append("BQCollate _");
          builder.Append(": (");
          builder.Append("(");
          builder.Append("@`_.Lpar` :");
          LparPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          builder.Append("@`_.Literal` :");
          LiteralPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          builder.Append("@`_.Rpar` :");
          RparPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append(")");
          builder.Append(")");
        }
      }
      
      /// <summary>
      /// Matches a BQColumnDefinitionList by its single ColumnsDefinition list, which is delegated
      /// to one sequence matcher.
      /// </summary>
      public class BQColumnDefinitionListMatcher : BaseTypeMatcher 
      {
        private ISeqMatcher<SqlColumnDefinition> ColumnsDefinitionPropMatcher;
        public BQColumnDefinitionListMatcher(ISeqMatcher<SqlColumnDefinition> ColumnsDefinitionPropMatcher)
        {
          this.ColumnsDefinitionPropMatcher = ColumnsDefinitionPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
          if (compound is BQColumnDefinitionList __compatt)
          {
            IMatchResult MatchResult = new MatchResult(true);
            // No other property is checked, so the outcome is the sequence matcher's result merged
            // into an initial success.
            var OpMatchResult = ColumnsDefinitionPropMatcher.Match(0, __compatt.ColumnsDefinition);
            if (!OpMatchResult.Success)
            {
              return OpMatchResult;
            }
            MatchResult = MatchResult.Combine(OpMatchResult);
            return MatchResult;
          }
          else
          {
            return MatchResult.Fail;
          }
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
          IMatchResult CurrentBindings = currBs;
          if (compound is BQColumnDefinitionList __compatt)
          {
            // Each binding set the sequence matcher yields is passed straight through; when it
            // yields none, neither does this method.
            foreach (var m in ColumnsDefinitionPropMatcher.MultiMatch(0, __compatt.ColumnsDefinition, CurrentBindings, ctxt))
            {
              CurrentBindings = m;
              yield return CurrentBindings;
            }
          }
        }
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
          builder.Append("(");
          builder.Append("BQColumnDefinitionList _");
          builder.Append(": (");
          builder.Append("(");
          builder.Append("@`_.ColumnsDefinition` :");
          ColumnsDefinitionPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append(")");
          builder.Append(")");
        }
      }
      
      /// <summary>
      /// Matches a BQConstraintNameDefinition from an optional IfExists part and a required Name.
      /// </summary>
      public class BQConstraintNameDefinitionMatcher : BaseTypeMatcher 
      {
        private OptionMatcher IfExistsPropMatcher;
        private IMatcher NamePropMatcher;
        public BQConstraintNameDefinitionMatcher(OptionMatcher IfExistsPropMatcher, IMatcher NamePropMatcher)
        {
          this.IfExistsPropMatcher = IfExistsPropMatcher;
          this.NamePropMatcher = NamePropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
          if (compound is BQConstraintNameDefinition __compatt)
          {
            IMatchResult MatchResult = new MatchResult(true);
            // Unlike the parentheses of BQCollate, the optional IfExists value is matched as a
            // compound node through MatchCompound, not as an atom; the present/absent agreement
            // rule is otherwise the same.
            var OpMatchResult = __compatt.IfExists.HasValue && IfExistsPropMatcher.Specified ? IfExistsPropMatcher.Matcher.MatchCompound(__compatt.IfExists.Value) : (!__compatt.IfExists.HasValue && !IfExistsPropMatcher.Specified ? new MatchResult(true) : Zenletia.Common.Tools.Matching.MatchResult.Fail);
            if (!OpMatchResult.Success)
            {
              return OpMatchResult;
            }
            MatchResult = MatchResult.Combine(OpMatchResult);
            OpMatchResult = NamePropMatcher.MatchCompound(__compatt.Name);
            if (!OpMatchResult.Success)
            {
              return OpMatchResult;
            }
            MatchResult = MatchResult.Combine(OpMatchResult);
            return MatchResult;
          }
          else
          {
            return MatchResult.Fail;
          }
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
          IMatchResult CurrentBindings = currBs;
          if (compound is BQConstraintNameDefinition __compatt)
          {
            IEnumerable<IMatchResult> tempResult0;
            // On disagreement about IfExists, the enumeration ends before Name is tried.
            if (__compatt.IfExists.HasValue && IfExistsPropMatcher.Specified)
              tempResult0 = IfExistsPropMatcher.Matcher.MultiMatchCompound(__compatt.IfExists.Value, CurrentBindings, ctxt);
            else if(!__compatt.IfExists.HasValue && !IfExistsPropMatcher.Specified)
              tempResult0 = MatchResult.SingleElementSequence(CurrentBindings); 
            else
              yield break;
            foreach (var m in tempResult0)
            {
              CurrentBindings = m;
              // Name's matcher extends whichever bindings the IfExists step produced, so 2
              // IfExists alternatives with 1 Name alternative each give two results.
              foreach (var m1 in NamePropMatcher.MultiMatchCompound(__compatt.Name, CurrentBindings, ctxt))
              {
                CurrentBindings = m1;
                yield return CurrentBindings;
              }
            }
          }
        }
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
          builder.Append("(");
          builder.Append("BQConstraintNameDefinition _");
          builder.Append(": (");
          builder.Append("(");
          builder.Append("@`_.IfExists` :");
          IfExistsPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          builder.Append("@`_.Name` :");
          NamePropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append(")");
          builder.Append(")");
        }
      }
      
      /// <summary>
      /// Matches a BQDefaultCollate by passing its Collate child to a single sub-matcher.
      /// </summary>
      public class BQDefaultCollateMatcher : BaseTypeMatcher 
      {
        private IMatcher CollatePropMatcher;
        public BQDefaultCollateMatcher(IMatcher CollatePropMatcher)
        {
          this.CollatePropMatcher = CollatePropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
          if (compound is BQDefaultCollate __compatt)
          {
            IMatchResult MatchResult = new MatchResult(true);
            var OpMatchResult = CollatePropMatcher.MatchCompound(__compatt.Collate);
            if (!OpMatchResult.Success)
            {
              return OpMatchResult;
            }
            MatchResult = MatchResult.Combine(OpMatchResult);
            return MatchResult;
          }
          else
          {
            return MatchResult.Fail;
          }
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
          IMatchResult CurrentBindings = currBs;
          if (compound is BQDefaultCollate __compatt)
          {
            foreach (var m in CollatePropMatcher.MultiMatchCompound(__compatt.Collate, CurrentBindings, ctxt))
            {
              CurrentBindings = m;
              yield return CurrentBindings;
            }
          }
        }
        /// <summary>
        /// Output has the form (BQDefaultCollate _: ((@`_.Collate` :X))), with X the sub-matcher's
        /// text.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
          builder.Append("(");
          builder.Append("BQDefaultCollate _");
          builder.Append(": (");
          builder.Append("(");
          builder.Append("@`_.Collate` :");
          CollatePropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append(")");
          builder.Append(")");
        }
      }
      
      /// <summary>
      /// Matches BQExceptionCondition nodes by type alone: no sub-matchers are held and the
      /// constructor takes none.
      /// </summary>
      public class BQExceptionConditionMatcher : BaseTypeMatcher 
      {
        public BQExceptionConditionMatcher()
        {
        }
        /// <summary>
        /// Any BQExceptionCondition succeeds with a new success result; the node's contents are not
        /// inspected.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
          if (compound is BQExceptionCondition __compatt)
          {
            IMatchResult MatchResult = new MatchResult(true);
            return MatchResult;
          }
          else
          {
            return MatchResult.Fail;
          }
        }
        /// <summary>
        /// Yields the incoming bindings once, unchanged, for a matching type and nothing otherwise,
        /// so it neither adds nor removes bindings in an enclosing match.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
          IMatchResult CurrentBindings = currBs;
          if (compound is BQExceptionCondition __compatt)
          {
            yield return CurrentBindings;
          }
          else
            yield break;
        }
        /// <summary>
        /// With no properties, the pattern is just (BQExceptionCondition _).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
          builder.Append("(");
          builder.Append("BQExceptionCondition _");
          builder.Append(")");
        }
      }
      
      /// <summary>
      /// Matches a BQOptions node through its OptionsList, a sequence of ISqlDdlOption items
      /// handled by one sequence matcher.
      /// </summary>
      public class BQOptionsMatcher : BaseTypeMatcher 
      {
        private ISeqMatcher<ISqlDdlOption> OptionsListPropMatcher;
        public BQOptionsMatcher(ISeqMatcher<ISqlDdlOption> OptionsListPropMatcher)
        {
          this.OptionsListPropMatcher = OptionsListPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
          if (compound is BQOptions __compatt)
          {
            IMatchResult MatchResult = new MatchResult(true);
            var OpMatchResult = OptionsListPropMatcher.Match(0, __compatt.OptionsList);
            if (!OpMatchResult.Success)
            {
              return OpMatchResult;
            }
            MatchResult = MatchResult.Combine(OpMatchResult);
            return MatchResult;
          }
          else
          {
            return MatchResult.Fail;
          }
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
          IMatchResult CurrentBindings = currBs;
          if (compound is BQOptions __compatt)
          {
            // Bindings from the sequence matcher pass through as they come; zero alternatives mean
            // no result.
            foreach (var m in OptionsListPropMatcher.MultiMatch(0, __compatt.OptionsList, CurrentBindings, ctxt))
            {
              CurrentBindings = m;
              yield return CurrentBindings;
            }
          }
        }
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
          builder.Append("(");
          builder.Append("BQOptions _");
          builder.Append(": (");
          builder.Append("(");
          builder.Append("@`_.OptionsList` :");
          OptionsListPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append(")");
          builder.Append(")");
        }
      }
      
      /// <summary>
      /// Type-only matcher for BQPythonLanguage, built like the BQExceptionCondition matcher: it
      /// succeeds on type, yields the incoming bindings once and writes the pattern
      /// (BQPythonLanguage _).
      /// </summary>
      public class BQPythonLanguageMatcher : BaseTypeMatcher 
      {
        public BQPythonLanguageMatcher()
        {
        }
        public override IMatchResult Match(ICompound compound)
        {
          if (compound is BQPythonLanguage __compatt)
          {
            IMatchResult MatchResult = new MatchResult(true);
            return MatchResult;
          }
          else
          {
            return MatchResult.Fail;
          }
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
          IMatchResult CurrentBindings = currBs;
          if (compound is BQPythonLanguage __compatt)
          {
            yield return CurrentBindings;
          }
          else
            yield break;
        }
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
          builder.Append("(");
          builder.Append("BQPythonLanguage _");
          builder.Append(")");
        }
      }
      
      /// <summary>
      /// Matches a BQSafeCast by CastOperand and then Target, the same shape as the format cast
      /// matcher without FormatString.
      /// </summary>
      public class BQSafeCastMatcher : BaseTypeMatcher 
      {
        private IMatcher CastOperandPropMatcher;
        private IMatcher TargetPropMatcher;
        /// <summary>
        /// Both sub-matchers are dereferenced on every match of a BQSafeCast, so neither may be
        /// null.
        /// </summary>
        public BQSafeCastMatcher(IMatcher CastOperandPropMatcher, IMatcher TargetPropMatcher)
        {
          this.CastOperandPropMatcher = CastOperandPropMatcher;
          this.TargetPropMatcher = TargetPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
          if (compound is BQSafeCast __compatt)
          {
            IMatchResult MatchResult = new MatchResult(true);
            // If CastOperand succeeds and Target fails, the caller receives the Target matcher's
            // failing result and the CastOperand result is discarded.
            var OpMatchResult = CastOperandPropMatcher.MatchCompound(__compatt.CastOperand);
            if (!OpMatchResult.Success)
            {
              return OpMatchResult;
            }
            MatchResult = MatchResult.Combine(OpMatchResult);
            OpMatchResult = TargetPropMatcher.MatchCompound(__compatt.Target);
            if (!OpMatchResult.Success)
            {
              return OpMatchResult;
            }
            MatchResult = MatchResult.Combine(OpMatchResult);
            return MatchResult;
          }
          else
          {
            return MatchResult.Fail;
          }
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
          IMatchResult CurrentBindings = currBs;
          if (compound is BQSafeCast __compatt)
          {
            // Every Target alternative is tried under every CastOperand alternative, so 2 and 2
            // give four yielded binding sets.
            foreach (var m in CastOperandPropMatcher.MultiMatchCompound(__compatt.CastOperand, CurrentBindings, ctxt))
            {
              CurrentBindings = m;
              foreach (var m1 in TargetPropMatcher.MultiMatchCompound(__compatt.Target, CurrentBindings, ctxt))
              {
                CurrentBindings = m1;
                yield return CurrentBindings;
              }
            }
          }
        }
        /// <summary>
        /// Produces (BQSafeCast _: ((@`_.CastOperand` :X)&amp;(@`_.Target` :Y))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
          builder.Append("(");
          builder.Append("BQSafeCast _");
          builder.Append(": (");
          builder.Append("(");
          builder.Append("@`_.CastOperand` :");
          CastOperandPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          builder.Append("@`_.Target` :");
          TargetPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append(")");
          builder.Append(")");
        }
      }
      
      public partial class BQSetLocalVariableMatcher : BaseTypeMatcher 
      {
        /// <summary>
        /// Lpar, Rpar and AssignExpression are optional on the node, each paired with an
        /// OptionMatcher; VariableName is a list handled by a sequence matcher.
        /// </summary>
        private OptionMatcher LparPropMatcher;
        private ISeqMatcher<SqlName> VariableNamePropMatcher;
        private OptionMatcher RparPropMatcher;
        private OptionMatcher AssignExpressionPropMatcher;
        public BQSetLocalVariableMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<SqlName> VariableNamePropMatcher, OptionMatcher RparPropMatcher, OptionMatcher AssignExpressionPropMatcher)
        {
          this.LparPropMatcher = LparPropMatcher;
          this.VariableNamePropMatcher = VariableNamePropMatcher;
          this.RparPropMatcher = RparPropMatcher;
          this.AssignExpressionPropMatcher = AssignExpressionPropMatcher;
        }
        /// <summary>
        /// Checks the four parts in node order, Lpar, VariableName, Rpar and AssignExpression, and
        /// returns the first failing result. For example, take a node with no parentheses but with
        /// an assignment, matched against a pattern that leaves both parentheses unspecified and
        /// specifies the assignment. It passes both parenthesis steps as plain successes and
        /// succeeds only if VariableName and the assignment matcher both succeed.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
          if (compound is BQSetLocalVariable __compatt)
          {
            IMatchResult MatchResult = new MatchResult(true);
            // Parentheses are atoms, so MatchAtom is used here and again for Rpar.
            var OpMatchResult = __compatt.Lpar.HasValue && LparPropMatcher.Specified ? LparPropMatcher.Matcher.MatchAtom(__compatt.Lpar.Value) : (!__compatt.Lpar.HasValue && !LparPropMatcher.Specified ? new MatchResult(true) : Zenletia.Common.Tools.Matching.MatchResult.Fail);
            if (!OpMatchResult.Success)
            {
              return OpMatchResult;
            }
            MatchResult = MatchResult.Combine(OpMatchResult);
            // The VariableName list is checked before Rpar, so a name mismatch is reported even
            // when the parentheses would also disagree.
            OpMatchResult = VariableNamePropMatcher.Match(0, __compatt.VariableName);
            if (!OpMatchResult.Success)
            {
              return OpMatchResult;
            }
            MatchResult = MatchResult.Combine(OpMatchResult);
            OpMatchResult = __compatt.Rpar.HasValue && RparPropMatcher.Specified ? RparPropMatcher.Matcher.MatchAtom(__compatt.Rpar.Value) : (!__compatt.Rpar.HasValue && !RparPropMatcher.Specified ? new MatchResult(true) : Zenletia.Common.Tools.Matching.MatchResult.Fail);
            if (!OpMatchResult.Success)
            {
              return OpMatchResult;
            }
            MatchResult = MatchResult.Combine(OpMatchResult);
            // AssignExpression is a compound child, so MatchCompound is used. A pattern that
            // specifies an assignment fails against a node without one, and an unspecified pattern
            // fails against a node that has one.
            OpMatchResult = __compatt.AssignExpression.HasValue && AssignExpressionPropMatcher.Specified ? AssignExpressionPropMatcher.Matcher.MatchCompound(__compatt.AssignExpression.Value) : (!__compatt.AssignExpression.HasValue && !AssignExpressionPropMatcher.Specified ? new MatchResult(true) : Zenletia.Common.Tools.Matching.MatchResult.Fail);
            if (!OpMatchResult.Success)
            {
              return OpMatchResult;
            }
            MatchResult = MatchResult.Combine(OpMatchResult);
            return MatchResult;
          }
          else
          {
            return MatchResult.Fail;
          }
        }
      }
      
    }
}
