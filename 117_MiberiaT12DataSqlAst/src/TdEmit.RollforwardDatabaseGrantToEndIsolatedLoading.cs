/*
 * Builds syntax-tree nodes for dialect-specific SQL: grant privilege words, HELP VIEW, JSON path
 * access steps, several literal forms, and the BEGIN, CHECKPOINT and END ISOLATED LOADING
 * statements. Each public method creates the fixed keyword, operator and punctuator tokens its
 * node needs, hands the same optional Comments object to every token it makes, and then calls an
 * internal Create counterpart. Most of those counterparts do nothing but forward the parts to the
 * node constructor. Dialect keywords come from Instance and ANSI keywords, operators and
 * punctuators from SqlEmit.Instance. Optional parts reach the Create methods as Option values or
 * empty sequences, and nullable flags fall back to per-node default fields to decide whether a
 * token is emitted.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

public partial class TdEmit : Emit
{
    /// <summary>
    /// Produces the two-keyword ROLLFORWARD DATABASE grant. Both tokens receive the same comments
    /// argument, so a non-null value is passed to each keyword, not only the first.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdRollforwardDatabaseGrant RollforwardDatabaseGrant(
        Comments comments = null)
    {
        // ROLLFORWARD is a dialect keyword from Instance, while DATABASE comes from the ANSI set
        // through SqlEmit.Instance. The global:: qualification keeps the dialect Keyword enum
        // apart from AnsiSql.AST.Keyword.
        return this.CreateRollforwardDatabaseGrant(
            rollforward: Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Rollforward, comments), 
            database: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Database, comments));
    }
    
    /// <summary>
    /// Takes ready-made tokens and forwards them unchanged with no checks, so a caller that builds
    /// its own tokens controls exactly what ends up in the node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdRollforwardDatabaseGrant CreateRollforwardDatabaseGrant(
        TdKeyword rollforward, 
        SqlKeyword database)
    {
        return new TdRollforwardDatabaseGrant(
            rollforward: rollforward, 
            database: database);
    }
    
    /// <summary>
    /// SET and RESOURCE are ANSI keywords and RATE is a dialect keyword. The named arguments follow
    /// the clause as written, SET RESOURCE RATE, and each of the three gets the comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdSetResourceRateGrant SetResourceRateGrant(
        Comments comments = null)
    {
        return this.CreateSetResourceRateGrant(
            @set: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Set, comments), 
            resource: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Resource, comments), 
            rate: Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Rate, comments));
    }
    
    [ExcludeFromCodeCoverage]
    internal TdSetResourceRateGrant CreateSetResourceRateGrant(
        SqlKeyword @set, 
        SqlKeyword resource, 
        TdKeyword rate)
    {
        return new TdSetResourceRateGrant(
            @set: @set, 
            resource: resource, 
            rate: rate);
    }
    
    /// <summary>
    /// Has the same shape as SetResourceRateGrant and differs only in the middle keyword, which is
    /// SESSION instead of RESOURCE.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdSetSessionRateGrant SetSessionRateGrant(
        Comments comments = null)
    {
        return this.CreateSetSessionRateGrant(
            @set: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Set, comments), 
            session: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Session, comments), 
            rate: Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Rate, comments));
    }
    
    [ExcludeFromCodeCoverage]
    internal TdSetSessionRateGrant CreateSetSessionRateGrant(
        SqlKeyword @set, 
        SqlKeyword session, 
        TdKeyword rate)
    {
        return new TdSetSessionRateGrant(
            @set: @set, 
            session: session, 
            rate: rate);
    }
    
    /// <summary>
    /// Unlike the other grant builders here, the second word comes from the caller as a ready
    /// TdUdtGrantKeyword. Only the generated UDT keyword receives the comments argument.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdUdtGrant UdtGrant(
        TdUdtGrantKeyword grant, 
        Comments comments = null)
    {
        return this.CreateUdtGrant(
            udt: Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Udt, comments), 
            grant: grant);
    }
    
    [ExcludeFromCodeCoverage]
    internal TdUdtGrant CreateUdtGrant(
        TdKeyword udt, 
        TdUdtGrantKeyword grant)
    {
        return new TdUdtGrant(
            udt: udt, 
            grant: grant);
    }
    
    /// <summary>
    /// UdtmethodGrant, UdttypeGrant and UdtusageGrant each wrap a single dialect keyword and
    /// nothing else. Their Create counterparts take that one token.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdUdtmethodGrant UdtmethodGrant(
        Comments comments = null)
    {
        return this.CreateUdtmethodGrant(udtmethod: Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Udtmethod, comments));
    }
    
    [ExcludeFromCodeCoverage]
    internal TdUdtmethodGrant CreateUdtmethodGrant(TdKeyword udtmethod)
    {
        return new TdUdtmethodGrant(udtmethod: udtmethod);
    }
    
    [ExcludeFromCodeCoverage]
    public TdUdttypeGrant UdttypeGrant(
        Comments comments = null)
    {
        return this.CreateUdttypeGrant(udttype: Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Udttype, comments));
    }
    
    [ExcludeFromCodeCoverage]
    internal TdUdttypeGrant CreateUdttypeGrant(TdKeyword udttype)
    {
        return new TdUdttypeGrant(udttype: udttype);
    }
    
    [ExcludeFromCodeCoverage]
    public TdUdtusageGrant UdtusageGrant(
        Comments comments = null)
    {
        return this.CreateUdtusageGrant(udtusage: Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Udtusage, comments));
    }
    
    [ExcludeFromCodeCoverage]
    internal TdUdtusageGrant CreateUdtusageGrant(TdKeyword udtusage)
    {
        return new TdUdtusageGrant(udtusage: udtusage);
    }
    
    /// <summary>
    /// Interleaves the two keyword sources: WITH and SCHEMA come from SqlEmit.Instance and DATASET
    /// from Instance. The @ prefixes let C# reserved words serve as parameter names.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdWithDatasetSchemaGrant WithDatasetSchemaGrant(
        Comments comments = null)
    {
        return this.CreateWithDatasetSchemaGrant(
            @with: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.With, comments), 
            dataset: Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Dataset, comments), 
            @schema: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Schema, comments));
    }
    
    [ExcludeFromCodeCoverage]
    internal TdWithDatasetSchemaGrant CreateWithDatasetSchemaGrant(
        SqlKeyword @with, 
        TdKeyword dataset, 
        SqlKeyword @schema)
    {
        return new TdWithDatasetSchemaGrant(
            @with: @with, 
            dataset: dataset, 
            @schema: @schema);
    }
    
    /// <summary>
    /// ZONE is taken from the ANSI keyword set and OVERRIDE from the dialect set. Together they
    /// form the two-word grant, and both receive the comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdZoneOverrideGrant ZoneOverrideGrant(
        Comments comments = null)
    {
        return this.CreateZoneOverrideGrant(
            zone: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Zone, comments), 
            @override: Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Override, comments));
    }
    
    [ExcludeFromCodeCoverage]
    internal TdZoneOverrideGrant CreateZoneOverrideGrant(
        SqlKeyword zone, 
        TdKeyword @override)
    {
        return new TdZoneOverrideGrant(
            zone: zone, 
            @override: @override);
    }
    
    /// <summary>
    /// The caller supplies only the view name. HELP and VIEW are generated and receive the
    /// comments, while the name is passed through as given.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdHelpView HelpView(
        SqlName name, 
        Comments comments = null)
    {
        return this.CreateHelpView(
            help: Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Help, comments), 
            view: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.View, comments), 
            name: name);
    }
    
    [ExcludeFromCodeCoverage]
    internal TdHelpView CreateHelpView(
        TdKeyword help, 
        SqlKeyword view, 
        SqlName name)
    {
        return new TdHelpView(
            help: help, 
            view: view, 
            name: name);
    }
    
    /// <summary>
    /// A null doubleDot falls back to the jsonArrayAccessDoubleDotDefaultValue field. True emits a
    /// DoubleDot operator token and false yields an empty Option. An explicit false therefore
    /// suppresses the operator whatever the field holds.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdJsonArrayAccess JsonArrayAccess(
        TdJsonArrayStep array, 
        bool? doubleDot = null, 
        Comments comments = null)
    {
        return this.CreateJsonArrayAccess(
            doubleDot: (doubleDot ?? jsonArrayAccessDoubleDotDefaultValue) ? SqlEmit.Instance.Operator(AnsiSql.AST.Operator.DoubleDot, comments) : Option<SqlOperator>.Empty, 
            array: array);
    }
    
    /// <summary>
    /// Takes the optional operator already resolved to an Option, so the bool-to-token decision
    /// lives only in the public builder above.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdJsonArrayAccess CreateJsonArrayAccess(
        Option<SqlOperator> doubleDot, 
        TdJsonArrayStep array)
    {
        return new TdJsonArrayAccess(
            doubleDot: doubleDot, 
            array: array);
    }
    
    /// <summary>
    /// Wraps a step element in generated left and right bracket punctuators. Both brackets are
    /// passed the same comments, and the element itself is supplied by the caller.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdJsonArrayStep JsonArrayStep(
        TdJsonArrayStepElement stepElement, 
        Comments comments = null)
    {
        return this.CreateJsonArrayStep(
            lbracket: SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lbracket, comments), 
            stepElement: stepElement, 
            rbracket: SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rbracket, comments));
    }
    
    [ExcludeFromCodeCoverage]
    internal TdJsonArrayStep CreateJsonArrayStep(
        SqlPunctuator lbracket, 
        TdJsonArrayStepElement stepElement, 
        SqlPunctuator rbracket)
    {
        return new TdJsonArrayStep(
            lbracket: lbracket, 
            stepElement: stepElement, 
            rbracket: rbracket);
    }
    
    /// <summary>
    /// A null list is replaced with the empty sequence, so the Create method and node never receive
    /// null for the index list.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdJsonArrayStepIndexList JsonArrayStepIndexList(
        Sequence<SqlExpr, SqlComma> indexList = null)
    {
        return this.CreateJsonArrayStepIndexList(indexList: indexList ?? Sequence<SqlExpr, SqlComma>.Empty);
    }
    
    [ExcludeFromCodeCoverage]
    internal TdJsonArrayStepIndexList CreateJsonArrayStepIndexList(
        Sequence<SqlExpr, SqlComma> indexList)
    {
        // Declared before the branch because the empty-list constructor takes the location by ref,
        // and a ref argument must be a definitely assigned variable.
        LocationInfo location = default;
        // The condition is true exactly when indexList.IsEmpty is. An empty list is built with the
        // default-initialised LocationInfo, and a non-empty list uses the constructor overload
        // without a location.
        return indexList.IsEmpty && indexList.IsEmpty ? new TdJsonArrayStepIndexList(indexList: indexList, locationInfo: ref location) : new TdJsonArrayStepIndexList(indexList: indexList);
    }
    
    /// <summary>
    /// Passes the integer literal straight through. No tokens are generated here, so there is no
    /// comments parameter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdJsonArrayStepInteger JsonArrayStepInteger(
        SqlLiteralExpr integer)
    {
        return this.CreateJsonArrayStepInteger(integer: integer);
    }
    
    [ExcludeFromCodeCoverage]
    internal TdJsonArrayStepInteger CreateJsonArrayStepInteger(
        SqlLiteralExpr integer)
    {
        return new TdJsonArrayStepInteger(integer: integer);
    }
    
    /// <summary>
    /// A pointer step is a single Pointer punctuator. The same punctuator kind also closes the
    /// wildcard access built further down.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdJsonArrayStepPointer JsonArrayStepPointer(
        Comments comments = null)
    {
        return this.CreateJsonArrayStepPointer(pointer: SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Pointer, comments));
    }
    
    [ExcludeFromCodeCoverage]
    internal TdJsonArrayStepPointer CreateJsonArrayStepPointer(
        SqlPunctuator pointer)
    {
        return new TdJsonArrayStepPointer(pointer: pointer);
    }
    
    /// <summary>
    /// The start literal and stop part are required, and the optional step part is wrapped with
    /// Option.New. For example, a slice written 1:5:2 maps to integerStart 1, a stop part for :5
    /// and a step part for :2, while 1:5 leaves stepPart at its default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdJsonArrayStepSlice JsonArrayStepSlice(
        SqlLiteralExpr integerStart, 
        TdJsonArrayStepSlicePart stopPart, 
        TdJsonArrayStepSlicePart stepPart = null)
    {
        return this.CreateJsonArrayStepSlice(
            integerStart: integerStart, 
            stopPart: stopPart, 
            stepPart: Option.New(stepPart));
    }
    
    [ExcludeFromCodeCoverage]
    internal TdJsonArrayStepSlice CreateJsonArrayStepSlice(
        SqlLiteralExpr integerStart, 
        TdJsonArrayStepSlicePart stopPart, 
        Option<TdJsonArrayStepSlicePart> stepPart)
    {
        return new TdJsonArrayStepSlice(
            integerStart: integerStart, 
            stopPart: stopPart, 
            stepPart: stepPart);
    }
    
    /// <summary>
    /// Each slice part is a generated Colon punctuator followed by an integer literal, which is why
    /// the stop and step parts share this one type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdJsonArrayStepSlicePart JsonArrayStepSlicePart(
        SqlLiteralExpr integer, 
        Comments comments = null)
    {
        return this.CreateJsonArrayStepSlicePart(
            colon: SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Colon, comments), 
            integer: integer);
    }
    
    [ExcludeFromCodeCoverage]
    internal TdJsonArrayStepSlicePart CreateJsonArrayStepSlicePart(
        SqlPunctuator colon, 
        SqlLiteralExpr integer)
    {
        return new TdJsonArrayStepSlicePart(
            colon: colon, 
            integer: integer);
    }
    
    /// <summary>
    /// Pairs a base JSON expression with a chain of access steps. A null chain becomes the empty
    /// sequence, leaving a reference that holds just the expression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdJsonEntityReference JsonEntityReference(
        SqlExpr jsonExpr, 
        Sequence<TdJsonAccess> jsonAccessSequence = null)
    {
        return this.CreateJsonEntityReference(
            jsonExpr: jsonExpr, 
            jsonAccessSequence: jsonAccessSequence ?? Sequence<TdJsonAccess>.Empty);
    }
    
    [ExcludeFromCodeCoverage]
    internal TdJsonEntityReference CreateJsonEntityReference(
        SqlExpr jsonExpr, 
        Sequence<TdJsonAccess> jsonAccessSequence)
    {
        return new TdJsonEntityReference(
            jsonExpr: jsonExpr, 
            jsonAccessSequence: jsonAccessSequence);
    }
    
    /// <summary>
    /// The dot and doubleDot flags are resolved separately, each against its own default field. The
    /// node gets whichever of the two operator tokens come out true, which can be both, one or
    /// neither, followed by the member name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdJsonObjectMemberAccess JsonObjectMemberAccess(
        SqlIdent name, 
        bool? dot = null, 
        bool? doubleDot = null, 
        Comments comments = null)
    {
        return this.CreateJsonObjectMemberAccess(
            dot: (dot ?? jsonObjectMemberAccessDotDefaultValue) ? SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Dot, comments) : Option<SqlOperator>.Empty, 
            doubleDot: (doubleDot ?? jsonObjectMemberAccessDoubleDotDefaultValue) ? SqlEmit.Instance.Operator(AnsiSql.AST.Operator.DoubleDot, comments) : Option<SqlOperator>.Empty, 
            name: name);
    }
    
    [ExcludeFromCodeCoverage]
    internal TdJsonObjectMemberAccess CreateJsonObjectMemberAccess(
        Option<SqlOperator> dot, 
        Option<SqlOperator> doubleDot, 
        SqlIdent name)
    {
        return new TdJsonObjectMemberAccess(
            dot: dot, 
            doubleDot: doubleDot, 
            name: name);
    }
    
    /// <summary>
    /// Resolves the same two optional operators as member access, but ends with a Pointer
    /// punctuator instead of a name. That pointer is always generated and has no flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdJsonWildcardAccess JsonWildcardAccess(
        bool? dot = null, 
        bool? doubleDot = null, 
        Comments comments = null)
    {
        return this.CreateJsonWildcardAccess(
            dot: (dot ?? jsonWildcardAccessDotDefaultValue) ? SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Dot, comments) : Option<SqlOperator>.Empty, 
            doubleDot: (doubleDot ?? jsonWildcardAccessDoubleDotDefaultValue) ? SqlEmit.Instance.Operator(AnsiSql.AST.Operator.DoubleDot, comments) : Option<SqlOperator>.Empty, 
            pointer: SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Pointer, comments));
    }
    
    [ExcludeFromCodeCoverage]
    internal TdJsonWildcardAccess CreateJsonWildcardAccess(
        Option<SqlOperator> dot, 
        Option<SqlOperator> doubleDot, 
        SqlPunctuator pointer)
    {
        return new TdJsonWildcardAccess(
            dot: dot, 
            doubleDot: doubleDot, 
            pointer: pointer);
    }
    
    /// <summary>
    /// The sign is optional and goes through Option.New, and an E keyword is generated between the
    /// mantissa literal and the exponent. For example, -1.5E3 maps to sign -, literal 1.5, E,
    /// exponent 3.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdApproximateNumericLiteral ApproximateNumericLiteral(
        SqlLiteral literal, 
        SqlLiteralExpr exponent, 
        SqlSign sign = null, 
        Comments comments = null)
    {
        return this.CreateApproximateNumericLiteral(
            sign: Option.New(sign), 
            literal: literal, 
            e: Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.E, comments), 
            exponent: exponent);
    }
    
    [ExcludeFromCodeCoverage]
    internal TdApproximateNumericLiteral CreateApproximateNumericLiteral(
        Option<SqlSign> sign, 
        SqlLiteral literal, 
        TdKeyword e, 
        SqlLiteralExpr exponent)
    {
        return new TdApproximateNumericLiteral(
            sign: sign, 
            literal: literal, 
            e: e, 
            exponent: exponent);
    }
    
    /// <summary>
    /// characterSet is a nullable enum. Null gives an empty Option, and any value is turned into a
    /// token by Instance.CharacterSetKeyword. The comments are used only in that case, because
    /// nothing else is generated.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdCharsetSuffixedCharacterLiteral CharsetSuffixedCharacterLiteral(
        SqlLiteral literal, 
        CharacterSetKeyword? characterSet = null, 
        Comments comments = null)
    {
        return this.CreateCharsetSuffixedCharacterLiteral(
            characterSet: characterSet == null ? Option<TdCharacterSetKeyword>.Empty : Instance.CharacterSetKeyword(characterSet.Value, comments), 
            literal: literal);
    }
    
    [ExcludeFromCodeCoverage]
    internal TdCharsetSuffixedCharacterLiteral CreateCharsetSuffixedCharacterLiteral(
        Option<TdCharacterSetKeyword> characterSet, 
        SqlLiteral literal)
    {
        return new TdCharsetSuffixedCharacterLiteral(
            characterSet: characterSet, 
            literal: literal);
    }
    
    /// <summary>
    /// Builds CURRENT_TIMESTAMP(literal): three of the four parts are generated and share the
    /// comments, and only the literal inside the parentheses comes from the caller.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdCurrentTimestampLiteral CurrentTimestampLiteral(
        SqlLiteral literal, 
        Comments comments = null)
    {
        return this.CreateCurrentTimestampLiteral(
            current_Timestamp: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Current_Timestamp, comments), 
            lpar: SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), 
            literal: literal, 
            rpar: SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
    }
    
    [ExcludeFromCodeCoverage]
    internal TdCurrentTimestampLiteral CreateCurrentTimestampLiteral(
        SqlKeyword current_Timestamp, 
        SqlPunctuator lpar, 
        SqlLiteral literal, 
        SqlPunctuator rpar)
    {
        return new TdCurrentTimestampLiteral(
            current_Timestamp: current_Timestamp, 
            lpar: lpar, 
            literal: literal, 
            rpar: rpar);
    }
    
    /// <summary>
    /// Generates no tokens: the literal and its alias kind are forwarded as they are, so this
    /// builder takes no comments parameter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdHexadecimalByteLiteral HexadecimalByteLiteral(
        SqlLiteral literal, 
        TdHexadecimalLiteralAlias literalType)
    {
        return this.CreateHexadecimalByteLiteral(
            literal: literal, 
            literalType: literalType);
    }
    
    [ExcludeFromCodeCoverage]
    internal TdHexadecimalByteLiteral CreateHexadecimalByteLiteral(
        SqlLiteral literal, 
        TdHexadecimalLiteralAlias literalType)
    {
        return new TdHexadecimalByteLiteral(
            literal: literal, 
            literalType: literalType);
    }
    
    /// <summary>
    /// Uses the same optional character-set handling as CharsetSuffixedCharacterLiteral, with the
    /// alias kind forwarded alongside the literal.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdHexadecimalCharacterLiteral HexadecimalCharacterLiteral(
        SqlLiteral literal, 
        TdHexadecimalLiteralAlias literalType, 
        CharacterSetKeyword? characterSet = null, 
        Comments comments = null)
    {
        return this.CreateHexadecimalCharacterLiteral(
            characterSet: characterSet == null ? Option<TdCharacterSetKeyword>.Empty : Instance.CharacterSetKeyword(characterSet.Value, comments), 
            literal: literal, 
            literalType: literalType);
    }
    
    [ExcludeFromCodeCoverage]
    internal TdHexadecimalCharacterLiteral CreateHexadecimalCharacterLiteral(
        Option<TdCharacterSetKeyword> characterSet, 
        SqlLiteral literal, 
        TdHexadecimalLiteralAlias literalType)
    {
        return new TdHexadecimalCharacterLiteral(
            characterSet: characterSet, 
            literal: literal, 
            literalType: literalType);
    }
    
    /// <summary>
    /// Mirrors HexadecimalByteLiteral: the literal and alias kind pass through with no generated
    /// tokens.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdHexadecimalIntegerLiteral HexadecimalIntegerLiteral(
        SqlLiteral literal, 
        TdHexadecimalLiteralAlias literalType)
    {
        return this.CreateHexadecimalIntegerLiteral(
            literal: literal, 
            literalType: literalType);
    }
    
    [ExcludeFromCodeCoverage]
    internal TdHexadecimalIntegerLiteral CreateHexadecimalIntegerLiteral(
        SqlLiteral literal, 
        TdHexadecimalLiteralAlias literalType)
    {
        return new TdHexadecimalIntegerLiteral(
            literal: literal, 
            literalType: literalType);
    }
    
    /// <summary>
    /// Only the query band value is required. CONCURRENT depends on the flag or its default field,
    /// a null table list becomes empty, and the in-session clause goes through Option.New.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdBeginIsolatedLoading BeginIsolatedLoading(
        SqlLiteralExpr queryBandValue, 
        bool? concurrent = null, 
        Sequence<SqlName, SqlComma> tables = null, 
        TdIsolatedLoadingInSession inSession = null, 
        Comments comments = null)
    {
        // The arguments follow statement order: BEGIN, optional CONCURRENT, ISOLATED LOADING, ON,
        // the tables, USING QUERY_BAND, the value and then the session clause. For example,
        // BeginIsolatedLoading(v) with the default field false yields BEGIN ISOLATED LOADING ON
        // USING QUERY_BAND v with no tables.
        return this.CreateBeginIsolatedLoading(
            begin: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Begin, comments), 
            concurrent: (concurrent ?? beginIsolatedLoadingConcurrentDefaultValue) ? Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Concurrent, comments) : Option<TdKeyword>.Empty, 
            isolated: Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Isolated, comments), 
            loading: Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Loading, comments), 
            on: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.On, comments), 
            tables: tables ?? Sequence<SqlName, SqlComma>.Empty, 
            @using: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Using, comments), 
            query_Band: Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Query_Band, comments), 
            queryBandValue: queryBandValue, 
            inSession: Option.New(inSession));
    }
    
    /// <summary>
    /// Receives every part already built, with optional pieces as Option values and the tables as a
    /// sequence, and forwards them unchanged to the constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdBeginIsolatedLoading CreateBeginIsolatedLoading(
        SqlKeyword begin, 
        Option<TdKeyword> concurrent, 
        TdKeyword isolated, 
        TdKeyword loading, 
        SqlKeyword on, 
        Sequence<SqlName, SqlComma> tables, 
        SqlKeyword @using, 
        TdKeyword query_Band, 
        SqlLiteralExpr queryBandValue, 
        Option<TdIsolatedLoadingInSession> inSession)
    {
        return new TdBeginIsolatedLoading(
            begin: begin, 
            concurrent: concurrent, 
            isolated: isolated, 
            loading: loading, 
            on: on, 
            tables: tables, 
            @using: @using, 
            query_Band: query_Band, 
            queryBandValue: queryBandValue, 
            inSession: inSession);
    }
    
    /// <summary>
    /// Has no table list and no session clause. The fixed tokens read CHECKPOINT, optional
    /// CONCURRENT, ISOLATED LOADING FOR QUERY_BAND, with the caller's value last.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdCheckpointIsolatedLoading CheckpointIsolatedLoading(
        SqlLiteralExpr queryBandValue, 
        bool? concurrent = null, 
        Comments comments = null)
    {
        // The CONCURRENT keyword, when the flag or checkpointIsolatedLoadingConcurrentDefaultValue
        // selects it, receives the same comments as the mandatory tokens.
        return this.CreateCheckpointIsolatedLoading(
            checkpoint: Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Checkpoint, comments), 
            concurrent: (concurrent ?? checkpointIsolatedLoadingConcurrentDefaultValue) ? Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Concurrent, comments) : Option<TdKeyword>.Empty, 
            isolated: Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Isolated, comments), 
            loading: Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Loading, comments), 
            @for: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.For, comments), 
            query_Band: Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Query_Band, comments), 
            queryBandValue: queryBandValue);
    }
    
    [ExcludeFromCodeCoverage]
    internal TdCheckpointIsolatedLoading CreateCheckpointIsolatedLoading(
        TdKeyword checkpoint, 
        Option<TdKeyword> concurrent, 
        TdKeyword isolated, 
        TdKeyword loading, 
        SqlKeyword @for, 
        TdKeyword query_Band, 
        SqlLiteralExpr queryBandValue)
    {
        return new TdCheckpointIsolatedLoading(
            checkpoint: checkpoint, 
            concurrent: concurrent, 
            isolated: isolated, 
            loading: loading, 
            @for: @for, 
            query_Band: query_Band, 
            queryBandValue: queryBandValue);
    }
    
    /// <summary>
    /// Shares the CHECKPOINT layout but starts with the ANSI End_ keyword and adds an optional
    /// override-session clause, which is wrapped with Option.New.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdEndIsolatedLoading EndIsolatedLoading(
        SqlLiteralExpr queryBandValue, 
        bool? concurrent = null, 
        TdOverrideSession overrideSession = null, 
        Comments comments = null)
    {
        // Each of the six generated tokens, including the optional CONCURRENT, receives the same
        // comments. The query band value and override session are forwarded as supplied.
        return this.CreateEndIsolatedLoading(
            end_: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.End_, comments), 
            concurrent: (concurrent ?? endIsolatedLoadingConcurrentDefaultValue) ? Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Concurrent, comments) : Option<TdKeyword>.Empty, 
            isolated: Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Isolated, comments), 
            loading: Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Loading, comments), 
            @for: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.For, comments), 
            query_Band: Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Query_Band, comments), 
            queryBandValue: queryBandValue, 
            overrideSession: Option.New(overrideSession));
    }
}
