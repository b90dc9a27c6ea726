/*
 * Builds DB2-flavoured syntax-tree nodes for keywords, operators, punctuators and one constant
 * through a single shared factory object. Each factory method takes a kind value, or in one case a
 * literal value, plus optional comments. It asks CreateEmitMetadata to build metadata tied to
 * Db2LanguageServices.Instance and hands that metadata by reference to the node's constructor.
 * Callers reach the methods through the static Instance, and creating it installs a comma
 * separator factory that every user of that generic type shares, so that side effect happens as
 * soon as the class is first used.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
    public partial class Db2Emit : Emit
    {    
#pragma warning disable S3218
        /// <summary>
        /// The single shared instance, which nothing else can create because the constructor is
        /// private. As a static readonly initializer, it runs the constructor once during type
        /// initialization, before Instance or any other static member of Db2Emit is first read.
        /// </summary>
        public static readonly Db2Emit Instance = new();
#pragma warning restore S3218

        /// <summary>
        /// The constructor only assigns the static delegate
        /// SeparatorFactory&lt;SqlComma&gt;.NewSeparator, replacing whatever was stored there
        /// before for every user of that generic type, not just for DB2 code. The lambda reads
        /// SqlEmit.Instance and calls Comma() each time a separator is requested rather than
        /// capturing one result. Code that builds comma separators before Db2Emit has been touched
        /// sees whatever value the delegate held then.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private Db2Emit() => 
            SeparatorFactory<SqlComma>.NewSeparator = () => SqlEmit.Instance.Comma();

        /// <summary>
        /// The factory methods below share this shape. CreateEmitMetadata receives the DB2 language
        /// services and the optional comments, and its result is passed with ref straight into the
        /// node's constructor, so the constructor gets a reference to that metadata rather than a
        /// copy. Omitting comments passes null through. ExcludeFromCodeCoverage keeps these
        /// one-line wrappers out of coverage reports.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2OnOffTrueFalseKeepKeyword OnOffTrueFalseKeepKeyword(OnOffTrueFalseKeep kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        /// <summary>
        /// The parameter type Operator names the kind, while the result is the DB2 node wrapping
        /// it. Most methods here use the same pairing of a plain kind type with a Db2-prefixed node
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2Operator Operator(Operator kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        [ExcludeFromCodeCoverage]
        public Db2PartitionKeyword PartitionKeyword(Partition kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        [ExcludeFromCodeCoverage]
        public Db2PartitionNumKeyword PartitionNumKeyword(DbPartitionNum kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        [ExcludeFromCodeCoverage]
        public Db2Punctuator Punctuator(Punctuator kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        [ExcludeFromCodeCoverage]
        public Db2QuotedValueStringDelimiterKeyword QuotedValueStringDelimiterKeyword(QuotedValueStringDelimiter kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        [ExcludeFromCodeCoverage]
        public Db2ReadFetchKeyword ReadFetchKeyword(ReadFetch kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        [ExcludeFromCodeCoverage]
        public Db2RecordDelimKeyword RecordDelimKeyword(RecordDelimRecord_Delimiter kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        [ExcludeFromCodeCoverage]
        public Db2ReplicationRandomKeyword ReplicationRandomKeyword(ReplicationRandom kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        [ExcludeFromCodeCoverage]
        public Db2RowColumnKeyword RowColumnKeyword(RowColumn kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        [ExcludeFromCodeCoverage]
        public Db2RowTableBlockinsertKeyword RowTableBlockinsertKeyword(RowTableBlockinsert kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        [ExcludeFromCodeCoverage]
        public Db2SampledUnsampledKeyword SampledUnsampledKeyword(SampledUnsampled kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        [ExcludeFromCodeCoverage]
        public Db2SingleYesDoubleNoKeyword SingleYesDoubleNoKeyword(SingleYesDoubleNo kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        [ExcludeFromCodeCoverage]
        public Db2SizeKindKeyword SizeKindKeyword(SizeKind kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        [ExcludeFromCodeCoverage]
        public Db2SkipRowsKeyword SkipRowsKeyword(SkipRowsSkip_Rows kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        [ExcludeFromCodeCoverage]
        public Db2SqlstateSqlcodeKeyword SqlstateSqlcodeKeyword(SqlstateSqlcode kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        /// <summary>
        /// The kind parameter's type has the same name as this method. Only types are looked up in
        /// a parameter's type position, so the method name does not hide the type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2StatementInformationKeyword StatementInformationKeyword(StatementInformationKeyword kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        [ExcludeFromCodeCoverage]
        public Db2StaticAdaptiveKeyword StaticAdaptiveKeyword(StaticAdaptive kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        [ExcludeFromCodeCoverage]
        public Db2StringSubtypeKeyword StringSubtypeKeyword(StringSubtype kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        [ExcludeFromCodeCoverage]
        public Db2SymmetricHighLowKeyword SymmetricHighLowKeyword(SymmetricHighLow kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        [ExcludeFromCodeCoverage]
        public Db2SystemUserKeyword SystemUserKeyword(SystemUser kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        [ExcludeFromCodeCoverage]
        public Db2TextInternalBinaryFixedKeyword TextInternalBinaryFixedKeyword(TextInternalBinaryFixed kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        [ExcludeFromCodeCoverage]
        public Db2TimeRoundNanosTimeExtraZerosKeyword TimeRoundNanosTimeExtraZerosKeyword(TimeRoundNanosTimeExtraZeros kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        [ExcludeFromCodeCoverage]
        public Db2TimestampTokenKeyword TimestampTokenKeyword(TimestampToken kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        [ExcludeFromCodeCoverage]
        public Db2TreatXmlcastKeyword TreatXmlcastKeyword(TreatXmlcastKeywords kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        [ExcludeFromCodeCoverage]
        public Db2TruncStringKeyword TruncStringKeyword(TruncStringTruncate_String kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        [ExcludeFromCodeCoverage]
        public Db2TypeAliasKeyword TypeAliasKeyword(Db2TypeAlias kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        /// <summary>
        /// Unlike the other methods, this one wraps a LiteralValue rather than a kind. The node
        /// therefore carries the literal itself, with the same DB2 metadata and comments handling
        /// as the keyword nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2TypeStringConstant TypeStringConstant(LiteralValue value, Comments? comments = default) => 
            new(value, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        [ExcludeFromCodeCoverage]
        public Db2UriLocationKeyword UriLocationKeyword(UriLocation kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        [ExcludeFromCodeCoverage]
        public Db2UserGroupRoleKeyword UserGroupRoleKeyword(UserGroupRole kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        [ExcludeFromCodeCoverage]
        public Db2UserSchemaMemberKeyword UserSchemaMemberKeyword(UserSchemaMember kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
        /// <summary>
        /// Like every method here, this one runs the node constructor on each call and caches
        /// nothing, so repeated calls with the same kind each build their own node and their own
        /// metadata.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2YesNoKeyword YesNoKeyword(YesNo kind, Comments? comments = default) => 
            new(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
    }
}
