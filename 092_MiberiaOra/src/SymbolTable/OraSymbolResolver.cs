/*
 * Adds Oracle-specific symbol lookups on top of the ANSI resolver. Package execution rights,
 * package text variables and the cross-schema synonym index are kept in static weak tables keyed
 * by the root scope, so every resolver over the same root shares them and they live only as long
 * as that root. Owner-lookup in/out parameters live instead in an OraSymbolResolverContext passed
 * to the constructor. Each Record method merges repeated records, turning disagreeing ones into a
 * conflict, and the matching lookup reports false for conflicts. Cross-schema resolution builds
 * its index once per root under a lock and memoizes each answer, including misses.
 */
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Miberia.Ora.SymbolTable.Interfaces;
using Microsoft.Extensions.Logging;

namespace Miberia.Ora.SymbolTable
{
    /// <summary>
    /// Resolver whose child lookup tries %ROWTYPE fields first, then walks user-defined object
    /// types, then falls back to the ANSI rules.
    /// </summary>
    public class OraSymbolResolver : AnsiSymbolResolver, IOraSymbolResolver
    {
        /// <summary>
        /// Normalized rights per package; Conflict records that both definer and invoker rights
        /// were reported for the same package.
        /// </summary>
        private enum PackageExecutionRights
        {
            Definer,
            Invoker,
            Conflict
        }

        private static readonly ConditionalWeakTable<IScope, CrossSchemaIndex> CrossSchemaIndexesByRoot = new();
        /// <summary>
        /// Each inner dictionary is created on the first record for a root and is never removed
        /// while the root scope is reachable.
        /// </summary>
        private static readonly ConditionalWeakTable<IScope, ConcurrentDictionary<ISymbolKey, PackageExecutionRights>> PackageExecutionRightsByRoot = new();
        /// <summary>
        /// The byte values are unused; the dictionary serves only as a concurrent set of
        /// package-qualified variable keys.
        /// </summary>
        private static readonly ConditionalWeakTable<IScope, ConcurrentDictionary<ISymbolKey, byte>> PackageTextVariablesByRoot = new();
        /// <summary>
        /// Per-instance state, shared between resolvers only when the same context object is passed
        /// to the second constructor.
        /// </summary>
        private readonly OraSymbolResolverContext resolverContext;

        public override bool AreCommonTableExpressionsImplicitlyRecursive => true;

        /// <summary>
        /// Oracle's catalog-owned system schemas.
        /// </summary>
        public override IEnumerable<string> BuiltInSchemas =>
        [
            "SYS", "SYSTEM", "DVSYS", "XDB", "MDSYS", "CTXSYS", "LBACSYS",
            "GSMADMIN_INTERNAL", "ORDSYS", "DVF", "REMOTE_SCHEDULER_AGENT",
        ];

        /// <summary>
        /// Does nothing when there is no root scope or the package name yields no key. The first
        /// record is stored as is, and an equal record leaves it alone. A differing record turns it
        /// into Conflict, and Conflict is never reverted because it differs from both incoming
        /// values: Definer, then Invoker, then Definer leaves Conflict.
        /// </summary>
        public void RecordPackageExecutionRights(string packageName, bool hasDefinerRights)
        {
            ISymbolKey? key;
            IScope? root = RootScope;
            if (root is null)
            {
                return;
            }
            key = KeyFactory.CreateKey(packageName);
            if (key is null)
            {
                return;
            }

            ConcurrentDictionary<ISymbolKey, PackageExecutionRights> rightsByPackage =
                PackageExecutionRightsByRoot.GetValue(root, static _ => new());
            PackageExecutionRights current = hasDefinerRights
                ? PackageExecutionRights.Definer
                : PackageExecutionRights.Invoker;
            rightsByPackage.AddOrUpdate(
                key,
                current,
                (_, existing) => existing == current ? existing : PackageExecutionRights.Conflict);
        }

        /// <summary>
        /// Returns false, with hasDefinerRights false, when there is no root, nothing was recorded,
        /// or the recorded rights conflict; only a consistent Definer or Invoker yields true.
        /// </summary>
        public bool TryGetPackageExecutionRights(string packageName, out bool hasDefinerRights)
        {
            hasDefinerRights = false;
            ISymbolKey? key;
            IScope? root = RootScope;
            if (root is null)
            {
                return false;
            }
            key = KeyFactory.CreateKey(packageName);
            if (key is null ||
                !PackageExecutionRightsByRoot.TryGetValue(root, out ConcurrentDictionary<ISymbolKey, PackageExecutionRights>? rightsByPackage) ||
                !rightsByPackage.TryGetValue(key, out PackageExecutionRights normalizedRights) ||
                normalizedRights == PackageExecutionRights.Conflict)
            {
                return false;
            }

            hasDefinerRights = normalizedRights == PackageExecutionRights.Definer;
            return true;
        }

        public void RecordPackageTextVariable(string packageName, string variableName)
        {
            ISymbolKey? key;
            IScope? root = RootScope;
            if (root is null)
            {
                return;
            }
            // The key is built from "package.variable", so recording and checking must use the
            // same package and variable spelling to meet.
            key = KeyFactory.CreateKey(packageName + "." + variableName);
            if (key is null)
            {
                return;
            }

            PackageTextVariablesByRoot
                .GetValue(root, static _ => new())[key] = 0;
        }

        /// <summary>
        /// Uses TryGetValue rather than GetValue, so a check never creates the per-root set; with
        /// nothing recorded it returns false.
        /// </summary>
        public bool IsPackageTextVariable(string packageName, string variableName)
        {
            ISymbolKey? key;
            IScope? root = RootScope;
            if (root is null)
            {
                return false;
            }
            key = KeyFactory.CreateKey(packageName + "." + variableName);
            if (key is null)
            {
                return false;
            }

            return PackageTextVariablesByRoot.TryGetValue(root, out ConcurrentDictionary<ISymbolKey, byte>? variables) &&
                variables.ContainsKey(key);
        }

        /// <summary>
        /// A built-in name counts as free unless the root scope holds an OraBuiltInShadowSymbol
        /// under that built-in's key; with no root it is reported as not free.
        /// </summary>
        public bool IsBuiltInNameFree(IDdlSymbol builtIn)
        {
            IScope? root = RootScope;
            if (root is not null)
            {
                return root.GetSymbol(OraBuiltInShadowSymbol.KeyOf(builtIn)) is not OraBuiltInShadowSymbol;
            }
            return false;
        }

        /// <summary>
        /// Validation and conflict merging are done by the shared resolver context.
        /// </summary>
        public void RecordPackageOwnerLookupInOutParameter(
            IProcedureSymbol procedureSymbol,
            string packageName,
            string parameterName)
        {
            resolverContext.RecordOwnerLookupInOutParameter(procedureSymbol, packageName, parameterName);
        }

        public bool TryGetPackageOwnerLookupInOutParameter(
            IProcedureSymbol procedureSymbol,
            out string? packageName,
            out string? parameterName)
        {
            return resolverContext.TryGetOwnerLookupInOutParameter(procedureSymbol, out packageName, out parameterName);
        }

        /// <summary>
        /// Gives this resolver its own fresh context, so owner-lookup records made here are not
        /// seen by other resolvers.
        /// </summary>
        public OraSymbolResolver(
            IScope scope,
            Repository repository,
            SqlSymbolKeyFactory keyFactory,
            ILogger logger)
            : this(scope, repository, keyFactory, logger, new OraSymbolResolverContext())
        {
        }

        public OraSymbolResolver(
            IScope scope,
            Repository repository,
            SqlSymbolKeyFactory keyFactory,
            ILogger logger,
            OraSymbolResolverContext resolverContext)
            : base(scope, repository, keyFactory, logger)
        {
            this.resolverContext = resolverContext;
        }

        /// <summary>
        /// Two stages: the call is first rewritten through the package synonym, then the rewritten
        /// call is resolved with this resolver's key factory and GetSymbol; failure of either stage
        /// yields null.
        /// </summary>
        public override IDdlSymbol? ResolvePackageSynonymFunctionCall(SqlFunctionExpr functionExpr)
        {
            if (!OraPackageSynonymResolution.TryRewriteFunctionCall(functionExpr, this, out SqlFunctionExpr rewritten))
            {
                return null;
            }

            if (OraPackageSynonymResolution.TryResolveFunctionCall(
                    rewritten,
                    KeyFactory,
                    key => GetSymbol(key),
                    out var resolved))
            {
                return resolved;
            }

            return null;
        }

        /// <summary>
        /// Only bare names qualify: blank names, dotted names and names with a database link marker
        /// return null before the index is touched.
        /// </summary>
        public override ISqlSynonymSymbol? ResolveUniqueCrossSchemaTarget(string unqualifiedName)
        {
            if (string.IsNullOrWhiteSpace(unqualifiedName))
            {
                return null;
            }

            // Strict cross-schema resolution is implicit-unqualified only.
            if (unqualifiedName.Contains('.') || unqualifiedName.Contains('@'))
            {
                return null;
            }

            CrossSchemaIndex? index = GetCrossSchemaIndex();
            if (index is null)
            {
                return null;
            }

            // Quotes are stripped and case folded, so "\"emp\" " and "EMP" share one memo entry.
            string refName = CanonName(unqualifiedName);
            if (index.Memo.TryGetValue(refName, out ISqlSynonymSymbol? memoized))
            {
                return memoized;
            }

            ISqlSynonymSymbol? resolved = ComputeUniqueCrossSchemaTarget(index, refName);
            // Null results are memoized too, so a name with no unique target is not recomputed.
            index.Memo[refName] = resolved;
            return resolved;
        }

        /// <summary>
        /// Lookup order matters: a %ROWTYPE field wins first, a parent that is not of a
        /// user-defined type goes straight to the base rules, and only then is the object type
        /// walked.
        /// </summary>
        protected override ISymbol? GetChildSymbol(
            ISymbol parentSymbol,
            ISymbolKey symbolKey,
            SymbolResolutionContext? context,
            ExceptionHandler? exceptionHandler,
            CancellationToken cancellationToken)
        {
            ISymbol? rowTypeFieldSymbol = GetRowTypeFieldSymbol(
                parentSymbol,
                symbolKey,
                context,
                exceptionHandler,
                cancellationToken);
            if (rowTypeFieldSymbol is not null)
            {
                return rowTypeFieldSymbol;
            }

            if (parentSymbol is not ISqlTypeSymbol { Type: SqlUserDefinedSymbolType parentType })
            {
                return base.GetChildSymbol(parentSymbol, symbolKey, context, exceptionHandler, cancellationToken);
            }

            // The parent's user-defined type is resolved by its type name, so members are looked
            // up in the type's declaration rather than in the parent symbol itself.
            ISymbol? current = GetSymbol(KeyFactory.CreateKey(parentType.Name));
            ISymbolKey? remainingKey = symbolKey;
            // Each pass looks up the leading part of the qualified key in the current custom type
            // and removes it from the key; when that member is itself of a user-defined type, the
            // walk moves on to that type. The loop stops once the key is unqualified or the
            // current symbol is not a custom type.
            while (remainingKey is IQualifiedSymbolKey qualifiedKey &&
                current is ISqlCustomTypeSymbol customType)
            {
                ISymbol? next = customType.GetSymbol(qualifiedKey.ParentKey, context, exceptionHandler, cancellationToken);
                remainingKey = qualifiedKey.PruneParent();
                if (next is ISqlTypeSymbol { Type: SqlUserDefinedSymbolType resultType })
                {
                    current = GetSymbol(KeyFactory.CreateKey(resultType.Name));
                }
            }

            if (current is IScope typeScope)
            {
                return typeScope.GetSymbol(remainingKey, context, exceptionHandler, cancellationToken);
            }

            // Reached when the walk does not end on a scope, for example when the type name does
            // not resolve.
            return base.GetChildSymbol(parentSymbol, symbolKey, context, exceptionHandler, cancellationToken);
        }

        /// <summary>
        /// Applies only to reference-type symbols using row-type access with a non-empty
        /// ReferenceElement; that element, such as a cursor, is resolved and the field is looked up
        /// inside its scope. Null lets the caller try the other rules.
        /// </summary>
        private ISymbol? GetRowTypeFieldSymbol(
            ISymbol parentSymbol,
            ISymbolKey symbolKey,
            SymbolResolutionContext? context,
            ExceptionHandler? exceptionHandler,
            CancellationToken cancellationToken)
        {
            if (parentSymbol is not IOraReferenceTypeSymbol { AccessKind: OraRowTypeAccessSymbol rowTypeAccess } ||
                string.IsNullOrEmpty(rowTypeAccess.ReferenceElement))
            {
                return null;
            }

            ISymbolKey referenceElementKey = KeyFactory.CreateKey(rowTypeAccess.ReferenceElement);
            if (GetSymbol(referenceElementKey, exceptionHandler, cancellationToken) is not IScope cursorScope)
            {
                return null;
            }

            return cursorScope.GetSymbol(symbolKey, context, exceptionHandler, cancellationToken);
        }

        /// <summary>
        /// Example: " \"hr\".emp " becomes "HR.EMP"; quotes anywhere are removed, not only
        /// surrounding ones.
        /// </summary>
        private static string CanonName(string name)
        {
            return name.Replace("\"", string.Empty).Trim().ToUpperInvariant();
        }

        /// <summary>
        /// Null or empty parts are skipped, so schema HR with object EMP and no database gives
        /// "HR.EMP".
        /// </summary>
        private static string CanonFqn(IDdlSymbol ddl)
        {
            string fqn = string.Join(
                '.',
                new[] { ddl.DatabaseName, ddl.SchemaName, ddl.ObjectName }.Where(part => !string.IsNullOrEmpty(part)));
            return CanonName(fqn);
        }

        /// <summary>
        /// Keeps only local synonyms of this name whose canonical target is a known real object,
        /// one synonym per target. It then unions those targets with the real objects bearing the
        /// same simple name. An answer exists only when exactly one object remains. Example:
        /// synonyms EMP in two schemas both pointing to HR.EMP, plus real HR.EMP, give the single
        /// target HR.EMP. A further real SALES.EMP makes two targets and yields null.
        /// </summary>
        private ISqlSynonymSymbol? ComputeUniqueCrossSchemaTarget(CrossSchemaIndex index, string refName)
        {
            EnsureCrossSchemaIndex(index);
            if (!index.SynonymsByName.TryGetValue(refName, out var synonymsInScope))
            {
                return null;
            }

            Dictionary<string, ISqlSynonymSymbol> surviving = new(StringComparer.Ordinal);
            foreach (ISqlSynonymSymbol synonym in synonymsInScope)
            {
                if (synonym is not SqlSynonymSymbol sqlSynonym)
                {
                    continue;
                }

                string? realObjectName = sqlSynonym.GetRealObjectName();
                // Synonyms without a target or pointing over a database link are dropped.
                if (string.IsNullOrEmpty(realObjectName) || realObjectName.Contains('@'))
                {
                    continue;
                }

                string canonRealObject = CanonName(realObjectName);
                if (index.AllRealObjectFqns.Contains(canonRealObject))
                {
                    // TryAdd keeps the first synonym met for each target, in container enumeration
                    // order.
                    surviving.TryAdd(canonRealObject, synonym);
                }
            }

            if (surviving.Count == 0)
            {
                return null;
            }

            HashSet<string> unionOfTargets = new(
                index.RealFqnsByName.TryGetValue(refName, out var realMatching)
                    ? realMatching
                    : Enumerable.Empty<string>(),
                StringComparer.Ordinal);
            unionOfTargets.UnionWith(surviving.Keys);

            // Both zero and several candidates count as ambiguous or absent.
            if (unionOfTargets.Count != 1)
            {
                return null;
            }

            string singleTarget = unionOfTargets.First();
            return surviving.TryGetValue(singleTarget, out var picked) ? picked : null;
        }

        /// <summary>
        /// Returns the per-root index object, created empty on first use; its contents are filled
        /// later by EnsureCrossSchemaIndex.
        /// </summary>
        private CrossSchemaIndex? GetCrossSchemaIndex()
        {
            IScope? root = RootScope;
            if (root is null)
            {
                return null;
            }

            return CrossSchemaIndexesByRoot.GetValue(
                root,
                static _ => new CrossSchemaIndex());
        }

        /// <summary>
        /// Double-checked build: the unlocked check skips the lock once built, and the second check
        /// under the lock stops a concurrent caller from building twice. Built is assigned only
        /// after the three collections are stored.
        /// </summary>
        private void EnsureCrossSchemaIndex(CrossSchemaIndex index)
        {
            if (index.Built)
            {
                return;
            }

            lock (index.BuildGate)
            {
                if (index.Built)
                {
                    return;
                }

                HashSet<string> allObjects = new(StringComparer.Ordinal);
                Dictionary<string, HashSet<string>> byName = new(StringComparer.Ordinal);
                Dictionary<string, List<ISqlSynonymSymbol>> synonymBuckets = new(StringComparer.Ordinal);

                foreach (IScope objectContainer in EnumerateObjectContainers())
                {
                    foreach (ISymbol symbol in objectContainer.NamedSymbols())
                    {
                        // Synonyms go only into name buckets and never count as real objects, so a
                        // synonym cannot be its own target.
                        if (symbol is ISqlSynonymSymbol synonym)
                        {
                            string key = CanonName(synonym.SynonymName);
                            if (!synonymBuckets.TryGetValue(key, out var bucket))
                            {
                                bucket = new List<ISqlSynonymSymbol>();
                                synonymBuckets[key] = bucket;
                            }

                            bucket.Add(synonym);
                            continue;
                        }

                        // Symbols that are neither synonyms nor DDL objects contribute nothing to
                        // the index.
                        if (symbol is not IDdlSymbol ddl)
                        {
                            continue;
                        }

                        string fqn = CanonFqn(ddl);
                        allObjects.Add(fqn);
                        string simple = CanonName(ddl.ObjectName);
                        if (!byName.TryGetValue(simple, out HashSet<string>? fqnSet))
                        {
                            fqnSet = new HashSet<string>(StringComparer.Ordinal);
                            byName[simple] = fqnSet;
                        }

                        fqnSet.Add(fqn);
                    }
                }

                index.AllRealObjectFqns = allObjects;
                index.RealFqnsByName = byName;
                index.SynonymsByName = synonymBuckets;
                index.Built = true;
            }
        }

        /// <summary>
        /// Yields the root, each schema directly under it, and each schema inside a database under
        /// it; deeper nesting is not visited. The sequence is lazy and rereads RootScope when
        /// enumerated.
        /// </summary>
        private IEnumerable<IScope> EnumerateObjectContainers()
        {
            IScope? root = RootScope;
            if (root is null)
            {
                yield break;
            }

            yield return root;

            foreach (ISymbol child in root.NamedSymbols())
            {
                if (child is DbSchemaSymbol schema)
                {
                    yield return schema;
                    continue;
                }

                if (child is DatabaseSymbol database)
                {
                    foreach (ISymbol nested in database.NamedSymbols())
                    {
                        if (nested is DbSchemaSymbol nestedSchema)
                        {
                            yield return nestedSchema;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Records, for each procedure, which package and parameter an owner lookup used, keyed by a
    /// database/schema/object identity string; disagreeing records collapse into a conflict entry.
    /// </summary>
    public class OraSymbolResolverContext
    {
        private readonly ConcurrentDictionary<string, OwnerLookupInOutEntry> ownerLookupInOutEntries = new(
            StringComparer.Ordinal);

        public void RecordOwnerLookupInOutParameter(
            IProcedureSymbol procedureSymbol,
            string packageName,
            string parameterName)
        {
            // Null procedures and empty names are ignored rather than stored.
            if (procedureSymbol is null || string.IsNullOrEmpty(packageName) || string.IsNullOrEmpty(parameterName))
            {
                return;
            }

            var candidate = new OwnerLookupInOutEntry(packageName, parameterName, HasConflict: false);
            // A matching record keeps the existing entry; any mismatch, including one against an
            // existing conflict, stores a conflict entry with empty names.
            ownerLookupInOutEntries.AddOrUpdate(
                GetProcedureIdentity(procedureSymbol),
                candidate,
                (_, existing) => SameCandidate(existing, candidate)
                    ? existing
                    : new OwnerLookupInOutEntry(string.Empty, string.Empty, HasConflict: true));
        }

        public bool TryGetOwnerLookupInOutParameter(
            IProcedureSymbol procedureSymbol,
            out string? packageName,
            out string? parameterName)
        {
            // On false both outputs are empty strings, not null.
            packageName = string.Empty;
            parameterName = string.Empty;
            if (procedureSymbol is null ||
                !ownerLookupInOutEntries.TryGetValue(GetProcedureIdentity(procedureSymbol), out var entry) ||
                entry.HasConflict)
            {
                return false;
            }

            packageName = entry.PackageName;
            parameterName = entry.ParameterName;
            return true;
        }

        private static string GetProcedureIdentity(IProcedureSymbol procedureSymbol)
        {
            // Parts are joined with the U+001F control character instead of a dot, so "A.B" + "C"
            // and "A" + "B.C" give different identities; null parts become empty.
            return string.Join('\u001F', new[] { procedureSymbol.DatabaseName, procedureSymbol.SchemaName, procedureSymbol.ObjectName }.Select(name => name ?? string.Empty));
        }

        /// <summary>
        /// Package names compare case-sensitively and parameter names case-insensitively: ("PKG",
        /// "p_out") matches ("PKG", "P_OUT"), while "pkg" against "PKG" is a conflict. A conflict
        /// entry never matches.
        /// </summary>
        private static bool SameCandidate(OwnerLookupInOutEntry left, OwnerLookupInOutEntry right)
        {
            return !left.HasConflict
                && string.Equals(left.PackageName, right.PackageName, StringComparison.Ordinal)
                && string.Equals(left.ParameterName, right.ParameterName, StringComparison.OrdinalIgnoreCase);
        }

        private sealed record OwnerLookupInOutEntry(string PackageName, string ParameterName, bool HasConflict);
    }
}
