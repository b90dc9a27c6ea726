/*
 * Swaps a user-defined type node for a VARIANT data type node, but only when the node's decorated
 * custom-type kind is ANYDATA. The applicability check decides and NewNode builds the replacement.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;

namespace Miberia.Snow.OraToSnow.DataTypes;

/// <summary>
/// Ora Anydata Type Replacer
/// This class replaces Anydata data type with Variant data type.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraAnydataTypeReplacer : OraSingleReplaceAstDelegate<SqlUserDefinedType, SqlDataType, OraToSnowContext>
{
    /// <summary>
    /// Reads the kind recorded on the node for the current item instance. Any other kind makes this
    /// replacer not apply.
    /// </summary>
    protected override bool IsApplicable(SqlUserDefinedType node, OraToSnowContext context)
        => node.GetDecorationCustomTypeKind(context.ItemInstance) == (int)Utilities.OraCustomTypeUsageTransformationUtils.CustomTypeKind.ANYDATA;

    /// <summary>
    /// Ignores the input node entirely, so the result keeps none of the original type's details.
    /// </summary>
    protected override SqlDataType NewNode(SqlUserDefinedType node, OraToSnowContext ctx) =>
        Sql.VariantType();
}
