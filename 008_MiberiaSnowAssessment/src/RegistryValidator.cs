/*
 * Wraps the objects calculator's registry check behind a small exported validator, and defines the
 * immutable result it returns. The result type can only be built through its factories, which set
 * HasErrors from whether an error message is present.
 */
using System.ComponentModel.Composition;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Outcome of a registry consistency check, carrying both the error and the
/// warning message of a single validation.
/// </summary>
public sealed class RegistryValidationResult
{
    private RegistryValidationResult(bool hasErrors, string errorMessage, string warningMessage)
    {
        HasErrors = hasErrors;
        ErrorMessage = errorMessage;
        WarningMessage = warningMessage;
    }

    public bool HasErrors { get; }
    public string ErrorMessage { get; }
    public string WarningMessage { get; }

    /// <summary>
    /// Shared instance for "nothing to report", with no error and no warning.
    /// </summary>
    public static readonly RegistryValidationResult None = new(false, null, null);

    public static RegistryValidationResult WithError(string errorMessage)
        => new(true, errorMessage, null);

    public static RegistryValidationResult From(string errorMessage, string warningMessage)
    {
        if (string.IsNullOrEmpty(errorMessage) && string.IsNullOrEmpty(warningMessage))
            return None;
        // Both empty returns the shared None instance. A warning alone gives HasErrors false with
        // the warning kept, and any non-empty error sets HasErrors true.
        return new(!string.IsNullOrEmpty(errorMessage), errorMessage, warningMessage);
    }
}

/// <summary>
/// Wrapper around <see cref="IObjectsCalculator.Validate"/>.
/// </summary>
public interface IRegistryValidator
{
    RegistryValidationResult Validate();
}

[Export(typeof(IRegistryValidator))]
public class RegistryValidator : IRegistryValidator
{
    private readonly IObjectsCalculator objectsCalculator;

    [ImportingConstructor]
    public RegistryValidator(IObjectsCalculator objectsCalculator)
    {
        this.objectsCalculator = objectsCalculator;
    }

    /// <summary>
    /// Adds nothing of its own; the result comes straight from the objects calculator.
    /// </summary>
    public RegistryValidationResult Validate() => objectsCalculator.Validate();
}
