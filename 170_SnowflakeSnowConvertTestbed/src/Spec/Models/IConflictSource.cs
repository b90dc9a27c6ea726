/*
 * Yields the conflict claims an object contributes.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

internal interface IConflictSource
{
    IEnumerable<ConflictClaim> ConflictClaims();
}
