/*
 * A partial parser for a Greenplum-style SQL dialect, built on the Pg parser. It widens what
 * counts as an identifier, a reserved function name and a SQL start token, and it supplies the
 * dialect's scanner. Most members are factory methods that the grammar calls to turn tokens and
 * sub-nodes into AST nodes. Each keyword or punctuator token becomes an atom through a ToAtom
 * overload or a mapper lookup. Item lists are paired with their separating commas through
 * ToCommaSeq. Some factories return the base Pg or ANSI node when none of the dialect-specific
 * parts are present.
 */
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.GP.Sql.Ast;
using Miberia.GP.Sql.KeywordMapping;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Parser;
using System.Linq;
using System;
using System.Diagnostics.CodeAnalysis;
using Keyword = Miberia.GP.Sql.Ast.Keyword;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
using PgKeywordKind = Miberia.Pg.Sql.Ast.Keyword;
using Buffer = Zenletia.Parsers.Coco.Buffer;

namespace Miberia.GP.Sql.Parser
{
    public partial class GPParser : PgParser
    {
        /// <summary>
        /// The set is built from NamesValidationList by its initializer. Field initializers run
        /// before the base constructor, so the set is already filled when the constructor body
        /// merges it into NamesValidation.
        /// </summary>
        private HashSet<int> GPNamesValidation { get; } = new(NamesValidationList);

        /// <summary>
        /// Empty unless a subclass overrides it. SetReservedFunctionNames copies these token kinds
        /// into ReservedFunctionNames, so only entries present at that call take effect.
        /// </summary>
        protected virtual HashSet<int> GPReservedFunctionNames { get; set; } = new();

        /// <summary>
        /// Token kinds that IsIdent accepts as plain identifiers even though the scanner gives them
        /// keyword kinds. The set mixes constants from the ANSI, Pg and dialect token tables.
        /// Because membership is tested on token.kind, a word missing from this set still goes to
        /// the base IsIdent.
        /// </summary>
        private HashSet<int> Idents = new HashSet<int>
        {
            AnsiSql.Parser.Tokens._ABSENT,
            Tokens._COORDINATOR,
            Tokens._DISTRIBUTED,
            Tokens._ERRORS,
            Pg.Sql.Parser.Tokens._EXCLUSIVE,
            Pg.Sql.Parser.Tokens._FIELDS,
            Tokens._FILL,
            Tokens._HOST,
            Tokens._INCLUSIVE,
            Tokens._INITPLAN,
            AnsiSql.Parser.Tokens._MATCH,
            Tokens._MISSING,
            Tokens._NEWLINE,
            AnsiSql.Parser.Tokens._NONE,
            AnsiSql.Parser.Tokens._PARTITIONS,
            Tokens._PROTOCOL,
            Tokens._RANDOMLY,
            Tokens._READABLE,
            Tokens._REJECT,
            AnsiSql.Parser.Tokens._REPEAT,
            Tokens._REPLICATED,
            AnsiSql.Parser.Tokens._RESOURCE,
            Tokens._ROOTPARTITION,
            AnsiSql.Parser.Tokens._RETRIEVE,
            Tokens._SEGMENT,
            Tokens._SEGMENTS,
            Tokens._SPLIT,
            Tokens._SUBPARTITION,
            Pg.Sql.Parser.Tokens._VALID,
            Tokens._VALIDATION,
            Tokens._WEB,
            Tokens._WRITABLE,
        };

        /// <summary>
        /// String counterpart of GPReservedFunctionNames. It is empty by default and is merged into
        /// ReservedFunctionNamesValues at the same point.
        /// </summary>
        protected virtual HashSet<string> GPReservedFunctionNamesValues { get; set; } = new HashSet<string>();

        public GPParser(ISqlParsingErrorMessageCustomizer parsingErrorCustomizer = null, bool isDynamicSqlContext = false)
            : base(parsingErrorCustomizer, isDynamicSqlContext)
        {
            // UnionWith keeps every base entry and ignores duplicates, so the dialect can only add
            // names to the validation set, never remove them.
            NamesValidation.UnionWith(GPNamesValidation);
        }

        public override bool IsSqlStart(Token token)
        {
            // This check uses the token's text (val), not its kind, so only the exact spellings
            // stored in SqlDataStartTokens match. The base check runs only when that text lookup
            // fails.
            return SqlDataStartTokens.Contains(token.val) || base.IsSqlStart(token);
        }

        protected override void SetReservedFunctionNames()
        {
            // Both dialect sets are merged before the base method runs, so whatever the base does
            // with ReservedFunctionNames and ReservedFunctionNamesValues already includes the
            // dialect entries.
            ReservedFunctionNames.UnionWith(GPReservedFunctionNames);
            ReservedFunctionNamesValues.UnionWith(GPReservedFunctionNamesValues);
            base.SetReservedFunctionNames();
        }

        protected override bool IsIdent(Token token)
        {
            // The dialect list is consulted first by token kind. For example, a token of kind
            // _DISTRIBUTED used as a column name passes here without reaching the base rule.
            return Idents.Contains(token.kind) || base.IsIdent(token);
        }


        protected override AnsiSql.Parser.Scanner GetScanner(Buffer buffer)
        {
            // Returns the dialect Scanner with its default flags, typed as the ANSI scanner the
            // base parser expects.
            return new Scanner(buffer);
        }

        protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Buffer buffer)
        {
            // Unlike GetScanner, this path clears the scanner flags explicitly by setting them to
            // Flag.None.
            return new Scanner(buffer) { Flags = AnsiSql.Parser.Scanner.Flag.None };
        }

        /// <summary>
        /// DROP EXTERNAL [WEB] TABLE [IF EXISTS] name {, name} {option}: the names and commas come as
        /// parallel lists, like the ANSI DROP TABLE factory.
        /// </summary>
        protected virtual GPDropExternalTableStatement CreateGpDropExternalTableStatement(Token drop, Token external, Token web, Token table, SqlIfNotExists ifNotExists, IList<SqlName> tableNames, IList<Token> commas, IList<ISqlDropTableOption> options)
        {
            // The WEB keyword is optional: a missing token becomes Option<GPKeyword>.Empty rather
            // than null. Each table name is converted with ToReferencedName before pairing, so for
            // `a, b` the sequence holds two referenced names and one comma.
            return new GPDropExternalTableStatement(
                ToAtom(drop, AnsiKeyword.Drop),
                ToAtom(external, AnsiKeyword.External),
                web != null ? ToAtom(web, Keyword.Web, false) : Option<GPKeyword>.Empty,
                ToAtom(table, AnsiKeyword.Table),
                ifNotExists,
                ToCommaSeq(tableNames.Select(ToReferencedName).ToList(), commas),
                options.ToSeq());
        }

        /// <summary>
        /// isError is tested before the null check, so an error atom with the placeholder text is
        /// produced even when alias is null.
        /// </summary>
        protected GPKeyword ToAtom(Token alias, Keyword kind, bool isError = false)
        {
            // Error atoms take the placeholder "⚠" as their text instead of token text, while
            // still taking metadata from the given token.
            if (isError)
            {
                return new GPKeyword("⚠", kind, ref CreateAtomMetadata(alias));
            }

            // A missing optional keyword yields null, and callers pass that null straight into the
            // node constructors.
            if (alias == null)
            {
                return null;
            }

            // The atom keeps the token text as written. A lowercase `web` therefore stays `web`
            // while still carrying Keyword.Web as its kind.
            return new GPKeyword(alias.val, kind, ref CreateAtomMetadata(alias));
        }

        /// <summary>
        /// Like the other mapper-based helpers here, the keyword kind is not fixed by the caller.
        /// It is resolved from the token by mapper.GetKeyword for the CascadedLocal enum.
        /// </summary>
        private GPCascadedLocalKeyword CreateCascadedLocal(Token tk)
        {
            if (tk != null)
            {
                // typeof(...).Name yields the bare type name "CascadedLocal", which is handed to
                // the mapper together with the token.
                var name = typeof(CascadedLocal).Name;
                return new GPCascadedLocalKeyword(tk.val, mapper.GetKeyword<CascadedLocal>(tk, name), ref CreateAtomMetadata(tk));
            }
            return null;
        }

        /// <summary>
        /// Maps a format option word to a GPFormatOptionsKeywords kind through the mapper. A null
        /// token gives null.
        /// </summary>
        protected GPFormatOptionsKeyword FormatOptionsKeyword(Token alias)
        {
            if (alias == null)
            {
                return null;
            }

            var name = typeof(GPFormatOptionsKeywords).Name;
            return new GPFormatOptionsKeyword(alias.val, mapper.GetKeyword<GPFormatOptionsKeywords>(alias, name), ref CreateAtomMetadata(alias));
        }

        /// <summary>
        /// Same mapping pattern for log options. CreateExternalTableSegmentReject uses it for its
        /// trailing option token, so an absent option becomes null there.
        /// </summary>
        protected GPLogOptionsKeyword LogOptionsKeyword(Token alias)
        {
            if (alias == null)
            {
                return null;
            }

            var name = typeof(GPLogOptionsKeywords).Name;
            return new GPLogOptionsKeyword(alias.val, mapper.GetKeyword<GPLogOptionsKeywords>(alias, name), ref CreateAtomMetadata(alias));
        }

        /// <summary>
        /// Wraps a finished statement together with its terminating semicolon atom.
        /// </summary>
        protected virtual GPStat CreateLanguageStatement(ISqlStatement stat, Token semicolon)
        {
            return new GPStat(stat, ToAtom(semicolon, Miberia.AnsiSql.AST.Punctuator.Semicolon));
        }

        protected virtual GPEncoding CreateEncodingOption(Token encodingToken,
                                                        Token lparToken,
                                                        IList<SqlExpr> parameters,
                                                        IList<Token> commas,
                                                        Token rparToken)
        {
            // For `ENCODING (a, b)` the grammar passes two parameter expressions and one comma.
            // ToCommaSeq pairs them, and the parentheses become separate punctuator atoms.
            return new GPEncoding(ToAtom(encodingToken, Keyword.Encoding, false),
                                      ToAtom(lparToken, Miberia.AnsiSql.AST.Punctuator.Lpar),
                                      ToCommaSeq(parameters, commas),
                                      ToAtom(rparToken, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// Used by CreateRandomlyOrReplicated. The mapper decides which of the two kinds the token
        /// is, and a null token gives null.
        /// </summary>
        private GPRandomlyOrReplicatedKeyword ToRandomlyOrReplicatedKeyword(Token RandomlyOrReplicated)
        {
            if (RandomlyOrReplicated == null)
            {
                return null;
            }
            var name = typeof(GPRandomlyOrReplicatedKeywords).Name;
            return new GPRandomlyOrReplicatedKeyword(RandomlyOrReplicated.val,
                mapper.GetKeyword<GPRandomlyOrReplicatedKeywords>(RandomlyOrReplicated, name),
                ref CreateAtomMetadata(RandomlyOrReplicated));
        }

        protected virtual GPDistributed CreateDistributed(Token distributedToken, GPDistributedOptions distributedOp)
        {
            // The options argument is typed as GPDistributedOptions, so it can hold either the BY
            // form from CreateDistributedBy or the RANDOMLY/REPLICATED form from
            // CreateRandomlyOrReplicated.
            return new GPDistributed(ToAtom(distributedToken, Keyword.Distributed), distributedOp);
        }

        protected virtual GPDistributedOptions CreateDistributedBy(Token byToken,
                                                        Token lparToken,
                                                        IList<GPDistributedByBody> columns,
                                                        IList<Token> commas,
                                                        Token rparToken)
        {
            // For `BY (a, b)` the grammar passes two GPDistributedByBody items and one comma. The
            // return type is the shared options base so CreateDistributed can take it.
            return new GPDistributedBy(ToAtom(byToken, AnsiKeyword.By),
                                          ToAtom(lparToken, Miberia.AnsiSql.AST.Punctuator.Lpar),
                                          ToCommaSeq(columns, commas),
                                          ToAtom(rparToken, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        protected virtual GPDistributedByBody CreateDistributedByBody(SqlName columnName, SqlName opClass)
        {
            // Pairs a distribution column with an operator-class name.
            return new GPDistributedByBody(columnName, opClass);
        }

        protected virtual GPLogErrorsClause CreateLogErrorsClause(Token log, Token errors)
        {
            // Builds the LOG ERRORS pair from an ANSI LOG keyword and the dialect ERRORS keyword.
            return new GPLogErrorsClause(ToAtom(log, AnsiKeyword.Log), ToAtom(errors, Keyword.Errors));
        }

        protected virtual SqlCreateExternalTableStart CreateExternalTableStart(Token create,
                                                                            Token readableWritable,
                                                                            Token external,
                                                                            Token web,
                                                                            SqlTableScope tableScope,
                                                                            Token table)
        {
            // Only when both READABLE/WRITABLE and WEB are absent is the plain base node built,
            // with null for the readable/writable slot and the trailing argument.
            if (readableWritable == null && web == null)
            {
                return base.CreateExternalTableStart(create, null, external, tableScope, table, null);
            }
            else
            {
                // Once either dialect part is present, the dialect node is built. Option.Empty
                // fills the second and last slots, and a missing WEB token becomes a null atom
                // through ToAtom.
                return new GPCreateExternalTableStart(ToAtom(create, AnsiKeyword.Create),
                                                            Option.Empty,
                                                            CreateReadableWritableKeyword(readableWritable),
                                                            ToAtom(external, AnsiKeyword.External),
                                                            ToAtom(web, Keyword.Web),
                                                            tableScope,
                                                            ToAtom(table, AnsiKeyword.Table),
                                                            Option.Empty);
            }
        }

        protected virtual GPExternalTableLocation CreateExternalTableLocation(Token location, GPLiteralExprList exprlist)
        {
            // LOCATION carries its parenthesized literal list as a ready-made GPLiteralExprList
            // from CreateLiteralExprList.
            return new GPExternalTableLocation(ToAtom(location, AnsiKeyword.Location), exprlist);
        }

        protected virtual GPExternalTableExecute CreateExternalTableExecute(Token execute, SqlExpr expr)
        {
            // EXECUTE keeps its command as an arbitrary expression, not a literal.
            return new GPExternalTableExecute(ToAtom(execute, AnsiKeyword.Execute), expr);
        }

        protected virtual GPExternalTableOnOption CreateExternalTableExecuteOnClause(Token on, GPExternalTableExecuteLocationOption onclauseoption)
        {
            // The ON clause wraps one location option, built by one of the CreateExecuteLocation…
            // or CreateLocationOn… factories below.
            return new GPExternalTableOnOption(ToAtom(on, AnsiKeyword.On), onclauseoption);
        }

        protected virtual GPExecuteLocationAll CreateExecuteLocationOnAll(Token all)
        {
            // ON ALL form, using the ANSI ALL keyword.
            return new GPExecuteLocationAll(ToAtom(all, AnsiKeyword.All));
        }

        protected virtual GPExecuteLocationMaster CreateExecuteLocationOnMaster(Token master)
        {
            // ON MASTER form, using the dialect MASTER keyword.
            return new GPExecuteLocationMaster(ToAtom(master, Keyword.Master));
        }

        protected virtual GPExecuteLocationNumberSegments CreateLocationOnNumberSegments(Token numbersegments)
        {
            // The bare-number form has no keyword. The segment count token is kept as a literal
            // through CreateLiteral.
            return new GPExecuteLocationNumberSegments(CreateLiteral(numbersegments));
        }

        protected virtual GPExecuteLocationHost CreateLocationOnHost(Token host, SqlExpr exp)
        {
            // HOST takes an expression after the keyword.
            return new GPExecuteLocationHost(ToAtom(host, Keyword.Host), exp);
        }

        protected virtual GPExecuteLocationSegment CreateLocationOnSegment(Token segment, Token segmentid)
        {
            // SEGMENT takes a numeric id token, which is stored as a literal.
            return new GPExecuteLocationSegment(ToAtom(segment, Keyword.Segment), CreateLiteral(segmentid));
        }

        protected virtual GPExternalTableFormat CreateExternalTableFormat(Token format, SqlExpr expr, GPExternalTableFormatOptionList optionlist)
        {
            // Combines the FORMAT keyword, the format expression and an already-built option list.
            return new GPExternalTableFormat(ToAtom(format, AnsiKeyword.Format), expr, optionlist);
        }

        protected virtual GPExternalTableEncoding CreateExternalTableEncoding(Token encoding, SqlExpr expr)
        {
            // ENCODING here takes a single expression, unlike CreateEncodingOption, which takes a
            // parenthesized list.
            return new GPExternalTableEncoding(ToAtom(encoding, Keyword.Encoding), expr);
        }

        protected virtual GPExternalTableSegmentReject CreateExternalTableSegmentReject(GPLogErrorsClause logerrors,
                                                                                     Token persistently,
                                                                                     Token segment,
                                                                                     Token reject,
                                                                                     Token limit,
                                                                                     Token count,
                                                                                     Token option)
        {
            // Each keyword token goes through ToAtom, so any missing optional keyword becomes a
            // null atom. The reject count becomes a literal, and the final option token is mapped
            // through LogOptionsKeyword.
            return new GPExternalTableSegmentReject(logerrors,
                                                       ToAtom(persistently, Keyword.Persistently),
                                                       ToAtom(segment, Keyword.Segment),
                                                       ToAtom(reject, Keyword.Reject),
                                                       ToAtom(limit, AnsiKeyword.Limit),
                                                       CreateLiteral(count),
                                                       LogOptionsKeyword(option));
        }

        protected virtual GPFormatHeader CreateFormatHeader(Token header)
        {
            // Header option carries only its keyword.
            return new GPFormatHeader(ToAtom(header, Keyword.Header));
        }

        protected virtual GPFormatOptionsWithLiteral CreateFormatOptionWithLiteral(Token Keywords, Token aas, SqlExpr exp)
        {
            // The option word is resolved by the mapper, and the optional AS token becomes an ANSI
            // Aas atom.
            return new GPFormatOptionsWithLiteral(FormatOptionsKeyword(Keywords),
                                                     ToAtom(aas, AnsiKeyword.Aas),
                                                     exp);
        }

        protected virtual GPFormatFill CreateFormatFill(Token fill, Token missing, Token fields)
        {
            // The three words FILL, MISSING and FIELDS are each kept as a separate atom.
            return new GPFormatFill(ToAtom(fill, Keyword.Fill),
                                       ToAtom(missing, Keyword.Missing),
                                       ToAtom(fields, Keyword.Fields));
        }

        protected virtual GPFormatForceNotNull CreateFormatForceNotNull(Token force, SqlNotNullClause notnull, SqlNameList columnnames)
        {
            // The NOT NULL part arrives already built as a SqlNotNullClause.
            return new GPFormatForceNotNull(ToAtom(force, AnsiKeyword.Force), notnull, columnnames);
        }

        protected virtual GPFormatFormatter CreateFormatFormatter(SqlExpr expr)
        {
            // Formatter option holds only its expression.
            return new GPFormatFormatter(expr);
        }

        protected virtual GPFormatForceQuote CreateFormatForceQuote(Token force, Token Quote, GPFormatNamesOrAsterisk namesorarterisk)
        {
            // The last argument is either a GPFormatNames or a GPFormatAsterisk, built by the two
            // factories below.
            return new GPFormatForceQuote(ToAtom(force, AnsiKeyword.Force),
                                             ToAtom(Quote, Keyword.Quote),
                                             namesorarterisk);
        }

        protected virtual GPFormatNames CreateFormatForceNames(SqlNameList expr)
        {
            // Wraps an explicit column-name list.
            return new GPFormatNames(expr);
        }

        protected virtual GPFormatAsterisk CreateFormatForceAsterisk(Token asterisk)
        {
            // The `*` token is stored as a Multiply operator atom, because it reuses the ANSI
            // operator kind.
            return new GPFormatAsterisk(ToAtom(asterisk, Miberia.AnsiSql.AST.Operator.Multiply));
        }

        protected virtual GPExternalTableKeyValueOption CreateKeyValueOptions(Token options,
                                                          Token lpar,
                                                          IList<SqlNameExprValue> optionsList,
                                                          IList<Token> commas,
                                                          Token rpar)
        {
            // The OPTIONS keyword is built through the base ToAtom overload with the Pg keyword
            // kind, not the dialect Keyword enum.
            return new GPExternalTableKeyValueOption(base.ToAtom(options, PgKeywordKind.Options, false),
                                                        ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                                                        ToCommaSeq(optionsList, commas),
                                                        ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        protected virtual GPLiteralExprList CreateLiteralExprList(Token lpar,
                                                                    IList<SqlExpr> literals,
                                                                    IList<Token> commas,
                                                                    Token rpar)
        {
            // For `('a', 'b')` the grammar passes two literal expressions and one comma, with the
            // parentheses kept as punctuator atoms.
            return new GPLiteralExprList(ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                                                       ToCommaSeq(literals, commas),
                                                       ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        protected virtual GPFormatOptionsList CreateFormatOptionsList(IList<GPExternalTableFormatOption> options)
        {
            // Format options are not comma-separated, so the list is converted straight to a
            // sequence with no comma pairing.
            return new GPFormatOptionsList(options.ToSeq());
        }

        protected virtual GPExternalTableFormatOptionList CreateFormatOptionList(Token lpar, GPFormatOptionsList options, Token rpar)
        {
            // Wraps the format option list in its parentheses.
            return new GPExternalTableFormatOptionList(ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), options, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        protected virtual GPDistributedOptions CreateRandomlyOrReplicated(Token randomlyOrReplicated)
        {
            // The mapper-based helper decides whether the token means RANDOMLY or REPLICATED.
            return new GPDistributedRandomlyOrReplicated(ToRandomlyOrReplicatedKeyword(randomlyOrReplicated));
        }

        protected virtual GPColumnReferenceStorageDirective CreateColumnReferenceDefault(Token defaultToken, Token columnToken, GPEncoding encoding)
        {
            // DEFAULT COLUMN form of a storage directive, holding its encoding clause.
            return new GPColumnReferenceDefault(ToAtom(defaultToken, AnsiKeyword.Default), ToAtom(columnToken, AnsiKeyword.Column), encoding);
        }

        protected virtual GPColumnReferenceStorageDirective CreateColumnReferenceColumnName(Token columnToken, SqlName columnName, GPEncoding encoding)
        {
            // COLUMN name form of a storage directive. It shares the return type with the DEFAULT
            // COLUMN form.
            return new GPColumnReferenceColumnName(ToAtom(columnToken, AnsiKeyword.Column), columnName, encoding);
        }

        /// <summary>
        /// Maps the token to a partition or subpartition kind through the mapper, returning null
        /// for a missing token.
        /// </summary>
        private GPPartitionOrSubpartitionKeyword CreatePartitionOrSubpartitionKeyword(Token tk)
        {
            if (tk != null)
            {
                var name = typeof(GPPartitionOrSubpartitionKeywords).Name;
                return new GPPartitionOrSubpartitionKeyword(tk.val, mapper.GetKeyword<GPPartitionOrSubpartitionKeywords>(tk, name), ref CreateAtomMetadata(tk));
            }

            return null;
        }

        /// <summary>
        /// Maps the token to a list or range kind through the mapper, returning null for a missing
        /// token.
        /// </summary>
        private GPListOrRangeKeyword CreateListOrRangeKeyword(Token tk)
        {
            if (tk != null)
            {
                var name = typeof(GPListOrRangeKeywords).Name;
                return new GPListOrRangeKeyword(tk.val, mapper.GetKeyword<GPListOrRangeKeywords>(tk, name), ref CreateAtomMetadata(tk));
            }
            return null;
        }

        protected virtual PgPartitionBy CreatePartitionBy(Token partitionToken,
                                                            Token byToken,
                                                            PgRangeOrListOrHashKeyword rangeOrlistOrhash,
                                                            Token lparToken,
                                                            IList<ISqlPartitionByElement> elements,
                                                            IList<Token> commas,
                                                            Token rparToken,
                                                            IList<IGPPartitionOption> options)
        {
            // When a dialect option list is present but empty, the plain Pg node is returned. For
            // example, `PARTITION BY RANGE (d)` with no dialect options gets the base node.
            if(options != null && options.Count == 0)
            {
                return base.CreatePartitionBy(partitionToken, byToken, rangeOrlistOrhash, lparToken, elements, commas, rparToken);
            }

            // Dialect options are present here, so the dialect node is built, keeping the elements
            // comma-paired and the options as a sequence.
            return new GPPartitionBy(ToAtom(partitionToken, AnsiKeyword.Partition),
                                       ToAtom(byToken, AnsiKeyword.By),
                                       rangeOrlistOrhash,
                                       ToAtom(lparToken, Miberia.AnsiSql.AST.Punctuator.Lpar),
                                       ToCommaSeq(elements, commas),
                                       ToAtom(rparToken, Miberia.AnsiSql.AST.Punctuator.Rpar),
                                       options.ToSeq());

        }

        protected virtual GPParenthesizedPartitionSpec CreateParenthesizedPartitionSpec(Token lparToken,
                                                            GPPartitionOrSubpartitionSpec partitionSpec,
                                                            Token rparToken)
        {

            // Wraps a partition or subpartition spec in its parentheses.
            return new GPParenthesizedPartitionSpec(ToAtom(lparToken, Miberia.AnsiSql.AST.Punctuator.Lpar),
                                       partitionSpec,
                                       ToAtom(rparToken, Miberia.AnsiSql.AST.Punctuator.Rpar));

        }

        protected virtual GPProtocolPrivilege CreatProtocolPrivilege(Token protocol)
        {
            // A protocol privilege is represented only by its PROTOCOL keyword atom.
            return new GPProtocolPrivilege(ToAtom(protocol, Keyword.Protocol));
        }
    }
}
