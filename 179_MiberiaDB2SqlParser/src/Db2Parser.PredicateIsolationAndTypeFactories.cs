/*
 * Factory methods on the DB2 parser that turn scanned tokens and already-built subtrees into
 * DB2-specific syntax tree nodes. They cover predicates (cursor state, dynamic type, selectivity,
 * JSON_EXISTS, XMLEXISTS), isolation and lock clauses, and type and routine pieces such as arrays,
 * distinct and row types, compound statements and routine options. Each token is wrapped into an
 * atom by a ToAtom overload, which tags it with the ANSI keyword, DB2 keyword, punctuator or
 * operator kind its position implies. Private helpers build keyword nodes whose kind comes from
 * mapper.GetKeyword and return null when their token is null. Every other factory is protected
 * virtual, so a derived parser can substitute its own node types.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Parsers.Coco;
using Miberia.DB2.Sql.Ast;
using System.Collections.Generic;
using Zenletia.Common.AST;
using System.Collections.Immutable;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using Db2 = Miberia.DB2.Sql.Ast.Keyword;
using Operator = Miberia.DB2.Sql.Ast.Operator;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser : SqlParser
	{  	
		protected virtual Db2DefinitionOnly CreateDefinitionOnly(Token definitionToken, Token onlyToken) {
			return new Db2DefinitionOnly(this.ToAtom(definitionToken, Keyword.Definition), this.ToAtom(onlyToken, Keyword.Only));
		}
		/// <summary>
		/// Both this factory and the maintained-by factory below return the shared base type
		/// Db2RefreshableTableOption, so callers can hold either option through one type.
		/// </summary>
		protected virtual Db2RefreshableTableOption CreateRefreshableTableOptimization(Db2EnableDisableQueryOptimization op) {		
			return new Db2RefreshableTableOptimization(op);
		}
		protected virtual Db2RefreshableTableOption  CreateRefreshableTableMaintainedBy(Db2MaintainedBy op) {
			return new Db2RefreshableTableMaintainedBy(op);
		}
		protected virtual Db2MaterializedQueryDefinition CreateMaterializedQueryDefinition(SqlAsSubqueryClause subqueryClause, Db2RefreshableTable refreshableTable) {
			return new Db2MaterializedQueryDefinition(subqueryClause, refreshableTable);
		}
		protected virtual Db2OrderOfTableDesignator CreateOrderOfTableDesignator(Token tkorder, Token tkof, SqlName name) {
			return new Db2OrderOfTableDesignator(this.ToAtom(tkorder, Keyword.Order), this.ToAtom(tkof, Keyword.Of), name);
		}
		protected virtual Db2InputSequence CreateInputSequence(Token tkinput, Token tksequence) {
			return new Db2InputSequence(this.ToAtom(tkinput, Keyword.Input), this.ToAtom(tksequence, Keyword.Sequence_));
		}
		/// <summary>
		/// Returns SqlExpr rather than Db2Selectivity, so the wrapped predicate can stand wherever
		/// an expression is accepted. Its SELECTIVITY atom uses the DB2 keyword set, unlike the
		/// ANSI kinds used by most neighbours.
		/// </summary>
		protected virtual SqlExpr  CreateSelectivity(SqlExpr expr, Token tkselectivity, SqlLiteralExpr literalExpr) {
			return new Db2Selectivity(expr, ToAtom(tkselectivity, Db2.SELECTIVITY), literalExpr);
		}
		/// <summary>
		/// A null token yields null instead of a node. Otherwise the token text, the FoundOpen kind
		/// resolved by mapper.GetKeyword from the token and the enum's type name, and the metadata
		/// from CreateAtomMetadata, passed by ref, build the node. The JsonBson, OnError, LockType
		/// and IsolationLevel helpers below follow the same pattern.
		/// </summary>
		private Db2FoundOpenKeyword CreateFoundOpenKeywordAST(Token token) {
			if (token != null) 
			{
				var Name = typeof(FoundOpen).Name; AtomMetadata a;
				return new Db2FoundOpenKeyword(token.val, mapper.GetKeyword<FoundOpen>(token, Name), ref CreateAtomMetadata(token, out a));
			}
			return null;
		}
		/// <summary>
		/// The last token goes through the FoundOpen keyword helper, so its kind is looked up by
		/// the mapper instead of being fixed here. The IS and NOT tokens become plain ANSI keyword
		/// atoms.
		/// </summary>
		protected virtual Db2CursorPredicate  CreateCursorPredicate(SqlExpr expr, Token tkis, Token tknot, Token tk) {
			return new Db2CursorPredicate(expr, this.ToAtom(tkis, Keyword.Is), this.ToAtom(tknot, Keyword.Not), CreateFoundOpenKeywordAST(tk));
		}
		/// <summary>
		/// The type list is the already-built operand list of the predicate. Each of the five
		/// keyword tokens keeps its own atom, in the order they are passed.
		/// </summary>
		protected virtual Db2OfDynamicType CreateOfDynamicType(SqlExpr expr, Token tkis, Token tknot, Token tkof, Token tkdynamic, Token tktype, SqlTypeList typeList)
		{
			return new Db2OfDynamicType(expr, this.ToAtom(tkis, Keyword.Is), this.ToAtom(tknot, Keyword.Not), this.ToAtom(tkof, Keyword.Of), this.ToAtom(tkdynamic, Keyword.Dynamic), this.ToAtom(tktype, Keyword.Type), typeList);
		}
		private Db2JsonBsonKeyword CreateJsonBsonKeywordAST(Token token) {
			if (token != null) 
			{
				var Name = typeof(JsonBson).Name; AtomMetadata a;
				return new Db2JsonBsonKeyword(token.val, mapper.GetKeyword<JsonBson>(token, Name), ref CreateAtomMetadata(token, out a));
			}
			return null;
		}
		protected virtual Db2FormatJsonBson CreateFormatJsonBson(Token tkformat, Token tk) {
			return new Db2FormatJsonBson(this.ToAtom(tkformat, Keyword.Format), CreateJsonBsonKeywordAST(tk));
		}
		private Db2KeywordOnError CreateKeywordOnErrorAST(Token token) {
			if (token != null) 
			{
				var Name = typeof(KeywordOnError).Name; AtomMetadata a;
				return new Db2KeywordOnError(token.val, mapper.GetKeyword<KeywordOnError>(token, Name), ref CreateAtomMetadata(token, out a));
			}
			return null;
		}
		/// <summary>
		/// The leading token is the mapped on-error keyword that comes before ON ERROR. Its kind
		/// comes from the mapper, so one factory serves every keyword the mapper maps for it.
		/// </summary>
		protected virtual Db2OnErrorClause CreateOnErrorClause(Token tk, Token tkon, Token tkerror) {
			return new Db2OnErrorClause(CreateKeywordOnErrorAST(tk), this.ToAtom(tkon, Keyword.On), this.ToAtom(tkerror, Keyword.Error));
		}
		/// <summary>
		/// Every token, including both parentheses and the separating comma, becomes its own atom
		/// beside the subtrees. The FORMAT clause, the AS clause and the ON ERROR clause arrive
		/// already built from the factories above.
		/// </summary>
		protected virtual Db2JsonExistsFunction CreateJsonExistsFunction(Token tkjson, Token tklpar, SqlExpr jsonExpr, Db2FormatJsonBson format, Token tkcomma, SqlExpr pathExpr, SqlAsClause asClause, Db2OnErrorClause onError, Token tkrpar) {
			return new Db2JsonExistsFunction(ToAtom(tkjson, Db2.JSON_EXISTS), this.ToAtom(tklpar, Miberia.AnsiSql.AST.Punctuator.Lpar), jsonExpr, format, this.ToAtom(tkcomma, Miberia.AnsiSql.AST.Punctuator.Comma), pathExpr, asClause, onError, this.ToAtom(tkrpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
		}
		protected virtual Db2XQueryArgument CreateXQueryArgument(SqlExpr expr, Token tkas, SqlName identifier, Token tkby, Token tkref) {
			return new Db2XQueryArgument(expr, this.ToAtom(tkas, Keyword.Aas), identifier, this.ToAtom(tkby, Keyword.By), this.ToAtom(tkref, Keyword.Ref));
		}
		/// <summary>
		/// The arguments and their comma tokens are merged into one separated sequence by
		/// ToCommaSeq. BY REF at the PASSING level is stored apart from any BY REF on a single
		/// argument.
		/// </summary>
		protected virtual Db2XmlExistsPassing CreateXmlExistsPassing(Token tkpassing, Token tkby, Token tkref, IList<Db2XQueryArgument> args, IList<Token> commas) {
			return new Db2XmlExistsPassing(this.ToAtom(tkpassing, Keyword.Passing), this.ToAtom(tkby, Keyword.By), this.ToAtom(tkref, Keyword.Ref), this.ToCommaSeq(args, commas));
		}
		protected virtual Db2XmlExistsFunction CreateXmlExistsFunction(Token tkxml, Token tklpar, SqlExpr expr, Db2XmlExistsPassing passing, Token tkrpar) {
			return new Db2XmlExistsFunction(ToAtom(tkxml, Db2.XMLEXISTS), this.ToAtom(tklpar, Miberia.AnsiSql.AST.Punctuator.Lpar), expr, passing, this.ToAtom(tkrpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
		}
		private Db2LockTypeKeyword CreateLockTypeKeywordAST(Token token) {
			if (token != null) 
			{
				var Name = typeof(LockType).Name; AtomMetadata a;
				return new Db2LockTypeKeyword(token.val, mapper.GetKeyword<LockType>(token, Name), ref CreateAtomMetadata(token, out a));
			}
			return null;
		}
		/// <summary>
		/// USE AND KEEP are ANSI keyword atoms and LOCKS is a DB2 keyword atom. The lock type
		/// between them is resolved through the mapper by the private LockType helper.
		/// </summary>
		protected virtual Db2LockRequestClause CreateLockRequestClause(Token tkuse, Token tkand, Token tkkeep, Token tk, Token tklocks) {
			return new Db2LockRequestClause(this.ToAtom(tkuse, Keyword.Use), this.ToAtom(tkand, Keyword.And), this.ToAtom(tkkeep, Keyword.Keep), CreateLockTypeKeywordAST(tk), ToAtom(tklocks, Db2.LOCKS));
		}
		private Db2IsolationLevelKeyword CreateIsolationLevelKeywordAST(Token token) {
			if (token != null) 
			{
				var Name = typeof(IsolationLevelKeyword).Name; AtomMetadata a;
				return new Db2IsolationLevelKeyword(token.val, mapper.GetKeyword<IsolationLevelKeyword>(token, Name), ref CreateAtomMetadata(token, out a));
			}
			return null;
		}
		/// <summary>
		/// Combines an already-built isolation-level node with an already-built lock request
		/// clause. No tokens are handled here.
		/// </summary>
		protected virtual Db2IsolationClause CreateIsolationClause(Db2WithIsolationLevel withIsolationLevel, Db2LockRequestClause requestClause) {
			return new Db2IsolationClause(withIsolationLevel, requestClause );
		}
		protected virtual Db2AtomicOption CreateAtomicOption(Token not, Token atomic) {
			return new Db2AtomicOption(this.ToAtom(not, Keyword.Not), this.ToAtom(atomic, Keyword.Atomic));
		}
		/// <summary>
		/// Inside the brackets both an expression and a second data type are accepted. The caller
		/// supplies whichever the grammar matched.
		/// </summary>
		protected virtual Db2ArrayDataType CreateArrayDataType(SqlDataType dataType, Token array, Token lbracket, SqlExpr expr, SqlDataType dataType2, Token rbracket)
		{
			return new Db2ArrayDataType(dataType, this.ToAtom(array, Keyword.Array), this.ToAtom(lbracket, Miberia.AnsiSql.AST.Punctuator.Lbracket), expr, dataType2, this.ToAtom(rbracket, Miberia.AnsiSql.AST.Punctuator.Rbracket));
		}
		protected virtual Db2DistinctDataType CreateDistinctDataType(SqlDataType sourceDataType, Token with, Token weak, Token type, Token rules, Token not, Token @null, Token check, SqlParenthesizedBooleanValueExpression checkCondition)
		{
			return new Db2DistinctDataType(sourceDataType, this.ToAtom(with, Keyword.With), ToAtom(weak, Db2.WEAK), this.ToAtom(type, Keyword.Type), ToAtom(rules, Db2.RULES), this.ToAtom(not, Keyword.Not), this.ToAtom(@null, Keyword.Null), this.ToAtom(check, Keyword.Check), checkCondition);
		}
		/// <summary>
		/// The start-option sequence is always the empty Sequence, since a distinct type takes none
		/// here. The TYPE token goes through CreateTypeOrDomainKeyword with the Type kind, matching
		/// the ANSI CREATE TYPE start.
		/// </summary>
		protected virtual SqlCreateTypeStart CreateDb2DistinctTypeStart(Token create, Token distinct, Token type)
		{
		 return new Db2CreateDistinctTypeStart(this.ToAtom(create, Keyword.Create), Zenletia.Common.AST.Sequence<SqlStartOption>.Empty, this.ToAtom(distinct, Keyword.Distinct), CreateTypeOrDomainKeyword(type, TypeOrDomainKeyword.Type));
		}
		/// <summary>
		/// Reuses the ANSI type-body factories. WITH COMPARISONS becomes a DB2 option and the only
		/// entry in a one-element option list. The data type passes through
		/// CreatePredefinedTypeDefinition and CreateTypeDefinition, and the first argument to
		/// CreateCreateTypeBody is null.
		/// </summary>
		protected virtual SqlCreateTypeBody CreateDb2TypeBodyWithComparisons(Token asKw, SqlDataType dataType, Token with, Token comparisons)
		{
			var withComparisons = new Db2WithComparisonsOption( ToAtom(with, Keyword.With), ToAtom(comparisons, Db2.COMPARISONS));
			var typeOptions = CreateTypeOptionList(new List<SqlCreateTypeBaseOption>{withComparisons});
			return CreateCreateTypeBody(null, CreateTypeDefinition(asKw, CreatePredefinedTypeDefinition(dataType)), typeOptions);
		}
		protected virtual Db2ParenthesizedTypedColumnList CreateParenthesizedTypedColumnList(Token lpar, IList<Db2Column>  columns, IList<Token> commas, Token rpar)
		{
			return new Db2ParenthesizedTypedColumnList(this.ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), this.ToCommaSeq(columns, commas), this.ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
		}
		/// <summary>
		/// The row shape is either an explicit parenthesized column list or an anchored type. The
		/// Choice holds exactly one of the two and is stored as given.
		/// </summary>
		protected virtual Db2RowDataType CreateRowDataType(Token row, Choice<Db2ParenthesizedTypedColumnList, Db2AnchoredDataType> rowType)
		{
			return new Db2RowDataType(this.ToAtom(row, Keyword.Row), rowType);
		}
		/// <summary>
		/// The statement list is converted with ToSeq. The exception handler section and the end
		/// label are stored as given.
		/// </summary>
		protected virtual Db2CompoundStat CreateCompoundStat(Token begin, Db2AtomicOption atomic, IList<ISqlStatement> statscolon, SqlExceptionHandlerSection exception, Token end, SqlName endLabel)
		{
			return new Db2CompoundStat(this.ToAtom(begin, Keyword.Begin), atomic, statscolon.ToSeq(), exception, this.ToAtom(end, Keyword.End_), endLabel);
		}
		protected virtual Db2ProcedureBody CreateProcedureBody(ISqlStatement stat)
		{
			return new Db2ProcedureBody(stat);
		}
		protected virtual Db2Autonomus CreateAutonomus(Token tk) {
			return new Db2Autonomus(ToAtom(tk, Db2.AUTONOMUS));
		}
		protected virtual Db2ExternalAction CreateExternalAction(Token no, Token external, Token action) {
		   return new Db2ExternalAction(this.ToAtom(no, Keyword.No) , this.ToAtom(external, Keyword.External), this.ToAtom(action, Keyword.Action));
		}
		protected virtual Db2InheritSpecial CreateInheritSpecial(Token inherit, Token special, Token registers) {
			return new Db2InheritSpecial(ToAtom(inherit, Db2.INHERIT), ToAtom(special, Db2.SPECIAL), ToAtom(registers, Db2.REGISTERS));
		}

		/// <summary>
		/// The YES or NO token goes through CreateYesNoKeywordAST, so the mapper decides its kind
		/// instead of a fixed keyword.
		/// </summary>
		protected virtual Db2CommitOnReturn CreateCommitOnReturn(Token commitTk, Token onTk, Token returnTk, Token yesOrNo) {
			return new Db2CommitOnReturn(this.ToAtom(commitTk, Keyword.Commit), this.ToAtom(onTk, Keyword.On), this.ToAtom(returnTk, Keyword.Return), CreateYesNoKeywordAST(yesOrNo));
		}
		protected virtual Db2ParameterCcsid CreateParameterCcsid(Token paratemerTk, Db2CcsidAsciiUnicode st) {
			return new Db2ParameterCcsid(this.ToAtom(paratemerTk, Keyword.Parameter), st);
		}
		/// <summary>
		/// An overload for DB2 operator kinds. A null token gives null, so an absent operator
		/// leaves a null child in the node it feeds.
		/// </summary>
		protected virtual Db2Operator ToAtom(Token tk, Operator kind) 
		{
			if (tk == null) {
				return null;
			}
			AtomMetadata a;
			return new Db2Operator(tk.val, kind, ref CreateAtomMetadata(tk, out a));
		}
		/// <summary>
		/// The operator token becomes a Db2Operator of kind Different and the quantifier token
		/// passes through ToQuantified. The result is typed as SqlExpr so the comparison nests like
		/// any expression.
		/// </summary>
		protected virtual SqlExpr CreateDIFB(SqlExpr l, Token tk, Token qua, SqlExpr r) {
			return new Db2DiffB(l, ToAtom(tk, Operator.Different), ToQuantified(qua), r);
		}

		/// <summary>
		/// Same shape as the factory above, but the operator atom has kind LtEquals and the node is
		/// Db2LtEqB.
		/// </summary>
		protected virtual SqlExpr CreateLTEQB(SqlExpr l, Token tk, Token qua, SqlExpr r) {
			return new Db2LtEqB(l, ToAtom(tk, Operator.LtEquals), ToQuantified(qua), r);
		}	
	}
}
