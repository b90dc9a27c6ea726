using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Controller.Interfaces;
using Miberia.Product.Licensing.Manager.DTOs;

namespace Miberia.Common.Controller.Utilities;

/// <summary>
/// Creates the isolated code processor of one kind on demand. The isolation controller keys its
/// factories by <see cref="Name"/> and calls <see cref="Initialize"/> each time that processor
/// becomes the active one; the license settings are shared by every processor it creates.
/// </summary>
public class IsolatedCodeProcessorFactory
{
    private readonly Func<ExecutionMode, IIsolatedCodeProcessor> create;

    public IsolatedCodeProcessorFactory(string name, LicenseSettings licenseSettings, Func<ExecutionMode, IIsolatedCodeProcessor> create)
    {
        Name = name ?? throw new ArgumentNullException(nameof(name));
        LicenseSettings = licenseSettings;
        this.create = create ?? throw new ArgumentNullException(nameof(create));
    }

    public string Name { get; }

    public LicenseSettings LicenseSettings { get; }

    /// <summary>Creates a new processor for the given execution mode.</summary>
    public IIsolatedCodeProcessor Initialize(ExecutionMode executionMode) => create(executionMode);
}
