/*
 * Turns a column's conversion to a target type into a used-type record and attaches it to the
 * column's base table and column in the current object's mining record. AddConversionUse picks the
 * path: integer targets go to AddIntegerUse with range bounds, numeric or datetime targets get a
 * bound-free record, and any other target records nothing. Both paths end in AddUse, which drops
 * the use when the column's origin has no table. IntegerUseReader is a helper that finds a
 * conversion's type argument and operands, types integer operands, and finds string columns inside
 * padding trims.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Records conversion uses as column use types when the conversion target is an integer,
/// numeric or datetime type. Integer targets carry the target's range as bounds; numeric
/// and datetime targets record plain uses.
/// </summary>
public abstract class IntegerUseCollectorBase<TNode> : TestbedMiningCollectorBase<TNode> where TNode : class, IAst
{
    /// <summary>
    /// Kept for its SourceLanguage, which decides the integer range of a target type in
    /// AddIntegerUse.
    /// </summary>
    private readonly IMigrationDataService migrationDataService;
    /// <summary>
    /// Traces a column back to its base table and column, using the record's temporary column
    /// origins.
    /// </summary>
    private readonly IColumnOriginResolver originResolver;

    protected IntegerUseCollectorBase(
        ITestbedMiningStore store,
        IMigrationDataService migrationDataService,
        IColumnOriginResolver originResolver)
        : base(store, migrationDataService)
    {
        this.migrationDataService = migrationDataService;
        this.originResolver = originResolver;
    }

    /// <summary>Records an integer-valued use, carrying the target width as literal bounds.</summary>
    protected void AddIntegerUse(
        PreConversionAssessmentContext ctx,
        IColumnSymbol column,
        SqlType target,
        string spelling,
        SqlExpr site)
    {
        (long min, long max)? bounds = TestbedTypeClassifier.IntegerRange(target, migrationDataService.SourceLanguage);
        // The type name is always the upper-cased enum name, with no fallback to the spelling.
        // When IntegerRange returns null, both bounds stay null. Unlike the record built in
        // AddConversionUse, the first flag is set here.
        var usedType = new TestbedColumnUsedType(
            target.ToString().ToUpperInvariant(),
            spelling,
            MiningResolution.RenderValue(site, ctx),
            true,
            true,
            false,
            false,
            false,
            false,
            bounds?.min,
            bounds?.max);
        AddUse(ctx, column, usedType);
    }

    /// <summary>
    /// Records a conversion use: integer targets are recorded as integer uses, numeric or
    /// datetime targets as plain uses without bounds; other targets are ignored.
    /// </summary>
    protected void AddConversionUse(
        PreConversionAssessmentContext ctx,
        IColumnSymbol column,
        SqlType target,
        string spelling,
        SqlExpr site)
    {
        // The integer check runs first, so a target that is also in the numeric set is recorded
        // once, with bounds. The return prevents a second, bound-free record.
        if (ctx.Mappings.IntegerTypes.Contains(target))
        {
            AddIntegerUse(ctx, column, target, spelling, site);
            return;
        }

        bool numeric = ctx.Mappings.NumericTypes.Contains(target);
        bool datetime = ctx.Mappings.DatetimeTypes.Contains(target);
        // A target in none of the three sets leaves the record unchanged.
        if (!numeric && !datetime)
        {
            return;
        }

        // Both flags are true when the target is in both the numeric and datetime sets.
        var usedType = new TestbedColumnUsedType(
            TypeName(target, spelling),
            spelling,
            MiningResolution.RenderValue(site, ctx),
            false,
            numeric,
            false,
            datetime,
            false,
            false,
            null,
            null);
        AddUse(ctx, column, usedType);
    }

    private static string TypeName(SqlType target, string spelling)
    {
        // Enum.IsDefined is false for a value that has no named member, and the spelling is used
        // instead; for example, an undefined value spelled "decimal" becomes "DECIMAL".
        return Enum.IsDefined(target) ? target.ToString().ToUpperInvariant() : spelling.ToUpperInvariant();
    }

    private void AddUse(PreConversionAssessmentContext ctx, IColumnSymbol column, TestbedColumnUsedType usedType)
    {
        // GetObjectRecord returns the record for the object currently being mined, so all uses
        // gathered in that object collect in one place.
        MiningObjectRecord record = GetObjectRecord(ctx);
        ColumnOrigin origin = originResolver.ResolveBaseTableAndColumn(column, record.TempColumnOrigins);
        // A use whose origin has a null or empty table is silently dropped.
        if (!string.IsNullOrEmpty(origin.Table))
        {
            record.ColumnUsedTypes.Add(new ColumnUsedTypeRef(origin.Table, origin.Column, usedType));
        }
    }
}

/// <summary>
/// Gives stateless queries over conversion calls and their operands, using the mappings and
/// resolver passed to the constructor.
/// </summary>
public sealed class IntegerUseReader
{
    /// <summary>
    /// Names match case-insensitively. Untrimmed looks through these calls only when they take
    /// exactly one argument.
    /// </summary>
    private static readonly HashSet<string> PaddingTrims = new(StringComparer.OrdinalIgnoreCase)
    {
        "LTRIM", "RTRIM", "TRIM"
    };

    private readonly ILanguageMappings mappings;
    private readonly IAnsiSymbolResolver resolver;

    public IntegerUseReader(ILanguageMappings mappings, IAnsiSymbolResolver resolver)
    {
        this.mappings = mappings;
        this.resolver = resolver;
    }

    /// <summary>
    /// A null type is never an integer.
    /// </summary>
    public bool IsInteger(SqlType? type) => type.HasValue && mappings.IntegerTypes.Contains(type.Value);

    public IColumnSymbol? StringColumn(SqlExpr? operand)
    {
        // Trims are peeled first, so RTRIM(col) resolves to col. The column is returned only if
        // its type classifies as a string.
        if (MiningResolution.ResolveNamedColumnOperand(Untrimmed(operand), resolver) is { } column
            && TestbedTypeClassifier.Classify(column.Type, mappings).IsString)
        {
            return column;
        }
        return null;
    }

    public SqlDataType? ConversionTarget(SqlFunctionExpr call)
    {
        // A null function name is looked up as the empty string. The call must map to a value
        // function that has a type argument.
        if (!mappings.ValueFunctions.TryGetValue(call.GetNodeName() ?? string.Empty, out ValueFunction? descriptor)
            || !descriptor.TypeArgument.HasValue)
        {
            return null;
        }
        // The descriptor's TypeArgument only gates this step. The first data-type argument found,
        // in argument order, wins, counting composite post-arguments, and the result is null when
        // there is none.
        return call.GetArguments().SelectMany(TypeArguments).Select(argument => argument.GetDataType()).FirstOrDefault();
    }

    /// <summary>
    /// A conversion's operands, with a composite argument reduced to the argument it wraps.
    /// </summary>
    public IEnumerable<SqlExpr> ConversionOperands(SqlFunctionExpr call) => call.GetArguments().Select(argument =>
        argument is SqlCompositeArgument { Argument.HasValue: true } composite
            ? composite.Argument.Value.GetExpr()
            : argument.GetExpr());

    /// <summary>
    /// An integer operand's type: an integer literal within INT's range is INT, a larger one
    /// BIGINT; otherwise the resolved column or variable type when it is an integer type.
    /// </summary>
    public SqlType? IntegerOperandType(SqlExpr? operand)
    {
        SqlExpr? value = operand?.GetExpr();
        if (IntegerLiteral(value) is { } literal)
        {
            // For example, 2147483647 gives INT and 2147483648 gives BIGINT. A literal outside
            // long's range fails to parse and falls through to the name check.
            return literal >= int.MinValue && literal <= int.MaxValue ? SqlType.Int : SqlType.Bigint;
        }
        // Non-literal, non-name expressions, such as arithmetic, give no type.
        if (value is not ISqlName name)
        {
            return null;
        }
        // A resolved column's type takes precedence; a declared variable's type is the fallback.
        var type = MiningResolution.ResolveColumn(name, resolver)?.Type
            ?? MiningResolution.DeclaredVariableType(name, resolver);
        // A non-integer column or variable type gives null, not its own type.
        return type?.Value is { } declared && IsInteger(declared) ? declared : null;
    }

    /// <summary>
    /// A constant integer literal's value, looking through a unary sign.
    /// </summary>
    private static long? IntegerLiteral(SqlExpr? value)
    {
        var sign = string.Empty;
        // Only one unary sign is looked through, so a doubly negated literal is not a literal here
        // and gives null.
        if (value is SqlNegate or SqlPositive)
        {
            if (value is SqlNegate)
            {
                sign = "-";
            }
            value = ((SqlUnaryExpr)value).Expr.GetExpr();
        }
        // The sign is added as text before parsing; for example, a negated "5" parses as "-5".
        // Decimal or exponent text fails, because only a leading sign is allowed.
        return value is ISqlLiteral literal
            && long.TryParse(sign + literal.GetLiteral(LiteralFormat.Raw), System.Globalization.NumberStyles.AllowLeadingSign,
                System.Globalization.CultureInfo.InvariantCulture, out long parsed)
            ? parsed
            : null;
    }

    private static IEnumerable<ISqlDataTypeArgument> TypeArguments(SqlExpr argument)
    {
        // Both checks run, so an argument that matches both forms yields itself first and then its
        // post-arguments.
        if (argument is ISqlDataTypeArgument direct)
        {
            yield return direct;
        }
        if (argument is SqlCompositeArgument composite)
        {
            foreach (ISqlDataTypeArgument ordinal in composite.PostArguments.OfType<ISqlDataTypeArgument>())
            {
                yield return ordinal;
            }
        }
    }

    private static SqlExpr? Untrimmed(SqlExpr? operand)
    {
        SqlExpr? value = operand?.GetExpr();
        // Nested trims are peeled in turn; for example, LTRIM(RTRIM(col)) reduces to col.
        while (true)
        {
            if (value is SqlTrimFunction trim)
            {
                // A trim that has a Specification stops the peeling and is returned as it is.
                if (trim.Operands.Specification.HasValue)
                {
                    break;
                }
                value = trim.Operands.Source.GetExpr();
                continue;
            }
            if (value is not SqlFunctionExpr function || !PaddingTrims.Contains(function.GetNodeName() ?? string.Empty))
            {
                break;
            }
            // The enumerator confirms exactly one argument without building a list. Zero or two or
            // more arguments stop the peeling.
            using var arguments = function.GetArguments().GetEnumerator();
            if (!arguments.MoveNext())
            {
                break;
            }
            SqlExpr? only = arguments.Current;
            if (arguments.MoveNext())
            {
                break;
            }
            value = only.GetExpr();
        }
        return value;
    }
}
