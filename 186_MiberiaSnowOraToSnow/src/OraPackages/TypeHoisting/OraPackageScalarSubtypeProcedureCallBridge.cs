/*
 * Rewrites a package procedure call so that actuals for IN, IN OUT or default-mode parameters
 * declared with a hoisted UDT type pass through scalar temporaries. TryGetInHoistedUdtBridges
 * resolves the call to exactly one procedure definition and pairs arguments with formals by
 * position. It records one bridge per convertible position. ApplyScalarBridges and
 * EmitBridgeStatements both consume that bridge list, so it has to be built first. The first swaps
 * bridged positions for references to the temporaries; the second registers each temporary in
 * PackageVariablesToBeDeclared and builds assignments to run before the call, plus cast-back
 * assignments to run after it.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using ISqlName = Miberia.AnsiSql.AST.ISqlName;
using OraPackageInvocationSqlEmit = Miberia.AnsiSql.AST.SqlEmit;
using OraPackageSqlEmit = Miberia.AnsiSql.AST.SqlEmit;
using OraPlProcedureCall = Miberia.Ora.Sql.Ast.OraPlProcedureCall;
using OraPlProcedureDefinition = Miberia.Ora.Sql.Ast.OraPlProcedureDefinition;
using SqlName = Miberia.AnsiSql.AST.SqlName;

namespace Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;

/// <summary>
/// Converts hoisted-UDT actuals at package procedure invocations into hoisted scalar values.
/// </summary>
/// <remarks>
/// The conversion materializes scalar temporaries and writes IN OUT results back through explicit
/// hoisted-UDT casts.
/// </remarks>
public static class OraPackageScalarSubtypeProcedureCallBridge
{
    /// <summary>
    /// Sf wraps assignments into statements, and Sql builds argument, name and cast nodes for the
    /// bridged call.
    /// </summary>
    private static SfEmit Sf => SfEmit.Instance;

    private static OraPackageInvocationSqlEmit Sql => OraPackageSqlEmit.Instance;

    /// <summary>Tries to convert hoisted-UDT actuals of a package procedure call to scalar temporaries.</summary>
    /// <param name="call">Package procedure call.</param>
    /// <param name="ctx">Conversion context.</param>
    /// <param name="identifierConverter">Procedural identifier converter used by package metadata lookup.</param>
    /// <param name="bridges">Bridge descriptors for converted argument positions.</param>
    /// <returns><c>true</c> when at least one in-hoisted UDT argument can be bridged; otherwise <c>false</c>.</returns>
    public static bool TryGetInHoistedUdtBridges(
        OraPlProcedureCall call,
        OraToSnowContext ctx,
        IdentifierConverter identifierConverter,
        out List<InHoistedUdtBridge> bridges)
    {
        // Assigned before any early return, so callers get an empty list, not null, when the
        // method returns false.
        bridges = [];

        // A call with no argument list or with zero arguments has nothing to bridge.
        if (call.ParameterList is not { HasValue: true, Value.Arguments: { Count: > 0 } arguments })
        {
            return false;
        }

        // Fails when the called name maps to no known package, or when it matches no procedure or
        // more than one distinct definition.
        if (!TryResolveProcedureDefinition(call.Name, ctx, identifierConverter, out OraPlProcedureDefinition? procedureDefinition, out string? packageName))
        {
            return false;
        }

        // An absent parameter list becomes null and is treated the same as an empty one.
        Sequence<SqlParameterDeclaration, SqlComma>? parameters = procedureDefinition.Heading.ParametersList.HasValue
            ? procedureDefinition.Heading.ParametersList.Value.ParametersDeclarionList
            : null;
        if (parameters is null || parameters.Count == 0)
        {
            return false;
        }

        // Pairing is purely positional and stops at the shorter list, so surplus arguments or
        // formals without an actual are ignored.
        for (int argumentIndex = 0; argumentIndex < arguments.Count && argumentIndex < parameters.Count; argumentIndex++)
        {
            // Argument entries of any other SqlArgumentBase kind are left untouched.
            if (arguments[argumentIndex] is not SqlArgument argument)
            {
                continue;
            }

            SqlParameterDeclaration parameter = parameters[argumentIndex];
            // OUT-only formals are never bridged.
            if (!RequiresInScalarBridge(parameter))
            {
                continue;
            }

            // Skips the position unless the formal's type is a hoisted UDT with a supported domain
            // and the formal has a name, which the temporary's name is built from.
            if (!TryGetHoistedParameterScalarType(
                    parameter,
                    packageName,
                    ctx,
                    identifierConverter,
                    out SqlDataType? scalarType,
                    out OraPackageTypeDomain parameterDomain,
                    out SqlDataType? udtType)
                || parameter.Name is not { HasValue: true, Value: { } parameterName })
            {
                continue;
            }

            string parameterSimpleName = parameterName.GetName(Miberia.AnsiSql.AST.NameFormat.Verbatim);
            if (string.IsNullOrEmpty(parameterSimpleName))
            {
                continue;
            }

            // For an IN OUT formal whose actual is not a plain unqualified name, the whole
            // position is left unbridged rather than bridged without a write-back.
            bool requiresWriteBack = parameter.GetParameterMode() == Miberia.AnsiSql.AST.ParameterModeKind.InOut;
            ISqlSetTarget? writeBackTarget = null;
            if (requiresWriteBack
                && !TryGetWriteBackTarget(argument.Expr, out writeBackTarget))
            {
                continue;
            }

            // Derived from the package, procedure and formal parameter names, so a parameter "p_amt"
            // gets a temporary ending in "p_amt_scalar"; two calls to the same procedure in one scope reuse one temporary.
            string scalarLocalName = OraPackageVariablesTransformationUtils.FixPackageName(identifierConverter, packageName)
                + "_" + procedureDefinition.Heading.Name.GetName(Miberia.AnsiSql.AST.NameFormat.Verbatim)
                + "_" + parameterSimpleName + "_scalar";
            // The actual is wrapped according to the parameter's domain, and this wrapped
            // expression is what the temporary is assigned before the call.
            SqlExpr enforcedArgument = OraPackageTypeDomainEnforcer.Enforce(argument.Expr, parameterDomain);
            bridges.Add(new InHoistedUdtBridge(
                argumentIndex,
                scalarLocalName,
                scalarType,
                enforcedArgument,
                writeBackTarget,
                udtType,
                requiresWriteBack));
        }

        // True only when at least one position was bridged; the list is filled either way.
        return bridges.Count > 0;
    }

    /// <summary>Replaces bridged actual arguments with references to their scalar local temporaries.</summary>
    /// <param name="arguments">Original SQL argument list.</param>
    /// <param name="bridges">Bridges emitted for this call.</param>
    /// <returns>A new argument list where bridged positions reference scalar temporaries.</returns>
    public static List<SqlArgumentBase> ApplyScalarBridges(
        List<SqlArgumentBase> arguments,
        IReadOnlyList<InHoistedUdtBridge> bridges)
    {
        // Keys are distinct for bridges from TryGetInHoistedUdtBridges, which adds at most one per
        // argument index; a list with a repeated index would make ToDictionary throw.
        Dictionary<int, InHoistedUdtBridge> bridgeByIndex = bridges.ToDictionary(bridge => bridge.ArgumentIndex);
        var result = new List<SqlArgumentBase>();

        // Length and order are preserved. For arguments (a, b, c) with a bridge at index 1, the
        // result is a, a host-parameter reference to that bridge's temporary, then c.
        for (int argumentIndex = 0; argumentIndex < arguments.Count; argumentIndex++)
        {
            SqlArgumentBase current = arguments[argumentIndex];
            if (!bridgeByIndex.TryGetValue(argumentIndex, out InHoistedUdtBridge? bridge))
            {
                result.Add(current);
                continue;
            }

            result.Add(Sql.Argument(
                Sql.HostParameterName(Sql.SingleNameExpr(bridge.ScalarLocalName))));
        }

        return result;
    }

    /// <summary>Emits scalar pre-conversion assignments and hoisted-UDT write-back statements.</summary>
    /// <param name="bridges">Bridges emitted for one package call.</param>
    /// <param name="ctx">Conversion context receiving scalar temporary declarations.</param>
    /// <param name="prefix">Assignment statements that must run before the call.</param>
    /// <param name="suffix">Write-back statements that must run after the call.</param>
    public static void EmitBridgeStatements(
        IReadOnlyList<InHoistedUdtBridge> bridges,
        OraToSnowContext ctx,
        out List<SqlStat> prefix,
        out List<SqlStat> suffix)
    {
        prefix = [];
        suffix = [];

        foreach (InHoistedUdtBridge bridge in bridges)
        {
            // TryAdd keeps the first type registered under a name, so a temporary reused by
            // several calls is declared once.
            ctx.PackageVariablesToBeDeclared.TryAdd(bridge.ScalarLocalName, bridge.ScalarType);

            // Every bridge adds exactly one prefix assignment of its domain-enforced actual to its
            // temporary.
            prefix.Add(Sf.Stat(Sf.AssignStat(
                Sql.SimpleName(bridge.ScalarLocalName),
                bridge.EnforcedArgument), true));

            // Only IN OUT bridges with a resolved target get a suffix statement. It casts the
            // temporary back to the hoisted UDT and assigns it to the original variable.
            if (bridge.RequiresWriteBack && bridge.WriteBackTarget is not null)
            {
                SqlExplicitCast writeBack = Sql.ExplicitCast(
                    Sql.SingleNameExpr(bridge.ScalarLocalName),
                    bridge.UdtType);

                suffix.Add(Sf.Stat(Sf.AssignStat(bridge.WriteBackTarget, writeBack), true));
            }
        }
    }

    /// <summary>
    /// Default mode is treated like IN, and OUT alone returns false.
    /// </summary>
    private static bool RequiresInScalarBridge(SqlParameterDeclaration parameter)
    {
        Miberia.AnsiSql.AST.ParameterModeKind mode = parameter.GetParameterMode();
        return mode == Miberia.AnsiSql.AST.ParameterModeKind.DefaultMode
            || mode == Miberia.AnsiSql.AST.ParameterModeKind.In
            || mode == Miberia.AnsiSql.AST.ParameterModeKind.InOut;
    }

    private static bool TryGetHoistedParameterScalarType(
        SqlParameterDeclaration parameter,
        string packageName,
        OraToSnowContext ctx,
        IdentifierConverter identifierConverter,
        [NotNullWhen(true)] out SqlDataType? scalarType,
        out OraPackageTypeDomain domain,
        [NotNullWhen(true)] out SqlDataType? udtType)
    {
        scalarType = null;
        udtType = null;
        // Starts as an Unsupported domain, so every false return leaves the caller an unsupported
        // domain.
        domain = new OraPackageTypeDomain(OraPackageTypeDomainKind.Unsupported, 0, false, 0);

        // Parameters of built-in types never qualify.
        if (parameter.GetParameterType() is not SqlUserDefinedType userDefinedType)
        {
            return false;
        }

        if (!OraPackageScalarSubtypeAnalyzer.TryGetHoistedUdtSqlDataType(
                userDefinedType,
                packageName,
                ctx,
                identifierConverter,
                out udtType,
                out domain))
        {
            return false;
        }

        // The analyzer can recognize a hoisted UDT whose domain has no scalar mapping, and such
        // parameters are skipped.
        if (!domain.IsSupported)
        {
            return false;
        }

        // Temporary type and enforced value are both derived from this same domain.
        scalarType = OraPackageTypeDomainEnforcer.TargetType(domain);
        return true;
    }

    private static bool TryGetWriteBackTarget(
        SqlExpr argumentExpr,
        [NotNullWhen(true)] out ISqlSetTarget? writeBackTarget)
    {
        writeBackTarget = null;

        // Accepts only an unqualified name, either bare or inside a host parameter. The
        // qualified-name arms come first, so a qualified name is rejected even if it also matches
        // ISqlName; any other expression yields null.
        string? targetName = argumentExpr switch
        {
            SqlHostParameterName { Identifier: ISqlQualifiedName } => null,
            SqlHostParameterName { Identifier: ISqlName name } => name.GetName(Miberia.AnsiSql.AST.NameFormat.Verbatim),
            ISqlQualifiedName => null,
            ISqlName name => name.GetName(Miberia.AnsiSql.AST.NameFormat.Verbatim),
            _ => null,
        };
        if (string.IsNullOrEmpty(targetName))
        {
            return false;
        }

        // The target is rebuilt as a simple name from the verbatim text, dropping any
        // host-parameter wrapper.
        writeBackTarget = Sql.SimpleName(targetName);

        return true;
    }

    private static bool TryResolveProcedureDefinition(
        SqlName callName,
        OraToSnowContext ctx,
        IdentifierConverter identifierConverter,
        out OraPlProcedureDefinition procedureDefinition,
        out string? packageName)
    {
        // Placeholder value; callers read it only when the method returns true.
        procedureDefinition = null!;
        packageName = null;

        if (!TryResolveCalledProcedureName(callName, ctx, identifierConverter, out string procedureSimpleName, out packageName))
        {
            return false;
        }

        // Keeps the last parent yielded by GetParents and uses it as the node passed to the
        // procedure index lookup.
        Compound? parentNode = null;
        foreach (Compound parent in ctx.GetParents())
        {
            parentNode = parent;
        }

        if (parentNode is null)
        {
            return false;
        }

        // A single procedure whose package and name match case-insensitively is required, so
        // overloads of one name are not resolved here.
        foreach (OraItemRoutine routine in OraPackageTypeItemIndex.GetProcedures(ctx.ItemInstance, parentNode))
        {
            if (routine.Node is not OraPlProcedureDefinition candidateProcedure)
            {
                continue;
            }

            if (!string.Equals(routine.PackageName, packageName, System.StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            if (!string.Equals(
                    candidateProcedure.Heading.Name.GetName(Miberia.AnsiSql.AST.NameFormat.Verbatim),
                    procedureSimpleName,
                    System.StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            // Two different definitions with the same package and name make the call ambiguous.
            // The same node yielded more than once is not a conflict.
            if (procedureDefinition is not null && !ReferenceEquals(procedureDefinition, candidateProcedure))
            {
                procedureDefinition = null!;
                return false;
            }

            procedureDefinition = candidateProcedure;
        }

        return procedureDefinition is not null;
    }

    /// <summary>
    /// Comparisons with the left part of a dotted name use the FixPackageName form of each
    /// candidate package, ignoring case. Example: for "pkg.proc", a package is chosen when
    /// FixPackageName of its name equals "pkg" ignoring case, and packageName receives that
    /// package's own name, not "pkg".
    /// </summary>
    private static bool TryResolveCalledProcedureName(
        SqlName callName,
        OraToSnowContext ctx,
        IdentifierConverter identifierConverter,
        out string procedureSimpleName,
        out string? packageName)
    {
        procedureSimpleName = string.Empty;
        packageName = null;

        // Only a two-part dotted name is split into package and procedure; both parts must be
        // non-empty.
        if (callName is SqlDotName dotName)
        {
            procedureSimpleName = dotName.Right.GetName(Miberia.AnsiSql.AST.NameFormat.Verbatim);
            string packageCandidateLeft = dotName.Left.GetName(Miberia.AnsiSql.AST.NameFormat.Verbatim);
            if (string.IsNullOrEmpty(procedureSimpleName) || string.IsNullOrEmpty(packageCandidateLeft))
            {
                return false;
            }

            // The enclosing package is checked before the index, so it wins over another package
            // whose converted name matches.
            string? implicitPackageName = ctx.GetImplicitHierarchyName();
            if (!string.IsNullOrEmpty(implicitPackageName)
                && string.Equals(
                    OraPackageVariablesTransformationUtils.FixPackageName(identifierConverter, implicitPackageName),
                    packageCandidateLeft,
                    System.StringComparison.OrdinalIgnoreCase))
            {
                packageName = implicitPackageName;
                return true;
            }

            Compound? parentNode = null;
            foreach (Compound parent in ctx.GetParents())
            {
                parentNode = parent;
            }

            if (parentNode is null)
            {
                return false;
            }

            // The first indexed package whose converted name matches is taken.
            foreach (string candidatePackageName in OraPackageTypeItemIndex.GetPackageNames(ctx.ItemInstance, parentNode))
            {
                if (string.Equals(
                        OraPackageVariablesTransformationUtils.FixPackageName(identifierConverter, candidatePackageName),
                        packageCandidateLeft,
                        System.StringComparison.OrdinalIgnoreCase))
                {
                    packageName = candidatePackageName;
                    return true;
                }
            }

            return false;
        }

        // An undotted name is looked up in the enclosing package. Outside a package there is no
        // implicit name, and resolution fails.
        procedureSimpleName = callName.GetName(Miberia.AnsiSql.AST.NameFormat.Verbatim);
        packageName = ctx.GetImplicitHierarchyName();
        return !string.IsNullOrEmpty(procedureSimpleName) && !string.IsNullOrEmpty(packageName);
    }

    /// <summary>Describes one bridged package-call argument position.</summary>
    public sealed record InHoistedUdtBridge(
        int ArgumentIndex,
        string ScalarLocalName,
        SqlDataType ScalarType,
        SqlExpr EnforcedArgument,
        ISqlSetTarget? WriteBackTarget,
        SqlDataType UdtType,
        bool RequiresWriteBack);
}
