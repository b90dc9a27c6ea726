/*
 * Rewrites an Ora CREATE TYPE node for the target dialect and attaches an issue annotation to the
 * result. It first folds any ALTER TYPE attribute snapshot back into the type body. The snapshot
 * and its members flag are read from the original node (ctx.OriginalNode), keyed by
 * ctx.ItemInstance, and the rewritten node is built by copying that original node. Every snapshot
 * attribute type goes through the data-type mapper, which composition imports under the same
 * "Ora->Snow" name this class is exported under.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using static Miberia.Snow.OraToSnow.OraDecorations;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraCreateTypeReplacer : OraTopLevelObjectReplaceAstDelegate<SqlCreateType, SqlCreateType>
{
    /// <summary>
    /// Used by MapAttributeType for the data type of each snapshot attribute.
    /// </summary>
    private readonly ISqlDataTypeMapper dataTypeMapper;

    [ImportingConstructor]
    public OraCreateTypeReplacer([Import("Ora->Snow")] ISqlDataTypeMapper dataTypeMapper)
    {
        this.dataTypeMapper = dataTypeMapper;
    }

    protected override bool ReplaceTopLevel(SqlCreateType node, OraToSnowContext ctx, out SqlCreateType result)
    {
        // Without an original CREATE TYPE node there is no snapshot to read, so the incoming node
        // stays as the result and false reports that nothing was replaced.
        if ((ctx.OriginalNode as SqlCreateType) is not { } originalNode)
        {
            result = node;
            return false;
        }

        // When no fold applies, the incoming node is kept, and the annotations below are still
        // added to it.
        result = FoldEvolvedAttributes(originalNode, ctx) ?? node;

        // The issue name comes from the result's body, so a folded body decides the annotation
        // rather than the original body.
        var issueName = GetIssueDetails(result);
        EwiProcessor.AddEwiDecoration(result, ctx, issueName);

        // A snapshot means the attributes came from ALTER TYPE rather than the CREATE baseline, so
        // this annotation is added on top of the body-based one.
        if (originalNode.GetAlterTypeAttributeSnapshot(ctx.ItemInstance) != null)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.OracleAlterTypeAttributeNoBaseline);
        }

        return true;
    }

    /// <summary>
    /// Folds the ALTER TYPE attribute snapshot of the type back into its CreateTypeBody.
    ///
    /// Two paths:
    /// <list type="bullet">
    ///   <item>The snapshot has no inline members →
    ///         discard the Ora body and build a new CreateTypeBody with a Snowflake OBJECT type
    ///         holding one parameter per attribute.</item>
    ///   <item>Existing OBJECT body with an element list →
    ///         inject the attribute snapshot as new <c>SqlColumnDefinition</c>s, each data type passed
    ///         through the data-type mapper, followed by the body's non-column elements.</item>
    /// </list>
    /// Returns null when the node has no snapshot or no fold is applicable.
    /// </summary>
    private SqlCreateType FoldEvolvedAttributes(SqlCreateType node, OraToSnowContext ctx)
    {
        if (node.GetAlterTypeAttributeSnapshot(ctx.ItemInstance) is not { } attributes)
        {
            return null;
        }

        // Without inline members the original body is not read at all: each attribute becomes a
        // parameter named after its column with its mapped type, and the statement start is
        // rebuilt.
        if (!node.GetAlterTypeAttributeHasMembers(ctx.ItemInstance))
        {
            var parameters = attributes
                .Select(a => Sql.ParameterDeclarationValue(MapAttributeType(a.ColumnType!.Value, ctx), null, a.ColumnName))
                .Cast<SqlParameterDeclaration>()
                .ToList();

            var objectType = Sf.ObjectType(null)
                .Copy((Option<SqlParameterList>)Sql.ParameterList(true, parameters.ToSeq<SqlParameterDeclaration, SqlComma>(), true), null);

            var newBody = Sql.CreateTypeBody(
                null,
                Sql.CreateTypeDefinition(Sql.CreateTypePredefinedDefinition(objectType)),
                null);

            return node.Copy(Sql.CreateTypeStart(), null, (Option<SqlCreateTypeBaseBody>)newBody, ctx);
        }

        // The members path needs an Ora object definition whose body is an element list; any other
        // shape returns null, so the caller keeps the incoming node.
        if (node.CreateTypeBody.Value is not OraCreateTypeBody body) return null;
        if (body.TypeDefinition.Value is not OraCreateTypeObjectDefinition { DefinitionBody: SqlCreateTypeElementList elementList } objectDef) return null;

        var injectedElements = new List<SqlCreateTypeElement>();
        // Snapshot attributes come first, in snapshot order, and each keeps its own column
        // options.
        foreach (var attribute in attributes)
        {
            var injected = Sql.ColumnDefinition(
                attribute.ColumnName,
                MapAttributeType(attribute.ColumnType!.Value, ctx),
                attribute.ColumnOptions);
            injectedElements.Add(Sql.CreateTypeElement(
                new Choice<SqlTableElement, SqlCreateTypeCustomElement>(injected)));
        }
        // Only elements without a Value1 (not column definitions) are carried over, so the body's
        // old attribute columns are replaced by the snapshot; e.g. snapshot (A, B) over body
        // (column X, member F) gives A, B, F.
        foreach (var sourceElement in elementList.Elements)
        {
            if (!sourceElement.TypeElement.HasValue1) injectedElements.Add(sourceElement);
        }

        var newElementList = elementList.Copy(injectedElements.ToSeq<SqlCreateTypeElement, SqlComma>(), ctx);
        var newTypeDefinition = objectDef.Copy(newElementList, ctx);
        var newCreateTypeBody = body.Copy(
            null,
            null,
            null,
            null,
            null,
            (Option<SqlCreateTypeDefinition>)newTypeDefinition,
            null,
            ctx);

        return node.Copy(null, null, (Option<SqlCreateTypeBaseBody>)newCreateTypeBody, ctx);
    }

    private SqlDataType MapAttributeType(SqlDataType dataType, OraToSnowContext ctx)
    {
        // Types the mapper does not claim are returned as given, with no annotation.
        if (!dataTypeMapper.ShouldBeTransformed(dataType))
        {
            return dataType;
        }

        var mapped = dataTypeMapper.Transform(dataType, ctx, false);

        // The RowId test is made on the source type, not the mapped one, and its annotation is
        // placed after the mapped type.
        if (dataType.Value == SqlType.RowId)
        {
            EwiProcessor.AddEwiDecoration(mapped, ctx, IssueName.OracleRowidTypeConvertedAsVarcharWithMaxLength, CommentPos.After);
        }

        return mapped;
    }

    /// <summary>
    /// A body that is not an OraCreateTypeBody gets the baseline-unavailable issue. An Ora object
    /// or subtype definition gets its matching converted issue. Any other definition gets the
    /// baseline-and-body-unavailable issue.
    /// </summary>
    private static IssueName GetIssueDetails(SqlCreateType node)
    {
        if (node.CreateTypeBody.Value is not OraCreateTypeBody body)
        {
            return IssueName.OracleUdtBaselineUnavailable;
        }

        return body.TypeDefinition.Value switch
        {
            OraCreateTypeObjectDefinition => IssueName.OracleUdtObjectTypeConverted,
            OraCreateTypeSubtypeDefinition => IssueName.OracleUdtSubtypeConverted,
            _ => IssueName.OracleUdtBaselineAndBodyUnavailable,
        };
    }
}
