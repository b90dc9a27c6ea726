/*
 * Supplies an output file name, a role name, a signature separator string and the set of
 * signatures.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Assessment;
public interface IMaskingPoliciesRegistryData
{
    string OutputFileName { get; }

    string RoleName { get; }

    string SignatureSeparator { get; }

    IReadOnlyCollection<string> GetSignatures();
}
