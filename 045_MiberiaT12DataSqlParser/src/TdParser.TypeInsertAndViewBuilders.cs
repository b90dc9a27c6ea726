/*
 * Factory hooks for the partial TdParser that grammar actions call to turn tokens and finished
 * subtrees into AST nodes for XML, JSON, DATASET and ST_GEOMETRY types, INSERT value and column
 * lists, CREATE TABLE and VIEW openings, view rename and help, maps and parameter declarations.
 * Each Token becomes an atom tagged with its keyword, punctuator or operator through ToAtom,
 * optional parts go through Comp.Opt, and element lists are paired with their separating commas
 * through ToCommaSeq. Some factories feed others: STORAGE FORMAT, character-set and inline-length
 * nodes are built first and then passed into the type factories. Most are protected virtual so a
 * subclass can return other node types.
 */
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Linq;
using SqlKeyword = Miberia.AnsiSql.AST.Keyword;
using TdKeyword = Miberia.T12Data.Sql.Ast.Keyword;
using SqlPunctuator = Miberia.AnsiSql.AST.Punctuator;
using SqlOperator = Miberia.AnsiSql.AST.Operator;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
        /// <summary>
        /// Only the four tokens are converted here; the value expression, ORDER BY and RETURNING
        /// subtrees arrive already built and are stored as given.
        /// </summary>
        protected virtual TdXmlAgg CreateXmlAgg(Token xm, Token lpar, SqlExpr xmlv, SqlOrderBy orderBy, SqlReturning returning, Token rpar)
        {
            return new TdXmlAgg(ToAtom(xm, TdKeyword.XmlAgg),
                          ToAtom(lpar, SqlPunctuator.Lpar),
                          xmlv,
                          orderBy,
                          returning,
                          ToAtom(rpar, SqlPunctuator.Rpar));
        }

        /// <summary>
        /// Builds the library-name-plus-dot prefix that CreateSTGeometry later takes as its
        /// optional first part.
        /// </summary>
        protected virtual TdSysubtlib CreateSysubtlib(Token tksys, Token tkdot)
        {
            return new TdSysubtlib(ToAtom(tksys, TdKeyword.Sysudtlib),
                                   ToAtom(tkdot, SqlOperator.Dot));
        }

        /// <summary>
        /// Used as a placeholder for a missing list element, so the tree keeps one element per slot
        /// even where the source had nothing between the separators.
        /// </summary>
        protected virtual SqlExpr CreateEmptyExpression(Token comma)
        {
            // The placeholder carries no punctuator, and its location is taken from the comma
            // token, so errors or positions for the empty slot point at that comma.
            return new Ast.TdEmptyExpr(default(Option<Miberia.AnsiSql.AST.SqlPunctuator>), ref CreateLocationInfo(comma));
        }

        /// <summary>
        /// The integer token is used twice: ToLiteral reads its value, and ToAtom wraps it together
        /// with that literal as the length atom.
        /// </summary>
        protected virtual TdInLineLength CreateInLineLength(Token tkin, Token tklen, Token tkint)
        {
            return new TdInLineLength(ToAtom(tkin, SqlKeyword.Inline),
                                      ToAtom(tklen, SqlKeyword.Length),
                                      ToAtom(tkint, ToLiteral(tkint)));
        }

        protected virtual TdSTGeometry CreateSTGeometry(TdSysubtlib sys, Token stg, SqlDataTypeSize gl, TdInLineLength ill)
        {
            // Only the ST_GEOMETRY keyword is required; the library prefix, the size and the
            // inline length are each passed through Comp.Opt.
            return new TdSTGeometry(Comp.Opt(sys),
                                    ToAtom(stg, TdKeyword.St_geometry),
                                    Comp.Opt(gl),
                                    Comp.Opt(ill));
        }

        protected virtual TdXmlType CreateXmlType(Token xml, SqlDataTypeSize dataTypeSize, TdInLineLength inLineLength)
        {
            // The keyword atom comes from CreateTdXmlOrXmlTypeKeyword rather than a fixed ToAtom
            // keyword, so that helper decides how the token is tagged.
            return new TdXmlType(CreateTdXmlOrXmlTypeKeyword(xml),
                                 Comp.Opt(dataTypeSize),
                                 Comp.Opt(inLineLength));
        }

        /// <summary>
        /// The last argument is whichever of the two CreateCharacterSetOrStorageFormat overloads
        /// the grammar used, letting one parameter carry either choice.
        /// </summary>
        protected virtual TdJsonType CreateJsonType(Token json, SqlDataTypeSize dataTypeSize, TdInLineLength inLineLength, TdCharacterSetOrStorageFormat characterSetOrStorageFormat)
        {
            return new TdJsonType(ToAtom(json, SqlKeyword.Json),
                                  Comp.Opt(dataTypeSize),
                                  Comp.Opt(inLineLength),
			                      Comp.Opt(characterSetOrStorageFormat));
        }

		protected virtual TdDatasetType CreateDatasetType(Token dataset, SqlDataTypeSize dataTypeSize, TdInLineLength inLineLength, TdStorageFormat storageFormat, TdAbstractCharacterDataType characterSet)
        {
            // Unlike the size, inline length and character set, the storage format is passed
            // without Comp.Opt, so the node receives it exactly as the caller supplied it.
            return new TdDatasetType(ToAtom(dataset, TdKeyword.Dataset),
                                  Comp.Opt(dataTypeSize),
                                  Comp.Opt(inLineLength),
								  storageFormat,
								  Comp.Opt(characterSet));
        }

		/// <summary>
		/// STORAGE and FORMAT are required tokens, while the binary-JSON keyword and the dataset
		/// format keyword are each optional.
		/// </summary>
		protected virtual TdStorageFormat CreateStorageFormat(Token st, Token f, TdBinaryJsonKeyword bj, TdDatasetStorageFormatKeyword ds)
		{
			return new TdStorageFormat(ToAtom(st, TdKeyword.Storage),
									   ToAtom(f, SqlKeyword.Format),
									   Comp.Opt(bj),
			                           Comp.Opt(ds));
		}

		/// <summary>
		/// Both overloads wrap one alternative, a character set or a storage format, in the same
		/// node type so CreateJsonType needs only one argument for the choice.
		/// </summary>
		protected virtual TdCharacterSetOrStorageFormat CreateCharacterSetOrStorageFormat(TdAbstractCharacterDataType cs)
		{
			return new TdCharacterSetOrStorageFormat(cs);
		}

		protected virtual TdCharacterSetOrStorageFormat CreateCharacterSetOrStorageFormat(TdStorageFormat f)
		{
			return new TdCharacterSetOrStorageFormat(f);
		}

		protected virtual TdReturningSequence CreateReturningSequence(Token r, Token s)
        {
            return new TdReturningSequence(ToAtom(r, SqlKeyword.Returning),
                                           ToAtom(s, SqlKeyword.Sequence_));
        }

        protected virtual TdSchemaWith CreateSchemaWith(Token with, Token lpar, IList<TdSchemaProperty> properties, IList<Token> commas, Token rpar)
        {
            // ToCommaSeq pairs the properties with the commas between them, for example three
            // properties with two commas.
            var props = ToCommaSeq(properties, commas);
            return new TdSchemaWith(ToAtom(with, SqlKeyword.With),
                                    ToAtom(lpar, SqlPunctuator.Lpar),
                                    props,
                                    ToAtom(rpar, SqlPunctuator.Rpar));
        }

        /// <summary>
        /// Name and value are both plain names joined by an equals operator atom.
        /// </summary>
        protected virtual TdSchemaProperty CreateSchemaProperty(SqlName propertyName, Token eq, SqlName propertyValue)
        {
            return new TdSchemaProperty(propertyName,
                                        ToAtom(eq, SqlOperator.Equal),
                                        propertyValue);
        }

        protected virtual TdInsertValuesSequence CreateInsertValuesSequence(Token tkValues, TdExpressionSequence expressionSequence)
        {
            return new TdInsertValuesSequence(ToAtom(tkValues, SqlKeyword.Values),
                                              expressionSequence);
        }

        /// <summary>
        /// No tokens are converted; the column names, the query and the error-logging clause are
        /// all built before this call.
        /// </summary>
        protected virtual TdInsertColumnsSelect CreateInsertColumnsSelect(TdColumnNamesSequence names, ISqlQuery select, TdLoggingErrors loggingErrors)
        {
            return new TdInsertColumnsSelect(names, select, loggingErrors);
        }

        protected virtual TdInsertColumnsValuesSequence CreateInsertColumnsValuesSequence(TdColumnNamesSequence names, Token values, TdExpressionSequence valuesSequence)
        {
            return new TdInsertColumnsValuesSequence(names, ToAtom(values, SqlKeyword.Values), valuesSequence);
        }

        /// <summary>
        /// Plain parenthesised list; unlike CreateValuesExpressionSequence it does not pad a
        /// trailing comma.
        /// </summary>
        protected virtual TdExpressionSequence CreateExpressionSequence(Token lpar, IList<SqlExpr> expressions, IList<Token> commas, Token rpar)
        {
            return new TdExpressionSequence(ToAtom(lpar, SqlPunctuator.Lpar),
                                            ToCommaSeq(expressions, commas),
                                            ToAtom(rpar, SqlPunctuator.Rpar));
        }

        protected virtual TdExpressionSequence CreateValuesExpressionSequence(Token lpar, IList<SqlExpr> expressions, IList<Token> commas, Token rpar)
        {
            // The null-conditional leaves commasCount null when there is no comma list, and a null
            // never equals an int, so no placeholder is added in that case.
            var commasCount = commas?.Count();
            var expsCount = expressions.Count();

            // Equal counts mean the list ended with a comma: for "(1, 2,)" there are two
            // expressions and two commas, so a third, empty expression is appended and ToCommaSeq
            // then gets three elements for two commas.
            if (commasCount == expsCount)
            {
                // This adds to the caller's own list, not to a copy, so the caller sees the extra
                // element afterwards.
                expressions.Add(CreateEmptyExpression(commas.Last()));
            }

            return new TdExpressionSequence(ToAtom(lpar, SqlPunctuator.Lpar),
                                            ToCommaSeq(expressions, commas),
                                            ToAtom(rpar, SqlPunctuator.Rpar));
        }

        protected virtual TdColumnNamesSequence CreateColumnNamesSequence(Token lpar, IList<SqlExpr> names, IList<Token> commas, Token rpar)
        {
            return new TdColumnNamesSequence(ToAtom(lpar, SqlPunctuator.Lpar),
                                             ToCommaSeq(names, commas),
                                             ToAtom(rpar, SqlPunctuator.Rpar));
        }

        protected virtual TdCreateTableStart CreateTdCreateTableStart(Token create, TdCreateTableAttributes at, Token tr, Token tb)
        {
            // TRACE is optional, while the OR REPLACE, table scope and IF NOT EXISTS parts are
            // always left empty by this factory.
            return new TdCreateTableStart(ToAtom(create, SqlKeyword.Create),
                                          Comp.Opt(at),
                                          Comp.Opt(ToAtom(tr, TdKeyword.Trace)),
                                          Option<SqlOrReplace>.Empty,
                                          Option<SqlTableScope>.Empty,
                                          ToAtom(tb, SqlKeyword.Table),
                                          Option<SqlIfNotExists>.Empty);
        }


        /// <summary>
        /// This factory and the next hold the same two parts and differ only in their order, so the
        /// tree records whether the option or the scope came first.
        /// </summary>
        protected TdCreateTableAttributes CreateTableOptionScope(TdCreateSetOption st, SqlTableScope tc)
        {
            return new TdCreateTableOptionScope(st, tc);
        }

        protected TdCreateTableAttributes CreateTableScopeOption(SqlTableScope tc, TdCreateSetOption st)
        {
            return new TdCreateTableScopeOption(tc, st);
        }

        protected virtual TdCT CreateCTStart(Token ct)
        {
            return new TdCT(ToAtom(ct, TdKeyword.Ct));
        }

        /// <summary>
        /// Parameter order differs from constructor order: lpar is passed first, then the locking
        /// list, time option and AS OF part, then lpar2 before the query, and rpar before rpar2 at
        /// the end.
        /// </summary>
        protected virtual TdViewQuery CreateViewQuery(IList<TdLocking> locking, TdTimeOptionExpression timeOptionExpression, TdCreateViewAsOf createViewAsOf, Token lpar2, ISqlQuery queryExpression, Token lpar, SqlViewWith viewWith, SqlOrderBy orderBy, Token rpar, Token rpar2)
        {
            return new TdViewQuery(ToAtom(lpar, SqlPunctuator.Lpar),
                                   locking.ToSeq(),
								   timeOptionExpression,
                                   createViewAsOf,
                                   ToAtom(lpar2, SqlPunctuator.Lpar),
                                   queryExpression,
                                   viewWith,
                                   orderBy,
                                   ToAtom(rpar, SqlPunctuator.Rpar),
                                   ToAtom(rpar2, SqlPunctuator.Rpar));
        }

        /// <summary>
        /// Only the old name goes through ToReferencedName; the new name is stored as given.
        /// </summary>
        protected TdRenameView CreateRenameView(Token rename, Token view, SqlName oldName, TdAsOrToKeyword asOrTo, SqlName newName)
        {
            return new TdRenameView(ToAtom(rename, SqlKeyword.Rename),
                                    ToAtom(view, SqlKeyword.View),
                                    ToReferencedName(oldName),
                                    asOrTo,
                                    newName);
        }

        /// <summary>
        /// The condition declaration is wrapped in a statement body with a required semicolon,
        /// while FOR and the reason are optional.
        /// </summary>
        protected TdDeclareStamentBody CreateLocalConditionDeclaration(ISqlExceptionActionHandler conditionName, Token fo, SqlExceptionCondition reason, Token scolon)
        {
            return new TdDeclareStamentBody(new TdLocalConditionDeclaration(conditionName,
                                                                       Comp.Opt(ToAtom(fo, SqlKeyword.For)),
                                                                       Comp.Opt(reason)),
                                            ToAtom(scolon, SqlPunctuator.Semicolon));
        }

        protected virtual SqlWithTies CreateWithTies(Token tkwith, Token tkties, Token tkavg)
        {
            // When the AVG token is present the Teradata node is built with all three keywords.
            if (tkavg != null)
            {
                return new TdWithTies(ToAtom(tkwith, SqlKeyword.With),
                                    ToAtom(tkties, SqlKeyword.Ties),
                                    ToAtom(tkavg, SqlKeyword.Avg));
            }

            // Without AVG the call falls through to the two-token CreateWithTies overload, which
            // decides the node for plain WITH TIES.
            return CreateWithTies(tkwith, tkties);
        }

        protected TdHelpView CreateHelpView(Token help, Token view, SqlName name)
        {
            return new TdHelpView(ToAtom(help, TdKeyword.Help),
                                  ToAtom(view, SqlKeyword.View),
                                  name);
        }

        protected virtual TdReplaceViewStart CreateReplaceView(Token tk, Token tkr, Token tkv)
        {
            // REPLACE and VIEW are required, RECURSIVE is optional.
            return new TdReplaceViewStart(ToAtom(tk, TdKeyword.REPLACE),
                                          Comp.Opt(ToAtom(tkr, SqlKeyword.Recursive)),
                                          ToAtom(tkv, SqlKeyword.View));
        }

        protected virtual TdCVStart CreateCV(Token cv)
        {
            return new TdCVStart(ToAtom(cv, TdKeyword.Cv));
        }

        protected virtual TdAsTableOrViewReference CreateAsTableOrViewReference(Token tk, SqlName reference, SqlDataFillingOption wnd, TdAndStatistics andStats)
        {
            // The data-filling option is stored as given, while the statistics clause is optional.
            return new TdAsTableOrViewReference(ToAtom(tk, SqlKeyword.Aas),
                                                reference,
                                                wnd,
                                                Comp.Opt(andStats));
        }

        protected virtual TdAndStatistics CreateAndStatistics(Token nd, Token no, TdStatisticsStat ss)
        {
            // NO is optional, so the same node covers both forms of AND STATISTICS.
            return new TdAndStatistics(ToAtom(nd, SqlKeyword.And),
                                       Comp.Opt(ToAtom(no, SqlKeyword.No)),
                                       ss);
        }


        private TdStat CreateLanguageStatement(ISqlStatement stat, Token scolon)
        {
            // The trailing semicolon is optional, so a statement is wrapped the same way whether
            // or not it was terminated.
            return new TdStat(stat, Comp.Opt(ToAtom(scolon, SqlPunctuator.Semicolon)));
        }

        protected TdDropProcedureStatement CreateDropProcedureStatement(Token drop, Token proc, SqlName procName)
        {
            // The procedure name goes through ToReferencedName before it is stored.
            return new TdDropProcedureStatement(ToAtom(drop, SqlKeyword.Drop),
                                                ToAtom(proc, SqlKeyword.Procedure),
                                                ToReferencedName(procName));
        }

        protected TdCreateMap CreateMap(Token create, Token map, SqlName sparseMapName, Token from, SqlName ctgMapName, Token sparse, Token ampCount, Token equal, SqlExpr ampNumber)
        {
            // Every token here is required; both map names and the amp number expression are
            // stored unchanged.
            return new TdCreateMap(ToAtom(create, SqlKeyword.Create),
                                   ToAtom(map, SqlKeyword.Map),
                                   sparseMapName,
                                   ToAtom(from, SqlKeyword.From),
                                   ctgMapName,
                                   ToAtom(sparse, TdKeyword.Sparse),
                                   ToAtom(ampCount, TdKeyword.AmpCount),
                                   ToAtom(equal, SqlOperator.Equal),
                                   ampNumber);
        }

        protected TdParameterDeclaration CreateParameterDeclaration(SqlBaseParameterMode md, SqlName id, SqlDataType dt, IList<TdProcedureParameterAttribute> att)
        {
            // A null mode leaves the option empty; any other mode is stored through the implicit
            // conversion on the next assignment.
            Option<SqlBaseParameterMode> pmode = Option<SqlBaseParameterMode>.Empty;
            if (md != null)
            {
                pmode = md;
            }

            // The attribute list is converted with ToSeq as it is passed to the node.
            return new TdParameterDeclaration(pmode,
                                              id,
                                              dt,
                                              att.ToSeq());
        }
    }
}
