/*
 * Remote license service operations. They download or read a license by key, and ask the server to
 * validate execution, apply workload to an online license, or create a free conversion license.
 * Each returns false on failure and fills an error where one is declared.
 */
namespace Miberia.Product.Licensing.Manager.Interfaces;

using System.Diagnostics.CodeAnalysis;

using Common.Contracts.Controller;
using DTOs;
using Common.Contracts.Licensing;
using LicenseModel;

public interface ILicenseApiManager
{
    /// <summary>
    /// The out attributes promise a license when true and an error when false. isUpdating defaults
    /// to false.
    /// </summary>
    bool TryDownloadLicense(string licenseKey, [MaybeNullWhen(false)] out License license, [MaybeNullWhen(true)] out IError error, bool isUpdating = false);
    bool ReadLicense(string licenseKey, [MaybeNullWhen(false)] out ILicenseModel licenseModel);
    bool RequestToValidateLicenseForExecution(LicenseValidationDto licenseValidationDto, [MaybeNullWhen(true)] out IError error);
    bool RequestWorkloadApplicationForOnlineLicense(WorkloadApplicationDto workloadApplicationDto, [MaybeNullWhen(true)] out IError error);
    bool RequestFreeConversionLicenseCreation(
        RequestConversionLicenseDto requestConversionLicenseDto,
        [MaybeNullWhen(true)] out IError error);
}
