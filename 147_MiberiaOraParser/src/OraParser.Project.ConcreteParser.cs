using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;

using T2 = Zenletia.Parsers.Coco.Token;

using OAST = Miberia.Ora.Sql.Ast;
using Punctuator = Miberia.Ora.Sql.Ast.Punctuator;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.Oracle.Sql.Parser;
namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {

		/// <summary>
		/// The tkr token becomes the REVERSE keyword atom; the iteration control and the WHILE and
		/// WHEN predicate clauses are passed through in that order.
		/// </summary>
		protected virtual OAST.OraPlQualIterationCtl CreatePlQualIterationCtl(T2 tkr, OAST.OraPlIterationControl ic, OAST.OraPlPredClauseSeqWhile pcwhile,OAST.OraPlPredClauseSeqWhen pcwhen)
		{
			return new Miberia.Ora.Sql.Ast.OraPlQualIterationCtl(ToAtom(tkr, AnsiSql.AST.Keyword.Reverse), ic, pcwhile, pcwhen);
		}
		protected virtual OAST.OraPlPredClauseSeqWhile CreatePlPredClauseSeqWhile(T2 tkwhile, AnsiSql.AST.SqlExpr be)
		{
			return new Miberia.Ora.Sql.Ast.OraPlPredClauseSeqWhile(ToAtom(tkwhile, AnsiSql.AST.Keyword.While), be);
		}
		protected virtual OAST.OraPlPredClauseSeqWhen CreatePlPredClauseSeqWhen(T2 tkwhen, AnsiSql.AST.SqlExpr be)
		{
			return new Miberia.Ora.Sql.Ast.OraPlPredClauseSeqWhen(ToAtom(tkwhen, AnsiSql.AST.Keyword.When), be);
		}
		/// <summary>
		/// Only wraps an iteration value; no tokens are converted here.
		/// </summary>
		protected virtual OAST.OraPlCursorIterationControl CreatePlCursorIterationControl(OAST.OraPlIterationValue iv)
		{
			return new Miberia.Ora.Sql.Ast.OraPlCursorIterationControl(iv);
		}
		protected virtual OAST.OraPlExceptionDeclaration CreateExceptionDeclaration (AnsiSql.AST.SqlName en, T2 tkex)
		{
			return new Miberia.Ora.Sql.Ast.OraPlExceptionDeclaration(en, ToAtom(tkex, AnsiSql.AST.Keyword.Exception));
		}
		/// <summary>
		/// Builds PIPE ROW ( expr ), with the parentheses held as AnsiSql punctuator atoms around
		/// the row expression.
		/// </summary>
		protected virtual OAST.OraPlPipeRowStatement CreatePipeRowStatement(T2 tkpipe, T2 tkrow, T2 tklpar, AnsiSql.AST.SqlExpr rowexpr, T2 tkrpar)
		{
			return new Miberia.Ora.Sql.Ast.OraPlPipeRowStatement(ToAtom(tkpipe, OAST.Keyword.Pipe), ToAtom(tkrow, OAST.Keyword.Row), ToAtom(tklpar, Miberia.AnsiSql.AST.Punctuator.Lpar), rowexpr, ToAtom(tkrpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
		}
		/// <summary>
		/// Combines SQL, the percent sign and BULK_EXCEPTIONS with a final part, which the COUNT
		/// factory or the index factory below produces.
		/// </summary>
		protected virtual OAST.OraPlSqlBulkExceptions CreatePlSqlBulkExceptions(T2 tksql, T2 tkpercent, T2 tkbe, OAST.OraPlSqlBulkExceptionsFinal f)
		{
			return new Miberia.Ora.Sql.Ast.OraPlSqlBulkExceptions(ToAtom(tksql, AnsiSql.AST.Keyword.Sql), ToAtom(tkpercent, AnsiSql.AST.Punctuator.Percent),ToAtom(tkbe, OAST.Keyword.Bulk_Exceptions), f);
		}
		/// <summary>
		/// Count form of the final part: a dot operator atom followed by the COUNT keyword.
		/// </summary>
		protected virtual OAST.OraPlSqlBulkExceptionsFinal CreatePlSqlBulkExceptionsCount(T2 tkd, T2 tkc)
		{
			return new Miberia.Ora.Sql.Ast.OraPlSqlBulkExceptionsCount(ToAtom(tkd, AnsiSql.AST.Operator.Dot), ToAtom(tkc, AnsiSql.AST.Keyword.Count));
		}
		/// <summary>
		/// Returns null for a null token, so the node just gets no keyword atom. Otherwise the atom
		/// keeps the token's text, the keyword the mapper resolves under the ErrorCodeErrorIndex
		/// category, and metadata built from the token.
		/// </summary>
		private OAST.OraErrorCodeErrorIndexKeyword ToErrorCodeErrorIndexKeyword(T2 token)
		{
			if (token != null)
			{
				// The category passed to the mapper is the simple type name of
				// ErrorCodeErrorIndex, taken with typeof(...).Name, not a literal.
				var kwrd = typeof(OAST.ErrorCodeErrorIndex).Name;
				// A fresh metadata struct is filled by CreateAtomMetadata through a ref, and the
				// ref it returns is handed straight to the constructor.
				var meta = new Zenletia.Common.AST.AtomMetadata();
				return new OAST.OraErrorCodeErrorIndexKeyword(token.val, mapper.GetKeyword<OAST.ErrorCodeErrorIndex>(token, kwrd), ref CreateAtomMetadata(token, ref meta));
			}
			return null;
		}
		/// <summary>
		/// Index form of the final part: the argument list, then a dot, then a keyword converted by
		/// ToErrorCodeErrorIndexKeyword rather than by a fixed-kind ToAtom.
		/// </summary>
		protected virtual OAST.OraPlSqlBulkExceptionsFinal CreatePlSqlBulkExceptionsIndex(AnsiSql.AST.SqlArgumentList al, T2 tkd, T2 tk)
		{
			return new Miberia.Ora.Sql.Ast.OraPlSqlBulkExceptionsIndex(al, ToAtom(tkd, AnsiSql.AST.Operator.Dot), ToErrorCodeErrorIndexKeyword(tk));
		}
		protected virtual OAST.OraPlPragmaExceptionInit CreatePlPragmaExceptionInit(T2 tkp, T2 tkei, T2 lpar, AnsiSql.AST.SqlName en, T2 tkc, AnsiSql.AST.SqlLiteralExpr le, T2 rpar)
		{
			return new Miberia.Ora.Sql.Ast.OraPlPragmaExceptionInit(ToAtom(tkp, OAST.Keyword.Pragma), ToAtom (tkei, OAST.Keyword.Exception_Init),
				ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),en, ToAtom(tkc, AnsiSql.AST.Punctuator.Comma), le, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
		}
		/// <summary>
		/// VALUES OF collection form of a bounds clause.
		/// </summary>
		protected virtual OAST.OraPlBoundsClauseValues CreatePlBoundsClauseValues(T2 tkv, T2 tkof, AnsiSql.AST.SqlName collection)
		{
			return new Miberia.Ora.Sql.Ast.OraPlBoundsClauseValues(ToAtom(tkv, OAST.Keyword.Values),
				ToAtom(tkof, AnsiSql.AST.Keyword.Of), collection);
		}
		/// <summary>
		/// BETWEEN lower AND upper; the lower and upper bounds are expressions kept in source
		/// order.
		/// </summary>
		protected virtual OAST.OraPlBoundsClauseBetween CreatePlBoundsClauseBetween(T2 tkbt, AnsiSql.AST.SqlExpr lb, T2 tkand,
		AnsiSql.AST.SqlExpr ub)
		{
			return new Miberia.Ora.Sql.Ast.OraPlBoundsClauseBetween(ToAtom(tkbt, AnsiSql.AST.Keyword.Between), lb, ToAtom(tkand, AnsiSql.AST.Keyword.And), ub);
		}
		/// <summary>
		/// INDICES OF collection, optionally followed by the BETWEEN clause built above, passed in
		/// as cb.
		/// </summary>
		protected virtual OAST.OraPlBoundsClauseIndices CreatePlBoundsClauseIndices(T2 tkindices, T2 tkof, AnsiSql.AST.SqlName collec,
			OAST.OraPlBoundsClauseBetween cb)
		{
			return new Miberia.Ora.Sql.Ast.OraPlBoundsClauseIndices(ToAtom(tkindices, OAST.Keyword.Indices), ToAtom(tkof, AnsiSql.AST.Keyword.Of), collec, cb);
		}
		/// <summary>
		/// The lower..upper range form, with the double dot held as a punctuator between the two
		/// bound expressions.
		/// </summary>
		protected virtual OAST.OraPlBoundsClauseLowerUpper CreatePlBoundsClauseLowerUpper(AnsiSql.AST.SqlExpr lb, T2 dd, AnsiSql.AST.SqlExpr ub)
		{
			return new Miberia.Ora.Sql.Ast.OraPlBoundsClauseLowerUpper(lb, ToAtom(dd, AnsiSql.AST.Punctuator.DoubleDot), ub);

		}
		/// <summary>
		/// The EDITIONABLE-related token goes through ToOraNonEditionableKeyword, not ToAtom, so
		/// its keyword kind comes from that converter.
		/// </summary>
		protected virtual OAST.OraCreateTriggerStart CreateCreateTriggerStart(T2 create, AnsiSql.AST.SqlOrReplace orReplace,
			T2 tkeditionable,  T2 trigger, AnsiSql.AST.SqlName name)
		{
			return new Miberia.Ora.Sql.Ast.OraCreateTriggerStart(ToAtom(create, AnsiSql.AST.Keyword.Create), orReplace,
				ToOraNonEditionableKeyword (tkeditionable), ToAtom(trigger, AnsiSql.AST.Keyword.Trigger), name);
		}
		/// <summary>
		/// The REFERENCING token goes through its own keyword converter before it is paired with
		/// the AS clause.
		/// </summary>
		protected virtual OAST.OraTransitionTableOrVariable CreateTransition(T2 tkreferencing, AnsiSql.AST.SqlAsClause asClause)
		{
			return new OAST.OraTransitionTableOrVariable(ToReferencingOptionKeyword(tkreferencing), asClause);
		}
		/// <summary>
		/// The direction token goes through ToForwardReverseKeyword; only CROSSEDITION has a fixed
		/// kind here.
		/// </summary>
		protected virtual OAST.OraTriggerEditionClause CreateTriggerEditionClause(T2 forwardReverse, T2 crossedition)
		{
			return new OAST.OraTriggerEditionClause(ToForwardReverseKeyword(forwardReverse), ToAtom(crossedition, OAST.Keyword.Crossedition));
		}
		protected virtual OAST.OraTriggerOrderingClause CreateTriggerOrderingClause(T2 followsPrecedes, AnsiSql.AST.SqlNameList nameList)
		{
			return new OAST.OraTriggerOrderingClause(ToFollowsPrecedesKeyword(followsPrecedes), nameList);
		}
		/// <summary>
		/// Of the parts, only the enable/disable token is converted here, through
		/// CreateEnableDisableKeyword; every other part arrives already built.
		/// </summary>
		protected virtual OAST.OraTriggerAction CreateTriggeredAction(AnsiSql.AST.SqlForEachTriggeredAction forEach, OAST.OraTriggerEditionClause editionClause,
			OAST.OraTriggerOrderingClause orderingClause, T2 enableDisable, AnsiSql.AST.SqlTriggeredWhen when,  AnsiSql.AST.SqlTriggeredStatement triggeredStat)
		{
			return new OAST.OraTriggerAction(forEach, editionClause, orderingClause, CreateEnableDisableKeyword(enableDisable), when, triggeredStat);
		}
		protected virtual OAST.OraNestedTableOfClause CreateNestedTableOfClause(T2 nested, T2 table, AnsiSql.AST.SqlName columnName, T2 Of)
		{
			return new OAST.OraNestedTableOfClause(ToAtom(nested, AnsiSql.AST.Keyword.Nested), ToAtom(table, AnsiSql.AST.Keyword.Table), columnName, ToAtom(Of, AnsiSql.AST.Keyword.Of));
		}
		protected virtual OAST.OraTriggerOnNestedTable CreateTriggerOnNestedTable(T2 on, OAST.OraNestedTableOfClause nestedTable, AnsiSql.AST.SqlName name)
		{
			return new OAST.OraTriggerOnNestedTable(ToAtom(on, AnsiSql.AST.Keyword.On), nestedTable, name);
		}
		protected virtual OAST.OraTriggerOnPluggableDatabase CreateTriggerOnPluggableDatabase(T2 on, T2 pluggable, T2 database)
		{
			return new OAST.OraTriggerOnPluggableDatabase(ToAtom(on, AnsiSql.AST.Keyword.On), ToAtom(pluggable, OAST.Keyword.Pluggable), ToAtom(database, AnsiSql.AST.Keyword.Database));
		}
		protected virtual OAST.OraForActionTime CreateForActionTime (T2 tkfor)
		{
			return new OAST.OraForActionTime(ToAtom(tkfor, AnsiSql.AST.Keyword.For));
		}
		/// <summary>
		/// The event token is mapped by toDdlEventKeyword, so one factory covers every DDL event
		/// keyword that converter accepts.
		/// </summary>
		protected virtual OAST.OraDdlTriggerEvent CreateDdlTriggerEvent(T2 ddltk)
		{
			return new Miberia.Ora.Sql.Ast.OraDdlTriggerEvent(toDdlEventKeyword(ddltk));
		}
		/// <summary>
		/// Same pattern as the DDL event, using the database-event converter.
		/// </summary>
		protected virtual OAST.OraDatabaseTriggerEvent CreateDatabaseTriggerEvent(T2 databasetk)
		{
			return new Miberia.Ora.Sql.Ast.OraDatabaseTriggerEvent(toDatabaseEventKeyword(databasetk));
		}
		/// <summary>
		/// ASSOCIATE or DISASSOCIATE comes from one converter; STATISTICS has a fixed kind.
		/// </summary>
		protected virtual OAST.OraAssociatesStatisticsTriggerEvent CreateAssociatesTriggerEvent(T2 tkassociate, T2 statistics)
		{
			return new OAST.OraAssociatesStatisticsTriggerEvent(toAssociateDisassociateKeyword(tkassociate), ToAtom(statistics, AnsiSql.AST.Keyword.Statistics));
		}
		protected virtual OAST.OraSetContainerTriggerEvent CreateSetContainerTriggerEvent(T2 @set, T2 container)
		{
			return new OAST.OraSetContainerTriggerEvent(ToAtom(@set, AnsiSql.AST.Keyword.Set), ToAtom(container, OAST.Keyword.Container));
		}
		protected virtual OAST.OraEachRowTimingOption CreateEachRowTimingOption(T2 each, T2 row)
		{
			return new OAST.OraEachRowTimingOption(ToAtom(each, AnsiSql.AST.Keyword.Each), ToAtom(row, AnsiSql.AST.Keyword.Row));
		}
		protected virtual OAST.OraStatementTimingOption CreateStatementTimingOption (T2 statement)
		{
			return new OAST.OraStatementTimingOption(ToAtom(statement, AnsiSql.AST.Keyword.Statement));
		}
		/// <summary>
		/// Pairs an action time with a timing option, either each-row or statement.
		/// </summary>
		protected virtual OAST.OraTimingPoint CreateTimingPoint(AnsiSql.AST.SqlActionTime actionTime, OAST.IOraTimingPointOption timingOption)
		{
			return new OAST.OraTimingPoint(actionTime, timingOption);
		}
		/// <summary>
		/// The section holds an opening timing point, IS BEGIN, its statements as a sequence, an
		/// optional exception section, END, a closing timing point and the semicolon.
		/// </summary>
		protected virtual OAST.OraTimingPointSection CreateTimingPointSection(OAST.OraTimingPoint timingPoint1, T2 istk, T2 begin, 
			IList<AnsiSql.AST.ISqlStatement> stats, AnsiSql.AST.SqlExceptionHandlerSection exception, T2 end, OAST.OraTimingPoint timingPoint2, T2 scolon)
		{
			return new OAST.OraTimingPointSection(timingPoint1, ToAtom(istk, AnsiSql.AST.Keyword.Is),
				ToAtom(begin, AnsiSql.AST.Keyword.Begin), stats.ToSeq(), exception, ToAtom(end, AnsiSql.AST.Keyword.End_),
				timingPoint2, ToAtom(scolon, AnsiSql.AST.Punctuator.Semicolon));
		}
		/// <summary>
		/// The declare section and the timing-point sections become the body between COMPOUND
		/// TRIGGER and END triggerName.
		/// </summary>
		protected virtual OAST.OraCompoundTrigger CreateCompoundTrigger(T2 compoundtk, T2 trigger, AnsiSql.AST.SqlStat declareSection,
			IList<OAST.OraTimingPointSection> timingSections, T2 end, AnsiSql.AST.SqlName triggerName)
		{
			return new OAST.OraCompoundTrigger(ToAtom(compoundtk, OAST.Keyword.Compound_), ToAtom(trigger, AnsiSql.AST.Keyword.Trigger),
				declareSection, timingSections.ToSeq(), ToAtom(end, AnsiSql.AST.Keyword.End_), triggerName);
		}
		/// <summary>
		/// The labels become a sequence that precedes the PL/SQL block.
		/// </summary>
		protected virtual OAST.OraTriggeredBlockStatement CreateTriggeredBlockStatement(IList<AnsiSql.AST.SqlLabelTagged> labels, OAST.OraPlSqlBlock blockStatement)
		{
			return new OAST.OraTriggeredBlockStatement(labels.ToSeq(), blockStatement);
		}
		/// <summary>
		/// Builds FORALL index IN bounds, with the SAVE and EXCEPTIONS tokens as separate atoms,
		/// followed by the single DML statement.
		/// </summary>
		protected virtual OAST.OraPlForAllStatement CreateForAllStatement(T2 tkforall, AnsiSql.AST.SqlName index, T2 tkin,
			OAST.OraPlBoundsClause bc, T2 tksave, T2 tkex, AnsiSql.AST.ISqlStatement st)
		{	
			return new OAST.OraPlForAllStatement(ToAtom(tkforall, OAST.Keyword.ForAll), index, ToAtom(tkin, AnsiSql.AST.Keyword.In), 
				bc, ToAtom(tksave, OAST.Keyword.Save), ToAtom(tkex, OAST.Keyword.Exceptions), st);
		}
		/// <summary>
		/// ToAtom overload for Oracle-specific punctuators. A null token gives a null atom;
		/// otherwise the atom keeps the token text, the given kind and metadata built from the
		/// token.
		/// </summary>
		protected virtual OAST.OraPunctuator ToAtom(T2 tk, OAST.Punctuator kind)
		{
			if (tk == null) return null;
			var meta = new AtomMetadata();
			return new OAST.OraPunctuator(tk.val, kind, ref CreateAtomMetadata(tk, ref meta));
		}
		protected virtual OAST.OraXMLTypeColumnProperties CreateXMLTypeColumnProperties(T2 xmlType, T2 column, AnsiSql.AST.SqlName name, OAST.OraXMLTypeStorage xmlTypeStorage, OAST.OraXMLSchemaSpec xmlSchemaSpec)
		{
			return new OAST.OraXMLTypeColumnProperties(ToAtom(xmlType, OAST.Keyword.XMLType), ToAtom(column, AnsiSql.AST.Keyword.Column), name, xmlTypeStorage, xmlSchemaSpec);
		}
		protected virtual OAST.OraXMLTypeStorage CreateXmlTypeStorage(OAST.OraStoreAllVarrays strAllVarrys, OAST.OraStoreAsObjectOrFile storeAsObjectOrFile)
		{
			// Prefers the varrays clause: the store-as choice is used only when strAllVarrys is
			// null. The cast gives both branches the Choice type, so for example, when both
			// arguments are non-null the storage holds only the varrays clause.
			return new OAST.OraXMLTypeStorage(strAllVarrys == null? (Zenletia.Common.AST.Choice<OAST.OraStoreAsObjectOrFile, OAST.OraStoreAllVarrays>) storeAsObjectOrFile :  strAllVarrys);
		}
		protected virtual OAST.OraJsonStorageClause CreateJsonStorageClause(T2 json, T2 lpar, IList<AnsiSql.AST.SqlName> jsonColumns, IList<T2> commas, T2 rpar, T2 store, 
			T2 aas, AnsiSql.AST.SqlName lobSegname, AnsiSql.AST.SqlParenthesizedClauseSequence jsonParameters)
		{ 
			// ToCommaSeq interleaves the column names with the separating comma tokens inside JSON
			// ( ... ).
			return new OAST.OraJsonStorageClause(ToAtom(json, AnsiSql.AST.Keyword.Json), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), this.ToCommaSeq(jsonColumns, commas), ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar),
				ToAtom(store, OAST.Keyword.Store), ToAtom(aas, AnsiSql.AST.Keyword.Aas), lobSegname, jsonParameters
				);
		}
		protected virtual OAST.OraObjectRelational CreateObjectRelational(T2 obj, T2 relat)
		{
			return new OAST.OraObjectRelational(ToAtom(obj, AnsiSql.AST.Keyword.Object), ToAtom(relat, OAST.Keyword.Relational));
		}
		protected virtual OAST.OraLobSegnameWithLobParameters CreateLobSegnameWithLobParameters(AnsiSql.AST.SqlName name , OAST.OraLobStorageParameters lobStorageParameters)
		{
			return new OAST.OraLobSegnameWithLobParameters(name, lobStorageParameters);
		}
		protected virtual OAST.OraLobSegnameOrLobParameters CreateLobSegnameOrLobParameters(OAST.OraLobSegnameWithLobParameters lobSegName, OAST.OraLobStorageParameters lobParam)
		{
			// Same preference rule as the XML storage: a non-null segment name wins, and lobParam
			// is used only when lobSegName is null.
			return new OAST.OraLobSegnameOrLobParameters(lobSegName == null ? (Zenletia.Common.AST.Choice<OAST.OraLobSegnameWithLobParameters, OAST.OraLobStorageParameters>) lobParam : lobSegName);
		}
		/// <summary>
		/// Binary comes from the AnsiSql keywords and Xml from the Oracle ones.
		/// </summary>
		protected virtual OAST.OraBinaryXml CreateBinaryXml(T2 bin, T2 xml)
		{
			return new OAST.OraBinaryXml(ToAtom(bin, AnsiSql.AST.Keyword.Binary), ToAtom(xml, OAST.Keyword.Xml));
		}
	}
}
