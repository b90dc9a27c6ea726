/*
 * Turns each BQ syntax node, handed in as an ICompound, into an IMatcher with the same shape,
 * using one virtual method per node kind. Every method casts the node to its concrete type and
 * prepares a child matcher for each field. It then hands those children, in field order, to the
 * matching Factory create method. Required node fields go through PrepareTypeMatcher and
 * token-like fields through PrepareAtomValueMatcher. Lists go through
 * PrepareCompoundSequenceTypeMatcher, and fields with a HasValue flag go through
 * PrepareOptionTypeMatcher, which receives null when the field is absent. The same ctxt reaches
 * every child call, and C# evaluates arguments left to right, so children are prepared in the
 * order written.
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.BQ.Sql.Ast.AMG
{
    abstract public partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// The direct cast throws InvalidCastException when xP is any other node type, so each node
        /// kind must be routed to its own Prepare method. A null xP passes the cast and fails on
        /// the SourceTable access instead. Because the method is virtual, a subclass can override
        /// it to change matching for this one node kind.
        /// </summary>
        public virtual IMatcher PrepareTableCopyClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQTableCopyClauseMatcher(
                PrepareTypeMatcher(((BQTableCopyClause)xP).SourceTable, ctxt)
            );
        }
        /// <summary>
        /// A single required child, prepared with the same ctxt as the parent.
        /// </summary>
        public virtual IMatcher PrepareWithConnectionTableOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQWithConnectionTableOptionMatcher(
                PrepareTypeMatcher(((BQWithConnectionTableOption)xP).Name, ctxt)
            );
        }
        /// <summary>
        /// ColumnsDefinition is optional. When HasValue is false, PrepareOptionTypeMatcher is
        /// called with true and null, so the factory still receives exactly one argument and the
        /// absent clause is carried by the option matcher rather than dropped.
        /// </summary>
        public virtual IMatcher PrepareWithPartitionColumnsTableOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQWithPartitionColumnsTableOptionMatcher(
                PrepareOptionTypeMatcher(true, ((BQWithPartitionColumnsTableOption)xP).ColumnsDefinition.HasValue ? PrepareTypeMatcher(((BQWithPartitionColumnsTableOption)xP).ColumnsDefinition.Value, ctxt) : null)
            );
        }
        /// <summary>
        /// Wraps the one child DatePartitionBody; any structure inside it is handled by whatever
        /// PrepareTypeMatcher dispatches to for that child.
        /// </summary>
        public virtual IMatcher PrepareDatePartitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQDatePartitionMatcher(
                PrepareTypeMatcher(((BQDatePartition)xP).DatePartitionBody, ctxt)
            );
        }
        public virtual IMatcher PreparePartitionByMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQPartitionByMatcher(
                PrepareTypeMatcher(((BQPartitionBy)xP).PartitionExpression, ctxt)
            );
        }
        public virtual IMatcher PreparePartitionColumnMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQPartitionColumnMatcher(
                PrepareTypeMatcher(((BQPartitionColumn)xP).ColumnName, ctxt)
            );
        }
        /// <summary>
        /// The node contributes no child fields, so the factory call takes no arguments. The cast
        /// still runs first, so a node of the wrong type throws here instead of producing a
        /// matcher.
        /// </summary>
        public virtual IMatcher PreparePartitionDateMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (BQPartitionDate)xP;
            return Factory.CreateBQPartitionDateMatcher(
            );
        }
        /// <summary>
        /// As with the date partition, only the cast checks the node type before an argument-free
        /// factory call.
        /// </summary>
        public virtual IMatcher PreparePartitionTimeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (BQPartitionTime)xP;
            return Factory.CreateBQPartitionTimeMatcher(
            );
        }
        /// <summary>
        /// Expr is the only child that is prepared; the factory receives that single matcher.
        /// </summary>
        public virtual IMatcher PrepareRangeBucketPartitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQRangeBucketPartitionMatcher(
                PrepareTypeMatcher(((BQRangeBucketPartition)xP).Expr, ctxt)
            );
        }
        /// <summary>
        /// TruncKeyword and TimeKeyword are atom values and go through PrepareAtomValueMatcher,
        /// while the operand between them is a node and goes through PrepareTypeMatcher. The
        /// factory arguments keep the order keyword, operand, keyword.
        /// </summary>
        public virtual IMatcher PrepareTruncPartitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQTruncPartitionMatcher(
                PrepareAtomValueMatcher(((BQTruncPartition)xP).TruncKeyword, ctxt),
                PrepareTypeMatcher(((BQTruncPartition)xP).ColumnOrPartitionTime, ctxt),
                PrepareAtomValueMatcher(((BQTruncPartition)xP).TimeKeyword, ctxt)
            );
        }
        /// <summary>
        /// A node without child fields: the factory gets no arguments, and the cast acts only as a
        /// type check.
        /// </summary>
        public virtual IMatcher PrepareAnyTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (BQAnyType)xP;
            return Factory.CreateBQAnyTypeMatcher(
            );
        }
        /// <summary>
        /// DataType is prepared as a node, not as an atom, so nested types are matched
        /// structurally.
        /// </summary>
        public virtual IMatcher PrepareRangeTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQRangeTypeMatcher(
                PrepareTypeMatcher(((BQRangeType)xP).DataType, ctxt)
            );
        }
        /// <summary>
        /// ColumnDeclaration is a sequence. Unlike the optional fields elsewhere, it is passed to
        /// PrepareCompoundSequenceTypeMatcher with no HasValue check.
        /// </summary>
        public virtual IMatcher PrepareTableTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQTableTypeMatcher(
                PrepareCompoundSequenceTypeMatcher(((BQTableType)xP).ColumnDeclaration, ctxt)
            );
        }
        /// <summary>
        /// The optional IfExists comes first and the required FunctionName second, matching the
        /// factory's parameter order. A missing IfExists becomes PrepareOptionTypeMatcher(true,
        /// null).
        /// </summary>
        public virtual IMatcher PrepareDropTableFunctionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQDropTableFunctionMatcher(
                PrepareOptionTypeMatcher(true, ((BQDropTableFunction)xP).IfExists.HasValue ? PrepareTypeMatcher(((BQDropTableFunction)xP).IfExists.Value, ctxt) : null),
                PrepareTypeMatcher(((BQDropTableFunction)xP).FunctionName, ctxt)
            );
        }
        /// <summary>
        /// ArrayDefinition is optional and Expressions is a sequence. An array literal without a
        /// definition therefore yields an option matcher over null, followed by the sequence
        /// matcher.
        /// </summary>
        public virtual IMatcher PrepareArrayLiteralExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQArrayLiteralExprMatcher(
                PrepareOptionTypeMatcher(true, ((BQArrayLiteralExpr)xP).ArrayDefinition.HasValue ? PrepareTypeMatcher(((BQArrayLiteralExpr)xP).ArrayDefinition.Value, ctxt) : null),
                PrepareCompoundSequenceTypeMatcher(((BQArrayLiteralExpr)xP).Expressions, ctxt)
            );
        }
        /// <summary>
        /// The literal text is matched as an atom value, not as a node.
        /// </summary>
        public virtual IMatcher PrepareBitStringLiteralExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQBitStringLiteralExprMatcher(
                PrepareAtomValueMatcher(((BQBitStringLiteralExpr)xP).LiteralValue, ctxt)
            );
        }
        public virtual IMatcher PrepareBytesLiteralExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQBytesLiteralExprMatcher(
                PrepareAtomValueMatcher(((BQBytesLiteralExpr)xP).LiteralValue, ctxt)
            );
        }
        /// <summary>
        /// Collate is a node child, so it goes through PrepareTypeMatcher rather than the atom
        /// path.
        /// </summary>
        public virtual IMatcher PrepareCollateExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQCollateExprMatcher(
                PrepareTypeMatcher(((BQCollateExpr)xP).Collate, ctxt)
            );
        }
        public virtual IMatcher PrepareDatetimeLiteralMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQDatetimeLiteralMatcher(
                PrepareAtomValueMatcher(((BQDatetimeLiteral)xP).Literal, ctxt)
            );
        }
        /// <summary>
        /// Sign is optional and comes before the required Expr. With no sign, the first factory
        /// argument is PrepareOptionTypeMatcher(true, null).
        /// </summary>
        public virtual IMatcher PrepareIntervalExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQIntervalExprMatcher(
                PrepareOptionTypeMatcher(true, ((BQIntervalExpr)xP).Sign.HasValue ? PrepareTypeMatcher(((BQIntervalExpr)xP).Sign.Value, ctxt) : null),
                PrepareTypeMatcher(((BQIntervalExpr)xP).Expr, ctxt)
            );
        }
        /// <summary>
        /// Both fields are atoms, prepared DataType first and Literal second.
        /// </summary>
        public virtual IMatcher PrepareLiteralDataTypeExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQLiteralDataTypeExpressionMatcher(
                PrepareAtomValueMatcher(((BQLiteralDataTypeExpression)xP).DataType, ctxt),
                PrepareAtomValueMatcher(((BQLiteralDataTypeExpression)xP).Literal, ctxt)
            );
        }
        public virtual IMatcher PrepareMultipleQuotesLiteralExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQMultipleQuotesLiteralExprMatcher(
                PrepareAtomValueMatcher(((BQMultipleQuotesLiteralExpr)xP).LiteralValue, ctxt)
            );
        }
        /// <summary>
        /// Name is an atom here, whereas other nodes in this file prepare their Name fields as
        /// nodes.
        /// </summary>
        public virtual IMatcher PrepareNamedParameterMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQNamedParameterMatcher(
                PrepareAtomValueMatcher(((BQNamedParameter)xP).Name, ctxt)
            );
        }
        public virtual IMatcher PrepareRawBytesLiteralExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQRawBytesLiteralExprMatcher(
                PrepareAtomValueMatcher(((BQRawBytesLiteralExpr)xP).LiteralValue, ctxt)
            );
        }
        public virtual IMatcher PrepareRawStringLiteralExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQRawStringLiteralExprMatcher(
                PrepareAtomValueMatcher(((BQRawStringLiteralExpr)xP).LiteralValue, ctxt)
            );
        }
        /// <summary>
        /// The single field ExceptReplace is an atom value.
        /// </summary>
        public virtual IMatcher PrepareExceptReplaceNameExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQExceptReplaceNameExprMatcher(
                PrepareAtomValueMatcher(((BQExceptReplaceNameExpr)xP).ExceptReplace, ctxt)
            );
        }
        /// <summary>
        /// Two required node children, QualifiedExpr before ExceptReplaceFunction.
        /// </summary>
        public virtual IMatcher PrepareExceptReplaceOperatorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQExceptReplaceOperatorMatcher(
                PrepareTypeMatcher(((BQExceptReplaceOperator)xP).QualifiedExpr, ctxt),
                PrepareTypeMatcher(((BQExceptReplaceOperator)xP).ExceptReplaceFunction, ctxt)
            );
        }
        public virtual IMatcher PreparePercentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQPercentMatcher(
                PrepareTypeMatcher(((BQPercent)xP).Number, ctxt)
            );
        }
        /// <summary>
        /// Six arguments, four of them optional. Colon is the one optional field here whose inner
        /// matcher comes from PrepareAtomValueMatcher, and its option call is the one here passing
        /// false. For example, a field with no name but with a colon gives
        /// PrepareOptionTypeMatcher(true, null) first and PrepareOptionTypeMatcher(false, atom
        /// matcher of Colon.Value) second. DataType is then always prepared, and NotNull, Options
        /// and Comment each follow the same HasValue rule independently.
        /// </summary>
        public virtual IMatcher PrepareStructBodyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQStructBodyMatcher(
                PrepareOptionTypeMatcher(true, ((BQStructBody)xP).FieldName.HasValue ? PrepareTypeMatcher(((BQStructBody)xP).FieldName.Value, ctxt) : null),
                PrepareOptionTypeMatcher(false, ((BQStructBody)xP).Colon.HasValue ? PrepareAtomValueMatcher(((BQStructBody)xP).Colon.Value, ctxt) : null),
                PrepareTypeMatcher(((BQStructBody)xP).DataType, ctxt),
                PrepareOptionTypeMatcher(true, ((BQStructBody)xP).NotNull.HasValue ? PrepareTypeMatcher(((BQStructBody)xP).NotNull.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, ((BQStructBody)xP).Options.HasValue ? PrepareTypeMatcher(((BQStructBody)xP).Options.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, ((BQStructBody)xP).Comment.HasValue ? PrepareTypeMatcher(((BQStructBody)xP).Comment.Value, ctxt) : null)
            );
        }
        /// <summary>
        /// MaxOrMin is a keyword atom and Expr a node; the atom comes first.
        /// </summary>
        public virtual IMatcher PrepareHavingMaxMinMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQHavingMaxMinMatcher(
                PrepareAtomValueMatcher(((BQHavingMaxMin)xP).MaxOrMin, ctxt),
                PrepareTypeMatcher(((BQHavingMaxMin)xP).Expr, ctxt)
            );
        }
        /// <summary>
        /// The only argument is the option around Aas, so a clause without it still produces a
        /// matcher whose one argument is built from null.
        /// </summary>
        public virtual IMatcher PrepareWithOffsetMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQWithOffsetMatcher(
                PrepareOptionTypeMatcher(true, ((BQWithOffset)xP).Aas.HasValue ? PrepareTypeMatcher(((BQWithOffset)xP).Aas.Value, ctxt) : null)
            );
        }
        /// <summary>
        /// No child fields are passed; the cast checks the node type before the argument-free
        /// factory call.
        /// </summary>
        public virtual IMatcher PrepareMergeInsertRowBodyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (BQMergeInsertRowBody)xP;
            return Factory.CreateBQMergeInsertRowBodyMatcher(
            );
        }
        /// <summary>
        /// Left is prepared before Right, so with a shared ctxt the left operand's preparation
        /// happens first.
        /// </summary>
        public virtual IMatcher PrepareLogicalXorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQLogicalXorMatcher(
                PrepareTypeMatcher(((BQLogicalXor)xP).Left, ctxt),
                PrepareTypeMatcher(((BQLogicalXor)xP).Right, ctxt)
            );
        }
        public virtual IMatcher PreparePivotingForMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQPivotingForMatcher(
                PrepareTypeMatcher(((BQPivotingFor)xP).ColumnName, ctxt)
            );
        }
        public virtual IMatcher PreparePivotingInMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQPivotingInMatcher(
                PrepareTypeMatcher(((BQPivotingIn)xP).ColumnsWithAlias, ctxt)
            );
        }
        /// <summary>
        /// The arguments are, in order: the atom PivotUnpivot, the optional ExclusionClause, the
        /// sequence AggregateFunctionList, the required For and In nodes, and the optional Alias.
        /// An empty optional slot becomes an option matcher over null.
        /// </summary>
        public virtual IMatcher PreparePivotUnpivotClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQPivotUnpivotClauseMatcher(
                PrepareAtomValueMatcher(((BQPivotUnpivotClause)xP).PivotUnpivot, ctxt),
                PrepareOptionTypeMatcher(true, ((BQPivotUnpivotClause)xP).ExclusionClause.HasValue ? PrepareTypeMatcher(((BQPivotUnpivotClause)xP).ExclusionClause.Value, ctxt) : null),
                PrepareCompoundSequenceTypeMatcher(((BQPivotUnpivotClause)xP).AggregateFunctionList, ctxt),
                PrepareTypeMatcher(((BQPivotUnpivotClause)xP).For, ctxt),
                PrepareTypeMatcher(((BQPivotUnpivotClause)xP).In, ctxt),
                PrepareOptionTypeMatcher(true, ((BQPivotUnpivotClause)xP).Alias.HasValue ? PrepareTypeMatcher(((BQPivotUnpivotClause)xP).Alias.Value, ctxt) : null)
            );
        }
        /// <summary>
        /// Prepares the table reference before the pivot or unpivot clause that follows it.
        /// </summary>
        public virtual IMatcher PreparePivotUnpivotTableReferenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQPivotUnpivotTableReferenceMatcher(
                PrepareTypeMatcher(((BQPivotUnpivotTableReference)xP).TableReference, ctxt),
                PrepareTypeMatcher(((BQPivotUnpivotTableReference)xP).PivotUnpivotClause, ctxt)
            );
        }
        /// <summary>
        /// Left and Right are read through the SqlBinaryOperation view of the node, while Not,
        /// Alias and EscapeSpecifier come from BQLikeQuantified itself. The factory arguments
        /// interleave them: Left, optional Not, atom Alias, Right, optional EscapeSpecifier.
        /// </summary>
        public virtual IMatcher PrepareLikeQuantifiedMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQLikeQuantifiedMatcher(
                PrepareTypeMatcher(((SqlBinaryOperation)(BQLikeQuantified)xP).Left, ctxt),
                PrepareOptionTypeMatcher(true, ((BQLikeQuantified)xP).Not.HasValue ? PrepareTypeMatcher(((BQLikeQuantified)xP).Not.Value, ctxt) : null),
                PrepareAtomValueMatcher(((BQLikeQuantified)xP).Alias, ctxt),
                PrepareTypeMatcher(((SqlBinaryOperation)(BQLikeQuantified)xP).Right, ctxt),
                PrepareOptionTypeMatcher(true, ((BQLikeQuantified)xP).EscapeSpecifier.HasValue ? PrepareTypeMatcher(((BQLikeQuantified)xP).EscapeSpecifier.Value, ctxt) : null)
            );
        }
        /// <summary>
        /// Not is optional and is an atom, so it is wrapped with false, like the Colon in the
        /// struct body. The node Predicative comes first and the atom Predicate last.
        /// </summary>
        public virtual IMatcher PreparePredicateMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQPredicateMatcher(
                PrepareTypeMatcher(((BQPredicate)xP).Predicative, ctxt),
                PrepareOptionTypeMatcher(false, ((BQPredicate)xP).Not.HasValue ? PrepareAtomValueMatcher(((BQPredicate)xP).Not.Value, ctxt) : null),
                PrepareAtomValueMatcher(((BQPredicate)xP).Predicate, ctxt)
            );
        }
        /// <summary>
        /// StartOptions is passed as a sequence without a presence check, followed by the optional
        /// IfNotExists.
        /// </summary>
        public virtual IMatcher PrepareCreateProcedureStartMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQCreateProcedureStartMatcher(
                PrepareCompoundSequenceTypeMatcher(((BQCreateProcedureStart)xP).StartOptions, ctxt),
                PrepareOptionTypeMatcher(true, ((BQCreateProcedureStart)xP).IfNotExists.HasValue ? PrepareTypeMatcher(((BQCreateProcedureStart)xP).IfNotExists.Value, ctxt) : null)
            );
        }
        /// <summary>
        /// The RoutineBody field of the node is the only child prepared.
        /// </summary>
        public virtual IMatcher PrepareRoutineBodyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQRoutineBodyMatcher(
                PrepareTypeMatcher(((BQRoutineBody)xP).RoutineBody, ctxt)
            );
        }
        /// <summary>
        /// StructValue is prepared as an atom value.
        /// </summary>
        public virtual IMatcher PrepareAsStructValueMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQAsStructValueMatcher(
                PrepareAtomValueMatcher(((BQAsStructValue)xP).StructValue, ctxt)
            );
        }
        /// <summary>
        /// OptionsList is a single node child, not a sequence, so it goes through
        /// PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareWithDifferentialPrivacyClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQWithDifferentialPrivacyClauseMatcher(
                PrepareTypeMatcher(((BQWithDifferentialPrivacyClause)xP).OptionsList, ctxt)
            );
        }
        /// <summary>
        /// The optional IfExists is followed by the required ViewName and AlterViewOption, which
        /// gives three factory arguments in that order.
        /// </summary>
        public virtual IMatcher PrepareAlterMaterializedViewStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQAlterMaterializedViewStatementMatcher(
                PrepareOptionTypeMatcher(true, ((BQAlterMaterializedViewStatement)xP).IfExists.HasValue ? PrepareTypeMatcher(((BQAlterMaterializedViewStatement)xP).IfExists.Value, ctxt) : null),
                PrepareTypeMatcher(((BQAlterMaterializedViewStatement)xP).ViewName, ctxt),
                PrepareTypeMatcher(((BQAlterMaterializedViewStatement)xP).AlterViewOption, ctxt)
            );
        }
        /// <summary>
        /// The Options field is prepared as one node.
        /// </summary>
        public virtual IMatcher PrepareAlterViewSetOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQAlterViewSetOptionMatcher(
                PrepareTypeMatcher(((BQAlterViewSetOption)xP).Options, ctxt)
            );
        }
        /// <summary>
        /// Name and ViewOptions are both required node children, prepared in that order with the
        /// same ctxt.
        /// </summary>
        public virtual IMatcher PrepareNameOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            return Factory.CreateBQNameOptionMatcher(
                PrepareTypeMatcher(((BQNameOption)xP).Name, ctxt),
                PrepareTypeMatcher(((BQNameOption)xP).ViewOptions, ctxt)
            );
        }
    }
    
}
