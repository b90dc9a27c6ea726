/*
 * Extends the ANSI SQL parser with Snowflake syntax. The constructor adjusts the inherited
 * reserved-function and statement-start sets, and the overrides supply a scanner, a comments
 * filter, identifier rules and token aliasing (TEMP for TEMPORARY). The private factories turn
 * scanned tokens into typed AST atoms through the ToAtom overloads, which return null for a null
 * token. Those atoms are then put together into Snowflake nodes such as DDL configuration elements
 * (keyword, assign operator, value), clustering, copy grants, comments, identity and table-scope
 * options.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.SnowFlake.Parser
{
    /// <summary>
    /// Class that includes the parsing of extended syntax for SnowFlake Procedural SQL
    /// </summary>
    public partial class SfParser : SqlParser
    {
        /// <summary>
        /// Static, so every parser instance shares it. IsDdlSentence matches token text (val)
        /// against it, not token kinds.
        /// </summary>
        protected static readonly HashSet<string> SqlDataStartTokens = new HashSet<string>();
        /// <summary>
        /// Token kinds that IsIdent accepts as identifiers before it defers to the base rule. Being
        /// static, it is shared by every parser instance.
        /// </summary>
        private static HashSet<int> idents;
        private static HashSet<int> NamesValidation;

        /// <summary>
        /// Shared mapper that CreateIcebergStringProperty uses to find the DdlConfigurationOption
        /// for a property keyword token.
        /// </summary>
        private static SfKeywordMapper mapper;

        #region Sync Points

        /// <summary>
        /// Recovery and expectation sets for error handling. All are static and shared by every
        /// instance.
        /// </summary>
        private static StartSet StatementStart;
        private static readonly FollowSet CompoundStatFollow;
        private static readonly FollowSet ExceptionHandlerFollow;
        private static readonly ExpectedTokenSetup EndExpect;
        private static readonly ExpectedTokenSetup SemicolonExpect;
        private static readonly ExpectedTokenSetup DollarDollarExpect;

        private static readonly RecoverySetup QueryRecovery;

        #endregion


        #region ?
        /// <summary>
        /// Token kinds for Snowflake-specific reserved function names. The constructor unions them
        /// into the inherited set; keep them in step with the string set on the next line.
        /// </summary>
        private readonly HashSet<int> snowflakeReservedFunctionNames = new HashSet<int>() { Miberia.AnsiSql.Parser.Tokens._CHAR, Miberia.AnsiSql.Parser.Tokens._COLLATE, Miberia.AnsiSql.Parser.Tokens._INSERT, Miberia.AnsiSql.Parser.Tokens._REPEAT, Miberia.AnsiSql.Parser.Tokens._REPLACE };
        /// <summary>
        /// Text spellings of the same five names in the same order. The constructor merges these
        /// into ReservedFunctionNamesValues, so a name added to only one of the two sets would
        /// leave those sets out of step.
        /// </summary>
        private readonly HashSet<string> snowflakeReservedFunctionNamesValues = new HashSet<string>() { "CHAR", "COLLATE", "INSERT", "REPEAT", "REPLACE" };


        /// <summary>
        /// Virtual, so a derived parser can replace the set. Here it holds only BEGIN.
        /// </summary>
        protected virtual HashSet<int> InvalidDeclareVariableNames { get; } = new HashSet<int> { Miberia.AnsiSql.Parser.Tokens._BEGIN };

        /// <summary>
        /// Virtual set of token kinds. It holds the built-in type keywords plus PROCEDURE,
        /// FUNCTION, TABLE and BEGIN, and takes TIMESTAMP_TZ from the unqualified Tokens class
        /// while every other entry comes from the ANSI SQL tokens.
        /// </summary>
        protected virtual HashSet<int> InvalidUdtTypes { get; } = new HashSet<int> { Miberia.AnsiSql.Parser.Tokens._DATE, Miberia.AnsiSql.Parser.Tokens._DATETIME,  Miberia.AnsiSql.Parser.Tokens._INTERVAL,
            Miberia.AnsiSql.Parser.Tokens._GEOGRAPHY, Miberia.AnsiSql.Parser.Tokens._GEOMETRY, Miberia.AnsiSql.Parser.Tokens._TIME, Miberia.AnsiSql.Parser.Tokens._TIMETZ, Miberia.AnsiSql.Parser.Tokens._TIMESTAMP, Miberia.AnsiSql.Parser.Tokens._TIMESTAMP_LTZ,
            Miberia.AnsiSql.Parser.Tokens._TIMESTAMP_NTZ, Miberia.AnsiSql.Parser.Tokens._TIMESTAMPTZ, Tokens._TIMESTAMP_TZ, Miberia.AnsiSql.Parser.Tokens._CHAR, Miberia.AnsiSql.Parser.Tokens._CHARACTER, Miberia.AnsiSql.Parser.Tokens._NVARCHAR,
            Miberia.AnsiSql.Parser.Tokens._BYTEINT, Miberia.AnsiSql.Parser.Tokens._BIGINT, Miberia.AnsiSql.Parser.Tokens._BINARY, Miberia.AnsiSql.Parser.Tokens._BOOLEAN, Miberia.AnsiSql.Parser.Tokens._DECIMAL, Miberia.AnsiSql.Parser.Tokens._DOUBLE, Miberia.AnsiSql.Parser.Tokens._FLOAT,
            Miberia.AnsiSql.Parser.Tokens._INT, Miberia.AnsiSql.Parser.Tokens._INTEGER, Miberia.AnsiSql.Parser.Tokens._NUMBER, Miberia.AnsiSql.Parser.Tokens._NUMERIC, Miberia.AnsiSql.Parser.Tokens._OBJECT, Miberia.AnsiSql.Parser.Tokens._REAL, Miberia.AnsiSql.Parser.Tokens._SMALLINT,
            Miberia.AnsiSql.Parser.Tokens._STRING, Miberia.AnsiSql.Parser.Tokens._TINYINT, Miberia.AnsiSql.Parser.Tokens._VARBINARY, Miberia.AnsiSql.Parser.Tokens._VARCHAR, Miberia.AnsiSql.Parser.Tokens._VARIANT, Miberia.AnsiSql.Parser.Tokens._PROCEDURE,
            Miberia.AnsiSql.Parser.Tokens._FUNCTION, Miberia.AnsiSql.Parser.Tokens._TABLE, Miberia.AnsiSql.Parser.Tokens._BEGIN };

        private static StartSet IfStart;
        private static RecoverySetup IfStatRecovery;
        #endregion


        /// <summary>
        /// Both arguments are optional and passed straight to the base parser. The body then edits
        /// the inherited, per-instance sets, so each parser gets its own adjusted copy.
        /// </summary>
        public SfParser(ISqlParsingErrorMessageCustomizer parsingErrorCustomizer = null, bool isDynamicSqlContext = false)
            : base(parsingErrorCustomizer, isDynamicSqlContext: isDynamicSqlContext)
        {
            // The union runs before the removals below. CHAR is in the Snowflake set but is
            // removed again at the end, so it is absent once construction finishes.
            ReservedFunctionNames.UnionWith(snowflakeReservedFunctionNames);
            ReservedFunctionNamesValues.UnionWith(snowflakeReservedFunctionNamesValues);

            // Each removal drops the kind and its spelling together, so the kind set and the
            // string set keep matching entries.
            ReservedFunctionNames.Remove(Miberia.AnsiSql.Parser.Tokens._LEAD);
            ReservedFunctionNamesValues.Remove("LEAD");

            ReservedFunctionNames.Remove(Miberia.AnsiSql.Parser.Tokens._PERIOD);
            ReservedFunctionNamesValues.Remove("PERIOD");

            ReservedFunctionNames.Remove(Miberia.AnsiSql.Parser.Tokens._POSITION);
            ReservedFunctionNamesValues.Remove("POSITION");

            ReservedFunctionNames.Remove(Miberia.AnsiSql.Parser.Tokens._CHAR);
            ReservedFunctionNamesValues.Remove("CHAR");


            // These three words are added as extra statement starters. They are added as lowercase
            // text.
            SqlStartTokens.Add("get");
            SqlStartTokens.Add("put");
            SqlStartTokens.Add("use");
        }

        /// <summary>
        /// A token counts as an identifier if its kind is a reserved function name or is in the
        /// shared idents set. Otherwise the base rule decides. So a reserved function name such as
        /// INSERT can still appear where a name is expected.
        /// </summary>
        protected override bool IsIdent(Token token)
        {
            var kind = token.kind;
            if (ReservedFunctionNames.Contains(kind))
                return true;
            if (idents.Contains(kind))
                return true;

            return base.IsIdent(token);
        }

        /// <summary>
        /// Gets the <see cref="Scanner"/> to apply to the <paramref name="buffer"/>.
        /// </summary>
        /// <param name="buffer">The <see cref="Buffer"/> containing the text to parser.</param>
        /// <returns>The new instance of the <see cref="Scanner"/>.</returns>
        protected override Miberia.AnsiSql.Parser.Scanner GetScanner(Zenletia.Parsers.Coco.Buffer buffer)
        {
            // Builds a fresh scanner over the buffer on each call. The same Scanner type is
            // returned here and in CreateScanner, so it must derive from both declared scanner
            // bases.
            return new Scanner(buffer);
        }

        /// <summary>
        /// Gets the <see cref="Scanner"/> to apply to the <paramref name="buffer"/>.
        /// </summary>
        /// <param name="buffer">The <see cref="Buffer"/> containing the text to parser.</param>
        /// <returns>The new instance of the <see cref="Scanner"/>.</returns>
        protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Zenletia.Parsers.Coco.Buffer buffer)
        {
            return new Scanner(buffer);
        }
        #region assigments

        /// <summary>
        /// The scanner argument is ignored. The filter is built around this parser instance
        /// instead.
        /// </summary>
        protected override Zenletia.Common.Tools.Parser.CommentsFilter CreateCommentsFilter(Zenletia.Common.Tools.Parser.Scanner scanner)
        {
            return new SfCommentsFilter(this);
        }

        #endregion


        /// <summary>
        /// Compares the token's exact text with SqlDataStartTokens, so the result depends on
        /// spelling rather than on the token kind.
        /// </summary>
        private bool IsDdlSentence(Token tk)
        {
            return SqlDataStartTokens.Contains(tk.val);

        }

        /// <summary>
        /// Accepts a token when the base matcher does or when the token's alias kind equals the
        /// requested kind. For example, a TEMP token matches a request for TEMPORARY, but not the
        /// other way round.
        /// </summary>
        public override bool MatchToken(Token tk, int kind)
        {
            return base.MatchToken(tk, kind) || kind == GetAliasKind(tk);
        }

        /// <summary>
        /// The only alias is TEMP to TEMPORARY. Every other token gets -1, meaning it has no alias.
        /// </summary>
        private int GetAliasKind(Token tk)
        {
            if (tk.kind == Miberia.AnsiSql.Parser.Tokens._TEMP)
            {
                return Miberia.AnsiSql.Parser.Tokens._TEMPORARY;
            }
            return -1;
        }

        #region SqlAtoms

        /// <summary>
        /// Wraps any top-level script element in an SfQuery so it can be used as a Snowflake
        /// sentence.
        /// </summary>
        public SfSentence CreateSentence(IScriptTopLevelElement query)
        {
            return new SfQuery(query);
        }

        /// <summary>
        /// Each ToAtom overload returns null for a null token. Optional grammar tokens that were
        /// never scanned therefore become null atoms, and the position metadata comes from the
        /// token itself.
        /// </summary>
        private SfOperator ToAtom(Token token, Miberia.SnowFlake.Sql.Ast.Operator sfOperator)
        {
            if (token == null) return null;

            AtomMetadata position;
            return new SfOperator(token.val, sfOperator, ref CreateAtomMetadata(token, out position));
        }

        private SfKeyword ToAtom(Token token, Miberia.SnowFlake.Sql.Ast.Keyword keywordKind)
        {
            if (token == null) return null;

            AtomMetadata position;
            return new SfKeyword(token.val, keywordKind, ref CreateAtomMetadata(token, out position));
        }

        private SfDdlConfigurationKeyword ToAtom(Token tk, DdlConfigurationOption kind)
        {
            if (tk == null)
                return null;

            AtomMetadata md;
            return new SfDdlConfigurationKeyword(tk.val, kind, ref CreateAtomMetadata(tk, out md));
        }

        private SfLanguagueNameKeyword ToAtom(Token tk, Miberia.SnowFlake.Sql.Ast.LanguageName kind)
        {
            if (tk == null)
                return null;

            AtomMetadata md;
            return new SfLanguagueNameKeyword(tk.val, kind, ref CreateAtomMetadata(tk, out md));
        }

        /// <summary>
        /// A null mode becomes an empty Option. A non-null mode is converted implicitly, so callers
        /// can pass null when the parameter has no IN/OUT mode.
        /// </summary>
        private SfParameterDeclaration CreateDefaultParameterDeclaration(SqlBaseParameterMode mode, SqlName name, SqlDataType dataType, SqlDefaultClause defaultClause)
        {
            Option<ISqlParameterMode> modeOption = Option.Empty;
            if (mode != null)
                modeOption = mode;

            return new SfParameterDeclaration(name, modeOption, dataType,
                defaultClause);
        }


        /// <summary>
        /// Wraps a CLONE statement so it can be used as a table source.
        /// </summary>
        private SfCloneTableSource CreateCloneTableSource(SfCloneStatement cloneStatement)
        {
            return new SfCloneTableSource(cloneStatement);
        }

        private SqlCollate CreateCollate(Token collate, Token name)
        {
            // Turns the single collation-name token into a one-part name with no separator tokens.
            // It then reuses the overload that takes a built name.
            var collateName = CreateName(new List<Token>() { name }, new List<Token>());

            return CreateCollate(collate, collateName);
        }

        private SfVolatileTableScope CreateVolatileScope(Token volatileToken)
        {
            // VOLATILE uses the ANSI keyword enum, while TRANSIENT in the next factory uses the
            // Snowflake keyword enum.
            return new SfVolatileTableScope(ToAtom(volatileToken, Miberia.AnsiSql.AST.Keyword.Volatile));
        }

        private SfTransientTableScope CreateTransientScope(Token transientToken)
        {
            return new SfTransientTableScope(ToAtom(transientToken, Miberia.SnowFlake.Sql.Ast.Keyword.Transient));
        }

        private SfIdentityColumnOption CreateSfIdentityColumnOption(Token tkident, SqlParenthesizedExpr expr, SqlOrderIdentityOption orderOpt)
        {
            // A null parenthesized expression or order option becomes an empty Option. This lets
            // the identity keyword stand alone or carry either part.
            Option<SqlParenthesizedExpr> identityParenthesizedExpr = expr != null ? expr : Option.Empty;
            Option<SqlOrderIdentityOption> orderOption = orderOpt != null ? orderOpt : Option.Empty;
            return new SfIdentityColumnOption(ToAtom(tkident, Miberia.AnsiSql.AST.Keyword.Identity), identityParenthesizedExpr, orderOption);
        }
        #endregion

        protected override SqlClusterBy CreateClusterBy(SqlClusterStart clusterStart, Token by, Token lpar, IList<SqlExpr> elements, IList<Token> commas, Token rpar)
        {
            // Pairs the clustering expressions with their separating commas through ToCommaSeq.
            // The BY and parenthesis tokens become keyword and punctuator atoms around that
            // sequence.
            return new SfClusterBy(clusterStart, ToAtom(by, Miberia.AnsiSql.AST.Keyword.By), ToAtom(lpar, global::Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(elements, commas), ToAtom(rpar, global::Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        private SfSecure CreateSecure(Token secureToken)
        {
            return new SfSecure(ToAtom(secureToken, Miberia.SnowFlake.Sql.Ast.Keyword.Secure));
        }

        #region Dynamic Tables

        /// <summary>
        /// Either token may be null; ToAtom then yields a null atom for it.
        /// </summary>
        private SfOrAlter CreateOrAlter(Token orToken, Token alterToken)
        {
            var or = ToAtom(orToken, Miberia.AnsiSql.AST.Keyword.Or);
            var alter = ToAtom(alterToken, Miberia.AnsiSql.AST.Keyword.Alter);
            return new SfOrAlter(or, alter);
        }

        /// <summary>
        /// The settings factories below each fix the DdlConfigurationOption and hand the keyword,
        /// '=' token and value to one of the shared builders at the end of this region.
        /// </summary>
        private SfSimpleDdlConfigurationElement CreateDataRetentionTimeInDays(Token dataRetentionTimeInDaysToken, Token assignToken, Token integerLiteralToken)
        {
            return CreateSimpleDdlLiteralConfigurationElement(DdlConfigurationOption.DataRetentionTimeInDays, dataRetentionTimeInDaysToken, assignToken, integerLiteralToken);
        }

        private SfSimpleDdlConfigurationElement CreateMaxDataExtensionTimeInDays(Token maxDataExtensionTimeInDaysToken, Token assignToken, Token integerLiteralToken)
        {
            return CreateSimpleDdlLiteralConfigurationElement(DdlConfigurationOption.MaxDataExtensionTimeInDays, maxDataExtensionTimeInDaysToken, assignToken, integerLiteralToken);
        }

        private SfSimpleDdlConfigurationElement CreateChangeTracking(Token changeTrackingToken, Token assignToken, Token boolLiteralToken)
        {
            return CreateSimpleDdlLiteralConfigurationElement(DdlConfigurationOption.ChangeTracking, changeTrackingToken, assignToken, boolLiteralToken);
        }

        private SfSimpleDdlConfigurationElement CreateErrorLogging(Token errorLoggingToken, Token assignToken, Token boolLiteralToken)
        {
            return CreateSimpleDdlLiteralConfigurationElement(DdlConfigurationOption.ErrorLogging, errorLoggingToken, assignToken, boolLiteralToken);
        }

        private SfSimpleDdlConfigurationElement CreateDefaultDdlCollation(Token defaultCollationToken, Token assignToken, Token collationStringLiteral)
        {
            return CreateSimpleDdlLiteralConfigurationElement(DdlConfigurationOption.DefaultDdlCollation, defaultCollationToken, assignToken, collationStringLiteral);
        }

        /// <summary>
        /// WAREHOUSE takes a name rather than a literal, so it uses the identifier-valued builder.
        /// </summary>
        private SfSimpleDdlConfigurationElement CreateWarehouseSetting(Token warehouseToken, Token assignToken, SqlName warehouseName)
        {
            return CreateSimpleDdlIdentConfigurationElement(DdlConfigurationOption.Warehouse, warehouseToken, assignToken, warehouseName);
        }

        /// <summary>
        /// Maps the value token's kind to a mode: AUTO gives Auto, FULL gives Full, INCREMENTAL
        /// gives Incremental. Any other kind throws NotImplementedException. Unlike the ToAtom
        /// helpers, a null value token fails here when its kind is read.
        /// </summary>
        private SfSimpleDdlConfigurationElement CreateRefreshModeSetting(Token refreshModeToken, Token assignToken, Token refreshModeValue)
        {
            var modeValue = refreshModeValue.kind == Tokens._AUTO ? RefreshModeType.Auto :
                refreshModeValue.kind == Miberia.AnsiSql.Parser.Tokens._FULL ? RefreshModeType.Full :
                refreshModeValue.kind == Tokens._INCREMENTAL ? RefreshModeType.Incremental :
                throw new NotImplementedException($"RefreshModeValue {refreshModeValue.kind.ToString()} is not supported.");

            // The chosen enum value is cast explicitly to SfRefreshModeTypeKeyword before being
            // stored as the element's value.
            return CreateRefreshModeConfigurationElement(DdlConfigurationOption.Refresh_Mode, refreshModeToken, assignToken, (SfRefreshModeTypeKeyword)modeValue);
        }

        private SfSimpleDdlConfigurationElement CreateTargetLagTimeSetting(Token targetLagToken, Token assignToken, Token targetLagLiteral)
        {
            // Both TARGET_LAG forms use the Target_Lag option. This one stores a literal, while
            // the DOWNSTREAM form below stores a keyword atom.
            return CreateSimpleDdlLiteralConfigurationElement(DdlConfigurationOption.Target_Lag, targetLagToken, assignToken, targetLagLiteral);
        }

        private SfSimpleDdlConfigurationElement CreateTargetLagDownstreamSetting(Token targetLagToken, Token assignToken, Token downstreamToken)
        {
            return CreateDownstreamConfigurationElement(DdlConfigurationOption.Target_Lag, targetLagToken, assignToken, downstreamToken);
        }

        private SfSimpleDdlConfigurationElement CreateStreamDdlConfigurationElement(Token elementToken, Token assignToken, Token boolLiteralToken)
        {
            // Chooses the option from the keyword token itself: APPEND_ONLY, INSERT_ONLY or
            // SHOW_INITIAL_ROWS. Any other kind throws NotImplementedException, so each new stream
            // option needs its own branch here.
            var configOption = elementToken.kind == Tokens._APPEND_ONLY ? DdlConfigurationOption.AppendOnly :
                elementToken.kind == Tokens._INSERT_ONLY ? DdlConfigurationOption.InsertOnly :
                elementToken.kind == Tokens._SHOW_INITIAL_ROWS ? DdlConfigurationOption.ShowInitialRows :
                throw new NotImplementedException($"StreamDdlConfigurationElement {elementToken.kind.ToString()} is not supported.");

            return CreateSimpleDdlLiteralConfigurationElement(configOption, elementToken, assignToken, boolLiteralToken);
        }

        /// <summary>
        /// Creates a simple DDL configuration element with a literal value.
        /// Example: DATA_RETENTION_TIME_IN_DAYS = 1
        /// </summary>
        private SfSimpleDdlConfigurationElement CreateSimpleDdlLiteralConfigurationElement(DdlConfigurationOption configurationOption,
            Token configurationKeywordToken, Token assignToken, Token literalValueToken)
        {

            // Every builder in this region creates the same three parts: the option keyword atom,
            // the '=' as an Assign operator atom, and a value wrapper. Only the value wrapper
            // differs between builders.
            var keyword = ToAtom(configurationKeywordToken, configurationOption);
            var assignOperator = ToAtom(assignToken, Miberia.AnsiSql.AST.Operator.Assign);
            // The raw literal is wrapped in SfDdlLiteralConfigurationValue, not in a literal
            // expression as the comment clause does.
            var literal = CreateLiteral(literalValueToken);
            return new SfSimpleDdlConfigurationElement(keyword, assignOperator, new SfDdlLiteralConfigurationValue(literal));
        }

        private SfSimpleDdlConfigurationElement CreateDownstreamConfigurationElement(DdlConfigurationOption configurationOption,
            Token configurationKeywordToken, Token assignToken, Token downstreamValueToken)
        {

            var keyword = ToAtom(configurationKeywordToken, configurationOption);
            var assignOperator = ToAtom(assignToken, Miberia.AnsiSql.AST.Operator.Assign);
            // The value is kept as a DOWNSTREAM keyword atom, not as a literal.
            var downstreamValue = ToAtom(downstreamValueToken, Miberia.SnowFlake.Sql.Ast.Keyword.Downstream);
            return new SfSimpleDdlConfigurationElement(keyword, assignOperator, new SfDownstreamConfigurationValue(downstreamValue));
        }

        private SfSimpleDdlConfigurationElement CreateRefreshModeConfigurationElement(DdlConfigurationOption configurationOption,
            Token configurationKeywordToken, Token assignToken, SfRefreshModeTypeKeyword refreshModeValue)
        {

            var keyword = ToAtom(configurationKeywordToken, configurationOption);
            var assignOperator = ToAtom(assignToken, Miberia.AnsiSql.AST.Operator.Assign);
            // The refresh mode value comes in already converted, so this builder makes no atom for
            // it.
            return new SfSimpleDdlConfigurationElement(keyword, assignOperator, new SfRefreshModeConfigurationValue(refreshModeValue));
        }

        private SfSimpleDdlConfigurationElement CreateSimpleDdlIdentConfigurationElement(DdlConfigurationOption configurationOption,
            Token configurationKeywordToken, Token assignToken, SqlName identValue)
        {

            var keyword = ToAtom(configurationKeywordToken, configurationOption);
            var assignOperator = ToAtom(assignToken, Miberia.AnsiSql.AST.Operator.Assign);
            // The value is a parsed SqlName, which is why this builder takes no value token.
            return new SfSimpleDdlConfigurationElement(keyword, assignOperator, new SfDdlIdentConfigurationValue(identValue));
        }
        #endregion

        #region Iceberg Tables

        /// <summary>
        /// Creates a simple DDL configuration element with a literal value.
        /// Example: DATA_RETENTION_TIME_IN_DAYS = 1
        /// </summary>
        private SfSimpleDdlConfigurationElement CreateIcebergStringProperty(Token configurationKeywordToken,
            Token assignToken, Token literalValueToken)
        {

            // The configuration option is not fixed by the caller but looked up from the keyword
            // token through the shared mapper. It then goes through the same literal builder as
            // the other settings.
            var configurationOption = mapper.GetKeyword<DdlConfigurationOption>(configurationKeywordToken, nameof(DdlConfigurationOption));
            return CreateSimpleDdlLiteralConfigurationElement(configurationOption, configurationKeywordToken, assignToken, literalValueToken);
        }

        private SfSimpleDdlConfigurationElement CreateStorageSerializationPolicySetting(Token configurationKeywordToken, Token assignToken, SqlName policyValue)
        {
            // The policy value is a name, so it goes through the identifier-valued builder with
            // the StorageSerializationPolicy option.
            return CreateSimpleDdlIdentConfigurationElement(DdlConfigurationOption.StorageSerializationPolicy, configurationKeywordToken, assignToken, policyValue);
        }
        #endregion

        private SfCopyGrants CreateCopyGrants(Token copyToken, Token grantsToken)
        {
            // COPY comes from the ANSI keyword enum and GRANTS from the Snowflake one.
            var copy = ToAtom(copyToken, Miberia.AnsiSql.AST.Keyword.Copy_);

            var grants = ToAtom(grantsToken, Miberia.SnowFlake.Sql.Ast.Keyword.Grants);

            return new SfCopyGrants(copy, grants);
        }

        private SfCommentClause CreateCommentClause(Token commentToken, Token assignToken, Token stringToken)
        {
            var commentKeyword = ToAtom(commentToken, Miberia.SnowFlake.Sql.Ast.Keyword.Comment);
            var assign = ToAtom(assignToken, Miberia.AnsiSql.AST.Operator.Assign);
            var literal = CreateLiteral(stringToken);
            // Unlike the DDL settings, the string literal is wrapped in a literal expression
            // before it is stored.
            return new SfCommentClause(commentKeyword, assign, CreateLiteralExpression(literal));
        }

        #region Secure Views

        /// <summary>
        /// Wraps an existing copy-grants node so it can be used as a view option. The next factory
        /// does the same for a clustering clause.
        /// </summary>
        private SfViewCopyGrants CreateViewCopyGrants(SfCopyGrants copyGrants)
        {
            return new SfViewCopyGrants(copyGrants);
        }

        private SfViewClusterBy CreateViewClusterBy(SqlClusterBy clusterBy)
        {
            return new SfViewClusterBy(clusterBy);
        }

        #endregion
    }
}
