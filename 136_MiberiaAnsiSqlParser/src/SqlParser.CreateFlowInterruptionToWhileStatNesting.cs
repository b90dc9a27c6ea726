/*
 * Factory methods that the parser calls as grammar productions finish, turning raw tokens and
 * already-built subtrees into AST nodes. Tokens become nodes in one of two ways: ToAtom with the
 * keyword, punctuator or operator the grammar expected, or mapper.GetKeyword, which maps the token
 * onto an enum and pairs it with metadata from CreateAtomMetadata. Most factories are virtual, so
 * a derived parser can substitute its own node types. The pivot and unpivot overloads without a
 * derived column list forward to their full overloads with null. Two static helpers build
 * NestingPairs tables of brackets and block keywords; the WHILE table is the IF table plus LOOP
 * and WHILE blocks.
 */
using System.Collections.Generic;
using System.Collections;

using Zenletia.Matchine;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;

using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser.KeywordMapping;

namespace Miberia.AnsiSql.Parser {
    /// <summary>
    /// Represents a Parser for extended AnsiSql code.
    /// </summary>
    public partial class SqlParser
       : BaseParser<SqlSource>, ISqlParser {

        /// <summary>
        /// Builds a flow-interruption statement; the WHEN token becomes a When keyword atom, while
        /// the action, label and condition pass through unchanged.
        /// </summary>
        protected virtual SqlFlowInterruptionStatement CreateFlowInterruptionStatement(
            SqlFlowInterruptionAction action,
			SqlName labelName,
			Token whenToken,
			SqlExpr condition)
        {
            return new SqlFlowInterruptionStatement(
                action,
                labelName,
                ToAtom(
                    whenToken,
                    Keyword.When),
                condition);
        }

        /// <summary>
        /// Builds the OWNER TO clause from its two keyword tokens and the new owner name.
        /// </summary>
        protected virtual SqlOwnerTo CreateOwnerTo(
			Token tkowner, Token tkto, SqlName newOwnerName)
		{
			return new SqlOwnerTo(
				ToAtom(tkowner, Keyword.Owner),
				ToAtom(tkto, Keyword.To),
				newOwnerName);
		}

        /// <summary>
        /// The synonym's own name is passed as is, but the target object's name goes through
        /// CreateSynonymObjectName, so the two names are different node types in the tree.
        /// </summary>
        protected virtual SqlCreateSynonym CreateCreateSynonym(
			Token create, Token synonymKeyword, SqlName synonymName, Token forKeyword, SqlName objectName)
		{
			return new SqlCreateSynonym(
			   ToAtom(create, Keyword.Create),
			   ToAtom(synonymKeyword, Keyword.Synonym), 
			   synonymName,
			   ToAtom(forKeyword, Keyword.For),
			   this.CreateSynonymObjectName(objectName));
		}

        protected SqlSynonymObjectName CreateSynonymObjectName(SqlName name)
        {
            return new SqlSynonymObjectName(name);
        }
        
        /// <summary>
        /// Returns null for an absent token, so an optional RELY or NORELY yields no node.
        /// </summary>
        protected SqlRelyNorelyKeyword CreateRelyOrNorelyKeyword(Token relyOrNorely)
        {
            if (relyOrNorely == null)
            {
                return null;
            }
           
         	// The mapper is given the enum type's own name as the enum name.
         	string enumName = typeof(RelyNorelyKeyword).Name;
            
            // CreateAtomMetadata returns by reference, so its result is passed with ref.
            return new SqlRelyNorelyKeyword(relyOrNorely.val,
            	mapper.GetKeyword<RelyNorelyKeyword>(relyOrNorely,enumName),
            	ref CreateAtomMetadata(relyOrNorely));
        }

    	/// <summary>
    	/// Builds the Different comparison from one operator token, keeping the quantifier and both
    	/// operands as given.
    	/// </summary>
    	protected virtual SqlDifferent CreateSqlDifferent(
    			SqlExpr l, Token co, SqlQuantifierAlias quant, SqlExpr r)
    	{
    		return new SqlDifferent(
    			l,
    			ToAtom(co, Operator.Different),
    			quant,
    			r);
    	}
    	

    	
    	/// <summary>
    	/// The legacy form is spelled with two operator tokens; each becomes its own NotEq atom.
    	/// </summary>
    	protected virtual SqlLegacyDifferent CreateSqlLegacyDifferent(
    			SqlExpr l, Token co, Token co2, SqlQuantifierAlias quant, SqlExpr r)
    	{
    		return new SqlLegacyDifferent(
    			l,
    			ToAtom(co, Operator.NotEq),
    			ToAtom(co2, Operator.NotEq),
    			quant,
    			r);
    	}

    	/// <summary>
    	/// Declared to return the base SqlTableReference, so callers can keep treating a pivoted
    	/// source as an ordinary table reference while the instance wraps the original reference
    	/// with its clause.
    	/// </summary>
    	protected virtual SqlTableReference CreatePivotedTable(
    			SqlTableReference tableReference, SqlPivotUnpivotClause pivot)
    	{
    		return new SqlPivotUnpivotTableReference(
    				tableReference, pivot);
    	}

        protected virtual SqlAggregateExpressionAs CreateAggregateExpressionAs(
            Choice<SqlFunctionExpr, SqlGeneralSetFunction> expr,
            SqlAsClause asClause)
        {
            return new SqlAggregateExpressionAs(expr, asClause);
        }

        /// <summary>
        /// Chooses the Choice side by runtime type: a SqlFunctionExpr becomes the first
        /// alternative; any other expression is cast with as to SqlGeneralSetFunction, which gives
        /// null when it is neither type.
        /// </summary>
        protected virtual Choice<SqlFunctionExpr, SqlGeneralSetFunction> FunctionExprOrGeneralSet(
            SqlExpr expr)
        {
            return expr is SqlFunctionExpr ? expr as SqlFunctionExpr : expr as SqlGeneralSetFunction;
        }

        /// <summary>
        /// Overload for a PIVOT that has no derived column list; it forwards to the full overload
        /// with null for that list.
        /// </summary>
        protected SqlPivotOperation CreatePivotOperation(
            Token pivotUnpivot,
            Token lpar,
            IList<SqlAggregateExpressionAs> aggregateFunction,
            IList<Token> commas,
            SqlPivotForClause forClause,
            SqlWithAggregateFunctionList withAggregateFunctionList,
            Token rpar,
            SqlAsClause asClause)
        {
            return this.CreatePivotOperation(pivotUnpivot, lpar, aggregateFunction,
                commas, forClause, withAggregateFunctionList, rpar, asClause, null);
        }

        protected virtual SqlPivotOperation CreatePivotOperation(
            Token pivotUnpivot,
            Token lpar,
            IList<SqlAggregateExpressionAs> aggregateFunction,
            IList<Token> commas,
            SqlPivotForClause forClause,
            SqlWithAggregateFunctionList withAggregateFunctionList,
            Token rpar,
            SqlAsClause asClause,
            SqlColumnNameList derivedColumnList)
        {
            // ToCommaSeq combines the aggregate functions with the commas read between them, for
            // example three functions and two commas, into one comma-separated sequence.
            return new SqlPivotOperation(
                ToPivotUnpivotKeyword(pivotUnpivot),
                ToAtom(lpar, Punctuator.Lpar),
                ToCommaSeq(aggregateFunction, commas),
                forClause,
                withAggregateFunctionList,
                ToAtom(rpar, Punctuator.Rpar),
                asClause,
                derivedColumnList);
        }

        /// <summary>
        /// Overload for an UNPIVOT that has no derived column list; it forwards null to the full
        /// overload.
        /// </summary>
        protected SqlUnpivotOperation CreateUnpivotOperation(
            Token pivotUnpivot,
            SqlIncludeExcludeNulls includeExcludeNulls,
            Token lpar,
            Choice<SqlName, SqlColumnNameList> nameList,
            SqlPivotForClause forClause,
            Token rpar,
            SqlAsClause asClause)
        {
            return this.CreateUnpivotOperation(pivotUnpivot, includeExcludeNulls,
                lpar, nameList, forClause, rpar, asClause, null);
        }

        protected virtual SqlUnpivotOperation CreateUnpivotOperation(
            Token pivotUnpivot,
            SqlIncludeExcludeNulls includeExcludeNulls,
            Token lpar,
            Choice<SqlName, SqlColumnNameList> nameList,
            SqlPivotForClause forClause,
            Token rpar,
            SqlAsClause asClause,
            SqlColumnNameList derivedColumnList)
        {
            // Same shape as the pivot node, with the INCLUDE/EXCLUDE NULLS part in place of the
            // aggregate list and a name or name list in place of the aggregates.
            return new SqlUnpivotOperation(
                ToPivotUnpivotKeyword(pivotUnpivot),
                includeExcludeNulls,
                ToAtom(lpar, Punctuator.Lpar),
                nameList,
                forClause,
                ToAtom(rpar, Punctuator.Rpar),
                asClause, 
                derivedColumnList);
        }

        protected virtual SqlPivotForClause CreatePivotForClause(
            Token forToken,
            ISqlPivotColumn columnList,
            SqlPivotInClause pivotInClause)
        {
            return new SqlPivotForClause(
                ToAtom(forToken, Keyword.For),
                columnList,
                pivotInClause);
        }

        /// <summary>
        /// HasValue1 decides the node type: a single name becomes SqlPivotSingleColumn, and
        /// otherwise the column name list becomes SqlPivotNameColumnList.
        /// </summary>
        protected virtual ISqlPivotColumn CreatePivotNameColumnList(
            Choice<SqlName, SqlColumnNameList> columns)
        {
            return columns.HasValue1 ? new SqlPivotSingleColumn(columns.Value1) : new SqlPivotNameColumnList(columns.Value2);
        }

        protected virtual SqlPivotInClause CreatePivotInClause(
            Token inn,
            Token lp,
            Choice<SqlPivotInItemSequence, SqlQuery> iss,
            Token rp)
        {
            return new SqlPivotInClause(
                ToAtom(inn, Keyword.In),
                ToAtom(lp, Punctuator.Lpar),
                iss,
                ToAtom(rp, Punctuator.Rpar));
        }

        protected virtual SqlPivotInItemSequence CreatePivotInItemSequence(
            IList<ISqlPivotInItem> items,
            IList<Token> commas)
        {
            // Items and their separating commas are merged into one comma sequence, as in
            // CreatePivotOperation.
            return new SqlPivotInItemSequence(ToCommaSeq(items, commas));
        }

        protected virtual SqlPivotInItem CreatePivotInItem(
            SqlExpr expr,
            SqlAsClause ac)
        {
            return new SqlPivotInItem(expr, ac);
        }

        protected virtual SqlWithAggregateFunctionList CreateWithAggregateFunctionList(
            Token wth,
            IList<SqlAliasedAggregateFunction> aggFList,
            IList<Token> commas)
        {
            return new SqlWithAggregateFunctionList(
                ToAtom(wth, Keyword.With),
                ToCommaSeq(aggFList, commas));
        }

        protected virtual SqlAliasedAggregateFunction CreateAliasedAggregateFunction(
            SqlName aggf, Token lpar, Token astk, SqlNameList cns, Token rpar, SqlAsClause asCl)
        {
            // Starts from the default Choice; the branch below always overwrites it.
            Choice<SqlOperator, SqlNameList> starOrColList = default(Choice<SqlOperator, SqlNameList>);
            // With no column name list, the star token is what was read, so it becomes a Multiply
            // operator atom; when a list is present it is used and astk is ignored.
            if (cns == null)
            {
                starOrColList = this.ToAtom(astk, Operator.Multiply);
            }
            else
            {
                starOrColList = cns;
            }

            return new SqlAliasedAggregateFunction(
                aggf,
                this.ToAtom(lpar, Punctuator.Lpar),
                starOrColList,
                this.ToAtom(rpar, Punctuator.Rpar),
                asCl);
        }

    	/// <summary>
    	/// Returns null for an absent token, so an optional ENABLED or DISABLED yields no node.
    	/// </summary>
    	protected virtual SqlEnabledDisabledKeyword ToEnabledDisabledKeyword(Token tk)
    	{
    		if (tk == null) {
    			return null;
    		}
    		
    		// Here the enum name is a string literal, not taken from typeof as in
    		// CreateRelyOrNorelyKeyword.
    		string enumName = "EnabledDisabled";
    		
    		return new SqlEnabledDisabledKeyword(tk.val,
    			mapper.GetKeyword<EnabledDisabled>(tk,enumName),
    			ref CreateAtomMetadata(tk));
    	}
    	
    	/// <summary>
    	/// Has no null check, so tk must be present; its val is read directly.
    	/// </summary>
    	protected virtual SqlAndOrKeyword CreateAndOrKeyword(Token tk)
    	{
    		string enumName = "SqlAndOrKeywords";
    		
    		return new SqlAndOrKeyword(tk.val,
    			mapper.GetKeyword<SqlAndOrKeywords>(tk,enumName),
    			ref CreateAtomMetadata(tk));
    	}
    	
    	
    	/// <summary>
    	/// Like CreateAndOrKeyword, this assumes a token is present.
    	/// </summary>
    	protected virtual SqlBeginStartKeyword CreateBeginStartKeyword(Token tk)
    	{
            string enumName = "BeginStartKeywords";

            return new SqlBeginStartKeyword(tk.val,
    			mapper.GetKeyword<BeginStartKeywords>(tk,enumName),
    			ref CreateAtomMetadata(tk));
    	}


    	protected SqlColumnNameDataType CreateColumnNameDataType(SqlName columnName, SqlDataType columnType)
    	{
    		return new SqlColumnNameDataType(
    			columnName, columnType);
    	}

        /// <summary>
        /// Parses: expr "AS" 'literal'
        /// </summary>
		protected virtual SqlExprAsLiteral CreateExprAsLiteral(SqlExpr expr, SqlAsLiteral al){
			return new SqlExprAsLiteral(expr, al);
		}

		/// <summary>
		/// The AS token is tagged Keyword.Aas, and the literal token is turned into an expression
		/// by CreateLiteral.
		/// </summary>
		protected virtual SqlAsLiteral CreateAsLiteral(Token tkas, Token literal){
			return new SqlAsLiteral(
				ToAtom(tkas, Keyword.Aas),
				this.CreateLiteral(literal));
		}
		
		/// <summary>
		/// Has no null check, so the keyword token is dereferenced directly.
		/// </summary>
		protected SqlTrueFalseKeyword CreateTrueFalseKeyword(Token keyword)
		{
			string enumName = "TrueFalse";
			
			return new SqlTrueFalseKeyword(keyword.val,
    			mapper.GetKeyword<TrueFalse>(keyword,enumName),
    			ref CreateAtomMetadata(keyword));
		}
		
		protected SqlIsTrueFalsePredicate CreateTrueFalsePredicate(SqlExpr predicand, Token iskeyword, Token notKeyword, SqlTrueFalseKeyword trueFalseKeyword)
		{
			// IS and NOT both become keyword atoms, while the TRUE or FALSE value arrives already
			// built by CreateTrueFalseKeyword.
			return new SqlIsTrueFalsePredicate(predicand, ToAtom(iskeyword, Keyword.Is), this.ToAtom(notKeyword, Keyword.Not), trueFalseKeyword); 
		}
		
		SqlNestedQuery CreateNestedCte(SqlWithCte cte, Token lpar, Token rpar)
		{
			// Only a WITH query sits between the parentheses, so the ORDER BY, OFFSET and FETCH
			// FIRST parts of the nested query are all empty.
			return new SqlNestedQuery(ToAtom(lpar, Punctuator.Lpar), cte, Option<SqlOrderBy>.Empty, Option<SqlResultOffsetClause>.Empty, Option<SqlFetchFirstClause>.Empty, ToAtom(rpar, Punctuator.Rpar));
		}
		
		protected SqlAsExpressionColumnOption CreateAsExpressionColumnOption(Token aastk, SqlExpr expr)
		{
			return new SqlAsExpressionColumnOption(ToAtom(aastk, Keyword.Aas), expr);
		}
		
		
		protected virtual SqlExplicitLiteralCast CreateExplicitLiteralCast(SqlExpr expression, Token doubleColon, Token tkIdent)
		{
			// The "::" token is tagged DoubleColon, but the target type token uses the
			// one-argument ToAtom with no expected kind.
			return new SqlExplicitLiteralCast(expression, ToAtom(doubleColon, Operator.DoubleColon), ToAtom(tkIdent));
		}
		
		protected virtual SqlCreateRole CreateRole(
			Token create, Token role, SqlName roleName, 
			IList<ISqlCreateRoleOption> options)
		{
			// The option list collected by the grammar is turned into the node's sequence by
			// ToSeq.
			return new SqlCreateRole(
				ToAtom(create, Keyword.Create),
				ToAtom(role, Keyword.Role),
				roleName,
				options.ToSeq());
		}

		protected virtual SqlAlterRole CreateAlterRole(
			Token alter, Token role, ISqlName roleName, ISqlAlterRoleBody body)
		{
			return new SqlAlterRole(
				ToAtom(alter, Keyword.Alter),
				ToAtom(role, Keyword.Role),
				roleName,
				body);
		}
		
		protected SqlIntervalQualifier CreateIntervalQualifier(SqlSingleDateTimeField start, Token to, SqlSingleDateTimeField end)
		{
			// The end field is wrapped in Option.New, while the start field is stored directly.
			return new SqlIntervalQualifier(
				start,
				ToAtom(to, Keyword.To),
				Option.New(end));
		}
		
		protected SqlDateTimeKeyword CreateDateTimeKeyword(Token keyword)
		{
			string enumName = "DatetimeKeyword";
			
			return new SqlDateTimeKeyword(keyword.val,
    			mapper.GetKeyword<DatetimeKeyword>(keyword,enumName),
    			ref CreateAtomMetadata(keyword));
		}
		
		protected SqlSingleDateTimeField CreateSingleDateTimeField(SqlDateTimeKeyword keyword, SqlDataTypeSize precision)
		{
			// The keyword and the precision are each wrapped in Option.New.
			return new SqlSingleDateTimeField(
				Option.New(keyword),
				Option.New(precision));
		}
		
		protected SqlDatetimeFieldKeyword CreateDateTimeFieldKeyword(SqlDateTimeKeyword keyword)
		{
			return new SqlDatetimeFieldKeyword(keyword);
		}
		
		protected SqlAsIsKeyword ToAsOrIsKeyword(Token AsOrIs)
		{
			// Returns null when no AS or IS token was read, so callers such as CreateAsIsComment
			// get no keyword node.
			if (AsOrIs != null) {
				// The enum name comes from the node type SqlAsIsKeyword, while the mapped enum is
				// AsIsKeywords.
				string enumName = typeof(SqlAsIsKeyword).Name;
				return new SqlAsIsKeyword(AsOrIs.val,
	    			mapper.GetKeyword<AsIsKeywords>(AsOrIs,enumName),
	    			ref CreateAtomMetadata(AsOrIs));
			};
			return null;
		}

		protected SqlCommentOn CreateCommentOnStatement(Token cm, Token on, ISqlCommentType commentedObjectType, SqlAsIsComment asIsComment)
		{
			// The commented object's type is wrapped in Option.New, while the AS or IS comment
			// part is passed as given.
			return new SqlCommentOn(ToAtom(cm, Keyword.Comment), 
			                        ToAtom(on, Keyword.On),
			                        Option.New(commentedObjectType),
			                        asIsComment);
		}

		protected SqlAsIsComment CreateAsIsComment(Token asOrIs, SqlLiteralExpr le)
		{
			// The keyword goes through ToAsOrIsKeyword, so an absent token becomes null before the
			// comment node is built.
			return new SqlAsIsComment(ToAsOrIsKeyword(asOrIs), le);
		}
		
		protected virtual SqlCommentOnMaterializedView CreateCommentOnMaterialized(Token materialized, Token view, SqlName objectName)
		{
			return new SqlCommentOnMaterializedView(ToAtom(materialized, Keyword.Materialized),
			                                        ToAtom(view, Keyword.View),
			                                        objectName);
		}
		
		protected virtual SqlCommentOnRoutineArgType CreateCommentOnObjectArgType(Token tkkeyword, SqlName objectName, SqlParameterList parameterList)
		{
			// The routine keyword token is mapped by ToRoutineKeyword and kept with the routine
			// name and its parameter list.
			return new SqlCommentOnRoutineArgType(ToRoutineKeyword(tkkeyword), objectName, parameterList);
		}

		protected virtual SqlObjectName CreateCommentOnObjectName(Token tk, SqlName objectName)
		{
			// The object kind keyword is mapped by ToObjectNameKeyword and paired with the
			// object's name.
			return new SqlObjectName(ToObjectNameKeyword(tk), objectName);
		}
		
		protected virtual SqlIntervalExpr CreateIntervalExpr(Token interval, Token lpar, SqlExpr expr, Token rpar, SqlIntervalQualifier iq)
		{
			// Builds INTERVAL ( expr ) with its qualifier; the parentheses are kept as punctuator
			// atoms around the expression.
			return new SqlIntervalExpr(ToAtom(interval, Keyword.Interval), ToAtom(lpar, Punctuator.Lpar), expr, ToAtom(rpar, Punctuator.Rpar), iq);
		}
		
		/// <summary>
		/// Builds the nesting table for IF statements: parentheses, braces and brackets as token
		/// pairs, plus IF paired through AddSequence with END followed by IF.
		/// </summary>
		static NestingPairs CreateIfStatNesting()
		{
			NestingPairs.Builder b = new NestingPairs.Builder();
			b.Add(Tokens._LPAR,Tokens._RPAR);
            b.Add(Tokens._LBRACE, Tokens._RBRACE);
            b.Add(Tokens._LBRACK, Tokens._RBRACK);
			b.AddSequence(Tokens._IF_, Tokens._END_, Tokens._IF_);
			// The explicit cast converts the finished builder into the NestingPairs value.
			return (NestingPairs)b;
		}
		
		/// <summary>
		/// Builds the same bracket and IF pairs as CreateIfStatNesting, then adds LOOP with END
		/// LOOP and WHILE with END WHILE.
		/// </summary>
		static NestingPairs CreateWhileStatNesting()
		{
			NestingPairs.Builder b = new NestingPairs.Builder();
			b.Add(Tokens._LPAR,Tokens._RPAR);
            b.Add(Tokens._LBRACE, Tokens._RBRACE);
            b.Add(Tokens._LBRACK, Tokens._RBRACK);
			b.AddSequence(Tokens._IF_, Tokens._END_, Tokens._IF_);
			b.AddSequence(Tokens._LOOP, Tokens._END_, Tokens._LOOP);
			b.AddSequence(Tokens._WHILE, Tokens._END_, Tokens._WHILE);
			return (NestingPairs)b;
		}
    }
}
