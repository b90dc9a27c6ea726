/*
 * Builds symbols for local variable declarations. Each declared name gets its own entry, and all
 * of them share the declared type. A plain data type is resolved by the context's type analyzer
 * and gives a LocalVariableSymbol. A name followed by a percent-type suffix gives a
 * PgTypeAccessSymbol, which is wrapped in a PgReferenceTypeSymbol.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Pg.Loader;
using Miberia.Pg.Sql.Ast;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Pg.SymbolTable.Interfaces;

namespace Miberia.Pg.SymbolTable.Loader
{
    [Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
    public class PgLocalVariableDeclarationLoader : SymbolLoaderDelegate<PgLocalVariableDeclare, PgSymbolLoaderContext>
    {
        public override int Priority { get { return 1; } }
        protected override IEnumerable<SymbolData> CreateSymbolData(PgLocalVariableDeclare node, PgSymbolLoaderContext ctx)
        {
            // One entry per listed name: a declaration naming a and b yields two entries.
            // CreateSymbol is then called for each entry with the same node.
            return node.VariablesNames.Names.Select(name => new SymbolData(name.GetName(NameFormat.SimpleQualified)));
        }

        protected override Common.SymbolTable.Interfaces.ISymbol CreateSymbol(PgLocalVariableDeclare node, PgSymbolLoaderContext ctx, ref SymbolData data)
        {
            var varType = GetLocalVariableType(node, ctx) ;
            // Access symbols are wrapped rather than stored as a type. A null or any other
            // ISqlSymbolType becomes the type of a LocalVariableSymbol, and the "as" cast turns
            // non-SqlSymbolType values into null.
            if (varType is IPgAccessSymbol asec)
            {
                return new PgReferenceTypeSymbol(data.Key, data.Name, asec);
            }
            return new LocalVariableSymbol(data.Key, data.Name, varType as SqlSymbolType);
        }

        private ISqlSymbolType GetLocalVariableType(PgLocalVariableDeclare node, PgSymbolLoaderContext ctx)
        {
            if (node.DataType.Value is SqlDataTypeAttribute dataType)
            {
                return ctx.TypeAnalyzer.CreateType(dataType.DataType);
            }

            if (node.DataType.Value is PgPercRowTypeOrTypeAttribute type)
            {
                var elementName = type.Name.GetName(NameFormat.SimpleQualified);
                // For a name t.col with type text TYPE, this gives the name and key "t.col%TYPE",
                // and the element name "t.col".
                var accessName = $"{elementName}%{type.Type.Text}";
                return new PgTypeAccessSymbol(ctx.Factory.KeyFactory.CreateKey(accessName), accessName, elementName);
            }
            // Any other data type form leaves the variable with a null type.
            return null;
        }
    }
}
