/*
 * Turns parsed Spark SQL AST nodes into matcher objects, with one prepare method for each node
 * kind. Each method casts the incoming ICompound to its concrete Spark node type. It then builds
 * one child matcher per field through the base-class helpers and passes those children to the
 * matching Factory create method, in the order the fields are read. Compound fields go through
 * PrepareTypeMatcher, token values through PrepareAtomValueMatcher, collections through
 * PrepareCompoundSequenceTypeMatcher, and optional fields through PrepareOptionTypeMatcher, which
 * gets a null inner matcher when the field has no value. The class keeps no state of its own, and
 * the same IPrepareContext is passed unchanged into every nested call, so a whole subtree is
 * prepared against one context.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST; 
using Zenletia.Common.Tools.Matching; 
using Miberia.AnsiSql.AST; 
namespace Miberia.Spark.Sql.Ast.AMG
{
    [ExcludeFromCodeCoverage]
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Builds the matcher for a SparkInitiallyDeferrable node from its two optional fields. The
        /// flag given to PrepareOptionTypeMatcher follows the kind of inner matcher: false wraps
        /// the atom-built Initially value and true wraps the type-built Not value. An absent field
        /// is not dropped; it still yields an option matcher with a null inner matcher, so the
        /// factory receives two arguments either way.
        /// </summary>
        public virtual IMatcher PrepareInitiallyDeferrableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The direct cast throws InvalidCastException if a node of any other type is passed
            // in, so callers must route only SparkInitiallyDeferrable nodes here; the same holds
            // for the cast in every method below.
            var tt = (SparkInitiallyDeferrable)xP;
            // Not.Value is cast to ICompound before it is prepared, and the result is wrapped with
            // flag true, the same flag used for every other optional child built by
            // PrepareTypeMatcher in this class.
            return  Factory.CreateSparkInitiallyDeferrableMatcher(
                PrepareOptionTypeMatcher(false, tt.Initially.HasValue ? PrepareAtomValueMatcher(tt.Initially.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, tt.Not.HasValue ? this.PrepareTypeMatcher((ICompound)tt.Not.Value, ctxt) : null));
        }

        /// <summary>
        /// The node has a single required atom, RelyNorely, so the resulting matcher depends only
        /// on that atom's value.
        /// </summary>
        public virtual IMatcher PrepareNoRelyConstraintMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkNoRelyConstraint)xP;
            return  Factory.CreateSparkNoRelyConstraintMatcher(
                PrepareAtomValueMatcher(tt.RelyNorely, ctxt));
        }

        /// <summary>
        /// ColumnName is required and matched as a compound, while Timeseries is an optional atom
        /// wrapped with flag false. For example, a column item without Timeseries produces an
        /// option matcher built from (false, null) alongside the column-name matcher.
        /// </summary>
        public virtual IMatcher PrepareTimeSeriesColumnItemMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkTimeSeriesColumnItem)xP;
            return  Factory.CreateSparkTimeSeriesColumnItemMatcher(
                PrepareTypeMatcher(tt.ColumnName, ctxt),
                PrepareOptionTypeMatcher(false, tt.Timeseries.HasValue ? PrepareAtomValueMatcher(tt.Timeseries.Value, ctxt) : null));
        }

        /// <summary>
        /// One required compound child, Comment, is the only input to the factory.
        /// </summary>
        public virtual IMatcher PrepareAlterColumnCommentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkAlterColumnComment)xP;
            return  Factory.CreateSparkAlterColumnCommentMatcher(
                PrepareTypeMatcher(tt.Comment, ctxt));
        }

        /// <summary>
        /// Passes four children in a fixed order: Alter, optional Column, ColumnIdentifier and
        /// AlterColumnAction. Column is the only one that may be missing, and it becomes an option
        /// matcher with flag false because its inner matcher comes from PrepareAtomValueMatcher.
        /// </summary>
        public virtual IMatcher PrepareAlterColumnDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkAlterColumnDefinition)xP;
            return  Factory.CreateSparkAlterColumnDefinitionMatcher(
                PrepareAtomValueMatcher(tt.Alter, ctxt),
                PrepareOptionTypeMatcher(false, tt.Column.HasValue ? PrepareAtomValueMatcher(tt.Column.Value, ctxt) : null),
                PrepareTypeMatcher(tt.ColumnIdentifier, ctxt),
                PrepareTypeMatcher(tt.AlterColumnAction, ctxt));
        }

        /// <summary>
        /// No field of the node is read and the factory takes no arguments, so every SparkMaskDrop
        /// node yields the same kind of matcher regardless of its content.
        /// </summary>
        public virtual IMatcher PrepareMaskDropMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkMaskDrop)xP;
            return  Factory.CreateSparkMaskDropMatcher();
        }

        /// <summary>
        /// Mask is the only child; it is required and prepared as a compound.
        /// </summary>
        public virtual IMatcher PrepareMaskSetMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkMaskSet)xP;
            return  Factory.CreateSparkMaskSetMatcher(
                PrepareTypeMatcher(tt.Mask, ctxt));
        }

        /// <summary>
        /// Pairs the SetDrop atom with the required NotNullClause compound, in that argument order.
        /// </summary>
        public virtual IMatcher PrepareSetDropNotNullMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkSetDropNotNull)xP;
            return  Factory.CreateSparkSetDropNotNullMatcher(
                PrepareAtomValueMatcher(tt.SetDrop, ctxt),
                PrepareTypeMatcher(tt.NotNullClause, ctxt));
        }

        /// <summary>
        /// Like PrepareMaskDropMatcher, this reads no fields and calls the factory without
        /// arguments.
        /// </summary>
        public virtual IMatcher PrepareSyncIdentityMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkSyncIdentity)xP;
            return  Factory.CreateSparkSyncIdentityMatcher();
        }

        /// <summary>
        /// The whole DropActions collection goes to PrepareCompoundSequenceTypeMatcher as one
        /// argument, so the factory receives a single sequence matcher rather than one matcher per
        /// action.
        /// </summary>
        public virtual IMatcher PrepareDropAlterTableActionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkDropAlterTableAction)xP;
            return  Factory.CreateSparkDropAlterTableActionMatcher(
                PrepareCompoundSequenceTypeMatcher(tt.DropActions, ctxt));
        }

        /// <summary>
        /// IfExist is an optional compound (flag true), Name is required, and CascadeOrRestrict is
        /// an optional atom (flag false); the arguments are passed in that order.
        /// </summary>
        public virtual IMatcher PrepareDropConstraintMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkDropConstraint)xP;
            return  Factory.CreateSparkDropConstraintMatcher(
                PrepareOptionTypeMatcher(true, tt.IfExist.HasValue ? PrepareTypeMatcher(tt.IfExist.Value, ctxt) : null),
                PrepareTypeMatcher(tt.Name, ctxt),
                PrepareOptionTypeMatcher(false, tt.CascadeOrRestrict.HasValue ? PrepareAtomValueMatcher(tt.CascadeOrRestrict.Value, ctxt) : null));
        }

        /// <summary>
        /// Optional IfExist is followed by the required Columns compound.
        /// </summary>
        public virtual IMatcher PrepareDropForeignKeyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkDropForeignKey)xP;
            return  Factory.CreateSparkDropForeignKeyMatcher(
                PrepareOptionTypeMatcher(true, tt.IfExist.HasValue ? PrepareTypeMatcher(tt.IfExist.Value, ctxt) : null),
                PrepareTypeMatcher(tt.Columns, ctxt));
        }

        /// <summary>
        /// The PartitionClauses collection becomes one sequence matcher and sits between the
        /// optional IfExist compound and the optional Purge atom.
        /// </summary>
        public virtual IMatcher PrepareDropPartitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkDropPartition)xP;
            return  Factory.CreateSparkDropPartitionMatcher(
                PrepareOptionTypeMatcher(true, tt.IfExist.HasValue ? PrepareTypeMatcher(tt.IfExist.Value, ctxt) : null),
                PrepareCompoundSequenceTypeMatcher(tt.PartitionClauses, ctxt),
                PrepareOptionTypeMatcher(false, tt.Purge.HasValue ? PrepareAtomValueMatcher(tt.Purge.Value, ctxt) : null));
        }

        /// <summary>
        /// Both children are optional, so a bare node with neither field set yields a factory call
        /// with two option matchers that each hold null.
        /// </summary>
        public virtual IMatcher PrepareDropPrimaryKeyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkDropPrimaryKey)xP;
            return  Factory.CreateSparkDropPrimaryKeyMatcher(
                PrepareOptionTypeMatcher(true, tt.IfExist.HasValue ? PrepareTypeMatcher(tt.IfExist.Value, ctxt) : null),
                PrepareOptionTypeMatcher(false, tt.CascadeOrRestrict.HasValue ? PrepareAtomValueMatcher(tt.CascadeOrRestrict.Value, ctxt) : null));
        }

        /// <summary>
        /// Unlike the other drop methods, the required RowFilter comes first and the optional
        /// IfExist second, matching the factory's parameter order.
        /// </summary>
        public virtual IMatcher PrepareDropRowFilterMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkDropRowFilter)xP;
            return  Factory.CreateSparkDropRowFilterMatcher(
                PrepareTypeMatcher(tt.RowFilter, ctxt),
                PrepareOptionTypeMatcher(true, tt.IfExist.HasValue ? PrepareTypeMatcher(tt.IfExist.Value, ctxt) : null));
        }

        /// <summary>
        /// The optional field here is named IfExists; it is wrapped with flag true, and
        /// PartitionLocations is passed as a single sequence matcher.
        /// </summary>
        public virtual IMatcher PrepareAddPartitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkAddPartition)xP;
            return  Factory.CreateSparkAddPartitionMatcher(
                PrepareOptionTypeMatcher(true, tt.IfExists.HasValue ? PrepareTypeMatcher(tt.IfExists.Value, ctxt) : null),
                PrepareCompoundSequenceTypeMatcher(tt.PartitionLocations, ctxt));
        }

        /// <summary>
        /// Builds four children: optional Column atom (flag false), optional IfExists and
        /// DropBehavior compounds (flag true), and the ColumnName collection as one sequence
        /// matcher.
        /// </summary>
        public virtual IMatcher PrepareDropColumnDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkDropColumnDefinition)xP;
            return  Factory.CreateSparkDropColumnDefinitionMatcher(
                PrepareOptionTypeMatcher(false, tt.Column.HasValue ? PrepareAtomValueMatcher(tt.Column.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, tt.IfExists.HasValue ? PrepareTypeMatcher(tt.IfExists.Value, ctxt) : null),
                PrepareCompoundSequenceTypeMatcher(tt.ColumnName, ctxt),
                PrepareOptionTypeMatcher(true, tt.DropBehavior.HasValue ? PrepareTypeMatcher(tt.DropBehavior.Value, ctxt) : null));
        }

        /// <summary>
        /// Both Partition and Location are required compounds, passed in that order.
        /// </summary>
        public virtual IMatcher PreparePartitionSetLocationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkPartitionSetLocation)xP;
            return  Factory.CreateSparkPartitionSetLocationMatcher(
                PrepareTypeMatcher(tt.Partition, ctxt),
                PrepareTypeMatcher(tt.Location, ctxt));
        }

        /// <summary>
        /// Reads no fields and calls the factory with no arguments, so only the node's type
        /// matters.
        /// </summary>
        public virtual IMatcher PrepareRecoverPartitionsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkRecoverPartitions)xP;
            return  Factory.CreateSparkRecoverPartitionsMatcher();
        }

        /// <summary>
        /// FromPartition and ToPartition are both required, and their order is kept so the two
        /// partitions are not swapped.
        /// </summary>
        public virtual IMatcher PrepareRenamePartitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkRenamePartition)xP;
            return  Factory.CreateSparkRenamePartitionMatcher(
                PrepareTypeMatcher(tt.FromPartition, ctxt),
                PrepareTypeMatcher(tt.ToPartition, ctxt));
        }

        /// <summary>
        /// Location is the only child and is required.
        /// </summary>
        public virtual IMatcher PrepareSetLocationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkSetLocation)xP;
            return  Factory.CreateSparkSetLocationMatcher(
                PrepareTypeMatcher(tt.Location, ctxt));
        }

        /// <summary>
        /// NewOwnerName is the only child and is required.
        /// </summary>
        public virtual IMatcher PrepareSetOwnerToMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkSetOwnerTo)xP;
            return  Factory.CreateSparkSetOwnerToMatcher(
                PrepareTypeMatcher(tt.NewOwnerName, ctxt));
        }

        /// <summary>
        /// RowFilterStatement is the only child and is required.
        /// </summary>
        public virtual IMatcher PrepareSetRowFilterMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkSetRowFilter)xP;
            return  Factory.CreateSparkSetRowFilterMatcher(
                PrepareTypeMatcher(tt.RowFilterStatement, ctxt));
        }

        /// <summary>
        /// The required SerdeClassName comes first, then WithSerdeProperties as an optional
        /// compound with flag true.
        /// </summary>
        public virtual IMatcher PrepareSetSerdeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkSetSerde)xP;
            return  Factory.CreateSparkSetSerdeMatcher(
                PrepareTypeMatcher(tt.SerdeClassName, ctxt),
                PrepareOptionTypeMatcher(true, tt.WithSerdeProperties.HasValue ? PrepareTypeMatcher(tt.WithSerdeProperties.Value, ctxt) : null));
        }

        /// <summary>
        /// The SetUnset atom is paired with the required ArgumentList compound.
        /// </summary>
        public virtual IMatcher PrepareSetUnsetTagsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkSetUnsetTags)xP;
            return  Factory.CreateSparkSetUnsetTagsMatcher(
                PrepareAtomValueMatcher(tt.SetUnset, ctxt),
                PrepareTypeMatcher(tt.ArgumentList, ctxt));
        }

        /// <summary>
        /// Properties is the only child and is required.
        /// </summary>
        public virtual IMatcher PrepareWithSerdePropertiesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkWithSerdeProperties)xP;
            return  Factory.CreateSparkWithSerdePropertiesMatcher(
                PrepareTypeMatcher(tt.Properties, ctxt));
        }

        /// <summary>
        /// OwnerTo is the only child and is required.
        /// </summary>
        public virtual IMatcher PrepareAlterViewOwnerToMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkAlterViewOwnerTo)xP;
            return  Factory.CreateSparkAlterViewOwnerToMatcher(
                PrepareTypeMatcher(tt.OwnerTo, ctxt));
        }

        /// <summary>
        /// Name and ComputeStatistics are required, and the optional PartitionClause sits between
        /// them with flag true.
        /// </summary>
        public virtual IMatcher PrepareAnalyzeTableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkAnalyzeTable)xP;
            return  Factory.CreateSparkAnalyzeTableMatcher(
                PrepareTypeMatcher(tt.Name, ctxt),
                PrepareOptionTypeMatcher(true, tt.PartitionClause.HasValue ? PrepareTypeMatcher(tt.PartitionClause.Value, ctxt) : null),
                PrepareTypeMatcher(tt.ComputeStatistics, ctxt));
        }

        /// <summary>
        /// The single child is optional, so a node without ComputeStatisticsOption still produces a
        /// matcher, whose option child holds null.
        /// </summary>
        public virtual IMatcher PrepareComputeStatisticsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkComputeStatistics)xP;
            return  Factory.CreateSparkComputeStatisticsMatcher(
                PrepareOptionTypeMatcher(true, tt.ComputeStatisticsOption.HasValue ? PrepareTypeMatcher(tt.ComputeStatisticsOption.Value, ctxt) : null));
        }

        /// <summary>
        /// Prepares only the branch of the choice that is set. The numeric value of Kind goes to
        /// PrepareChoiceTypeMatcher together with one inner matcher: when Kind is Value1, Value1 is
        /// prepared as an atom; for any other kind, Value2 is prepared as a compound.
        /// </summary>
        public virtual IMatcher PrepareComputeStatisticsOptionsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkComputeStatisticsOptions)xP;
            return  Factory.CreateSparkComputeStatisticsOptionsMatcher(
                PrepareChoiceTypeMatcher((int)tt.NoscanForClause.Kind, tt.NoscanForClause.Kind == Zenletia.Common.AST.ChoiceKind.Value1 ? PrepareAtomValueMatcher(tt.NoscanForClause.Value1, ctxt) : PrepareTypeMatcher(tt.NoscanForClause.Value2, ctxt)));
        }

        /// <summary>
        /// Both children are optional: All is an atom (flag false) and ColumnNames is a compound
        /// (flag true).
        /// </summary>
        public virtual IMatcher PrepareForClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkForClause)xP;
            return  Factory.CreateSparkForClauseMatcher(
                PrepareOptionTypeMatcher(false, tt.All.HasValue ? PrepareAtomValueMatcher(tt.All.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, tt.ColumnNames.HasValue ? PrepareTypeMatcher(tt.ColumnNames.Value, ctxt) : null));
        }

        /// <summary>
        /// CommentClause is the only child and is required.
        /// </summary>
        public virtual IMatcher PrepareCreateDbSchemaCommentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkCreateDbSchemaComment)xP;
            return  Factory.CreateSparkCreateDbSchemaCommentMatcher(
                PrepareTypeMatcher(tt.CommentClause, ctxt));
        }

        /// <summary>
        /// DbProperties is the only child and is required.
        /// </summary>
        public virtual IMatcher PrepareWithDatabasePropertiesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkWithDatabaseProperties)xP;
            return  Factory.CreateSparkWithDatabasePropertiesMatcher(
                PrepareTypeMatcher(tt.DbProperties, ctxt));
        }

        /// <summary>
        /// The DatabaseSchema atom, optional IfNotExists, required Name and the Options collection
        /// are passed in that order, with Options turned into one sequence matcher.
        /// </summary>
        public virtual IMatcher PrepareCreateDatabaseSchemaMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkCreateDatabaseSchema)xP;
            return  Factory.CreateSparkCreateDatabaseSchemaMatcher(
                PrepareAtomValueMatcher(tt.DatabaseSchema, ctxt),
                PrepareOptionTypeMatcher(true, tt.IfNotExists.HasValue ? PrepareTypeMatcher(tt.IfNotExists.Value, ctxt) : null),
                PrepareTypeMatcher(tt.Name, ctxt),
                PrepareCompoundSequenceTypeMatcher(tt.Options, ctxt));
        }

        /// <summary>
        /// The optional CloneType atom (flag false) comes before the required SourceTable compound.
        /// </summary>
        public virtual IMatcher PrepareTableCloneClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkTableCloneClause)xP;
            return  Factory.CreateSparkTableCloneClauseMatcher(
                PrepareOptionTypeMatcher(false, tt.CloneType.HasValue ? PrepareAtomValueMatcher(tt.CloneType.Value, ctxt) : null),
                PrepareTypeMatcher(tt.SourceTable, ctxt));
        }

        /// <summary>
        /// Value is the node's only child and is prepared as a compound.
        /// </summary>
        public virtual IMatcher PrepareTableContentsSourceOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkTableContentsSourceOption)xP;
            return  Factory.CreateSparkTableContentsSourceOptionMatcher(
                PrepareTypeMatcher(tt.Value, ctxt));
        }

        /// <summary>
        /// Using and Options are both required compounds.
        /// </summary>
        public virtual IMatcher PrepareDataSourceOptionsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkDataSourceOptions)xP;
            return  Factory.CreateSparkDataSourceOptionsMatcher(
                PrepareTypeMatcher(tt.Using, ctxt),
                PrepareTypeMatcher(tt.Options, ctxt));
        }

        /// <summary>
        /// Builds six children in field order. DescOrDescribeKeyword and Name are required. Table
        /// and Extended are optional atoms wrapped with flag false, and PartitionClause and ColName
        /// are optional compounds wrapped with flag true.
        /// </summary>
        public virtual IMatcher PrepareDescribeTableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkDescribeTable)xP;
            return  Factory.CreateSparkDescribeTableMatcher(
                PrepareAtomValueMatcher(tt.DescOrDescribeKeyword, ctxt),
                PrepareOptionTypeMatcher(false, tt.Table.HasValue ? PrepareAtomValueMatcher(tt.Table.Value, ctxt) : null),
                PrepareOptionTypeMatcher(false, tt.Extended.HasValue ? PrepareAtomValueMatcher(tt.Extended.Value, ctxt) : null),
                PrepareTypeMatcher(tt.Name, ctxt),
                PrepareOptionTypeMatcher(true, tt.PartitionClause.HasValue ? PrepareTypeMatcher(tt.PartitionClause.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, tt.ColName.HasValue ? PrepareTypeMatcher(tt.ColName.Value, ctxt) : null));
        }

        /// <summary>
        /// Label and ArgumentValue are both required compounds, passed in that order.
        /// </summary>
        public virtual IMatcher PrepareBinaryArgumentExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkBinaryArgumentExpr)xP;
            return  Factory.CreateSparkBinaryArgumentExprMatcher(
                PrepareTypeMatcher(tt.Label, ctxt),
                PrepareTypeMatcher(tt.ArgumentValue, ctxt));
        }

        /// <summary>
        /// The Operator atom is placed between the two operand matchers, so the argument order
        /// mirrors left-operator-right.
        /// </summary>
        public virtual IMatcher PrepareBinaryExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkBinaryExpr)xP;
            return  Factory.CreateSparkBinaryExprMatcher(
                PrepareTypeMatcher(tt.LeftExpr, ctxt),
                PrepareAtomValueMatcher(tt.Operator, ctxt),
                PrepareTypeMatcher(tt.RightExpr, ctxt));
        }

        /// <summary>
        /// Sign is an optional compound (flag true), while Value and Unit are required atoms that
        /// follow it.
        /// </summary>
        public virtual IMatcher PrepareIntervalUnitValueMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkIntervalUnitValue)xP;
            return  Factory.CreateSparkIntervalUnitValueMatcher(
                PrepareOptionTypeMatcher(true, tt.Sign.HasValue ? PrepareTypeMatcher(tt.Sign.Value, ctxt) : null),
                PrepareAtomValueMatcher(tt.Value, ctxt),
                PrepareAtomValueMatcher(tt.Unit, ctxt));
        }

        /// <summary>
        /// The Units collection becomes one sequence matcher, which is the only argument.
        /// </summary>
        public virtual IMatcher PrepareMultiUnitsIntervalExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkMultiUnitsIntervalExpr)xP;
            return  Factory.CreateSparkMultiUnitsIntervalExprMatcher(
                PrepareCompoundSequenceTypeMatcher(tt.Units, ctxt));
        }

        /// <summary>
        /// FileFormat and FilePath are both prepared as atoms, in that order.
        /// </summary>
        public virtual IMatcher PrepareFileFromElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkFileFromElement)xP;
            return  Factory.CreateSparkFileFromElementMatcher(
                PrepareAtomValueMatcher(tt.FileFormat, ctxt),
                PrepareAtomValueMatcher(tt.FilePath, ctxt));
        }

        /// <summary>
        /// The required DerivedTable compound is paired with the Options collection prepared as one
        /// sequence matcher.
        /// </summary>
        public virtual IMatcher PrepareLateralTableFactorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var tt = (SparkLateralTableFactor)xP;
            return  Factory.CreateSparkLateralTableFactorMatcher(
                PrepareTypeMatcher(tt.DerivedTable, ctxt),
                PrepareCompoundSequenceTypeMatcher(tt.Options, ctxt));
        }
    }
}
