using Miberia.Snow.Common;
using System.Collections.Immutable;

namespace Miberia.Snow.PgToSnow.Interval;

/// <summary>
/// PostgreSQL end of the per-source interval-literal generator: forces interval literals to the DAY TO SECOND form.
/// </summary>
public class PgIntervalLiteralGenerator : SqlIntervalLiteralGenerator
{
    /// <summary>
    /// With this set to true, every PostgreSQL interval literal is emitted in the DAY TO SECOND
    /// form.
    /// </summary>
    protected override bool ForceDayToSecond => true;
}
