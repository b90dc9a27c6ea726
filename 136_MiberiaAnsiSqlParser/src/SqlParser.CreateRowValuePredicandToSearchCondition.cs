/*
 * Builds abstract syntax tree nodes for the SQL parser from raw tokens and from nodes that were
 * already built. Most methods turn each token into an atom with ToAtom, giving the keyword or
 * punctuator expected at that spot. They then pass the atoms and child nodes to one node
 * constructor, turning lists into sequences with ToSeq or ToCommaSeq. The keyword factories map a
 * token's numeric kind to an enum value: they return null for a null token and throw
 * InvalidOperationException for a kind they do not handle. The methods share no mutable state;
 * CreateAsCorrelationName only reads ReservedFunctionNamesValues. Most methods are virtual, so a
 * derived parser can override how a given node is built.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
    {
        /// <summary>
        /// Create a Special Case for a Row Vaue Special Case
        /// </summary>
        /// <param name="rvsc">A Row Value Special Case</param>
        /// <returns>An Instance of the Row Value Special Case</returns>
        protected virtual SqlRowValuePredicandSpecialCase CreateRowValuePredicandSpecialCase(SqlRowValueSpecialCase rvsc)
        {
            return new SqlRowValuePredicandSpecialCase(rvsc);
        }
        protected SqlSimpleValueSpecificationHostParameterName CreateSimpleValueSpecificationHostParameterName(SqlHostParameterName hpn)
        {
            return new SqlSimpleValueSpecificationHostParameterName(hpn);
        }
        protected SqlSimpleValueSpecificationKeyword CreateSimpleValueSpecificatioKeyword(Token kw)
        {
            // The keyword token is converted with Keyword.All as its expected keyword, whatever
            // the caller passes in kw.
            return new SqlSimpleValueSpecificationKeyword(ToAtom(kw, Keyword.All));
        }
        protected SqlHostParameterName CreateHostParameterName(Token c, SqlExpr hpn)
        {
            // The colon token and the expression that follows it together make up the host
            // parameter name node.
            return new SqlHostParameterName(ToAtom(c, Punctuator.Colon), hpn);
        }
        protected SqlParameterMode CreateInParameterMode(Token token)
        {
            return new SqlInParameterMode(ToAtom(token, Keyword.In));
        }
        protected SqlParameterMode CreateInOutParameterMode(Token token)
        {
            return new SqlInOutParameterMode(ToAtom(token, Keyword.InOut));
        }
        protected SqlParameterMode CreateOutParameterMode(Token token)
        {
            return new SqlOutParameterMode(ToAtom(token, Keyword.Out));
        }
        protected SqlParameterDeclarationValue CreateParameterDeclarationValue(SqlBaseParameterMode md, Option<SqlName> id, SqlDataType tp)
        {
            // A null mode becomes an empty Option rather than an Option holding null, so a
            // declaration with no IN, OUT or INOUT keyword gets an explicitly empty mode.
            // Otherwise md is assigned into the Option as it stands.
            Option<SqlBaseParameterMode> pm = Option.Empty;
            if (md != null)
            {
                pm = md;
            }
            return new SqlParameterDeclarationValue(pm, id, tp);
        }
        protected SqlPositionExpression CreatePostionExpression(Token position, Token lpar, SqlExpr exp1, Token usingToken, SqlExpr charLenghtUnit, Token rpar)
        {
            return new SqlPositionExpression(ToAtom(position, Keyword.Position), ToAtom(lpar, Punctuator.Lpar), exp1,ToAtom(usingToken, Keyword.Using), charLenghtUnit, ToAtom(rpar, Punctuator.Rpar));
        }
        private SqlDataType CreateVariantType(Token variantToken)
        {
            return new SqlVariantType(ToAtom(variantToken,Keyword.Variant));
        }
        protected virtual SqlCursorMoveStatement CreateCursorMove(Token moveTk, SqlCursorFetchOrientation fetchOrientation, SqlName cursorName)
        {
            return new SqlCursorMoveStatement(ToAtom(moveTk, Keyword.Move), fetchOrientation,cursorName);
        }
        protected virtual SqlUpdateStatement CreateUpdateStatement(SqlUpdateStart updateStart, ISqlUpdateTarget tableName, SqlUpdateSetClause usc, IList<SqlUpdateOption> updateOptions) 
        {
            // A null target gives an empty target sequence; any other target gives a one-element
            // sequence. The options list is always passed through ToSeq, so callers need to supply
            // a list.
            return new SqlUpdateStatement(updateStart, tableName != null ? Sequence.Create(tableName) : Sequence<ISqlUpdateTarget>.Empty,usc, updateOptions.ToSeq());
        }
        protected virtual SqlAsCorrelationName CreateAsCorrelationName(Token aas, SqlName id)
        {
            // When the identifier's simple-format name appears in ReservedFunctionNamesValues, no
            // node is built and null is returned. Callers must treat this null as the clause not
            // being present. A null id skips the check and still produces a node.
            if (id != null && ReservedFunctionNamesValues.Contains(id.GetName(NameFormat.Simple)))
            {
                return null;
            }

            return new SqlAsCorrelationName(ToAtom(aas, Keyword.Aas), id);
        }
        protected SqlCreateProcedure CreateCreateProcedure(SqlProcedureStart st, SqlName name, SqlParameterList paramL, IList<ISqlRoutineCharacteristic> characteristics, SqlRoutineBody body)
        {
            // The characteristics list is turned into a sequence with ToSeq before it is stored.
            // The other parts are passed on exactly as the grammar built them.
            return new SqlCreateProcedure(st, name, paramL, characteristics.ToSeq(), body);
        }
        protected virtual SqlProcedureStart CreateCreateProcedureStart(Token create, IList<SqlStartOption> startoptions, Token procedure)
        {
            return new SqlCreateProcedureStart(ToAtom(create, Keyword.Create), startoptions.ToSeq(), ToAtom(procedure, Keyword.Procedure));
        }
        protected SqlDynamicResultSetRoutineCharacteristic CreateSqlDynamicResultSetRoutineCharacteristic(Token dy, Token rs, Token st, Token d)
        {
            // The last token, d, becomes a literal through CreateLiteral rather than a keyword
            // atom. The three keyword tokens must match DYNAMIC, RESULT and SETS in that order.
            return new SqlDynamicResultSetRoutineCharacteristic(ToAtom(dy, Keyword.Dynamic), ToAtom(rs, Keyword.Result), ToAtom(st, Keyword.Sets), CreateLiteral(d));
        }
        protected virtual SqlEmptyStat CreateEmptyStatement(Token scolon)
        {
            return new SqlEmptyStat(ToAtom(scolon, Punctuator.Semicolon));
        }
        protected virtual SqlLanguageClause CreateLanguageClause(Token lang, SqlLanguageName nm)
        {
            return new SqlLanguageClause(ToAtom(lang, Keyword.Language), nm);
        }
        protected virtual SqlSpecificLanguage CreateSpecificLanguage(Token lang)
        {
            // This method does no null check of its own. A null lang makes
            // CreateLanguagueNameKeyword return null, and that null becomes the keyword of the
            // SqlSpecificLanguage node.
            return new SqlSpecificLanguage(CreateLanguagueNameKeyword(lang));
        }
        protected virtual SqlLanguageNameKeyword CreateLanguagueNameKeyword(Token tk)
        {
            // A missing token gives null rather than an exception, so optional language names can
            // be passed straight through.
            if (tk == null)
            {
                return null;
            }

            LanguageName rv;

            // The numeric token kind chooses the LanguageName value. For example, kind 88 gives
            // COBOL and kind 515 gives SQL; CreateParameterStyle also maps kind 515 to
            // ParameterStyle.SQL.
            switch (tk?.kind)
            {
                case 17:
                    rv = LanguageName.ADA;
                    break;
                case 62:
                    rv = LanguageName.C;
                    break;
                case 88:
                    rv = LanguageName.COBOL;
                    break;
                case 218:
                    rv = LanguageName.FORTRAN;
                    break;
                case 307:
                    rv = LanguageName.M;
                    break;
                case 339:
                    rv = LanguageName.MUMPS;
                    break;
                case 408:
                    rv = LanguageName.PASCAL;
                    break;
                case 421:
                    rv = LanguageName.PLI;
                    break;
                case 515:
                    rv = LanguageName.SQL;
                    break;
                default:
                    // Any kind not listed above throws, and the message carries the token's text.
                    // Adding a language therefore needs both a new case here and a matching enum
                    // value.
                    throw new InvalidOperationException("Unknown normal form: " + tk.val);
            }
            // The node keeps the token's source text along with the enum value. The atom metadata
            // built from the token is passed by reference.
            return new SqlLanguageNameKeyword(tk.val, rv, ref CreateAtomMetadata(tk));
        }
        protected virtual SqlDeterministicCharacteristic CreateDeterministicCharacteristic(Token no, Token det)
        {
            return new SqlDeterministicCharacteristic(ToAtom(no, Keyword.Not), ToAtom(det, Keyword.Deterministic));
        }
        protected virtual SqlSpecificName CreateSpecificName(Token spec, SqlName nm)
        {
            return new SqlSpecificName(ToAtom(spec, Keyword.Specific), nm);
        }

        protected virtual SqlParameterStyleClause CreateParameterStyleClause(Token par, Token sty, SqlStyleKeyword styleKeyword)
        {
            return new SqlParameterStyleClause(ToAtom(par, Keyword.Parameter), ToAtom(sty, Keyword.Style), styleKeyword);
        }
        protected virtual SqlParameterStyleKeyword CreateParameterStyleKeyword(Token sqlOrGeneral)
        {
            // A null token passes through CreateParameterStyle as null, so the style keyword node
            // is built with a null style.
            return new SqlParameterStyleKeyword(CreateParameterStyle(sqlOrGeneral));
        }
        protected virtual SqlContainsOrNoSQL CreateNoOrContainsSQL(Token tk, Token sql)
        {
            return new SqlContainsOrNoSQL(CreateNoOrContainsKeyword(tk), ToAtom(sql, Keyword.Sql));
        }
        protected virtual SqlModifiesOrReadsSQL CreateModifiesOrReadsSQL(Token tk, Token sql, Token data)
        {
            return new SqlModifiesOrReadsSQL(CreateModifiesOrReadsKeyword(tk), ToAtom(sql, Keyword.Sql), ToAtom(data, Keyword.Data));
        }
        protected virtual SqlReturnsNull CreateReturnsNull(Token tk, Token nil)
        {
            return new SqlReturnsNull(ToAtom(tk, Keyword.Returns), ToAtom(nil, Keyword.Null));
        }

        /// <summary>
        /// The choice holds either a RETURNS NULL pair or a single keyword. It is stored unchanged,
        /// next to the ON, NULL and INPUT atoms.
        /// </summary>
        protected virtual SqlNullCallClause CreateNullCallClause(Choice<SqlReturnsNull, SqlKeyword> ch, Token on, Token nil, Token inp)
        {
            return new SqlNullCallClause(ch, ToAtom(on, Keyword.On), ToAtom(nil, Keyword.Null), ToAtom(inp, Keyword.Input));
        }
        protected virtual SqlSavepointLevelIndication CreateSavepointLevelIndication(Token ch, Token on, Token nil)
        {
            // The first token is converted through CreateNewOldKeyword, which is not a plain
            // ToAtom call. The on and nil tokens are checked against Savepoint and Level, as their
            // names stand.
            return new SqlSavepointLevelIndication(CreateNewOldKeyword(ch), ToAtom(on, Keyword.Savepoint), ToAtom(nil, Keyword.Level));
        }
        protected virtual SqlNullStrictClause CreateNullStrictClause(Token strict)
        {
            return new SqlNullStrictClause(ToAtom(strict, Keyword.Strict));
        }

        protected virtual SqlParameterStyle CreateParameterStyle(Token tk)
        {
            // A null token gives null here rather than an error, which matches the other keyword
            // factories in this class.
            if (tk == null)
            {
                return null;
            }
            ParameterStyle rv;

            // Only two kinds are accepted: 225 gives General and 515 gives SQL. Any other kind
            // throws with the token's text in the message.
            switch (tk?.kind)
            {
                case 225:
                    rv = ParameterStyle.General;
                    break;
                case 515:
                    rv = ParameterStyle.SQL;
                    break;
                default:
                    throw new InvalidOperationException("Unknown normal form: " + tk.val);
            }
            return new SqlParameterStyle(tk.val, rv, ref CreateAtomMetadata(tk));
        }
        protected virtual SqlLongType CreateLongType(Token @long, Token @alias)
        {
            // The alias token is optional in effect, because a null alias makes
            // CreateLongAliasKeyword return null, and the long type is then built without an
            // alias.
            return new SqlLongType(ToAtom(@long, Keyword.Long), CreateLongAliasKeyword(@alias));
        }
        protected virtual SqlLongAliasKeyword CreateLongAliasKeyword(Token tk)
        {
            if (tk == null)
            {
                return null;
            }
            LongAlias rv;
            // Kind 50 gives Binary and kind 600 gives Varchar. Any other non-null token throws
            // InvalidOperationException.
            switch (tk?.kind)
            {
                case 50:
                    rv = LongAlias.Binary;
                    break;
                case 600:
                    rv = LongAlias.Varchar;
                    break;
                default:
                    throw new InvalidOperationException("Unknown normal form: " + tk.val);
            }
            return new SqlLongAliasKeyword(tk.val, rv, ref CreateAtomMetadata(tk));
        }
        protected virtual SqlModifiesOrReadsKeyword CreateModifiesOrReadsKeyword(Token tk)
        {
            if (tk == null)
            {
                return null;
            }
            ModifiesOrReads rv;

            // Kind 332 gives Modifies and kind 441 gives Reads. The resulting keyword is then
            // combined with the SQL and DATA atoms by CreateModifiesOrReadsSQL.
            switch (tk?.kind)
            {
                case 332:
                    rv = ModifiesOrReads.Modifies;
                    break;
                case 441:
                    rv = ModifiesOrReads.Reads;
                    break;
                default:
                    throw new InvalidOperationException("Unknown normal form: " + tk.val);
            }
            return new SqlModifiesOrReadsKeyword(tk.val, rv, ref CreateAtomMetadata(tk));
        }
        protected virtual SqlNoOrContainsKeyword CreateNoOrContainsKeyword(Token tk)
        {
            if (tk == null)
            {
                return null;
            }
            NoOrContains rv;
            // Kind 354 gives No and kind 638 gives Contains. The keyword feeds
            // CreateNoOrContainsSQL, which pairs it with the SQL atom.
            switch (tk?.kind)
            {
                case 354:
                    rv = NoOrContains.No;
                    break;
                case 638:
                    rv = NoOrContains.Contains;
                    break;
                default:
                    throw new InvalidOperationException("Unknown normal form: " + tk.val);
            }
            return new SqlNoOrContainsKeyword(tk.val, rv, ref CreateAtomMetadata(tk));
        }
        
        protected virtual SqlRoutineBody CreateRoutineSpec(ISqlTopLevelStatement statement)
        {
            return new SqlRoutineSpec(statement);
        }
        protected SqlInformationItem CreateInformationItem(SqlSimpleValueSpecification nm, SqlAssignEqual op, SqlName id)
        {
            return new SqlInformationItem(nm, op, id);
        }

        protected virtual SqlExpr CreateCharacterSubstringFunction(Token substring, Token lpar, SqlExpr expr1, Token from, SqlExpr expr2, Token forToken, SqlExpr expr3, Token rpar)
        {
            // FOR is only valid when a length expression follows it. For example, SUBSTRING(x FROM
            // 2 FOR) arrives with forToken set and expr3 null, so it is rejected here before any
            // node is built. A call with neither FOR nor expr3 passes the check.
            if (forToken != null && expr3 == null)
            {
                throw new InvalidOperationException("Token for must follow an expression");
            }
            return new SqlCharacterSubstringFunctionExpr(ToAtom(substring, Keyword.Substring), ToAtom(lpar, Punctuator.Lpar), expr1, ToAtom(from, Keyword.From), expr2,ToAtom(forToken, Keyword.For),expr3, ToAtom(rpar, Punctuator.Rpar));
        }

        protected virtual IList<SqlIdent> ToIdentList(IList<Token> idents)
        {
            // A null or empty token list returns null rather than an empty list, so callers must
            // check for null. Each token is converted with ToAtom without an expected keyword.
            if (idents != null && idents.Any())
            {
                List<SqlIdent> rv = new List<SqlIdent>();
                foreach (Token token in idents)
                {
                    // Every element is added in input order, so the identifiers keep the order in
                    // which they appeared in the source.
                    rv.Add(ToAtom(token));
                }
                return rv;
            }
            return null;
        }
        protected virtual SqlUnique CreateUniqueSpecification(Token unique)
        {
            return new SqlUnique(ToAtom(unique,Keyword.Unique));
        }
        protected virtual SqlPrimaryKey CreatePrimaryKeySpecification(Token primary, Token key)
        {
            return new SqlPrimaryKey(ToAtom(primary,Keyword.Primary), ToAtom(key,Keyword.Key));
        }
        protected virtual SqlUniqueConstraintDefinition CreateUniqueConstraintDefinition(SqlUniqueSpecification u, Token lpar, IList<SqlColumnNameElement> ele, IList<Token> commas, SqlWithoutOverlapSpecification wos, Token rpar)
        {
            // ToCommaSeq builds the column sequence from the element list and the separating comma
            // tokens together. The two lists are passed as the parser collected them.
            return new SqlUniqueConstraintDefinition(u, ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(ele, commas), wos, ToAtom(rpar, Punctuator.Rpar));
        }
        protected virtual SqlUniqueColumnConstraint CreateUniqueColumnConstraint(SqlConstraintNameDefinition cndef, SqlUniqueSpecification unique)
        {
            return new SqlUniqueColumnConstraint(cndef, unique);
        }
        protected virtual SqlSecondaryIndex CreateSecondaryIndex(Token index, SqlName indexName, Token lpar, IList<SqlColumnNameElement> columns, IList<Token> commas, Token rpar, SqlIncludeColumns includeColumns)
        {
            // The index name and the include columns node are stored as given. Only the keyword
            // and the parenthesis tokens are converted here.
            return new SqlSecondaryIndex(ToAtom(index, Keyword.Index), indexName, ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(columns, commas), ToAtom(rpar, Punctuator.Rpar), includeColumns);
        }
        protected virtual SqlIncludeColumns CreateIncludeColumns(Token include, Token lpar, IList<SqlColumnNameElement> columns, IList<Token> commas, Token rpar)
        {
            return new SqlIncludeColumns(ToAtom(include, Keyword.Include), ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(columns, commas), ToAtom(rpar, Punctuator.Rpar));
        }
        protected virtual SqlDefaultColumnConstraint CreateDefaultColumnConstraint(SqlConstraintNameDefinition ndef, SqlDefaultClause defaultClause)
        {
            return new SqlDefaultColumnConstraint(ndef, defaultClause);
        }
        protected virtual SqlReferencesColumnConstraint CreateReferencesColumnConstraint(SqlConstraintNameDefinition ndef, SqlReferencesSpecification refspec)
        {
            return new SqlReferencesColumnConstraint(ndef, refspec);
        }
        protected virtual SqlCheckConstraintDefinition CreateCheckConstraintDefinition(Token chk, Token lpar, SqlSearchCondition sc, Token rpar)
        {
            // The search condition must already be built. This method only wraps it with the CHECK
            // keyword atom and the parenthesis atoms.
            return new SqlCheckConstraintDefinition(ToAtom(chk, Keyword.Check), ToAtom(lpar, Punctuator.Lpar), sc, ToAtom(rpar, Punctuator.Rpar));
        }
        protected virtual SqlSearchCondition CreateSearchCondition(SqlExpr bve)
        {
            // Any expression is accepted and wrapped unchanged as a search condition, with no
            // check that it is boolean.
            return new SqlSearchCondition(bve);
        }

    }
}
