/*
 * Builds SQL syntax-tree nodes for trigger REFERENCING clauses, trigger events and data types such
 * as arrays, character, large-object, date-time, interval, struct, table, unsigned and
 * user-defined types. Each public method turns plain arguments into child nodes: it creates
 * keyword and punctuator tokens through Instance, wraps optional children with Option.New, and
 * then hands everything to a matching internal Create method that only calls the node constructor.
 * Null sequence arguments become empty sequences, and nullable Boolean flags fall back to
 * per-method default fields. A few required children that are left null are filled in by other
 * factory methods on Instance.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using Zenletia.Common.AST;

    public partial class SqlEmit : Zenletia.Common.AST.Emit
    {
        /// <summary>
        /// Creates the REFERENCING keyword with the given comments. A null transition list is
        /// replaced with Sequence.Empty, so the node never holds a null sequence; for example,
        /// TriggerReferencing() yields just the keyword and an empty list.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlTriggerReferencing TriggerReferencing(Sequence<SqlTransitionTableOrVariable> transition=default, Comments comments=default)
            => CreateTriggerReferencing(
                Instance.Keyword(AST.Keyword.Referencing, comments),
                transition == null ? Sequence<SqlTransitionTableOrVariable>.Empty : transition);
        /// <summary>
        /// Internal constructor wrapper that every public TriggerReferencing call goes through; it
        /// does no defaulting, so callers must already supply a non-null keyword and sequence.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlTriggerReferencing CreateTriggerReferencing(SqlKeyword referencing, Sequence<SqlTransitionTableOrVariable> transition)
            => new SqlTriggerReferencing(referencing, transition);
        /// <summary>
        /// The ROW keyword is optional. An explicit row value wins; when row is null,
        /// rowTransitionVariableRowDefaultValue decides. For example, row: false gives Option.Empty
        /// for the ROW slot even if the default field is true. The same comments object is passed
        /// to both the NEW/OLD token and the ROW token.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlRowTransitionVariable RowTransitionVariable(NewOldKeyword newOrOld, SqlAsClause asClause, Boolean? row=default, Comments comments=default)
            => CreateRowTransitionVariable(
                Instance.NewOldKeyword(newOrOld, comments),
                (row ?? rowTransitionVariableRowDefaultValue) ? Instance.Keyword(AST.Keyword.Row, comments) : Option<SqlKeyword>.Empty,
                asClause);
        /// <summary>
        /// Receives the already-built NEW/OLD token, the optional ROW keyword and the AS clause in
        /// constructor order, with no further checks.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlRowTransitionVariable CreateRowTransitionVariable(SqlNewOldKeyword newOrOld, Option<SqlKeyword> row, SqlAsClause asClause)
            => new SqlRowTransitionVariable(newOrOld, row, asClause);
        /// <summary>
        /// Unlike the row variant, the TABLE keyword is always created, so a table transition
        /// always carries NEW or OLD, then TABLE, then the AS clause. The comments reach both
        /// generated tokens.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlTableTransition TableTransition(NewOldKeyword newOrOld, SqlAsClause asClause, Comments comments=default)
            => CreateTableTransition(
                Instance.NewOldKeyword(newOrOld, comments),
                Instance.Keyword(AST.Keyword.Table, comments),
                asClause);
        /// <summary>
        /// Plain pass-through to the SqlTableTransition constructor; the token order of the
        /// arguments matches the public builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlTableTransition CreateTableTransition(SqlNewOldKeyword newOrOld, SqlKeyword table, SqlAsClause asClause)
            => new SqlTableTransition(newOrOld, table, asClause);
        /// <summary>
        /// A DELETE trigger event consists of only the DELETE keyword, which carries the given
        /// comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlDeleteTriggerEvent DeleteTriggerEvent(Comments comments=default)
            => CreateDeleteTriggerEvent(
                Instance.Keyword(AST.Keyword.Delete, comments));
        /// <summary>
        /// Internal constructor wrapper for the DELETE event node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlDeleteTriggerEvent CreateDeleteTriggerEvent(SqlKeyword delete)
            => new SqlDeleteTriggerEvent(delete);
        /// <summary>
        /// An INSERT trigger event consists of only the INSERT keyword, which carries the given
        /// comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlInsertTriggerEvent InsertTriggerEvent(Comments comments=default)
            => CreateInsertTriggerEvent(
                Instance.Keyword(AST.Keyword.Insert, comments));
        /// <summary>
        /// Internal constructor wrapper for the INSERT event node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlInsertTriggerEvent CreateInsertTriggerEvent(SqlKeyword insert)
            => new SqlInsertTriggerEvent(insert);
        /// <summary>
        /// The optional column list is wrapped with Option.New. Leaving ofColumns at its default of
        /// null therefore gives a bare UPDATE event, while passing a list gives an UPDATE event
        /// with that list attached.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlUpdateTriggerEvent UpdateTriggerEvent(SqlOfColumns ofColumns=default, Comments comments=default)
            => CreateUpdateTriggerEvent(
                Instance.Keyword(AST.Keyword.Update, comments),
                Option.New(ofColumns));
        /// <summary>
        /// Takes the column list already wrapped in an Option, so internal callers decide whether
        /// it is present.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlUpdateTriggerEvent CreateUpdateTriggerEvent(SqlKeyword update, Option<SqlOfColumns> ofColumns)
            => new SqlUpdateTriggerEvent(update, ofColumns);
        /// <summary>
        /// Encloses the element type between the Ltype and Rtype punctuators after the ARRAY
        /// keyword. All three generated tokens share the same comments object, while dataType is
        /// used as given.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlArrayType ArrayType(SqlDataType dataType, Comments comments=default)
            => CreateArrayType(
                Instance.Keyword(AST.Keyword.Array, comments),
                Instance.Punctuator(AST.Punctuator.Ltype, comments),
                dataType,
                Instance.Punctuator(AST.Punctuator.Rtype, comments));
        /// <summary>
        /// Constructor wrapper; the arguments follow the order keyword, opening punctuator, element
        /// type, closing punctuator.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlArrayType CreateArrayType(SqlKeyword array, SqlPunctuator ltype, SqlDataType dataType, SqlPunctuator rtype)
            => new SqlArrayType(array, ltype, dataType, rtype);
        /// <summary>
        /// Creates the AT keyword in front of an already-built time-zone specifier, such as the
        /// LOCAL or interval specifiers built further down.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlAtTimeZone AtTimeZone(SqlTimeZoneSpecifier specifier, Comments comments=default)
            => CreateAtTimeZone(
                Instance.Keyword(AST.Keyword.At, comments),
                specifier);
        /// <summary>
        /// Internal constructor wrapper for the AT TIME ZONE node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlAtTimeZone CreateAtTimeZone(SqlKeyword at, SqlTimeZoneSpecifier specifier)
            => new SqlAtTimeZone(at, specifier);
        /// <summary>
        /// The character type alias is supplied by the caller, and the VARYING keyword is always
        /// added after it. The optional size is wrapped with Option.New, so a call without size
        /// gives alias plus VARYING only.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlCharacterVaryingType CharacterVaryingType(SqlTypeAliasKeywordBase characterType, SqlDataTypeSize size=default, Comments comments=default)
            => CreateCharacterVaryingType(
                characterType,
                Instance.Keyword(AST.Keyword.Varying, comments),
                Option.New(size));
        /// <summary>
        /// Takes the size already as an Option, so internal callers can pass Option values directly
        /// without going through a null check.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlCharacterVaryingType CreateCharacterVaryingType(SqlTypeAliasKeywordBase characterType, SqlKeyword varying, Option<SqlDataTypeSize> size)
            => new SqlCharacterVaryingType(characterType, varying, size);
        /// <summary>
        /// Always creates the opening and closing parentheses, and wraps precision, scale and
        /// length unit in Options. The comma appears when comma is true, or when it is null and
        /// dataTypeSizeCommaDefaultValue is true. For example, precision p, comma true and scale s
        /// give the parts in the order open parenthesis, p, comma, s, close parenthesis. All
        /// generated punctuators share the comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlDataTypeSize DataTypeSize(SqlDataTypeSizeArgument precision=default, Boolean? comma=default, SqlDataTypeSizeArgument scale=default, SqlLengthUnitBase lengthUnit=default, Comments comments=default)
            => CreateDataTypeSize(
                Instance.Punctuator(AST.Punctuator.Lpar, comments),
                Option.New(precision),
                (comma ?? dataTypeSizeCommaDefaultValue) ? Instance.Punctuator(AST.Punctuator.Comma, comments) : Option<SqlPunctuator>.Empty,
                Option.New(scale),
                Option.New(lengthUnit),
                Instance.Punctuator(AST.Punctuator.Rpar, comments));
        /// <summary>
        /// The six parts are passed in the order the SqlDataTypeSize constructor takes them, which
        /// is also the textual order of a size specification.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlDataTypeSize CreateDataTypeSize(SqlPunctuator lpar, Option<SqlDataTypeSizeArgument> precision, Option<SqlPunctuator> comma, Option<SqlDataTypeSizeArgument> scale, Option<SqlLengthUnitBase> lengthUnit, SqlPunctuator rpar)
            => new SqlDataTypeSize(lpar, precision, comma, scale, lengthUnit, rpar);
        /// <summary>
        /// A DATE type node holds only the DATE keyword, which carries the given comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlDate Date(Comments comments=default)
            => CreateDate(
                Instance.Keyword(AST.Keyword.Date, comments));
        /// <summary>
        /// Internal constructor wrapper for the DATE node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlDate CreateDate(SqlKeyword date)
            => new SqlDate(date);
        /// <summary>
        /// Holds only the DATETIME keyword, which carries the given comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlDateTimeDataType DateTimeDataType(Comments comments=default)
            => CreateDateTimeDataType(
                Instance.Keyword(AST.Keyword.Datetime, comments));
        /// <summary>
        /// Internal constructor wrapper for the DATETIME type node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlDateTimeDataType CreateDateTimeDataType(SqlKeyword datetime)
            => new SqlDateTimeDataType(datetime);
        /// <summary>
        /// Takes no comments because it creates no tokens; it pairs an expression with an AT TIME
        /// ZONE node that the caller has built, for example with AtTimeZone.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlDateTimeFactor DateTimeFactor(SqlExpr primary, SqlAtTimeZone timeZone)
            => CreateDateTimeFactor(
                primary,
                timeZone);
        /// <summary>
        /// Internal constructor wrapper; both children are passed through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlDateTimeFactor CreateDateTimeFactor(SqlExpr primary, SqlAtTimeZone timeZone)
            => new SqlDateTimeFactor(primary, timeZone);
        /// <summary>
        /// Wraps a date-time node without adding any tokens.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlDateTimeType DateTimeType(SqlDateTime dateTime)
            => CreateDateTimeType(
                dateTime);
        /// <summary>
        /// Internal constructor wrapper for SqlDateTimeType.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlDateTimeType CreateDateTimeType(SqlDateTime dateTime)
            => new SqlDateTimeType(dateTime);
        /// <summary>
        /// Creates the two-keyword form DOUBLE PRECISION, and the same comments object is given to
        /// both keywords.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlDoublePrecisionType DoublePrecisionType(Comments comments=default)
            => CreateDoublePrecisionType(
                Instance.Keyword(AST.Keyword.Double, comments),
                Instance.Keyword(AST.Keyword.Precision, comments));
        /// <summary>
        /// The @ prefix lets the C# keyword double be used as a parameter name.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlDoublePrecisionType CreateDoublePrecisionType(SqlKeyword @double, SqlKeyword precision)
            => new SqlDoublePrecisionType(@double, precision);
        /// <summary>
        /// When timeZone is null, a fresh TIME ZONE pair is built through Instance.TimeZone, which
        /// gets no comments. The public method takes the interval first, but
        /// CreateIntervalTimeZoneSpecifier takes the time zone first, so the arguments are swapped
        /// on the way through.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlIntervalTimeZoneSpecifier IntervalTimeZoneSpecifier(SqlExpr interval, SqlTimeZone timeZone=default)
            => CreateIntervalTimeZoneSpecifier(
                timeZone ?? Instance.TimeZone(),
                interval);
        /// <summary>
        /// The parameter order here is time zone, then interval, which is the reverse of the public
        /// builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlIntervalTimeZoneSpecifier CreateIntervalTimeZoneSpecifier(SqlTimeZone timeZone, SqlExpr interval)
            => new SqlIntervalTimeZoneSpecifier(timeZone, interval);
        /// <summary>
        /// The INTERVAL keyword is always created, and the qualifier is optional and is wrapped
        /// with Option.New.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlIntervalType IntervalType(SqlIntervalQualifier intervalQualifier=default, Comments comments=default)
            => CreateIntervalType(
                Instance.Keyword(AST.Keyword.Interval, comments), Option.New(intervalQualifier));
        /// <summary>
        /// Internal constructor wrapper that takes the qualifier as an Option.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlIntervalType CreateIntervalType(SqlKeyword interval, Option<SqlIntervalQualifier> intervalQualifier)
            => new SqlIntervalType(interval, intervalQualifier);
        /// <summary>
        /// The caller supplies the type alias that comes first, and LARGE and OBJECT keywords
        /// follow it, both sharing the comments. The size is optional.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlLargeObjectType LargeObjectType(SqlTypeAliasKeywordBase largeObjectType, SqlDataTypeSize size=default, Comments comments=default)
            => CreateLargeObjectType(
                largeObjectType, 
                Instance.Keyword(AST.Keyword.Large, comments), 
                Instance.Keyword(AST.Keyword.Object, comments), 
                Option.New(size));
        /// <summary>
        /// The @ prefix allows object as a parameter name; the parts follow the textual order
        /// alias, LARGE, OBJECT, size.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlLargeObjectType CreateLargeObjectType(SqlTypeAliasKeywordBase largeObjectType, SqlKeyword large, SqlKeyword @object, Option<SqlDataTypeSize> size)
            => new SqlLargeObjectType(largeObjectType, large, @object, size);
        /// <summary>
        /// Wraps a literal as a precision value and creates no tokens, so there is no comments
        /// parameter.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlLiteralPrecision LiteralPrecision(SqlLiteral precision)
            => CreateLiteralPrecision(
                precision);
        /// <summary>
        /// Internal constructor wrapper for the literal precision node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlLiteralPrecision CreateLiteralPrecision(SqlLiteral precision)
            => new SqlLiteralPrecision(precision);
        /// <summary>
        /// A LOCAL time-zone specifier is the single LOCAL keyword, and it can be passed to
        /// AtTimeZone.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlLocalTimeZoneSpecifier LocalTimeZoneSpecifier(Comments comments=default)
            => CreateLocalTimeZoneSpecifier(
                Instance.Keyword(AST.Keyword.Local, comments));
        /// <summary>
        /// Internal constructor wrapper for the LOCAL specifier.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlLocalTimeZoneSpecifier CreateLocalTimeZoneSpecifier(SqlKeyword local)
            => new SqlLocalTimeZoneSpecifier(local);
        /// <summary>
        /// Puts the LONG keyword before a caller-supplied alias keyword node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlLongType LongType(SqlLongAliasKeyword alias, Comments comments=default)
            => CreateLongType(
                Instance.Keyword(AST.Keyword.Long, comments),
                alias);
        /// <summary>
        /// The @ prefix lets the C# keyword long be used as a parameter name.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlLongType CreateLongType(SqlKeyword @long, SqlLongAliasKeyword alias)
            => new SqlLongType(@long, alias);
        /// <summary>
        /// A MAX size argument holds only the MAX keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlMaxArgument MaxArgument(Comments comments=default)
            => CreateMaxArgument(
                Instance.Keyword(AST.Keyword.Max, comments));
        /// <summary>
        /// Internal constructor wrapper for the MAX argument.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlMaxArgument CreateMaxArgument(SqlKeyword max)
            => new SqlMaxArgument(max);
        /// <summary>
        /// All four keywords, NATIONAL, CHARACTER, LARGE and OBJECT, are always created with the
        /// same comments. Only the size is optional.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlNationalCharacterLargeObjectType NationalCharacterLargeObjectType(SqlDataTypeSize size=default, Comments comments=default)
            => CreateNationalCharacterLargeObjectType(
                Instance.Keyword(AST.Keyword.National, comments),
                Instance.Keyword(AST.Keyword.Character, comments),
                Instance.Keyword(AST.Keyword.Large, comments), 
                Instance.Keyword(AST.Keyword.Object, comments), 
                Option.New(size));
        /// <summary>
        /// The parts are passed in constructor order, with the optional size last.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlNationalCharacterLargeObjectType CreateNationalCharacterLargeObjectType(SqlKeyword national, SqlKeyword character, SqlKeyword large, SqlKeyword @object, Option<SqlDataTypeSize> size)
            => new SqlNationalCharacterLargeObjectType(national, character, large, @object, size);
        /// <summary>
        /// NATIONAL is always emitted before the caller's alias, while VARYING follows the same
        /// nullable-flag rule as the other builders. An explicit value is used; otherwise
        /// nationalCharCharacterTypeVaryingDefaultValue decides.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlNationalCharCharacterType NationalCharCharacterType(SqlTypeAliasKeywordBase charCharacter, Boolean? varying=default, SqlDataTypeSize size=default, Comments comments=default)
            => CreateNationalCharCharacterType(
                Instance.Keyword(AST.Keyword.National, comments),
                charCharacter,
                (varying ?? nationalCharCharacterTypeVaryingDefaultValue) ? Instance.Keyword(AST.Keyword.Varying, comments) : Option<SqlKeyword>.Empty,
                Option.New(size));
        /// <summary>
        /// Takes VARYING as an already-decided Option keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlNationalCharCharacterType CreateNationalCharCharacterType(SqlKeyword national, SqlTypeAliasKeywordBase charCharacter, Option<SqlKeyword> varying, Option<SqlDataTypeSize> size)
            => new SqlNationalCharCharacterType(national, charCharacter, varying, size);
        /// <summary>
        /// The caller provides the alias token, so no keyword is created here and no comments are
        /// accepted. The size is optional.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlSimpleDataType SimpleDataType(SqlTypeAliasKeywordBase typeAlias, SqlDataTypeSize dataTypeSize=default)
            => CreateSimpleDataType(
                typeAlias, 
                Option.New(dataTypeSize));
        /// <summary>
        /// Internal constructor wrapper for the simple data type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlSimpleDataType CreateSimpleDataType(SqlTypeAliasKeywordBase typeAlias, Option<SqlDataTypeSize> dataTypeSize)
            => new SqlSimpleDataType(typeAlias, dataTypeSize);
        /// <summary>
        /// The comments argument is used only for the colon. When the colon flag, or
        /// structBodyColonDefaultValue when the flag is null, is false, the comments are not
        /// attached anywhere. The field name, NOT NULL clause and comment clause are all optional.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlStructBody StructBody(SqlDataType dataType, SqlName fieldName=default, Boolean? colon=default, SqlNotNullClause notNull=default, SqlCommentClause comment=default, Comments comments=default)
            => CreateStructBody(
                Option.New(fieldName),
                (colon ?? structBodyColonDefaultValue) ? Instance.Punctuator(AST.Punctuator.Colon, comments) : Option<SqlPunctuator>.Empty,
                dataType,
                Option.New(notNull),
                Option.New(comment));
        /// <summary>
        /// The parts follow the order field name, colon, type, NOT NULL, comment clause.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlStructBody CreateStructBody(Option<SqlName> fieldName, Option<SqlPunctuator> colon, SqlDataType dataType, Option<SqlNotNullClause> notNull, Option<SqlCommentClause> comment)
            => new SqlStructBody(fieldName, colon, dataType, notNull, comment);
        /// <summary>
        /// Encloses comma-separated struct fields in the Ltype and Rtype punctuators. A null list
        /// becomes an empty sequence, so StructDefinition() yields just the two punctuators.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlStructDefinition StructDefinition(Sequence<SqlStructBody, SqlComma> expressions=default, Comments comments=default)
            => CreateStructDefinition(
                Instance.Punctuator(AST.Punctuator.Ltype, comments),
                expressions == null ? Sequence<SqlStructBody, SqlComma>.Empty : expressions,
                Instance.Punctuator(AST.Punctuator.Rtype, comments));
        /// <summary>
        /// Internal constructor wrapper; the sequence must not be null here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlStructDefinition CreateStructDefinition(SqlPunctuator ltype, Sequence<SqlStructBody, SqlComma> expressions, SqlPunctuator rtype)
            => new SqlStructDefinition(ltype, expressions, rtype);
        /// <summary>
        /// Both children default when they are null: a bare STRUCT type built by StructType() and
        /// an empty-argument ParenthesizedExpr(), both created through Instance without comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlStructLiteralExpr StructLiteralExpr(SqlStructType structType=default, SqlParenthesizedExpr structTuple=default)
            => CreateStructLiteralExpr(
                structType ?? Instance.StructType(),
                structTuple ?? Instance.ParenthesizedExpr());
        /// <summary>
        /// Internal constructor wrapper for the struct literal.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlStructLiteralExpr CreateStructLiteralExpr(SqlStructType structType, SqlParenthesizedExpr structTuple)
            => new SqlStructLiteralExpr(structType, structTuple);
        /// <summary>
        /// The STRUCT keyword is always present, and the field definition is optional, as
        /// StructLiteralExpr relies on when it calls StructType() with no arguments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlStructType StructType(SqlStructDefinition structDefinition=default, Comments comments=default)
            => CreateStructType(
                Instance.Keyword(AST.Keyword.Struct, comments),
                Option.New(structDefinition));
        /// <summary>
        /// The @ prefix lets struct be used as a parameter name.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlStructType CreateStructType(SqlKeyword @struct, Option<SqlStructDefinition> structDefinition)
            => new SqlStructType(@struct, structDefinition);
        /// <summary>
        /// Puts the TABLE keyword in front of caller-supplied table options.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlTableType TableType(SqlTableTypeOptions elements, Comments comments=default)
            => CreateTableType(
                Instance.Keyword(AST.Keyword.Table, comments),
                elements);
        /// <summary>
        /// Internal constructor wrapper for the table type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlTableType CreateTableType(SqlKeyword table, SqlTableTypeOptions elements)
            => new SqlTableType(table, elements);
        /// <summary>
        /// When the element list is null, an empty-argument TableElementList() from Instance takes
        /// its place, so the node always has a list.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlTableTypeColumnDefinition TableTypeColumnDefinition(SqlTableElementList columnDefintionList=default)
            => CreateTableTypeColumnDefinition(
                columnDefintionList ?? Instance.TableElementList());
        /// <summary>
        /// Internal constructor wrapper for the table column definition.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlTableTypeColumnDefinition CreateTableTypeColumnDefinition(SqlTableElementList columnDefintionList)
            => new SqlTableTypeColumnDefinition(columnDefintionList);
        /// <summary>
        /// The TIME keyword is followed by an optional precision and an optional WITH or WITHOUT
        /// TIME ZONE part, each wrapped with Option.New.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlTime Time(SqlDataTypeSize timePrecision=default, SqlWithWithoutTimeZone withWithoutTimeZone=default, Comments comments=default)
            => CreateTime(
                Instance.Keyword(AST.Keyword.Time, comments),
                Option.New(timePrecision),
                Option.New(withWithoutTimeZone));
        /// <summary>
        /// Internal constructor wrapper; both optional parts arrive already wrapped.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlTime CreateTime(SqlKeyword time, Option<SqlDataTypeSize> timePrecision, Option<SqlWithWithoutTimeZone> withWithoutTimeZone)
            => new SqlTime(time, timePrecision, withWithoutTimeZone);
        /// <summary>
        /// Has the same shape as Time but uses the TIMESTAMP keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlTimestamp Timestamp(SqlDataTypeSize timePrecision=default, SqlWithWithoutTimeZone withWithoutTimeZone=default, Comments comments=default)
            => CreateTimestamp(
                Instance.Keyword(AST.Keyword.Timestamp, comments),
                Option.New(timePrecision),
                Option.New(withWithoutTimeZone));
        /// <summary>
        /// Internal constructor wrapper for the TIMESTAMP node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlTimestamp CreateTimestamp(SqlKeyword timestamp, Option<SqlDataTypeSize> timePrecision, Option<SqlWithWithoutTimeZone> withWithoutTimeZone)
            => new SqlTimestamp(timestamp, timePrecision, withWithoutTimeZone);
        /// <summary>
        /// A single Timestamp_LTZ keyword is followed by an optional precision, and there is no
        /// time-zone clause.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlTimestampLTZ TimestampLTZ(SqlDataTypeSize precision=default, Comments comments=default)
            => CreateTimestampLTZ(
                Instance.Keyword(AST.Keyword.Timestamp_LTZ, comments),
                Option.New(precision));
        /// <summary>
        /// Internal constructor wrapper for the Timestamp_LTZ node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlTimestampLTZ CreateTimestampLTZ(SqlKeyword timestamp_LTZ, Option<SqlDataTypeSize> precision)
            => new SqlTimestampLTZ(timestamp_LTZ, precision);
        /// <summary>
        /// Follows the same pattern as TimestampLTZ, with the Timestamp_NTZ keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlTimestampNTZ TimestampNTZ(SqlDataTypeSize precision=default, Comments comments=default)
            => CreateTimestampNTZ(
                Instance.Keyword(AST.Keyword.Timestamp_NTZ, comments),
                Option.New(precision));
        /// <summary>
        /// Internal constructor wrapper for the Timestamp_NTZ node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlTimestampNTZ CreateTimestampNTZ(SqlKeyword timestamp_NTZ, Option<SqlDataTypeSize> precision)
            => new SqlTimestampNTZ(timestamp_NTZ, precision);
        /// <summary>
        /// The Timestamptz keyword is followed by an optional precision.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlTimestamptzType TimestamptzType(SqlDataTypeSize precision=default, Comments comments=default)
            => CreateTimestamptzType(
                Instance.Keyword(AST.Keyword.Timestamptz, comments),
                Option.New(precision));
        /// <summary>
        /// Internal constructor wrapper for the Timestamptz node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlTimestamptzType CreateTimestamptzType(SqlKeyword timestamptz, Option<SqlDataTypeSize> precision)
            => new SqlTimestamptzType(timestamptz, precision);
        /// <summary>
        /// The Timetz keyword is followed by an optional precision.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlTimetzType TimetzType(SqlDataTypeSize precision=default, Comments comments=default)
            => CreateTimetzType(
                Instance.Keyword(AST.Keyword.Timetz, comments),
                Option.New(precision));
        /// <summary>
        /// Internal constructor wrapper for the Timetz node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlTimetzType CreateTimetzType(SqlKeyword timetz, Option<SqlDataTypeSize> precision)
            => new SqlTimetzType(timetz, precision);
        /// <summary>
        /// Creates the TIME and ZONE keyword pair, which both share the comments.
        /// IntervalTimeZoneSpecifier calls this without comments when no time zone is given.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlTimeZone TimeZone(Comments comments=default)
            => CreateTimeZone(
                Instance.Keyword(AST.Keyword.Time, comments), 
                Instance.Keyword(AST.Keyword.Zone, comments));
        /// <summary>
        /// Internal constructor wrapper for the TIME ZONE pair.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlTimeZone CreateTimeZone(SqlKeyword time, SqlKeyword zone)
            => new SqlTimeZone(time, zone);
        /// <summary>
        /// Puts the UNSIGNED keyword in front of any data type node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlUnsignedDataType UnsignedDataType(SqlDataType dataType, Comments comments=default)
            => CreateUnsignedDataType(
                Instance.Keyword(AST.Keyword.Unsigned, comments), 
                dataType);
        /// <summary>
        /// Internal constructor wrapper for the unsigned type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlUnsignedDataType CreateUnsignedDataType(SqlKeyword unsigned, SqlDataType dataType)
            => new SqlUnsignedDataType(unsigned, dataType);
        /// <summary>
        /// Wraps a type name as a user-defined type without creating tokens, so no comments
        /// parameter is taken.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlUserDefinedType UserDefinedType(SqlName typeName)
            => CreateUserDefinedType(
                typeName);
        /// <summary>
        /// Internal constructor wrapper for the user-defined type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlUserDefinedType CreateUserDefinedType(SqlName typeName)
            => new SqlUserDefinedType(typeName);
    }
}
