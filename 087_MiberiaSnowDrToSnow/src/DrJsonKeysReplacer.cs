/*
 * Rewrites JSON_KEYS(value, path) as OBJECT_KEYS over the extract that DrJsonPath builds, which is
 * GET_PATH or, for the root path '$', the value itself. If there are fewer than two arguments, the
 * first argument is not a plain expression, or the path is rejected, the original call stays and
 * gets the json_extract_path marker naming the function.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.DrToSnow;

/// <summary>
///   Maps restricted object-member JSON_KEYS paths onto Snowflake OBJECT_KEYS.
/// </summary>
[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
public class DrJsonKeysReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, DrToSnowContext>
{
    protected override object[] GetSelectionKeys() => new object[] { "JSON_KEYS" };

    protected override SqlExpr NewNode(SqlFunctionExpr node, DrToSnowContext ctx)
    {
        if (node.ArgumentList.Arguments.Count >= 2)
        {
            var value = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[0]);
            if (value is not null)
            {
                // This is null for a non-literal path or disallowed syntax, so '$.a.b' gives
                // GET_PATH(value, 'a.b') while '$.a[*]' gives null.
                var extract = DrJsonPath.TryBuildSnowflakeExtract(value, node.ArgumentList.Arguments[1]);
                if (extract is not null)
                {
                    // Unlike JSON_VALUE, no VARCHAR cast is added, because OBJECT_KEYS takes the
                    // extracted value directly.
                    return Sql.FunctionExpr(Sql.SingleNameExpr("OBJECT_KEYS"),
                        Sql.ArgumentList(new[] { Sql.Argument(extract) }));
                }
            }
        }

        EwiProcessor.AddEwiDecoration(node, ctx, IssueName.json_extract_path, CommentPos.Right,
            FunctionArgumentUtils.GetFunctionName(node, NameFormat.CaseInsensitive));
        // The same node is returned, so only the decoration changes the output.
        return node;
    }
}
