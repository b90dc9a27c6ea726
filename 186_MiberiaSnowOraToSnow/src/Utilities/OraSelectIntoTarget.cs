using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.Utilities;

/// <summary>
/// Recognises SELECT ... INTO statements whose single target is not a plain local variable:
/// an associative collection element, a package variable, or unresolved package state.
/// </summary>
internal static class OraSelectIntoTarget
{
    /// <summary>
    /// Inspects a SELECT statement and reports whether its INTO clause has a non-bindable
    /// target. The detection is limited to single-target INTO clauses. A SELECT without
    /// an INTO clause returns false with a null <paramref name="target"/>.
    /// </summary>
    /// <param name="select">SELECT being inspected.</param>
    /// <param name="symbolResolver">Resolver used to recognise associative collection element accesses.</param>
    /// <param name="instance">AST instance that owns the target node.</param>
    /// <param name="target">Non-bindable target expression when true is returned; null otherwise.</param>
    /// <param name="kind">Classification of the target when true is returned; CollectionElement otherwise.</param>
    /// <returns>True when the INTO clause is a single non-bindable target; false otherwise.</returns>
    public static bool TryGetNonBindable(
        SqlSelect select,
        IAnsiSymbolResolver symbolResolver,
        IDecorable instance,
        [NotNullWhen(true)] out SqlExpr? target,
        out OraSelectIntoTargetKind kind)
    {
        var into = select.SelectBody?.IntoClause;
        if (into == null)
        {
            target = null;
            kind = OraSelectIntoTargetKind.CollectionElement;
            return false;
        }

        return TryGetNonBindable(into, symbolResolver, instance, out target, out kind);
    }

    /// <summary>
    /// Inspects a SELECT... INTO clause and reports whether it has a non-bindable
    /// target. The detection is limited to single-target INTO clauses; a BULK COLLECT INTO
    /// or multi-target INTO returns false with a null <paramref name="target"/>.
    /// </summary>
    /// <param name="into">SELECT...INTO clause being inspected.</param>
    /// <param name="symbolResolver">Resolver used to recognise associative collection element accesses.</param>
    /// <param name="instance">AST instance that owns the target node.</param>
    /// <param name="target">Non-bindable target expression when true is returned; null otherwise.</param>
    /// <param name="kind">Classification of the target when true is returned; CollectionElement otherwise.</param>
    /// <returns>True when the INTO clause is a single non-bindable target; false otherwise.</returns>
    public static bool TryGetNonBindable(
        SqlInto into,
        IAnsiSymbolResolver symbolResolver,
        IDecorable instance,
        [NotNullWhen(true)] out SqlExpr? target,
        out OraSelectIntoTargetKind kind)
    {
        // Outputs are preset so every false return leaves a null target and the CollectionElement
        // kind, which is what the documented contract promises.
        target = null;
        kind = OraSelectIntoTargetKind.CollectionElement;

        // BULK COLLECT and multi-target INTO clauses are never classified; only a single argument
        // that yields an expression goes on to the checks below.
        if (into is not OraPlBulkCollectIntoClause && into.Arguments.Count == 1 && FunctionArgumentUtils.GetExpression(into.Arguments[0]) is { } t)
        {
            // Checks run in a fixed order, so an associative element access wins over a
            // package-qualified compound, which wins over unresolved package state.
            if (t is SqlFunctionExpr fn &&
                OraCollectionHelper.TryGetAssociativeElementAccess(fn, symbolResolver, out _, out _, out var accessedVariable)
                && accessedVariable == null)
            {
                target = t;
                kind = OraSelectIntoTargetKind.CollectionElement;
                return true;
            }

            // A compound name is treated as a package variable only when its decoration names a
            // parent package; an empty or null package name does not count.
            if (t is ICompound compoundTarget &&
                !string.IsNullOrEmpty(OraDecorations.GetDecorationParentPackage(compoundTarget, instance)))
            {
                target = t;
                kind = OraSelectIntoTargetKind.PackageVariable;
                return true;
            }

            if (OraDecorations.IsUnresolvedPackageStateSelectIntoTarget(t, instance))
            {
                target = t;
                kind = OraSelectIntoTargetKind.UnresolvedPackageState;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Detects a single SELECT ... INTO target that is a name qualified by the package
    /// currently being preprocessed, where the qualifier is not a local variable or parameter.
    /// </summary>
    public static bool TryGetUnresolvedPackageStateTarget(
        SqlInto into,
        OraPreprocessContext ctx,
        [NotNullWhen(true)] out SqlExpr? target)
    {
        target = null;

        // Unlike TryGetNonBindable, this check uses the preprocess context rather than
        // decorations, and only a plain name can qualify.
        if (into is not OraPlBulkCollectIntoClause && into.Arguments.Count == 1 &&
            FunctionArgumentUtils.GetExpression(into.Arguments[0]) is { } candidate &&
            candidate is ISqlName name &&
            IsUnresolvedCurrentPackageStateName(name, ctx))
        {
            target = candidate;
            return true;
        }

        return false;
    }

    /// <summary>
    /// True only for a qualified name whose left part matches the current package and is not itself
    /// a local variable or parameter, so a local that shadows the package name keeps the target
    /// bindable.
    /// </summary>
    public static bool IsUnresolvedCurrentPackageStateName(ISqlName name, OraPreprocessContext ctx)
    {
        if (NameManipulationUtils.IsQualifiedName(name))
        {
            var qualifier = NameManipulationUtils.GetLeftPart(name);
            if (qualifier != null && IsCurrentPackageQualifier(qualifier, ctx))
            {
                return !ctx.BindingManager.IsLocalVariableOrParameter(qualifier, ctx);
            }
        }

        return false;
    }

    private static bool IsCurrentPackageQualifier(ISqlName qualifier, OraPreprocessContext ctx)
    {
        // With no current package, no qualifier can match; this also avoids comparing against an
        // empty name.
        if (string.IsNullOrEmpty(ctx.CurrentPackageName))
        {
            return false;
        }

        // Both sides are normalised the same way before the ordinal comparison, so a differently
        // cased or quoted spelling of the package name still matches.
        var qualifierText = string.Join(".", qualifier.Names.Select(OraIdentifierUtils.NormalizeIdentifier));
        var packageName = OraIdentifierUtils.NormalizeIdentifier(ctx.CurrentPackageName);
        if (string.Equals(qualifierText, packageName, StringComparison.Ordinal))
        {
            return true;
        }

        // The schema-qualified form is tried only when an implicit schema is known; for example,
        // schema S and package P accept the qualifier "S.P" as well as "P".
        if (string.IsNullOrEmpty(ctx.CurrentImplicitSchema))
        {
            return false;
        }

        var qualifiedPackageName = OraIdentifierUtils.NormalizeIdentifier(ctx.CurrentImplicitSchema) + "." + packageName;
        return string.Equals(qualifierText, qualifiedPackageName, StringComparison.Ordinal);
    }
}
