/*
 * Builds a fingerprint from an input path together with that input's code descriptor.
 */
using Miberia.Common.Contracts.CodeProcessor;
namespace Miberia.Common.Controller.Interfaces;

public interface IFingerprintManager
{
    Miberia.Fingerprint.Fingerprint CreateFingerprintFromCodeDescriptor(string inputPath, CodeDescriptor codeDescriptor);
}
