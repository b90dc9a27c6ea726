namespace Snowflake.SnowConvert.EtlToDbt.Bindings;

/// <summary>
/// Per-mapping consumer surface over a validated
/// <see cref="DbtOutputBindings"/> document. The SSIS and PowerCenter
/// pipeline visits hold one instance per opt-in run and resolve targets through it.
/// </summary>
public interface IDbtOutputBindingsResolver
{
    /// <summary>
    /// Effective document presence: false when the opt-in is off or when no opt-in was supplied.
    /// </summary>
    bool HasBindings { get; }

    /// <summary>
    /// Source-system user stamped onto <c>_loaded_by</c>. Null
    /// when no opt-in was supplied or the document defines none.
    /// </summary>
    string? User { get; }

    /// <summary>
    /// The validation error when the opted-in document failed validation, otherwise
    /// null.
    /// </summary>
    DbtOutputBindingsValidationError? ValidationError { get; }

    /// <summary>
    /// Resolution for one mapping by its name.
    /// </summary>
    DbtBindingResolution Resolve(string mappingName);

    /// <summary>
    /// Target of the top-level bookkeeping blocks, or
    /// null when no rule matches.
    /// </summary>
    DbtOrchestrationBinding? ResolveOrchestration();
}
