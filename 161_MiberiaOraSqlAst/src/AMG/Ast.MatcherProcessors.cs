/*
 * Matchers that test constraint AST nodes against a pattern, one matcher class per node type, each
 * holding sub-matchers for that node's properties. Each Match first checks the node's runtime
 * type, then runs the property matchers in a fixed order, returns the first failing sub-result,
 * and otherwise folds the successes together with Combine. Each MultiMatchCompound walks the same
 * properties lazily, feeding the result from one property into the matcher for the next through
 * nested loops, so every combination of property results is yielded. GenerateMatchinePattern
 * writes a textual form of the pattern, recursing into the property matchers in the same order the
 * matching uses.
 */
namespace Miberia.Ora.Sql.Ast.AMG;

using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Collections.Generic;
using System.Text;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
   public partial class OraForeignKeyConstraintMatcher : BaseTypeMatcher
   {
      /// <summary>
      /// Checks that the node is an OraForeignKeyConstraint, then tests ConstraintName,
      /// ReferentialConstraint and State in that order. The first failing property's own result is
      /// returned unchanged rather than MatchResult.Fail. Successes are folded into one result with
      /// Combine.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
         OraForeignKeyConstraint specificCompound;
         IMatchResult result;
         if (compound is OraForeignKeyConstraint)
         {
            specificCompound = (OraForeignKeyConstraint)compound;
            result = new MatchResult(true);
            IMatchResult subMatchResult;
            // ConstraintName is optional on both sides, giving three outcomes. When a value is
            // present and the pattern specifies a matcher, the value is delegated to that matcher.
            // When both are absent, it counts as a match. A value without a matcher, or a matcher
            // without a value, fails.
            if (specificCompound.ConstraintName.HasValue 
                && this.ConstraintNamePropMatcher.Specified)
            {
               subMatchResult = this.ConstraintNamePropMatcher.Matcher
                  .MatchCompound(specificCompound.ConstraintName.Value);
            }
            else if (!specificCompound.ConstraintName.HasValue
                && !this.ConstraintNamePropMatcher.Specified)
            {
               subMatchResult = new MatchResult(true);
            }
            else
            {
               subMatchResult = MatchResult.Fail;
            }
            
            // Returning here stops before the later properties, so their matchers never run for
            // this node.
            if (!subMatchResult.Success)
            {
               return subMatchResult;
            }
            // Folding each success into result lets the returned value carry what every property
            // matcher reported, not only the last one.
            result = result.Combine(subMatchResult);
            // ReferentialConstraint is matched directly, without the presence check used for the
            // two optional properties.
            subMatchResult = this.ReferentialConstraintPropMatcher
               .MatchCompound(specificCompound.ReferentialConstraint);
            if (!subMatchResult.Success)
            {
               return subMatchResult;
            }
            result = result.Combine(subMatchResult);
            // State follows the same presence rule as ConstraintName: both present delegates, both
            // absent succeeds, and either alone fails.
            if (specificCompound.State.HasValue 
                && this.StatePropMatcher.Specified)
            {
               subMatchResult = this.StatePropMatcher.Matcher
                  .MatchCompound(specificCompound.State.Value);
            }
            else if (!specificCompound.State.HasValue
                && !this.StatePropMatcher.Specified)
            {
               subMatchResult = new MatchResult(true);
            }
            else
            {
               subMatchResult = MatchResult.Fail;
            }
            
            if (!subMatchResult.Success)
            {
               return subMatchResult;
            }
            result = result.Combine(subMatchResult);
         }
         else
         {
            // A node of any other type fails outright without touching any property matcher.
            result = MatchResult.Fail;
         }
         
         return result;
      }
      
      /// <summary>
      /// Lazily enumerates every way the node can match, starting from currBs. Each property level
      /// receives a result produced by the level above, so the loops nest in the same property
      /// order as Match. A node of another type yields an empty sequence instead of a failure
      /// value.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
         var currResult = currBs;
         if (compound is OraForeignKeyConstraint)
         {
            var specificCompound = (OraForeignKeyConstraint)compound;
            IEnumerable<IMatchResult> mrs;
            // A presence mismatch on ConstraintName ends the sequence before anything is yielded.
            // When both the value and the matcher are absent, the incoming result passes through
            // as a one-element sequence.
            if (specificCompound.ConstraintName.HasValue
                    && this.ConstraintNamePropMatcher.Specified)
            {
               mrs = this.ConstraintNamePropMatcher.Matcher
                  .MultiMatchCompound(specificCompound.ConstraintName.Value, currResult, ctxt);
            }
            else if (specificCompound.ConstraintName.HasValue || this.ConstraintNamePropMatcher.Specified)
            {
               yield break;
            }
            else
            {
               mrs = MatchResult.SingleElementSequence(currResult);
            }
            // Each ConstraintName result seeds its own pass over ReferentialConstraint. For
            // example, 2 name results and 3 referential results for each give 6 inputs to the
            // State step, in name-major order.
            foreach (var mr0 in mrs)
            {
            IEnumerable<IMatchResult> mrs0;
               currResult = mr0;
               // currResult was just set to mr0, so the referential matcher extends this
               // particular ConstraintName result rather than the original currBs.
               foreach (var mr1 in this.ReferentialConstraintPropMatcher
                  .MultiMatchCompound(specificCompound.ReferentialConstraint, currResult, ctxt))
               {
               
               currResult = mr1;
               // The State presence check does not depend on mr1. When it fails, the yield break
               // runs on the first inner pass and ends the whole enumeration, not just this
               // branch.
               if (specificCompound.State.HasValue
                       && this.StatePropMatcher.Specified)
               {
                  mrs0 = this.StatePropMatcher.Matcher
                     .MultiMatchCompound(specificCompound.State.Value, currResult, ctxt);
               }
               else if (!specificCompound.State.HasValue
                   && !this.StatePropMatcher.Specified)
               {
                  mrs0 = MatchResult.SingleElementSequence(currResult);
               }
               else
               {
                  yield break;
               }
               
               // Each State result is yielded as a finished match for the whole node, carrying
               // everything threaded through the outer loops.
               foreach (var mr2 in mrs0)
               {
                  currResult = mr2;
                  yield return currResult;
               }
               }
            }
         }
      }
      
      /// <summary>
      /// Writes the type name, then the three property patterns joined with &amp;, each tagged with
      /// its property path. With sub-patterns A, B and C it produces (OraForeignKeyConstraint _:
      /// ((@`_.ConstraintName` :A)&amp;(@`_.ReferentialConstraint` :B)&amp;(@`_.State` :C))).
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
         builder.Append("(");
         builder.Append("OraForeignKeyConstraint _");
         builder.Append(": (");
         builder.Append("(");
         builder.Append("@`_.ConstraintName` :");
         // The ConstraintName sub-pattern is written whether or not the option is specified, so
         // what appears here is left to that matcher.
         ConstraintNamePropMatcher.GenerateMatchinePattern(builder);
         builder.Append(")");
         builder.Append("&");
         builder.Append("(");
         builder.Append("@`_.ReferentialConstraint` :");
         ReferentialConstraintPropMatcher.GenerateMatchinePattern(builder);
         builder.Append(")");
         builder.Append("&");
         builder.Append("(");
         builder.Append("@`_.State` :");
         StatePropMatcher.GenerateMatchinePattern(builder);
         builder.Append(")");
         builder.Append(")");
         builder.Append(")");
      }
   }

   /// <summary>
   /// Matches OraRefConstraint nodes on their single Identifier property, which is a compound
   /// child.
   /// </summary>
   public class OraRefConstraintMatcher : BaseTypeMatcher
   {
      /// <summary>
      /// Matcher applied to the node's Identifier; it is set only by the constructor.
      /// </summary>
      private IMatcher IdentifierPropMatcher;

      public OraRefConstraintMatcher(IMatcher IdentifierPropMatcher)
      {
         this.IdentifierPropMatcher = IdentifierPropMatcher;
      }

      /// <summary>
      /// Returns MatchResult.Fail for any other node type. Otherwise it returns the Identifier
      /// matcher's own failing result, or that result combined onto an initial success.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
         OraRefConstraint specificCompound;
         IMatchResult result;
         if (compound is OraRefConstraint)
         {
            specificCompound = (OraRefConstraint)compound;
            result = new MatchResult(true);
            IMatchResult subMatchResult;
            subMatchResult = this.IdentifierPropMatcher
               .MatchCompound(specificCompound.Identifier);
            if (!subMatchResult.Success)
            {
               return subMatchResult;
            }
            result = result.Combine(subMatchResult);
         }
         else
         {
            result = MatchResult.Fail;
         }
         
         return result;
      }
      
      /// <summary>
      /// Yields one result for each result of the Identifier matcher, each built on currBs. A node
      /// of another type gives an empty sequence.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
         var currResult = currBs;
         if (compound is OraRefConstraint)
         {
            var specificCompound = (OraRefConstraint)compound;
            foreach (var mr0 in this.IdentifierPropMatcher
               .MultiMatchCompound(specificCompound.Identifier, currResult, ctxt))
            {
            
            currResult = mr0;
            yield return currResult;
            }
         }
      }
      
      /// <summary>
      /// Produces (OraRefConstraint _: ((@`_.Identifier` :X))), where X is whatever the Identifier
      /// matcher writes.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
         builder.Append("(");
         builder.Append("OraRefConstraint _");
         builder.Append(": (");
         builder.Append("(");
         builder.Append("@`_.Identifier` :");
         IdentifierPropMatcher.GenerateMatchinePattern(builder);
         builder.Append(")");
         builder.Append(")");
         builder.Append(")");
      }
   }

   /// <summary>
   /// Matches OraScopeForConstraint nodes on Identifier and then ScopeTable; neither property has
   /// an optional presence check.
   /// </summary>
   public class OraScopeForConstraintMatcher : BaseTypeMatcher
   {
      private IMatcher IdentifierPropMatcher;
      private IMatcher ScopeTablePropMatcher;

      public OraScopeForConstraintMatcher(IMatcher IdentifierPropMatcher, IMatcher ScopeTablePropMatcher)
      {
         this.IdentifierPropMatcher = IdentifierPropMatcher;
         this.ScopeTablePropMatcher = ScopeTablePropMatcher;
      }

      /// <summary>
      /// Identifier is tested first, so a failing Identifier returns its own result and ScopeTable
      /// is never examined.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
         OraScopeForConstraint specificCompound;
         IMatchResult result;
         if (compound is OraScopeForConstraint)
         {
            specificCompound = (OraScopeForConstraint)compound;
            result = new MatchResult(true);
            IMatchResult subMatchResult;
            subMatchResult = this.IdentifierPropMatcher
               .MatchCompound(specificCompound.Identifier);
            if (!subMatchResult.Success)
            {
               return subMatchResult;
            }
            result = result.Combine(subMatchResult);
            subMatchResult = this.ScopeTablePropMatcher
               .MatchCompound(specificCompound.ScopeTable);
            if (!subMatchResult.Success)
            {
               return subMatchResult;
            }
            result = result.Combine(subMatchResult);
         }
         else
         {
            result = MatchResult.Fail;
         }
         
         return result;
      }
      
      /// <summary>
      /// Uses two nested loops, where each Identifier result becomes the starting result for
      /// ScopeTable. If Identifier yields 2 results and ScopeTable yields 3 for each, 6 results
      /// come out in Identifier-major order. If either yields none, nothing is produced.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
         var currResult = currBs;
         if (compound is OraScopeForConstraint)
         {
            var specificCompound = (OraScopeForConstraint)compound;
            foreach (var mr0 in this.IdentifierPropMatcher
               .MultiMatchCompound(specificCompound.Identifier, currResult, ctxt))
            {
            
            currResult = mr0;
            // ScopeTable is matched against the current Identifier result, so anything recorded
            // while matching Identifier is visible to this step.
            foreach (var mr1 in this.ScopeTablePropMatcher
               .MultiMatchCompound(specificCompound.ScopeTable, currResult, ctxt))
            {
            
            currResult = mr1;
            yield return currResult;
            }
            }
         }
      }
      
      /// <summary>
      /// With sub-patterns X and Y this produces (OraScopeForConstraint _: ((@`_.Identifier`
      /// :X)&amp;(@`_.ScopeTable` :Y))), keeping the same order as the matching.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
         builder.Append("(");
         builder.Append("OraScopeForConstraint _");
         builder.Append(": (");
         builder.Append("(");
         builder.Append("@`_.Identifier` :");
         IdentifierPropMatcher.GenerateMatchinePattern(builder);
         builder.Append(")");
         builder.Append("&");
         builder.Append("(");
         builder.Append("@`_.ScopeTable` :");
         ScopeTablePropMatcher.GenerateMatchinePattern(builder);
         builder.Append(")");
         builder.Append(")");
         builder.Append(")");
      }
   }

   /// <summary>
   /// Matches OraConstraintState nodes through a sequence matcher over their Items collection, not
   /// a single-value matcher.
   /// </summary>
   public class OraConstraintStateMatcher : BaseTypeMatcher
   {
      /// <summary>
      /// Sequence matcher typed to OraConstraintStateItem; it is given the whole Items collection
      /// and a starting position.
      /// </summary>
      private ISeqMatcher<OraConstraintStateItem> ItemsPropMatcher;

      public OraConstraintStateMatcher(ISeqMatcher<OraConstraintStateItem> ItemsPropMatcher)
      {
         this.ItemsPropMatcher = ItemsPropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
         OraConstraintState specificCompound;
         IMatchResult result;
         if (compound is OraConstraintState)
         {
            specificCompound = (OraConstraintState)compound;
            result = new MatchResult(true);
            IMatchResult subMatchResult;
            // Matching starts at position 0 of Items. The sequence matcher's result alone decides
            // success for the whole node.
            subMatchResult = this.ItemsPropMatcher
               .Match(0, specificCompound.Items);
            if (!subMatchResult.Success)
            {
               return subMatchResult;
            }
            result = result.Combine(subMatchResult);
         }
         else
         {
            result = MatchResult.Fail;
         }
         
         return result;
      }
      
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
         var currResult = currBs;
         if (compound is OraConstraintState)
         {
            var specificCompound = (OraConstraintState)compound;
            // Multi-match also starts at position 0, and each result the sequence matcher yields
            // is passed straight through on top of currBs.
            foreach (var mr0 in this.ItemsPropMatcher
               .MultiMatch(0, specificCompound.Items, currResult, ctxt))
            {
            
            currResult = mr0;
            yield return currResult;
            }
         }
      }
      
      /// <summary>
      /// Produces (OraConstraintState _: ((@`_.Items` :S))), where S is the sequence matcher's own
      /// pattern text.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
         builder.Append("(");
         builder.Append("OraConstraintState _");
         builder.Append(": (");
         builder.Append("(");
         builder.Append("@`_.Items` :");
         ItemsPropMatcher.GenerateMatchinePattern(builder);
         builder.Append(")");
         builder.Append(")");
         builder.Append(")");
      }
   }

   /// <summary>
   /// Matches OraInitially nodes on ImmediateOrDeferred, a property checked with the atom entry
   /// points rather than the compound ones.
   /// </summary>
   public class OraInitiallyMatcher : BaseTypeMatcher
   {
      private IMatcher ImmediateOrDeferredPropMatcher;

      public OraInitiallyMatcher(IMatcher ImmediateOrDeferredPropMatcher)
      {
         this.ImmediateOrDeferredPropMatcher = ImmediateOrDeferredPropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
         OraInitially specificCompound;
         IMatchResult result;
         if (compound is OraInitially)
         {
            specificCompound = (OraInitially)compound;
            result = new MatchResult(true);
            IMatchResult subMatchResult;
            // MatchAtom is used because ImmediateOrDeferred is passed as an atom value, unlike the
            // compound children matched elsewhere in this file.
            subMatchResult = this.ImmediateOrDeferredPropMatcher
               .MatchAtom(specificCompound.ImmediateOrDeferred);
            if (!subMatchResult.Success)
            {
               return subMatchResult;
            }
            result = result.Combine(subMatchResult);
         }
         else
         {
            result = MatchResult.Fail;
         }
         
         return result;
      }
      
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
         var currResult = currBs;
         if (compound is OraInitially)
         {
            var specificCompound = (OraInitially)compound;
            // The multi-match uses MultiMatchAtom for the same reason, yielding one result per
            // atom match built on currBs.
            foreach (var mr0 in this.ImmediateOrDeferredPropMatcher
               .MultiMatchAtom(specificCompound.ImmediateOrDeferred, currResult, ctxt))
            {
            
            currResult = mr0;
            yield return currResult;
            }
         }
      }
      
      /// <summary>
      /// Produces (OraInitially _: ((@`_.ImmediateOrDeferred` :K)), with K written by the atom
      /// matcher.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
         builder.Append("(");
         builder.Append("OraInitially _");
         builder.Append(": (");
         builder.Append("(");
         builder.Append("@`_.ImmediateOrDeferred` :");
         ImmediateOrDeferredPropMatcher.GenerateMatchinePattern(builder);
         builder.Append(")");
         builder.Append(")");
         builder.Append(")");
      }
   }

   /// <summary>
   /// Matches OraNotDeferrable nodes on their optional Not property, using an OptionMatcher instead
   /// of a plain IMatcher.
   /// </summary>
   public class OraNotDeferrableMatcher : BaseTypeMatcher
   {
      /// <summary>
      /// Specified tells whether the pattern constrains Not at all, and Matcher is the atom matcher
      /// used when both Specified and a value are present.
      /// </summary>
      private OptionMatcher NotPropMatcher;

      public OraNotDeferrableMatcher(OptionMatcher NotPropMatcher)
      {
         this.NotPropMatcher = NotPropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
         OraNotDeferrable specificCompound;
         IMatchResult result;
         if (compound is OraNotDeferrable)
         {
            specificCompound = (OraNotDeferrable)compound;
            result = new MatchResult(true);
            IMatchResult subMatchResult;
            // Applies the same three-outcome presence rule as the optional properties of the
            // foreign key matcher, but uses MatchAtom because Not is an atom.
            if (specificCompound.Not.HasValue 
                && this.NotPropMatcher.Specified)
            {
               subMatchResult = this.NotPropMatcher.Matcher
                  .MatchAtom(specificCompound.Not.Value);
            }
            else if (!specificCompound.Not.HasValue
                && !this.NotPropMatcher.Specified)
            {
               subMatchResult = new MatchResult(true);
            }
            else
            {
               subMatchResult = MatchResult.Fail;
            }
            
            if (!subMatchResult.Success)
            {
               return subMatchResult;
            }
            result = result.Combine(subMatchResult);
         }
         else
         {
            result = MatchResult.Fail;
         }
         
         return result;
      }
      
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
         var currResult = currBs;
         if (compound is OraNotDeferrable)
         {
            var specificCompound = (OraNotDeferrable)compound;
            IEnumerable<IMatchResult> mrs0;
            // A presence mismatch returns from the iterator before the loop starts, so nothing at
            // all is yielded. When both are absent, currBs passes through unchanged as the only
            // result.
            if (specificCompound.Not.HasValue
                    && this.NotPropMatcher.Specified)
            {
               mrs0 = this.NotPropMatcher.Matcher
                  .MultiMatchAtom(specificCompound.Not.Value, currResult, ctxt);
            }
            else if (specificCompound.Not.HasValue || this.NotPropMatcher.Specified)
            {
               yield break;
            }
            else
            {
               mrs0 = MatchResult.SingleElementSequence(currResult);
            }
            foreach (var mr0 in mrs0)
            {
            
            currResult = mr0;
            yield return currResult;
            }
         }
      }
      
      /// <summary>
      /// The option matcher writes its own text for Not, including the case where it is not
      /// specified.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
         builder.Append("(");
         builder.Append("OraNotDeferrable _");
         builder.Append(": (");
         builder.Append("(");
         builder.Append("@`_.Not` :");
         NotPropMatcher.GenerateMatchinePattern(builder);
         builder.Append(")");
         builder.Append(")");
         builder.Append(")");
      }
   }

   /// <summary>
   /// Matches OraConstraintStateEnableDisable nodes on one atom property, EnableDisableKeyword.
   /// </summary>
   public class OraConstraintStateEnableDisableMatcher : BaseTypeMatcher
   {
      private IMatcher EnableDisableKeywordPropMatcher;

      public OraConstraintStateEnableDisableMatcher(IMatcher EnableDisableKeywordPropMatcher)
      {
         this.EnableDisableKeywordPropMatcher = EnableDisableKeywordPropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
         OraConstraintStateEnableDisable specificCompound;
         IMatchResult result;
         if (compound is OraConstraintStateEnableDisable)
         {
            specificCompound = (OraConstraintStateEnableDisable)compound;
            result = new MatchResult(true);
            IMatchResult subMatchResult;
            // The keyword is matched as an atom, and on success the result is combined onto an
            // initial success.
            subMatchResult = this.EnableDisableKeywordPropMatcher
               .MatchAtom(specificCompound.EnableDisableKeyword);
            if (!subMatchResult.Success)
            {
               return subMatchResult;
            }
            result = result.Combine(subMatchResult);
         }
         else
         {
            result = MatchResult.Fail;
         }
         
         return result;
      }
      
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
         var currResult = currBs;
         if (compound is OraConstraintStateEnableDisable)
         {
            var specificCompound = (OraConstraintStateEnableDisable)compound;
            // Yields one result per atom match, each starting from currBs; a node of another type
            // yields nothing.
            foreach (var mr0 in this.EnableDisableKeywordPropMatcher
               .MultiMatchAtom(specificCompound.EnableDisableKeyword, currResult, ctxt))
            {
            
            currResult = mr0;
            yield return currResult;
            }
         }
      }
      
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
         builder.Append("(");
         builder.Append("OraConstraintStateEnableDisable _");
         builder.Append(": (");
         builder.Append("(");
         builder.Append("@`_.EnableDisableKeyword` :");
         EnableDisableKeywordPropMatcher.GenerateMatchinePattern(builder);
         builder.Append(")");
         builder.Append(")");
         builder.Append(")");
      }
   }

   /// <summary>
   /// Matches OraConstraintStateExceptionClause nodes on their ExceptionClause child, which is
   /// matched as a compound.
   /// </summary>
   public class OraConstraintStateExceptionClauseMatcher : BaseTypeMatcher
   {
      private IMatcher ExceptionClausePropMatcher;

      public OraConstraintStateExceptionClauseMatcher(IMatcher ExceptionClausePropMatcher)
      {
         this.ExceptionClausePropMatcher = ExceptionClausePropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
         OraConstraintStateExceptionClause specificCompound;
         IMatchResult result;
         if (compound is OraConstraintStateExceptionClause)
         {
            specificCompound = (OraConstraintStateExceptionClause)compound;
            result = new MatchResult(true);
            IMatchResult subMatchResult;
            // ExceptionClause goes through MatchCompound, so the sub-matcher sees a child node
            // rather than an atom.
            subMatchResult = this.ExceptionClausePropMatcher
               .MatchCompound(specificCompound.ExceptionClause);
            if (!subMatchResult.Success)
            {
               return subMatchResult;
            }
            result = result.Combine(subMatchResult);
         }
         else
         {
            result = MatchResult.Fail;
         }
         
         return result;
      }
      
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
         var currResult = currBs;
         if (compound is OraConstraintStateExceptionClause)
         {
            var specificCompound = (OraConstraintStateExceptionClause)compound;
            // Each result of the compound multi-match on ExceptionClause is yielded directly as a
            // match for the whole node.
            foreach (var mr0 in this.ExceptionClausePropMatcher
               .MultiMatchCompound(specificCompound.ExceptionClause, currResult, ctxt))
            {
            
            currResult = mr0;
            yield return currResult;
            }
         }
      }
      
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
         builder.Append("(");
         builder.Append("OraConstraintStateExceptionClause _");
         builder.Append(": (");
         builder.Append("(");
         builder.Append("@`_.ExceptionClause` :");
         ExceptionClausePropMatcher.GenerateMatchinePattern(builder);
         builder.Append(")");
         builder.Append(")");
         builder.Append(")");
      }
   }

   /// <summary>
   /// Matches OraConstraintStateRelyNoRely nodes on the atom property RelyNorelyKeyword.
   /// </summary>
   public class OraConstraintStateRelyNoRelyMatcher : BaseTypeMatcher
   {
      private IMatcher RelyNorelyKeywordPropMatcher;

      public OraConstraintStateRelyNoRelyMatcher(IMatcher RelyNorelyKeywordPropMatcher)
      {
         this.RelyNorelyKeywordPropMatcher = RelyNorelyKeywordPropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
         OraConstraintStateRelyNoRely specificCompound;
         IMatchResult result;
         if (compound is OraConstraintStateRelyNoRely)
         {
            specificCompound = (OraConstraintStateRelyNoRely)compound;
            result = new MatchResult(true);
            IMatchResult subMatchResult;
            // A failing keyword match returns the matcher's own result; a success is combined onto
            // an initial success.
            subMatchResult = this.RelyNorelyKeywordPropMatcher
               .MatchAtom(specificCompound.RelyNorelyKeyword);
            if (!subMatchResult.Success)
            {
               return subMatchResult;
            }
            result = result.Combine(subMatchResult);
         }
         else
         {
            result = MatchResult.Fail;
         }
         
         return result;
      }
      
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
         var currResult = currBs;
         if (compound is OraConstraintStateRelyNoRely)
         {
            var specificCompound = (OraConstraintStateRelyNoRely)compound;
            // Each keyword match, built on currBs, is yielded as one result for the node.
            foreach (var mr0 in this.RelyNorelyKeywordPropMatcher
               .MultiMatchAtom(specificCompound.RelyNorelyKeyword, currResult, ctxt))
            {
            
            currResult = mr0;
            yield return currResult;
            }
         }
      }
      
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
         builder.Append("(");
         builder.Append("OraConstraintStateRelyNoRely _");
         builder.Append(": (");
         builder.Append("(");
         builder.Append("@`_.RelyNorelyKeyword` :");
         RelyNorelyKeywordPropMatcher.GenerateMatchinePattern(builder);
         builder.Append(")");
         builder.Append(")");
         builder.Append(")");
      }
   }

   /// <summary>
   /// Matches OraConstraintStateUsingIndex nodes on their UsingIndexClause child, which is matched
   /// as a compound.
   /// </summary>
   public class OraConstraintStateUsingIndexMatcher : BaseTypeMatcher
   {
      private IMatcher UsingIndexClausePropMatcher;

      public OraConstraintStateUsingIndexMatcher(IMatcher UsingIndexClausePropMatcher)
      {
         this.UsingIndexClausePropMatcher = UsingIndexClausePropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
         OraConstraintStateUsingIndex specificCompound;
         IMatchResult result;
         if (compound is OraConstraintStateUsingIndex)
         {
            specificCompound = (OraConstraintStateUsingIndex)compound;
            result = new MatchResult(true);
            IMatchResult subMatchResult;
            // UsingIndexClause is delegated to MatchCompound, so its matcher decides how the
            // clause's own properties are checked.
            subMatchResult = this.UsingIndexClausePropMatcher
               .MatchCompound(specificCompound.UsingIndexClause);
            if (!subMatchResult.Success)
            {
               return subMatchResult;
            }
            result = result.Combine(subMatchResult);
         }
         else
         {
            result = MatchResult.Fail;
         }
         
         return result;
      }
      
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
         var currResult = currBs;
         if (compound is OraConstraintStateUsingIndex)
         {
            var specificCompound = (OraConstraintStateUsingIndex)compound;
            // Passes currBs into the clause matcher and yields each result it produces, in the
            // order that matcher gives them.
            foreach (var mr0 in this.UsingIndexClausePropMatcher
               .MultiMatchCompound(specificCompound.UsingIndexClause, currResult, ctxt))
            {
            
            currResult = mr0;
            yield return currResult;
            }
         }
      }
      
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
         builder.Append("(");
         builder.Append("OraConstraintStateUsingIndex _");
         builder.Append(": (");
         builder.Append("(");
         builder.Append("@`_.UsingIndexClause` :");
         UsingIndexClausePropMatcher.GenerateMatchinePattern(builder);
         builder.Append(")");
         builder.Append(")");
         builder.Append(")");
      }
   }

   public partial class OraConstraintStateValidateNoValidateMatcher : BaseTypeMatcher
   {
      /// <summary>
      /// Atom matcher for ValidateNoValidateKeyword; it is set only by the constructor.
      /// </summary>
      private IMatcher ValidateNoValidateKeywordPropMatcher;

      public OraConstraintStateValidateNoValidateMatcher(IMatcher ValidateNoValidateKeywordPropMatcher)
      {
         this.ValidateNoValidateKeywordPropMatcher = ValidateNoValidateKeywordPropMatcher;
      }

      /// <summary>
      /// Returns MatchResult.Fail for any other node type. Otherwise it returns the keyword
      /// matcher's failing result, or that result combined onto an initial success.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
         OraConstraintStateValidateNoValidate specificCompound;
         IMatchResult result;
         if (compound is OraConstraintStateValidateNoValidate)
         {
            specificCompound = (OraConstraintStateValidateNoValidate)compound;
            result = new MatchResult(true);
            IMatchResult subMatchResult;
            // The keyword is matched as an atom, in the same way as the other keyword-based
            // constraint state matchers.
            subMatchResult = this.ValidateNoValidateKeywordPropMatcher
               .MatchAtom(specificCompound.ValidateNoValidateKeyword);
            if (!subMatchResult.Success)
            {
               return subMatchResult;
            }
            result = result.Combine(subMatchResult);
         }
         else
         {
            result = MatchResult.Fail;
         }
         
         return result;
      }
   }
}
