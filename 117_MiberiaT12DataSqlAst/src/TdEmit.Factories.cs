/*
 * Builds dialect-specific syntax tree nodes for casts, time-zone values, column constraints,
 * compression phrases, condition handlers and routine characteristics, as part of the partial
 * TdEmit factory class. Each node kind has a public method that fills in optional arguments and
 * creates the fixed keyword and punctuation tokens. It then hands the finished parts to an
 * internal Create method, which in most cases only calls the node's constructor. Shared SQL
 * keywords come from SqlEmit.Instance and dialect keywords from this class's Instance. Methods
 * that take a comments argument pass that one value to every token they create, and boolean flags
 * left null fall back to per-node default fields of the class.
 */
namespace Miberia.T12Data.Sql.Ast
{
    public partial class TdEmit : Zenletia.Common.AST.Emit
    {
		/// <summary>
		/// Builds a cast argument from a data type, an optional leading comma and a comma-separated
		/// list of data attributes. As on every method here, the attribute keeps the factory out of
		/// code-coverage measurement.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdCastArgumentByType CastArgumentByType(Miberia.AnsiSql.AST.SqlDataType dataType, bool? comma = default(bool?), Zenletia.Common.AST.Sequence<TdDataTypeAttribute, Miberia.AnsiSql.AST.SqlComma> dataAttributes = default(Zenletia.Common.AST.Sequence<TdDataTypeAttribute, Miberia.AnsiSql.AST.SqlComma>), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
			// The nullable flag picks the comma: null reads castArgumentByTypeCommaDefaultValue,
			// otherwise the given value is used. True creates a Comma punctuator carrying the
			// comments, and false gives an empty Option, so no comma is emitted. For example,
			// comma: false with two attributes yields a node with no comma and the two-item
			// sequence. A null attribute list becomes Sequence.Empty rather than null.
			return CreateCastArgumentByType(dataType, (comma == null ? castArgumentByTypeCommaDefaultValue : comma.Value) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Empty, dataAttributes == null ? Zenletia.Common.AST.Sequence<TdDataTypeAttribute, Miberia.AnsiSql.AST.SqlComma>.Empty : dataAttributes);
        }
		/// <summary>
		/// Internal counterpart that takes already-built parts and does no defaulting, so callers
		/// must pass a non-null sequence and an Option for the comma themselves.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdCastArgumentByType CreateCastArgumentByType(Miberia.AnsiSql.AST.SqlDataType dataType, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> comma, Zenletia.Common.AST.Sequence<TdDataTypeAttribute, Miberia.AnsiSql.AST.SqlComma> dataAttributes)
        {
			return new TdCastArgumentByType(dataType, comma, dataAttributes);
        }
		/// <summary>
		/// Wraps a single data type attribute as a cast target; no tokens are added and the
		/// attribute is passed through unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdDataAttributeCastTarget DataAttributeCastTarget(TdDataTypeAttribute dataAttribute)
        {
			return CreateDataAttributeCastTarget(dataAttribute);
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdDataAttributeCastTarget CreateDataAttributeCastTarget(TdDataTypeAttribute dataAttribute)
        {
			return new TdDataAttributeCastTarget(dataAttribute);
        }
		/// <summary>
		/// Same shape as the cast-target factory, but yields the format-target node that
		/// FormatArgument below expects inside its parentheses.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdDataAttributeFormatTarget DataAttributeFormatTarget(TdDataTypeAttribute dataAttribute)
        {
			return CreateDataAttributeFormatTarget(dataAttribute);
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdDataAttributeFormatTarget CreateDataAttributeFormatTarget(TdDataTypeAttribute dataAttribute)
        {
			return new TdDataAttributeFormatTarget(dataAttribute);
        }
		/// <summary>
		/// Builds a date/time cast target. The time zone and the attribute are optional and are
		/// wrapped with Option.New, so leaving them at their null defaults hands null to Option.New
		/// rather than skipping the call.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdDateCastTarget DateCastTarget(Miberia.AnsiSql.AST.SqlDateTime dateTime, TdAtTimeZone timezone = default(TdAtTimeZone), TdDataTypeAttribute dataAttribute = default(TdDataTypeAttribute))
        {
			return CreateDateCastTarget(dateTime, Zenletia.Common.AST.Option.New<TdAtTimeZone>(timezone), Zenletia.Common.AST.Option.New<TdDataTypeAttribute>(dataAttribute));
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdDateCastTarget CreateDateCastTarget(Miberia.AnsiSql.AST.SqlDateTime dateTime, Zenletia.Common.AST.Option<TdAtTimeZone> timezone, Zenletia.Common.AST.Option<TdDataTypeAttribute> dataAttribute)
        {
			return new TdDateCastTarget(dateTime, timezone, dataAttribute);
        }
		/// <summary>
		/// Wraps an arbitrary expression as a cast target with no extra tokens.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdExpressionCastTarget ExpressionCastTarget(Miberia.AnsiSql.AST.SqlExpr expression)
        {
			return CreateExpressionCastTarget(expression);
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdExpressionCastTarget CreateExpressionCastTarget(Miberia.AnsiSql.AST.SqlExpr expression)
        {
			return new TdExpressionCastTarget(expression);
        }
		/// <summary>
		/// Builds a parenthesised format argument around a format target.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdFormatArgument FormatArgument(TdDataAttributeFormatTarget formatAttribute, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
			// Lpar and Rpar are both created here from the same comments value, so any comments
			// given end up attached to both parentheses; the target sits between them in the node.
			return CreateFormatArgument(Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), formatAttribute, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdFormatArgument CreateFormatArgument(Miberia.AnsiSql.AST.SqlPunctuator lpar, TdDataAttributeFormatTarget formatAttribute, Miberia.AnsiSql.AST.SqlPunctuator rpar)
        {
			return new TdFormatArgument(lpar, formatAttribute, rpar);
        }
		/// <summary>
		/// Builds the LOCAL value node from the single shared Local keyword.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdLocalValue LocalValue(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
			return CreateLocalValue(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Local, comments));
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdLocalValue CreateLocalValue(Miberia.AnsiSql.AST.SqlKeyword local)
        {
			return new TdLocalValue(local);
        }
		/// <summary>
		/// Builds a SOURCE value with optional TIME and ZONE keywords that follow it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdSourceValue SourceValue(bool? time = default(bool?), bool? zone = default(bool?), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
			// Each flag is resolved separately: null takes the matching default field, true
			// creates the keyword, and false leaves an empty Option. For instance,
			// SourceValue(time: true, zone: false) gives SOURCE TIME with no ZONE, while
			// SourceValue() depends entirely on sourceValueTimeDefaultValue and
			// sourceValueZoneDefaultValue. The two flags are not tied together, so TIME can appear
			// without ZONE and ZONE without TIME.
			return CreateSourceValue(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Source, comments), (time == null ? sourceValueTimeDefaultValue : time.Value) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Time, comments) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty, (zone == null ? sourceValueZoneDefaultValue : zone.Value) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Zone, comments) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty);
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdSourceValue CreateSourceValue(Miberia.AnsiSql.AST.SqlKeyword source, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> time, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> zone)
        {
			return new TdSourceValue(source, time, zone);
        }
		/// <summary>
		/// Builds a time-zone value whose optional TIME and ZONE keywords precede the expression.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdTimeZoneValue TimeZoneValue(Miberia.AnsiSql.AST.SqlExpr expr, bool? time = default(bool?), bool? zone = default(bool?), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
			// The public signature takes the expression first, but it is passed last to
			// CreateTimeZoneValue, matching the token order TIME ZONE expr. The flags resolve
			// through the timeZoneValue default fields in the same way as in SourceValue.
			return CreateTimeZoneValue((time == null ? timeZoneValueTimeDefaultValue : time.Value) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Time, comments) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty, (zone == null ? timeZoneValueZoneDefaultValue : zone.Value) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Zone, comments) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty, expr);
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdTimeZoneValue CreateTimeZoneValue(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> time, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> zone, Miberia.AnsiSql.AST.SqlExpr expr)
        {
			return new TdTimeZoneValue(time, zone, expr);
        }
		/// <summary>
		/// Wraps an existing with/without time zone clause as a data type attribute without adding
		/// tokens.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdWithTimeZoneAttribute WithTimeZoneAttribute(Miberia.AnsiSql.AST.SqlWithWithoutTimeZone withTimeZone)
        {
			return CreateWithTimeZoneAttribute(withTimeZone);
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdWithTimeZoneAttribute CreateWithTimeZoneAttribute(Miberia.AnsiSql.AST.SqlWithWithoutTimeZone withTimeZone)
        {
			return new TdWithTimeZoneAttribute(withTimeZone);
        }
		/// <summary>
		/// Builds a BETWEEN column constraint with an optional constraint name and an optional NOT.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdBetweenColumnConstraint BetweenColumnConstraint(Miberia.AnsiSql.AST.SqlExpr expr1, Miberia.AnsiSql.AST.SqlExpr expr2, Miberia.AnsiSql.AST.SqlConstraintNameDefinition nameDefinition = default(Miberia.AnsiSql.AST.SqlConstraintNameDefinition), Miberia.AnsiSql.AST.SqlNotKeywordBase not = default(Miberia.AnsiSql.AST.SqlNotKeywordBase), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
			// Arguments are reordered into token order: name definition, NOT, BETWEEN, expr1, AND,
			// expr2, and both keywords take the same comments. Leaving not as null hands null to
			// Option.New; that is how a caller asks for a constraint without NOT.
			return CreateBetweenColumnConstraint(Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlConstraintNameDefinition>(nameDefinition), Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlNotKeywordBase>(not), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Between, comments), expr1, Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.And, comments), expr2);
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdBetweenColumnConstraint CreateBetweenColumnConstraint(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlConstraintNameDefinition> nameDefinition, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlNotKeywordBase> not, Miberia.AnsiSql.AST.SqlKeyword between, Miberia.AnsiSql.AST.SqlExpr expr1, Miberia.AnsiSql.AST.SqlKeyword and, Miberia.AnsiSql.AST.SqlExpr expr2)
        {
			return new TdBetweenColumnConstraint(nameDefinition, not, between, expr1, and, expr2);
        }
		/// <summary>
		/// Builds a CASESPECIFIC constraint from a ready-made phrase; only the constraint name is
		/// optional.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdCaseSpecificColumnConstraint CaseSpecificColumnConstraint(TdCaseSpecificPhrase caseSpecificPhrase, Miberia.AnsiSql.AST.SqlConstraintNameDefinition nameDefinition = default(Miberia.AnsiSql.AST.SqlConstraintNameDefinition))
        {
			return CreateCaseSpecificColumnConstraint(Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlConstraintNameDefinition>(nameDefinition), caseSpecificPhrase);
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdCaseSpecificColumnConstraint CreateCaseSpecificColumnConstraint(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlConstraintNameDefinition> nameDefinition, TdCaseSpecificPhrase caseSpecificPhrase)
        {
			return new TdCaseSpecificColumnConstraint(nameDefinition, caseSpecificPhrase);
        }
		/// <summary>
		/// Builds a COMPRESS column constraint where both arguments are optional.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdCompressColumnConstraint CompressColumnConstraint(Miberia.AnsiSql.AST.SqlConstraintNameDefinition nameDefinition = default(Miberia.AnsiSql.AST.SqlConstraintNameDefinition), TdCompressPhrase compressPhrase = default(TdCompressPhrase))
        {
			// When no phrase is given, one is made by CompressPhrase with its own defaults, that
			// is, the COMPRESS keyword with no body and default comments. So this path never
			// stores a null phrase in the node.
			return CreateCompressColumnConstraint(Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlConstraintNameDefinition>(nameDefinition), compressPhrase == null ? Instance.CompressPhrase() : compressPhrase);
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdCompressColumnConstraint CreateCompressColumnConstraint(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlConstraintNameDefinition> nameDefinition, TdCompressPhrase compressPhrase)
        {
			return new TdCompressColumnConstraint(nameDefinition, compressPhrase);
        }
		/// <summary>
		/// Pairs a COMPRESS USING clause with its DECOMPRESS USING clause, both required, with the
		/// optional name placed first in the node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdCompressUsingColumnConstraint CompressUsingColumnConstraint(TdCompressUsing compressUsing, TdDecompressUsing decompressUsing, Miberia.AnsiSql.AST.SqlConstraintNameDefinition nameDefinition = default(Miberia.AnsiSql.AST.SqlConstraintNameDefinition))
        {
			return CreateCompressUsingColumnConstraint(Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlConstraintNameDefinition>(nameDefinition), compressUsing, decompressUsing);
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdCompressUsingColumnConstraint CreateCompressUsingColumnConstraint(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlConstraintNameDefinition> nameDefinition, TdCompressUsing compressUsing, TdDecompressUsing decompressUsing)
        {
			return new TdCompressUsingColumnConstraint(nameDefinition, compressUsing, decompressUsing);
        }
		/// <summary>
		/// Mirror of CompressUsingColumnConstraint: the decompress clause comes first in both the
		/// parameters and the node, so the two orders of the clauses map to distinct node types.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdDecompressUsingColumnConstraint DecompressUsingColumnConstraint(TdDecompressUsing decompressUsing, TdCompressUsing compressUsing, Miberia.AnsiSql.AST.SqlConstraintNameDefinition nameDefinition = default(Miberia.AnsiSql.AST.SqlConstraintNameDefinition))
        {
			return CreateDecompressUsingColumnConstraint(Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlConstraintNameDefinition>(nameDefinition), decompressUsing, compressUsing);
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdDecompressUsingColumnConstraint CreateDecompressUsingColumnConstraint(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlConstraintNameDefinition> nameDefinition, TdDecompressUsing decompressUsing, TdCompressUsing compressUsing)
        {
			return new TdDecompressUsingColumnConstraint(nameDefinition, decompressUsing, compressUsing);
        }
		/// <summary>
		/// Takes the same phrase type as the case-specific factory; only the resulting node type
		/// tells the two forms apart, and the phrase passed in is not checked here.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdNotCaseSpecificColumnConstraint NotCaseSpecificColumnConstraint(TdCaseSpecificPhrase notCaseSpecificPhrase, Miberia.AnsiSql.AST.SqlConstraintNameDefinition nameDefinition = default(Miberia.AnsiSql.AST.SqlConstraintNameDefinition))
        {
			return CreateNotCaseSpecificColumnConstraint(Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlConstraintNameDefinition>(nameDefinition), notCaseSpecificPhrase);
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdNotCaseSpecificColumnConstraint CreateNotCaseSpecificColumnConstraint(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlConstraintNameDefinition> nameDefinition, TdCaseSpecificPhrase notCaseSpecificPhrase)
        {
			return new TdNotCaseSpecificColumnConstraint(nameDefinition, notCaseSpecificPhrase);
        }
		/// <summary>
		/// Builds a temporal column constraint around the given option, with an optional constraint
		/// name placed first.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdTemporalColumnConstraint TemporalColumnConstraint(TdTemporalOption temporalConstraint, Miberia.AnsiSql.AST.SqlConstraintNameDefinition nameDefinition = default(Miberia.AnsiSql.AST.SqlConstraintNameDefinition))
        {
			return CreateTemporalColumnConstraint(Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlConstraintNameDefinition>(nameDefinition), temporalConstraint);
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdTemporalColumnConstraint CreateTemporalColumnConstraint(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlConstraintNameDefinition> nameDefinition, TdTemporalOption temporalConstraint)
        {
			return new TdTemporalColumnConstraint(nameDefinition, temporalConstraint);
        }
		/// <summary>
		/// Builds a column definition in this order: name, options before the type, optional type,
		/// and options after the type.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdColumnDefinition ColumnDefinition(Miberia.AnsiSql.AST.SqlName columnName, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlColumnDefinitionOption> posColumnOptions = default(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlColumnDefinitionOption>), Miberia.AnsiSql.AST.SqlDataType columnType = default(Miberia.AnsiSql.AST.SqlDataType), Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlColumnDefinitionOption> columnOptions = default(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlColumnDefinitionOption>))
        {
			// Both option lists turn null into Sequence.Empty, while the type is wrapped with
			// Option.New. A definition given only a name therefore passes an empty list on each
			// side and Option.New applied to null for the type.
			return CreateColumnDefinition(columnName, posColumnOptions == null ? Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlColumnDefinitionOption>.Empty : posColumnOptions, Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlDataType>(columnType), columnOptions == null ? Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlColumnDefinitionOption>.Empty : columnOptions);
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdColumnDefinition CreateColumnDefinition(Miberia.AnsiSql.AST.SqlName columnName, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlColumnDefinitionOption> posColumnOptions, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlDataType> columnType, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlColumnDefinitionOption> columnOptions)
        {
			return new TdColumnDefinition(columnName, posColumnOptions, columnType, columnOptions);
        }
		/// <summary>
		/// Wraps a bare name with no object-kind keyword; it is the counterpart of ObjectName
		/// below.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdCommentOnObjectNameOnly CommentOnObjectNameOnly(Miberia.AnsiSql.AST.SqlName objectName)
        {
			return CreateCommentOnObjectNameOnly(objectName);
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdCommentOnObjectNameOnly CreateCommentOnObjectNameOnly(Miberia.AnsiSql.AST.SqlName objectName)
        {
			return new TdCommentOnObjectNameOnly(objectName);
        }
		/// <summary>
		/// Pairs an object-kind keyword with the name. Unlike most factories here, the keyword is a
		/// ready node supplied by the caller, not one created in this method.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdObjectName ObjectName(TdObjectNameKeyword keyword, Miberia.AnsiSql.AST.SqlName objectName)
        {
			return CreateObjectName(keyword, objectName);
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdObjectName CreateObjectName(TdObjectNameKeyword keyword, Miberia.AnsiSql.AST.SqlName objectName)
        {
			return new TdObjectName(keyword, objectName);
        }
		/// <summary>
		/// Wraps one compress value, which is either a literal expression or a keyword, held as a
		/// Choice of the two.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdCompressConstant CompressConstant(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlLiteralExpr, Miberia.AnsiSql.AST.SqlKeyword> constant)
        {
			return CreateCompressConstant(constant);
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdCompressConstant CreateCompressConstant(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlLiteralExpr, Miberia.AnsiSql.AST.SqlKeyword> constant)
        {
			return new TdCompressConstant(constant);
        }
		/// <summary>
		/// Builds the parenthesised list of compress values.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdCompressConstantSequence CompressConstantSequence(Zenletia.Common.AST.Sequence<TdCompressConstant, Miberia.AnsiSql.AST.SqlComma> values = default(Zenletia.Common.AST.Sequence<TdCompressConstant, Miberia.AnsiSql.AST.SqlComma>), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
			// A null list becomes Sequence.Empty, so a call with no values still yields the
			// parentheses with nothing between them. Lpar and Rpar share the comments.
			return CreateCompressConstantSequence(Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), values == null ? Zenletia.Common.AST.Sequence<TdCompressConstant, Miberia.AnsiSql.AST.SqlComma>.Empty : values, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdCompressConstantSequence CreateCompressConstantSequence(Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<TdCompressConstant, Miberia.AnsiSql.AST.SqlComma> values, Miberia.AnsiSql.AST.SqlPunctuator rpar)
        {
			return new TdCompressConstantSequence(lpar, values, rpar);
        }
		/// <summary>
		/// Builds the COMPRESS phrase with an optional body; the keyword comes from this class's
		/// Instance as a dialect keyword, not from SqlEmit.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdCompressPhrase CompressPhrase(TdCompressBody body = default(TdCompressBody), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
			return CreateCompressPhrase(Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Compress, comments), Zenletia.Common.AST.Option.New<TdCompressBody>(body));
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdCompressPhrase CreateCompressPhrase(TdKeyword compress, Zenletia.Common.AST.Option<TdCompressBody> body)
        {
			return new TdCompressPhrase(compress, body);
        }
		/// <summary>
		/// Builds COMPRESS USING followed by the function name. COMPRESS is taken from the dialect
		/// keywords and USING from the shared SQL keywords, both with the same comments.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdCompressUsing CompressUsing(Miberia.AnsiSql.AST.SqlName compressUdf, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
			return CreateCompressUsing(Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Compress, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments), compressUdf);
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdCompressUsing CreateCompressUsing(TdKeyword compress, Miberia.AnsiSql.AST.SqlKeyword @using, Miberia.AnsiSql.AST.SqlName compressUdf)
        {
			return new TdCompressUsing(compress, @using, compressUdf);
        }
		/// <summary>
		/// Same shape as CompressUsing, but with the dialect DECOMPRESS keyword.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdDecompressUsing DecompressUsing(Miberia.AnsiSql.AST.SqlName decompressUdf, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
			return CreateDecompressUsing(Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Decompress, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments), decompressUdf);
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdDecompressUsing CreateDecompressUsing(TdKeyword decompress, Miberia.AnsiSql.AST.SqlKeyword @using, Miberia.AnsiSql.AST.SqlName decompressUdf)
        {
			return new TdDecompressUsing(decompress, @using, decompressUdf);
        }
		/// <summary>
		/// Builds a condition handler; the name precedes the CONDITION keyword in both the
		/// parameter order and the node order.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdConditionHandler ConditionHandler(Miberia.AnsiSql.AST.SqlName conditionName, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
			return CreateConditionHandler(conditionName, Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Condition, comments));
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdConditionHandler CreateConditionHandler(Miberia.AnsiSql.AST.SqlName conditionName, Miberia.AnsiSql.AST.SqlKeyword condition)
        {
			return new TdConditionHandler(conditionName, condition);
        }
		/// <summary>
		/// Builds a handler body with optional BEGIN and END and a list of statements between them.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdHandlerMultipleStatements HandlerMultipleStatements(bool? begin = default(bool?), Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlStatement> handlerStatements = default(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlStatement>), bool? end_ = default(bool?), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
			// BEGIN and END are resolved independently from their own flags and default fields, so
			// either can be present without the other. A null statement list becomes
			// Sequence.Empty before the Create step.
			return CreateHandlerMultipleStatements((begin == null ? handlerMultipleStatementsBeginDefaultValue : begin.Value) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Begin, comments) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty, handlerStatements == null ? Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlStatement>.Empty : handlerStatements, (end_ == null ? handlerMultipleStatementsEnd_DefaultValue : end_.Value) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.End_, comments) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty);
        }
		/// <summary>
		/// Unlike the other Create methods, this one checks whether the node would be entirely
		/// empty before choosing a constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdHandlerMultipleStatements CreateHandlerMultipleStatements(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> begin, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlStatement> handlerStatements, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> end_)
        {
			// This branch is taken only when there is no BEGIN, no statement and no END, for
			// example HandlerMultipleStatements(begin: false, end_: false) with no statements. The
			// node then holds no token at all, and a default-constructed LocationInfo is supplied
			// explicitly through the overload that takes it by ref.
			if (!begin.HasValue && handlerStatements.IsEmpty && !end_.HasValue)
			{
				Zenletia.Common.AST.LocationInfo d = new Zenletia.Common.AST.LocationInfo();
				return new TdHandlerMultipleStatements(begin, handlerStatements, end_, ref d);
			}
			// If any part is present, the three-argument constructor is used.
			return new TdHandlerMultipleStatements(begin, handlerStatements, end_);
        }
		/// <summary>
		/// Wraps a single statement as a handler body, without BEGIN or END.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdHandlerSingleStatement HandlerSingleStatement(Miberia.AnsiSql.AST.ISqlStatement handlerStatement)
        {
			return CreateHandlerSingleStatement(handlerStatement);
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdHandlerSingleStatement CreateHandlerSingleStatement(Miberia.AnsiSql.AST.ISqlStatement handlerStatement)
        {
			return new TdHandlerSingleStatement(handlerStatement);
        }
		/// <summary>
		/// Builds COLLATION INVOKER INLINE TYPE followed by the caller's literal. All four keywords
		/// are created here in that fixed order with the same comments.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdCollationInvoker CollationInvoker(Miberia.AnsiSql.AST.SqlLiteral one, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
			return CreateCollationInvoker(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Collation, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Invoker, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Inline, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Type, comments), one);
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdCollationInvoker CreateCollationInvoker(Miberia.AnsiSql.AST.SqlKeyword collation, Miberia.AnsiSql.AST.SqlKeyword invoker, Miberia.AnsiSql.AST.SqlKeyword inline, Miberia.AnsiSql.AST.SqlKeyword type, Miberia.AnsiSql.AST.SqlLiteral one)
        {
			return new TdCollationInvoker(collation, invoker, inline, type, one);
        }
		/// <summary>
		/// Builds the external data access characteristic from a NoReadsModifiesKeyword value.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdExternalDataAccess ExternalDataAccess(NoReadsModifiesKeyword keyword, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
			// The value is turned into its keyword node through Instance.NoReadsModifiesKeyword,
			// which receives the same comments, and is placed before EXTERNAL DATA in the node.
			return CreateExternalDataAccess(Instance.NoReadsModifiesKeyword(keyword, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.External, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Data, comments));
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdExternalDataAccess CreateExternalDataAccess(TdNoReadsModifiesKeyword keyword, Miberia.AnsiSql.AST.SqlKeyword external, Miberia.AnsiSql.AST.SqlKeyword data)
        {
			return new TdExternalDataAccess(keyword, external, data);
        }
	}
}
