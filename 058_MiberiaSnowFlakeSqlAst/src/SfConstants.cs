/*
 * Defines a dense numbering from 0 to 359 for a fixed set of names, published twice: once as
 * internal compile-time constants with a leading underscore and once as public static readonly
 * fields without it, each pair holding the same number. The internal list also carries three
 * boundary markers, LastCompoundValue (316), _LastLeafValue (334) and _LastValue (359). These
 * markers split the numbering into three consecutive blocks of 317, 18 and 25 values. There are no
 * methods and no writable state, so other code can only read these numbers. The rules to keep are
 * that every name has one unique number, both lists agree, and each marker equals the last member
 * of its block.
 */
namespace Miberia.SnowFlake.Sql.Ast;

using global::Zenletia.Common.AST;

using global::Zenletia.JavaScript.AST;


using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;

/// <summary>
/// The attribute keeps coverage tools from counting this class, which holds only field definitions
/// with no branches to cover. Every member is const or static, so callers reach them through
/// SfConstants itself rather than through an instance.
/// </summary>
[ExcludeFromCodeCoverage]
public class SfConstants
{ 
   /// <summary>
   /// The internal list starts at 0 and rises by exactly one per line up to 359 with no gaps, so
   /// any value can index a zero-based table directly. Being const, each value is copied into the
   /// compiled code that uses it and can serve as a switch case label or attribute argument.
   /// Inserting a line anywhere forces every later number, and the markers, to move.
   /// </summary>
   internal const int _AlterColumn = 0;
   internal const int _AlterDatabase = 1;
   internal const int _AlterDynamicTable = 2;
   internal const int _AlterDynamicTableRefresh = 3;
   internal const int _AlterSchema = 4;
   internal const int _AlterSetObjectProperties = 5;
   internal const int _AlterTable = 6;
   internal const int _AlterTask = 7;
   internal const int _RefreshAlterAction = 8;
   internal const int _ResumeAlterAction = 9;
   internal const int _AfterClause = 10;
   internal const int _ArgumentsClause = 11;
   internal const int _CommentClause = 12;
   internal const int _ConfigClause = 13;
   internal const int _FileFormat = 14;
   internal const int _FileFormatClause = 15;
   internal const int _FileFormatName = 16;
   internal const int _RetryLastClause = 17;
   internal const int _StageFileFormatOption = 18;
   internal const int _StageQueryOptions = 19;
   internal const int _WhenClause = 20;
   /// <summary>
   /// _CreateDcmProject takes 21, and the Dcm-prefixed names follow it contiguously from _DcmAfter
   /// (22) to _DcmWord (54). That gives 33 Dcm names, while _DcmClause (337) and _DcmSignature
   /// (338) sit in the last block instead.
   /// </summary>
   internal const int _CreateDcmProject = 21;
   internal const int _DcmAfter = 22;
   internal const int _DcmAllowedValues = 23;
   internal const int _DcmAsCopy = 24;
   internal const int _DcmAsQuery = 25;
   internal const int _DcmAsRoutine = 26;
   internal const int _DcmAssignment = 27;
   internal const int _DcmDefine = 28;
   internal const int _DcmFrom = 29;
   internal const int _DcmFromClause = 30;
   internal const int _DcmIfAction = 31;
   internal const int _DcmLanguage = 32;
   internal const int _DcmMetricParameters = 33;
   internal const int _DcmOnTable = 34;
   internal const int _DcmParameters = 35;
   internal const int _DcmRawBlock = 36;
   internal const int _DcmReturns = 37;
   internal const int _DcmSelect = 38;
   internal const int _DcmSelectList = 39;
   internal const int _DcmSemanticDimension = 40;
   internal const int _DcmSemanticDimensions = 41;
   internal const int _DcmSemanticMetric = 42;
   internal const int _DcmSemanticMetrics = 43;
   internal const int _DcmSemanticRelationship = 44;
   internal const int _DcmSemanticRelationships = 45;
   internal const int _DcmSemanticTable = 46;
   internal const int _DcmSemanticTables = 47;
   internal const int _DcmTableColumn = 48;
   internal const int _DcmTableColumns = 49;
   internal const int _DcmTaskDefaults = 50;
   internal const int _DcmViewColumn = 51;
   internal const int _DcmViewColumns = 52;
   internal const int _DcmWhere = 53;
   internal const int _DcmWord = 54;
   /// <summary>
   /// Position in the list, not the name, decides the number. These three unprefixed names at
   /// 55..57 fall between the Dcm run and the grant, tag and configuration names at 58..64.
   /// </summary>
   internal const int _GrantOwnership = 55;
   internal const int _SetMultipleVariables = 56;
   internal const int _SetSingleVariable = 57;
   internal const int _CopyGrants = 58;
   internal const int _CopyTags = 59;
   /// <summary>
   /// The configuration-value names at 60..62 and _SimpleDdlConfigurationElement at 63 are separate
   /// from _DdlConfigurationKeyword (319) and _DdlConfigurationValue (340), which belong to the
   /// later blocks. Similar names therefore do not imply neighbouring numbers.
   /// </summary>
   internal const int _DdlIdentConfigurationValue = 60;
   internal const int _DdlIdentSequenceConfigurationValue = 61;
   internal const int _DdlLiteralConfigurationValue = 62;
   internal const int _SimpleDdlConfigurationElement = 63;
   internal const int _WithProvision = 64;
   internal const int _CreateStandardDatabase = 65;
   internal const int _CreateSchema = 66;
   internal const int _DataRetentionTime = 67;
   internal const int _DropSchema = 68;
   /// <summary>
   /// _TimestampTZ (69) through _TextType (77) form a run of nine type-named values. _DataTypeSize
   /// is 214 and _DataType is 341, so the range 69..77 does not include every type-related entry.
   /// </summary>
   internal const int _TimestampTZ = 69;
   internal const int _DoubleType = 70;
   internal const int _NumberType = 71;
   internal const int _ArrayType = 72;
   internal const int _ObjectType = 73;
   internal const int _TableDataType = 74;
   internal const int _BinaryType = 75;
   internal const int _StringType = 76;
   internal const int _TextType = 77;
   /// <summary>
   /// _DefineDatabase (78) to _DefineViewStart (87) are ten consecutive Define-prefixed values.
   /// Some carry a Start suffix and some do not, and each must be referred to exactly as written.
   /// </summary>
   internal const int _DefineDatabase = 78;
   internal const int _DefineDynamicTable = 79;
   internal const int _DefineFunctionStart = 80;
   internal const int _DefineProcedureStart = 81;
   internal const int _DefineSchema = 82;
   internal const int _DefineSequence = 83;
   internal const int _DefineStage = 84;
   internal const int _DefineStream = 85;
   internal const int _DefineTableStart = 86;
   internal const int _DefineViewStart = 87;
   internal const int _CreateDynamicTable = 88;
   internal const int _DownstreamConfigurationValue = 89;
   internal const int _RefreshModeConfigurationValue = 90;
   internal const int _CreateFileFormat = 91;
   /// <summary>
   /// _AggregateOption (92) to _StrictOption (111) are twenty consecutive values. Inside this run,
   /// _ScopedTemporary (108) is followed by _ProcedureScopedType (109) and _SessionScopedType
   /// (110), whereas _ScopeType lies far away at 342.
   /// </summary>
   internal const int _AggregateOption = 92;
   internal const int _Call = 93;
   internal const int _CalledOnNullInput = 94;
   internal const int _CreateFunction = 95;
   internal const int _CreateProcedure = 96;
   internal const int _DataMetricOption = 97;
   internal const int _ExecuteAsClause = 98;
   internal const int _ExternalOption = 99;
   internal const int _InlineOption = 100;
   internal const int _Memoizable = 101;
   internal const int _MemoizableOption = 102;
   internal const int _NotNull = 103;
   internal const int _NullInput = 104;
   internal const int _RestrictedCaller = 105;
   internal const int _ReturnsNullOnNullInput = 106;
   internal const int _RoutineBody = 107;
   internal const int _ScopedTemporary = 108;
   internal const int _ProcedureScopedType = 109;
   internal const int _SessionScopedType = 110;
   internal const int _StrictOption = 111;
   internal const int _CreateStorageIntegration = 112;
   /// <summary>
   /// _CreateMaskingPolicy (113) and _MaskingPolicyBody (114) are adjacent, but
   /// _ColumnWithMaskingPolicy is 116 and _SetMaskingPolicy is 166. Names sharing a word are spread
   /// over the first block rather than grouped.
   /// </summary>
   internal const int _CreateMaskingPolicy = 113;
   internal const int _MaskingPolicyBody = 114;
   internal const int _NameDataType = 115;
   internal const int _ColumnWithMaskingPolicy = 116;
   internal const int _ColumnWithProjectionPolicy = 117;
   internal const int _ColumnWithTokenizationPolicy = 118;
   /// <summary>
   /// The column-policy, contact and With-policy names fill 116..126 as one contiguous stretch of
   /// eleven values.
   /// </summary>
   internal const int _ContactPurposePair = 119;
   internal const int _PrivacyPolicyEntityKey = 120;
   internal const int _WithAggregationPolicy = 121;
   internal const int _WithContactClause = 122;
   internal const int _WithJoinPolicy = 123;
   internal const int _WithPrivacyDomain = 124;
   internal const int _WithPrivacyPolicy = 125;
   internal const int _WithStorageLifecyclePolicy = 126;
   /// <summary>
   /// The session names take 127..130, four consecutive values. The combined
   /// _AlterSessionSetOrUnset is numbered separately at 343 in the last block.
   /// </summary>
   internal const int _AlterSession = 127;
   internal const int _AlterSessionSet = 128;
   internal const int _AlterSessionSetParameter = 129;
   internal const int _AlterSessionUnset = 130;
   internal const int _CreateTag = 131;
   internal const int _DefaultNotNull = 132;
   internal const int _CreateStage = 133;
   internal const int _NameExprStageOption = 134;
   /// <summary>
   /// _Force, _OrAlter, _Secure and _TemporaryType take 135..138. _TemporaryType (138) and
   /// _ScopedTemporary (108) are distinct numbers despite the shared word.
   /// </summary>
   internal const int _Force = 135;
   internal const int _OrAlter = 136;
   internal const int _Secure = 137;
   internal const int _TemporaryType = 138;
   /// <summary>
   /// The stream names take 139..141, while _DefineStream is 85 and _CreateStreamSource is 344. A
   /// test for stream-related values cannot rely on a single range.
   /// </summary>
   internal const int _CreateStream = 139;
   internal const int _CreateStreamSourceStage = 140;
   internal const int _CreateStreamSourceTable = 141;
   /// <summary>
   /// The sequence names take 142..144, separate from _DefineSequence at 83 and
   /// _DefaultSequenceColumnOption at 259.
   /// </summary>
   internal const int _CreateSequence = 142;
   internal const int _SequenceGeneratorIncrementByOption = 143;
   internal const int _SequenceGeneratorStartWithOption = 144;
   /// <summary>
   /// _ClusterBy (145) through _WithPriorNames (171) is a run of twenty-seven table- and
   /// column-related names. Their broader relatives _AlterTableAction (345), _ColumnAction (346)
   /// and _ConstraintAction (347) sit in the last block.
   /// </summary>
   internal const int _ClusterBy = 145;
   internal const int _AddColumnDefinition = 146;
   internal const int _AddOutOfLineConstraint = 147;
   internal const int _AlterColumnDefinition = 148;
   internal const int _AlterColumnDefinitionElement = 149;
   internal const int _AlterTableDropColumn = 150;
   internal const int _AlterTableRename = 151;
   internal const int _AlterTableStatement = 152;
   internal const int _AlterTableSwapAction = 153;
   internal const int _AtBeforeTimeTravel = 154;
   internal const int _AutoincrementColumnOption = 155;
   internal const int _CloneTableSource = 156;
   internal const int _CollateClause = 157;
   internal const int _ColumnDefinitionAsValue = 158;
   internal const int _CreateTableLikeClause = 159;
   internal const int _DescribeTable = 160;
   internal const int _EnableDisableConstraintOption = 161;
   internal const int _HybridTableType = 162;
   internal const int _IdentityColumnOption = 163;
   internal const int _ReadOnlyTableType = 164;
   internal const int _SearchOptimizationClause = 165;
   internal const int _SetMaskingPolicy = 166;
   internal const int _TableContentsSourceOption = 167;
   internal const int _TimeTravelOption = 168;
   internal const int _TransientTableScope = 169;
   internal const int _VolatileTableScope = 170;
   internal const int _WithPriorNames = 171;
   /// <summary>
   /// _ColumnNameComment (172) through _WithTagOption (181) are ten values, mostly view-prefixed.
   /// _ViewQuerySyntax is 239 and _InlineViewConstraint is 348, outside this run.
   /// </summary>
   internal const int _ColumnNameComment = 172;
   internal const int _InlineViewUniqueConstraint = 173;
   internal const int _InlineViewPrimaryKeyConstraint = 174;
   internal const int _InlineViewReferencesConstraint = 175;
   internal const int _OutOfLineViewConstraint = 176;
   internal const int _ViewClusterBy = 177;
   internal const int _ViewColumnSpecification = 178;
   internal const int _ViewConstraintProperties = 179;
   internal const int _ViewCopyGrants = 180;
   internal const int _WithTagOption = 181;
   /// <summary>
   /// _CreateTask takes 182 on its own, while _AlterTask is 7 and _ExecuteTaskStatement is 276.
   /// </summary>
   internal const int _CreateTask = 182;
   /// <summary>
   /// The CopyInto names occupy 183..190 with _NameExprValue at 189 between them, so the run is not
   /// purely CopyInto-prefixed. _CopyIntoSourceElement is 349 in the last block.
   /// </summary>
   internal const int _CopyInto = 183;
   internal const int _CopyIntoColNames = 184;
   internal const int _CopyIntoFromClause = 185;
   internal const int _CopyIntoFromLiteral = 186;
   internal const int _CopyIntoOnError = 187;
   internal const int _CopyIntoPartitionBy = 188;
   internal const int _NameExprValue = 189;
   internal const int _CopyIntoStagePath = 190;
   /// <summary>
   /// _ConditionalMultiTableInsertValues (191) through _UnconditionalMultiTableInsertValues (203)
   /// are thirteen values. _MultiTableInsertValues, which names both insert-value kinds, is 350.
   /// </summary>
   internal const int _ConditionalMultiTableInsertValues = 191;
   internal const int _CopyFilesInto = 192;
   internal const int _Delete = 193;
   internal const int _GetPathSegment = 194;
   internal const int _InsertMultiTableStatementBody = 195;
   internal const int _InsertStatementStart = 196;
   internal const int _InsertValuesConstructor = 197;
   internal const int _MergeUsing = 198;
   internal const int _MultiTableInsert = 199;
   internal const int _RemoveStage = 200;
   internal const int _StageTableFactor = 201;
   internal const int _TruncateTableStatement = 202;
   internal const int _UnconditionalMultiTableInsertValues = 203;
   /// <summary>
   /// _CliVariableNameExpr (204) to _ValueExpressionInterval (213) are ten expression and literal
   /// names. _DollarQuotedStringExpr (206) and _MultiLineLiteralExpr (208) are separate from
   /// _DollarQuotedString (320) and _MultiLineLiteral (325) in the second block.
   /// </summary>
   internal const int _CliVariableNameExpr = 204;
   internal const int _DecfloatLiteral = 205;
   internal const int _DollarQuotedStringExpr = 206;
   internal const int _LambdaExpression = 207;
   internal const int _MultiLineLiteralExpr = 208;
   internal const int _PeriodLiteral = 209;
   internal const int _SelectAsterisk = 210;
   internal const int _SemiStructuredAccessExpression = 211;
   internal const int _SpreadExpression = 212;
   internal const int _ValueExpressionInterval = 213;
   /// <summary>
   /// _DataTypeSize (214) through _Trim (220) cover seven values, with _Ltrim, _Rtrim and _Trim
   /// split by the three Sample names at 217..219.
   /// </summary>
   internal const int _DataTypeSize = 214;
   internal const int _Ltrim = 215;
   internal const int _Rtrim = 216;
   internal const int _SampleClause = 217;
   internal const int _SampleSeed = 218;
   internal const int _SampleSequence = 219;
   internal const int _Trim = 220;
   /// <summary>
   /// The nested procedure names take 221..223 and the pivot names 224..227. _Unpivot is numbered
   /// apart at 310.
   /// </summary>
   internal const int _NestedProcedureBody = 221;
   internal const int _NestedProcedureDefinition = 222;
   internal const int _NestedProcedureHeading = 223;
   internal const int _PivotAnyOrderBy = 224;
   internal const int _PivotDefaultOnNull = 225;
   internal const int _PivotInItem = 226;
   internal const int _PivotOperation = 227;
   internal const int _CharacterSubstringFunctionExpr = 228;
   internal const int _CommaLengthExpr = 229;
   internal const int _TryCastFunction = 230;
   /// <summary>
   /// _EmptyQuery (231) to _ViewQuerySyntax (239) are nine query-related values. _Fetch (232) and
   /// _Limit (233) relate by name to _FetchLimit at 352, and _Query itself is 300.
   /// </summary>
   internal const int _EmptyQuery = 231;
   internal const int _Fetch = 232;
   internal const int _Limit = 233;
   internal const int _NestedQuerySyntax = 234;
   internal const int _Offset = 235;
   internal const int _QuerySyntax = 236;
   internal const int _SelectBody = 237;
   internal const int _Top = 238;
   internal const int _ViewQuerySyntax = 239;
   internal const int _WithManagedAccess = 240;
   /// <summary>
   /// From _ScriptingBlock (241) to _While (316), paired names stay next to each other rather than
   /// in strict alphabetical order. For example, _Caller and _Owner take 246 and 247, and _Global
   /// and _Local take 285 and 286.
   /// </summary>
   internal const int _ScriptingBlock = 241;
   internal const int _AssignStat = 242;
   internal const int _AsStringBody = 243;
   internal const int _AtName = 244;
   internal const int _Begin = 245;
   /// <summary>
   /// _Caller (246) and _Owner (247) correspond by name to _CallerOrOwner (354) in the last block.
   /// </summary>
   internal const int _Caller = 246;
   internal const int _Owner = 247;
   internal const int _CloneStatement = 248;
   internal const int _ColonAssign = 249;
   internal const int _CommentOn = 250;
   internal const int _CommentOnDynamicTable = 251;
   /// <summary>
   /// _Commit is 252, while _BaseTransaction is 353 in the last block.
   /// </summary>
   internal const int _Commit = 252;
   internal const int _CompoundStat = 253;
   internal const int _ComputedColumnDefinition = 254;
   internal const int _CreateIcebergTableStart = 255;
   internal const int _CursorDeclaration = 256;
   internal const int _DefaultDDLCollation = 257;
   internal const int _DefaultMode = 258;
   internal const int _DefaultSequenceColumnOption = 259;
   internal const int _DollarCharacterExpression = 260;
   internal const int _DoubleDollarSignBody = 261;
   internal const int _DropFunction = 262;
   internal const int _DropProcedure = 263;
   internal const int _DummyColumnDefinition = 264;
   internal const int _ElseIf = 265;
   internal const int _ElseIntoStatement = 266;
   internal const int _ErrorStateCondition = 267;
   internal const int _ErrorTableName = 268;
   internal const int _ExceptionData = 269;
   internal const int _ExceptionDeclaration = 270;
   internal const int _ExceptionHandler = 271;
   internal const int _ExceptionOther = 272;
   internal const int _ExecuteDbtProjectStat = 273;
   internal const int _ExecuteDollarSignBody = 274;
   internal const int _ExecuteImmediateFromBody = 275;
   internal const int _ExecuteTaskStatement = 276;
   internal const int _ExprOuterJoin = 277;
   internal const int _File = 278;
   internal const int _FileLiteral = 279;
   internal const int _FileUri = 280;
   internal const int _ForCursorBody = 281;
   internal const int _ForRangeBody = 282;
   internal const int _ForWithDeclarationStat = 283;
   /// <summary>
   /// _Get is 284, _NameExprGetOption is 292 and _GetOption is 355. The matching put names follow
   /// the same spread: _Put 299, _NameExprPutOption 293 and _PutOption 357.
   /// </summary>
   internal const int _Get = 284;
   /// <summary>
   /// _Global (285) and _Local (286) correspond by name to _GlobalOrLocal at 356.
   /// </summary>
   internal const int _Global = 285;
   internal const int _Local = 286;
   internal const int _IdentifierName = 287;
   internal const int _IfStatement = 288;
   internal const int _InlineDeclaration = 289;
   internal const int _List = 290;
   internal const int _MaxDataExtensionTime = 291;
   internal const int _NameExprGetOption = 292;
   internal const int _NameExprPutOption = 293;
   internal const int _ObjectConstruct = 294;
   internal const int _ObjectConstructEntry = 295;
   internal const int _ParameterDeclaration = 296;
   internal const int _PipeStatement = 297;
   internal const int _ProcedureJsBody = 298;
   internal const int _Put = 299;
   internal const int _Query = 300;
   internal const int _Raise = 301;
   internal const int _ResultsetDeclaration = 302;
   internal const int _RowAccessPolicy = 303;
   internal const int _ShowPrimaryKeysStatement = 304;
   internal const int _ShowStatement = 305;
   internal const int _SpecificLanguague = 306;
   /// <summary>
   /// _Stat is 307, distinct from _AssignStat (242), _CompoundStat (253) and
   /// _ForWithDeclarationStat (283).
   /// </summary>
   internal const int _Stat = 307;
   internal const int _SystemFunctionCall = 308;
   internal const int _TableScope = 309;
   internal const int _Unpivot = 310;
   internal const int _UseStatement = 311;
   internal const int _Using = 312;
   internal const int _UsingTemplateTableSource = 313;
   /// <summary>
   /// _VariableDeclarationSpecification is 314, while _VariableDeclarationMode is 359, the highest
   /// value in the class.
   /// </summary>
   internal const int _VariableDeclarationSpecification = 314;
   internal const int _WhenIntoStatement = 315;
   /// <summary>
   /// _While is the last member of the first block and holds 316, the same number as the marker on
   /// the next line.
   /// </summary>
   internal const int _While = 316;
   /// <summary>
   /// This marker is an inclusive upper bound: a value k lies in the first block when 0 &lt;= k
   /// &lt;= 316, so _While (316) does and _AtBeforeKeyword (317) does not. Because it shares 316
   /// with _While, the two cannot both be case labels in one switch. A new entry in the first block
   /// must raise this marker. Unlike the other two markers, it has no leading underscore.
   /// </summary>
   internal const int LastCompoundValue = 316;
   /// <summary>
   /// _AtBeforeKeyword starts the second block of 18 values, 317..334. Most of its names end in
   /// Keyword, and the rest include _DollarQuotedString, _MultiLineLiteral, _Operator,
   /// _ProcedureBodyString and _Punctuator.
   /// </summary>
   internal const int _AtBeforeKeyword = 317;
   internal const int _CascadeRestrictKeyword = 318;
   internal const int _DdlConfigurationKeyword = 319;
   internal const int _DollarQuotedString = 320;
   internal const int _FileTypeKeyword = 321;
   internal const int _FirstAllKeyword = 322;
   internal const int _Keyword = 323;
   internal const int _LanguagueNameKeyword = 324;
   internal const int _MultiLineLiteral = 325;
   internal const int _ObjectConstructKeyword = 326;
   internal const int _Operator = 327;
   internal const int _ProcedureBodyString = 328;
   internal const int _Punctuator = 329;
   internal const int _RefreshModeTypeKeyword = 330;
   internal const int _SystemFunctionNameKeyword = 331;
   internal const int _TimestampOffsetStatementKeyword = 332;
   internal const int _ShowObjectKindKeyword = 333;
   internal const int _StorageKindKeyword = 334;
   /// <summary>
   /// _LastLeafValue equals _StorageKindKeyword (334), so the second block is LastCompoundValue
   /// &lt; k &lt;= _LastLeafValue, that is 317..334. Adding a name at the end of this block means
   /// raising this marker and shifting every value from 335 upward.
   /// </summary>
   internal const int _LastLeafValue = 334;
   /// <summary>
   /// _AlterStatement (335) opens the third block of 25 values, 335..359. Several names here join
   /// earlier entries, for example _CallerOrOwner (354) beside _Caller (246) and _Owner (247), and
   /// _FetchLimit (352) beside _Fetch (232) and _Limit (233).
   /// </summary>
   internal const int _AlterStatement = 335;
   internal const int _StageQueryOption = 336;
   internal const int _DcmClause = 337;
   internal const int _DcmSignature = 338;
   internal const int _Set = 339;
   internal const int _DdlConfigurationValue = 340;
   internal const int _DataType = 341;
   internal const int _ScopeType = 342;
   internal const int _AlterSessionSetOrUnset = 343;
   internal const int _CreateStreamSource = 344;
   internal const int _AlterTableAction = 345;
   internal const int _ColumnAction = 346;
   internal const int _ConstraintAction = 347;
   internal const int _InlineViewConstraint = 348;
   internal const int _CopyIntoSourceElement = 349;
   internal const int _MultiTableInsertValues = 350;
   /// <summary>
   /// _Compound is 351. It is a different number from LastCompoundValue (316) and from
   /// _CompoundStat (253).
   /// </summary>
   internal const int _Compound = 351;
   internal const int _FetchLimit = 352;
   internal const int _BaseTransaction = 353;
   internal const int _CallerOrOwner = 354;
   internal const int _GetOption = 355;
   internal const int _GlobalOrLocal = 356;
   internal const int _PutOption = 357;
   internal const int _Sentence = 358;
   internal const int _VariableDeclarationMode = 359;
   /// <summary>
   /// _LastValue equals _VariableDeclarationMode (359), the highest number in the class. A table
   /// with one slot per value, indexed from 0, therefore needs _LastValue + 1 = 360 slots. Any name
   /// added after 359 must raise this marker.
   /// </summary>
   internal const int _LastValue = 359;

	/// <summary>
	/// The public list repeats each non-marker name without the underscore and with the same
	/// number, for example AlterColumn = 0 and VariableDeclarationMode = 359. As static readonly
	/// fields they are set when the type initializes, so other assemblies read the current value at
	/// run time instead of a compiled-in copy. In exchange, they cannot serve as case labels. Any
	/// renumbering must change both a field here and its underscored twin.
	/// </summary>
	public static readonly int AlterColumn = 0;
	public static readonly int AlterDatabase = 1;
	public static readonly int AlterDynamicTable = 2;
	public static readonly int AlterDynamicTableRefresh = 3;
	public static readonly int AlterSchema = 4;
	public static readonly int AlterSetObjectProperties = 5;
	public static readonly int AlterTable = 6;
	public static readonly int AlterTask = 7;
	public static readonly int RefreshAlterAction = 8;
	public static readonly int ResumeAlterAction = 9;
	public static readonly int AfterClause = 10;
	public static readonly int ArgumentsClause = 11;
	public static readonly int CommentClause = 12;
	public static readonly int ConfigClause = 13;
	public static readonly int FileFormat = 14;
	public static readonly int FileFormatClause = 15;
	public static readonly int FileFormatName = 16;
	public static readonly int RetryLastClause = 17;
	public static readonly int StageFileFormatOption = 18;
	public static readonly int StageQueryOptions = 19;
	public static readonly int WhenClause = 20;
	/// <summary>
	/// CreateDcmProject (21) through DcmWord (54) hold the same numbers as their internal
	/// counterparts, so the Dcm run spans 22..54 in both lists.
	/// </summary>
	public static readonly int CreateDcmProject = 21;
	public static readonly int DcmAfter = 22;
	public static readonly int DcmAllowedValues = 23;
	public static readonly int DcmAsCopy = 24;
	public static readonly int DcmAsQuery = 25;
	public static readonly int DcmAsRoutine = 26;
	public static readonly int DcmAssignment = 27;
	public static readonly int DcmDefine = 28;
	public static readonly int DcmFrom = 29;
	public static readonly int DcmFromClause = 30;
	public static readonly int DcmIfAction = 31;
	public static readonly int DcmLanguage = 32;
	public static readonly int DcmMetricParameters = 33;
	public static readonly int DcmOnTable = 34;
	public static readonly int DcmParameters = 35;
	public static readonly int DcmRawBlock = 36;
	public static readonly int DcmReturns = 37;
	public static readonly int DcmSelect = 38;
	public static readonly int DcmSelectList = 39;
	public static readonly int DcmSemanticDimension = 40;
	public static readonly int DcmSemanticDimensions = 41;
	public static readonly int DcmSemanticMetric = 42;
	public static readonly int DcmSemanticMetrics = 43;
	public static readonly int DcmSemanticRelationship = 44;
	public static readonly int DcmSemanticRelationships = 45;
	public static readonly int DcmSemanticTable = 46;
	public static readonly int DcmSemanticTables = 47;
	public static readonly int DcmTableColumn = 48;
	public static readonly int DcmTableColumns = 49;
	public static readonly int DcmTaskDefaults = 50;
	public static readonly int DcmViewColumn = 51;
	public static readonly int DcmViewColumns = 52;
	public static readonly int DcmWhere = 53;
	public static readonly int DcmWord = 54;
	public static readonly int GrantOwnership = 55;
	public static readonly int SetMultipleVariables = 56;
	public static readonly int SetSingleVariable = 57;
	public static readonly int CopyGrants = 58;
	public static readonly int CopyTags = 59;
	public static readonly int DdlIdentConfigurationValue = 60;
	public static readonly int DdlIdentSequenceConfigurationValue = 61;
	public static readonly int DdlLiteralConfigurationValue = 62;
	public static readonly int SimpleDdlConfigurationElement = 63;
	public static readonly int WithProvision = 64;
	public static readonly int CreateStandardDatabase = 65;
	public static readonly int CreateSchema = 66;
	public static readonly int DataRetentionTime = 67;
	public static readonly int DropSchema = 68;
	/// <summary>
	/// TimestampTZ through TextType mirror the internal run 69..77 value for value.
	/// </summary>
	public static readonly int TimestampTZ = 69;
	public static readonly int DoubleType = 70;
	public static readonly int NumberType = 71;
	public static readonly int ArrayType = 72;
	public static readonly int ObjectType = 73;
	public static readonly int TableDataType = 74;
	public static readonly int BinaryType = 75;
	public static readonly int StringType = 76;
	public static readonly int TextType = 77;
	public static readonly int DefineDatabase = 78;
	public static readonly int DefineDynamicTable = 79;
	public static readonly int DefineFunctionStart = 80;
	public static readonly int DefineProcedureStart = 81;
	public static readonly int DefineSchema = 82;
	public static readonly int DefineSequence = 83;
	public static readonly int DefineStage = 84;
	public static readonly int DefineStream = 85;
	public static readonly int DefineTableStart = 86;
	public static readonly int DefineViewStart = 87;
	public static readonly int CreateDynamicTable = 88;
	public static readonly int DownstreamConfigurationValue = 89;
	public static readonly int RefreshModeConfigurationValue = 90;
	public static readonly int CreateFileFormat = 91;
	public static readonly int AggregateOption = 92;
	public static readonly int Call = 93;
	public static readonly int CalledOnNullInput = 94;
	public static readonly int CreateFunction = 95;
	public static readonly int CreateProcedure = 96;
	public static readonly int DataMetricOption = 97;
	public static readonly int ExecuteAsClause = 98;
	public static readonly int ExternalOption = 99;
	public static readonly int InlineOption = 100;
	public static readonly int Memoizable = 101;
	public static readonly int MemoizableOption = 102;
	public static readonly int NotNull = 103;
	public static readonly int NullInput = 104;
	public static readonly int RestrictedCaller = 105;
	public static readonly int ReturnsNullOnNullInput = 106;
	public static readonly int RoutineBody = 107;
	public static readonly int ScopedTemporary = 108;
	public static readonly int ProcedureScopedType = 109;
	public static readonly int SessionScopedType = 110;
	public static readonly int StrictOption = 111;
	public static readonly int CreateStorageIntegration = 112;
	public static readonly int CreateMaskingPolicy = 113;
	public static readonly int MaskingPolicyBody = 114;
	public static readonly int NameDataType = 115;
	public static readonly int ColumnWithMaskingPolicy = 116;
	public static readonly int ColumnWithProjectionPolicy = 117;
	public static readonly int ColumnWithTokenizationPolicy = 118;
	public static readonly int ContactPurposePair = 119;
	public static readonly int PrivacyPolicyEntityKey = 120;
	public static readonly int WithAggregationPolicy = 121;
	public static readonly int WithContactClause = 122;
	public static readonly int WithJoinPolicy = 123;
	public static readonly int WithPrivacyDomain = 124;
	public static readonly int WithPrivacyPolicy = 125;
	public static readonly int WithStorageLifecyclePolicy = 126;
	/// <summary>
	/// AlterSession through AlterSessionUnset mirror 127..130. The combined AlterSessionSetOrUnset
	/// appears further down at 343.
	/// </summary>
	public static readonly int AlterSession = 127;
	public static readonly int AlterSessionSet = 128;
	public static readonly int AlterSessionSetParameter = 129;
	public static readonly int AlterSessionUnset = 130;
	public static readonly int CreateTag = 131;
	public static readonly int DefaultNotNull = 132;
	public static readonly int CreateStage = 133;
	public static readonly int NameExprStageOption = 134;
	public static readonly int Force = 135;
	public static readonly int OrAlter = 136;
	public static readonly int Secure = 137;
	public static readonly int TemporaryType = 138;
	public static readonly int CreateStream = 139;
	public static readonly int CreateStreamSourceStage = 140;
	public static readonly int CreateStreamSourceTable = 141;
	public static readonly int CreateSequence = 142;
	public static readonly int SequenceGeneratorIncrementByOption = 143;
	public static readonly int SequenceGeneratorStartWithOption = 144;
	public static readonly int ClusterBy = 145;
	public static readonly int AddColumnDefinition = 146;
	public static readonly int AddOutOfLineConstraint = 147;
	public static readonly int AlterColumnDefinition = 148;
	public static readonly int AlterColumnDefinitionElement = 149;
	public static readonly int AlterTableDropColumn = 150;
	public static readonly int AlterTableRename = 151;
	public static readonly int AlterTableStatement = 152;
	public static readonly int AlterTableSwapAction = 153;
	public static readonly int AtBeforeTimeTravel = 154;
	public static readonly int AutoincrementColumnOption = 155;
	public static readonly int CloneTableSource = 156;
	public static readonly int CollateClause = 157;
	public static readonly int ColumnDefinitionAsValue = 158;
	public static readonly int CreateTableLikeClause = 159;
	public static readonly int DescribeTable = 160;
	public static readonly int EnableDisableConstraintOption = 161;
	public static readonly int HybridTableType = 162;
	public static readonly int IdentityColumnOption = 163;
	public static readonly int ReadOnlyTableType = 164;
	public static readonly int SearchOptimizationClause = 165;
	public static readonly int SetMaskingPolicy = 166;
	public static readonly int TableContentsSourceOption = 167;
	public static readonly int TimeTravelOption = 168;
	public static readonly int TransientTableScope = 169;
	public static readonly int VolatileTableScope = 170;
	public static readonly int WithPriorNames = 171;
	public static readonly int ColumnNameComment = 172;
	public static readonly int InlineViewUniqueConstraint = 173;
	public static readonly int InlineViewPrimaryKeyConstraint = 174;
	public static readonly int InlineViewReferencesConstraint = 175;
	public static readonly int OutOfLineViewConstraint = 176;
	public static readonly int ViewClusterBy = 177;
	public static readonly int ViewColumnSpecification = 178;
	public static readonly int ViewConstraintProperties = 179;
	public static readonly int ViewCopyGrants = 180;
	public static readonly int WithTagOption = 181;
	public static readonly int CreateTask = 182;
	/// <summary>
	/// CopyInto through CopyIntoStagePath mirror 183..190, including NameExprValue at 189 in the
	/// middle of the run.
	/// </summary>
	public static readonly int CopyInto = 183;
	public static readonly int CopyIntoColNames = 184;
	public static readonly int CopyIntoFromClause = 185;
	public static readonly int CopyIntoFromLiteral = 186;
	public static readonly int CopyIntoOnError = 187;
	public static readonly int CopyIntoPartitionBy = 188;
	public static readonly int NameExprValue = 189;
	public static readonly int CopyIntoStagePath = 190;
	public static readonly int ConditionalMultiTableInsertValues = 191;
	public static readonly int CopyFilesInto = 192;
	public static readonly int Delete = 193;
	public static readonly int GetPathSegment = 194;
	public static readonly int InsertMultiTableStatementBody = 195;
	public static readonly int InsertStatementStart = 196;
	public static readonly int InsertValuesConstructor = 197;
	public static readonly int MergeUsing = 198;
	public static readonly int MultiTableInsert = 199;
	public static readonly int RemoveStage = 200;
	public static readonly int StageTableFactor = 201;
	public static readonly int TruncateTableStatement = 202;
	public static readonly int UnconditionalMultiTableInsertValues = 203;
	public static readonly int CliVariableNameExpr = 204;
	public static readonly int DecfloatLiteral = 205;
	public static readonly int DollarQuotedStringExpr = 206;
	public static readonly int LambdaExpression = 207;
	public static readonly int MultiLineLiteralExpr = 208;
	public static readonly int PeriodLiteral = 209;
	public static readonly int SelectAsterisk = 210;
	public static readonly int SemiStructuredAccessExpression = 211;
	public static readonly int SpreadExpression = 212;
	public static readonly int ValueExpressionInterval = 213;
	public static readonly int DataTypeSize = 214;
	public static readonly int Ltrim = 215;
	public static readonly int Rtrim = 216;
	public static readonly int SampleClause = 217;
	public static readonly int SampleSeed = 218;
	public static readonly int SampleSequence = 219;
	public static readonly int Trim = 220;
	public static readonly int NestedProcedureBody = 221;
	public static readonly int NestedProcedureDefinition = 222;
	public static readonly int NestedProcedureHeading = 223;
	public static readonly int PivotAnyOrderBy = 224;
	public static readonly int PivotDefaultOnNull = 225;
	public static readonly int PivotInItem = 226;
	public static readonly int PivotOperation = 227;
	public static readonly int CharacterSubstringFunctionExpr = 228;
	public static readonly int CommaLengthExpr = 229;
	public static readonly int TryCastFunction = 230;
	public static readonly int EmptyQuery = 231;
	public static readonly int Fetch = 232;
	public static readonly int Limit = 233;
	public static readonly int NestedQuerySyntax = 234;
	public static readonly int Offset = 235;
	public static readonly int QuerySyntax = 236;
	public static readonly int SelectBody = 237;
	public static readonly int Top = 238;
	public static readonly int ViewQuerySyntax = 239;
	public static readonly int WithManagedAccess = 240;
	/// <summary>
	/// ScriptingBlock (241) begins the part of the first block whose paired names, such as
	/// Caller/Owner and Global/Local, sit side by side as they do internally.
	/// </summary>
	public static readonly int ScriptingBlock = 241;
	public static readonly int AssignStat = 242;
	public static readonly int AsStringBody = 243;
	public static readonly int AtName = 244;
	public static readonly int Begin = 245;
	public static readonly int Caller = 246;
	public static readonly int Owner = 247;
	public static readonly int CloneStatement = 248;
	public static readonly int ColonAssign = 249;
	public static readonly int CommentOn = 250;
	public static readonly int CommentOnDynamicTable = 251;
	public static readonly int Commit = 252;
	public static readonly int CompoundStat = 253;
	public static readonly int ComputedColumnDefinition = 254;
	public static readonly int CreateIcebergTableStart = 255;
	public static readonly int CursorDeclaration = 256;
	public static readonly int DefaultDDLCollation = 257;
	public static readonly int DefaultMode = 258;
	public static readonly int DefaultSequenceColumnOption = 259;
	public static readonly int DollarCharacterExpression = 260;
	public static readonly int DoubleDollarSignBody = 261;
	public static readonly int DropFunction = 262;
	public static readonly int DropProcedure = 263;
	public static readonly int DummyColumnDefinition = 264;
	public static readonly int ElseIf = 265;
	public static readonly int ElseIntoStatement = 266;
	public static readonly int ErrorStateCondition = 267;
	public static readonly int ErrorTableName = 268;
	public static readonly int ExceptionData = 269;
	public static readonly int ExceptionDeclaration = 270;
	public static readonly int ExceptionHandler = 271;
	public static readonly int ExceptionOther = 272;
	public static readonly int ExecuteDbtProjectStat = 273;
	public static readonly int ExecuteDollarSignBody = 274;
	public static readonly int ExecuteImmediateFromBody = 275;
	public static readonly int ExecuteTaskStatement = 276;
	public static readonly int ExprOuterJoin = 277;
	public static readonly int File = 278;
	public static readonly int FileLiteral = 279;
	public static readonly int FileUri = 280;
	public static readonly int ForCursorBody = 281;
	public static readonly int ForRangeBody = 282;
	public static readonly int ForWithDeclarationStat = 283;
	public static readonly int Get = 284;
	public static readonly int Global = 285;
	public static readonly int Local = 286;
	public static readonly int IdentifierName = 287;
	public static readonly int IfStatement = 288;
	public static readonly int InlineDeclaration = 289;
	public static readonly int List = 290;
	public static readonly int MaxDataExtensionTime = 291;
	public static readonly int NameExprGetOption = 292;
	public static readonly int NameExprPutOption = 293;
	public static readonly int ObjectConstruct = 294;
	public static readonly int ObjectConstructEntry = 295;
	public static readonly int ParameterDeclaration = 296;
	public static readonly int PipeStatement = 297;
	public static readonly int ProcedureJsBody = 298;
	public static readonly int Put = 299;
	public static readonly int Query = 300;
	public static readonly int Raise = 301;
	public static readonly int ResultsetDeclaration = 302;
	public static readonly int RowAccessPolicy = 303;
	public static readonly int ShowPrimaryKeysStatement = 304;
	public static readonly int ShowStatement = 305;
	public static readonly int SpecificLanguague = 306;
	public static readonly int Stat = 307;
	public static readonly int SystemFunctionCall = 308;
	public static readonly int TableScope = 309;
	public static readonly int Unpivot = 310;
	public static readonly int UseStatement = 311;
	public static readonly int Using = 312;
	public static readonly int UsingTemplateTableSource = 313;
	public static readonly int VariableDeclarationSpecification = 314;
	public static readonly int WhenIntoStatement = 315;
	/// <summary>
	/// While (316) ends the public first block. There is no public LastCompoundValue, so code
	/// outside the assembly that needs that bound finds the same number in this field.
	/// </summary>
	public static readonly int While = 316;
	/// <summary>
	/// AtBeforeKeyword (317) through StorageKindKeyword (334) mirror the second block. No public
	/// _LastLeafValue exists, so StorageKindKeyword carries that upper bound.
	/// </summary>
	public static readonly int AtBeforeKeyword = 317;
	public static readonly int CascadeRestrictKeyword = 318;
	public static readonly int DdlConfigurationKeyword = 319;
	public static readonly int DollarQuotedString = 320;
	public static readonly int FileTypeKeyword = 321;
	public static readonly int FirstAllKeyword = 322;
	public static readonly int Keyword = 323;
	public static readonly int LanguagueNameKeyword = 324;
	public static readonly int MultiLineLiteral = 325;
	public static readonly int ObjectConstructKeyword = 326;
	public static readonly int Operator = 327;
	public static readonly int ProcedureBodyString = 328;
	public static readonly int Punctuator = 329;
	public static readonly int RefreshModeTypeKeyword = 330;
	public static readonly int SystemFunctionNameKeyword = 331;
	public static readonly int TimestampOffsetStatementKeyword = 332;
	public static readonly int ShowObjectKindKeyword = 333;
	public static readonly int StorageKindKeyword = 334;
	/// <summary>
	/// AlterStatement (335) through VariableDeclarationMode (359) mirror the third block in the
	/// same order as the internal list.
	/// </summary>
	public static readonly int AlterStatement = 335;
	public static readonly int StageQueryOption = 336;
	public static readonly int DcmClause = 337;
	public static readonly int DcmSignature = 338;
	public static readonly int Set = 339;
	public static readonly int DdlConfigurationValue = 340;
	public static readonly int DataType = 341;
	public static readonly int ScopeType = 342;
	public static readonly int AlterSessionSetOrUnset = 343;
	public static readonly int CreateStreamSource = 344;
	public static readonly int AlterTableAction = 345;
	public static readonly int ColumnAction = 346;
	public static readonly int ConstraintAction = 347;
	public static readonly int InlineViewConstraint = 348;
	public static readonly int CopyIntoSourceElement = 349;
	public static readonly int MultiTableInsertValues = 350;
	public static readonly int Compound = 351;
	public static readonly int FetchLimit = 352;
	public static readonly int BaseTransaction = 353;
	public static readonly int CallerOrOwner = 354;
	public static readonly int GetOption = 355;
	public static readonly int GlobalOrLocal = 356;
	public static readonly int PutOption = 357;
	public static readonly int Sentence = 358;
	/// <summary>
	/// VariableDeclarationMode is the highest public number, 359, matching _LastValue. The public
	/// list has 360 fields against 363 internal constants, the difference being the three markers.
	/// </summary>
	public static readonly int VariableDeclarationMode = 359;
	}
