/*
 * Maps relational objects to their landing identities through Try-pattern methods. Each method
 * returns true with a non-null out value, as NotNullWhen(true) declares, or false when it cannot
 * resolve. The overloads take an identity, a single object, or a list.
 */
using Snowflake.SnowConvert.EtlToDbt.RelationalInventory;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;

public interface IRelationalLandingResolver
{
    bool TryResolveLanding(
        RelationalObjectIdentity identity,
        [NotNullWhen(true)] out RelationalLandingIdentity landingIdentity);

    bool TryResolveLanding(
        RelationalObject relationalObject,
        [NotNullWhen(true)] out RelationalLandingIdentity landingIdentity);

    /// <summary>
    /// For a list, the resolved landings come back as one dictionary keyed by string.
    /// </summary>
    bool TryResolveLandings(
        IReadOnlyList<RelationalObject> relationalObjects,
        [NotNullWhen(true)] out IReadOnlyDictionary<string, RelationalLandingIdentity> landingIdentities);
}
