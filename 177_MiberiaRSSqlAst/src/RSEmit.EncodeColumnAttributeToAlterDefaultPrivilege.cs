/*
 * Builds syntax tree nodes for RS SQL clauses such as column encoding, row formats, external table
 * options, view binding and privilege targets. Each public method makes the fixed keyword and
 * punctuator tokens for its clause from the RS, ANSI (SqlEmit) or Pg emitter and passes the same
 * comments value to each of them. It replaces omitted sequences and lists with empty ones, or
 * passes omitted optional parts through Option.New. It then forwards everything to a matching
 * internal Create method, which only calls the node constructor, so code that already holds built
 * tokens can call Create directly.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
using AnsiPunctuator = Miberia.AnsiSql.AST.Punctuator;
using PgKeywordId = Miberia.Pg.Sql.Ast.Keyword;

namespace Miberia.RS.Sql.Ast
{
	public partial class RSEmit: Emit
	{
		/// <summary>
		/// The ENCODE token comes from the RS keyword set and carries the caller's comments; the
		/// encoding keyword is optional, and when omitted its null default goes to Option.New.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSEncodeColumnAttribute EncodeColumnAttribute(
			RSEncodingKeyword encodingKeyword = null,
			Comments comments = default)
			=> CreateEncodeColumnAttribute(
				RSEmit.Instance.Keyword(Ast.Keyword.Encode, comments),
				Option.New(encodingKeyword));
		/// <summary>
		/// Takes an already built ENCODE token, so no comments are added here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSEncodeColumnAttribute CreateEncodeColumnAttribute(RSKeyword encode, Option<RSEncodingKeyword> encodingKeyword)
			=> new(encode, encodingKeyword);
		/// <summary>
		/// A null literal is replaced by Sequence.Empty, so the Create step below always receives a
		/// sequence and can test IsEmpty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSGeneratedAsIdentityBody GeneratedAsIdentityBody(
			Sequence<SqlExpr, SqlComma> literal = null)
			=> CreateGeneratedAsIdentityBody(
				literal is null ? Sequence<SqlExpr, SqlComma>.Empty : literal);
		/// <summary>
		/// Picks between two node constructors depending on whether the sequence has elements.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSGeneratedAsIdentityBody CreateGeneratedAsIdentityBody(Sequence<SqlExpr, SqlComma> literal)
		{
			if (literal.IsEmpty && literal.IsEmpty)
			{
				// An empty sequence is built with a default LocationInfo passed by reference to
				// the two-argument constructor.
				var location = default(LocationInfo);
				return new RSGeneratedAsIdentityBody(literal, ref location);
			}
			// A non-empty sequence uses the one-argument constructor.
			return new RSGeneratedAsIdentityBody(literal);
		}
		/// <summary>
		/// SORTKEY is a single RS keyword with no operands.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSSortkeyColumnAttribute SortkeyColumnAttribute(
			Comments comments = default)
			=> CreateSortkeyColumnAttribute(
				RSEmit.Instance.Keyword(Ast.Keyword.Sortkey, comments));
		[ExcludeFromCodeCoverage]
		internal RSSortkeyColumnAttribute CreateSortkeyColumnAttribute(RSKeyword sortkey)
			=> new(sortkey);
		/// <summary>
		/// ROW and FORMAT both come from the ANSI emitter and each gets the same comments; the row
		/// format option is required and is stored without an Option wrapper.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSRowFormat RowFormat(
			RSRowFormatOption rowFormatOption,
			Comments comments = default)
			=> CreateRowFormat(
				SqlEmit.Instance.Keyword(AnsiKeyword.Row, comments),
				SqlEmit.Instance.Keyword(AnsiKeyword.Format, comments),
				rowFormatOption);
		[ExcludeFromCodeCoverage]
		internal RSRowFormat CreateRowFormat(SqlKeyword row, SqlKeyword format, RSRowFormatOption rowFormatOption)
			=> new(row, format, rowFormatOption);
		/// <summary>
		/// Tokens are built in output order DELIMITED, the caller's lines-or-fields keyword,
		/// TERMINATED, BY, then the delimiter literal; DELIMITED and TERMINATED are RS keywords
		/// while BY is ANSI.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSRowFormatDelimited RowFormatDelimited(
			RSLinesOrFieldsKeyword linesOrFields,
			SqlLiteralExpr delimiter,
			Comments comments = default)
			=> CreateRowFormatDelimited(
				RSEmit.Instance.Keyword(Ast.Keyword.Delimited, comments),
				linesOrFields,
				RSEmit.Instance.Keyword(Ast.Keyword.Terminated, comments),
				SqlEmit.Instance.Keyword(AnsiKeyword.By, comments),
				delimiter);
		/// <summary>
		/// The parameter order matches the token order produced by RowFormatDelimited.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSRowFormatDelimited CreateRowFormatDelimited(RSKeyword delimited, RSLinesOrFieldsKeyword linesOrFields,
			RSKeyword terminated, SqlKeyword by, SqlLiteralExpr delimiter)
			=> new(delimited, linesOrFields, terminated, by, delimiter);
		/// <summary>
		/// SERDE and the serde name are required; the WITH SERDEPROPERTIES part is optional and its
		/// null default is passed to Option.New.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSRowFormatSerde RowFormatSerde(
			SqlLiteralExpr serdeName,
			RSWithSerdeProperties withSerdeProperties = null,
			Comments comments = default)
			=> CreateRowFormatSerde(
				RSEmit.Instance.Keyword(Ast.Keyword.Serde, comments),
				serdeName,
				Option.New(withSerdeProperties));
		[ExcludeFromCodeCoverage]
		internal RSRowFormatSerde CreateRowFormatSerde(RSKeyword serde, SqlLiteralExpr serdeName, Option<RSWithSerdeProperties> withSerdeProperties)
			=> new(serde, serdeName, withSerdeProperties);
		/// <summary>
		/// A null property list is replaced with SqlEmit.Instance.ArgumentList(null), so the node
		/// always holds an argument list after WITH SERDEPROPERTIES.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSWithSerdeProperties WithSerdeProperties(
			SqlArgumentList properties = null,
			Comments comments = default)
			=> CreateWithSerdeProperties(
				SqlEmit.Instance.Keyword(AnsiKeyword.With, comments),
				RSEmit.Instance.Keyword(Ast.Keyword.SerdeProperties, comments),
				properties is null ? SqlEmit.Instance.ArgumentList(null) : properties);
		[ExcludeFromCodeCoverage]
		internal RSWithSerdeProperties CreateWithSerdeProperties(SqlKeyword with, RSKeyword serdeProperties, SqlArgumentList properties)
			=> new(with, serdeProperties, properties);
		/// <summary>
		/// LOCATION is taken from the ANSI keyword set and is followed by the path literal.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSLocation Location(
			SqlLiteralExpr path,
			Comments comments = default)
			=> CreateLocation(
				SqlEmit.Instance.Keyword(AnsiKeyword.Location, comments),
				path);
		[ExcludeFromCodeCoverage]
		internal RSLocation CreateLocation(SqlKeyword location, SqlLiteralExpr path)
			=> new(location, path);
		/// <summary>
		/// Instance here is RSEmit's own instance, used for the RS keyword PARTITIONED; a null
		/// column list becomes SqlEmit.Instance.TableElementList(null).
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSPartitionedBy PartitionedBy(
			SqlTableElementList columns = null,
			Comments comments = default)
			=> CreatePartitionedBy(
				Instance.Keyword(Ast.Keyword.Partitioned, comments),
				SqlEmit.Instance.Keyword(AnsiKeyword.By, comments),
				columns is null ? SqlEmit.Instance.TableElementList(null) : columns);
		[ExcludeFromCodeCoverage]
		internal RSPartitionedBy CreatePartitionedBy(RSKeyword partitioned, SqlKeyword by, SqlTableElementList columns)
			=> new(partitioned, by, columns);
		/// <summary>
		/// Mixes three emitters: STORED is a Pg keyword and AS is the ANSI keyword named Aas,
		/// followed by the file format.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSStoredAs StoredAs(
			IRSDataFileFormat fileFormat,
			Comments comments = default)
			=> CreateStoredAs(
				PgEmit.Instance.Keyword(PgKeywordId.Stored, comments),
				SqlEmit.Instance.Keyword(AnsiKeyword.Aas, comments),
				fileFormat);
		[ExcludeFromCodeCoverage]
		internal RSStoredAs CreateStoredAs(PgKeyword stored, SqlKeyword aas, IRSDataFileFormat fileFormat)
			=> new(stored, aas, fileFormat);
		/// <summary>
		/// TABLE is ANSI and PROPERTIES is RS; a null parameter list becomes
		/// SqlEmit.Instance.ArgumentList(null).
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSTableProperties TableProperties(
			SqlArgumentList parameters = null,
			Comments comments = default)
			=> CreateTableProperties(
				SqlEmit.Instance.Keyword(AnsiKeyword.Table, comments),
				Instance.Keyword(Ast.Keyword.Properties, comments),
				parameters is null ? SqlEmit.Instance.ArgumentList(null) : parameters);
		[ExcludeFromCodeCoverage]
		internal RSTableProperties CreateTableProperties(SqlKeyword table, RSKeyword properties, SqlArgumentList parameters)
			=> new(table, properties, parameters);
		/// <summary>
		/// An omitted aas flag falls back to the asSelectTableContentAasDefaultValue field. True
		/// produces an AS keyword carrying the comments, and false gives
		/// Option&lt;SqlKeyword&gt;.Empty. For example, aas: false leaves out AS whatever the field
		/// holds, and in that case the comments are not attached anywhere, because AS is the only
		/// token built here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSAsSelectTableContent AsSelectTableContent(
			SqlSubQuery tableSubquery,
			SqlColumnNameList columnNameList = null,
			Sequence<ISqlCreateTableOption> tableOptions = null,
			bool? aas = default,
			SqlDataFillingOption withOrWithoutData = null,
			Comments comments = default)
			=> CreateAsSelectTableContent(
				Option.New(columnNameList),
				tableOptions is null ? Sequence<ISqlCreateTableOption>.Empty : tableOptions,
				((aas ?? asSelectTableContentAasDefaultValue) ? SqlEmit.Instance.Keyword(AnsiKeyword.Aas, comments) : Option<SqlKeyword>.Empty),
				tableSubquery,
				Option.New(withOrWithoutData));
		/// <summary>
		/// The parameter order differs from the public method: the column list comes first and the
		/// subquery fourth, so callers of this overload must follow this order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSAsSelectTableContent CreateAsSelectTableContent(Option<SqlColumnNameList> columnNameList,
			Sequence<ISqlCreateTableOption> tableOptions,
			Option<SqlKeyword> aas,
			SqlSubQuery tableSubquery,
			Option<SqlDataFillingOption> withOrWithoutData)
			=> new(columnNameList, tableOptions, aas, tableSubquery, withOrWithoutData);
		/// <summary>
		/// The parentheses are built around the element list, and the trailing constraints sit
		/// after the closing parenthesis; null sequences become Empty, so both parentheses are
		/// present even with no elements.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSTableElementListWithTrailingConstraints TableElementListWithTrailingConstraints(
			Sequence<ISqlTableElement, SqlComma> tableElements = null,
			Sequence<RSTrailingTableConstraint> trailingConstraints = null,
			Comments comments = default)
			=> CreateTableElementListWithTrailingConstraints(
				SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments),
				tableElements is null ? Sequence<ISqlTableElement, SqlComma>.Empty : tableElements,
				SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments),
				trailingConstraints is null ? Sequence<RSTrailingTableConstraint>.Empty : trailingConstraints);
		[ExcludeFromCodeCoverage]
		internal RSTableElementListWithTrailingConstraints CreateTableElementListWithTrailingConstraints(SqlPunctuator lpar, Sequence<ISqlTableElement, SqlComma> tableElements, SqlPunctuator rpar, Sequence<RSTrailingTableConstraint> trailingConstraints)
			=> new(lpar, tableElements, rpar, trailingConstraints);
		/// <summary>
		/// Produces a leading comma token carrying the comments, followed by the constraint
		/// definition.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSTrailingTableConstraint TrailingTableConstraint(
			SqlTableConstraintDefinition constraint,
			Comments comments = default)
			=> CreateTrailingTableConstraint(
				SqlEmit.Instance.Comma(comments),
				constraint);
		[ExcludeFromCodeCoverage]
		internal RSTrailingTableConstraint CreateTrailingTableConstraint(SqlComma comma, SqlTableConstraintDefinition constraint)
			=> new(comma, constraint);
		/// <summary>
		/// Two RS keywords, ENCODE then AUTO, both carrying the same comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSEncodeTableOption EncodeTableOption(
			Comments comments = default)
			=> CreateEncodeTableOption(
				Instance.Keyword(Ast.Keyword.Encode, comments),
				Instance.Keyword(Ast.Keyword.Auto, comments));
		[ExcludeFromCodeCoverage]
		internal RSEncodeTableOption CreateEncodeTableOption(RSKeyword encode, RSKeyword auto)
			=> new(encode, auto);
		/// <summary>
		/// PASSWORD is a Pg keyword; the value is a Choice between an RS keyword and a literal, and
		/// either branch is stored unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSUserPasswordOption UserPasswordOption(
			Choice<RSKeyword, SqlLiteralExpr> disableOrLiteral,
			Comments comments = default)
			=> CreateUserPasswordOption(
				PgEmit.Instance.Keyword(PgKeywordId.Password, comments),
				disableOrLiteral);
		[ExcludeFromCodeCoverage]
		internal RSUserPasswordOption CreateUserPasswordOption(PgKeyword password, Choice<RSKeyword, SqlLiteralExpr> disableOrLiteral)
			=> new(password, disableOrLiteral);
		/// <summary>
		/// Builds WITH NO SCHEMA BINDING: three ANSI keywords followed by the RS keyword BINDING.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSViewWith ViewWith(
			Comments comments = default)
			=> CreateViewWith(
				SqlEmit.Instance.Keyword(AnsiKeyword.With, comments),
				SqlEmit.Instance.Keyword(AnsiKeyword.No, comments),
				SqlEmit.Instance.Keyword(AnsiKeyword.Schema, comments),
				Instance.Keyword(Ast.Keyword.Binding, comments));
		[ExcludeFromCodeCoverage]
		internal RSViewWith CreateViewWith(SqlKeyword with, SqlKeyword no, SqlKeyword schema, RSKeyword binding)
			=> new(with, no, schema, binding);
		/// <summary>
		/// An omitted to flag falls back to accountPrivilegeToDefaultValue and decides whether a TO
		/// keyword precedes ACCOUNT; the via-catalog part is optional and its null default is
		/// passed to Option.New.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSAccountPrivilege AccountPrivilege(
			SqlLiteralExpr expr,
			bool? to = default,
			RSViaCatalogOption viaCatalogOption = null,
			Comments comments = default)
			=> CreateAccountPrivilege(
				((to ?? accountPrivilegeToDefaultValue) ? SqlEmit.Instance.Keyword(AnsiKeyword.To, comments) : Option<SqlKeyword>.Empty),
				Instance.Keyword(Ast.Keyword.Account, comments),
				expr,
				Option.New(viaCatalogOption));
		[ExcludeFromCodeCoverage]
		internal RSAccountPrivilege CreateAccountPrivilege(Option<SqlKeyword> to, RSKeyword account, SqlLiteralExpr expr, Option<RSViaCatalogOption> viaCatalogOption)
			=> new(to, account, expr, viaCatalogOption);
		/// <summary>
		/// Same TO handling as AccountPrivilege, driven by namespacePrivilegeToDefaultValue,
		/// followed by the RS keyword NAMESPACE and the literal.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSNamespacePrivilege NamespacePrivilege(
			SqlLiteralExpr expr,
			bool? to = default,
			Comments comments = default)
			=> CreateNamespacePrivilege(
				((to ?? namespacePrivilegeToDefaultValue) ? SqlEmit.Instance.Keyword(AnsiKeyword.To, comments) : Option<SqlKeyword>.Empty),
				Instance.Keyword(Ast.Keyword.Namespace, comments),
				expr);
		[ExcludeFromCodeCoverage]
		internal RSNamespacePrivilege CreateNamespacePrivilege(Option<SqlKeyword> to, RSKeyword @namespace, SqlLiteralExpr expr)
			=> new(to, @namespace, expr);
		/// <summary>
		/// The null coalescing operator gives the same result as the conditionals elsewhere: a null
		/// name list becomes SqlEmit.Instance.NameList(null).
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSRLSPolicyClause RLSPolicyClause(
			SqlNameList nameList = null,
			Comments comments = default)
			=> CreateRLSPolicyClause(
				Instance.Keyword(Ast.Keyword.Rls, comments),
				SqlEmit.Instance.Keyword(AnsiKeyword.Policy, comments),
				nameList ?? SqlEmit.Instance.NameList(null));
		[ExcludeFromCodeCoverage]
		internal RSRLSPolicyClause CreateRLSPolicyClause(RSKeyword rls, SqlKeyword policy, SqlNameList nameList)
			=> new(rls, policy, nameList);
		/// <summary>
		/// VIA is an RS keyword, while DATA and CATALOG are ANSI keywords.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSViaCatalogOption ViaCatalogOption(
			Comments comments = default)
			=> CreateViaCatalogOption(
				Instance.Keyword(Ast.Keyword.Via, comments),
				SqlEmit.Instance.Keyword(AnsiKeyword.Data, comments),
				SqlEmit.Instance.Keyword(AnsiKeyword.Catalog, comments));
		[ExcludeFromCodeCoverage]
		internal RSViaCatalogOption CreateViaCatalogOption(RSKeyword via, SqlKeyword data, SqlKeyword catalog)
			=> new(via, data, catalog);
		/// <summary>
		/// Two ANSI keywords, EXTERNAL FUNCTION, both carrying the same comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSExternalFunctionForPrivilege ExternalFunctionForPrivilege(
			Comments comments = default)
			=> CreateExternalFunctionForPrivilege(
				SqlEmit.Instance.Keyword(AnsiKeyword.External, comments),
				SqlEmit.Instance.Keyword(AnsiKeyword.Function, comments));
		[ExcludeFromCodeCoverage]
		internal RSExternalFunctionForPrivilege CreateExternalFunctionForPrivilege(SqlKeyword external, SqlKeyword function)
			=> new(external, function);
		/// <summary>
		/// Takes no comments, because the caller supplies the keyword already built.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSKeywordForPrivilege KeywordForPrivilege(
			RSForPrivilegeKeyword keyword)
			=> CreateKeywordForPrivilege(keyword);
		[ExcludeFromCodeCoverage]
		internal RSKeywordForPrivilege CreateKeywordForPrivilege(RSForPrivilegeKeyword keyword)
			=> new(keyword);
		/// <summary>
		/// FOR is an ANSI keyword; a null privilege list becomes an empty comma-separated sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSForPrivilegeClause ForPrivilegeClause(
			Sequence<IRSForPrivilege, SqlComma> privileges = null,
			Comments comments = default)
			=> CreateForPrivilegeClause(
				SqlEmit.Instance.Keyword(AnsiKeyword.For, comments),
				privileges is null ? Sequence<IRSForPrivilege, SqlComma>.Empty : privileges);
		[ExcludeFromCodeCoverage]
		internal RSForPrivilegeClause CreateForPrivilegeClause(SqlKeyword @for, Sequence<IRSForPrivilege, SqlComma> privileges)
			=> new(@for, privileges);
		/// <summary>
		/// Like KeywordForPrivilege, this wraps a keyword the caller has already built.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSAllOrDefaultPrivilege AllOrDefaultPrivilege(
			RSAllOrDefaultKeyword allOrDefault)
			=> CreateAllOrDefaultPrivilege(allOrDefault);
		[ExcludeFromCodeCoverage]
		internal RSAllOrDefaultPrivilege CreateAllOrDefaultPrivilege(RSAllOrDefaultKeyword allOrDefault)
			=> new(allOrDefault);
		/// <summary>
		/// EXTERNAL is built here, and the table-or-schema keyword is supplied by the caller.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSExternalObjectPrivilege ExternalObjectPrivilege(
			RSTableOrSchemaKeyword tableOrSchema,
			Comments comments = default)
			=> CreateExternalObjectPrivilege(
				SqlEmit.Instance.Keyword(AnsiKeyword.External, comments),
				tableOrSchema);
		[ExcludeFromCodeCoverage]
		internal RSExternalObjectPrivilege CreateExternalObjectPrivilege(SqlKeyword external, RSTableOrSchemaKeyword tableOrSchema)
			=> new(external, tableOrSchema);
		/// <summary>
		/// A null expression list becomes Sequence.Empty before the empty check in the Create step.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSLiteralExprPrivilege LiteralExprPrivilege(
			Sequence<SqlExpr, SqlComma> expression = null)
			=> CreateLiteralExprPrivilege(
				expression is null ? Sequence<SqlExpr, SqlComma>.Empty : expression);
		/// <summary>
		/// Uses the same split as CreateGeneratedAsIdentityBody: a default LocationInfo when the
		/// sequence is empty, and the one-argument constructor otherwise.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSLiteralExprPrivilege CreateLiteralExprPrivilege(Sequence<SqlExpr, SqlComma> expression)
		{
			if (expression.IsEmpty && expression.IsEmpty)
			{
				var location = default(LocationInfo);
				return new RSLiteralExprPrivilege(expression, ref location);
			}
			return new RSLiteralExprPrivilege(expression);
		}
		/// <summary>
		/// ALTER is an ANSI keyword and DATASHARE is an RS keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSAlterDataSharePrivilege AlterDataSharePrivilege(
			Comments comments = default)
			=> CreateAlterDataSharePrivilege(
				SqlEmit.Instance.Keyword(AnsiKeyword.Alter, comments),
				Instance.Keyword(Ast.Keyword.DataShare, comments));
		[ExcludeFromCodeCoverage]
		internal RSAlterDataSharePrivilege CreateAlterDataSharePrivilege(SqlKeyword alter, RSKeyword dataShare)
			=> new(alter, dataShare);
		/// <summary>
		/// ALTER DEFAULT PRIVILEGES is made entirely of ANSI keywords, each carrying the same
		/// comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSAlterDefaultPrivilege AlterDefaultPrivilege(
			Comments comments = default)
			=> CreateAlterDefaultPrivilege(
				SqlEmit.Instance.Keyword(AnsiKeyword.Alter, comments),
				SqlEmit.Instance.Keyword(AnsiKeyword.Default, comments),
				SqlEmit.Instance.Keyword(AnsiKeyword.Privileges, comments));
		[ExcludeFromCodeCoverage]
		internal RSAlterDefaultPrivilege CreateAlterDefaultPrivilege(SqlKeyword alter, SqlKeyword @default, SqlKeyword privileges)
			=> new(alter, @default, privileges);
	}
}
