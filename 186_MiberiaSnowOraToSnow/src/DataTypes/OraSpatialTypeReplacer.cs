/*
 * Replaces user-defined type nodes whose custom type kind decoration is SDO_GEOMETRY_TYPE with a
 * VARCHAR data type.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow.DataTypes
{
	[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
	public class OraSpatialTypeReplacer : OraSingleReplaceAstDelegate<SqlUserDefinedType, SqlDataType, OraToSnowContext>
	{
		protected override Boolean IsApplicable(SqlUserDefinedType node, OraToSnowContext context)
		{
			Int32 actualTypeKind = Decorations.GetDecorationCustomTypeKind(node, context.ItemInstance);
			var typeKindActual = (OraCustomTypeUsageTransformationUtils.CustomTypeKind)actualTypeKind;
			return typeKindActual == OraCustomTypeUsageTransformationUtils.CustomTypeKind.SDO_GEOMETRY_TYPE;
		}
		protected override SqlDataType NewNode(SqlUserDefinedType node, OraToSnowContext ctx)
		{
			// No length or other part of the original type is carried over; a bare VARCHAR alias
			// is emitted.
			return Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar));
		}
	}
}
