/*
 * Rewrites an Oracle object CREATE TYPE whose members the classifier accepts into a Snowflake
 * CREATE OR REPLACE TYPE with an object body built from resolved attributes. It declines any node
 * that has an ALTER TYPE attribute snapshot recorded. When the original node also classifies and
 * has the same attribute count, its attributes are resolved and the current ones are passed as
 * follow-up signals. Otherwise the current attributes are resolved alone. Warnings for an
 * unresolvable attribute or a nested type inlined as an object are added to the copy.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraCreateTypeObjectWithMembersReplacer
    : OraTopLevelObjectReplaceAstDelegate<SqlCreateType, SqlCreateType>
{
    private readonly OraNestedAttributeResolver nestedAttributeResolver;

    [ImportingConstructor]
    public OraCreateTypeObjectWithMembersReplacer(OraNestedAttributeResolver nestedAttributeResolver)
    {
        this.nestedAttributeResolver = nestedAttributeResolver;
    }

    public override PriorityLevel SCPriority
    {
        // VeryLow, one step below the Low reported by the collection replacer.
        get { return PriorityLevel.VeryLow; }
    }

    protected override bool IsApplicable(SqlCreateType node, OraToSnowContext context)
    {
        // Any recorded snapshot makes this delegate decline, whatever the members are.
        if (OraDecorations.GetAlterTypeAttributeSnapshot(node, context.ItemInstance) is not null)
        {
            return false;
        }

        return OraObjectTypeMemberClassifier.TryClassify(node, out _);
    }

    protected override bool ReplaceTopLevel(SqlCreateType node, OraToSnowContext ctx, out SqlCreateType result)
    {
        // Preset so the out parameter is assigned on the early false return.
        result = node;

        if (!OraObjectTypeMemberClassifier.TryClassify(node, out var members))
        {
            return false;
        }

        var attrs = members.Attributes;
        List<SqlColumnDefinition> followUpAttrsForSignals = null;
        // Counts must match. For example, an original with 3 attributes and a current type with 4
        // falls back to the 4 current attributes with null signals.
        if (ctx.OriginalNode is SqlCreateType originalType
            && OraObjectTypeMemberClassifier.TryClassify(originalType, out var oldMembers)
            && oldMembers.Attributes.Count == members.Attributes.Count)
        {
            attrs = oldMembers.Attributes;
            followUpAttrsForSignals = members.Attributes;
        }

        var resolvedFields = nestedAttributeResolver.ResolveAttributes(
            attrs,
            followUpAttrsForSignals,
            ctx,
            EwiProcessor,
            OraNestedAttributeResolver.NewVisitedSet(node.TypeName.GetName(NameFormat.AsSimpleId)),
            out string unresolvableAttributeName,
            out string inlinedTypeWithMembers);

        // The resolved fields, in the order the resolver returns them, become the Snowflake object
        // type.
        var objectType = OraObjectTypeBuilder.Build(resolvedFields);

        var snowBody = Sql.CreateTypeBody(
            null,
            Sql.CreateTypeDefinition(
                Sql.CreateTypePredefinedDefinition(objectType)));

        // Same copy shape as the collection replacer: an OR REPLACE start, a null type name and
        // the new predefined body.
        result = node.Copy(
            typeStart: Sql.CreateTypeStart(
                Sequence.Create<SqlStartOption>(
                    Sql.OrReplace())),
            typeName: null,
            createTypeBody: (Option<SqlCreateTypeBaseBody>)snowBody);

        if (unresolvableAttributeName is not null)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.UnresolvableObjectAttribute, CommentPos.Below,
                unresolvableAttributeName);
        }

        if (inlinedTypeWithMembers is not null)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.NestedTypeInlinedAsObject, CommentPos.Below,
                inlinedTypeWithMembers);
        }

        return true;
    }
}
