/*
 * Declares the counter of a PL/SQL FOR loop as a local variable of the predefined Number type,
 * named by the iterand's simple qualified name.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Ora.Loader
{
    [Export(NamedDelegateClassification.FullSemanticAnalysis, typeof(IExtensibleAstDelegate))]
    public class OraPlForLoopLoader : SymbolLoaderDelegate<OraPlForLoopStatement, OraSymbolLoaderContext>
    {
        public override int Priority => 1;

        protected override IEnumerable<SymbolData> CreateSymbolData(OraPlForLoopStatement node, OraSymbolLoaderContext ctx)
        {
            // Only the first iteration control in the sequence is checked. When it is an
            // OraPlSteppedControl, one symbol entry is yielded; otherwise the sequence is empty
            // and no counter is declared.
            if (node.Iterator.IterationCtlSeq.First.IterationControl is OraPlSteppedControl)
            {
                yield return new SymbolData(node.Iterator.IterandDecl.PlsIdentifier.GetName(NameFormat.SimpleQualified));
            }
        }

        protected override ISymbol CreateSymbol(OraPlForLoopStatement node, OraSymbolLoaderContext ctx, ref SymbolData data)
        {
            // No declared type is read from the node, so every counter declared here is typed as
            // Number.
            var numberType = SqlPredefinedTypes.Number;
            return new LocalVariableSymbol(data.Key, data.Name, numberType);
        }
    }
}
