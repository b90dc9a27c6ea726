/*
 * Collects reasons and unresolved object names while a procedure is checked, and Build turns them
 * into one verdict. Any reason makes the procedure ineligible; otherwise any unresolved name makes
 * it eligible with a hybrid assumption; otherwise it is plainly eligible. Sorted sets drop
 * duplicates and keep the output order stable.
 */
using System;
using System.Collections.Generic;

namespace Miberia.Snow.Common.InlineProcedures;


public sealed class InlineProcedureEligibilityAccumulator
{
  private readonly SortedSet<int> reasonCodes = [];
  /// <summary>
  /// Names are compared ignoring case, so "DB.T" and "db.t" are kept once, under the spelling added
  /// first.
  /// </summary>
  private readonly SortedSet<string> unresolvedObjectNames = new(StringComparer.OrdinalIgnoreCase);

  public void AddReason(InlineProcedureIneligibilityReason reason)
    => reasonCodes.Add((int)reason);

  public void AddUnresolvedObject(string qualifiedName)
  {
    if (!string.IsNullOrWhiteSpace(qualifiedName))
    {
      unresolvedObjectNames.Add(qualifiedName);
    }
  }

  public InlineProcedureEligibility Build()
  {
    // Reasons take precedence, and in that case the unresolved names are left out of the result.
    if (reasonCodes.Count > 0)
    {
      return new InlineProcedureEligibility
      {
        Verdict = InlineProcedureVerdict.Ineligible,
        ReasonCodes = [.. reasonCodes]
      };
    }

    if (unresolvedObjectNames.Count > 0)
    {
      return new InlineProcedureEligibility
      {
        Verdict = InlineProcedureVerdict.EligibleWithUnresolvedHybridAssumption,
        UnresolvedObjectNames = [.. unresolvedObjectNames]
      };
    }

    return new InlineProcedureEligibility { Verdict = InlineProcedureVerdict.Eligible };
  }
}
