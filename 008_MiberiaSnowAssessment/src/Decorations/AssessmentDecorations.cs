/*
 * Attaches typed per-node metadata to AST nodes through keyed decorations held by an IDecorable or
 * IDecorated host, such as a builder or a source, and reads it back. Each concept owns one long
 * key: a setter saves a value for a node under that key, and the matching getter reads it through
 * a private helper. That helper falls back to a default when the host is null or holds nothing for
 * the node. Migration status and SqlType values are stored as ints, alone or in case-insensitive
 * string-keyed dictionaries, and are cast back on read. Source-level data is saved on the
 * builder's Root, so readers must query that same root.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Models;

namespace Miberia.Snow.Assessment.Decorations;

public static class AssessmentDecorations
{
    /// <summary>
    /// Each key selects its own decoration slot, so a setter and its getter must use the same
    /// constant. Two concepts sharing a value would read each other's data; only the distinctness
    /// of these values matters in this class.
    /// </summary>
    private const long EwiKey = 638162982322453530L;
    private const long CodeUnitCategoryKey = 638016153133646442L;
    private const long TopologicalLevelKey = 637946127816383292L;
    private const long CodeUnitIdKey = 638757354318047590L;
    private const long GraphKey = 638809305366289510L;
    private const long DatabaseKey = 638811016494144140L;
    private const long SchemaKey = 638811017002964310L;
    private const long PackageKey = 638811017002964315L;
    private const long MigrationStatusKey = 638811017002964319L;
    private const long ItemNameKey = 638843195677821310L;
    private const long CreateTableLocation = 638830064041234760L;
    private const long CreateTableStoredAs = 638830064041234761L;

    /// <summary>
    /// Marks an internal SQL fragment for removal from visualization/output.
    /// </summary>
    private const long EphemeralSqlFragmentKey = 638871441826436520L;

    /// <summary>
    /// Marks a SQL fragment as embedded inside an ETL element (SSIS data flow).
    /// Used for reporting and filtering outcome relationships.
    /// </summary>
    private const long EtlEmbeddedSqlFragmentKey = 638874968090556760L;

    /// <summary>
    /// Saved on a node by SetImplicitScopeName but read by GetImplicitScope only from a source's
    /// root, so a name saved on any other node is not found there.
    /// </summary>
    private const long ImplicitScopeNameContextKey = 638959758962287740L;

    /// <summary>
    /// Maps standalone <c>'&lt;LiteralString&gt;'</c> tokens in SSIS <c>_OUTPUT_QUERY_</c>
    /// snippets to the assessment <c>variable:output:NNN</c> placeholders.
    /// </summary>
    private const long EtlVariablePlaceholderMappingKey = 638959758962287750L;

    /// <summary>
    /// Flag saved on a builder's root; an unmarked builder reads as false.
    /// </summary>
    private const long OuterJoinsToOnlyAnsiSyntaxKey = 638959758962287760L;
    /// <summary>
    /// Holds a case-insensitive column-name to int map of SqlType values for embedded LOB columns.
    /// </summary>
    private const long EmbeddedLobColumnTypesKey = 639510847263910001L;

    /// <summary>
    /// ETL <c>VariableReferences</c> / SSIS placeholder type map (column name → <see cref="SqlType"/> case-insensitive),
    /// attached to the reparse <see cref="AstSource"/> when SSIS hands off SQL.
    /// </summary>
    private const long EtlVariablePlaceholderTypesKey = 639995118220000001L;

    /// <summary>
    /// Type inferred for an <see cref="Miberia.AnsiSql.AST.SqlExpr"/> that referenced a
    /// ssis-to-ast placeholder column (<c>__ssis_var_0000</c>). Populated by the type-analysis
    /// pass and read by the column resolver so downstream callers see the carried type instead
    /// of <see cref="Miberia.AnsiSql.AST.SqlType.Unknown"/>.
    /// </summary>
    private const long EtlVariablePlaceholderExpressionTypeKey = 639995118220000002L;

    /// <summary>
    /// Marks an internal SQL fragment for output only (e.g., physical operators output_statement).
    /// This fragment should not be visualized or included in outcome relationship diagrams.
    /// </summary>
    private const long OutputOnlySqlFragmentKey = 639183052417300100L;

    public static void SetCodeUnitCategory(this ICompound node, IDecorable instance, string codeUnitCategory)
    {
        instance.GetDecoration<string>(CodeUnitCategoryKey).Save(node, codeUnitCategory);
    }

    /// <summary>
    /// Returns string.Empty, not null, when no category was saved, so an unset category cannot be
    /// told from an empty one.
    /// </summary>
    public static string GetCodeUnitCategory(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, CodeUnitCategoryKey, string.Empty);
    }

    /// <summary>
    /// Read, append, save: takes the node's current EWI list, or a new empty list when none is
    /// stored, adds one entry and saves the list back. Repeated calls therefore accumulate; two
    /// calls leave a two-entry list.
    /// </summary>
    public static void SetDecorationEwi(this ICompound node, IDecorable instance, Ewi ewi)
    {
        var decoration = instance.GetDecoration<List<Ewi>>(EwiKey);
        var ewis = GetDecorationEwis(node, instance);
        ewis.Add(ewi);
        decoration.Save(node, ewis);
    }

    /// <summary>
    /// The status is stored as its int value and cast back by GetMigrationStatus.
    /// </summary>
    public static void SetMigrationStatus(this ISqlCompound node, IDecorable instance,
        FunctionMigrationStatus status)
    {
        instance.GetDecoration<int>(MigrationStatusKey).Save(node, (int)status);
    }

    public static FunctionMigrationStatus GetMigrationStatus(this ISqlCompound node, IDecorable instance)
    {
        // A node with no saved status reads as FunctionMigrationStatus.Unknown, because that
        // value's int is the fallback.
        var status = GetDecoration(node, instance, MigrationStatusKey, (int)FunctionMigrationStatus.Unknown);
        return (FunctionMigrationStatus)status;
    }

    public static List<Ewi> GetDecorationEwis(this ICompound node, IDecorable instance)
    {
        // The empty-list default is built anew on each call. A node without EWIs gets a fresh list
        // that is not stored unless SetDecorationEwi saves it.
        return GetDecoration<List<Ewi>>(node, instance, EwiKey, []);
    }

    public static void SetDecorationTopologicalLevel(this ICompound node, IDecorable instance, int topologicalLevel)
    {
        instance.GetDecoration<int>(TopologicalLevelKey).Save(node, topologicalLevel);
    }

    public static int GetDecorationTopologicalLevel(this ICompound node, IDecorable instance)
    {
        // -1 is the fallback for a node with no saved level, so a saved level of -1 cannot be told
        // apart from an unset one.
        return GetDecoration(node, instance, TopologicalLevelKey, -1);
    }

    /// <summary>
    /// A null host, or a null or empty id, is ignored. An empty id is therefore never stored, and
    /// GetCodeUnitId gives null rather than empty for such nodes.
    /// </summary>
    public static void SetCodeUnitId(this ICompound node, IDecorable? instance, string id)
    {
        if (instance is null || string.IsNullOrEmpty(id))
        {
            return;
        }

        instance.GetDecoration<string>(CodeUnitIdKey).Save(node, id);
    }

    /// <summary>
    /// Follows the same skip rule as SetCodeUnitId, as do the schema and package setters below.
    /// </summary>
    public static void SetCodeUnitDatabase(this ICompound node, IDecorable? instance, string database)
    {
        if (instance is null || string.IsNullOrEmpty(database))
        {
            return;
        }

        instance.GetDecoration<string>(DatabaseKey).Save(node, database);
    }

    public static void SetCodeUnitSchema(this ICompound node, IDecorable? instance, string schema)
    {
        if (instance is null || string.IsNullOrEmpty(schema))
        {
            return;
        }

        instance.GetDecoration<string>(SchemaKey).Save(node, schema);
    }

    public static void SetCodeUnitPackage(this ICompound node, IDecorable? instance, string package)
    {
        if (instance is null || string.IsNullOrEmpty(package))
        {
            return;
        }

        instance.GetDecoration<string>(PackageKey).Save(node, package);
    }

    /// <summary>
    /// Unlike the code-unit setters above, this saves under GraphKey even when id is empty; only a
    /// null host is skipped. GetCodeUnitTopologicalLevelKey reads the value back.
    /// </summary>
    public static void SetTopologicalLevelKey(this ICompound node, IDecorable? instance, string id)
    {
        if (instance is null)
        {
            return;
        }

        instance.GetDecoration<string>(GraphKey).Save(node, id);
    }

    /// <summary>
    /// These getters return null both for a null host and for a node with nothing saved.
    /// </summary>
    public static string? GetCodeUnitId(this ICompound node, IDecorable? instance)
    {
        return instance is null ? null : GetDecoration<string?>(node, instance, CodeUnitIdKey, null);
    }

    public static string? GetCodeUnitDatabase(this ICompound node, IDecorable? instance)
    {
        return instance is null ? null : GetDecoration<string?>(node, instance, DatabaseKey, null);
    }

    public static string? GetCodeUnitSchema(this ICompound node, IDecorable? instance)
    {
        return instance is null ? null : GetDecoration<string?>(node, instance, SchemaKey, null);
    }

    public static string? GetCodeUnitPackage(this ICompound node, IDecorable? instance)
    {
        return instance is null ? null : GetDecoration<string?>(node, instance, PackageKey, null);
    }

    /// <summary>
    /// Returns string.Empty, not null, when the host is null or nothing was saved under GraphKey.
    /// </summary>
    public static string GetCodeUnitTopologicalLevelKey(this ICompound node, IDecorable? instance)
    {
        return instance is null ? string.Empty : GetDecoration(node, instance, GraphKey, string.Empty);
    }

    /// <summary>
    /// With no root there is nothing to decorate, so the source is returned as passed in.
    /// </summary>
    public static AstSource SetItemName(this AstSource source, string itemName)
    {
        if (source.Root is null)
        {
            return source;
        }

        // The name is saved through a builder, and the source built from it is returned, so
        // callers should keep the returned source as the one carrying the name.
        var builder = source.ToBuilder();
        builder.GetDecoration<string>(ItemNameKey).Save(builder.Root, itemName);
        return builder.ToSource();
    }

    public static void MarkAsEphemeral(this Compound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(EphemeralSqlFragmentKey).Save(node, true);
    }

    /// <summary>
    /// Uses the helper without a default, so an unmarked node reads as default bool, which is
    /// false.
    /// </summary>
    public static bool IsEphemeralSqlFragment(this Compound node, IDecorated source)
    {
        return GetDecoration<bool>(node, source, EphemeralSqlFragmentKey);
    }

    /// <summary>
    /// True only when an ETL element name was saved on the source's root. A null source reads as
    /// false, and a name saved on any other node is not seen.
    /// </summary>
    public static bool IsEtlSqlFragmentSource(this AstSource source)
    {
        return source is not null && GetDecoration<string>(source.Root, source, EtlEmbeddedSqlFragmentKey) is not null;
    }

    /// <summary>
    /// The saved value is the ETL element's full name, and IsEtlSqlFragmentSource looks for it only
    /// on a source's root.
    /// </summary>
    public static void MarkAsEtlEmbeddedSql(this Compound node, IDecorable instance, string fullNameOfEtlElement)
    {
        instance.GetDecoration<string>(EtlEmbeddedSqlFragmentKey).Save(node, fullNameOfEtlElement);
    }

    public static void MarkAsOutputOnlySql(this Compound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(OutputOnlySqlFragmentKey).Save(node, true);
    }

    /// <summary>
    /// Only builders and sources have a root to check, so any other IDecorable reads as false.
    /// </summary>
    public static bool IsOutputOnlySql(this IDecorable instance)
    {
        var node = instance switch
        {
            AstSourceBuilder builder => builder.Root,
            AstSource source => source.Root,
            _ => null
        };
        return node is not null && GetDecoration(node, instance, OutputOnlySqlFragmentKey, false);
    }

    public static string? GetImplicitScope(this AstSource source)
    {
        // Gives null for a null source or when no scope name was saved on its root.
        return source is null ? null : GetDecoration<string>(source.Root, source, ImplicitScopeNameContextKey);
    }

    public static void SetImplicitScopeName(this Compound node, IDecorable instance, string scopeName)
    {
        instance.GetDecoration<string>(ImplicitScopeNameContextKey).Save(node, scopeName);
    }

    public static void MarkAsOuterJoinsToOnlyAnsiSyntax(this AstSourceBuilder builder)
    {
        builder.GetDecoration<bool>(OuterJoinsToOnlyAnsiSyntaxKey).Save(builder.Root, true);
    }

    public static bool IsOuterJoinsToOnlyAnsiSyntax(this AstSourceBuilder source)
    {
        // A null builder reads as false, and so does a builder whose root was never marked.
        return source is not null && GetDecoration(source.Root, source, OuterJoinsToOnlyAnsiSyntaxKey, false);
    }

    /// <summary>
    /// Converts each SqlType to its int value and hands the result to the int overload, which
    /// copies it again into its own dictionary. An empty map returns before anything is built or
    /// saved.
    /// </summary>
    public static void SetEmbeddedLobColumnTypes(
        AstSourceBuilder builder,
        IReadOnlyDictionary<string, SqlType> types)
    {
        if (types.Count == 0)
        {
            return;
        }

        var payload = new Dictionary<string, int>(types.Count, StringComparer.OrdinalIgnoreCase);
        foreach (var kvp in types)
        {
            payload[kvp.Key] = (int)kvp.Value;
        }

        SetEmbeddedLobColumnTypes(builder, payload);
    }

    public static void SetEmbeddedLobColumnTypes(
        AstSourceBuilder builder,
        IReadOnlyDictionary<string, int> types)
    {
        // Empty input saves nothing, so whatever this builder already held under this key, if
        // anything, stays as it was.
        if (types.Count == 0)
        {
            return;
        }

        // Copies with indexer assignment into an OrdinalIgnoreCase dictionary, so a lookup of col
        // finds COL. Input keys that differ only by case, such as A and a, collapse to one entry,
        // with the last value winning instead of a throw.
        var payload = new Dictionary<string, int>(types.Count, StringComparer.OrdinalIgnoreCase);
        foreach (var kvp in types)
        {
            payload[kvp.Key] = kvp.Value;
        }

        SaveEmbeddedLobColumnTypes(builder, payload);
    }

    /// <summary>
    /// Reads embedded LOB column types from the SSIS ast-to-ast decoration.
    /// Keys are column names (always), plus <c>ALIAS.COL</c> / <c>COL</c> for FROM-list identifiers when a table alias can be derived from raw text.
    /// </summary>
    public static Dictionary<string, int>? GetEmbeddedLobColumnTypes(ICompound root, IDecorable instance)
    {
        // Gives null when no map was saved, which includes every case where the setters skipped an
        // empty input.
        return GetDecoration<Dictionary<string, int>?>(root, instance, EmbeddedLobColumnTypesKey, null);
    }

    /// <summary>
    /// Saves on the builder's root, so GetEmbeddedLobColumnTypes must be given that same root to
    /// find the map.
    /// </summary>
    private static void SaveEmbeddedLobColumnTypes(AstSourceBuilder builder, Dictionary<string, int> payload)
    {
        var decoration = builder.GetDecoration<Dictionary<string, int>>(EmbeddedLobColumnTypesKey);
        decoration.Save(builder.Root, payload);
    }

    public static void SetEtlVariablePlaceholderTypes(
        AstSourceBuilder builder,
        IReadOnlyDictionary<string, SqlType> types)
    {
        // Uses the same empty-input skip and case-insensitive int conversion as
        // SetEmbeddedLobColumnTypes, but saves under its own key.
        if (types.Count == 0)
        {
            return;
        }

        var payload = new Dictionary<string, int>(types.Count, StringComparer.OrdinalIgnoreCase);
        foreach (var kvp in types)
        {
            payload[kvp.Key] = (int)kvp.Value;
        }

        var decoration = builder.GetDecoration<Dictionary<string, int>>(EtlVariablePlaceholderTypesKey);
        decoration.Save(builder.Root, payload);
    }

    public static Dictionary<string, int>? GetEtlVariablePlaceholderTypes(ICompound root, IDecorable instance)
    {
        // Values are SqlType ints that callers must cast back; the result is null when nothing was
        // saved.
        return GetDecoration<Dictionary<string, int>?>(root, instance, EtlVariablePlaceholderTypesKey, null);
    }

    /// <summary>
    /// Attaches an inferred type to an <see cref="SqlExpr"/> that references an ETL variable placeholder
    /// (<c>__ssis_var_NNNN</c>). Downstream callers read this via
    /// <see cref="GetEtlVariablePlaceholderExpressionType"/> instead of running their own type inference.
    /// </summary>
    public static void SetEtlVariablePlaceholderExpressionType(
        this SqlExpr node,
        IDecorable instance,
        SqlType type)
    {
        // Stored as a nullable int, so the reader can tell a missing entry (null) from a recorded
        // type.
        var decoration = instance.GetDecoration<int?>(EtlVariablePlaceholderExpressionTypeKey);
        decoration.Save(node, (int?)type);
    }

    /// <summary>
    /// Returns the type attached to an ETL placeholder <see cref="SqlExpr"/>, or <c>null</c> when
    /// the expression has no placeholder type recorded.
    /// </summary>
    public static SqlType? GetEtlVariablePlaceholderExpressionType(
        this SqlExpr node,
        IDecorable instance)
    {
        var saved = GetDecoration<int?>(node, instance, EtlVariablePlaceholderExpressionTypeKey, null);
        // A saved value is cast back to SqlType, while no saved value gives null rather than
        // SqlType.Unknown.
        return saved is null ? null : (SqlType)saved.Value;
    }

    public static string? GetItemName(this AstSourceBuilder sourceBuilder)
    {
        // Reads the name that SetItemName saved on the root, or null when none was saved.
        return GetDecoration<string?>(sourceBuilder.Root, sourceBuilder, ItemNameKey, null);
    }

    /// <summary>
    /// When the host is null, the null-conditional chain yields null; TryGetValue also yields null
    /// when the decoration is absent. Null is not true, so defaultValue is returned either way, and
    /// a missing value for the node does the same.
    /// </summary>
    private static T GetDecoration<T>(ICompound node, IDecorable? instance, long decorationKey, T defaultValue)
    {
        var decoration = instance?.GetDecoration<T>(decorationKey);
        return decoration?.TryGetValue(node, out var value) == true
            ? value
            : defaultValue;
    }

    public static void SetCreateTableLocationPath(this SqlCreateTable node, string locationPath, IDecorable instance)
    {
        instance.GetDecoration<string>(CreateTableLocation).Save(node, locationPath);
    }

    /// <summary>
    /// Gives an empty string when no location was saved; SetCreateTableLocationPath only accepts
    /// SqlCreateTable nodes.
    /// </summary>
    public static string GetCreateTableLocationPath(this ICompound node, IDecorable instance)
    {
        return GetDecoration(node, instance, CreateTableLocation, string.Empty);
    }

    public static void SetCreateTableStoredAsValue(this SqlCreateTable node, string storeAsValue, IDecorable instance)
    {
        instance.GetDecoration<string>(CreateTableStoredAs).Save(node, storeAsValue);
    }

    public static string GetCreateTableStoredAsValue(this ICompound node, IDecorable instance)
    {
        // Gives an empty string when no STORED AS value was saved.
        return GetDecoration(node, instance, CreateTableStoredAs, string.Empty);
    }

    /// <summary>
    /// Records a mapping from SSIS placeholder tokens (<c>&lt;VariableName&gt;</c>) to the
    /// assessment <c>variable:output:NNN</c> tokens the batch owner assigned to the literal-
    /// string columns in the same SELECT. String keys preserve the angle-bracket wrapping;
    /// consumers retain them verbatim.
    /// </summary>
    public static void SetEtlVariablePlaceholderMapping(
        this IDecorable instance,
        Dictionary<string, string> placeholderMapping)
    {
        // A null host, a null map or an empty map saves nothing and returns without error.
        if (instance is null || placeholderMapping is null || placeholderMapping.Count == 0)
        {
            return;
        }
        // Only builders and sources expose a root, so any other host is rejected with
        // ArgumentException instead of being ignored.
        Compound root = instance switch
        {
            AstSourceBuilder builder => builder.Root,
            AstSource source => source.Root,
            _ => throw new ArgumentException(
                "SetEtlVariablePlaceholderMapping requires AstSourceBuilder or AstSource, got " + instance.GetType().Name,
                nameof(instance))
        };
        // The caller's dictionary is passed to Save as given; no copy is made here, and keys keep
        // their angle brackets.
        instance.GetDecoration<Dictionary<string, string>>(EtlVariablePlaceholderMappingKey)
            .Save(root, placeholderMapping);
    }

    /// <summary>
    /// Returns the SSIS-placeholder → assessment-token map for <paramref name="instance"/>, or null
    /// when none was recorded.
    /// </summary>
    public static Dictionary<string, string>? GetEtlVariablePlaceholderMapping(this IDecorable instance)
    {
        if (instance is null)
        {
            return null;
        }
        // Unlike the setter, a host that is neither a builder nor a source reads as null here
        // instead of throwing.
        Compound? root = instance switch
        {
            AstSourceBuilder builder => builder.Root,
            AstSource source => source.Root,
            _ => null
        };
        // A builder or source whose Root is null also reads as null.
        if (root is null)
        {
            return null;
        }
        return GetDecoration<Dictionary<string, string>?>(root, instance, EtlVariablePlaceholderMappingKey, null);
    }
    
    /// <summary>
    /// This helper has no null check on source and no default argument. A missing value gives
    /// default(T), which is false for bool and null for string.
    /// </summary>
    private static T GetDecoration<T>(Compound node, IDecorated source, long decorationKey)
    {
        var decoratedValue = source.GetDecoration<T>(decorationKey);
        return decoratedValue?.TryGetValue(node, out var value) == true ? value : default;
    }
}
