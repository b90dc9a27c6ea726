using System.Collections.Generic;

using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.TSqlToSnow;

// Resolves static OPENJSON sources into Testbed JSON evidence.
public interface ITSqlJsonFileSourceReader
{
    /// <summary>
    /// Returns one entry per static source found in scope; typing is shared with the column typer.
    /// </summary>
    IReadOnlyList<TestbedJsonSource> Read(
        TSqlJsonFileScope scope,
        TSqlJsonColumnTypeContext typing);
}
