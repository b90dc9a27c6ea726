using Zenletia.Common.AST;

namespace Miberia.Snow.Common.Utils;

/// <summary>
/// Interface for handling the collection and output of masking policies statements.
/// </summary>
public interface IMaskingPoliciesManager
{
    /// <summary>
    /// Try to add a masking policy into the collection if it doesn't exists with the same signature.
    /// </summary>
    /// <param name="signature"></param>
    /// <param name="policyStatement"></param>
    void TryAdd(string signature, ICompound policyStatement);

    /// <summary>
    /// Signatures of policies collected so far, letting callers see which are already present
    /// before adding another.
    /// </summary>
    IReadOnlyCollection<string> GetSignatures();

    /// <summary>
    /// Writes the collected masking policies in
    /// the <see cref="Miberia.Snow.Constants.Constants.OutputFolder"/> folder.
    /// </summary>
    void Serialize();
}
