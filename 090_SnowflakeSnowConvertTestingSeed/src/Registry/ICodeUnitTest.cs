using System.Collections.Generic;
using Miberia.Common.SymbolTable.Interfaces;

namespace Snowflake.SnowConvert.Testing.Seed.Registry;

/// <summary>
/// Models a code unit under seed test: routines (method or function) declaring an
/// external signature, or BTEQ scripts.
/// </summary>
internal interface ICodeUnitTest : ISymbol
{
    /// <summary>
    /// Persisted CodeUnit id (<c>{projectRoot}_{objectType}_{identifier}</c>).
    /// </summary>
    string Id { get; }

    /// <summary>
    /// Base folder where per-unit artifacts live in the report.
    /// </summary>
    string ArtifactsPath { get; }

    /// <summary>
    /// Enclosing scope for multi-part routines (e.g. <c>pkg.proc</c>), or
    /// null when the unit is unscoped.
    /// </summary>
    string? ScopeName { get; }

    /// <summary>
    /// The SCALa <c>symbol_type_name</c> identifying this unit's executable form.
    /// </summary>
    string SymbolTypeName { get; }

    /// <summary>
    /// Lightweight, target-only copy of this unit.
    /// </summary>
    ICodeUnitTest AsTarget();

    /// <summary>
    /// Visitor accept.
    /// </summary>
    T Accept<T>(ICodeUnitTestVisitor<T> visitor);

    /// <summary>
    /// Names of every per-slot test case entry for this unit's test configuration.
    /// </summary>
    IEnumerable<string> GetTestCaseSlotNames();
}
