/*
 * Builds DB2-specific SQL syntax-tree nodes for refreshable and staging tables, typed views, and
 * distinct, anchored and array data types, plus related clauses. Most public methods create each
 * keyword and punctuator token the node needs, taking ANSI ones from SqlEmit.Instance and DB2-only
 * ones from this class's Instance. They then hand the tokens to a matching internal Create method,
 * which only calls the node constructor. Optional tokens are chosen by nullable bool flags: a null
 * flag falls back to a per-node DefaultValue field, true yields the token, and false yields an
 * empty Option. The one comments value given to a public method is attached to every token that
 * method creates.
 */
#region Using Directives

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;

using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

#endregion

namespace Miberia.DB2.Sql.Ast
{
	public partial class Db2Emit : Emit
	{
		/// <summary>
		/// General factory programming pattern.
		/// </summary>
		/// <param name="options">A list of Refreshable Table options</param>
		[ExcludeFromCodeCoverage]
		internal Db2RefreshableTable CreateRefreshableTable(Sequence<Db2RefreshableTableOption> options)
		{

			// An empty options sequence goes to the constructor overload that takes a LocationInfo
			// by reference, here a newly created default one. A non-empty sequence goes to the
			// overload without it.
			if (options.IsEmpty)
			{
				// A ref argument must be an assignable variable, so the default LocationInfo is
				// held in a local rather than passed inline.
				var locationInfo = new LocationInfo();
				return new Db2RefreshableTable(options, ref locationInfo);

			}
			return new Db2RefreshableTable(options);

		}

		/// <summary>
		/// Maintained By ...
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2RefreshableTableMaintainedBy RefreshableTableMaintainedBy(Db2MaintainedBy maintainedBy)

		{
			// Unlike most public builders here, this one creates no tokens and takes no comments;
			// it passes the given node straight to the Create method.
			return CreateRefreshableTableMaintainedBy(maintainedBy);
		}

		/// <summary>
		/// Only forwards its single argument to the node constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2RefreshableTableMaintainedBy CreateRefreshableTableMaintainedBy(
			Db2MaintainedBy maintainedBy)

		{
			return new Db2RefreshableTableMaintainedBy(maintainedBy);
		}
		/// <summary>
		/// Disable/Enable Query Optimization
		/// </summary>
		/// <param name="optimization">The optimization method.</param>
		[ExcludeFromCodeCoverage]
		public Db2RefreshableTableOptimization RefreshableTableOptimization(
			Db2EnableDisableQueryOptimization optimization)

		{
			// Like RefreshableTableMaintainedBy, this creates no tokens and simply passes the
			// caller's optimization node on.
			return CreateRefreshableTableOptimization(optimization);
		}

		[ExcludeFromCodeCoverage]
		internal Db2RefreshableTableOptimization CreateRefreshableTableOptimization(
			Db2EnableDisableQueryOptimization optimization)

		{
			return new Db2RefreshableTableOptimization(optimization);
		}

		/// <summary>
		/// Method of Refresh is either deferred or immediate
		/// </summary>
		/// <param name="keyword">Either Deferred or Immediate</param>
		[ExcludeFromCodeCoverage]
		public Db2RefreshDeferredImmediate RefreshDeferredImmediate(
			Db2DeferredImmediateKeyword keyword, Comments comments = default)

		{
			// Adds the REFRESH keyword ahead of the caller's DEFERRED or IMMEDIATE keyword node.
			// Comments attach only to REFRESH, because the keyword node arrives already built.
			return CreateRefreshDeferredImmediate(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Refresh, comments), keyword);
		}

		/// <summary>
		/// Token order in the node is REFRESH, then the deferred or immediate keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2RefreshDeferredImmediate CreateRefreshDeferredImmediate(
			SqlKeyword refresh, Db2DeferredImmediateKeyword keyword)

		{
			return new Db2RefreshDeferredImmediate(refresh, keyword);
		}

		/// <summary>
		/// An optional declaration of a staging table.
		/// </summary>
		/// <param name="columnNameList">An option list of column names of staging table</param>
		/// <param name="tableName2">The name of staging table to create</param>
		[ExcludeFromCodeCoverage]
		public Db2StagingTableDefinition StagingTableDefinition(
			SqlName tableName2, SqlColumnNameList? columnNameList = null, Comments comments = default)

		{
			// The optional column list comes first in the call, followed by FOR, the staging table
			// name, PROPAGATE and IMMEDIATE. FOR and IMMEDIATE come from the ANSI keyword set
			// through SqlEmit.Instance. PROPAGATE is DB2-only and comes from this class's Instance
			// as a Db2Keyword. The nullable column list is wrapped with Option.New.
			return CreateStagingTableDefinition(Option.New(columnNameList),
				SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.For, comments),
				tableName2,
				Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.PROPAGATE,
				 comments),
				 SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Immediate, comments));
		}

		/// <summary>
		/// The parameter types mirror where each token comes from: SqlKeyword for ANSI keywords,
		/// Db2Keyword for DB2-only ones, and Option for pieces that may be absent.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2StagingTableDefinition CreateStagingTableDefinition(
			 Option<SqlColumnNameList> columnNameList,
			SqlKeyword @for,
			SqlName tableName2,
			Db2Keyword pROPAGATE,
			SqlKeyword immediate)

		{
			return new Db2StagingTableDefinition(columnNameList, @for, tableName2, pROPAGATE, immediate);
		}


		[ExcludeFromCodeCoverage]
		public Db2Summary Summary(Comments comments = default)

		{
			// SUMMARY is a DB2-only keyword and is the node's single token.
			return CreateSummary(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.SUMMARY,
			 comments));
		}

		[ExcludeFromCodeCoverage]
		internal Db2Summary CreateSummary(Db2Keyword sUMMARY)

		{
			return new Db2Summary(sUMMARY);
		}


		/// <summary>
		/// A constraint contained in a structured type.
		/// </summary>
		/// <param name="constraint">The constraninst itself of type </param>
		[ExcludeFromCodeCoverage]
		public Db2TypedElementConstraint TypedElementConstraint(
			SqlTableConstraintDefinition constraint,
			bool? lpar = default, bool? rpar = default, Comments comments = default)

		{
			// Each parenthesis is resolved on its own. A null flag reads
			// typedElementConstraintLparDefaultValue or typedElementConstraintRparDefaultValue,
			// true emits the punctuator, and false gives Option<SqlPunctuator>.Empty. For example,
			// lpar: true with rpar: false yields an opening parenthesis and no closing one,
			// because nothing here ties the two flags together.
			return CreateTypedElementConstraint(
				(lpar ?? typedElementConstraintLparDefaultValue)
			? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty,
			constraint, (
				rpar ?? typedElementConstraintRparDefaultValue)
			? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);
		}

		/// <summary>
		/// Keeps the constraint between the two optional parentheses, in token order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2TypedElementConstraint CreateTypedElementConstraint(
			Option<SqlPunctuator> lpar,
			SqlTableConstraintDefinition constraint,
			Option<SqlPunctuator> rpar)

		{
			return new Db2TypedElementConstraint(lpar, constraint, rpar);
		}

		[ExcludeFromCodeCoverage]
		public Db2UnderClause UnderClause(SqlName supertableName, Comments comments = default)

		{
			// Always emits UNDER, the supertable name, INHERIT, SELECT and PRIVILEGES, with no
			// optional part. INHERIT is the only DB2-only keyword among them.
			return CreateUnderClause(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Under,
			 comments),
				supertableName,
				Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.INHERIT,
				 comments),
				 SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Select, comments),
				 SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Privileges, comments));
		}

		[ExcludeFromCodeCoverage]
		internal Db2UnderClause CreateUnderClause(SqlKeyword under,
			SqlName supertableName,
			Db2Keyword iNHERIT,
			SqlKeyword select,
			SqlKeyword privileges)

		{
			return new Db2UnderClause(under, supertableName, iNHERIT, select, privileges);
		}

		/// <summary>
		/// A null columnOptions becomes Sequence&lt;ISqlColumnDefinitionOption&gt;.Empty, so the
		/// node always receives a sequence. The parentheses follow the flag-and-default rule using
		/// withOptionsLparDefaultValue and withOptionsRparDefaultValue. Tokens are passed on in the
		/// order lpar, column name, WITH, OPTIONS, options, rpar.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2WithOptions WithOptions(SqlName columnName, bool? lpar = default,
            Sequence<ISqlColumnDefinitionOption>? columnOptions = default,
 bool? rpar = default, Comments comments = default)
				=> CreateWithOptions(
				(lpar ?? withOptionsLparDefaultValue)
				? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty,
			columnName,
			SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.With, comments),
			Instance.Keyword(
				Miberia.DB2.Sql.Ast.Keyword.OPTIONS, comments),
			columnOptions ?? Sequence<ISqlColumnDefinitionOption>.Empty,
			(rpar ?? withOptionsRparDefaultValue)
				? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);

		/// <summary>
		/// Forwards its arguments to the constructor unchanged and in the order received.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2WithOptions CreateWithOptions(
			Option<SqlPunctuator> lpar,
		SqlName columnName,
		SqlKeyword @with,
		Db2Keyword oPTIONS,
		Sequence<ISqlColumnDefinitionOption> columnOptions,
		Option<SqlPunctuator> rpar)

		{
			return new Db2WithOptions(lpar,
				columnName,
				@with,
				oPTIONS,
				columnOptions,
				rpar);
		}

		[ExcludeFromCodeCoverage]
		public Db2WithReplace WithReplace(Comments comments = default)

		{
			// Both WITH and REPLACE come from the ANSI keyword set, unlike most clauses in this
			// file, which mix in Db2Keyword tokens.
			return CreateWithReplace(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.With, comments),
				SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.REPLACE, comments));
		}

		[ExcludeFromCodeCoverage]
		internal Db2WithReplace CreateWithReplace(
			SqlKeyword @with, SqlKeyword rEPLACE)

		{
			return new Db2WithReplace(@with, rEPLACE);
		}

		/// <summary>
		/// Produces CREATE, the start options, DISTINCT and a TYPE token. TYPE is built as an
		/// SqlTypeOrDomainKeyword from TypeOrDomainKeyword.Type rather than as a plain keyword. A
		/// null startOptions becomes an empty sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2CreateDistinctTypeStart CreateDistinctTypeStart(
			Sequence<SqlStartOption>? startOptions = default,
			Comments comments = default)
			=> CreateCreateDistinctTypeStart(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Create, comments),
			startOptions ?? Sequence<SqlStartOption>.Empty,
			SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Distinct, comments),
				SqlEmit.Instance.TypeOrDomainKeyword(TypeOrDomainKeyword.Type, comments));


		/// <summary>
		/// In the node, the start options sit between CREATE and DISTINCT, matching the order in
		/// which CreateDistinctTypeStart passes them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2CreateDistinctTypeStart CreateCreateDistinctTypeStart(
			SqlKeyword create,
			Sequence<SqlStartOption> startOptions,
			SqlKeyword distinct,
			SqlTypeOrDomainKeyword type)


		{
			return new Db2CreateDistinctTypeStart(create, startOptions, distinct, type);
		}

		[ExcludeFromCodeCoverage]
		public Db2WithComparisonsOption WithComparisonsOption(
			Comments comments = default)
		{
			// WITH is an ANSI keyword, while COMPARISONS is DB2-only and so comes from this
			// class's Instance.
			return CreateWithComparisonsOption(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.With, comments),
				Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.COMPARISONS, comments));
		}

		[ExcludeFromCodeCoverage]
		internal Db2WithComparisonsOption CreateWithComparisonsOption(SqlKeyword @with, Db2Keyword cOMPARISONS)

		{
			return new Db2WithComparisonsOption(@with, cOMPARISONS);
		}

		[ExcludeFromCodeCoverage]
		public Db2ColumnOptionReadOnly ColumnOptionReadOnly(
			Comments comments = default)
		{
			// READ and ONLY are built as two separate ANSI keyword tokens rather than one combined
			// token.
			return CreateColumnOptionReadOnly(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Read, comments),
				SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Only, comments));
		}

		[ExcludeFromCodeCoverage]
		internal Db2ColumnOptionReadOnly CreateColumnOptionReadOnly(SqlKeyword read, SqlKeyword only)

		{
			return new Db2ColumnOptionReadOnly(read, only);
		}

		/// <summary>
		/// Type defintion to be derived from a named structured type.
		/// </summary>
		/// <param name="typeName">The name of the type.</param>
		/// <param name="viewDefinition">A view definition continaing various aspects.</param>
		[ExcludeFromCodeCoverage]
		public Db2OfTypeViewDefinition OfTypeViewDefinition(
			SqlName typeName, Db2ViewDefinition viewDefinition, Comments comments = default)
		{
			// Only OF is created here; the type name and the view definition node pass through as
			// given.
			return CreateOfTypeViewDefinition(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Of, comments),
				typeName, viewDefinition);
		}

		[ExcludeFromCodeCoverage]
		internal Db2OfTypeViewDefinition CreateOfTypeViewDefinition(SqlKeyword of, SqlName typeName,
			Db2ViewDefinition viewDefinition)

		{
			return new Db2OfTypeViewDefinition(of, typeName, viewDefinition);
		}

		/// <summary>
		/// A view definition contained in a typed view definition.
		/// </summary>
		/// <param name="oIDColumnDefinition">OID column defintion.</param>
		/// <param name="db2WithOptions">An optional clause to add property to column.</param>
		[ExcludeFromCodeCoverage]
		public Db2RootViewDefinition RootViewDefinition(Db2OIDColumnDefinition oIDColumnDefinition,
			bool? lpar = default, bool? comma = default, Db2WithOptions? db2WithOptions = default,
			bool? rpar = default, Comments comments = default)
			=> CreateRootViewDefinition(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.MODE,
			 comments),
			Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.DB2SQL,
			 comments),
			(lpar ?? rootViewDefinitionLparDefaultValue)
			? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty,
			oIDColumnDefinition,
			(comma ?? rootViewDefinitionCommaDefaultValue)
			? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments) : Option<SqlPunctuator>.Empty,
			Option.New(db2WithOptions),
			(rpar ?? rootViewDefinitionRparDefaultValue)
			? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);

		/// <summary>
		/// Fed by RootViewDefinition, which always supplies MODE and DB2SQL. It resolves lpar,
		/// comma and rpar each against its own field: rootViewDefinitionLparDefaultValue,
		/// rootViewDefinitionCommaDefaultValue and rootViewDefinitionRparDefaultValue. It also
		/// wraps db2WithOptions with Option.New. Token order is MODE, DB2SQL, lpar, OID column
		/// definition, comma, WITH OPTIONS clause, rpar.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2RootViewDefinition CreateRootViewDefinition(
			Db2Keyword mODE,
			Db2Keyword dB2SQL,
			Option<SqlPunctuator> lpar,
			Db2OIDColumnDefinition oIDColumnDefinition,
			Option<SqlPunctuator> comma,
			Option<Db2WithOptions> db2WithOptions,
			Option<SqlPunctuator> rpar)

		{
			return new Db2RootViewDefinition(mODE,
					dB2SQL,
				lpar,
				oIDColumnDefinition,
				comma,
				db2WithOptions,
				rpar);
		}

		/// <summary>
		/// A view defintion in sub-type context.
		/// </summary>
		/// <param name="underClause">Sub-type under clause.</param>
		/// <param name="db2WithOptions">An optional clause to add property to column.</param>
		[ExcludeFromCodeCoverage]
		public Db2SubViewDefinition SubViewDefinition(Db2UnderClause underClause,
			bool? lpar = default, Db2WithOptions? db2WithOptions = default,
			bool? rpar = default, bool? eXTEND = default, Comments comments = default)
			=> CreateSubViewDefinition(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.MODE,
			 comments),
			Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.DB2SQL,
			comments),
			underClause,
			(lpar ?? subViewDefinitionLparDefaultValue)
			? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty,
			Option.New(db2WithOptions),
			(rpar ?? subViewDefinitionRparDefaultValue)
			? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty,
		    (eXTEND ?? subViewDefinitionEXTENDDefaultValue)
			? Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.EXTEND,
			 comments) : Option<Db2Keyword>.Empty);

		/// <summary>
		/// Fed by SubViewDefinition, which always supplies MODE and DB2SQL and places the under
		/// clause before the optional parenthesized WITH OPTIONS clause. It adds EXTEND last only
		/// when eXTEND is true, or when eXTEND is null and subViewDefinitionEXTENDDefaultValue is
		/// true. Unlike the root form, there is no comma slot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2SubViewDefinition CreateSubViewDefinition(
			Db2Keyword mODE,
			Db2Keyword dB2SQL,
			Db2UnderClause underClause,
			Option<SqlPunctuator> lpar,
			Option<Db2WithOptions> db2WithOptions,
			Option<SqlPunctuator> rpar,
			Option<Db2Keyword> eXTEND)

		{
			return new Db2SubViewDefinition(mODE,
					dB2SQL,
				underClause,
				lpar,
				db2WithOptions,
				rpar,
				eXTEND);
		}

		/// <summary>
		/// Yields WITH ROW MOVEMENT, or WITH NO ROW MOVEMENT when no resolves to true. NO is the
		/// only optional token, and MOVEMENT is the DB2-only one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2WithRowMovement WithRowMovement(
			bool? no = default, Comments comments = default)
			=> CreateWithRowMovement(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.With, comments),
			(no ?? withRowMovementNoDefaultValue) ?
				SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.No, comments) : Option<SqlKeyword>.Empty,
			SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Row, comments),
			Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.MOVEMENT, comments));

		[ExcludeFromCodeCoverage]
		internal Db2WithRowMovement CreateWithRowMovement(
			SqlKeyword @with,
			Option<SqlKeyword> no,
			SqlKeyword row,
			Db2Keyword mOVEMENT)

		{
			return new Db2WithRowMovement(@with, no, row, mOVEMENT);
		}

		/// <summary>
		/// ANCHOR is always first and the name always last, while DATA, TYPE, TO, ROW and OF are
		/// each resolved from their own flag and default field. For example, if all five defaults
		/// are false, AnchoredDataType(n, row: true, of: true) gives ANCHOR ROW OF n, and data:
		/// true, type: true, to: true gives ANCHOR DATA TYPE TO n. Nothing here stops both groups,
		/// or neither, from being chosen.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2AnchoredDataType AnchoredDataType(
			SqlName name,
			bool? data = default,
			bool? type = default,
			bool? to = default,
			bool? row = default,
			bool? of = default, Comments comments = default)
			=> CreateAnchoredDataType(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.ANCHOR,
			 comments),
			(data ?? anchoredDataTypeDataDefaultValue)
			? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Data, comments) : Option<SqlKeyword>.Empty,
			(type ?? anchoredDataTypeTypeDefaultValue)
			? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Type, comments) : Option<SqlKeyword>.Empty,
			(to ?? anchoredDataTypeToDefaultValue)
			? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.To, comments) : Option<SqlKeyword>.Empty,
			(row ?? anchoredDataTypeRowDefaultValue)
			? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Row, comments) : Option<SqlKeyword>.Empty,
			(of ?? anchoredDataTypeOfDefaultValue)
			? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Of, comments) : Option<SqlKeyword>.Empty,
			name);

		[ExcludeFromCodeCoverage]
		internal Db2AnchoredDataType CreateAnchoredDataType(
			Db2Keyword aNCHOR,
			Option<SqlKeyword> data,
			Option<SqlKeyword> type,
			Option<SqlKeyword> to,
			Option<SqlKeyword> row,
			Option<SqlKeyword> of,
			SqlName name)

		{
			return new Db2AnchoredDataType(aNCHOR, data, type, to, row, of, name);
		}

		/// <summary>
		/// The element type comes first, followed by ARRAY and the brackets, all of which are
		/// always emitted. expr and dataType2 are each wrapped with Option.New independently of
		/// each other. For example, a data type plus an expression yields the data type, ARRAY, [,
		/// the expression, ].
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2ArrayDataType ArrayDataType(
			SqlDataType dataType,
			SqlExpr? expr = default,
			SqlDataType? dataType2 = default,
			Comments comments = default)
			=> CreateArrayDataType(dataType,
				SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Array, comments),
			SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lbracket, comments),
			Option.New(expr),
			Option.New(dataType2),
			SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rbracket, comments));


		/// <summary>
		/// Forwards the six parts unchanged, keeping the optional size expression and second data
		/// type between the brackets.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2ArrayDataType CreateArrayDataType(
			SqlDataType dataType,
			SqlKeyword array,
			SqlPunctuator lbracket,
			Option<SqlExpr> expr,
			Option<SqlDataType> dataType2,
			SqlPunctuator rbracket)
		{
			return new Db2ArrayDataType(dataType,
				array,
				lbracket,
				expr,
				dataType2,
				rbracket);
		}

		[ExcludeFromCodeCoverage]
		public Db2DistinctDataType DistinctDataType(
			SqlDataType sourceDataType,
			bool? not = default,
			bool? @null = default,
			bool? check = default,
			SqlParenthesizedBooleanValueExpression? checkCondition = default,
			Comments comments = default)
			=> CreateDistinctDataType(sourceDataType,
				SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.With, comments),
				Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.WEAK, comments),
				SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Type, comments),
				Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.RULES, comments),
				(not ?? distinctDataTypeNotDefaultValue)
			? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Not, comments) : Option<SqlKeyword>.Empty,
			    (@null ?? distinctDataTypeNullDefaultValue)
			? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Null, comments) : Option<SqlKeyword>.Empty,
			    (check ?? distinctDataTypeCheckDefaultValue)
			? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Check, comments) : Option<SqlKeyword>.Empty,
			    Option.New(checkCondition));

		/// <summary>
		/// Token order in the node is the source type, WITH, WEAK, TYPE and RULES, then the
		/// optional NOT, NULL, CHECK and check condition.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2DistinctDataType CreateDistinctDataType(
			SqlDataType sourceDataType,
			SqlKeyword @with,
			Db2Keyword wEAK,
			SqlKeyword type,
			Db2Keyword rULES,
			Option<SqlKeyword> not,
			Option<SqlKeyword> @null,
			Option<SqlKeyword> check,
			Option<SqlParenthesizedBooleanValueExpression> checkCondition)

		{
			return new Db2DistinctDataType(sourceDataType,
				@with,
				wEAK,
				type,
				rULES,
				not,
				@null,
				check,
				checkCondition);
		}


	}
}
