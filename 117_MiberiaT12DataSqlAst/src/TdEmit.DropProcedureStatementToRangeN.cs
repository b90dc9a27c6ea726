/*
 * Builds syntax-tree nodes for a SQL dialect: a DROP PROCEDURE statement, grant operation lists,
 * comparison and concatenation operators, ON NULL and ON NO CONTENT options, case and
 * character-set phrases, procedure parameter attributes and RANGE_N. For each node, a public
 * method turns plain arguments into keyword, operator or punctuator tokens. The tokens come from
 * the shared SqlEmit.Instance for ANSI words and from this class's Instance for dialect words and
 * operators. The public method then passes them to an internal Create method that calls the node's
 * constructor, so callers that already hold tokens can skip token creation. One Comments value
 * goes to every token call a public method makes, null sequences become empty ones, and optional
 * parts are wrapped with Option.New.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
using KeywordType = Miberia.T12Data.Sql.Ast.Keyword;

namespace Miberia.T12Data.Sql.Ast
{

	public partial class TdEmit : Emit
	{

		/// <summary>
		/// Builds the DROP and PROCEDURE keywords from the ANSI set, both given the same comments.
		/// It then hands them to the Create step with the name in constructor order: drop,
		/// procedure, name.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdDropProcedureStatement DropProcedureStatement(
			SqlName procedureName,
			Comments comments = default
		)
		{
			return CreateDropProcedureStatement(
				SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments),
				SqlEmit.Instance.Keyword(AnsiKeyword.Procedure, comments),
				procedureName
			);
		}
		/// <summary>
		/// Takes ready-made tokens and builds no keywords of its own, so the caller decides which
		/// keyword objects and comments end up in the node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdDropProcedureStatement CreateDropProcedureStatement(
			SqlKeyword drop_,SqlKeyword procedure,SqlName procedureName
		)
		{
			return new TdDropProcedureStatement(
				drop_,procedure,procedureName
			);
		}

		/// <summary>
		/// No tokens are created here; the identifier is passed through unchanged to the node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdBashTemplatedName BashTemplatedName(
			SqlIdent name
		)
		{
			return CreateBashTemplatedName(
				name
			);
		}
		[ExcludeFromCodeCoverage]
		internal TdBashTemplatedName CreateBashTemplatedName(
			SqlIdent name
		)
		{
			return new TdBashTemplatedName(
				name
			);
		}

		/// <summary>
		/// Wraps a single ANSI ALL keyword carrying the given comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdAllOperations AllOperations(
			Comments comments = default
		)
		{
			return CreateAllOperations(
				SqlEmit.Instance.Keyword(AnsiKeyword.All, comments)
			);
		}
		[ExcludeFromCodeCoverage]
		internal TdAllOperations CreateAllOperations(
			SqlKeyword all
		)
		{
			return new TdAllOperations(
				all
			);
		}

		/// <summary>
		/// Wraps a single ANSI GRANT keyword carrying the given comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdGrantOperation GrantOperation(
			Comments comments = default
		)
		{
			return CreateGrantOperation(
				SqlEmit.Instance.Keyword(AnsiKeyword.Grant, comments)
			);
		}
		[ExcludeFromCodeCoverage]
		internal TdGrantOperation CreateGrantOperation(
			SqlKeyword grant
		)
		{
			return new TdGrantOperation(
				grant
			);
		}

		/// <summary>
		/// A null or omitted sequence is replaced by Sequence&lt;SqlIdent&gt;.Empty, so
		/// CreateOperation never receives null and can read IsEmpty safely.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdOperation Operation(
			Sequence<SqlIdent> operations = default
		)
		{
			return CreateOperation(operations is null ? Sequence<SqlIdent>.Empty : operations);
		}
		[ExcludeFromCodeCoverage]
		internal TdOperation CreateOperation(
			Sequence<SqlIdent> operations
		)
		{
			// An empty sequence goes to the constructor overload that takes a LocationInfo by
			// reference, fed a freshly constructed LocationInfo. Non-empty sequences use the
			// one-argument overload instead.
			if (operations.IsEmpty)
			{
				var _listInfo = new LocationInfo();
				return new TdOperation(operations, ref _listInfo);
			}
			return new TdOperation(
				operations
			);
		}

		/// <summary>
		/// Elements are ISqlGrant items separated by SqlComma tokens; a null argument becomes the
		/// empty sequence before the Create step.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdOperationsList OperationsList(
			Sequence<ISqlGrant, SqlComma> operations = default
		)
		{
			return CreateOperationsList(operations is null ? Sequence<ISqlGrant, SqlComma>.Empty : operations);
		}
		[ExcludeFromCodeCoverage]
		internal TdOperationsList CreateOperationsList(
			Sequence<ISqlGrant, SqlComma> operations
		)
		{
			// Same split as in CreateOperation: an empty list takes the LocationInfo overload with
			// a new LocationInfo, and any other list takes the single-argument constructor.
			if (operations.IsEmpty && operations.IsEmpty)
			{
				var _listInfo = new LocationInfo();
				return new TdOperationsList(operations, ref _listInfo);
			}
			return new TdOperationsList(
				operations
			);
		}
		
		/// <summary>
		/// Builds the EQExt operator from this class's dialect operator set, not from SqlEmit. The
		/// arguments are reordered so the alias sits between operator and right operand; for
		/// example, Eql(a, b) yields left a, EQExt, the wrapped alias, right b.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdEql Eql(
			SqlExpr left,SqlExpr right,SqlQuantifierAlias alias = default,
			Comments comments = default
		)
		{
			return CreateEql(
				left,Instance.Operator(global::Miberia.T12Data.Sql.Ast.Operator.EQExt, comments),Option.New(alias),right
			);
		}
		[ExcludeFromCodeCoverage]
		internal TdEql CreateEql(
			SqlExpr left,TdOperator eqExt,Option<SqlQuantifierAlias> alias,SqlExpr right
		)
		{
			return new TdEql(
				left,eqExt,alias,right
			);
		}

		/// <summary>
		/// Same pattern as Eql with the GTExt operator: left, operator, optional alias, right.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdGt Gt(
			SqlExpr left,SqlExpr right,SqlQuantifierAlias alias = default,
			Comments comments = default
		)
		{
			return CreateGt(
				left,Instance.Operator(global::Miberia.T12Data.Sql.Ast.Operator.GTExt, comments),Option.New(alias),right
			);
		}
		[ExcludeFromCodeCoverage]
		internal TdGt CreateGt(
			SqlExpr left,TdOperator gtExt,Option<SqlQuantifierAlias> alias,SqlExpr right
		)
		{
			return new TdGt(
				left,gtExt,alias,right
			);
		}

		/// <summary>
		/// Same pattern as Eql with the GEExt operator.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdGtEq GtEq(
			SqlExpr left,SqlExpr right,SqlQuantifierAlias alias = default,
			Comments comments = default
		)
		{
			return CreateGtEq(
				left,Instance.Operator(global::Miberia.T12Data.Sql.Ast.Operator.GEExt, comments),Option.New(alias),right
			);
		}
		[ExcludeFromCodeCoverage]
		internal TdGtEq CreateGtEq(
			SqlExpr left,TdOperator geExt,Option<SqlQuantifierAlias> alias,SqlExpr right
		)
		{
			return new TdGtEq(
				left,geExt,alias,right
			);
		}

		/// <summary>
		/// Same pattern as Eql with the LTExt operator.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdLt Lt(
			SqlExpr left,SqlExpr right,SqlQuantifierAlias alias = default,
			Comments comments = default
		)
		{
			return CreateLt(
				left,Instance.Operator(global::Miberia.T12Data.Sql.Ast.Operator.LTExt, comments),Option.New(alias),right
			);
		}
		[ExcludeFromCodeCoverage]
		internal TdLt CreateLt(
			SqlExpr left,TdOperator ltExt,Option<SqlQuantifierAlias> alias,SqlExpr right
		)
		{
			return new TdLt(
				left,ltExt,alias,right
			);
		}

		/// <summary>
		/// Same pattern as Eql with the LEExt operator.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdLtEq LtEq(
			SqlExpr left,SqlExpr right,SqlQuantifierAlias alias = default,
			Comments comments = default
		)
		{
			return CreateLtEq(
				left,Instance.Operator(global::Miberia.T12Data.Sql.Ast.Operator.LEExt, comments),Option.New(alias),right
			);
		}
		[ExcludeFromCodeCoverage]
		internal TdLtEq CreateLtEq(
			SqlExpr left,TdOperator leExt,Option<SqlQuantifierAlias> alias,SqlExpr right
		)
		{
			return new TdLtEq(
				left,leExt,alias,right
			);
		}

		/// <summary>
		/// Same pattern as Eql with the NEExt operator.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdNe Ne(
			SqlExpr left,SqlExpr right,SqlQuantifierAlias alias = default,
			Comments comments = default
		)
		{
			return CreateNe(
				left,Instance.Operator(global::Miberia.T12Data.Sql.Ast.Operator.NEExt, comments),Option.New(alias),right
			);
		}
		[ExcludeFromCodeCoverage]
		internal TdNe CreateNe(
			SqlExpr left,TdOperator neExt,Option<SqlQuantifierAlias> alias,SqlExpr right
		)
		{
			return new TdNe(
				left,neExt,alias,right
			);
		}

		/// <summary>
		/// The caller supplies the negating token as a Choice between an ANSI SqlOperator and a
		/// dialect TdOperator, so either form can be stored. The method itself builds only the
		/// EQExt operator, which the node keeps right after that token.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdNotEq NotEq(
			SqlExpr left,Choice<SqlOperator,TdOperator> not,SqlExpr right,SqlQuantifierAlias alias = default,
			Comments comments = default
		)
		{
			return CreateNotEq(
				left,not,Instance.Operator(global::Miberia.T12Data.Sql.Ast.Operator.EQExt, comments),Option.New(alias),right
			);
		}
		[ExcludeFromCodeCoverage]
		internal TdNotEq CreateNotEq(
			SqlExpr left,Choice<SqlOperator,TdOperator> not,TdOperator eqExt,Option<SqlQuantifierAlias> alias,SqlExpr right
		)
		{
			return new TdNotEq(
				left,not,eqExt,alias,right
			);
		}

		/// <summary>
		/// Builds the T12CONCAT operator between the two operands; unlike the comparison builders,
		/// there is no alias slot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdConcatenation Concatenation(
			SqlExpr left,SqlExpr right,
			Comments comments = default
		)
		{
			return CreateConcatenation(
				left,Instance.Operator(global::Miberia.T12Data.Sql.Ast.Operator.T12CONCAT, comments),right
			);
		}
		[ExcludeFromCodeCoverage]
		internal TdConcatenation CreateConcatenation(
			SqlExpr left,TdOperator t12Concat,SqlExpr right
		)
		{
			return new TdConcatenation(
				left,t12Concat,right
			);
		}

		/// <summary>
		/// Builds the PIntersect operator between the two operands, with no alias slot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdPIntersectExpr PIntersectExpr(
			SqlExpr left,SqlExpr right,
			Comments comments = default
		)
		{
			return CreatePIntersectExpr(
				left,Instance.Operator(global::Miberia.T12Data.Sql.Ast.Operator.PIntersect, comments),right
			);
		}
		[ExcludeFromCodeCoverage]
		internal TdPIntersectExpr CreatePIntersectExpr(
			SqlExpr left,TdOperator pIntersect,SqlExpr right
		)
		{
			return new TdPIntersectExpr(
				left,pIntersect,right
			);
		}

		/// <summary>
		/// Creates four separate ANSI keywords in phrase order, OPTION, ABSENT, ON, NULL, each
		/// given the same comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdOptionAbsentOnNull OptionAbsentOnNull(
			Comments comments = default
		)
		{
			return CreateOptionAbsentOnNull(
				SqlEmit.Instance.Keyword(AnsiKeyword.Option_, comments),
				SqlEmit.Instance.Keyword(AnsiKeyword.Absent, comments),
				SqlEmit.Instance.Keyword(AnsiKeyword.On, comments),
				SqlEmit.Instance.Keyword(AnsiKeyword.Null, comments)
			);
		}
		[ExcludeFromCodeCoverage]
		internal TdOptionAbsentOnNull CreateOptionAbsentOnNull(
			SqlKeyword option_,SqlKeyword absent,SqlKeyword on,SqlKeyword null_
		)
		{
			return new TdOptionAbsentOnNull(
				option_,absent,on,null_
			);
		}

		/// <summary>
		/// Mixes keyword sources: EMPTY comes from the dialect keyword set, which is why the Create
		/// method's second parameter is a TdKeyword while the other three are SqlKeyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdOptionEmptyOnNull OptionEmptyOnNull(
			Comments comments = default
		)
		{
			return CreateOptionEmptyOnNull(
				SqlEmit.Instance.Keyword(AnsiKeyword.Option_, comments),
				Instance.Keyword(KeywordType.Empty, comments),
				SqlEmit.Instance.Keyword(AnsiKeyword.On, comments),
				SqlEmit.Instance.Keyword(AnsiKeyword.Null, comments)
			);
		}
		[ExcludeFromCodeCoverage]
		internal TdOptionEmptyOnNull CreateOptionEmptyOnNull(
			SqlKeyword option_,TdKeyword empty,SqlKeyword on,SqlKeyword null_
		)
		{
			return new TdOptionEmptyOnNull(
				option_,empty,on,null_
			);
		}

		/// <summary>
		/// Five keywords in phrase order; NIL is the only one from the dialect set, the rest come
		/// from the ANSI set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdOptionNilOnNoContent OptionNilOnNoContent(
			Comments comments = default
		)
		{
			return CreateOptionNilOnNoContent(
				SqlEmit.Instance.Keyword(AnsiKeyword.Option_, comments),
				Instance.Keyword(KeywordType.Nil, comments),
				SqlEmit.Instance.Keyword(AnsiKeyword.On, comments),
				SqlEmit.Instance.Keyword(AnsiKeyword.No, comments),
				SqlEmit.Instance.Keyword(AnsiKeyword.Content, comments)
			);
		}
		[ExcludeFromCodeCoverage]
		internal TdOptionNilOnNoContent CreateOptionNilOnNoContent(
			SqlKeyword option_,TdKeyword nil,SqlKeyword on,SqlKeyword no,SqlKeyword content
		)
		{
			return new TdOptionNilOnNoContent(
				option_,nil,on,no,content
			);
		}

		/// <summary>
		/// Like the NIL ON NO CONTENT builder, but ends with a single ANSI NULL keyword instead of
		/// NO and CONTENT.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdOptionNilOnNull OptionNilOnNull(
			Comments comments = default
		)
		{
			return CreateOptionNilOnNull(
				SqlEmit.Instance.Keyword(AnsiKeyword.Option_, comments),
				Instance.Keyword(KeywordType.Nil, comments),
				SqlEmit.Instance.Keyword(AnsiKeyword.On, comments),
				SqlEmit.Instance.Keyword(AnsiKeyword.Null, comments)
			);
		}
		[ExcludeFromCodeCoverage]
		internal TdOptionNilOnNull CreateOptionNilOnNull(
			SqlKeyword option_,TdKeyword nil,SqlKeyword on,SqlKeyword null_
		)
		{
			return new TdOptionNilOnNull(
				option_,nil,on,null_
			);
		}

		/// <summary>
		/// The ANSI NULL keyword is requested twice, once for each position, so the node holds two
		/// separate token objects rather than one shared one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdOptionNullOnNull OptionNullOnNull(
			Comments comments = default
		)
		{
			return CreateOptionNullOnNull(
				SqlEmit.Instance.Keyword(AnsiKeyword.Option_, comments),
				SqlEmit.Instance.Keyword(AnsiKeyword.Null, comments),
				SqlEmit.Instance.Keyword(AnsiKeyword.On, comments),
				SqlEmit.Instance.Keyword(AnsiKeyword.Null, comments)
			);
		}
		/// <summary>
		/// null_ is the first NULL, before ON; null2 is the trailing NULL.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdOptionNullOnNull CreateOptionNullOnNull(
			SqlKeyword option_,SqlKeyword null_,SqlKeyword on,SqlKeyword null2
		)
		{
			return new TdOptionNullOnNull(
				option_,null_,on,null2
			);
		}

		/// <summary>
		/// Wraps the dialect CaseSpecific keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdCaseSpecificKeyword CaseSpecificKeyword(
			Comments comments = default
		)
		{
			return CreateCaseSpecificKeyword(
				Instance.Keyword(KeywordType.CaseSpecific, comments)
			);
		}
		[ExcludeFromCodeCoverage]
		internal TdCaseSpecificKeyword CreateCaseSpecificKeyword(
			TdKeyword caseSpecific
		)
		{
			return new TdCaseSpecificKeyword(
				caseSpecific
			);
		}

		/// <summary>
		/// The optional NOT comes last in the parameters so it can default to null, but it is moved
		/// ahead of the keyword, wrapped by Option.New, for the Create step.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdCaseSpecificPhrase CaseSpecificPhrase(
			TdCaseSpecificKeywordAbstract keyword,SqlNotKeywordBase not = null
		)
		{
			return CreateCaseSpecificPhrase(
				Option.New(not),keyword
			);
		}
		[ExcludeFromCodeCoverage]
		internal TdCaseSpecificPhrase CreateCaseSpecificPhrase(
			Option<SqlNotKeywordBase> not,TdCaseSpecificKeywordAbstract keyword
		)
		{
			return new TdCaseSpecificPhrase(
				not,keyword
			);
		}

		/// <summary>
		/// Wraps the dialect Cs keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdCSKeyword CSKeyword(
			Comments comments = default
		)
		{
			return CreateCSKeyword(
				Instance.Keyword(KeywordType.Cs, comments)
			);
		}
		[ExcludeFromCodeCoverage]
		internal TdCSKeyword CreateCSKeyword(
			TdKeyword cs
		)
		{
			return new TdCSKeyword(
				cs
			);
		}

		/// <summary>
		/// Prefixes the given server character set with ANSI CHARACTER and SET keywords.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdCharacterSetPhrase CharacterSetPhrase(
			TdServerCharacterSet serverCharacterSet,
			Comments comments = default
		)
		{
			return CreateCharacterSetPhrase(
				SqlEmit.Instance.Keyword(AnsiKeyword.Character, comments),
				SqlEmit.Instance.Keyword(AnsiKeyword.Set, comments),
				serverCharacterSet
			);
		}
		[ExcludeFromCodeCoverage]
		internal TdCharacterSetPhrase CreateCharacterSetPhrase(
			SqlKeyword character,SqlKeyword set,TdServerCharacterSet serverCharacterSet
		)
		{
			return new TdCharacterSetPhrase(
				character,set,serverCharacterSet
			);
		}

		/// <summary>
		/// Same as CharacterSetPhrase but uses the ANSI CHARACTERS keyword as the first word.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdCharactersSetPhrase CharactersSetPhrase(
			TdServerCharacterSet serverCharacterSet,
			Comments comments = default
		)
		{
			return CreateCharactersSetPhrase(
				SqlEmit.Instance.Keyword(AnsiKeyword.Characters, comments),
				SqlEmit.Instance.Keyword(AnsiKeyword.Set, comments),
				serverCharacterSet
			);
		}
		[ExcludeFromCodeCoverage]
		internal TdCharactersSetPhrase CreateCharactersSetPhrase(
			SqlKeyword characters,SqlKeyword set,TdServerCharacterSet serverCharacterSet
		)
		{
			return new TdCharactersSetPhrase(
				characters,set,serverCharacterSet
			);
		}

		/// <summary>
		/// Same as CharacterSetPhrase but uses the ANSI CHAR keyword as the first word.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdCharSetPhrase CharSetPhrase(
			TdServerCharacterSet serverCharacterSet,
			Comments comments = default
		)
		{
			return CreateCharSetPhrase(
				SqlEmit.Instance.Keyword(AnsiKeyword.Char, comments),
				SqlEmit.Instance.Keyword(AnsiKeyword.Set, comments),
				serverCharacterSet
			);
		}
		[ExcludeFromCodeCoverage]
		internal TdCharSetPhrase CreateCharSetPhrase(
			SqlKeyword char_,SqlKeyword set,TdServerCharacterSet serverCharacterSet
		)
		{
			return new TdCharSetPhrase(
				char_,set,serverCharacterSet
			);
		}

		/// <summary>
		/// Wraps the dialect Uc keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdUcKeyword UcKeyword(
			Comments comments = default
		)
		{
			return CreateUcKeyword(
				Instance.Keyword(KeywordType.Uc, comments)
			);
		}
		[ExcludeFromCodeCoverage]
		internal TdUcKeyword CreateUcKeyword(
			TdKeyword uc
		)
		{
			return new TdUcKeyword(
				uc
			);
		}

		/// <summary>
		/// Wraps the dialect Uppercase keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdUppercaseKeyword UppercaseKeyword(
			Comments comments = default
		)
		{
			return CreateUppercaseKeyword(
				Instance.Keyword(KeywordType.Uppercase, comments)
			);
		}
		[ExcludeFromCodeCoverage]
		internal TdUppercaseKeyword CreateUppercaseKeyword(
			TdKeyword uppercase
		)
		{
			return new TdUppercaseKeyword(
				uppercase
			);
		}
		
		/// <summary>
		/// Builds no tokens; it accepts any TdUppercaseKeywordAbstract supplied by the caller.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdUppercasePhrase UppercasePhrase(
			TdUppercaseKeywordAbstract keyword
		)
		{
			return CreateUppercasePhrase(
				keyword
			);
		}
		[ExcludeFromCodeCoverage]
		internal TdUppercasePhrase CreateUppercasePhrase(
			TdUppercaseKeywordAbstract keyword
		)
		{
			return new TdUppercasePhrase(
				keyword
			);
		}
		
		/// <summary>
		/// Wraps an already-built case-specific phrase as a procedure parameter attribute, adding
		/// no tokens.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdProcedureParameterCaseSpecificAttribute ProcedureParameterCaseSpecificAttribute(
			TdCaseSpecificPhrase caseSpecificPhrase
		)
		{
			return CreateProcedureParameterCaseSpecificAttribute(
				caseSpecificPhrase
			);
		}
		[ExcludeFromCodeCoverage]
		internal TdProcedureParameterCaseSpecificAttribute CreateProcedureParameterCaseSpecificAttribute(
			TdCaseSpecificPhrase caseSpecificPhrase
		)
		{
			return new TdProcedureParameterCaseSpecificAttribute(
				caseSpecificPhrase
			);
		}

		/// <summary>
		/// The parameter is named characterSetPhrase but is typed TdAbstractCharacterDataType; it
		/// is passed through as is.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdProcedureParameterCharacterSetAttribute ProcedureParameterCharacterSetAttribute(
			TdAbstractCharacterDataType characterSetPhrase
		)
		{
			return CreateProcedureParameterCharacterSetAttribute(
				characterSetPhrase
			);
		}
		[ExcludeFromCodeCoverage]
		internal TdProcedureParameterCharacterSetAttribute CreateProcedureParameterCharacterSetAttribute(
			TdAbstractCharacterDataType characterSetPhrase
		)
		{
			return new TdProcedureParameterCharacterSetAttribute(
				characterSetPhrase
			);
		}
		
		/// <summary>
		/// When no locator indication is given, a default one is made with
		/// SqlEmit.Instance.LocatorIndication(), so the node always receives a non-null value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdProcedureParameterLocatorAttribute ProcedureParameterLocatorAttribute(
			SqlLocatorIndication locatorIndication = null
		)
		{
			return CreateProcedureParameterLocatorAttribute(
				locatorIndication ?? SqlEmit.Instance.LocatorIndication()
			);
		}
		[ExcludeFromCodeCoverage]
		internal TdProcedureParameterLocatorAttribute CreateProcedureParameterLocatorAttribute(
			SqlLocatorIndication locatorIndication
		)
		{
			return new TdProcedureParameterLocatorAttribute(
				locatorIndication
			);
		}

		/// <summary>
		/// Builds an ANSI AND keyword and places it before the end part. The end part may be an
		/// operator or an expression, kept as a Choice.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdAndEndExpression AndEndExpression(
			Choice<SqlOperator,SqlExpr> endExpr
			, Comments comments = default
		)
		{
			return CreateAndEndExpression(
				SqlEmit.Instance.Keyword(AnsiKeyword.And, comments), endExpr
			);
		}

		[ExcludeFromCodeCoverage]
		internal TdAndEndExpression CreateAndEndExpression(
			SqlKeyword and, Choice<SqlOperator,SqlExpr> endExpr
		)
		{
			return new TdAndEndExpression(
				and, endExpr
			);
		}

		/// <summary>
		/// Builds a RANGE_N call: the test expression, a comma-separated list of range expressions,
		/// and an optional NO RANGE or UNKNOWN part. A null list becomes the empty sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdRangeN RangeN(
			SqlExpr testExpr,
			Sequence<TdRangeNExpression, SqlComma> expression = default,
			TdNoRangeUnknown noRangeUnknown = default,
			Comments comments = default
		)
		{
			// Tokens are passed in source order: dialect RANGE_N keyword, left parenthesis, test
			// expression, ANSI BETWEEN, range list, optional no-range part, right parenthesis.
			// Every token is given the same comments.
			return CreateRangeN(
				Instance.Keyword(KeywordType.Range_N, comments), 	SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments),
				testExpr,
				SqlEmit.Instance.Keyword(AnsiKeyword.Between, comments),
				expression is null ? Sequence<TdRangeNExpression, SqlComma>.Empty : expression,
				Option.New(noRangeUnknown),
				SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments)
			);
		}
	}

}
