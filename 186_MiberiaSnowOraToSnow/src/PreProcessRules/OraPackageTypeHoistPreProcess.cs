/*
 * Marks Oracle package-level type declarations that can be hoisted out of their package, along
 * with the places that use them. For each type definition inside a package, it classifies the
 * declaration and confirms that every use is safe. It then plans decorations for stores, slot
 * reads and returns before writing any of them, so a rejected store or a conflicting earlier
 * domain leaves everything undecorated. Scalar subtypes take a shorter path that only records
 * their facts. Every exit, hoisted or not, still hands the node to the base visitor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;
using SD = Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

/// <summary>
/// Exported under the "PreProcessContract" contract so MEF composition picks it up as one of the
/// preprocess delegates.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraPackageTypeHoistPreProcess : BaseSearchAstDelegate<OraPlTypeDefinition, OraPreprocessContext>
{
    protected override void EnterNodeLogic(OraPlTypeDefinition node, OraPreprocessContext ctx)
    {
        // Ends up holding the last parent GetParents yields, or null when there are none; that
        // node is the scope used for anchors, record lookups and use checks.
        Compound? declaringParent = null;
        foreach (var parent in ctx.GetParents())
        {
            declaringParent = parent;
        }

        // Types with no parent, or whose parents reach a function, procedure or routine body
        // before a named package, are passed on undecorated.
        if (declaringParent is null
            || !TryGetDeclaringPackage(ctx, out string packageName))
        {
            base.EnterNodeLogic(node, ctx);
            return;
        }

        IOraPackageTypeAnchorResolver anchors = OraPackageTypeItemIndex.GetAnchorResolver(
            ctx.ItemInstance,
            ctx.SymbolResolver,
            declaringParent);
        string typeName = node.TypeName.GetName();

        // Subtypes skip record lookup, use checks and site planning; only their facts are
        // recorded, and only when the subtype analyzer finds them hoistable.
        if (node is OraPlSubtypeDefinition subtype)
        {
            var subtypes = OraPackageTypeItemIndex.GetSubtypeDefinitions(ctx.ItemInstance, declaringParent);
            var subtypeFacts = OraPackageScalarSubtypeAnalyzer.ClassifySubtype(
                subtype, subtypes, ctx.SymbolResolver);
            if (subtypeFacts.IsHoistable)
            {
                OraDecorations.SetPackageTypeHoistFacts(node, ctx.ItemInstance, subtypeFacts);
            }
            base.EnterNodeLogic(node, ctx);
            return;
        }

        // ClassifyRecord is passed as the callback that classifies each record type found under
        // the declaring parent.
        var records = OraPackageTypeItemIndex.GetRecordTypes(
            ctx.ItemInstance, declaringParent, anchors, ClassifyRecord);
        var facts = OraPackageTypeHoistAnalyzer.ClassifyDeclaration(node, records, anchors);
        // Besides the verdict, AreUsesSafe yields the member variables, the compounds in use scope
        // and the use grammar that every planning step below reads.
        if (!facts.IsHoistable
            || !OraPackageTypeHoistAnalyzer.AreUsesSafe(
                declaringParent, packageName, typeName, facts,
                out var variables, out var useScope, out var grammar, anchors))
        {
            base.EnterNodeLogic(node, ctx);
            return;
        }

        // Store Domains are planned first so a collision
        // leaves nothing half-written.
        if (!TryPlanStoreSites(useScope, typeName, variables, facts, out var storeSites))
        {
            base.EnterNodeLogic(node, ctx);
            return;
        }
        // A store site already carrying different domains from an earlier decoration aborts the
        // whole hoist; an empty or identical value is accepted.
        foreach (var site in storeSites)
        {
            string? existing = OraDecorations.GetPackageTypeStoreDomains(site.Node, ctx.ItemInstance);
            if (!string.IsNullOrEmpty(existing) && !string.Equals(existing, site.Domains, StringComparison.Ordinal))
            {
                base.EnterNodeLogic(node, ctx);
                return;
            }
        }
        var readSites = PlanSlotReadSites(useScope, grammar);
        var plannedReads = new List<ReadSite>();
        // Unlike store conflicts, a read site whose existing domain differs is just dropped and
        // the hoist goes on without it.
        foreach (var readSite in readSites)
        {
            string? existingRead = OraDecorations.GetPackageTypeReadDomain(readSite.Node, ctx.ItemInstance);
            if (string.IsNullOrEmpty(existingRead) || string.Equals(existingRead, readSite.Domain, StringComparison.Ordinal))
            {
                plannedReads.Add(readSite);
            }
        }

        // Writing starts only after all the checks above have passed.
        OraDecorations.SetPackageTypeHoistFacts(node, ctx.ItemInstance, facts);
        foreach (var site in storeSites)
        {
            OraDecorations.SetPackageTypeStoreDomains(site.Node, ctx.ItemInstance, site.Domains);
        }
        foreach (var readSite in plannedReads)
        {
            OraDecorations.SetPackageTypeReadDomain(readSite.Node, ctx.ItemInstance, readSite.Domain);
        }

        // Return markers are written last and have no conflict check.
        foreach (var returnSite in PlanEmptyToNullReturns(useScope, variables, grammar))
        {
            OraDecorations.SetPackageTypeReturnEmptyToNull(returnSite, ctx.ItemInstance);
        }
        base.EnterNodeLogic(node, ctx);
    }

    /// <summary>
    /// Walks the parents in the order GetParents yields them; whichever comes first, an enclosing
    /// routine or a package with a name, decides the result, and packageName stays empty on false.
    /// </summary>
    private static bool TryGetDeclaringPackage(OraPreprocessContext ctx, out string packageName)
    {
        packageName = string.Empty;
        foreach (var parent in ctx.GetParents())
        {
            if (parent is SD.SqlCreateFunction or SD.SqlCreateProcedure or OraPlRoutineBody)
            {
                return false; // package-level only; local nested package types are out of scope
            }
            if (parent is OraCreatePackage package
                && package.PackageStart?.GetPackageName()?.GetName() is { } name)
            {
                packageName = name;
                return true;
            }
        }
        return false;
    }

    private static OraPackageTypeHoistFacts ClassifyRecord(
        OraPlRecordTypeDefinition record,
        IOraPackageTypeAnchorResolver anchors)
    {
        // A fresh, empty map on each call, so a record is classified without the facts of any
        // other record; keys compare with OraPackageTypeIdentifier.Comparer.
        var seededRecords = new Dictionary<string, OraPackageTypeHoistFacts>(
            OraPackageTypeIdentifier.Comparer);
        return OraPackageTypeHoistAnalyzer.ClassifyDeclaration(record, seededRecords, anchors);
    }

    /// <summary>
    /// Returns false, with the list partly filled, as soon as one assignment to a member variable
    /// cannot be classified, and the caller then abandons the hoist. Accepted stores that carry no
    /// domain, such as whole-variable assignments or foreign owners, add no site.
    /// </summary>
    private static bool TryPlanStoreSites(
        List<Compound> useScope,
        string typeName,
        OraPackageTypeVariableTable variables,
        OraPackageTypeHoistFacts facts,
        out List<StoreSite> storeSites)
    {
        storeSites = new List<StoreSite>();
        foreach (var compound in useScope)
        {
            if (compound is OraPlAssignmentStatement assignment)
            {
                // Assignments whose target names no member variable are not stores of this type.
                if (!TargetsVariable(assignment, variables))
                {
                    continue;
                }
                if (!TryClassifyStore(assignment, variables, facts, out string? domains))
                {
                    return false;
                }
                if (domains is not null)
                {
                    storeSites.Add(new StoreSite(assignment, domains));
                }
            }
            else if (compound is SD.SqlFunctionExpr constructor
                && constructor.Name is SD.ISqlName ctorName
                && OraPackageTypeIdentifier.Same(ctorName.GetName(), typeName))
            {
                // A call whose name matches the type name under OraPackageTypeIdentifier.Same is
                // treated as a constructor and gets the constructor domains, if there are any.
                string? domains = DomainsForConstructor(facts);
                if (domains is not null)
                {
                    storeSites.Add(new StoreSite(constructor, domains));
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Collects expressions in use scope that read a member slot with a supported domain, skipping
    /// any under an assignment target because those are stores, not reads.
    /// </summary>
    private static List<ReadSite> PlanSlotReadSites(
        List<Compound> useScope,
        OraPackageTypeUseGrammar grammar)
    {
        var readSites = new List<ReadSite>();
        foreach (var compound in useScope)
        {
            if (compound is SD.SqlExpr readExpr
                && !grammar.IsUnderAssignmentTarget(compound)
                && grammar.TryGetMemberSlotReadDomain(readExpr, out var readDomain)
                && readDomain.IsSupported)
            {
                readSites.Add(new ReadSite(compound, readDomain.Encode()));
            }
        }
        return readSites;
    }

    /// <summary>
    /// Picks return statements that have a value the grammar says needs empty-string mapping and
    /// that name at least one member variable anywhere inside.
    /// </summary>
    private static List<ICompound> PlanEmptyToNullReturns(
        List<Compound> useScope,
        OraPackageTypeVariableTable variables,
        OraPackageTypeUseGrammar grammar)
    {
        var returnSites = new List<ICompound>();
        foreach (var compound in useScope)
        {
            if (compound is SD.SqlReturnStatement { ReturnValue.HasValue: true } sqlReturn
                && grammar.NeedsEmptyStringMapping(sqlReturn.ReturnValue.Value as SD.SqlExpr)
                && sqlReturn.DescendentCompounds().OfType<SD.ISqlName>()
                    .Any(named => variables.NamesMemberVariable(named.GetName())))
            {
                returnSites.Add(sqlReturn);
            }
        }
        return returnSites;
    }

    /// <summary>
    /// True means the store is acceptable, with domains holding the encoded domain to record or
    /// null when none applies. False is returned for ambiguous owners, unknown attributes or
    /// unhandled target shapes, and makes TryPlanStoreSites abort.
    /// </summary>
    private static bool TryClassifyStore(
        OraPlAssignmentStatement assignment,
        OraPackageTypeVariableTable variables,
        OraPackageTypeHoistFacts facts,
        out string? domains)
    {
        domains = null;
        // Only expression targets are handled; any other target kind rejects the store.
        if (assignment.AssigmentTarget is not OraPlExpressionTarget { Expr: { } target })
        {
            return false;
        }

        //Collection element field store `r(i).field := value`.
        if (OraCollectionHelper.TryGetElementRecordFieldOwner(
                target, out var elementRoot, out var fieldName)
            && elementRoot is not null)
        {
            // Tried before the member-access and call shapes below, so an element field store is
            // classified by its field name; a foreign owner is accepted with no domain.
            switch (variables.ResolveOwner(assignment, OwnerVariableName(elementRoot.Name)))
            {
                case OraPackageTypeStoreOwner.Foreign:
                    return true;
                case OraPackageTypeStoreOwner.Ambiguous:
                    return false;
                default:
                    if (!facts.TryGetAttributeDomain(fieldName!, out var elementDomain))
                    {
                        return false;
                    }
                    domains = elementDomain.Encode();
                    return true;
            }
        }

        // A store such as `v.attr := x` takes the domain of the named attribute.
        if (target is SD.SqlMemberAccessExpr { Owner: var owner, Member: SD.SqlName attribute })
        {
            switch (variables.ResolveOwner(assignment, OwnerVariableName(owner)))
            {
                case OraPackageTypeStoreOwner.Foreign:
                    return true;
                case OraPackageTypeStoreOwner.Ambiguous:
                    return false;
                default:
                    if (!facts.TryGetAttributeDomain(attribute.GetName(), out var attributeDomain))
                    {
                        return false;
                    }
                    domains = attributeDomain.Encode();
                    return true;
            }
        }

        // A store such as `r(i) := x` replaces a whole element: it takes the element domain, or is
        // accepted with no domain when the element is a record type.
        if (target is SD.SqlFunctionExpr functionElement)
        {
            switch (variables.ResolveOwner(assignment, OwnerVariableName(functionElement.Name)))
            {
                case OraPackageTypeStoreOwner.Foreign:
                    return true;
                case OraPackageTypeStoreOwner.Ambiguous:
                    return false;
                default:
                    if (facts.TryGetElementDomain(out var elementDomain))
                    {
                        domains = elementDomain.Encode();
                        return true;
                    }
                    return !string.IsNullOrEmpty(facts.ElementRecordTypeName); // element record: no atomic domain
            }
        }

        // Whole-variable assignments are accepted unless the owner is ambiguous, and they never
        // carry a domain.
        if (target is SD.SqlSingleNameExpr or SD.SqlHostParameterName)
        {
            return variables.ResolveOwner(
                    assignment, OwnerVariableName(target)) is not OraPackageTypeStoreOwner.Ambiguous;
        }

        // Any other target shape is rejected.
        return false;
    }

    /// <summary>
    /// Unwraps a host parameter to its identifier and returns a name only for a single-name
    /// expression; calls, member accesses and other shapes give null.
    /// </summary>
    private static string? OwnerVariableName(SD.SqlExpr target)
    {
        SD.SqlExpr candidate = target is SD.SqlHostParameterName hostParameter
            ? hostParameter.Identifier
            : target;
        return candidate is SD.SqlSingleNameExpr single ? single.GetName() : null;
    }

    /// <summary>
    /// Object types join their attribute domains with commas, e.g. two domains d1 and d2 give
    /// "d1,d2", or null when there are none. Other kinds use the encoded element domain when one
    /// exists.
    /// </summary>
    private static string? DomainsForConstructor(OraPackageTypeHoistFacts facts)
    {
        if (facts.Kind == OraPackageTypeHoistKind.ObjectType)
        {
            return facts.AttributeDomains.Count == 0
                ? null
                : string.Join(",", facts.AttributeDomains);
        }
        return facts.TryGetElementDomain(out var elementDomain)
            ? elementDomain.Encode()
            : null;
    }

    /// <summary>
    /// The target itself is prepended to its descendants, so a target that is itself a name is
    /// checked too.
    /// </summary>
    private static bool TargetsVariable(
        OraPlAssignmentStatement assignment,
        OraPackageTypeVariableTable variables)
    {
        var target = assignment.AssigmentTarget;
        foreach (var named in target.DescendentCompounds().Prepend(target)
            .OfType<SD.ISqlName>())
        {
            if (variables.NamesMemberVariable(named.GetName()))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// An assignment or constructor node paired with the encoded domain string to store on it.
    /// </summary>
    private readonly record struct StoreSite(ICompound Node, string Domains);

    /// <summary>
    /// An expression node paired with the encoded read domain to store on it.
    /// </summary>
    private readonly record struct ReadSite(ICompound Node, string Domain);
}
