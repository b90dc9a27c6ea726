/*
 * Builds Snowflake SQL syntax-tree nodes through the single shared instance. Each public composite
 * builder supplies the fixed tokens of its construct (ANSI keywords and punctuators from
 * SqlEmit.Instance, Snowflake keywords from this class's Keyword) and passes them with the
 * caller's parts to an internal Create method that only calls the node constructor. The leaf
 * methods at the end build single tokens, each with metadata from CreateEmitMetadata and
 * SfLanguageServices.Instance. Constructing the instance also installs the factory that
 * comma-separated sequences use for new separators.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
using AnsiPunctuator = Miberia.AnsiSql.AST.Punctuator;
using SfKeywordKind = Miberia.SnowFlake.Sql.Ast.Keyword;

namespace Miberia.SnowFlake.Sql.Ast
{
    public partial class SfEmit
        : Emit
    {
        /// <summary>
        /// Assigns a static delegate, so the side effect happens once, when Instance is created.
        /// The lambda reads SqlEmit.Instance on each call rather than at construction, so each new
        /// separator is a fresh ANSI comma token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private SfEmit()
        {
            SeparatorFactory<SqlComma>.NewSeparator = () => SqlEmit.Instance.Comma();
        }


        /// <summary>
        /// This initializer is the only caller of the private constructor, so the first use of
        /// SfEmit's static members installs the comma separator factory.
        /// </summary>
        public static readonly SfEmit Instance = new SfEmit();

        /// <summary>
        /// Produces UNPIVOT ( valueColumn FOR nameColumn IN columnNamesList ). UNPIVOT comes from
        /// the Snowflake keyword set and the rest from ANSI. The same comments value is attached to
        /// every token built here, including both parentheses. A null columnNamesList becomes a new
        /// empty list, so the node never holds null there.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfUnpivot Unpivot(SqlFromElement relatedQuery, SqlName valueColumn, SqlName nameColumn, SqlColumnNameList columnNamesList = null,
            Comments comments = default)
            => CreateUnpivot(relatedQuery, Instance.Keyword(SfKeywordKind.Unpivot, comments), SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments),
                valueColumn, SqlEmit.Instance.Keyword(AnsiKeyword.For, comments), nameColumn, SqlEmit.Instance.Keyword(AnsiKeyword.In, comments), 
                columnNamesList ?? SqlEmit.Instance.ColumnNameList(), SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments));
        /// <summary>
        /// Takes every token already built and substitutes no defaults, so any null passed here
        /// reaches the node unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfUnpivot CreateUnpivot(SqlFromElement relatedQuery, SfKeyword unpivot, SqlPunctuator lpar, SqlName valueColumn,
            SqlKeyword @for, SqlName nameColumn, SqlKeyword @in, SqlColumnNameList columnNamesList, SqlPunctuator rpar)
            => new SfUnpivot(relatedQuery, unpivot, lpar, valueColumn, @for, nameColumn, @in, columnNamesList, rpar);


        /// <summary>
        /// Only the USE keyword receives the comments. The storage kind keyword and the name are
        /// used as given, so their comments must be set when they are built.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfUseStatement UseStatement(SfStorageKindKeyword storageKind, SqlName name, Comments comments= default)
            => CreateUseStatement(Instance.Keyword(SfKeywordKind.Use, comments), storageKind, name);
        [ExcludeFromCodeCoverage]
        internal SfUseStatement CreateUseStatement(SfKeyword use, SfStorageKindKeyword storageKind, SqlName name)
            => new SfUseStatement(use, storageKind, name);


        /// <summary>
        /// Each parenthesis is optional. A null lpar or rpar falls back to this instance's
        /// usingLparDefaultValue or usingRparDefaultValue field, and false yields
        /// Option&lt;SqlPunctuator&gt;.Empty. For example, Using(lpar: true, rpar: false) emits
        /// USING ( with no closing token. Null arguments become an empty sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfUsing Using(bool? lpar=null, Sequence<ISqlUsingItem, SqlComma> arguments= null, bool? rpar= null, SqlAsCorrelationName alias= null, Comments comments= default)
            => CreateUsing(SqlEmit.Instance.Keyword(AnsiKeyword.Using, comments), (lpar ?? this.usingLparDefaultValue) ? SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, 
                                                                arguments ?? Sequence<ISqlUsingItem, SqlComma>.Empty, (rpar ?? this.usingRparDefaultValue) ? SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments) : Option<SqlPunctuator>.Empty, 
                                                                Option.New(alias));
        /// <summary>
        /// Each optional token must already be wrapped in an Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfUsing CreateUsing(SqlKeyword @using, Option<SqlPunctuator> lpar, Sequence<ISqlUsingItem, SqlComma> arguments, Option<SqlPunctuator> rpar, Option<SqlAsCorrelationName> alias)
            => new SfUsing(@using, lpar, arguments, rpar, alias);


        /// <summary>
        /// Produces USING TEMPLATE ( query ), and both parentheses are always present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfUsingTemplateTableSource UsingTemplateTableSource(ISqlQuery query, Comments comments= default)
            => CreateUsingTemplateTableSource(SqlEmit.Instance.Keyword(AnsiKeyword.Using, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Template, comments),
                                               SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments), query, SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments));
        /// <summary>
        /// Takes the four tokens around the query as given and adds no defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfUsingTemplateTableSource CreateUsingTemplateTableSource(SqlKeyword @using, SqlKeyword template, SqlPunctuator lpar, ISqlQuery query,
                                                           SqlPunctuator rpar)
            => new SfUsingTemplateTableSource(@using, template, lpar, query, rpar);


        /// <summary>
        /// Creates no tokens and takes no comments, so the mode and expression pass straight
        /// through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfVariableDeclarationSpecification VariableDeclarationSpecification(SfVariableDeclarationMode mode, SqlExpr expr)
            => CreateVariableDeclarationSpecification(mode, expr);
        [ExcludeFromCodeCoverage]
        internal SfVariableDeclarationSpecification CreateVariableDeclarationSpecification(SfVariableDeclarationMode mode, SqlExpr expr)
            => new SfVariableDeclarationSpecification(mode, expr);


        /// <summary>
        /// Produces WHEN condition THEN followed by the insert bodies. A null sequence becomes
        /// empty, so a WHEN clause with no inserts is still a valid node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfWhenIntoStatement WhenIntoStatement(SqlExpr condition, Sequence<SqlInsertIntoBody> insertIntoValues= null, Comments comments= default)
            => CreateWhenIntoStatement(SqlEmit.Instance.Keyword(AnsiKeyword.When, comments), condition, SqlEmit.Instance.Keyword(AnsiKeyword.Then, comments),
                                        insertIntoValues ?? Sequence<SqlInsertIntoBody>.Empty);
        [ExcludeFromCodeCoverage]
        internal SfWhenIntoStatement CreateWhenIntoStatement(SqlKeyword @when, SqlExpr condition, SqlKeyword then,
            Sequence<SqlInsertIntoBody> insertIntoValues)
            => new SfWhenIntoStatement(@when, condition, then, insertIntoValues);


        /// <summary>
        /// The condition is always wrapped in parentheses. Only the WHILE keyword and the two
        /// parentheses get the comments, and the loop body keeps its own.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfWhile While(SqlExpr condition, SqlBaseLoopBody body, Comments comments= default)
            => CreateWhile(SqlEmit.Instance.Keyword(AnsiKeyword.While, comments), SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments), 
                            condition, SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments), body);
        [ExcludeFromCodeCoverage]
        internal SfWhile CreateWhile(SqlKeyword @while, SqlPunctuator lpar, SqlExpr condition, SqlPunctuator rpar, SqlBaseLoopBody body)
            => new SfWhile(@while, lpar, condition, rpar, body);


        #region Comments
        /// <summary>
        /// Starts from an empty Comments value and adds all four positions at once. Any null
        /// sequence is passed on to Add as null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Comments Comments(Sequence<IComment> above= null, Sequence<IComment> left= null, Sequence<IComment> right= null, Sequence<IComment> below= null)
            => new Comments().Add(above, left, right, below);
        /// <summary>
        /// Same as the overload above, but also passes atomText on to Add.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Comments Comments(string atomText, Sequence<IComment> above = null, Sequence<IComment> left = null, Sequence<IComment> right = null, Sequence<IComment> below = null)
            => new Comments().Add(atomText, above, left, right, below);
        #endregion


        /// <summary>
        /// Every leaf builder from here down follows this pattern. The metadata returned by
        /// CreateEmitMetadata is passed by ref into the node constructor, its out value is
        /// discarded, and the Snowflake language services are always used.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfAtBeforeKeyword AtBeforeKeyword(AtBefore kind, Comments comments = default)
            => new SfAtBeforeKeyword(kind, ref CreateEmitMetadata(SfLanguageServices.Instance, comments, out _));

        [ExcludeFromCodeCoverage]
        public SfCascadeRestrictKeyword CascadeRestrictKeyword(CascadeRestrict kind, Comments comments = default)
            => new SfCascadeRestrictKeyword(kind, ref CreateEmitMetadata(SfLanguageServices.Instance, comments, out _));

        [ExcludeFromCodeCoverage]
        public SfDdlConfigurationKeyword DdlConfigurationKeyword(DdlConfigurationOption kind, Comments comments = default)
            => new SfDdlConfigurationKeyword(kind, ref CreateEmitMetadata(SfLanguageServices.Instance, comments, out _));

        /// <summary>
        /// The string value is stored as passed, and no quoting is added here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDollarQuotedString DollarQuotedString(string value, Comments comments = default)
            => new SfDollarQuotedString(value, ref CreateEmitMetadata(SfLanguageServices.Instance, comments, out _));

        [ExcludeFromCodeCoverage]
        public SfFileTypeKeyword FileTypeKeyword(FileType kind, Comments comments = default)
            => new SfFileTypeKeyword(kind, ref CreateEmitMetadata(SfLanguageServices.Instance, comments, out _));

        [ExcludeFromCodeCoverage]
        public SfFirstAllKeyword FirstAllKeyword(FirstAll kind, Comments comments = default)
            => new SfFirstAllKeyword(kind, ref CreateEmitMetadata(SfLanguageServices.Instance, comments, out _));

        /// <summary>
        /// Unpivot and UseStatement call this with SfKeywordKind values to get Snowflake-specific
        /// keywords. ANSI keywords in this file come from SqlEmit.Instance instead.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfKeyword Keyword(Keyword kind, Comments comments = default)
            => new SfKeyword(kind, ref CreateEmitMetadata(SfLanguageServices.Instance, comments, out _));

        [ExcludeFromCodeCoverage]
        public SfLanguagueNameKeyword LanguagueNameKeyword(LanguageName kind, Comments comments = default)
            => new SfLanguagueNameKeyword(kind, ref CreateEmitMetadata(SfLanguageServices.Instance, comments, out _));

        [ExcludeFromCodeCoverage]
        public SfMultiLineLiteral MultiLineLiteral(string value, Comments comments = default)
            => new SfMultiLineLiteral(value, ref CreateEmitMetadata(SfLanguageServices.Instance, comments, out _));

        [ExcludeFromCodeCoverage]
        public SfObjectConstructKeyword ObjectConstructKeyword(ObjectConstructName kind, Comments comments = default)
            => new SfObjectConstructKeyword(kind, ref CreateEmitMetadata(SfLanguageServices.Instance, comments, out _));

        /// <summary>
        /// Builds a Snowflake operator token. Nothing in this file calls it, since none of the
        /// composite builders here need an operator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfOperator Operator(Operator kind, Comments comments = default)
            => new SfOperator(kind, ref CreateEmitMetadata(SfLanguageServices.Instance, comments, out _));

        [ExcludeFromCodeCoverage]
        public SfProcedureBodyString ProcedureBodyString(string value, Comments comments = default)
            => new SfProcedureBodyString(value, ref CreateEmitMetadata(SfLanguageServices.Instance, comments, out _));

        /// <summary>
        /// Returns a Snowflake punctuator. The composite builders above use
        /// SqlEmit.Instance.Punctuator for their parentheses instead, so their tokens are ANSI
        /// punctuators.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfPunctuator Punctuator(Punctuator kind, Comments comments = default)
            => new SfPunctuator(kind, ref CreateEmitMetadata(SfLanguageServices.Instance, comments, out _));

        [ExcludeFromCodeCoverage]
        public SfRefreshModeTypeKeyword RefreshModeTypeKeyword(RefreshModeType kind, Comments comments = default)
            => new SfRefreshModeTypeKeyword(kind, ref CreateEmitMetadata(SfLanguageServices.Instance, comments, out _));

        [ExcludeFromCodeCoverage]
        public SfSystemFunctionNameKeyword SystemFunctionNameKeyword(SystemFunctionName kind, Comments comments = default)
            => new SfSystemFunctionNameKeyword(kind, ref CreateEmitMetadata(SfLanguageServices.Instance, comments, out _));

        [ExcludeFromCodeCoverage]
        public SfTimestampOffsetStatementKeyword TimestampOffsetStatementKeyword(TimestampOffsetStatement kind, Comments comments = default)
            => new SfTimestampOffsetStatementKeyword(kind, ref CreateEmitMetadata(SfLanguageServices.Instance, comments, out _));

        [ExcludeFromCodeCoverage]
        public SfShowObjectKindKeyword ShowObjectKindKeyword(ShowObjectKind kind, Comments comments = default)
            => new SfShowObjectKindKeyword(kind, ref CreateEmitMetadata(SfLanguageServices.Instance, comments, out _));

        /// <summary>
        /// Produces the storage kind keyword that UseStatement takes as its second argument. Its
        /// comments must be set here, because UseStatement does not apply its own comments to it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfStorageKindKeyword StorageKindKeyword(StorageKind kind, Comments comments = default)
            => new SfStorageKindKeyword(kind, ref CreateEmitMetadata(SfLanguageServices.Instance, comments, out _));
    }
}
