/*
 * Builds a tagged variant of every public BQConstants code by setting bit 16 (value 65536) on top
 * of it. All BQConstants codes run from 0 to 103, far below 65536, so the OR never touches their
 * bits. The tagged value therefore equals code + 65536, and masking with 65535 gives back the
 * original code. The tag also keeps every result nonzero, so even code 0 is told apart from an
 * untagged value. Each field reads the BQConstants field of the same name at run time, so any
 * renumbering there carries over here.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miberia.BQ.Sql.Ast;

/// <summary>
/// The attribute excludes the whole class from code-coverage measurement; it holds only integer
/// fields and no logic.
/// </summary>
[ExcludeFromCodeCoverage]
public class BQTaggedConstants
{
    /// <summary>
    /// 65536 is 1 &lt;&lt; 16, a single bit just above the low 16 bits. The scheme holds only while
    /// every BQConstants code stays below 65536; a code at or above it would share the tag bit and
    /// could no longer be separated from it.
    /// </summary>
    private const int ExtentMask = 65536;
    /// <summary>
    /// BQConstants.AddOrDropReplica is 0, so this gives 65536 | 0 = 65536. Reading that field
    /// triggers BQConstants' static initialization first, so its readonly fields already hold their
    /// values when these initializers run.
    /// </summary>
    public static readonly int AddOrDropReplica = ExtentMask | BQConstants.AddOrDropReplica;
    /// <summary>
    /// Example: AlterSchema is 1 in BQConstants, so 65536 | 1 = 65537, and 65537 &amp; 65535 gives
    /// back 1.
    /// </summary>
    public static readonly int AlterSchema = ExtentMask | BQConstants.AlterSchema;
    public static readonly int SetAlterSchema = ExtentMask | BQConstants.SetAlterSchema;
    public static readonly int AddTableElement = ExtentMask | BQConstants.AddTableElement;
    public static readonly int AlterTableDropColumn = ExtentMask | BQConstants.AlterTableDropColumn;
    public static readonly int AlterTableDropConstraint = ExtentMask | BQConstants.AlterTableDropConstraint;
    public static readonly int AlterTableDropPrimaryKey = ExtentMask | BQConstants.AlterTableDropPrimaryKey;
    public static readonly int AlterTableSetDefaultCollate = ExtentMask | BQConstants.AlterTableSetDefaultCollate;
    public static readonly int AlterTableSetOptions = ExtentMask | BQConstants.AlterTableSetOptions;
    public static readonly int AlterTableStatement = ExtentMask | BQConstants.AlterTableStatement;
    public static readonly int AlterColumnDefinition = ExtentMask | BQConstants.AlterColumnDefinition;
    public static readonly int AlterColumnSetOptions = ExtentMask | BQConstants.AlterColumnSetOptions;
    public static readonly int AlterRename = ExtentMask | BQConstants.AlterRename;
    public static readonly int SetOptions = ExtentMask | BQConstants.SetOptions;
    public static readonly int CastWithFormat = ExtentMask | BQConstants.CastWithFormat;
    public static readonly int Collate = ExtentMask | BQConstants.Collate;
    public static readonly int ColumnDefinitionList = ExtentMask | BQConstants.ColumnDefinitionList;
    public static readonly int ConstraintNameDefinition = ExtentMask | BQConstants.ConstraintNameDefinition;
    public static readonly int DefaultCollate = ExtentMask | BQConstants.DefaultCollate;
    public static readonly int ExceptionCondition = ExtentMask | BQConstants.ExceptionCondition;
    public static readonly int Options = ExtentMask | BQConstants.Options;
    public static readonly int PythonLanguage = ExtentMask | BQConstants.PythonLanguage;
    public static readonly int SafeCast = ExtentMask | BQConstants.SafeCast;
    public static readonly int SetLocalVariable = ExtentMask | BQConstants.SetLocalVariable;
    public static readonly int SpecificLanguage = ExtentMask | BQConstants.SpecificLanguage;
    public static readonly int Stat = ExtentMask | BQConstants.Stat;
    public static readonly int SystemVariableName = ExtentMask | BQConstants.SystemVariableName;
    public static readonly int AggregateParameterDeclaration = ExtentMask | BQConstants.AggregateParameterDeclaration;
    public static readonly int AggregateStartOption = ExtentMask | BQConstants.AggregateStartOption;
    public static readonly int ConnectionClause = ExtentMask | BQConstants.ConnectionClause;
    public static readonly int CreateFunction = ExtentMask | BQConstants.CreateFunction;
    public static readonly int RemoteFunction = ExtentMask | BQConstants.RemoteFunction;
    public static readonly int ReturnsTable = ExtentMask | BQConstants.ReturnsTable;
    public static readonly int RoutineBodyExpr = ExtentMask | BQConstants.RoutineBodyExpr;
    public static readonly int TableStartOption = ExtentMask | BQConstants.TableStartOption;
    public static readonly int MaterializedViewClusterBy = ExtentMask | BQConstants.MaterializedViewClusterBy;
    public static readonly int MaterializedViewPartitionBy = ExtentMask | BQConstants.MaterializedViewPartitionBy;
    public static readonly int SnapshotTableScope = ExtentMask | BQConstants.SnapshotTableScope;
    public static readonly int TableCloneClause = ExtentMask | BQConstants.TableCloneClause;
    public static readonly int TableCopyClause = ExtentMask | BQConstants.TableCopyClause;
    public static readonly int WithConnectionTableOption = ExtentMask | BQConstants.WithConnectionTableOption;
    public static readonly int WithPartitionColumnsTableOption = ExtentMask | BQConstants.WithPartitionColumnsTableOption;
    public static readonly int DatePartition = ExtentMask | BQConstants.DatePartition;
    public static readonly int PartitionBy = ExtentMask | BQConstants.PartitionBy;
    public static readonly int PartitionColumn = ExtentMask | BQConstants.PartitionColumn;
    public static readonly int PartitionDate = ExtentMask | BQConstants.PartitionDate;
    public static readonly int PartitionTime = ExtentMask | BQConstants.PartitionTime;
    public static readonly int RangeBucketPartition = ExtentMask | BQConstants.RangeBucketPartition;
    public static readonly int TruncPartition = ExtentMask | BQConstants.TruncPartition;
    public static readonly int AnyType = ExtentMask | BQConstants.AnyType;
    public static readonly int RangeType = ExtentMask | BQConstants.RangeType;
    public static readonly int TableType = ExtentMask | BQConstants.TableType;
    public static readonly int DropTableFunction = ExtentMask | BQConstants.DropTableFunction;
    public static readonly int ArrayLiteralExpr = ExtentMask | BQConstants.ArrayLiteralExpr;
    public static readonly int BitStringLiteralExpr = ExtentMask | BQConstants.BitStringLiteralExpr;
    public static readonly int BytesLiteralExpr = ExtentMask | BQConstants.BytesLiteralExpr;
    public static readonly int CollateExpr = ExtentMask | BQConstants.CollateExpr;
    public static readonly int DatetimeLiteral = ExtentMask | BQConstants.DatetimeLiteral;
    public static readonly int IntervalExpr = ExtentMask | BQConstants.IntervalExpr;
    public static readonly int LiteralDataTypeExpression = ExtentMask | BQConstants.LiteralDataTypeExpression;
    public static readonly int MultipleQuotesLiteralExpr = ExtentMask | BQConstants.MultipleQuotesLiteralExpr;
    public static readonly int NamedParameter = ExtentMask | BQConstants.NamedParameter;
    public static readonly int RawBytesLiteralExpr = ExtentMask | BQConstants.RawBytesLiteralExpr;
    public static readonly int RawStringLiteralExpr = ExtentMask | BQConstants.RawStringLiteralExpr;
    public static readonly int ExceptReplaceNameExpr = ExtentMask | BQConstants.ExceptReplaceNameExpr;
    public static readonly int ExceptReplaceOperator = ExtentMask | BQConstants.ExceptReplaceOperator;
    public static readonly int Percent = ExtentMask | BQConstants.Percent;
    public static readonly int StructBody = ExtentMask | BQConstants.StructBody;
    public static readonly int HavingMaxMin = ExtentMask | BQConstants.HavingMaxMin;
    public static readonly int WithOffset = ExtentMask | BQConstants.WithOffset;
    public static readonly int MergeInsertRowBody = ExtentMask | BQConstants.MergeInsertRowBody;
    public static readonly int LogicalXor = ExtentMask | BQConstants.LogicalXor;
    public static readonly int PivotingFor = ExtentMask | BQConstants.PivotingFor;
    public static readonly int PivotingIn = ExtentMask | BQConstants.PivotingIn;
    public static readonly int PivotUnpivotClause = ExtentMask | BQConstants.PivotUnpivotClause;
    public static readonly int PivotUnpivotTableReference = ExtentMask | BQConstants.PivotUnpivotTableReference;
    public static readonly int LikeQuantified = ExtentMask | BQConstants.LikeQuantified;
    public static readonly int Predicate = ExtentMask | BQConstants.Predicate;
    public static readonly int CreateProcedureStart = ExtentMask | BQConstants.CreateProcedureStart;
    public static readonly int RoutineBody = ExtentMask | BQConstants.RoutineBody;
    public static readonly int AsStructValue = ExtentMask | BQConstants.AsStructValue;
    public static readonly int WithDifferentialPrivacyClause = ExtentMask | BQConstants.WithDifferentialPrivacyClause;
    public static readonly int AlterMaterializedViewStatement = ExtentMask | BQConstants.AlterMaterializedViewStatement;
    public static readonly int AlterViewSetOption = ExtentMask | BQConstants.AlterViewSetOption;
    /// <summary>
    /// NameOption is 84, the last first-group code, so its tagged value is 65536 + 84 = 65620. The
    /// tagged first group therefore spans 65536 through 65620.
    /// </summary>
    public static readonly int NameOption = ExtentMask | BQConstants.NameOption;
    /// <summary>
    /// The second-group codes follow without a gap: AddOrDropKeyword, 85, becomes 65621, and
    /// TypeAliasKeyword, 100, becomes 65636.
    /// </summary>
    public static readonly int AddOrDropKeyword = ExtentMask | BQConstants.AddOrDropKeyword;
    public static readonly int BitStringLiteral = ExtentMask | BQConstants.BitStringLiteral;
    public static readonly int BytesLiteral = ExtentMask | BQConstants.BytesLiteral;
    public static readonly int ExceptReplaceKeyword = ExtentMask | BQConstants.ExceptReplaceKeyword;
    public static readonly int Keyword = ExtentMask | BQConstants.Keyword;
    public static readonly int MaxMinKeyword = ExtentMask | BQConstants.MaxMinKeyword;
    public static readonly int MultipleQuotesLiteral = ExtentMask | BQConstants.MultipleQuotesLiteral;
    public static readonly int Operator = ExtentMask | BQConstants.Operator;
    public static readonly int PredicateKeyword = ExtentMask | BQConstants.PredicateKeyword;
    public static readonly int Punctuator = ExtentMask | BQConstants.Punctuator;
    public static readonly int RawBytesLiteral = ExtentMask | BQConstants.RawBytesLiteral;
    public static readonly int RawStringLiteral = ExtentMask | BQConstants.RawStringLiteral;
    public static readonly int StructValueKeyword = ExtentMask | BQConstants.StructValueKeyword;
    public static readonly int TimeKeyword = ExtentMask | BQConstants.TimeKeyword;
    public static readonly int TruncOptionKeyword = ExtentMask | BQConstants.TruncOptionKeyword;
    public static readonly int TypeAliasKeyword = ExtentMask | BQConstants.TypeAliasKeyword;
    /// <summary>
    /// Compound, 101, becomes 65637, and PartitionBody, 102, becomes 65638.
    /// </summary>
    public static readonly int Compound = ExtentMask | BQConstants.Compound;
    public static readonly int PartitionBody = ExtentMask | BQConstants.PartitionBody;
    /// <summary>
    /// BinaryOperatorBase, 103, becomes 65639, the highest tagged value. No tagged bound markers
    /// are defined here, so comparing a tagged value against the BQConstants group bounds requires
    /// masking off the tag first.
    /// </summary>
    public static readonly int BinaryOperatorBase = ExtentMask | BQConstants.BinaryOperatorBase;
};
