/*
 * Builds syntax-tree nodes for export width, query band, user and profile modification, password,
 * role, startup, time zone and transform clauses, plus Comments bundles and typed keyword-value
 * tokens. Where a clause has fixed tokens, its public method creates them itself, through
 * SqlEmit.Instance for shared SQL keywords, operators and punctuators or through Instance for
 * dialect keywords, and gives each token the same comments value. It then passes those tokens and
 * the caller's child nodes, in grammar order, to an internal Create method that calls the node
 * constructor. Before that step, optional children given as nullable references or bool? flags
 * become Option values, and null sequences become empty sequences. The keyword-value methods at
 * the end instead build EmitMetadata from the language services and comments and pass it by
 * reference to the constructor.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using SqlKeywordKind = Miberia.AnsiSql.AST.Keyword;
using SqlOperatorKind = Miberia.AnsiSql.AST.Operator;
using SqlPunctuatorKind = Miberia.AnsiSql.AST.Punctuator;
using TdKeywordKind = Miberia.T12Data.Sql.Ast.Keyword;

namespace Miberia.T12Data.Sql.Ast {
	partial class TdEmit {
		#pragma warning disable SA1600

		/// <summary>
		/// The tokens are emitted in written order, dialect ExportWidth keyword then equals, and
		/// the same comments value goes to both tokens rather than to the clause as a whole.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdExportWidth ExportWidth(
			TdExportWidthValue profileValue,
			Comments comments = default)
			=> CreateExportWidth(
				Instance.Keyword(TdKeywordKind.ExportWidth, comments),
				SqlEmit.Instance.Operator(SqlOperatorKind.Equal, comments),
				profileValue);

		/// <summary>
		/// Takes tokens that are already built, so a caller holding tokens with their own comments
		/// can build the node without new tokens being emitted.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdExportWidth CreateExportWidth(
			TdKeyword exportWidth,
			SqlOperator equal,
			TdExportWidthValue profileValue)
			=> new TdExportWidth(
				exportWidth,
				equal,
				profileValue);

		/// <summary>
		/// The DEFAULT alternative of an export width value is the shared SQL Default keyword, not
		/// a dialect keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdExportWidthDefault ExportWidthDefault(
			Comments comments = default)
			=> CreateExportWidthDefault(
				SqlEmit.Instance.Keyword(SqlKeywordKind.Default, comments));

		[ExcludeFromCodeCoverage]
		internal TdExportWidthDefault CreateExportWidthDefault(
			SqlKeyword @default)
			=> new TdExportWidthDefault(
				@default);

		/// <summary>
		/// This name-valued alternative emits no token, so it takes no comments; any comments
		/// belong on the SqlName the caller passes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdExportWidthString ExportWidthString(
			SqlName @string)
			=> CreateExportWidthString(
				@string);

		[ExcludeFromCodeCoverage]
		internal TdExportWidthString CreateExportWidthString(
			SqlName @string)
			=> new TdExportWidthString(
				@string);


		/// <summary>
		/// FROM is followed directly by the database name, with no equals sign between them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdFromDatabase FromDatabase(
			SqlName databaseName,
			Comments comments = default)
			=> CreateFromDatabase(
				SqlEmit.Instance.Keyword(SqlKeywordKind.From, comments),
				databaseName);

		[ExcludeFromCodeCoverage]
		internal TdFromDatabase CreateFromDatabase(
			SqlKeyword from,
			SqlName databaseName)
			=> new TdFromDatabase(
				from,
				databaseName);

		/// <summary>
		/// HELP comes from the dialect keyword set while USER comes from the shared SQL set, and
		/// both get the same comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdHelpUser HelpUser(
			SqlName name,
			Comments comments = default)
			=> CreateHelpUser(
				Instance.Keyword(TdKeywordKind.Help, comments),
				SqlEmit.Instance.Keyword(SqlKeywordKind.User, comments),
				name);

		[ExcludeFromCodeCoverage]
		internal TdHelpUser CreateHelpUser(
			TdKeyword help,
			SqlKeyword user,
			SqlName name)
			=> new TdHelpUser(
				help,
				user,
				name);

			
		/// <summary>
		/// Gives five children in order: IGNORE, QUERY_BAND, VALUES, equals, then the caller's
		/// literal; only the literal comes from outside.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdIgnoreQueryBand IgnoreQueryBand(
			SqlLiteral nameValuePairs,
			Comments comments = default)
			=> CreateIgnoreQueryBand(
				SqlEmit.Instance.Keyword(SqlKeywordKind.Ignore, comments),
				Instance.Keyword(TdKeywordKind.Query_Band, comments),
				SqlEmit.Instance.Keyword(SqlKeywordKind.Values, comments),
				SqlEmit.Instance.Operator(SqlOperatorKind.Equal, comments),
				nameValuePairs);

		[ExcludeFromCodeCoverage]
		internal TdIgnoreQueryBand CreateIgnoreQueryBand(
			SqlKeyword ignore,
			TdKeyword query_Band,
			SqlKeyword values,
			SqlOperator equal,
			SqlLiteral nameValuePairs)
			=> new TdIgnoreQueryBand(
				ignore,
				query_Band,
				values,
				equal,
				nameValuePairs);

		/// <summary>
		/// MODIFY and PROFILE are always emitted; asProfileOptions defaults to null and goes
		/// through Option.New like any other value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdModifyProfile ModifyProfile(
			SqlName name,
			TdAsProfileOptions asProfileOptions = null,
			Comments comments = default)
			=> CreateModifyProfile(
				SqlEmit.Instance.Keyword(SqlKeywordKind.Modify, comments),
				SqlEmit.Instance.Keyword(SqlKeywordKind.Profile, comments),
				name,
				Option.New(asProfileOptions));

		[ExcludeFromCodeCoverage]
		internal TdModifyProfile CreateModifyProfile(
			SqlKeyword modify,
			SqlKeyword profile,
			SqlName name,
			Option<TdAsProfileOptions> asProfileOptions)
			=> new TdModifyProfile(
				modify,
				profile,
				name,
				asProfileOptions);

		/// <summary>
		/// Emits MODIFY USER, the name and the Aas keyword, then the first options, an optional
		/// comma and the last options. The comma flag has three states: true adds a Comma
		/// punctuator, false leaves Option&lt;SqlPunctuator&gt;.Empty, and null falls back to
		/// modifyUserCommaDefaultValue. For example, ModifyUser(n, comma: false) gives an empty
		/// comma option even when both option lists are set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdModifyUser ModifyUser(
			SqlName userName,
			TdModifyUserFirstOptions firstOptions = null,
			bool? comma = default(bool?),
			TdModifyUserLastOptions lastOptions = null,
			Comments comments = default)
			=> CreateModifyUser(
				SqlEmit.Instance.Keyword(SqlKeywordKind.Modify, comments),
				SqlEmit.Instance.Keyword(SqlKeywordKind.User, comments),
				userName,
				SqlEmit.Instance.Keyword(SqlKeywordKind.Aas, comments),
				Option.New(firstOptions),
				(comma ?? modifyUserCommaDefaultValue)
					? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(SqlPunctuatorKind.Comma, comments)
					: Option<SqlPunctuator>.Empty,
				Option.New(lastOptions));

		[ExcludeFromCodeCoverage]
		internal TdModifyUser CreateModifyUser(
			SqlKeyword modify,
			SqlKeyword user,
			SqlName userName,
			SqlKeyword aas,
			Option<TdModifyUserFirstOptions> firstOptions,
			Option<SqlPunctuator> comma,
			Option<TdModifyUserLastOptions> lastOptions)
			=> new TdModifyUser(
				modify,
				user,
				userName,
				aas,
				firstOptions,
				comma,
				lastOptions);

		/// <summary>
		/// A null argument is replaced by Sequence.Empty, so CreateModifyUserFirstOptions never
		/// gets null from this path.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdModifyUserFirstOptions ModifyUserFirstOptions(
			Sequence<TdOption, SqlComma> modifyUserFirstOptions = null)
			=> CreateModifyUserFirstOptions(modifyUserFirstOptions == null
				? Sequence<TdOption, SqlComma>.Empty 
				: modifyUserFirstOptions);

		[ExcludeFromCodeCoverage]
		internal TdModifyUserFirstOptions CreateModifyUserFirstOptions(
			Sequence<TdOption, SqlComma> modifyUserFirstOptions)
		{
			// An empty sequence takes the constructor overload that also receives a LocationInfo
			// by reference; a non-empty one uses the single-argument constructor.
			if (modifyUserFirstOptions.IsEmpty && modifyUserFirstOptions.IsEmpty) {
				// The location starts as default and is passed by ref, so the constructor can read
				// or write it; nothing here reads it afterwards.
				LocationInfo locationInfo=default(LocationInfo);
				return new TdModifyUserFirstOptions(modifyUserFirstOptions, ref locationInfo);
			}

			return new TdModifyUserFirstOptions(
				modifyUserFirstOptions);
		}

		/// <summary>
		/// Same as the first-options pair: null becomes Sequence.Empty before the Create step.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdModifyUserLastOptions ModifyUserLastOptions(
			Sequence<TdOption, SqlComma> modifyUserLastOptions = null)
			=> CreateModifyUserLastOptions(modifyUserLastOptions == null
				? Sequence<TdOption, SqlComma>.Empty
				: modifyUserLastOptions);

		[ExcludeFromCodeCoverage]
		internal TdModifyUserLastOptions CreateModifyUserLastOptions(
			Sequence<TdOption, SqlComma> modifyUserLastOptions)
		{
			// As with the first options, an empty list uses the overload with a default
			// LocationInfo passed by ref.
			if (modifyUserLastOptions.IsEmpty && modifyUserLastOptions.IsEmpty) {
				LocationInfo locationInfo=default(LocationInfo);
				return new TdModifyUserLastOptions(modifyUserLastOptions, ref locationInfo);
			}

			return new TdModifyUserLastOptions(
				modifyUserLastOptions);
		}

		/// <summary>
		/// The parentheses and DEFAULT are always emitted. NOT goes between the opening parenthesis
		/// and DEFAULT only when not is true, or when not is null and notDefaultNotDefaultValue is
		/// true. With not: true the children are (, NOT, DEFAULT, ).
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdNotDefault NotDefault(
			bool? not = default(bool?),
			Comments comments = default)
			=> CreateNotDefault(
				SqlEmit.Instance.Punctuator(SqlPunctuatorKind.Lpar, comments),
				(not ?? notDefaultNotDefaultValue)
					? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(SqlKeywordKind.Not, comments)
					: Option<SqlKeyword>.Empty,
				SqlEmit.Instance.Keyword(SqlKeywordKind.Default, comments),
				SqlEmit.Instance.Punctuator(SqlPunctuatorKind.Rpar, comments));

		[ExcludeFromCodeCoverage]
		internal TdNotDefault CreateNotDefault(
			SqlPunctuator lpar,
			Option<SqlKeyword> not,
			SqlKeyword @default,
			SqlPunctuator rpar)
			=> new TdNotDefault(
				lpar,
				not,
				@default,
				rpar);

		/// <summary>
		/// ATTRIBUTES sits between PASSWORD and the equals sign and follows the same three-state
		/// rule, with passwordAttributesDefaultValue used when the flag is null. The value is any
		/// SqlExpr, and its form is not checked here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdPassword Password(
			SqlExpr expression,
			bool? attributes = default(bool?),
			Comments comments = default)
			=> CreatePassword(
				Instance.Keyword(TdKeywordKind.Password, comments),
				(attributes ?? passwordAttributesDefaultValue)
					? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(SqlKeywordKind.Attributes, comments)
					: Option<SqlKeyword>.Empty,
				SqlEmit.Instance.Operator(SqlOperatorKind.Equal, comments),
				expression);

		[ExcludeFromCodeCoverage]
		internal TdPassword CreatePassword(
			TdKeyword password,
			Option<SqlKeyword> attributes,
			SqlOperator equal,
			SqlExpr expression)
			=> new TdPassword(
				password,
				attributes,
				equal,
				expression);

		/// <summary>
		/// PROFILE comes from the shared SQL keyword set, while PASSWORD and STARTUP come from
		/// dialect keywords; the value is any TdProfileValue the caller builds.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdProfile Profile(
			TdProfileValue profileValue,
			Comments comments = default)
			=> CreateProfile(
				SqlEmit.Instance.Keyword(SqlKeywordKind.Profile, comments),
				SqlEmit.Instance.Operator(SqlOperatorKind.Equal, comments),
				profileValue);

		[ExcludeFromCodeCoverage]
		internal TdProfile CreateProfile(
			SqlKeyword profile,
			SqlOperator equal,
			TdProfileValue profileValue)
			=> new TdProfile(
				profile,
				equal,
				profileValue);

		[ExcludeFromCodeCoverage]
		public TdProfileIdent ProfileIdent(
			SqlName id)
			=> CreateProfileIdent(
				id);

		[ExcludeFromCodeCoverage]
		internal TdProfileIdent CreateProfileIdent(
			SqlName id)
			=> new TdProfileIdent(
				id);

		/// <summary>
		/// The NULL alternative of a profile value is one shared Null keyword that carries the
		/// comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdProfileNull ProfileNull(
			Comments comments = default)
			=> CreateProfileNull(
				SqlEmit.Instance.Keyword(SqlKeywordKind.Null, comments));

		[ExcludeFromCodeCoverage]
		internal TdProfileNull CreateProfileNull(
			SqlKeyword @null)
			=> new TdProfileNull(
				@null);

		/// <summary>
		/// The optional NotDefault node comes after the literal. This method does not build it, so
		/// callers create it with NotDefault and pass it in, or leave it null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdQueryBand QueryBand(
			SqlLiteral nameValuePairs,
			TdNotDefault notDefault = null,
			Comments comments = default)
			=> CreateQueryBand(
				Instance.Keyword(TdKeywordKind.Query_Band, comments),
				SqlEmit.Instance.Operator(SqlOperatorKind.Equal, comments),
				nameValuePairs,
				Option.New(notDefault));

		[ExcludeFromCodeCoverage]
		internal TdQueryBand CreateQueryBand(
			TdKeyword query_Band,
			SqlOperator equal,
			SqlLiteral nameValuePairs,
			Option<TdNotDefault> notDefault)
			=> new TdQueryBand(
				query_Band,
				equal,
				nameValuePairs,
				notDefault);

		/// <summary>
		/// Wraps a name only and emits no tokens, so it has no comments parameter.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdRoleIdentValue RoleIdentValue(
			SqlName id)
			=> CreateRoleIdentValue(
				id);

		[ExcludeFromCodeCoverage]
		internal TdRoleIdentValue CreateRoleIdentValue(
			SqlName id)
			=> new TdRoleIdentValue(
				id);

		/// <summary>
		/// Emits SET and ROLE from the shared keyword set, followed by the caller's role option
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdSetRole SetRole(
			TdSetRoleOption roleOption,
			Comments comments = default)
			=> CreateSetRole(
				SqlEmit.Instance.Keyword(SqlKeywordKind.Set, comments),
				SqlEmit.Instance.Keyword(SqlKeywordKind.Role, comments),
				roleOption);

		[ExcludeFromCodeCoverage]
		internal TdSetRole CreateSetRole(
			SqlKeyword set,
			SqlKeyword role,
			TdSetRoleOption roleOption)
			=> new TdSetRole(
				set,
				role,
				roleOption);


		/// <summary>
		/// Has no comments parameter; any comments sit on the keyword node passed in.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdSetRoleKeyword SetRoleKeyword(
			TdSetRoleValuesKeyword keyword)
			=> CreateSetRoleKeyword(
				keyword);

		[ExcludeFromCodeCoverage]
		internal TdSetRoleKeyword CreateSetRoleKeyword(
			TdSetRoleValuesKeyword keyword)
			=> new TdSetRoleKeyword(
				keyword);

		[ExcludeFromCodeCoverage]
		public TdSetRoleName SetRoleName(
			SqlName name)
			=> CreateSetRoleName(
				name);

		[ExcludeFromCodeCoverage]
		internal TdSetRoleName CreateSetRoleName(
			SqlName name)
			=> new TdSetRoleName(
				name);


		/// <summary>
		/// The value is named quotedString but typed SqlExpr, so any expression is accepted; only
		/// STARTUP and equals are emitted here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdStartup Startup(
			SqlExpr quotedString,
			Comments comments = default)
			=> CreateStartup(
				Instance.Keyword(TdKeywordKind.Startup, comments),
				SqlEmit.Instance.Operator(SqlOperatorKind.Equal, comments),
				quotedString);

		[ExcludeFromCodeCoverage]
		internal TdStartup CreateStartup(
			TdKeyword startup,
			SqlOperator equal,
			SqlExpr quotedString)
			=> new TdStartup(
				startup,
				equal,
				quotedString);

		/// <summary>
		/// TIME and ZONE are two separate keyword tokens followed by equals, and each of the three
		/// gets the same comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdTimeZone TimeZone(
			TdTimeZoneValues timeZoneValues,
			Comments comments = default)
			=> CreateTimeZone(
				SqlEmit.Instance.Keyword(SqlKeywordKind.Time, comments),
				SqlEmit.Instance.Keyword(SqlKeywordKind.Zone, comments),
				SqlEmit.Instance.Operator(SqlOperatorKind.Equal, comments),
				timeZoneValues);

		[ExcludeFromCodeCoverage]
		internal TdTimeZone CreateTimeZone(
			SqlKeyword time,
			SqlKeyword zone,
			SqlOperator equal,
			TdTimeZoneValues timeZoneValues)
			=> new TdTimeZone(
				time,
				zone,
				equal,
				timeZoneValues);

		/// <summary>
		/// The public parameters put the string first so the sign can be optional, but the Create
		/// step and the node take the sign first, matching its place before the string.
		/// TimeZoneString(s) passes Option.New(null) as the sign.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdTimeZoneString TimeZoneString(
			SqlExpr timeZoneString,
			SqlSign sign = null)
			=> CreateTimeZoneString(
				Option.New(sign),
				timeZoneString);

		[ExcludeFromCodeCoverage]
		internal TdTimeZoneString CreateTimeZoneString(
			Option<SqlSign> sign,
			SqlExpr timeZoneString)
			=> new TdTimeZoneString(
				sign,
				timeZoneString);

		/// <summary>
		/// Wraps the caller's TdTimeZoneKeywordEnum node and adds no tokens or comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdTimeZoneValuesEnums TimeZoneValuesEnums(
			TdTimeZoneKeywordEnum timeZoneEnums)
			=> CreateTimeZoneValuesEnums(
				timeZoneEnums);

		[ExcludeFromCodeCoverage]
		internal TdTimeZoneValuesEnums CreateTimeZoneValuesEnums(
			TdTimeZoneKeywordEnum timeZoneEnums)
			=> new TdTimeZoneValuesEnums(
				timeZoneEnums);

		/// <summary>
		/// A null expression list becomes Sequence.Empty, so Transform() still gives TRANSFORM ( )
		/// with both parentheses present.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdTransform Transform(
			Sequence<SqlExpr, SqlComma> expression = null,
			Comments comments = default)
			=> CreateTransform(
				SqlEmit.Instance.Keyword(SqlKeywordKind.Transform, comments),
				SqlEmit.Instance.Punctuator(SqlPunctuatorKind.Lpar, comments),
                expression == null 
					? Sequence<SqlExpr, SqlComma>.Empty 
					: expression,
				SqlEmit.Instance.Punctuator(SqlPunctuatorKind.Rpar, comments));

		[ExcludeFromCodeCoverage]
		internal TdTransform CreateTransform(
			SqlKeyword transform,
			SqlPunctuator lpar,
			Sequence<SqlExpr, SqlComma> expression,
			SqlPunctuator rpar)
			=> new TdTransform(
				transform,
				lpar,
				expression,
				rpar);

		/// <summary>
		/// Starts from default(Comments) and passes the above, left, right and below sequences to
		/// Add by name; any argument left out reaches Add as null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Comments Comments(
					Sequence<IComment> above = null,
					Sequence<IComment> left = null,
					Sequence<IComment> right = null,
					Sequence<IComment> below = null)
				=> default(Comments).Add(
					above: above,
					left: left,
					right: right,
					below: below);

		/// <summary>
		/// Like the overload above, but atomText also goes to Add, with all five arguments passed
		/// by position in parameter order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Comments Comments(
			string atomText,
			Sequence<IComment> above = null,
			Sequence<IComment> left = null,
			Sequence<IComment> right = null,
			Sequence<IComment> below = null)
				=> default(Comments).Add(
					atomText, above, left, right, below);

		/// <summary>
		/// Each keyword-value method below has this shape, differing only in the enum kind and node
		/// type. The comments and TdLanguageServices.Instance are turned into EmitMetadata, which
		/// is handed to the node constructor with the kind.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdAfterJournalValuesKeyword AfterJournalValuesKeyword(AfterJournalValues kind, Comments comments = default)			
		{
			// The local is the storage CreateEmitMetadata receives by ref; a new default is made
			// on each call, so no metadata is shared between tokens.
			Zenletia.Common.AST.EmitMetadata metadata = default;
			// The call is taken with ref, so the constructor gets a reference to the metadata
			// rather than a copy.
			return new TdAfterJournalValuesKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref metadata));
		}

		/// <summary>
		/// Same shape as AfterJournalValuesKeyword; the parameter type shares the method's name and
		/// is the enum kind passed to the constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdBeginOrEndKeyword BeginOrEndKeyword(BeginOrEndKeyword kind, Comments comments = default)			
		{
			Zenletia.Common.AST.EmitMetadata metadata = default;
			return new TdBeginOrEndKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref metadata));
		}

		/// <summary>
		/// Same metadata path, for a BinaryJson kind.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdBinaryJsonKeyword BinaryJsonKeyword(BinaryJson kind, Comments comments = default)			
		{
			Zenletia.Common.AST.EmitMetadata metadata = default;
			return new TdBinaryJsonKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref metadata));
		}

		[ExcludeFromCodeCoverage]
		public TdBlockCompressionValueKeyword BlockCompressionValueKeyword(BlockCompressionValue kind, Comments comments = default)			
		{
			Zenletia.Common.AST.EmitMetadata metadata = default;
			return new TdBlockCompressionValueKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref metadata));
		}

		/// <summary>
		/// Same metadata path, for a CalendarValues kind.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdCalendarValueKeyword CalendarValueKeyword(CalendarValues kind, Comments comments = default)			
		{
			Zenletia.Common.AST.EmitMetadata metadata = default;
			return new TdCalendarValueKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref metadata));
		}

		[ExcludeFromCodeCoverage]
		public TdCharacterSetKeyword CharacterSetKeyword(CharacterSetKeyword kind, Comments comments = default)			
		{
			Zenletia.Common.AST.EmitMetadata metadata = default;
			return new TdCharacterSetKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref metadata));
		}

		/// <summary>
		/// Same metadata path, for a CollationValues kind.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdCollationValueKeyword CollationValueKeyword(CollationValues kind, Comments comments = default)			
		{
			Zenletia.Common.AST.EmitMetadata metadata = default;
			return new TdCollationValueKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref metadata));
		}

		[ExcludeFromCodeCoverage]
		public TdCurrentSequencedKeyword CurrentSequencedKeyword(CurrentSequencedKeyword kind, Comments comments = default)			
		{
			Zenletia.Common.AST.EmitMetadata metadata = default;
			return new TdCurrentSequencedKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref metadata));
		}

		/// <summary>
		/// Same metadata path, for a DatasetStorageFormatKeyword kind.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdDatasetStorageFormatKeyword DatasetStorageFormatKeyword(DatasetStorageFormatKeyword kind, Comments comments = default)			
		{
			Zenletia.Common.AST.EmitMetadata metadata = default;
			return new TdDatasetStorageFormatKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref metadata));
		}

		[ExcludeFromCodeCoverage]
		public TdDateformKeyword DateformKeyword(DateformValues kind, Comments comments = default)			
		{
			Zenletia.Common.AST.EmitMetadata metadata = default;
			return new TdDateformKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref metadata));
		}

		/// <summary>
		/// Same metadata path, for a DocumentContentKeyword kind.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdDocumentContentKeyword DocumentContentKeyword(DocumentContentKeyword kind, Comments comments = default)			
		{
			Zenletia.Common.AST.EmitMetadata metadata = default;
			return new TdDocumentContentKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref metadata));
		}

		/// <summary>
		/// Last of the keyword-value methods, with a fresh metadata local per call as in the
		/// others.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdDocumentContentSequenceKeyword DocumentContentSequenceKeyword(DocumentContentSequenceKeyword kind, Comments comments = default)			
		{
			Zenletia.Common.AST.EmitMetadata metadata = default;
			return new TdDocumentContentSequenceKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref metadata));
		}

		#pragma warning restore SA1600
	}
}
