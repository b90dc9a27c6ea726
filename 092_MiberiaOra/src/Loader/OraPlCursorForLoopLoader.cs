/*
 * Adds the implicit record variable of a cursor FOR loop to the loop's anonymous inner scope. The
 * record symbol wraps a row-type access symbol tied to the cursor name, so members of the loop
 * variable are looked up through that cursor's row type.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.SymbolTable;

namespace Miberia.Ora.Loader
{
    [Export(NamedDelegateClassification.FullSemanticAnalysis, typeof(IExtensibleAstDelegate))]
    public class OraPlCursorForLoopLoader : AnonymousStatementScopeLoader<OraPlCursorForLoop, OraSymbolLoaderContext>
    {
        public override int Priority => 0;

        protected override void AddInnerScopeSymbol(OraPlCursorForLoop node, OraSymbolLoaderContext ctx, ref IScopeBuilder scope)
        {
            var recordTypeName = node.CursorName.GetName(NameFormat.SimpleQualified);
            // Value1 is the named-cursor form of the choice. For the other form it is null, and
            // the cursor name falls back to an empty string.
            var cursorName = node.CursorOrSelect.Value1?.CursorName.GetName(NameFormat.SimpleQualified) ?? string.Empty;

            // One key, built from the loop variable's name, is shared by the row-type access
            // symbol and the reference symbol that wraps it.
            var key = ctx.Factory.KeyFactory.CreateKey(recordTypeName);
            var implicitRecordType = new OraRowTypeAccessSymbol(key, recordTypeName, cursorName);
            var recordSymbol = new OraReferenceTypeSymbol(key, recordTypeName, implicitRecordType);
            scope.AddSymbol(recordSymbol);
        }
    }

}
