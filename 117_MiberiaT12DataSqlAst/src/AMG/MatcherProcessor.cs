/*
 * Builds a matcher tree from a parsed syntax node by mirroring its shape, with one Prepare method
 * per node class. Each method casts the incoming compound to its concrete node class and prepares
 * one child matcher per field. It then passes those matchers, in field order, to the Factory
 * method named after the node. Required fields go through PrepareTypeMatcher or
 * PrepareAtomValueMatcher, optional ones through PrepareOptionTypeMatcher, sequences through
 * PrepareCompoundSequenceTypeMatcher, and the one two-way choice through PrepareChoiceTypeMatcher.
 * The same context is handed to every child preparation, and the virtual methods let a subclass
 * replace the handling of one node kind.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
    
        /// <summary>
        /// Prepares a matcher for a node holding a single required child, RangeExpressionValues,
        /// and wraps it in the matching factory product.
        /// </summary>
        public virtual IMatcher PrepareRangeExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The direct cast throws InvalidCastException if the dispatcher passes a node of
            // another class, so each Prepare method must only be reached for its own node type.
            TdRangeExpression x = (TdRangeExpression)xP;
            IMatcher rangeExpressionValues_m = this.PrepareTypeMatcher(x.RangeExpressionValues, ctxt);
            return Factory.CreateTdRangeExpressionMatcher(rangeExpressionValues_m);
        }
    
        /// <summary>
        /// Combines a sequence field with an optional field; the sequence is always prepared, the
        /// optional one only when present.
        /// </summary>
        public virtual IMatcher PrepareRangeExpressionBetweenMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdRangeExpressionBetween x = (TdRangeExpressionBetween)xP;
            // Sequence fields are handed to PrepareCompoundSequenceTypeMatcher as a whole rather
            // than element by element here.
            var expressionSequence_m = this.PrepareCompoundSequenceTypeMatcher(x.ExpressionSequence, ctxt);
            // When UnknownValue is absent, null is passed as the inner matcher, so
            // PrepareOptionTypeMatcher receives only the flag and no child to match.
            var unknownValue_m = this.PrepareOptionTypeMatcher(true, x.UnknownValue.HasValue ? this.PrepareTypeMatcher(x.UnknownValue.Value, ctxt) : null);
            return Factory.CreateTdRangeExpressionBetweenMatcher(expressionSequence_m, unknownValue_m);
        }
    
        /// <summary>
        /// Single-child node: the NoRange field is required and is prepared recursively through
        /// PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareRangeExpressionNoRangeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdRangeExpressionNoRange x = (TdRangeExpressionNoRange)xP;
            IMatcher noRange_m = this.PrepareTypeMatcher(x.NoRange, ctxt);
            return Factory.CreateTdRangeExpressionNoRangeMatcher(noRange_m);
        }
    
        /// <summary>
        /// Expression is required and Each is optional; the factory gets them in that order.
        /// </summary>
        public virtual IMatcher PrepareRangeExpressionStartEachMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdRangeExpressionStartEach x = (TdRangeExpressionStartEach)xP;
            IMatcher expression_m = this.PrepareTypeMatcher(x.Expression, ctxt);
            // The flag is true here because the optional child is a compound prepared with
            // PrepareTypeMatcher; every optional atom in this file passes false instead.
            var each_m = this.PrepareOptionTypeMatcher(true, x.Each.HasValue ? this.PrepareTypeMatcher(x.Each.Value, ctxt) : null);
            return Factory.CreateTdRangeExpressionStartEachMatcher(expression_m, each_m);
        }
    
        /// <summary>
        /// Node with no fields: the factory call takes no arguments, so only the node's class is
        /// matched.
        /// </summary>
        public virtual IMatcher PrepareRangeExpressionUnknownMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The cast is kept even though nothing is read from x, so a node of the wrong class
            // still fails here rather than producing a fieldless matcher.
            TdRangeExpressionUnknown x = (TdRangeExpressionUnknown)xP;
            return Factory.CreateTdRangeExpressionUnknownMatcher();
        }
    
        /// <summary>
        /// Wraps the single required Where child in the node's matcher.
        /// </summary>
        public virtual IMatcher PrepareRangeExpressionWhereMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdRangeExpressionWhere x = (TdRangeExpressionWhere)xP;
            IMatcher where_m = this.PrepareTypeMatcher(x.Where, ctxt);
            return Factory.CreateTdRangeExpressionWhereMatcher(where_m);
        }
    
        /// <summary>
        /// Holds the only two-way choice field in this file, followed by an optional With child.
        /// </summary>
        public virtual IMatcher PrepareAddDropRangeExpressionWithMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdAddDropRangeExpressionWith x = (TdAddDropRangeExpressionWith)xP;
            // The Kind value is cast to int and passed on, and exactly one branch is prepared:
            // Kind 1 prepares Value1, any other Kind prepares Value2. For example Kind 2 yields a
            // choice matcher tagged 2 around the Value2 matcher.
            var action_m = this.PrepareChoiceTypeMatcher((int)x.Action.Kind, x.Action.Kind == 1 ? this.PrepareTypeMatcher(x.Action.Value1, ctxt) : this.PrepareTypeMatcher(x.Action.Value2, ctxt));
            // Prepared after the choice, matching the factory's argument order.
            var with_m = this.PrepareOptionTypeMatcher(true, x.With.HasValue ? this.PrepareTypeMatcher(x.With.Value, ctxt) : null);
            return Factory.CreateTdAddDropRangeExpressionWithMatcher(action_m, with_m);
        }
    
        /// <summary>
        /// Wraps the required RangeExpression child.
        /// </summary>
        public virtual IMatcher PrepareAddRangeExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdAddRangeExpression x = (TdAddRangeExpression)xP;
            IMatcher rangeExpression_m = this.PrepareTypeMatcher(x.RangeExpression, ctxt);
            return Factory.CreateTdAddRangeExpressionMatcher(rangeExpression_m);
        }
    
        /// <summary>
        /// Mixes optional atoms (Lpar, Rpar), a required sequence and an optional compound child,
        /// prepared in declaration order.
        /// </summary>
        public virtual IMatcher PrepareAlterPartitioningPartitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdAlterPartitioningPartition x = (TdAlterPartitioningPartition)xP;
            // Optional atoms use PrepareAtomValueMatcher for the inner value and pass false as the
            // flag.
            var lpar_m = this.PrepareOptionTypeMatcher(false, x.Lpar.HasValue ? this.PrepareAtomValueMatcher(x.Lpar.Value, ctxt) : null);
            // The sequence sits between the two optional atoms, and the factory receives the four
            // matchers in this same order.
            var partitioningLevel_m = this.PrepareCompoundSequenceTypeMatcher(x.PartitioningLevel, ctxt);
            var rpar_m = this.PrepareOptionTypeMatcher(false, x.Rpar.HasValue ? this.PrepareAtomValueMatcher(x.Rpar.Value, ctxt) : null);
            // Optional compound child, so the flag is true and the inner matcher comes from
            // PrepareTypeMatcher.
            var firstWith_m = this.PrepareOptionTypeMatcher(true, x.FirstWith.HasValue ? this.PrepareTypeMatcher(x.FirstWith.Value, ctxt) : null);
            return Factory.CreateTdAlterPartitioningPartitionMatcher(lpar_m, partitioningLevel_m, rpar_m, firstWith_m);
        }
    
        /// <summary>
        /// Required RangeExpression plus an optional AddRangeExpression child.
        /// </summary>
        public virtual IMatcher PrepareDropRangeExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdDropRangeExpression x = (TdDropRangeExpression)xP;
            IMatcher rangeExpression_m = this.PrepareTypeMatcher(x.RangeExpression, ctxt);
            // If AddRangeExpression is absent the option matcher gets null as its inner matcher.
            var addRangeExpression_m = this.PrepareOptionTypeMatcher(true, x.AddRangeExpression.HasValue ? this.PrepareTypeMatcher(x.AddRangeExpression.Value, ctxt) : null);
            return Factory.CreateTdDropRangeExpressionMatcher(rangeExpression_m, addRangeExpression_m);
        }
    
        /// <summary>
        /// Fieldless node; the matcher checks only that the node is of this class.
        /// </summary>
        public virtual IMatcher PrepareNotPartitionedMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdNotPartitioned x = (TdNotPartitioned)xP;
            return Factory.CreateTdNotPartitionedMatcher();
        }
    
        /// <summary>
        /// Wraps the required Normalize child.
        /// </summary>
        public virtual IMatcher PrepareAlterTableAddNormalizeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdAlterTableAddNormalize x = (TdAlterTableAddNormalize)xP;
            IMatcher normalize_m = this.PrepareTypeMatcher(x.Normalize, ctxt);
            return Factory.CreateTdAlterTableAddNormalizeMatcher(normalize_m);
        }
    
        /// <summary>
        /// Five fields: optional Keyword, optional atoms around a required ColumnValue sequence,
        /// and optional NodeValue.
        /// </summary>
        public virtual IMatcher PrepareAlterOptionsAddColumnNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdAlterOptionsAddColumnName x = (TdAlterOptionsAddColumnName)xP;
            // Keyword is an optional compound here, unlike the required atom Keyword in
            // PrepareAlterTableSetResetDownMatcher.
            var keyword_m = this.PrepareOptionTypeMatcher(true, x.Keyword.HasValue ? this.PrepareTypeMatcher(x.Keyword.Value, ctxt) : null);
            var lpar_m = this.PrepareOptionTypeMatcher(false, x.Lpar.HasValue ? this.PrepareAtomValueMatcher(x.Lpar.Value, ctxt) : null);
            // The sequence is always prepared, even if it is empty; only the surrounding atoms may
            // be missing.
            var columnValue_m = this.PrepareCompoundSequenceTypeMatcher(x.ColumnValue, ctxt);
            var rpar_m = this.PrepareOptionTypeMatcher(false, x.Rpar.HasValue ? this.PrepareAtomValueMatcher(x.Rpar.Value, ctxt) : null);
            var nodeValue_m = this.PrepareOptionTypeMatcher(true, x.NodeValue.HasValue ? this.PrepareTypeMatcher(x.NodeValue.Value, ctxt) : null);
            return Factory.CreateTdAlterOptionsAddColumnNameMatcher(keyword_m, lpar_m, columnValue_m, rpar_m, nodeValue_m);
        }
    
        /// <summary>
        /// Only a ColumnNames sequence, handed to the factory as one matcher.
        /// </summary>
        public virtual IMatcher PrepareAlterOptionsAddColumnNameConstraintMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdAlterOptionsAddColumnNameConstraint x = (TdAlterOptionsAddColumnNameConstraint)xP;
            var columnNames_m = this.PrepareCompoundSequenceTypeMatcher(x.ColumnNames, ctxt);
            return Factory.CreateTdAlterOptionsAddColumnNameConstraintMatcher(columnNames_m);
        }
    
        /// <summary>
        /// Optional Constraint atom followed by an optional Name compound; either or both may be
        /// absent.
        /// </summary>
        public virtual IMatcher PrepareAlterOptionsDropCheckMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdAlterOptionsDropCheck x = (TdAlterOptionsDropCheck)xP;
            // Absent Constraint gives an option matcher with a null inner matcher and flag false.
            var constraint_m = this.PrepareOptionTypeMatcher(false, x.Constraint.HasValue ? this.PrepareAtomValueMatcher(x.Constraint.Value, ctxt) : null);
            var name_m = this.PrepareOptionTypeMatcher(true, x.Name.HasValue ? this.PrepareTypeMatcher(x.Name.Value, ctxt) : null);
            return Factory.CreateTdAlterOptionsDropCheckMatcher(constraint_m, name_m);
        }
    
        /// <summary>
        /// Here Name is required, unlike the optional Name in the neighbouring drop methods.
        /// </summary>
        public virtual IMatcher PrepareAlterOptionsDropConstraintNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdAlterOptionsDropConstraintName x = (TdAlterOptionsDropConstraintName)xP;
            IMatcher name_m = this.PrepareTypeMatcher(x.Name, ctxt);
            return Factory.CreateTdAlterOptionsDropConstraintNameMatcher(name_m);
        }
    
        /// <summary>
        /// Same optional Constraint and Name prefix as PrepareAlterOptionsDropCheckMatcher, plus a
        /// required ForeignNode.
        /// </summary>
        public virtual IMatcher PrepareAlterOptionsDropForeignMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdAlterOptionsDropForeign x = (TdAlterOptionsDropForeign)xP;
            var constraint_m = this.PrepareOptionTypeMatcher(false, x.Constraint.HasValue ? this.PrepareAtomValueMatcher(x.Constraint.Value, ctxt) : null);
            var name_m = this.PrepareOptionTypeMatcher(true, x.Name.HasValue ? this.PrepareTypeMatcher(x.Name.Value, ctxt) : null);
            // ForeignNode is required and prepared unconditionally, so the factory gets three
            // matchers even when both optional ones are empty.
            IMatcher foreignNode_m = this.PrepareTypeMatcher(x.ForeignNode, ctxt);
            return Factory.CreateTdAlterOptionsDropForeignMatcher(constraint_m, name_m, foreignNode_m);
        }
    
        /// <summary>
        /// Required Name first, then an optional Identity atom.
        /// </summary>
        public virtual IMatcher PrepareAlterOptionsDropIdentityMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdAlterOptionsDropIdentity x = (TdAlterOptionsDropIdentity)xP;
            IMatcher name_m = this.PrepareTypeMatcher(x.Name, ctxt);
            // Identity is an atom, so it goes through PrepareAtomValueMatcher and the flag is
            // false.
            var identity_m = this.PrepareOptionTypeMatcher(false, x.Identity.HasValue ? this.PrepareAtomValueMatcher(x.Identity.Value, ctxt) : null);
            return Factory.CreateTdAlterOptionsDropIdentityMatcher(name_m, identity_m);
        }
    
        /// <summary>
        /// Fieldless node; only the class is checked.
        /// </summary>
        public virtual IMatcher PrepareAlterOptionsDropInconsistentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdAlterOptionsDropInconsistent x = (TdAlterOptionsDropInconsistent)xP;
            return Factory.CreateTdAlterOptionsDropInconsistentMatcher();
        }
    
        /// <summary>
        /// Wraps the required PeriodSpecification child.
        /// </summary>
        public virtual IMatcher PrepareAlterOptionsDropPeriodForMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdAlterOptionsDropPeriodFor x = (TdAlterOptionsDropPeriodFor)xP;
            IMatcher periodSpecification_m = this.PrepareTypeMatcher(x.PeriodSpecification, ctxt);
            return Factory.CreateTdAlterOptionsDropPeriodForMatcher(periodSpecification_m);
        }
    
        /// <summary>
        /// Only a SequenceName sequence field.
        /// </summary>
        public virtual IMatcher PrepareAlterOptionsDropSequenceNameConstraintMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdAlterOptionsDropSequenceNameConstraint x = (TdAlterOptionsDropSequenceNameConstraint)xP;
            var sequenceName_m = this.PrepareCompoundSequenceTypeMatcher(x.SequenceName, ctxt);
            return Factory.CreateTdAlterOptionsDropSequenceNameConstraintMatcher(sequenceName_m);
        }
    
        /// <summary>
        /// Optional Constraint atom, optional Name compound and required CheckNode, in that order.
        /// </summary>
        public virtual IMatcher PrepareAlterOptionsModifyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdAlterOptionsModify x = (TdAlterOptionsModify)xP;
            var constraint_m = this.PrepareOptionTypeMatcher(false, x.Constraint.HasValue ? this.PrepareAtomValueMatcher(x.Constraint.Value, ctxt) : null);
            var name_m = this.PrepareOptionTypeMatcher(true, x.Name.HasValue ? this.PrepareTypeMatcher(x.Name.Value, ctxt) : null);
            IMatcher checkNode_m = this.PrepareTypeMatcher(x.CheckNode, ctxt);
            return Factory.CreateTdAlterOptionsModifyMatcher(constraint_m, name_m, checkNode_m);
        }
    
        /// <summary>
        /// Three required children, all prepared with PrepareTypeMatcher and passed in the order
        /// OldName, RenameAsTo, NewName.
        /// </summary>
        public virtual IMatcher PrepareAlterOptionsRenameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdAlterOptionsRename x = (TdAlterOptionsRename)xP;
            // Swapping the preparation order would not change the result, but the factory
            // arguments must stay in this order.
            IMatcher oldName_m = this.PrepareTypeMatcher(x.OldName, ctxt);
            IMatcher renameAsTo_m = this.PrepareTypeMatcher(x.RenameAsTo, ctxt);
            IMatcher newName_m = this.PrepareTypeMatcher(x.NewName, ctxt);
            return Factory.CreateTdAlterOptionsRenameMatcher(oldName_m, renameAsTo_m, newName_m);
        }
    
        /// <summary>
        /// Fieldless node matched by class alone.
        /// </summary>
        public virtual IMatcher PrepareAlterTableDropNormalizeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdAlterTableDropNormalize x = (TdAlterTableDropNormalize)xP;
            return Factory.CreateTdAlterTableDropNormalizeMatcher();
        }
    
        /// <summary>
        /// Six fields alternating between optional compounds and optional atoms, with QuoteString
        /// the only required child.
        /// </summary>
        public virtual IMatcher PrepareAlterTableFromTimeZoneMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdAlterTableFromTimeZone x = (TdAlterTableFromTimeZone)xP;
            // Sign is optional and compound, so the flag is true.
            var sign_m = this.PrepareOptionTypeMatcher(true, x.Sign.HasValue ? this.PrepareTypeMatcher(x.Sign.Value, ctxt) : null);
            IMatcher quoteString_m = this.PrepareTypeMatcher(x.QuoteString, ctxt);
            // Comma and Comma2 are optional atoms and each gets its own option matcher with flag
            // false.
            var comma_m = this.PrepareOptionTypeMatcher(false, x.Comma.HasValue ? this.PrepareAtomValueMatcher(x.Comma.Value, ctxt) : null);
            var timeDateWZ_m = this.PrepareOptionTypeMatcher(true, x.TimeDateWZ.HasValue ? this.PrepareTypeMatcher(x.TimeDateWZ.Value, ctxt) : null);
            var comma2_m = this.PrepareOptionTypeMatcher(false, x.Comma2.HasValue ? this.PrepareAtomValueMatcher(x.Comma2.Value, ctxt) : null);
            var withTimeZone_m = this.PrepareOptionTypeMatcher(true, x.WithTimeZone.HasValue ? this.PrepareTypeMatcher(x.WithTimeZone.Value, ctxt) : null);
            return Factory.CreateTdAlterTableFromTimeZoneMatcher(sign_m, quoteString_m, comma_m, timeDateWZ_m, comma2_m, withTimeZone_m);
        }
    
        /// <summary>
        /// The largest node here: six optional atoms, an optional compound, a sequence flanked by
        /// optional atoms, and an optional compound at the end.
        /// </summary>
        public virtual IMatcher PrepareAlterTableModifyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdAlterTableModify x = (TdAlterTableModify)xP;
            // Each of the six leading atoms is optional on its own, so any subset can be absent,
            // each giving an option matcher with a null inner matcher.
            var no_m = this.PrepareOptionTypeMatcher(false, x.No.HasValue ? this.PrepareAtomValueMatcher(x.No.Value, ctxt) : null);
            var not_m = this.PrepareOptionTypeMatcher(false, x.Not.HasValue ? this.PrepareAtomValueMatcher(x.Not.Value, ctxt) : null);
            var unique_m = this.PrepareOptionTypeMatcher(false, x.Unique.HasValue ? this.PrepareAtomValueMatcher(x.Unique.Value, ctxt) : null);
            var primary_m = this.PrepareOptionTypeMatcher(false, x.Primary.HasValue ? this.PrepareAtomValueMatcher(x.Primary.Value, ctxt) : null);
            var aMP_m = this.PrepareOptionTypeMatcher(false, x.AMP.HasValue ? this.PrepareAtomValueMatcher(x.AMP.Value, ctxt) : null);
            var index_m = this.PrepareOptionTypeMatcher(false, x.Index.HasValue ? this.PrepareAtomValueMatcher(x.Index.Value, ctxt) : null);
            // The only compound among the leading optional fields, so it alone passes true.
            var indexOrNotNamed_m = this.PrepareOptionTypeMatcher(true, x.IndexOrNotNamed.HasValue ? this.PrepareTypeMatcher(x.IndexOrNotNamed.Value, ctxt) : null);
            var lpar_m = this.PrepareOptionTypeMatcher(false, x.Lpar.HasValue ? this.PrepareAtomValueMatcher(x.Lpar.Value, ctxt) : null);
            // SequenceIdents is the only field always prepared.
            var sequenceIdents_m = this.PrepareCompoundSequenceTypeMatcher(x.SequenceIdents, ctxt);
            var rpar_m = this.PrepareOptionTypeMatcher(false, x.Rpar.HasValue ? this.PrepareAtomValueMatcher(x.Rpar.Value, ctxt) : null);
            var alterPartitioning_m = this.PrepareOptionTypeMatcher(true, x.AlterPartitioning.HasValue ? this.PrepareTypeMatcher(x.AlterPartitioning.Value, ctxt) : null);
            // The factory takes eleven matchers, one per field, in declaration order.
            return Factory.CreateTdAlterTableModifyMatcher(no_m, not_m, unique_m, primary_m, aMP_m, index_m, indexOrNotNamed_m, lpar_m, sequenceIdents_m, rpar_m, alterPartitioning_m);
        }
    
        /// <summary>
        /// Five optional atoms and nothing required, so a node with none of them set still yields
        /// five empty option matchers.
        /// </summary>
        public virtual IMatcher PrepareAlterTableReleaseRowsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdAlterTableReleaseRows x = (TdAlterTableReleaseRows)xP;
            // Each atom is checked with HasValue independently; none depends on another being
            // present.
            var deleted_m = this.PrepareOptionTypeMatcher(false, x.Deleted.HasValue ? this.PrepareAtomValueMatcher(x.Deleted.Value, ctxt) : null);
            var and_m = this.PrepareOptionTypeMatcher(false, x.And.HasValue ? this.PrepareAtomValueMatcher(x.And.Value, ctxt) : null);
            var reset_m = this.PrepareOptionTypeMatcher(false, x.Reset.HasValue ? this.PrepareAtomValueMatcher(x.Reset.Value, ctxt) : null);
            var load_m = this.PrepareOptionTypeMatcher(false, x.Load.HasValue ? this.PrepareAtomValueMatcher(x.Load.Value, ctxt) : null);
            var identity_m = this.PrepareOptionTypeMatcher(false, x.Identity.HasValue ? this.PrepareAtomValueMatcher(x.Identity.Value, ctxt) : null);
            return Factory.CreateTdAlterTableReleaseRowsMatcher(deleted_m, and_m, reset_m, load_m, identity_m);
        }
    
        /// <summary>
        /// Only an AlterOptions sequence.
        /// </summary>
        public virtual IMatcher PrepareAlterTableSequenceAlterOptionsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdAlterTableSequenceAlterOptions x = (TdAlterTableSequenceAlterOptions)xP;
            var alterOptions_m = this.PrepareCompoundSequenceTypeMatcher(x.AlterOptions, ctxt);
            return Factory.CreateTdAlterTableSequenceAlterOptionsMatcher(alterOptions_m);
        }
    
        /// <summary>
        /// Its single field is a required atom, so PrepareAtomValueMatcher is called directly
        /// without an option wrapper.
        /// </summary>
        public virtual IMatcher PrepareAlterTableSetResetDownMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdAlterTableSetResetDown x = (TdAlterTableSetResetDown)xP;
            // No HasValue check is needed because Keyword is not optional on this node.
            IMatcher keyword_m = this.PrepareAtomValueMatcher(x.Keyword, ctxt);
            return Factory.CreateTdAlterTableSetResetDownMatcher(keyword_m);
        }
    
        /// <summary>
        /// Required TableOptions followed by an optional AlterOptions compound.
        /// </summary>
        public virtual IMatcher PrepareAlterTableTableAlterOptionsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdAlterTableTableAlterOptions x = (TdAlterTableTableAlterOptions)xP;
            IMatcher tableOptions_m = this.PrepareTypeMatcher(x.TableOptions, ctxt);
            // Here AlterOptions is a single optional child, unlike the sequence of the same name
            // in PrepareAlterTableSequenceAlterOptionsMatcher.
            var alterOptions_m = this.PrepareOptionTypeMatcher(true, x.AlterOptions.HasValue ? this.PrepareTypeMatcher(x.AlterOptions.Value, ctxt) : null);
            return Factory.CreateTdAlterTableTableAlterOptionsMatcher(tableOptions_m, alterOptions_m);
        }
    
        /// <summary>
        /// Two required compound children, Name and ArgumentList.
        /// </summary>
        public virtual IMatcher PrepareAmbiguousCastOrFunctionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdAmbiguousCastOrFunction x = (TdAmbiguousCastOrFunction)xP;
            IMatcher name_m = this.PrepareTypeMatcher(x.Name, ctxt);
            IMatcher argumentList_m = this.PrepareTypeMatcher(x.ArgumentList, ctxt);
            return Factory.CreateTdAmbiguousCastOrFunctionMatcher(name_m, argumentList_m);
        }
    
        /// <summary>
        /// Wraps the required AtTimeZoneValue child.
        /// </summary>
        public virtual IMatcher PrepareAtTimeZoneMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdAtTimeZone x = (TdAtTimeZone)xP;
            IMatcher atTimeZoneValue_m = this.PrepareTypeMatcher(x.AtTimeZoneValue, ctxt);
            return Factory.CreateTdAtTimeZoneMatcher(atTimeZoneValue_m);
        }
    
        /// <summary>
        /// Required Expr and CastArgument, both prepared recursively.
        /// </summary>
        public virtual IMatcher PrepareCastMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdCast x = (TdCast)xP;
            IMatcher expr_m = this.PrepareTypeMatcher(x.Expr, ctxt);
            IMatcher castArgument_m = this.PrepareTypeMatcher(x.CastArgument, ctxt);
            return Factory.CreateTdCastMatcher(expr_m, castArgument_m);
        }
    
        /// <summary>
        /// Wraps the required CastNode child.
        /// </summary>
        public virtual IMatcher PrepareCastArgumentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdCastArgument x = (TdCastArgument)xP;
            IMatcher castNode_m = this.PrepareTypeMatcher(x.CastNode, ctxt);
            return Factory.CreateTdCastArgumentMatcher(castNode_m);
        }
    
        /// <summary>
        /// A DataAttributes sequence, then an optional Comma atom and an optional
        /// CastArgumentByType compound.
        /// </summary>
        public virtual IMatcher PrepareCastArgumentByDataAttributeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdCastArgumentByDataAttribute x = (TdCastArgumentByDataAttribute)xP;
            var dataAttributes_m = this.PrepareCompoundSequenceTypeMatcher(x.DataAttributes, ctxt);
            // Comma is an atom, so it is prepared with PrepareAtomValueMatcher and flag false.
            var comma_m = this.PrepareOptionTypeMatcher(false, x.Comma.HasValue ? this.PrepareAtomValueMatcher(x.Comma.Value, ctxt) : null);
            var castArgumentByType_m = this.PrepareOptionTypeMatcher(true, x.CastArgumentByType.HasValue ? this.PrepareTypeMatcher(x.CastArgumentByType.Value, ctxt) : null);
            return Factory.CreateTdCastArgumentByDataAttributeMatcher(dataAttributes_m, comma_m, castArgumentByType_m);
        }
    
        /// <summary>
        /// Required DataType, optional Comma atom, then a DataAttributes sequence, which is the
        /// reverse order of PrepareCastArgumentByDataAttributeMatcher.
        /// </summary>
        public virtual IMatcher PrepareCastArgumentByTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdCastArgumentByType x = (TdCastArgumentByType)xP;
            IMatcher dataType_m = this.PrepareTypeMatcher(x.DataType, ctxt);
            var comma_m = this.PrepareOptionTypeMatcher(false, x.Comma.HasValue ? this.PrepareAtomValueMatcher(x.Comma.Value, ctxt) : null);
            // The sequence comes last here, and the factory receives it as its third argument.
            var dataAttributes_m = this.PrepareCompoundSequenceTypeMatcher(x.DataAttributes, ctxt);
            return Factory.CreateTdCastArgumentByTypeMatcher(dataType_m, comma_m, dataAttributes_m);
        }
    
        /// <summary>
        /// Wraps the required DataAttribute child.
        /// </summary>
        public virtual IMatcher PrepareDataAttributeCastTargetMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdDataAttributeCastTarget x = (TdDataAttributeCastTarget)xP;
            IMatcher dataAttribute_m = this.PrepareTypeMatcher(x.DataAttribute, ctxt);
            return Factory.CreateTdDataAttributeCastTargetMatcher(dataAttribute_m);
        }
    
        /// <summary>
        /// Same shape as PrepareDataAttributeCastTargetMatcher but routed to a different factory
        /// method, so the two node classes get distinct matchers.
        /// </summary>
        public virtual IMatcher PrepareDataAttributeFormatTargetMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdDataAttributeFormatTarget x = (TdDataAttributeFormatTarget)xP;
            IMatcher dataAttribute_m = this.PrepareTypeMatcher(x.DataAttribute, ctxt);
            return Factory.CreateTdDataAttributeFormatTargetMatcher(dataAttribute_m);
        }
    
        /// <summary>
        /// Required DateTime, then two optional compound children.
        /// </summary>
        public virtual IMatcher PrepareDateCastTargetMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdDateCastTarget x = (TdDateCastTarget)xP;
            IMatcher dateTime_m = this.PrepareTypeMatcher(x.DateTime, ctxt);
            // Timezone and DataAttribute are independent options; either may be null inside its
            // option matcher.
            var timezone_m = this.PrepareOptionTypeMatcher(true, x.Timezone.HasValue ? this.PrepareTypeMatcher(x.Timezone.Value, ctxt) : null);
            var dataAttribute_m = this.PrepareOptionTypeMatcher(true, x.DataAttribute.HasValue ? this.PrepareTypeMatcher(x.DataAttribute.Value, ctxt) : null);
            return Factory.CreateTdDateCastTargetMatcher(dateTime_m, timezone_m, dataAttribute_m);
        }
    
        /// <summary>
        /// Wraps the required Expression child.
        /// </summary>
        public virtual IMatcher PrepareExpressionCastTargetMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdExpressionCastTarget x = (TdExpressionCastTarget)xP;
            IMatcher expression_m = this.PrepareTypeMatcher(x.Expression, ctxt);
            return Factory.CreateTdExpressionCastTargetMatcher(expression_m);
        }
    
        /// <summary>
        /// Wraps the required FormatAttribute child.
        /// </summary>
        public virtual IMatcher PrepareFormatArgumentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdFormatArgument x = (TdFormatArgument)xP;
            IMatcher formatAttribute_m = this.PrepareTypeMatcher(x.FormatAttribute, ctxt);
            return Factory.CreateTdFormatArgumentMatcher(formatAttribute_m);
        }
    
        /// <summary>
        /// Fieldless node; the matcher depends only on the node class.
        /// </summary>
        public virtual IMatcher PrepareLocalValueMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdLocalValue x = (TdLocalValue)xP;
            return Factory.CreateTdLocalValueMatcher();
        }
    
        /// <summary>
        /// Two optional atoms, Time and Zone, and nothing required.
        /// </summary>
        public virtual IMatcher PrepareSourceValueMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdSourceValue x = (TdSourceValue)xP;
            var time_m = this.PrepareOptionTypeMatcher(false, x.Time.HasValue ? this.PrepareAtomValueMatcher(x.Time.Value, ctxt) : null);
            var zone_m = this.PrepareOptionTypeMatcher(false, x.Zone.HasValue ? this.PrepareAtomValueMatcher(x.Zone.Value, ctxt) : null);
            return Factory.CreateTdSourceValueMatcher(time_m, zone_m);
        }
    
        /// <summary>
        /// Same optional Time and Zone atoms as PrepareSourceValueMatcher, followed by a required
        /// Expr.
        /// </summary>
        public virtual IMatcher PrepareTimeZoneValueMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdTimeZoneValue x = (TdTimeZoneValue)xP;
            var time_m = this.PrepareOptionTypeMatcher(false, x.Time.HasValue ? this.PrepareAtomValueMatcher(x.Time.Value, ctxt) : null);
            var zone_m = this.PrepareOptionTypeMatcher(false, x.Zone.HasValue ? this.PrepareAtomValueMatcher(x.Zone.Value, ctxt) : null);
            // Expr is the only required field and is prepared after both optional atoms, matching
            // the factory's argument order.
            IMatcher expr_m = this.PrepareTypeMatcher(x.Expr, ctxt);
            return Factory.CreateTdTimeZoneValueMatcher(time_m, zone_m, expr_m);
        }
    }
}
