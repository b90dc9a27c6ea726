/*
 * Placeholder license model: every string is empty, counts and limits are 0, the mode is Unset,
 * the fingerprint is null, and the sets are empty. Nothing is stored; each property computes its
 * value on every read.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Fingerprint;
using Miberia.Common.Contracts.Licensing;

namespace Miberia.Common.Controller.Licensing;

[ExcludeFromCodeCoverage]
public class NullLicenseModel : ILicenseModel
{
    public long AccumulatedUnits => 0;
    public string UnitType => string.Empty;
    public int UnitsPerSolution => 0;
    public ExecutionMode ExecutionMode => ExecutionMode.Unset;
    public string GUID => string.Empty;
    public string Product => string.Empty;
    public string OwnerCompany => string.Empty;
    public string OwnerName => string.Empty;
    public string OwnerEmail => string.Empty;
    public string CreatedBy => string.Empty;
    public IFingerprint? Fingerprint => null;
    /// <summary>
    /// A new set is created on each read, so additions to the returned set are lost. This also
    /// applies to Products.
    /// </summary>
    public ISet<string> AllowedCustomFeatures => new HashSet<string>();
    public string CreatedAtComputer => string.Empty;
    public int NotifyDays => 0;
    /// <summary>
    /// Each date property reads the clock on every access, so two reads differ and StartDate can be
    /// later than an earlier-read EndDate.
    /// </summary>
    public DateTime EndDate => DateTime.Now;
    public DateTime StartDate => DateTime.Now;
    public DateTime LastExecutionDate => DateTime.Now;
    public DateTime DateIssued => DateTime.Now;
    /// <summary>
    /// The 0 here is not the -1 that LicenseExtensions uses to hide the unit rows.
    /// </summary>
    public int UnitsLimit => 0;
    public int TimesDownloaded => 0;
    public ISet<string> Products => new HashSet<string>();
    public string OwnerIpAddress => string.Empty;
    public int AvailableActivations => 0;
}
