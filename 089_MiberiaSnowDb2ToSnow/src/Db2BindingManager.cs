/*
 * A single shared DB2 binding manager that narrows three name-binding checks. Function calls are
 * never treated as UDFs, and single names are never resolved as table columns. A qualified name
 * counts as a parameter or local variable when its left part names a labeled block recorded in the
 * DB2 pre-process context.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.Db2ToSnow
{
    [ExcludeFromCodeCoverage]
    
	public class Db2BindingManager : BindingManager
	{
		private static Db2BindingManager instance = new Db2BindingManager();
		private Db2BindingManager()
			: base()
		{
		}
		public static new Db2BindingManager Instance
		{
			get { return instance; }
		}

		public override bool IsUdfFunction(SqlFunctionExpr node, PreProcessContext ctx)
		{
			return false;
		}

		protected override bool IsSingleAccessAColumnInTable(ISqlName name, IAnsiSymbolResolver resolver)
		{
			return false;
		}

		protected override bool IsQualifiedParameterOrLocalVariable(ISqlName node, PreProcessContext ctx)
		{
			// Other contexts, or names that are not qualified, fall back to the base rule.
			if (ctx is not Db2ToSnowPreProcessContext context || node is not SqlQualifiedNameExpr name)
			{
				return base.IsQualifiedParameterOrLocalVariable(node, ctx);
			}

			var leftName = name.Left;

			// The key is the upper-case form of the left name, and LabelBlocks uses the default
			// case-sensitive comparer. Keys must therefore be stored upper-case: L1.X matches the
			// key "L1" but not "l1".
			if (leftName is not null && context.LabelBlocks.ContainsKey(leftName.GetName(NameFormat.UpperCase)))
			{
				return true;
			}

			return base.IsQualifiedParameterOrLocalVariable(node, ctx);
		}
	}
}
