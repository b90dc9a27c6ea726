/*
 * Checks a license against its restrictions. It tests whether the license may be activated, and
 * whether it may run the given code in the requested execution mode on a fingerprinted machine.
 * Failure returns false with an error.
 */
namespace Miberia.Product.Licensing.Manager.Interfaces;

using System.Diagnostics.CodeAnalysis;
using Common.Contracts.Controller;
using Common.Contracts.CodeProcessor;
using Common.Contracts.Fingerprint;
using Common.Contracts.Licensing;
using LicenseModel;

public interface ILicenseManagerValidator
{
    bool CheckActivationRestriction(License license, [MaybeNullWhen(true)] out IError error);
    bool CheckExecutionRestrictions(License license, CodeDescriptor inputCodeDescriptor, ExecutionMode requestedExecutionMode, IFingerprint fingerprint, [MaybeNullWhen(true)] out IError error);
}
