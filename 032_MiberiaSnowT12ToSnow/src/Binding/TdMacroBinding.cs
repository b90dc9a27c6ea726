/*
 * Registers a very-low-priority parametrizable-statement binding for T12 CREATE MACRO.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Binding;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.Binding
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TdMacroBinding : ParametrizableStatement<TdCreateMacro, PreProcessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Verylow;

        /// <summary>
        /// The macro's name is used as the symbol key for the statement.
        /// </summary>
        protected override ISqlName GetSymbolKey(TdCreateMacro node) => node.MacroName;
    }
}
