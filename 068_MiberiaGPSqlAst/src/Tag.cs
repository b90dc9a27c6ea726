/*
 * Gives each syntax-node kind of this SQL dialect a small integer code, then derives a second
 * "tagged" code from it. GPConstants holds each number twice. Its internal const fields carry the
 * literal values 0 through 116, in consecutive blocks bounded by LastCompoundValue, _LastLeafValue
 * and _LastValue. Its public static readonly fields republish each const under the same name minus
 * the leading underscore. GPTaggedConstants builds one field per public GPConstants field by
 * setting bit 17 with a bitwise OR, so every tagged value equals 131072 plus the plain value.
 * Neither class has instance state, and every field is fixed once its type's static initialization
 * has run.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.GP.Sql.Ast;

/// <summary>
/// The IDE1006 naming-style check is silenced for this class, where every internal constant name
/// starts with an underscore. Coverage tools skip the class; it contains nothing but field
/// initializers.
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles")]
[ExcludeFromCodeCoverage]
public class GPConstants
{
    /// <summary>
    /// Each public field copies its like-named internal const, so every number is written in
    /// exactly one place: the const further down. Because these fields are static readonly rather
    /// than const, callers read them at run time. Code in another assembly therefore picks up a
    /// renumbering when only this assembly is rebuilt, whereas a public const would be copied into
    /// the caller when the caller is compiled. The trade-off is that these fields cannot be switch
    /// case labels; the internal consts can, inside this assembly.
    /// </summary>
    public static readonly int AlterExternalTable = _AlterExternalTable;
    public static readonly int AlterPartition = _AlterPartition;
    public static readonly int AlterPartitionChoiceValue = _AlterPartitionChoiceValue;
    public static readonly int AlterProtocol = _AlterProtocol;
    /// <summary>
    /// Every initializer here reads a compile-time const, so the textual order of the fields does
    /// not matter. If one were changed to read another static readonly field declared further down
    /// this class, it would see the default 0 during type initialization.
    /// </summary>
    public static readonly int AlterTableAlterPartition = _AlterTableAlterPartition;
    public static readonly int AlterTableSetEncoding = _AlterTableSetEncoding;
    public static readonly int AlterTableSetWith = _AlterTableSetWith;
    /// <summary>
    /// Worked example: AddPartition reads _AddPartition, which is 7, so GPConstants.AddPartition is
    /// 7. Its tagged counterpart in GPTaggedConstants is 131072 | 7 = 131079.
    /// </summary>
    public static readonly int AddPartition = _AddPartition;
    public static readonly int AlterDefaultPartition = _AlterDefaultPartition;
    public static readonly int DropPartition = _DropPartition;
    public static readonly int ExchangePartition = _ExchangePartition;
    public static readonly int RenamePartition = _RenamePartition;
    public static readonly int SetSubpartition = _SetSubpartition;
    public static readonly int SplitDefaultPartition = _SplitDefaultPartition;
    public static readonly int SplitPartition = _SplitPartition;
    public static readonly int TruncatePartition = _TruncatePartition;

    /// <summary>
    /// This group takes 16 through 40, continuing straight on from TruncatePartition at 15 with no
    /// gap. Every number in GPConstants is distinct, so a plain code identifies exactly one name.
    /// </summary>
    public static readonly int AnalyzeRootPartitionOption = _AnalyzeRootPartitionOption;
    public static readonly int CommentOnResource = _CommentOnResource;
    public static readonly int CopyWithIgnoreExternal = _CopyWithIgnoreExternal;
    public static readonly int CopyWithOids = _CopyWithOids;
    public static readonly int CopyNewLineOption = _CopyNewLineOption;
    public static readonly int CopyOnSegmentOption = _CopyOnSegmentOption;
    public static readonly int DescribeFunction = _DescribeFunction;
    public static readonly int ExecuteOnAllSegments = _ExecuteOnAllSegments;
    public static readonly int ExecuteOnOptions = _ExecuteOnOptions;
    public static readonly int WithDescribeFunctionClause = _WithDescribeFunctionClause;
    public static readonly int ExecuteLocationAll = _ExecuteLocationAll;
    public static readonly int ExecuteLocationHost = _ExecuteLocationHost;
    public static readonly int ExecuteLocationMaster = _ExecuteLocationMaster;
    public static readonly int ExecuteLocationNumberSegments = _ExecuteLocationNumberSegments;
    public static readonly int ExecuteLocationSegment = _ExecuteLocationSegment;
    public static readonly int ExternalTableOnOption = _ExternalTableOnOption;
    public static readonly int FormatAsterisk = _FormatAsterisk;
    public static readonly int FormatFill = _FormatFill;
    public static readonly int FormatForceNotNull = _FormatForceNotNull;
    public static readonly int FormatForceQuote = _FormatForceQuote;
    public static readonly int FormatFormatter = _FormatFormatter;
    public static readonly int FormatHeader = _FormatHeader;
    public static readonly int FormatNames = _FormatNames;
    public static readonly int FormatOptionsList = _FormatOptionsList;
    public static readonly int FormatOptionsWithLiteral = _FormatOptionsWithLiteral;

    /// <summary>
    /// CreateExternalTableStart through ExternalTableSegmentReject hold 41 through 48. Their tagged
    /// forms run from 131113 to 131120 in the same order.
    /// </summary>
    public static readonly int CreateExternalTableStart = _CreateExternalTableStart;
    public static readonly int ExternalTableEncoding = _ExternalTableEncoding;
    public static readonly int ExternalTableExecute = _ExternalTableExecute;
    public static readonly int ExternalTableFormat = _ExternalTableFormat;
    public static readonly int ExternalTableFormatOptionList = _ExternalTableFormatOptionList;
    public static readonly int ExternalTableKeyValueOption = _ExternalTableKeyValueOption;
    public static readonly int ExternalTableLocation = _ExternalTableLocation;
    public static readonly int ExternalTableSegmentReject = _ExternalTableSegmentReject;

    /// <summary>
    /// LiteralExprList, LogErrorsClause and AtValue are 49, 50 and 51. ColumnReferenceColumnName
    /// then continues at 52.
    /// </summary>
    public static readonly int LiteralExprList = _LiteralExprList;
    public static readonly int LogErrorsClause = _LogErrorsClause;
    public static readonly int AtValue = _AtValue;

    public static readonly int ColumnReferenceColumnName = _ColumnReferenceColumnName;
    public static readonly int ColumnReferenceDefault = _ColumnReferenceDefault;
    public static readonly int Encoding = _Encoding;

    /// <summary>
    /// IntoPartition through ValuesPartitionElement hold 55 through 77. At twenty-three consecutive
    /// values, this is the longest unbroken group in the class.
    /// </summary>
    public static readonly int IntoPartition = _IntoPartition;
    public static readonly int AfterPartitionColumnBody = _AfterPartitionColumnBody;
    public static readonly int AfterPartitionElementColumn = _AfterPartitionElementColumn;
    public static readonly int AfterPartitionElementTableSpace = _AfterPartitionElementTableSpace;
    public static readonly int AfterPartitionElementWith = _AfterPartitionElementWith;
    public static readonly int ChainedPartitionSpec = _ChainedPartitionSpec;
    public static readonly int DefaultPartitionElement = _DefaultPartitionElement;
    public static readonly int EndPartitionElement = _EndPartitionElement;
    public static readonly int EveryPartitionElement = _EveryPartitionElement;
    public static readonly int ParenthesizedPartitionSpec = _ParenthesizedPartitionSpec;
    public static readonly int PartitionBy = _PartitionBy;
    public static readonly int PartitionElement = _PartitionElement;
    public static readonly int PartitionElementWithSubpartitionSpec = _PartitionElementWithSubpartitionSpec;
    public static readonly int PartitionName = _PartitionName;
    public static readonly int PartitionOrSubpartitionSpec = _PartitionOrSubpartitionSpec;
    public static readonly int StartOrEndPartitionElement = _StartOrEndPartitionElement;
    public static readonly int StartPartitionElement = _StartPartitionElement;
    public static readonly int SubpartitionBy = _SubpartitionBy;
    public static readonly int SubpartitionElement = _SubpartitionElement;
    public static readonly int SubpartitionElementBody = _SubpartitionElementBody;
    public static readonly int SubpartitionElements = _SubpartitionElements;
    public static readonly int SubpartitionTemplate = _SubpartitionTemplate;
    public static readonly int ValuesPartitionElement = _ValuesPartitionElement;

    /// <summary>
    /// CursorProperties and ParallelRetrieve are 78 and 79. The Distributed group follows at 80
    /// through 84.
    /// </summary>
    public static readonly int CursorProperties = _CursorProperties;
    public static readonly int ParallelRetrieve = _ParallelRetrieve;

    public static readonly int Distributed = _Distributed;
    public static readonly int DistributedBy = _DistributedBy;
    public static readonly int DistributedByBody = _DistributedByBody;
    public static readonly int DistributedRandomlyOrReplicated = _DistributedRandomlyOrReplicated;
    public static readonly int DropExternalTableStatement = _DropExternalTableStatement;

    /// <summary>
    /// ForExpr, Stat, WithWithoutValidation, ProtocolPrivilege and CoordinatorOption each stand
    /// alone, at 85 through 89. Blank lines separate them, but the numbering still has no gaps.
    /// </summary>
    public static readonly int ForExpr = _ForExpr;

    public static readonly int Stat = _Stat;

    public static readonly int WithWithoutValidation = _WithWithoutValidation;

    public static readonly int ProtocolPrivilege = _ProtocolPrivilege;

    public static readonly int CoordinatorOption = _CoordinatorOption;

    /// <summary>
    /// LockTable is 90, the value LastCompoundValue is defined as. Every public field above this
    /// line therefore falls in the range 0 through LastCompoundValue, and none below it does.
    /// </summary>
    public static readonly int LockTable = _LockTable;


    /// <summary>
    /// The fields from here through WithWithoutKeyword take 91 through 105, the block that ends at
    /// _LastLeafValue. Keyword, Operator and Punctuator sit inside it at 96, 99 and 101.
    /// </summary>
    public static readonly int CascadedLocalKeyword = _CascadedLocalKeyword;
    public static readonly int ExclusiveOrInclusiveKeyword = _ExclusiveOrInclusiveKeyword;
    public static readonly int ExecuteOptionKeyword = _ExecuteOptionKeyword;
    public static readonly int FormatOptionsKeyword = _FormatOptionsKeyword;
    public static readonly int GroupQueueKeyword = _GroupQueueKeyword;

    public static readonly int Keyword = _Keyword;
    public static readonly int ListOrRangeKeyword = _ListOrRangeKeyword;
    public static readonly int LogOptionsKeyword = _LogOptionsKeyword;
    public static readonly int Operator = _Operator;
    public static readonly int PartitionOrSubpartitionKeyword = _PartitionOrSubpartitionKeyword;
    public static readonly int Punctuator = _Punctuator;
    public static readonly int RandomlyOrReplicatedKeyword = _RandomlyOrReplicatedKeyword;
    public static readonly int ReadableWritableKeyword = _ReadableWritableKeyword;
    public static readonly int StartOrEndKeyword = _StartOrEndKeyword;
    public static readonly int WithWithoutKeyword = _WithWithoutKeyword;

    /// <summary>
    /// PartitionAction through DistributedOptions take 106 through 115. That places them above
    /// _LastLeafValue and below Compound, outside both bounded blocks that precede them.
    /// </summary>
    public static readonly int PartitionAction = _PartitionAction;
    public static readonly int ExecuteOnClause = _ExecuteOnClause;
    public static readonly int ExternalTableExecuteLocationOption = _ExternalTableExecuteLocationOption;
    public static readonly int ExternalTableFormatOption = _ExternalTableFormatOption;
    public static readonly int FormatNamesOrAsterisk = _FormatNamesOrAsterisk;
    public static readonly int ColumnReferenceStorageDirective = _ColumnReferenceStorageDirective;
    public static readonly int AfterPartitionElement = _AfterPartitionElement;
    public static readonly int PartitionElementBody = _PartitionElementBody;
    public static readonly int PartitionType = _PartitionType;
    public static readonly int DistributedOptions = _DistributedOptions;

    /// <summary>
    /// Compound is 116, the highest number in the class, and _LastValue is defined as this same
    /// const. The full plain range is therefore 0 through 116, which is 117 distinct values.
    /// </summary>
    public static readonly int Compound = _Compound;

    /// <summary>
    /// The literal numbering starts at 0 and rises by one with no repeats. A new kind needs an
    /// unused number. If that number falls past a block's end, the matching bound below
    /// (LastCompoundValue, _LastLeafValue or _LastValue) no longer covers it. The value must also
    /// stay below 131072; otherwise OR-ing it with GPTaggedConstants' mask would no longer just add
    /// bit 17.
    /// </summary>
    internal const int _AlterExternalTable = 0;
    internal const int _AlterPartition = 1;
    internal const int _AlterPartitionChoiceValue = 2;
    internal const int _AlterProtocol = 3;
    internal const int _AlterTableAlterPartition = 4;
    internal const int _AlterTableSetEncoding = 5;
    internal const int _AlterTableSetWith = 6;
    internal const int _AddPartition = 7;
    internal const int _AlterDefaultPartition = 8;
    internal const int _DropPartition = 9;
    internal const int _ExchangePartition = 10;
    internal const int _RenamePartition = 11;
    internal const int _SetSubpartition = 12;
    internal const int _SplitDefaultPartition = 13;
    internal const int _SplitPartition = 14;
    internal const int _TruncatePartition = 15;
    internal const int _AnalyzeRootPartitionOption = 16;
    internal const int _CommentOnResource = 17;
    internal const int _CopyWithIgnoreExternal = 18;
    internal const int _CopyWithOids = 19;
    internal const int _CopyNewLineOption = 20;
    internal const int _CopyOnSegmentOption = 21;
    internal const int _DescribeFunction = 22;
    internal const int _ExecuteOnAllSegments = 23;
    internal const int _ExecuteOnOptions = 24;
    internal const int _WithDescribeFunctionClause = 25;
    internal const int _ExecuteLocationAll = 26;
    internal const int _ExecuteLocationHost = 27;
    internal const int _ExecuteLocationMaster = 28;
    internal const int _ExecuteLocationNumberSegments = 29;
    internal const int _ExecuteLocationSegment = 30;
    internal const int _ExternalTableOnOption = 31;
    internal const int _FormatAsterisk = 32;
    internal const int _FormatFill = 33;
    internal const int _FormatForceNotNull = 34;
    internal const int _FormatForceQuote = 35;
    internal const int _FormatFormatter = 36;
    internal const int _FormatHeader = 37;
    internal const int _FormatNames = 38;
    internal const int _FormatOptionsList = 39;
    internal const int _FormatOptionsWithLiteral = 40;
    internal const int _CreateExternalTableStart = 41;
    internal const int _ExternalTableEncoding = 42;
    internal const int _ExternalTableExecute = 43;
    internal const int _ExternalTableFormat = 44;
    internal const int _ExternalTableFormatOptionList = 45;
    internal const int _ExternalTableKeyValueOption = 46;
    internal const int _ExternalTableLocation = 47;
    internal const int _ExternalTableSegmentReject = 48;
    internal const int _LiteralExprList = 49;
    internal const int _LogErrorsClause = 50;
    internal const int _AtValue = 51;

    /// <summary>
    /// The blank lines here only group names; the numbers run on from 51 to 52 without a break.
    /// </summary>
    internal const int _ColumnReferenceColumnName = 52;
    internal const int _ColumnReferenceDefault = 53;
    internal const int _Encoding = 54;

    internal const int _IntoPartition = 55;
    internal const int _AfterPartitionColumnBody = 56;
    internal const int _AfterPartitionElementColumn = 57;
    internal const int _AfterPartitionElementTableSpace = 58;
    internal const int _AfterPartitionElementWith = 59;
    internal const int _ChainedPartitionSpec = 60;
    internal const int _DefaultPartitionElement = 61;
    internal const int _EndPartitionElement = 62;
    internal const int _EveryPartitionElement = 63;
    internal const int _ParenthesizedPartitionSpec = 64;
    internal const int _PartitionBy = 65;
    internal const int _PartitionElement = 66;
    internal const int _PartitionElementWithSubpartitionSpec = 67;
    internal const int _PartitionName = 68;
    internal const int _PartitionOrSubpartitionSpec = 69;
    internal const int _StartOrEndPartitionElement = 70;
    internal const int _StartPartitionElement = 71;
    internal const int _SubpartitionBy = 72;
    internal const int _SubpartitionElement = 73;
    internal const int _SubpartitionElementBody = 74;
    internal const int _SubpartitionElements = 75;
    internal const int _SubpartitionTemplate = 76;
    internal const int _ValuesPartitionElement = 77;

    internal const int _CursorProperties = 78;
    internal const int _ParallelRetrieve = 79;

    internal const int _Distributed = 80;
    internal const int _DistributedBy = 81;
    internal const int _DistributedByBody = 82;
    internal const int _DistributedRandomlyOrReplicated = 83;

    /// <summary>
    /// _DropExternalTableStatement is 84, directly after _DistributedRandomlyOrReplicated at 83.
    /// The public field list places it within the Distributed group.
    /// </summary>
    internal const int _DropExternalTableStatement = 84;

    internal const int _ForExpr = 85;

    internal const int _Stat = 86;

    internal const int _WithWithoutValidation = 87;

    internal const int _ProtocolPrivilege = 88;

    internal const int _CoordinatorOption = 89;

    internal const int _LockTable = 90;

    /// <summary>
    /// LastCompoundValue is an alias of _LockTable, so it always equals 90 unless _LockTable itself
    /// is renumbered. It has no underscore and no public or tagged counterpart, so only this
    /// assembly can read it. A new entry given 91 would duplicate _CascadedLocalKeyword.
    /// </summary>
    internal const int LastCompoundValue = _LockTable;

    /// <summary>
    /// This block begins at 91, one past LastCompoundValue, so the first two ranges meet with no
    /// gap and no overlap.
    /// </summary>
    internal const int _CascadedLocalKeyword = 91;
    internal const int _ExclusiveOrInclusiveKeyword = 92;
    internal const int _ExecuteOptionKeyword = 93;
    internal const int _FormatOptionsKeyword = 94;
    internal const int _GroupQueueKeyword = 95;

    /// <summary>
    /// _Keyword at 96 follows _GroupQueueKeyword at 95 directly, so the blank line above it splits
    /// nothing in the numbering.
    /// </summary>
    internal const int _Keyword = 96;
    internal const int _ListOrRangeKeyword = 97;
    internal const int _LogOptionsKeyword = 98;
    internal const int _Operator = 99;
    internal const int _PartitionOrSubpartitionKeyword = 100;
    internal const int _Punctuator = 101;
    internal const int _RandomlyOrReplicatedKeyword = 102;
    internal const int _ReadableWritableKeyword = 103;
    internal const int _StartOrEndKeyword = 104;
    internal const int _WithWithoutKeyword = 105;

    /// <summary>
    /// _LastLeafValue aliases _WithWithoutKeyword, which is 105. The block it closes therefore
    /// spans 91 through 105, fifteen values.
    /// </summary>
    internal const int _LastLeafValue = _WithWithoutKeyword;

    /// <summary>
    /// These ten constants, 106 through 115, come after _LastLeafValue but have no bound of their
    /// own. Only _LastValue caps them, and it is set to _Compound, which sits one above them.
    /// </summary>
    internal const int _PartitionAction = 106;
    internal const int _ExecuteOnClause = 107;
    internal const int _ExternalTableExecuteLocationOption = 108;
    internal const int _ExternalTableFormatOption = 109;
    internal const int _FormatNamesOrAsterisk = 110;
    internal const int _ColumnReferenceStorageDirective = 111;
    internal const int _AfterPartitionElement = 112;
    internal const int _PartitionElementBody = 113;
    internal const int _PartitionType = 114;
    internal const int _DistributedOptions = 115;

    /// <summary>
    /// _Compound is 116, and _LastValue below is defined as it. Any constant added above 116 falls
    /// outside the range that _LastValue describes.
    /// </summary>
    internal const int _Compound = 116;

    /// <summary>
    /// _LastValue equals 116 through _Compound. Like the other block bounds, it has no public
    /// mirror and no tagged counterpart.
    /// </summary>
    internal const int _LastValue = _Compound;
}

/// <summary>
/// Repeats the GPConstants numbering with bit 17 set on every value. One field here matches each
/// public GPConstants field, under the same name and in the same order. Because each value is read
/// from a GPConstants static readonly field rather than a const, renumbering a const there changes
/// the tagged value too after a rebuild.
/// </summary>
[ExcludeFromCodeCoverage]
public class GPTaggedConstants
{
    /// <summary>
    /// 131072 is 2 to the power 17 (0x20000), a single set bit. The largest plain value, 116, needs
    /// only bits 0 through 6, so the OR below never overlaps a plain bit. That makes tagged equal
    /// to plain + 131072, and tagged &amp; (ExtentMask - 1) gives back the plain value. As a
    /// private const, the mask is folded into each initializer at compile time.
    /// </summary>
    private const int ExtentMask = 131072;

    /// <summary>
    /// Reading a static field of GPConstants runs that class's static initialization before the
    /// value is returned. These initializers therefore see the real numbers, never a default 0.
    /// Example: 131072 | 0 gives 131072 for AlterExternalTable.
    /// </summary>
    public static readonly int AlterExternalTable = ExtentMask | GPConstants.AlterExternalTable;
    public static readonly int AlterPartition = ExtentMask | GPConstants.AlterPartition;
    public static readonly int AlterPartitionChoiceValue = ExtentMask | GPConstants.AlterPartitionChoiceValue;
    public static readonly int AlterProtocol = ExtentMask | GPConstants.AlterProtocol;
    public static readonly int AlterTableAlterPartition = ExtentMask | GPConstants.AlterTableAlterPartition;
    public static readonly int AlterTableSetEncoding = ExtentMask | GPConstants.AlterTableSetEncoding;
    public static readonly int AlterTableSetWith = ExtentMask | GPConstants.AlterTableSetWith;
    public static readonly int AddPartition = ExtentMask | GPConstants.AddPartition;
    public static readonly int AlterDefaultPartition = ExtentMask | GPConstants.AlterDefaultPartition;
    public static readonly int DropPartition = ExtentMask | GPConstants.DropPartition;
    public static readonly int ExchangePartition = ExtentMask | GPConstants.ExchangePartition;
    public static readonly int RenamePartition = ExtentMask | GPConstants.RenamePartition;
    public static readonly int SetSubpartition = ExtentMask | GPConstants.SetSubpartition;
    public static readonly int SplitDefaultPartition = ExtentMask | GPConstants.SplitDefaultPartition;
    public static readonly int SplitPartition = ExtentMask | GPConstants.SplitPartition;
    public static readonly int TruncatePartition = ExtentMask | GPConstants.TruncatePartition;

    /// <summary>
    /// AnalyzeRootPartitionOption is 131072 | 16 = 131088. The group ends with
    /// FormatOptionsWithLiteral at 131072 | 40 = 131112.
    /// </summary>
    public static readonly int AnalyzeRootPartitionOption = ExtentMask | GPConstants.AnalyzeRootPartitionOption;
    public static readonly int CommentOnResource = ExtentMask | GPConstants.CommentOnResource;
    public static readonly int CopyWithIgnoreExternal = ExtentMask | GPConstants.CopyWithIgnoreExternal;
    public static readonly int CopyWithOids = ExtentMask | GPConstants.CopyWithOids;
    public static readonly int CopyNewLineOption = ExtentMask | GPConstants.CopyNewLineOption;
    public static readonly int CopyOnSegmentOption = ExtentMask | GPConstants.CopyOnSegmentOption;
    public static readonly int DescribeFunction = ExtentMask | GPConstants.DescribeFunction;
    public static readonly int ExecuteOnAllSegments = ExtentMask | GPConstants.ExecuteOnAllSegments;
    public static readonly int ExecuteOnOptions = ExtentMask | GPConstants.ExecuteOnOptions;
    public static readonly int WithDescribeFunctionClause = ExtentMask | GPConstants.WithDescribeFunctionClause;
    public static readonly int ExecuteLocationAll = ExtentMask | GPConstants.ExecuteLocationAll;
    public static readonly int ExecuteLocationHost = ExtentMask | GPConstants.ExecuteLocationHost;
    public static readonly int ExecuteLocationMaster = ExtentMask | GPConstants.ExecuteLocationMaster;
    public static readonly int ExecuteLocationNumberSegments = ExtentMask | GPConstants.ExecuteLocationNumberSegments;
    public static readonly int ExecuteLocationSegment = ExtentMask | GPConstants.ExecuteLocationSegment;
    public static readonly int ExternalTableOnOption = ExtentMask | GPConstants.ExternalTableOnOption;
    public static readonly int FormatAsterisk = ExtentMask | GPConstants.FormatAsterisk;
    public static readonly int FormatFill = ExtentMask | GPConstants.FormatFill;
    public static readonly int FormatForceNotNull = ExtentMask | GPConstants.FormatForceNotNull;
    public static readonly int FormatForceQuote = ExtentMask | GPConstants.FormatForceQuote;
    public static readonly int FormatFormatter = ExtentMask | GPConstants.FormatFormatter;
    public static readonly int FormatHeader = ExtentMask | GPConstants.FormatHeader;
    public static readonly int FormatNames = ExtentMask | GPConstants.FormatNames;
    public static readonly int FormatOptionsList = ExtentMask | GPConstants.FormatOptionsList;
    public static readonly int FormatOptionsWithLiteral = ExtentMask | GPConstants.FormatOptionsWithLiteral;

    /// <summary>
    /// CreateExternalTableStart is 131072 | 41 = 131113. Tagged values keep the plain ordering, so
    /// comparing two tagged codes gives the same result as comparing their plain codes.
    /// </summary>
    public static readonly int CreateExternalTableStart = ExtentMask | GPConstants.CreateExternalTableStart;
    public static readonly int ExternalTableEncoding = ExtentMask | GPConstants.ExternalTableEncoding;
    public static readonly int ExternalTableExecute = ExtentMask | GPConstants.ExternalTableExecute;
    public static readonly int ExternalTableFormat = ExtentMask | GPConstants.ExternalTableFormat;
    public static readonly int ExternalTableFormatOptionList = ExtentMask | GPConstants.ExternalTableFormatOptionList;
    public static readonly int ExternalTableKeyValueOption = ExtentMask | GPConstants.ExternalTableKeyValueOption;
    public static readonly int ExternalTableLocation = ExtentMask | GPConstants.ExternalTableLocation;
    public static readonly int ExternalTableSegmentReject = ExtentMask | GPConstants.ExternalTableSegmentReject;

    public static readonly int LiteralExprList = ExtentMask | GPConstants.LiteralExprList;
    public static readonly int LogErrorsClause = ExtentMask | GPConstants.LogErrorsClause;
    public static readonly int AtValue = ExtentMask | GPConstants.AtValue;

    public static readonly int ColumnReferenceColumnName = ExtentMask | GPConstants.ColumnReferenceColumnName;
    public static readonly int ColumnReferenceDefault = ExtentMask | GPConstants.ColumnReferenceDefault;
    public static readonly int Encoding = ExtentMask | GPConstants.Encoding;

    /// <summary>
    /// IntoPartition is 131072 | 55 = 131127, and ValuesPartitionElement is 131072 | 77 = 131149.
    /// </summary>
    public static readonly int IntoPartition = ExtentMask | GPConstants.IntoPartition;
    public static readonly int AfterPartitionColumnBody = ExtentMask | GPConstants.AfterPartitionColumnBody;
    public static readonly int AfterPartitionElementColumn = ExtentMask | GPConstants.AfterPartitionElementColumn;
    public static readonly int AfterPartitionElementTableSpace = ExtentMask | GPConstants.AfterPartitionElementTableSpace;
    public static readonly int AfterPartitionElementWith = ExtentMask | GPConstants.AfterPartitionElementWith;
    public static readonly int ChainedPartitionSpec = ExtentMask | GPConstants.ChainedPartitionSpec;
    public static readonly int DefaultPartitionElement = ExtentMask | GPConstants.DefaultPartitionElement;
    public static readonly int EndPartitionElement = ExtentMask | GPConstants.EndPartitionElement;
    public static readonly int EveryPartitionElement = ExtentMask | GPConstants.EveryPartitionElement;
    public static readonly int ParenthesizedPartitionSpec = ExtentMask | GPConstants.ParenthesizedPartitionSpec;
    public static readonly int PartitionBy = ExtentMask | GPConstants.PartitionBy;
    public static readonly int PartitionElement = ExtentMask | GPConstants.PartitionElement;
    public static readonly int PartitionElementWithSubpartitionSpec = ExtentMask | GPConstants.PartitionElementWithSubpartitionSpec;
    public static readonly int PartitionName = ExtentMask | GPConstants.PartitionName;
    public static readonly int PartitionOrSubpartitionSpec = ExtentMask | GPConstants.PartitionOrSubpartitionSpec;
    public static readonly int StartOrEndPartitionElement = ExtentMask | GPConstants.StartOrEndPartitionElement;
    public static readonly int StartPartitionElement = ExtentMask | GPConstants.StartPartitionElement;
    public static readonly int SubpartitionBy = ExtentMask | GPConstants.SubpartitionBy;
    public static readonly int SubpartitionElement = ExtentMask | GPConstants.SubpartitionElement;
    public static readonly int SubpartitionElementBody = ExtentMask | GPConstants.SubpartitionElementBody;
    public static readonly int SubpartitionElements = ExtentMask | GPConstants.SubpartitionElements;
    public static readonly int SubpartitionTemplate = ExtentMask | GPConstants.SubpartitionTemplate;
    public static readonly int ValuesPartitionElement = ExtentMask | GPConstants.ValuesPartitionElement;

    public static readonly int CursorProperties = ExtentMask | GPConstants.CursorProperties;
    public static readonly int ParallelRetrieve = ExtentMask | GPConstants.ParallelRetrieve;

    /// <summary>
    /// Distributed through DropExternalTableStatement become 131152 through 131156, from plain
    /// values 80 through 84.
    /// </summary>
    public static readonly int Distributed = ExtentMask | GPConstants.Distributed;
    public static readonly int DistributedBy = ExtentMask | GPConstants.DistributedBy;
    public static readonly int DistributedByBody = ExtentMask | GPConstants.DistributedByBody;
    public static readonly int DistributedRandomlyOrReplicated = ExtentMask | GPConstants.DistributedRandomlyOrReplicated;
    public static readonly int DropExternalTableStatement = ExtentMask | GPConstants.DropExternalTableStatement;

    public static readonly int ForExpr = ExtentMask | GPConstants.ForExpr;

    public static readonly int Stat = ExtentMask | GPConstants.Stat;

    public static readonly int WithWithoutValidation = ExtentMask | GPConstants.WithWithoutValidation;

    public static readonly int ProtocolPrivilege = ExtentMask | GPConstants.ProtocolPrivilege;

    public static readonly int CoordinatorOption = ExtentMask | GPConstants.CoordinatorOption;

    /// <summary>
    /// LockTable is 131072 | 90 = 131162, the tagged image of LastCompoundValue. This class has no
    /// field holding that bound.
    /// </summary>
    public static readonly int LockTable = ExtentMask | GPConstants.LockTable;


    /// <summary>
    /// CascadedLocalKeyword is 131072 | 91 = 131163. This block runs through WithWithoutKeyword at
    /// 131072 | 105 = 131177.
    /// </summary>
    public static readonly int CascadedLocalKeyword = ExtentMask | GPConstants.CascadedLocalKeyword;
    public static readonly int ExclusiveOrInclusiveKeyword = ExtentMask | GPConstants.ExclusiveOrInclusiveKeyword;
    public static readonly int ExecuteOptionKeyword = ExtentMask | GPConstants.ExecuteOptionKeyword;
    public static readonly int FormatOptionsKeyword = ExtentMask | GPConstants.FormatOptionsKeyword;
    public static readonly int GroupQueueKeyword = ExtentMask | GPConstants.GroupQueueKeyword;

    public static readonly int Keyword = ExtentMask | GPConstants.Keyword;
    public static readonly int ListOrRangeKeyword = ExtentMask | GPConstants.ListOrRangeKeyword;
    public static readonly int LogOptionsKeyword = ExtentMask | GPConstants.LogOptionsKeyword;
    public static readonly int Operator = ExtentMask | GPConstants.Operator;
    public static readonly int PartitionOrSubpartitionKeyword = ExtentMask | GPConstants.PartitionOrSubpartitionKeyword;
    public static readonly int Punctuator = ExtentMask | GPConstants.Punctuator;
    public static readonly int RandomlyOrReplicatedKeyword = ExtentMask | GPConstants.RandomlyOrReplicatedKeyword;
    public static readonly int ReadableWritableKeyword = ExtentMask | GPConstants.ReadableWritableKeyword;
    public static readonly int StartOrEndKeyword = ExtentMask | GPConstants.StartOrEndKeyword;
    public static readonly int WithWithoutKeyword = ExtentMask | GPConstants.WithWithoutKeyword;

    /// <summary>
    /// PartitionAction through DistributedOptions become 131178 through 131187, from plain values
    /// 106 through 115.
    /// </summary>
    public static readonly int PartitionAction = ExtentMask | GPConstants.PartitionAction;
    public static readonly int ExecuteOnClause = ExtentMask | GPConstants.ExecuteOnClause;
    public static readonly int ExternalTableExecuteLocationOption = ExtentMask | GPConstants.ExternalTableExecuteLocationOption;
    public static readonly int ExternalTableFormatOption = ExtentMask | GPConstants.ExternalTableFormatOption;
    public static readonly int FormatNamesOrAsterisk = ExtentMask | GPConstants.FormatNamesOrAsterisk;
    public static readonly int ColumnReferenceStorageDirective = ExtentMask | GPConstants.ColumnReferenceStorageDirective;
    public static readonly int AfterPartitionElement = ExtentMask | GPConstants.AfterPartitionElement;
    public static readonly int PartitionElementBody = ExtentMask | GPConstants.PartitionElementBody;
    public static readonly int PartitionType = ExtentMask | GPConstants.PartitionType;
    public static readonly int DistributedOptions = ExtentMask | GPConstants.DistributedOptions;

    /// <summary>
    /// Compound is 131072 | 116 = 131188, the highest tagged value in this class. The block bounds
    /// exist only in plain form in GPConstants; none of them has a tagged field here.
    /// </summary>
    public static readonly int Compound = ExtentMask | GPConstants.Compound;
}
