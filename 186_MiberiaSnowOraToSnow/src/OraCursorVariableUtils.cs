/*
 * Builds a result-set variable name by appending "_res" to a given name; for example, "c1" becomes
 * "c1_res".
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Constants;

namespace Miberia.Snow.OraToSnow;

[Export(typeof(IOraCursorVariableUtils))]
public class OraCursorVariableUtils : IOraCursorVariableUtils
{
    private const string ResultSetVariableSuffix = "_res";

    public string AddResultsetSuffix(string originalName)
    {
        return $"{originalName}{ResultSetVariableSuffix}";
    }
}
