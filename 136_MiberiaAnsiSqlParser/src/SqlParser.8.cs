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
        /// <summary>
        /// The atom is built against Keyword.ALL whichever keyword the token holds.
        /// </summary>
        protected SqlSimpleValueSpecificationKeyword CreateSimpleValueSpecificatioKeyword(Token kw)
        {
            return new SqlSimpleValueSpecificationKeyword(ToAtom(kw, Keyword.ALL));
        }
        protected SqlHostParameterName CreateHostParameterName(Token c, SqlExpr hpn)
        {
            return new SqlHostParameterName(ToAtom(c, Punctuator.COLON), hpn);
        }
        protected SqlParameterMode CreateInParameterMode(Token token)
        {
            return new SqlInParameterMode(ToAtom(token, Keyword.IN));
        }
        protected SqlParameterMode CreateInOutParameterMode(Token token)
        {
            return new SqlInOutParameterMode(ToAtom(token, Keyword.INOUT));
        }
        protected SqlParameterMode CreateOutParameterMode(Token token)
        {
            return new SqlOutParameterMode(ToAtom(token, Keyword.OUT));
        }
        /// <summary>
        /// A null mode becomes an empty Option so the declaration node never holds a null mode.
        /// </summary>
        protected SqlParameterDeclarationValue CreateParameterDeclarationValue(SqlBaseParameterMode md, Option<SqlName> id, SqlDataType tp)
        {
            Option<SqlBaseParameterMode> pm = Option.Empty;
            if (md != null)
            {
                pm = md;
            }
            return new SqlParameterDeclarationValue(pm, id, tp);
        }
        /// <summary>
        /// The USING part carries the character length unit expression.
        /// </summary>
        protected SqlPositionExpression CreatePostionExpression(Token position, Token lpar, SqlExpr exp1, Token usingToken, SqlExpr charLenghtUnit, Token rpar)
        {
            return new SqlPositionExpression(ToAtom(position, Keyword.POSITION), ToAtom(lpar, Punctuator.LEFTPAR), exp1,ToAtom(usingToken, Keyword.USING), charLenghtUnit, ToAtom(rpar, Punctuator.RIGHTPAR));
        }
        private SqlDataType CreateVariantType(Token variantToken)
        {
            return new SqlVariantType(ToAtom(variantToken,Keyword.VARIANT));
        }
        protected virtual SqlCursorMoveStatement CreateCursorMove(Token moveTk, SqlCursorFetchOrientation fetchOrientation, SqlName cursorName)
        {
            return new SqlCursorMoveStatement(ToAtom(moveTk, Keyword.MOVE), fetchOrientation,cursorName);
        }
        /// <summary>
        /// A null target becomes an empty sequence instead of a one-element sequence holding null.
        /// updateOptions is read through ToSeq, so it must be a list, even if empty.
        /// </summary>
        protected virtual SqlUpdateStatement CreateUpdateStatement(SqlUpdateStart updateStart, ISqlUpdateTarget tableName, SqlUpdateSetClause usc, IList<SqlUpdateOption> updateOptions) 
        {
            return new SqlUpdateStatement(updateStart, tableName != null ? Sequence.Create(tableName) : Sequence<ISqlUpdateTarget>.Empty,usc, updateOptions.ToSeq());
        }
        protected virtual SqlAsCorrelationName CreateAsCorrelationName(Token aas, SqlName id)
        {
            // A name that is a reserved function name, compared in its official form, gives no
            // correlation node, so callers must accept null here.
            if (id != null && ReservedFunctionNamesValues.Contains(id.GetName(NameFormat.Official)))
            {
                return null;
            }

            return new SqlAsCorrelationName(ToAtom(aas, Keyword.AS), id);
        }
        /// <summary>
        /// characteristics is passed through ToSeq, so an empty list is required when none were
        /// parsed.
        /// </summary>
        protected SqlCreateProcedure CreateCreateProcedure(SqlProcedureStart st, SqlName name, SqlParameterList paramL, IList<ISqlRoutineCharacteristic> characteristics, SqlRoutineBody body)
        {
            return new SqlCreateProcedure(st, name, paramL, characteristics.ToSeq(), body);
        }
        /// <summary>
        /// startoptions is passed through ToSeq, so an empty list is required when no options were
        /// parsed.
        /// </summary>
        protected virtual SqlProcedureStart CreateCreateProcedureStart(Token create, IList<SqlStartOption> startoptions, Token procedure)
        {
            return new SqlCreateProcedureStart(ToAtom(create, Keyword.CREATE), startoptions.ToSeq(), ToAtom(procedure, Keyword.PROCEDURE));
        }
        /// <summary>
        /// The count token d becomes a literal node rather than a keyword atom.
        /// </summary>
        protected SqlDynamicResultSetRoutineCharacteristic CreateSqlDynamicResultSetRoutineCharacteristic(Token dy, Token rs, Token st, Token d)
        {
            return new SqlDynamicResultSetRoutineCharacteristic(ToAtom(dy, Keyword.DYNAMIC), ToAtom(rs, Keyword.RESULT), ToAtom(st, Keyword.SETS), CreateLiteral(d));
        }
        protected virtual SqlEmptyStat CreateEmptyStatement(Token scolon)
        {
            return new SqlEmptyStat(ToAtom(scolon, Punctuator.SEMICOLON));
        }
        protected virtual SqlLanguageClause CreateLanguageClause(Token lang, SqlLanguageName nm)
        {
            return new SqlLanguageClause(ToAtom(lang, Keyword.LANGUAGE), nm);
        }
        protected virtual SqlSpecificLanguage CreateSpecificLanguage(Token lang)
        {
            return new SqlSpecificLanguage(CreateLanguagueNameKeyword(lang));
        }
        protected virtual SqlLanguageNameKeyword CreateLanguagueNameKeyword(Token tk)
        {
            if (tk == null)
            {
                return null;
            }

            LanguageName rv;

            // Only these token kinds are accepted; any other kind throws, so a grammar change that
            // routes a new language keyword here must add a case too.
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
                    throw new InvalidOperationException("Unknown normal form: " + tk.val);
            }
            // The node keeps the token's own text alongside the mapped enum, so the spelling as
            // written survives for output.
            return new SqlLanguageNameKeyword(tk.val, rv, CreateAtomMetadata(tk));
        }
        protected virtual SqlDeterministicCharacteristic CreateDeterministicCharacteristic(Token no, Token det)
        {
            return new SqlDeterministicCharacteristic(ToAtom(no, Keyword.NOT), ToAtom(det, Keyword.DETERMINISTIC));
        }
        protected virtual SqlSpecificName CreateSpecificName(Token spec, SqlName nm)
        {
            return new SqlSpecificName(ToAtom(spec, Keyword.SPECIFIC), nm);
        }

        protected virtual SqlParameterStyleClause CreateParameterStyleClause(Token par, Token sty, SqlStyleKeyword styleKeyword)
        {
            return new SqlParameterStyleClause(ToAtom(par, Keyword.PARAMETER), ToAtom(sty, Keyword.STYLE), styleKeyword);
        }
        protected virtual SqlParameterStyleKeyword CreateParameterStyleKeyword(Token sqlOrGeneral)
        {
            return new SqlParameterStyleKeyword(CreateParameterStyle(sqlOrGeneral));
        }
        protected virtual SqlContainsOrNoSQL CreateNoOrContainsSQL(Token tk, Token sql)
        {
            return new SqlContainsOrNoSQL(CreateNoOrContainsKeyword(tk), ToAtom(sql, Keyword.SQL));
        }
        protected virtual SqlModifiesOrReadsSQL CreateModifiesOrReadsSQL(Token tk, Token sql, Token data)
        {
            return new SqlModifiesOrReadsSQL(CreateModifiesOrReadsKeyword(tk), ToAtom(sql, Keyword.SQL), ToAtom(data, Keyword.DATA));
        }
        protected virtual SqlReturnsNull CreateReturnsNull(Token tk, Token nil)
        {
            return new SqlReturnsNull(ToAtom(tk, Keyword.RETURNS), ToAtom(nil, Keyword.NULL));
        }

        /// <summary>
        /// The leading part is either RETURNS NULL or a single keyword, carried as a Choice,
        /// followed by ON NULL INPUT.
        /// </summary>
        protected virtual SqlNullCallClause CreateNullCallClause(Choice<SqlReturnsNull, SqlKeyword> ch, Token on, Token nil, Token inp)
        {
            return new SqlNullCallClause(ch, ToAtom(on, Keyword.ON), ToAtom(nil, Keyword.NULL), ToAtom(inp, Keyword.INPUT));
        }
        /// <summary>
        /// The first token is mapped by CreateNewOldKeyword rather than checked against one
        /// keyword; the next two are taken as SAVEPOINT and LEVEL.
        /// </summary>
        protected virtual SqlSavepointLevelIndication CreateSavepointLevelIndication(Token ch, Token on, Token nil)
        {
            return new SqlSavepointLevelIndication(CreateNewOldKeyword(ch), ToAtom(on, Keyword.SAVEPOINT), ToAtom(nil, Keyword.LEVEL));
        }
        protected virtual SqlNullStrictClause CreateNullStrictClause(Token strict)
        {
            return new SqlNullStrictClause(ToAtom(strict, Keyword.STRICT));
        }

        /// <summary>
        /// A null token gives a null style; otherwise only GENERAL and SQL kinds are accepted and
        /// anything else throws.
        /// </summary>
        protected virtual SqlParameterStyle CreateParameterStyle(Token tk)
        {
            if (tk == null)
            {
                return null;
            }
            ParameterStyle rv;

            switch (tk?.kind)
            {
                case 225:
                    rv = ParameterStyle.GENERAL;
                    break;
                // This is the same token kind the language mapping reads as SQL, so one SQL
                // keyword kind serves both clauses.
                case 515:
                    rv = ParameterStyle.SQL;
                    break;
                default:
                    throw new InvalidOperationException("Unknown normal form: " + tk.val);
            }
            return new SqlParameterStyle(tk.val, rv, CreateAtomMetadata(tk));
        }
        protected virtual SqlLongType CreateLongType(Token @long, Token @alias)
        {
            return new SqlLongType(ToAtom(@long, Keyword.LONG), CreateLongAliasKeyword(@alias));
        }
        /// <summary>
        /// Null when no alias token was parsed, so a bare LONG type carries a null alias keyword.
        /// </summary>
        protected virtual SqlLongAliasKeyword CreateLongAliasKeyword(Token tk)
        {
            if (tk == null)
            {
                return null;
            }
            LongAlias rv;
            switch (tk?.kind)
            {
                // Only BINARY and VARCHAR are recognised aliases; any other token kind throws
                // rather than producing a partial node.
                case 50:
                    rv = LongAlias.BINARY;
                    break;
                case 600:
                    rv = LongAlias.VARCHAR;
                    break;
                default:
                    throw new InvalidOperationException("Unknown normal form: " + tk.val);
            }
            return new SqlLongAliasKeyword(tk.val, rv, CreateAtomMetadata(tk));
        }
        /// <summary>
        /// Null in, null out; otherwise only MODIFIES and READS kinds map, and any other kind
        /// throws.
        /// </summary>
        protected virtual SqlModifiesOrReadsKeyword CreateModifiesOrReadsKeyword(Token tk)
        {
            if (tk == null)
            {
                return null;
            }
            ModifiesOrReads rv;

            switch (tk?.kind)
            {
                case 332:
                    rv = ModifiesOrReads.MODIFIES;
                    break;
                case 441:
                    rv = ModifiesOrReads.READS;
                    break;
                default:
                    throw new InvalidOperationException("Unknown normal form: " + tk.val);
            }
            return new SqlModifiesOrReadsKeyword(tk.val, rv, CreateAtomMetadata(tk));
        }
        /// <summary>
        /// Null in, null out; otherwise only NO and CONTAINS kinds map, and any other kind throws.
        /// </summary>
        protected virtual SqlNoOrContainsKeyword CreateNoOrContainsKeyword(Token tk)
        {
            if (tk == null)
            {
                return null;
            }
            NoOrContains rv;
            switch (tk?.kind)
            {
                case 354:
                    rv = NoOrContains.NO;
                    break;
                case 638:
                    rv = NoOrContains.CONTAINS;
                    break;
                default:
                    throw new InvalidOperationException("Unknown normal form: " + tk.val);
            }
            return new SqlNoOrContainsKeyword(tk.val, rv, CreateAtomMetadata(tk));
        }
        
        protected virtual SqlRoutineBody CreateRoutineSpec(ISqlTopLevelStatement statement)
        {
            return new SqlRoutineSpec(statement);
        }
        protected SqlInformationItem CreateInformationItem(SqlSimpleValueSpecification nm, SqlAssignEqual op, SqlName id)
        {
            return new SqlInformationItem(nm, op, id);
        }

        /// <summary>
        /// A FOR token with no length expression is rejected, so the tree never holds FOR without
        /// its operand. FOR and the length may both be absent.
        /// </summary>
        protected virtual SqlExpr CreateCharacterSubstringFunction(Token substring, Token lpar, SqlExpr expr1, Token from, SqlExpr expr2, Token forToken, SqlExpr expr3, Token rpar)
        {
            if (forToken != null && expr3 == null)
            {
                throw new InvalidOperationException("Token for must follow an expression");
            }
            return new SqlCharacterSubstringFunctionExpr(ToAtom(substring, Keyword.SUBSTRING), ToAtom(lpar, Punctuator.LEFTPAR), expr1, ToAtom(from, Keyword.FROM), expr2,ToAtom(forToken, Keyword.FOR),expr3, ToAtom(rpar, Punctuator.RIGHTPAR));
        }

        /// <summary>
        /// Returns null, not an empty list, for null or empty input, so callers must check for
        /// null.
        /// </summary>
        protected virtual IList<SqlIdent> ToIdentList(IList<Token> idents)
        {
            if (idents != null && idents.Any())
            {
                List<SqlIdent> rv = new List<SqlIdent>();
                foreach (Token token in idents)
                {
                    // Each token is converted with no expected keyword, so any identifier token is
                    // accepted.
                    rv.Add(ToAtom(token));
                }
                return rv;
            }
            return null;
        }
        protected virtual SqlUnique CreateUniqueSpecification(Token unique)
        {
            return new SqlUnique(ToAtom(unique,Keyword.UNIQUE));
        }
        protected virtual SqlPrimaryKey CreatePrimaryKeySpecification(Token primary, Token key)
        {
            return new SqlPrimaryKey(ToAtom(primary,Keyword.PRIMARY), ToAtom(key,Keyword.KEY));
        }
        /// <summary>
        /// Columns and their separating commas are joined by ToCommaSeq, so the comma list should
        /// hold one entry fewer than the columns.
        /// </summary>
        protected virtual SqlUniqueConstraintDefinition CreateUniqueConstraintDefinition(SqlUniqueSpecification u, Token lpar, IList<SqlColumnNameElement> ele, IList<Token> commas, SqlWithoutOverlapSpecification wos, Token rpar)
        {
            return new SqlUniqueConstraintDefinition(u, ToAtom(lpar, Punctuator.LEFTPAR), ToCommaSeq(ele, commas), wos, ToAtom(rpar, Punctuator.RIGHTPAR));
        }
        protected virtual SqlUniqueColumnConstraint CreateUniqueColumnConstraint(SqlConstraintNameDefinition cndef, SqlUniqueSpecification unique)
        {
            return new SqlUniqueColumnConstraint(cndef, unique);
        }
        /// <summary>
        /// Columns and commas are paired by ToCommaSeq as in the unique constraint; includeColumns
        /// may be null when no INCLUDE clause was parsed.
        /// </summary>
        protected virtual SqlSecondaryIndex CreateSecondaryIndex(Token index, SqlName indexName, Token lpar, IList<SqlColumnNameElement> columns, IList<Token> commas, Token rpar, SqlIncludeColumns includeColumns)
        {
            return new SqlSecondaryIndex(ToAtom(index, Keyword.INDEX), indexName, ToAtom(lpar, Punctuator.LEFTPAR), ToCommaSeq(columns, commas), ToAtom(rpar, Punctuator.RIGHTPAR), includeColumns);
        }
        protected virtual SqlIncludeColumns CreateIncludeColumns(Token include, Token lpar, IList<SqlColumnNameElement> columns, IList<Token> commas, Token rpar)
        {
            return new SqlIncludeColumns(ToAtom(include, Keyword.INCLUDE), ToAtom(lpar, Punctuator.LEFTPAR), ToCommaSeq(columns, commas), ToAtom(rpar, Punctuator.RIGHTPAR));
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
            return new SqlCheckConstraintDefinition(ToAtom(chk, Keyword.CHECK), ToAtom(lpar, Punctuator.LEFTPAR), sc, ToAtom(rpar, Punctuator.RIGHTPAR));
        }
        protected virtual SqlSearchCondition CreateSearchCondition(SqlExpr bve)
        {
            return new SqlSearchCondition(bve);
        }

    }
}
