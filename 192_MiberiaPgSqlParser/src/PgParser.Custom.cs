/*
 * Turns scanned tokens and already built subtrees into PostgreSQL-specific AST nodes for the
 * parser. Fixed keywords become atoms through ToAtom with a set keyword value. Keywords that can
 * be one of several words go through small helpers: each builds AtomMetadata from the token and
 * asks the mapper field to resolve the token against an enum kind named by its type. Several
 * overrides hand back to the base SqlParser factory when no PostgreSQL-only part is present, so
 * plain ANSI input keeps the ANSI node types. Most builders are protected virtual, so a derived
 * parser can replace any one of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.KeywordMapping;

using Miberia.AnsiSql.Parser;

using SqlKeywords = Miberia.AnsiSql.AST.Keyword;
using PgKeywords = Miberia.Pg.Sql.Ast.Keyword;
using ParentheticalPunctuator = Miberia.AnsiSql.AST.Punctuator;

namespace Miberia.Pg.Sql.Parser
{
    public partial class PgParser : SqlParser
    {
        /// <summary>
        /// Returns null for a null token so optional grammar slots stay empty; otherwise keeps the
        /// raw token text and the keyword value the mapper resolves within the PgDataTableKeywords
        /// kind.
        /// </summary>
        protected virtual PgDataTableKeyword CreateDataTableKeywordAST(
            Token tk)
        {
            if (tk == null)
                return null;
            // The kind string is the enum's simple type name, here "PgDataTableKeywords", and it
            // is passed to the mapper with the token.
            var kind = typeof(PgDataTableKeywords).Name;
            // The metadata is built from the token first and handed to the node constructor by
            // ref.
            var st = CreateAtomMetadata(tk);
            return new PgDataTableKeyword(
                                tk.val,
                                mapper.GetKeyword<PgDataTableKeywords>(tk, kind),
                                ref st);
        }
        /// <summary>
        /// The word between FOREIGN and WRAPPER is not a fixed keyword. It is resolved through
        /// CreateDataTableKeywordAST, so any member of PgDataTableKeywords fits that slot.
        /// </summary>
        protected virtual PgCommentOnForeign CreateCommentOnForeign(Token tkforeign,
            Token tk, Token tkwrapper, SqlName objectName)
        {
            return new PgCommentOnForeign(ToAtom(tkforeign,
                    SqlKeywords.Foreign),
                    CreateDataTableKeywordAST(tk),
                    ToAtom(tkwrapper,
                SqlKeywords.Wrapper),
                    objectName);
        }
        /// <summary>
        /// The object id token is kept as a literal through CreateLiteral rather than as a keyword
        /// atom.
        /// </summary>
        protected virtual PgCommentOnLargeObject CreateCommentOnLargeObject(Token tklarge,
            Token tkobject, Token largeObjectOID)
        {
            return new PgCommentOnLargeObject(ToAtom(tklarge,
                SqlKeywords.Large),
                ToAtom(tkobject,
                SqlKeywords.Object),
                 CreateLiteral(largeObjectOID));
        }
        /// <summary>
        /// Same token-to-keyword pattern as the data/table helper, resolved against
        /// PgClassFamilyKeywords; a null token gives null.
        /// </summary>
        protected virtual PgClassFamilyKeyword CreateClassFamilyKeywordAST(
         Token tk)
        {
            if (tk == null)
                return null;
            var kind = typeof(PgClassFamilyKeywords).Name;
            var st = CreateAtomMetadata(tk);
            return new PgClassFamilyKeyword(
                                tk.val,
                                mapper.GetKeyword<PgClassFamilyKeywords>(tk, kind),
                                ref st);
        }
        /// <summary>
        /// Children are passed in source order: OPERATOR, the mapped class-or-family keyword, the
        /// object name, USING, then the index method name.
        /// </summary>
        protected virtual PgCommentOnOperatorUsing CreateCommentOnOperatorUsing
            (Token tkoperator, Token tk, SqlName objectName
            , Token tkusing, SqlName indexMethod)
        {
            return new PgCommentOnOperatorUsing(ToAtom(tkoperator,
                PgKeywords.Operator),
                CreateClassFamilyKeywordAST(tk),
                objectName,
                ToAtom(tkusing,
                SqlKeywords.Using),
                indexMethod);
        }
        /// <summary>
        /// Both leading words are mapped to fixed keywords from the PostgreSQL keyword set, not the
        /// ANSI one.
        /// </summary>
        protected virtual PgCommentOnLanguage CreateCommentOnLanguage
            (Token tkprocedural, Token tklanguage, SqlName objectName)
        {
            return new PgCommentOnLanguage
                        (ToAtom(tkprocedural,
                        PgKeywords.Procedural),
                        ToAtom(tklanguage,
                        PgKeywords.Language),
                        objectName);
        }
        /// <summary>
        /// Resolves the leading object keyword of a COMMENT ON ... ON form against
        /// PgCommentOnObjectOnKeywords; a null token gives null.
        /// </summary>
        protected virtual PgCommentOnObjectOnKeyword CreateCommentOnObjectOnKeywordAST(
            Token tk)
        {
            if (tk == null)
                return null;
            var kind = typeof(PgCommentOnObjectOnKeywords).Name;
            var st = CreateAtomMetadata(tk);
            return new PgCommentOnObjectOnKeyword(
                                tk.val,
                                mapper.GetKeyword<PgCommentOnObjectOnKeywords>(tk, kind),
                                ref st);
        }
        /// <summary>
        /// The first keyword comes from the mapper, so one node type covers every object kind
        /// listed in PgCommentOnObjectOnKeywords, followed by the object name, ON and the table
        /// name.
        /// </summary>
        protected virtual PgCommentOnObjectOn CreateCommentOnObjectOn(Token tkkeyword,
            SqlName objectName, Token tkon, SqlName tableName)
        {
            return new PgCommentOnObjectOn(CreateCommentOnObjectOnKeywordAST(tkkeyword),
                                objectName,
                                ToAtom(tkon, SqlKeywords.On),
                                tableName);
        }
        /// <summary>
        /// Resolves the word that follows TEXT SEARCH against PgCommentOnTextKeywords.
        /// </summary>
        protected virtual PgCommentOnTextKeyword CreateCommentOnTextKeywordAST(
                   Token tk)
        {
            if (tk == null)
                return null;
            var kind = typeof(PgCommentOnTextKeywords).Name;
            var st = CreateAtomMetadata(tk);
            return new PgCommentOnTextKeyword(
                                tk.val,
                                mapper.GetKeyword<PgCommentOnTextKeywords>(tk, kind),
                                ref st);
        }
        /// <summary>
        /// TEXT and SEARCH are fixed atoms; only the third word varies and goes through the mapper.
        /// </summary>
        protected virtual PgCommentOnText CreateCommentOnText(Token tktext, Token tksearch,
            Token tkkeyword, SqlName objectName)
        {
            return new PgCommentOnText(ToAtom(tktext, SqlKeywords.Text),
                ToAtom(tksearch, SqlKeywords.Search),
                CreateCommentOnTextKeywordAST(tkkeyword),
                objectName);
        }
        /// <summary>
        /// Holds both names of a transform, the type after FOR and the language after LANGUAGE, in
        /// that order.
        /// </summary>
        protected virtual PgCommentOnTransform CreateCommentOnTransform(Token tktransform,
            Token tkfor, SqlName typeName, Token tklanguage, SqlName langName)
        {
            return new PgCommentOnTransform(ToAtom(tktransform, SqlKeywords.Transform),
                ToAtom(tkfor, SqlKeywords.For),
                typeName,
                ToAtom(tklanguage, PgKeywords.Language),
                langName);
        }
        /// <summary>
        /// ToCommaSeq merges the option list and the separating comma tokens into one sequence,
        /// which keeps the commas' positions for the node.
        /// </summary>
        protected virtual PgRaiseStat CreateRaiseStat(Token raise, Token level,
                    IList<ISqlRaiseOption> options, IList<Token> commas)
        {
            return new PgRaiseStat(ToAtom(raise, SqlKeywords.Raise),
                CreateRaiseLevelKeyword(level),
                ToCommaSeq(options, commas));
        }
        /// <summary>
        /// Private, so unlike most builders here a derived parser cannot replace it. The literal
        /// kind "RaiseLevel" matches the simple name of the RaiseLevel enum it maps against.
        /// </summary>
        private PgRaiseLevelKeyword CreateRaiseLevelKeyword(
               Token tk)
        {
            if (tk == null)
                return null;
            var kind = "RaiseLevel";
            var st = CreateAtomMetadata(tk);
            return new PgRaiseLevelKeyword(
                                tk.val,
                                mapper.GetKeyword<RaiseLevel>(tk, kind),
                                ref st);
        }
        /// <summary>
        /// Builds the IS [NOT] DISTINCT FROM test from its four keyword tokens and the right-hand
        /// expression.
        /// </summary>
        protected virtual PgIsDistinctFrom CreateIsDistinctFrom(Token tkis, Token tknot,
                                Token tkdistinct, Token tkfrom, SqlExpr expr)
        {
            return new PgIsDistinctFrom(ToAtom(tkis, SqlKeywords.Is),
                ToAtom(tknot, SqlKeywords.Not),
                ToAtom(tkdistinct, SqlKeywords.Distinct),
                ToAtom(tkfrom, SqlKeywords.From),
                expr);
        }
        /// <summary>
        /// Without a parameter list the call goes to the base factory, so the result is the ANSI
        /// SqlAlterRoutineStatement. A PgAlterRoutineStatement is built only when a parameter list
        /// was parsed.
        /// </summary>
        protected virtual SqlAlterRoutineStatement CreateAlterRoutineStatement(Token tkalter,
                                SqlRoutineDesignator designator,
                                    SqlParameterList parameterList,
                                    IList<ISqlRoutineCharacteristic> options)
        {
            if (parameterList == null)
                return base.CreateAlterRoutineStatement(tkalter, designator, options);
            return new PgAlterRoutineStatement(ToAtom(
                    tkalter,
                    SqlKeywords.Alter),
                    designator,
                    parameterList,
                    options.ToSeq());
        }
        /// <summary>
        /// RENAME TO new name, kept as two fixed atoms plus the name.
        /// </summary>
        protected virtual PgRenameToOption CreateRenameToOption(Token tkrename, Token tkto,
                                                      SqlName newName)
        {
            return new PgRenameToOption(
                    ToAtom(tkrename, SqlKeywords.Rename),
                    ToAtom(tkto, SqlKeywords.To),
                    newName);
        }
        /// <summary>
        /// Wraps an already built OWNER TO subtree as an alter option.
        /// </summary>
        protected virtual PgOwnerToOption CreateOwnerToOption(PgOwnerTo value)
            => new PgOwnerToOption(value);
        /// <summary>
        /// Covers two forms. A null expression means the RESET ALL form, where tkValue is the ALL
        /// token; otherwise the expression is what gets reset and tkValue is not used.
        /// </summary>
        protected virtual PgResetOption CreateResetOption
            (Token tkreset, SqlExpr exprValue, Token tkValue)
        {
            if (exprValue == null)
            {
                // For example, RESET ALL arrives with exprValue null and tkValue holding ALL, and
                // lands here.
                return new PgResetOption(
                        ToAtom(tkreset, PgKeywords.Reset),
                        ToAtom(tkValue, SqlKeywords.All));
            }
            return new PgResetOption(
                       ToAtom(tkreset, PgKeywords.Reset),
                       exprValue);
        }
        /// <summary>
        /// Wraps an already built SET SCHEMA subtree as an alter option.
        /// </summary>
        protected virtual PgSetSchemaOption CreateSetSchemaOption(PgSetSchema value)
            => new PgSetSchemaOption(value);
        /// <summary>
        /// The NO token comes first so the node can show both DEPENDS ON EXTENSION and its NO form.
        /// </summary>
        protected virtual PgDependsOnExtension CreateDependsOnExtension(Token tkno,
                    Token tkdepends, Token tkon, Token tkextension, SqlName extensionName)
        {
            return new PgDependsOnExtension(
                ToAtom(tkno, SqlKeywords.No),
                ToAtom(tkdepends, PgKeywords.Depends),
                ToAtom(tkon, SqlKeywords.On),
                ToAtom(tkextension, PgKeywords.Extension),
                extensionName);
        }
        /// <summary>
        /// The operator arrives already built, usually by ToLikeOperator, so the LIKE-style word it
        /// stands for is carried in likeTk rather than a fixed keyword.
        /// </summary>
        protected virtual PgLikePredicate CreateLikePredicate(SqlExpr l,
                                   Token notTk, PgLikeOperator likeTk,
                                   SqlExpr rightExpr,
                                   SqlEscapeSpecifier es)
        {
            return new PgLikePredicate(l, ToAtom(notTk, SqlKeywords.Not), likeTk,
                                rightExpr, es);
        }
        /// <summary>
        /// Resolves the matching operator word against PgLikeOperators; a null token gives null.
        /// </summary>
        private PgLikeOperator ToLikeOperator(Token token)
        {
            if (token == null)
                return null;
            var kind = typeof(PgLikeOperators).Name;
            var st = CreateAtomMetadata(token);
            return new PgLikeOperator(
                                token.val,
                                mapper.GetKeyword<PgLikeOperators>(token, kind),
                                ref st);
        }
        /// <summary>
        /// Resolves the token against IsOrNotKeyword. A null token returns null, so callers get no
        /// keyword node when the word was absent.
        /// </summary>
        protected virtual PgIsOrNotKeyword ToIsOrNotKeyword(
                   Token tk)
        {
            string kind;
            AtomMetadata st;
            {
                if (tk != null)
                {
                    kind = typeof(IsOrNotKeyword).Name;
                    st = CreateAtomMetadata(tk);
                    return new PgIsOrNotKeyword(
                                        tk.val,
                                        mapper.GetKeyword<IsOrNotKeyword>(tk, kind),
                                        ref st);
                }
                return null;
            }
        }
        /// <summary>
        /// The schema name is passed through ToReferencedName before it is stored, unlike plain
        /// SqlName children elsewhere.
        /// </summary>
        protected virtual PgAlterSchemaStatement CreateAlterSchemaStatement(Token tkalter,
                Token tkschema, SqlName schemaName, ISqlAlterStatementAction action)
        {
            return new PgAlterSchemaStatement(ToAtom(tkalter,
                    SqlKeywords.Alter),
                    ToAtom(tkschema, SqlKeywords.Schema),
                    ToReferencedName(schemaName),
                    action);
        }
        /// <summary>
        /// Accepts two shapes of PERFORM.
        /// </summary>
        protected virtual PgPerformQuery CreatePerformQuery(Token perform,
                    IList<ISqlSelectBodyStartOption> selectBodyStart,
                    IList<SqlExpr> columns,
                    IList<Token> commas,
                    IList<SqlSelectBodyClause> selectBodyClauses)
        {
            // With both columns and body clauses, a full select body is built from the start
            // options, columns, commas and clauses, as a SELECT would be.
            if (columns != null && selectBodyClauses != null)
            {
                return new PgPerformQuery(ToAtom(perform, PgKeywords.Perform),
                            CreateSelectBody(
                            selectBodyStart.ToSeq(),
                            columns,
                            commas,
                            selectBodyClauses));
            }
            else if (columns != null && columns.Count == 1)
            {
                // With no body clauses and exactly one column, that expression alone becomes the
                // query. For example, a single function call with no FROM is stored as one
                // expression.
                return new PgPerformQuery(ToAtom(perform, PgKeywords.Perform),
                        columns.First());
            }
            // Any other mix yields null. For example, two columns with no body clauses, or no
            // columns at all.
            return null;
        }
        /// <summary>
        /// The bound value is one of two forms: an argument assignment or a plain argument list.
        /// </summary>
        protected virtual PgCursorOpenBoundValue CreateCursorOpenBoundValue
                        (Choice<PgArgumentAssignment, SqlArgumentList> value)
            => new PgCursorOpenBoundValue(value);
        /// <summary>
        /// Pairs an operator class name with its argument list.
        /// </summary>
        protected virtual PgOpClass CreateOpClass(SqlName name, SqlArgumentList argList)
            => new PgOpClass(name, argList);
        /// <summary>
        /// Keeps NULLS, the NOT token and DISTINCT as three atoms, so NULLS DISTINCT and NULLS NOT
        /// DISTINCT share one node type.
        /// </summary>
        protected virtual PgNullsDistinctOption CreateNullsDistinctOption(Token tknulls,
                                   Token tknot, Token tkdistinct)
            => new PgNullsDistinctOption(ToAtom(tknulls, SqlKeywords.Nulls),
                                    ToAtom(tknot, SqlKeywords.Not),
                                    ToAtom(tkdistinct, SqlKeywords.Distinct));
        /// <summary>
        /// The base ANSI index node is used only when CONCURRENTLY, IF NOT EXISTS and ONLY are all
        /// absent and a name is given.
        /// </summary>
        protected virtual SqlCreateIndex CreateCreateIndex(Token tkc,
                    SqlCreateIndexProperties properties,
                    Token index, Token tkconcurrently, SqlIfNotExists ifNotExists,
                    SqlName indexName, Token tkon, Token tkonly,
                    SqlIndexDefinition indexDef,
                    IList<ISqlCreateIndexOption> indexOption)
        {
            if (tkconcurrently == null &&
                ifNotExists == null &&
                tkonly == null &&
                indexName != null)
                return base.CreateCreateIndex(tkc, properties,
                    index, indexName, tkon, indexDef, indexOption);
            else
            {
                // This branch also takes a plain index that has no name. For example, CREATE INDEX
                // ON t (a) comes here even though it has no PostgreSQL-only keyword.
                return new PgCreateIndex(ToAtom(tkc, SqlKeywords.Create),
                        properties,
                        ToAtom(index,
                        SqlKeywords.Index),
                        ToAtom(tkconcurrently, PgKeywords.Concurrently),
                        ifNotExists,
                        indexName,
                        ToAtom(tkon, SqlKeywords.On),
                        ToAtom(tkonly, SqlKeywords.Only),
                        indexDef,
                        indexOption.ToSeq());
            }

        }
        /// <summary>
        /// A USING method switches to the PostgreSQL node. Without one the base factory builds the
        /// ANSI definition from the same name, parentheses, elements and commas.
        /// </summary>
        protected virtual SqlTableIndexDefinition CreateTableIndexDefinition
                    (SqlName tableName, PgUsing usingOption, Token Lpar,
                    IList<SqlIndexElement> elements, IList<Token> commas, Token Rpar)
        {
            if (usingOption == null)
                return base.CreateTableIndexDefinition(tableName, Lpar,
                    elements, commas, Rpar);
            else
                return new PgTableIndexDefinition(tableName, usingOption,
                            ToAtom(Lpar, ParentheticalPunctuator.Lpar),
                            ToCommaSeq(elements, commas),
                            ToAtom(Rpar, ParentheticalPunctuator.Rpar));
        }
        /// <summary>
        /// Public rather than protected. Null table options route to the ANSI
        /// CreateAsSubqueryClause; any options list produces the PostgreSQL content node that
        /// carries them.
        /// </summary>
        public virtual SqlAsSubqueryClause CreatePgAsSubqueryClause
                    (SqlColumnNameList columnList,
                    IList<ISqlCreateTableOption> tableOptions,
                    Token ass, SqlSubQuery subQuery,
                    SqlDataFillingOption dataFilling)
        {
            if (tableOptions == null)
                return CreateAsSubqueryClause(columnList, ass,
                                            subQuery, dataFilling);

            return new PgAsSubqueryTableContent(columnList, tableOptions.ToSeq(),
                            ToAtom(ass, SqlKeywords.Aas), subQuery, dataFilling);
        }
        /// <summary>
        /// Wraps a dollar-quoted string token as an expression, with the literal kind fixed to
        /// DollarString.
        /// </summary>
        protected virtual PgDollarStringLiteralExpr CreateDollarStringLiteralExpr
            (Token tk)
            => new PgDollarStringLiteralExpr(ToDollarStringLiteral(tk,
                Miberia.Pg.Sql.Ast.LiteralKind.DollarString));
        /// <summary>
        /// Keeps the raw token text unchanged with the given kind; no quote stripping happens here.
        /// A null token gives null.
        /// </summary>
        protected virtual PgDollarStringLiteral ToDollarStringLiteral(
            Token tk, Miberia.Pg.Sql.Ast.LiteralKind kind)
        {
            if (tk == null)
                return null;
            var st = CreateAtomMetadata(tk);
            return new PgDollarStringLiteral(
                                tk.val, kind, ref st);
        }
        /// <summary>
        /// Wraps a bit-string token as an expression, with the literal kind fixed to BitString.
        /// </summary>
        protected virtual PgBitStringLiteralExpr CreateBitStringLiteralExpr
            (Token tk)
            => new PgBitStringLiteralExpr(ToBitStringLiteral(tk,
                Miberia.Pg.Sql.Ast.LiteralKind.BitString));
        /// <summary>
        /// Same shape as the dollar-string builder: raw token text, the given kind, and null for a
        /// null token.
        /// </summary>
        protected virtual PgBitStringLiteral ToBitStringLiteral(
            Token tk, Miberia.Pg.Sql.Ast.LiteralKind kind)
        {
            if (tk == null)
                return null;
            var st = CreateAtomMetadata(tk);
            return new PgBitStringLiteral(
                                tk.val, kind, ref st);
        }
        /// <summary>
        /// Wraps the keyword built from the UNLOGGED token as a start option.
        /// </summary>
        protected virtual PgUnloggedStartOption CreateUnLoggedStartOption
            (Token unlogged)
            => new PgUnloggedStartOption(CreateLoggedUnloggedKeyword(unlogged));
        /// <summary>
        /// Keeps the three leading keyword atoms, the optional existence clause and the target
        /// name, which is passed through ToReferencedName. The list of alter actions becomes a
        /// sequence.
        /// </summary>
        protected virtual PgAlterMaterializedView CreateAlterMaterializedView
            ( Token alter, Token materialized, Token view,
            SqlIfNotExists ifNotExists, SqlName name,
            IList<ISqlAlterStatementAction> alterAction)
        {
            return new PgAlterMaterializedView(
                ToAtom(alter, SqlKeywords.Alter),
                ToAtom(materialized, SqlKeywords.Materialized),
                ToAtom(view, SqlKeywords.View),
                ifNotExists,
                ToReferencedName(name),
                alterAction.ToSeq());
        }
        /// <summary>
        /// Keeps the aggregate's signature between explicit parenthesis atoms, so the source
        /// punctuation is kept, and applies a single alter action.
        /// </summary>
        protected virtual PgAlterAggregate CreateAlterAggregate(Token alter,
            Token aggregate, SqlName name, Token lpar,
            PgAggregateSignature aggregateSignature, Token rpar,
            ISqlAlterStatementAction alterStatementAction)
        {
            return new PgAlterAggregate(
                ToAtom(alter, SqlKeywords.Alter),
                ToAtom(aggregate, PgKeywords.Aggregate),
                ToReferencedName(name),
                ToAtom(lpar, ParentheticalPunctuator.Lpar),
                aggregateSignature,
                ToAtom(rpar, ParentheticalPunctuator.Rpar),
                alterStatementAction);

        }
    }
}
