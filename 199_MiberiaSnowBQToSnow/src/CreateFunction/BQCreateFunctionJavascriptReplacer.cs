using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.BQToSnow.CreateFunction;

[System.ComponentModel.Composition.Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQCreateFunctionJavascriptReplacer : BQTopLevelObjectReplaceAstDelegate<SqlCreateFunction, SqlCreateFunction>
{
    /// <summary>
    /// Lower priority than the general function replacer, so this reordering is chosen only when
    /// that one is not.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.VeryLow;

    protected override bool IsApplicable(SqlCreateFunction node, BQToSnowContext ctx)
    {
        // Applies only when a DETERMINISTIC characteristic is present among the options.
        return node.GetConfigurationOptions().Any(clause => clause is SqlDeterministicCharacteristic);
    }

    protected override bool ReplaceTopLevel(SqlCreateFunction node, BQToSnowContext ctx, out SqlCreateFunction result)
    {
        result = EmitNewFunction(node);
        return true;
    }
    

    //Changes the order from DERTERMINISTIC LANGUAGE JAVASCRIPT to the following LANGUAGE JAVASCRIPT DETERMINISTIC
    private SqlCreateFunction EmitNewFunction(SqlCreateFunction node)
    {
        return Sql.CreateFunction(
                functionStart: node.FunctionStart,
                schemaQualifiedRoutineName: node.SchemaQualifiedRoutineName,
                parameterList: (SqlParameterList)node.ParameterList,
                returnsClause: (SqlReturnsClause)node.ReturnsClause,
                specs: ReorderSpecs(node.GetConfigurationOptions()),
                dispathClause: node.DispathClause.Value,
                body: node.Body.Value
                );
    }

    //This is not the most elegant solution, but in our analysis we haven't seen any case where we can preserve other specs with the proper order
    //Therefore since we know we have far away a generic approach, this thighly couple solution seems to be good enought
    private Sequence<ISqlRoutineCharacteristic> ReorderSpecs(IEnumerable<ISqlDdlOption> nodeSpecs)
    {
        // Holding the behavior clause back means it is emitted only right after a LANGUAGE clause.
        List<ISqlRoutineCharacteristic> specs = new();
        SqlReturnBehaviorClause? behaviorClause = null;

        foreach (var spec in nodeSpecs.OfType<ISqlRoutineCharacteristic>())
        {
            switch (spec)
            {
                case SqlReturnBehaviorClause clause:
                    // If several behavior clauses appear, only the last one seen before LANGUAGE
                    // is kept.
                    behaviorClause = clause;
                    break;
                case SqlLanguageClause:
                    specs.Add(spec);
                    // A behavior clause that comes after LANGUAGE, or with no LANGUAGE at all, is
                    // dropped from the output.
                    if (behaviorClause != null)
                    {
                        specs.Add(behaviorClause);
                    }
                    break;
                default:
                    // All other characteristics keep their relative order; non-characteristic
                    // options were filtered out above.
                    specs.Add(spec);
                    break;
            }
        }

        return specs;
    }


}
