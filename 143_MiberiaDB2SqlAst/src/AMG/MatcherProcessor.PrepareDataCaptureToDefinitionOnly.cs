/*
 * Builds matcher objects for DB2 table-definition syntax nodes, with one virtual method per node
 * kind that takes a generic ICompound and a prepare context. Every method casts the compound to
 * its concrete node type, prepares a matcher for each child and passes them in a fixed order to
 * the matching create method on Factory. Children go through shared helpers:
 * PrepareAtomValueMatcher for atom values, PrepareTypeMatcher for compound children,
 * PrepareOptionTypeMatcher for optional children, PrepareChoiceTypeMatcher for either-or children
 * and PrepareCompoundSequenceTypeMatcher for repeated children. The same ctxt is passed down into
 * every nested call, so the whole subtree is prepared against one context.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// The direct cast on the next line throws InvalidCastException if xP is not a
        /// Db2DataCapture, so the caller must dispatch by node type before calling; the same holds
        /// for every method here.
        /// </summary>
        public virtual IMatcher PrepareDataCaptureMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2DataCapture)xP;
            // The single keyword is an atom, so it needs no optional or choice wrapping.
            return this.Factory.CreateDb2DataCaptureMatcher(PrepareAtomValueMatcher(me.Keyword, ctxt));
        }

        public virtual IMatcher PrepareDateTimeSpecialRegisterMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2DateTimeSpecialRegister)xP;
            // Only DefaultDateTimeValue is matched; the node's register is treated as one atom
            // value.
            return this.Factory.CreateDb2DateTimeSpecialRegisterMatcher(PrepareAtomValueMatcher(me.DefaultDateTimeValue, ctxt));
        }

        public virtual IMatcher PrepareDimensionsClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2DimensionsClause)xP;
            // DIMENSIONS is optional: HasValue picks between an atom matcher and null, and the
            // flag passed is false because the child is an atom. Element is a repeated child, so
            // it is prepared as a sequence.
            return this.Factory.CreateDb2DimensionsClauseMatcher(PrepareOptionTypeMatcher(false, me.DIMENSIONS.HasValue ? PrepareAtomValueMatcher(me.DIMENSIONS.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(me.Element, ctxt));
        }

        /// <summary>
        /// Both branches of the choice are compound types, so each uses PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareDimensionsClauseElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2DimensionsClauseElement)xP;
            // The integer cast of Kind tags the choice, and only the active branch is prepared;
            // any Kind other than Value1 falls through to Value2.
            return this.Factory.CreateDb2DimensionsClauseElementMatcher(PrepareChoiceTypeMatcher((int)me.ElementValue.Kind, me.ElementValue.Kind == ChoiceKind.Value1 ? PrepareTypeMatcher(me.ElementValue.Value1, ctxt) : PrepareTypeMatcher(me.ElementValue.Value2, ctxt)));
        }

        public virtual IMatcher PrepareDistributeByOnMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2DistributeByOn)xP;
            // ByOn is a single atom value.
            return this.Factory.CreateDb2DistributeByOnMatcher(PrepareAtomValueMatcher(me.ByOn, ctxt));
        }

        public virtual IMatcher PrepareDistributionClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2DistributionClause)xP;
            // Both children are required compound types.
            return this.Factory.CreateDb2DistributionClauseMatcher(PrepareTypeMatcher(me.DistributeOption, ctxt), PrepareTypeMatcher(me.Value, ctxt));
        }

        /// <summary>
        /// Three optional atoms wrap one required list. For example, with Hash present and Using
        /// and HASHING absent, the calls are PrepareOptionTypeMatcher(false, atom matcher for
        /// Hash), then the list matcher, then PrepareOptionTypeMatcher(false, null) twice.
        /// </summary>
        public virtual IMatcher PrepareDistributionClauseColumnNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2DistributionClauseColumnName)xP;
            // The argument order is Hash, ColumnNameList, Using, HASHING, and it must stay in line
            // with the factory parameters. C# evaluates the arguments left to right, so the
            // children are prepared in this order.
            return this.Factory.CreateDb2DistributionClauseColumnNameMatcher(PrepareOptionTypeMatcher(false, me.Hash.HasValue ? PrepareAtomValueMatcher(me.Hash.Value, ctxt) : null), PrepareTypeMatcher(me.ColumnNameList, ctxt), PrepareOptionTypeMatcher(false, me.Using.HasValue ? PrepareAtomValueMatcher(me.Using.Value, ctxt) : null), PrepareOptionTypeMatcher(false, me.HASHING.HasValue ? PrepareAtomValueMatcher(me.HASHING.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareDistributionClauseKeywordMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2DistributionClauseKeyword)xP;
            // Only the keyword atom is passed on.
            return this.Factory.CreateDb2DistributionClauseKeywordMatcher(PrepareAtomValueMatcher(me.Keyword, ctxt));
        }

        public virtual IMatcher PrepareEndingAtMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2EndingAt)xP;
            // At is an optional atom. When it is absent the option matcher receives null, and the
            // factory is still given a matcher.
            return this.Factory.CreateDb2EndingAtMatcher(PrepareOptionTypeMatcher(false, me.At.HasValue ? PrepareAtomValueMatcher(me.At.Value, ctxt) : null));
        }

        /// <summary>
        /// The first flag argument follows a rule that holds throughout this file: false when the
        /// optional child is an atom, true when it is a compound prepared with PrepareTypeMatcher.
        /// Here Not and Initially use false and OnRollback uses true.
        /// </summary>
        public virtual IMatcher PrepareNotLoggedInitiallyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2NotLoggedInitially)xP;
            // OnRollback.Value is prepared with PrepareTypeMatcher, so it goes through the
            // compound path and reaches PrepareOnRollbackMatcher only if the type dispatch routes
            // it there.
            return this.Factory.CreateDb2NotLoggedInitiallyMatcher(PrepareOptionTypeMatcher(false, me.Not.HasValue ? PrepareAtomValueMatcher(me.Not.Value, ctxt) : null), PrepareOptionTypeMatcher(false, me.Initially.HasValue ? PrepareAtomValueMatcher(me.Initially.Value, ctxt) : null), PrepareOptionTypeMatcher(true, me.OnRollback.HasValue ? PrepareTypeMatcher(me.OnRollback.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareOnRollbackMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2OnRollback)xP;
            // DeletePreserve is a single atom.
            return this.Factory.CreateDb2OnRollbackMatcher(PrepareAtomValueMatcher(me.DeletePreserve, ctxt));
        }

        public virtual IMatcher PrepareOrganizeByMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2OrganizeBy)xP;
            // Value is a compound, so the concrete organize-by form is resolved by
            // PrepareTypeMatcher, not here.
            return this.Factory.CreateDb2OrganizeByMatcher(PrepareTypeMatcher(me.Value, ctxt));
        }

        public virtual IMatcher PrepareOrganizeByDimensionsClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2OrganizeByDimensionsClause)xP;
            // Row and Using are optional atoms that come before the required DimensionsClause
            // compound.
            return this.Factory.CreateDb2OrganizeByDimensionsClauseMatcher(PrepareOptionTypeMatcher(false, me.Row.HasValue ? PrepareAtomValueMatcher(me.Row.Value, ctxt) : null), PrepareOptionTypeMatcher(false, me.Using.HasValue ? PrepareAtomValueMatcher(me.Using.Value, ctxt) : null), PrepareTypeMatcher(me.DimensionsClause, ctxt));
        }

        public virtual IMatcher PrepareOrganizeByInsertTimeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2OrganizeByInsertTime)xP;
            // Only the two optional atoms Row and Using are matched; no compound child is passed.
            return this.Factory.CreateDb2OrganizeByInsertTimeMatcher(PrepareOptionTypeMatcher(false, me.Row.HasValue ? PrepareAtomValueMatcher(me.Row.Value, ctxt) : null), PrepareOptionTypeMatcher(false, me.Using.HasValue ? PrepareAtomValueMatcher(me.Using.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareOrganizeByKeySequenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2OrganizeByKeySequence)xP;
            // This follows the same optional Row and Using prefix as the other organize-by forms,
            // then the required SequenceKeySpec compound.
            return this.Factory.CreateDb2OrganizeByKeySequenceMatcher(PrepareOptionTypeMatcher(false, me.Row.HasValue ? PrepareAtomValueMatcher(me.Row.Value, ctxt) : null), PrepareOptionTypeMatcher(false, me.Using.HasValue ? PrepareAtomValueMatcher(me.Using.Value, ctxt) : null), PrepareTypeMatcher(me.SequenceKeySpec, ctxt));
        }

        public virtual IMatcher PrepareOrganizeByRowColumnMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2OrganizeByRowColumn)xP;
            // The keyword atom is the only child.
            return this.Factory.CreateDb2OrganizeByRowColumnMatcher(PrepareAtomValueMatcher(me.Keyword, ctxt));
        }

        public virtual IMatcher PreparePartitionBySizeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2PartitionBySize)xP;
            // Partition is a required atom and Every is an optional atom, so its flag is false.
            // IntegerConstant is an optional compound, so its flag is true.
            return this.Factory.CreateDb2PartitionBySizeMatcher(PrepareAtomValueMatcher(me.Partition, ctxt), PrepareOptionTypeMatcher(false, me.Every.HasValue ? PrepareAtomValueMatcher(me.Every.Value, ctxt) : null), PrepareOptionTypeMatcher(true, me.IntegerConstant.HasValue ? PrepareTypeMatcher(me.IntegerConstant.Value, ctxt) : null));
        }

        public virtual IMatcher PreparePartitionElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2PartitionElement)xP;
            // This mixes kinds: Partition is an optional atom (false), PartitionName is an
            // optional compound (true), BoundarySpec is required, and PartitionProperties is an
            // optional compound (true).
            return this.Factory.CreateDb2PartitionElementMatcher(PrepareOptionTypeMatcher(false, me.Partition.HasValue ? PrepareAtomValueMatcher(me.Partition.Value, ctxt) : null), PrepareOptionTypeMatcher(true, me.PartitionName.HasValue ? PrepareTypeMatcher(me.PartitionName.Value, ctxt) : null), PrepareTypeMatcher(me.BoundarySpec, ctxt), PrepareOptionTypeMatcher(true, me.PartitionProperties.HasValue ? PrepareTypeMatcher(me.PartitionProperties.Value, ctxt) : null));
        }

        public virtual IMatcher PreparePartitionHashSpaceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2PartitionHashSpace)xP;
            // Integer is prepared as a compound type, not as an atom.
            return this.Factory.CreateDb2PartitionHashSpaceMatcher(PrepareTypeMatcher(me.Integer, ctxt));
        }

        public virtual IMatcher PreparePartitioningClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2PartitioningClause)xP;
            // The optional Range atom sits between the required Partition atom and the required
            // RangePartitionSpec compound.
            return this.Factory.CreateDb2PartitioningClauseMatcher(PrepareAtomValueMatcher(me.Partition, ctxt), PrepareOptionTypeMatcher(false, me.Range.HasValue ? PrepareAtomValueMatcher(me.Range.Value, ctxt) : null), PrepareTypeMatcher(me.RangePartitionSpec, ctxt));
        }

        /// <summary>
        /// No children are passed, so this matcher carries nothing from the node; the cast still
        /// rejects a wrong node type.
        /// </summary>
        public virtual IMatcher PreparePartitioningKeyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2PartitioningKey)xP;
            return this.Factory.CreateDb2PartitioningKeyMatcher();
        }

        public virtual IMatcher PreparePartitionRangeWidthMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2PartitionRangeWidth)xP;
            // The parentheses Lpar and Rpar are optional atoms around the required Constant
            // compound. DurationLabel is also an optional atom, so every flag here is false.
            return this.Factory.CreateDb2PartitionRangeWidthMatcher(PrepareOptionTypeMatcher(false, me.Lpar.HasValue ? PrepareAtomValueMatcher(me.Lpar.Value, ctxt) : null), PrepareTypeMatcher(me.Constant, ctxt), PrepareOptionTypeMatcher(false, me.DurationLabel.HasValue ? PrepareAtomValueMatcher(me.DurationLabel.Value, ctxt) : null), PrepareOptionTypeMatcher(false, me.Rpar.HasValue ? PrepareAtomValueMatcher(me.Rpar.Value, ctxt) : null));
        }

        public virtual IMatcher PreparePartitionTablespaceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2PartitionTablespace)xP;
            // Tablespace is repeated and is prepared as one sequence matcher.
            return this.Factory.CreateDb2PartitionTablespaceMatcher(PrepareCompoundSequenceTypeMatcher(me.Tablespace, ctxt));
        }

        public virtual IMatcher PreparePctfreeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2Pctfree)xP;
            // The percentage value is a compound type.
            return this.Factory.CreateDb2PctfreeMatcher(PrepareTypeMatcher(me.Value, ctxt));
        }

        public virtual IMatcher PrepareRangePartitionSpecMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2RangePartitionSpec)xP;
            // Two independent sequences, the expressions and then the elements, are passed in that
            // order.
            return this.Factory.CreateDb2RangePartitionSpecMatcher(PrepareCompoundSequenceTypeMatcher(me.PartitionExpression, ctxt), PrepareCompoundSequenceTypeMatcher(me.PartitionElement, ctxt));
        }

        public virtual IMatcher PrepareReplicatedMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2Replicated)xP;
            // The factory call takes no arguments, so only the node type is matched.
            return this.Factory.CreateDb2ReplicatedMatcher();
        }

        public virtual IMatcher PrepareSecurityPolicyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2SecurityPolicy)xP;
            // PolicyName is a required compound.
            return this.Factory.CreateDb2SecurityPolicyMatcher(PrepareTypeMatcher(me.PolicyName, ctxt));
        }

        public virtual IMatcher PrepareSequenceGeneratorElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2SequenceGeneratorElement)xP;
            // The trailing Comma is an optional atom, which lets an element be matched with or
            // without its separator.
            return this.Factory.CreateDb2SequenceGeneratorElementMatcher(PrepareTypeMatcher(me.SequenceGeneratorOption, ctxt), PrepareOptionTypeMatcher(false, me.Comma.HasValue ? PrepareAtomValueMatcher(me.Comma.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareSequenceKeySpecMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2SequenceKeySpec)xP;
            // This combines a sequence of elements, a required AllowDisallow atom and an optional
            // Pctfree compound (flag true).
            return this.Factory.CreateDb2SequenceKeySpecMatcher(PrepareCompoundSequenceTypeMatcher(me.Elements, ctxt), PrepareAtomValueMatcher(me.AllowDisallow, ctxt), PrepareOptionTypeMatcher(true, me.Pctfree.HasValue ? PrepareTypeMatcher(me.Pctfree.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareSequenceKeySpecElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2SequenceKeySpecElement)xP;
            // ColumnName, SequenceStarting, SequenceEnding and Constant2 are required. Only
            // Constant, after SequenceStarting, is optional and is prepared as a compound (flag
            // true).
            return this.Factory.CreateDb2SequenceKeySpecElementMatcher(PrepareTypeMatcher(me.ColumnName, ctxt), PrepareTypeMatcher(me.SequenceStarting, ctxt), PrepareOptionTypeMatcher(true, me.Constant.HasValue ? PrepareTypeMatcher(me.Constant.Value, ctxt) : null), PrepareTypeMatcher(me.SequenceEnding, ctxt), PrepareTypeMatcher(me.Constant2, ctxt));
        }

        public virtual IMatcher PrepareStartingClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2StartingClause)xP;
            // From is an optional atom and the only child.
            return this.Factory.CreateDb2StartingClauseMatcher(PrepareOptionTypeMatcher(false, me.From.HasValue ? PrepareAtomValueMatcher(me.From.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareStartingEndingClauseElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2StartingEndingClauseElement)xP;
            // Unlike the dimensions element, the branches differ in kind: Value1 is an atom and
            // Value2 is a compound, so each uses its own helper.
            return this.Factory.CreateDb2StartingEndingClauseElementMatcher(PrepareChoiceTypeMatcher((int)me.Value.Kind, me.Value.Kind == ChoiceKind.Value1 ? PrepareAtomValueMatcher(me.Value.Value1, ctxt) : PrepareTypeMatcher(me.Value.Value2, ctxt)));
        }

        public virtual IMatcher PrepareStartingEndingOptionsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2StartingEndingOptions)xP;
            // The five children are passed in the order Lpar, Elements, Rpar, HashSpace,
            // InclusiveExclusiveKeyword. Only HashSpace is an optional compound (true); the other
            // optional children are atoms (false).
            return this.Factory.CreateDb2StartingEndingOptionsMatcher(PrepareOptionTypeMatcher(false, me.Lpar.HasValue ? PrepareAtomValueMatcher(me.Lpar.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(me.Elements, ctxt), PrepareOptionTypeMatcher(false, me.Rpar.HasValue ? PrepareAtomValueMatcher(me.Rpar.Value, ctxt) : null), PrepareOptionTypeMatcher(true, me.HashSpace.HasValue ? PrepareTypeMatcher(me.HashSpace.Value, ctxt) : null), PrepareOptionTypeMatcher(false, me.InclusiveExclusiveKeyword.HasValue ? PrepareAtomValueMatcher(me.InclusiveExclusiveKeyword.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareTablespaceClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2TablespaceClause)xP;
            // Keyword, No and Cycle are optional atoms around the required TablespaceDefinition
            // sequence.
            return this.Factory.CreateDb2TablespaceClauseMatcher(PrepareOptionTypeMatcher(false, me.Keyword.HasValue ? PrepareAtomValueMatcher(me.Keyword.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(me.TablespaceDefinition, ctxt), PrepareOptionTypeMatcher(false, me.No.HasValue ? PrepareAtomValueMatcher(me.No.Value, ctxt) : null), PrepareOptionTypeMatcher(false, me.Cycle.HasValue ? PrepareAtomValueMatcher(me.Cycle.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareTablespaceDatabaseOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2TablespaceDatabaseOption)xP;
            // DatabaseName is a required compound.
            return this.Factory.CreateDb2TablespaceDatabaseOptionMatcher(PrepareTypeMatcher(me.DatabaseName, ctxt));
        }

        public virtual IMatcher PrepareTablespaceDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2TablespaceDefinition)xP;
            // DatabaseOption is an optional compound (true) and comes before the required
            // TablespaceName.
            return this.Factory.CreateDb2TablespaceDefinitionMatcher(PrepareOptionTypeMatcher(true, me.DatabaseOption.HasValue ? PrepareTypeMatcher(me.DatabaseOption.Value, ctxt) : null), PrepareTypeMatcher(me.TablespaceName, ctxt));
        }

        public virtual IMatcher PrepareValueCompressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2ValueCompression)xP;
            // There are no children; only the node type is matched.
            return this.Factory.CreateDb2ValueCompressionMatcher();
        }

        public virtual IMatcher PrepareValuesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2Values)xP;
            // This also passes nothing to the factory, so any Db2Values node yields the same kind
            // of matcher.
            return this.Factory.CreateDb2ValuesMatcher();
        }

        public virtual IMatcher PrepareVolatileOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2VolatileOption)xP;
            // Not and CARDINALITY are both optional atoms, so all four combinations of present and
            // absent are encoded through null or non-null.
            return this.Factory.CreateDb2VolatileOptionMatcher(PrepareOptionTypeMatcher(false, me.Not.HasValue ? PrepareAtomValueMatcher(me.Not.Value, ctxt) : null), PrepareOptionTypeMatcher(false, me.CARDINALITY.HasValue ? PrepareAtomValueMatcher(me.CARDINALITY.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareWithRestrictOnDropMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2WithRestrictOnDrop)xP;
            // The matcher is created without arguments.
            return this.Factory.CreateDb2WithRestrictOnDropMatcher();
        }
        public virtual IMatcher PrepareAsResultTableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2AsResultTable)xP;
            // The required AsSubqueryClause compound is followed by a sequence of CopyOptions,
            // which may itself be empty.
            return this.Factory.CreateDb2AsResultTableMatcher(PrepareTypeMatcher(me.AsSubqueryClause, ctxt), PrepareCompoundSequenceTypeMatcher(me.CopyOptions, ctxt));
        }

        public virtual IMatcher PrepareBusinessTimeWithoutOverlapsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2BusinessTimeWithoutOverlaps)xP;
            // The only child is the optional Comma atom.
            return this.Factory.CreateDb2BusinessTimeWithoutOverlapsMatcher(PrepareOptionTypeMatcher(false, me.Comma.HasValue ? PrepareAtomValueMatcher(me.Comma.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareCcsiClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2CcsiClause)xP;
            // The choice on Keyword has an atom branch (Value1) and a compound branch (Value2).
            // The integer Kind is passed so the chosen branch can be told apart.
            return this.Factory.CreateDb2CcsiClauseMatcher(PrepareChoiceTypeMatcher((int)me.Keyword.Kind, me.Keyword.Kind == ChoiceKind.Value1 ? PrepareAtomValueMatcher(me.Keyword.Value1, ctxt) : PrepareTypeMatcher(me.Keyword.Value2, ctxt)));
        }

        public virtual IMatcher PrepareCheckConstraintDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2CheckConstraintDefinition)xP;
            // Both children are optional compounds with flag true. If neither is present, the
            // factory receives two option matchers built from null.
            return this.Factory.CreateDb2CheckConstraintDefinitionMatcher(PrepareOptionTypeMatcher(true, me.SearchCondition.HasValue ? PrepareTypeMatcher(me.SearchCondition.Value, ctxt) : null), PrepareOptionTypeMatcher(true, me.FunctionalDependency.HasValue ? PrepareTypeMatcher(me.FunctionalDependency.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareDataInitiallyDeferredMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2DataInitiallyDeferred)xP;
            // No children are passed.
            return this.Factory.CreateDb2DataInitiallyDeferredMatcher();
        }

        public virtual IMatcher PrepareDefinitionOnlyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var me = (Db2DefinitionOnly)xP;
            // The matcher depends only on the node type, as with the other methods that take no
            // arguments.
            return this.Factory.CreateDb2DefinitionOnlyMatcher();
        }
    }
}
