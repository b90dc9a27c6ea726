/*
 * Turns scanner tokens into Snowflake-specific syntax tree nodes for a parser that extends the
 * general SQL parser. The ToAtom overloads wrap one token's text and metadata together with a kind
 * value, and the argument's enum type picks the overload. Each returns null for a null token, so
 * optional grammar parts simply become absent atoms. Factory methods combine those atoms with
 * literals, names and finished sub-nodes into clauses, data types and DDL configuration elements.
 * Several factories classify a token by its kind through a conditional chain and throw
 * NotImplementedException for any kind they do not map. Static token sets and expected-token and
 * recovery setups are declared alongside.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
using AnsiOperator = Miberia.AnsiSql.AST.Operator;
using AnsiPunctuator = Miberia.AnsiSql.AST.Punctuator;
using Keyword = Miberia.SnowFlake.Sql.Ast.Keyword;
using Operator = Miberia.SnowFlake.Sql.Ast.Operator;
using Punctuator = Miberia.SnowFlake.Sql.Ast.Punctuator;
using LanguageName = Miberia.SnowFlake.Sql.Ast.LanguageName;

namespace Miberia.SnowFlake.Parser
{
    public partial class SnowParser : SqlParser
    {
        /// <summary>
        /// Holds token names as strings rather than kind numbers, and is protected so derived
        /// parsers can read it; the only entry names a double-dollar-sign body.
        /// </summary>
        protected static readonly HashSet<string> SqlDataStartTokens = new HashSet<string>(new[] { "SqlDoubleDollarSignBody" });

        #region Validation

        /// <summary>
        /// Admits only the identifier token kind.
        /// </summary>
        static HashSet<int> idents = new HashSet<int>() { Tokens._IDENT };

        /// <summary>
        /// Wider than idents: a literal token is accepted wherever an identifier is.
        /// </summary>
        static HashSet<int> NamesValidation = new HashSet<int>() { Tokens._IDENT, Tokens._LITERAL};
        #endregion

        private static StartSet StatementStart;

        /// <summary>
        /// Expects end of file, with an empty resume set, so no token is named as a point to resume
        /// from.
        /// </summary>
        static readonly ExpectedTokenSetup EndExpect = new ExpectedTokenSetup()
        {
            Expected = new[] { Tokens._ENDOFFILE },
            Resume = new StartSet()
        };

        /// <summary>
        /// Expects a semicolon; the resume set joins the tokens in StatementStart with end of file.
        /// </summary>
        static readonly ExpectedTokenSetup SemicolonExpect = new ExpectedTokenSetup()
        {
            Expected = new[] { Tokens._SCOLON},
            Resume = new StartSet(StatementStart, Tokens._ENDOFFILE)
        };

        /// <summary>
        /// Recovery flagged as error-based that stops looking, with SELECT or INSERT as the tokens
        /// it starts from.
        /// </summary>
        static readonly RecoverySetup QueryRecovery = new RecoverySetup()
        {
            SetIsErrorBased = true,
            StopLooking = true,
            StartSet = new StartSet(Tokens._SELECT, Tokens._INSERT)
        };


        /// <summary>
        /// Any top-level script element becomes a sentence by wrapping it in an SfQuery.
        /// </summary>
        public SfSentence CreateSentence(IScriptTopLevelElement query)
            => new SfQuery(query);

        /// <summary>
        /// Operator atoms carry the Snowflake operator kind; ANSI operators such as Assign go
        /// through the base class's overloads.
        /// </summary>
        private SfOperator ToAtom(Token token, Operator sfOperator)
        {
            if (token == null)
                return null;

            // The metadata built from the token is passed by reference into the atom.
            var atom = new SfOperator(token.val, sfOperator, ref CreateAtomMetadata(token));
            return atom;
        }

        /// <summary>
        /// Same null-in, null-out rule as the other ToAtom overloads, so a missing optional keyword
        /// yields no atom.
        /// </summary>
        private SfKeyword ToAtom(Token token, Keyword keywordKind)
        {
            if (token == null)
                return null;

            var atom = new SfKeyword(token.val, keywordKind, ref CreateAtomMetadata(token));
            return atom;
        }

        /// <summary>
        /// Tags a DDL option keyword with its DdlConfigurationOption, so
        /// DATA_RETENTION_TIME_IN_DAYS and the other options stay distinct after parsing.
        /// </summary>
        private SfDdlConfigurationKeyword ToAtom(Token tk, DdlConfigurationOption kind)
        {
            if (tk == null)
                return null;

            var atom = new SfDdlConfigurationKeyword(tk.val, kind, ref CreateAtomMetadata(tk));
            return atom;
        }

        /// <summary>
        /// Language keywords keep the LanguageName chosen by CreateSpecificLanguage.
        /// </summary>
        private SfLanguagueNameKeyword ToAtom(Token tk, LanguageName kind)
        {
            if (tk == null)
                return null;

            var atom = new SfLanguagueNameKeyword(tk.val, kind, ref CreateAtomMetadata(tk));
            return atom;
        }

        /// <summary>
        /// Builds a parameter that has a name, type and default but no parameter mode, by passing
        /// an empty Option.
        /// </summary>
        private SfParameterDeclaration CreateDefaultParameterDeclaration(SqlName name, SqlDataType dataType, SqlDefaultClause defaultClause)
                    => new  SfParameterDeclaration(name, Option<ISqlParameterMode>.Empty, dataType, defaultClause);

        private SfCloneTableSource CreateCloneTableSource(SfCloneStatement cloneStatement)
                => new SfCloneTableSource(cloneStatement);

        /// <summary>
        /// The single name token is wrapped as a one-part name, and the overload taking a name does
        /// the rest.
        /// </summary>
        private SqlCollate CreateCollate(Token collate, Token name)
        {
            var usName = CreateName(new List<Token>() { name });
            return CreateCollate(collate, usName);
        }

        /// <summary>
        /// VOLATILE is tagged with the ANSI keyword kind, while TRANSIENT below uses the Snowflake
        /// keyword kind.
        /// </summary>
        private SfVolatileTableScope CreateVolatileScope(Token volatileToken)
            => new SfVolatileTableScope(ToAtom(volatileToken, AnsiKeyword.Volatile));

        private SfTransientTableScope CreateTransientScope(Token transientToken)
            => new SfTransientTableScope(ToAtom(transientToken, Keyword.Transient));

        /// <summary>
        /// Overrides the base factory so CLUSTER BY yields a Snowflake node; ToCommaSeq pairs
        /// elements with separators, so "(a, b)" gives two expressions and one comma.
        /// </summary>
        protected override SqlClusterBy CreateClusterBy(SqlClusterStart clusterStart, Token by, Token lpar, IList<SqlExpr> elements, IList<Token> commas, Token rpar)
            => new SfClusterBy(
                clusterStart,
                ToAtom(by, AnsiKeyword.By),
                ToAtom(lpar, AnsiPunctuator.Lpar),
                ToCommaSeq <SqlExpr> (elements, commas),
                ToAtom(rpar, AnsiPunctuator.Rpar)
            );

        private SfSecure CreateSecure(Token secureToken)
            => new SfSecure(ToAtom(secureToken, Keyword.Secure));

        /// <summary>
        /// Each single-value option delegates to a shared builder and differs only in the
        /// DdlConfigurationOption it stamps on the keyword.
        /// </summary>
        private SfSimpleDdlConfigurationElement CreateDataRetentionTimeInDays(Token dataRetentionTimeInDaysToken, Token assignToken, Token integerLiteralToken)
            => CreateSimpleDdlLiteralConfigurationElement(DdlConfigurationOption.DataRetentionTimeInDays, dataRetentionTimeInDaysToken, assignToken, integerLiteralToken);

        private SfSimpleDdlConfigurationElement CreateMaxDataExtensionTimeInDays(Token maxDataExtensionTimeInDaysToken, Token assignToken, Token integerLiteralToken)
               => CreateSimpleDdlLiteralConfigurationElement(
                    DdlConfigurationOption.MaxDataExtensionTimeInDays,
                    maxDataExtensionTimeInDaysToken,
                    assignToken,
                    integerLiteralToken
                );

        private SfSimpleDdlConfigurationElement CreateChangeTracking(Token changeTrackingToken, Token assignToken, Token boolLiteralToken)
            => CreateSimpleDdlLiteralConfigurationElement(DdlConfigurationOption.ChangeTracking, changeTrackingToken, assignToken, boolLiteralToken);

        private SfSimpleDdlConfigurationElement CreateDefaultDdlCollation(Token defaultCollationToken, Token assignToken, Token collationStringLiteral)
            => CreateSimpleDdlLiteralConfigurationElement(DdlConfigurationOption.DefaultDdlCollation, defaultCollationToken, assignToken, collationStringLiteral);

        /// <summary>
        /// WAREHOUSE takes a parsed name rather than a literal, so it uses the identifier-valued
        /// builder.
        /// </summary>
        private SfSimpleDdlConfigurationElement CreateWarehouseSetting(Token warehouseToken, Token assignToken, SqlName warehouseName)
            => CreateSimpleDdlIdentConfigurationElement(DdlConfigurationOption.Warehouse, warehouseToken, assignToken, warehouseName);

        private SfSimpleDdlConfigurationElement CreateRefreshModeSetting(Token refreshModeToken, Token assignToken, Token refreshModeValue)
        {
                // Maps the value token's kind: AUTO gives Auto, FULL gives Full and INCREMENTAL
                // gives Incremental; any other kind throws before any node is built.
                var refreshMode = refreshModeValue.kind == Tokens._AUTO
                    ? RefreshModeType.Auto
                    : refreshModeValue.kind == Tokens._FULL
                        ? RefreshModeType.Full
                        : refreshModeValue.kind == Tokens._INCREMENTAL
                            ? RefreshModeType.Incremental
                            : throw new NotImplementedException($"RefreshModeValue {refreshModeValue.kind} is not supported.");

                return CreateRefreshModeConfigurationElement(
                    DdlConfigurationOption.Refresh_Mode,
                    refreshModeToken,
                    assignToken,
                    refreshMode
                );
        }

        /// <summary>
        /// TARGET_LAG with a literal value, such as a duration string, stores that literal.
        /// </summary>
        private SfSimpleDdlConfigurationElement CreateTargetLagTimeSetting(Token targetLagToken, Token assignToken, Token targetLagLiteral)
                => CreateSimpleDdlLiteralConfigurationElement(DdlConfigurationOption.Target_Lag, targetLagToken, assignToken, targetLagLiteral);

        /// <summary>
        /// The same Target_Lag option when its value is the DOWNSTREAM keyword; only the value node
        /// differs from the literal form.
        /// </summary>
        private SfSimpleDdlConfigurationElement CreateTargetLagDownstreamSetting(Token targetLagToken, Token assignToken, Token downstreamToken)
                => CreateDownstreamConfigurationElement(DdlConfigurationOption.Target_Lag, targetLagToken, assignToken, downstreamToken);

        private SfSimpleDdlConfigurationElement CreateStreamDdlConfigurationElement(Token elementToken, Token assignToken, Token boolLiteralToken)
        {
                // The option kind comes from the keyword token itself: APPEND_ONLY, INSERT_ONLY or
                // SHOW_INITIAL_ROWS; any other kind throws. The value is always handled as a
                // literal.
                var elementType = elementToken.kind == Tokens._APPEND_ONLY
                    ? DdlConfigurationOption.AppendOnly
                    : elementToken.kind == Tokens._INSERT_ONLY
                        ? DdlConfigurationOption.InsertOnly
                        : elementToken.kind == Tokens._SHOW_INITIAL_ROWS
                            ? DdlConfigurationOption.ShowInitialRows
                            : throw new NotImplementedException($"StreamDdlConfigurationElement {elementToken.kind} is not supported.");

                return CreateSimpleDdlLiteralConfigurationElement(
                    elementType,
                    elementToken,
                    assignToken,
                    boolLiteralToken
                );
        }

        /// <summary>
        /// Every element made here has the same three parts: option keyword, assign operator and
        /// value. The four builders differ only in how the value is wrapped.
        /// </summary>
        private SfSimpleDdlConfigurationElement CreateSimpleDdlLiteralConfigurationElement
             (DdlConfigurationOption configurationOption, Token configurationKeywordToken, Token assignToken, Token literalValueToken)
        {
                var configurationKeyword = ToAtom(configurationKeywordToken, configurationOption);
                var assignOperator = ToAtom(assignToken, AnsiOperator.Assign);
                // The literal is wrapped in a configuration value node, not a literal expression
                // as in the comment clause.
                var literalValue = CreateLiteral(literalValueToken);
                var literalConfiguration = new SfDdlLiteralConfigurationValue(literalValue);

                return new SfSimpleDdlConfigurationElement(configurationKeyword, assignOperator, literalConfiguration);
        }

        /// <summary>
        /// The value is kept as a keyword atom, not a literal, so the DOWNSTREAM token keeps its
        /// own keyword kind.
        /// </summary>
        private SfSimpleDdlConfigurationElement CreateDownstreamConfigurationElement
            (DdlConfigurationOption configurationOption, Token configurationKeywordToken, Token assignToken, Token downstreamValueToken)
        {
                var configurationKeyword = ToAtom(configurationKeywordToken, configurationOption);
                var assignOperator = ToAtom(assignToken, AnsiOperator.Assign);
                var downstreamKeyword = ToAtom(downstreamValueToken, Keyword.Downstream);
                var downstreamConfiguration = new SfDownstreamConfigurationValue(downstreamKeyword);

                return new SfSimpleDdlConfigurationElement(configurationKeyword, assignOperator, downstreamConfiguration);
        }

        /// <summary>
        /// The refresh mode arrives already classified, so this builder only adds the keyword and
        /// the operator.
        /// </summary>
        private SfSimpleDdlConfigurationElement CreateRefreshModeConfigurationElement
            (DdlConfigurationOption configurationOption, Token configurationKeywordToken, Token assignToken, SfRefreshModeTypeKeyword refreshModeValue)
        {
                var configurationKeyword = ToAtom(configurationKeywordToken, configurationOption);
                var assignOperator = ToAtom(assignToken, AnsiOperator.Assign);
                var configuration = new SfRefreshModeConfigurationValue(refreshModeValue);

                return new SfSimpleDdlConfigurationElement(configurationKeyword, assignOperator, configuration);
        }

        /// <summary>
        /// Identifier-valued options keep the SqlName whole inside an identifier configuration
        /// value.
        /// </summary>
        private SfSimpleDdlConfigurationElement CreateSimpleDdlIdentConfigurationElement
            (DdlConfigurationOption configurationOption, Token configurationKeywordToken, Token assignToken, SqlName identValue)
        {
                var configurationKeyword = ToAtom(configurationKeywordToken, configurationOption);
                var assignOperator = ToAtom(assignToken, AnsiOperator.Assign);
                var identConfiguration = new SfDdlIdentConfigurationValue(identValue);

                return new SfSimpleDdlConfigurationElement(configurationKeyword, assignOperator, identConfiguration);
        }

        /// <summary>
        /// COPY is tagged with the ANSI keyword kind and GRANTS with the Snowflake kind.
        /// </summary>
        private SfCopyGrants CreateCopyGrants(Token copyToken, Token grantsToken)
        {
            var copyKeyword = ToAtom(copyToken, AnsiKeyword.Copy_);
            var grantsKeyword = ToAtom(grantsToken, Keyword.Grants);
            return new SfCopyGrants(copyKeyword, grantsKeyword);
        }

        /// <summary>
        /// COMMENT = 'text': the string becomes a literal expression, which is the form the comment
        /// clause node takes.
        /// </summary>
        private SfCommentClause CreateCommentClause(Token commentToken, Token assignToken, Token stringToken)
        {
            var commentKeyword = ToAtom(commentToken, Keyword.Comment);
            var assignOp = ToAtom(assignToken, AnsiOperator.Assign);
            var stringLiteral = CreateLiteral(stringToken);
            var stringLiteralExpression = CreateLiteralExpression(stringLiteral);

            return new SfCommentClause(commentKeyword, assignOp, stringLiteralExpression);
        }

        /// <summary>
        /// View-level COPY GRANTS wraps the same node that CreateCopyGrants builds.
        /// </summary>
        private SfViewCopyGrants CreateViewCopyGrants(SfCopyGrants copyGrants)
            => new SfViewCopyGrants(copyGrants);

        /// <summary>
        /// View-level CLUSTER BY wraps the clause node built by CreateClusterBy.
        /// </summary>
        private SfViewClusterBy CreateViewClusterBy(SqlClusterBy clusterBy)
            => new SfViewClusterBy(clusterBy);

        private SfAtBeforeTimeTravel CreateAtBeforeTimeTravel(Token atBeforeToken, Token lparToken, SfTimeTravelOption timeTravel, Token rparToken)
        {
            // AT or BEFORE picks the AtBefore kind; any other token kind throws, so the
            // parentheses are never converted.
            var atBeforeKind = atBeforeToken.kind == Tokens._AT
                ? AtBefore.At
                : atBeforeToken.kind == Tokens._BEFORE
                    ? AtBefore.Before
                    : throw new NotImplementedException($"AtBefore {atBeforeToken.kind} is not supported.");

            var atBefore = ToAtom(atBeforeToken, atBeforeKind);
            var lpar = ToAtom(lparToken, AnsiPunctuator.Lpar);
            var rpar = ToAtom(rparToken, AnsiPunctuator.Rpar);

            return new SfAtBeforeTimeTravel(atBefore, lpar, timeTravel, rpar);
        }

        /// <summary>
        /// Builds the inner part of AT(...) or BEFORE(...): a TIMESTAMP, OFFSET or STATEMENT
        /// keyword, the arrow, and the already-parsed expression.
        /// </summary>
        private SfTimeTravelOption CreateTimeTravelOption(Token timestampOffsetStatementToken, Token arrowToken, SqlExpr expression)
        {
            var timestampOffsetStatementKind = timestampOffsetStatementToken.kind == Tokens._TIMESTAMP
                ? TimestampOffsetStatement.Timestamp
                : timestampOffsetStatementToken.kind == Tokens._OFFSET
                    ? TimestampOffsetStatement.Offset
                    : timestampOffsetStatementToken.kind == Tokens._STATEMENT
                        ? TimestampOffsetStatement.Statement
                        : throw new NotImplementedException($"TimestampOffsetStatement {timestampOffsetStatementToken.kind} is not supported.");

            var timestampOffsetStatement = ToAtom(timestampOffsetStatementToken, timestampOffsetStatementKind);
            // The arrow uses the Snowflake punctuator overload, unlike the parentheses, which use
            // ANSI punctuators.
            var arrow = ToAtom(arrowToken, Punctuator.Arrow);

            return new SfTimeTravelOption(timestampOffsetStatement, arrow, expression);
        }

        /// <summary>
        /// Keeps whether the time travel clause was AT or BEFORE.
        /// </summary>
        private SfAtBeforeKeyword ToAtom(Token tk, AtBefore kind)
        {
            if (tk == null)
                return null;

            var atom = new SfAtBeforeKeyword(tk.val, kind, ref CreateAtomMetadata(tk));
            return atom;
        }

        /// <summary>
        /// Keeps which of TIMESTAMP, OFFSET or STATEMENT was used.
        /// </summary>
        private SfTimestampOffsetStatementKeyword ToAtom(Token tk, TimestampOffsetStatement kind)
        {
            if (tk == null)
                return null;

            var atom = new SfTimestampOffsetStatementKeyword(tk.val, kind, ref CreateAtomMetadata(tk));
            return atom;
        }

        /// <summary>
        /// Snowflake punctuators such as the arrow get their own overload, separate from the ANSI
        /// punctuators.
        /// </summary>
        private SfPunctuator ToAtom(Token tk, Punctuator kind)
        {
            if (tk == null)
                return null;

            var atom = new SfPunctuator(tk.val, kind, ref CreateAtomMetadata(tk));
            return atom;
        }

        /// <summary>
        /// AS followed by the body; the body token may be a routine-body token or an ordinary
        /// literal.
        /// </summary>
        private SqlRoutineBody CreateRoutineBody(Token asToken, Token routineBody)
        {
            var asKeyword = ToAtom(asToken, AnsiKeyword.Aas);

            // A routine-body token goes through ToNlString and the result is cast to SqlLiteral so
            // both branches share a type; any other token kind goes through CreateLiteral.
            var literal = routineBody.kind == Tokens._ROUTINEBODY
                ? (SqlLiteral)ToNlString(routineBody)
                : CreateLiteral(routineBody);

            var literalExpr = CreateLiteralExpression(literal);
            return new SfRoutineBody(asKeyword, literalExpr);
        }

        /// <summary>
        /// NUMBER carries its size, which holds the precision and scale, next to the keyword atom.
        /// </summary>
        private SqlDataType CreateNumberType(Token numberToken, SqlDataTypeSize dataTypeSize)
                => new SfNumberType(ToAtom(numberToken, AnsiKeyword.Number), dataTypeSize);

        private SqlDataType CreateDoubleType(Token doubleToken)
                => new SfDoubleType(ToAtom(doubleToken, AnsiKeyword.Double));

        private SqlDataType CreateArrayType(Token arrayToken)
                => new SfArrayType(ToAtom(arrayToken, AnsiKeyword.Array));

        private SqlDataType CreateStringType(Token stringToken, SqlDataTypeSize dataTypeSize)
                => new SfStringType(ToAtom(stringToken, AnsiKeyword.String), dataTypeSize);

        private SqlDataType CreateTextType(Token textToken, SqlDataTypeSize dataTypeSize)
                => new SfTextType(ToAtom(textToken, AnsiKeyword.Text), dataTypeSize);

        /// <summary>
        /// TIMESTAMP_TZ takes a precision, given as a data type size.
        /// </summary>
        private SqlDateTime CreateTimestampTz(Token timestampTzToken, SqlDataTypeSize precision)
            => new SfTimestampTZ(ToAtom(timestampTzToken, Keyword.Timestamp_TZ), precision);

        private SqlLanguageName CreateSpecificLanguage(Token languageToken)
        {
            // Starts as null and is set only for JAVA, JAVASCRIPT or SQL tokens.
            LanguageName? sfLanguague = null;

            if (languageToken.kind == Tokens._JAVA)
            {
                sfLanguague = LanguageName.Java;
            }
            else if (languageToken.kind == Tokens._JAVASCRIPT)
            {
                sfLanguague = LanguageName.Javascript;
            }
            else if (languageToken.kind == Tokens._SQL)
            {
                sfLanguague = LanguageName.SQL;
            }

            // For any other token kind the nullable is still empty, so reading Value throws
            // InvalidOperationException.
            return new SfSpecificLanguague(ToAtom(languageToken, sfLanguague.Value));
        }

        /// <summary>
        /// EXECUTE AS takes its third token, the caller or owner word, through CreateCallerOrOwner;
        /// the other two become ANSI keyword atoms.
        /// </summary>
        private SfExecuteAsClause CreateExecuteAs(Token execute, Token asToken, Token callerOwner)
        {
            var executeToken = ToAtom(execute, AnsiKeyword.Execute);
            var asTokenConverted = ToAtom(asToken, AnsiKeyword.Aas);
            var callerOrOwner = CreateCallerOrOwner(callerOwner);
            return new SfExecuteAsClause(executeToken, asTokenConverted, callerOrOwner);
        }
    }
}
