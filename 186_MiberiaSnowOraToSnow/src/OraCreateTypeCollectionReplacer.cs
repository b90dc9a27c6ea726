/*
 * Rewrites an Oracle CREATE TYPE whose body is an array-or-table collection definition with a
 * data-type element into a Snowflake CREATE OR REPLACE TYPE whose body is an ARRAY of the
 * converted element type. IsApplicable and ReplaceTopLevel walk the same chain (type body, type
 * definition, collection definition, element datatype attribute), so the two stay in step. The
 * element type comes from a widening decoration on the original node when one is recorded. It is
 * then mapped by the injected data-type mapper, resolved through the nested attribute resolver if
 * it is user-defined, or kept as is. Warnings are attached to the rewritten copy afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Exported under the "Ora-&gt;Snow" contract as an AST delegate, so composition picks it up for
/// that conversion pair.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraCreateTypeCollectionReplacer
    : OraTopLevelObjectReplaceAstDelegate<SqlCreateType, SqlCreateType>
{
    private readonly ISqlDataTypeMapper DataTypeMapper;
    private readonly OraNestedAttributeResolver nestedAttributeResolver;

    [ImportingConstructor]
    public OraCreateTypeCollectionReplacer(
        [Import("Ora->Snow")] ISqlDataTypeMapper dataTypeMapper,
        OraNestedAttributeResolver nestedAttributeResolver)
    {
        DataTypeMapper = dataTypeMapper;
        this.nestedAttributeResolver = nestedAttributeResolver;
    }

    public override PriorityLevel SCPriority
    {
        // Reported as Low, whereas the object-with-members replacer reports VeryLow.
        get { return PriorityLevel.Low; }
    }

    protected override bool IsApplicable(SqlCreateType node, OraToSnowContext context)
    {
        var typeBody  = node.CreateTypeBody.Value as OraCreateTypeBody;
        var typeDef   = typeBody?.TypeDefinition.Value;
        var collBody  = typeDef?.DefinitionBody as OraCreateTypeArrayOrTableDefinition;
        // Any missing link in the chain yields null, and so false. The result is true only when
        // the element datatype is a SqlDataTypeAttribute.
        return collBody?.DefinitionDatatype is SqlDataTypeAttribute;
    }

    protected override bool ReplaceTopLevel(SqlCreateType node, OraToSnowContext ctx, out SqlCreateType result)
    {
        var typeBody = node.CreateTypeBody.Value as OraCreateTypeBody;
        var typeDef = typeBody?.TypeDefinition.Value;
        var collBody = typeDef?.DefinitionBody as OraCreateTypeArrayOrTableDefinition;
        // Repeats the IsApplicable test. On failure the node is handed back unchanged, and false
        // reports that nothing was replaced.
        if (collBody?.DefinitionDatatype is not SqlDataTypeAttribute attr)
        {
            result = node;
            return false;
        }

        // Resolve current element type (handles widened ALTER from %TYPE to varchar(N)).
        var elementDataType = attr.DataType;
        // The widening lookup is keyed on the original node. If that node is not a SqlCreateType,
        // or no widened type is recorded (null), the attribute's own type is kept.
        if (ctx.OriginalNode is SqlCreateType originalTypeForWidening)
        {
            var widenedElementType = OraDecorations.GetAlterTypeCollectionElementType(
                originalTypeForWidening,
                ctx.ItemInstance);
            if (widenedElementType is not null)
            {
                elementDataType = widenedElementType;
            }
        }

        string unresolvableElementName = null;
        string inlinedTypeWithMembers = null;
        SqlDataType snowElementType;
        // Three-way choice. Types the mapper claims are transformed by it. User-defined types go
        // through the nested resolver, which may also report an unresolvable name or an inlined
        // type. Anything else passes through untouched.
        if (DataTypeMapper.ShouldBeTransformed(elementDataType))
        {
            snowElementType = DataTypeMapper.Transform(elementDataType, ctx);
        }
        else if (elementDataType is SqlUserDefinedType userElementType)
        {
            snowElementType = ResolveElementType(node, userElementType, ctx,
                out unresolvableElementName, out inlinedTypeWithMembers);
        }
        else
        {
            snowElementType = elementDataType;
        }

        // Parentheses are emitted only when there is an element type, so a null element type
        // yields a bare ARRAY with no inner type.
        var arrayType = Sf.ArrayType(
            lpar: snowElementType != null,
            innerType: snowElementType,
            rpar: snowElementType != null);

        var snowBody = Sql.CreateTypeBody(
            null,
            Sql.CreateTypeDefinition(
                Sql.CreateTypePredefinedDefinition(arrayType)));

        // The copy swaps in an OR REPLACE start option, passes null for the type name and replaces
        // the body with the array definition.
        result = node.Copy(
            typeStart: Sql.CreateTypeStart(
                Sequence.Create<SqlStartOption>(
                    Sql.OrReplace())),
            typeName: null,
            createTypeBody: (Option<SqlCreateTypeBaseBody>)snowBody);

        // The VARRAY size limit text is carried into the warning because the generated array type
        // has no size argument.
        if (collBody.DefinitionStart.HasValue2
            && collBody.DefinitionStart.Value is OraCreateTypeVarrayStart varrayStart)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.VarrayLimitIgnored, CommentPos.Below,
                varrayStart.SizeLimit.Text);
        }

        // Warnings go on the result rather than the input node, so they travel with the emitted
        // statement.
        if (unresolvableElementName is not null)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.UnresolvableCollectionElement, CommentPos.Below,
                unresolvableElementName);
        }

        if (inlinedTypeWithMembers is not null)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.NestedTypeInlinedAsObject, CommentPos.Below,
                inlinedTypeWithMembers);
        }

        return true;
    }

    private SqlDataType ResolveElementType(
        SqlCreateType node,
        SqlUserDefinedType elementType,
        OraToSnowContext ctx,
        out string unresolvableElementName,
        out string inlinedTypeWithMembers)
    {
        // The visited set compares names case-insensitively and is seeded with the owning type's
        // name for the resolver. A null or empty name is not added.
        var visited = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var owningTypeName = node.TypeName.GetName(NameFormat.AsSimpleId);
        if (!string.IsNullOrEmpty(owningTypeName))
        {
            visited.Add(owningTypeName);
        }

        return nestedAttributeResolver.Resolve(elementType, ctx, EwiProcessor, visited,
            out unresolvableElementName, out inlinedTypeWithMembers);
    }
}
