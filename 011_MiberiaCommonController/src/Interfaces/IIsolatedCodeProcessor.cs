using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Product.Licensing.Manager.DTOs;

namespace Miberia.Common.Controller.Interfaces;

/// <summary>
/// Defines the core contract for isolated code processing operations.
/// This interface provides the foundation for processing source code
/// with specific licensing requirements and execution parameters, enabling
/// isolated execution process.
/// </summary>
public interface IIsolatedCodeProcessor : ICodeProcessor
{
    /// <summary>
    /// Gets the license settings for code processing operations.
    /// </summary>
    LicenseSettings LicenseSettings { get; }

    /// <summary>
    /// Starts establishing the connection.
    /// </summary>
    Task StartConnection();
    /// <summary>
    /// Closes the connection with the other which is waiting for it.
    /// </summary>
    Task<bool> Disconnect(bool isCancelling = false);

    /// <summary>
    /// Lets callers avoid using the processor once it has been disposed.
    /// </summary>
    bool Disposed { get; }

    /// <summary>
    /// The unique ID of the Isolated Code Processor execution
    /// </summary>
    Guid ExecutionId { get; set; }
}
