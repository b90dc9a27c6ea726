using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.OraToSnow.DataTypes;
using Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;
using Miberia.Snow.Issues;
using Miberia.Snow.Assessment.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// This Transformation Service implements a set of transformation rules that
/// can be used to convert Oracle UDFs to their Snowflake equivalents.
/// </summary>
public partial class OraUdfTransformationService
{
    /// <summary>
    /// Returns whether <paramref name="expr"/> may deliver a value whose Oracle type is
    /// wider (or more usefully anchored) than the relation column it is bound to.
    /// Walks the expression through the constructs that forward a sub-expression's value
    /// unchanged (parentheses, unary signs and arithmetic, <c>CASE</c> branches, <c>NVL</c>
    /// family null fallbacks, <c>NVL2</c> both results) and asks the classifier at each
    /// leaf, so a <c>CASE</c> that selects between branches of different widths is
    /// classified by its widest branch.
    /// </summary>
    private static LiftedNumberWidth ExpressionWidth(
        SqlExpr expr,
        IReadOnlySet<string> sizedCarriers,
        IReadOnlySet<string> decfloatNames,
        HashSet<SqlExpr> stack)
    {
        // Tracks the nodes on the current recursion path, not every node visited. A node already
        // on the path is a cycle and counts as Neutral so the walk terminates.
        if (!stack.Add(expr))
            return LiftedNumberWidth.Neutral;

        try
        {
            switch (expr)
            {
                case SqlParenthesizedExpr parenthesized:
                    {
                        LiftedNumberWidth width = LiftedNumberWidth.Neutral;
                        foreach (SqlExpr inner in parenthesized.Expr)
                            width = CombineWidth(width, ExpressionWidth(inner, sizedCarriers, decfloatNames, stack));
                        return width;
                    }

                // A cast re-anchors the value, so only the target type counts and the operand is
                // not inspected.
                case SqlExplicitCast cast:
                    return WidthOfCastTarget(cast.DataType);

                case SqlNegate negate:
                    return ExpressionWidth(negate.Expr, sizedCarriers, decfloatNames, stack);

                case SqlPositive positive:
                    return ExpressionWidth(positive.Expr, sizedCarriers, decfloatNames, stack);

                // Only arithmetic forwards operand width; any other binary operation falls to the
                // default case and is Neutral.
                case SqlBinaryOperation binaryOperation when
                        binaryOperation is SqlPlus or SqlMinus or SqlMult or SqlDiv or SqlMod:
                    return CombineWidth(
                        ExpressionWidth(binaryOperation.Left, sizedCarriers, decfloatNames, stack),
                        ExpressionWidth(binaryOperation.Right, sizedCarriers, decfloatNames, stack));

                case SqlCaseExpr caseExpr:
                    {
                        LiftedNumberWidth width = LiftedNumberWidth.Neutral;
                        foreach (SqlCaseOption caseOption in caseExpr.CaseOption)
                        {
                            SqlExpr? branch = caseOption switch
                            {
                                SqlCaseWhen caseWhen => caseWhen.Expr,
                                SqlCaseElse caseElse => caseElse.Expr,
                                _ => null
                            };
                            if (branch != null)
                                width = CombineWidth(width, ExpressionWidth(branch, sizedCarriers, decfloatNames, stack));
                        }
                        return width;
                    }

                // Only unqualified variable references are looked up; qualified names fall to the
                // default case.
                case ISqlName sqlName
                    when IsUnqualifiedVariableReference(sqlName):
                    return WidthOfName(NormalizeVariableName(sqlName.GetName(NameFormat.FullNameDelimited)), sizedCarriers, decfloatNames);

                case SqlArgument sqlArgument:
                    return ExpressionWidth(sqlArgument.Expr, sizedCarriers, decfloatNames, stack);

                case SqlFunctionExpr functionCall:
                    return WidthOfFunction(functionCall, sizedCarriers, decfloatNames, stack);

                default:
                    // A literal, a column or a plain expression carries no width the
                    // classifier anchors on.
                    return LiftedNumberWidth.Neutral;
            }
        }
        finally
        {
            // Removal on exit lets a subtree that is reached again through a sibling path be
            // classified normally instead of being read as a cycle.
            stack.Remove(expr);
        }
    }

    private static LiftedNumberWidth WidthOfFunction(
        SqlFunctionExpr call,
        IReadOnlySet<string> sizedCarriers,
        IReadOnlySet<string> decfloatNames,
        HashSet<SqlExpr> stack)
    {
        // A call without an argument list, or with an empty one, forwards no value.
        if (call.ArgumentList?.Arguments == null)
            return LiftedNumberWidth.Neutral;

        List<SqlExpr> arguments = call.GetArguments().ToList();
        if (arguments.Count == 0)
            return LiftedNumberWidth.Neutral;

        string functionName = call.GetNodeName();
        // Only the first argument's width counts; later arguments are ignored.
        if (ResultFollowsFirstArgument.Contains(functionName))
            return ExpressionWidth(arguments[0], sizedCarriers, decfloatNames, stack);

        // Every argument can be the result, so all of them are combined from index 0.
        if (call.IsNullCoalescing || ResultFollowsEveryArgument.Contains(functionName))
            return WidthOfArguments(arguments, 0, sizedCarriers, decfloatNames, stack);

        // NVL2's first operand tests NULL and is never the value it returns.
        return string.Equals(functionName, Nvl2FunctionName, StringComparison.OrdinalIgnoreCase)
            ? WidthOfArguments(arguments, 1, sizedCarriers, decfloatNames, stack)
            : LiftedNumberWidth.Neutral;
    }

    private static LiftedNumberWidth WidthOfArguments(
        IReadOnlyList<SqlExpr> arguments,
        int start,
        IReadOnlySet<string> sizedCarriers,
        IReadOnlySet<string> decfloatNames,
        HashSet<SqlExpr> stack)
    {
        LiftedNumberWidth width = LiftedNumberWidth.Neutral;
        // A start at or beyond the argument count leaves the result Neutral.
        for (int index = start; index < arguments.Count; index++)
            width = CombineWidth(width, ExpressionWidth(arguments[index], sizedCarriers, decfloatNames, stack));

        return width;
    }

    /// <summary>
    /// The width a named slot's value carries: a sized numeric local is
    /// <see cref="LiftedNumberWidth.Sized"/>, a DECFLOAT local is
    /// <see cref="LiftedNumberWidth.Decfloat"/>, and every other name is
    /// <see cref="LiftedNumberWidth.Neutral"/>.
    /// </summary>
    private static LiftedNumberWidth WidthOfName(
        string name,
        IReadOnlySet<string> sizedCarriers,
        IReadOnlySet<string> decfloatNames)
    {
        // Sized is checked first, so a name present in both sets is classified as Sized.
        if (sizedCarriers.Contains(name))
            return LiftedNumberWidth.Sized;

        return decfloatNames.Contains(name)
            ? LiftedNumberWidth.Decfloat
            : LiftedNumberWidth.Neutral;
    }

    /// <summary>
    /// The width a cast target anchors: an exact numeric target with an explicit size
    /// anchors <see cref="LiftedNumberWidth.Sized"/>, and a <c>DECFLOAT</c> target
    /// <see cref="LiftedNumberWidth.Decfloat"/>; every other target anchors nothing.
    /// </summary>
    private static LiftedNumberWidth WidthOfCastTarget(SqlDataType dataType)
    {
        if (dataType is not SqlSimpleDataType simpleDataType)
            return LiftedNumberWidth.Neutral;

        if (simpleDataType.Value == SqlType.DecFloat)
            return LiftedNumberWidth.Decfloat;

        // DECFLOAT is handled above, so only exact numerics with an explicit size anchor Sized; an
        // unsized NUMBER stays Neutral.
        bool numericCast = simpleDataType.Value is SqlType.Decimal or SqlType.Dec
            or SqlType.Number or SqlType.Numeric;

        return numericCast && simpleDataType.DataTypeSize.HasValue
            ? LiftedNumberWidth.Sized
            : LiftedNumberWidth.Neutral;
    }

    /// <summary>
    /// Collects every local of <paramref name="source"/> (and its nested blocks) whose
    /// declared Oracle type is an exact numeric with an explicit size: the normalized names
    /// go to <paramref name="sizedLocals"/> together with their declared type.
    /// Parameters and locals declared <c>DECFLOAT</c> go to <paramref name="decfloatNames"/>
    /// instead. The normalization matches the way the body converter writes every variable
    /// reference.
    /// </summary>
    private static void CollectSizedNumberLocals(
        ICompound source,
        Dictionary<string, SqlSimpleDataType> sizedLocals,
        HashSet<string> decfloatNames)
    {
        // Parameters only ever feed the DECFLOAT set; a sized parameter is not treated as a sized
        // carrier.
        foreach (SqlParameterDeclaration parameter in source.DescendentCompounds(false).OfType<SqlParameterDeclaration>())
        {
            if (OraNumberTypeReplacer.IsDecfloatDeclaredType(parameter.GetParameterType()))
                decfloatNames.Add(NormalizeVariableName(parameter.GetParameterName()));
        }

        OraPlProcedureDeclareSectionBody? declareSection = GetDeclareSection(source);
        if (declareSection == null)
            return;

        foreach (OraPlVariableDeclaration variable in declareSection.DescendentCompounds(false).OfType<OraPlVariableDeclaration>())
        {
            // A declaration without a data type contributes nothing.
            if (!variable.DataType.HasValue)
                continue;

            // One declaration can name several variables; each receives the same declared type.
            foreach (SqlName name in variable.VariablesNames.Names)
            {
                string normalizedName = NormalizeVariableName(name.GetName(NameFormat.FullNameDelimited));

                // The indexer overwrites, so a later declaration of the same normalized name in a
                // nested block replaces the earlier type. A name can still land in both maps
                // across blocks; WidthOfName then reports Sized.
                if (GetSizedExactNumber(variable.DataType.Value) is SqlSimpleDataType sizedType)
                    sizedLocals[normalizedName] = sizedType;
                else
                {
                    if (OraNumberTypeReplacer.IsDecfloatDeclaredType(variable.DataType.Value))
                        decfloatNames.Add(normalizedName);
                }
            }
        }
    }

    /// <summary>
    /// The Snow numeric type a declared exact numeric's carried value is recorded as:
    /// the source data type itself for a precision- and scale-constrained <c>NUMBER</c> or a
    /// decimal, or <c>null</c> when it is not such a type (no explicit precision and scale,
    /// or a floating-point binary).
    /// </summary>
    private static SqlSimpleDataType? GetSizedExactNumber(ISqlDataType dataType)
    {
        SqlSimpleDataType? simpleDataType = OraNumberTypeReplacer.GetSimpleDataType(dataType);
        // DECFLOAT-sourced numbers are excluded before the exact-numeric test, so they are never
        // recorded as sized.
        if (simpleDataType == null || OraNumberTypeReplacer.IsDecfloatSourceNumber(simpleDataType))
            return null;

        bool exactNumeric = simpleDataType.Value switch
        {
            SqlType.Decimal or SqlType.Dec or SqlType.Number or SqlType.Numeric => true,
            _ => false
        };

        // The source node itself is returned, not a copy; TransformDeclaredNumber copies it before
        // transforming.
        return exactNumeric && simpleDataType.DataTypeSize.HasValue ? simpleDataType : null;
    }

    /// <summary>
    /// Transforms the declared Oracle type of a local by dispatching a tracked copy of it
    /// through the Snow transformation, with the source node as its origin.
    /// </summary>
    private SqlDataType? TransformDeclaredNumber(SqlSimpleDataType sourceType,
                                                 OraToSnowContext ctx)
    {
        // The copy keeps the transform from mutating the declaration's own type node. The
        // transform takes the node by ref and may replace it; a result that is not a SqlDataType
        // yields null.
        IAst? copy = sourceType.Copy(trackerTokenSource: ctx);
        if (copy == null)
            return null;

        OraToSnowTransformationUtils.ApplyTransformToSnow(ref copy, ctx,
            ewiProcessor, ctx.LocationService, sourceType);

        return copy as SqlDataType;
    }

    /// <summary>
    /// Cross-schema <c>%TYPE</c> package scalar subtypes are hoisted to their underlying Snow
    /// type during types emission. A declared return of that hoisted type accepts the expression
    /// unchanged; an implicit return expression with a different declared output type receives
    /// the existing explicit-cast representation before the RETURN is emitted.
    /// </summary>
    private SqlExpr? CastProjectionToDeclaredReturnType(
        ICompound node,
        SqlReturnsType returnsType,
        SqlExpr projection,
        OraToSnowContext ctx)
    {
        SqlDataType? declaredType = (returnsType as SqlReturnsDataType)?.DataType;
        // A return declared as a hoisted package subtype is settled here and skips the category
        // analysis below.
        if (declaredType is SqlUserDefinedType hoistedUdt &&
            OraPackageScalarSubtypeAnalyzer.TryGetHoistedUdtSqlDataType(
                hoistedUdt,
                ctx.GetImplicitHierarchyName(),
                ctx,
                proceduralIdentifierConverter,
                out var hoistedType,
                out _))
        {
            // An operand already cast to the same hoisted type name (compared case-insensitively)
            // is kept, avoiding a double cast.
            if (projection is SqlExplicitCast cast &&
                cast.DataType is SqlUserDefinedType castType &&
                string.Equals(
                    castType.TypeName.GetName(NameFormat.FullNameDelimited),
                    hoistedType.GetTypeName(),
                    StringComparison.OrdinalIgnoreCase))
            {
                return projection;
            }

            // The whole projection is cast once, not branch by branch. Names are not treated as
            // atomic here, so a bare name is parenthesized.
            return Sql.ExplicitCast(
                WrapForCast(projection),
                hoistedType);
        }

        OraLiftedValueCategory declaredCategory = CategorizeTypeName(declaredType?.GetTypeName());
        // With no declared type, or a declared category outside the handled set, the projection is
        // returned unchanged.
        if (declaredType == null || declaredCategory == OraLiftedValueCategory.Unknown)
            return projection;

        var variables = BuildVariableCategories(node);
        // Any stops at the first disagreeing value. CastDisagreeingBranches then re-tests each
        // branch with the same rule, so this lambda and the condition in its default case must
        // stay identical. Otherwise a cast is decided here but no branch receives one.
        bool projectsValue = GetProjectedValues(projection).Any(value =>
        {
            var category = CategorizeValue(value, variables);
            if ((category == OraLiftedValueCategory.Numeric ||
                 category == OraLiftedValueCategory.Character) &&
                category != declaredCategory)
            {
                return true;
            }

            // An uncategorized value is cast only when a pending functional-equivalence EWI would
            // not already cover it and the package-domain check requires it.
            return category == OraLiftedValueCategory.Unknown &&
                   (declaredCategory == OraLiftedValueCategory.Numeric ||
                    declaredCategory == OraLiftedValueCategory.Character) &&
                   !CarriesPendingFunctionalEquivalenceReview(value, ctx) &&
                   RequiresPackageDomainReturnCast(node, value);
        });

        return projectsValue
            ? CastDisagreeingBranches(node, projection, declaredType, declaredCategory, variables, ctx)
            : projection;
    }

    /// <summary>
    /// Wraps a cast operand only when the cast's own parentheses would not be visibly redundant.
    /// Literals, host-parameter references, function calls and existing casts already bind as a
    /// single token, as do names when <paramref name="namesAreAtomic"/> is set, so fronting
    /// the cast keeps the expression readable; any other operand is made explicit there instead.
    /// </summary>
    public static SqlExpr WrapForCast(SqlExpr value, bool namesAreAtomic = false)
    {
        bool atomic = value is SqlLiteralExpr or SqlHostParameterName or SqlFunctionExpr or SqlExplicitCast;
        // Only CastDisagreeingBranches opts in, so a bare name is fronted directly by its cast
        // there.
        if (namesAreAtomic && value is ISqlName)
            atomic = true;

        return atomic ? value : Sql.ParenthesizedExpr((Sequence<SqlExpr, SqlComma>)new List<SqlExpr> { value });
    }

    private static SqlExpr CastDisagreeingBranches(
        ICompound node,
        SqlExpr projection,
        SqlDataType declaredType,
        OraLiftedValueCategory declaredCategory,
        IReadOnlyDictionary<string, OraLiftedValueCategory> variables,
        OraToSnowContext ctx)
    {
        switch (projection)
        {
            // Only a single-element parenthesis is unwrapped so its content can be cast per
            // branch; the parentheses are dropped from the result. A multi-element list falls to
            // the default case.
            case SqlParenthesizedExpr {Expr.Count: 1} parenthesized:
                return CastDisagreeingBranches(
                    node,
                    parenthesized.Expr.First,
                    declaredType,
                    declaredCategory,
                    variables,
                    ctx);

            // The CASE is rebuilt with conditions kept and each result branch cast independently,
            // so only the disagreeing branches gain a cast.
            case SqlCaseExpr caseExpr:
                var branches = new List<SqlCaseOption>();
                foreach (SqlCaseOption caseOption in caseExpr.CaseOption)
                {
                    switch (caseOption)
                    {
                        case SqlCaseWhen when_:
                            branches.Add(Sql.CaseWhen(
                                when_.Condition,
                                CastDisagreeingBranches(
                                    node,
                                    when_.Expr,
                                    declaredType,
                                    declaredCategory,
                                    variables,
                                    ctx)));
                            break;

                        case SqlCaseElse else_:
                            branches.Add(Sql.CaseElse(CastDisagreeingBranches(
                                node,
                                else_.Expr,
                                declaredType,
                                declaredCategory,
                                variables,
                                ctx)));
                            break;

                        // Options that are neither WHEN nor ELSE are carried over unchanged.
                        default:
                            branches.Add(caseOption);
                            break;
                    }
                }

                return Sql.CaseExpr(caseExpr.Expr.GetValueOrDefault(), Sequence.Create(branches));

            default:
                // A known category that disagrees with the declared return-type category,
                // or an uncategorized value that needs a package-domain return cast,
                // receives one explicit cast.
                var category = CategorizeValue(projection, variables);
                // Mirrors the test in CastProjectionToDeclaredReturnType's lambda. The cheap
                // category checks run first, so the EWI harvest and the package-local scan only
                // run for uncategorized values under a Numeric or Character declared return.
                return (((category == OraLiftedValueCategory.Numeric ||
                          category == OraLiftedValueCategory.Character) &&
                         category != declaredCategory) ||
                        (category == OraLiftedValueCategory.Unknown &&
                         (declaredCategory == OraLiftedValueCategory.Numeric ||
                          declaredCategory == OraLiftedValueCategory.Character) &&
                         !CarriesPendingFunctionalEquivalenceReview(projection, ctx) &&
                         RequiresPackageDomainReturnCast(node, projection)))
                    ? Sql.ExplicitCast(WrapForCast(projection, true), declaredType)
                    : projection;
        }
    }

    /// <summary>
    /// Returns whether translated projection expansion already produced an uncategorized
    /// pending functional-equivalence review, making an explicit return cast duplicate it.
    /// </summary>
    private static bool CarriesPendingFunctionalEquivalenceReview(ICompound node, OraToSnowContext ctx)
    {
        var reviews = new List<Ewi>();
        // EWIs are harvested from the value expression itself; any FunctionalEquivalence issue
        // suppresses the extra cast.
        EmbeddedSqlEwiHarvester.Harvest(node, ctx.ItemInstance, reviews);

        return reviews.Any(ewi => ewi.IssueName == IssueName.FunctionalEquivalence);
    }

    /// <summary>
    /// Returns whether an uncategorized projected value needs an explicit homogeneous return cast.
    /// A direct <c>GETVARIABLE</c> projection is rendered on the generically parenthesized
    /// dynamic-binding surface, and a projected name is cross-schema when its procedure-local
    /// declaration is a dotted package scalar subtype. Both make their wire shape unprovable;
    /// the caller still requires a known declared return category before casting, so null and
    /// boolean returns stay untouched.
    /// </summary>
    private static bool RequiresPackageDomainReturnCast(ICompound node, SqlExpr projection)
    {
        var functions = projection.DescendentCompounds(false).OfType<SqlFunctionExpr>().ToList();
        // The projection itself is added, so a direct GETVARIABLE call is found even if the
        // descendant walk leaves out the root node. A duplicate does not affect Any.
        if (projection is SqlFunctionExpr projectedFunction)
            functions.Add(projectedFunction);

        if (functions.Any(function => FunctionArgumentUtils.GetFunctionName(function, NameFormat.FullNameDelimited)
            .Equals("GETVARIABLE", StringComparison.OrdinalIgnoreCase)))
        {
            return true;
        }

        var packageTypedLocals = GetCrossSchemaPackageTypedLocalNames(node);
        // With no package-typed locals there is nothing to match, so the name scan is skipped.
        if (packageTypedLocals.Count == 0)
            return false;

        var nameReferences = projection.DescendentCompounds(false).OfType<ISqlName>().ToList();
        // As with functions, the projection itself is added so a bare name projection is checked.
        if (projection is ISqlName projectedName)
            nameReferences.Add(projectedName);

        // A local matches exactly or as the head of a member access, e.g. local "v" matches "v"
        // and "v.f" but not "vx". Comparison is ordinal, so both sides rely on
        // NormalizeVariableName for casing.
        return nameReferences.Any(name =>
        {
            string spelling = NormalizeVariableName(name.GetName(NameFormat.FullNameDelimited));
            return packageTypedLocals.Any(local =>
                spelling.Equals(local, StringComparison.Ordinal) ||
                spelling.StartsWith(local + ".", StringComparison.Ordinal));
        });
    }

    private static HashSet<string> GetCrossSchemaPackageTypedLocalNames(ICompound node)
    {
        var names = new HashSet<string>(StringComparer.Ordinal);
        var declareSection = GetDeclareSection(node);
        if (declareSection == null)
            return names;

        foreach (var variable in declareSection.DescendentCompounds(false).OfType<OraPlVariableDeclaration>())
        {
            if (!variable.DataType.HasValue)
                continue;

            var attribute = variable.DataType.Value;
            // Both %TYPE attribute forms are accepted, but only when they wrap a user-defined
            // type.
            var userType = attribute switch
            {
                OraPlDataTypeAttributeRef {DataType: SqlUserDefinedType attributedType} => attributedType,
                SqlDataTypeAttribute {DataType: SqlUserDefinedType dataType} => dataType,
                _ => null,
            };
            // Only names with at least two dots count as cross-schema. For example "s.pkg.t" has 2
            // dots and is kept, while "pkg.t" has 1 and is skipped.
            if (userType == null ||
                userType.TypeName.GetName(NameFormat.FullNameDelimited).Count(static c => c == '.') < 2)
            {
                continue;
            }

            foreach (var name in variable.VariablesNames.Names)
                names.Add(NormalizeVariableName(name.GetName(NameFormat.FullNameDelimited)));
        }

        return names;
    }
}
