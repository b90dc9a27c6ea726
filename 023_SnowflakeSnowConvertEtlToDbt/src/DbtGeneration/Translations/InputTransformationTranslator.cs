using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Represents an input transformation. Does not have upstreams.
/// Will be translated to an ephemeral dbt model that selects each input port through
/// inbound placeholder calls resolved later in the pipeline.
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class InputTransformationTranslator : BaseGenericTransformationTranslator<InputTransformation>
{
    /// <summary>
    /// Produces an ephemeral <see cref="IntermediateQueryForDbt"/> that selects each input port
    /// as <c>__inbound_source_column__(source, column)</c> aliased to the lowercased column name,
    /// from the table function <c>__inbound_source_ref__(source)</c>.
    /// </summary>
    /// <param name="inputTransformation">Transformation to translate.</param>
    /// <param name="ctx">Translation context.</param>
    /// <returns>The translated dbt artifacts.</returns>
    protected override ITranslationResult[] Translate(
        InputTransformation inputTransformation,
        IEtlIrToDbtContext ctx)
    {
        // The transformation name is the source identifier passed to both placeholder calls, so
        // they must stay identical for later resolution to match them.
        string sourceName = inputTransformation.Name;
        List<Column> inputPorts = inputTransformation.InputPorts;

        List<SqlExpr> columnExpressions = [];
        // With no input ports the SELECT list is empty; no check guards against this here.
        foreach (Column inputPort in inputPorts)
        {
            // Use lowercased column name for aliases
            string lowercasedColumn = inputPort.Name.ToLowerInvariant();

            SqlFunctionExpr refCallExpression = Sql.FunctionExpr(
                Sql.SingleNameExpr(Sql.Ident("__inbound_source_column__")),
                Sql.ArgumentList(
                    new SqlArgument[]
                    {
                        Sql.Argument(Sql.LiteralExpr(Sql.Literal(sourceName))),
                        Sql.Argument(Sql.LiteralExpr(Sql.Literal(lowercasedColumn)))
                    }));

            SqlExprAlias aliasedRefCall = Sql.ExprAlias(
                refCallExpression,
                Sql.AsClause(Sql.SimpleName(Sql.Ident(lowercasedColumn)), true));

            columnExpressions.Add(aliasedRefCall);
        }

        SqlFunctionExpr refCallExpressionSource = Sql.FunctionExpr(
            Sql.SingleNameExpr(Sql.Ident("__inbound_source_ref__")),
            Sql.ArgumentList(
                new SqlArgument[]
                {
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal(sourceName)))
                }));

        // The source placeholder is wrapped as a parenthesized table function so the later pass
        // can replace it with a relation.
        SqlFromClause fromClause = Sql.FromClause(
            true,
            [
                Sql.TableFunctionFactor(Sql.ParenthesizedExpr([
                    refCallExpressionSource
                ]))
            ]);
        // Create SELECT AST
        SqlSelectBody selectBody = Sql.SelectBody(
            null,
            columnExpressions.ToArray(),
            new SqlSelectBodyClause[] { fromClause });
        SqlSelect select = Sql.Select(selectBody);

        // Generate model name
        var modelName = ctx.GetModelName(inputTransformation);

        // Create ephemeral artifact metadata
        var ephemeralMetadata = new DbtArtifactMetadata();

        // Return intermediate query artifact
        return [new IntermediateQueryForDbt(select, modelName, inputTransformation, ephemeralMetadata)];
    }
}
