/*
 * Turns a recordset destination node into a single CREATE OR REPLACE TABLE statement that reads
 * from the CTE produced upstream. A node of the wrong type, or one whose upstream CTE name cannot
 * be found, gets an unsupported stub instead. The select list comes from the node's recordset
 * column names, or is * when there are none. The query is wrapped as a subquery under the
 * schema-qualified table name.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

/// <summary>
/// Translates an SSIS RecordsetDestination into a Snowflake CREATE OR REPLACE TABLE AS SELECT
/// statement over schema + table name. The recordset columns are projected straight
/// from the upstream CTE; when there are none, all columns are selected.
/// </summary>
[Export(typeof(IEtlIrElementToSnowflakeSqlTranslator<ISsisSnowflakeScriptContext>))]
public class RecordsetDestinationToSnowflakeTranslator : SsisBaseSnowflakeElementTranslator
{
    public override string TypeNameToApplyTo => typeof(RecordsetDestinationTransformation).FullName;

    public override SnowflakeTranslationResult Translate(
        Transformation transformation,
        ISsisSnowflakeScriptContext context)
    {
        if (transformation is not RecordsetDestinationTransformation recordsetDestination)
        {
            return UnsupportedStub(transformation, context);
        }

        var sourceCteName = context.GetUpstreamCteName(transformation);
        // Null and empty are both treated as missing, since without a source CTE there is nothing
        // to SELECT FROM.
        if (string.IsNullOrEmpty(sourceCteName))
        {
            context.Logger.LogWarning(
                "Recordset Destination {Name} has no upstream CTE; emitting unsupported stub",
                transformation.Name);
            return UnsupportedStub(transformation, context);
        }

        // Names are kept in their stored order, so ["Id","Name"] gives SELECT Id, Name.
        var columnExpressions = recordsetDestination.RecordsetColumnNames
            .Select(name => (SqlExpr)Sql.SingleNameExpr((SqlIdent)name))
            .ToArray();
        if (columnExpressions.Length == 0)
        {
            columnExpressions = new SqlExpr[] { Sql.SingleNameExpr((SqlIdent)"*") };
        }

        var query = CreateSimpleSelect(columnExpressions, CreateCteReference(sourceCteName));
        // Schema and table are joined with a dot, so dbo and Orders give dbo.Orders.
        var tableName = Sql.DotName(
            Sql.SimpleName((SqlIdent)recordsetDestination.SchemaName),
            Sql.SimpleName((SqlIdent)recordsetDestination.TableName));

        var createTableStatement = Sql.CreateTable(
            Sql.CreateTableStart(Sql.OrReplace()),
            tableName,
            null,
            Sql.AsSubqueryClause(Sql.SubQuery(query), null, true));

        // Returned as a final statement rather than a CTE, and no CTE name is generated for this
        // node.
        return SnowflakeTranslationResult.FromFinalStatement(createTableStatement);
    }
}
