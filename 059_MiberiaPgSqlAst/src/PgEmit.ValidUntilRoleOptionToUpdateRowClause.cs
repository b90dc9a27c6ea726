/*
 * Builds PostgreSQL syntax tree nodes as part of the partial PgEmit factory, with each node made
 * by a pair of methods. The public method creates the fixed keyword and punctuator tokens, through
 * the shared ANSI SqlEmit.Instance or, for PostgreSQL-only words, through this class's Instance.
 * It also turns optional inputs into Option or Sequence values and hands everything to an internal
 * Create method that only calls the node's constructor. Nullable bool parameters decide whether an
 * optional token is emitted and fall back to a per-instance default field when left null. The
 * single comments value given to a public method is attached to every token that method creates.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{	
	public partial class PgEmit
		: Emit
	{
		/// <summary>
		/// Emits VALID from the PostgreSQL keyword set and UNTIL from the ANSI set, both carrying
		/// the same comments, then places the caller's literal after them. literalExpr is passed
		/// through unchanged, with no null check at this level.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgValidUntilRoleOption ValidUntilRoleOption(SqlLiteralExpr literalExpr, Comments comments = default(Comments))
		{
			return CreateValidUntilRoleOption(Instance.Keyword(Miberia.Pg.Sql.Ast.Keyword.Valid, comments), global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Until, comments), literalExpr);
		}

		/// <summary>
		/// Takes tokens that are already built, so a caller holding its own keyword tokens can
		/// bypass the public overload. It adds nothing beyond the constructor call.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgValidUntilRoleOption CreateValidUntilRoleOption(PgKeyword valid, SqlKeyword until, SqlLiteralExpr literalExpr)
		{
			return new PgValidUntilRoleOption(valid, until, literalExpr);
		}

		/// <summary>
		/// The with flag controls only the WITH keyword: true emits it, false leaves an empty
		/// Option, and null defers to withRoleOptionWithDefaultValue. A null roleOption becomes
		/// Sequence.Empty, so the node never receives a null list. For example,
		/// WithRoleOption(false) with no options yields an empty keyword and an empty sequence,
		/// which CreateWithRoleOption routes to its special constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgWithRoleOption WithRoleOption(bool? @with = default(bool?), Sequence<IPgRoleOption> roleOption = null, Comments comments = default(Comments))
		{
			return CreateWithRoleOption((!@with.HasValue ? this.withRoleOptionWithDefaultValue : @with.Value) ? ((Option<global::Miberia.AnsiSql.AST.SqlKeyword>)global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.With, comments)) : Option<SqlKeyword>.Empty, roleOption == null ? Sequence<IPgRoleOption>.Empty : roleOption);
		}

		[ExcludeFromCodeCoverage]
		internal PgWithRoleOption CreateWithRoleOption(Option<global::Miberia.AnsiSql.AST.SqlKeyword> @with, Sequence<IPgRoleOption> roleOption)
		{
			// When neither the WITH keyword nor any role option is present, the node is built with
			// the constructor overload that also takes a LocationInfo by reference, here a default
			// value. Every other combination uses the two-argument constructor.
			if (!@with.HasValue && roleOption.IsEmpty)
			{
				LocationInfo location;
				location = default(LocationInfo);
				return new PgWithRoleOption(@with, roleOption, ref location);
			}
			return new PgWithRoleOption(@with, roleOption);
		}

		/// <summary>
		/// Unlike the Option-wrapped parameters elsewhere in this class, both arguments are
		/// replaced by real nodes from SqlEmit when null. The constructed definition therefore
		/// always holds two non-null children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgAsColumnDefinition AsColumnDefinition(global::Miberia.AnsiSql.AST.SqlAsCorrelationName asAndAliasName = null, global::Miberia.AnsiSql.AST.SqlTableElementList tableElementList = null)
		{
			global::Miberia.AnsiSql.AST.SqlAsCorrelationName asName = asAndAliasName;
			if (asAndAliasName == null)
			{
				asName = global::Miberia.AnsiSql.AST.SqlEmit.Instance.AsCorrelationName(default(bool?), null, default(Comments));
			}
			global::Miberia.AnsiSql.AST.SqlTableElementList elementList = tableElementList;
			if (tableElementList == null)
			{
				elementList = global::Miberia.AnsiSql.AST.SqlEmit.Instance.TableElementList(null, default(Comments));
			}
			return CreateAsColumnDefinition(asName, elementList);
		}

		/// <summary>
		/// Performs no defaulting of its own, so null arguments reach the constructor as given.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgAsColumnDefinition CreateAsColumnDefinition(global::Miberia.AnsiSql.AST.SqlAsCorrelationName asAndAliasName, global::Miberia.AnsiSql.AST.SqlTableElementList tableElementList)
		{
			return new PgAsColumnDefinition(asAndAliasName, tableElementList);
		}

		/// <summary>
		/// INTO is always emitted. TABLE is added when table is true, or when table is null and
		/// intoClauseTableDefaultValue is set. tableOptions is wrapped with Option.New rather than
		/// replaced, and a null arguments list becomes Sequence.Empty. The comments are attached to
		/// both INTO and TABLE whenever both are present.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgIntoClause IntoClause(PgSelectIntoKeyword tableOptions = null, bool? table = default(bool?), Sequence<global::Miberia.AnsiSql.AST.SqlArgumentBase, global::Miberia.AnsiSql.AST.SqlComma> arguments = null, Comments comments = default(Comments))
		{
			return CreateIntoClause(global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Into, comments), (Option<PgSelectIntoKeyword>)Option.New(tableOptions), (!table.HasValue ? this.intoClauseTableDefaultValue : table.Value) ? ((Option<global::Miberia.AnsiSql.AST.SqlKeyword>)global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Table, comments)) : Option<SqlKeyword>.Empty, arguments == null ? Sequence<global::Miberia.AnsiSql.AST.SqlArgumentBase, global::Miberia.AnsiSql.AST.SqlComma>.Empty : arguments);
		}

		[ExcludeFromCodeCoverage]
		internal PgIntoClause CreateIntoClause(SqlKeyword into, Option<PgSelectIntoKeyword> tableOptions, Option<SqlKeyword> table, Sequence<global::Miberia.AnsiSql.AST.SqlArgumentBase, global::Miberia.AnsiSql.AST.SqlComma> arguments)
		{
			return new PgIntoClause(into, tableOptions, table, arguments);
		}

		/// <summary>
		/// Always surrounds the query with Lpar and Rpar tokens. In constructor order, orderBy,
		/// resultOffset and fetchFirstClause come between the inner query and Rpar, while orderBy2
		/// comes after Rpar. Each optional clause is wrapped by Option.New, and select is passed
		/// through as given.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgNestedQuery NestedQuery(ISqlQuery select, SqlOrderBy orderBy = null, global::Miberia.AnsiSql.AST.SqlResultOffsetClause resultOffset = null, global::Miberia.AnsiSql.AST.SqlFetchFirstClause fetchFirstClause = null, SqlOrderBy orderBy2 = null, Comments comments = default(Comments))
		{
			return CreateNestedQuery(global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), select, (Option<SqlOrderBy>)Option.New(orderBy), (Option<global::Miberia.AnsiSql.AST.SqlResultOffsetClause>)Option.New(resultOffset), (Option<global::Miberia.AnsiSql.AST.SqlFetchFirstClause>)Option.New(fetchFirstClause), global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments), (Option<SqlOrderBy>)Option.New(orderBy2));
		}

		[ExcludeFromCodeCoverage]
		internal PgNestedQuery CreateNestedQuery(SqlPunctuator lpar, ISqlQuery select, Option<SqlOrderBy> orderBy, Option<global::Miberia.AnsiSql.AST.SqlResultOffsetClause> resultOffset, Option<global::Miberia.AnsiSql.AST.SqlFetchFirstClause> fetchFirstClause, SqlPunctuator rpar, Option<SqlOrderBy> orderBy2)
		{
			return new PgNestedQuery(lpar, select, orderBy, resultOffset, fetchFirstClause, rpar, orderBy2);
		}

		/// <summary>
		/// Emits ON followed by a parenthesised, comma-separated expression list. The parentheses
		/// are created even when expr is null and the list becomes Sequence.Empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgOnExpression OnExpression(Sequence<global::Miberia.AnsiSql.AST.SqlExpr, SqlComma> expr = null, Comments comments = default(Comments))
		{
			return CreateOnExpression(global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.On, comments), global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), expr == null ? Sequence<global::Miberia.AnsiSql.AST.SqlExpr, SqlComma>.Empty : expr, global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
		}

		[ExcludeFromCodeCoverage]
		internal PgOnExpression CreateOnExpression(SqlKeyword on, SqlPunctuator lpar, Sequence<global::Miberia.AnsiSql.AST.SqlExpr, SqlComma> expr, SqlPunctuator rpar)
		{
			return new PgOnExpression(on, lpar, expr, rpar);
		}

		/// <summary>
		/// Creates Lpar, the query, Rpar and then the ordering. A null orderBy is replaced by an
		/// OrderBy node built from a null list with default comments, so the constructor always
		/// receives a non-null ordering. Because those are default comments, the caller's comments
		/// reach only the two parentheses.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgSelectExpr SelectExpr(ISqlSetQuery select, SqlOrderBy orderBy = null, Comments comments = default(Comments))
		{
			SqlPunctuator lpar = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments);
			ISqlSetQuery query = select;
			SqlPunctuator rpar = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments);
			SqlOrderBy order = orderBy;
			if (orderBy == null)
			{
				order = global::Miberia.AnsiSql.AST.SqlEmit.Instance.OrderBy(null, default(Comments));
			}
			return CreateSelectExpr(lpar, query, rpar, order);
		}

		/// <summary>
		/// Unlike SelectExpr, applies no default, so orderBy reaches the constructor exactly as
		/// given, null included.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgSelectExpr CreateSelectExpr(SqlPunctuator lpar, ISqlSetQuery select, SqlPunctuator rpar, SqlOrderBy orderBy)
		{
			return new PgSelectExpr(lpar, select, rpar, orderBy);
		}

		/// <summary>
		/// DISTINCT is always emitted. The optional ON expression is wrapped with Option.New, so
		/// one method covers both plain DISTINCT and DISTINCT with an ON list.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgSetQuantifierDistinct SetQuantifierDistinct(PgOnExpression onExpression = null, Comments comments = default(Comments))
		{
			return CreateSetQuantifierDistinct(global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Distinct, comments), (Option<PgOnExpression>)Option.New(onExpression));
		}

		[ExcludeFromCodeCoverage]
		internal PgSetQuantifierDistinct CreateSetQuantifierDistinct(SqlKeyword distinct, Option<PgOnExpression> onExpression)
		{
			return new PgSetQuantifierDistinct(distinct, onExpression);
		}

		/// <summary>
		/// Adds the multiply operator token after the name when multiply is true, or when multiply
		/// is null and nameWithAsteriskMultiplyDefaultValue is set. The asterisk is modelled as
		/// Operator.Multiply, not as a punctuator.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgNameWithAsterisk NameWithAsterisk(SqlName name, bool? multiply = default(bool?), Comments comments = default(Comments))
		{
			return CreateNameWithAsterisk(name, (!multiply.HasValue ? this.nameWithAsteriskMultiplyDefaultValue : multiply.Value) ? ((Option<global::Miberia.AnsiSql.AST.SqlOperator>)global::Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Multiply, comments)) : Option<SqlOperator>.Empty);
		}

		[ExcludeFromCodeCoverage]
		internal PgNameWithAsterisk CreateNameWithAsterisk(SqlName name, Option<global::Miberia.AnsiSql.AST.SqlOperator> multiply)
		{
			return new PgNameWithAsterisk(name, multiply);
		}

		/// <summary>
		/// Converts the CascadeRestrictKeyword value into a token through SqlEmit and pairs it with
		/// an IDENTITY keyword that is always emitted. Both tokens share the caller's comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgRevokeOperationOption RevokeOperationOption(global::Miberia.AnsiSql.AST.CascadeRestrictKeyword revokeOperation, Comments comments = default(Comments))
		{
			return CreateRevokeOperationOption(global::Miberia.AnsiSql.AST.SqlEmit.Instance.CascadeRestrictKeyword(revokeOperation, comments), global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Identity, comments));
		}

		[ExcludeFromCodeCoverage]
		internal PgRevokeOperationOption CreateRevokeOperationOption(SqlCascadeRestrictKeyword revokeOperation, SqlKeyword identity)
		{
			return new PgRevokeOperationOption(revokeOperation, identity);
		}

		/// <summary>
		/// Each of table, only, lpar and rpar is resolved separately: an explicit value wins,
		/// otherwise the matching truncateTableStatement default field decides. TRUNCATE is always
		/// emitted, and null names or options become empty sequences. For example,
		/// TruncateTableStatement(only: true) yields TRUNCATE and ONLY with empty name and option
		/// lists, while TABLE and both parentheses follow their default fields. lpar and rpar are
		/// decided without reference to each other or to names.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgTruncateTableStatement TruncateTableStatement(bool? table = default(bool?), bool? only = default(bool?), bool? lpar = default(bool?), Sequence<global::Miberia.AnsiSql.AST.SqlName, SqlComma> names = null, bool? rpar = default(bool?), Sequence<ISqlTruncateTableOption> options = null, Comments comments = default(Comments))
		{
			return CreateTruncateTableStatement(global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Truncate, comments), (!table.HasValue ? this.truncateTableStatementTableDefaultValue : table.Value) ? ((Option<global::Miberia.AnsiSql.AST.SqlKeyword>)global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Table, comments)) : Option<SqlKeyword>.Empty, (!only.HasValue ? this.truncateTableStatementOnlyDefaultValue : only.Value) ? ((Option<global::Miberia.AnsiSql.AST.SqlKeyword>)global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Only, comments)) : Option<SqlKeyword>.Empty, (!lpar.HasValue ? this.truncateTableStatementLparDefaultValue : lpar.Value) ? ((Option<SqlPunctuator>)global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments)) : Option<SqlPunctuator>.Empty, names == null ? Sequence<global::Miberia.AnsiSql.AST.SqlName, SqlComma>.Empty : names, (!rpar.HasValue ? this.truncateTableStatementRparDefaultValue : rpar.Value) ? ((Option<SqlPunctuator>)global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments)) : Option<SqlPunctuator>.Empty, options == null ? Sequence<ISqlTruncateTableOption>.Empty : options);
		}

		/// <summary>
		/// Receives every part already resolved, in the same order the constructor takes them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgTruncateTableStatement CreateTruncateTableStatement(SqlKeyword truncate, Option<global::Miberia.AnsiSql.AST.SqlKeyword> table, Option<global::Miberia.AnsiSql.AST.SqlKeyword> only, Option<SqlPunctuator> lpar, Sequence<global::Miberia.AnsiSql.AST.SqlName, SqlComma> names, Option<SqlPunctuator> rpar, Sequence<ISqlTruncateTableOption> options)
		{
			return new PgTruncateTableStatement(truncate, table, only, lpar, names, rpar, options);
		}

		/// <summary>
		/// Emits Lbracket and Rbracket around an optional size expression. The expression is
		/// wrapped by Option.New, so it may be omitted.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgArraySizeType ArraySizeType(global::Miberia.AnsiSql.AST.SqlExpr expression = null, Comments comments = default(Comments))
		{
			return CreateArraySizeType(global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lbracket, comments), (Option<global::Miberia.AnsiSql.AST.SqlExpr>)Option.New(expression), global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rbracket, comments));
		}

		[ExcludeFromCodeCoverage]
		internal PgArraySizeType CreateArraySizeType(SqlPunctuator lbracket, Option<global::Miberia.AnsiSql.AST.SqlExpr> expression, SqlPunctuator rbracket)
		{
			return new PgArraySizeType(lbracket, expression, rbracket);
		}

		/// <summary>
		/// A null items sequence becomes Sequence.Empty, and dataType is passed as given. items
		/// holds size nodes of the kind ArraySizeType builds.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgArrayType ArrayType(global::Miberia.AnsiSql.AST.SqlDataType dataType, Sequence<PgArraySizeType> items = null)
		{
			return CreateArrayType(dataType, items == null ? Sequence<PgArraySizeType>.Empty : items);
		}

		[ExcludeFromCodeCoverage]
		internal PgArrayType CreateArrayType(global::Miberia.AnsiSql.AST.SqlDataType dataType, Sequence<PgArraySizeType> items)
		{
			return new PgArrayType(dataType, items);
		}

		/// <summary>
		/// Wraps a literal that is already built. No tokens are created, so this method takes no
		/// comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgBitStringLiteralExpr BitStringLiteralExpr(PgBitStringLiteral literalValue)
		{
			return CreateBitStringLiteralExpr(literalValue);
		}

		[ExcludeFromCodeCoverage]
		internal PgBitStringLiteralExpr CreateBitStringLiteralExpr(PgBitStringLiteral literalValue)
		{
			return new PgBitStringLiteralExpr(literalValue);
		}

		/// <summary>
		/// Spells the type as two separate ANSI keywords, BIT and VARYING, which share the caller's
		/// comments, followed by an optional size.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgBitVaryingType BitVaryingType(global::Miberia.AnsiSql.AST.SqlDataTypeSize size = null, Comments comments = default(Comments))
		{
			return CreateBitVaryingType(global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Bit, comments), global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Varying, comments), (Option<global::Miberia.AnsiSql.AST.SqlDataTypeSize>)Option.New(size));
		}

		[ExcludeFromCodeCoverage]
		internal PgBitVaryingType CreateBitVaryingType(SqlKeyword bit, SqlKeyword varying, Option<global::Miberia.AnsiSql.AST.SqlDataTypeSize> size)
		{
			return new PgBitVaryingType(bit, varying, size);
		}

		/// <summary>
		/// Has the same shape as BitStringLiteralExpr: it wraps a prebuilt literal and takes no
		/// comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgDollarStringLiteralExpr DollarStringLiteralExpr(PgDollarStringLiteral literalValue)
		{
			return CreateDollarStringLiteralExpr(literalValue);
		}

		[ExcludeFromCodeCoverage]
		internal PgDollarStringLiteralExpr CreateDollarStringLiteralExpr(PgDollarStringLiteral literalValue)
		{
			return new PgDollarStringLiteralExpr(literalValue);
		}

		/// <summary>
		/// Also wraps a prebuilt literal with no tokens or comments of its own.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgEStringLiteralExpr EStringLiteralExpr(PgEStringLiteral literalValue)
		{
			return CreateEStringLiteralExpr(literalValue);
		}

		[ExcludeFromCodeCoverage]
		internal PgEStringLiteralExpr CreateEStringLiteralExpr(PgEStringLiteral literalValue)
		{
			return new PgEStringLiteralExpr(literalValue);
		}

		/// <summary>
		/// PUBLIC and the Dot operator are each optional, and each is decided by its own flag or
		/// its own default field. GEOMETRY is always emitted, and parameters is wrapped by
		/// Option.New.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgGeometryType GeometryType(bool? @public = default(bool?), bool? dot = default(bool?), PgGeometryTypeParameters parameters = null, Comments comments = default(Comments))
        {
			return CreateGeometryType((!@public.HasValue ? geometryTypePublicDefaultValue : @public.Value) ? ((Option<SqlKeyword>)global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Public, comments)) : Option<SqlKeyword>.Empty, (!dot.HasValue ? geometryTypeDotDefaultValue : dot.Value) ? ((Option<global::Miberia.AnsiSql.AST.SqlOperator>)global::Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Dot, comments)) : Option<SqlOperator>.Empty, global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Geometry, comments), (Option<PgGeometryTypeParameters>)Option.New(parameters));
        }

		[ExcludeFromCodeCoverage]
		internal PgGeometryType CreateGeometryType(Option<SqlKeyword> @public, Option<global::Miberia.AnsiSql.AST.SqlOperator> dot, SqlKeyword geometry, Option<PgGeometryTypeParameters> parameters)
		{
			return new PgGeometryType(@public, dot, geometry, parameters);
		}

		/// <summary>
		/// Passes Lpar, type, Comma, srid and Rpar to the constructor in that order. type and srid
		/// are required and passed through, and the three punctuators share the caller's comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgGeometryTypeParameters GeometryTypeParameters(PgGeometryTypeKeyword type, global::Miberia.AnsiSql.AST.SqlSignedNumericLiteral srid, Comments comments = default(Comments))
        {
			return CreateGeometryTypeParameters(global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), type, global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Comma, comments), srid, global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
        }

		[ExcludeFromCodeCoverage]
		internal PgGeometryTypeParameters CreateGeometryTypeParameters(SqlPunctuator lpar, PgGeometryTypeKeyword type, SqlPunctuator comma, SqlSignedNumericLiteral srid, SqlPunctuator rpar)
        {
			return new PgGeometryTypeParameters(lpar, type, comma, srid, rpar);
        }

		/// <summary>
		/// Wraps the alias keyword directly and creates no tokens of its own. PseudoTypes below
		/// follows the same shape.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgObjectIdentifierType ObjectIdentifierType(PgObjectIdentifierTypeKeyword alias)
		{
			return CreateObjectIdentifierType(alias);
		}

		[ExcludeFromCodeCoverage]
		internal PgObjectIdentifierType CreateObjectIdentifierType(PgObjectIdentifierTypeKeyword alias)
		{
			return new PgObjectIdentifierType(alias);
		}

		[ExcludeFromCodeCoverage]
		public PgPseudoTypes PseudoTypes(PgPseudoTypeKeyword alias)
		{
			return CreatePseudoTypes(alias);
		}

		[ExcludeFromCodeCoverage]
		internal PgPseudoTypes CreatePseudoTypes(PgPseudoTypeKeyword alias)
		{
			return new PgPseudoTypes(alias);
		}

		/// <summary>
		/// Creates Lbracket and Rbracket tokens and passes them to the constructor on either side
		/// of typeAlias, with the optional size after the closing bracket.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgSimpleDataType SimpleDataType(global::Miberia.AnsiSql.AST.SqlTypeAliasKeywordBase typeAlias, global::Miberia.AnsiSql.AST.SqlDataTypeSize dataTypeSize = null, Comments comments = default(Comments))
		{
			return CreateSimpleDataType(global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lbracket, comments), typeAlias, global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rbracket, comments), (Option<global::Miberia.AnsiSql.AST.SqlDataTypeSize>)Option.New(dataTypeSize));
		}

		[ExcludeFromCodeCoverage]
		internal PgSimpleDataType CreateSimpleDataType(SqlPunctuator lbracket, global::Miberia.AnsiSql.AST.SqlTypeAliasKeywordBase typeAlias, SqlPunctuator rbracket, Option<global::Miberia.AnsiSql.AST.SqlDataTypeSize> dataTypeSize)
		{
			return new PgSimpleDataType(lbracket, typeAlias, rbracket, dataTypeSize);
		}

		/// <summary>
		/// Takes the VARBIT keyword from this class's Instance, which draws on the PostgreSQL
		/// keyword set. BitVaryingType, by contrast, spells the type as two ANSI keywords.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgVarbitType VarbitType(global::Miberia.AnsiSql.AST.SqlDataTypeSize size = null, Comments comments = default(Comments))
		{
			return CreateVarbitType(Instance.Keyword(global::Miberia.Pg.Sql.Ast.Keyword.Varbit, comments), (Option<global::Miberia.AnsiSql.AST.SqlDataTypeSize>)Option.New(size));
		}

		[ExcludeFromCodeCoverage]
		internal PgVarbitType CreateVarbitType(PgKeyword varbit, Option<global::Miberia.AnsiSql.AST.SqlDataTypeSize> size)
		{
			return new PgVarbitType(varbit, size);
		}

		/// <summary>
		/// Emits ROW with a parenthesised, comma-separated expression list. As in OnExpression, the
		/// parentheses are created even when the list is empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgUpdateRowClause UpdateRowClause(Sequence<global::Miberia.AnsiSql.AST.SqlExpr, SqlComma> expr = null, Comments comments = default(Comments))
		{
			return CreateUpdateRowClause(global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Row, comments), global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), expr == null ? Sequence<global::Miberia.AnsiSql.AST.SqlExpr, SqlComma>.Empty : expr, global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
		}

		/// <summary>
		/// Calls the constructor with the tokens in the order ROW, Lpar, expressions, Rpar.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgUpdateRowClause CreateUpdateRowClause(SqlKeyword row, SqlPunctuator lpar, Sequence<global::Miberia.AnsiSql.AST.SqlExpr, SqlComma> expr, SqlPunctuator rpar)
		{
			return new PgUpdateRowClause(row, lpar, expr, rpar);
		}
    }
}
