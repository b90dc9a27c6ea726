using Miberia.Common.Contracts.Controller;

namespace Miberia.Common.ElectronCGIAdapter;

public class StatusDto
{
    /// <summary>
    /// Error is non-null only when the status carries an error, so the interface can test Error
    /// against null.
    /// </summary>
    public StatusDto(Status status)
    {
        ValidationSucceeded = status.Successful;
        if (status.Error is not null)
        {
            Error = new LicensingErrorDto(status.Error);
        }
        else
        {
            Error = null;
        }

  

    }
    public bool ValidationSucceeded { get; }                // Whether or not the validation succeeded
    public LicensingErrorDto Error { get; }      // The validation error, if the validation failed
}
