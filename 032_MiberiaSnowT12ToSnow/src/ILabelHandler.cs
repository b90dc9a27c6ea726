/*
 * Returns a list of LabelValue built from script statements, and passes a second statement
 * sequence back through an out parameter.
 */
using System.Collections.Generic;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow
{
    public interface ILabelHandler
    {
        IList<LabelValue> GetLabelsWithStats(IEnumerable<ITdsScriptStatement> stats, out IEnumerable<ITdsScriptStatement> statsBeforeLabel);
    }
}
