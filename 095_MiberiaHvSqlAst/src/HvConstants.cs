#pragma warning disable 1591
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    /// <summary>
    /// Numeric type ids for every node kind of this dialect. Compound kinds take 0..98, leaf kinds
    /// 99..114 and abstract or grouping kinds 115..126, so a range check on an id tells which group
    /// it belongs to.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class HvConstants
    {
#pragma warning restore 1591

        /// <summary>
        /// Constant value for <see cref="DropPartition"/>
        /// </summary>
        internal const int _DropPartition = 0;
        /// <summary>
        /// Constant value for <see cref="IgnoreProtection"/>
        /// </summary>
        internal const int _IgnoreProtection = 1;
        /// <summary>
        /// Constant value for <see cref="SetTableProperties"/>
        /// </summary>
        internal const int _SetTableProperties = 2;
        /// <summary>
        /// Constant value for <see cref="AnalyzeTable"/>
        /// </summary>
        internal const int _AnalyzeTable = 3;
        /// <summary>
        /// Constant value for <see cref="ComputeStatistics"/>
        /// </summary>
        internal const int _ComputeStatistics = 4;
        /// <summary>
        /// Constant value for <see cref="ForClause"/>
        /// </summary>
        internal const int _ForClause = 5;
        /// <summary>
        /// Constant value for <see cref="AsSelectTableContent"/>
        /// </summary>
        internal const int _AsSelectTableContent = 6;
        /// <summary>
        /// Constant value for <see cref="DisableOption"/>
        /// </summary>
        internal const int _DisableOption = 7;
        /// <summary>
        /// Constant value for <see cref="EnableOption"/>
        /// </summary>
        internal const int _EnableOption = 8;
        /// <summary>
        /// Constant value for <see cref="WithSerdeProperties"/>
        /// </summary>
        internal const int _WithSerdeProperties = 9;
        /// <summary>
        /// Constant value for <see cref="CheckConstraintDefinition"/>
        /// </summary>
        internal const int _CheckConstraintDefinition = 10;
        /// <summary>
        /// Constant value for <see cref="ReferentialConstraintDefinition"/>
        /// </summary>
        internal const int _ReferentialConstraintDefinition = 11;
        /// <summary>
        /// Constant value for <see cref="UniqueConstraintDefinition"/>
        /// </summary>
        internal const int _UniqueConstraintDefinition = 12;
        /// <summary>
        /// Constant value for <see cref="Clustered"/>
        /// </summary>
        internal const int _Clustered = 13;
        /// <summary>
        /// Constant value for <see cref="ClusteredBy"/>
        /// </summary>
        internal const int _ClusteredBy = 14;
        /// <summary>
        /// Constant value for <see cref="InputFormat"/>
        /// </summary>
        internal const int _InputFormat = 15;
        /// <summary>
        /// Constant value for <see cref="Location"/>
        /// </summary>
        internal const int _Location = 16;
        /// <summary>
        /// Constant value for <see cref="PartitionedBy"/>
        /// </summary>
        internal const int _PartitionedBy = 17;
        /// <summary>
        /// Constant value for <see cref="SkewedBy"/>
        /// </summary>
        internal const int _SkewedBy = 18;
        /// <summary>
        /// Constant value for <see cref="SortedBy"/>
        /// </summary>
        internal const int _SortedBy = 19;
        /// <summary>
        /// Constant value for <see cref="Stored"/>
        /// </summary>
        internal const int _Stored = 20;
        /// <summary>
        /// Constant value for <see cref="StoredAsFileType"/>
        /// </summary>
        internal const int _StoredAsFileType = 21;
        /// <summary>
        /// Constant value for <see cref="StoredByBody"/>
        /// </summary>
        internal const int _StoredByBody = 22;
        /// <summary>
        /// Constant value for <see cref="TableComment"/>
        /// </summary>
        internal const int _TableComment = 23;
        /// <summary>
        /// Constant value for <see cref="DelimitedCollection"/>
        /// </summary>
        internal const int _DelimitedCollection = 24;
        /// <summary>
        /// Constant value for <see cref="DelimitedFields"/>
        /// </summary>
        internal const int _DelimitedFields = 25;
        /// <summary>
        /// Constant value for <see cref="DelimitedLines"/>
        /// </summary>
        internal const int _DelimitedLines = 26;
        /// <summary>
        /// Constant value for <see cref="DelimitedMapKeys"/>
        /// </summary>
        internal const int _DelimitedMapKeys = 27;
        /// <summary>
        /// Constant value for <see cref="DelimitedNull"/>
        /// </summary>
        internal const int _DelimitedNull = 28;
        /// <summary>
        /// Constant value for <see cref="DelimitedOptionBody"/>
        /// </summary>
        internal const int _DelimitedOptionBody = 29;
        /// <summary>
        /// Constant value for <see cref="Escaped"/>
        /// </summary>
        internal const int _Escaped = 30;
        /// <summary>
        /// Constant value for <see cref="RowFormat"/>
        /// </summary>
        internal const int _RowFormat = 31;
        /// <summary>
        /// Constant value for <see cref="RowFormatDelimited"/>
        /// </summary>
        internal const int _RowFormatDelimited = 32;
        /// <summary>
        /// Constant value for <see cref="RowFormatSerde"/>
        /// </summary>
        internal const int _RowFormatSerde = 33;
        /// <summary>
        /// Constant value for <see cref="AllocateCursor"/>
        /// </summary>
        internal const int _AllocateCursor = 34;
        /// <summary>
        /// Constant value for <see cref="AllocateCursorProcedure"/>
        /// </summary>
        internal const int _AllocateCursorProcedure = 35;
        /// <summary>
        /// Constant value for <see cref="AllocateCursorResult"/>
        /// </summary>
        internal const int _AllocateCursorResult = 36;
        /// <summary>
        /// Constant value for <see cref="CursorDeclare"/>
        /// </summary>
        internal const int _CursorDeclare = 37;
        /// <summary>
        /// Constant value for <see cref="Expression"/>
        /// </summary>
        internal const int _Expression = 38;
        /// <summary>
        /// Constant value for <see cref="OpenStatement"/>
        /// </summary>
        internal const int _OpenStatement = 39;
        /// <summary>
        /// Constant value for <see cref="Query"/>
        /// </summary>
        internal const int _Query = 40;
        /// <summary>
        /// Constant value for <see cref="DescribeDatabase"/>
        /// </summary>
        internal const int _DescribeDatabase = 41;
        /// <summary>
        /// Constant value for <see cref="DescribeTable"/>
        /// </summary>
        internal const int _DescribeTable = 42;
        /// <summary>
        /// Constant value for <see cref="BitwiseExpr"/>
        /// </summary>
        internal const int _BitwiseExpr = 43;
        /// <summary>
        /// Constant value for <see cref="CursorNameAttribute"/>
        /// </summary>
        internal const int _CursorNameAttribute = 44;
        /// <summary>
        /// Constant value for <see cref="DivExpr"/>
        /// </summary>
        internal const int _DivExpr = 45;
        /// <summary>
        /// Constant value for <see cref="DoubleEqlExpr"/>
        /// </summary>
        internal const int _DoubleEqlExpr = 46;
        /// <summary>
        /// Constant value for <see cref="EqualExpr"/>
        /// </summary>
        internal const int _EqualExpr = 47;
        /// <summary>
        /// Constant value for <see cref="Regexp"/>
        /// </summary>
        internal const int _Regexp = 48;
        /// <summary>
        /// Constant value for <see cref="TypeAttributeAccess"/>
        /// </summary>
        internal const int _TypeAttributeAccess = 49;
        /// <summary>
        /// Constant value for <see cref="NotSymbolOperator"/>
        /// </summary>
        internal const int _NotSymbolOperator = 50;
        /// <summary>
        /// Constant value for <see cref="AlterFunctionStart"/>
        /// </summary>
        internal const int _AlterFunctionStart = 51;
        /// <summary>
        /// Constant value for <see cref="ReplaceFunctionStart"/>
        /// </summary>
        internal const int _ReplaceFunctionStart = 52;
        /// <summary>
        /// Constant value for <see cref="ComputeStats"/>
        /// </summary>
        internal const int _ComputeStats = 53;
        /// <summary>
        /// Constant value for <see cref="InvalidateMetadata"/>
        /// </summary>
        internal const int _InvalidateMetadata = 54;
        /// <summary>
        /// Constant value for <see cref="LoadData"/>
        /// </summary>
        internal const int _LoadData = 55;
        /// <summary>
        /// Constant value for <see cref="Refresh"/>
        /// </summary>
        internal const int _Refresh = 56;
        /// <summary>
        /// Constant value for <see cref="AssignmentStat"/>
        /// </summary>
        internal const int _AssignmentStat = 57;
        /// <summary>
        /// Constant value for <see cref="ColumnDefinition"/>
        /// </summary>
        internal const int _ColumnDefinition = 58;
        /// <summary>
        /// Constant value for <see cref="Comment"/>
        /// </summary>
        internal const int _Comment = 59;
        /// <summary>
        /// Constant value for <see cref="DistributeBy"/>
        /// </summary>
        internal const int _DistributeBy = 60;
        /// <summary>
        /// Constant value for <see cref="ExecuteBodyArgumentList"/>
        /// </summary>
        internal const int _ExecuteBodyArgumentList = 61;
        /// <summary>
        /// Constant value for <see cref="InAndOutParameterMode"/>
        /// </summary>
        internal const int _InAndOutParameterMode = 62;
        /// <summary>
        /// Constant value for <see cref="LateralView"/>
        /// </summary>
        internal const int _LateralView = 63;
        /// <summary>
        /// Constant value for <see cref="LeftSemiOrAntiJoin"/>
        /// </summary>
        internal const int _LeftSemiOrAntiJoin = 64;
        /// <summary>
        /// Constant value for <see cref="LocalVariableDeclare"/>
        /// </summary>
        internal const int _LocalVariableDeclare = 65;
        /// <summary>
        /// Constant value for <see cref="LocalVariableDeclareSingleLine"/>
        /// </summary>
        internal const int _LocalVariableDeclareSingleLine = 66;
        /// <summary>
        /// Constant value for <see cref="LocalVariableSet"/>
        /// </summary>
        internal const int _LocalVariableSet = 67;
        /// <summary>
        /// Constant value for <see cref="LocalVariableSetParen"/>
        /// </summary>
        internal const int _LocalVariableSetParen = 68;
        /// <summary>
        /// Constant value for <see cref="PartitionClause"/>
        /// </summary>
        internal const int _PartitionClause = 69;
        /// <summary>
        /// Constant value for <see cref="RecordReaderWriterClass"/>
        /// </summary>
        internal const int _RecordReaderWriterClass = 70;
        /// <summary>
        /// Constant value for <see cref="RoutineBodyExpr"/>
        /// </summary>
        internal const int _RoutineBodyExpr = 71;
        /// <summary>
        /// Constant value for <see cref="RoutineBodyStartIs"/>
        /// </summary>
        internal const int _RoutineBodyStartIs = 72;
        /// <summary>
        /// Constant value for <see cref="RoutineBodyStat"/>
        /// </summary>
        internal const int _RoutineBodyStat = 73;
        /// <summary>
        /// Constant value for <see cref="SelectClusterBy"/>
        /// </summary>
        internal const int _SelectClusterBy = 74;
        /// <summary>
        /// Constant value for <see cref="SetUnsetSerdeProperties"/>
        /// </summary>
        internal const int _SetUnsetSerdeProperties = 75;
        /// <summary>
        /// Constant value for <see cref="SetUnsetLocation"/>
        /// </summary>
        internal const int _SetUnsetLocation = 76;
        /// <summary>
        /// Constant value for <see cref="SetStatement"/>
        /// </summary>
        internal const int _SetStatement = 77;
        /// <summary>
        /// Constant value for <see cref="ShowPartitions"/>
        /// </summary>
        internal const int _ShowPartitions = 78;
        /// <summary>
        /// Constant value for <see cref="SortBy"/>
        /// </summary>
        internal const int _SortBy = 79;
        /// <summary>
        /// Constant value for <see cref="Stat"/>
        /// </summary>
        internal const int _Stat = 80;
        /// <summary>
        /// Constant value for <see cref="TableProperties"/>
        /// </summary>
        internal const int _TableProperties = 81;
        /// <summary>
        /// Constant value for <see cref="UseDatabase"/>
        /// </summary>
        internal const int _UseDatabase = 82;
        /// <summary>
        /// Constant value for <see cref="InsertFromClause"/>
        /// </summary>
        internal const int _InsertFromClause = 83;
        /// <summary>
        /// Constant value for <see cref="InsertIntoBody"/>
        /// </summary>
        internal const int _InsertIntoBody = 84;
        /// <summary>
        /// Constant value for <see cref="JvmBooleanFlag"/>
        /// </summary>
        internal const int _JvmBooleanFlag = 85;
        /// <summary>
        /// Constant value for <see cref="JvmCustomFlag"/>
        /// </summary>
        internal const int _JvmCustomFlag = 86;
        /// <summary>
        /// Constant value for <see cref="JvmFlagListExpr"/>
        /// </summary>
        internal const int _JvmFlagListExpr = 87;
        /// <summary>
        /// Constant value for <see cref="AlterProcedureStart"/>
        /// </summary>
        internal const int _AlterProcedureStart = 88;
        /// <summary>
        /// Constant value for <see cref="CreateProcedureStart"/>
        /// </summary>
        internal const int _CreateProcedureStart = 89;
        /// <summary>
        /// Constant value for <see cref="ReplaceProcedureStart"/>
        /// </summary>
        internal const int _ReplaceProcedureStart = 90;
        /// <summary>
        /// Constant value for <see cref="ArrayType"/>
        /// </summary>
        internal const int _ArrayType = 91;
        /// <summary>
        /// Constant value for <see cref="DataTypeArray"/>
        /// </summary>
        internal const int _DataTypeArray = 92;
        /// <summary>
        /// Constant value for <see cref="MapType"/>
        /// </summary>
        internal const int _MapType = 93;
        /// <summary>
        /// Constant value for <see cref="UniontypeType"/>
        /// </summary>
        internal const int _UniontypeType = 94;
        /// <summary>
        /// Constant value for <see cref="ColumnName"/>
        /// </summary>
        internal const int _ColumnName = 95;
        /// <summary>
        /// Constant value for <see cref="GlobalStartOption"/>
        /// </summary>
        internal const int _GlobalStartOption = 96;
        /// <summary>
        /// Constant value for <see cref="ViewComment"/>
        /// </summary>
        internal const int _ViewComment = 97;
        /// <summary>
        /// Constant value for <see cref="ViewTableProperties"/>
        /// </summary>
        internal const int _ViewTableProperties = 98;
        /// <summary>
        /// Constant value for <see cref="LastCompoundValue"/>
        /// </summary>
        internal const int LastCompoundValue = 98;

        /// <summary>
        /// Constant value for <see cref="AsByKeyword"/>
        /// </summary>
        internal const int _AsByKeyword = 99;
        /// <summary>
        /// Constant value for <see cref="CursorAttributeKeyword"/>
        /// </summary>
        internal const int _CursorAttributeKeyword = 100;
        /// <summary>
        /// Constant value for <see cref="DbSchemaConnectorKeyword"/>
        /// </summary>
        internal const int _DbSchemaConnectorKeyword = 101;
        /// <summary>
        /// Constant value for <see cref="DefinedTerminatedKeyword"/>
        /// </summary>
        internal const int _DefinedTerminatedKeyword = 102;
        /// <summary>
        /// Constant value for <see cref="ExtendedFormattedKeyword"/>
        /// </summary>
        internal const int _ExtendedFormattedKeyword = 103;
        /// <summary>
        /// Constant value for <see cref="Keyword"/>
        /// </summary>
        internal const int _Keyword = 104;
        /// <summary>
        /// Constant value for <see cref="Operator"/>
        /// </summary>
        internal const int _Operator = 105;
        /// <summary>
        /// Constant value for <see cref="OverwriteIntoKeyword"/>
        /// </summary>
        internal const int _OverwriteIntoKeyword = 106;
        /// <summary>
        /// Constant value for <see cref="ProcedureProcKeyword"/>
        /// </summary>
        internal const int _ProcedureProcKeyword = 107;
        /// <summary>
        /// Constant value for <see cref="Punctuator"/>
        /// </summary>
        internal const int _Punctuator = 108;
        /// <summary>
        /// Constant value for <see cref="RecordReaderOrWriterKeyword"/>
        /// </summary>
        internal const int _RecordReaderOrWriterKeyword = 109;
        /// <summary>
        /// Constant value for <see cref="RowTypeTypeKeyword"/>
        /// </summary>
        internal const int _RowTypeTypeKeyword = 110;
        /// <summary>
        /// Constant value for <see cref="SemiAntiKeyword"/>
        /// </summary>
        internal const int _SemiAntiKeyword = 111;
        /// <summary>
        /// Constant value for <see cref="SetUnsetKeyword"/>
        /// </summary>
        internal const int _SetUnsetKeyword = 112;
        /// <summary>
        /// Constant value for <see cref="StoredAsKeyword"/>
        /// </summary>
        internal const int _StoredAsKeyword = 113;
        /// <summary>
        /// Constant value for <see cref="TypeAliasKeyword"/>
        /// </summary>
        internal const int _TypeAliasKeyword = 114;
        /// <summary>
        /// Constant value for <see cref="LastLeafValue"/>
        /// </summary>
        internal const int _LastLeafValue = 114;

        /// <summary>
        /// Constant value for <see cref="Atom"/>
        /// </summary>
        internal const int _Atom = 115;
        /// <summary>
        /// Constant value for <see cref="EnableOrDisable"/>
        /// </summary>
        internal const int _EnableOrDisable = 116;
        /// <summary>
        /// Constant value for <see cref="StoredOption"/>
        /// </summary>
        internal const int _StoredOption = 117;
        /// <summary>
        /// Constant value for <see cref="RowFormatDelimitedOption"/>
        /// </summary>
        internal const int _RowFormatDelimitedOption = 118;
        /// <summary>
        /// Constant value for <see cref="RowFormatOption"/>
        /// </summary>
        internal const int _RowFormatOption = 119;
        /// <summary>
        /// Constant value for <see cref="AllocateCursorProcedureOrResult"/>
        /// </summary>
        internal const int _AllocateCursorProcedureOrResult = 120;
        /// <summary>
        /// Constant value for <see cref="QueryOrExpression"/>
        /// </summary>
        internal const int _QueryOrExpression = 121;
        /// <summary>
        /// Constant value for <see cref="Describe"/>
        /// </summary>
        internal const int _Describe = 122;
        /// <summary>
        /// Constant value for <see cref="UnaryExpr"/>
        /// </summary>
        internal const int _UnaryExpr = 123;
        /// <summary>
        /// Constant value for <see cref="BinaryOperation"/>
        /// </summary>
        internal const int _BinaryOperation = 124;
        /// <summary>
        /// Constant value for <see cref="Compound"/>
        /// </summary>
        internal const int _Compound = 125;
        /// <summary>
        /// Constant value for <see cref="SetItem"/>
        /// </summary>
        internal const int _SetItem = 126;
        /// <summary>
        /// Constant value for <see cref="LastValue"/>
        /// </summary>
        internal const int _LastValue = 126;


#pragma warning disable 1591
        /// <summary>
        /// Public ids are static readonly fields rather than const, so other assemblies read the
        /// value at run time and do not bake in a copy at compile time.
        /// </summary>
        public static readonly int DropPartition          = _DropPartition;
        public static readonly int IgnoreProtection       = _IgnoreProtection;
        public static readonly int SetTableProperties     = _SetTableProperties;
        public static readonly int AnalyzeTable           = _AnalyzeTable;
        public static readonly int ComputeStatistics      = _ComputeStatistics;
        public static readonly int ForClause              = _ForClause;
        public static readonly int AsSelectTableContent   = _AsSelectTableContent;
        public static readonly int DisableOption          = _DisableOption;
        public static readonly int EnableOption           = _EnableOption;
        public static readonly int WithSerdeProperties    = _WithSerdeProperties;
        public static readonly int CheckConstraintDefinition = _CheckConstraintDefinition;
        public static readonly int ReferentialConstraintDefinition = _ReferentialConstraintDefinition;
        public static readonly int UniqueConstraintDefinition = _UniqueConstraintDefinition;
        public static readonly int Clustered              = _Clustered;
        public static readonly int ClusteredBy            = _ClusteredBy;
        public static readonly int InputFormat            = _InputFormat;
        public static readonly int Location               = _Location;
        public static readonly int PartitionedBy          = _PartitionedBy;
        public static readonly int SkewedBy               = _SkewedBy;
        public static readonly int SortedBy               = _SortedBy;
        public static readonly int Stored                 = _Stored;
        public static readonly int StoredAsFileType       = _StoredAsFileType;
        public static readonly int StoredByBody           = _StoredByBody;
        public static readonly int TableComment           = _TableComment;
        public static readonly int DelimitedCollection    = _DelimitedCollection;
        public static readonly int DelimitedFields        = _DelimitedFields;
        public static readonly int DelimitedLines         = _DelimitedLines;
        public static readonly int DelimitedMapKeys       = _DelimitedMapKeys;
        public static readonly int DelimitedNull          = _DelimitedNull;
        public static readonly int DelimitedOptionBody    = _DelimitedOptionBody;
        public static readonly int Escaped                = _Escaped;
        public static readonly int RowFormat              = _RowFormat;
        public static readonly int RowFormatDelimited     = _RowFormatDelimited;
        public static readonly int RowFormatSerde         = _RowFormatSerde;
        public static readonly int AllocateCursor         = _AllocateCursor;
        public static readonly int AllocateCursorProcedure = _AllocateCursorProcedure;
        public static readonly int AllocateCursorResult   = _AllocateCursorResult;
        public static readonly int CursorDeclare          = _CursorDeclare;
        public static readonly int Expression             = _Expression;
        public static readonly int OpenStatement          = _OpenStatement;
        public static readonly int Query                  = _Query;
        public static readonly int DescribeDatabase       = _DescribeDatabase;
        public static readonly int DescribeTable          = _DescribeTable;
        public static readonly int BitwiseExpr            = _BitwiseExpr;
        public static readonly int CursorNameAttribute    = _CursorNameAttribute;
        public static readonly int DivExpr                = _DivExpr;
        public static readonly int DoubleEqlExpr          = _DoubleEqlExpr;
        public static readonly int EqualExpr              = _EqualExpr;
        public static readonly int Regexp                 = _Regexp;
        public static readonly int TypeAttributeAccess    = _TypeAttributeAccess;
        public static readonly int NotSymbolOperator      = _NotSymbolOperator;
        public static readonly int AlterFunctionStart     = _AlterFunctionStart;
        public static readonly int ReplaceFunctionStart   = _ReplaceFunctionStart;
        public static readonly int ComputeStats           = _ComputeStats;
        public static readonly int InvalidateMetadata     = _InvalidateMetadata;
        public static readonly int LoadData               = _LoadData;
        public static readonly int Refresh                = _Refresh;
        public static readonly int AssignmentStat         = _AssignmentStat;
        public static readonly int ColumnDefinition       = _ColumnDefinition;
        public static readonly int Comment                = _Comment;
        public static readonly int DistributeBy           = _DistributeBy;
        public static readonly int ExecuteBodyArgumentList = _ExecuteBodyArgumentList;
        public static readonly int InAndOutParameterMode  = _InAndOutParameterMode;
        public static readonly int LateralView            = _LateralView;
        public static readonly int LeftSemiOrAntiJoin     = _LeftSemiOrAntiJoin;
        public static readonly int LocalVariableDeclare   = _LocalVariableDeclare;
        public static readonly int LocalVariableDeclareSingleLine = _LocalVariableDeclareSingleLine;
        public static readonly int LocalVariableSet       = _LocalVariableSet;
        public static readonly int LocalVariableSetParen  = _LocalVariableSetParen;
        public static readonly int PartitionClause        = _PartitionClause;
        public static readonly int RecordReaderWriterClass = _RecordReaderWriterClass;
        public static readonly int RoutineBodyExpr        = _RoutineBodyExpr;
        public static readonly int RoutineBodyStartIs     = _RoutineBodyStartIs;
        public static readonly int RoutineBodyStat        = _RoutineBodyStat;
        public static readonly int SelectClusterBy        = _SelectClusterBy;
        public static readonly int SetUnsetSerdeProperties = _SetUnsetSerdeProperties;
        public static readonly int SetUnsetLocation       = _SetUnsetLocation;
        public static readonly int SetStatement           = _SetStatement;
        public static readonly int ShowPartitions         = _ShowPartitions;
        public static readonly int SortBy                 = _SortBy;
        public static readonly int Stat                   = _Stat;
        public static readonly int TableProperties        = _TableProperties;
        public static readonly int UseDatabase            = _UseDatabase;
        public static readonly int InsertFromClause       = _InsertFromClause;
        public static readonly int InsertIntoBody         = _InsertIntoBody;
        public static readonly int JvmBooleanFlag         = _JvmBooleanFlag;
        public static readonly int JvmCustomFlag          = _JvmCustomFlag;
        public static readonly int JvmFlagListExpr        = _JvmFlagListExpr;
        public static readonly int AlterProcedureStart    = _AlterProcedureStart;
        public static readonly int CreateProcedureStart   = _CreateProcedureStart;
        public static readonly int ReplaceProcedureStart  = _ReplaceProcedureStart;
        public static readonly int ArrayType              = _ArrayType;
        public static readonly int DataTypeArray          = _DataTypeArray;
        public static readonly int MapType                = _MapType;
        public static readonly int UniontypeType          = _UniontypeType;
        public static readonly int ColumnName             = _ColumnName;
        public static readonly int GlobalStartOption      = _GlobalStartOption;
        /// <summary>
        /// Returned by HvViewComment.AstType and by its builder's TypeId.
        /// </summary>
        public static readonly int ViewComment            = _ViewComment;
        /// <summary>
        /// Returned by HvViewTableProperties.AstType and by its builder's TypeId.
        /// </summary>
        public static readonly int ViewTableProperties    = _ViewTableProperties;

        /// <summary>
        /// Leaf-kind ids, 99 through 114.
        /// </summary>
        public static readonly int AsByKeyword           = _AsByKeyword;
        public static readonly int CursorAttributeKeyword = _CursorAttributeKeyword;
        public static readonly int DbSchemaConnectorKeyword = _DbSchemaConnectorKeyword;
        public static readonly int DefinedTerminatedKeyword = _DefinedTerminatedKeyword;
        public static readonly int ExtendedFormattedKeyword = _ExtendedFormattedKeyword;
        public static readonly int Keyword               = _Keyword;
        public static readonly int Operator              = _Operator;
        public static readonly int OverwriteIntoKeyword  = _OverwriteIntoKeyword;
        public static readonly int ProcedureProcKeyword  = _ProcedureProcKeyword;
        public static readonly int Punctuator            = _Punctuator;
        public static readonly int RecordReaderOrWriterKeyword = _RecordReaderOrWriterKeyword;
        public static readonly int RowTypeTypeKeyword    = _RowTypeTypeKeyword;
        public static readonly int SemiAntiKeyword       = _SemiAntiKeyword;
        public static readonly int SetUnsetKeyword       = _SetUnsetKeyword;
        public static readonly int StoredAsKeyword       = _StoredAsKeyword;
        public static readonly int TypeAliasKeyword      = _TypeAliasKeyword;

        /// <summary>
        /// Grouping-kind ids, 115 through 126.
        /// </summary>
        public static readonly int Atom = _Atom;
        public static readonly int EnableOrDisable = _EnableOrDisable;
        public static readonly int StoredOption = _StoredOption;
        public static readonly int RowFormatDelimitedOption = _RowFormatDelimitedOption;
        public static readonly int RowFormatOption = _RowFormatOption;
        public static readonly int AllocateCursorProcedureOrResult = _AllocateCursorProcedureOrResult;
        public static readonly int QueryOrExpression = _QueryOrExpression;
        public static readonly int Describe = _Describe;
        public static readonly int UnaryExpr = _UnaryExpr;
        public static readonly int BinaryOperation = _BinaryOperation;
        public static readonly int Compound = _Compound;
        public static readonly int SetItem = _SetItem;

#pragma warning restore 1591
    }
}
