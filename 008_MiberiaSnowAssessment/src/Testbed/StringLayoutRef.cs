using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Assessment.Testbed
{
    /// <summary>
    /// A string column referenced somewhere in the mined code: the table and column
    /// names, plus the <see cref="Layout"/> carried by the reference itself.
    /// </summary>
    public sealed record StringLayoutRef(
        string Table,
        string Column,
        TestbedStringLayout Layout);
}
