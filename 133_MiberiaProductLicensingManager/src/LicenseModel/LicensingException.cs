using Miberia.Common.Contracts.Controller;

namespace Miberia.Product.Licensing.LicenseModel;

/// <summary>
/// Carries a licensing error up to the code that reports it.
/// </summary>
public class LicensingException(IError error) : Exception(error?.Message)
{
    public IError Error { get; } = error;
}
