/*
 * Selects which parts of a name to produce, as bit flags: Simple (1) for the last segment,
 * Qualified (2), TypeNameSuffix (4) and TypeParams (8), plus OverrideSeparator and Comparer on
 * higher bits. Every other member is an alias equal to a composite, mostly SimpleQualified (3),
 * Simple (1) or Fullname (15), so the hundreds of names collapse to a handful of distinct numbers.
 * Whatever reads a NameFormat sees only those bits, and a caller's choice between aliases of one
 * value, such as Upper over Lower, reaches it as the same number.
 */
#pragma warning disable 0162
#pragma warning disable 1591

using System;

namespace Miberia.AnsiSql.AST {
/// <summary>
/// With [Flags], ToString on a value no single member matches, such as 5 (Simple|TypeNameSuffix),
/// prints member names joined by commas instead of the number; for a value shared by many aliases,
/// such as 3, which of them it prints is not specified, so a name read back from ToString cannot
/// tell which alias a caller used.
/// </summary>
[Flags]
public enum NameFormat {
	/// <summary>
	/// The four base bits combine with |: Simple|Qualified is 3, Simple|TypeNameSuffix|TypeParams
	/// is 13 (Name) and all four are 15 (Fullname); a reader tests a part with &amp;, e.g. Name
	/// &amp; Qualified is 0, so Name leaves the qualifiers out.
	/// </summary>
	Simple = 0b0001, Qualified = 0b0010, TypeNameSuffix = 0b0100, TypeParams = 0b1000, 
	/// <summary>
	/// OverrideSeparator is 0b10110, 22: bit 16 plus Qualified (2) and TypeNameSuffix (4), so
	/// OverrideSeparator &amp; TypeNameSuffix is nonzero and HasFlag(Qualified) holds for it too,
	/// while OverrideSeparator|Simple is 23, which no member names. Fullname without Qualified, 15
	/// &amp; ~2, is 13, Name.
	/// </summary>
	OverrideSeparator = 0b10110, SimpleQualified = Simple|Qualified, Name = Simple|
	TypeNameSuffix|TypeParams, Fullname = Simple|Qualified|TypeNameSuffix|TypeParams,
	// The whole name with its qualifiers as written, under the names the dialect symbol tables and
	// converters ask for it (181, 099, 032, 186, 187, 199, 211, 023, 087, 089, 125, 010): keys are
	// normalized by the key factories and comparisons ignore case, so these read the same parts.
	FullyQualified = SimpleQualified, Normalized = SimpleQualified, CaseInsensitive = SimpleQualified,
	/// <summary>
	/// Complete is 3 like the three before it; the next member, Comparer, is 32, a bit no composite
	/// or alias here includes, so Comparer|SimpleQualified is 35 and the comparer bit can be tested
	/// apart from the name parts.
	/// </summary>
	Complete = SimpleQualified,
	// The short name that two names are compared by (037 DtsxName: the last segment of a package path).
	Comparer = 0b100000,
	// The T-SQL converter (099) asks for the whole name as written under these names, and for its last
	// segment under Plain/Unqualified/Id: aliases of SimpleQualified and Simple.
	Original = SimpleQualified, Default = SimpleQualified, Source = SimpleQualified, Normal = SimpleQualified,
	/// <summary>
	/// Full is SimpleQualified (3), not Fullname (15), so it carries neither TypeNameSuffix nor
	/// TypeParams; Plain, Unqualified and Id are 1, the Simple bit alone.
	/// </summary>
	Full = SimpleQualified, Standard = SimpleQualified, Plain = Simple, Unqualified = Simple, Id = Simple,
	// The Oracle converter (186) asks for the whole name as written under these names (quoting and case
	// are settled by its identifier converter and the key factories), and for the last segment under the
	// second list: aliases of SimpleQualified and Simple.
	ABCasing = SimpleQualified, AST = SimpleQualified, AbsoluteBracketsOtherwiseIncludedDecorators =
	SimpleQualified, Actual = SimpleQualified, Alias = SimpleQualified, All = SimpleQualified, AllNames =
	SimpleQualified, Ansi = SimpleQualified, AnsiSql = SimpleQualified, AsIdentInputValue = SimpleQualified, AsIs
	= SimpleQualified, AsRoutine = SimpleQualified, Assessment = SimpleQualified, CLASS = SimpleQualified,
	/// <summary>
	/// Case is 3 here, and so are CaseSensitive just below and CaseInsensitive above, so a reader
	/// given one of them cannot choose between case-sensitive and case-insensitive handling from
	/// the value.
	/// </summary>
	Canonical = SimpleQualified, CanonicalName = SimpleQualified, Casanova = SimpleQualified, Case =
	SimpleQualified, CaseInsensitiveLowerCaseShortForm = SimpleQualified, CaseInsensitiveOnly = SimpleQualified,
	CaseSensitive = SimpleQualified, Comment = SimpleQualified, Concat = SimpleQualified, DEFAULT =
	SimpleQualified, DbDescription = SimpleQualified, DefaultFormat = SimpleQualified, DefaultHumanReadable =
	SimpleQualified, Display = SimpleQualified, DisplayPlain = SimpleQualified, Dot = SimpleQualified, Emit =
	SimpleQualified, EscapeQuotes = SimpleQualified, Exact = SimpleQualified, ExcludeDecorations =
	SimpleQualified, ExplicitDecorations = SimpleQualified, External = SimpleQualified, FULL_ORIGINAL =
	SimpleQualified, FULL_QUALIFIED = SimpleQualified, Flat = SimpleQualified, ForSnowflakeConverter =
	SimpleQualified, FormatOnly = SimpleQualified, FormatWithArity = SimpleQualified, Formated = SimpleQualified,
	FormattedName = SimpleQualified, FormattedSensitive = SimpleQualified, FormattedSpecific = SimpleQualified,
	FormattedWithDot = SimpleQualified, Friendly = SimpleQualified, FriendlyName = SimpleQualified,
	/// <summary>
	/// FullName is 3 while Fullname, which differs only in the case of one letter, is 15; C# treats
	/// them as two members, so writing one for the other changes the value and drops or adds the
	/// type bits with no compile error.
	/// </summary>
	FullDbNoInstance = SimpleQualified, FullIfSchema = SimpleQualified, FullName = SimpleQualified,
	FullNameDelimited = SimpleQualified, FullNameWithBracketsOnDemandFixed = SimpleQualified,
	FullNameWithoutQuotes = SimpleQualified, FullQualifiedName = SimpleQualified, FullyQualifiedName =
	SimpleQualified, GENERAL = SimpleQualified, INVARIANT = SimpleQualified, IdentifierDelimiters =
	SimpleQualified, IgnoreCase = SimpleQualified, IgnoreQuotes = SimpleQualified, ImplicitPart =
	SimpleQualified, InUse = SimpleQualified, Internal = SimpleQualified, InternalQuotedOptions =
	SimpleQualified, LogicalName = SimpleQualified, LongFormUpper = SimpleQualified, LowerCased =
	SimpleQualified, ModuleName = SimpleQualified, NULL_QUALIFIER = SimpleQualified, NameWithSchemaQualifier =
	SimpleQualified, NameWithTypeQualifier = SimpleQualified, NamespacesAndIdentifierForSearch = SimpleQualified,
	Native = SimpleQualified, Natural = SimpleQualified, Never = SimpleQualified, NoEscape = SimpleQualified,
	/// <summary>
	/// None is 3 here, not 0: no member of this enum is 0, so default(NameFormat), an unset field
	/// or (NameFormat)0 holds a value with no name, for which Enum.IsDefined is false and ToString
	/// gives "0".
	/// </summary>
	NoQuotes = SimpleQualified, NonQuoted = SimpleQualified, None = SimpleQualified, NormalizedWithoutQuotes =
	SimpleQualified, NotFormated = SimpleQualified, Npgsql = SimpleQualified, ORIGINAL = SimpleQualified,
	/// <summary>
	/// OriginalCase, OriginalCaseSensitive and OriginalName, like the Upper, Lower and NoQuotes
	/// families elsewhere in this list, are all 3, so the value carries no casing or quoting
	/// choice.
	/// </summary>
	OriginalCase = SimpleQualified, OriginalCaseSensitive = SimpleQualified, OriginalInstanceCaseSensitive =
	SimpleQualified, OriginalName = SimpleQualified, OriginalNameAllCaps = SimpleQualified, OriginalText =
	SimpleQualified, OutputName = SimpleQualified, Pascal = SimpleQualified, PlainText = SimpleQualified,
	Postgres = SimpleQualified, Preserve = SimpleQualified, Print = SimpleQualified, QualifiedSql =
	SimpleQualified, QualifyAndKeepCasing = SimpleQualified, QuotedNameIfNeeded = SimpleQualified,
	QuotedOrUpperCase = SimpleQualified, QuotesRemoved = SimpleQualified, Raw = SimpleQualified, Reference =
	SimpleQualified, Regular = SimpleQualified, RemoveIdentifierQuotes = SimpleQualified, RemoveQuotes =
	SimpleQualified, ReplaceDoubleQuotesFromName = SimpleQualified, RequiresQuotes = SimpleQualified, Serialized
	= SimpleQualified, SingleLine = SimpleQualified, Snow = SimpleQualified, SnowFlake = SimpleQualified,
	SourceCode = SimpleQualified, SourceName = SimpleQualified, SourceSpecific = SimpleQualified, Sql =
	SimpleQualified, Syntax = SimpleQualified, Target = SimpleQualified, ToText = SimpleQualified, UPPER =
	SimpleQualified, UidFormat = SimpleQualified, Unformatted = SimpleQualified, Unique = SimpleQualified,
	/// <summary>
	/// Upper, UpperCase and Uppercase are three members of value 3; a switch over NameFormat
	/// accepts only one case label per value, so any one of them in a case label stands for all
	/// three and every other alias of 3.
	/// </summary>
	Unquoted = SimpleQualified, Upper = SimpleQualified, UpperCase = SimpleQualified, UpperCaseFull =
	SimpleQualified, UpperInvariant = SimpleQualified, Uppercase = SimpleQualified, UppercaseNoDelimiter =
	SimpleQualified, Verbatim = SimpleQualified, VisualProlog = SimpleQualified, WITHOUT_QUOTING =
	SimpleQualified, WithQuotes = SimpleQualified, WithSchema = SimpleQualified, WithSchemaAndNoQuotes =
	SimpleQualified, WithServer = SimpleQualified, WithoutDelimiters = SimpleQualified, WithoutQuoteChar =
	SimpleQualified,
	/// <summary>
	/// These Simple aliases are 1: each has Simple set and Qualified clear, e.g. Identifier &amp;
	/// Qualified is 0, so a reader gives only the last segment for them.
	/// </summary>
	AsSimpleId = Simple, BaseName = Simple, FinalNamePart = Simple, FirstNamePartAsIdentifierWithoutBrakets =
	Simple, IDENTIFIER = Simple, Identifier = Simple, IdentifierName = Simple, IdentifierOnly = Simple,
	Identifiers = Simple, Key = Simple, NameOnly = Simple, NameWithNoSchema = Simple,
	NoSchemaNoInstanceNoServerNoDb = Simple, OnlyValue = Simple, PlainIdentifier = Simple, SIMPLE_NAME = Simple,
	SIMPLE_OBJECT = Simple, Short = Simple, ShortWithoutQuotes = Simple, SimpleName = Simple,
	SimpleNameCaseInSensitive = Simple, SimpleNoQuotes = Simple, UnqualifiedNonQuoted = Simple,
	UnquotedSimpleName = Simple, UpperCaseLast = Simple, UpperIdentifierName = Simple, UpperName = Simple, Value
	= Simple, ValueName = Simple, WithoutPackage = Simple, WithoutSchema = Simple,
	WithoutSchemaAndWithoutBrackets = Simple,
	// The Teradata converter (032) asks for the whole name as written under these names, and for the last
	// segment (a data type's name without its parameters) under the second list.
	AllParts = SimpleQualified, AnyName = SimpleQualified, AsProvided = SimpleQualified, AsTSqlSource =
	SimpleQualified, BracketsIfNeed = SimpleQualified, DelimitedName = SimpleQualified, Denormalized =
	SimpleQualified, Detokenized = SimpleQualified, DisplayName = SimpleQualified, DotIdentifier =
	SimpleQualified, DotSeparate = SimpleQualified, DotSeparatedIdentifiers = SimpleQualified, Dots =
	SimpleQualified, DoubleQuoted = SimpleQualified, EscapedFullName = SimpleQualified, ExactNames =
	SimpleQualified, ExpandedIdentifiers = SimpleQualified, ExpandedNonEscaped = SimpleQualified, FULL =
	SimpleQualified, FULL_UPPER = SimpleQualified, FlatQualified = SimpleQualified, FlattenedNameWithLocalComment
	= SimpleQualified, HideDatabaseNamespace = SimpleQualified, IdentifierCaseInsensitive = SimpleQualified,
	IgnoreBrackets = SimpleQualified, IncludeAll = SimpleQualified, Input = SimpleQualified, Javascript =
	SimpleQualified, KeepUnicode = SimpleQualified, Logical = SimpleQualified, Lower = SimpleQualified, LowerCase
	= SimpleQualified, MinimumRepresentation = SimpleQualified, Mixed = SimpleQualified, Multipart =
	SimpleQualified, Nice = SimpleQualified, NoAlias = SimpleQualified, NoBrackets = SimpleQualified, NoDb =
	SimpleQualified, NoDelimiters = SimpleQualified, ObjectName = SimpleQualified, OmitSchemaAndQuotes =
	SimpleQualified, OnlyQuoteIfContainsSeparator = SimpleQualified, OnlyUppercase = SimpleQualified,
	OriginalCaseCanonical = SimpleQualified, OriginalNamesButWithoutDelimiters = SimpleQualified, Packed =
	SimpleQualified, Partial = SimpleQualified, PartialQualified = SimpleQualified, PlainTextSql =
	SimpleQualified, Printable = SimpleQualified, Printing = SimpleQualified, QualifiedName = SimpleQualified,
	Quoted = SimpleQualified, QuotedDbcKeepingStarSchemaName = SimpleQualified, Quotes = SimpleQualified, Quotted
	= SimpleQualified, RemoveDelimiters = SimpleQualified, RetainedOriginalName = SimpleQualified, SQL =
	SimpleQualified, SchemaObjectNameRef = SimpleQualified, SingleLineText = SimpleQualified, SourceNoEol =
	SimpleQualified, SourceQuotedFullPath = SimpleQualified, SqlForm = SimpleQualified, SqlText =
	SimpleQualified, ThreePartsWithoutBrackets = SimpleQualified, ToLower = SimpleQualified, TypeNameUpper =
	SimpleQualified, UPPERCASE = SimpleQualified, Unaliased = SimpleQualified, UnquotedUppercase =
	SimpleQualified, UpperCasedPrefixQuoted = SimpleQualified, WithDelimiters = SimpleQualified, WithoutComments
	= SimpleQualified, WithoutDatabaseName = SimpleQualified, WithoutQuotes = SimpleQualified, lowercase =
	SimpleQualified,
	/// <summary>
	/// RootName, SingleName and WithoutSchemaName are 1; OR-ing one with a SimpleQualified alias,
	/// e.g. RootName | Quoted, gives 3, since 1 | 3 is 3, so combining aliases yields nothing
	/// beyond the base bits.
	/// </summary>
	RootName = Simple, SingleName = Simple, WithoutSchemaName = Simple,
	// The DB2 converter (089) asks for the whole name under the first list and for the last segment
	// under the second: aliases of SimpleQualified and Simple.
	TSql = SimpleQualified, FormattedMultipart = SimpleQualified, NamePlain = SimpleQualified,
	PartialTokenString = SimpleQualified,
	OnlyName = Simple, NamePure = Simple, OneNamePerTerminal = Simple,
	// The T-SQL converter's conversion context (099) asks for the whole name under the first list and for the
	// last segment under the second: aliases of SimpleQualified and Simple.
	Class = SimpleQualified, ExactFormat = SimpleQualified, AsWritten = SimpleQualified, WrittenNameFull =
	SimpleQualified, Optimum = SimpleQualified, Ast = SimpleQualified, AbsoluteQuery = SimpleQualified,
	/// <summary>
	/// Destination and Destinarion are separate members, both 3; either spelling passes the same
	/// value.
	/// </summary>
	IdentifierAsIs = SimpleQualified, Destination = SimpleQualified, Destinarion = SimpleQualified, Absolute =
	SimpleQualified, TSqlSource = SimpleQualified, NormalizedName = SimpleQualified, SqlScript = SimpleQualified,
	PartsAndStars = SimpleQualified, TSqlQuote = SimpleQualified, Informational = SimpleQualified, SnowScript =
	SimpleQualified, OriginalCaseName = SimpleQualified, FullId = SimpleQualified, UpperExcluded =
	SimpleQualified, Excluded = SimpleQualified, Composed = SimpleQualified, DefaultParameterStyle =
	SimpleQualified, Unescaped = SimpleQualified, ANSI_SQL_2003 = SimpleQualified, WithoutBracketsAndCasings =
	SimpleQualified,
	/// <summary>
	/// AtPrefix and TableVariableMemberColumn, like JavaScriptIdentifier, are just the Simple bit
	/// (1); no flag here records a prefix character.
	/// </summary>
	JavaScriptIdentifier = Simple, AtPrefix = Simple, TableVariableMemberColumn = Simple, GIdentifier = Simple,
	/// <summary>
	/// ShortTyped is 1, without the TypeNameSuffix (4) and TypeParams (8) bits.
	/// </summary>
	ShortTyped = Simple, ShortName = Simple,
	// The T-SQL replacers (099) ask for the whole name as written under the first list, for a data type's
	// name with its parameters under the second, and for the last segment under the third.
	AllWithoutQuotes = SimpleQualified, AnsiName = SimpleQualified, AsAlias = SimpleQualified, AsNameAsIs =
	SimpleQualified, AsReference = SimpleQualified, AsSource = SimpleQualified, Ascii = SimpleQualified, Base =
	SimpleQualified, Basic = SimpleQualified, BeautifyIdentifiers = SimpleQualified, BestMatch = SimpleQualified,
	/// <summary>
	/// BracketedFull, and FullDotted and FullFormat further down, are 3 like Full, short of
	/// Fullname's 15.
	/// </summary>
	BracketedFull = SimpleQualified, BracketedOriginalCase = SimpleQualified, CI = SimpleQualified, CP1252 =
	SimpleQualified, CS_IDENTIFIER = SimpleQualified, CleanButQualify = SimpleQualified, Constant = SimpleQualified,
	Create3Part = SimpleQualified, DbObject = SimpleQualified, DecoratedQuotedName = SimpleQualified, DefaultName =
	SimpleQualified, DefaultOriginal = SimpleQualified, Definition = SimpleQualified, DefinitionAndDependencies =
	SimpleQualified, Delimited = SimpleQualified, DescriptorObjectKeyCode = SimpleQualified, DollarAsFirstChar =
	SimpleQualified, DotConcat = SimpleQualified, Dotted = SimpleQualified, Dslr = SimpleQualified, EnclosedDouble =
	SimpleQualified, EscapedUncapped = SimpleQualified, EverythingInBrackets = SimpleQualified, EverythingUnescaped =
	SimpleQualified, ExactOuter = SimpleQualified, ExcludeLeadingComments = SimpleQualified, ExpandBracket =
	SimpleQualified, ExplicitMultipartNameWithoutServer = SimpleQualified, Follow = SimpleQualified, ForAll =
	SimpleQualified, ForID = SimpleQualified, ForceCase = SimpleQualified, FullDotted = SimpleQualified, FullFormat =
	SimpleQualified, FullNameFormat = SimpleQualified, FullyQualifiedUnquoted = SimpleQualified, GetPrintedName =
	SimpleQualified, IgnoreCaseWhiteSpacesReplacedByUnderscoresAndRemoveBrackets = SimpleQualified, ImplicitObject =
	SimpleQualified, IncludeQualifiers = SimpleQualified, Information = SimpleQualified, InternalName = SimpleQualified,
	InvariantAlphaOnly = SimpleQualified, JustNames = SimpleQualified, KeepOriginal = SimpleQualified,
	LeaveLastPartUnchanged = SimpleQualified, Lexical = SimpleQualified, LiteralName = SimpleQualified,
	LoadedCaseSensitivity = SimpleQualified, LongNameRaw = SimpleQualified, LowerCanonical = SimpleQualified, LowerCasing
	= SimpleQualified, Match = SimpleQualified, MatchOriginal = SimpleQualified, MinimalSql = SimpleQualified, MsUnquoted
	= SimpleQualified, NONE = SimpleQualified, NameFormatNestedOptions = SimpleQualified, NameValue = SimpleQualified,
	NameWithNoDelimitersOrBrackets = SimpleQualified, NameWithQuotes = SimpleQualified, NameWithoutQuotes =
	SimpleQualified, NativeDefinition = SimpleQualified, NoCaseNoNull = SimpleQualified, NoDot = SimpleQualified,
	NormalSingleLine = SimpleQualified, NormalizedNameNoBrackets = SimpleQualified, NotEscapedName = SimpleQualified,
	Object = SimpleQualified, ObjectCaseUnquotedInsensitive = SimpleQualified, ObjectCaseUnquotedSensitive =
	SimpleQualified, OriginalWithBrackets = SimpleQualified, Output = SimpleQualified, Parameter = SimpleQualified,
	PartialFull = SimpleQualified, PartiallyQualified = SimpleQualified, PlainUnquoted = SimpleQualified, Populate =
	SimpleQualified, PreserveCase = SimpleQualified, Primary = SimpleQualified, ProperCasing = SimpleQualified,
	QualifiedIdentifierString = SimpleQualified, QualifiedNameDoubleQuotesUpperCase = SimpleQualified, QuotedInChain =
	SimpleQualified, RawName = SimpleQualified, Readable = SimpleQualified, Real = SimpleQualified, RemoveAll =
	SimpleQualified, RemoveTemp = SimpleQualified, RenameReservedWords = SimpleQualified, Representation =
	SimpleQualified, Resolved = SimpleQualified, RetainMultiPartIdWithProcedureQuoteSensitivity = SimpleQualified, Return
	= SimpleQualified, SNOWFLAKE = SimpleQualified, SchemaMemberChild = SimpleQualified, SchemaTableName =
	SimpleQualified, SearchCondition = SimpleQualified, SnowError = SimpleQualified, SnowFlakeFormat = SimpleQualified,
	/// <summary>
	/// Snowflake, SnowFlake, SNOWFLAKE and SnowFlakeFormat are distinct members that differ in case
	/// or suffix, all of value 3.
	/// </summary>
	Snowflake = SimpleQualified, SourceOriginal = SimpleQualified, SourceT = SimpleQualified, SourceText =
	SimpleQualified, SqlServer = SimpleQualified, StrictSQL = SimpleQualified, Symbol = SimpleQualified, TSqlNameSymTable
	= SimpleQualified, Text = SimpleQualified, ToDisplay = SimpleQualified, ToStringRepresentation = SimpleQualified,
	ToUpper = SimpleQualified, TokenKind = SimpleQualified, TranslatedNormalized = SimpleQualified, Tsql =
	SimpleQualified, UnQuoted = SimpleQualified, UnQuotedFullWithProhibitedCharacterReplacement = SimpleQualified,
	UnaryNameList = SimpleQualified, Unchanged = SimpleQualified, Uncorrelated = SimpleQualified, Undecorated =
	SimpleQualified, Undefined = SimpleQualified, Undefined_Type = SimpleQualified, UndelimitedName = SimpleQualified,
	Unmodified = SimpleQualified, UnquotedIfRegular = SimpleQualified, Unspecified = SimpleQualified, Up =
	SimpleQualified, UpperFull = SimpleQualified, UppercaseUnquoted = SimpleQualified, UseOriginalIdentifier =
	SimpleQualified, UseSubscriptionName = SimpleQualified, UseTextWithBracketsIfNonTrivial = SimpleQualified,
	UserDefined = SimpleQualified, VarOriginalCase = SimpleQualified, VisualSourceCode = SimpleQualified, WithBrackets =
	SimpleQualified, WithDelimitersIfNeeded = SimpleQualified, WithInternalName = SimpleQualified,
	WithMaclessAndWithoutBrackets = SimpleQualified, WithNoDelimiters = SimpleQualified, WithOutBraces = SimpleQualified,
	WithSchemaPart = SimpleQualified, WithoutDecorations = SimpleQualified, WithoutPrefix = SimpleQualified,
	WithoutQuoting = SimpleQualified, fullyQualifiedWithBrackets = SimpleQualified, qualified = SimpleQualified,
	undelimited = SimpleQualified,
	/// <summary>
	/// DataType, Signature and Type are the only aliases of Fullname (15), so among the aliases
	/// they alone set TypeNameSuffix and TypeParams, e.g. Type &amp; TypeParams is 8, while
	/// TypeNameUpper above is 3 and carries neither.
	/// </summary>
	DataType = Fullname, Signature = Fullname, Type = Fullname,
	// The ETL embedded-SQL reader (023) asks for column and table names as written under these names.
	DoubleQuotes = SimpleQualified, SchemaName = SimpleQualified,
	/// <summary>
	/// These ETL aliases are 1, the Simple bit alone, like idCol at the end; the trailing comma
	/// after idCol is legal in a C# enum.
	/// </summary>
	AsNameIdent = Simple, AsRegularId = Simple, AsRegularIdIfPossible = Simple, FinalKeyName = Simple, IdPart = Simple,
	IdentifierMarkName = Simple, LastNameWithoutIndexContext = Simple, NameFormatSimple = Simple, NoSchema = Simple,
	NotQualified = Simple, ObjectNameOnly = Simple, PlainName = Simple, RemoveSchemaOrOwner = Simple, UnquotedIdent =
	Simple, UnquotedLastPart = Simple, UpperCaseSimpleName = Simple, WithoutTableName = Simple, WithoutVariableAt =
	Simple, idCol = Simple,
}
} // namespace Miberia.AnsiSql.AST
