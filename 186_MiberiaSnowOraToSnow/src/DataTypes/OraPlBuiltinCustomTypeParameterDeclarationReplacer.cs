/*
 * Flags PL parameter declarations in Oracle package specifications whose type is a URI type or a
 * user-defined type, leaving out OUT SYS_REFCURSOR parameters, collection types and the excluded
 * custom type kinds. IsApplicable does the selection from the parent chain, the parameter
 * description and type-node decorations. The base class then gets IssueName.OraType and the
 * upper-cased type name as the issue argument.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow.DataTypes
{
	[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
	public class OraPlBuiltinCustomTypeParameterDeclarationReplacer : BaseCommentOutEwiReplacer<OraPlParameterDeclaration, OraToSnowContext>
	{

		public override PriorityLevel SCPriority => PriorityLevel.Low;
		/// <summary>
		/// Custom type kinds that are never flagged here; the expression builds a new set on each
		/// access.
		/// </summary>
		private HashSet<OraCustomTypeUsageTransformationUtils.CustomTypeKind> NotApplicableElements => [OraCustomTypeUsageTransformationUtils.CustomTypeKind.XMLTYPE, OraCustomTypeUsageTransformationUtils.CustomTypeKind.USERDEFINEDTYPE, OraCustomTypeUsageTransformationUtils.CustomTypeKind.ANYDATA, OraCustomTypeUsageTransformationUtils.CustomTypeKind.SDO_GEOMETRY_TYPE];

		protected override Boolean IsApplicable(OraPlParameterDeclaration node, OraToSnowContext context)
		{
			// Parameters qualify only if some ancestor is an OraCreatePackage that is not an
			// OraCreatePackageBody (a specification, not a body) and if they have a parameter
			// description.
			if (!context.GetParents().Any(context, (_, element) => element is OraCreatePackage p && p is not OraCreatePackageBody) || !node.ParameterDescription.HasValue)
			{
				return false;
			}

			var dataType = node.ParameterDescription.Value?.DataType;
			// URI types are flagged at once, without the user-defined type checks below.
			if (dataType is OraPlDataTypeAttributeRef { DataType: OraUriType })
			{
				return true;
			}

			if (dataType is not OraPlDataTypeAttributeRef { DataType: SqlUserDefinedType ourSqlUserDefinedType })
			{
				return false;
			}

			// skip out SYS_REFCURSOR
			if (ourSqlUserDefinedType.TypeName.GetName(Miberia.AnsiSql.AST.NameFormat.Normalized | Miberia.AnsiSql.AST.NameFormat.IdentifierName).Equals("SYS_REFCURSOR", StringComparison.OrdinalIgnoreCase) && node.ParameterDescription.Value?.Out.HasValue == true)
			{
				return false;
			}

			// Collection types are not flagged; the decoration is read from the type node for the
			// current item instance.
			if (Decorations.GetDecorationIsCollectionType(ourSqlUserDefinedType, context.ItemInstance))
			{
				return false;
			}
			// The decoration's integer is cast to the enum, so, for example, a node decorated as
			// XMLTYPE returns false here.
			var typeKindActual = (OraCustomTypeUsageTransformationUtils.CustomTypeKind)Decorations.GetDecorationCustomTypeKind(ourSqlUserDefinedType, context.ItemInstance);
			return !NotApplicableElements.Contains(typeKindActual);
		}

		protected override IssueName IssueToApply(OraPlParameterDeclaration node, OraToSnowContext ctx)
		{
			return IssueName.OraType;
		}
		/// <summary>
		/// The single argument is the upper-cased type name, or an empty string when the parameter
		/// description's value is null.
		/// </summary>
		protected override String[] EwiArguments(OraPlParameterDeclaration node, OraToSnowContext ctx) => [node.ParameterDescription.Value?.DataType.GetTypeName().ToUpper() ?? String.Empty];

	}
}
