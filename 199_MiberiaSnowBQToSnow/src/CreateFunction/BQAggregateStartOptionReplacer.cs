using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System;

namespace Miberia.Snow.BQToSnow.CreateFunction;

[System.ComponentModel.Composition.Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQAggregateStartOptionReplacer : SingleReplaceAstDelegate<BQAggregateStartOption, BQAggregateStartOption, BQToSnowContext>
{
    private const string FunctionCodeUnitType = "FUNCTION";

    protected override bool IsApplicable(BQAggregateStartOption node, BQToSnowContext context)
    {
        // Applies only while the current code unit is a function; the option is left alone
        // anywhere else.
        return context.CodeUnitInformationHierarchy.GetCurrentCodeUnit()?.Type == FunctionCodeUnitType;
    }
    protected override BQAggregateStartOption NewNode(BQAggregateStartOption node, BQToSnowContext ctx)
    {
        //This check is only valid for Table valued functions as it is valid in Scalar functions but we have not way to check that
        EwiProcessor.AddEwiDecoration(node, ctx, IssueName.BQSqlAggregateFunctionNotSupported);
        return node;
    }
}
