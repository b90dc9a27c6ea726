/*
 * Supplies the binding rules for this conversion through one shared instance. No function call
 * counts as a UDF, and no single name counts as a table column. A name is a parameter or local
 * variable only when its resolved symbol is one.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow
{
    [ExcludeFromCodeCoverage]
    public class BQBindingManager : BindingManager
    {
        private static BQBindingManager instance = new BQBindingManager();

        private BQBindingManager(){}

        public static BQBindingManager Instance
        {
            get { return instance; }
        }

        public override bool IsUdfFunction(SqlFunctionExpr node, PreProcessContext ctx)
        {
            return false;
        }

        public override bool IsParameterOrLocalVariable(string parentName, string symbolName, PreProcessContext ctx)
        {
            // Example: parent proc and symbol x resolve as proc.x, while a null or empty parent
            // resolves x alone.
            string fullName = string.IsNullOrEmpty(parentName) ? symbolName : $"{parentName}.{symbolName}";
            ISqlSymbol symbol = ctx.SymbolResolver.GetSymbol<ISqlSymbol>(fullName);
            return symbol is ILocalVariableSymbol || symbol is IParameterSymbol;
        }

        protected override bool IsSingleAccessAColumnInTable(ISqlName name, IAnsiSymbolResolver resolver)
        {
            //this makes no sense in BQ
            return false;
        }
    }
}
