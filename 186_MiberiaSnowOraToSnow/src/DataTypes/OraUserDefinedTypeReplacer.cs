/*
 * Selects user-defined type nodes decorated as USERDEFINEDTYPE. It skips built-in package types
 * that have no record fields in the describe catalog, and it skips collections. A selected node is
 * returned unchanged. Its only effect is a counter increment when a local, public or implicit
 * schema symbol is found for it.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow.DataTypes
{
	[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
	public class OraUserDefinedTypeReplacer : OraSingleReplaceAstDelegate<SqlUserDefinedType, SqlDataType, OraToSnowContext>
	{
		protected override Boolean IsApplicable(SqlUserDefinedType node, OraToSnowContext context)
		{
			Int32 actualTypeKind = Decorations.GetDecorationCustomTypeKind(node, context.ItemInstance);

			OraCustomTypeUsageTransformationUtils.CustomTypeKind typeKindActual = (OraCustomTypeUsageTransformationUtils.CustomTypeKind)actualTypeKind;
			if (typeKindActual != OraCustomTypeUsageTransformationUtils.CustomTypeKind.USERDEFINEDTYPE)
			{
				return false;
			}
			var typeName = node.TypeName.GetName(Miberia.AnsiSql.AST.NameFormat.Normalized | Miberia.AnsiSql.AST.NameFormat.IdentifierName);
			// A built-in package type stays eligible only if the describe catalog lists record
			// fields for it.
			if (OraBuiltInPackageUtils.IsBuiltInPackageCustomType(typeName, context.SymbolResolver) && !OraBuiltInDescribeTypeCatalog.TryGetRecordFields(context.SymbolResolver, typeName, out _))
			{
				return false;
			}

			if (OraCollectionHelper.IsCollection(context.SymbolResolver, typeName))
			{
				return false;
			}
			return true;
		}

		protected override SqlDataType NewNode(SqlUserDefinedType node, OraToSnowContext ctx)
		{
			var schemaSymbol = OraCustomTypeUsageTransformationUtils.GetLocalPublicImplicitSchemaSymbol(node, ctx);
			if (schemaSymbol is not null)
			{
				SourceCalculator.Add("TypeReferencesFound");
			}
			// Returning the same node leaves the type text as written.
			return node;
		}
	}
}
