/*
 * Builds Oracle loader and external-table syntax-tree nodes for the emitter, such as field lists,
 * position specs, data type specs, delimiter and date-format clauses, and CONCAT and COLUMN
 * TRANSFORMS clauses. Each public method takes the caller's parts and makes the fixed keyword and
 * punctuator tokens itself, using Instance for Oracle keywords and SqlEmit.Instance for ANSI
 * keywords, punctuators and operators. It attaches the same comments value to every token it
 * makes, wraps optional node arguments with Option.New and replaces a null sequence with the
 * matching Empty sequence. A nullable flag that is left null falls back to a field such as
 * dataTypeSpecUnsignedDefaultValue. The tokens and parts are then handed, in syntax order, to an
 * internal Create method that calls the node constructor.
 */
namespace Miberia.Ora.Sql.Ast
{
	using Zenletia.Common.AST;
	using Miberia.AnsiSql.AST;
	using System.Diagnostics.CodeAnalysis;
	
	
	public partial class OraEmit : Emit
	{
		/// <summary>
		/// Makes the COLUMN and TRANSFORMS keywords and both parentheses around the transform list,
		/// all sharing one comments value. A null list becomes
		/// Sequence&lt;OraLoaderTransform,SqlComma&gt;.Empty, so the node still holds both
		/// parentheses with an empty list between them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraColumnTransformsClause ColumnTransformsClause(
				Sequence<OraLoaderTransform,SqlComma> transformDescription = default,
				Comments comments = default)
		{
			return
				CreateColumnTransformsClause(
					SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Column,comments),
					Instance.Keyword(Ast.Keyword.Transforms,comments),
					SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar,comments),
					transformDescription ?? Sequence<OraLoaderTransform,SqlComma>.Empty,
					SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar,comments));
		}
	
	
		/// <summary>
		/// Forwards already built tokens straight to the constructor, so a caller can supply tokens
		/// it made itself instead of the ones ColumnTransformsClause creates.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraColumnTransformsClause CreateColumnTransformsClause(
				SqlKeyword column,
				OraKeyword transforms,
				SqlPunctuator lpar,
				Sequence<OraLoaderTransform,SqlComma> transformDescription,
				SqlPunctuator rpar)
		{
			return new OraColumnTransformsClause(
				column,
				transforms,
				lpar,
				transformDescription,
				rpar);
		}

		/// <summary>
		/// Makes the CONCAT keyword and the parentheses around the field-or-constant list. A null
		/// list is replaced by the empty sequence, so the node is never built with a null list.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraConcatDefinition ConcatDefinition(
				Sequence<OraFieldOrConstantDefinition,SqlComma> fieldOrConstantSequence = default,
				Comments comments = default)
		{
			return
				CreateConcatDefinition(
					Instance.Keyword(Ast.Keyword.Concat,comments),
					SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar,comments),
					fieldOrConstantSequence ?? Sequence<OraFieldOrConstantDefinition,SqlComma>.Empty,
					SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar,comments));
		}
	
	
		/// <summary>
		/// Forwards the given tokens and list unchanged, in the same order the node stores them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraConcatDefinition CreateConcatDefinition(
				OraKeyword concat,
				SqlPunctuator lpar,
				Sequence<OraFieldOrConstantDefinition,SqlComma> fieldOrConstantSequence,
				SqlPunctuator rpar)
		{
			return new OraConcatDefinition(
				concat,
				lpar,
				fieldOrConstantSequence,
				rpar);
		}

		/// <summary>
		/// The CONSTANT keyword is always made, but the colon after the name is optional. For
		/// example, colon: true stores a Colon punctuator and colon: false stores
		/// Option&lt;SqlPunctuator&gt;.Empty. A null colon uses
		/// constantDefinitionColonDefaultValue.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraConstantDefinition ConstantDefinition(
				SqlName constantName,
				bool? colon = default,
				Comments comments = default)
		{
			return
				CreateConstantDefinition(
					Instance.Keyword(Ast.Keyword.Constant,comments),
					constantName,
					(colon ?? constantDefinitionColonDefaultValue)
							? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Colon,comments)
							: Option<SqlPunctuator>.Empty);
		}
	
	
		/// <summary>
		/// Passes the colon as an Option, so callers of this method decide directly whether the
		/// token exists.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraConstantDefinition CreateConstantDefinition(
				OraKeyword constant,
				SqlName constantName,
				Option<SqlPunctuator> colon)
		{
			return new OraConstantDefinition(
				constant,
				constantName,
				colon);
		}

		/// <summary>
		/// Only type is required. The UNSIGNED, COUNTED and EXTERNAL flags each choose between a
		/// keyword token and an empty option, with a null flag using its matching default-value
		/// field. Every other argument is passed through Option.New. The unsigned token is placed
		/// before type in the node, even though type comes first in this method's parameters.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraDataTypeSpec DataTypeSpec(
				SqlDataType type,
				bool? unsigned = default,
				SqlDataTypeSize size = default,
				SqlLiteral format = default,
				bool? counted = default,
				bool? external = default,
				SqlDataTypeSize externalSize = default,
				OraFieldDefinitionDelimSpec delimSpec = default,
				OraFieldDefinitionTrimSpec trimSpec = default,
				OraFieldDefinitionDateFormat dateFormat = default,
				Comments comments = default)
		{
			// Argument order here must match CreateDataTypeSpec: unsigned, type, size, format,
			// counted, external, externalSize, delimSpec, trimSpec, dateFormat. Swapping two
			// options of the same type, such as size and externalSize, would compile but store
			// them in the wrong slots.
			return
				CreateDataTypeSpec(
					(unsigned ?? dataTypeSpecUnsignedDefaultValue)
							? Instance.Keyword(Ast.Keyword.Unsigned,comments)
							: Option<OraKeyword>.Empty,
					type,
					Option.New(size),
					Option.New(format),
					(counted ?? dataTypeSpecCountedDefaultValue)
							? Instance.Keyword(Ast.Keyword.Counted,comments)
							: Option<OraKeyword>.Empty,
					(external ?? dataTypeSpecExternalDefaultValue)
							? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.External,comments)
							: Option<SqlKeyword>.Empty,
					Option.New(externalSize),
					Option.New(delimSpec),
					Option.New(trimSpec),
					Option.New(dateFormat));
		}
	
	
		/// <summary>
		/// Forwards all ten parts to the constructor in the order the node stores them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraDataTypeSpec CreateDataTypeSpec(
				Option<OraKeyword> unsigned,
				SqlDataType type,
				Option<SqlDataTypeSize> size,
				Option<SqlLiteral> format,
				Option<OraKeyword> counted,
				Option<SqlKeyword> external,
				Option<SqlDataTypeSize> externalSize,
				Option<OraFieldDefinitionDelimSpec> delimSpec,
				Option<OraFieldDefinitionTrimSpec> trimSpec,
				Option<OraFieldDefinitionDateFormat> dateFormat)
		{
			return new OraDataTypeSpec(
				unsigned,
				type,
				size,
				format,
				counted,
				external,
				externalSize,
				delimSpec,
				trimSpec,
				dateFormat);
		}

		/// <summary>
		/// Takes only comments and builds the fixed phrase ALL FIELDS OVERRIDE THESE FIELDS. The
		/// FIELDS keyword is made twice, giving two separate token objects.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraFieldDefinitionAll FieldDefinitionAll(
				Comments comments = default)
		{
			return
				CreateFieldDefinitionAll(
					SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.All,comments),
					Instance.Keyword(Ast.Keyword.Fields,comments),
					Instance.Keyword(Ast.Keyword.Override,comments),
					Instance.Keyword(Ast.Keyword.These,comments),
					Instance.Keyword(Ast.Keyword.Fields,comments));
		}
	
	
		/// <summary>
		/// fields2 holds the second FIELDS token, at the end of the phrase.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraFieldDefinitionAll CreateFieldDefinitionAll(
				SqlKeyword all,
				OraKeyword fields,
				OraKeyword @override,
				OraKeyword these,
				OraKeyword fields2)
		{
			return new OraFieldDefinitionAll(
				all,
				fields,
				@override,
				these,
				fields2);
		}

		/// <summary>
		/// The CSV keyword is always made. The WITH or WITHOUT keyword is optional and wrapped with
		/// Option.New. The EMBEDDED keyword is added when embedded, or its default field, is true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraFieldDefinitionCsv FieldDefinitionCsv(
				SqlWithOrWithoutKeyword keyword = default,
				bool? embedded = default,
				Comments comments = default)
		{
			return
				CreateFieldDefinitionCsv(
					SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Csv,comments),
					Option.New(keyword),
					(embedded ?? fieldDefinitionCsvEmbeddedDefaultValue)
							? Instance.Keyword(Ast.Keyword.Embedded,comments)
							: Option<OraKeyword>.Empty);
		}
	
	
		/// <summary>
		/// Forwards the CSV keyword and its two optional parts unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraFieldDefinitionCsv CreateFieldDefinitionCsv(
				SqlKeyword csv,
				Option<SqlWithOrWithoutKeyword> keyword,
				Option<OraKeyword> embedded)
		{
			return new OraFieldDefinitionCsv(
				csv,
				keyword,
				embedded);
		}

		/// <summary>
		/// Every part is optional. DATE_FORMAT and MASK are keyword flags using their default-value
		/// fields when null, while the date type and value expression go through Option.New.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraFieldDefinitionDateFormat FieldDefinitionDateFormat(
				bool? date_Format = default,
				SqlDateTimeType dateType = default,
				bool? mask = default,
				SqlExpr value = default,
				Comments comments = default)
		{
			return
				CreateFieldDefinitionDateFormat(
					(date_Format ?? fieldDefinitionDateFormatDate_FormatDefaultValue)
							? Instance.Keyword(Ast.Keyword.Date_Format,comments)
							: Option<OraKeyword>.Empty,
					Option.New(dateType),
					(mask ?? fieldDefinitionDateFormatMaskDefaultValue)
							? Instance.Keyword(Ast.Keyword.Mask,comments)
							: Option<OraKeyword>.Empty,
					Option.New(value));
		}
	
	
		/// <summary>
		/// Chooses between two constructors depending on whether any part is present.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraFieldDefinitionDateFormat CreateFieldDefinitionDateFormat(
				Option<OraKeyword> date_Format,
				Option<SqlDateTimeType> dateType,
				Option<OraKeyword> mask,
				Option<SqlExpr> value)
		{
			// When all four options are empty, such as four Option.Empty values, the node is built
			// with an explicitly default LocationInfo passed by ref. If any one part has a value,
			// the four-argument constructor is used instead.
			if(date_Format.HasValue==false && dateType.HasValue==false && mask.HasValue==false && value.HasValue==false)
			{
				LocationInfo locationInfo = default(LocationInfo);
		
				return new OraFieldDefinitionDateFormat(
					date_Format,
					dateType,
					mask,
					value,
					ref locationInfo);
			}
		
			return new OraFieldDefinitionDateFormat(
				date_Format,
				dateType,
				mask,
				value);
		}

		/// <summary>
		/// All three parts are optional: the TERMINATED BY and ENCLOSED BY nodes through
		/// Option.New, and the OPTIONALLY keyword chosen by the flag or
		/// fieldDefinitionDelimSpecOptionallyDefaultValue.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraFieldDefinitionDelimSpec FieldDefinitionDelimSpec(
				OraTerminatedBy terminatedBy = default,
				bool? optionally = default,
				OraEnclosedBy enclosedBy = default,
				Comments comments = default)
		{
			return
				CreateFieldDefinitionDelimSpec(
					Option.New(terminatedBy),
					(optionally ?? fieldDefinitionDelimSpecOptionallyDefaultValue)
							? Instance.Keyword(Ast.Keyword.Optionally,comments)
							: Option<OraKeyword>.Empty,
					Option.New(enclosedBy));
		}
	
	
		/// <summary>
		/// Uses the same empty-check pattern as CreateFieldDefinitionDateFormat, but over three
		/// options.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraFieldDefinitionDelimSpec CreateFieldDefinitionDelimSpec(
				Option<OraTerminatedBy> terminatedBy,
				Option<OraKeyword> optionally,
				Option<OraEnclosedBy> enclosedBy)
		{
			// Only the case with no terminator, no OPTIONALLY keyword and no enclosure uses the
			// constructor that takes a default LocationInfo by ref.
			if(terminatedBy.HasValue==false && optionally.HasValue==false && enclosedBy.HasValue==false)
			{
				LocationInfo locationInfo = default(LocationInfo);
		
				return new OraFieldDefinitionDelimSpec(
					terminatedBy,
					optionally,
					enclosedBy,
					ref locationInfo);
			}
		
			return new OraFieldDefinitionDelimSpec(
				terminatedBy,
				optionally,
				enclosedBy);
		}

		/// <summary>
		/// Builds a node holding the single IGNORE_CHARS_AFTER_EOR keyword token.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraFieldDefinitionIgnoreChars FieldDefinitionIgnoreChars(
				Comments comments = default)
		{
			return
				CreateFieldDefinitionIgnoreChars(
					Instance.Keyword(Ast.Keyword.Ignore_chars_after_eor,comments));
		}
	
	
		[ExcludeFromCodeCoverage]
		internal OraFieldDefinitionIgnoreChars CreateFieldDefinitionIgnoreChars(
				OraKeyword ignore_chars_after_eor)
		{
			return new OraFieldDefinitionIgnoreChars(
				ignore_chars_after_eor);
		}

		/// <summary>
		/// Builds the fixed phrase MISSING FIELD VALUES ARE NULL. MISSING and FIELD are Oracle
		/// keywords, while VALUES, ARE and NULL come from the ANSI keyword set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraFieldDefinitionMissing FieldDefinitionMissing(
				Comments comments = default)
		{
			return
				CreateFieldDefinitionMissing(
					Instance.Keyword(Ast.Keyword.Missing,comments),
					Instance.Keyword(Ast.Keyword.Field,comments),
					SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Values,comments),
					SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Are,comments),
					SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Null,comments));
		}
	
	
		[ExcludeFromCodeCoverage]
		internal OraFieldDefinitionMissing CreateFieldDefinitionMissing(
				OraKeyword missing,
				OraKeyword field,
				SqlKeyword values,
				SqlKeyword are,
				SqlKeyword @null)
		{
			return new OraFieldDefinitionMissing(
				missing,
				field,
				values,
				are,
				@null);
		}

		/// <summary>
		/// Has no comments parameter and makes no tokens. The keyword, the comparison and the value
		/// (a literal or a keyword) are all supplied by the caller and passed through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraFieldDefinitionNullif FieldDefinitionNullif(
				OraNullifNoNullifDefaultifKeyword keyword,
				OraComparisonOperator comparison,
				Choice<SqlLiteral,OraKeyword> value)
		{
			return
				CreateFieldDefinitionNullif(
					keyword,
					comparison,
					value);
		}
	
	
		[ExcludeFromCodeCoverage]
		internal OraFieldDefinitionNullif CreateFieldDefinitionNullif(
				OraNullifNoNullifDefaultifKeyword keyword,
				OraComparisonOperator comparison,
				Choice<SqlLiteral,OraKeyword> value)
		{
			return new OraFieldDefinitionNullif(
				keyword,
				comparison,
				value);
		}

		/// <summary>
		/// Builds the fixed phrase REJECT ROWS WITH ALL NULL FIELDS. REJECT and FIELDS are Oracle
		/// keywords, and the middle four are ANSI keywords.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraFieldDefinitionReject FieldDefinitionReject(
				Comments comments = default)
		{
			return
				CreateFieldDefinitionReject(
					Instance.Keyword(Ast.Keyword.Reject,comments),
					SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Rows,comments),
					SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With,comments),
					SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.All,comments),
					SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Null,comments),
					Instance.Keyword(Ast.Keyword.Fields,comments));
		}
	
	
		[ExcludeFromCodeCoverage]
		internal OraFieldDefinitionReject CreateFieldDefinitionReject(
				OraKeyword reject,
				SqlKeyword rows,
				SqlKeyword @with,
				SqlKeyword all,
				SqlKeyword @null,
				OraKeyword fields)
		{
			return new OraFieldDefinitionReject(
				reject,
				rows,
				@with,
				all,
				@null,
				fields);
		}

		/// <summary>
		/// The FIELDS keyword is always made. A null definitions sequence becomes
		/// Sequence&lt;OraFieldDefinitionsItem&gt;.Empty, and the field list is optional through
		/// Option.New.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraFieldDefinitions FieldDefinitions(
				Sequence<OraFieldDefinitionsItem> definitions = default,
				OraFieldList fieldList = default,
				Comments comments = default)
		{
			return
				CreateFieldDefinitions(
					Instance.Keyword(Ast.Keyword.Fields,comments),
					definitions ?? Sequence<OraFieldDefinitionsItem>.Empty,
					Option.New(fieldList));
		}
	
	
		/// <summary>
		/// Forwards the keyword, the definitions and the optional field list in stored order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraFieldDefinitions CreateFieldDefinitions(
				OraKeyword fields,
				Sequence<OraFieldDefinitionsItem> definitions,
				Option<OraFieldList> fieldList)
		{
			return new OraFieldDefinitions(
				fields,
				definitions,
				fieldList);
		}

		/// <summary>
		/// Wraps one trim-spec keyword node supplied by the caller, with no comments and no extra
		/// tokens.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraFieldDefinitionTrimSpec FieldDefinitionTrimSpec(
				OraTrimSpecKeyword trim)
		{
			return
				CreateFieldDefinitionTrimSpec(
					trim);
		}
	
	
		[ExcludeFromCodeCoverage]
		internal OraFieldDefinitionTrimSpec CreateFieldDefinitionTrimSpec(
				OraTrimSpecKeyword trim)
		{
			return new OraFieldDefinitionTrimSpec(
				trim);
		}

		/// <summary>
		/// The parentheses are always made, and a null item sequence becomes empty, so an empty
		/// field list still has both parentheses. Items are a plain Sequence, and any separating
		/// commas live on each item.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraFieldList FieldList(
				Sequence<OraFieldListItem> items = default,
				Comments comments = default)
		{
			return
				CreateFieldList(
					SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar,comments),
					items ?? Sequence<OraFieldListItem>.Empty,
					SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar,comments));
		}
	
	
		[ExcludeFromCodeCoverage]
		internal OraFieldList CreateFieldList(
				SqlPunctuator lpar,
				Sequence<OraFieldListItem> items,
				SqlPunctuator rpar)
		{
			return new OraFieldList(
				lpar,
				items,
				rpar);
		}

		/// <summary>
		/// The field name is either a name or a literal. The position, data type, init and LLS
		/// parts are optional through Option.New. A trailing comma token is added when comma, or
		/// fieldListItemCommaDefaultValue, is true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraFieldListItem FieldListItem(
				Choice<SqlName,SqlLiteral> fieldName,
				OraFieldListPosSpec posSpec = default,
				OraDataTypeSpec dataTypeSpec = default,
				OraInitSpec initSpec = default,
				OraLLSClause lLSClause = default,
				bool? comma = default,
				Comments comments = default)
		{
			return
				CreateFieldListItem(
					fieldName,
					Option.New(posSpec),
					Option.New(dataTypeSpec),
					Option.New(initSpec),
					Option.New(lLSClause),
					(comma ?? fieldListItemCommaDefaultValue)
							? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Comma,comments)
							: Option<SqlPunctuator>.Empty);
		}
	
	
		/// <summary>
		/// Forwards the name, the four optional parts and the optional comma in the order the item
		/// stores them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraFieldListItem CreateFieldListItem(
				Choice<SqlName,SqlLiteral> fieldName,
				Option<OraFieldListPosSpec> posSpec,
				Option<OraDataTypeSpec> dataTypeSpec,
				Option<OraInitSpec> initSpec,
				Option<OraLLSClause> lLSClause,
				Option<SqlPunctuator> comma)
		{
			return new OraFieldListItem(
				fieldName,
				posSpec,
				dataTypeSpec,
				initSpec,
				lLSClause,
				comma);
		}

		/// <summary>
		/// The parentheses are always made, while the POSITION keyword, colon and plus are each
		/// optional by flag. For example, position: true, colon: true, value 1 and endOrLength 10
		/// store POSITION, (, 1, :, 10, ) in that order. With plus: true instead of the colon, the
		/// plus operator precedes the end-or-length literal.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraFieldListPosSpec FieldListPosSpec(
				Choice<SqlLiteral,OraPosSpecIncrement> value,
				bool? position = default,
				bool? colon = default,
				bool? plus = default,
				SqlLiteral endOrLength = default,
				Comments comments = default)
		{
			return
				CreateFieldListPosSpec(
					(position ?? fieldListPosSpecPositionDefaultValue)
							? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Position,comments)
							: Option<SqlKeyword>.Empty,
					SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar,comments),
					value,
					(colon ?? fieldListPosSpecColonDefaultValue)
							? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Colon,comments)
							: Option<SqlPunctuator>.Empty,
					(plus ?? fieldListPosSpecPlusDefaultValue)
							? SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Plus,comments)
							: Option<SqlOperator>.Empty,
					Option.New(endOrLength),
					SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar,comments));
		}
	
	
		/// <summary>
		/// Forwards all seven parts unchanged, with lpar and rpar required and the rest as options.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraFieldListPosSpec CreateFieldListPosSpec(
				Option<SqlKeyword> position,
				SqlPunctuator lpar,
				Choice<SqlLiteral,OraPosSpecIncrement> value,
				Option<SqlPunctuator> colon,
				Option<SqlOperator> plus,
				Option<SqlLiteral> endOrLength,
				SqlPunctuator rpar)
		{
			return new OraFieldListPosSpec(
				position,
				lpar,
				value,
				colon,
				plus,
				endOrLength,
				rpar);
		}

		/// <summary>
		/// Wraps a choice between a plain field name and a CONSTANT definition, and makes no
		/// tokens.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraFieldOrConstantDefinition FieldOrConstantDefinition(
				Choice<SqlName,OraConstantDefinition> fieldNameOrConstant)
		{
			return
				CreateFieldOrConstantDefinition(
					fieldNameOrConstant);
		}
	
	
		[ExcludeFromCodeCoverage]
		internal OraFieldOrConstantDefinition CreateFieldOrConstantDefinition(
				Choice<SqlName,OraConstantDefinition> fieldNameOrConstant)
		{
			return new OraFieldOrConstantDefinition(
				fieldNameOrConstant);
		}

		/// <summary>
		/// Both range bounds are required literals, and the colon between them is always made with
		/// the given comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraFieldRangeCondition FieldRangeCondition(
				SqlLiteral lowerRange,
				SqlLiteral upperRange,
				Comments comments = default)
		{
			return
				CreateFieldRangeCondition(
					lowerRange,
					SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Colon,comments),
					upperRange);
		}
	
	
		/// <summary>
		/// Stores the lower bound, the colon and the upper bound in that order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraFieldRangeCondition CreateFieldRangeCondition(
				SqlLiteral lowerRange,
				SqlPunctuator colon,
				SqlLiteral upperRange)
		{
			return new OraFieldRangeCondition(
				lowerRange,
				colon,
				upperRange);
		}

		/// <summary>
		/// Makes the FROM keyword and the parentheses around the directory names. A null name list
		/// becomes the empty comma-separated sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraFromDirectoryClause FromDirectoryClause(
				Sequence<SqlName,SqlComma> directoryName = default,
				Comments comments = default)
		{
			return
				CreateFromDirectoryClause(
					SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.From,comments),
					SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar,comments),
					directoryName ?? Sequence<SqlName,SqlComma>.Empty,
					SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar,comments));
		}
	
	
		/// <summary>
		/// Forwards the FROM keyword, the parentheses and the directory list unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraFromDirectoryClause CreateFromDirectoryClause(
				SqlKeyword from,
				SqlPunctuator lpar,
				Sequence<SqlName,SqlComma> directoryName,
				SqlPunctuator rpar)
		{
			return new OraFromDirectoryClause(
				from,
				lpar,
				directoryName,
				rpar);
		}

		/// <summary>
		/// Pairs a NULLIF, NO NULLIF or DEFAULTIF keyword node with a condition expression, both
		/// required. No comments value is taken and no tokens are made.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraInitSpec InitSpec(
				OraNullifNoNullifDefaultifKeyword keyword,
				SqlExpr condition)
		{
			return
				CreateInitSpec(
					keyword,
					condition);
		}
	
	
		[ExcludeFromCodeCoverage]
		internal OraInitSpec CreateInitSpec(
				OraNullifNoNullifDefaultifKeyword keyword,
				SqlExpr condition)
		{
			return new OraInitSpec(
				keyword,
				condition);
		}
	}
}
