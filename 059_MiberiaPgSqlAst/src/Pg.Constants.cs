/*
 * Gives each name in this syntax-tree vocabulary a distinct integer id, numbered 0 through 438
 * with no gaps and no repeats. Every id is declared twice. An internal compile-time constant with
 * a leading underscore serves code inside this assembly. A public static readonly copy of the same
 * number is what other assemblies read at run time. Three internal markers split the sequence into
 * ranges that plain comparisons can test: LastCompoundValue closes 0–372, _LastLeafValue closes
 * 373–425, and _LastValue closes 426–438. Adding, removing or moving an id means renumbering every
 * literal after it and checking the marker that closes its range.
 */
namespace Miberia.Pg.Sql.Ast;

/// <summary>
/// Coverage tools skip the whole class, so the 439 readonly initializers are not reported as
/// uncovered lines. The attribute does not change any value or how any field is read.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public class PgConstants
{
    /// <summary>
    /// Numbering starts at 0 and each later literal is exactly one more than the one before it.
    /// That lets an id index an array of _LastValue + 1 = 439 slots with no empty holes. The
    /// underscore form is a const, so the compiler copies the number into every place it is used.
    /// That is what allows it in switch case labels and attribute arguments within this assembly.
    /// </summary>
    internal const int _AlterAggregate = 0;
    /// <summary>
    /// The public form is static readonly rather than const, so assemblies that use it read the
    /// field at run time instead of compiling the number 0 into their own code. If the numbering
    /// shifts, they pick up the new value without being rebuilt. The cost is that it is not a
    /// constant expression: outside code cannot write case PgConstants.AlterAggregate: and has to
    /// compare with == or use a when guard.
    /// </summary>
    public static readonly int AlterAggregate = _AlterAggregate;

    /// <summary>
    /// Every readonly field in this class is initialized from its own const, never from another
    /// readonly field. Static field initializers run in declaration order. A readonly field copied
    /// from one declared further down would still read 0 at that moment, which would silently alias
    /// it to _AlterAggregate. Copying the const removes any dependence on order.
    /// </summary>
    internal const int _AlterMaterializedView = 1;
    public static readonly int AlterMaterializedView = _AlterMaterializedView;
    /// <summary>
    /// All values are written as literals rather than computed from a neighbour. Inserting an id
    /// here therefore means shifting every later literal by one, all the way to 438, and rechecking
    /// the three range markers. Two names given the same number compile without any error but can
    /// no longer be told apart at run time. _AlterViewTablespaceStatement (2) and
    /// _AlterTableTablespaceStatement (35) are such near-twins with distinct values.
    /// </summary>
    internal const int _AlterViewTablespaceStatement = 2;
    public static readonly int AlterViewTablespaceStatement = _AlterViewTablespaceStatement;
    internal const int _AlterRoutineStatement = 3;
    public static readonly int AlterRoutineStatement = _AlterRoutineStatement;
    internal const int _AlterSchemaStatement = 4;
    public static readonly int AlterSchemaStatement = _AlterSchemaStatement;
    internal const int _AddColumnTableConstraint = 5;
    public static readonly int AddColumnTableConstraint = _AddColumnTableConstraint;
    internal const int _AddTableConstraintUsingIndex = 6;
    public static readonly int AddTableConstraintUsingIndex = _AddTableConstraintUsingIndex;
    internal const int _AddTableElement = 7;
    public static readonly int AddTableElement = _AddTableElement;
    internal const int _AlterColumnAddGenerated = 8;
    public static readonly int AlterColumnAddGenerated = _AlterColumnAddGenerated;
    internal const int _AlterColumnDataTypeClause = 9;
    public static readonly int AlterColumnDataTypeClause = _AlterColumnDataTypeClause;
    internal const int _AlterColumnSetCompression = 10;
    public static readonly int AlterColumnSetCompression = _AlterColumnSetCompression;
    internal const int _AlterColumnSetResetAttribute = 11;
    public static readonly int AlterColumnSetResetAttribute = _AlterColumnSetResetAttribute;
    internal const int _AlterColumnSetStatistics = 12;
    public static readonly int AlterColumnSetStatistics = _AlterColumnSetStatistics;
    internal const int _AlterColumnSetStorage = 13;
    public static readonly int AlterColumnSetStorage = _AlterColumnSetStorage;
    internal const int _AlterTableAccessMethod = 14;
    public static readonly int AlterTableAccessMethod = _AlterTableAccessMethod;
    /// <summary>
    /// The AlterTable-prefixed names run without a break from 14 to 36, which is 23 ids. Adjacency
    /// is the only grouping the class expresses. No marker closes this run, so code that tested a
    /// sub-range such as 14..36 would silently change meaning if an id were inserted before 36.
    /// </summary>
    internal const int _AlterTableActionElement = 15;
    public static readonly int AlterTableActionElement = _AlterTableActionElement;
    internal const int _AlterTableAttachPartition = 16;
    public static readonly int AlterTableAttachPartition = _AlterTableAttachPartition;
    /// <summary>
    /// Similar names still get separate ids: _OwnerTo is 42, _OwnerToOption 43, _AlterTableOwnerTo
    /// 27, _AlterViewOwnerTo 56, and _OwnerToKeyword 405. The last of these lies past
    /// LastCompoundValue, in the second range. Comparing by value treats all five as unrelated
    /// kinds.
    /// </summary>
    internal const int _AlterTableClusterOnIndex = 17;
    public static readonly int AlterTableClusterOnIndex = _AlterTableClusterOnIndex;
    internal const int _AlterTableDetachPartition = 18;
    public static readonly int AlterTableDetachPartition = _AlterTableDetachPartition;
    internal const int _AlterTableEnableDisableRowLevel = 19;
    public static readonly int AlterTableEnableDisableRowLevel = _AlterTableEnableDisableRowLevel;
    internal const int _AlterTableEnableDisableRule = 20;
    public static readonly int AlterTableEnableDisableRule = _AlterTableEnableDisableRule;
    internal const int _AlterTableEnableDisableTrigger = 21;
    public static readonly int AlterTableEnableDisableTrigger = _AlterTableEnableDisableTrigger;
    internal const int _AlterTableEnableDisableTriggerValue = 22;
    public static readonly int AlterTableEnableDisableTriggerValue = _AlterTableEnableDisableTriggerValue;
    internal const int _AlterTableForceRowLevel = 23;
    public static readonly int AlterTableForceRowLevel = _AlterTableForceRowLevel;
    internal const int _AlterTableInheritTable = 24;
    public static readonly int AlterTableInheritTable = _AlterTableInheritTable;
    internal const int _AlterTableNotOf = 25;
    public static readonly int AlterTableNotOf = _AlterTableNotOf;
    /// <summary>
    /// The Analyze-prefixed ids occupy 60 through 64, five values. _AnalyseOrAnalyzeKeyword is 378
    /// in the second range, and _SkipLocked at 315 is a different number from _AnalyzeSkipLocked
    /// here.
    /// </summary>
    internal const int _AlterTableOfTypeName = 26;
    public static readonly int AlterTableOfTypeName = _AlterTableOfTypeName;
    internal const int _AlterTableOwnerTo = 27;
    public static readonly int AlterTableOwnerTo = _AlterTableOwnerTo;
    internal const int _AlterTableReplicaIdentity = 28;
    public static readonly int AlterTableReplicaIdentity = _AlterTableReplicaIdentity;
    internal const int _AlterTableSetLogged = 29;
    public static readonly int AlterTableSetLogged = _AlterTableSetLogged;
    /// <summary>
    /// The CommentOn-prefixed names fill 68 through 82, fifteen consecutive ids. Their
    /// Keyword-suffixed counterparts are numbered separately, after LastCompoundValue.
    /// </summary>
    internal const int _AlterTableSetResetStorageParameter = 30;
    public static readonly int AlterTableSetResetStorageParameter = _AlterTableSetResetStorageParameter;
    internal const int _AlterTableSetSchema = 31;
    public static readonly int AlterTableSetSchema = _AlterTableSetSchema;
    internal const int _AlterTableSetTablespace = 32;
    public static readonly int AlterTableSetTablespace = _AlterTableSetTablespace;
    internal const int _AlterTableSetWithout = 33;
    public static readonly int AlterTableSetWithout = _AlterTableSetWithout;
    /// <summary>
    /// _CommentOnObject (76) and _CommentOnObjectOn (77) sit in the first range.
    /// _CommentOnObjectKeyword (381) and _CommentOnObjectOnKeyword (382) sit in the second. A range
    /// test against LastCompoundValue therefore separates each name from its Keyword partner: 76
    /// &lt;= 372 holds and 381 &lt;= 372 does not.
    /// </summary>
    internal const int _AlterTableStatement = 34;
    public static readonly int AlterTableStatement = _AlterTableStatement;
    internal const int _AlterTableTablespaceStatement = 35;
    public static readonly int AlterTableTablespaceStatement = _AlterTableTablespaceStatement;
    internal const int _AlterTableValidateConstraint = 36;
    public static readonly int AlterTableValidateConstraint = _AlterTableValidateConstraint;
    internal const int _DependsOnExtension = 37;
    /// <summary>
    /// The Copy-prefixed names run from 83 to 109, which is 27 ids. Near-duplicates are distinct
    /// numbers here. _CopyCsvForceNotNull is 83 while _CopyWithForceNotNull is 91, and
    /// _CopyCsvForceQuote is 84 while _CopyWithForceQuote is 93. Matching by prefix or by name
    /// fragment would merge kinds that the numbers keep apart.
    /// </summary>
    public static readonly int DependsOnExtension = _DependsOnExtension;
    internal const int _DropGenerationExpressionClause = 38;
    public static readonly int DropGenerationExpressionClause = _DropGenerationExpressionClause;
    internal const int _DropIdentityPropertyClause = 39;
    public static readonly int DropIdentityPropertyClause = _DropIdentityPropertyClause;
    internal const int _DropTableConstraintDefinition = 40;
    public static readonly int DropTableConstraintDefinition = _DropTableConstraintDefinition;
    internal const int _EnableDisableReplicaAlways = 41;
    public static readonly int EnableDisableReplicaAlways = _EnableDisableReplicaAlways;
    internal const int _OwnerTo = 42;
    public static readonly int OwnerTo = _OwnerTo;
    internal const int _OwnerToOption = 43;
    public static readonly int OwnerToOption = _OwnerToOption;
    internal const int _RenameToOption = 44;
    public static readonly int RenameToOption = _RenameToOption;
    internal const int _ResetOption = 45;
    public static readonly int ResetOption = _ResetOption;
    /// <summary>
    /// _SetSchema (46) and _SetSchemaOption (47) differ from _AlterTableSetSchema (31) and
    /// _AlterViewSetSchema (59). These are four separate ids even though their names overlap.
    /// </summary>
    internal const int _SetSchema = 46;
    public static readonly int SetSchema = _SetSchema;
    internal const int _SetSchemaOption = 47;
    public static readonly int SetSchemaOption = _SetSchemaOption;
    internal const int _AddValue = 48;
    public static readonly int AddValue = _AddValue;
    internal const int _AfterOrBeforeStatement = 49;
    public static readonly int AfterOrBeforeStatement = _AfterOrBeforeStatement;
    internal const int _AlterAttributeElement = 50;
    public static readonly int AlterAttributeElement = _AlterAttributeElement;
    /// <summary>
    /// The Aggregate-prefixed names continue from 110 to 119, and _CreateAggregateStatement follows
    /// at 120. Other aggregate-related names are scattered elsewhere: _AlterAggregate at 0,
    /// _CommentOnAggregate at 69, _AggregateOptionKeyword at 375. No single range covers them all.
    /// </summary>
    internal const int _RenameAttributeTo = 51;
    public static readonly int RenameAttributeTo = _RenameAttributeTo;
    internal const int _RenameValue = 52;
    public static readonly int RenameValue = _RenameValue;
    /// <summary>
    /// _AlterViewAlterColumn, its Drop and Set forms, and the other AlterView names fill 53 through
    /// 59. _AlterViewAlterColumnSetOrDrop is numbered 426, which places it in the third range after
    /// _LastLeafValue rather than next to these.
    /// </summary>
    internal const int _AlterViewAlterColumn = 53;
    public static readonly int AlterViewAlterColumn = _AlterViewAlterColumn;
    internal const int _AlterViewAlterColumnDrop = 54;
    public static readonly int AlterViewAlterColumnDrop = _AlterViewAlterColumnDrop;
    internal const int _AlterViewAlterColumnSet = 55;
    public static readonly int AlterViewAlterColumnSet = _AlterViewAlterColumnSet;
    internal const int _AlterViewOwnerTo = 56;
    public static readonly int AlterViewOwnerTo = _AlterViewOwnerTo;
    internal const int _AlterViewRename = 57;
    public static readonly int AlterViewRename = _AlterViewRename;
    internal const int _AlterViewSetResetExpression = 58;
    public static readonly int AlterViewSetResetExpression = _AlterViewSetResetExpression;
    internal const int _AlterViewSetSchema = 59;
    public static readonly int AlterViewSetSchema = _AlterViewSetSchema;
    internal const int _AnalyzeSkipLocked = 60;
    public static readonly int AnalyzeSkipLocked = _AnalyzeSkipLocked;
    internal const int _AnalyzeSpecification = 61;
    public static readonly int AnalyzeSpecification = _AnalyzeSpecification;
    internal const int _AnalyzeStatement = 62;
    public static readonly int AnalyzeStatement = _AnalyzeStatement;
    internal const int _AnalyzeTableColumn = 63;
    public static readonly int AnalyzeTableColumn = _AnalyzeTableColumn;
    internal const int _AnalyzeVerbose = 64;
    public static readonly int AnalyzeVerbose = _AnalyzeVerbose;
    /// <summary>
    /// _AggregateSignatureAll, _AggregateSignatureArgType and _AggregateSignatureOrderBy take
    /// 65–67. _AggregateSignature itself is 427, past _LastLeafValue. A check for 65..67 does not
    /// include it.
    /// </summary>
    internal const int _AggregateSignatureAll = 65;
    public static readonly int AggregateSignatureAll = _AggregateSignatureAll;
    internal const int _AggregateSignatureArgType = 66;
    public static readonly int AggregateSignatureArgType = _AggregateSignatureArgType;
    internal const int _AggregateSignatureOrderBy = 67;
    public static readonly int AggregateSignatureOrderBy = _AggregateSignatureOrderBy;
    internal const int _CommentOnAccess = 68;
    public static readonly int CommentOnAccess = _CommentOnAccess;
    internal const int _CommentOnAggregate = 69;
    public static readonly int CommentOnAggregate = _CommentOnAggregate;
    internal const int _CommentOnCast = 70;
    public static readonly int CommentOnCast = _CommentOnCast;
    internal const int _CommentOnConstraint = 71;
    public static readonly int CommentOnConstraint = _CommentOnConstraint;
    internal const int _CommentOnEvent = 72;
    public static readonly int CommentOnEvent = _CommentOnEvent;
    internal const int _CommentOnForeign = 73;
    public static readonly int CommentOnForeign = _CommentOnForeign;
    internal const int _CommentOnLanguage = 74;
    /// <summary>
    /// _BoundExpr and the BoundSpec names take 157 through 161, _ForValues is 164 and _Default is
    /// 162. _ForValuesOrDefault (430) and _PartitionBoundySpec (431) are separate ids in the third
    /// range.
    /// </summary>
    public static readonly int CommentOnLanguage = _CommentOnLanguage;
    internal const int _CommentOnLargeObject = 75;
    public static readonly int CommentOnLargeObject = _CommentOnLargeObject;
    internal const int _CommentOnObject = 76;
    public static readonly int CommentOnObject = _CommentOnObject;
    internal const int _CommentOnObjectOn = 77;
    public static readonly int CommentOnObjectOn = _CommentOnObjectOn;
    internal const int _CommentOnOperator = 78;
    public static readonly int CommentOnOperator = _CommentOnOperator;
    internal const int _CommentOnOperatorFunction = 79;
    public static readonly int CommentOnOperatorFunction = _CommentOnOperatorFunction;
    internal const int _CommentOnOperatorUsing = 80;
    public static readonly int CommentOnOperatorUsing = _CommentOnOperatorUsing;
    internal const int _CommentOnText = 81;
    public static readonly int CommentOnText = _CommentOnText;
    internal const int _CommentOnTransform = 82;
    public static readonly int CommentOnTransform = _CommentOnTransform;
    internal const int _CopyCsvForceNotNull = 83;
    public static readonly int CopyCsvForceNotNull = _CopyCsvForceNotNull;
    internal const int _CopyCsvForceQuote = 84;
    public static readonly int CopyCsvForceQuote = _CopyCsvForceQuote;
    internal const int _CopyFromProgram = 85;
    public static readonly int CopyFromProgram = _CopyFromProgram;
    internal const int _CopyFromStdin = 86;
    public static readonly int CopyFromStdin = _CopyFromStdin;
    internal const int _CopyFromStdout = 87;
    public static readonly int CopyFromStdout = _CopyFromStdout;
    internal const int _CopyWithDelimiter = 88;
    public static readonly int CopyWithDelimiter = _CopyWithDelimiter;
    internal const int _CopyWithEncoding = 89;
    public static readonly int CopyWithEncoding = _CopyWithEncoding;
    internal const int _CopyWithEscape = 90;
    public static readonly int CopyWithEscape = _CopyWithEscape;
    internal const int _CopyWithForceNotNull = 91;
    public static readonly int CopyWithForceNotNull = _CopyWithForceNotNull;
    internal const int _CopyWithForceNull = 92;
    public static readonly int CopyWithForceNull = _CopyWithForceNull;
    internal const int _CopyWithForceQuote = 93;
    public static readonly int CopyWithForceQuote = _CopyWithForceQuote;
    internal const int _CopyWithFormat = 94;
    public static readonly int CopyWithFormat = _CopyWithFormat;
    internal const int _CopyWithFreeze = 95;
    public static readonly int CopyWithFreeze = _CopyWithFreeze;
    internal const int _CopyWithHeader = 96;
    public static readonly int CopyWithHeader = _CopyWithHeader;
    internal const int _CopyWithHeaderExpr = 97;
    public static readonly int CopyWithHeaderExpr = _CopyWithHeaderExpr;
    /// <summary>
    /// _AccessExclusive through _ShareUpdateExclusive are eight consecutive ids, 204–211. _LockMode
    /// (212) and _LockTable (213) follow them. A test such as id &gt;= 204 &amp;&amp; id &lt;= 211
    /// selects exactly those eight today. It silently changes meaning if anything is inserted at or
    /// before 211, since every later literal would move.
    /// </summary>
    internal const int _CopyWithNull = 98;
    public static readonly int CopyWithNull = _CopyWithNull;
    internal const int _CopyWithQuote = 99;
    public static readonly int CopyWithQuote = _CopyWithQuote;
    internal const int _CopyBinaryOption = 100;
    public static readonly int CopyBinaryOption = _CopyBinaryOption;
    internal const int _CopyCsvClauseOption = 101;
    public static readonly int CopyCsvClauseOption = _CopyCsvClauseOption;
    internal const int _CopyDelimitersOption = 102;
    public static readonly int CopyDelimitersOption = _CopyDelimitersOption;
    internal const int _CopyFromOrToClauseOption = 103;
    /// <summary>
    /// Thirty-seven ids ending in Operator run from 215 to 251 without a break. A second run of
    /// nine follows at 253–261. _Operator (404) and _BinaryOperatorBase (432) are numbered outside
    /// both runs.
    /// </summary>
    public static readonly int CopyFromOrToClauseOption = _CopyFromOrToClauseOption;
    internal const int _CopyWhereClauseOption = 104;
    public static readonly int CopyWhereClauseOption = _CopyWhereClauseOption;
    internal const int _CopyWithClauseOption = 105;
    public static readonly int CopyWithClauseOption = _CopyWithClauseOption;
    internal const int _CopyWithOption = 106;
    public static readonly int CopyWithOption = _CopyWithOption;
    internal const int _CopyColumnOption = 107;
    public static readonly int CopyColumnOption = _CopyColumnOption;
    internal const int _CopyQueryOption = 108;
    public static readonly int CopyQueryOption = _CopyQueryOption;
    internal const int _CopyStatement = 109;
    public static readonly int CopyStatement = _CopyStatement;
    internal const int _AggregateArgument = 110;
    public static readonly int AggregateArgument = _AggregateArgument;
    internal const int _AggregateArgumentListClause = 111;
    public static readonly int AggregateArgumentListClause = _AggregateArgumentListClause;
    internal const int _AggregateExpressionOption = 112;
    public static readonly int AggregateExpressionOption = _AggregateExpressionOption;
    internal const int _AggregateFinalFuncModifyOption = 113;
    public static readonly int AggregateFinalFuncModifyOption = _AggregateFinalFuncModifyOption;
    internal const int _AggregateNameOption = 114;
    public static readonly int AggregateNameOption = _AggregateNameOption;
    internal const int _AggregateOption = 115;
    public static readonly int AggregateOption = _AggregateOption;
    internal const int _AggregateParallelOption = 116;
    public static readonly int AggregateParallelOption = _AggregateParallelOption;
    internal const int _AggregateTypeOption = 117;
    public static readonly int AggregateTypeOption = _AggregateTypeOption;
    internal const int _AggregateOptionClause = 118;
    public static readonly int AggregateOptionClause = _AggregateOptionClause;
    internal const int _AggregateOrderBy = 119;
    public static readonly int AggregateOrderBy = _AggregateOrderBy;
    internal const int _CreateAggregateStatement = 120;
    public static readonly int CreateAggregateStatement = _CreateAggregateStatement;
    internal const int _EncodingAttribute = 121;
    public static readonly int EncodingAttribute = _EncodingAttribute;
    /// <summary>
    /// _UserDefinedOperation at 252 separates the two runs of Operator names. It is a different id
    /// from _UserDefinedOperator, which is 420 in the second range.
    /// </summary>
    internal const int _OwnerAttribute = 122;
    /// <summary>
    /// This second run of nine Operator-suffixed ids spans 253 to 261. Together with 215–251 it
    /// means the Operator names are not one contiguous block, because 252 sits between them.
    /// </summary>
    public static readonly int OwnerAttribute = _OwnerAttribute;
    internal const int _CostClause = 123;
    public static readonly int CostClause = _CostClause;
    internal const int _CreateFunction = 124;
    public static readonly int CreateFunction = _CreateFunction;
    internal const int _LeakproofClause = 125;
    public static readonly int LeakproofClause = _LeakproofClause;
    internal const int _ParallelClause = 126;
    public static readonly int ParallelClause = _ParallelClause;
    internal const int _ReturnBehaviorClause = 127;
    public static readonly int ReturnBehaviorClause = _ReturnBehaviorClause;
    internal const int _RoutineBodyDollarTag = 128;
    public static readonly int RoutineBodyDollarTag = _RoutineBodyDollarTag;
    internal const int _RowsClause = 129;
    public static readonly int RowsClause = _RowsClause;
    internal const int _SupportFunctionClause = 130;
    public static readonly int SupportFunctionClause = _SupportFunctionClause;
    internal const int _WindowRoutineClause = 131;
    public static readonly int WindowRoutineClause = _WindowRoutineClause;
    internal const int _CreateGroup = 132;
    public static readonly int CreateGroup = _CreateGroup;
    internal const int _CreateIndex = 133;
    public static readonly int CreateIndex = _CreateIndex;
    internal const int _NullsDistinctOption = 134;
    public static readonly int NullsDistinctOption = _NullsDistinctOption;
    internal const int _OpClass = 135;
    public static readonly int OpClass = _OpClass;
    internal const int _TableIndexDefinition = 136;
    public static readonly int TableIndexDefinition = _TableIndexDefinition;
    internal const int _UnloggedStartOption = 137;
    public static readonly int UnloggedStartOption = _UnloggedStartOption;
    internal const int _CheckColumnConstraint = 138;
    public static readonly int CheckColumnConstraint = _CheckColumnConstraint;
    internal const int _ColumnConstraintDeferrable = 139;
    public static readonly int ColumnConstraintDeferrable = _ColumnConstraintDeferrable;
    internal const int _ColumnConstraintGenerated = 140;
    public static readonly int ColumnConstraintGenerated = _ColumnConstraintGenerated;
    internal const int _ColumnConstraintInitially = 141;
    public static readonly int ColumnConstraintInitially = _ColumnConstraintInitially;
    internal const int _GeneratedAsStored = 142;
    public static readonly int GeneratedAsStored = _GeneratedAsStored;
    internal const int _NoInheritOption = 143;
    public static readonly int NoInheritOption = _NoInheritOption;
    internal const int _UniqueColumnConstraint = 144;
    public static readonly int UniqueColumnConstraint = _UniqueColumnConstraint;
    internal const int _DropCommitAction = 145;
    public static readonly int DropCommitAction = _DropCommitAction;
    internal const int _Inherits = 146;
    public static readonly int Inherits = _Inherits;
    internal const int _PartitionBy = 147;
    public static readonly int PartitionBy = _PartitionBy;
    internal const int _PartitionByElement = 148;
    public static readonly int PartitionByElement = _PartitionByElement;
    internal const int _TableSpace = 149;
    public static readonly int TableSpace = _TableSpace;
    /// <summary>
    /// _Using (150), _UsingParameter (154), _UsingIndexMethod (175), _UsingIndex (320), _UsingItem
    /// (321), _UsingOperator (322) and _UsingOperatorProcessor (422) are seven distinct ids. Only
    /// the last lies outside the first range.
    /// </summary>
    internal const int _Using = 150;
    public static readonly int Using = _Using;
    internal const int _WithClause = 151;
    public static readonly int WithClause = _WithClause;
    internal const int _WithOutClause = 152;
    public static readonly int WithOutClause = _WithOutClause;
    internal const int _IncludeParameter = 153;
    public static readonly int IncludeParameter = _IncludeParameter;
    internal const int _UsingParameter = 154;
    public static readonly int UsingParameter = _UsingParameter;
    internal const int _WithParameter = 155;
    public static readonly int WithParameter = _WithParameter;
    internal const int _AsSubqueryTableContent = 156;
    public static readonly int AsSubqueryTableContent = _AsSubqueryTableContent;
    internal const int _BoundExpr = 157;
    public static readonly int BoundExpr = _BoundExpr;
    internal const int _BoundSpecFromTo = 158;
    public static readonly int BoundSpecFromTo = _BoundSpecFromTo;
    internal const int _BoundSpecFromToBody = 159;
    public static readonly int BoundSpecFromToBody = _BoundSpecFromToBody;
    internal const int _BoundSpecIn = 160;
    public static readonly int BoundSpecIn = _BoundSpecIn;
    internal const int _BoundSpecWith = 161;
    public static readonly int BoundSpecWith = _BoundSpecWith;
    /// <summary>
    /// _Default is simply the name given id 162. It has nothing to do with default(int), which is 0
    /// and equals _AlterAggregate. An int field that was never assigned therefore reads as
    /// _AlterAggregate and cannot be told apart from a real one by value alone.
    /// </summary>
    internal const int _Default = 162;
    public static readonly int Default = _Default;
    internal const int _ExcludeElement = 163;
    public static readonly int ExcludeElement = _ExcludeElement;
    internal const int _ForValues = 164;
    public static readonly int ForValues = _ForValues;
    internal const int _LikeOption = 165;
    public static readonly int LikeOption = _LikeOption;
    internal const int _NullsClause = 166;
    public static readonly int NullsClause = _NullsClause;
    internal const int _OfTypeName = 167;
    public static readonly int OfTypeName = _OfTypeName;
    internal const int _PartitionOf = 168;
    public static readonly int PartitionOf = _PartitionOf;
    internal const int _UnloggedTableScope = 169;
    public static readonly int UnloggedTableScope = _UnloggedTableScope;
    internal const int _WithOptions = 170;
    public static readonly int WithOptions = _WithOptions;
    internal const int _CheckTableConstraint = 171;
    public static readonly int CheckTableConstraint = _CheckTableConstraint;
    internal const int _ExcludeBody = 172;
    public static readonly int ExcludeBody = _ExcludeBody;
    internal const int _ExcludeConstraintDefinition = 173;
    public static readonly int ExcludeConstraintDefinition = _ExcludeConstraintDefinition;
    internal const int _UniqueConstraintDefinition = 174;
    public static readonly int UniqueConstraintDefinition = _UniqueConstraintDefinition;
    internal const int _UsingIndexMethod = 175;
    public static readonly int UsingIndexMethod = _UsingIndexMethod;
    internal const int _CreateUser = 176;
    public static readonly int CreateUser = _CreateUser;
    internal const int _WithViewParameters = 177;
    public static readonly int WithViewParameters = _WithViewParameters;
    internal const int _CursorDeclare = 178;
    public static readonly int CursorDeclare = _CursorDeclare;
    internal const int _CursorOpen = 179;
    public static readonly int CursorOpen = _CursorOpen;
    internal const int _CursorOpenBound = 180;
    public static readonly int CursorOpenBound = _CursorOpenBound;
    internal const int _CursorOpenBoundValue = 181;
    public static readonly int CursorOpenBoundValue = _CursorOpenBoundValue;
    internal const int _Reference = 182;
    public static readonly int Reference = _Reference;
    internal const int _ActionValue = 183;
    public static readonly int ActionValue = _ActionValue;
    internal const int _AllPrivileges = 184;
    public static readonly int AllPrivileges = _AllPrivileges;
    internal const int _AllSchemaPrivilegesObject = 185;
    public static readonly int AllSchemaPrivilegesObject = _AllSchemaPrivilegesObject;
    internal const int _AlterSystemPrivilege = 186;
    public static readonly int AlterSystemPrivilege = _AlterSystemPrivilege;
    internal const int _ForeignDataWrapperPrivileges = 187;
    public static readonly int ForeignDataWrapperPrivileges = _ForeignDataWrapperPrivileges;
    internal const int _ForeignServerPrivileges = 188;
    public static readonly int ForeignServerPrivileges = _ForeignServerPrivileges;
    internal const int _GrantedByBody = 189;
    public static readonly int GrantedByBody = _GrantedByBody;
    internal const int _GroupRoleName = 190;
    public static readonly int GroupRoleName = _GroupRoleName;
    internal const int _LargeObjectPrivileges = 191;
    public static readonly int LargeObjectPrivileges = _LargeObjectPrivileges;
    internal const int _RoleSpecification = 192;
    public static readonly int RoleSpecification = _RoleSpecification;
    internal const int _WithAdminOption = 193;
    public static readonly int WithAdminOption = _WithAdminOption;
    internal const int _DeallocatePrepared = 194;
    public static readonly int DeallocatePrepared = _DeallocatePrepared;
    internal const int _PrepareStatement = 195;
    public static readonly int PrepareStatement = _PrepareStatement;
    internal const int _FunctionCast = 196;
    public static readonly int FunctionCast = _FunctionCast;
    internal const int _IsDistinctFrom = 197;
    public static readonly int IsDistinctFrom = _IsDistinctFrom;
    internal const int _LowerUpperSubscript = 198;
    public static readonly int LowerUpperSubscript = _LowerUpperSubscript;
    internal const int _VariadicFunctionExpr = 199;
    public static readonly int VariadicFunctionExpr = _VariadicFunctionExpr;
    internal const int _Foreach = 200;
    public static readonly int Foreach = _Foreach;
    internal const int _SliceClause = 201;
    public static readonly int SliceClause = _SliceClause;
    internal const int _TableOrQueryFactor = 202;
    public static readonly int TableOrQueryFactor = _TableOrQueryFactor;
    internal const int _InsertValuesDefaultValues = 203;
    public static readonly int InsertValuesDefaultValues = _InsertValuesDefaultValues;
    internal const int _AccessExclusive = 204;
    public static readonly int AccessExclusive = _AccessExclusive;
    internal const int _AccessShare = 205;
    public static readonly int AccessShare = _AccessShare;
    internal const int _Exclusive = 206;
    public static readonly int Exclusive = _Exclusive;
    internal const int _RowExclusive = 207;
    public static readonly int RowExclusive = _RowExclusive;
    internal const int _RowShare = 208;
    public static readonly int RowShare = _RowShare;
    internal const int _Share = 209;
    public static readonly int Share = _Share;
    internal const int _ShareRowExclusive = 210;
    public static readonly int ShareRowExclusive = _ShareRowExclusive;
    internal const int _ShareUpdateExclusive = 211;
    public static readonly int ShareUpdateExclusive = _ShareUpdateExclusive;
    internal const int _LockMode = 212;
    public static readonly int LockMode = _LockMode;
    internal const int _LockTable = 213;
    public static readonly int LockTable = _LockTable;
    internal const int _MergeDoNothingSpecification = 214;
    public static readonly int MergeDoNothingSpecification = _MergeDoNothingSpecification;
    internal const int _AdjacentOperator = 215;
    public static readonly int AdjacentOperator = _AdjacentOperator;
    internal const int _AllTopKeyOperator = 216;
    public static readonly int AllTopKeyOperator = _AllTopKeyOperator;
    internal const int _AndQueryOperator = 217;
    public static readonly int AndQueryOperator = _AndQueryOperator;
    internal const int _AnyTopKeyOperator = 218;
    public static readonly int AnyTopKeyOperator = _AnyTopKeyOperator;
    internal const int _ArePararellOperator = 219;
    public static readonly int ArePararellOperator = _ArePararellOperator;
    internal const int _ArePerpendicularOperator = 220;
    public static readonly int ArePerpendicularOperator = _ArePerpendicularOperator;
    internal const int _AreTheSameOperator = 221;
    public static readonly int AreTheSameOperator = _AreTheSameOperator;
    internal const int _ClosestPointOperator = 222;
    public static readonly int ClosestPointOperator = _ClosestPointOperator;
    internal const int _DeleteFieldOperator = 223;
    public static readonly int DeleteFieldOperator = _DeleteFieldOperator;
    internal const int _DistanceBetweenOperator = 224;
    public static readonly int DistanceBetweenOperator = _DistanceBetweenOperator;
    internal const int _ExclusiveOrOperator = 225;
    public static readonly int ExclusiveOrOperator = _ExclusiveOrOperator;
    internal const int _ExponentiationOperator = 226;
    public static readonly int ExponentiationOperator = _ExponentiationOperator;
    internal const int _ExtendAboveOperator = 227;
    public static readonly int ExtendAboveOperator = _ExtendAboveOperator;
    internal const int _ExtendBelowOperator = 228;
    public static readonly int ExtendBelowOperator = _ExtendBelowOperator;
    internal const int _ExtendLeftOperator = 229;
    public static readonly int ExtendLeftOperator = _ExtendLeftOperator;
    internal const int _ExtendRightOperator = 230;
    public static readonly int ExtendRightOperator = _ExtendRightOperator;
    internal const int _ExtractNOperator = 231;
    public static readonly int ExtractNOperator = _ExtractNOperator;
    internal const int _ExtractNTextOperator = 232;
    public static readonly int ExtractNTextOperator = _ExtractNTextOperator;
    internal const int _ExtractSubObjectOperator = 233;
    public static readonly int ExtractSubObjectOperator = _ExtractSubObjectOperator;
    internal const int _ExtractSubObjectTextOperator = 234;
    public static readonly int ExtractSubObjectTextOperator = _ExtractSubObjectTextOperator;
    internal const int _IsAboveOperator = 235;
    public static readonly int IsAboveOperator = _IsAboveOperator;
    internal const int _IsBelowOperator = 236;
    public static readonly int IsBelowOperator = _IsBelowOperator;
    internal const int _IsTopKeyOperator = 237;
    public static readonly int IsTopKeyOperator = _IsTopKeyOperator;
    internal const int _LeftContainedOperator = 238;
    public static readonly int LeftContainedOperator = _LeftContainedOperator;
    internal const int _MatchInsensitiveOperator = 239;
    public static readonly int MatchInsensitiveOperator = _MatchInsensitiveOperator;
    internal const int _MatchQueryOperator = 240;
    public static readonly int MatchQueryOperator = _MatchQueryOperator;
    internal const int _MatchSensitiveOperator = 241;
    public static readonly int MatchSensitiveOperator = _MatchSensitiveOperator;
    internal const int _NotMatchInsensitiveOperator = 242;
    public static readonly int NotMatchInsensitiveOperator = _NotMatchInsensitiveOperator;
    internal const int _NotMatchSensitiveOperator = 243;
    public static readonly int NotMatchSensitiveOperator = _NotMatchSensitiveOperator;
    internal const int _ObjectIntersectOperator = 244;
    public static readonly int ObjectIntersectOperator = _ObjectIntersectOperator;
    internal const int _PathAnyItemOperator = 245;
    public static readonly int PathAnyItemOperator = _PathAnyItemOperator;
    internal const int _PathCheckOperator = 246;
    public static readonly int PathCheckOperator = _PathCheckOperator;
    internal const int _RightContainedOperator = 247;
    public static readonly int RightContainedOperator = _RightContainedOperator;
    internal const int _StrictAboveOperator = 248;
    public static readonly int StrictAboveOperator = _StrictAboveOperator;
    internal const int _StrictBelowOperator = 249;
    public static readonly int StrictBelowOperator = _StrictBelowOperator;
    internal const int _SubNetLeftEqualOperator = 250;
    public static readonly int SubNetLeftEqualOperator = _SubNetLeftEqualOperator;
    internal const int _SubNetRightEqualOperator = 251;
    public static readonly int SubNetRightEqualOperator = _SubNetRightEqualOperator;
    internal const int _UserDefinedOperation = 252;
    public static readonly int UserDefinedOperation = _UserDefinedOperation;
    internal const int _AbsoluteOperator = 253;
    public static readonly int AbsoluteOperator = _AbsoluteOperator;
    internal const int _CenterPointOperator = 254;
    public static readonly int CenterPointOperator = _CenterPointOperator;
    internal const int _CubeRootOperator = 255;
    public static readonly int CubeRootOperator = _CubeRootOperator;
    internal const int _IsHorizontalOperator = 256;
    public static readonly int IsHorizontalOperator = _IsHorizontalOperator;
    internal const int _IsVerticalOperator = 257;
    public static readonly int IsVerticalOperator = _IsVerticalOperator;
    internal const int _NegatesQueryOperator = 258;
    public static readonly int NegatesQueryOperator = _NegatesQueryOperator;
    internal const int _NumberOfPointsOperator = 259;
    public static readonly int NumberOfPointsOperator = _NumberOfPointsOperator;
    internal const int _SquareRootOperator = 260;
    public static readonly int SquareRootOperator = _SquareRootOperator;
    internal const int _TotalLengthOperator = 261;
    public static readonly int TotalLengthOperator = _TotalLengthOperator;
    internal const int _AliasParameter = 262;
    public static readonly int AliasParameter = _AliasParameter;
    internal const int _ArgumentAssignment = 263;
    public static readonly int ArgumentAssignment = _ArgumentAssignment;
    internal const int _AssignmentExpression = 264;
    public static readonly int AssignmentExpression = _AssignmentExpression;
    internal const int _AssignStat = 265;
    public static readonly int AssignStat = _AssignStat;
    internal const int _ColumnCompression = 266;
    public static readonly int ColumnCompression = _ColumnCompression;
    internal const int _ColumnStorage = 267;
    public static readonly int ColumnStorage = _ColumnStorage;
    internal const int _CommonTableExpression = 268;
    public static readonly int CommonTableExpression = _CommonTableExpression;
    internal const int _ConfigurationParameterClause = 269;
    public static readonly int ConfigurationParameterClause = _ConfigurationParameterClause;
    internal const int _ConflictAction = 270;
    public static readonly int ConflictAction = _ConflictAction;
    internal const int _ConflictTarget = 271;
    public static readonly int ConflictTarget = _ConflictTarget;
    internal const int _CreateDatabase = 272;
    public static readonly int CreateDatabase = _CreateDatabase;
    internal const int _Delete = 273;
    public static readonly int Delete = _Delete;
    internal const int _DoStatement = 274;
    public static readonly int DoStatement = _DoStatement;
    internal const int _DropFunction = 275;
    public static readonly int DropFunction = _DropFunction;
    internal const int _DropIndex = 276;
    public static readonly int DropIndex = _DropIndex;
    internal const int _DropProcedure = 277;
    public static readonly int DropProcedure = _DropProcedure;
    internal const int _ExprByQuery = 278;
    public static readonly int ExprByQuery = _ExprByQuery;
    internal const int _ForLockingClause = 279;
    public static readonly int ForLockingClause = _ForLockingClause;
    internal const int _ForQueryOrExecute = 280;
    public static readonly int ForQueryOrExecute = _ForQueryOrExecute;
    internal const int _ForRangeBody = 281;
    public static readonly int ForRangeBody = _ForRangeBody;
    internal const int _ForTypeClause = 282;
    public static readonly int ForTypeClause = _ForTypeClause;
    internal const int _FromCurrentClause = 283;
    public static readonly int FromCurrentClause = _FromCurrentClause;
    internal const int _IndexExpressionName = 284;
    public static readonly int IndexExpressionName = _IndexExpressionName;
    internal const int _InsertIntoBody = 285;
    public static readonly int InsertIntoBody = _InsertIntoBody;
    internal const int _LanguageKeyword = 286;
    public static readonly int LanguageKeyword = _LanguageKeyword;
    internal const int _LanguageLiteral = 287;
    public static readonly int LanguageLiteral = _LanguageLiteral;
    internal const int _LimitClauseAll = 288;
    public static readonly int LimitClauseAll = _LimitClauseAll;
    internal const int _LocalVariableDeclare = 289;
    public static readonly int LocalVariableDeclare = _LocalVariableDeclare;
    /// <summary>
    /// _LockKeyShare, _LockNoKeyUpdate and _LockShare are 290–292. They are distinct from _Share
    /// (209), from the lock-mode run at 204–211, and from _LockStrength at 436.
    /// </summary>
    internal const int _LockKeyShare = 290;
    public static readonly int LockKeyShare = _LockKeyShare;
    internal const int _LockNoKeyUpdate = 291;
    public static readonly int LockNoKeyUpdate = _LockNoKeyUpdate;
    internal const int _LockShare = 292;
    public static readonly int LockShare = _LockShare;
    internal const int _MaterializedStatement = 293;
    public static readonly int MaterializedStatement = _MaterializedStatement;
    internal const int _NotNullStatement = 294;
    public static readonly int NotNullStatement = _NotNullStatement;
    internal const int _NotValid = 295;
    public static readonly int NotValid = _NotValid;
    internal const int _NoWait = 296;
    public static readonly int NoWait = _NoWait;
    internal const int _NullPredicateIsOrNotNull = 297;
    public static readonly int NullPredicateIsOrNotNull = _NullPredicateIsOrNotNull;
    internal const int _OnConflictClause = 298;
    public static readonly int OnConflictClause = _OnConflictClause;
    internal const int _OnConstraintClause = 299;
    public static readonly int OnConstraintClause = _OnConstraintClause;
    internal const int _OnlyTableClause = 300;
    public static readonly int OnlyTableClause = _OnlyTableClause;
    internal const int _OutputExpression = 301;
    public static readonly int OutputExpression = _OutputExpression;
    internal const int _OwnedByName = 302;
    public static readonly int OwnedByName = _OwnedByName;
    internal const int _ParameterDeclarationValue = 303;
    public static readonly int ParameterDeclarationValue = _ParameterDeclarationValue;
    internal const int _ParameterDefaultExpr = 304;
    public static readonly int ParameterDefaultExpr = _ParameterDefaultExpr;
    internal const int _PercRowTypeOrTypeAttribute = 305;
    public static readonly int PercRowTypeOrTypeAttribute = _PercRowTypeOrTypeAttribute;
    internal const int _PerformQuery = 306;
    public static readonly int PerformQuery = _PerformQuery;
    internal const int _RefreshMaterializedView = 307;
    public static readonly int RefreshMaterializedView = _RefreshMaterializedView;
    internal const int _ReturningClause = 308;
    public static readonly int ReturningClause = _ReturningClause;
    internal const int _ReturnsDataType = 309;
    public static readonly int ReturnsDataType = _ReturnsDataType;
    internal const int _RowLevelSecurity = 310;
    public static readonly int RowLevelSecurity = _RowLevelSecurity;
    internal const int _RowsFromStatement = 311;
    public static readonly int RowsFromStatement = _RowsFromStatement;
    internal const int _SetClause = 312;
    public static readonly int SetClause = _SetClause;
    internal const int _SetData = 313;
    public static readonly int SetData = _SetData;
    internal const int _SetResetExpression = 314;
    public static readonly int SetResetExpression = _SetResetExpression;
    internal const int _SkipLocked = 315;
    public static readonly int SkipLocked = _SkipLocked;
    /// <summary>
    /// _Stat (316) differs from _AssignStat (265), _CompoundStat (330) and _RaiseStat (335). It
    /// also differs from _Compound, which is 434 in the third range.
    /// </summary>
    internal const int _Stat = 316;
    public static readonly int Stat = _Stat;
    internal const int _TableClause = 317;
    public static readonly int TableClause = _TableClause;
    internal const int _TimestampLiteral = 318;
    public static readonly int TimestampLiteral = _TimestampLiteral;
    internal const int _TriggerExecuteFunction = 319;
    public static readonly int TriggerExecuteFunction = _TriggerExecuteFunction;
    internal const int _UsingIndex = 320;
    public static readonly int UsingIndex = _UsingIndex;
    internal const int _UsingItem = 321;
    public static readonly int UsingItem = _UsingItem;
    internal const int _UsingOperator = 322;
    public static readonly int UsingOperator = _UsingOperator;
    internal const int _ValuesQuery = 323;
    public static readonly int ValuesQuery = _ValuesQuery;
    internal const int _VariadicParameterMode = 324;
    public static readonly int VariadicParameterMode = _VariadicParameterMode;
    internal const int _WhenClause = 325;
    public static readonly int WhenClause = _WhenClause;
    internal const int _BetweenPredicatePart2 = 326;
    public static readonly int BetweenPredicatePart2 = _BetweenPredicatePart2;
    internal const int _LikePredicate = 327;
    public static readonly int LikePredicate = _LikePredicate;
    /// <summary>
    /// _Predicate is 328, _LikePredicate 327 and _BetweenPredicatePart2 326. _PredicateKeyword is
    /// 407 in the second range.
    /// </summary>
    internal const int _Predicate = 328;
    public static readonly int Predicate = _Predicate;
    internal const int _AtomicProcedureBody = 329;
    public static readonly int AtomicProcedureBody = _AtomicProcedureBody;
    internal const int _CompoundStat = 330;
    public static readonly int CompoundStat = _CompoundStat;
    internal const int _CreateProcedure = 331;
    public static readonly int CreateProcedure = _CreateProcedure;
    internal const int _ExternalSecurityClause = 332;
    public static readonly int ExternalSecurityClause = _ExternalSecurityClause;
    internal const int _SetClauseRoutineCharacteristic = 333;
    public static readonly int SetClauseRoutineCharacteristic = _SetClauseRoutineCharacteristic;
    internal const int _TransformClause = 334;
    public static readonly int TransformClause = _TransformClause;
    internal const int _RaiseStat = 335;
    public static readonly int RaiseStat = _RaiseStat;
    internal const int _ReturnExecuteCommand = 336;
    public static readonly int ReturnExecuteCommand = _ReturnExecuteCommand;
    internal const int _ReturnNextExpression = 337;
    public static readonly int ReturnNextExpression = _ReturnNextExpression;
    internal const int _ReturnQuery = 338;
    public static readonly int ReturnQuery = _ReturnQuery;
    /// <summary>
    /// The ids from 339 to 348 form a run of ten option names. Nine of them end in RoleOption;
    /// _ConnectionLimitOption at 340 does not. Matching by suffix would therefore miss one member
    /// that adjacency includes.
    /// </summary>
    internal const int _AdminRoleOption = 339;
    public static readonly int AdminRoleOption = _AdminRoleOption;
    internal const int _ConnectionLimitOption = 340;
    public static readonly int ConnectionLimitOption = _ConnectionLimitOption;
    internal const int _InGroupRoleOption = 341;
    public static readonly int InGroupRoleOption = _InGroupRoleOption;
    internal const int _InRoleRoleOption = 342;
    public static readonly int InRoleRoleOption = _InRoleRoleOption;
    internal const int _KeywordRoleOption = 343;
    public static readonly int KeywordRoleOption = _KeywordRoleOption;
    internal const int _PasswordRoleOption = 344;
    public static readonly int PasswordRoleOption = _PasswordRoleOption;
    internal const int _SysidRoleOption = 345;
    public static readonly int SysidRoleOption = _SysidRoleOption;
    internal const int _UserNameRoleOption = 346;
    public static readonly int UserNameRoleOption = _UserNameRoleOption;
    internal const int _ValidUntilRoleOption = 347;
    public static readonly int ValidUntilRoleOption = _ValidUntilRoleOption;
    internal const int _WithRoleOption = 348;
    public static readonly int WithRoleOption = _WithRoleOption;
    internal const int _AsColumnDefinition = 349;
    public static readonly int AsColumnDefinition = _AsColumnDefinition;
    internal const int _IntoClause = 350;
    public static readonly int IntoClause = _IntoClause;
    internal const int _NestedQuery = 351;
    public static readonly int NestedQuery = _NestedQuery;
    internal const int _OnExpression = 352;
    public static readonly int OnExpression = _OnExpression;
    internal const int _SelectExpr = 353;
    public static readonly int SelectExpr = _SelectExpr;
    internal const int _SetQuantifierDistinct = 354;
    public static readonly int SetQuantifierDistinct = _SetQuantifierDistinct;
    internal const int _NameWithAsterisk = 355;
    public static readonly int NameWithAsterisk = _NameWithAsterisk;
    internal const int _RevokeOperationOption = 356;
    public static readonly int RevokeOperationOption = _RevokeOperationOption;
    internal const int _TruncateTableStatement = 357;
    public static readonly int TruncateTableStatement = _TruncateTableStatement;
    /// <summary>
    /// Twelve type-related names fill 358 through 369. The three StringLiteralExpr ids here (360,
    /// 362, 363) differ from the plain StringLiteral ids at 423–425.
    /// </summary>
    internal const int _ArraySizeType = 358;
    public static readonly int ArraySizeType = _ArraySizeType;
    internal const int _ArrayType = 359;
    public static readonly int ArrayType = _ArrayType;
    internal const int _BitStringLiteralExpr = 360;
    public static readonly int BitStringLiteralExpr = _BitStringLiteralExpr;
    internal const int _BitVaryingType = 361;
    public static readonly int BitVaryingType = _BitVaryingType;
    internal const int _DollarStringLiteralExpr = 362;
    public static readonly int DollarStringLiteralExpr = _DollarStringLiteralExpr;
    internal const int _EStringLiteralExpr = 363;
    public static readonly int EStringLiteralExpr = _EStringLiteralExpr;
    internal const int _GeometryType = 364;
    public static readonly int GeometryType = _GeometryType;
    internal const int _GeometryTypeParameters = 365;
    public static readonly int GeometryTypeParameters = _GeometryTypeParameters;
    internal const int _ObjectIdentifierType = 366;
    public static readonly int ObjectIdentifierType = _ObjectIdentifierType;
    internal const int _PseudoTypes = 367;
    public static readonly int PseudoTypes = _PseudoTypes;
    internal const int _SimpleDataType = 368;
    public static readonly int SimpleDataType = _SimpleDataType;
    internal const int _VarbitType = 369;
    public static readonly int VarbitType = _VarbitType;
    /// <summary>
    /// _UpdateRowClause, _UpdateTargetName and _UpdateTargetOnly are the last three ids of the
    /// first range, 370–372.
    /// </summary>
    internal const int _UpdateRowClause = 370;
    public static readonly int UpdateRowClause = _UpdateRowClause;
    internal const int _UpdateTargetName = 371;
    public static readonly int UpdateTargetName = _UpdateTargetName;
    internal const int _UpdateTargetOnly = 372;
    public static readonly int UpdateTargetOnly = _UpdateTargetOnly;
    /// <summary>
    /// The marker refers to _UpdateTargetOnly rather than repeating 372, so it follows that entry
    /// if the entry is renumbered. If a new id is placed after _UpdateTargetOnly in this range, the
    /// marker must be pointed at it; otherwise the new id fails id &lt;= LastCompoundValue. For
    /// example, 372 &lt;= 372 is inside, and _ActionKeyword at 373 is the first value outside. The
    /// marker has no public mirror, so only this assembly can test against it.
    /// </summary>
    internal const int LastCompoundValue = _UpdateTargetOnly;
    /// <summary>
    /// From here through _EStringLiteral the ids form the second range, 373 to 425, which is 53
    /// values. An id x belongs to it when LastCompoundValue &lt; x &amp;&amp; x &lt;=
    /// _LastLeafValue. For example, _Punctuator = 409 gives 372 &lt; 409 and 409 &lt;= 425, so it
    /// is inside.
    /// </summary>
    internal const int _ActionKeyword = 373;
    public static readonly int ActionKeyword = _ActionKeyword;
    internal const int _AfterOrBeforeKeyword = 374;
    public static readonly int AfterOrBeforeKeyword = _AfterOrBeforeKeyword;
    internal const int _AggregateOptionKeyword = 375;
    public static readonly int AggregateOptionKeyword = _AggregateOptionKeyword;
    internal const int _AllSchemaObjectKeyword = 376;
    public static readonly int AllSchemaObjectKeyword = _AllSchemaObjectKeyword;
    internal const int _AllUserKeyword = 377;
    public static readonly int AllUserKeyword = _AllUserKeyword;
    internal const int _AnalyseOrAnalyzeKeyword = 378;
    public static readonly int AnalyseOrAnalyzeKeyword = _AnalyseOrAnalyzeKeyword;
    internal const int _ClassFamilyKeyword = 379;
    public static readonly int ClassFamilyKeyword = _ClassFamilyKeyword;
    internal const int _ClusterOidsKeyword = 380;
    public static readonly int ClusterOidsKeyword = _ClusterOidsKeyword;
    internal const int _CommentOnObjectKeyword = 381;
    public static readonly int CommentOnObjectKeyword = _CommentOnObjectKeyword;
    internal const int _CommentOnObjectOnKeyword = 382;
    public static readonly int CommentOnObjectOnKeyword = _CommentOnObjectOnKeyword;
    internal const int _CommentOnTextKeyword = 383;
    public static readonly int CommentOnTextKeyword = _CommentOnTextKeyword;
    internal const int _ConcurrentlyFinalizeKeyword = 384;
    public static readonly int ConcurrentlyFinalizeKeyword = _ConcurrentlyFinalizeKeyword;
    internal const int _CreateUserKeyword = 385;
    public static readonly int CreateUserKeyword = _CreateUserKeyword;
    internal const int _DataTableKeyword = 386;
    public static readonly int DataTableKeyword = _DataTableKeyword;
    internal const int _DefaultFullNothingKeyword = 387;
    public static readonly int DefaultFullNothingKeyword = _DefaultFullNothingKeyword;
    internal const int _DeferredOrImmediateKeyword = 388;
    public static readonly int DeferredOrImmediateKeyword = _DeferredOrImmediateKeyword;
    internal const int _DeleteOrPreserveKeyword = 389;
    public static readonly int DeleteOrPreserveKeyword = _DeleteOrPreserveKeyword;
    internal const int _ExcludeOperatorProcessor = 390;
    public static readonly int ExcludeOperatorProcessor = _ExcludeOperatorProcessor;
    internal const int _FinalFuncModifyKeyword = 391;
    public static readonly int FinalFuncModifyKeyword = _FinalFuncModifyKeyword;
    internal const int _FirstOrLastKeyword = 392;
    public static readonly int FirstOrLastKeyword = _FirstOrLastKeyword;
    internal const int _GeometryTypeKeyword = 393;
    public static readonly int GeometryTypeKeyword = _GeometryTypeKeyword;
    internal const int _GlobalOrLocalKeyword = 394;
    public static readonly int GlobalOrLocalKeyword = _GlobalOrLocalKeyword;
    internal const int _InOrVariadicKeyword = 395;
    public static readonly int InOrVariadicKeyword = _InOrVariadicKeyword;
    internal const int _IsOrNotKeyword = 396;
    public static readonly int IsOrNotKeyword = _IsOrNotKeyword;
    /// <summary>
    /// _Keyword (397), _Operator (404) and _Punctuator (409) all fall in this second range. Their
    /// values sit between the Keyword-suffixed names, ordered the same way as the rest of the list.
    /// </summary>
    internal const int _Keyword = 397;
    public static readonly int Keyword = _Keyword;
    internal const int _LanguageNameKeyword = 398;
    public static readonly int LanguageNameKeyword = _LanguageNameKeyword;
    internal const int _LikeOperator = 399;
    public static readonly int LikeOperator = _LikeOperator;
    internal const int _LikeOptionKeyword = 400;
    public static readonly int LikeOptionKeyword = _LikeOptionKeyword;
    internal const int _LoggedUnloggedKeyword = 401;
    public static readonly int LoggedUnloggedKeyword = _LoggedUnloggedKeyword;
    internal const int _MaxvalueOrMinvalueKeyword = 402;
    public static readonly int MaxvalueOrMinvalueKeyword = _MaxvalueOrMinvalueKeyword;
    internal const int _ObjectIdentifierTypeKeyword = 403;
    public static readonly int ObjectIdentifierTypeKeyword = _ObjectIdentifierTypeKeyword;
    internal const int _Operator = 404;
    public static readonly int Operator = _Operator;
    internal const int _OwnerToKeyword = 405;
    public static readonly int OwnerToKeyword = _OwnerToKeyword;
    internal const int _ParallelKeyword = 406;
    public static readonly int ParallelKeyword = _ParallelKeyword;
    internal const int _PredicateKeyword = 407;
    public static readonly int PredicateKeyword = _PredicateKeyword;
    internal const int _PseudoTypeKeyword = 408;
    public static readonly int PseudoTypeKeyword = _PseudoTypeKeyword;
    internal const int _Punctuator = 409;
    public static readonly int Punctuator = _Punctuator;
    internal const int _RaiseLevelKeyword = 410;
    public static readonly int RaiseLevelKeyword = _RaiseLevelKeyword;
    internal const int _RangeOrListOrHashKeyword = 411;
    public static readonly int RangeOrListOrHashKeyword = _RangeOrListOrHashKeyword;
    internal const int _ReferenceKeyword = 412;
    public static readonly int ReferenceKeyword = _ReferenceKeyword;
    internal const int _ReplicaAlwaysKeyword = 413;
    public static readonly int ReplicaAlwaysKeyword = _ReplicaAlwaysKeyword;
    internal const int _RoleSpecificationKeyword = 414;
    public static readonly int RoleSpecificationKeyword = _RoleSpecificationKeyword;
    internal const int _RowTypeOrTypeKeyword = 415;
    public static readonly int RowTypeOrTypeKeyword = _RowTypeOrTypeKeyword;
    internal const int _SelectIntoKeyword = 416;
    public static readonly int SelectIntoKeyword = _SelectIntoKeyword;
    internal const int _SetResetKeyword = 417;
    public static readonly int SetResetKeyword = _SetResetKeyword;
    internal const int _SetStorageKeyword = 418;
    public static readonly int SetStorageKeyword = _SetStorageKeyword;
    internal const int _TypeAliasKeyword = 419;
    public static readonly int TypeAliasKeyword = _TypeAliasKeyword;
    internal const int _UserDefinedOperator = 420;
    public static readonly int UserDefinedOperator = _UserDefinedOperator;
    internal const int _CompoundAssignmentOperator = 421;
    public static readonly int CompoundAssignmentOperator = _CompoundAssignmentOperator;
    internal const int _UsingOperatorProcessor = 422;
    public static readonly int UsingOperatorProcessor = _UsingOperatorProcessor;
    /// <summary>
    /// _BitStringLiteral (423), _DollarStringLiteral (424) and _EStringLiteral (425) close the
    /// second range. Their Expr counterparts are 360, 362 and 363, which are in the first range, so
    /// each literal name and its Expr form fall on opposite sides of LastCompoundValue.
    /// </summary>
    internal const int _BitStringLiteral = 423;
    public static readonly int BitStringLiteral = _BitStringLiteral;
    internal const int _DollarStringLiteral = 424;
    public static readonly int DollarStringLiteral = _DollarStringLiteral;
    internal const int _EStringLiteral = 425;
    public static readonly int EStringLiteral = _EStringLiteral;
    /// <summary>
    /// Like LastCompoundValue, this marker names the final entry of its range instead of repeating
    /// 425, and it has no public mirror. An id appended after _EStringLiteral in this range must
    /// become the new target here. If it does not, the new id satisfies x &gt; _LastLeafValue and
    /// is counted in the third range.
    /// </summary>
    internal const int _LastLeafValue = _EStringLiteral;
    /// <summary>
    /// The third range runs from 426 to 438, which is thirteen ids. An id x lies in it when
    /// _LastLeafValue &lt; x &amp;&amp; x &lt;= _LastValue. For example, _SetQuery = 437 gives 425
    /// &lt; 437 and 437 &lt;= 438.
    /// </summary>
    internal const int _AlterViewAlterColumnSetOrDrop = 426;
    public static readonly int AlterViewAlterColumnSetOrDrop = _AlterViewAlterColumnSetOrDrop;
    internal const int _AggregateSignature = 427;
    public static readonly int AggregateSignature = _AggregateSignature;
    /// <summary>
    /// _WithTableOption (428) is a separate id from _WithOptions (170), _WithClause (151),
    /// _WithParameter (155) and _WithViewParameters (177).
    /// </summary>
    internal const int _WithTableOption = 428;
    public static readonly int WithTableOption = _WithTableOption;
    internal const int _IndexParameters = 429;
    public static readonly int IndexParameters = _IndexParameters;
    /// <summary>
    /// _ForValuesOrDefault (430) does not equal _ForValues (164) or _Default (162). A value test
    /// against either of those never matches it.
    /// </summary>
    internal const int _ForValuesOrDefault = 430;
    public static readonly int ForValuesOrDefault = _ForValuesOrDefault;
    internal const int _PartitionBoundySpec = 431;
    public static readonly int PartitionBoundySpec = _PartitionBoundySpec;
    internal const int _BinaryOperatorBase = 432;
    public static readonly int BinaryOperatorBase = _BinaryOperatorBase;
    internal const int _UnaryExpr = 433;
    public static readonly int UnaryExpr = _UnaryExpr;
    /// <summary>
    /// _Compound is 434, which puts it in the third range, past the marker called
    /// LastCompoundValue. Range membership follows the numbers alone, so this id fails id &lt;=
    /// LastCompoundValue.
    /// </summary>
    internal const int _Compound = 434;
    public static readonly int Compound = _Compound;
    internal const int _LanguageName = 435;
    public static readonly int LanguageName = _LanguageName;
    /// <summary>
    /// _LockStrength (436) is apart from the first-range lock names at 204–213 and 290–292.
    /// </summary>
    internal const int _LockStrength = 436;
    public static readonly int LockStrength = _LockStrength;
    internal const int _SetQuery = 437;
    public static readonly int SetQuery = _SetQuery;
    /// <summary>
    /// _WaitOption (438) is the highest id. It differs from _NoWait (296), _SkipLocked (315) and
    /// _AnalyzeSkipLocked (60).
    /// </summary>
    internal const int _WaitOption = 438;
    public static readonly int WaitOption = _WaitOption;
    /// <summary>
    /// _LastValue names _WaitOption, so it is 438. Any array indexed by these ids needs 438 + 1 =
    /// 439 slots. The check id &gt;= 0 &amp;&amp; id &lt;= _LastValue accepts every defined id and
    /// rejects both negatives and 439 or more. When an id is appended after _WaitOption, this
    /// marker must be moved to it, or the new id fails that check and overruns an array sized from
    /// it.
    /// </summary>
    internal const int _LastValue = _WaitOption;
    /// <summary>Justification of the code-analysis suppressions on generated node classes.</summary>
    internal const string AstGeneratorMessage = "Generated AST code.";
}
