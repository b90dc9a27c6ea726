/*
 * Turns tokens and child nodes that the parser has already matched into the syntax-tree nodes for
 * the T12Data statements and functions handled here. These cover ALTER TABLE TO CURRENT,
 * HELP/ALTER/DROP of hash and join indexes, DROP INDEX, CREATE JOIN INDEX, XMLQUERY and
 * XMLSERIALIZE, quantified LIKE, SET QUERY_BAND and several SET SESSION variants. Each builder
 * wraps each raw token with ToAtom and the keyword, punctuator or operator that token stands for,
 * and passes child nodes through. Small builders run first, such as CreateOnEmpty,
 * CreateAsDataType, CreateFunctionTraceOptionOff and CreateSS. Their results are then handed to
 * the builder of the enclosing node, so the call order follows the nesting of the syntax.
 */
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using SqlParser = Miberia.AnsiSql.Parser.SqlParser;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using TdSqlKeyword = Miberia.T12Data.Sql.Ast.Keyword;
using Miberia.T12Data.Sql.Parser;
using System.Linq;
using Zenletia.Common.AST;

namespace Miberia.T12Data.Sql.Parser
{
	public partial class TdParser : AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Builds the WITH DELETE tail of ALTER TABLE TO CURRENT, holding only the DELETE keyword;
        /// the result is the kind of value taken as the last argument of CreateAlterTableToCurrent.
        /// </summary>
        protected TdAlterTableWithDelete CreateToCurrentWithDelete(Token del)
        {
            return new TdAlterTableWithDelete(ToAtom(del, Keyword.Delete));
        }

		/// <summary>
		/// The table name goes through ToReferencedName, and the option node built beforehand is
		/// attached last, unchanged.
		/// </summary>
		protected TdAlterTableToCurrent CreateAlterTableToCurrent(Token alter, Token table, SqlName name, Token toToken, Token current, Token with, TdAlterTableToCurrentWithValue alterTableToCurrentWithValue)
		{
			return new TdAlterTableToCurrent(
				ToAtom(alter, Keyword.Alter),
				ToAtom(table, Keyword.Table),
				ToReferencedName(name),
				ToAtom(toToken, Keyword.To),
				ToAtom(current, Keyword.Current),
				ToAtom(with, Keyword.With),
				alterTableToCurrentWithValue);
		}

		/// <summary>
		/// Unlike CreateAlterHashIndex, the index name here is stored as the SqlName it arrives as,
		/// without ToReferencedName.
		/// </summary>
		protected TdHelpHashIndex CreateHelpHashIndex(Token help, Token hash, Token index, SqlName name)
		{
			return new TdHelpHashIndex(
				ToAtom(help, TdSqlKeyword.Help),
				ToAtom(hash, Keyword.Hash),
				ToAtom(index, Keyword.Index),
				name);
		}
		/// <summary>
		/// Same shape as CreateHelpHashIndex, with JOIN in place of HASH; the name is passed
		/// through unchanged.
		/// </summary>
		protected TdHelpJoinIndex CreateHelpJoinIndex(Token help, Token join, Token index, SqlName name)
		{
			return new TdHelpJoinIndex(
				ToAtom(help, TdSqlKeyword.Help),
				ToAtom(join, Keyword.Join),
				ToAtom(index, Keyword.Index),
				name);
		}
		/// <summary>
		/// The comma between the index name and the map option is kept as its own Punctuator.Comma
		/// atom, next to the map option node.
		/// </summary>
		protected TdAlterHashIndex CreateAlterHashIndex(	Token alter,
															Token hash,
															Token index,
															SqlName indexName,
															Token comma,
															TdMapOption mapOption)
		{
			return new TdAlterHashIndex(	ToAtom(alter, Keyword.Alter),
											ToAtom(hash, Keyword.Hash),
											ToAtom(index, Keyword.Index),
											ToReferencedName(indexName),
											ToAtom(comma, Punctuator.Comma),
											mapOption);
		}
        protected TdDropHashIndex CreateDropHashIndex(Token drop, Token hash, Token index, SqlName hashIndexName)
        {
            return new TdDropHashIndex(
				ToAtom(drop, Keyword.Drop),
                ToAtom(hash, Keyword.Hash),
                ToAtom(index, Keyword.Index),
				hashIndexName);
		}

		/// <summary>
		/// ToCommaSeq joins the index definitions with the separating comma tokens into one
		/// sequence, so both lists describe the same list of definitions.
		/// </summary>
		protected TdDropIndex CreateDropIndex(	Token drop,
												IList<TdDropIndexDefinition> indexDefinitions,
												IList<Token> indexDefinitoinCommas,
												TdOrdering ord,
												Token on,
												TdTemporary onTemporary)
		{
			return new TdDropIndex(	ToAtom(drop, Keyword.Drop),
									ToCommaSeq(indexDefinitions, indexDefinitoinCommas),
									ord,
									ToAtom(on, Keyword.On),
									onTemporary);
		}

		/// <summary>
		/// This overload is for an index given by its column list; the overload below takes an
		/// index name instead.
		/// </summary>
		protected TdDropIndexDefinition CreateDropIndexDefinition(	Token indexKeyword,
																	TdColumnNamesSequence indexColumns)
		{
			return new TdDropIndexDefinition(	ToAtom(indexKeyword, Keyword.Index),
												indexColumns);
		}
		/// <summary>
		/// The name form wraps the SqlName with ToReferencedName, whereas the column form above
		/// keeps the column sequence as passed.
		/// </summary>
		protected TdDropIndexDefinition CreateDropIndexDefinition(Token indexKeyword, SqlName indexName)
		{
			return new TdDropIndexDefinition(	ToAtom(indexKeyword, Keyword.Index),
												ToReferencedName(indexName));
		}

		/// <summary>
		/// The keyword tokens are each tied to their keyword, including SYSTEM_DEFINED and AS,
		/// while the options, temporal qualifier and select query are kept as given.
		/// </summary>
		protected TdCreateJoinIndex CreateCreateJoinIndex(	Token create,
															Token systemDefined,
															Token join,
															Token index,
															SqlName indexName,
															TdOptions indexOptions,
															Token aas,
															TdTimeOptionExpression temporalQualifier,
															SqlSelect selectQuery,
															IList<TdIndexDefinitionOrPartition> indexes)
		{
			// The index list is copied into an array with ?.ToArray(), so a null list gives a null
			// argument rather than an empty array.
			return new TdCreateJoinIndex(	ToAtom(create, Keyword.Create),
											ToAtom(systemDefined, TdSqlKeyword.System_Defined),
											ToAtom(join, Keyword.Join),
											ToAtom(index, Keyword.Index),
											indexName,
											indexOptions,
											ToAtom(aas, Keyword.Aas),
											temporalQualifier,
											selectQuery,
											indexes?.ToArray());
		}

		#region Functions
		/// <summary>
		/// Declared to return SqlExpr so the XMLQUERY call can sit wherever an expression is
		/// expected; being virtual, a derived parser can return a different node.
		/// </summary>
		protected virtual SqlExpr CreateXmlQuery(	Token tkf,
													Token lpar,
													SqlExpr expr,
													SqlXmlPassingClause xqa,
													SqlReturning r,
													TdOnEmpty oe,
													Token rpar)
		{
			return new TdXmlQuery(	ToAtom(tkf, Keyword.XmlQuery),
									ToAtom(lpar, Punctuator.Lpar),
									expr,
									xqa,
									r,
									oe,
									ToAtom(rpar, Punctuator.Rpar));
		}

		/// <summary>
		/// noe is the keyword node already built for the word before ON EMPTY; only the ON and
		/// EMPTY tokens are wrapped here.
		/// </summary>
		protected virtual TdOnEmpty CreateOnEmpty(	TdNullOrEmptyKeyword noe,
													Token tkon,
													Token tke)
		{
			return new TdOnEmpty(noe, 
								 ToAtom(tkon, Keyword.On),
								 ToAtom(tke, TdSqlKeyword.Empty));
		}

		protected virtual TdNullKeyword CreateNullKeyword(Token tkn)
		{
			return new TdNullKeyword(ToAtom(tkn, Keyword.Null));
		}

		protected virtual TdEmptyKeyword CreateEmptyKeyword(Token tke)
		{
			return new TdEmptyKeyword(ToAtom(tke, TdSqlKeyword.Empty));
		}

		/// <summary>
		/// The DOCUMENT/CONTENT/SEQUENCE token goes through CreateTdDocumentContentSequenceKeyword
		/// instead of ToAtom. The optional clause nodes from the builders below are passed on in
		/// the order the constructor takes them.
		/// </summary>
		protected virtual TdXmlSerialize CreateXmlSerialize(Token tkxs,
															Token lpar,
															Token tkdc,
															SqlExpr expr,
															TdAsDataType adt,
															TdEncodingXml exml,
															TdWithNoBom wnb,
															TdVersionChar vc,
															TdXmlDeclaration xmld,
															TdIndent indent,
															Token rpar)
		{
			return new TdXmlSerialize(	ToAtom(tkxs, TdSqlKeyword.XmlSerialize),
										ToAtom(lpar, Punctuator.Lpar),
										CreateTdDocumentContentSequenceKeyword(tkdc),
										expr,
										adt,
										exml,
										wnb,
										vc,
										xmld,
										indent,
										ToAtom(rpar, Punctuator.Rpar));
		}

		/// <summary>
		/// Wraps AS with Keyword.Aas, the same keyword used for AS in CREATE JOIN INDEX; the data
		/// type and its attribute are kept as given.
		/// </summary>
		protected virtual TdAsDataType CreateAsDataType(Token tkas,
														SqlDataType t,
														TdDataTypeAttribute dta)
		{
			return new TdAsDataType(ToAtom(tkas, Keyword.Aas), t, dta);
		}

		protected virtual TdEncodingXml CreateEncodingXml(	Token tke,
															SqlExpr expr)
		{
			return new TdEncodingXml(	ToAtom(tke, TdSqlKeyword.Encoding),
										expr);
		}

		/// <summary>
		/// Each of the three tokens of WITH NO BOM becomes its own atom, WITH and NO from the ANSI
		/// keywords and BOM from the T12Data ones.
		/// </summary>
		protected virtual TdWithNoBom CreateWithNoBom(Token tkw,
													  Token tkn,
													  Token tkb)
		{
			return new TdWithNoBom(ToAtom(tkw, Keyword.With), ToAtom(tkn, Keyword.No),
									ToAtom(tkb, TdSqlKeyword.Bom));
		}

		protected virtual TdVersionChar CreateVersionChar(	Token tkv,
															SqlExpr expr)
		{
			return new TdVersionChar(	ToAtom(tkv, Keyword.Version),
										expr);
		}

		/// <summary>
		/// The leading INCLUDING/EXCLUDING token goes through CreateTdInExcludingKeyword, and the
		/// second token is tied to XMLDECLARATION.
		/// </summary>
		protected virtual TdXmlDeclaration CreateXmlDeclaration(Token tkc,
																Token tkd)
		{
			return new TdXmlDeclaration(	CreateTdInExcludingKeyword(tkc),
											ToAtom(tkd, TdSqlKeyword.XmlDeclaration));
		}

		/// <summary>
		/// The NO token and the SIZE assignment are separate arguments; sa is the node made by
		/// CreateSizeAssign.
		/// </summary>
		protected virtual TdIndent CreateIndent(Token tkn,
												Token tki,
												TdSizeAssign sa)
		{
			return new TdIndent(ToAtom(tkn, Keyword.No),
								ToAtom(tki, TdSqlKeyword.Indent),
								sa);
		}

		/// <summary>
		/// The '=' token is kept as the ANSI Equal operator, so SIZE = 4 yields SIZE, Equal and the
		/// literal expression 4.
		/// </summary>
		protected virtual TdSizeAssign CreateSizeAssign(Token tks,
														Token tke,
														SqlExpr expr)
		{
			return new TdSizeAssign(	ToAtom(tks, Keyword.Size),
										ToAtom(tke, global::Miberia.AnsiSql.AST.Operator.Equal),
										expr);
		}
		#endregion

		/// <summary>
		/// The collation value token is turned into a value node by CreateTdCollationValueKeyword;
		/// the SET SESSION head node, for example from CreateSS, comes first.
		/// </summary>
		protected TdSetSessionCollation CreateSetSessionCollation(SqlSetSessionAbstract ssOrSetSession, Token collation, Token collationSeq)
        {
            return new TdSetSessionCollation(ssOrSetSession,
                ToAtom(collation, Keyword.Collation),
                CreateTdCollationValueKeyword(collationSeq));
        }

        /// <summary>
        /// The calendar name token becomes a value node through CreateTdCalendarValues, and '=' is
        /// kept as the Equal operator.
        /// </summary>
        protected TdSetSessionCalendar CreateSetSessionCalendar(SqlSetSessionAbstract setSession, Token calendar, Token assign, Token calendarName)
        {
            return new TdSetSessionCalendar(setSession, ToAtom(calendar, TdSqlKeyword.Calendar), ToAtom(assign, global::Miberia.AnsiSql.AST.Operator.Equal), CreateTdCalendarValues(calendarName));
        }

		/// <summary>
		/// The quantifier token chooses the node. Without one, as in a LIKE 'x%', the call goes to
		/// CreateLikeExpression and gives the ordinary LIKE node. With one, as in a LIKE ANY
		/// ('x%','y%'), it builds TdLikeQuantified, wrapping NOT through CreateNotKeyword and the
		/// quantifier through ToQuantified.
		/// </summary>
		protected virtual SqlExpr CreateLikeQuantified(	SqlExpr expr1,
														Token not,
														Token @like,
														Token quantified,
														SqlExpr expr2,
														SqlEscapeSpecifier escapeSpecifier)
        {
            return quantified is null ?
				CreateLikeExpression(expr1, not, @like, expr2, escapeSpecifier) :
				new TdLikeQuantified(expr1, CreateNotKeyword(not), ToAtom(like, global::Miberia.AnsiSql.AST.Operator.Like), ToQuantified(quantified), expr2, escapeSpecifier);
		}

        /// <summary>
        /// The notation kind token goes through CreateTdNotationValues; the ON ERROR tokens follow
        /// it as two separate atoms.
        /// </summary>
        protected TdSetSessionDotNotation CreateSetSessionDotNotation(SqlSetSessionAbstract ssOrSetSession, Token dot, Token notation, Token notationType, Token on, Token error)
        {
            return new TdSetSessionDotNotation(ssOrSetSession, ToAtom(dot, TdSqlKeyword.DotKeyword),
                ToAtom(notation, TdSqlKeyword.Notation), CreateTdNotationValues(notationType),
                ToAtom(on, Keyword.On), ToAtom(error, Keyword.Error));
        }

        /// <summary>
        /// The FOR clause comes last. It is one of the TdForSetQueryBand nodes from the two
        /// builders below, which is why both declare that base type.
        /// </summary>
        protected TdSetQueryBand CreateSetQueryBand(Token set, Token query_Band, Token assign, SqlExpr queryBandSpecification, Token update, TdForSetQueryBand forSetQueryBand)
        {
            return new TdSetQueryBand(ToAtom(set, Keyword.Set), ToAtom(query_Band, TdSqlKeyword.Query_Band), ToAtom(assign, global::Miberia.AnsiSql.AST.Operator.Equal), queryBandSpecification, ToAtom(update, Keyword.Update), forSetQueryBand);
        }
        /// <summary>
        /// The FOR SESSION form also carries a VOLATILE token, which the FOR TRANSACTION form below
        /// does not have.
        /// </summary>
        protected TdForSetQueryBand CreateForSessionSetQueryBand(Token forToken, Token session, Token volatileToken)
        {
            return new TdForSessionSetQueryBand(ToAtom(forToken, Keyword.For), ToAtom(session, Keyword.Session), ToAtom(volatileToken, Keyword.Volatile));
        }
        protected TdForSetQueryBand CreateForTransactionSetQueryBand(Token @for, Token transaction)
        {
            return new TdForTransactionSetQueryBand(ToAtom(@for, Keyword.For), ToAtom(transaction, Keyword.Transaction));
        }
        /// <summary>
        /// Each of the five words of FOR NO CONCURRENT ISOLATED LOADING is kept as its own atom
        /// after the SET SESSION head.
        /// </summary>
        protected TdSetSessionForIsolatedLoading CreateSetSessionForIsolatedLoading(SqlSetSessionAbstract setSession, Token @for, Token no, Token concurrent, Token isolated, Token loading)
        {
            return new TdSetSessionForIsolatedLoading(setSession, ToAtom(@for, Keyword.For),
                ToAtom(no, Keyword.No), ToAtom(concurrent, TdSqlKeyword.Concurrent), ToAtom(isolated, TdSqlKeyword.Isolated), ToAtom(loading, TdSqlKeyword.Loading));
        }
        /// <summary>
        /// The option argument is either the enabled form or the OFF form built below, both
        /// declared as TdFunctionTraceOption.
        /// </summary>
        protected TdSetSessionFunctionTrace CreateSetSessionFunctionTrace(SqlSetSessionAbstract setSession, Token function, Token trace, TdFunctionTraceOption functionTraceOption)
        {
            return new TdSetSessionFunctionTrace(setSession, ToAtom(function, Keyword.Function), ToAtom(trace, TdSqlKeyword.Trace), functionTraceOption);
        }
        /// <summary>
        /// The mask is kept as a literal expression and the table name as given, between the USING,
        /// FOR, TRACE and TABLE atoms.
        /// </summary>
        protected TdFunctionTraceOption CreateFunctionTraceOptionEnabled(Token @using, SqlLiteralExpr mask, Token @for, Token trace, Token table, SqlName tableName)
        {
            return new TdFunctionTraceOptionEnabled(ToAtom(@using, Keyword.Using), mask, ToAtom(@for, Keyword.For), ToAtom(trace, TdSqlKeyword.Trace), ToAtom(table, Keyword.Table), tableName);
        }
        protected TdFunctionTraceOption CreateFunctionTraceOptionOff(Token off)
        {
            return new TdFunctionTraceOptionOff(ToAtom(off, Keyword.Off));
        }
        /// <summary>
        /// The date form value arrives as an already-built keyword node; only DATEFORM and '=' are
        /// wrapped here.
        /// </summary>
        protected TdSetSessionDateform CreateSetSessionDateform(SqlSetSessionAbstract setSession, Token dateform, Token assign, TdDateformKeyword dateformKeyword)
        {
            return new TdSetSessionDateform(setSession, ToAtom(dateform, TdSqlKeyword.Dateform), ToAtom(assign, global::Miberia.AnsiSql.AST.Operator.Equal), dateformKeyword);
        }
        /// <summary>
        /// Wraps the SS token in a TdSSKeyword and returns it as SqlSetSessionAbstract. That return
        /// type lets it be passed as the head argument of the SET SESSION builders above.
        /// </summary>
        protected SqlSetSessionAbstract CreateSS(Token ss)
        {
            return new TdSSKeyword(ToAtom(ss, TdSqlKeyword.Ss));
        }
    }
}
