using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Decoration recording whether the linked server part of a name is admitted
/// for removal.
/// </summary>
public static class TSqlLinkedServerNameDecorations
{
    /// <summary>
    /// Both true and false are stored, so a refusal is recorded just as an admission is.
    /// </summary>
    private const long ServerRemovalAdmissionKey = 639985114070000001L;

    /// <summary>Records the linked server removal admission outcome on the name.</summary>
    public static void SetLinkedServerRemovalAdmission(this SqlName node, IDecorable instance, bool admitted)
        => node.SetDecoration(instance, ServerRemovalAdmissionKey, admitted);

    /// <summary>
    /// True means an outcome was recorded; admitted then holds which one. False means no decision
    /// was made for the name.
    /// </summary>
    public static bool TryGetLinkedServerRemovalAdmission(this SqlName node, IDecorable instance, out bool admitted)
    {
        admitted = false;
        // A null instance is treated as "nothing recorded" rather than an error.
        if (instance == null)
        {
            return false;
        }

        return instance
            .GetDecoration<bool>(ServerRemovalAdmissionKey)
            .TryGetValue(node, out admitted);
    }
}
