/*
 * Puts synonym object names through the inherited FROM-table loading during partial semantic
 * analysis, at priority 1, adding no logic of its own.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;

namespace Miberia.Ora.Loader
{
    [Export(NamedDelegateClassification.PartialSemanticAnalysis, typeof(IExtensibleAstDelegate))]
    public class OraSynonymReferenceLoader : FromTableLoader<SqlSynonymObjectName, OraSymbolLoaderContext>
    {
        public override int Priority => 1;
    }
}
