/*
 * Gives each of 110 named kinds a fixed integer and publishes it in two forms. SparkConstants
 * holds the numbers as internal compile-time constants running from 0 to 109 with no gaps. Three
 * end markers split that run into groups ending at 84, 100 and 109. Each constant except the
 * markers is copied into a public static readonly field of the same name without the underscore.
 * SparkTaggedConstants reads the same internal constants but sets bit 17 (0x00020000) on each, so
 * every tagged value equals the plain value plus 131072. Both classes hold only static data, so
 * there is nothing to set up and no call order to keep.
 */
namespace Miberia.Spark.Sql.Ast
{
   using System.Diagnostics.CodeAnalysis;

   /// <summary>
   /// ExcludeFromCodeCoverage keeps this class out of code coverage results. The class has only
   /// field declarations, so the only code it would contribute is the static initializer that fills
   /// the public fields.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public class SparkConstants
   {
      /// <summary>
      /// The internal values rise by one from 0, and no two kind names share a number, so each one
      /// is also a valid index into an array of length _LastValue + 1 (110). Being const, they are
      /// folded into code in this assembly that reads them. They may also appear in switch case
      /// labels and attribute arguments, which the public readonly copies below cannot.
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
      internal const int _DropColumnDefinition = 16;
      internal const int _PartitionSetLocation = 17;
      internal const int _RecoverPartitions = 18;
      internal const int _RenamePartition = 19;
      internal const int _SetLocation = 20;
      internal const int _SetOwnerTo = 21;
      internal const int _SetRowFilter = 22;
      internal const int _SetSerde = 23;
      internal const int _SetUnsetTags = 24;
      internal const int _WithSerdeProperties = 25;
      internal const int _AlterViewOwnerTo = 26;
      internal const int _AnalyzeTable = 27;
      internal const int _ComputeStatistics = 28;
      internal const int _ComputeStatisticsOptions = 29;
      internal const int _ForClause = 30;
      internal const int _CreateDbSchemaComment = 31;
      internal const int _WithDatabaseProperties = 32;
      internal const int _CreateDatabaseSchema = 33;
      internal const int _TableCloneClause = 34;
      internal const int _TableContentsSourceOption = 35;
      internal const int _DataSourceOptions = 36;
      internal const int _DescribeTable = 37;
      /// <summary>
      /// Within a group a number comes only from its place in this list. Renumbering any entry
      /// changes every plain and tagged value of that kind that anything has stored or compared.
      /// </summary>
      internal const int _BinaryArgumentExpr = 38;
      internal const int _BinaryExpr = 39;
      internal const int _IntervalUnitValue = 40;
      internal const int _MultiUnitsIntervalExpr = 41;
      internal const int _FileFromElement = 42;
      internal const int _LateralTableFactor = 43;
      internal const int _InsertIntoBody = 44;
      internal const int _InsertStatementBody = 45;
      internal const int _ReplaceWhereClause = 46;
      internal const int _MergeInsertSpecification = 47;
      internal const int _MergeUpdateSpecification = 48;
      internal const int _SelectExceptClause = 49;
      internal const int _FromInSchema = 50;
      internal const int _LikeSqlNameOrRegex = 51;
      internal const int _ShowFunctions = 52;
      internal const int _ShowTablesViews = 53;
      internal const int _AsColumnNameTypes = 54;
      internal const int _Comment = 55;
      internal const int _ConcatStat = 56;
      internal const int _DatabaseProperties = 57;
      internal const int _DeleteStatement = 58;
      internal const int _LateralView = 59;
      internal const int _LocalVariableSet = 60;
      internal const int _LocalVariableSetParen = 61;
      internal const int _MaskClause = 62;
      internal const int _Name = 63;
      internal const int _Optimize = 64;
      internal const int _Options = 65;
      internal const int _ParameterDeclarationValue = 66;
      internal const int _PartitionLocation = 67;
      internal const int _PositionIdentifierAfter = 68;
      internal const int _PositionIdentifierFirst = 69;
      internal const int _QueryParameter = 70;
      internal const int _QueryParameterName = 71;
      internal const int _QueryParameterNameExpr = 72;
      internal const int _Refresh = 73;
      /// <summary>
      /// _CreateWidget and _RemoveWidget close the first group. Every value is written as a
      /// literal, so inserting a kind here means renumbering each later constant by hand and
      /// raising LastCompoundValue; otherwise two names end up sharing a number.
      /// </summary>
      internal const int _RowFilter = 74;
      internal const int _RowFilterStatement = 75;
      internal const int _SetStatement = 76;
      internal const int _Stat = 77;
      internal const int _TransformFunctionExpr = 78;
      internal const int _Using = 79;
      internal const int _UsingColumns = 80;
      internal const int _UsingCommandOrScript = 81;
      internal const int _ZOrderClause = 82;
      internal const int _CreateWidget = 83;
      internal const int _RemoveWidget = 84;
      /// <summary>
      /// LastCompoundValue is a marker, not a kind: it repeats 84, the value of _RemoveWidget, so
      /// the first group covers 0 through 84, which is 85 values. A test such as v &lt;=
      /// LastCompoundValue selects that group. The marker has no public copy and no tagged copy.
      /// </summary>
      internal const int LastCompoundValue = 84;
      /// <summary>
      /// The second group starts right after the marker at 85 and runs to _LastLeafValue. It holds
      /// 16 entries, 85 through 100, so a value v belongs to it when LastCompoundValue &lt; v &lt;=
      /// _LastLeafValue.
      /// </summary>
      internal const int _AlterChangeKeyword = 85;
      internal const int _BinaryOperator = 86;
      internal const int _DatabaseSchemaKeyword = 87;
      internal const int _DelimitedIdent = 88;
      internal const int _DescOrDescribeKeyword = 89;
      internal const int _FileFormatKeyword = 90;
      internal const int _FunctionKindKeyword = 91;
      internal const int _Ident = 92;
      internal const int _Keyword = 93;
      internal const int _Operator = 94;
      internal const int _Punctuator = 95;
      internal const int _SetDropKeyword = 96;
      internal const int _ShallowDeepKeyword = 97;
      internal const int _TablesViewsKeyword = 98;
      internal const int _TypeAliasKeyword = 99;
      internal const int _FromOrInKeyword = 100;
      /// <summary>
      /// _LastLeafValue repeats 100, the value of _FromOrInKeyword, so the number 100 alone matches
      /// two internal constants. Code that turns a number back into a name by scanning these fields
      /// can get the marker's name unless it skips the markers.
      /// </summary>
      internal const int _LastLeafValue = 100;
      /// <summary>
      /// The third group, 101 through 109, holds the nine entries above _LastLeafValue and is
      /// closed by _LastValue.
      /// </summary>
      internal const int _DropAction = 101;
      internal const int _Atom = 102;
      internal const int _Expr = 103;
      internal const int _CalculationOperationBase = 104;
      internal const int _BinaryOperationBase = 105;
      internal const int _SelectBodyClause = 106;
      internal const int _Compound = 107;
      internal const int _PositionIdentifier = 108;
      internal const int _SetItem = 109;
      /// <summary>
      /// _LastValue repeats 109, the value of _SetItem, and is the highest number here, so
      /// _LastValue + 1 = 110 is the count of distinct kind numbers. Any kind placed above 109
      /// needs this marker raised with it.
      /// </summary>
      internal const int _LastValue = 109;

      /// <summary>
      /// Each public field copies the internal constant of the same name without its underscore.
      /// Because these are static readonly rather than const, other assemblies read the value from
      /// this class at run time instead of compiling it into their own code. Renumbering here
      /// therefore leaves no stale numbers in callers built earlier. The initializers read only
      /// constants, so their order in the static initializer does not matter.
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
      public static readonly int CreateDbSchemaComment = _CreateDbSchemaComment;
      public static readonly int WithDatabaseProperties = _WithDatabaseProperties;
      public static readonly int CreateDatabaseSchema = _CreateDatabaseSchema;
      public static readonly int TableCloneClause = _TableCloneClause;
      public static readonly int TableContentsSourceOption = _TableContentsSourceOption;
      public static readonly int DataSourceOptions = _DataSourceOptions;
      public static readonly int DescribeTable = _DescribeTable;
      public static readonly int BinaryArgumentExpr = _BinaryArgumentExpr;
      public static readonly int BinaryExpr = _BinaryExpr;
      public static readonly int IntervalUnitValue = _IntervalUnitValue;
      public static readonly int MultiUnitsIntervalExpr = _MultiUnitsIntervalExpr;
      public static readonly int FileFromElement = _FileFromElement;
      public static readonly int LateralTableFactor = _LateralTableFactor;
      public static readonly int InsertIntoBody = _InsertIntoBody;
      public static readonly int InsertStatementBody = _InsertStatementBody;
      public static readonly int ReplaceWhereClause = _ReplaceWhereClause;
      public static readonly int MergeInsertSpecification = _MergeInsertSpecification;
      public static readonly int MergeUpdateSpecification = _MergeUpdateSpecification;
      public static readonly int SelectExceptClause = _SelectExceptClause;
      public static readonly int FromInSchema = _FromInSchema;
      public static readonly int LikeSqlNameOrRegex = _LikeSqlNameOrRegex;
      public static readonly int ShowFunctions = _ShowFunctions;
      public static readonly int ShowTablesViews = _ShowTablesViews;
      public static readonly int AsColumnNameTypes = _AsColumnNameTypes;
      public static readonly int Comment = _Comment;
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
      public static readonly int QueryParameterName = _QueryParameterName;
      public static readonly int QueryParameterNameExpr = _QueryParameterNameExpr;
      public static readonly int Refresh = _Refresh;
      public static readonly int RowFilter = _RowFilter;
      public static readonly int RowFilterStatement = _RowFilterStatement;
      public static readonly int SetStatement = _SetStatement;
      public static readonly int Stat = _Stat;
      public static readonly int TransformFunctionExpr = _TransformFunctionExpr;
      public static readonly int Using = _Using;
      public static readonly int UsingColumns = _UsingColumns;
      public static readonly int UsingCommandOrScript = _UsingCommandOrScript;
      public static readonly int ZOrderClause = _ZOrderClause;
      public static readonly int CreateWidget = _CreateWidget;
      public static readonly int RemoveWidget = _RemoveWidget;
      /// <summary>
      /// The public copies follow the internal order but leave out LastCompoundValue. CreateWidget
      /// and RemoveWidget (83, 84) end the first group, and AlterChangeKeyword (85) starts the
      /// second.
      /// </summary>
      public static readonly int AlterChangeKeyword = _AlterChangeKeyword;
      public static readonly int BinaryOperator = _BinaryOperator;
      public static readonly int DatabaseSchemaKeyword = _DatabaseSchemaKeyword;
      public static readonly int DelimitedIdent = _DelimitedIdent;
      public static readonly int DescOrDescribeKeyword = _DescOrDescribeKeyword;
      public static readonly int FileFormatKeyword = _FileFormatKeyword;
      public static readonly int FunctionKindKeyword = _FunctionKindKeyword;
      public static readonly int Ident = _Ident;
      public static readonly int Keyword = _Keyword;
      public static readonly int Operator = _Operator;
      public static readonly int Punctuator = _Punctuator;
      public static readonly int SetDropKeyword = _SetDropKeyword;
      public static readonly int ShallowDeepKeyword = _ShallowDeepKeyword;
      public static readonly int TablesViewsKeyword = _TablesViewsKeyword;
      public static readonly int TypeAliasKeyword = _TypeAliasKeyword;
      public static readonly int FromOrInKeyword = _FromOrInKeyword;
      /// <summary>
      /// DropAction through SetItem (101 to 109) mirror the third group. _LastLeafValue and
      /// _LastValue are likewise not exposed, so code outside the assembly sees only the 110 kind
      /// numbers.
      /// </summary>
      public static readonly int DropAction = _DropAction;
      public static readonly int Atom = _Atom;
      public static readonly int Expr = _Expr;
      public static readonly int CalculationOperationBase = _CalculationOperationBase;
      public static readonly int BinaryOperationBase = _BinaryOperationBase;
      public static readonly int SelectBodyClause = _SelectBodyClause;
      public static readonly int Compound = _Compound;
      public static readonly int PositionIdentifier = _PositionIdentifier;
      /// <summary>
      /// SetItem is the last of the 110 public fields. A kind added to the internal list needs a
      /// matching line here and another in SparkTaggedConstants, since neither list is built from
      /// the other.
      /// </summary>
      public static readonly int SetItem = _SetItem;
   }

   /// <summary>
   /// Publishes the same 110 kinds as SparkConstants with bit 17 set on each. Every tagged value
   /// lies in 131072 to 131181 and every plain value in 0 to 109, so the two sets never overlap,
   /// and testing that bit tells which set a number belongs to. It holds only static readonly
   /// fields and is kept out of coverage results the same way.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public class SparkTaggedConstants
   {
      /// <summary>
      /// ExtentMask is 0x00020000 = 2^17 = 131072, a single bit above every plain value (the
      /// largest is 109, 0x6D). While each plain value stays below 0x20000, OR-ing in the mask
      /// equals adding 131072. Clearing the bit with value &amp; ~ExtentMask gives back the plain
      /// value unchanged.
      /// </summary>
      private const int ExtentMask = 0x00020000;


      /// <summary>
      /// Worked example: _InitiallyDeferrable is 0, so 0x00020000 | 0 = 0x00020000 = 131072, the
      /// lowest tagged value. Both operands are compile-time constants, so the expression is
      /// computed at compile time even though the field itself is readonly.
      /// </summary>
      public static readonly int InitiallyDeferrable = ExtentMask | SparkConstants._InitiallyDeferrable;
      public static readonly int NoRelyConstraint = ExtentMask | SparkConstants._NoRelyConstraint;
      public static readonly int TimeSeriesColumnItem = ExtentMask | SparkConstants._TimeSeriesColumnItem;
      public static readonly int AlterColumnComment = ExtentMask | SparkConstants._AlterColumnComment;
      public static readonly int AlterColumnDefinition = ExtentMask | SparkConstants._AlterColumnDefinition;
      public static readonly int MaskDrop = ExtentMask | SparkConstants._MaskDrop;
      public static readonly int MaskSet = ExtentMask | SparkConstants._MaskSet;
      public static readonly int SetDropNotNull = ExtentMask | SparkConstants._SetDropNotNull;
      public static readonly int SyncIdentity = ExtentMask | SparkConstants._SyncIdentity;
      public static readonly int DropAlterTableAction = ExtentMask | SparkConstants._DropAlterTableAction;
      public static readonly int DropConstraint = ExtentMask | SparkConstants._DropConstraint;
      public static readonly int DropForeignKey = ExtentMask | SparkConstants._DropForeignKey;
      public static readonly int DropPartition = ExtentMask | SparkConstants._DropPartition;
      public static readonly int DropPrimaryKey = ExtentMask | SparkConstants._DropPrimaryKey;
      public static readonly int DropRowFilter = ExtentMask | SparkConstants._DropRowFilter;
      public static readonly int AddPartition = ExtentMask | SparkConstants._AddPartition;
      public static readonly int DropColumnDefinition = ExtentMask | SparkConstants._DropColumnDefinition;
      public static readonly int PartitionSetLocation = ExtentMask | SparkConstants._PartitionSetLocation;
      public static readonly int RecoverPartitions = ExtentMask | SparkConstants._RecoverPartitions;
      public static readonly int RenamePartition = ExtentMask | SparkConstants._RenamePartition;
      public static readonly int SetLocation = ExtentMask | SparkConstants._SetLocation;
      public static readonly int SetOwnerTo = ExtentMask | SparkConstants._SetOwnerTo;
      public static readonly int SetRowFilter = ExtentMask | SparkConstants._SetRowFilter;
      public static readonly int SetSerde = ExtentMask | SparkConstants._SetSerde;
      public static readonly int SetUnsetTags = ExtentMask | SparkConstants._SetUnsetTags;
      public static readonly int WithSerdeProperties = ExtentMask | SparkConstants._WithSerdeProperties;
      public static readonly int AlterViewOwnerTo = ExtentMask | SparkConstants._AlterViewOwnerTo;
      public static readonly int AnalyzeTable = ExtentMask | SparkConstants._AnalyzeTable;
      public static readonly int ComputeStatistics = ExtentMask | SparkConstants._ComputeStatistics;
      public static readonly int ComputeStatisticsOptions = ExtentMask | SparkConstants._ComputeStatisticsOptions;
      public static readonly int ForClause = ExtentMask | SparkConstants._ForClause;
      public static readonly int CreateDbSchemaComment = ExtentMask | SparkConstants._CreateDbSchemaComment;
      public static readonly int WithDatabaseProperties = ExtentMask | SparkConstants._WithDatabaseProperties;
      public static readonly int CreateDatabaseSchema = ExtentMask | SparkConstants._CreateDatabaseSchema;
      public static readonly int TableCloneClause = ExtentMask | SparkConstants._TableCloneClause;
      public static readonly int TableContentsSourceOption = ExtentMask | SparkConstants._TableContentsSourceOption;
      public static readonly int DataSourceOptions = ExtentMask | SparkConstants._DataSourceOptions;
      public static readonly int DescribeTable = ExtentMask | SparkConstants._DescribeTable;
      public static readonly int BinaryArgumentExpr = ExtentMask | SparkConstants._BinaryArgumentExpr;
      /// <summary>
      /// For BinaryExpr, 39 is 0x27, so the tagged value is 0x20027 = 131111, and 131111 &amp;
      /// ~0x20000 gives 39 again.
      /// </summary>
      public static readonly int BinaryExpr = ExtentMask | SparkConstants._BinaryExpr;
      public static readonly int IntervalUnitValue = ExtentMask | SparkConstants._IntervalUnitValue;
      public static readonly int MultiUnitsIntervalExpr = ExtentMask | SparkConstants._MultiUnitsIntervalExpr;
      public static readonly int FileFromElement = ExtentMask | SparkConstants._FileFromElement;
      public static readonly int LateralTableFactor = ExtentMask | SparkConstants._LateralTableFactor;
      public static readonly int InsertIntoBody = ExtentMask | SparkConstants._InsertIntoBody;
      public static readonly int InsertStatementBody = ExtentMask | SparkConstants._InsertStatementBody;
      public static readonly int ReplaceWhereClause = ExtentMask | SparkConstants._ReplaceWhereClause;
      public static readonly int MergeInsertSpecification = ExtentMask | SparkConstants._MergeInsertSpecification;
      public static readonly int MergeUpdateSpecification = ExtentMask | SparkConstants._MergeUpdateSpecification;
      public static readonly int SelectExceptClause = ExtentMask | SparkConstants._SelectExceptClause;
      public static readonly int FromInSchema = ExtentMask | SparkConstants._FromInSchema;
      public static readonly int LikeSqlNameOrRegex = ExtentMask | SparkConstants._LikeSqlNameOrRegex;
      public static readonly int ShowFunctions = ExtentMask | SparkConstants._ShowFunctions;
      public static readonly int ShowTablesViews = ExtentMask | SparkConstants._ShowTablesViews;
      public static readonly int AsColumnNameTypes = ExtentMask | SparkConstants._AsColumnNameTypes;
      public static readonly int Comment = ExtentMask | SparkConstants._Comment;
      public static readonly int ConcatStat = ExtentMask | SparkConstants._ConcatStat;
      public static readonly int DatabaseProperties = ExtentMask | SparkConstants._DatabaseProperties;
      public static readonly int DeleteStatement = ExtentMask | SparkConstants._DeleteStatement;
      public static readonly int LateralView = ExtentMask | SparkConstants._LateralView;
      public static readonly int LocalVariableSet = ExtentMask | SparkConstants._LocalVariableSet;
      public static readonly int LocalVariableSetParen = ExtentMask | SparkConstants._LocalVariableSetParen;
      public static readonly int MaskClause = ExtentMask | SparkConstants._MaskClause;
      public static readonly int Name = ExtentMask | SparkConstants._Name;
      public static readonly int Optimize = ExtentMask | SparkConstants._Optimize;
      public static readonly int Options = ExtentMask | SparkConstants._Options;
      public static readonly int ParameterDeclarationValue = ExtentMask | SparkConstants._ParameterDeclarationValue;
      public static readonly int PartitionLocation = ExtentMask | SparkConstants._PartitionLocation;
      public static readonly int PositionIdentifierAfter = ExtentMask | SparkConstants._PositionIdentifierAfter;
      public static readonly int PositionIdentifierFirst = ExtentMask | SparkConstants._PositionIdentifierFirst;
      public static readonly int QueryParameter = ExtentMask | SparkConstants._QueryParameter;
      public static readonly int QueryParameterName = ExtentMask | SparkConstants._QueryParameterName;
      public static readonly int QueryParameterNameExpr = ExtentMask | SparkConstants._QueryParameterNameExpr;
      public static readonly int Refresh = ExtentMask | SparkConstants._Refresh;
      public static readonly int RowFilter = ExtentMask | SparkConstants._RowFilter;
      public static readonly int RowFilterStatement = ExtentMask | SparkConstants._RowFilterStatement;
      public static readonly int SetStatement = ExtentMask | SparkConstants._SetStatement;
      public static readonly int Stat = ExtentMask | SparkConstants._Stat;
      public static readonly int TransformFunctionExpr = ExtentMask | SparkConstants._TransformFunctionExpr;
      public static readonly int Using = ExtentMask | SparkConstants._Using;
      public static readonly int UsingColumns = ExtentMask | SparkConstants._UsingColumns;
      public static readonly int UsingCommandOrScript = ExtentMask | SparkConstants._UsingCommandOrScript;
      public static readonly int ZOrderClause = ExtentMask | SparkConstants._ZOrderClause;
      public static readonly int CreateWidget = ExtentMask | SparkConstants._CreateWidget;
      /// <summary>
      /// RemoveWidget, the top of the first group at 84 (0x54), becomes 0x20054 = 131156. The group
      /// markers have no tagged form, so comparing a tagged value directly with LastCompoundValue
      /// would place it above every group; the bit has to be cleared before any range test.
      /// </summary>
      public static readonly int RemoveWidget = ExtentMask | SparkConstants._RemoveWidget;
      /// <summary>
      /// AlterChangeKeyword, 85 (0x55), opens the second group at 0x20055 = 131157.
      /// </summary>
      public static readonly int AlterChangeKeyword = ExtentMask | SparkConstants._AlterChangeKeyword;
      public static readonly int BinaryOperator = ExtentMask | SparkConstants._BinaryOperator;
      public static readonly int DatabaseSchemaKeyword = ExtentMask | SparkConstants._DatabaseSchemaKeyword;
      public static readonly int DelimitedIdent = ExtentMask | SparkConstants._DelimitedIdent;
      public static readonly int DescOrDescribeKeyword = ExtentMask | SparkConstants._DescOrDescribeKeyword;
      public static readonly int FileFormatKeyword = ExtentMask | SparkConstants._FileFormatKeyword;
      public static readonly int FunctionKindKeyword = ExtentMask | SparkConstants._FunctionKindKeyword;
      public static readonly int Ident = ExtentMask | SparkConstants._Ident;
      public static readonly int Keyword = ExtentMask | SparkConstants._Keyword;
      public static readonly int Operator = ExtentMask | SparkConstants._Operator;
      public static readonly int Punctuator = ExtentMask | SparkConstants._Punctuator;
      public static readonly int SetDropKeyword = ExtentMask | SparkConstants._SetDropKeyword;
      public static readonly int ShallowDeepKeyword = ExtentMask | SparkConstants._ShallowDeepKeyword;
      public static readonly int TablesViewsKeyword = ExtentMask | SparkConstants._TablesViewsKeyword;
      public static readonly int TypeAliasKeyword = ExtentMask | SparkConstants._TypeAliasKeyword;
      /// <summary>
      /// FromOrInKeyword, 100 (0x64), closes the second group at 0x20064 = 131172.
      /// </summary>
      public static readonly int FromOrInKeyword = ExtentMask | SparkConstants._FromOrInKeyword;
      /// <summary>
      /// DropAction, 101 (0x65), opens the third group at 0x20065 = 131173.
      /// </summary>
      public static readonly int DropAction = ExtentMask | SparkConstants._DropAction;
      public static readonly int Atom = ExtentMask | SparkConstants._Atom;
      public static readonly int Expr = ExtentMask | SparkConstants._Expr;
      public static readonly int CalculationOperationBase = ExtentMask | SparkConstants._CalculationOperationBase;
      public static readonly int BinaryOperationBase = ExtentMask | SparkConstants._BinaryOperationBase;
      public static readonly int SelectBodyClause = ExtentMask | SparkConstants._SelectBodyClause;
      public static readonly int Compound = ExtentMask | SparkConstants._Compound;
      public static readonly int PositionIdentifier = ExtentMask | SparkConstants._PositionIdentifier;
      /// <summary>
      /// SetItem, 109 (0x6D), gives 0x2006D = 131181, the highest tagged value. Plain numbers 110
      /// through 131071 are still free, which leaves room for 130,962 more kinds before a plain
      /// value reaches 0x20000 and collides with the tag bit.
      /// </summary>
      public static readonly int SetItem = ExtentMask | SparkConstants._SetItem;
   }
}
