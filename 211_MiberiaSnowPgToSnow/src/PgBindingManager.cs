/*
 * Supplies one shared binding manager for the PostgreSQL-to-Snow conversion by overriding three
 * checks of the base BindingManager. User-defined function detection and single-name column lookup
 * are switched off. A name counts as a local variable or parameter when the symbol resolver maps
 * it to a parameter, a local variable or a Pg alias-for symbol.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Pg.Script.Ast;
using Miberia.Snow.Constants;

namespace Miberia.Snow.PgToSnow
{
    [ExcludeFromCodeCoverage]
    public class PgBindingManager : BindingManager
    {
        private static PgBindingManager instance = new PgBindingManager();

        protected PgBindingManager()
        {
        }

        public static PgBindingManager Instance
        {
            get
            {
                return instance;
            }
        }

        public override bool IsUdfFunction(SqlFunctionExpr node, PreProcessContext ctx)
        {
            return false;
        }

        public override bool IsLocalVariableOrParameter(ICompound node, PreProcessContext context)
        {
            var nodeName = NameManipulationUtils.GetNodeName(node as SqlExpr);
            // The name is looked up through a key built from it, so a missing symbol or a symbol
            // of any other kind gives false.
            object symbol = context.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(nodeName));
            return symbol is ParameterSymbol || symbol is LocalVariableSymbol || symbol is Miberia.Pg.SymbolTable.PgAliasForSymbol;
        }

        protected override bool IsSingleAccessAColumnInTable(ISqlName name, IAnsiSymbolResolver resolver)
        {
            return false;
        }
    }
}
