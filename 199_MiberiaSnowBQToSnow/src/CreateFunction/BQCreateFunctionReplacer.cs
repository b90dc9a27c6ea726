/*
 * Rebuilds a CREATE FUNCTION node at low priority, keeping its start, name, parameter list,
 * returns clause, dispatch clause and body while passing on only its routine-characteristic
 * options plus an object tag comment.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using System.Linq;

namespace Miberia.Snow.BQToSnow.CreateFunction;

[System.ComponentModel.Composition.Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQCreateFunctionReplacer : BQTopLevelObjectReplaceAstDelegate<SqlCreateFunction, SqlCreateFunction>
{
    public override PriorityLevel SCPriority => PriorityLevel.Low;

    protected override bool ReplaceTopLevel(SqlCreateFunction node, BQToSnowContext ctx, out SqlCreateFunction result)
    {
        // Options that are not ISqlRoutineCharacteristic are dropped, and the rest are copied into
        // a list because the tagging call takes that list and the rebuilt node reads it
        // afterwards.
        var configurationOptions = node.GetConfigurationOptions().OfType<ISqlRoutineCharacteristic>().ToList();
        ObjectTaggingProvider.AddObjectTagCommentAsDdlOption(configurationOptions, ctx);
        result = Sql.CreateFunction(
            functionStart: node.FunctionStart,
            schemaQualifiedRoutineName: node.SchemaQualifiedRoutineName,
            parameterList: (SqlParameterList)node.ParameterList,
            returnsClause: (SqlReturnsClause)node.ReturnsClause,
            specs: configurationOptions,
            dispathClause: node.DispathClause.Value,
            body: node.Body.Value
        );

        return true;
    }
}
