/*
 * Rewrites SQL function calls into target function calls by looking up the called name in a
 * case-insensitive table of source-to-target mappings. BuiltInFunctionMappings builds that table
 * once per instance from a fixed list, then removes InvalidMappings and adds NewMappings.
 * SqlBuiltInFunctionsMapperDelegate passes its own overridable NewMappings and InvalidMappings
 * into that table through a private adapter, so subclasses change the table without touching the
 * list. NewNode resolves the mapping and builds either a renamed copy of the call or a UDF
 * invocation. It attaches an EWI issue when the mapping carries one and records a Direct or
 * Transformation migration status on the original node.
 */
using Zenletia.Common.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Collections.Immutable;

namespace Miberia.Snow.AnsiToSnow;

/// <summary>
/// Holds the fixed mapping list; subclasses adjust it only through the two virtual properties,
/// which are read once, when FunctionsMappings is first built.
/// </summary>
public class BuiltInFunctionMappings
{
    /// <summary>
    /// Entries added after removal; a key already present with a different value makes AddRange
    /// throw, so replacing a built-in entry also needs that key in InvalidMappings.
    /// </summary>
    public virtual ImmutableDictionary<string, FunctionMapping> NewMappings => ImmutableDictionary<string, FunctionMapping>.Empty;
    /// <summary>
    /// Source names dropped from the list, matched case-insensitively, before NewMappings are
    /// added.
    /// </summary>
    public virtual IEnumerable<string> InvalidMappings => Array.Empty<string>();

    /// <summary>
    /// Built on first access and reused, so later changes to the virtual properties have no effect
    /// on this instance.
    /// </summary>
    private ImmutableDictionary<string, FunctionMapping>? cachedMappings;

    public ImmutableDictionary<string, FunctionMapping> FunctionsMappings
    {
        get
        {
            // Keys are source function names compared with OrdinalIgnoreCase, so "avg" and "AVG"
            // hit the same entry, and several aliases share one target: AVE, AVERAGE and AVG all
            // map to AVG. Removal runs before addition, so a name in both InvalidMappings and
            // NewMappings ends up with the NewMappings value.
            return cachedMappings ??=
                ImmutableDictionary.Create<string, FunctionMapping>(StringComparer.OrdinalIgnoreCase)
                .Add("ABS", new("ABS"))
                .Add("ACOS", new("ACOS"))
                .Add("ACOSH", new("ACOSH"))
                .Add("ANY_VALUE", new("ANY_VALUE"))
                .Add("APPROX_COUNT_DISTINCT", new("APPROX_COUNT_DISTINCT"))
                .Add("ARRAY", new("ARRAY_CONSTRUCT"))
                .Add("ASCII", new("ASCII"))
                .Add("ASIN", new("ASIN"))
                .Add("ASINH", new("ASINH"))
                .Add("ATAN", new("ATAN"))
                .Add("ATAN2", new("ATAN2"))
                .Add("ATANH", new("ATANH"))
                .Add("ATN2", new("ATAN2"))
                .Add("AVE", new("AVG"))
                .Add("AVERAGE", new("AVG"))
                .Add("AVG", new("AVG"))
                .Add("BTRIM", new("TRIM"))
                .Add("CBRT", new("CBRT"))
                .Add("CEIL", new("CEIL"))
                .Add("CEILING", new("CEIL"))
                .Add("CHARACTER_LENGTH", new("LENGTH"))
                .Add("CHARINDEX", new("CHARINDEX"))
                .Add("CHAR_LENGTH", new("LENGTH"))
                .Add("CHR", new("CHR"))
                .Add("COALESCE", new("COALESCE"))
                .Add("CONCAT", new("CONCAT"))
                .Add("CORR", new("CORR"))
                .Add("COS", new("COS"))
                .Add("COSH", new("COSH"))
                .Add("COT", new("COT"))
                .Add("COUNT", new("COUNT"))
                .Add("COVAR_POP", new("COVAR_POP"))
                .Add("COVAR_SAMP", new("COVAR_SAMP"))
                .Add("CUBE", new("CUBE"))
                .Add("CUME_DIST", new("CUME_DIST"))
                .Add("CURDATE", new("CURRENT_DATE"))
                .Add("CURRENT_DATABASE", new("CURRENT_DATABASE"))
                .Add("CURRENT_DATE", new("CURRENT_DATE"))
                .Add("CURRENT_SCHEMA", new("CURRENT_SCHEMA"))
                .Add("CURRENT_TIMESTAMP", new("CURRENT_TIMESTAMP"))
                .Add("CURRENT_USER", new("CURRENT_USER"))
                .Add("DATE", new("DATE"))
                .Add("DECODE", new("DECODE"))
                .Add("DEGREES", new("DEGREES"))
                .Add("DENSE_RANK", new("DENSE_RANK"))
                .Add("EXP", new("EXP"))
                .Add("FIRST_VALUE", new("FIRST_VALUE"))
                .Add("FLOOR", new("FLOOR"))
                .Add("GREATEST", new("GREATEST"))
                .Add("GROUPING", new("GROUPING"))
                .Add("IF", new("IFF"))
                .Add("IFF", new("IFF"))
                .Add("IFNULL", new("IFNULL"))
                .Add("IIF", new("IFF"))
                .Add("INITCAP", new("INITCAP"))
                .Add("KURTOSIS", new("KURTOSIS"))
                .Add("LAG", new("LAG"))
                .Add("LAST_DAY", new("LAST_DAY"))
                .Add("LAST_VALUE", new("LAST_VALUE"))
                .Add("LEAD", new("LEAD"))
                .Add("LEAST", new("LEAST"))
                .Add("LEFT", new("LEFT"))
                .Add("LEN", new("LEN"))
                .Add("LENGTH", new("LENGTH"))
                .Add("LN", new("LN"))
                .Add("LOG", new("LOG"))
                .Add("LOWER", new("LOWER"))
                .Add("LPAD", new("LPAD"))
                .Add("LTRIM", new("LTRIM"))
                .Add("MAX", new("MAX"))
                .Add("MAXIMUM", new("MAX"))
                .Add("MEDIAN", new("MEDIAN"))
                .Add("MIN", new("MIN"))
                .Add("MINIMUM", new("MIN"))
                .Add("MOD", new("MOD"))
                .Add("NOW", new("CURRENT_TIMESTAMP"))
                .Add("NTH_VALUE", new("NTH_VALUE"))
                .Add("NTILE", new("NTILE"))
                .Add("NULLIF", new("NULLIF"))
                .Add("NULLIFZERO", new("NULLIFZERO"))
                .Add("NVL", new("NVL"))
                .Add("NVL2", new("NVL2"))
                .Add("OCTET_LENGTH", new("OCTET_LENGTH"))
                .Add("PERCENTILE_CONT", new("PERCENTILE_CONT"))
                .Add("PERCENTILE_DISC", new("PERCENTILE_DISC"))
                .Add("PERCENT_RANK", new("PERCENT_RANK"))
                .Add("PI", new("PI"))
                .Add("POSITION", new("POSITION"))
                .Add("POW", new("POW"))
                .Add("POWER", new("POWER"))
                .Add("RADIANS", new("RADIANS"))
                .Add("RANDOM", new("RANDOM"))
                .Add("RANK", new("RANK"))
                .Add("REGEXP_COUNT", new("REGEXP_COUNT"))
                .Add("REGEXP_SUBSTR", new("REGEXP_SUBSTR"))
                .Add("REGR_AVGX", new("REGR_AVGX"))
                .Add("REGR_AVGY", new("REGR_AVGY"))
                .Add("REGR_COUNT", new("REGR_COUNT"))
                .Add("REGR_INTERCEPT", new("REGR_INTERCEPT"))
                .Add("REGR_SLOPE", new("REGR_SLOPE"))
                .Add("REGR_SXX", new("REGR_SXX"))
                .Add("REGR_SXY", new("REGR_SXY"))
                .Add("REGR_SYY", new("REGR_SYY"))
                .Add("REPEAT", new("REPEAT"))
                .Add("REPLACE", new("REPLACE"))
                .Add("REPLICATE", new("REPEAT"))
                .Add("REVERSE", new("REVERSE"))
                .Add("RIGHT", new("RIGHT"))
                .Add("ROLLUP", new("ROLLUP"))
                .Add("ROUND", new("ROUND"))
                .Add("ROW_NUMBER", new("ROW_NUMBER"))
                .Add("RPAD", new("RPAD"))
                .Add("RTRIM", new("RTRIM"))
                .Add("SHA1", new("SHA1"))
                .Add("SHA2", new("SHA2"))
                .Add("SIGN", new("SIGN"))
                .Add("SIN", new("SIN"))
                .Add("SINH", new("SINH"))
                .Add("SOUNDEX", new("SOUNDEX"))
                .Add("SPACE", new("SPACE"))
                .Add("SPLIT_PART", new("SPLIT_PART"))
                .Add("SQRT", new("SQRT"))
                .Add("STDDEV", new("STDDEV"))
                .Add("STDDEV_POP", new("STDDEV_POP"))
                .Add("STDDEV_SAMP", new("STDDEV_SAMP"))
                .Add("STDEV", new("STDDEV"))
                .Add("SUBSTR", new("SUBSTR"))
                .Add("SUBSTRING", new("SUBSTRING"))
                .Add("SUM", new("SUM"))
                .Add("TAN", new("TAN"))
                .Add("TANH", new("TANH"))
                .Add("TIMESTAMP", new("TO_TIMESTAMP"))
                .Add("TO_TIMESTAMP", new("TO_TIMESTAMP"))
                .Add("TRANSLATE", new("TRANSLATE"))
                .Add("TRIM", new("TRIM"))
                .Add("UCASE", new("UPPER"))
                .Add("UPPER", new("UPPER"))
                .Add("USER", new("CURRENT_USER"))
                .Add("VAR", new("VAR_SAMP"))
                .Add("VARIANCE", new("VARIANCE"))
                .Add("VARIANCE_POP", new("VARIANCE_POP"))
                .Add("VARIANCE_SAMP", new("VARIANCE_SAMP"))
                .Add("VARP", new("VAR_POP"))
                .Add("VAR_POP", new("VAR_POP"))
                .Add("VAR_SAMP", new("VAR_SAMP"))
                .Add("WIDTH_BUCKET", new("WIDTH_BUCKET"))
                .Add("ZEROIFNULL", new("ZEROIFNULL"))
                .RemoveRange(InvalidMappings)
                .AddRange(NewMappings);
        }
    }
}

/// <summary>
/// Base for replacers that swap a SqlFunctionExpr for its mapped counterpart; TContext supplies the
/// UDF manager, original node and item instance that NewNode uses.
/// </summary>
public abstract class SqlBuiltInFunctionsMapperDelegate<TContext> : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TContext> where TContext : ToSnowContext
{
    /// <summary>
    /// Functions whose call arguments are dropped from the output; NOW(3), for example, becomes
    /// CURRENT_TIMESTAMP() with an empty argument list.
    /// </summary>
    private HashSet<string> UnsupportedFunctionsWithParameters { get; } = new(StringComparer.OrdinalIgnoreCase)
    {
        "NOW"
    };
    
    /// <summary>
    /// Subclass hooks passed into the shared table; they are read once, on the first
    /// FunctionsMappings access.
    /// </summary>
    protected virtual ImmutableDictionary<string, FunctionMapping> NewMappings => ImmutableDictionary<string, FunctionMapping>.Empty;
    protected virtual IEnumerable<string> InvalidMappings => new List<string>();

    public override PriorityLevel SCPriority => PriorityLevel.High;

    /// <summary>
    /// Created on the first access of FunctionsMappings and kept for the life of this delegate, so
    /// each delegate instance builds its table once.
    /// </summary>
    private BuiltInFunctionMappings? internalMappings;

    public ImmutableDictionary<string, FunctionMapping> FunctionsMappings => (internalMappings ??= new DelegateFunctionMappings(NewMappings, InvalidMappings)).FunctionsMappings;

    /// <summary>
    /// Adapter that exposes the delegate's hook values through the virtual properties of
    /// BuiltInFunctionMappings, reusing its fixed list and its remove-then-add order.
    /// </summary>
    private sealed class DelegateFunctionMappings : BuiltInFunctionMappings
    {
        private ImmutableDictionary<string, FunctionMapping> newMappings;
        private IEnumerable<string> invalidMappings;

        public DelegateFunctionMappings(ImmutableDictionary<string, FunctionMapping> newMappings, IEnumerable<string> invalidMappings)
        {
            this.newMappings = newMappings;
            this.invalidMappings = invalidMappings;
        }

        public override ImmutableDictionary<string, FunctionMapping> NewMappings => newMappings;
        public override IEnumerable<string> InvalidMappings => invalidMappings;
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TContext ctx)
    {
        // Short name with redundant quotes stripped, tried first.
        var nodeName = node.GetNodeName().RemoveMultipleQuotes();
        // Fully qualified name, used only when the short name has no entry.
        var fullName = FunctionArgumentUtils.GetFunctionName(node, NameFormat.FullyQualified).RemoveMultipleQuotes();

        // The short name wins when both names match; the second lookup lets a key that includes a
        // qualifier match a qualified call.
        if (!FunctionsMappings.TryGetValue(nodeName, out var mapping)) FunctionsMappings.TryGetValue(fullName, out mapping);

        var targetFunctionName = mapping.targetFunction;
        // A target name ending in _UDF is produced through the context's UDF manager instead of by
        // renaming the call.
        var replaceWithUDF = targetFunctionName.EndsWith("_UDF");
        
        // Arguments are computed before the branch, so the UDF invocation and the renamed copy
        // receive the same list.
        var newFunctionArguments = GetNewFunctionArguments(node);

        // The non-UDF branch copies the original call under the target name, so AVERAGE(x) becomes
        // AVG(x).
        var targetFunction = replaceWithUDF
            ? ctx.UdfManager?.GetUdfInvocation(targetFunctionName, newFunctionArguments, ctx)
            : node
                .Copy(Sql.SingleNameExpr(targetFunctionName), newFunctionArguments, ctx);

        // Stays Direct unless the mapping carries an issue.
        FunctionMigrationStatus migrationStatus = FunctionMigrationStatus.Direct;

        // A mapping with an issue still converts the call, but marks the result with that EWI and
        // changes the status to Transformation.
        if (mapping.targetIssue is not null)
        {
            EwiProcessor.AddEwiDecoration(targetFunction!, ctx, mapping.targetIssue.Value);
            migrationStatus = FunctionMigrationStatus.Transformation;
        }

        // The status goes on ctx.OriginalNode, not on the returned node; the cast requires that
        // node to implement ISqlNodeWithSignature, otherwise it throws InvalidCastException.
        AssessmentDecorations.SetMigrationStatus((ISqlNodeWithSignature)ctx.OriginalNode, ctx.ItemInstance, migrationStatus);

        return targetFunction!;
    }

    /// <summary>
    /// Returns the original argument list unchanged, except for names in
    /// UnsupportedFunctionsWithParameters, which get an empty list.
    /// </summary>
    private SqlArgumentList GetNewFunctionArguments(SqlFunctionExpr node)
    {
        var isUnsupportedFunction = UnsupportedFunctionsWithParameters.Contains(node.GetNodeName().RemoveMultipleQuotes());
        return isUnsupportedFunction ? Sql.ArgumentList() : node.ArgumentList;
    }

}
