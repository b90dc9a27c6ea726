/*
 * Request to apply a workload amount, Loc, to a license key, with a discount flag.
 */
namespace Miberia.Product.Licensing.Manager.DTOs;

using System.Diagnostics.CodeAnalysis;

[ExcludeFromCodeCoverage]
public class WorkloadApplicationDto
{
    public string LicenseKey { get; set; }
    
    public long Loc { get; set; }
    
    public bool Discount { get; set; }
}
