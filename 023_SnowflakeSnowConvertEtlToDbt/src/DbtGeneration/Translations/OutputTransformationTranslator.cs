/*
 * Builds a SELECT that projects every input column of an output transformation from the model
 * feeding it. Each column is traced back through the incoming DAG node to its upstream name, and
 * is aliased back to the input name where the two differ.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class OutputTransformationTranslator : BaseGenericTransformationTranslator<OutputTransformation>
{
    protected override ITranslationResult[] Translate(OutputTransformation outputTransformation, IEtlIrToDbtContext ctx)
    {
        var expressions = new List<SqlExpr>();
        var incomingEntity = ctx.GetIncomingEntity(outputTransformation);
        foreach (var inputCol in outputTransformation.InputColumns)
        {
            expressions.Add(CreateColumnExpression(inputCol, outputTransformation, incomingEntity, ctx));
        }

        // If the context gives no incoming dbt model name, the FROM falls back to the literal
        // "unknown" rather than failing.
        var from = CreateTableRef(ctx.GetIncomingDbtModelName(outputTransformation) ?? "unknown",
            ctx.GetIncomingModelKind(outputTransformation), ctx);
        var fromClause = Sql.FromClause(true, new SqlFromElement[] { from });
        var query = Sql.Select(Sql.SelectBody(null, expressions.ToArray(), new SqlSelectBodyClause[] { fromClause }));

        var name = ctx.GetModelName(outputTransformation);
        var metadata = new DbtArtifactMetadata();
        var queryForDbt = new IntermediateQueryForDbt(query, name, outputTransformation, metadata);
        return [queryForDbt];
    }

    private SqlExpr CreateColumnExpression(
        Column inputCol,
        OutputTransformation outputTransformation,
        DagNode<Transformation> incomingEntity,
        IEtlIrToDbtContext ctx)
    {
        // With no incoming node, or an origin the context can't resolve, the input name is used
        // unchanged.
        var originName = incomingEntity == null
            ? inputCol.Name
            : ctx.GetOriginColumnName(incomingEntity.Element, outputTransformation, inputCol.Name)
              ?? inputCol.Name;

        // The string != check is case-sensitive, so names that differ only in case still get an
        // alias. For example, upstream CUST_ID feeding input CustomerId yields CUST_ID AS
        // CustomerId, while equal names produce a bare identifier.
        if (originName != inputCol.Name)
        {
            var ident = Sql.SingleNameExpr(Sql.IdentMultipleLines(originName));
            return Sql.ExprAlias(ident,
                Sql.AsClause(Sql.SimpleName(inputCol.Name)));
        }

        return Sql.SingleNameExpr(Sql.IdentMultipleLines(inputCol.Name));
    }
}
