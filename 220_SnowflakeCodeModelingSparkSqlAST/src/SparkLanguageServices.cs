//
// Spark SQL Language Services.
//

using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.Common.Text;
using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.CodeModeling.Spark.Sql.Tools.PrettyPrinter;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Miberia.Assessment.AssessmentMode;
using System.Runtime.CompilerServices;



    namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    public partial class SparkLanguageServices: LanguageServices
    {
        /// <summary>
        /// Language name handed to the LanguageServices base through the InitName override; it is a
        /// constant, so every instance reports the same "SparkSQL".
        /// </summary>
        protected override string InitName => "SparkSQL";
        /// <summary>
        /// Spark SQL line comments start with the single mark "--", as in "SELECT 1 -- note"; no
        /// other line comment mark is listed.
        /// </summary>
        protected override ImmutableArray<string> InitLineCommentMarks() =>
            ImmutableArray.Create("--");
        protected override ImmutableArray<(string, string)> InitBlockCommentMarks() =>
            ImmutableArray.Create(("/*", "*/"));
        /// <summary>
        /// The triple for commented-out AST marks reuses "--", the line comment mark above, for its
        /// first two items and leaves the third item null.
        /// </summary>
        protected override (string, string, string) InitCommentedAstMarks() =>("--","--",null);
        /// <summary>
        /// Lines end at any of five characters: carriage return, line feed, next line (U+0085),
        /// line separator (U+2028) and paragraph separator (U+2029); the two true flags are passed
        /// to EolFinder as they stand.
        /// </summary>
        protected override EolFinder CreateEolFinder() =>
            new EolFinder(true,true,new char[] { '\r', '\n', '\u0085', '\u2028', '\u2029' });

        /// <summary>
        /// Builds the tables that tie Spark node types to the ANSI SQL parent set below, writes
        /// them into the caller's setup variable and returns a reference to that same variable.
        /// [UnscopedRef] is what lets a method return an out parameter by ref; out parameters are
        /// scoped to the call by default, so without it the compiler rejects the ref return.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
        {
            var noIndexes = System.Array.Empty<int>();
            // Sets of Spark tag constants. The first 83 hold one compound tag each, in the same
            // order as compoundTypeNames and compoundMap (InitiallyDeferrable at 0 through
            // RemoveWidget at 82). The next 16, AlterChangeKeyword through FromOrInKeyword, hold
            // one non-compound tag each, the same count Init passes to RegisterNonCompoundCount,
            // so the singles end at index 98. After them come 11 sets grouping several tags, such
            // as the five Drop* kinds or the two PositionIdentifier kinds. Inserting a set before
            // index 83 would move every later compound away from its name and map index.
            int[][] compoundSets = new int[][]
            {
                new int[]{ SparkTaggedConstants.InitiallyDeferrable }, new int[]{ SparkTaggedConstants.NoRelyConstraint }, new int[]{ SparkTaggedConstants.TimeSeriesColumnItem },
                new int[]{ SparkTaggedConstants.AlterColumnComment }, new int[]{ SparkTaggedConstants.AlterColumnDefinition }, new int[]{ SparkTaggedConstants.MaskDrop },
                new int[]{ SparkTaggedConstants.MaskSet }, new int[]{ SparkTaggedConstants.SetDropNotNull }, new int[]{ SparkTaggedConstants.SyncIdentity },
                new int[]{ SparkTaggedConstants.DropAlterTableAction }, new int[]{ SparkTaggedConstants.DropConstraint }, new int[]{ SparkTaggedConstants.DropForeignKey },
                new int[]{ SparkTaggedConstants.DropPartition }, new int[]{ SparkTaggedConstants.DropPrimaryKey }, new int[]{ SparkTaggedConstants.DropRowFilter },
                new int[]{ SparkTaggedConstants.AddPartition }, new int[]{ SparkTaggedConstants.AddTableElement }, new int[]{ SparkTaggedConstants.DropColumnDefinition },
                new int[]{ SparkTaggedConstants.PartitionSetLocation }, new int[]{ SparkTaggedConstants.RecoverPartitions }, new int[]{ SparkTaggedConstants.RenamePartition },
                new int[]{ SparkTaggedConstants.SetLocation }, new int[]{ SparkTaggedConstants.SetOwnerTo }, new int[]{ SparkTaggedConstants.SetRowFilter },
                new int[]{ SparkTaggedConstants.SetSerde }, new int[]{ SparkTaggedConstants.SetUnsetTags }, new int[]{ SparkTaggedConstants.WithSerdeProperties },
                new int[]{ SparkTaggedConstants.AlterViewOwnerTo }, new int[]{ SparkTaggedConstants.AnalyzeTable }, new int[]{ SparkTaggedConstants.ComputeStatistics },
                new int[]{ SparkTaggedConstants.ComputeStatisticsOptions }, new int[]{ SparkTaggedConstants.ForClause }, new int[]{ SparkTaggedConstants.PartitionClause },
                new int[]{ SparkTaggedConstants.CreateDbSchemaComment }, new int[]{ SparkTaggedConstants.WithDatabaseProperties }, new int[]{ SparkTaggedConstants.CreateDatabaseSchema },
                new int[]{ SparkTaggedConstants.TableCloneClause }, new int[]{ SparkTaggedConstants.Location }, new int[]{ SparkTaggedConstants.TableContentsSourceOption },
                new int[]{ SparkTaggedConstants.DataSourceOptions }, new int[]{ SparkTaggedConstants.DescribeTable }, new int[]{ SparkTaggedConstants.BinaryArgumentExpr },
                new int[]{ SparkTaggedConstants.BinaryExpr }, new int[]{ SparkTaggedConstants.LateralTableFactor }, new int[]{ SparkTaggedConstants.InsertIntoBody },
                new int[]{ SparkTaggedConstants.InsertStatementBody }, new int[]{ SparkTaggedConstants.MergeInsertSpecification }, new int[]{ SparkTaggedConstants.MergeUpdateSpecification },
                new int[]{ SparkTaggedConstants.IntegerDivision }, new int[]{ SparkTaggedConstants.Pivot }, new int[]{ SparkTaggedConstants.PivotColumnName },
                new int[]{ SparkTaggedConstants.PivotColumnNameList }, new int[]{ SparkTaggedConstants.PivotInClause }, new int[]{ SparkTaggedConstants.SelectExceptClause },
                new int[]{ SparkTaggedConstants.FromInSchema }, new int[]{ SparkTaggedConstants.LikeSqlNameOrRegex }, new int[]{ SparkTaggedConstants.ShowFunctions },
                new int[]{ SparkTaggedConstants.ShowTablesViews }, new int[]{ SparkTaggedConstants.ConcatStat }, new int[]{ SparkTaggedConstants.DatabaseProperties },
                new int[]{ SparkTaggedConstants.DeleteStatement }, new int[]{ SparkTaggedConstants.LateralView }, new int[]{ SparkTaggedConstants.LocalVariableSet },
                new int[]{ SparkTaggedConstants.LocalVariableSetParen }, new int[]{ SparkTaggedConstants.MaskClause }, new int[]{ SparkTaggedConstants.Name },
                new int[]{ SparkTaggedConstants.Optimize }, new int[]{ SparkTaggedConstants.Options }, new int[]{ SparkTaggedConstants.ParameterDeclarationValue },
                new int[]{ SparkTaggedConstants.PartitionLocation }, new int[]{ SparkTaggedConstants.PositionIdentifierAfter }, new int[]{ SparkTaggedConstants.PositionIdentifierFirst },
                new int[]{ SparkTaggedConstants.QueryParameter }, new int[]{ SparkTaggedConstants.Refresh }, new int[]{ SparkTaggedConstants.RowFilter },
                new int[]{ SparkTaggedConstants.RowFilterStatement }, new int[]{ SparkTaggedConstants.SetStatement }, new int[]{ SparkTaggedConstants.Statement },
                new int[]{ SparkTaggedConstants.Using }, new int[]{ SparkTaggedConstants.UsingColumns }, new int[]{ SparkTaggedConstants.ZOrderClause },
                new int[]{ SparkTaggedConstants.CreateWidget }, new int[]{ SparkTaggedConstants.RemoveWidget }, new int[]{ SparkTaggedConstants.AlterChangeKeyword },
                new int[]{ SparkTaggedConstants.BinaryOperator }, new int[]{ SparkTaggedConstants.DatabaseSchemaKeyword }, new int[]{ SparkTaggedConstants.DelimitedIdent },
                new int[]{ SparkTaggedConstants.DescOrDescribeKeyword }, new int[]{ SparkTaggedConstants.FunctionKindKeyword }, new int[]{ SparkTaggedConstants.Ident },
                new int[]{ SparkTaggedConstants.Keyword }, new int[]{ SparkTaggedConstants.Operator }, new int[]{ SparkTaggedConstants.OverwriteIntoKeyword },
                new int[]{ SparkTaggedConstants.Punctuator }, new int[]{ SparkTaggedConstants.SetDropKeyword }, new int[]{ SparkTaggedConstants.ShallowDeepKeyword },
                new int[]{ SparkTaggedConstants.TablesViewsKeyword }, new int[]{ SparkTaggedConstants.TypeAliasKeyword }, new int[]{ SparkTaggedConstants.FromOrInKeyword },
                new int[]{ SparkTaggedConstants.DropConstraint, SparkTaggedConstants.DropForeignKey, SparkTaggedConstants.DropPartition, SparkTaggedConstants.DropPrimaryKey, SparkTaggedConstants.DropRowFilter },
                new int[]{ SparkTaggedConstants.Keyword, SparkTaggedConstants.AlterChangeKeyword, SparkTaggedConstants.Operator, SparkTaggedConstants.BinaryOperator, SparkTaggedConstants.DatabaseSchemaKeyword, SparkTaggedConstants.DescOrDescribeKeyword, SparkTaggedConstants.FunctionKindKeyword, SparkTaggedConstants.OverwriteIntoKeyword, SparkTaggedConstants.Punctuator, SparkTaggedConstants.SetDropKeyword, SparkTaggedConstants.ShallowDeepKeyword, SparkTaggedConstants.TablesViewsKeyword, SparkTaggedConstants.FromOrInKeyword },
                new int[]{ SparkTaggedConstants.BinaryExpr, SparkTaggedConstants.QueryParameter },
                new int[]{ SparkTaggedConstants.IntegerDivision },
                new int[]{ SparkTaggedConstants.IntegerDivision },
                new int[]{ SparkTaggedConstants.PivotColumnName, SparkTaggedConstants.PivotColumnNameList },
                new int[]{ SparkTaggedConstants.Pivot, SparkTaggedConstants.SelectExceptClause },
                new int[]{ SparkTaggedConstants.NoRelyConstraint, SparkTaggedConstants.DropConstraint, SparkTaggedConstants.DropForeignKey, SparkTaggedConstants.DropPartition, SparkTaggedConstants.DropPrimaryKey, SparkTaggedConstants.DropRowFilter, SparkTaggedConstants.WithSerdeProperties, SparkTaggedConstants.AlterViewOwnerTo, SparkTaggedConstants.AnalyzeTable, SparkTaggedConstants.ComputeStatistics, SparkTaggedConstants.ComputeStatisticsOptions, SparkTaggedConstants.ForClause, SparkTaggedConstants.PartitionClause, SparkTaggedConstants.WithDatabaseProperties, SparkTaggedConstants.TableCloneClause, SparkTaggedConstants.Location, SparkTaggedConstants.TableContentsSourceOption, SparkTaggedConstants.DataSourceOptions, SparkTaggedConstants.PivotColumnName, SparkTaggedConstants.PivotColumnNameList, SparkTaggedConstants.PivotInClause, SparkTaggedConstants.ConcatStat, SparkTaggedConstants.DatabaseProperties, SparkTaggedConstants.LocalVariableSet, SparkTaggedConstants.LocalVariableSetParen, SparkTaggedConstants.MaskClause, SparkTaggedConstants.Options, SparkTaggedConstants.PartitionLocation, SparkTaggedConstants.Refresh, SparkTaggedConstants.RowFilter, SparkTaggedConstants.RowFilterStatement, SparkTaggedConstants.Using, SparkTaggedConstants.UsingColumns, SparkTaggedConstants.ZOrderClause },
                new int[]{ SparkTaggedConstants.PositionIdentifierAfter, SparkTaggedConstants.PositionIdentifierFirst },
                new int[]{ SparkTaggedConstants.LocalVariableSet, SparkTaggedConstants.LocalVariableSetParen },
                new int[]{ SparkTaggedConstants.Optimize, SparkTaggedConstants.Statement, SparkTaggedConstants.CreateWidget, SparkTaggedConstants.RemoveWidget },
            };

            // Flat run of records: a tag from the ANSI SQL parent, a count n, then the n Spark
            // tags listed under it. For example Deferrable, 1, InitiallyDeferrable is one record
            // of three ints, and AlterColumnAction, 7 is followed by exactly seven tags ending
            // with PositionIdentifier. There is no separator between records, so the count is the
            // only thing marking where the next one starts and must equal the tags after it. A
            // Spark tag may sit under several parents, as DeleteStatement does under
            // DeleteStatement, Delete and DataManipulationLanguage.
            int[] compoundDescendantsIndex = new int[]
            {
                Miberia.AnsiSql.AST.SqlTaggedConstants.Deferrable, 1, SparkTaggedConstants.InitiallyDeferrable,
                Miberia.AnsiSql.AST.SqlTaggedConstants.Compound, 44, SparkTaggedConstants.InitiallyDeferrable, SparkTaggedConstants.TimeSeriesColumnItem, SparkTaggedConstants.AlterColumnComment, SparkTaggedConstants.AlterColumnDefinition, SparkTaggedConstants.MaskDrop,
                SparkTaggedConstants.MaskSet, SparkTaggedConstants.SetDropNotNull, SparkTaggedConstants.SyncIdentity, SparkTaggedConstants.DropAlterTableAction, SparkTaggedConstants.AddPartition, SparkTaggedConstants.AddTableElement,
                SparkTaggedConstants.DropColumnDefinition, SparkTaggedConstants.PartitionSetLocation, SparkTaggedConstants.RecoverPartitions, SparkTaggedConstants.RenamePartition, SparkTaggedConstants.SetLocation, SparkTaggedConstants.SetOwnerTo,
                SparkTaggedConstants.SetRowFilter, SparkTaggedConstants.SetSerde, SparkTaggedConstants.SetUnsetTags, SparkTaggedConstants.CreateDbSchemaComment, SparkTaggedConstants.CreateDatabaseSchema, SparkTaggedConstants.DescribeTable,
                SparkTaggedConstants.BinaryArgumentExpr, SparkTaggedConstants.LateralTableFactor, SparkTaggedConstants.InsertIntoBody, SparkTaggedConstants.InsertStatementBody, SparkTaggedConstants.MergeInsertSpecification, SparkTaggedConstants.MergeUpdateSpecification,
                SparkTaggedConstants.FromInSchema, SparkTaggedConstants.LikeSqlNameOrRegex, SparkTaggedConstants.ShowFunctions, SparkTaggedConstants.ShowTablesViews, SparkTaggedConstants.DeleteStatement, SparkTaggedConstants.LateralView,
                SparkTaggedConstants.Name, SparkTaggedConstants.ParameterDeclarationValue, SparkTaggedConstants.SetStatement, SparkTaggedConstants.Expr, SparkTaggedConstants.BinaryOperationBase, SparkTaggedConstants.SelectBodyClause,
                SparkTaggedConstants.Compound, SparkTaggedConstants.PositionIdentifier, SparkTaggedConstants.Stat,
                Miberia.AnsiSql.AST.SqlTaggedConstants.ColumnNameElement, 1, SparkTaggedConstants.TimeSeriesColumnItem,
                Miberia.AnsiSql.AST.SqlTaggedConstants.AlterColumnAction, 7, SparkTaggedConstants.AlterColumnComment, SparkTaggedConstants.MaskDrop, SparkTaggedConstants.MaskSet, SparkTaggedConstants.SetDropNotNull, SparkTaggedConstants.SyncIdentity, SparkTaggedConstants.SetUnsetTags,
                SparkTaggedConstants.PositionIdentifier,
                Miberia.AnsiSql.AST.SqlTaggedConstants.AlterTableAction, 11, SparkTaggedConstants.AlterColumnDefinition, SparkTaggedConstants.DropAlterTableAction, SparkTaggedConstants.AddPartition, SparkTaggedConstants.AddTableElement, SparkTaggedConstants.PartitionSetLocation, SparkTaggedConstants.RecoverPartitions,
                SparkTaggedConstants.RenamePartition, SparkTaggedConstants.SetLocation, SparkTaggedConstants.SetOwnerTo, SparkTaggedConstants.SetRowFilter, SparkTaggedConstants.SetSerde,
                Miberia.AnsiSql.AST.SqlTaggedConstants.AddTableElement, 1, SparkTaggedConstants.AddTableElement,
                Miberia.AnsiSql.AST.SqlTaggedConstants.DropColumnDefinition, 1, SparkTaggedConstants.DropColumnDefinition,
                Miberia.AnsiSql.AST.SqlTaggedConstants.DropTableElement, 1, SparkTaggedConstants.DropColumnDefinition,
                Miberia.AnsiSql.AST.SqlTaggedConstants.OwnerTo, 1, SparkTaggedConstants.SetOwnerTo,
                Miberia.AnsiSql.AST.SqlTaggedConstants.Ident, 1, SparkTaggedConstants.Ident,
                Miberia.AnsiSql.AST.SqlTaggedConstants.Atom, 3, SparkTaggedConstants.Ident, SparkTaggedConstants.TypeAliasKeyword, SparkTaggedConstants.Atom,
                Miberia.AnsiSql.AST.SqlTaggedConstants.TypeAliasKeywordBase, 1, SparkTaggedConstants.TypeAliasKeyword,
                Miberia.AnsiSql.AST.SqlTaggedConstants.Keyword, 1, SparkTaggedConstants.TypeAliasKeyword,
                Miberia.AnsiSql.AST.SqlTaggedConstants.DataDefinitionLanguage, 1, SparkTaggedConstants.CreateDatabaseSchema,
                Miberia.AnsiSql.AST.SqlTaggedConstants.Stat, 9, SparkTaggedConstants.CreateDatabaseSchema, SparkTaggedConstants.DescribeTable, SparkTaggedConstants.FromInSchema, SparkTaggedConstants.LikeSqlNameOrRegex, SparkTaggedConstants.ShowFunctions, SparkTaggedConstants.ShowTablesViews, SparkTaggedConstants.DeleteStatement,
                SparkTaggedConstants.SetStatement, SparkTaggedConstants.Stat,
                Miberia.AnsiSql.AST.SqlTaggedConstants.ArgumentBase, 1, SparkTaggedConstants.BinaryArgumentExpr,
                Miberia.AnsiSql.AST.SqlTaggedConstants.Expr, 3, SparkTaggedConstants.BinaryArgumentExpr, SparkTaggedConstants.Expr, SparkTaggedConstants.BinaryOperationBase,
                Miberia.AnsiSql.AST.SqlTaggedConstants.TableFactor, 1, SparkTaggedConstants.LateralTableFactor,
                Miberia.AnsiSql.AST.SqlTaggedConstants.TableReference, 1, SparkTaggedConstants.LateralTableFactor,
                Miberia.AnsiSql.AST.SqlTaggedConstants.FromElement, 1, SparkTaggedConstants.LateralTableFactor,
                Miberia.AnsiSql.AST.SqlTaggedConstants.InsertIntoBody, 1, SparkTaggedConstants.InsertIntoBody,
                Miberia.AnsiSql.AST.SqlTaggedConstants.InsertStatementBody, 2, SparkTaggedConstants.InsertIntoBody, SparkTaggedConstants.InsertStatementBody,
                Miberia.AnsiSql.AST.SqlTaggedConstants.MergeQuerySpecification, 2, SparkTaggedConstants.MergeInsertSpecification, SparkTaggedConstants.MergeUpdateSpecification,
                Miberia.AnsiSql.AST.SqlTaggedConstants.MergeUpdateSpecification, 1, SparkTaggedConstants.MergeUpdateSpecification,
                Miberia.AnsiSql.AST.SqlTaggedConstants.DeleteStatement, 1, SparkTaggedConstants.DeleteStatement,
                Miberia.AnsiSql.AST.SqlTaggedConstants.Delete, 1, SparkTaggedConstants.DeleteStatement,
                Miberia.AnsiSql.AST.SqlTaggedConstants.DataManipulationLanguage, 1, SparkTaggedConstants.DeleteStatement,
                Miberia.AnsiSql.AST.SqlTaggedConstants.SelectBodyClause, 2, SparkTaggedConstants.LateralView, SparkTaggedConstants.SelectBodyClause,
                Miberia.AnsiSql.AST.SqlTaggedConstants.Name, 1, SparkTaggedConstants.Name,
                Miberia.AnsiSql.AST.SqlTaggedConstants.ParameterDeclarationValue, 1, SparkTaggedConstants.ParameterDeclarationValue,
                Miberia.AnsiSql.AST.SqlTaggedConstants.ParameterDeclaration, 1, SparkTaggedConstants.ParameterDeclarationValue,
            };

            // Names of the 83 compound types, where each position is the index used in
            // compoundSets and compoundMap; each string is spelled like the SparkTaggedConstants
            // member in the matching single set, e.g. "Pivot" at 49.
            string[] compoundTypeNames = new string[]{
                "InitiallyDeferrable","NoRelyConstraint","TimeSeriesColumnItem","AlterColumnComment","AlterColumnDefinition","MaskDrop",
                "MaskSet","SetDropNotNull","SyncIdentity","DropAlterTableAction","DropConstraint","DropForeignKey",
                "DropPartition","DropPrimaryKey","DropRowFilter","AddPartition","AddTableElement","DropColumnDefinition",
                "PartitionSetLocation","RecoverPartitions","RenamePartition","SetLocation","SetOwnerTo","SetRowFilter",
                "SetSerde","SetUnsetTags","WithSerdeProperties","AlterViewOwnerTo","AnalyzeTable","ComputeStatistics",
                "ComputeStatisticsOptions","ForClause","PartitionClause","CreateDbSchemaComment","WithDatabaseProperties","CreateDatabaseSchema",
                "TableCloneClause","Location","TableContentsSourceOption","DataSourceOptions","DescribeTable","BinaryArgumentExpr",
                "BinaryExpr","LateralTableFactor","InsertIntoBody","InsertStatementBody","MergeInsertSpecification","MergeUpdateSpecification",
                "IntegerDivision","Pivot","PivotColumnName","PivotColumnNameList","PivotInClause","SelectExceptClause",
                "FromInSchema","LikeSqlNameOrRegex","ShowFunctions","ShowTablesViews","ConcatStat","DatabaseProperties",
                "DeleteStatement","LateralView","LocalVariableSet","LocalVariableSetParen","MaskClause","Name",
                "Optimize","Options","ParameterDeclarationValue","PartitionLocation","PositionIdentifierAfter","PositionIdentifierFirst",
                "QueryParameter","Refresh","RowFilter","RowFilterStatement","SetStatement","Statement",
                "Using","UsingColumns","ZOrderClause","CreateWidget","RemoveWidget",
            };

            // Reverse of compoundTypeNames: each name maps back to its position, so
            // compoundMap[compoundTypeNames[i]] equals i for i from 0 to 82, as with "LateralView"
            // at 61. The collection initializer calls Add, so a repeated name throws
            // ArgumentException when this runs, and a compound added to the other tables but not
            // here has no entry to look up.
            Dictionary<string, int> compoundMap = new()
            {
                {"InitiallyDeferrable",0},{"NoRelyConstraint",1},{"TimeSeriesColumnItem",2},{"AlterColumnComment",3},{"AlterColumnDefinition",4},{"MaskDrop",5},
                {"MaskSet",6},{"SetDropNotNull",7},{"SyncIdentity",8},{"DropAlterTableAction",9},{"DropConstraint",10},{"DropForeignKey",11},
                {"DropPartition",12},{"DropPrimaryKey",13},{"DropRowFilter",14},{"AddPartition",15},{"AddTableElement",16},{"DropColumnDefinition",17},
                {"PartitionSetLocation",18},{"RecoverPartitions",19},{"RenamePartition",20},{"SetLocation",21},{"SetOwnerTo",22},{"SetRowFilter",23},
                {"SetSerde",24},{"SetUnsetTags",25},{"WithSerdeProperties",26},{"AlterViewOwnerTo",27},{"AnalyzeTable",28},{"ComputeStatistics",29},
                {"ComputeStatisticsOptions",30},{"ForClause",31},{"PartitionClause",32},{"CreateDbSchemaComment",33},{"WithDatabaseProperties",34},{"CreateDatabaseSchema",35},
                {"TableCloneClause",36},{"Location",37},{"TableContentsSourceOption",38},{"DataSourceOptions",39},{"DescribeTable",40},{"BinaryArgumentExpr",41},
                {"BinaryExpr",42},{"LateralTableFactor",43},{"InsertIntoBody",44},{"InsertStatementBody",45},{"MergeInsertSpecification",46},{"MergeUpdateSpecification",47},
                {"IntegerDivision",48},{"Pivot",49},{"PivotColumnName",50},{"PivotColumnNameList",51},{"PivotInClause",52},{"SelectExceptClause",53},
                {"FromInSchema",54},{"LikeSqlNameOrRegex",55},{"ShowFunctions",56},{"ShowTablesViews",57},{"ConcatStat",58},{"DatabaseProperties",59},
                {"DeleteStatement",60},{"LateralView",61},{"LocalVariableSet",62},{"LocalVariableSetParen",63},{"MaskClause",64},{"Name",65},
                {"Optimize",66},{"Options",67},{"ParameterDeclarationValue",68},{"PartitionLocation",69},{"PositionIdentifierAfter",70},{"PositionIdentifierFirst",71},
                {"QueryParameter",72},{"Refresh",73},{"RowFilter",74},{"RowFilterStatement",75},{"SetStatement",76},{"Statement",77},
                {"Using",78},{"UsingColumns",79},{"ZOrderClause",80},{"CreateWidget",81},{"RemoveWidget",82},
            };

            // Bundles the tables with the settings given to the base: the ANSI SQL language
            // services instance as Parent and "Spark" as Prefix. LastNodeType is 98, which is also
            // the index of FromOrInKeyword, the last single-tag set in compoundSets; Extent is
            // passed as 1.
            setup = new()
            {
                Parent = Miberia.AnsiSql.AST.SqlLanguageServices.Instance,
                Extent = 1,
                LastNodeType = 98,
                CompoundSets = compoundSets,
                DescendantsInfo = compoundDescendantsIndex,
                CompoundNames = compoundTypeNames,
                CompoundMap = compoundMap,
                Prefix = "Spark",
            };
            // Returns a reference to the caller's own setup variable, not a copy, so a caller
            // binding the result by ref reaches the same storage just filled in.
            return ref setup;
        }

        /// <summary>
        /// Runs from the static constructor; it registers a non-compound count of 16, equal to the
        /// number of non-compound single sets in compoundSets, and returns a Nil so the call has a
        /// value to store in InitToken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static Nil Init()
        {
            RegisterNonCompoundCount(16);
            return default;
        }

        /// <summary>
        /// Each call returns a fresh SparkTemplateReader; no reader is kept between calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TemplateReader GetTemplateReader() => new SparkTemplateReader();

        [ExcludeFromCodeCoverage]
        public override SingleLanguageTemplate GetPrettyPrinterTemplate()
        {
            // Reads "SparkTemplate.pp" for SparkPrettyPrinter on the first call and caches it in
            // template, so later calls return the cached template without reading again. Because
            // ??= tests only for null, a null result from ReadTemplate would be read again on the
            // next call.
            return template ??=
                ReadTemplate<SparkPrettyPrinter>("SparkTemplate.pp");
        }

        /// <summary>
        /// When the base reports that the language set changed, the shared SparkPrettyPrinter is
        /// reset; the template cached by GetPrettyPrinterTemplate is not cleared here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override void OnLanguageSetUpdated() =>
            SparkPrettyPrinter.Reset();

        /// <summary>
        /// Every read returns the shared SparkPrettyPrinter.Instance rather than building a
        /// printer, so any state on it is shared by all callers and is what OnLanguageSetUpdated
        /// resets.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override IPrettyPrinter PrettyPrinter => SparkPrettyPrinter.Instance;

        /// <summary>
        /// The runtime runs this static constructor once, before the type is first used, so
        /// Instance and InitToken are set exactly once per application domain.
        /// </summary>
        static SparkLanguageServices()
        {
            Instance = new();
            // Init comes second, after Instance is assigned, so the single SparkLanguageServices
            // object already exists when RegisterNonCompoundCount is called; InitToken only keeps
            // the Nil that Init returns.
            InitToken = Init();
        }
    }
}
