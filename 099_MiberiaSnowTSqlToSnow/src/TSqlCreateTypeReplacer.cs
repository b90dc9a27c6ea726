/*
 * Specializes the shared CREATE TYPE replacer at high priority for the TSql and Sy pipelines,
 * handling only types that have a body. A body built FROM a base type is rebuilt, for a simple
 * data type, as a generic simple data type and then passed to the base TransformWithDataType. Any
 * other body keeps the node unchanged, with its children skipped and an EWI for a type created
 * from a CLR object.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow.CreateType;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlCreateTypeReplacer : SqlCreateTypeReplacer
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(SqlCreateType node, ToSnowContext context)
    {
        return node.CreateTypeBody.HasValue;
    }

    protected override void BeforeChildren(SqlCreateType node, ToSnowContext ctx)
    {
        // Only a FROM body has children that need transforming, because the other bodies are
        // returned untouched.
        if (node.CreateTypeBody.Value is not TSqlCreateTypeFromBody)
        {
            ctx.Visitor.SkipChildren();
        }
        // The base BeforeChildren runs whether or not the children are skipped.
        base.BeforeChildren(node, ctx);
    }

    protected override SqlCreateType NewNode(SqlCreateType node, ToSnowContext ctx)
    {
        if (node.CreateTypeBody.Value is TSqlCreateTypeFromBody createFromBody)
        {
            SqlDataType type = createFromBody.Type;
            if (type is TSqlSimpleDataType sdt)
            {
                // A type written without a size passes null as its size.
                var size = sdt.DataTypeSize.HasValue ? sdt.DataTypeSize.Value : null;
                // Keyword aliases are re-emitted by casting their Kind to the emitter's alias
                // enum, and any other alias object is reused as it is.
                var simpleDataType = sdt.TypeAlias switch
                {
                    SqlTypeAliasKeyword alias => SqlEmit.Instance.TypeAliasKeyword((SqlTypeAlias)alias.Kind),
                    TSqlTypeAliasKeyword alias => TSqlEmit.Instance.TypeAliasKeyword((TSqlTypeAlias)alias.Kind),
                    _ => sdt.TypeAlias
                };
                type = SqlEmit.Instance.SimpleDataType(simpleDataType, size);
            }
            // Data types other than simple ones reach the base transform unchanged.
            return base.TransformWithDataType(node, type, ctx);
        }
        EwiProcessor.AddEwiDecoration(node, ctx, IssueName.CreateTypeFromCommonLanguageRuntimeObject);
        return node;
    }
}
