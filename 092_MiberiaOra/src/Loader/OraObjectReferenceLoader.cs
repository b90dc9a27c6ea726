/*
 * Lets the inherited FROM-table loading handle Oracle object references, supplying only the table
 * name to use.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Loader
{
    [Export(NamedDelegateClassification.FullSemanticAnalysis, typeof(IExtensibleAstDelegate))]
    public class OraObjectReferenceLoader : FromTableLoader<OraNameObjectReference, OraSymbolLoaderContext>
    {
        public override int Priority => 0;

        protected override ISqlName GetTableName(OraNameObjectReference node)
        {
            // For a name@dblink reference only the part left of the link is returned, so the
            // lookup uses the local object name. Any other name passes through unchanged.
            if (node.Name is OraAtDbLinkName atDbLinkName)
            {
                return atDbLinkName.Left;
            }

            return node.Name;
        }
    }
}
