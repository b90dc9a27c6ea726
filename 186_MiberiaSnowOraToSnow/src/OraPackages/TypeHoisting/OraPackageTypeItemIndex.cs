using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;

/// <summary>
/// One item body's package-type data. The anchor resolver is built once against the item's scope and
/// reused by every walk over that item instead of being rebuilt each time.
/// </summary>
public static class OraPackageTypeItemIndex
{
    /// <summary>
    /// Entries are keyed weakly by the item body, so an entry goes away with its syntax tree and
    /// Clear is needed only to force a rebuild while the tree is still alive.
    /// </summary>
    private static readonly ConditionalWeakTable<IDecorable, Entry> Index = new();

    private sealed class Entry
    {
        public IOraPackageTypeAnchorResolver AnchorResolver;
        public Compound AnchorScope;
        public Dictionary<string, OraPackageTypeHoistFacts> RecordTypes;
        public Dictionary<string, OraPlSubtypeDefinition> SubtypeDefinitions;

        public List<OraItemRoutine> Functions;
        public List<OraItemRoutine> Procedures;
        public List<string> PackageNames;
        public HashSet<string> PackageTypeOwners;
        public HashSet<string> PackageRecordTypes;
        public List<OraPlSubtypeDefinition> Subtypes;
        public Dictionary<Compound, string> SubtypeOwners;
        public Dictionary<ICompound, bool> ScalarSubtypeRoutines;
        public Compound FunctionScope;

        public bool? AllFunctionsTargetScripting;

        public Compound DataDictionaryScope;
        public bool? DataDictionaryAdmitted;
    }

    /// <summary>Clears the index entry of the given item body.</summary>
    public static void Clear(IDecorable instance)
    {
        if (instance == null) return;

        Index.Remove(instance);
    }

    /// <summary>Returns the shared anchor resolver for this item: built once and reused while the item's
    /// scope stays the same; a new scope also resets the record type and subtype memos.</summary>
    public static IOraPackageTypeAnchorResolver GetAnchorResolver(IDecorable instance, IAnsiSymbolResolver symbolResolver, Compound itemScope)
    {
        var entry = Index.GetOrCreateValue(instance);
        // A different scope object, even one equal in content, counts as a new scope; the check is
        // by reference, so an item re-parsed into a fresh tree always gets a new resolver.
        if (entry.AnchorResolver != null && ReferenceEquals(entry.AnchorScope, itemScope))
            return entry.AnchorResolver;

        var resolver = new OraPackageTypeAnchorResolver(symbolResolver, itemScope, itemInstance: instance);
        entry.AnchorResolver = resolver;
        entry.AnchorScope = itemScope;
        // Both memos depend on the anchor scope, so dropping them here keeps them from being
        // reused against a resolver built for another scope.
        entry.RecordTypes = null;
        entry.SubtypeDefinitions = null;
        return resolver;
    }

    /// <summary>Memo of the per-record classification for the record types found in this item's scope,
    /// rebuilt only when the item's anchor scope changes.</summary>
    public static Dictionary<string, OraPackageTypeHoistFacts> GetRecordTypes(IDecorable instance, Compound itemScope, IOraPackageTypeAnchorResolver anchors, System.Func<OraPlRecordTypeDefinition, IOraPackageTypeAnchorResolver, OraPackageTypeHoistFacts> classify)
    {
        var entry = Index.GetOrCreateValue(instance);
        // Validity is judged only by the anchor scope, not by the resolver or the classify
        // delegate passed in; a later call with a different classify for the same scope gets the
        // first result.
        if (entry.RecordTypes != null && ReferenceEquals(entry.AnchorScope, itemScope))
            return entry.RecordTypes;

        var memo = new Dictionary<string, OraPackageTypeHoistFacts>(OraPackageTypeIdentifier.Comparer);
        foreach (var recordType in RecordTypeDefinitionsOf(itemScope))
            memo[recordType.TypeName.GetName(NameFormat.None)] = classify(recordType, anchors);
        if (ReferenceEquals(entry.AnchorScope, itemScope))
            entry.RecordTypes = memo;
        return memo;
    }

    /// <summary>The subtype definitions found in this item's scope, by type name, memoized against the
    /// anchor scope.</summary>
    public static Dictionary<string, OraPlSubtypeDefinition> GetSubtypeDefinitions(IDecorable instance, Compound itemScope)
    {
        var entry = Index.GetOrCreateValue(instance);
        if (entry.SubtypeDefinitions != null && ReferenceEquals(entry.AnchorScope, itemScope))
            return entry.SubtypeDefinitions;

        // Subtype names match case-insensitively by ordinal comparison, unlike record types, which
        // use the package type identifier comparer.
        var definitions = new Dictionary<string, OraPlSubtypeDefinition>(System.StringComparer.OrdinalIgnoreCase);
        foreach (var subtype in SubtypeDefinitionsOf(itemScope))
            definitions[subtype.TypeName.GetName(NameFormat.None)] = subtype;
        // GetAnchorResolver owns AnchorScope; setting it only when unset lets this memo be trusted
        // later, but a later resolver built for another scope clears SubtypeDefinitions.
        entry.AnchorScope ??= itemScope;
        if (ReferenceEquals(entry.AnchorScope, itemScope))
            entry.SubtypeDefinitions = definitions;
        return definitions;
    }

    /// <summary>Whether the item's scope leaves the view name free for the data dictionary, memoized per
    /// scope rather than re-walked.</summary>
    public static bool AdmitsDataDictionary(IDecorable instance, Compound itemScope)
    {
        var entry = Index.GetOrCreateValue(instance);
        if (entry.DataDictionaryAdmitted is { } cached && ReferenceEquals(entry.DataDictionaryScope, itemScope))
            return cached;

        // This memo has its own scope field, so it is independent of the anchor and function
        // scopes.
        bool admitted = OraDataDictionaryColumnCatalog.IsViewNameFreeIn(itemScope);
        entry.DataDictionaryScope = itemScope;
        entry.DataDictionaryAdmitted = admitted;
        return admitted;
    }

    private static IEnumerable<OraPlRecordTypeDefinition> RecordTypeDefinitionsOf(Compound itemScope)
    {
        foreach (var compound in itemScope.Children())
            if (compound is OraPlRecordTypeDefinition recordType)
                yield return recordType;
    }

    private static IEnumerable<OraPlSubtypeDefinition> SubtypeDefinitionsOf(Compound itemScope)
    {
        foreach (var compound in itemScope.Children())
            if (compound is OraPlSubtypeDefinition subtype)
                yield return subtype;
    }

    /// <summary>The item body's function definitions with their owning package name (null outside a
    /// package) followed by its standalone functions. The same traversal also records the procedures,
    /// declared package names, package type owners, package record types and subtypes.</summary>
    public static IReadOnlyList<OraItemRoutine> GetFunctions(IDecorable instance, Compound itemScope)
    {
        var entry = Index.GetOrCreateValue(instance);
        // Every getter below that reads Procedures, PackageNames, PackageTypeOwners,
        // PackageRecordTypes, Subtypes or SubtypeOwners calls this first, so all of them stay in
        // step with FunctionScope.
        if (entry.Functions != null && ReferenceEquals(entry.FunctionScope, itemScope))
            return entry.Functions;

        var owners = new Dictionary<Compound, string>(ReferenceEqualityComparer.Instance);
        var packageNames = new List<string>();
        // Package type owners use the qualified package name when there is one; record types declared
        // in a package are kept apart as owner-qualified names.
        var packageTypeOwners = new HashSet<string>(OraPackageTypeIdentifier.SemanticComparer);
        var packageRecordTypes = new HashSet<string>(OraPackageTypeIdentifier.SemanticComparer);
        var functionDefinitions = new List<OraPlFunctionDefinition>();
        var procedureDefinitions = new List<OraPlProcedureDefinition>();
        var standaloneFunctions = new List<SqlCreateFunction>();
        var subtypes = new List<OraPlSubtypeDefinition>();
        var subtypeOwners = new Dictionary<Compound, string>(ReferenceEqualityComparer.Instance);

        // The walk is shallow, so only packages, subtypes and routines that are direct child
        // compounds of the scope are seen; routines nested deeper are found only through each
        // package's own walk.
        foreach (var compound in itemScope.Children())
        {
            switch (compound)
            {
                case OraCreatePackage package:
                    RecordPackageRoutines(package, owners, packageNames, packageTypeOwners, packageRecordTypes, subtypeOwners);
                    break;
                case OraPlSubtypeDefinition subtype:
                    subtypes.Add(subtype);
                    break;
                case OraPlFunctionDefinition function:
                    functionDefinitions.Add(function);
                    break;
                case OraPlProcedureDefinition procedure:
                    procedureDefinitions.Add(procedure);
                    break;
                case SqlCreateFunction standaloneFunction:
                    standaloneFunctions.Add(standaloneFunction);
                    break;
            }
        }

        var functions = new List<OraItemRoutine>(functionDefinitions.Count + standaloneFunctions.Count);
        foreach (var function in functionDefinitions)
        {
            // A routine not owned by a package leaves packageName null, which marks it as declared
            // outside any package.
            owners.TryGetValue(function, out var packageName);
            functions.Add(new OraItemRoutine(function, packageName));
        }

        // Standalone functions are appended after all package and body functions regardless of
        // where they appear in the tree.
        foreach (var function in standaloneFunctions)
            functions.Add(new OraItemRoutine(function, null));

        var procedures = new List<OraItemRoutine>(procedureDefinitions.Count);
        foreach (var procedure in procedureDefinitions)
        {
            owners.TryGetValue(procedure, out var packageName);
            procedures.Add(new OraItemRoutine(procedure, packageName));
        }

        entry.Functions = functions;
        entry.Procedures = procedures;
        entry.PackageNames = packageNames;
        entry.PackageTypeOwners = packageTypeOwners;
        entry.PackageRecordTypes = packageRecordTypes;
        entry.Subtypes = subtypes;
        entry.SubtypeOwners = subtypeOwners;
        entry.AllFunctionsTargetScripting = null;
        // FunctionScope is set only after all lists are stored, so a throw during the walk leaves
        // the previous scope's data intact rather than a half-filled entry.
        entry.FunctionScope = itemScope;
        return functions;
    }

    /// <summary>The item body's procedures with their owning package name, in traversal order.</summary>
    public static IReadOnlyList<OraItemRoutine> GetProcedures(IDecorable instance, Compound itemScope)
    {
        GetFunctions(instance, itemScope);
        // The empty-list fallback only applies if GetFunctions left Procedures unset, which the
        // shown code never does after it returns.
        return Index.GetOrCreateValue(instance).Procedures ?? new List<OraItemRoutine>();
    }

    /// <summary>Package names declared in this body, in traversal order.</summary>
    public static IReadOnlyList<string> GetPackageNames(IDecorable instance, Compound itemScope)
    {
        GetFunctions(instance, itemScope);
        return Index.GetOrCreateValue(instance).PackageNames ?? new List<string>();
    }

    /// <summary>Whether a package declared in this body owns types under the given owner name.
    /// <paramref name="isRecordType"/> tells whether the given owner-qualified type name is a record type
    /// declared in a package.</summary>
    public static bool TryGetDeclaredPackageRecordType(IDecorable instance, Compound itemScope, string ownerName, string typeName, out bool isRecordType)
    {
        GetFunctions(instance, itemScope);
        var entry = Index.GetOrCreateValue(instance);
        // Record types are stored owner-qualified, so typeName must already be "owner.type" with
        // the same owner spelling used in packageTypeOwners, as in "PKG.REC".
        isRecordType = entry.PackageRecordTypes?.Contains(typeName) == true;
        return entry.PackageTypeOwners?.Contains(ownerName) == true;
    }

    /// <summary>Whether every function in this body targets scripting, as decided by `decide` over the
    /// function list; memoized per instance and function scope.</summary>
    public static bool AllFunctionsTargetScripting(IDecorable instance, Compound itemScope, System.Func<IReadOnlyList<OraItemRoutine>, bool> decide)
    {
        var entry = Index.GetOrCreateValue(instance);
        // The memo is tied to FunctionScope, so a new function list for another scope also
        // invalidates it; GetFunctions resets it whenever it rebuilds the lists for a scope.
        if (entry.AllFunctionsTargetScripting is { } cached && ReferenceEquals(entry.FunctionScope, itemScope))
            return cached;

        var all = decide(GetFunctions(instance, itemScope));
        entry.AllFunctionsTargetScripting = all;
        return all;
    }

    private static void RecordPackageRoutines(OraCreatePackage package, Dictionary<Compound, string> owners, List<string> packageNames, HashSet<string> packageTypeOwners, HashSet<string> packageRecordTypes, Dictionary<Compound, string> subtypeOwners)
    {
        var packageName = package.PackageStart?.GetPackageName()?.GetName(NameFormat.None);
        // A package without a name contributes no owner, name, record types or routine owners; its
        // routines then count as outside any package.
        if (string.IsNullOrEmpty(packageName))
            return;

        // The qualified name, when present, is the owner of the package's types.
        var qualifiedName = package.PackageStart?.GetPackageName()?.GetName(NameFormat.ForSnowflakeConverter);
        // Example: a package named PKG whose converter form is SCH.PKG gets owner SCH.PKG, while
        // packageNames and routine owners still use PKG.
        var packageOwner = string.IsNullOrEmpty(qualifiedName) ? packageName : qualifiedName;
        packageNames.Add(packageName);
        packageTypeOwners.Add(packageOwner);

        // Record types declared in the package, qualified by the owner.
        foreach (var item in package.PackageContent)
        {
            // Only record types declared directly in the package content are listed; a record type
            // with no name is skipped rather than adding a bare "owner.".
            if (item is SqlDeclarationItemWithSemiColon { Item: OraPlRecordTypeDefinition recordType } && recordType.TypeName != null)
                packageRecordTypes.Add(packageOwner + "." + recordType.TypeName.GetName(NameFormat.None));
        }

        foreach (var child in package.Children())
        {
            if (child is OraPlFunctionDefinition or OraPlProcedureDefinition)
            {
                // A later package that also contains the same routine node would overwrite the
                // owner, since the map is keyed by node reference.
                owners[child] = packageName;
                continue;
            }

            if (child is OraPlSubtypeDefinition)
                subtypeOwners[child] = packageOwner;
        }
    }

    /// <summary>The item body's subtypes in traversal order.</summary>
    public static IReadOnlyList<OraPlSubtypeDefinition> GetSubtypes(IDecorable instance, Compound itemScope)
    {
        GetFunctions(instance, itemScope);
        return Index.GetOrCreateValue(instance).Subtypes ?? new List<OraPlSubtypeDefinition>();
    }

    /// <summary>The owning package name of a subtype declared inside a package, or null for one declared
    /// outside any package.</summary>
    public static string GetSubtypeOwnerPackage(IDecorable instance, Compound itemScope, Compound subtype)
    {
        GetFunctions(instance, itemScope);
        var owners = Index.GetOrCreateValue(instance).SubtypeOwners;
        return owners != null && owners.TryGetValue(subtype, out var owner) ? owner : null;
    }

    /// <summary>Whether the routine references a hoisted scalar subtype, as measured by `measure`;
    /// memoized per routine.</summary>
    public static bool RoutineReferencesHoistedScalarSubtype(IDecorable instance, ICompound routine, System.Func<bool> measure)
    {
        var entry = Index.GetOrCreateValue(instance);
        // This memo is keyed by routine node, not by scope, so it is never cleared by a scope
        // change; only Clear drops it.
        if (entry.ScalarSubtypeRoutines == null)
            entry.ScalarSubtypeRoutines = new Dictionary<ICompound, bool>(ReferenceEqualityComparer.Instance);
        if (entry.ScalarSubtypeRoutines.TryGetValue(routine, out var memo))
            return memo;

        var result = measure();
        // measure runs at most once per routine per entry, so it must not depend on state that
        // changes between calls.
        entry.ScalarSubtypeRoutines[routine] = result;
        return result;
    }
}
