using System;
using System.Collections.Immutable;
using System.Linq;
using System.Runtime.InteropServices;

namespace Snowflake.SnowConvert.Testbed;

/// <summary>
/// Defaults for testbed run specs.
///
/// These values are editable defaults, not compatibility contracts. Changing
/// a value should update the spec default schemas and examples together and
/// note the default change in the testbed changelog.
///
/// The intent is to keep the small happy-path run spec short while still
/// making hidden defaults reviewable for contributors who enrich it.
/// </summary>
internal static class SpecDefaults
{
    /// <summary>
    /// Which data generator backend to use when the run spec leaves
    /// [data_generation].backend empty.
    /// </summary>
    internal const string Backend = "faker";

    /// <summary>
    /// Default seed for deterministic Faker-backed generation.
    ///
    /// The seed makes a run spec reproducible: the same spec with the same
    /// seed should produce the same generated rows.
    /// </summary>
    internal const int Seed = 42;

    /// <summary>
    /// Default row count for program generation and ETL tester source files.
    ///
    /// This also sets the attainable precision of a learned probability: one
    /// additional satisfying row moves the fraction by at most 1 over the row
    /// count. Large enough for finite coverage branches without making CI
    /// runs slow.
    /// </summary>
    internal const int RowCount = 500;

    /// <summary>
    /// Default null probability for nullable generated columns.
    ///
    /// This is only applied where a generator asks for nullability; non-null
    /// columns keep their branch or bound constraints.
    /// </summary>
    internal const double NullFraction = 0.02;

    /// <summary>
    /// Lowest probability every written arm of a branch receives.
    ///
    /// When every condition contributes outcomes equally, this gives each
    /// branch arm enough generated rows to be more than a single edge sample.
    /// </summary>
    internal const double BranchCoverageFraction = 0.1;

    /// <summary>
    /// Share of otherwise engine free rows a window-clause view keeps produced
    /// by its own condition, when that condition is directly producible; the
    /// complement is drawn by the condition's negation. A condition no direct
    /// producer can build keeps only the complement.
    ///
    /// A view's WHERE is committed downstream, so an engine free view would
    /// leave the downstream producers to discover whatever population the
    /// faker happened to emit.
    /// </summary>
    internal const double ViewFilterRowShare = 0.7;

    /// <summary>
    /// Share of the matching target's key universe a merge or upsert source
    /// offers for update rather than insert.
    /// </summary>
    internal const double MergeMatchFraction = 0.5;

    /// <summary>
    /// Smallest schema containment under which a source that edits measured
    /// columns of a target still joins to it rather than landing outside it.
    /// The join columns are <see cref="MinMergeKeyColumns"/> name-matched.
    /// </summary>
    internal const double MinMergeSchemaContainment = 0.6;

    /// <summary>Least name-matched columns a merge or upsert join column set must have.</summary>
    internal const int MinMergeKeyColumns = 1;

    /// <summary>
    /// Share of lookup source rows whose join column is drawn from the
    /// complement of the stored key universe -- the rows that exhibit the
    /// missing arm of the enclosing miss condition.
    /// </summary>
    internal const double LookupMissFraction = 0.25;

    /// <summary>
    /// Share of lookup source rows whose join column is drawn from the stored
    /// key universe -- the rows that exhibit the matched arm. Independent of
    /// <see cref="LookupMissFraction"/>; the remainder cycles the key universe.
    /// </summary>
    internal const double LookupMatchFraction = 0.75;

    /// <summary>
    /// Share of lookup source rows whose join column walks the stored key
    /// universe cyclically when the match assignment is
    /// <see cref="TestbedGeneratorDefaults.PrimaryKeyLookupMatchAssignment"/>
    /// and that universe is this object's primary-key universe.
    ///
    /// The remaining rows join a decoy entity.
    /// </summary>
    internal const double PrimaryKeyLookupMatchFraction = 1.0;

    /// <summary>
    /// Tester object-type token (case-insensitive) for a table.
    ///
    /// Distinct from the extraction-side <c>ObjectType.Table</c> enum, which is
    /// a different layer (testbed vs scai).
    /// </summary>
    internal const string ObjectTypeTable = "TABLE";

    /// <summary>Tester object-type token (case-insensitive) for a routine source.</summary>
    internal const string ObjectTypeProcedure = "PROCEDURE";

    /// <summary>Tester object-type token (case-insensitive) for a view source.</summary>
    internal const string ObjectTypeView = "VIEW";

    /// <summary>
    /// Tester object-type token (case-insensitive) for an Informatica
    /// package source.
    ///
    /// A package's procedural surface is its logical object set: each mapping
    /// group reads mapping targets and writes target tables, handled by
    /// dedicated planner methods; the constraint floor skips it because the
    /// generated objects already carry those rows.
    /// </summary>
    internal const string ObjectTypePackage = "PACKAGE";

    /// <summary>
    /// Symbol-graph object kind for Informatica Mapping definitions.
    /// </summary>
    internal const string ObjectTypeMapping = "MAPPING";

    /// <summary>Symbol-graph object kind for Informatica Function definitions.</summary>
    internal const string ObjectTypeFunction = "FUNCTION";

    /// <summary>
    /// Routine return shape for scalar function/stored function.
    /// </summary>
    internal const string RoutineReturnsScalar = "scalar";

    /// <summary>
    /// Routine return shape for table-valued function/stored function.
    /// </summary>
    internal const string RoutineReturnsTable = "table";

    /// <summary>
    /// Construct kind token (case-insensitive) for an Informatica
    /// Filter transformation.
    ///
    /// A FILTER transformation forwards only rows matching its carried
    /// condition, so the testbed reserves a value subset for rows that
    /// reach the write -- the lowering preserves the branch.
    /// </summary>
    internal const string ConstructKindFilter = "FILTER";

    /// <summary>
    /// Construct kind token (case-insensitive) for an Informatica
    /// Target Filter Condition.
    ///
    /// A TFC is target-phase variation rather than forward rows masking:
    /// it flows with the target phase (UPDATE / UPSERT / DELETE; never
    /// INSERT -- already the natural forward path).
    /// </summary>
    internal const string ConstructKindWhereFilter = "WHERE_FILTER";

    /// <summary>
    /// The starting null fraction where nulls are available to a column, or
    /// <c>null</c> where it is not.
    ///
    /// A column with a default never draws a synthetic null.
    /// </summary>
    internal static double? InitialNullFraction(bool nullable, bool hasDefault)
    {
        // A non-nullable column returns null rather than 0, so a caller can tell "no nulls
        // allowed" apart from "nulls allowed at rate zero".
        return nullable ? BaselineNullFraction(hasDefault) : null;
    }

    /// Whether a build-order source may declare constraints that ETL loads
    /// inherit: only package and mapping sources do, so test objects and any
    /// future source type do not inherit declarations by accident.
    internal static bool IsEtlConstraintSource(string objectType)
    {
        // Matching ignores case, so "package" and "Mapping" qualify; any type outside the list,
        // including an empty string, does not.
        return EtlConstraintSourceTypes.Any(t => string.Equals(t, objectType, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// The null level chosen where the extraction recorded none.
    ///
    /// A column with a default draws no synthetic null.
    /// </summary>
    internal static double BaselineNullFraction(bool hasDefault)
    {
        // With the default NullFraction of 0.02 and RowCount of 500, a column without a default
        // expects about 10 null rows.
        return hasDefault ? 0.0 : NullFraction;
    }

    /// Which build-order sources have row-sized target tables a primary-key
    /// universe is meaningful for: their source-model procedures define real
    /// CREATE TABLE shapes that insert into physical targets. Program and view
    /// sources live against enormous legacy fact tables whose cardinality the
    /// universe cannot represent.
    internal static bool IsKeyUniverseSource(string objectType)
    {
        // Matching ignores case; only the mapping type currently has a key universe.
        return KeyUniverseSourceTypes.Any(t => string.Equals(t, objectType, StringComparison.OrdinalIgnoreCase));
    }

    /// The lookup miss fraction for a source: a source with a key universe
    /// draws no lookup miss, while every other source keeps the configured
    /// miss fraction.
    internal static double EtlLookupMissFractionFor(string objectType)
    {
        // A mapping source gets 0.0 misses, so every lookup row draws from the stored key
        // universe; all others keep 0.25.
        return IsKeyUniverseSource(objectType) ? 0.0 : LookupMissFraction;
    }

    /// <summary>
    /// Build-order tester object types whose declared constraints ETL loads inherit.
    /// </summary>
    internal static readonly ImmutableArray<string> EtlConstraintSourceTypes = ImmutableCollectionsMarshal.AsImmutableArray(
        [
            ObjectTypePackage,
            ObjectTypeMapping,
        ]);

    /// <summary>
    /// Build-order tester object types whose target tables have a row-sized
    /// primary-key universe: mapping tester files covering full source-model
    /// procedures. Program and view sources target enormous legacy fact tables
    /// through short-lived work tables, where every universe the spec could
    /// offer is wrong by factors of a million.
    /// </summary>
    internal static readonly ImmutableArray<string> KeyUniverseSourceTypes = ImmutableCollectionsMarshal.AsImmutableArray(
        [
            ObjectTypeMapping,
        ]);
}
