/*
 * Builds a matcher for each kind of SQL syntax-tree node listed here, by turning the node's
 * children into child matchers and handing them to the matching Factory create method. Each method
 * first casts the incoming ICompound to its concrete node type, then prepares children in one of
 * three ways. A required compound child goes through PrepareTypeMatcher, a required atom through
 * PrepareAtomValueMatcher, and a list through PrepareCompoundSequenceTypeMatcher. Optional
 * children are wrapped in PrepareOptionTypeMatcher. Every method is virtual, so a subclass can
 * replace the preparation for a single node type while inheriting the rest.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
namespace Miberia.T12Data.Sql.Ast.AMG
{
    /// <summary>
    /// Default prepare functions for each type of AST node.
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Passes three optional children to the factory. Each optional child is handled the same
        /// way: if present, its value is prepared and wrapped by PrepareOptionTypeMatcher; if
        /// absent, null is wrapped instead, so the factory still receives a matcher in every slot.
        /// The boolean is false when the inner matcher comes from PrepareAtomValueMatcher (System,
        /// Number) and true when it comes from PrepareTypeMatcher (ForCurrent). The arguments are
        /// positional, so their order must match the factory's parameters.
        /// </summary>
        public virtual IMatcher PrepareCollectUsingMaxIntervalsOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdCollectUsingMaxIntervalsOption x = (TdCollectUsingMaxIntervalsOption)xP;
            return Factory.CreateTdCollectUsingMaxIntervalsOptionMatcher(PrepareOptionTypeMatcher(false, x.System.HasValue ? PrepareAtomValueMatcher(x.System.Value, ctxt) : null), PrepareOptionTypeMatcher(false, x.Number.HasValue ? PrepareAtomValueMatcher(x.Number.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.ForCurrent.HasValue ? PrepareTypeMatcher(x.ForCurrent.Value, ctxt) : null));
        }

        /// <summary>
        /// Same three optional slots and the same flags as the max-intervals option, built from the
        /// max-value-length node: System and Number as atoms (false), ForCurrent as a compound
        /// (true).
        /// </summary>
        public virtual IMatcher PrepareCollectUsingMaxValueLengthOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdCollectUsingMaxValueLengthOption x = (TdCollectUsingMaxValueLengthOption)xP;
            return Factory.CreateTdCollectUsingMaxValueLengthOptionMatcher(PrepareOptionTypeMatcher(false, x.System.HasValue ? PrepareAtomValueMatcher(x.System.Value, ctxt) : null), PrepareOptionTypeMatcher(false, x.Number.HasValue ? PrepareAtomValueMatcher(x.Number.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.ForCurrent.HasValue ? PrepareTypeMatcher(x.ForCurrent.Value, ctxt) : null));
        }

        /// <summary>
        /// Five optional slots in the order System, No, Number, Percent, ForCurrent. As an example,
        /// take a node with only System and Percent set. The slots become
        /// PrepareOptionTypeMatcher(false, atom matcher), (false, null), (false, null), (false,
        /// atom matcher) and (true, null). The ForCurrent slot keeps the true flag even when empty.
        /// </summary>
        public virtual IMatcher PrepareCollectUsingSampleOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdCollectUsingSampleOption x = (TdCollectUsingSampleOption)xP;
            return Factory.CreateTdCollectUsingSampleOptionMatcher(PrepareOptionTypeMatcher(false, x.System.HasValue ? PrepareAtomValueMatcher(x.System.Value, ctxt) : null), PrepareOptionTypeMatcher(false, x.No.HasValue ? PrepareAtomValueMatcher(x.No.Value, ctxt) : null), PrepareOptionTypeMatcher(false, x.Number.HasValue ? PrepareAtomValueMatcher(x.Number.Value, ctxt) : null), PrepareOptionTypeMatcher(false, x.Percent.HasValue ? PrepareAtomValueMatcher(x.Percent.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.ForCurrent.HasValue ? PrepareTypeMatcher(x.ForCurrent.Value, ctxt) : null));
        }

        /// <summary>
        /// Unlike the sample option, the fourth slot here is DaysOrPercent, prepared with
        /// PrepareTypeMatcher and therefore flagged true. It receives a compound node, such as the
        /// days or percent keyword nodes below, rather than an atom.
        /// </summary>
        public virtual IMatcher PrepareCollectUsingThresholdOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdCollectUsingThresholdOption x = (TdCollectUsingThresholdOption)xP;
            return Factory.CreateTdCollectUsingThresholdOptionMatcher(PrepareOptionTypeMatcher(false, x.System.HasValue ? PrepareAtomValueMatcher(x.System.Value, ctxt) : null), PrepareOptionTypeMatcher(false, x.No.HasValue ? PrepareAtomValueMatcher(x.No.Value, ctxt) : null), PrepareOptionTypeMatcher(false, x.Number.HasValue ? PrepareAtomValueMatcher(x.Number.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.DaysOrPercent.HasValue ? PrepareTypeMatcher(x.DaysOrPercent.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.ForCurrent.HasValue ? PrepareTypeMatcher(x.ForCurrent.Value, ctxt) : null));
        }

        /// <summary>
        /// The cast throws InvalidCastException if the node is of another type. The keyword has no
        /// children to prepare, so the factory call takes no arguments.
        /// </summary>
        public virtual IMatcher PrepareDaysKeywordMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdDaysKeyword x = (TdDaysKeyword)xP;
            return Factory.CreateTdDaysKeywordMatcher();
        }

        /// <summary>
        /// Keyword with no children: only the cast is done before calling the factory, as for the
        /// days keyword.
        /// </summary>
        public virtual IMatcher PreparePercentKeywordMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdPercentKeyword x = (TdPercentKeyword)xP;
            return Factory.CreateTdPercentKeywordMatcher();
        }

        /// <summary>
        /// DefaultClause is required, so it is prepared directly with PrepareTypeMatcher, without
        /// an option wrapper.
        /// </summary>
        public virtual IMatcher PrepareColumnDefinitionDefaultMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdColumnDefinitionDefault x = (TdColumnDefinitionDefault)xP;
            return Factory.CreateTdColumnDefinitionDefaultMatcher(PrepareTypeMatcher(x.DefaultClause, ctxt));
        }

        /// <summary>
        /// Childless keyword node; the factory needs nothing from x.
        /// </summary>
        public virtual IMatcher PrepareColumnKeywordMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdColumnKeyword x = (TdColumnKeyword)xP;
            return Factory.CreateTdColumnKeywordMatcher();
        }

        /// <summary>
        /// AllBut is optional and compound (flag true). The partition definitions are a list,
        /// prepared as a whole by PrepareCompoundSequenceTypeMatcher rather than element by element
        /// here.
        /// </summary>
        public virtual IMatcher PrepareColumnPartitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdColumnPartition x = (TdColumnPartition)xP;
            return Factory.CreateTdColumnPartitionMatcher(PrepareOptionTypeMatcher(true, x.AllBut.HasValue ? PrepareTypeMatcher(x.AllBut.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(x.TColumnPartitionDefinitions, ctxt));
        }

        /// <summary>
        /// The required MultipleColumns sits between two optional compound slots. The order
        /// ColumnOrRow, MultipleColumns, AutoCompress must match the factory's parameter order.
        /// </summary>
        public virtual IMatcher PrepareColumnPartitionDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdColumnPartitionDefinition x = (TdColumnPartitionDefinition)xP;
            return Factory.CreateTdColumnPartitionDefinitionMatcher(PrepareOptionTypeMatcher(true, x.ColumnOrRow.HasValue ? PrepareTypeMatcher(x.ColumnOrRow.Value, ctxt) : null), PrepareTypeMatcher(x.MultipleColumns, ctxt), PrepareOptionTypeMatcher(true, x.AutoCompress.HasValue ? PrepareTypeMatcher(x.AutoCompress.Value, ctxt) : null));
        }

        /// <summary>
        /// Childless keyword; the factory is called with no arguments.
        /// </summary>
        public virtual IMatcher PrepareSystemKeywordMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdSystemKeyword x = (TdSystemKeyword)xP;
            return Factory.CreateTdSystemKeywordMatcher();
        }

        /// <summary>
        /// Wraps a single required compound child, Expr.
        /// </summary>
        public virtual IMatcher PrepareColumnsDefinitionPathMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdColumnsDefinitionPath x = (TdColumnsDefinitionPath)xP;
            return Factory.CreateTdColumnsDefinitionPathMatcher(PrepareTypeMatcher(x.Expr, ctxt));
        }

        /// <summary>
        /// Wraps a single required compound child, ColumnName.
        /// </summary>
        public virtual IMatcher PrepareColumnsForOrdinalityMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdColumnsForOrdinality x = (TdColumnsForOrdinality)xP;
            return Factory.CreateTdColumnsForOrdinalityMatcher(PrepareTypeMatcher(x.ColumnName, ctxt));
        }

        /// <summary>
        /// NameSequence is a list of name parts and is passed whole to
        /// PrepareCompoundSequenceTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareCompoundNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdCompoundName x = (TdCompoundName)xP;
            return Factory.CreateTdCompoundNameMatcher(PrepareCompoundSequenceTypeMatcher(x.NameSequence, ctxt));
        }

        /// <summary>
        /// ForeignTableName and Name are required compounds; AsClause is optional and compound
        /// (flag true).
        /// </summary>
        public virtual IMatcher PrepareConnectorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdConnector x = (TdConnector)xP;
            return Factory.CreateTdConnectorMatcher(PrepareTypeMatcher(x.ForeignTableName, ctxt), PrepareTypeMatcher(x.Name, ctxt), PrepareOptionTypeMatcher(true, x.AsClause.HasValue ? PrepareTypeMatcher(x.AsClause.Value, ctxt) : null));
        }

        /// <summary>
        /// Mixes required kinds: StorageFormat and SchemaValue are atoms prepared with
        /// PrepareAtomValueMatcher, while SchemaName is a compound prepared with
        /// PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareCreateDatasetSchemaMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdCreateDatasetSchema x = (TdCreateDatasetSchema)xP;
            return Factory.CreateTdCreateDatasetSchemaMatcher(PrepareAtomValueMatcher(x.StorageFormat, ctxt), PrepareTypeMatcher(x.SchemaName, ctxt), PrepareAtomValueMatcher(x.SchemaValue, ctxt));
        }

        /// <summary>
        /// ErrorTableName is an optional compound (true), DataTableName is required, and No and Rls
        /// are optional atoms (false).
        /// </summary>
        public virtual IMatcher PrepareCreateErrorTableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdCreateErrorTable x = (TdCreateErrorTable)xP;
            return Factory.CreateTdCreateErrorTableMatcher(PrepareOptionTypeMatcher(true, x.ErrorTableName.HasValue ? PrepareTypeMatcher(x.ErrorTableName.Value, ctxt) : null), PrepareTypeMatcher(x.DataTableName, ctxt), PrepareOptionTypeMatcher(false, x.No.HasValue ? PrepareAtomValueMatcher(x.No.Value, ctxt) : null), PrepareOptionTypeMatcher(false, x.Rls.HasValue ? PrepareAtomValueMatcher(x.Rls.Value, ctxt) : null));
        }

        /// <summary>
        /// Six positional arguments. HashIndexName, IndexColumns and TableName are required
        /// compounds. HashIndexOptions, ByColumns and Ordering are optional compounds, so each is
        /// wrapped with the true flag.
        /// </summary>
        public virtual IMatcher PrepareCreateHashIndexMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdCreateHashIndex x = (TdCreateHashIndex)xP;
            return Factory.CreateTdCreateHashIndexMatcher(PrepareTypeMatcher(x.HashIndexName, ctxt), PrepareOptionTypeMatcher(true, x.HashIndexOptions.HasValue ? PrepareTypeMatcher(x.HashIndexOptions.Value, ctxt) : null), PrepareTypeMatcher(x.IndexColumns, ctxt), PrepareTypeMatcher(x.TableName, ctxt), PrepareOptionTypeMatcher(true, x.ByColumns.HasValue ? PrepareTypeMatcher(x.ByColumns.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.Ordering.HasValue ? PrepareTypeMatcher(x.Ordering.Value, ctxt) : null));
        }

        /// <summary>
        /// The index definitions list goes through the sequence preparer; OnTemporary is a required
        /// compound.
        /// </summary>
        public virtual IMatcher PrepareCreateIndexMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdCreateIndex x = (TdCreateIndex)xP;
            return Factory.CreateTdCreateIndexMatcher(PrepareCompoundSequenceTypeMatcher(x.IndexDefinitions, ctxt), PrepareTypeMatcher(x.OnTemporary, ctxt));
        }

        /// <summary>
        /// System_Defined is the only optional atom (false). The join index options and temporal
        /// qualifier are optional compounds (true), the select query is required, and Indexes is a
        /// list.
        /// </summary>
        public virtual IMatcher PrepareCreateJoinIndexMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdCreateJoinIndex x = (TdCreateJoinIndex)xP;
            return Factory.CreateTdCreateJoinIndexMatcher(PrepareOptionTypeMatcher(false, x.System_Defined.HasValue ? PrepareAtomValueMatcher(x.System_Defined.Value, ctxt) : null), PrepareTypeMatcher(x.JoinIndexName, ctxt), PrepareOptionTypeMatcher(true, x.JoinIndexOptions.HasValue ? PrepareTypeMatcher(x.JoinIndexOptions.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.TemporalQualifier.HasValue ? PrepareTypeMatcher(x.TemporalQualifier.Value, ctxt) : null), PrepareTypeMatcher(x.SelectQuery, ctxt), PrepareCompoundSequenceTypeMatcher(x.Indexes, ctxt));
        }

        /// <summary>
        /// The statement list SqlStatement goes last, after the required MacroStart and MacroName
        /// and two optional compound slots.
        /// </summary>
        public virtual IMatcher PrepareCreateMacroMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdCreateMacro x = (TdCreateMacro)xP;
            return Factory.CreateTdCreateMacroMatcher(PrepareTypeMatcher(x.MacroStart, ctxt), PrepareTypeMatcher(x.MacroName, ctxt), PrepareOptionTypeMatcher(true, x.MacroColumns.HasValue ? PrepareTypeMatcher(x.MacroColumns.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.UsingRequestModifier.HasValue ? PrepareTypeMatcher(x.UsingRequestModifier.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(x.SqlStatement, ctxt));
        }

        /// <summary>
        /// Childless start marker for a macro; the factory takes no arguments.
        /// </summary>
        public virtual IMatcher PrepareCreateMacroStartMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdCreateMacroStart x = (TdCreateMacroStart)xP;
            return Factory.CreateTdCreateMacroStartMatcher();
        }

        /// <summary>
        /// Three required compound children, passed in the order sparse map name, contiguous map
        /// name, amp map.
        /// </summary>
        public virtual IMatcher PrepareCreateMapMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdCreateMap x = (TdCreateMap)xP;
            return Factory.CreateTdCreateMapMatcher(PrepareTypeMatcher(x.SparseMapName, ctxt), PrepareTypeMatcher(x.ContiguousMapName, ctxt), PrepareTypeMatcher(x.AmpMap, ctxt));
        }

        /// <summary>
        /// Wraps the single required Expression child.
        /// </summary>
        public virtual IMatcher PrepareCreateViewAsOfMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdCreateViewAsOf x = (TdCreateViewAsOf)xP;
            return Factory.CreateTdCreateViewAsOfMatcher(PrepareTypeMatcher(x.Expression, ctxt));
        }

        /// <summary>
        /// Name is required; ZoneRoot is an optional compound, so an absent root becomes
        /// PrepareOptionTypeMatcher(true, null).
        /// </summary>
        public virtual IMatcher PrepareCreateZoneMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdCreateZone x = (TdCreateZone)xP;
            return Factory.CreateTdCreateZoneMatcher(PrepareTypeMatcher(x.Name, ctxt), PrepareOptionTypeMatcher(true, x.ZoneRoot.HasValue ? PrepareTypeMatcher(x.ZoneRoot.Value, ctxt) : null));
        }

        /// <summary>
        /// Childless destination node; only the type cast is done.
        /// </summary>
        public virtual IMatcher PrepareCursorToClientDestinationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdCursorToClientDestination x = (TdCursorToClientDestination)xP;
            return Factory.CreateTdCursorToClientDestinationMatcher();
        }

        /// <summary>
        /// Childless destination node, handled like the client destination above.
        /// </summary>
        public virtual IMatcher PrepareCursorToCallerDestinationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdCursorToCallerDestination x = (TdCursorToCallerDestination)xP;
            return Factory.CreateTdCursorToCallerDestinationMatcher();
        }

        /// <summary>
        /// Only is an optional atom (false). Destination is an optional compound (true) that can
        /// hold one of the two destination nodes above.
        /// </summary>
        public virtual IMatcher PrepareCursorWithReturnMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdCursorWithReturn x = (TdCursorWithReturn)xP;
            return Factory.CreateTdCursorWithReturnMatcher(PrepareOptionTypeMatcher(false, x.Only.HasValue ? PrepareAtomValueMatcher(x.Only.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.Destination.HasValue ? PrepareTypeMatcher(x.Destination.Value, ctxt) : null));
        }

        /// <summary>
        /// DateLiteral is a required atom, so it uses PrepareAtomValueMatcher rather than
        /// PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareDateCastCurlyBracesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdDateCastCurlyBraces x = (TdDateCastCurlyBraces)xP;
            return Factory.CreateTdDateCastCurlyBracesMatcher(PrepareAtomValueMatcher(x.DateLiteral, ctxt));
        }

        /// <summary>
        /// Wraps the single required compound Expr.
        /// </summary>
        public virtual IMatcher PrepareDateExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdDateExpression x = (TdDateExpression)xP;
            return Factory.CreateTdDateExpressionMatcher(PrepareTypeMatcher(x.Expr, ctxt));
        }

        /// <summary>
        /// Both By and Name are optional atoms, so each slot carries the false flag.
        /// </summary>
        public virtual IMatcher PrepareDeferredByNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdDeferredByName x = (TdDeferredByName)xP;
            return Factory.CreateTdDeferredByNameMatcher(PrepareOptionTypeMatcher(false, x.By.HasValue ? PrepareAtomValueMatcher(x.By.Value, ctxt) : null), PrepareOptionTypeMatcher(false, x.Name.HasValue ? PrepareAtomValueMatcher(x.Name.Value, ctxt) : null));
        }

        /// <summary>
        /// Every one of the eight slots is optional. Database, User and All are atoms (false); the
        /// rest are compounds (true). An empty node therefore yields eight option matchers that
        /// each wrap null.
        /// </summary>
        public virtual IMatcher PrepareDeleteMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdDelete x = (TdDelete)xP;
            return Factory.CreateTdDeleteMatcher(PrepareOptionTypeMatcher(true, x.WithIsolatedLoading.HasValue ? PrepareTypeMatcher(x.WithIsolatedLoading.Value, ctxt) : null), PrepareOptionTypeMatcher(false, x.Database.HasValue ? PrepareAtomValueMatcher(x.Database.Value, ctxt) : null), PrepareOptionTypeMatcher(false, x.User.HasValue ? PrepareAtomValueMatcher(x.User.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.TableName.HasValue ? PrepareTypeMatcher(x.TableName.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.From.HasValue ? PrepareTypeMatcher(x.From.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.Where.HasValue ? PrepareTypeMatcher(x.Where.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.Using.HasValue ? PrepareTypeMatcher(x.Using.Value, ctxt) : null), PrepareOptionTypeMatcher(false, x.All.HasValue ? PrepareAtomValueMatcher(x.All.Value, ctxt) : null));
        }

        /// <summary>
        /// Aas is an optional atom (false) and ValidOrTransaction an optional compound (true);
        /// PeriodName and BeginEndColumns are required.
        /// </summary>
        public virtual IMatcher PrepareDerivedPeriodColumnMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdDerivedPeriodColumn x = (TdDerivedPeriodColumn)xP;
            return Factory.CreateTdDerivedPeriodColumnMatcher(PrepareTypeMatcher(x.PeriodName, ctxt), PrepareTypeMatcher(x.BeginEndColumns, ctxt), PrepareOptionTypeMatcher(false, x.Aas.HasValue ? PrepareAtomValueMatcher(x.Aas.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.ValidOrTransaction.HasValue ? PrepareTypeMatcher(x.ValidOrTransaction.Value, ctxt) : null));
        }

        /// <summary>
        /// Wraps the single required compound Ident.
        /// </summary>
        public virtual IMatcher PrepareDropConstraintMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdDropConstraint x = (TdDropConstraint)xP;
            return Factory.CreateTdDropConstraintMatcher(PrepareTypeMatcher(x.Ident, ctxt));
        }

        /// <summary>
        /// Only the data table name is matched; no error table name slot exists for the drop form.
        /// </summary>
        public virtual IMatcher PrepareDropErrorTableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdDropErrorTable x = (TdDropErrorTable)xP;
            return Factory.CreateTdDropErrorTableMatcher(PrepareTypeMatcher(x.DataTableName, ctxt));
        }

        /// <summary>
        /// Wraps the single required IndexName.
        /// </summary>
        public virtual IMatcher PrepareDropHashIndexMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdDropHashIndex x = (TdDropHashIndex)xP;
            return Factory.CreateTdDropHashIndexMatcher(PrepareTypeMatcher(x.IndexName, ctxt));
        }

        /// <summary>
        /// Same list and OnTemporary handling as the create-index method, with an optional compound
        /// Ordering slot between them.
        /// </summary>
        public virtual IMatcher PrepareDropIndexMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdDropIndex x = (TdDropIndex)xP;
            return Factory.CreateTdDropIndexMatcher(PrepareCompoundSequenceTypeMatcher(x.IndexDefinitions, ctxt), PrepareOptionTypeMatcher(true, x.Ordering.HasValue ? PrepareTypeMatcher(x.Ordering.Value, ctxt) : null), PrepareTypeMatcher(x.OnTemporary, ctxt));
        }

        /// <summary>
        /// Wraps the single required Name.
        /// </summary>
        public virtual IMatcher PrepareDropJoinIndexMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdDropJoinIndex x = (TdDropJoinIndex)xP;
            return Factory.CreateTdDropJoinIndexMatcher(PrepareTypeMatcher(x.Name, ctxt));
        }

        /// <summary>
        /// Wraps the single required MacroName.
        /// </summary>
        public virtual IMatcher PrepareDropMacroMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdDropMacro x = (TdDropMacro)xP;
            return Factory.CreateTdDropMacroMatcher(PrepareTypeMatcher(x.MacroName, ctxt));
        }

        /// <summary>
        /// Wraps the single required Name.
        /// </summary>
        public virtual IMatcher PrepareDropMapMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdDropMap x = (TdDropMap)xP;
            return Factory.CreateTdDropMapMatcher(PrepareTypeMatcher(x.Name, ctxt));
        }

        /// <summary>
        /// Temporary and All are optional atoms (false) on either side of the required Name.
        /// </summary>
        public virtual IMatcher PrepareDropTableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdDropTable x = (TdDropTable)xP;
            return Factory.CreateTdDropTableMatcher(PrepareOptionTypeMatcher(false, x.Temporary.HasValue ? PrepareAtomValueMatcher(x.Temporary.Value, ctxt) : null), PrepareTypeMatcher(x.Name, ctxt), PrepareOptionTypeMatcher(false, x.All.HasValue ? PrepareAtomValueMatcher(x.All.Value, ctxt) : null));
        }

        /// <summary>
        /// Wraps the single required Name.
        /// </summary>
        public virtual IMatcher PrepareDropZoneMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdDropZone x = (TdDropZone)xP;
            return Factory.CreateTdDropZoneMatcher(PrepareTypeMatcher(x.Name, ctxt));
        }

        /// <summary>
        /// Wraps the single required compound RangeSize.
        /// </summary>
        public virtual IMatcher PrepareEachRangeSizeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdEachRangeSize x = (TdEachRangeSize)xP;
            return Factory.CreateTdEachRangeSizeMatcher(PrepareTypeMatcher(x.RangeSize, ctxt));
        }

    }

}
