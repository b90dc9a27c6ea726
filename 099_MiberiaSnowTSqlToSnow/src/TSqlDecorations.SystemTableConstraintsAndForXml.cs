#nullable enable

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.Snow.Common.Utils;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.TSqlToSnow.SystemTables;
using Miberia.Snow.TSqlToSnow.XML;

namespace Miberia.Snow.TSqlToSnow;

public static partial class TSqlDecorations
{
    internal static Utilities.TSqlRoutineRowSourceFacts? GetRoutineRowSourceFacts(
        this ICompound node, IDecorable instance)
    {
        // Returns null when no facts were recorded on the node for this instance.
        return node.GetDecoration<Utilities.TSqlRoutineRowSourceFacts?>(instance, RoutineRowSourceFactsKey, null);
    }

    internal static Procedure.SnowScript.Utils.TSqlForwardGotoSkipClaim? GetFunctionGotoClaim(
        this TSqlRoutineBody node, IDecorable instance)
    {
        // Hand back a copy so the caller can change it without touching the stored claim.
        return node.GetDecoration<Procedure.SnowScript.Utils.TSqlForwardGotoSkipClaim?>(instance, FunctionGotoClaimKey, null)?.CopyLabels();
    }

    internal static Utilities.TSqlDynamicSqlResultSetShapeOutcome GetDynamicSqlResultSetShapeOutcome(
        this TSqlsBatch node, IDecorable instance)
    {
        // Stored as the underlying enum value; an absent decoration reads as 0.
        return (Utilities.TSqlDynamicSqlResultSetShapeOutcome)node.GetDecoration(instance, DynamicSqlResultSetShapeOutcomeKey, 0);
    }

    internal static SqlSymbolType? IsMarkedAsDataTypeEmptyString(
        this SqlLiteralExpr node, IDecorable instance)
    {
        // Returns null when the literal carries no mark. Otherwise it returns the data type the
        // empty literal was recorded against.
        return node.GetDecoration<SqlSymbolType?>(instance, EmptyLiteralAsNumber, null);
    }

    internal static void SetIsDataTypeEmptyString(
        this SqlExpr node,
        IDecorable instance,
        SqlSymbolType dataType)
    {
        // This setter accepts any SqlExpr, but the matching getter is defined only on
        // SqlLiteralExpr. A mark placed on a non-literal expression is therefore not readable
        // through that getter.
        instance.GetDecoration<SqlSymbolType>(EmptyLiteralAsNumber)
            .Save(node, dataType);
    }

    internal static int GetHexLiteralIntegerWidth(
        this SqlLiteralExpr node, IDecorable instance)
    {
        // An absent width reads as 0. A stored width of 0 cannot be told apart from no width at
        // all.
        return node.GetDecoration(instance, HexLiteralIntegerWidthKey, 0);
    }

    internal static void SetHexLiteralIntegerWidth(
        this SqlLiteralExpr node, IDecorable instance, int width)
    {
        node.SetDecoration(instance, HexLiteralIntegerWidthKey, width);
    }

    /// <summary>
    /// Whether the node references sys.sysforeignkeys.
    /// </summary>
    internal static bool IsSysTableForeignKeys(this ICompound node, IDecorable instance)
    {
        return node.GetDecoration(instance, SysTableForeignKeys, false);
    }

    /// <summary>
    /// Whether an appended <c>type = 'F'</c> belongs in this WHERE clause: its
    /// condition references <c>sys.sysforeignkeys</c>, or the clause was marked
    /// as the sole restriction on a foreign-keys source.
    /// </summary>
    internal static bool GetsForeignKeyTypeRestrictionInWhere(
        this SqlWhereClause node, IDecorable instance)
    {
        // A reference recorded on the condition expression wins first. The clause-level
        // sole-source marker is consulted only when the condition carries no sysforeignkeys mark.
        if (node.Condition.GetExpr().IsSysTableForeignKeys(instance))
        {
            return true;
        }
        // The clause-level marker is written by SetSoleForeignKeysSourceWhere and only ever holds
        // true.
        return node.GetDecoration(instance, SoleForeignKeysSourceWhereKey, false);
    }

    /// <summary>
    /// Marks the WHERE clause as the sole restriction on a
    /// <c>sys.sysforeignkeys</c> source.
    /// </summary>
    internal static void SetSoleForeignKeysSourceWhere(
        this SqlWhereClause node, IDecorable instance)
    {
        node.SetDecoration(instance, SoleForeignKeysSourceWhereKey, true);
    }

    /// <summary>
    /// Whether an appended restriction governs the WHERE condition: the
    /// condition is an AND or not a boolean operation at all.
    /// </summary>
    internal static bool AppendedForeignKeyTypeRestrictionGovernsCondition(
        this SqlWhereClause node)
    {
        var condition = node.Condition.GetExpr();
        // A WHERE clause without a condition expression cannot take an appended restriction, so it
        // answers false rather than treating the empty condition as non-boolean.
        if (condition is null)
        {
            return false;
        }
        // Only an AND or a non-boolean condition lets an appended AND conjunct restrict every row.
        // An OR or another boolean operation returns false, because adding a conjunct beside it
        // would not narrow all of its branches.
        return condition is SqlAnd or not SqlBooleanOperation;
    }

    /// <summary>
    /// Whether the select body references sys.sysforeignkeys, so the type
    /// restriction becomes its WHERE.
    /// </summary>
    internal static bool GetsForeignKeyTypeRestrictionAsNewWhere(
        this SqlSelectBody node, IDecorable instance)
    {
        // A select body with no WHERE takes the type restriction as a new WHERE only when the body
        // itself carries the sysforeignkeys mark.
        return node.IsSysTableForeignKeys(instance);
    }

    /// <summary>
    /// Whether the select body restricts to foreign-key constraint rows,
    /// either appended to an existing WHERE conjunction or as its own WHERE.
    /// </summary>
    internal static bool RestrictsToForeignKeyConstraintRows(
        this SqlSelectBody node, IDecorable instance)
    {
        var whereClause = node.WhereClause;
        if (whereClause is not null)
        {
            // When a WHERE clause exists, both the marker test and the governing test must hold.
            // Any marker on the body itself is ignored here. Adding a new WHERE is considered only
            // when the body has none.
            return whereClause.GetsForeignKeyTypeRestrictionInWhere(instance)
                && whereClause.AppendedForeignKeyTypeRestrictionGovernsCondition();
        }
        return node.GetsForeignKeyTypeRestrictionAsNewWhere(instance);
    }

    internal static void SetSysTableForeignKeys(
        this ICompound node, IDecorable instance)
    {
        // Only true is ever saved. There is no way to clear the mark through this class.
        instance.GetDecoration<bool>(SysTableForeignKeys)
            .Save(node, true);
    }

    /// <summary>
    /// Whether the qualified name is marked as the sys.sysforeignkeys.object_id
    /// identity.
    /// </summary>
    public static bool IsForeignKeyObjectIdIdentity(
        this TSqlQualifiedNameExpr node, IDecorable instance)
    {
        return node.GetDecoration(instance, ForeignKeyObjectIdIdentityKey, false);
    }

    /// <summary>
    /// Marks the qualified name as sys.sysforeignkeys.object_id identity.
    /// </summary>
    public static void SetForeignKeyObjectIdIdentity(
        this TSqlQualifiedNameExpr node, IDecorable instance)
    {
        // Only true is stored, so absent and not-identity read the same.
        node.SetDecoration(instance, ForeignKeyObjectIdIdentityKey, true);
    }

    /// <summary>
    /// The aliases the FK identity join is restricted to, or empty.
    /// </summary>
    public static IReadOnlyList<string> GetForeignKeyIdentityJoinRestriction(
        this SqlOnCondition node, IDecorable instance)
    {
        // When nothing is recorded, a new empty list is returned on each call, so callers always
        // get a non-null list.
        return node.GetDecoration<List<string>?>(instance, ForeignKeyIdentityJoinRestrictionKey, null)
            ?? new List<string>();
    }

    /// <summary>
    /// Marks the ON condition as the FK identity join, restricted to the given
    /// aliases.
    /// </summary>
    public static void SetForeignKeyIdentityJoinRestriction(
        this SqlOnCondition node, List<string> aliases, IDecorable instance)
    {
        // Stored as the given list. The getter hands that same stored value back.
        node.SetDecoration(instance, ForeignKeyIdentityJoinRestrictionKey, aliases);
    }

    /// <summary>
    /// Whether the select body is marked as the sys.sysforeignkeys identity
    /// join scope.
    /// </summary>
    public static bool IsForeignKeyIdentityJoinScope(
        this SqlSelectBody node, IDecorable instance)
    {
        return node.GetDecoration(instance, ForeignKeyIdentityJoinScopeKey, false);
    }

    /// <summary>
    /// Marks the select body as the sys.sysforeignkeys join scope.
    /// </summary>
    public static void SetForeignKeyIdentityJoinScope(
        this SqlSelectBody node, IDecorable instance)
    {
        // Only true is stored, so an unmarked body reads as not the join scope.
        node.SetDecoration(instance, ForeignKeyIdentityJoinScopeKey, true);
    }
    
    /// <summary>
    /// Whether the node references sys.default_constraints.
    /// </summary>
    internal static bool IsSysTableDefaultConstraints(
        this ICompound node, IDecorable instance)
    {
        return node.GetDecoration(instance, SysTableDefaultConstraints, false);
    }

    /// <summary>
    /// Marks the node as referencing sys.default_constraints.
    /// </summary>
    internal static void SetSysTableDefaultConstraints(
        this ICompound node, IDecorable instance)
    {
        node.SetDecoration(instance, SysTableDefaultConstraints, true);
    }

    /// <summary>
    /// Whether the node is marked as a sys.default_constraints key join.
    /// </summary>
    internal static bool IsDefaultConstraintKeyJoin(
        this ICompound node, IDecorable instance)
    {
        return node.GetDecoration(instance, DefaultConstraintKeyJoinKey, false);
    }

    /// <summary>
    /// Marks the select body as the sys.default_constraints key join scope.
    /// </summary>
    internal static void SetDefaultConstraintKeyJoin(
        this ICompound node, IDecorable instance)
    {
        // Only true is stored, so an unmarked node reads as not a key join.
        node.SetDecoration(instance, DefaultConstraintKeyJoinKey, true);
    }

    /// <summary>
    /// The kind of key recorded for the sys.default_constraints key join.
    /// </summary>
    internal static DefaultConstraintKeyKind GetDefaultConstraintKeyKind(
        this ICompound node, IDecorable instance)
    {
        // Stored as the enum value; 0 is also the absent default.
        return (DefaultConstraintKeyKind)node.GetDecoration(
            instance, DefaultConstraintKeyKindKey, 0);
    }

    /// <summary>
    /// Records the kind of key of the default-constraint key join.
    /// </summary>
    internal static void SetDefaultConstraintKeyKind(
        this ICompound node, IDecorable instance,
        DefaultConstraintKeyKind kind)
    {
        // Stored as the int value so the getter's cast back from an int default of 0 matches.
        node.SetDecoration(instance, DefaultConstraintKeyKindKey, (int)kind);
    }

    /// <summary>
    /// Whether the <c>type = 'D'</c> conjunct is marked as synthesized
    /// prejoin narrowing.
    /// </summary>
    internal static bool IsDefaultConstraintPrejoinFilter(
        this ICompound node, IDecorable instance)
    {
        return node.GetDecoration(instance, DefaultConstraintPrejoinFilterKey, false);
    }

    /// <summary>
    /// Marks the <c>type = 'D'</c> conjunct as synthesized prejoin narrowing.
    /// </summary>
    internal static void SetDefaultConstraintPrejoinFilter(
        this ICompound node, IDecorable instance)
    {
        node.SetDecoration(instance, DefaultConstraintPrejoinFilterKey, true);
    }

    /// <summary>
    /// Whether the <c>type IN (...)</c> conjunct on a default-constraint
    /// base-tables body is marked as synthesized prejoin narrowing.
    /// </summary>
    internal static bool IsDefaultConstraintBaseTablesPrejoinFilter(
        this ICompound node, IDecorable instance)
    {
        return node.GetDecoration(instance, DefaultConstraintBaseTablesPrejoinFilterKey, false);
    }

    /// <summary>
    /// Marks the <c>type IN (...)</c> conjunct as synthesized prejoin narrowing.
    /// </summary>
    internal static void SetDefaultConstraintBaseTablesPrejoinFilter(
        this ICompound node, IDecorable instance)
    {
        node.SetDecoration(instance, DefaultConstraintBaseTablesPrejoinFilterKey, true);
    }

    /// <summary>
    /// Whether the node is marked as reading key constraints.
    /// </summary>
    internal static bool IsSysTableKeyConstraints(
        this ICompound node, IDecorable instance)
    {
        return node.GetDecoration(instance, SysTableKeyConstraints, false);
    }

    /// <summary>
    /// Marks the node as reading key constraints.
    /// </summary>
    internal static void SetSysTableKeyConstraints(
        this ICompound node, IDecorable instance)
    {
        node.SetDecoration(instance, SysTableKeyConstraints, true);
    }

    /// <summary>
    /// Whether the expression is marked as a key-constraint name projection
    /// comparison.
    /// </summary>
    internal static bool IsKeyConstraintNameProjectionComparison(
        this ICompound node, IDecorable instance)
    {
        return node.GetDecoration(instance, KeyConstraintNameProjectionComparison, false);
    }

    /// <summary>
    /// Marks the expression as a key constraint .name projection comparison.
    /// </summary>
    internal static void SetKeyConstraintNameProjectionComparison(
        this ICompound node, IDecorable instance)
    {
        node.SetDecoration(instance, KeyConstraintNameProjectionComparison, true);
    }

    /// <summary>
    /// Whether the expression is marked as the key-constraint name projection.
    /// </summary>
    internal static bool IsKeyConstraintNameProjection(
        this ICompound node, IDecorable instance)
    {
        return node.GetDecoration(instance, KeyConstraintNameProjection, false);
    }

    /// <summary>
    /// Marks the expression as the key-constraint NAME projection.
    /// </summary>
    internal static void SetKeyConstraintNameProjection(
        this ICompound node, IDecorable instance)
    {
        node.SetDecoration(instance, KeyConstraintNameProjection, true);
    }

    /// <summary>
    /// Whether the body's constraint-name LIKE pattern would fold over
    /// renamed key-constraint keys, or null when nothing was recorded.
    /// </summary>
    internal static bool? GetKeyConstraintsUnfoldableNameLike(
        this SqlSelectBody node, IDecorable instance)
    {
        // A stored false and an absent record differ here: false means the pattern was judged and
        // does not fold, while null means no judgment was made.
        return node.GetDecoration<bool?>(instance, KeyConstraintsUnfoldableNameLike, null);
    }

    /// <summary>
    /// Marks whether the body's constraint-name LIKE pattern would fold over
    /// renamed key-constraint keys.
    /// </summary>
    internal static void SetKeyConstraintsUnfoldableNameLike(
        this SqlSelectBody node, IDecorable instance, bool value)
    {
        // The decoration is written as bool? so that reading it as bool? matches the stored type.
        node.SetDecoration<bool?>(instance, KeyConstraintsUnfoldableNameLike, value);
    }

    /// <summary>
    /// Whether the select body restricts to key constraint rows, judged on
    /// its WHERE clause when it has one.
    /// </summary>
    internal static bool RestrictsToKeyConstraintRows(
        this SqlSelectBody node, IDecorable instance)
    {
        var whereClause = node.WhereClause;
        if (whereClause is not null)
        {
            // When a WHERE clause exists, only its marker decides. A marker on the select body is
            // not consulted, so a body marked but with an unmarked WHERE reads as false.
            return whereClause.IsSysTableKeyConstraints(instance);
        }
        return node.IsSysTableKeyConstraints(instance);
    }

    /// <summary>
    /// Whether the node references sys.sysconstraints.
    /// </summary>
    internal static bool IsSysTableSysconstraints(
        this ICompound node, IDecorable instance)
    {
        return node.GetDecoration(instance, SysTableSysconstraints, false);
    }

    /// <summary>
    /// Marks the node as referencing sys.sysconstraints.
    /// </summary>
    internal static void SetSysTableSysconstraints(
        this ICompound node, IDecorable instance)
    {
        // Only true is ever saved. There is no way to clear the mark through this class.
        instance.GetDecoration<bool>(SysTableSysconstraints)
            .Save(node, true);
    }

    /// <summary>
    /// Whether the IF statement guards only index DDL that the conversion
    /// removes.
    /// </summary>
    internal static bool GuardsOnlyRemovedIndexDdl(
        this SqlBaseIf node, IDecorable instance)
    {
        // An unmarked IF reads as false, so its guarded statements are treated as not removable.
        return node.GetDecoration(instance, GuardsOnlyRemovedIndexDdlKey, false);
    }

    /// <summary>
    /// Marks the IF statement as guarding only removed index DDL.
    /// </summary>
    internal static void SetGuardsOnlyRemovedIndexDdl(
        this SqlBaseIf node, IDecorable instance)
    {
        node.SetDecoration(instance, GuardsOnlyRemovedIndexDdlKey, true);
    }

    /// <summary>
    /// The constraint name recorded on a sysconstraints.object_id equality,
    /// or an empty string.
    /// </summary>
    internal static string GetSysconstraintsObjectIdConstraintName(
        this SqlEql node, IDecorable instance)
    {
        // The setter accepts a null name, so a stored null is mapped to an empty string as well as
        // an absent one.
        return node.GetDecoration(instance, SysconstraintsObjectIdTableMatchKey, string.Empty) ?? string.Empty;
    }

    /// <summary>
    /// Marks the sysconstraints.object_id equality with the constraint name it
    /// refers to.
    /// </summary>
    internal static void SetSysconstraintsObjectIdConstraintName(
        this SqlEql node, string? constraintName, IDecorable instance)
    {
        // Passing null stores null, which reads back as an empty string.
        node.SetDecoration(instance, SysconstraintsObjectIdTableMatchKey, constraintName);
    }

    /// <summary>
    /// Whether the node references sys.sysforeignkeys.
    /// </summary>
    internal static bool IsSysTableSysforeignkeys(
        this ICompound node, IDecorable instance)
    {
        return node.GetDecoration(instance, SysTableSysforeignkeys, false);
    }

    /// <summary>
    /// Marks the node as referencing sys.sysforeignkeys.
    /// </summary>
    internal static void SetSysTableSysforeignkeys(
        this ICompound node, IDecorable instance)
    {
        node.SetDecoration(instance, SysTableSysforeignkeys, true);
    }

    /// <summary>
    /// The child table name recorded on a sysforeignkeys.object_id equality,
    /// or an empty string.
    /// </summary>
    internal static string GetSysforeignkeysChildTableName(
        this ICompound node, IDecorable instance)
    {
        // A stored null and an absent record both read back as an empty string.
        return node.GetDecoration(instance, SysforeignkeysChildTableName, string.Empty) ?? string.Empty;
    }

    /// <summary>
    /// Marks the sysforeignkeys.object_id equality with the child table it
    /// refers to.
    /// </summary>
    internal static void SetSysforeignkeysChildTableName(
        this ICompound node, string? tableName, IDecorable instance)
    {
        // Passing null stores null, which reads back as an empty string.
        node.SetDecoration(instance, SysforeignkeysChildTableName, tableName);
    }
    
    /// <summary>
    /// The origin object key a select body was rerouted from, or an empty
    /// string when the body is not rerouted.
    /// </summary>
    public static string GetSystemCatalogRerouteOrigin(
        this SqlSelectBody node, IDecorable instance)
    {
        // An empty string means the body was not rerouted, so an origin key set to an empty string
        // reads the same as no reroute.
        return node.GetDecoration(instance, SystemCatalogRerouteOriginKey, string.Empty) ?? string.Empty;
    }

    /// <summary>
    /// Marks the select body as rerouted from the given origin object key.
    /// </summary>
    public static void SetSystemCatalogRerouteOrigin(
        this SqlSelectBody node, string originObjectKey, IDecorable instance)
    {
        node.SetDecoration(instance, SystemCatalogRerouteOriginKey, originObjectKey);
    }

    /// <summary>
    /// Whether the category-zero scan includes published objects.
    /// </summary>
    public static bool GetCategoryZeroIncludesPublished(
        this SqlSelectBody node, IDecorable instance)
    {
        // An unmarked body reads as false, which keeps published objects out of the category-zero
        // scan.
        return node.GetDecoration(instance, CategoryZeroIncludesPublishedKey, false);
    }

    /// <summary>
    /// Admits published objects on the category-zero scan.
    /// </summary>
    public static void SetCategoryZeroIncludesPublished(
        this SqlSelectBody node, IDecorable instance)
    {
        node.SetDecoration(instance, CategoryZeroIncludesPublishedKey, true);
    }

    /// <summary>
    /// The qualifier of the retained object-kind filter of a rerouted
    /// system catalog scan, or an empty string.
    /// </summary>
    public static string GetSystemCatalogRetainedKindQualifier(
        this SqlWhereClause node, IDecorable instance)
    {
        // A null alias passed to the setter reads back as an empty string, the same as no retained
        // filter.
        return node.GetDecoration(instance, SystemCatalogRetainedKindQualifierKey, string.Empty) ?? string.Empty;
    }

    /// <summary>
    /// Marks the clause's kind filter as retained for the given alias.
    /// </summary>
    public static void SetSystemCatalogRetainedKindQualifier(
        this SqlWhereClause node, string? alias, IDecorable instance)
    {
        // A null alias may be stored. The getter maps it to an empty string.
        node.SetDecoration(instance, SystemCatalogRetainedKindQualifierKey, alias);
    }

    /// <summary>
    /// Reads whether the WHERE clause converts schema-id comparisons, if
    /// that was recorded.
    /// </summary>
    public static bool TryGetConvertsSchemaIdComparisons(
        this SqlWhereClause node, IDecorable instance, out bool converts)
    {
        converts = false;
        var decoration = instance.GetDecoration<bool>(ConvertsSchemaIdComparisonsKey);
        // Returns false when nothing was recorded, and converts is left false in that case. A
        // recorded false still returns true, so callers can tell "recorded as not converting" from
        // "never decided".
        return decoration is not null && decoration.TryGetValue(node, out converts);
    }

    public static void SetConvertsSchemaIdComparisons(
        this SqlWhereClause node, bool converts, IDecorable instance)
    {
        // A false is stored as a real record, so TryGetConvertsSchemaIdComparisons returns true
        // for it.
        node.SetDecoration(instance, ConvertsSchemaIdComparisonsKey, converts);
    }

    /// <summary>
    /// Whether the expression is marked as a schema-id negation that
    /// excludes INFORMATION_SCHEMA.
    /// </summary>
    public static bool HasSchemaIdNegationExcludingInformationSchema(
        this SqlExpr node, IDecorable instance)
    {
        var decoration = instance.GetDecoration<bool>(SchemaIdNegationExcludesInformationSchemaKey);
        // A recorded false and an absent record both read as false. Only an explicit true counts.
        return decoration is not null && decoration.TryGetValue(node, out var excludes) && excludes;
    }

    public static void SetSchemaIdNegationExcludingInformationSchema(
        this SqlExpr node, IDecorable instance)
    {
        // Only true is stored through this setter.
        node.SetDecoration(instance, SchemaIdNegationExcludesInformationSchemaKey, true);
    }

    /// <summary>
    /// Whether the WHERE clause is marked as holding a SCHEMA_ID call.
    /// </summary>
    public static bool HoldsSchemaIdCall(this SqlWhereClause node, IDecorable instance)
    {
        // An unmarked clause reads as false. Only true is ever stored.
        return node.GetDecoration(instance, HoldsSchemaIdCallKey, false);
    }

    public static void SetHoldsSchemaIdCall(this SqlWhereClause node, IDecorable instance)
    {
        node.SetDecoration(instance, HoldsSchemaIdCallKey, true);
    }

    /// <summary>
    /// Records on the WHERE clause the table qualifier of its base-table
    /// filter.
    /// </summary>
    public static void SetSchemaIdTablesBaseTableFilterQualifier(
        this SqlWhereClause node, string? qualifier, IDecorable instance)
    {
        // A null qualifier may be stored here. TryGetSchemaIdTablesBaseTableFilterQualifier
        // reports that as not recorded.
        node.SetDecoration(instance, SchemaIdTablesBaseTableFilterQualifierKey, qualifier);
    }

    public static bool TryGetSchemaIdTablesBaseTableFilterQualifier(
        this SqlWhereClause node, IDecorable instance,
        [NotNullWhen(true)] out string? qualifier)
    {
        qualifier = null;
        var decoration = instance.GetDecoration<string>(SchemaIdTablesBaseTableFilterQualifierKey);
        // A recorded null qualifier counts as not recorded. That keeps the out value non-null
        // whenever the method returns true, as the NotNullWhen attribute promises.
        return decoration is not null && decoration.TryGetValue(node, out qualifier!)
            && qualifier is not null;
    }

    /// <summary>
    /// The source alias of a rerouted system catalog scan, or an empty
    /// string when none was recorded.
    /// </summary>
    public static string GetSystemCatalogRerouteSourceAlias(
        this SqlSelectBody node, IDecorable instance)
    {
        // A stored null alias and an absent alias both read back as an empty string.
        return node.GetDecoration(instance, SystemCatalogRerouteSourceAliasKey, string.Empty) ?? string.Empty;
    }

    public static void SetSystemCatalogRerouteSourceAlias(
        this SqlSelectBody node, string? alias, IDecorable instance)
    {
        // Passing null stores null, which reads back as an empty string.
        node.SetDecoration(instance, SystemCatalogRerouteSourceAliasKey, alias);
    }

    /// <summary>
    /// The object name an object-property catalog scan body probes, or an
    /// empty string.
    /// </summary>
    public static string GetObjectPropertyCatalogScanName(
        this SqlSelectBody node, IDecorable instance)
    {
        // An empty string means no object name was recorded, or a null was stored.
        return node.GetDecoration(instance, ObjectPropertyCatalogScanNameKey, string.Empty) ?? string.Empty;
    }

    public static void SetObjectPropertyCatalogScanName(
        this SqlSelectBody node, string? objectName, IDecorable instance)
    {
        // Passing null stores null, which reads back as an empty string.
        node.SetDecoration(instance, ObjectPropertyCatalogScanNameKey, objectName);
    }

    /// <summary>
    /// The object name recorded for the variable, or an empty string.
    /// </summary>
    public static string GetObjectPropertyVariableObjectName(
        this TSqlAtNameExpr node, IDecorable instance)
    {
        // An empty string means no object name was recorded for the variable, or a null was
        // stored.
        return node.GetDecoration(instance, ObjectPropertyVariableObjectNameKey, string.Empty) ?? string.Empty;
    }

    public static void SetObjectPropertyVariableObjectName(
        this TSqlAtNameExpr node, string? objectName, IDecorable instance)
    {
        // Passing null stores null, which reads back as an empty string.
        node.SetDecoration(instance, ObjectPropertyVariableObjectNameKey, objectName);
    }

    /// <summary>
    /// Records the definition-catalog object kind, the written name and the
    /// signature on the node.
    /// </summary>
    public static void SetDefinitionCatalogRead(
        this ICompound node, DefinitionCatalogObjectKind objectKind,
        string? writtenName, string? signature, IDecorable instance)
    {
        // The kind, name and signature are kept under three separate keys and are read back
        // independently. The kind is stored as its int value to match the cast on the read side.
        node.SetDecoration(instance, DefinitionCatalogObjectKindKey, (int)objectKind);
        node.SetDecoration(instance, DefinitionCatalogObjectNameKey, writtenName);
        // A null signature may be stored. GetDefinitionCatalogSignature turns that into an empty
        // string.
        node.SetDecoration(instance, DefinitionCatalogSignatureKey, signature);
    }

    /// <summary>
    /// The definition-catalog rewrite recorded on the node, or null when it
    /// carries none.
    /// </summary>
    public static DefinitionCatalogRewrite? GetDefinitionCatalogRewrite(
        this ICompound node, IDecorable instance)
    {
        var objectKind = (DefinitionCatalogObjectKind)node.GetDecoration(
            instance, DefinitionCatalogObjectKindKey, 0);
        var writtenName = node.GetDecoration(
            instance, DefinitionCatalogObjectNameKey, string.Empty) ?? string.Empty;
        // Either a None kind or an empty written name means no rewrite. The signature is not
        // required here and is read separately. The kind's absent default of 0 must stay equal to
        // None for this test to hold.
        if (objectKind == DefinitionCatalogObjectKind.None || writtenName.Length == 0)
        {
            return null;
        }
        // A kind and name that were recorded can still yield null when TryCreate rejects them.
        return DefinitionCatalogRewrite.TryCreate(
            objectKind, writtenName, out var rewrite) ? rewrite : null;
    }

    /// <summary>
    /// The signature recorded on the node; empty when unknown.
    /// </summary>
    public static string GetDefinitionCatalogSignature(
        this ICompound node, IDecorable instance)
    {
        // An unknown signature, whether never set or stored as null, reads as an empty string.
        return node.GetDecoration(instance, DefinitionCatalogSignatureKey, string.Empty) ?? string.Empty;
    }

    /// <summary>
    /// Records the element name of a FOR XML clause.
    /// </summary>
    internal static void SetElementForXMLClause(
        TSqlSelectBody node,  IDecorable instance, string elementName)
    {
        instance.GetDecoration<string>(ElementForXMLClauseKey).Save(node, elementName);
    }
    
    internal static string GetElementForXMLClause(
        TSqlSelectBody node, IDecorable instance)
    {
        // Unlike the other string getters, there is no null fallback here, so this returns
        // whatever was stored, including a stored null.
        return node.GetDecoration(instance, ElementForXMLClauseKey, string.Empty);
    }

    /// <summary>
    /// Records the element name of a FOR XML clause with a root.
    /// </summary>
    internal static void SetElementForXMLWithRootClause(
        TSqlSelectBody node, IDecorable instance, string elementName)
    {
        instance.GetDecoration<string>(ElementForXMLWithRootClauseKey).Save(node, elementName);
    }

    internal static string GetElementForXMLWithRootClause(
        TSqlSelectBody node, IDecorable instance)
    {
        // There is no null fallback here, so a stored null is returned as is.
        return node.GetDecoration(instance, ElementForXMLWithRootClauseKey, string.Empty);
    }

    /// <summary>
    /// Records the row and root element names of a FOR XML PATH element
    /// document.
    /// </summary>
    internal static void SetForXmlPathElementDocument(TSqlSelectBody node, IDecorable instance,
        string rowElement, string rootElement)
    {
        // The row element and the root element go under two keys. Each getter reads only one of
        // them, and both read an empty string when absent.
        node.SetDecoration(instance, ForXmlPathElementDocumentKey, rowElement);
        node.SetDecoration(instance, ForXmlPathElementDocumentRootKey, rootElement);
    }

    /// <summary>
    /// The row element of a FOR XML PATH element document.
    /// </summary>
    internal static string GetForXmlPathElementDocument(
        TSqlSelectBody node, IDecorable instance)
    {
        // An empty string when no element document was recorded on the node.
        return node.GetDecoration(instance, ForXmlPathElementDocumentKey, string.Empty);
    }

    /// <summary>
    /// The root element of a FOR XML PATH element document.
    /// </summary>
    internal static string GetForXmlPathElementDocumentRoot(
        TSqlSelectBody node, IDecorable instance)
    {
        return node.GetDecoration(instance, ForXmlPathElementDocumentRootKey, string.Empty);
    }

    /// <summary>
    /// Marks a FOR XML EXPLICIT body as admitted in the flat shape.
    /// </summary>
    internal static void SetFlatForXmlExplicitAdmitted(
        TSqlSelectBody node, IDecorable instance)
    {
        node.SetDecoration(instance, FlatForXmlExplicitAdmittedKey, true);
    }

    /// <summary>
    /// Whether a FOR XML EXPLICIT body is the flat transformed shape.
    /// </summary>
    internal static bool GetFlatForXmlExplicitAdmitted(
        ICompound node, IDecorable instance)
    {
        // Reads false when the body was never admitted. The setter only ever stores true.
        return node.GetDecoration(instance, FlatForXmlExplicitAdmittedKey, false);
    }

    /// <summary>
    /// Stores a structured flat FOR XML EXPLICIT plan on a statement.
    /// </summary>
    internal static void SetFlatForXmlExplicitPlan(
        TSqlSelectBody node, IDecorable instance, TSqlForXmlExplicitFlatPlan plan)
    {
        // The plan is kept in its payload form. Each read converts it back with ToPlan, so readers
        // get a plan built from the payload.
        node.SetDecoration(instance, FlatForXmlExplicitPlanKey,
            TSqlForXmlExplicitFlatPlanPayload.FromPlan(plan));
    }

    /// <summary>
    /// Reads the flat FOR XML EXPLICIT plan stored on the node, or null.
    /// </summary>
    internal static TSqlForXmlExplicitFlatPlan? GetFlatForXmlExplicitPlan(
        ICompound node, IDecorable instance)
    {
        // Returns null when no payload was stored. Otherwise the plan is rebuilt from the stored
        // payload.
        return node.GetDecoration<TSqlForXmlExplicitFlatPlanPayload?>(instance, FlatForXmlExplicitPlanKey, null)?.ToPlan();
    }

    /// <summary>
    /// Marks a STUFF occurrence as the FOR XML PATH text result projection.
    /// </summary>
    internal static void SetCollapseStuffOverForXmlPath(
        SqlFunctionExpr node, IDecorable instance)
    {
        // Only true is ever saved, so an absent record is the only way to read false.
        instance.GetDecoration<bool>(CollapseStuffOverForXmlPathKey)
            .Save(node, true);
    }

    /// <summary>
    /// Whether STUFF may collapse to the element document's text.
    /// </summary>
    internal static bool GetCollapseStuffOverForXmlPath(
        ICompound node, IDecorable instance)
    {
        return node.GetDecoration(instance, CollapseStuffOverForXmlPathKey, false);
    }
}
