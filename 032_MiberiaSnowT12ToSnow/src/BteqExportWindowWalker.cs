/*
 * Yields the statements that follow the export at exportIndex, stopping before the next export
 * reset or export file command.
 */
using System.Collections.Generic;
using SnowFlake.Common.Script.Ast;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow
{
    public static class BteqExportWindowWalker
    {
        public static IEnumerable<TdsStatementSColon> Statements(
            IReadOnlyList<TdsStatementSColon> statementWrappers,
            int exportIndex)
        {
            // Starts just after the export itself; if no reset or new file follows, it runs to the
            // end of the list.
            for (int cursor = exportIndex + 1; cursor < statementWrappers.Count; cursor++)
            {
                TdsStatementSColon wrapper = statementWrappers[cursor];
                IScriptTopLevelElement statement = wrapper.Statement;
                if (statement is TdsExportReset || statement is TdsExportFile)
                {
                    yield break;
                }

                yield return wrapper;
            }
        }
    }
}
