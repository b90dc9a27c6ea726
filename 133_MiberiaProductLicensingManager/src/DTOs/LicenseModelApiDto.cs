/*
 * Flat, settable license record exposed through the license-model interface. It stores the
 * execution mode as text and the product as one string. The interface view converts these on each
 * read into the enum and into a product set. Code that fills this object sets strings, while
 * readers of the interface see typed values.
 */
namespace Miberia.Product.Licensing.Manager.DTOs;

using System;
using System.Collections.Generic;
using Common.Contracts.CodeProcessor;
using Common.Contracts.Fingerprint;
using Common.Contracts.Licensing;

public class LicenseModelApiDto : ILicenseModel
{
    public string OwnerEmail { get; set; }
    public string OwnerName { get; set; }
    public string OwnerCompany { get; set; }
    public string OwnerIpAddress { get; set; }
    /// <summary>
    /// Starts at -1 unless the creator or a deserializer assigns it.
    /// </summary>
    public int UnitsLimit { get; set; } = -1;
    public ISet<string> AllowedCustomFeatures { get; set; }
    public IFingerprint Fingerprint { get; set; }
    /// <summary>
    /// Only the exact text "Offline" maps to Offline. Any other value, including null or different
    /// casing, maps to Online.
    /// </summary>
    ExecutionMode ILicenseModel.ExecutionMode =>
        ExecutionMode == Common.Contracts.CodeProcessor.ExecutionMode.Offline.ToString() ?
            Common.Contracts.CodeProcessor.ExecutionMode.Offline :
            Common.Contracts.CodeProcessor.ExecutionMode.Online;
    public string ExecutionMode { get; set; }
    public int AvailableActivations { get; set; }
    public int TimesDownloaded { get; set; }
    public string CreatedBy { get; set; }
    public string CreatedAtComputer { get; set; }
    public int NotifyDays { get; set; }
    public DateTime EndDate { get; set; }
    public long AccumulatedUnits { get; set; }
    public string UnitType { get; set; }
    public int UnitsPerSolution { get; set; }
    public string GUID { get; set; }
    public string Product { get; set; }
    /// <summary>
    /// Builds a new one-element set on every read, so adding to it never changes Product. A null
    /// Product yields a set that holds null.
    /// </summary>
    public ISet<string> Products => new HashSet<string> { Product };
    public DateTime LastExecutionDate { get; set; }
    public DateTime DateIssued { get; set; }
    public DateTime StartDate { get; set; }
    public string InstallationID { get; set; }
    public string AccessLevel { get; set; }
}
