/*
 * Turns each alias parameter node met in full semantic analysis into one PgAliasForSymbol that
 * stores the alias name and the name of what it refers to. CreateSymbolData yields a single entry
 * holding the alias name, and CreateSymbol builds the symbol's key from that entry's name.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Pg.Loader;
using Miberia.Pg.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Pg.SymbolTable.Loader
{
    [Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
    public class PgAliasForLoader : SymbolLoaderDelegate<PgAliasParameter, PgSymbolLoaderContext>
    {
        public override int Priority { get { return 1; } }
        protected override IEnumerable<SymbolData> CreateSymbolData(PgAliasParameter node, PgSymbolLoaderContext ctx)
        {
            // The alias name is formatted the same way as a written referenced name, so the two
            // can be compared as plain strings.
            yield return new SymbolData(node.Name.GetName(NameFormat.SimpleQualified));
        }

        protected override Common.SymbolTable.Interfaces.ISymbol CreateSymbol(PgAliasParameter node, PgSymbolLoaderContext ctx, ref SymbolData data)
        {
            return new PgAliasForSymbol(ctx.Factory.KeyFactory.CreateKey(data.Name), 
                                        data.Name,
                                        GetReferencedSymbolName(node.VariableName));
        }

        private string GetReferencedSymbolName(Choice<SqlDollarExpression, SqlName> reference)
        {
            // Value2 is a written name such as a variable name.
            if (reference.HasValue2)
            {
                return reference.Value2.GetName(NameFormat.SimpleQualified);
            }
            // Otherwise the reference is positional, so the stored name is "$" plus the number's
            // text: a reference written as $2 gives "$2".
            return "$" + reference.Value1.Number.Text;
        }
    }
}
