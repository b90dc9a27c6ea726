/*
 * Per-product licensing options: the API address and the online-validation and dev flags, usable
 * by reference across application domains.
 */
namespace Miberia.Product.Licensing.Manager.DTOs;

using System;

public class LicenseSettings : MarshalByRefObject
{
    public string Product { get; set; } = string.Empty;
    public string APIUrl { get; set; } = string.Empty;
    public bool IsOnlineValidation { get; set; } = false;
    public bool IsDev { get; set; } = false;
}
