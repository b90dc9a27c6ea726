/*
 * Assigns a gap-free run of integer codes, 0 through 103, to names of SQL syntax-tree elements,
 * split into three consecutive groups. The first group has 85 compound codes (0–84), the second
 * has 16 leaf codes (85–100), and the last three codes (101–103) come after both. Each internal
 * constant is defined as its predecessor plus one, so the order of the lines is the numbering, and
 * marker constants record the last value of each group as its upper bound. Every code is then
 * repeated as a public static readonly field with the same value, and BQTaggedConstants builds its
 * tagged codes from those public fields.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miberia.BQ.Sql.Ast;

/// <summary>
/// The attribute excludes the whole class from code-coverage measurement; it holds only integer
/// fields and no logic.
/// </summary>
[ExcludeFromCodeCoverage]
public class BQConstants
{
    /// <summary>
    /// The numbering starts at 0, and every later constant is its predecessor plus one, so each
    /// value is fixed by its position in the chain. Inserting or removing a line shifts every later
    /// constant by the same amount, along with the group bounds below and each matching tagged code
    /// in BQTaggedConstants.
    /// </summary>
    internal const int _AddOrDropReplica = 0;
    /// <summary>
    /// Example: _AddOrDropReplica is 0, so _AlterSchema is 1 and _SetAlterSchema is 2. The chain
    /// goes on this way down to _NameOption at 84.
    /// </summary>
    internal const int _AlterSchema = _AddOrDropReplica + 1;
    internal const int _SetAlterSchema = _AlterSchema + 1;
    internal const int _AddTableElement = _SetAlterSchema + 1;
    internal const int _AlterTableDropColumn = _AddTableElement + 1;
    internal const int _AlterTableDropConstraint = _AlterTableDropColumn + 1;
    internal const int _AlterTableDropPrimaryKey = _AlterTableDropConstraint + 1;
    internal const int _AlterTableSetDefaultCollate = _AlterTableDropPrimaryKey + 1;
    internal const int _AlterTableSetOptions = _AlterTableSetDefaultCollate + 1;
    internal const int _AlterTableStatement = _AlterTableSetOptions + 1;
    internal const int _AlterColumnDefinition = _AlterTableStatement + 1;
    internal const int _AlterColumnSetOptions = _AlterColumnDefinition + 1;
    internal const int _AlterRename = _AlterColumnSetOptions + 1;
    internal const int _SetOptions = _AlterRename + 1;
    internal const int _CastWithFormat = _SetOptions + 1;
    internal const int _Collate = _CastWithFormat + 1;
    internal const int _ColumnDefinitionList = _Collate + 1;
    internal const int _ConstraintNameDefinition = _ColumnDefinitionList + 1;
    internal const int _DefaultCollate = _ConstraintNameDefinition + 1;
    internal const int _ExceptionCondition = _DefaultCollate + 1;
    internal const int _Options = _ExceptionCondition + 1;
    internal const int _PythonLanguage = _Options + 1;
    internal const int _SafeCast = _PythonLanguage + 1;
    internal const int _SetLocalVariable = _SafeCast + 1;
    internal const int _SpecificLanguage = _SetLocalVariable + 1;
    internal const int _Stat = _SpecificLanguage + 1;
    internal const int _SystemVariableName = _Stat + 1;
    internal const int _AggregateParameterDeclaration = _SystemVariableName + 1;
    internal const int _AggregateStartOption = _AggregateParameterDeclaration + 1;
    internal const int _ConnectionClause = _AggregateStartOption + 1;
    internal const int _CreateFunction = _ConnectionClause + 1;
    internal const int _RemoteFunction = _CreateFunction + 1;
    internal const int _ReturnsTable = _RemoteFunction + 1;
    internal const int _RoutineBodyExpr = _ReturnsTable + 1;
    internal const int _TableStartOption = _RoutineBodyExpr + 1;
    internal const int _MaterializedViewClusterBy = _TableStartOption + 1;
    internal const int _MaterializedViewPartitionBy = _MaterializedViewClusterBy + 1;
    internal const int _SnapshotTableScope = _MaterializedViewPartitionBy + 1;
    internal const int _TableCloneClause = _SnapshotTableScope + 1;
    internal const int _TableCopyClause = _TableCloneClause + 1;
    internal const int _WithConnectionTableOption = _TableCopyClause + 1;
    internal const int _WithPartitionColumnsTableOption = _WithConnectionTableOption + 1;
    internal const int _DatePartition = _WithPartitionColumnsTableOption + 1;
    internal const int _PartitionBy = _DatePartition + 1;
    internal const int _PartitionColumn = _PartitionBy + 1;
    internal const int _PartitionDate = _PartitionColumn + 1;
    internal const int _PartitionTime = _PartitionDate + 1;
    internal const int _RangeBucketPartition = _PartitionTime + 1;
    internal const int _TruncPartition = _RangeBucketPartition + 1;
    internal const int _AnyType = _TruncPartition + 1;
    internal const int _RangeType = _AnyType + 1;
    internal const int _TableType = _RangeType + 1;
    internal const int _DropTableFunction = _TableType + 1;
    internal const int _ArrayLiteralExpr = _DropTableFunction + 1;
    internal const int _BitStringLiteralExpr = _ArrayLiteralExpr + 1;
    internal const int _BytesLiteralExpr = _BitStringLiteralExpr + 1;
    internal const int _CollateExpr = _BytesLiteralExpr + 1;
    internal const int _DatetimeLiteral = _CollateExpr + 1;
    internal const int _IntervalExpr = _DatetimeLiteral + 1;
    internal const int _LiteralDataTypeExpression = _IntervalExpr + 1;
    internal const int _MultipleQuotesLiteralExpr = _LiteralDataTypeExpression + 1;
    internal const int _NamedParameter = _MultipleQuotesLiteralExpr + 1;
    internal const int _RawBytesLiteralExpr = _NamedParameter + 1;
    internal const int _RawStringLiteralExpr = _RawBytesLiteralExpr + 1;
    internal const int _ExceptReplaceNameExpr = _RawStringLiteralExpr + 1;
    internal const int _ExceptReplaceOperator = _ExceptReplaceNameExpr + 1;
    internal const int _Percent = _ExceptReplaceOperator + 1;
    internal const int _StructBody = _Percent + 1;
    internal const int _HavingMaxMin = _StructBody + 1;
    internal const int _WithOffset = _HavingMaxMin + 1;
    internal const int _MergeInsertRowBody = _WithOffset + 1;
    internal const int _LogicalXor = _MergeInsertRowBody + 1;
    internal const int _PivotingFor = _LogicalXor + 1;
    internal const int _PivotingIn = _PivotingFor + 1;
    internal const int _PivotUnpivotClause = _PivotingIn + 1;
    internal const int _PivotUnpivotTableReference = _PivotUnpivotClause + 1;
    internal const int _LikeQuantified = _PivotUnpivotTableReference + 1;
    internal const int _Predicate = _LikeQuantified + 1;
    internal const int _CreateProcedureStart = _Predicate + 1;
    internal const int _RoutineBody = _CreateProcedureStart + 1;
    internal const int _AsStructValue = _RoutineBody + 1;
    internal const int _WithDifferentialPrivacyClause = _AsStructValue + 1;
    internal const int _AlterMaterializedViewStatement = _WithDifferentialPrivacyClause + 1;
    internal const int _AlterViewSetOption = _AlterMaterializedViewStatement + 1;
    internal const int _NameOption = _AlterViewSetOption + 1;
    /// <summary>
    /// Upper bound of the first group. It aliases _NameOption, 84, instead of adding one, so it is
    /// not a new code, and the first group spans 0 through 84, which is 85 codes.
    /// </summary>
    internal const int LastCompoundValue = _NameOption;

    /// <summary>
    /// The second group starts one past the first bound: _AddOrDropKeyword is 84 + 1 = 85, and the
    /// 16 names down to _TypeAliasKeyword take 85 through 100. Moving a name across the bound
    /// changes which group its value falls in.
    /// </summary>
    internal const int _AddOrDropKeyword = LastCompoundValue + 1;
    internal const int _BitStringLiteral = _AddOrDropKeyword + 1;
    internal const int _BytesLiteral = _BitStringLiteral + 1;
    internal const int _ExceptReplaceKeyword = _BytesLiteral + 1;
    internal const int _Keyword = _ExceptReplaceKeyword + 1;
    internal const int _MaxMinKeyword = _Keyword + 1;
    internal const int _MultipleQuotesLiteral = _MaxMinKeyword + 1;
    internal const int _Operator = _MultipleQuotesLiteral + 1;
    internal const int _PredicateKeyword = _Operator + 1;
    internal const int _Punctuator = _PredicateKeyword + 1;
    internal const int _RawBytesLiteral = _Punctuator + 1;
    internal const int _RawStringLiteral = _RawBytesLiteral + 1;
    internal const int _StructValueKeyword = _RawStringLiteral + 1;
    internal const int _TimeKeyword = _StructValueKeyword + 1;
    internal const int _TruncOptionKeyword = _TimeKeyword + 1;
    internal const int _TypeAliasKeyword = _TruncOptionKeyword + 1;
    /// <summary>
    /// Upper bound of the second group, 100. Like LastCompoundValue, it aliases the last member and
    /// adds no code, so a value v is in this group exactly when LastCompoundValue &lt; v &lt;=
    /// _LastLeafValue.
    /// </summary>
    internal const int _LastLeafValue = _TypeAliasKeyword;

    /// <summary>
    /// Two codes past both groups: _Compound is 100 + 1 = 101 and _PartitionBody is 102. Both are
    /// above _LastLeafValue, so neither group range includes them.
    /// </summary>
    internal const int _Compound = _LastLeafValue + 1;
    internal const int _PartitionBody = _Compound + 1;

    /// <summary>
    /// _BinaryOperatorBase is 103, the highest code in the chain.
    /// </summary>
    internal const int _BinaryOperatorBase = _PartitionBody + 1;
    /// <summary>
    /// _LastValue aliases 103 without adding a code, so every code lies in 0 through _LastValue
    /// with no gaps.
    /// </summary>
    internal const int _LastValue = _BinaryOperatorBase;

    /// <summary>
    /// Each internal const has a public static readonly twin with the same value. A const is a
    /// compile-time constant: it can serve as a switch case label, and its value is copied into the
    /// using code at build time. A readonly field is read at run time, so code in another assembly
    /// sees the current numbering without being rebuilt. The three bound markers have no public
    /// twin.
    /// </summary>
    public static readonly int AddOrDropReplica = _AddOrDropReplica;
    public static readonly int AlterSchema = _AlterSchema;
    public static readonly int SetAlterSchema = _SetAlterSchema;
    public static readonly int AddTableElement = _AddTableElement;
    public static readonly int AlterTableDropColumn = _AlterTableDropColumn;
    public static readonly int AlterTableDropConstraint = _AlterTableDropConstraint;
    public static readonly int AlterTableDropPrimaryKey = _AlterTableDropPrimaryKey;
    public static readonly int AlterTableSetDefaultCollate = _AlterTableSetDefaultCollate;
    public static readonly int AlterTableSetOptions = _AlterTableSetOptions;
    public static readonly int AlterTableStatement = _AlterTableStatement;
    public static readonly int AlterColumnDefinition = _AlterColumnDefinition;
    public static readonly int AlterColumnSetOptions = _AlterColumnSetOptions;
    public static readonly int AlterRename = _AlterRename;
    public static readonly int SetOptions = _SetOptions;
    public static readonly int CastWithFormat = _CastWithFormat;
    public static readonly int Collate = _Collate;
    public static readonly int ColumnDefinitionList = _ColumnDefinitionList;
    public static readonly int ConstraintNameDefinition = _ConstraintNameDefinition;
    public static readonly int DefaultCollate = _DefaultCollate;
    public static readonly int ExceptionCondition = _ExceptionCondition;
    public static readonly int Options = _Options;
    public static readonly int PythonLanguage = _PythonLanguage;
    public static readonly int SafeCast = _SafeCast;
    public static readonly int SetLocalVariable = _SetLocalVariable;
    public static readonly int SpecificLanguage = _SpecificLanguage;
    public static readonly int Stat = _Stat;
    public static readonly int SystemVariableName = _SystemVariableName;
    public static readonly int AggregateParameterDeclaration = _AggregateParameterDeclaration;
    public static readonly int AggregateStartOption = _AggregateStartOption;
    public static readonly int ConnectionClause = _ConnectionClause;
    public static readonly int CreateFunction = _CreateFunction;
    public static readonly int RemoteFunction = _RemoteFunction;
    public static readonly int ReturnsTable = _ReturnsTable;
    public static readonly int RoutineBodyExpr = _RoutineBodyExpr;
    public static readonly int TableStartOption = _TableStartOption;
    public static readonly int MaterializedViewClusterBy = _MaterializedViewClusterBy;
    public static readonly int MaterializedViewPartitionBy = _MaterializedViewPartitionBy;
    public static readonly int SnapshotTableScope = _SnapshotTableScope;
    public static readonly int TableCloneClause = _TableCloneClause;
    public static readonly int TableCopyClause = _TableCopyClause;
    public static readonly int WithConnectionTableOption = _WithConnectionTableOption;
    public static readonly int WithPartitionColumnsTableOption = _WithPartitionColumnsTableOption;
    public static readonly int DatePartition = _DatePartition;
    public static readonly int PartitionBy = _PartitionBy;
    public static readonly int PartitionColumn = _PartitionColumn;
    public static readonly int PartitionDate = _PartitionDate;
    public static readonly int PartitionTime = _PartitionTime;
    public static readonly int RangeBucketPartition = _RangeBucketPartition;
    public static readonly int TruncPartition = _TruncPartition;
    public static readonly int AnyType = _AnyType;
    public static readonly int RangeType = _RangeType;
    public static readonly int TableType = _TableType;
    public static readonly int DropTableFunction = _DropTableFunction;
    public static readonly int ArrayLiteralExpr = _ArrayLiteralExpr;
    public static readonly int BitStringLiteralExpr = _BitStringLiteralExpr;
    public static readonly int BytesLiteralExpr = _BytesLiteralExpr;
    public static readonly int CollateExpr = _CollateExpr;
    public static readonly int DatetimeLiteral = _DatetimeLiteral;
    public static readonly int IntervalExpr = _IntervalExpr;
    public static readonly int LiteralDataTypeExpression = _LiteralDataTypeExpression;
    public static readonly int MultipleQuotesLiteralExpr = _MultipleQuotesLiteralExpr;
    public static readonly int NamedParameter = _NamedParameter;
    public static readonly int RawBytesLiteralExpr = _RawBytesLiteralExpr;
    public static readonly int RawStringLiteralExpr = _RawStringLiteralExpr;
    public static readonly int ExceptReplaceNameExpr = _ExceptReplaceNameExpr;
    public static readonly int ExceptReplaceOperator = _ExceptReplaceOperator;
    public static readonly int Percent = _Percent;
    public static readonly int StructBody = _StructBody;
    public static readonly int HavingMaxMin = _HavingMaxMin;
    public static readonly int WithOffset = _WithOffset;
    public static readonly int MergeInsertRowBody = _MergeInsertRowBody;
    public static readonly int LogicalXor = _LogicalXor;
    public static readonly int PivotingFor = _PivotingFor;
    public static readonly int PivotingIn = _PivotingIn;
    public static readonly int PivotUnpivotClause = _PivotUnpivotClause;
    public static readonly int PivotUnpivotTableReference = _PivotUnpivotTableReference;
    public static readonly int LikeQuantified = _LikeQuantified;
    public static readonly int Predicate = _Predicate;
    public static readonly int CreateProcedureStart = _CreateProcedureStart;
    public static readonly int RoutineBody = _RoutineBody;
    public static readonly int AsStructValue = _AsStructValue;
    public static readonly int WithDifferentialPrivacyClause = _WithDifferentialPrivacyClause;
    public static readonly int AlterMaterializedViewStatement = _AlterMaterializedViewStatement;
    public static readonly int AlterViewSetOption = _AlterViewSetOption;
    /// <summary>
    /// Last public twin of the first group, 84. Each twin is bound to its internal constant by
    /// name, so reordering these lines would not change any value.
    /// </summary>
    public static readonly int NameOption = _NameOption;

    /// <summary>
    /// Public twins of the 16 second-group codes, 85 through 100, listed in the same order as the
    /// internal constants.
    /// </summary>
    public static readonly int AddOrDropKeyword = _AddOrDropKeyword;
    public static readonly int BitStringLiteral = _BitStringLiteral;
    public static readonly int BytesLiteral = _BytesLiteral;
    public static readonly int ExceptReplaceKeyword = _ExceptReplaceKeyword;
    public static readonly int Keyword = _Keyword;
    public static readonly int MaxMinKeyword = _MaxMinKeyword;
    public static readonly int MultipleQuotesLiteral = _MultipleQuotesLiteral;
    public static readonly int Operator = _Operator;
    public static readonly int PredicateKeyword = _PredicateKeyword;
    public static readonly int Punctuator = _Punctuator;
    public static readonly int RawBytesLiteral = _RawBytesLiteral;
    public static readonly int RawStringLiteral = _RawStringLiteral;
    public static readonly int StructValueKeyword = _StructValueKeyword;
    public static readonly int TimeKeyword = _TimeKeyword;
    public static readonly int TruncOptionKeyword = _TruncOptionKeyword;
    public static readonly int TypeAliasKeyword = _TypeAliasKeyword;

    /// <summary>
    /// Public twins of the two codes after the leaf group, 101 and 102.
    /// </summary>
    public static readonly int Compound = _Compound;
    public static readonly int PartitionBody = _PartitionBody;

    /// <summary>
    /// Public twin of the highest code, 103. BQTaggedConstants reads these public fields, not the
    /// internal consts, when it builds its tagged values.
    /// </summary>
    public static readonly int BinaryOperatorBase = _BinaryOperatorBase;
};
