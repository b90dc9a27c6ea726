using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Converts an Oracle PL/SQL parameter declaration
/// (<c>OraPlParameterDescription</c>):
///
///  • keeps the OUT modifier only inside an executable procedural object
///    targeting Snowflake Scripting (which takes IN or OUT, not IN OUT or NOCOPY);
///  • replaces a parameter type that names a built-in package collection
///    with an array type marked with an EWI.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraParameterDescriptionReplacer
    : OraSingleReplaceAstDelegate<
        OraPlParameterDescription, OraPlParameterDescription,
        OraToSnowContext>
{
    // A nested routine's parameters are OraNestedProceduresParameterDescriptionReplacer's (it flags NOCOPY); rebuilding them again drops its issue.
    protected override bool IsApplicable(OraPlParameterDescription node, OraToSnowContext context)
        => !context.IsNestedProcedure;

    protected override OraPlParameterDescription NewNode(
        OraPlParameterDescription node, OraToSnowContext ctx)
    {
        // A non-short-circuit '&' is used, so both checks are always evaluated. OUT is kept only
        // when both are true.
        var isOut = ctx.ProceduralContext.Is(ProceduralScope.ProceduralObjectKind.None) &
            ctx.ProceduralContext.To(TargetLanguages.SnowScript);

        // An empty modifier drops OUT from the rebuilt declaration. The cast below turns the
        // Option into a presence flag.
        Option<SqlKeyword> modifier = isOut ? node.Out : Option<SqlKeyword>.Empty;

        var dataType = MapBuiltInPackageCollectionType(node.DataType, ctx);
        var plParameterDescription = Ora.PlParameterDescription(
            dataType,
            null, (bool)modifier, null,
            (OraPlDefaultExprAssign)node.DefaultExpression);
        return plParameterDescription;
    }

    /// <summary>
    /// Replaces a type reference naming a built-in package collection with
    /// an array type, marked with an EWI. Anything else is returned
    /// untouched.
    /// </summary>
    private SqlTypeAttribute MapBuiltInPackageCollectionType(
        SqlTypeAttribute dataType, OraToSnowContext ctx)
    {
        // Matches only a type reference to a user-defined type whose friendly name resolves to a
        // built-in package collection. Every other data type passes through unchanged.
        if (dataType is OraPlDataTypeAttributeRef dataTypeRef &&
            dataTypeRef.DataType is SqlUserDefinedType userDefinedType &&
            OraBuiltInPackageUtils.IsBuiltInPackageCollection(
                userDefinedType.TypeName.GetName(NameFormat.FriendlyName),
                ctx.SymbolResolver))
        {
            // The array has no element type. The EWI carries the original type name so the loss of
            // that type stays visible in the output.
            var arrayTypeRef = Sf.ArrayType(null, null, null);
            EwiProcessor.AddEwiDecoration(arrayTypeRef, ctx,
                IssueName.OraBuiltInPackageNestedTableUsedAsParameterType,
                CommentPos.Above,
                userDefinedType.TypeName.GetName(NameFormat.FriendlyName));

            return Ora.PlDataTypeAttributeRef(arrayTypeRef, null, null);
        }

        return dataType;
    }
}
