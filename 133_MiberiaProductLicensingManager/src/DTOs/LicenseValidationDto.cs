/*
 * Serializable request to validate a license key for one product and execution mode. It carries a
 * concrete fingerprint and a descriptor of the code to run.
 */
namespace Miberia.Product.Licensing.Manager.DTOs;

using System;
using Common.Contracts.CodeProcessor;

using System.Diagnostics.CodeAnalysis;

[ExcludeFromCodeCoverage]
[Serializable]
public class LicenseValidationDto
{
    public string LicenseKey { get; set; }
    
    public ExecutionMode ExecutionMode { get; set; }
    
    public Fingerprint.Fingerprint Fingerprint { get; set; }

    public CodeDescriptor CodeDescriptor { get; set; }
    
    public string Product { get; set; }
}
