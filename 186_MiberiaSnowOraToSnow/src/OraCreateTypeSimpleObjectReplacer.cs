/*
 * Replaces an Ora CREATE TYPE with a CREATE OR REPLACE TYPE whose body is a single predefined
 * OBJECT type. This applies when the original body is a plain list of typed attribute columns, or
 * when its ALTER TYPE attribute snapshot has no inline members. IsApplicable gates the node.
 * ReplaceTopLevel then takes the attribute columns from the snapshot or from the bodies of the
 * current and original nodes. The nested attribute resolver expands those columns, and
 * OraObjectTypeBuilder turns the result into the OBJECT type. Use of a snapshot and the
 * depth-limit and reference-cycle reasons the resolver reports become issue annotations on the
 * result.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using static Miberia.Snow.OraToSnow.OraDecorations;

/// <summary>
/// https://docs.snowflake.com/en/sql-reference/data-types-semistructured#object
/// </summary>
namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraCreateTypeSimpleObjectReplacer : OraTopLevelObjectReplaceAstDelegate<SqlCreateType, SqlCreateType>
{
    private readonly OraNestedAttributeResolver nestedAttributeResolver;

    [ImportingConstructor]
    public OraCreateTypeSimpleObjectReplacer(OraNestedAttributeResolver nestedAttributeResolver)
    {
        this.nestedAttributeResolver = nestedAttributeResolver;
    }

    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    protected override bool IsApplicable(SqlCreateType node, OraToSnowContext context)
    {
        // An attribute snapshot without inline members applies regardless of the original body; the body is replaced entirely.
        if (node.GetAlterTypeAttributeSnapshot(context.ItemInstance) != null)
        {
            // With a snapshot present, the body is ignored and only the members flag decides:
            // inline members make this replacer not apply.
            return !node.GetAlterTypeAttributeHasMembers(context.ItemInstance);
        }

        // Otherwise every element must be a column definition with a data type; an empty element
        // list also passes, since All is true on an empty sequence.
        return node.CreateTypeBody.Value is OraCreateTypeBody { TypeDefinition.Value: OraCreateTypeObjectDefinition } body
            && body.TypeDefinition.Value.DefinitionBody is SqlCreateTypeElementList { Elements: var elements }
            && elements.All(e => e.TypeElement is { HasValue1: true, Value1: SqlColumnDefinition { ColumnType.HasValue: true } });
    }

    protected override bool ReplaceTopLevel(SqlCreateType node, OraToSnowContext ctx, out SqlCreateType result)
    {
        result = node;
        // Without the original node the incoming node stays as the result and false reports no
        // replacement.
        if ((ctx.OriginalNode as SqlCreateType) is not { } originalNode)
        {
            return false;
        }

        var snapshot = originalNode.GetAlterTypeAttributeSnapshot(ctx.ItemInstance);

        List<SqlColumnDefinition> columns;
        List<SqlColumnDefinition> baselineColumns;
        // A snapshot wins and has no baseline. Otherwise the current body's columns become the
        // baseline, and the original node's columns are preferred for resolving, falling back to
        // the current ones.
        if (snapshot != null)
        {
            columns = snapshot;
            baselineColumns = null;
        }
        else if (TryGetAttributeColumns(node, out var bodyColumns))
        {
            baselineColumns = bodyColumns;
            columns = TryGetAttributeColumns(originalNode, out var baselineInStart)
                ? baselineInStart
                : bodyColumns;
        }
        else
        {
            // Neither a snapshot nor a plain typed-column body is present, so nothing is replaced.
            return false;
        }

        // The parent's full name is seeded into a case-insensitive visited set handed to the
        // resolver along with the reference-cycle output; a null or empty name is not added.
        var visitedTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var parentQualifiedName = node.TypeName.GetName(NameFormat.Full);
        if (!string.IsNullOrEmpty(parentQualifiedName))
        {
            visitedTypes.Add(parentQualifiedName);
        }

        var resolved = nestedAttributeResolver.ResolveAttributes(columns, baselineColumns, ctx, EwiProcessor, visitedTypes, out var depthLimitReason, out var refCycleReason);
        var objectType = OraObjectTypeBuilder.Build(resolved);
        var newBody = Sql.CreateTypeBody(null, Sql.CreateTypeDefinition(Sql.CreateTypePredefinedDefinition(objectType)), null);
        // The start is rebuilt with OR REPLACE and the whole original body is replaced by the
        // OBJECT type definition.
        result = node.Copy(Sql.CreateTypeStart(Sequence.Create<SqlStartOption>(Sql.OrReplace())), null, (Option<SqlCreateTypeBaseBody>)newBody, ctx);

        if (snapshot != null)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.OracleAlterTypeAttributeNoBaseline);
        }

        // The depth-limit and cycle annotations carry the resolver's reason text, and both can be
        // added to the same result.
        if (depthLimitReason != null)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.OracleUdtInlineNestedExpansionDepthLimit, default, depthLimitReason);
        }

        if (refCycleReason != null)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.OracleUdtInlineNestedExpansionRefCycle, default, refCycleReason);
        }

        return true;
    }

    /// <summary>
    /// Applies the same element test as IsApplicable; on failure the out list is empty, never null.
    /// </summary>
    private static bool TryGetAttributeColumns(SqlCreateType node, out List<SqlColumnDefinition> columns)
    {
        if (node.CreateTypeBody.Value is OraCreateTypeBody { TypeDefinition.Value: OraCreateTypeObjectDefinition } body
            && body.TypeDefinition.Value.DefinitionBody is SqlCreateTypeElementList { Elements: var elements }
            && elements.All(e => e.TypeElement is { HasValue1: true, Value1: SqlColumnDefinition { ColumnType.HasValue: true } }))
        {
            columns = elements.Select(e => (SqlColumnDefinition)e.TypeElement.Value1).ToList();
            return true;
        }

        columns = new List<SqlColumnDefinition>();
        return false;
    }
}
