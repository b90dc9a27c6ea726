/*
 * Builds a parallel set of integer codes by OR-ing one fixed bit, 0x10000, into each value taken
 * from SparkConstants, so every code here has bit 16 set while its other bits match the base code.
 * The fields are static readonly rather than const, so they are computed once, when the class is
 * first used. That also means they cannot appear in switch case labels or constant patterns;
 * callers compare against them with == instead. No field reads another field of this class, so
 * their declaration order carries no dependency.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;


namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    /// <summary>
    /// Coverage tools that honor this attribute skip the whole class, which holds only field
    /// initializers and no branching logic.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SparkTaggedConstants
    {

        /// <summary>
        /// This is bit 16 alone, decimal 65536. For a base code of 5, the tagged code is 5 | 65536
        /// = 65541, and clearing the bit with &amp; ~0x10000 gives 5 back, provided the base code
        /// did not already have bit 16 set.
        /// </summary>
        private const int ExtentMask = 0x10000;
        /// <summary>
        /// Bitwise OR cannot overflow. A base code that already contains bit 16 comes through
        /// unchanged, and a negative base keeps its sign bit, so -1 stays -1.
        /// </summary>
        public static readonly int InitiallyDeferrable=ExtentMask | SparkConstants.InitiallyDeferrable;
        public static readonly int NoRelyConstraint=ExtentMask | SparkConstants.NoRelyConstraint;
        public static readonly int TimeSeriesColumnItem=ExtentMask | SparkConstants.TimeSeriesColumnItem;
        public static readonly int AlterColumnComment=ExtentMask | SparkConstants.AlterColumnComment;
        public static readonly int AlterColumnDefinition=ExtentMask | SparkConstants.AlterColumnDefinition;
        /// <summary>
        /// Two base codes that differ in any bit other than bit 16 still differ after tagging, so
        /// distinct SparkConstants values below 65536 map to distinct values here.
        /// </summary>
        public static readonly int MaskDrop=ExtentMask | SparkConstants.MaskDrop;
        public static readonly int MaskSet=ExtentMask | SparkConstants.MaskSet;
        public static readonly int SetDropNotNull=ExtentMask | SparkConstants.SetDropNotNull;
        public static readonly int SyncIdentity=ExtentMask | SparkConstants.SyncIdentity;
        /// <summary>
        /// Every field in this class has bit 16 set by construction, so (code &amp; 0x10000) != 0
        /// tells whether a code carries the tag, whatever its base value.
        /// </summary>
        public static readonly int DropAlterTableAction=ExtentMask | SparkConstants.DropAlterTableAction;
        public static readonly int DropConstraint=ExtentMask | SparkConstants.DropConstraint;
        public static readonly int DropForeignKey=ExtentMask | SparkConstants.DropForeignKey;
        public static readonly int DropPartition=ExtentMask | SparkConstants.DropPartition;
        public static readonly int DropPrimaryKey=ExtentMask | SparkConstants.DropPrimaryKey;
        public static readonly int DropRowFilter=ExtentMask | SparkConstants.DropRowFilter;
        public static readonly int AddPartition=ExtentMask | SparkConstants.AddPartition;
        public static readonly int AddTableElement=ExtentMask | SparkConstants.AddTableElement;
        public static readonly int DropColumnDefinition=ExtentMask | SparkConstants.DropColumnDefinition;
        public static readonly int PartitionSetLocation=ExtentMask | SparkConstants.PartitionSetLocation;
        public static readonly int RecoverPartitions=ExtentMask | SparkConstants.RecoverPartitions;
        public static readonly int RenamePartition=ExtentMask | SparkConstants.RenamePartition;
        public static readonly int SetLocation=ExtentMask | SparkConstants.SetLocation;
        public static readonly int SetOwnerTo=ExtentMask | SparkConstants.SetOwnerTo;
        public static readonly int SetRowFilter=ExtentMask | SparkConstants.SetRowFilter;
        public static readonly int SetSerde=ExtentMask | SparkConstants.SetSerde;
        public static readonly int SetUnsetTags=ExtentMask | SparkConstants.SetUnsetTags;
        public static readonly int WithSerdeProperties=ExtentMask | SparkConstants.WithSerdeProperties;
        public static readonly int AlterViewOwnerTo=ExtentMask | SparkConstants.AlterViewOwnerTo;
        /// <summary>
        /// ExtentMask is private, so code outside this class cannot name it; testing or stripping
        /// the tag elsewhere has to spell out 0x10000 or compare against these fields directly.
        /// </summary>
        public static readonly int AnalyzeTable=ExtentMask | SparkConstants.AnalyzeTable;
        public static readonly int ComputeStatistics=ExtentMask | SparkConstants.ComputeStatistics;
        public static readonly int ComputeStatisticsOptions=ExtentMask | SparkConstants.ComputeStatisticsOptions;
        public static readonly int ForClause=ExtentMask | SparkConstants.ForClause;
        public static readonly int PartitionClause=ExtentMask | SparkConstants.PartitionClause;
        public static readonly int CreateDbSchemaComment=ExtentMask | SparkConstants.CreateDbSchemaComment;
        public static readonly int WithDatabaseProperties=ExtentMask | SparkConstants.WithDatabaseProperties;
        public static readonly int CreateDatabaseSchema=ExtentMask | SparkConstants.CreateDatabaseSchema;
        public static readonly int TableCloneClause=ExtentMask | SparkConstants.TableCloneClause;
        public static readonly int Location=ExtentMask | SparkConstants.Location;
        public static readonly int TableContentsSourceOption=ExtentMask | SparkConstants.TableContentsSourceOption;
        public static readonly int DataSourceOptions=ExtentMask | SparkConstants.DataSourceOptions;
        public static readonly int DescribeTable=ExtentMask | SparkConstants.DescribeTable;
        /// <summary>
        /// Before the first read of any of these fields, the type initializer computes all of them,
        /// reading each referenced SparkConstants member once; the values then stay fixed for the
        /// life of the process.
        /// </summary>
        public static readonly int BinaryArgumentExpr=ExtentMask | SparkConstants.BinaryArgumentExpr;
        public static readonly int BinaryExpr=ExtentMask | SparkConstants.BinaryExpr;
        public static readonly int LateralTableFactor=ExtentMask | SparkConstants.LateralTableFactor;
        public static readonly int InsertIntoBody=ExtentMask | SparkConstants.InsertIntoBody;
        public static readonly int InsertStatementBody=ExtentMask | SparkConstants.InsertStatementBody;
        public static readonly int MergeInsertSpecification=ExtentMask | SparkConstants.MergeInsertSpecification;
        public static readonly int MergeUpdateSpecification=ExtentMask | SparkConstants.MergeUpdateSpecification;
        /// <summary>
        /// Integer division in the name has no effect on the value; like every other field, it is
        /// just the base code with bit 16 added.
        /// </summary>
        public static readonly int IntegerDivision=ExtentMask | SparkConstants.IntegerDivision;
        public static readonly int Pivot=ExtentMask | SparkConstants.Pivot;
        public static readonly int PivotColumnName=ExtentMask | SparkConstants.PivotColumnName;
        public static readonly int PivotColumnNameList=ExtentMask | SparkConstants.PivotColumnNameList;
        public static readonly int PivotInClause=ExtentMask | SparkConstants.PivotInClause;
        public static readonly int SelectExceptClause=ExtentMask | SparkConstants.SelectExceptClause;
        public static readonly int FromInSchema=ExtentMask | SparkConstants.FromInSchema;
        public static readonly int LikeSqlNameOrRegex=ExtentMask | SparkConstants.LikeSqlNameOrRegex;
        public static readonly int ShowFunctions=ExtentMask | SparkConstants.ShowFunctions;
        public static readonly int ShowTablesViews=ExtentMask | SparkConstants.ShowTablesViews;
        public static readonly int ConcatStat=ExtentMask | SparkConstants.ConcatStat;
        public static readonly int DatabaseProperties=ExtentMask | SparkConstants.DatabaseProperties;
        public static readonly int DeleteStatement=ExtentMask | SparkConstants.DeleteStatement;
        public static readonly int LateralView=ExtentMask | SparkConstants.LateralView;
        public static readonly int LocalVariableSet=ExtentMask | SparkConstants.LocalVariableSet;
        public static readonly int LocalVariableSetParen=ExtentMask | SparkConstants.LocalVariableSetParen;
        public static readonly int MaskClause=ExtentMask | SparkConstants.MaskClause;
        /// <summary>
        /// Each field pairs one for one with the SparkConstants member of the same name in its
        /// initializer, so a base name X always yields SparkConstants.X with bit 16 added.
        /// </summary>
        public static readonly int Name=ExtentMask | SparkConstants.Name;
        public static readonly int Optimize=ExtentMask | SparkConstants.Optimize;
        public static readonly int Options=ExtentMask | SparkConstants.Options;
        public static readonly int ParameterDeclarationValue=ExtentMask | SparkConstants.ParameterDeclarationValue;
        public static readonly int PartitionLocation=ExtentMask | SparkConstants.PartitionLocation;
        public static readonly int PositionIdentifierAfter=ExtentMask | SparkConstants.PositionIdentifierAfter;
        public static readonly int PositionIdentifierFirst=ExtentMask | SparkConstants.PositionIdentifierFirst;
        public static readonly int QueryParameter=ExtentMask | SparkConstants.QueryParameter;
        public static readonly int Refresh=ExtentMask | SparkConstants.Refresh;
        public static readonly int RowFilter=ExtentMask | SparkConstants.RowFilter;
        public static readonly int RowFilterStatement=ExtentMask | SparkConstants.RowFilterStatement;
        public static readonly int SetStatement=ExtentMask | SparkConstants.SetStatement;
        public static readonly int Statement=ExtentMask | SparkConstants.Statement;
        public static readonly int Using=ExtentMask | SparkConstants.Using;
        public static readonly int UsingColumns=ExtentMask | SparkConstants.UsingColumns;
        public static readonly int ZOrderClause=ExtentMask | SparkConstants.ZOrderClause;
        public static readonly int CreateWidget=ExtentMask | SparkConstants.CreateWidget;
        public static readonly int RemoveWidget=ExtentMask | SparkConstants.RemoveWidget;
        /// <summary>
        /// The same OR rule applies here as above: no field is special-cased, and none adds any bit
        /// beyond 0x10000.
        /// </summary>
        public static readonly int AlterChangeKeyword=ExtentMask | SparkConstants.AlterChangeKeyword;
        public static readonly int BinaryOperator=ExtentMask | SparkConstants.BinaryOperator;
        public static readonly int DatabaseSchemaKeyword=ExtentMask | SparkConstants.DatabaseSchemaKeyword;
        public static readonly int DelimitedIdent=ExtentMask | SparkConstants.DelimitedIdent;
        public static readonly int DescOrDescribeKeyword=ExtentMask | SparkConstants.DescOrDescribeKeyword;
        public static readonly int FunctionKindKeyword=ExtentMask | SparkConstants.FunctionKindKeyword;
        public static readonly int Ident=ExtentMask | SparkConstants.Ident;
        public static readonly int Keyword=ExtentMask | SparkConstants.Keyword;
        public static readonly int Operator=ExtentMask | SparkConstants.Operator;
        public static readonly int OverwriteIntoKeyword=ExtentMask | SparkConstants.OverwriteIntoKeyword;
        public static readonly int Punctuator=ExtentMask | SparkConstants.Punctuator;
        public static readonly int SetDropKeyword=ExtentMask | SparkConstants.SetDropKeyword;
        public static readonly int ShallowDeepKeyword=ExtentMask | SparkConstants.ShallowDeepKeyword;
        public static readonly int TablesViewsKeyword=ExtentMask | SparkConstants.TablesViewsKeyword;
        public static readonly int TypeAliasKeyword=ExtentMask | SparkConstants.TypeAliasKeyword;
        public static readonly int FromOrInKeyword=ExtentMask | SparkConstants.FromOrInKeyword;
        public static readonly int DropAction=ExtentMask | SparkConstants.DropAction;
        /// <summary>
        /// Worked comparison: if SparkConstants.Atom held 12, Atom here would hold 65548. A code
        /// equal to 12 would then match the base constant but not this field, and a code equal to
        /// 65548 would match this field but not the base constant.
        /// </summary>
        public static readonly int Atom=ExtentMask | SparkConstants.Atom;
        public static readonly int Expr=ExtentMask | SparkConstants.Expr;
        public static readonly int CalculationOperationBase=ExtentMask | SparkConstants.CalculationOperationBase;
        public static readonly int BinaryOperationBase=ExtentMask | SparkConstants.BinaryOperationBase;
        public static readonly int PivotColumnList=ExtentMask | SparkConstants.PivotColumnList;
        public static readonly int SelectBodyClause=ExtentMask | SparkConstants.SelectBodyClause;
        public static readonly int Compound=ExtentMask | SparkConstants.Compound;
        public static readonly int PositionIdentifier=ExtentMask | SparkConstants.PositionIdentifier;
        public static readonly int SetItem=ExtentMask | SparkConstants.SetItem;
        /// <summary>
        /// A new entry follows the same one-line pattern; its base value needs to be non-negative
        /// and below 65536 for the tagged code to stay distinct and reversible.
        /// </summary>
        public static readonly int Stat=ExtentMask | SparkConstants.Stat;

    }
}
