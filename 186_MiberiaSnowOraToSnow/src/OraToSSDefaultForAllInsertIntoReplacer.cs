/*
 * Rewrites an INSERT ... VALUES inside a FORALL that uses the default transformation. The result
 * is an INSERT whose source is a nested query from the injected select builder, and the original
 * column list is kept. The builder receives the record's field accessors when they can be
 * resolved, and otherwise the original VALUES row.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.OraToSnow.Utilities;
using Zenletia.Common.AST;



namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
[method: ImportingConstructor]
public class OraToSSDefaultForAllInsertIntoReplacer(
    [Import(AllowDefault = true)] IForAllSelectBuilder forAllSelectBuilder
) : OraToSSSingleReplaceAstDelegate<SqlInsertValuesConstructor, SqlInsertIntoValues, OraToSnowContext>
{
    private readonly IForAllSelectBuilder ForAllSelectBuilder = forAllSelectBuilder;

    public override PriorityLevel SCPriority => PriorityLevel.High;

    /// <summary>
    /// Applies only when the context carries a FORALL pattern of the default kind with a non-empty
    /// index name; a null pattern fails the property pattern.
    /// </summary>
    protected override bool CustomIsApplicable(SqlInsertValuesConstructor node, OraToSnowContext context) =>
        context.ForAllPattern is { ForAllTransformation: ForAllTransformation.Default } forAllPattern &&
        !string.IsNullOrEmpty(forAllPattern.IndexName);

    protected override SqlInsertIntoValues NewNode(SqlInsertValuesConstructor node, OraToSnowContext ctx)
    {
        var dualTable = ForAllSelectBuilder.Build(ctx, RecordElementFields(ctx) ?? node.TableValueConstructor);

        return Sql.InsertValuesSubQuery(
            Sql.NestedQuery(dualTable),
            node.ColumnList.HasValue ? node.ColumnList.Value : null);
    }

    /// <summary>
    /// VALUES coll(i) with a record element inserts the record's fields, :coll[i]:FIELD each (as the
    /// FORALL member access replacer reads coll(i).field); null for any other VALUES row.
    /// </summary>
    private static Sequence<SqlExpr, SqlComma>? RecordElementFields(OraToSnowContext ctx)
    {
        var pattern = ctx.ForAllPattern!;
        // Reads ctx.OriginalNode rather than the incoming node. It requires exactly one value,
        // which must be an indexed element of the pattern's collection, and record field names
        // that resolve for that collection. Two values, another expression or a non-record
        // collection all return null, so the caller falls back to the VALUES row.
        if (ctx.OriginalNode is not SqlInsertValuesConstructor { TableValueConstructor: { Count: 1 } values } ||
            !OraToSSForAllDefaultMemberAccessReplacer.IsIndexedElement(values[0], pattern) ||
            !OraCollectionHelper.TryGetRecordCollectionFieldNames(ctx.SymbolResolver, pattern.CollectionName, out var fieldNames))
            return null;

        return fieldNames.Select(field => OraToSSForAllDefaultMemberAccessReplacer.ElementField(pattern.CollectionName, pattern.IndexName, field))
            .ToSeq<SqlExpr, SqlComma>();
    }
}
