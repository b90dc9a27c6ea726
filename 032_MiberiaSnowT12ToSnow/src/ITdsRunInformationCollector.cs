/*
 * Has the same Collect signature as ITdsImportInformationCollector: statements in, with a builder
 * and context to write through.
 */
using Zenletia.Common.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.T12ToSnow
{
    public interface ITdsRunInformationCollector
    {
        void Collect(Sequence<IScriptStat> stats, ISequenceBuilder<IScriptStat> statsBuilder, T12ScriptsToSnowTransformerContext ctx);
    }
}
