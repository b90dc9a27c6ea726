#nullable disable
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow;

/// <summary>
/// Get back a portion of an array where arraySubarray has the form
/// [ dimension : [ lower_bound ] : [ upper_bound ] ]
/// the selected elements start at index lower_bound and end at upper_bound.
/// Sliced arrays keep their original lower bound, meaning that a slice starting at index 2 must use a lower bound of 2
/// array[2:4][1:3]
/// Snowflake, the selected elements start at index 0 and count up from there by default.
/// Arrays built using the array constructor always have lower bound 1,
/// but other arrays can have other lower bounds, those are affected by subscripting behaviors described in the documentation.
/// lower_bound and upper_bound are each subscript expressions and must yield integer values.
/// For snowflake, For example,
/// <code>select array_slice(arr,2,3) from test;</code>
/// will return only the element at position 2 of the original array
/// Example:
///
/// Source:
/// <code>SUBARRAY($1, $4 :: INTEGER, $3 :: INTEGER)</code>
/// Target:
/// <code>ARRAY_SLICE($1, $4 :: INTEGER, $4::INTEGER + $3 :: INTEGER)</code>
/// </summary>
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
public class PgSubarrayReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, PgToSnowContext>
{
    protected override object SelectionKey => "SUBARRAY";

    protected override bool IsApplicable(SqlFunctionExpr node, PgToSnowContext context)
    {
        // Only the three-argument form is rewritten, since the slice end is built from the second
        // and third arguments.
        return node.ArgumentList.Arguments.Count == 3;
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, PgToSnowContext ctx)
    {
        var sourceArray = node.ArgumentList.Arguments[0];
        // The same argument node is used both as the start and inside the end sum, so it appears
        // twice in the output.
        var lowerBound = node.ArgumentList.Arguments[1];
        var upperBound = node.ArgumentList.Arguments[2];

        //follow format
        // array_slice($1,$4::INT, $4::INT + $3::INT)

        var arguments = new List<SqlArgumentBase> { sourceArray, lowerBound };


        // The end is the sum of the second and third arguments, so SUBARRAY(a, 2, 3) becomes
        // ARRAY_SLICE(a, 2, 2 + 3), giving an exclusive end of 5.
        arguments.Add(Sql.Argument(Sql.Plus(lowerBound, upperBound)));

        var argumentList = arguments;

        return node.Copy(Sql.SingleNameExpr((SqlIdent)"ARRAY_SLICE"), Sql.ArgumentList(argumentList), ctx);
    }
}
