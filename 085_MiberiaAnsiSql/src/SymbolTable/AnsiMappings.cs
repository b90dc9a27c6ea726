/*
 * Supplies the baseline answers an SQL analyzer asks of a dialect: the result categories of
 * built-in functions, families of SqlType values, classes of value functions and operators,
 * index-key byte widths, numeric value ranges, and which types may be implicitly cast to which.
 * Most members are virtual or protected, so a platform subclass can replace one answer and inherit
 * the rest. The type-family sets are the shared state. The constructor turns them into the private
 * coercion map through CreateTypeCoercionMappings, and IndexKeyByteWidth, RepresentableDomain and
 * CanBeImplicitlyCast read them again on every call. The map is built once, inside the base
 * constructor, so later changes to the sets do not reach it, except for binary entries, which hold
 * the BinaryTypes set itself.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.AnsiSql.SymbolTable;

/// <summary>
/// Platform-agnostic ANSI SQL:2014 baseline for <see cref="ILanguageMappings"/>.
/// </summary>
/// <remarks>
/// Engine mappings that share the ANSI surface inherit from this class and override only the
/// fragments whose semantics differ.
/// </remarks>
public class AnsiMappings : ILanguageMappings
{
    #region Built-in function builders

    /// <summary>
    /// Empty in the baseline. This dictionary uses the default comparer, so unlike DateParts its
    /// keys would be matched case-sensitively.
    /// </summary>
    public virtual IReadOnlyDictionary<string, SliceFunction> SliceFunctions { get; } =
        new Dictionary<string, SliceFunction>();

    /// <summary>
    /// Empty here, but lookups ignore case, so "YEAR" and "year" would find the same entry.
    /// </summary>
    public virtual IReadOnlyDictionary<string, string> DateParts { get; } =
        new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// The baseline has no convert styles. The tuple element names in the initializer differ from
    /// the declared ones; C# allows this because tuple names do not affect conversion, and readers
    /// of the property see Format and Culture.
    /// </summary>
    public virtual IReadOnlyDictionary<int, (string Format, string Culture)> ConvertStyles { get; } =
        new Dictionary<int, (string Source, string Target)>();

    public virtual IReadOnlySet<string> UnstyledTextTypes { get; } = new HashSet<string>();

    /// <summary>
    /// There is no neutral-type mapping in the baseline; a subclass overrides the property to
    /// supply one.
    /// </summary>
    public virtual IReadOnlyDictionary<SqlType, NeutralType> NeutralTypes { get; } =
        new Dictionary<SqlType, NeutralType>();

    #endregion
    /// <summary>
    /// Case-insensitive map from a built-in function name to the category of its result, so "COUNT"
    /// and "count" both resolve to ExactNumeric. None of the names in FunctionsDependingOperand is
    /// a key here. The five datetime names also appear in PredefinedSingleAccess, with the same
    /// categories.
    /// </summary>
    public Dictionary<string, SqlSymbolType> FunctionTypes { get; } = new(StringComparer.OrdinalIgnoreCase) {
        // SQL:2014 Section 6.29: numeric functions
        { "char_length", SqlPredefinedTypes.ExactNumeric },
        { "character_length", SqlPredefinedTypes.ExactNumeric },
        { "octet_length", SqlPredefinedTypes.ExactNumeric },
        { "cardinality", SqlPredefinedTypes.ExactNumeric },
        { "array_max_cardinality", SqlPredefinedTypes.ExactNumeric },
        { "mod", SqlPredefinedTypes.ExactNumeric },
        { "width_bucket", SqlPredefinedTypes.ExactNumeric },
        // SQL:2014 Section 6.29: aggregate functions
        { "count", SqlPredefinedTypes.ExactNumeric },
        { "grouping", SqlPredefinedTypes.ExactNumeric },
        { "regr_count", SqlPredefinedTypes.ExactNumeric },
        { "ln", SqlPredefinedTypes.AproxNumeric },
        { "exp", SqlPredefinedTypes.AproxNumeric },
        { "sqrt", SqlPredefinedTypes.AproxNumeric },
        { "corr", SqlPredefinedTypes.AproxNumeric },
        { "avg", SqlPredefinedTypes.AproxNumeric },
        { "covar_pop", SqlPredefinedTypes.AproxNumeric },
        { "covar_samp", SqlPredefinedTypes.AproxNumeric },
        { "regr_avgx", SqlPredefinedTypes.AproxNumeric },
        { "regr_avgy", SqlPredefinedTypes.AproxNumeric },
        { "regr_intercept", SqlPredefinedTypes.AproxNumeric },
        { "regr_r2", SqlPredefinedTypes.AproxNumeric },
        { "regr_slope", SqlPredefinedTypes.AproxNumeric },
        { "regr_sxx", SqlPredefinedTypes.AproxNumeric },
        { "regr_sxy", SqlPredefinedTypes.AproxNumeric },
        { "stddev_pop", SqlPredefinedTypes.AproxNumeric },
        { "stddev_samp", SqlPredefinedTypes.AproxNumeric },
        { "var_samp", SqlPredefinedTypes.AproxNumeric },
        { "var_pop", SqlPredefinedTypes.AproxNumeric },
        // SQL:2014 Section 6.29: string functions
        { "upper", SqlPredefinedTypes.String },
        { "lower", SqlPredefinedTypes.String },
        { "convert", SqlPredefinedTypes.String },
        { "translate", SqlPredefinedTypes.String },
        // SQL:2014 Section 6.29: datetime functions
        { "current_time", SqlPredefinedTypes.Datetime },
        { "current_date", SqlPredefinedTypes.Datetime },
        { "current_timestamp", SqlPredefinedTypes.Datetime },
        { "localtime", SqlPredefinedTypes.Datetime },
        { "localtimestamp", SqlPredefinedTypes.Datetime },
        // SQL:2014 Section 6.29: misc functions
        { "extract", SqlPredefinedTypes.ExactNumeric },
        { "substr", SqlPredefinedTypes.String },
        { "substring", SqlPredefinedTypes.String },
        { "position", SqlPredefinedTypes.ExactNumeric },
    };
    // SQL:2014 Section 6.31: Predefined standalone functions (no parentheses needed)
    public Dictionary<string, SqlSymbolType> PredefinedSingleAccess { get; } = new(StringComparer.OrdinalIgnoreCase) {
        { "current_date", SqlPredefinedTypes.Datetime },
        { "current_time", SqlPredefinedTypes.Datetime },
        { "current_timestamp", SqlPredefinedTypes.Datetime },
        { "localtime", SqlPredefinedTypes.Datetime },
        { "localtimestamp", SqlPredefinedTypes.Datetime },
    };
    // Reserved variable names that hold statement status codes.
    public Dictionary<string, SqlSymbolType> ResultCodeVariables { get; } = new(StringComparer.OrdinalIgnoreCase) {
        { "activity_count", SqlPredefinedTypes.ExactNumeric },
        { "sqlcode", SqlPredefinedTypes.ExactNumeric },
        { "sqlstate", SqlPredefinedTypes.String },
    };
    /// <summary>
    /// Empty in the baseline. It is case-insensitive, so words a subclass adds need no case
    /// normalization.
    /// </summary>
    public HashSet<string> ReservedWords { get; } = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// None of these names is a key in FunctionTypes, so that table gives them no fixed result
    /// category.
    /// </summary>
    public HashSet<string> FunctionsDependingOperand { get; } = new(StringComparer.OrdinalIgnoreCase) { "ceil", "ceiling", "floor", "max", "min", "sum", "power", "abs" };
    /// <summary>
    /// Every member is also in NumericTypes. NumericTypes additionally holds Money, Number and
    /// ShortInt, which belong to neither this set nor AproxNumericTypes.
    /// </summary>
    public HashSet<SqlType> ExactNumericTypes { get; } = [
        SqlType.Numeric, SqlType.Decimal, SqlType.Serial, SqlType.Int8,
        SqlType.Smallint, SqlType.Bigint, SqlType.Integer, SqlType.Oid, SqlType.Int, SqlType.Byteint,
    ];
    /// <summary>
    /// Every member is also in NumericTypes, and that membership is where the coercion builder gets
    /// their compatibility entries.
    /// </summary>
    public HashSet<SqlType> AproxNumericTypes { get; } = [
        SqlType.Float, SqlType.Real, SqlType.DoublePrecision, SqlType.Double, SqlType.Float4, SqlType.Float8, SqlType.ShortFloat,
    ];
    public HashSet<SqlType> RationalNumbers { get; } = [SqlType.Decimal, SqlType.Numeric];
    public HashSet<SqlType> DateTypes { get; } = [SqlType.Date, SqlType.Datetime];
    /// <summary>
    /// Binary and Varbinary are members here and also of BinaryTypes, and both IndexKeyByteWidth
    /// and the coercion builder let the binary membership win. The repeated NChar entry collapses
    /// to one element because the target is a HashSet.
    /// </summary>
    public HashSet<SqlType> StringTypes { get; } = [
        SqlType.Varchar, SqlType.String, SqlType.Binary, SqlType.Varbinary, SqlType.Char, SqlType.NString, SqlType.Varchar2, SqlType.NVarChar2, SqlType.NChar, SqlType.NVarchar, SqlType.NText, SqlType.NClob, SqlType.NChar, SqlType.Text, SqlType.Char2, SqlType.LongVarchar, SqlType.Char16, SqlType.Character,
    ];
    /// <summary>
    /// Each member becomes a coercion key that accepts every numeric and boolean sender, so Money
    /// accepts Bit. RepresentableDomain gives bounds only to members that are not also in
    /// IntegerTypes.
    /// </summary>
    public HashSet<SqlType> NumericTypes { get; } = [
        SqlType.ShortFloat, SqlType.Bigint, SqlType.Byteint,
        SqlType.Serial, SqlType.Money, SqlType.Decimal, SqlType.Double,
        SqlType.DoublePrecision, SqlType.Oid, SqlType.Float, SqlType.Float4,
        SqlType.Float8, SqlType.Int, SqlType.Integer, SqlType.Int8,
        SqlType.Numeric, SqlType.Number, SqlType.Real, SqlType.Smallint, SqlType.ShortInt,
    ];
    /// <summary>
    /// Every member is also in NumericTypes, and RepresentableDomain returns null for each of them.
    /// </summary>
    public HashSet<SqlType> IntegerTypes { get; } = [
        SqlType.Byteint, SqlType.Smallint, SqlType.ShortInt, SqlType.Int, SqlType.Int8, SqlType.Bigint, SqlType.Integer,
    ];
    /// <summary>
    /// Bchar, Blob, Bytea and RowId appear in no other family, so their coercion entries come only
    /// from SetBinaryTypeCompatibility.
    /// </summary>
    public HashSet<SqlType> BinaryTypes { get; } = [
        SqlType.Binary, SqlType.Varbinary, SqlType.Bchar, SqlType.Blob, SqlType.Bytea, SqlType.RowId,
    ];
    /// <summary>
    /// Boolean targets accept numeric senders and numeric targets accept boolean senders, through
    /// the boolean and numeric compatibility hooks.
    /// </summary>
    public HashSet<SqlType> BooleanTypes { get; } = [
        SqlType.Bit, SqlType.Bool, SqlType.Boolean,
    ];
    /// <summary>
    /// Each member accepts every string sender, and each string target accepts these, through the
    /// datetime and string compatibility hooks.
    /// </summary>
    public HashSet<SqlType> DatetimeTypes { get; } = [
        SqlType.Datetime, SqlType.Date, SqlType.Time, SqlType.Timestamp, SqlType.Timestamp2, SqlType.Timestamp3, SqlType.Timestamp4, SqlType.Timestamp5, SqlType.Time2
    ];
    /// <summary>
    /// A subset of DatetimeTypes that leaves out Date, Time and Time2.
    /// </summary>
    public HashSet<SqlType> TimestampFamilyTypes { get; } = [
        SqlType.Datetime, SqlType.Timestamp, SqlType.Timestamp2, SqlType.Timestamp3, SqlType.Timestamp4, SqlType.Timestamp5
    ];
    public HashSet<SqlType> TimeOfDayTypes { get; } = [SqlType.Time, SqlType.Time2];
    /// <summary>
    /// Xml has no key in the coercion map, so CanBeImplicitlyCast returns false for an Xml
    /// definition even when the sender is Xml.
    /// </summary>
    public HashSet<SqlType> XmlTypes { get; } = [SqlType.Xml];
    /// <summary>
    /// AnyType never gets a coercion entry. CanBeImplicitlyCast handles it directly and accepts any
    /// sender when AnyType is the definition.
    /// </summary>
    public HashSet<SqlType> GenericTypes { get; } = [SqlType.AnyType];

    /// <summary>
    /// The base field initializers have already filled the type sets when this body runs, so the
    /// builder sees them populated. The virtual hooks it calls run before any subclass constructor
    /// body, so an override can rely only on state set by the subclass's field initializers.
    /// </summary>
    public AnsiMappings() => CompatibleTypes = CreateTypeCoercionMappings();

    /// <summary>
    /// Gets a value indicating which implicit type casting rules does an engine supports
    /// </summary>
    private IDictionary<SqlType, ISet<SqlType>> CompatibleTypes { get; }

    /// <inheritdoc/>
    public virtual LikePatternSyntax LikePatternSyntax => LikePatternSyntax.Standard;

    /// <inheritdoc/>
    public virtual IndexKeyByteBudget? IndexKeyByteBudget => null;

    /// <inheritdoc/>
    public virtual IReadOnlyDictionary<string, ValueFunction> ValueFunctions => AnsiValueFunctions;

    /// <inheritdoc/>
    public virtual IReadOnlyDictionary<string, VolatileDefaultKind> VolatileDefaultKinds => AnsiVolatileDefaultKinds;

    /// <summary>
    /// Case-insensitive table that classifies each value function. Only CAST states a minimum
    /// arity, and only ABS, CEILING and FLOOR name a DotNetMethod. The thirteen Nondeterministic
    /// names here are exactly the keys of AnsiVolatileDefaultKinds.
    /// </summary>
    protected static readonly IReadOnlyDictionary<string, ValueFunction> AnsiValueFunctions =
        new Dictionary<string, ValueFunction>(StringComparer.OrdinalIgnoreCase)
        {
            // SQL:2016 deterministic scalar value functions.
            ["CAST"] = new(ValueFunctionClass.DeterministicScalar, MinArity: 1),
            ["COALESCE"] = new(ValueFunctionClass.DeterministicScalar),
            ["NULLIF"] = new(ValueFunctionClass.DeterministicScalar),
            ["TRIM"] = new(ValueFunctionClass.DeterministicScalar),
            ["LTRIM"] = new(ValueFunctionClass.DeterministicScalar),
            ["RTRIM"] = new(ValueFunctionClass.DeterministicScalar),
            ["SUBSTRING"] = new(ValueFunctionClass.DeterministicScalar),
            ["UPPER"] = new(ValueFunctionClass.DeterministicScalar),
            ["LOWER"] = new(ValueFunctionClass.DeterministicScalar),
            ["ABS"] = new(ValueFunctionClass.DeterministicScalar, DotNetMethod: "abs"),
            ["MOD"] = new(ValueFunctionClass.DeterministicScalar),
            ["CEILING"] = new(ValueFunctionClass.DeterministicScalar, DotNetMethod: "ceiling"),
            ["FLOOR"] = new(ValueFunctionClass.DeterministicScalar, DotNetMethod: "floor"),
            ["ROUND"] = new(ValueFunctionClass.DeterministicScalar),
            ["CHARACTER_LENGTH"] = new(ValueFunctionClass.DeterministicScalar),
            ["CHAR_LENGTH"] = new(ValueFunctionClass.DeterministicScalar),
            ["POSITION"] = new(ValueFunctionClass.DeterministicScalar),
            ["OVERLAY"] = new(ValueFunctionClass.DeterministicScalar),
            ["CONCAT"] = new(ValueFunctionClass.DeterministicScalar),
            ["EXTRACT"] = new(ValueFunctionClass.DeterministicScalar),
            // Aggregates.
            ["COUNT"] = new(ValueFunctionClass.Aggregate),
            ["SUM"] = new(ValueFunctionClass.Aggregate),
            ["AVG"] = new(ValueFunctionClass.Aggregate),
            ["MIN"] = new(ValueFunctionClass.Aggregate),
            ["MAX"] = new(ValueFunctionClass.Aggregate),
            // Non-deterministic reads.
            ["CURRENT_DATE"] = new(ValueFunctionClass.Nondeterministic),
            ["CURRENT_TIME"] = new(ValueFunctionClass.Nondeterministic),
            ["CURRENT_TIMESTAMP"] = new(ValueFunctionClass.Nondeterministic),
            ["LOCALTIME"] = new(ValueFunctionClass.Nondeterministic),
            ["LOCALTIMESTAMP"] = new(ValueFunctionClass.Nondeterministic),
            ["CURRENT_USER"] = new(ValueFunctionClass.Nondeterministic),
            ["SESSION_USER"] = new(ValueFunctionClass.Nondeterministic),
            ["SYSTEM_USER"] = new(ValueFunctionClass.Nondeterministic),
            ["USER"] = new(ValueFunctionClass.Nondeterministic),
            ["CURRENT_ROLE"] = new(ValueFunctionClass.Nondeterministic),
            ["CURRENT_CATALOG"] = new(ValueFunctionClass.Nondeterministic),
            ["CURRENT_SCHEMA"] = new(ValueFunctionClass.Nondeterministic),
            ["CURRENT_PATH"] = new(ValueFunctionClass.Nondeterministic),
        };

    /// <summary>
    /// Kind of volatility of each non-deterministic value function usable as a default.
    /// </summary>
    protected static readonly IReadOnlyDictionary<string, VolatileDefaultKind> AnsiVolatileDefaultKinds =
        new Dictionary<string, VolatileDefaultKind>(StringComparer.OrdinalIgnoreCase)
        {
            ["CURRENT_DATE"] = VolatileDefaultKind.Clock,
            ["CURRENT_TIME"] = VolatileDefaultKind.Clock,
            ["CURRENT_TIMESTAMP"] = VolatileDefaultKind.Clock,
            ["LOCALTIME"] = VolatileDefaultKind.Clock,
            ["LOCALTIMESTAMP"] = VolatileDefaultKind.Clock,
            ["CURRENT_USER"] = VolatileDefaultKind.Session,
            ["SESSION_USER"] = VolatileDefaultKind.Session,
            ["SYSTEM_USER"] = VolatileDefaultKind.Session,
            ["USER"] = VolatileDefaultKind.Session,
            ["CURRENT_ROLE"] = VolatileDefaultKind.Session,
            ["CURRENT_CATALOG"] = VolatileDefaultKind.Session,
            ["CURRENT_SCHEMA"] = VolatileDefaultKind.Session,
            ["CURRENT_PATH"] = VolatileDefaultKind.Session,
        };

    /// <inheritdoc/>
    public virtual (DateOnly Date, SqlType Type)? ImplicitIntegerDate => null;

    /// <inheritdoc/>
    public virtual string? FormatPattern(string pattern, string culture) => null;

    /// <inheritdoc/>
    public virtual int IndexKeyByteWidth(SqlType? type, int? precision)
    {
        // A missing type falls back to the 17-byte value estimate.
        if (type is not { } t) return ConservativeValueBytes;
        // Binary and Varbinary are also string types, so binary membership is tested first to keep
        // them off the per-character path. Varchar yields 2, Varbinary with precision 16 yields
        // 16, Varbinary without precision yields 17, and Integer yields 17.
        var binary = BinaryTypes.Contains(t);
        if (StringTypes.Contains(t) && !binary) return ConservativeBytesPerChar;
        if (!binary) return ConservativeValueBytes;
        return precision ?? ConservativeValueBytes;
    }

    /// <inheritdoc/>
    public virtual (int, int)? ImplicitNumericFacets(SqlType? type) => null;

    /// <inheritdoc/>
    public virtual int? ImplicitBinaryLength(SqlType? type) => null;

    /// <inheritdoc/>
    public virtual (string Minimum, string Maximum)? RepresentableDomain(
        SqlType? type, int? precision, int? scale)
    {
        // Only non-integer numeric types get a range. Decimal, Float or Money qualify, while
        // Integer and every non-numeric type return null.
        if (type is not { } t || !NumericTypes.Contains(t) || IntegerTypes.Contains(t))
            return null;
        // A missing, zero or negative precision gives no bounds.
        if (precision is not { } p || p <= 0) return null;
        // A null or negative scale counts as zero, so DECIMAL(5) and DECIMAL(5, -1) both give
        // whole-number bounds.
        var scaleValue = scale is { } s && s > 0 ? s : 0;
        // `DECIMAL(p, p)` covers |x| < 1 and admits no ordinary integral —
        // the domain is empty and no envelope branch is materializable.
        if (scaleValue >= p) return null;
        // The number of integer digits is precision minus scale; for DECIMAL(5, 2) that gives
        // "999".
        var nines = new string('9', p - scaleValue);
        // Scale nines are appended as the fraction: DECIMAL(5, 2) gives "999.99" and DECIMAL(3, 0)
        // gives "999".
        var ordinary = scaleValue > 0 ? $"{nines}.{new string('9', scaleValue)}" : nines;
        // The range is symmetric and built as text, so a precision of 40 still yields forty nines
        // without any numeric overflow. DECIMAL(5, 2) returns ("-999.99", "999.99").
        return ($"-{ordinary}", ordinary);
    }

    /// <summary>
    /// Per-character width that IndexKeyByteWidth returns for non-binary string types.
    /// </summary>
    private const int ConservativeBytesPerChar = 2;
    /// <summary>
    /// Width used for a null type, for types that are neither string nor binary, and for binary
    /// types without a precision.
    /// </summary>
    private const int ConservativeValueBytes = 17;

    /// <inheritdoc/>
    public virtual SqlType? ResolveTypeName(string name)
    {
        // A null, empty or whitespace-only name returns null without trying to parse it.
        if (string.IsNullOrWhiteSpace(name)) return null;
        // Parsing trims the name and ignores case, so " varchar " resolves to SqlType.Varchar.
        // Enum.TryParse also accepts underlying numeric values, so a digit string can resolve as
        // well.
        return Enum.TryParse<SqlType>(name.Trim(),
            ignoreCase: true, out var resolved)
            ? resolved
            : null;
    }

    /// <summary>
    /// The check is directional: the definition selects the coercion set, and the sender must
    /// belong to that set.
    /// </summary>
    public bool CanBeImplicitlyCast(SqlType definition, SqlType sender)
    {
        // AnyType accepts any sender without consulting the map.
        if (definition == SqlType.AnyType) return true;
        // A definition with no entry rejects every sender. For example, (Integer, Bit) and
        // (Varchar, Date) are true, but (Binary, Varchar) is false because the binary hook
        // replaced the string entry for Binary.
        return CompatibleTypes.TryGetValue(definition, out var v) && v.Contains(sender);
    }

    #region Protected hooks for platform overrides

    /// <summary>
    /// Hook for platform implementations to modify aproximate numeric types.
    /// </summary>
    protected virtual void UpdateAproxNumericTypes()
    {

    }

    /// <summary>
    /// Hook for platform implementations to modify date types.
    /// </summary>
    protected virtual void UpdateDateTimeTypes()
    {

    }

    /// <summary>
    /// Hook for platform implementations to modify numerics types.
    /// </summary>
    protected virtual void UpdateNumericTypes()
    {

    }

    /// <summary>
    /// Hook for platform implementations to modify string types.
    /// </summary>
    protected virtual void UpdateStringTypes()
    {

    }

    /// <summary>
    /// Hook for platform implementations to modify binary types.
    /// </summary>
    protected virtual void UpdateBinaryTypes()
    {

    }

    /// <summary>
    /// Hook for platform implementations to modify numeric type compatibility.
    /// </summary>
    /// <param name="typeCoercionMapping">The current type coercion mapping.</param>
    protected virtual void SetNumericTypeCompatibility(IDictionary<SqlType, ISet<SqlType>> typeCoercionMapping)
    {
        foreach (var type in NumericTypes)
        {
            // Each numeric key gets its own new set, so changing one entry leaves the other
            // numeric entries unchanged.
            typeCoercionMapping[type] = new HashSet<SqlType>(NumericTypes.Concat(BooleanTypes));
        }
    }

    /// <summary>
    /// Hook for platform implementations to modify string type compatibility.
    /// </summary>
    /// <param name="typeCoercionMapping">The current type coercion mapping.</param>
    protected virtual void SetStringTypeCompatibility(IDictionary<SqlType, ISet<SqlType>> typeCoercionMapping)
    {
        foreach (var type in StringTypes)
        {
            // String targets accept datetime senders, so (Varchar, Timestamp) is allowed. Binary
            // and Varbinary get this entry too, but lose it when SetBinaryTypeCompatibility runs
            // afterwards.
            typeCoercionMapping[type] = new HashSet<SqlType>(StringTypes.Concat(DatetimeTypes));
        }
    }

    /// <summary>
    /// Hook for platform implementations to modify datetime type compatibility.
    /// </summary>
    /// <param name="typeCoercionMapping">The current type coercion mapping.</param>
    protected virtual void SetDatetimeTypeCompatibility(IDictionary<SqlType, ISet<SqlType>> typeCoercionMapping)
    {
        foreach (var type in DatetimeTypes)
        {
            // This mirrors the string hook, so datetime targets accept any string sender; (Date,
            // NVarchar) is allowed.
            typeCoercionMapping[type] = new HashSet<SqlType>(DatetimeTypes.Concat(StringTypes));
        }
    }

    /// <summary>
    /// Hook for platform implementations to modify binary type compatibility.
    /// </summary>
    /// <param name="typeCoercionMapping">The current type coercion mapping.</param>
    protected virtual void SetBinaryTypeCompatibility(IDictionary<SqlType, ISet<SqlType>> typeCoercionMapping)
    {
        foreach (var type in BinaryTypes)
        {
            // Unlike the other hooks, this gives every binary key the BinaryTypes instance itself.
            // Adding to BinaryTypes or to any one of these entries therefore changes all binary
            // entries and the public set.
            typeCoercionMapping[type] = BinaryTypes;
        }
    }

    /// <summary>
    /// Hook for platform implementations to modify boolean type compatibility.
    /// </summary>
    /// <param name="typeCoercionMapping">The current type coercion mapping.</param>
    protected virtual void SetBooleanTypeCompatibility(IDictionary<SqlType, ISet<SqlType>> typeCoercionMapping)
    {
        foreach (var type in BooleanTypes)
        {
            // Booleans get the same sender set as numeric types, so coercion between numeric and
            // boolean types works in both directions.
            typeCoercionMapping[type] = new HashSet<SqlType>(NumericTypes.Concat(BooleanTypes));
        }
    }

    #endregion

    /// <summary>
    /// The map is built once. The Update hooks run first, so a subclass can reshape the type sets
    /// before they are copied into compatibility entries.
    /// </summary>
    private IDictionary<SqlType, ISet<SqlType>> CreateTypeCoercionMappings()
    {
        // Keyed by target type. A type that belongs to none of the five families gets no key.
        var typeCoercionMapping = new Dictionary<SqlType, ISet<SqlType>>();

        UpdateNumericTypes();
        UpdateAproxNumericTypes();
        UpdateStringTypes();
        UpdateDateTimeTypes();
        UpdateBinaryTypes();

        // Order matters because each hook overwrites keys through the indexer. Binary runs after
        // string, so Binary and Varbinary end up accepting only binary senders; swapping those two
        // calls would let them accept string and datetime senders.
        SetNumericTypeCompatibility(typeCoercionMapping);
        SetStringTypeCompatibility(typeCoercionMapping);
        SetBinaryTypeCompatibility(typeCoercionMapping);
        SetDatetimeTypeCompatibility(typeCoercionMapping);
        SetBooleanTypeCompatibility(typeCoercionMapping);

        return typeCoercionMapping;
    }

    /// <summary>
    /// Operators admitted in a default's own predicate — the ANSI baseline of the policy.
    /// </summary>
    protected static readonly IReadOnlyDictionary<string, IReadOnlyList<ValueOperator>>
        AnsiValueOperators = new Dictionary<string, IReadOnlyList<ValueOperator>>(StringComparer.OrdinalIgnoreCase)
        {
            ["="] = [new("eq", OperandDomain.Comparable)],
            ["<>"] = [new("ne", OperandDomain.Comparable)],
            ["<"] = [new("lt", OperandDomain.Comparable)],
            ["<="] = [new("le", OperandDomain.Comparable)],
            [">"] = [new("gt", OperandDomain.Comparable)],
            [">="] = [new("ge", OperandDomain.Comparable)],
            ["AND"] = [new("and", OperandDomain.Any)],
            ["OR"] = [new("or", OperandDomain.Any)],
            ["NOT"] = [new("not", OperandDomain.Any, Arity: 1)],
            ["+"] = [new("add", OperandDomain.Numeric)],
            ["-"] = [new("subtract", OperandDomain.Numeric), new("negate", OperandDomain.Numeric, Arity: 1)],
            ["*"] = [new("multiply", OperandDomain.Numeric)],
        };

    /// <inheritdoc/>
    public virtual IReadOnlyDictionary<string, IReadOnlyList<ValueOperator>> ValueOperators =>
        AnsiValueOperators;
}
