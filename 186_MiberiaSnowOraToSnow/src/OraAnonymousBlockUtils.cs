/*
 * Builds the VARIANT variable declarations an anonymous block needs, based on decorations found on
 * the context's top block and item. Each declaration stands alone with its own semicolon.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
	[Export(typeof(OraAnonymousBlockUtils))]
	public class OraAnonymousBlockUtils
	{
		private const string ErrorResults = "error_results";
		private const string CallResults = "call_results";

		/// <summary>
		/// Adds error_results and then call_results, each only when its decoration is present. When
		/// neither is present the list is empty.
		/// </summary>
		public List<SqlDeclarationItemWithSemiColon> CreateVarAnonymousBlock(OraToSnowContext ctx)
		{
			var elements = new List<SqlDeclarationItemWithSemiColon>();

			if (Decorations.IsAnonymousErrorResultDeclaration(ctx.TopBlock, ctx.ItemInstance))
			{
				CreateVarDeclaration(elements, ErrorResults);
			}

			if (Decorations.IsAnonymousCallResultDeclaration(ctx.TopBlock, ctx.ItemInstance))
			{
				CreateVarDeclaration(elements, CallResults);
			}

			return elements;
		}

		private void CreateVarDeclaration(List<SqlDeclarationItemWithSemiColon> elements, string varName)
		{
			var sqlEmit = SqlEmit.Instance;

			// A single-name, VARIANT-typed local variable with no default value.
			var varDeclaration = sqlEmit.LocalVariableDeclare(sqlEmit.NameList(new List<SqlName> { sqlEmit.SimpleName(varName) }), sqlEmit.DataTypeAttribute(SqlEmit.Instance.VariantType()), null);
			elements.Add(sqlEmit.DeclarationItemWithSemiColon(varDeclaration));
		}
	}
}
