/*
 * Builds matcher objects for SQL window syntax nodes: frame extents and bounds, frame units,
 * window function calls, partition clauses, window clauses and window specifications. Each method
 * casts the incoming compound to one concrete node type, prepares matchers for that node's
 * children with the same context, and passes them to the matching Factory method. Choice children
 * are prepared as a kind number plus the matcher of the chosen branch. Optional children become
 * option matchers that get null when the value is absent. List children go through the compound
 * sequence matcher.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
namespace Miberia.AnsiSql.AST.AMG
{
   public abstract partial class MatcherProcessor : BaseMatcherProcessor
   {

      public virtual IMatcher PrepareWindowFrameExtentMatcher(ICompound xP, IPrepareContext ctxt)
      {
         // The explicit cast throws InvalidCastException for any other node type, so xP must
         // already be a SqlWindowFrameExtent; every method below has the same precondition for its
         // own type.
         var comp = (SqlWindowFrameExtent)xP;
         // Only ChoiceKind.Value1 selects Value1; any other kind value falls through to Value2.
         // The kind is passed as an Int32 together with the matcher of the branch that was taken.
         return Factory.CreateSqlWindowFrameExtentMatcher(
            PrepareChoiceTypeMatcher((Int32)(comp.ExtentValue.Kind), ((comp.ExtentValue.Kind == ChoiceKind.Value1) ? 
                        PrepareTypeMatcher((ICompound /*SqlWindowFrameBetween*/)(comp.ExtentValue.Value1), ctxt) : 
                        PrepareTypeMatcher((ICompound /*SqlWindowFrameBetween*/)(comp.ExtentValue.Value2), ctxt))));
      }

      public virtual IMatcher PrepareWindowFrameFollowingMatcher(ICompound xP, IPrepareContext ctxt)
      {
         var comp = (SqlWindowFrameFollowing)xP;
         // A following bound has one child, its unsigned literal, which is prepared as a nested
         // compound.
         return Factory.CreateSqlWindowFrameFollowingMatcher(
            PrepareTypeMatcher((ICompound /*SqlUnsignedLiteral*/)(comp.UnsignedValue), ctxt));
      }

      public virtual IMatcher PrepareWindowFramePrecedingMatcher(ICompound xP, IPrepareContext ctxt)
      {
         var comp = (SqlWindowFramePreceding)xP;
         // Built the same way as the following bound, with the preceding factory in its place.
         return Factory.CreateSqlWindowFramePrecedingMatcher(
            PrepareTypeMatcher((ICompound /*SqlUnsignedLiteral*/)(comp.UnsignedValue), ctxt));
      }

      public virtual IMatcher PrepareRowsUnitMatcher(ICompound xP, IPrepareContext ctxt)
      {
         var comp = (SqlRowsUnit)xP;
         // Unit nodes have no children, so the factory gets no arguments; the cast only enforces
         // the node type.
         return Factory.CreateSqlRowsUnitMatcher(
            );
      }

      public virtual IMatcher PrepareGroupsUnitMatcher(ICompound xP, IPrepareContext ctxt)
      {
         var comp = (SqlGroupsUnit)xP;
         return Factory.CreateSqlGroupsUnitMatcher(
            );
      }

      public virtual IMatcher PrepareRangeUnitMatcher(ICompound xP, IPrepareContext ctxt)
      {
         var comp = (SqlRangeUnit)xP;
         return Factory.CreateSqlRangeUnitMatcher(
            );
      }

      public virtual IMatcher PrepareWindowFunctionExprMatcher(ICompound xP, IPrepareContext ctxt)
      {
         var comp = (SqlWindowFunctionExpr)xP;
         // The function type matcher is prepared first, then the name-or-specification matcher,
         // and both are passed in that order.
         return Factory.CreateSqlWindowFunctionExprMatcher(
                        PrepareTypeMatcher((ICompound /*SqlWindowFunctionType*/)(comp.WindowFunctionType), ctxt), PrepareTypeMatcher((ICompound /*SqlWindowNameOrSpecification*/)(comp.NameOrSpecification), ctxt));
      }

      public virtual IMatcher PrepareWindowNameOrSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
      {
         var comp = (SqlWindowNameOrSpecification)xP;
         // Kind Value1 is prepared as a window name; any other kind is prepared as a full window
         // specification.
         return Factory.CreateSqlWindowNameOrSpecificationMatcher(
            PrepareChoiceTypeMatcher((Int32)(comp.NameOrSpec.Kind), ((comp.NameOrSpec.Kind == ChoiceKind.Value1) ? 
                        PrepareTypeMatcher((ICompound /*SqlName*/)(comp.NameOrSpec.Value1), ctxt) : 
                        PrepareTypeMatcher((ICompound /*SqlWindowSpecification*/)(comp.NameOrSpec.Value2), ctxt))));
      }

      public virtual IMatcher PrepareWindowPartitionClauseMatcher(ICompound xP, IPrepareContext ctxt)
      {
         var comp = (SqlWindowPartitionClause)xP;
         // The optional parentheses are atoms rather than compounds and use false as the first
         // option argument, unlike the true used by the other optional parts in this class. The
         // partition references in between form a required sequence.
         return Factory.CreateSqlWindowPartitionClauseMatcher(
            PrepareOptionTypeMatcher( false, comp.Lpar.HasValue ? PrepareAtomValueMatcher((Atom/*String*/)(comp.Lpar.Value), ctxt) : null ), PrepareCompoundSequenceTypeMatcher((ISequence<ICompound /*SqlWindowPartitionColumnReference*/>)(comp.PartitionReference), ctxt), PrepareOptionTypeMatcher( false, comp.Rpar.HasValue ? PrepareAtomValueMatcher((Atom/*String*/)(comp.Rpar.Value), ctxt) : null ));
      }

      public virtual IMatcher PrepareWindowPartitionColumnReferenceMatcher(ICompound xP, IPrepareContext ctxt)
      {
         var comp = (SqlWindowPartitionColumnReference)xP;
         // The column name is always prepared; the collation is included only when Collate has a
         // value and is otherwise null.
         return Factory.CreateSqlWindowPartitionColumnReferenceMatcher(
                        PrepareTypeMatcher((ICompound /*SqlName*/)(comp.Column), ctxt), PrepareOptionTypeMatcher( true, comp.Collate.HasValue ? PrepareTypeMatcher((ICompound /*SqlName*/)(comp.Collate.Value), ctxt) : null ));
      }

      public virtual IMatcher PrepareWindowClauseMatcher(ICompound xP, IPrepareContext ctxt)
      {
         var comp = (SqlWindowClause)xP;
         // The window definition list is passed to the sequence matcher as a whole.
         return Factory.CreateSqlWindowClauseMatcher(
                        PrepareCompoundSequenceTypeMatcher((ISequence<ICompound /*SqlWindowDefinition*/>)(comp.WindowDefinitionList), ctxt));
      }

      public virtual IMatcher PrepareWindowSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
      {
         var comp = (SqlWindowSpecification)xP;
         // Each of the four optional parts becomes its own option matcher, in the order existing
         // name, partition, order by, frame. A missing part gives null rather than being dropped,
         // so the argument positions stay fixed.
         return Factory.CreateSqlWindowSpecificationMatcher(
            PrepareOptionTypeMatcher( true, comp.ExistingWindowName.HasValue ? PrepareTypeMatcher((ICompound /*SqlName*/)(comp.ExistingWindowName.Value), ctxt) : null ), PrepareOptionTypeMatcher( true, comp.PartitionClause.HasValue ? PrepareTypeMatcher((ICompound /*SqlWindowPartitionClause*/)(comp.PartitionClause.Value), ctxt) : null ), PrepareOptionTypeMatcher( true, comp.OrderByClause.HasValue ? PrepareTypeMatcher((ICompound /*SqlOrderByClause*/)(comp.OrderByClause.Value), ctxt) : null ), PrepareOptionTypeMatcher( true, comp.FrameClause.HasValue ? PrepareTypeMatcher((ICompound /*SqlWindowFrameExtent*/)(comp.FrameClause.Value), ctxt) : null ));
      }
   }
}
