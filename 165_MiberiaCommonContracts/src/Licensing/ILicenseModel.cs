/*
 * Read-only view of a license. It exposes the owner and creator details, the product and product
 * set it covers, and the custom features it allows. It also holds its start, end, issue and last
 * execution dates, its fingerprint and its execution mode. Unit figures, available activations and
 * download count complete it. Every member is a getter, so each implementation decides how the
 * values are produced.
 */
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Fingerprint;

namespace Miberia.Common.Contracts.Licensing
{
    public interface ILicenseModel
    {
        long AccumulatedUnits { get; }
        string UnitType { get; }
        int UnitsPerSolution { get; }
        string GUID { get; }
        string Product { get; }
        ISet<string> Products { get; }
        string OwnerCompany { get; }
        string OwnerName { get; }
        string OwnerEmail { get; }
        string CreatedBy { get; }
        string CreatedAtComputer { get; }
        int NotifyDays { get; }
        DateTime EndDate { get; }
        DateTime StartDate { get; }
        DateTime LastExecutionDate { get; }
        DateTime DateIssued { get; }
        IFingerprint Fingerprint { get; }
        ExecutionMode ExecutionMode { get; }
        string OwnerIpAddress { get; }
        int UnitsLimit { get; }
        ISet<string> AllowedCustomFeatures { get; }

        /// <summary>
        /// Identifies the times it can be activated or installed.
        /// </summary>
        int AvailableActivations { get; }
        /// <summary>
        /// Identifies the times it can have been cached or downloaded.
        /// </summary>
        int TimesDownloaded { get; }
    }
}
