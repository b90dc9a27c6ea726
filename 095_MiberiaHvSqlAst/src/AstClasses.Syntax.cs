/*
 * Holds a second set of integer codes, each built by setting bit 16 on the matching HvConstants
 * value so that it no longer equals its base code. Every field is a static readonly int computed
 * once, when the type is initialized, from the private ExtentMask and one HvConstants member of
 * the same name. The class has no instance members and no methods, so callers read these values
 * through the type name, for example HvTaggedConstants.Query, and compare them with other integer
 * codes.
 */
namespace Miberia.Hv.Sql.Ast;
    /// <summary>
    /// Tagged token values.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public class HvTaggedConstants {
    /// <summary>
    /// 65536 is 0x10000, a single set bit in position 16. OR-ing it onto a code sets that bit and
    /// leaves every other bit as it was. For a base value of 42 the result is 65578, which is 42 +
    /// 65536. A base value that already has bit 16 set comes through unchanged. A tagged value can
    /// be told apart by (value &amp; ExtentMask) != 0.
    /// </summary>
    private const int ExtentMask = 65536;
    /// <summary>
    /// Because ExtentMask is a const, the compiler substitutes 65536 into each initializer. The
    /// fields below therefore depend only on HvConstants and not on one another, so their textual
    /// order does not affect the values they get.
    /// </summary>
    public static readonly int DropPartition = (ExtentMask| HvConstants.DropPartition);
    public static readonly int IgnoreProtection = (ExtentMask| HvConstants.IgnoreProtection);
    public static readonly int SetTableProperties = (ExtentMask| HvConstants.SetTableProperties);
    public static readonly int AnalyzeTable = (ExtentMask| HvConstants.AnalyzeTable);
    public static readonly int ComputeStatistics = (ExtentMask| HvConstants.ComputeStatistics);
    /// <summary>
    /// Bitwise OR cannot overflow. A negative base value stays negative and only gains bit 16, so
    /// the sign of every tagged value matches the sign of its base.
    /// </summary>
    public static readonly int ForClause = (ExtentMask| HvConstants.ForClause);
    public static readonly int AsSelectTableContent = (ExtentMask| HvConstants.AsSelectTableContent);
    public static readonly int DisableOption = (ExtentMask| HvConstants.DisableOption);
    public static readonly int EnableOption = (ExtentMask| HvConstants.EnableOption);
    public static readonly int WithSerdeProperties = (ExtentMask| HvConstants.WithSerdeProperties);
    /// <summary>
    /// Two base values that differ only in bit 16 map to the same tagged value. For example, 5 and
    /// 65541 both become 65541. Distinct fields here are only guaranteed to hold distinct values
    /// when their HvConstants values differ in some bit other than bit 16.
    /// </summary>
    public static readonly int CheckConstraintDefinition = (ExtentMask| HvConstants.CheckConstraintDefinition);
    public static readonly int ReferentialConstraintDefinition = (ExtentMask| HvConstants.ReferentialConstraintDefinition);
    public static readonly int UniqueConstraintDefinition = (ExtentMask| HvConstants.UniqueConstraintDefinition);
    public static readonly int Clustered = (ExtentMask| HvConstants.Clustered);
    public static readonly int ClusteredBy = (ExtentMask| HvConstants.ClusteredBy);
    public static readonly int InputFormat = (ExtentMask| HvConstants.InputFormat);
    /// <summary>
    /// Applying the mask again is harmless: Location | 65536 equals Location. A value can therefore
    /// be passed through the same OR more than once without changing it.
    /// </summary>
    public static readonly int Location = (ExtentMask| HvConstants.Location);
    public static readonly int PartitionedBy = (ExtentMask| HvConstants.PartitionedBy);
    public static readonly int SkewedBy = (ExtentMask| HvConstants.SkewedBy);
    public static readonly int SortedBy = (ExtentMask| HvConstants.SortedBy);
    public static readonly int Stored = (ExtentMask| HvConstants.Stored);
    public static readonly int StoredAsFileType = (ExtentMask| HvConstants.StoredAsFileType);
    public static readonly int StoredByBody = (ExtentMask| HvConstants.StoredByBody);
    public static readonly int TableComment = (ExtentMask| HvConstants.TableComment);
    /// <summary>
    /// Clearing bit 16 with value &amp; ~ExtentMask returns the base value only if that base had
    /// bit 16 clear to begin with. Otherwise the result is a different number from the HvConstants
    /// member.
    /// </summary>
    public static readonly int DelimitedCollection = (ExtentMask| HvConstants.DelimitedCollection);
    public static readonly int DelimitedFields = (ExtentMask| HvConstants.DelimitedFields);
    public static readonly int DelimitedLines = (ExtentMask| HvConstants.DelimitedLines);
    public static readonly int DelimitedMapKeys = (ExtentMask| HvConstants.DelimitedMapKeys);
    public static readonly int DelimitedNull = (ExtentMask| HvConstants.DelimitedNull);
    public static readonly int DelimitedOptionBody = (ExtentMask| HvConstants.DelimitedOptionBody);
    public static readonly int Escaped = (ExtentMask| HvConstants.Escaped);
    public static readonly int RowFormat = (ExtentMask| HvConstants.RowFormat);
    public static readonly int RowFormatDelimited = (ExtentMask| HvConstants.RowFormatDelimited);
    public static readonly int RowFormatSerde = (ExtentMask| HvConstants.RowFormatSerde);
    public static readonly int AllocateCursor = (ExtentMask| HvConstants.AllocateCursor);
    public static readonly int AllocateCursorProcedure = (ExtentMask| HvConstants.AllocateCursorProcedure);
    public static readonly int AllocateCursorResult = (ExtentMask| HvConstants.AllocateCursorResult);
    public static readonly int CursorDeclare = (ExtentMask| HvConstants.CursorDeclare);
    /// <summary>
    /// These fields are static readonly rather than const. As a result they cannot be used as
    /// switch case labels or attribute arguments, and comparisons against them have to use if or
    /// switch expressions with when clauses.
    /// </summary>
    public static readonly int Expression = (ExtentMask| HvConstants.Expression);
    public static readonly int OpenStatement = (ExtentMask| HvConstants.OpenStatement);
    /// <summary>
    /// A tagged value equals its HvConstants counterpart only when that base value already has bit
    /// 16 set. In every other case a check against HvConstants.Query will not match
    /// HvTaggedConstants.Query.
    /// </summary>
    public static readonly int Query = (ExtentMask| HvConstants.Query);
    public static readonly int DescribeDatabase = (ExtentMask| HvConstants.DescribeDatabase);
    public static readonly int DescribeTable = (ExtentMask| HvConstants.DescribeTable);
    public static readonly int BitwiseExpr = (ExtentMask| HvConstants.BitwiseExpr);
    public static readonly int CursorNameAttribute = (ExtentMask| HvConstants.CursorNameAttribute);
    public static readonly int DivExpr = (ExtentMask| HvConstants.DivExpr);
    public static readonly int DoubleEqlExpr = (ExtentMask| HvConstants.DoubleEqlExpr);
    public static readonly int EqualExpr = (ExtentMask| HvConstants.EqualExpr);
    public static readonly int Regexp = (ExtentMask| HvConstants.Regexp);
    public static readonly int TypeAttributeAccess = (ExtentMask| HvConstants.TypeAttributeAccess);
    public static readonly int NotSymbolOperator = (ExtentMask| HvConstants.NotSymbolOperator);
    public static readonly int AlterFunctionStart = (ExtentMask| HvConstants.AlterFunctionStart);
    public static readonly int ReplaceFunctionStart = (ExtentMask| HvConstants.ReplaceFunctionStart);
    public static readonly int ComputeStats = (ExtentMask| HvConstants.ComputeStats);
    public static readonly int InvalidateMetadata = (ExtentMask| HvConstants.InvalidateMetadata);
    public static readonly int LoadData = (ExtentMask| HvConstants.LoadData);
    public static readonly int Refresh = (ExtentMask| HvConstants.Refresh);
    /// <summary>
    /// Each initializer reads exactly one HvConstants member of the same name. Renaming or removing
    /// that member stops this file from compiling until the matching line here is changed.
    /// </summary>
    public static readonly int AssignmentStat = (ExtentMask| HvConstants.AssignmentStat);
    public static readonly int ColumnDefinition = (ExtentMask| HvConstants.ColumnDefinition);
    public static readonly int Comment = (ExtentMask| HvConstants.Comment);
    public static readonly int DistributeBy = (ExtentMask| HvConstants.DistributeBy);
    public static readonly int ExecuteBodyArgumentList = (ExtentMask| HvConstants.ExecuteBodyArgumentList);
    public static readonly int InAndOutParameterMode = (ExtentMask| HvConstants.InAndOutParameterMode);
    public static readonly int LateralView = (ExtentMask| HvConstants.LateralView);
    public static readonly int LeftSemiOrAntiJoin = (ExtentMask| HvConstants.LeftSemiOrAntiJoin);
    public static readonly int LocalVariableDeclare = (ExtentMask| HvConstants.LocalVariableDeclare);
    public static readonly int LocalVariableDeclareSingleLine = (ExtentMask| HvConstants.LocalVariableDeclareSingleLine);
    public static readonly int LocalVariableSet = (ExtentMask| HvConstants.LocalVariableSet);
    public static readonly int LocalVariableSetParen = (ExtentMask| HvConstants.LocalVariableSetParen);
    public static readonly int PartitionClause = (ExtentMask| HvConstants.PartitionClause);
    public static readonly int RecordReaderWriterClass = (ExtentMask| HvConstants.RecordReaderWriterClass);
    public static readonly int RoutineBodyExpr = (ExtentMask| HvConstants.RoutineBodyExpr);
    public static readonly int RoutineBodyStartIs = (ExtentMask| HvConstants.RoutineBodyStartIs);
    public static readonly int RoutineBodyStat = (ExtentMask| HvConstants.RoutineBodyStat);
    public static readonly int SelectClusterBy = (ExtentMask| HvConstants.SelectClusterBy);
    public static readonly int SetUnsetSerdeProperties = (ExtentMask| HvConstants.SetUnsetSerdeProperties);
    public static readonly int SetUnsetLocation = (ExtentMask| HvConstants.SetUnsetLocation);
    public static readonly int SetStatement = (ExtentMask| HvConstants.SetStatement);
    public static readonly int ShowPartitions = (ExtentMask| HvConstants.ShowPartitions);
    public static readonly int SortBy = (ExtentMask| HvConstants.SortBy);
    public static readonly int Stat = (ExtentMask| HvConstants.Stat);
    public static readonly int TableProperties = (ExtentMask| HvConstants.TableProperties);
    public static readonly int UseDatabase = (ExtentMask| HvConstants.UseDatabase);
    public static readonly int InsertFromClause = (ExtentMask| HvConstants.InsertFromClause);
    public static readonly int InsertIntoBody = (ExtentMask| HvConstants.InsertIntoBody);
    public static readonly int JvmBooleanFlag = (ExtentMask| HvConstants.JvmBooleanFlag);
    public static readonly int JvmCustomFlag = (ExtentMask| HvConstants.JvmCustomFlag);
    public static readonly int JvmFlagListExpr = (ExtentMask| HvConstants.JvmFlagListExpr);
    public static readonly int AlterProcedureStart = (ExtentMask| HvConstants.AlterProcedureStart);
    public static readonly int CreateProcedureStart = (ExtentMask| HvConstants.CreateProcedureStart);
    public static readonly int ReplaceProcedureStart = (ExtentMask| HvConstants.ReplaceProcedureStart);
    /// <summary>
    /// Readers in other assemblies get the value computed at run time rather than a number copied
    /// in when they were compiled. A changed HvConstants value therefore shows up here without
    /// recompiling those callers.
    /// </summary>
    public static readonly int ArrayType = (ExtentMask| HvConstants.ArrayType);
    public static readonly int DataTypeArray = (ExtentMask| HvConstants.DataTypeArray);
    public static readonly int MapType = (ExtentMask| HvConstants.MapType);
    public static readonly int UniontypeType = (ExtentMask| HvConstants.UniontypeType);
    public static readonly int ColumnName = (ExtentMask| HvConstants.ColumnName);
    public static readonly int GlobalStartOption = (ExtentMask| HvConstants.GlobalStartOption);
    public static readonly int ViewComment = (ExtentMask| HvConstants.ViewComment);
    public static readonly int ViewTableProperties = (ExtentMask| HvConstants.ViewTableProperties);
    public static readonly int AsByKeyword = (ExtentMask| HvConstants.AsByKeyword);
    public static readonly int CursorAttributeKeyword = (ExtentMask| HvConstants.CursorAttributeKeyword);
    public static readonly int DbSchemaConnectorKeyword = (ExtentMask| HvConstants.DbSchemaConnectorKeyword);
    public static readonly int DefinedTerminatedKeyword = (ExtentMask| HvConstants.DefinedTerminatedKeyword);
    public static readonly int ExtendedFormattedKeyword = (ExtentMask| HvConstants.ExtendedFormattedKeyword);
    /// <summary>
    /// Every field in this list follows the same formula, whatever its name suggests. No field
    /// carries extra bits or special handling beyond bit 16.
    /// </summary>
    public static readonly int Keyword = (ExtentMask| HvConstants.Keyword);
    public static readonly int Operator = (ExtentMask| HvConstants.Operator);
    public static readonly int OverwriteIntoKeyword = (ExtentMask| HvConstants.OverwriteIntoKeyword);
    public static readonly int ProcedureProcKeyword = (ExtentMask| HvConstants.ProcedureProcKeyword);
    public static readonly int Punctuator = (ExtentMask| HvConstants.Punctuator);
    public static readonly int RecordReaderOrWriterKeyword = (ExtentMask| HvConstants.RecordReaderOrWriterKeyword);
    public static readonly int RowTypeTypeKeyword = (ExtentMask| HvConstants.RowTypeTypeKeyword);
    public static readonly int SemiAntiKeyword = (ExtentMask| HvConstants.SemiAntiKeyword);
    public static readonly int SetUnsetKeyword = (ExtentMask| HvConstants.SetUnsetKeyword);
    public static readonly int StoredAsKeyword = (ExtentMask| HvConstants.StoredAsKeyword);
    public static readonly int TypeAliasKeyword = (ExtentMask| HvConstants.TypeAliasKeyword);
    /// <summary>
    /// The readonly modifier stops ordinary code from assigning these fields after type
    /// initialization. Callers can rely on reading the same value every time during a run.
    /// </summary>
    public static readonly int Atom = (ExtentMask| HvConstants.Atom);
    public static readonly int EnableOrDisable = (ExtentMask| HvConstants.EnableOrDisable);
    public static readonly int StoredOption = (ExtentMask| HvConstants.StoredOption);
    public static readonly int RowFormatDelimitedOption = (ExtentMask| HvConstants.RowFormatDelimitedOption);
    public static readonly int RowFormatOption = (ExtentMask| HvConstants.RowFormatOption);
    public static readonly int AllocateCursorProcedureOrResult = (ExtentMask| HvConstants.AllocateCursorProcedureOrResult);
    /// <summary>
    /// When a combined code's base value is itself built from other HvConstants values, the OR here
    /// acts on that finished base number. The tagged result adds bit 16 and nothing more.
    /// </summary>
    public static readonly int QueryOrExpression = (ExtentMask| HvConstants.QueryOrExpression);
    public static readonly int Describe = (ExtentMask| HvConstants.Describe);
    public static readonly int UnaryExpr = (ExtentMask| HvConstants.UnaryExpr);
    public static readonly int BinaryOperation = (ExtentMask| HvConstants.BinaryOperation);
    public static readonly int Compound = (ExtentMask| HvConstants.Compound);
    /// <summary>
    /// To add a new tagged code, declare the base value in HvConstants first, then add a line here
    /// with the same name and the same ExtentMask | base form so that it matches the rest of the
    /// set.
    /// </summary>
    public static readonly int SetItem = (ExtentMask| HvConstants.SetItem);
}
