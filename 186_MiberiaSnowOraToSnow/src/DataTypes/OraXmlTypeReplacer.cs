/*
 * Maps user-defined type nodes whose custom type kind decoration is XMLTYPE to the VARIANT type.
 * Nodes with any other decorated kind are not matched.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using static Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.Snow.OraToSnow.DataTypes
{
	[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
	public class OraXmlTypeReplacer : OraSingleReplaceAstDelegate<SqlUserDefinedType, SqlDataType, OraToSnowContext>
	{


		protected override Boolean IsApplicable(SqlUserDefinedType node, OraToSnowContext context)
		{
			Int32 actualTypeKind = Decorations.GetDecorationCustomTypeKind(node, context.ItemInstance);
			Utilities.OraCustomTypeUsageTransformationUtils.CustomTypeKind typeKindActual = (Utilities.OraCustomTypeUsageTransformationUtils.CustomTypeKind)actualTypeKind;
			if (typeKindActual != Utilities.OraCustomTypeUsageTransformationUtils.CustomTypeKind.XMLTYPE)
			{
				return false;
			}
			return true;
		}

		protected override SqlDataType NewNode(SqlUserDefinedType node, OraToSnowContext ctx)
		{
			// Any arguments of the original type are dropped, so the result is always a bare
			// VARIANT.
			return Sql.VariantType();
		}
	}
}
