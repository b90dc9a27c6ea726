using System;
using System.Collections.Generic;
using Miberia.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Models;
using Snowflake.SnowConvert.Testing.Seed.Registry;

namespace Snowflake.SnowConvert.Testing.Seed.Abstractions;

/// <summary>
/// Service that loads code units from CodeUnitRegistry and caches them indexed by symbol key,
/// and handles seed-owned artifacts (BTEQ companion scripts not known to CodeUnitRegistry).
/// </summary>
internal interface ICodeUnitRegistryService : IDisposable
{
    /// <summary>
    /// Loads the CodeUnit catalog for the given options and source platform.
    /// Indexes procedure, function, BTEQ-script, and ETL-platform units for lookup.
    /// </summary>
    void Load(SeedOptions options, ILanguageServiceFactory languageServiceFactory);

    /// <summary>
    /// Returns null when no loaded unit has the key, so Load must run before any lookup.
    /// </summary>
    ICodeUnitTest? FindBySymbolKey(ISymbolKey symbolKey);
    IEnumerable<ICodeUnitTest> EnumerateTests();
    /// <summary>
    /// Function names (routines and macros) in the loaded catalog — the covered-set input to the
    /// companion-test scanner, which keys off the same scope/identifier as <c>LogicOracle</c>.
    /// </summary>
    IReadOnlySet<string> GetFunctionNames();
    /// <summary>
    /// Like the other name sets, this reflects only what the last Load indexed and is empty or
    /// stale without one.
    /// </summary>
    IReadOnlySet<string> GetProcedureNames();
    /// <summary>
    /// Names (procedures and macros) reachable as a <c>CALL</c> target from a scanned BTEQ/SQL
    /// script — the covered-set input to the second-pass ETL oracle.
    /// </summary>
    IReadOnlySet<string> GetProcedureCallNames();
    /// <summary>Raw lookup by code-unit id (<c>{projectRoot}_{objectType}_{identifier}</c>), returning every object kind.</summary>
    CodeUnit? GetById(string id);
    /// <summary>
    /// Every ETL job/task code unit known to the catalog (SSIS packages, ADF pipelines, …) — the
    /// coverage denominator for the ETL oracle, including jobs no harness runs.
    /// </summary>
    IEnumerable<CodeUnit> EnumerateEtlUnits();
}
