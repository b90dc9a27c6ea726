/*
 * Deducts a workload from a license and reports the outcome as a result object.
 */
namespace Miberia.Product.Licensing.Manager.Interfaces;

using DTOs;
using LicenseModel;

public interface IWorkloadActionsExecuter
{
    WorkloadApplicationResult ApplyWorkloadToLicense(License license, long licenseWorkload);
}
