using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Abstractions;

namespace Snowflake.SnowConvert.Testing.Seed.Registry;

/// <summary>
/// Abstracts the differences between routine kinds at their call site, so the seed generator can
/// reuse parameter discovery, test config, and artifact persistence without a methods-vs-functions
/// fork.
/// </summary>
internal interface ICallShape
{
    /// <summary>The schema <see cref="ObjectType"/> whose signatures carry this shape's callable parameters.</summary>
    ObjectType ObjectType { get; }

    /// <summary>
    /// The SCALa <c>symbol_type_name</c> identifying this shape's executable form.
    /// </summary>
    string SymbolTypeName { get; }

    /// <summary>The <see cref="ObjectType"/> a discovered unit of this kind maps to.</summary>
    ObjectType DefaultTargetObjectType { get; }

    /// <summary>True when every discovered parameter must be an input.</summary>
    bool AllParametersAreInput { get; }

    /// <summary>True when the routine can return a cursor.</summary>
    bool SupportsCursors { get; }

    /// <summary>
    /// True when <c>PARAMETER_SIGNATURE</c> positions line up with the discovered full parameter list.
    /// </summary>
    bool SignatureUsesAllArguments { get; }

    /// <summary>
    /// SQL that executes the routine given the declared parameters.
    /// </summary>
    string GetRunTemplate(ILanguageServiceFactory factory, CodeUnitWithSignatureTest unit);

    /// <summary>
    /// Session setup that must execute before any <see cref="GetRunTemplate"/> in the same
    /// session. Return an empty string when the kind needs no setup.
    /// </summary>
    string GetPreExecuteTemplate(ILanguageServiceFactory factory, CodeUnitWithSignatureTest unit);
}
