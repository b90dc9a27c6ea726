/*
 * Turns a PL/SQL variable declaration into one symbol per declared name. GetLocalVariableType
 * either analyses a plain data type or builds a named access symbol for an attribute form. Access
 * symbols are wrapped in a reference type symbol; everything else becomes a local variable.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;

namespace Miberia.Ora.Loader
{
    [Export(NamedDelegateClassification.FullSemanticAnalysis, typeof(IExtensibleAstDelegate))]
    public class OraPlVariableDeclarationLoader : SymbolLoaderDelegate<OraPlVariableDeclaration, OraSymbolLoaderContext>
    {
        public override int Priority => 1;

        protected override IEnumerable<SymbolData> CreateSymbolData(OraPlVariableDeclaration node, OraSymbolLoaderContext ctx)
        {
            // A declaration listing several names yields one entry per name. Because CreateSymbol
            // derives the type from the node rather than the entry, all those names get the same
            // type.
            return node.VariablesNames.Names.Select(name => new SymbolData(name.GetName(NameFormat.SimpleQualified)));
        }

        protected override ISymbol CreateSymbol(OraPlVariableDeclaration node, OraSymbolLoaderContext ctx, ref SymbolData data)
        {
            var type = GetLocalVariableType(node, ctx);
            // An access-symbol type makes the variable a reference type symbol, so it resolves
            // through the object it names rather than holding a concrete type.
            if (type is IOraAccessSymbol accessSymbol)
            {
                return new OraReferenceTypeSymbol(data.Key, data.Name, accessSymbol);
            }

            // The as-cast gives null for any type that is not an SqlSymbolType, including the null
            // returned for an unmatched data type form.
            return new LocalVariableSymbol(data.Key, data.Name, type as SqlSymbolType);
        }

        private ISqlSymbolType GetLocalVariableType(OraPlVariableDeclaration node, SqlSymbolLoaderContext ctx)
        {
            switch (node.DataType.Value)
            {
                case OraPlDataTypeAttributeRef attributeRef:
                    return ctx.TypeAnalyzer.CreateType(attributeRef.DataType);

                case OraPlTypeAttributeAccess attributeAccess:
                    var name = attributeAccess.Name.GetName(NameFormat.SimpleQualified);
                    // The identifier joins the referenced name and the keyword text with a percent
                    // sign. For example, name "emp" and keyword text "TYPE" give "emp%TYPE".
                    var identifier = $"{name}%{attributeAccess.Keyword.Text}";
                    var key = ctx.Factory.KeyFactory.CreateKey(identifier);
                    // Only the Type keyword builds an OraTypeAccessSymbol; every other keyword
                    // kind builds an OraRowTypeAccessSymbol. Both are keyed and named by the
                    // identifier built above.
                    ISqlSymbolType aliasedType =
                        attributeAccess.Keyword.Kind != Miberia.Ora.Sql.Ast.Keyword.Type
                        ? new OraRowTypeAccessSymbol(key, identifier, name)
                        : new OraTypeAccessSymbol(key, identifier, name);

                    return aliasedType;
            }

            // Any data type form other than the two handled above yields null.
            return null;
        }
    }
}
