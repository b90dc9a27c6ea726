/*
 * Factory methods that turn scanned tokens and already-built subtrees into AST nodes for window
 * functions and their frames, default options, row value constructors, column and type
 * definitions, comparison operators and PREPARE statements. Child nodes are built first and passed
 * upward: unit, bound and extent creators feed CreateWindowFrameClause, which feeds
 * CreateWindowSpecification, then CreateWindowNameOrSpec and finally CreateWindowFunction. Keyword
 * helpers read the token kind, or look the token up through the shared mapper under the enum
 * type's name, and fill a fresh default AtomMetadata local by reference through
 * CreateAtomMetadata. Most creators are virtual, so a derived parser can replace how individual
 * nodes are built.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser.KeywordMapping;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
    {
        #region ====== PARSER CREATORS ======

        /// <summary>
        /// Wraps the function only when both the OVER token and a window name or specification are
        /// present; if either is null, the inner function expression is returned unchanged, so
        /// callers get a plain expression for calls without a window.
        /// </summary>
        protected virtual SqlExpr CreateWindowFunction(SqlExpr wft, Token ov, SqlWindowNameOrSpecification wnos) {
            return ov != null && wnos != null
                ? new SqlWindowFunctionExpr(wft, ToAtom(ov, Keyword.Over), wnos)
                : wft;
        }

        /// <summary>
        /// Exactly one of the window name and the inline specification must be supplied; both null
        /// or both set throws InvalidOperationException.
        /// </summary>
        protected virtual SqlWindowNameOrSpecification CreateWindowNameOrSpec(SqlName id, SqlWindowSpecification expr) {
            if (id == null && expr == null)
                throw new InvalidOperationException("Nor 'id' or 'expr' can be null");
            if (id != null && expr != null)
                throw new InvalidOperationException("Either 'id' or 'expr' must be used but not both");

            // The explicit casts select which branch of the two-way Choice is stored, the name
            // when id is set and the specification otherwise.
            return new SqlWindowNameOrSpecification(id != null
                ? (Choice<SqlName, SqlWindowSpecification>) id
                : (Choice<SqlName, SqlWindowSpecification>) expr);
        }

        protected virtual SqlWindowSpecification CreateWindowSpecification(
            Token lpar, 
            SqlName id, 
            ISqlWindowPartitioning wpc, 
            ISqlWindowOrdering ob, 
            SqlWindowFrameClause wfc, 
            Token rpar) {

            // The parentheses are required atoms, while the existing window name, partitioning,
            // ordering and frame clause are each stored as optional parts.
            return new SqlWindowSpecification(ToAtom(lpar, Punctuator.Lpar), (Option<SqlName>) id, Option.New<ISqlWindowPartitioning>(wpc), Option.New<ISqlWindowOrdering>(ob), (Option<SqlWindowFrameClause>) wfc, ToAtom(rpar, Punctuator.Rpar));
        }

        protected virtual SqlWindowPartitionClause CreateWindowPartitionClause(
            Token partition, 
            Token by, 
            Token lpar, 
            IList<SqlExpr> partitionReference, 
            IList<Token> commas, 
            Token rpar) {

            // PARTITION and BY are required atoms; the surrounding parentheses are stored as
            // optional punctuators, and the partition references are paired with their separating
            // commas by ToCommaSeq.
            return new SqlWindowPartitionClause(ToAtom(partition, Keyword.Partition), ToAtom(by, Keyword.By), (Option<SqlPunctuator>) ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(partitionReference, commas), (Option<SqlPunctuator>) ToAtom(rpar, Punctuator.Rpar));
        }

        /// <summary>
        /// Maps one of five datetime keyword token kinds to its enum value, keeping the token text;
        /// tk is dereferenced at once, so it must not be null.
        /// </summary>
        protected SqlDateTimeValueFunctionKeyword ToDateTimeValueFunction(Token tk)
        {
            // Starts as a default value and is filled in place by CreateAtomMetadata, whose
            // by-reference result goes into the constructor.
            Zenletia.Common.AST.AtomMetadata m = default;

            switch (tk.kind)
            {
                case Tokens.CURRENT_DATE:
                    return new SqlDateTimeValueFunctionKeyword(tk.val, DateTimeValueFunctionKeyword.Current_Date, ref CreateAtomMetadata(tk, ref m, false));
                case Tokens.CURRENT_TIME:
                    return new SqlDateTimeValueFunctionKeyword(tk.val, DateTimeValueFunctionKeyword.Current_Time, ref CreateAtomMetadata(tk, ref m, false));
                case Tokens.CURRENT_TIMESTAMP:
                    return new SqlDateTimeValueFunctionKeyword(tk.val, DateTimeValueFunctionKeyword.Current_Timestamp, ref CreateAtomMetadata(tk, ref m, false));
                case Tokens.LOCALTIME:
                    return new SqlDateTimeValueFunctionKeyword(tk.val, DateTimeValueFunctionKeyword.Localtime, ref CreateAtomMetadata(tk, ref m, false));
                case Tokens.LOCALTIMESTAMP:
                    return new SqlDateTimeValueFunctionKeyword(tk.val, DateTimeValueFunctionKeyword.Localtimestamp, ref CreateAtomMetadata(tk, ref m, false));
                // Any other token kind reaching this method throws instead of producing a keyword
                // node.
                default: throw new InvalidOperationException("Unknown Date Time Value Function: " + tk.val);
            }
        }

        /// <summary>
        /// Returns null for a null token; otherwise the keyword value comes from the mapper, looked
        /// up with the DeletePreserve enum's type name as the tag.
        /// </summary>
        protected virtual SqlDeletePreserveKeyword ToDeletePreserveKeyword(Token token)
        {
            Zenletia.Common.AST.AtomMetadata m = default;

            if (token != null)
            {
                var tagName = typeof(DeletePreserve).Name;
                return new SqlDeletePreserveKeyword(token.val, mapper.GetKeyword<DeletePreserve>(token, tagName), ref CreateAtomMetadata(token, ref m, false));
            }
            return null;
        }

        /// <summary>
        /// Same null-tolerant mapper lookup as the delete-preserve helper, keyed on the
        /// AdvancedFunctionKeyword type name.
        /// </summary>
        SqlDefaultOptionAdvancedFunctionKeyword ToDefaultOptionAdvancedFunction(Token tk)
        {
            Zenletia.Common.AST.AtomMetadata m = default;
            if (tk == null) return null;

            var tagName = typeof(AdvancedFunctionKeyword).Name;
            return new SqlDefaultOptionAdvancedFunctionKeyword(tk.val, mapper.GetKeyword<AdvancedFunctionKeyword>(tk, tagName), ref CreateAtomMetadata(tk, ref m, false));
        }


		protected virtual SqlDefaultAdvancedFunction CreateDefaultAdvancedFunction(SqlAdvancedFunctionDefaultOption advancedFunctionValue) {
		    return new SqlDefaultAdvancedFunction(advancedFunctionValue); 
		}

		protected virtual SqlAdvancedFunctionValueOption CreateAdvancedFunctionValueOption(Token advancedFunctionOption) {
		    // A null token gives a null inner keyword here, because
		    // ToDefaultOptionAdvancedFunction returns null for a null token.
		    return new SqlAdvancedFunctionValueOption(ToDefaultOptionAdvancedFunction(advancedFunctionOption)); 
		}

		protected virtual SqlDefaultOptionDateTimeValueFunction CreateDefaultOptionDateTimeValueFunction(SqlDateTimeValueFunction dtvf) {
		    return new SqlDefaultOptionDateTimeValueFunction(dtvf); 
		}

		protected virtual SqlRowValueConstructorPredicand CreateRowValueConstructorPredicandValueExpression(SqlExpr cve) {
		    return new SqlRowValueConstructorPredicandValueExpression(cve); 
		}

		protected virtual SqlRowValueConstructorPredicandBooleanPredicand CreateRowValueConstructorPredicandBooleanPredicand(SqlExpr bp) {
		    return new SqlRowValueConstructorPredicandBooleanPredicand(bp); 
		}

		protected virtual SqlRowValueConstructorPredicandExplicitRowValueConstructor CreateRowValueConstructorPredicandExplicitRowValueConstructor(SqlExplicitRowValueConstructor ervc) {
		    return new SqlRowValueConstructorPredicandExplicitRowValueConstructor(ervc); 
		}

		protected virtual SqlExplicitRowValueConstructorList CreateExplicitRowValueConstructorList(Token lpar, IList<SqlRowValueConstructorElement> elements, IList<Token> commas, Token rpar) {
		    return new SqlExplicitRowValueConstructorList(ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(elements, commas), ToAtom(rpar, Punctuator.Rpar)); 
		}

		protected virtual SqlRowValueConstructorElement CreateRowValueConstructorElement(SqlExpr valueExpr) {
		    return new SqlRowValueConstructorElement(valueExpr); 
		}

		protected virtual SqlDefaultOptionExpression CreateDefaultOptionExpression(SqlExpr lit) {
		    return new SqlDefaultOptionExpression(lit); 
		}

		protected virtual SqlDateTimeValueFunction CreateDateTimeValueFunction(SqlDateTimeDefaultOption dateTimeDefaultValue, SqlDataTypeSize precision) {
		    // The precision is optional, so a datetime function without a size still yields a
		    // node.
		    return new SqlDateTimeValueFunction(dateTimeDefaultValue, (Option<SqlDataTypeSize>) precision); 
		}

		protected virtual SqlDateTimeValueOption CreateDateTimeValueOption(Token dateTimeKeyword) {
		    // Only CURRENT_DATE, CURRENT_TIME, CURRENT_TIMESTAMP, LOCALTIME and LOCALTIMESTAMP
		    // tokens are accepted; any other token makes ToDateTimeValueFunction throw.
		    return new SqlDateTimeValueOption(ToDateTimeValueFunction(dateTimeKeyword)); 
		}

		protected virtual SqlColumnDefinition CreateColumnDefinition(SqlName id, SqlDataType tp, IList<ISqlColumnDefinitionOption> co) {
		    // The data type is optional; the option list is converted to a sequence in the order
		    // given.
		    return new SqlColumnDefinition(id, (Option<SqlDataType>) tp, co.ToSeq()); 
		}

		protected virtual SqlIdentityColumnOption CreateIdentityColumnOption(Token tkident, SqlParenthesizedExpr expr) {
		    return new SqlIdentityColumnOption(ToAtom(tkident, Keyword.Identity), (Option<SqlParenthesizedExpr>) expr); 
		}

		protected virtual SqlOrder CreateIdentityOrderKeyword(Token orderToken) {
		    // Builds an order node whose first part is left empty and whose only token is the
		    // ORDER keyword.
		    return new SqlOrder(Option.Empty, ToAtom(orderToken, Keyword.Order)); 
		}

		protected virtual SqlConstraintNameDefinition CreateConstraintNameDefinition(Token con, SqlName ident) {
		    return new SqlConstraintNameDefinition(ToAtom(con, Keyword.Constraint), ident); 
		}

		protected virtual SqlSignedNumericLiteral CreateSignedNumericLiteral(SqlSign s, Token r) {
		    // The sign is optional, so an unsigned number and a signed one give the same node
		    // type.
		    return new SqlSignedNumericLiteral((Option<SqlSign>) s, CreateLiteral(r)); 
		}

		protected virtual SqlPlusOperator CreatePlusOperator(Token p) {
		    return new SqlPlusOperator(ToAtom(p, Operator.Plus)); 
		}

		protected virtual SqlMinusOperator CreateMinusOperator(Token p) {
		    return new SqlMinusOperator(ToAtom(p, Operator.Minus)); 
		}

		protected virtual SqlDoublePrecisionType CreateDoublePrecisionType(Token db, Token ps) {
		    return new SqlDoublePrecisionType(ToAtom(db, Keyword.Double), ToAtom(ps, Keyword.Precision)); 
		}

		protected virtual SqlDateTimeType CreateDateTimeType(SqlDateTime dt) {
		    return new SqlDateTimeType(dt); 
		}

		protected virtual SqlIntervalFractionalPrecision CreateIntervalFractionalPrecision(Token c, Token d) {
		    // Stores the separating comma followed by the numeric literal built from the second
		    // token.
		    return new SqlIntervalFractionalPrecision(ToAtom(c, Punctuator.Comma), CreateLiteral(d)); 
		}

		protected virtual SqlIntervalType CreateIntervalType(Token interval, SqlIntervalQualifier iq) {
		    return new SqlIntervalType(ToAtom(interval, Keyword.Interval), (Option<SqlIntervalQualifier>) iq); 
		}
		
		/// <summary>
		/// Returns the node itself and relies on the implicit conversion from T to Option&lt;T&gt;
		/// to wrap it.
		/// </summary>
		protected Option<T> ResolveOptional<T>(T node) where T : class, IAst
		{
			return node;
		}        
		
		public virtual SqlRowsUnit CreateRowsUnit(Token rowsToken) {
			return new SqlRowsUnit(ToAtom(rowsToken, Keyword.Rows));
		}

		public virtual SqlGroupsUnit CreateGroupsUnit(Token groupsToken) {		    
			return new SqlGroupsUnit(ToAtom(groupsToken, Keyword.Groups));
		}
		
		public virtual SqlRangeUnit CreateRangeUnit(Token r) {
			return new SqlRangeUnit(ToAtom(r, Keyword.Range));
		}

		protected virtual SqlWindowFrameClause CreateWindowFrameClause(SqlWindowFrameUnits windowFrameUnits, SqlWindowFrameExtent windowFrameExtent, SqlWindowFrameExclusion windowFrameExclusion) {
			return new SqlWindowFrameClause(windowFrameUnits,windowFrameExtent,(Option<SqlWindowFrameExclusion>) windowFrameExclusion); 
		}

		protected virtual SqlWindowFrameExtent CreateWindowFrameExtent(SqlWindowFrameStart wfs, SqlWindowFrameBetween wfb) {
			// When a single start bound is given it wins; otherwise the BETWEEN form is stored, so
			// a caller that passes both gets only the start bound.
			return new SqlWindowFrameExtent(wfs != null ? (Choice<SqlWindowFrameStart, SqlWindowFrameBetween>) wfs : wfb); 
		}

		protected virtual SqlUnboundedPreceding CreateUnboundedPreceding(Token tkun, Token tkpre) {
			return new SqlUnboundedPreceding(ToAtom(tkun, Keyword.Unbounded), ToAtom(tkpre, Keyword.Preceding)); 
		}

		protected virtual SqlUnboundedFollowing CreateUnboundedFollowing(Token tkun, Token tkfoll) {
			return new SqlUnboundedFollowing(ToAtom(tkun, Keyword.Unbounded), ToAtom(tkfoll, Keyword.Following)); 
		}

		protected virtual SqlWindowFrameFollowing CreateWindowFrameFollowing(SqlExpr v, Token tkff) {
			return new SqlWindowFrameFollowing(v, ToAtom(tkff, Keyword.Following)); 
		}

		protected virtual SqlWindowFramePreceding CreateWindowFramePreceding(SqlExpr v, Token tkpre) {
			return new SqlWindowFramePreceding(v, ToAtom(tkpre, Keyword.Preceding)); 
		}

		/// <summary>
		/// Both bounds are kept in source order between the BETWEEN and AND atoms.
		/// </summary>
		protected virtual SqlWindowFrameBetween CreateWindowFrameBetween(Token between, SqlWindowFrameBound value1, Token @and, SqlWindowFrameBound value2) {
			return new SqlWindowFrameBetween(ToAtom(between, Keyword.Between), value1, ToAtom(@and, Keyword.And), value2); 
		}

		public SqlColumnNameList CreateColumnNameList(Token lp, IList<SqlName> cid, IList<Token> comma, Token rp) {
		    return new SqlColumnNameList(ToAtom(lp, Punctuator.Lpar), ToCommaSeq(cid, comma), ToAtom(rp, Punctuator.Rpar)); 
		}
		
		/// <summary>
		/// No parentheses are stored here, unlike CreateColumnNameList just above.
		/// </summary>
		protected virtual SqlNameList CreateNameList(IList<SqlName> ids, IList<Token> commas)
		{
			return new SqlNameList(ToCommaSeq(ids, commas));
		}

		/// <summary>
		/// Returns the literal only when its text both starts and ends with a single quote, and
		/// null otherwise; for example 'abc' is kept and abc gives null.
		/// </summary>
		SqlLiteral GetValidStringCon(Token tk) {
			var literal = CreateLiteral(tk);

			if (!(literal.Text.StartsWith("'") && literal.Text.EndsWith("'"))) return null;
			else return literal;
		}

		/// <summary>
		/// A null token yields null; CHAR and CHARACTER keep their own enum values, and any other
		/// kind throws.
		/// </summary>
		protected virtual SqlCharCharacterKeyword ToCharCharacterKeyword(Token tk)
		{
			Zenletia.Common.AST.AtomMetadata m = default;

			if (tk == null) return null;
			switch (tk.kind)
			{
				case Tokens.CHAR:
					return new SqlCharCharacterKeyword(tk.val, CharCharacterKeyword.Char, ref CreateAtomMetadata(tk, ref m, false));
				case Tokens.CHARACTER:
					return new SqlCharCharacterKeyword(tk.val, CharCharacterKeyword.Character, ref CreateAtomMetadata(tk, ref m, false));
				default: throw new InvalidOperationException("Unknown type national character string: " + tk.val);
			}
		}

        /// <summary>
        /// Maps aggregate and set function token kinds, from AVG to INTERSECTION, onto
        /// ComputationalOperationKeyword values; unknown kinds throw, and tk must not be null.
        /// </summary>
        SqlComputationalOperationKeyword ToComputationLOperationKeyword(Token tk)
        {
            Zenletia.Common.AST.AtomMetadata m = default;
            switch (tk.kind)
            {
                case Tokens.AVG:
                    return new SqlComputationalOperationKeyword(tk.val, ComputationalOperationKeyword.Avg, ref CreateAtomMetadata(tk, ref m, false));
                case Tokens.MAX:
                    return new SqlComputationalOperationKeyword(tk.val, ComputationalOperationKeyword.Max, ref CreateAtomMetadata(tk, ref m, false));
                case Tokens.MIN:
                    return new SqlComputationalOperationKeyword(tk.val, ComputationalOperationKeyword.Min, ref CreateAtomMetadata(tk, ref m, false));
                case Tokens.SUM:
                    return new SqlComputationalOperationKeyword(tk.val, ComputationalOperationKeyword.Sum, ref CreateAtomMetadata(tk, ref m, false));
                case Tokens.EVERY:
                    return new SqlComputationalOperationKeyword(tk.val, ComputationalOperationKeyword.Every, ref CreateAtomMetadata(tk, ref m, false));
                case Tokens.ANY_:
                    return new SqlComputationalOperationKeyword(tk.val, ComputationalOperationKeyword.Any, ref CreateAtomMetadata(tk, ref m, false));
                case Tokens.SOME:
                    return new SqlComputationalOperationKeyword(tk.val, ComputationalOperationKeyword.Some, ref CreateAtomMetadata(tk, ref m, false));
                case Tokens.COUNT:
                    return new SqlComputationalOperationKeyword(tk.val, ComputationalOperationKeyword.Count, ref CreateAtomMetadata(tk, ref m, false));
                case Tokens.STDDEV_POP:
                    return new SqlComputationalOperationKeyword(tk.val, ComputationalOperationKeyword.Stddev_Pop, ref CreateAtomMetadata(tk, ref m, false));
                case Tokens.STDDEV_SAMP:
                    return new SqlComputationalOperationKeyword(tk.val, ComputationalOperationKeyword.Stddev_Samp, ref CreateAtomMetadata(tk, ref m, false));
                case Tokens.VAR_SAMP:
                    return new SqlComputationalOperationKeyword(tk.val, ComputationalOperationKeyword.Var_Samp, ref CreateAtomMetadata(tk, ref m, false));
                case Tokens.VAR_POP:
                    return new SqlComputationalOperationKeyword(tk.val, ComputationalOperationKeyword.Var_Pop, ref CreateAtomMetadata(tk, ref m, false));
                case Tokens.COLLECT:
                    return new SqlComputationalOperationKeyword(tk.val, ComputationalOperationKeyword.Collect, ref CreateAtomMetadata(tk, ref m, false));
                case Tokens.FUSION:
                    return new SqlComputationalOperationKeyword(tk.val, ComputationalOperationKeyword.Fusion, ref CreateAtomMetadata(tk, ref m, false));
                case Tokens.INTERSECTION:
                    return new SqlComputationalOperationKeyword(tk.val, ComputationalOperationKeyword.Intersection, ref CreateAtomMetadata(tk, ref m, false));
                default:
                    throw new InvalidOperationException("Unknown type national character string: " + tk.val);
            }
        }

		/// <summary>
		/// The alias value comes from the mapper, keyed on the SqlTypeAlias type name; tk is not
		/// checked for null.
		/// </summary>
		protected virtual SqlTypeAliasKeywordBase ToSqlTypeAlias(Token tk) {
			Zenletia.Common.AST.AtomMetadata m = default;

			var tagName = typeof(SqlTypeAlias).Name;
			return new SqlTypeAliasKeyword(tk.val, mapper.GetKeyword<SqlTypeAlias>(tk, tagName), ref CreateAtomMetadata(tk, ref m, false));
		}

		/// <summary>
		/// Chooses the operator from which of the three tokens are present: with neither outer
		/// token, op2's kind picks one of seven comparisons; with both outer tokens, EQ gives Equal
		/// and any other kind gives Between; every remaining case gives Not.
		/// </summary>
		protected virtual SqlOperator EqlJoinExpression(Token op1, Token op2, Token op3) {
			Zenletia.Common.AST.AtomMetadata m = default;

			// Example: op1 and op3 null with op2 of kind LTEQ returns LtEquals; a kind outside
			// these seven leaves this block and reaches the Not result at the end.
			if (op1 == null && op3 == null) {
				if (op2.kind == Tokens.DIF) {
					return new SqlOperator(op2.val, Operator.Different, ref CreateAtomMetadata(op2, ref m, false));
				} else if (op2.kind == Tokens.GT) {
					return new SqlOperator(op2.val, Operator.GreaterThan, ref CreateAtomMetadata(op2, ref m, false));
				} else if (op2.kind == Tokens.NOTEQ) {
					return new SqlOperator(op2.val, Operator.NotEq, ref CreateAtomMetadata(op2, ref m, false));
				} else if (op2.kind == Tokens.EQ) {
					return new SqlOperator(op2.val, Operator.Equal, ref CreateAtomMetadata(op2, ref m, false));
				} else if (op2.kind == Tokens.GTEQ) {
					return new SqlOperator(op2.val, Operator.GtEquals, ref CreateAtomMetadata(op2, ref m, false));
				} else if (op2.kind == Tokens.LT) {
					return new SqlOperator(op2.val, Operator.LessThan, ref CreateAtomMetadata(op2, ref m, false));
				} else if (op2.kind == Tokens.LTEQ) {
					return new SqlOperator(op2.val, Operator.LtEquals, ref CreateAtomMetadata(op2, ref m, false));
				}
			} // if
			// Each later return fills its own fresh default metadata local rather than reusing m.
			Zenletia.Common.AST.AtomMetadata m2 = default;
Zenletia.Common.AST.AtomMetadata m3 = default;
			// Example: both outer tokens present and op2 of kind EQ gives Equal; a different op2
			// kind gives Between.
			if (op1 != null && op3 != null) {
				if (op2.kind == Tokens.EQ) {
					return new SqlOperator(op2.val, Operator.Equal, ref CreateAtomMetadata(op2, ref m2, false));
				} else {
					return new SqlOperator(op2.val, Operator.Between, ref CreateAtomMetadata(op2, ref m3, false));
				}
			} // if
			Zenletia.Common.AST.AtomMetadata m4 = default;

			// Reached when exactly one outer token is present, or when no outer token is present
			// and op2 matched none of the seven comparisons; op2 must not be null.
			return new SqlOperator(op2.val, Operator.Not, ref CreateAtomMetadata(op2, ref m4, false));
		}

		/// <summary>
		/// Returns false when either operand has additive or multiplicative precedence, or when its
		/// runtime type's simple name is exactly SqlPositive or SqlNegate; only when neither
		/// operand matches does it return true.
		/// </summary>
		protected virtual bool ValidateUnaryBinaryPrecedence(SqlExpr left, SqlExpr right) {
			// The left operand is checked first, so an additive left operand returns false
			// whatever the right one is; the name check matches exact type names only, so other
			// types with those precedences are caught only by the precedence checks.
			if (left.Precedence == Precedence.Additive || left.Precedence == Precedence.Multiplicative || left.GetType().Name.Equals("SqlPositive") || left.GetType().Name.Equals("SqlNegate")) {
				return false;
			} else if (right.Precedence == Precedence.Additive || right.Precedence == Precedence.Multiplicative || right.GetType().Name.Equals("SqlPositive") || right.GetType().Name.Equals("SqlNegate")) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// The FROM keyword and the statement variable are both optional, so PREPARE with only a
		/// statement name still builds.
		/// </summary>
		protected SqlPrepareStatement CreatePrepareStatement(Token prepare, SqlName statementName, Token tkFrom, SqlStatementVariable statementVariable) {
			return new SqlPrepareStatement(ToAtom(prepare, Keyword.Prepare), statementName, (Option<SqlKeyword>) ToAtom(tkFrom, Keyword.From), (Option<SqlStatementVariable>) statementVariable);
		}

		protected SqlStatementVariable CreateStatementVariable(SqlSimpleValueSpecification sve) {
			return new SqlStatementVariable(sve); 
		}		

		protected SqlRowValueSpecialCase CreateRowValueSpecialCase(SqlExpr nvep) {
		    return new SqlRowValueSpecialCase(nvep);
		}

		/// <summary>
		/// Wraps the special-case node made by CreateRowValueSpecialCase one level further, for use
		/// where a row value expression is expected.
		/// </summary>
		protected virtual SqlRowValueExpressionSpecialCase CreateRowValueExpressionSpecialCase(SqlRowValueSpecialCase rvsc) {
		    return new SqlRowValueExpressionSpecialCase(rvsc);
		}
	
        #endregion
    }
}
