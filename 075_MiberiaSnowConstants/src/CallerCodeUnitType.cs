/*
 * Holds one label string; the class is excluded from coverage measurement.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.Constants;

[ExcludeFromCodeCoverage]
public static class CallerCodeUnitType
{
    public const string EtlProcess = "ETL PROCESS";
}
