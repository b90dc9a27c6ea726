/*
 * Configures a Snowflake-dialect SQL parser on top of the shared SqlParser and supplies the
 * helpers that build its syntax tree. The constructor adjusts the inherited reserved-function-name
 * sets. The overrides decide how tokens are classified and matched, and which scanner and comment
 * filter are created. ParseSqlSentence initialises the parser on a buffer, scans every token
 * through the comment filter, and hands the resulting fragment to Sentence. The remaining methods
 * turn raw tokens into keyword, operator or punctuator atoms with ToAtom, and pass them with child
 * nodes and converted lists (ToSeq, ToCommaSeq) into the Sf node constructors.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Sql.Ast;
using Buffer = Zenletia.Parsers.Coco.Buffer;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using SfKeyword = Miberia.SnowFlake.Sql.Ast.Keyword;

namespace Miberia.SnowFlake.Parser
{
    public partial class SnowParser : SqlParser
    {
        /// <summary>
        /// Adds the Snowflake-only names COLLATE and REPLACE to the inherited sets, then takes
        /// LEAD, PERIOD and POSITION out. The union runs before the removals, so those three end up
        /// absent whichever set supplied them.
        /// </summary>
        public SnowParser(ISqlParsingErrorMessageCustomizer parsingErrorCustomizer = null) : base(parsingErrorCustomizer) 
        { 
            // The token-kind set and the text-value set are always changed in pairs, so both keep
            // describing the same names.
            ReservedFunctionNames.UnionWith(snowflakeReservedFunctionNames);
            ReservedFunctionNamesValues.UnionWith(snowflakeReservedFunctionNamesValues);
            //The following functions are interpreted in their SQL version and not as a simple function.
            ReservedFunctionNames.Remove(Tokens._LEAD);
            ReservedFunctionNamesValues.Remove("LEAD");
            ReservedFunctionNames.Remove(Tokens._PERIOD);
            ReservedFunctionNamesValues.Remove("PERIOD");
            ReservedFunctionNames.Remove(Tokens._POSITION);
            ReservedFunctionNamesValues.Remove("POSITION");
        }

        /// <summary>
        /// A token opens a sentence when the inherited IsSqlStart accepts it or when its text
        /// matches one of the SqlDataStartTokens.
        /// </summary>
        public bool IsSqlSentenceStart(Token tk)
        {
            return IsSqlStart(tk) || IsDdlSentence(tk);
        }

        public SfSentence? ParseSqlSentence(Zenletia.Parsers.Coco.Buffer buffer, CancellationToken cancellationToken)
        {
            // Init has to run before scanning because it binds the buffer and cancellation token
            // that the scan and parse use. The first argument is passed as null.
            Init(null, buffer, cancellationToken);

            // Any exception raised while scanning or parsing is turned into a null result, except
            // an OperationCanceledException, which propagates so callers can tell a cancelled run
            // from a parse failure.
            try
            {
                // The whole input is scanned through the comment filter up front, so Sentence
                // works on one complete token fragment rather than pulling tokens as it goes.
                Fragment<Token> allTokens = CommentsFilter.ScanAll().ToFragment();
                return Sentence(allTokens);
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                return null;
            }
        }

        /// <summary>
        /// The checks run in order: reserved function names first, then the idents set, then the
        /// inherited rule. For example, a REPLACE token counts as an identifier through the first
        /// check, while LEAD no longer does after the constructor removes it and must be accepted
        /// by a later check.
        /// </summary>
        protected override bool IsIdent(Token token)
        {
            if (ReservedFunctionNames.Contains(token.kind))
            {
                return true;
            }

            if (idents.Contains(token.kind))
            {
                return true;
            }

            return base.IsIdent(token);
        }

        /// <summary>
        /// Inside this namespace the unqualified Scanner resolves to the Snowflake scanner before
        /// any imported type, so this factory and CreateScanner build the same scanner type.
        /// </summary>
        protected override Miberia.AnsiSql.Parser.Scanner GetScanner(Buffer buffer) => new Scanner(buffer);

        protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Buffer buffer) => new Miberia.SnowFlake.Parser.Scanner(buffer);

        /// <summary>
        /// The scanner argument is ignored. The filter is built from the parser itself.
        /// </summary>
        protected override Zenletia.Common.Tools.Parser.CommentsFilter CreateCommentsFilter(Zenletia.Common.Tools.Parser.Scanner scanner)
        {
            return new SfCommentsFilter(this);
        }

        /// <summary>
        /// The VALUES token becomes a keyword atom, and the parenthesised rows are paired with
        /// their separating commas by ToCommaSeq. The optional column list is passed through
        /// unchanged.
        /// </summary>
        protected virtual SfInsertValuesConstructor CreateInsertValuesConstructor(SqlInsertColumnList? cl, Token tkv, IList<SqlParenthesizedExpr> valuesSeq, IList<Token> commas)
        {
            var valuesAtom = this.ToAtom(tkv, Keyword.Values);
            return new SfInsertValuesConstructor(cl, valuesAtom, this.ToCommaSeq(valuesSeq, commas));
        }

        /// <summary>
        /// The comparison uses the token's text (val), not its kind, so the result depends on how
        /// SqlDataStartTokens spells its entries.
        /// </summary>
        private bool IsDdlSentence(Token tk)
        {
            return SqlDataStartTokens.Contains(tk.val);
        }

        /// <summary>
        /// Widens matching with aliases. For example, when the grammar asks for _TEMPORARY and the
        /// token is TEMP, the base match fails, but GetAliasKind returns _TEMPORARY, so the match
        /// succeeds.
        /// </summary>
        protected override bool Match(Token tk, int kind)
        {
            return base.Match(tk, kind) || kind == GetAliasKind(tk);
        }

        /// <summary>
        /// Only TEMP has an alias. Every other token gets -1, so for them the base result decides.
        /// </summary>
        private int GetAliasKind(Token tk)
        {
            if (tk.kind == Tokens._TEMP)
            {
                return Tokens._TEMPORARY;
            }

            return -1;
        }

        /// <summary>
        /// The FIRST or ALL keyword is turned into a FirstAll atom whose kind comes from
        /// GetFirstAllKind.
        /// </summary>
        private SfMultiTableInsert CreateMultiTableInsert(SqlInsertStatementStart insertStart,
                                                      Token firstAllKeyword,
                                                      SqlInsertStatementBody insertBody,
                                                      SqlSubQuery subQuery)
        {
            var fourthAll = ToAtom(firstAllKeyword, GetFirstAllKind(firstAllKeyword));
            return new SfMultiTableInsert(insertStart, fourthAll, insertBody, subQuery);
        }

        /// <summary>
        /// Converts the CREATE, DYNAMIC, TABLE and AS tokens into keyword atoms in statement order.
        /// The AS token maps to Keyword.Aas, and the option list becomes a sequence. OrReplace is
        /// optional and is passed as given.
        /// </summary>
        private SfCreateDynamicTable CreateCreateDynamicTable(Token createToken,
                                                              SqlOrReplace? orReplace,
                                                              Token dynamicToken,
                                                              Token tableToken,
                                                              SqlName name,
                                                              IList<ISqlCreateTableOption> dynamicTableConfig,
                                                              Token aasToken,
                                                              SqlViewQuery queryExpression)
        {
            var createKwd = this.ToAtom(createToken, Keyword.Create);
            var dynamicKwd = this.ToAtom(dynamicToken, Keyword.Dynamic);
            var tableKwd = this.ToAtom(tableToken, Keyword.Table);
            var aasKwd = this.ToAtom(aasToken, Keyword.Aas);

            return new SfCreateDynamicTable(createKwd, orReplace, dynamicKwd, tableKwd, name, dynamicTableConfig.ToSeq(), aasKwd, queryExpression);
        }

        /// <summary>
        /// A null token yields a null atom, so optional FIRST/ALL slots can be passed straight in.
        /// Otherwise the atom keeps the token text, the given kind and metadata created from the
        /// token.
        /// </summary>
        private SfFirstAllKeyword ToAtom(Token tk, FirstAll kind)
        {
            if (tk == null)
            {
                return null;
            }

            var atom = new SfFirstAllKeyword(tk.val, kind, ref CreateAtomMetadata(tk, out AtomMetadata atomMetadata));
            return atom;
        }

        /// <summary>
        /// Only FIRST and ALL are accepted. Any other kind throws NotImplementedException, which
        /// ParseSqlSentence turns into a null result.
        /// </summary>
        private FirstAll GetFirstAllKind(Token firstAllKeyword)
        {
            FirstAll kind;

            if (firstAllKeyword.kind == Tokens._FIRST)
            {
                kind = FirstAll.First;
            }
            else if (firstAllKeyword.kind == Tokens._ALL)
            {
                kind = FirstAll.All;
            }
            else
            {
                throw new NotImplementedException($"ReturnFirstAll {firstAllKeyword.kind} is not supported.");
            }

            return kind;
        }

        private SqlInsertStatementBody CreateInsertMultiTableStatementBody(SfMultiTableInsertValues insertMultiTableStatementBody)
        {
            return new SfInsertMultiTableStatementBody(insertMultiTableStatementBody);
        }

        /// <summary>
        /// The INTO bodies are copied into a sequence in their original order.
        /// </summary>
        private SfUnconditionalMultiTableInsertValues CreateUnconditionalMultiTableInsertValues(IList<SqlInsertIntoBody> insertIntoBody)
        {
            return new SfUnconditionalMultiTableInsertValues(insertIntoBody.ToSeq());
        }

        /// <summary>
        /// A non-empty-or-not list of WHEN branches plus an optional ELSE branch, held as an Option
        /// rather than null.
        /// </summary>
        private SfConditionalMultiTableInsertValues CreateConditionalMultiTableInsertValues(IList<SfWhenIntoStatement> whenInsertoIntoBody,
                                                                                            Option<SfElseIntoStatement> elseInsertIntoBody)
        {
            return new SfConditionalMultiTableInsertValues(whenInsertoIntoBody.ToSeq(), elseInsertIntoBody);
        }

        /// <summary>
        /// Builds one WHEN condition THEN branch. The WHEN and THEN tokens become keyword atoms,
        /// and the list of INTO bodies becomes a sequence.
        /// </summary>
        private SfWhenIntoStatement CreateWhenIntoStatement(Token whenToken,
                                                            SqlExpr condition,
                                                            Token thenToken,
                                                            IList<SqlInsertIntoBody> insertIntoValues)
        {
            var whenKwd = this.ToAtom(whenToken, Keyword.When);
            var thenKwd = this.ToAtom(thenToken, Keyword.Then);

            return new SfWhenIntoStatement(whenKwd, condition, thenKwd, insertIntoValues.ToSeq());
        }

        /// <summary>
        /// Builds the ELSE branch. The ELSE token becomes a keyword atom, and its INTO bodies
        /// become a sequence.
        /// </summary>
        private SfElseIntoStatement CreateElseIntoStatement(Token elseToken, IList<SqlInsertIntoBody> insertIntoValues)
        {
            return new SfElseIntoStatement(this.ToAtom(elseToken, Keyword.Else), insertIntoValues.ToSeq());
        }

        /// <summary>
        /// Assembles COPY INTO target, an optional column list, FROM, the source and the option
        /// list. The three keyword tokens become atoms using the Keyword.Copy_, Into and From
        /// kinds.
        /// </summary>
        private SfCopyInto CreateCopyIntoStatement(Token copyToken,
                                                   Token intoToken,
                                                   SqlName targetName,
                                                   SfCopyIntoColNames? colNames,
                                                   Token fromToken,
                                                   SfCopyIntoSourceElement source,
                                                   IList<ISfCopyIntoOption> options)
        {
            var copyKwd = this.ToAtom(copyToken, Keyword.Copy_);
            var intoKwd = this.ToAtom(intoToken, Keyword.Into);
            var fromKwd = this.ToAtom(fromToken, Keyword.From);

            return new SfCopyInto(copyKwd, intoKwd, targetName, colNames, fromKwd, source, options.ToSeq());
        }

        /// <summary>
        /// The token that starts the path is recorded as the division operator atom. The file token
        /// becomes a plain atom with no keyword kind.
        /// </summary>
        private SfCopyIntoStagePath CreateCopyIntoStagePath(SfAtName stage,
                                                            Token pathStartToken,
                                                            Token fileToken)
        {
            var pathStartOp = this.ToAtom(pathStartToken, Operator._DIV);
            var fileName = this.ToAtom(fileToken);

            return new SfCopyIntoStagePath(stage, pathStartOp, fileName);
        }

        /// <summary>
        /// The parenthesis tokens become punctuator atoms, and the expressions are interleaved with
        /// their commas by ToCommaSeq.
        /// </summary>
        private SfCopyIntoColNames CreateCopyIntoColNames(Token lpar,
                                                                  IList<SqlExpr> exprs,
                                                                  IList<Token> commas,
                                                                  Token rpar)
        {
            return new SfCopyIntoColNames(this.ToAtom(lpar, global::Miberia.AnsiSql.AST.Punctuator.Lpar),
                                          this.ToCommaSeq(exprs, commas),
                                          this.ToAtom(rpar, global::Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        private SfCopyIntoFromClause CreateCopyIntoFromClause(SqlSubQuery subQuery)
        {
            return new SfCopyIntoFromClause(subQuery);
        }

        private SfAtName CreateAtName(Token stageNameToken)
        {
            return new SfAtName(ToAtom(stageNameToken));
        }

        /// <summary>
        /// Both the name token and the format-name construct use the FileFormat keyword kind.
        /// Returning SfFileFormatName where a Choice is declared relies on a conversion from
        /// SfFileFormatName to that Choice type.
        /// </summary>
        private Choice<SfFileFormatName, SfFileFormat> CreateFileFormatName(Token formatNameToken, Token assignToken, SqlExpr expr)
        {
            var formatNameKwd = this.ToAtom(formatNameToken, SfKeyword.FileFormat);
            var assignOp = this.ToAtom(assignToken, global::Miberia.AnsiSql.AST.Operator.Assign);

            return new SfFileFormatName(formatNameKwd, assignOp, expr);
        }

        /// <summary>
        /// Wraps FILE_FORMAT = ( option ) into a clause. The option is either a named format or an
        /// inline format, as carried by the Choice.
        /// </summary>
        private SfFileFormatClause CreateCopyIntoFileFormat(Token fileFormatToken,
                                                                    Token assignToken,
                                                                    Token lpar,
                                                                    Choice<SfFileFormatName, SfFileFormat> formatOption,
                                                                    Token rpar)
        {
            var fileFormatKwd = this.ToAtom(fileFormatToken, SfKeyword.FileFormat);
            var assignOp = this.ToAtom(assignToken, global::Miberia.AnsiSql.AST.Operator.Assign);
            var options = this.ToAtom(lpar, global::Miberia.AnsiSql.AST.Punctuator.Lpar);
            var endOptions = this.ToAtom(rpar, global::Miberia.AnsiSql.AST.Punctuator.Rpar);

            return new SfFileFormatClause(fileFormatKwd, assignOp, options, formatOption, endOptions);
        }

        /// <summary>
        /// Snowflake-only reserved function names, added to the inherited sets by the constructor.
        /// Each kind in the first set has its spelling in the second.
        /// </summary>
        readonly HashSet<int> snowflakeReservedFunctionNames = new() { Tokens._COLLATE, Tokens._REPLACE };
        readonly HashSet<string> snowflakeReservedFunctionNamesValues = new() { "COLLATE", "REPLACE" };

        protected virtual SqlViewQuery CreateViewQuerySyntax(ISqlQuery query)
        {
            return new SfViewQuerySyntax(query);
        }

        /// <summary>
        /// Each clause argument is nullable, and null means the query has no such clause. The
        /// values are handed on in the same order.
        /// </summary>
        private SfQuerySyntax CreateQuerySyntax(ISqlQuery query,
                                            SqlQualify? qa,
                                            SqlOrderBy? ob,
                                            SqlResultOffsetClause? rs,
                                            SqlFetchFirstClause? ft,
                                            SfFetchLimit? fl
        )
        {
            return new SfQuerySyntax(query,
                                     qa, ob, rs, ft,
                                     fl);
        }

        /// <summary>
        /// Builds a Snowflake select body instead of the inherited one. The column expressions are
        /// interleaved with their commas, and the start options and trailing clauses become
        /// sequences.
        /// </summary>
        protected override SqlSelectBody CreateSelectBody(IList<ISqlSelectBodyStartOption> selectBodyStart,
                                                                            IList<SqlExpr> columns,
                                                                            IList<Token> commas,
                                                                            IList<SqlSelectBodyClause> selectBodyClauses)
        {
            return new SfSelectBody(selectBodyStart.ToSeq(), this.ToCommaSeq(columns, commas), selectBodyClauses.ToSeq());
        }

        /// <summary>
        /// Mixes Snowflake keyword kinds (Sample, Rows, All) with ANSI ones (Bernoulli, Row) when
        /// atomising the sampling tokens, then attaches the sample sequence.
        /// </summary>
        protected virtual SfSampleClause CreateSampleClause(Token tks, Token tkw, Token tkr, Token tkra, Token tka, SfSampleSequence ss)
        {
            return new SfSampleClause(ToAtom(tks, SfKeyword.Sample), this.ToAtom(tkw, Keyword.Bernoulli), ToAtom(tkr, global::Miberia.AnsiSql.AST.Keyword.Row), ToAtom(tkra, SfKeyword.Rows), ToAtom(tka, SfKeyword.All), ss);
        }

        /// <summary>
        /// RowsToken defaults to null for samples without a ROWS unit. Its atom is stored between
        /// the expression list and the closing parenthesis.
        /// </summary>
        private SfSampleSequence CreateSampleSequence(Token lPar, IList<SqlExpr> expr, IList<Token> c, Token rPar, Token? rowsToken = null)
        {
            return new SfSampleSequence(this.ToAtom(lPar, global::Miberia.AnsiSql.AST.Punctuator.Lpar), this.ToCommaSeq(expr, c), this.ToAtom(rowsToken, Keyword.Rows), this.ToAtom(rPar, global::Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// The number token is first classified by ToLiteral and then wrapped as a literal
        /// expression. This lets TOP store an ordinary expression node rather than a bare token.
        /// </summary>
        private SfTop CreateTop(Token topToken, Token numberToken)
        {
            var topKeyword = this.ToAtom(topToken, SfKeyword.Top);
            var number = this.ToAtom(numberToken, ToLiteral(numberToken));
            SqlLiteralExpr numberExpr = CreateLiteralExpression(number);
            return new SfTop(topKeyword, numberExpr);
        }

        /// <summary>
        /// LIMIT keeps its expression and an optional OFFSET node, which is passed as given.
        /// </summary>
        private SfLimit CreateLimit(Token limit,
                                    SqlExpr expression,
                                    SfOffset? offset)
        {
            return new SfLimit(
                this.ToAtom(limit, Keyword.Limit),
                expression,
                offset
            );
        }

        /// <summary>
        /// Builds an OFFSET node from the OFFSET keyword atom and its expression.
        /// </summary>
        private SfOffset CreateOffset(Token offset,
                                      SqlExpr expression)
        {
            return new SfOffset(
                this.ToAtom(offset, Keyword.Offset),
                expression
            );
        }

        /// <summary>
        /// Both parts are optional, so either the OFFSET clause, the FETCH FIRST clause, or both
        /// may be null.
        /// </summary>
        private SfFetch CreateFetch(SqlResultOffsetClause? resultOffsetClause, SqlFetchFirstClause? fetchFirstClause)
        {
            return new SfFetch(resultOffsetClause, fetchFirstClause);
        }

        /// <summary>
        /// The LET token becomes a Snowflake keyword atom. The declaration item may be null and is
        /// passed through unchanged.
        /// </summary>
        private SqlStat CreateInLineDeclaration(Token let, ISqlDeclarationItem? declarationItem)
        {
            return new SfInlineDeclaration(ToAtom(let, SfKeyword.Let), declarationItem);
        }

        /// <summary>
        /// The statements are kept in their original order as one top-level block.
        /// </summary>
        private ISqlTopLevelStatement CreateScriptingBlock(IList<ISqlStatement> stats)
        {
            return new SfScriptingBlock(stats.ToSeq());
        }

        /// <summary>
        /// Attaches the semicolon as a punctuator atom to the statement it ends.
        /// </summary>
        protected virtual SfStat CreateLanguageStatement(ISqlStatement stat, Token semicolon)
        {
            var semicolonAtom = this.ToAtom(semicolon, global::Miberia.AnsiSql.AST.Punctuator.Semicolon);

            return new SfStat(stat, semicolonAtom);
        }
    }
}
