/*
 * Assigns each Spark SQL syntax node type a fixed integer id, numbered 0 to 109 with no gaps and
 * split into three consecutive blocks by marker constants. Internal const fields hold the values,
 * and a public static readonly field with the same name minus the leading underscore mirrors each
 * one, except the three markers, which have no public mirror. Node classes return these ids as
 * their type code: SparkRemoveWidget, for example, reports RemoveWidget (82) both as its AstType
 * and as its builder's TypeId. Changing a value therefore changes the type code that every node
 * and builder of that kind reports.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    /// <summary>
    /// The class holds only constants, so there is no behaviour for tests to cover. Declaration
    /// order is also the numbering: each entry is one more than the entry before it, except where a
    /// marker repeats the value of the entry above.
    /// </summary>
    [ExcludeFromCodeCoverage()]
	public class SparkConstants
	{
		/// <summary>
		/// First block, ids 0 through 82. The values are dense and numbered by hand, so inserting
		/// an entry in the middle means renumbering every entry after it, moving the markers and
		/// updating the public mirrors below to match.
		/// </summary>
		internal const int _InitiallyDeferrable = 0;
		internal const int _NoRelyConstraint = 1;
		internal const int _TimeSeriesColumnItem = 2;
		internal const int _AlterColumnComment = 3;
		internal const int _AlterColumnDefinition = 4;
		internal const int _MaskDrop = 5;
		internal const int _MaskSet = 6;
		internal const int _SetDropNotNull = 7;
		internal const int _SyncIdentity = 8;
		internal const int _DropAlterTableAction = 9;
		internal const int _DropConstraint = 10;
		internal const int _DropForeignKey = 11;
		internal const int _DropPartition = 12;
		internal const int _DropPrimaryKey = 13;
		internal const int _DropRowFilter = 14;
		internal const int _AddPartition = 15;
		internal const int _AddTableElement = 16;
		internal const int _DropColumnDefinition = 17;
		internal const int _PartitionSetLocation = 18;
		internal const int _RecoverPartitions = 19;
		internal const int _RenamePartition = 20;
		internal const int _SetLocation = 21;
		internal const int _SetOwnerTo = 22;
		internal const int _SetRowFilter = 23;
		internal const int _SetSerde = 24;
		internal const int _SetUnsetTags = 25;
		internal const int _WithSerdeProperties = 26;
		internal const int _AlterViewOwnerTo = 27;
		internal const int _AnalyzeTable = 28;
		internal const int _ComputeStatistics = 29;
		internal const int _ComputeStatisticsOptions = 30;
		internal const int _ForClause = 31;
		internal const int _PartitionClause = 32;
		internal const int _CreateDbSchemaComment = 33;
		internal const int _WithDatabaseProperties = 34;
		internal const int _CreateDatabaseSchema = 35;
		internal const int _TableCloneClause = 36;
		internal const int _Location = 37;
		internal const int _TableContentsSourceOption = 38;
		internal const int _DataSourceOptions = 39;
		internal const int _DescribeTable = 40;
		internal const int _BinaryArgumentExpr = 41;
		internal const int _BinaryExpr = 42;
		internal const int _LateralTableFactor = 43;
		internal const int _InsertIntoBody = 44;
		internal const int _InsertStatementBody = 45;
		internal const int _MergeInsertSpecification = 46;
		internal const int _MergeUpdateSpecification = 47;
		internal const int _IntegerDivision = 48;
		internal const int _Pivot = 49;
		internal const int _PivotColumnName = 50;
		internal const int _PivotColumnNameList = 51;
		internal const int _PivotInClause = 52;
		internal const int _SelectExceptClause = 53;
		internal const int _FromInSchema = 54;
		internal const int _LikeSqlNameOrRegex = 55;
		internal const int _ShowFunctions = 56;
		internal const int _ShowTablesViews = 57;
		internal const int _ConcatStat = 58;
		internal const int _DatabaseProperties = 59;
		internal const int _DeleteStatement = 60;
		internal const int _LateralView = 61;
		internal const int _LocalVariableSet = 62;
		internal const int _LocalVariableSetParen = 63;
		internal const int _MaskClause = 64;
		internal const int _Name = 65;
		internal const int _Optimize = 66;
		internal const int _Options = 67;
		internal const int _ParameterDeclarationValue = 68;
		internal const int _PartitionLocation = 69;
		internal const int _PositionIdentifierAfter = 70;
		internal const int _PositionIdentifierFirst = 71;
		internal const int _QueryParameter = 72;
		internal const int _Refresh = 73;
		internal const int _RowFilter = 74;
		internal const int _RowFilterStatement = 75;
		internal const int _SetStatement = 76;
		internal const int _Statement = 77;
		internal const int _Using = 78;
		internal const int _UsingColumns = 79;
		internal const int _ZOrderClause = 80;
		internal const int _CreateWidget = 81;
		internal const int _RemoveWidget = 82;
		/// <summary>
		/// Marks the end of the first block by repeating the value of _RemoveWidget (82) instead of
		/// taking a new id. If an entry is appended to this block, it becomes 83 and this marker
		/// must move to 83 so that it still equals the block's last id.
		/// </summary>
		internal const int LastCompoundValue = 82;
		/// <summary>
		/// Second block, ids 83 through 98. Its first id, 83, is one more than LastCompoundValue,
		/// so the first and second blocks never share an id.
		/// </summary>
		internal const int _AlterChangeKeyword = 83;
		internal const int _BinaryOperator = 84;
		internal const int _DatabaseSchemaKeyword = 85;
		internal const int _DelimitedIdent = 86;
		internal const int _DescOrDescribeKeyword = 87;
		internal const int _FunctionKindKeyword = 88;
		internal const int _Ident = 89;
		internal const int _Keyword = 90;
		internal const int _Operator = 91;
		internal const int _OverwriteIntoKeyword = 92;
		internal const int _Punctuator = 93;
		internal const int _SetDropKeyword = 94;
		internal const int _ShallowDeepKeyword = 95;
		internal const int _TablesViewsKeyword = 96;
		internal const int _TypeAliasKeyword = 97;
		internal const int _FromOrInKeyword = 98;
		/// <summary>
		/// Ends the second block by repeating the value of _FromOrInKeyword (98). Like
		/// LastCompoundValue, it is a boundary rather than a node id and has no public mirror.
		/// </summary>
		internal const int _LastLeafValue = 98;
		/// <summary>
		/// Third block, ids 99 through 109, continuing directly after _LastLeafValue (98).
		/// </summary>
		internal const int _DropAction = 99;
		internal const int _Atom = 100;
		internal const int _Expr = 101;
		internal const int _CalculationOperationBase = 102;
		internal const int _BinaryOperationBase = 103;
		internal const int _PivotColumnList = 104;
		internal const int _SelectBodyClause = 105;
		internal const int _Compound = 106;
		internal const int _PositionIdentifier = 107;
		internal const int _SetItem = 108;
		internal const int _Stat = 109;
		/// <summary>
		/// Repeats the value of _Stat (109), the highest id in use, so it equals the number of ids
		/// minus one: 110 ids numbered 0 to 109. An array indexed by id would need _LastValue + 1
		/// slots.
		/// </summary>
		internal const int _LastValue = 109;
		
		/// <summary>
		/// Public mirrors of the ids. The internal const values are copied into any assembly that
		/// compiles against them, but these static readonly fields are read at run time, so code in
		/// other assemblies sees the current numbering without being rebuilt. The consts are still
		/// needed inside this assembly wherever a compile-time constant is required, such as switch
		/// case labels.
		/// </summary>
		public static readonly int InitiallyDeferrable = _InitiallyDeferrable;
		public static readonly int NoRelyConstraint = _NoRelyConstraint;
		public static readonly int TimeSeriesColumnItem = _TimeSeriesColumnItem;
		public static readonly int AlterColumnComment = _AlterColumnComment;
		public static readonly int AlterColumnDefinition = _AlterColumnDefinition;
		public static readonly int MaskDrop = _MaskDrop;
		public static readonly int MaskSet = _MaskSet;
		public static readonly int SetDropNotNull = _SetDropNotNull;
		public static readonly int SyncIdentity = _SyncIdentity;
		public static readonly int DropAlterTableAction = _DropAlterTableAction;
		public static readonly int DropConstraint = _DropConstraint;
		public static readonly int DropForeignKey = _DropForeignKey;
		public static readonly int DropPartition = _DropPartition;
		public static readonly int DropPrimaryKey = _DropPrimaryKey;
		public static readonly int DropRowFilter = _DropRowFilter;
		public static readonly int AddPartition = _AddPartition;
		public static readonly int AddTableElement = _AddTableElement;
		public static readonly int DropColumnDefinition = _DropColumnDefinition;
		public static readonly int PartitionSetLocation = _PartitionSetLocation;
		public static readonly int RecoverPartitions = _RecoverPartitions;
		public static readonly int RenamePartition = _RenamePartition;
		public static readonly int SetLocation = _SetLocation;
		public static readonly int SetOwnerTo = _SetOwnerTo;
		public static readonly int SetRowFilter = _SetRowFilter;
		public static readonly int SetSerde = _SetSerde;
		public static readonly int SetUnsetTags = _SetUnsetTags;
		public static readonly int WithSerdeProperties = _WithSerdeProperties;
		public static readonly int AlterViewOwnerTo = _AlterViewOwnerTo;
		public static readonly int AnalyzeTable = _AnalyzeTable;
		public static readonly int ComputeStatistics = _ComputeStatistics;
		public static readonly int ComputeStatisticsOptions = _ComputeStatisticsOptions;
		public static readonly int ForClause = _ForClause;
		public static readonly int PartitionClause = _PartitionClause;
		public static readonly int CreateDbSchemaComment = _CreateDbSchemaComment;
		public static readonly int WithDatabaseProperties = _WithDatabaseProperties;
		public static readonly int CreateDatabaseSchema = _CreateDatabaseSchema;
		public static readonly int TableCloneClause = _TableCloneClause;
		public static readonly int Location = _Location;
		public static readonly int TableContentsSourceOption = _TableContentsSourceOption;
		public static readonly int DataSourceOptions = _DataSourceOptions;
		public static readonly int DescribeTable = _DescribeTable;
		public static readonly int BinaryArgumentExpr = _BinaryArgumentExpr;
		public static readonly int BinaryExpr = _BinaryExpr;
		public static readonly int LateralTableFactor = _LateralTableFactor;
		public static readonly int InsertIntoBody = _InsertIntoBody;
		public static readonly int InsertStatementBody = _InsertStatementBody;
		public static readonly int MergeInsertSpecification = _MergeInsertSpecification;
		public static readonly int MergeUpdateSpecification = _MergeUpdateSpecification;
		public static readonly int IntegerDivision = _IntegerDivision;
		public static readonly int Pivot = _Pivot;
		public static readonly int PivotColumnName = _PivotColumnName;
		public static readonly int PivotColumnNameList = _PivotColumnNameList;
		public static readonly int PivotInClause = _PivotInClause;
		public static readonly int SelectExceptClause = _SelectExceptClause;
		public static readonly int FromInSchema = _FromInSchema;
		public static readonly int LikeSqlNameOrRegex = _LikeSqlNameOrRegex;
		public static readonly int ShowFunctions = _ShowFunctions;
		public static readonly int ShowTablesViews = _ShowTablesViews;
		public static readonly int ConcatStat = _ConcatStat;
		public static readonly int DatabaseProperties = _DatabaseProperties;
		public static readonly int DeleteStatement = _DeleteStatement;
		public static readonly int LateralView = _LateralView;
		public static readonly int LocalVariableSet = _LocalVariableSet;
		public static readonly int LocalVariableSetParen = _LocalVariableSetParen;
		public static readonly int MaskClause = _MaskClause;
		public static readonly int Name = _Name;
		public static readonly int Optimize = _Optimize;
		public static readonly int Options = _Options;
		public static readonly int ParameterDeclarationValue = _ParameterDeclarationValue;
		public static readonly int PartitionLocation = _PartitionLocation;
		public static readonly int PositionIdentifierAfter = _PositionIdentifierAfter;
		public static readonly int PositionIdentifierFirst = _PositionIdentifierFirst;
		public static readonly int QueryParameter = _QueryParameter;
		public static readonly int Refresh = _Refresh;
		public static readonly int RowFilter = _RowFilter;
		public static readonly int RowFilterStatement = _RowFilterStatement;
		public static readonly int SetStatement = _SetStatement;
		public static readonly int Statement = _Statement;
		public static readonly int Using = _Using;
		public static readonly int UsingColumns = _UsingColumns;
		public static readonly int ZOrderClause = _ZOrderClause;
		public static readonly int CreateWidget = _CreateWidget;
		public static readonly int RemoveWidget = _RemoveWidget;
		/// <summary>
		/// Here the mirrors move into the second block. Because LastCompoundValue is not mirrored,
		/// these lines go straight from RemoveWidget (82) to AlterChangeKeyword (83).
		/// </summary>
		public static readonly int AlterChangeKeyword = _AlterChangeKeyword;
		public static readonly int BinaryOperator = _BinaryOperator;
		public static readonly int DatabaseSchemaKeyword = _DatabaseSchemaKeyword;
		public static readonly int DelimitedIdent = _DelimitedIdent;
		public static readonly int DescOrDescribeKeyword = _DescOrDescribeKeyword;
		public static readonly int FunctionKindKeyword = _FunctionKindKeyword;
		public static readonly int Ident = _Ident;
		public static readonly int Keyword = _Keyword;
		public static readonly int Operator = _Operator;
		public static readonly int OverwriteIntoKeyword = _OverwriteIntoKeyword;
		public static readonly int Punctuator = _Punctuator;
		public static readonly int SetDropKeyword = _SetDropKeyword;
		public static readonly int ShallowDeepKeyword = _ShallowDeepKeyword;
		public static readonly int TablesViewsKeyword = _TablesViewsKeyword;
		public static readonly int TypeAliasKeyword = _TypeAliasKeyword;
		public static readonly int FromOrInKeyword = _FromOrInKeyword;
		/// <summary>
		/// Mirrors for the third block. _LastLeafValue is skipped here in the same way.
		/// </summary>
		public static readonly int DropAction = _DropAction;
		public static readonly int Atom = _Atom;
		public static readonly int Expr = _Expr;
		public static readonly int CalculationOperationBase = _CalculationOperationBase;
		public static readonly int BinaryOperationBase = _BinaryOperationBase;
		public static readonly int PivotColumnList = _PivotColumnList;
		public static readonly int SelectBodyClause = _SelectBodyClause;
		public static readonly int Compound = _Compound;
		public static readonly int PositionIdentifier = _PositionIdentifier;
		public static readonly int SetItem = _SetItem;
		/// <summary>
		/// Last mirror. _LastValue has no mirror, so code outside this assembly cannot read any
		/// block boundary through this class.
		/// </summary>
		public static readonly int Stat = _Stat;
	}
}
