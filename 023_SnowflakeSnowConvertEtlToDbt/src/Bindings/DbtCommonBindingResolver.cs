using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.Bindings;

/// <summary>
/// Pure helper for the ETL emit classifier.
/// Given the per-connection bindings that an SSIS package and its referenced packages reach,
/// it collapses them into a single set of common bindings when every connection agrees on
/// the same <b>database/schema</b> - the case where the generated model can run unchanged on
/// one set of bindings regardless of which connection is referenced.
///
/// Only the per-connection dimensions of the bindings are compared. Role, warehouse and account
/// are intentionally excluded: they are session-wide in dbt-snowflake (only one role/account is
/// rendered into profiles.yml), so they are always common across the generated model.
/// </summary>
public static class DbtCommonBindingResolver
{
    /// <summary>
    /// Returns the common bindings, or <c>null</c> when no binding is given, or when the
    /// connections disagree and no session-wide value is set. When the connections disagree,
    /// the returned binding only carries the session-wide values (role/warehouse/account);
    /// database/schema are then left empty because they are connection-specific.
    /// </summary>
    public static DbtBindingResolution GetCommonBinding(IEnumerable<DbtBindingResolution> bindings)
    {
        // The sequence is materialized once so that it is enumerated only a single time, even
        // though it is read for the count, the first item and the comparison.
        var resolved = bindings.ToList();
        if (resolved.Count == 0)
        {
            return null;
        }

        var first = resolved[0];
        // Database and schema are compared case-insensitively, and two nulls count as equal. With
        // a single binding, allAgree is always true.
        var allAgree = resolved.All(binding =>
            string.Equals(binding.Database, first.Database, StringComparison.OrdinalIgnoreCase) &&
            string.Equals(binding.Schema, first.Schema, StringComparison.OrdinalIgnoreCase));

        if (allAgree)
        {
            // When everything agrees, the first instance is returned as-is, including its role,
            // warehouse and account.
            return first;
        }

        // Databases/schemas disagree, but the session-wide role/warehouse/account are identical
        // across the generated model (only one is rendered into profiles.yml per run). Return a
        // binding carrying just those so the model is still considered portable; database/schema
        // stay empty because they are inherently connection-specific.
        if (first.Role is null && first.Warehouse is null && first.Account is null)
        {
            // If nothing session-wide is set either, the result is null rather than an empty
            // binding.
            return null;
        }

        return new DbtBindingResolution
        {
            Role = first.Role,
            Warehouse = first.Warehouse,
            Account = first.Account,
        };
    }
}
