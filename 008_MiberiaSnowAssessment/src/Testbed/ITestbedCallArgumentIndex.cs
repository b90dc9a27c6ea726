namespace Miberia.Snow.Assessment.Testbed;

using System.Collections.Generic;

/// <summary>
/// Index of the arguments passed in procedure calls.
/// </summary>
public interface ITestbedCallArgumentIndex
{
    IReadOnlyList<CallArgumentRef> For(string procedureIdentity);

    /// <summary>
    /// Overloaded objects need the callee resolved before their arguments can be matched.
    /// </summary>
    bool IsOverloaded(string objectIdentity);

    string ResolveCallee(string targetProcedure);
}
