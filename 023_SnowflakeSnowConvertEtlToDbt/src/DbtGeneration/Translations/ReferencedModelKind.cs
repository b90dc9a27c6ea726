namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Canonicalized classification of the dbt model being referenced via <c>{{ ref(...) }}</c>.
/// </summary>
/// <remarks>
/// <para>
/// <b>Provenance of each value:</b>
/// </para>
/// <list type="bullet">
/// <item><see cref="Unknown"/> — fallback when the converter cannot determine the model kind
/// (e.g. plugin-handled connection types whose models are classified asynchronously, or
/// inactive targets that don't emit a model at all).</item>
/// <item><see cref="Staging"/> — auto-generated <c>models/staging/STG_*.sql</c> wrapper around
/// the actual source table (DB CDC source converted to dbt).</item>
/// <item><see cref="Intermediate"/> — regular <c>models/intermediate/*.sql</c> model (transformation
/// output, target mart feed, or any non-staging convertible component).</item>
/// <item><see cref="FlatFileStaging"/> — staging-shaped model whose backing source is a flat file
/// (CSV / TSV). Lets the generator pick a flat-file-specific CTE shape (no nullable-cast wrapping).</item>
/// <item><see cref="PhantomIntermediate"/> — <b>generated-on-the-fly intermediate for an SP-only
/// source</b>. Emitted only by <c>SsisProcedure.PhantomIntermediateProvider</c> when the upstream
/// is a non-convertible MSSQLSourceProcedure (no matching DTSX pipeline). Downstream <c>ref()</c>
/// calls do NOT pass a flip flag <i>add db prefix</i> as this produces row identical to the upstream source
/// (no intermediate file would be created locally) . If used, there will not be action within those generated models.
/// The db name is provided by <c>DynamicSqlDatabaseAnalyzer.ResolveForSourceTable</c>.</item>
/// </list>
/// <para>
/// <b>Relation to <c>DbtOperationSuffix</c>:</b> the kind drives whether the converter appends
/// a dbt operation suffix to the table name in <c>FROM</c> clauses. <see cref="Staging"/> and
/// <see cref="FlatFileStaging"/> wrappers reference a generated file with no DML/DDL separation, so
/// they take no suffix. <see cref="Intermediate"/>, intermediate-shaped <see cref="Unknown"/>
/// fallbacks (DFT outputs), and <see cref="PhantomIntermediate"/> models may carry operation
/// prefixes (<c>incr_</c>, <c>fr_</c> …) inherited from their upstream conversion.
/// </para>
/// </remarks>
public enum ReferencedModelKind
{
    /// <summary>
    /// Unknown is pinned to zero so a default or uninitialized value reads as "kind not
    /// determined", never as a real kind.
    /// </summary>
    Unknown = 0,
    /// <summary>
    /// Staging and FlatFileStaging wrappers take no operation suffix in FROM clauses. Intermediate,
    /// Unknown fallbacks and PhantomIntermediate may carry one. Values after Staging number
    /// implicitly, so inserting a member shifts every later value.
    /// </summary>
    Staging = 1,
    Intermediate,
    FlatFileStaging,
    PhantomIntermediate,
}
