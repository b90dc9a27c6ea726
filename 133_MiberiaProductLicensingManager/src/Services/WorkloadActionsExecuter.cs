/*
 * Deducts a workload from a license's accumulated units and saves the changed license through the
 * profile manager. It reports the outcome as not needed, applied or failed.
 */
namespace Miberia.Product.Licensing.Manager.Services;

using Utils;
using DTOs;
using Interfaces;
using LicenseModel;
using LicenseModel.ErrorHandling;

public class WorkloadActionsExecuter(IProfileManager profileManager) : IWorkloadActionsExecuter
{
    private readonly IProfileManager profileManager = profileManager;

    public WorkloadApplicationResult ApplyWorkloadToLicense(License license, long licenseWorkload)
    {
        // -1 is a sentinel value: nothing is deducted or saved.
        if (license.AccumulatedUnits == -1)
        {
            return WorkloadApplicationResult.WorkloadWasNotNeeded();
        }

        // An equal balance succeeds: 30 units with a workload of 30 leaves 0, and 100 units with
        // 30 saves 70. The passed license is changed in place even if saving then fails.
        if (license.AccumulatedUnits >= licenseWorkload)
        {
            license.AccumulatedUnits -= licenseWorkload;
            if (!profileManager.TryUpdateLicense(license, out var updateError))
            {
                return WorkloadApplicationResult.WorkloadApplicationFailed(updateError);
            }
            return WorkloadApplicationResult.WorkloadWasAppliedSuccesfully();
        }

        // A short balance is zeroed and saved before the call fails. For example, 20 units with a
        // workload of 30 saves 0. The error is then built with 0 as the available units and 30 as
        // the request.
        license.AccumulatedUnits = 0;
        if (!profileManager.TryUpdateLicense(license, out var error))
        {
            return WorkloadApplicationResult.WorkloadApplicationFailed(error);
        }
        var applicationError = LicensingErrorFactory.CreateMaxLicenseUnitsExceededError(license.UnitType, license.AccumulatedUnits, licenseWorkload);
        return WorkloadApplicationResult.WorkloadApplicationFailed(applicationError);
    }
}
