/*
 * Holds integer indexes and names; a default instance has both lists null.
 */
namespace Miberia.Snow.PgToSnow;

public struct PgOpenCursorBindingsInformation
{
    public List<int> ParameterIndexes { get; set; }

    public List<string> LocalVariableOrProcedureParameterNames { get; set; }
}
