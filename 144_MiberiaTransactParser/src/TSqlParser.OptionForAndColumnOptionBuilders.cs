/*
 * Turns tokens matched by the T-SQL grammar into syntax-tree nodes for OPTION query hints, FOR
 * clauses, date-time and XML data types, column options (encryption, masking, sparse-style
 * keywords, NOT FOR REPLICATION), partition and compression settings, FETCH statements and signed
 * exponent literals. The node factories convert each raw keyword or punctuation token into an atom
 * with ToAtom, tagged with the keyword or punctuator expected at that position. They pass child
 * nodes built elsewhere straight into the node constructors. Keyword helpers look up the token's
 * kind in a static dictionary or an if-chain to pick an enum value, then wrap the token text, that
 * value and CreateAtomMetadata's result in a keyword node. Each helper returns null for a null
 * token, so an optional word simply stays absent, and throws InvalidOperationException for a kind
 * it does not map.
 */
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using Operator = Miberia.AnsiSql.AST.Operator;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;
using System;
using System.Collections.Generic;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using Tokens = Miberia.Transact.Parser.Tokens;

namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : SqlParser
    {
        /// <summary>
        /// Builds the OPTION ( hint, hint, ... ) clause; ToCommaSeq combines the hint nodes with
        /// the comma tokens that separated them into one sequence.
        /// </summary>
        protected TSqlOptionClause CreateOptionClause(Token @alias, Token lpar, System.Collections.Generic.IList<TSqlQueryHint> expr, System.Collections.Generic.IList<Token> commas, Token rpar)
        {
            return new TSqlOptionClause(ToAtom(@alias, Miberia.Transact.Sql.Ast.Keyword.Option_),
                                ToAtom(lpar, Punctuator.Lpar),
                                ToCommaSeq(expr, commas),
                                ToAtom(rpar, Punctuator.Rpar));
        }

        /// <summary>
        /// Both words of a hint go through the hint lookup; a null second token yields a null
        /// keyword, so a one-word hint leaves that slot empty instead of failing.
        /// </summary>
        protected TSqlQueryHintOption CreateHintOption(Token @alias, Token alias2)
        {
            return new TSqlQueryHintOption(
                                    TSqlToQueryHintKeyword(@alias),
                                    TSqlToQueryHintKeyword(alias2));
        }

        /// <summary>
        /// The leading token picks the FOR kind through TSqlToForArgument, and the modes after it
        /// are joined with their separating commas.
        /// </summary>
        protected TSqlForArguments CreateForArguments(Token @alias, System.Collections.Generic.IList<TSqlForArgumentsMode> expr, System.Collections.Generic.IList<Token> commas)
        {
            return new TSqlForArguments(TSqlToForArgument(@alias), ToCommaSeq(expr, commas));
        }

        /// <summary>
        /// Builds a FOR mode that takes a bare expression, with no parentheses;
        /// CreateForArgumentMode below is the parenthesised form.
        /// </summary>
        protected TSqlForArgumentsOption CreateForArgumentOption(Token @alias,
            SqlExpr name)
        {
            return new TSqlForArgumentsOption(
                    TSqlToForArgumentMode(@alias),
                    name
                );
        }

        /// <summary>
        /// Builds the form mode ( expr ), keeping both parentheses as atoms around the expression.
        /// </summary>
        protected TSqlForArgumentsCallsOptions CreateForArgumentMode(Token @alias,
            Token lpar,
            SqlExpr name,
            Token rpar)
        {
            return new TSqlForArgumentsCallsOptions(
                    TSqlToForArgumentMode(@alias),
                    ToAtom(lpar, Punctuator.Lpar),
                    name,
                    ToAtom(rpar, Punctuator.Rpar)
                );
        }

        /// <summary>
        /// Resolves a FOR mode keyword through forOptionModeMap; an unmapped kind throws and
        /// reports the source text.
        /// </summary>
        private TSqlForOptionsModesKeyword TSqlToForArgumentMode(Token @alias)
        {
            if (@alias == null)
                return null;
            TSqlForOptionsModes mode;
            if (!forOptionModeMap.TryGetValue(@alias.kind, out mode))
                throw new InvalidOperationException("Unknown For Argument mode: " + @alias.val);
            return new TSqlForOptionsModesKeyword(@alias.val, 
                                mode, 
                                ref CreateAtomMetadata(@alias));
        }

        /// <summary>
        /// Maps the keyword right after FOR to a TSqlForOptions value, drawing on token kinds from
        /// both the Transact and the AnsiSql token sets.
        /// </summary>
        private TSqlForArgumentOptionKeyword TSqlToForArgument(Token @alias)
        {
            if (@alias == null)
                return null;
            TSqlForOptions mode;
            // BROWSE and JSON tokens both produce TSqlForOptions.Browse; only the stored token
            // text shows which of the two was written.
            if (@alias.kind == Miberia.Transact.Parser.Tokens._BROWSE ||
                @alias.kind == Miberia.AnsiSql.Parser.Tokens._JSON)
                mode = TSqlForOptions.Browse;
            else if (@alias.kind == Miberia.AnsiSql.Parser.Tokens._XML)
                mode = TSqlForOptions.Xml;
            else
                throw new InvalidOperationException("Unknown For Argument Option: " + @alias.val);
            return new TSqlForArgumentOptionKeyword(@alias.val,
                                mode,
                                ref CreateAtomMetadata(@alias));
        }

        /// <summary>
        /// Maps a TIME token (AnsiSql set) or a DELAY token (Transact set) to its keyword value;
        /// any other kind throws.
        /// </summary>
        private TSqlTimeOrDelay TSqlToTimeOrDelay(Token @alias)
        {
            if (@alias == null)
                return null;
            TSqlTimeOrDelayKeyword mode;
            if (@alias.kind == Miberia.AnsiSql.Parser.Tokens._TIME)
                mode = TSqlTimeOrDelayKeyword.Time;
            else if (@alias.kind == Tokens._DELAY)
                mode = TSqlTimeOrDelayKeyword.Delay;
            else
                throw new InvalidOperationException("Unknown For Argument Option: " + @alias.val);
            return new TSqlTimeOrDelay(@alias.val, 
                            mode,
                            ref CreateAtomMetadata(@alias));
        }

        /// <summary>
        /// Virtual so a derived parser can build a different node; orientation, cursor target and
        /// action arrive already built, and only FETCH and the GLOBAL token are converted here.
        /// </summary>
        protected virtual ISqlTopLevelStatement CreateFetchStatement(Token fetch, SqlCursorFetchOrientation orientation, Token globalToken, SqlFetchTarget cursorName, SqlFetchStatementAction fetchStatementAction)
        {
            return new TSqlFetchStatement(ToAtom(fetch, Keyword.Fetch), orientation, ToAtom(globalToken, Keyword.Global), cursorName, fetchStatementAction);
        }

        /// <summary>
        /// Wraps a date-time type name, which may sit in square brackets, together with its
        /// optional size; the name itself is resolved by TSqlToDateTime.
        /// </summary>
        private TSqlDateTimeType CreateTSqlDateTimeType(Token lb, Token @alias, Token rb, SqlDataTypeSize dataTypeSize)
        {
            return new TSqlDateTimeType(new TSqlDateTimes(ToAtom(lb, Punctuator.Lbracket),
                            TSqlToDateTime(@alias),
                            ToAtom(rb, Punctuator.Rbracket),
                            dataTypeSize));
        }

        /// <summary>
        /// Static, so every parser instance shares one table, built once; CONTENT is an AnsiSql
        /// token kind and DOCUMENT a Transact one.
        /// </summary>
        private static Dictionary<int, TSqlXmlFacetArgument> xmlFacetMap = new Dictionary<int, TSqlXmlFacetArgument>()
        {
            {Miberia.AnsiSql.Parser.Tokens._CONTENT, TSqlXmlFacetArgument.Content },
            {Tokens._DOCUMENT, TSqlXmlFacetArgument.Document }
        };

        /// <summary>
        /// Builds an xml type such as xml(CONTENT name): the type name may be bracketed, and the
        /// facet token may be null, in which case TSqlToXmlSchema returns null and only the schema
        /// name sits inside the parentheses.
        /// </summary>
        private TSqlXmlType CreateXMLType(Token lb, Token @alias, Token rb, Token lp, Token facet, SqlName name, Token rp)
        {
            return new TSqlXmlType(ToAtom(lb, Punctuator.Lbracket),
                                ToSqlTypeAlias(@alias),
                                ToAtom(rb, Punctuator.Rbracket),
                                ToAtom(lp, Punctuator.Lpar),
                                TSqlToXmlSchema(facet), 
                                name,
                                ToAtom(rp, Punctuator.Rpar));
        }

        /// <summary>
        /// Resolves a CONTENT or DOCUMENT facet token through xmlFacetMap; any other kind throws.
        /// </summary>
        private TSqlXmlFacetArgumentKeyword TSqlToXmlSchema(Token @alias)
        {
            if (@alias == null)
                return null;
            TSqlXmlFacetArgument mode;
            if (!xmlFacetMap.TryGetValue(@alias.kind, out mode))
                throw new InvalidOperationException("Unknown type xml facet: " + @alias.val);
            return new TSqlXmlFacetArgumentKeyword(@alias.val,
                            mode,
                            ref CreateAtomMetadata(@alias));
        }

        /// <summary>
        /// Shared by both words of CreateHintOption; it resolves the kind through hintMap and
        /// throws on unknown hints.
        /// </summary>
        private TSqlQueryHintOptionKeyword TSqlToQueryHintKeyword(Token @alias)
        {
            if (@alias == null)
                return null;
            TSqlQueryHintOptions mode;
            if (!hintMap.TryGetValue(@alias.kind, out mode))
                throw new InvalidOperationException("Unknown Query Hint: " + @alias.val);
            return new TSqlQueryHintOptionKeyword(@alias.val,
                                mode,
                                ref CreateAtomMetadata(@alias));
        }

        /// <summary>
        /// Looks the type name up in datTimeMap; a token the map does not cover throws rather than
        /// falling back to a generic type.
        /// </summary>
        private TSqlDateTimeKeyword TSqlToDateTime(Token @alias)
        {
            if (@alias == null)
                return null;
            TSqlDateTime mode;
            if (!datTimeMap.TryGetValue(@alias.kind, out mode))
                throw new InvalidOperationException("Unknown type date time data type: " + @alias.val);
            return new TSqlDateTimeKeyword(@alias.val,
                                mode,
                                ref CreateAtomMetadata(@alias));
        }

        /// <summary>
        /// NCHAR and NVARCHAR come from the AnsiSql token set and NTEXT from the Transact set, so
        /// all three sets are checked by explicit comparisons rather than a map.
        /// </summary>
        private TSqlUnicodeCharacterStringKeyword ToUnicodeCharacterStringType(Token @alias)
        {
            if (@alias == null)
                return null;
            TSqlUnicodeCharacterString mode;
            if (@alias.kind == Miberia.AnsiSql.Parser.Tokens._NCHAR)
                mode = TSqlUnicodeCharacterString.Nchar;
            else if (@alias.kind == Tokens._NTEXT)
                mode = TSqlUnicodeCharacterString.Ntext;
            else if (@alias.kind == Miberia.AnsiSql.Parser.Tokens._NVARCHAR)
                mode = TSqlUnicodeCharacterString.Nvarchar;
            else
                throw new InvalidOperationException("Unknown type unicode character string type: " + @alias.val);
            return new TSqlUnicodeCharacterStringKeyword(@alias.val,
                                    mode,
                                    ref CreateAtomMetadata(@alias));
        }

        /// <summary>
        /// The three tokens of NOT FOR REPLICATION become atoms in source order.
        /// </summary>
        protected virtual TSqlNotForReplicationOption CreateNotForReplicationOption(Token aliasnot, Token aliasfor, Token aliasrep)
        {
            return new TSqlNotForReplicationOption(ToAtom(aliasnot, Keyword.Not),
                            ToAtom(aliasfor, Keyword.For),
                            ToAtom(aliasrep, Miberia.Transact.Sql.Ast.Keyword.Replication));
        }

        /// <summary>
        /// Declared as the base SqlCheckColumnConstraint but always returns the T-SQL subclass,
        /// which holds the optional NOT FOR REPLICATION node between CHECK and the check body.
        /// </summary>
        protected virtual SqlCheckColumnConstraint CreateCheckColumnConstraint(SqlConstraintNameDefinition constraintNameDefinition, Token check, TSqlNotForReplicationOption notForReplicationOption, SqlCheckBody checkBody)
        {
            return new TSqlCheckColumnConstraint(constraintNameDefinition,
                        ToAtom(check, Keyword.Check),
                        notForReplicationOption,
                        checkBody);
        }

        /// <summary>
        /// The arguments follow token order: ENCRYPTED WITH ( setting , type setting , setting ).
        /// The three settings arrive as nodes, while both commas are kept as separate atoms.
        /// </summary>
        protected virtual TSqlColumnEncryptedOption CreateColumnEncryptedOption(Token aliasencry, Token aliaswith, Token lpar, TSqlKeywordEqualsExpr ceq, Token aliasc, TSqlEncryptionTypeEquals ete, Token aliasc2, TSqlKeywordEqualsExpr alg, Token rpar)
        {
            return new TSqlColumnEncryptedOption(ToAtom(aliasencry, Miberia.Transact.Sql.Ast.Keyword.Encrypted),
                            ToAtom(aliaswith, Keyword.With),
                            ToAtom(lpar, Punctuator.Lpar),
                            ceq,
                            ToAtom(aliasc, Punctuator.Comma),
                            ete,
                            ToAtom(aliasc2, Punctuator.Comma),
                            alg,
                            ToAtom(rpar, Punctuator.Rpar));
        }

        /// <summary>
        /// Static lookup from token kind to the encryption type value; DETERMINISTIC comes from the
        /// AnsiSql set and RANDOMIZED from the Transact set.
        /// </summary>
        private static Dictionary<int, TSqlDeterministicRandomized> randomizedDeterminitictMap = new Dictionary<int, TSqlDeterministicRandomized>()
        {
            {Miberia.AnsiSql.Parser.Tokens._DETERMINISTIC, TSqlDeterministicRandomized.Deterministic },
            {Tokens._RANDOMIZED, TSqlDeterministicRandomized.Randomized }
        };

        /// <summary>
        /// Used by CreateEncryptionTypeEquals; a null token gives a null keyword and any other
        /// unmapped kind throws.
        /// </summary>
        protected TSqlRandomizedDeterministicKeyword ToRandomizedDeterministicKeyword(Token @alias)
        {
            if (@alias == null)
                return null;
            TSqlDeterministicRandomized mode;
            if (!randomizedDeterminitictMap.TryGetValue(@alias.kind, out mode))
                throw new InvalidOperationException("Unknown randomized/determinitic keyword: " + @alias.val);
            return new TSqlRandomizedDeterministicKeyword(@alias.val,
                                    mode,
                                    ref CreateAtomMetadata(@alias));
        }


        /// <summary>
        /// Builds TYPE = DETERMINISTIC or TYPE = RANDOMIZED; the value token is resolved through
        /// randomizedDeterminitictMap.
        /// </summary>
        protected virtual TSqlEncryptionTypeEquals CreateEncryptionTypeEquals(Token aliaset, Token aliaseq2, Token alias)
        {
            return new TSqlEncryptionTypeEquals(ToAtom(aliaset, Miberia.Transact.Sql.Ast.Keyword.Type), ToAtom(aliaseq2, Operator.Equal), ToRandomizedDeterministicKeyword(alias));
        }

        /// <summary>
        /// Builds MASKED WITH ( FUNCTION = expr ); the masking function is kept as an expression
        /// node, not as a keyword.
        /// </summary>
        protected virtual TSqlColumnMaskedOption CreateColumnMaskedOption(Token aliasm, Token aliasw, Token lpar, Token aliasf, Token aliaseq, SqlExpr expr, Token rpar)
        {
            return new TSqlColumnMaskedOption(ToAtom(aliasm, Miberia.Transact.Sql.Ast.Keyword.Masked),
                            ToAtom(aliasw, Keyword.With),
                            ToAtom(lpar, Punctuator.Lpar),
                            ToAtom(aliasf, Keyword.Function),
                            ToAtom(aliaseq, Operator.Equal),
                            expr,
                            ToAtom(rpar, Punctuator.Rpar));
        }

        /// <summary>
        /// Static lookup for the single-word column options SPARSE, ROWGUIDCOL and FILESTREAM, all
        /// Transact token kinds.
        /// </summary>
        private static Dictionary<int, TSqlColumnOptionKeywordsEnum> columnOptionKeywordsMap = new Dictionary<int, TSqlColumnOptionKeywordsEnum>()
        {
            {Tokens._SPARSE, TSqlColumnOptionKeywordsEnum.Sparse },
            {Tokens._ROWGUIDCOL, TSqlColumnOptionKeywordsEnum.Rowguidcol },
            {Tokens._FILESTREAM, TSqlColumnOptionKeywordsEnum.Filestream },
        };

        /// <summary>
        /// Any token kind outside these three throws, so callers must pass only tokens the grammar
        /// matched as one of them.
        /// </summary>
        protected TSqlColumnOptionKeywords ToColumnOptionKeywords(Token @alias)
        {
            if (@alias == null)
                return null;
            TSqlColumnOptionKeywordsEnum mode;
            if (!columnOptionKeywordsMap.TryGetValue(@alias.kind, out mode))
                throw new InvalidOperationException("Unknown column definition option): " + @alias.val);
            return new TSqlColumnOptionKeywords(@alias.val,
                            mode,
                            ref CreateAtomMetadata(@alias));
        }

        /// <summary>
        /// Adds a wrapper node around the resolved keyword; a null token produces a wrapper holding
        /// null.
        /// </summary>
        protected virtual TSqlColumnOptionKeyword CreateColumnOptionKeyword(Token @alias)
        {
            return new TSqlColumnOptionKeyword(ToColumnOptionKeywords(@alias));
        }

        /// <summary>
        /// Builds ON PARTITIONS ( item, item, ... ), pairing each partition item with the commas
        /// between them.
        /// </summary>
        protected virtual TSqlOnPartitions CreateOnPartitions(Token aliason, Token aliaspart, Token lpar, System.Collections.Generic.IList<TSqlPartitionsItem> pi, System.Collections.Generic.IList<Token> commas, Token rpar)
        {
            return new TSqlOnPartitions(ToAtom(aliason, Keyword.On), 
                            ToAtom(aliaspart, Keyword.Partition),
                            ToAtom(lpar, Punctuator.Lpar),
                            ToCommaSeq(pi, commas), 
                            ToAtom(rpar, Punctuator.Rpar));
        }

        /// <summary>
        /// An item holds a start expression, a TO atom and an end expression, as in a range such as
        /// 1 TO 4.
        /// </summary>
        protected virtual TSqlPartitionsItem CreatePartitionsItem(SqlExpr expr, Token aliast, SqlExpr expr2)
        {
            return new TSqlPartitionsItem(expr, 
                            ToAtom(aliast, Keyword.To),
                            expr2);
        }


        /// <summary>
        /// Resolves the compression kind through dataCompressionMap and throws on kinds that map
        /// lacks.
        /// </summary>
        protected TSqlDataCompressionKeyword ToDataCompressionKeyword(Token @alias)
        {
            if (@alias == null)
                return null;
            TSqlDataCompress mode;
            if (!dataCompressionMap.TryGetValue(@alias.kind, out mode))
                throw new InvalidOperationException("Unknown data compression keyword: " + @alias.val);
            return new TSqlDataCompressionKeyword(@alias.val,
                            mode,
                            ref CreateAtomMetadata(@alias));
        }

        /// <summary>
        /// Builds DATA_COMPRESSION = kind, followed by an optional ON PARTITIONS node that limits
        /// it to some partitions.
        /// </summary>
        protected virtual TSqlDataCompression CreateDataCompression(Token aliasdc, Token aliaseq, Token alias, TSqlOnPartitions op)
        {
            return new TSqlDataCompression(ToAtom(aliasdc, Miberia.Transact.Sql.Ast.Keyword.Data_Compression),
                            ToAtom(aliaseq, Operator.Equal),
                            ToDataCompressionKeyword(alias),
                            op);
        }

        /// <summary>
        /// Same shape as CreateDataCompression, but the value is an ON/OFF keyword node built
        /// elsewhere instead of a compression kind.
        /// </summary>
        protected virtual TSqlXMLCompression CreateXMLCompression(Token xml_comp, Token aliaseq, SqlOnOffKeyword onoffTk, TSqlOnPartitions op)
        {
            return new TSqlXMLCompression(ToAtom(xml_comp, Miberia.Transact.Sql.Ast.Keyword.Xml_Compression),
                            ToAtom(aliaseq, Operator.Equal),
                            onoffTk,
                            op);
        }

        /// <summary>
        /// Builds ON scheme ( column ); both names are already-built SqlName nodes, and only ON and
        /// the parentheses are converted here.
        /// </summary>
        protected virtual TSqlOnPartitionSchema CreateOnPartitionSchema(Token aliason, SqlName partitionSchemaName, Token lpar, SqlName partitionColumnName, Token rpar)
        {
            return new TSqlOnPartitionSchema(ToAtom(aliason, Keyword.On),
                            partitionSchemaName,
                            ToAtom(lpar, Punctuator.Lpar),
                            partitionColumnName,
                            ToAtom(rpar, Punctuator.Rpar));
        }

        /// <summary>
        /// Builds a signed number with an optional E part; the mantissa's literal kind depends on
        /// whether the E token is present.
        /// </summary>
        protected virtual TSqlSignedNumericELiteral CreateSignedNumericELiteral(SqlSign sign, Token number, Token e)
        {
            return new TSqlSignedNumericELiteral(sign,
                            CreateExponentMantissa(number, e),
                            ToAtom(e, Miberia.Transact.Sql.Ast.Keyword.E));
        }

        /// <summary>
        /// When an E token is present an integer mantissa is retyped as Real, e.g. the 5 in 5E3
        /// becomes a Real literal even though it was scanned as an integer constant; with no E
        /// token, CreateLiteral picks the kind. number must be non-null whenever e is non-null,
        /// because its kind is read.
        /// </summary>
        private SqlLiteral CreateExponentMantissa(Token number, Token e)
        {
            if (e != null && number.kind == Miberia.AnsiSql.Parser.Tokens._INTCON)
                return ToAtom(number, LiteralKind.Real);
            return CreateLiteral(number);
        }

        /// <summary>
        /// Builds FILESTREAM_ON followed by the filegroup expression, with no equals sign between
        /// them.
        /// </summary>
        protected virtual TSqlFileStreamOn CreateFileStreamOn(Token aliasfs, SqlExpr expr)
        {
            return new TSqlFileStreamOn(ToAtom(aliasfs, Miberia.Transact.Sql.Ast.Keyword.Filestream_on), expr);
        }

        /// <summary>
        /// Builds FILLFACTOR = expr; the value stays an expression node, so no numeric range is
        /// checked here.
        /// </summary>
        protected virtual TSqlFillFactor CreateFillFactor(Token aliasf, Token aliaseq, SqlExpr expr)
        {
            return new TSqlFillFactor(ToAtom(aliasf, Miberia.Transact.Sql.Ast.Keyword.Fillfactor), ToAtom(aliaseq, Operator.Equal), expr);
        }

        /// <summary>
        /// Builds COMPRESSION_DELAY = expr MINUTES, keeping the trailing MINUTES token as its own
        /// atom after the expression.
        /// </summary>
        protected virtual TSqlIndexOptionCompressionDelay CreateIndexOptionCompressionDelay(Token aliascd, Token aliaseq, SqlExpr expr, Token aliasm)
        {
            return new TSqlIndexOptionCompressionDelay(ToAtom(aliascd, Miberia.Transact.Sql.Ast.Keyword.Compression_Delay),
                                ToAtom(aliaseq, Operator.Equal), 
                                expr,
                                ToAtom(aliasm, Miberia.Transact.Sql.Ast.Keyword.Minutes));
        }

    }
}
