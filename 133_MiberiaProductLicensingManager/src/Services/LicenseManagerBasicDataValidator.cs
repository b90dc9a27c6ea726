/*
 * Holds the basic license checks: unit limit, execution mode, date windows and fingerprint match.
 * Each method returns normally when its rule holds and otherwise throws a LicensingException
 * carrying a factory-built error. The methods share no state, and they are virtual so a subclass
 * can replace any single check.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Controller;
using Miberia.Common.Contracts.Fingerprint;
using Miberia.Common.Contracts.Licensing;
using Miberia.Fingerprint;
using Miberia.Product.Licensing.LicenseModel;
using Miberia.Product.Licensing.LicenseModel.ErrorHandling;

namespace Miberia.Product.Licensing.Manager.Services;

/// <summary>
/// Represents a license manager validator
/// </summary>
public class LicenseManagerBasicDataValidator
{
    /// <summary>
    /// An AccumulatedUnits value of -1 skips the check. Otherwise the request fails only when its
    /// units exceed that value: 500 against 600 requested throws, while 600 against 600 passes.
    /// </summary>
    public virtual void ValidateUnits(ILicenseModel licenseModel, CodeDescriptor inputCodeDescriptor)
    {
        if (licenseModel.AccumulatedUnits != -1 && licenseModel.AccumulatedUnits < inputCodeDescriptor.Units)
        {
            throw new LicensingException(LicensingErrorFactory.CreateMaxLicenseUnitsExceededError(inputCodeDescriptor.UnitsType, licenseModel.AccumulatedUnits,
                inputCodeDescriptor.Units));
        }
    }
    
    public virtual void ValidateExecutionMode(ILicenseModel licenseModel, ExecutionMode requestedExecutionMode)
    {
        // The listed products get Native mode whatever mode the license itself carries. Any other
        // product, or any other requested mode, must match the license's mode exactly.
        if (requestedExecutionMode == ExecutionMode.Native)
        {
            List<string> allowedProducts = ["SnowConvert", "SnowConvert-Oracle", "SnowConvert-SQLServer", "SnowConvert-GoogleBigQuery", "SnowConvert-AmazonRedshift"];
            if (allowedProducts.Contains(licenseModel.Product))
            {
                return;
            }
        }
        
        if (licenseModel.ExecutionMode != requestedExecutionMode)
        {
            throw new LicensingException(LicensingErrorFactory.CreateExecutionModeNotSupportedError(requestedExecutionMode,
                licenseModel.ExecutionMode));
        }
    }

    public virtual void ValidateDates(ILicenseModel licenseModel)
    {
        // Expiry has a 14-hour grace. An EndDate 10 hours past gives -10, not below -14, so it
        // passes, while 15 hours past fails. NoExpirationDate is never treated as expired. A start
        // date up to 30 minutes ahead is tolerated, but a last execution date even one second
        // ahead is rejected.
        var hasExpired = licenseModel.EndDate != LicenseModelConstants.NoExpirationDate &&
                         (licenseModel.EndDate - DateTime.UtcNow).TotalHours < -14;
        var hasNotStarted = (licenseModel.StartDate - DateTime.UtcNow).TotalMinutes > 30;
        var lastUseDateIsImpossible = (licenseModel.LastExecutionDate - DateTime.UtcNow).TotalSeconds > 0;

        // Errors are raised in this order, so a license that is both expired and not yet started
        // reports the expiry error.
        if (hasExpired)
        {
            throw new LicensingException(LicensingErrorFactory.CreateExpiredLicenseError(licenseModel.EndDate));
        }
        if (hasNotStarted)
        {
            throw new LicensingException(LicensingErrorFactory.CreateEarlyLicenseUsageError(licenseModel.StartDate));
        }
        if (lastUseDateIsImpossible)
        {
            throw new LicensingException(LicensingErrorFactory.CreateInconsistentDatesLicensingError(licenseModel.LastExecutionDate));
        }
    }

    [ExcludeFromCodeCoverage]
    public virtual void ValidateFingerprint(Fingerprint.Fingerprint inputFingerprint, Fingerprint.Fingerprint expectedLicenseFingerprint)
    {
        var fingerprintIsValid = true;
        // If the license has no expected fingerprint, the check passes without comparing anything.
        if (expectedLicenseFingerprint is not null)
        {
            fingerprintIsValid = new FingerprintValidator().ValidateFingerprint(inputFingerprint,
                expectedLicenseFingerprint);
        }

        if (!fingerprintIsValid)
        {
            throw new LicensingException(LicensingErrorFactory.CreateLicensingError(ErrorKind.FingerprintVerificationFailed));
        }
    }
}
