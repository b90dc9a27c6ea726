/*
 * Converts Oracle PL parameter declarations into Snowflake parameter declarations. NewNode first
 * tries the row-type path: a parameter whose type the symbol resolver reports as row-type backed
 * becomes an OBJECT parameter with issue decorations. It keeps a default only when that default is
 * a NULL literal on an IN or default-mode parameter. Any other parameter is rebuilt with its
 * Snowflake name and its description unchanged. If it also has a default and a plain data type, it
 * is replaced by a fresh declaration carrying that type and default. Both paths get their names
 * from the same conversion.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Exported under the "Ora-&gt;Snow" contract so composition picks it up as an AST delegate for
/// that conversion.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraPlParameterDeclarationReplacer : OraSingleReplaceAstDelegate<OraPlParameterDeclaration, SqlParameterDeclaration, OraToSnowContext>
{
    /// <summary>
    /// Converts a parameter name to Snowflake naming: replaces the <tt>#</tt> character
    /// and quotes names that are reserved keywords, in uppercase.
    /// </summary>
    internal static string SnowflakeParameterName(string oracleName)
    {
        string normalized = NameManipulationUtils.ReplaceHashtagChar(oracleName);
        // A name that is already double-quoted after the hashtag replacement is returned as is, so
        // it is never quoted twice.
        if (CommonUtils.StartsAndEndsWithDoubleQuotes(normalized))
        {
            return normalized;
        }

        // The keyword check runs on the uppercase form. The quoted result is used only if the
        // check came back double-quoted; otherwise the name keeps its original casing. For
        // example, "amount" stays "amount".
        string quoted = CommonUtils.QuoteIfReservedKeyword(normalized.ToUpperInvariant());
        return CommonUtils.StartsAndEndsWithDoubleQuotes(quoted) ? quoted : normalized;
    }

    protected override SqlParameterDeclaration NewNode(OraPlParameterDeclaration node, OraToSnowContext ctx)
    {
        // The row-type path takes precedence: when it yields a node, the builder and the
        // default-value step are skipped.
        var rowType = TransformRowTypeBackedParameter(node, ctx);
        if (rowType != null)
        {
            return rowType;
        }

        var builder = new OraPlParameterDeclaration.Builder(node);
        BuildParts(node, ref builder, ctx);

        SqlParameterDeclaration result = builder.Build();
        // This runs after Build and may return a different declaration than the built one.
        result = AddDefaultValueTransformation(node, result);
        return result;
    }

    private SqlParameterDeclaration TransformRowTypeBackedParameter(OraPlParameterDeclaration node, OraToSnowContext ctx)
    {
        var parameter = node.ParameterDescription.Value;
        // A missing description or any non-row-type data type sends the parameter down the normal
        // path.
        if (parameter == null || !OraRecordsUtils.IsRowTypeBackedTypeAttribute(parameter.DataType, ctx.SymbolResolver))
        {
            return null;
        }

        var defaultClause = SafeRowTypeDefaultClause(parameter, out var unconvertibleDefault);
        // Row-type parameters always become OBJECT-typed, and only OUT or INOUT carry an explicit
        // mode.
        var newParameter = Sf.ParameterDeclaration(
            Sf.ObjectType(null),
            Sql.SimpleName((SqlIdent)SnowflakeParameterName(node)),
            SnowflakeParameterMode(parameter.Mode),
            defaultClause);

        // Every row-type parameter is flagged as not reimplementable. A default that could not be
        // kept gets a second issue naming the dropped expression.
        EwiProcessor.AddEwiDecoration(newParameter, ctx, IssueName.NotReimplementable);
        if (unconvertibleDefault != null)
        {
            EwiProcessor.AddEwiDecoration(newParameter, ctx, IssueName.Default, default, unconvertibleDefault.GetFriendlyName());
        }

        return newParameter;
    }

    private static ISqlParameterDefaultValue SafeRowTypeDefaultClause(OraPlParameterDescription description, out SqlExpr unconvertibleDefault)
    {
        unconvertibleDefault = null;
        var defaultExpression = description.DefaultExpression.Value?.Expression;
        if (defaultExpression == null)
        {
            return null;
        }

        // Only a NULL literal on an IN or default-mode parameter survives. Any other default, or
        // NULL on OUT or INOUT, is reported through unconvertibleDefault and dropped.
        if (description.Mode is ParameterModeKind.DefaultMode or ParameterModeKind.In &&
            defaultExpression is SqlLiteralExpr { Literal: { Kind: LiteralKind.NullLiteral } })
        {
            return Sql.DefaultClause(Sql.DefaultOptionExpression(defaultExpression));
        }

        unconvertibleDefault = defaultExpression;
        return null;
    }

    /// <summary>
    /// OUT and INOUT both map to Snowflake's OUT mode. IN and default mode give null, meaning no
    /// mode keyword.
    /// </summary>
    private static ISqlParameterMode SnowflakeParameterMode(ParameterModeKind mode) =>
        mode switch
        {
            ParameterModeKind.Out or ParameterModeKind.InOut => Sql.OutParameterMode(),
            _ => null,
        };

    private void BuildParts(OraPlParameterDeclaration node, ref OraPlParameterDeclaration.Builder builder, OraToSnowContext ctx)
    {
        builder.Name = Sql.SimpleName((SqlIdent)SnowflakeParameterName(node));
        // The description is carried over unchanged; only the name is converted.
        builder.ParameterDescription = (OraPlParameterDescription)node.ParameterDescription;
    }

    private static string SnowflakeParameterName(OraPlParameterDeclaration node) =>
        SnowflakeParameterName(node.Name.Value.GetName(NameFormat.Original));

    private SqlTypeAttribute TransformRowType(OraPlTypeAttributeAccess rowType, OraToSnowContext ctx)
    {
        var variantType = Sql.VariantType();
        var variantRef = Ora.PlDataTypeAttributeRef(variantType);
        EwiProcessor.AddEwiDecoration(variantRef, ctx, IssueName.TypeNotAvailableInCSharp, CommentPos.Before, rowType.Name.GetName(NameFormat.Original), variantType.Variant.Text, string.Empty);
        return variantRef;
    }

    private SqlTypeAttribute TransformRefType(OraPlDataTypeAttributeRef dataRef, OraToSnowContext ctx)
    {
        if (dataRef.DataType is SqlIntervalType intervalType)
        {
            return AddUnsupportedType(intervalType.GetName(NameFormat.Original), ctx);
        }

        return dataRef;
    }

    private SqlTypeAttribute AddUnsupportedType(string originalType, OraToSnowContext ctx)
    {
        var variantType = Sql.VariantType();
        var variantRef = Ora.PlDataTypeAttributeRef(variantType);
        return variantRef;
    }

    private SqlParameterDeclaration AddDefaultValueTransformation(OraPlParameterDeclaration node, SqlParameterDeclaration result)
    {
        OraPlParameterDescription parameterDescription = node.ParameterDescription.Value;
        // Both a default expression and a SqlDataTypeAttribute type are required. Otherwise the
        // built result is returned untouched.
        if (parameterDescription?.DefaultExpression.Value is { } defaultExpression
             && parameterDescription.DataType is SqlDataTypeAttribute dataTypeAttribute)
        {
            // The new declaration is made only from the data type, the converted name and the
            // default clause. Its mode argument is null.
            return Sf.ParameterDeclaration(
                dataTypeAttribute.DataType,
                Sql.SimpleName((SqlIdent)SnowflakeParameterName(node)),
                null,
                Sql.DefaultClause(Sql.DefaultOptionExpression(defaultExpression.Expression)));
        }

        return result;
    }
}
