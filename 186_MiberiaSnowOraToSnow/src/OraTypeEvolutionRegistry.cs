/*
 * Records Oracle object and collection type declarations by name so later transformation steps can
 * look up a type's kind, attributes, CREATE TYPE statement, collection element type and member
 * flags. Seed and SeedCollection register a declaration, and SeedSubtype queues an UNDER subtype
 * until its base has attributes. ResolvePendingSubtypes runs after every Seed and SeedSubtype to
 * fill in queued subtypes. Most lookups compare names case-insensitively, while the
 * subtype-in-unit set compares them ordinally after stripping double quotes. Store snapshots the
 * records into a Repository, and Restore merges them back by key on top of whatever is already
 * held.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.Json;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Registry of the Oracle type declarations seen during transformation: the
    /// attributes of CREATE TYPE ... AS OBJECT types (including subtypes declared
    /// UNDER a base type), collection element types and member flags. The registry
    /// implements ILineageCheckpointState so its declaration records can be stored
    /// and restored between lineage runs.
    /// </summary>
    [Export]
    [Export(typeof(IPostTransformationCleanup))]
    [Export(typeof(ILineageCheckpointState))]
    public class OraTypeEvolutionRegistry : IPostTransformationCleanup, ILineageCheckpointState
    {
        /// <summary>Checkpoint item names.</summary>
        public const string DeclarationsItemName = "Lineage/OraTypeEvolution/Declarations";
        public const string AttributesItemName = "Lineage/OraTypeEvolution/Attributes";
        public const string CreateTypesItemName = "Lineage/OraTypeEvolution/CreateTypes";
        public const string CollectionElementTypesItemName = "Lineage/OraTypeEvolution/CollectionElementTypes";

        /// <summary>
        /// Registers or replaces a plain object type, passing member presence and MAP/ORDER
        /// presence as flags that are set or cleared to match.
        /// </summary>
        public void Seed(
            string typeName,
            SqlCreateType createType,
            List<SqlColumnDefinition> attributes,
            bool hasMembers,
            bool hasMapOrOrderMember)
        {
            // Clearing first drops any collection data or pending subtype entry left under the
            // same name, so the name does not keep both object and collection records.
            ClearDeclaration(typeName);
            declaredKinds[typeName] = OraDeclaredTypeKind.Object;
            // The list is copied, so later changes to the caller's list do not reach the registry.
            typeAttributes[typeName] = new List<SqlColumnDefinition>(attributes);
            createTypes[typeName] = createType;
            declaredNames[typeName] = typeName;
            SetTypeFlag(typesWithMembers, typeName, hasMembers);
            SetTypeFlag(typesWithMapOrOrderMembers, typeName, hasMapOrOrderMember);
            // A newly registered object may be the base that queued subtypes were waiting for.
            ResolvePendingSubtypes();
        }

        /// <summary>
        /// Replaces any object attributes, CREATE TYPE statement and member flags under this name
        /// with a collection record. Unlike Seed, it does not trigger subtype resolution.
        /// </summary>
        public void SeedCollection(string typeName, SqlDataType elementType)
        {
            ClearDeclaration(typeName);
            declaredKinds[typeName] = OraDeclaredTypeKind.Collection;
            collectionElementTypes[typeName] = elementType;
            declaredNames[typeName] = typeName;
        }

        /// <summary>
        /// The shorter overload runs first because its ClearDeclaration would otherwise remove the
        /// declaration record set on the next line.
        /// </summary>
        public void SeedCollection(string typeName, SqlDataType elementType, SqlCreateType createType, IDecorable item)
        {
            SeedCollection(typeName, elementType);
            collectionDeclarations[typeName] = new CollectionDeclaration(createType, item);
        }

        /// <summary>
        /// Finds only collections registered through the four-argument SeedCollection overload.
        /// Both outputs are null when it returns false.
        /// </summary>
        public bool TryGetCollectionDeclaration(
            string typeName,
            [NotNullWhen(true)] out SqlCreateType? createType,
            [NotNullWhen(true)] out IDecorable? item)
        {
            if (collectionDeclarations.TryGetValue(typeName, out CollectionDeclaration? declaration))
            {
                createType = declaration.CreateType;
                item = declaration.Item;
                return true;
            }

            createType = null;
            item = null;
            return false;
        }

        /// <summary>
        /// Overwrites only the element type. The kind and declaration record are left as they are,
        /// and the name need not have been seeded.
        /// </summary>
        public void UpdateCollectionElement(string typeName, SqlDataType elementType)
        {
            collectionElementTypes[typeName] = elementType;
        }

        /// <summary>
        /// Seeds the effective attributes of an OBJECT subtype under UNDER (base
        /// attributes first, then the subtype's own).
        /// A subtype visited before its base resolves once the base is registered.
        /// </summary>
        /// <returns>true when the attribute set is immediately derivable (base already
        /// registered); false when resolution is deferred until the base is declared.</returns>
        public bool SeedSubtype(
            string typeName,
            SqlCreateType createType,
            string baseTypeName,
            List<SqlColumnDefinition> ownAttributes,
            bool hasMembers,
            bool hasMapOrOrderMember)
        {
            // A repeated SeedSubtype for the same name replaces the earlier queued entry.
            pendingSubtypes[typeName] = new PendingSubtype(
                typeName,
                createType,
                baseTypeName,
                ownAttributes,
                hasMembers,
                hasMapOrOrderMember);
            ResolvePendingSubtypes();
            // The subtype is resolved only when it is no longer pending. Attributes left under its
            // name by an earlier Seed do not count.
            return !pendingSubtypes.ContainsKey(typeName);
        }

        /// <summary>
        /// Quotes are stripped and the set compares ordinally, so "EMP_T" and EMP_T match but Emp_T
        /// does not.
        /// </summary>
        public void MarkSubtypeDeclared(string baseTypeName)
        {
            typesWithSubtypeInUnit.Add(NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(baseTypeName));
        }

        public bool HasSubtypeInUnit(string typeName)
        {
            return typesWithSubtypeInUnit.Contains(NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(typeName));
        }

        public OraDeclaredTypeKind TryGetDeclaredKind(string typeName)
        {
            return declaredKinds.TryGetValue(typeName, out var kind) ? kind : OraDeclaredTypeKind.Unknown;
        }

        public string? TryGetDeclaredName(string typeName)
        {
            return declaredNames.TryGetValue(typeName, out var name) ? name : null;
        }

        public SqlDataType? TryGetCollectionElement(string typeName)
        {
            return collectionElementTypes.TryGetValue(typeName, out var element) ? element : null;
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, so edits by the caller change the registry.
        /// </summary>
        public List<SqlColumnDefinition>? TryGet(string typeName)
        {
            return typeAttributes.TryGetValue(typeName, out var attributes) ? attributes : null;
        }

        /// <summary>
        /// Stores the given list as is, without the copy that Seed makes.
        /// </summary>
        public void Update(string typeName, List<SqlColumnDefinition> attributes)
        {
            typeAttributes[typeName] = attributes;
        }

        public SqlCreateType? TryGetCreateType(string typeName)
        {
            return createTypes.TryGetValue(typeName, out var createType) ? createType : null;
        }

        public bool HasMembers(string typeName)
        {
            return typesWithMembers.Contains(typeName);
        }

        public bool HasMapOrOrderMember(string typeName)
        {
            return typesWithMapOrOrderMembers.Contains(typeName);
        }

        /// <summary>
        /// Adds only the flag. A later Seed of the same name resets it from its own argument,
        /// because ClearDeclaration removes it.
        /// </summary>
        public void MarkMapOrOrderEvolutionUnsupported(string typeName)
        {
            typesWithMapOrOrderMembers.Add(typeName);
        }

        /// <summary>
        /// Empties every map and set, including pending subtypes and collection declarations, which
        /// Store never writes.
        /// </summary>
        public void Clear()
        {
            typeAttributes.Clear();
            createTypes.Clear();
            typesWithMembers.Clear();
            typesWithMapOrOrderMembers.Clear();
            collectionElementTypes.Clear();
            collectionDeclarations.Clear();
            declaredNames.Clear();
            declaredKinds.Clear();
            typesWithSubtypeInUnit.Clear();
            pendingSubtypes.Clear();
        }

        /// <summary>
        /// Persists the declaration records for the lineage pre/post diff.
        /// Pending deferred subtypes are not stored.
        /// </summary>
        public void Store(Repository repository)
        {
            // Names, kinds and flag sets go into one JSON item. Collection declaration records are
            // not written, so after a Restore TryGetCollectionDeclaration returns false for those
            // types.
            var declarations = new StoredDeclarations(
                new Dictionary<string, string>(declaredNames),
                new Dictionary<string, OraDeclaredTypeKind>(declaredKinds),
                typesWithMembers.ToList(),
                typesWithMapOrOrderMembers.ToList(),
                typesWithSubtypeInUnit.ToList());
            repository.Store(DeclarationsItemName, JsonSerializer.Serialize(declarations));
            // The dictionaries are shallow copies, so the attribute lists, statements and data
            // types inside them are the same objects the registry holds.
            repository.Store(AttributesItemName, new Dictionary<string, List<SqlColumnDefinition>>(typeAttributes));
            repository.Store(CreateTypesItemName, new Dictionary<string, SqlCreateType>(createTypes));
            repository.Store(CollectionElementTypesItemName, new Dictionary<string, SqlDataType>(collectionElementTypes));
        }

        public void Restore(Repository repository)
        {
            // Each item is retrieved independently, and a missing item leaves that part of the
            // registry untouched. Restored entries overwrite entries with the same key, and other
            // entries stay.
            if (LineageCheckpoint.TryRetrieve<string>(repository, DeclarationsItemName, out var declarationsData))
            {
                var declarations = JsonSerializer.Deserialize<StoredDeclarations>(declarationsData);
                // Deserialize yields null when the stored JSON is the literal null.
                if (declarations is not null)
                {
                    foreach (var (name, declaredName) in declarations.Names)
                        declaredNames[name] = declaredName;
                    foreach (var (name, kind) in declarations.Kinds)
                        declaredKinds[name] = kind;
                    typesWithMembers.UnionWith(declarations.TypesWithMembers);
                    typesWithMapOrOrderMembers.UnionWith(declarations.TypesWithMapOrOrderMembers);
                    typesWithSubtypeInUnit.UnionWith(declarations.TypesWithSubtypeInUnit);
                }
            }
            if (LineageCheckpoint.TryRetrieve<Dictionary<string, List<SqlColumnDefinition>>>(repository, AttributesItemName, out var attributes))
            {
                foreach (var (name, columns) in attributes)
                    typeAttributes[name] = columns;
            }
            if (LineageCheckpoint.TryRetrieve<Dictionary<string, SqlCreateType>>(repository, CreateTypesItemName, out var createTypesItem))
            {
                foreach (var (name, createType) in createTypesItem)
                    createTypes[name] = createType;
            }
            if (LineageCheckpoint.TryRetrieve<Dictionary<string, SqlDataType>>(repository, CollectionElementTypesItemName, out var collectionElementItem))
            {
                foreach (var (name, element) in collectionElementItem)
                    collectionElementTypes[name] = element;
            }
        }

        /// <summary>
        /// These keys compare case-insensitively, so a type seeded as Emp_T is found as EMP_T.
        /// </summary>
        private readonly Dictionary<string, List<SqlColumnDefinition>> typeAttributes =
            new(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, SqlCreateType> createTypes =
            new(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> typesWithMembers =
            new(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> typesWithMapOrOrderMembers =
            new(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, SqlDataType> collectionElementTypes =
            new(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, CollectionDeclaration> collectionDeclarations =
            new(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> declaredNames =
            new(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, OraDeclaredTypeKind> declaredKinds =
            new(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Ordinal, unlike the other collections here, because its callers strip quotes and keep
        /// case.
        /// </summary>
        private readonly HashSet<string> typesWithSubtypeInUnit =
            new(StringComparer.Ordinal);
        /// <summary>
        /// Subtypes whose base had no attributes when they were seeded, keyed by subtype name.
        /// </summary>
        private readonly Dictionary<string, PendingSubtype> pendingSubtypes =
            new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Shape of the JSON written under DeclarationsItemName.
        /// </summary>
        private sealed record StoredDeclarations(
            Dictionary<string, string> Names,
            Dictionary<string, OraDeclaredTypeKind> Kinds,
            List<string> TypesWithMembers,
            List<string> TypesWithMapOrOrderMembers,
            List<string> TypesWithSubtypeInUnit);

        private sealed record CollectionDeclaration(SqlCreateType CreateType, IDecorable Item);

        /// <summary>
        /// Holds everything SeedSubtype received, so resolution can later register the subtype the
        /// way Seed would.
        /// </summary>
        private sealed record PendingSubtype(
            string TypeName,
            SqlCreateType CreateType,
            string BaseTypeName,
            List<SqlColumnDefinition> OwnAttributes,
            bool HasMembers,
            bool HasMapOrOrderMember);

        /// <summary>
        /// Leaves declaredNames and declaredKinds in place. Every caller overwrites both for the
        /// same name right after.
        /// </summary>
        private void ClearDeclaration(string typeName)
        {
            typeAttributes.Remove(typeName);
            createTypes.Remove(typeName);
            collectionElementTypes.Remove(typeName);
            collectionDeclarations.Remove(typeName);
            typesWithMembers.Remove(typeName);
            typesWithMapOrOrderMembers.Remove(typeName);
            pendingSubtypes.Remove(typeName);
        }

        /// <summary>
        /// Adds the name when present is true and removes it otherwise, so a re-seed can clear an
        /// earlier flag.
        /// </summary>
        private static void SetTypeFlag(HashSet<string> types, string typeName, bool present)
        {
            if (present)
                types.Add(typeName);
            else
                types.Remove(typeName);
        }

        /// <summary>
        /// Repeats passes until one resolves nothing. For example, C UNDER B and B UNDER A are
        /// queued, then A is seeded with (x). A pass resolves B as (x, b), and C as (x, b, c)
        /// either in that pass or the next, depending on enumeration order.
        /// </summary>
        private void ResolvePendingSubtypes()
        {
            var changed = true;
            while (changed)
            {
                changed = false;
                // Enumerates a copy because entries are removed inside the loop, and removing from
                // a dictionary while enumerating it throws.
                foreach (var pending in pendingSubtypes.Values.ToList())
                {
                    // The base must have attributes. A base that is itself still queued, or is
                    // only a collection, leaves the subtype waiting.
                    if (!typeAttributes.TryGetValue(pending.BaseTypeName, out var baseAttributes))
                        continue;
                    // Base attributes come first, then the subtype's own: base (a, b) with own (c)
                    // gives (a, b, c).
                    var attributes = new List<SqlColumnDefinition>(baseAttributes);
                    attributes.AddRange(pending.OwnAttributes);
                    // This also removes the queued entry, so the Remove below finds nothing left.
                    ClearDeclaration(pending.TypeName);
                    declaredKinds[pending.TypeName] = OraDeclaredTypeKind.Object;
                    typeAttributes[pending.TypeName] = attributes;
                    createTypes[pending.TypeName] = pending.CreateType;
                    declaredNames[pending.TypeName] = pending.TypeName;
                    // A subtype counts as having members, or a MAP/ORDER member, when it or its
                    // resolved base does.
                    SetTypeFlag(
                        typesWithMembers,
                        pending.TypeName,
                        pending.HasMembers || HasMembers(pending.BaseTypeName));
                    SetTypeFlag(
                        typesWithMapOrOrderMembers,
                        pending.TypeName,
                        pending.HasMapOrOrderMember || HasMapOrOrderMember(pending.BaseTypeName));
                    pendingSubtypes.Remove(pending.TypeName);
                    // Forces another pass, since this subtype may be the base another queued entry
                    // is waiting for.
                    changed = true;
                }
            }
        }
    }
}
