using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.DrToSnow;

/// <summary>
///   Maps a restricted, positive object-member subset of Druid JSON paths onto
///   Snowflake <c>GET_PATH</c>. JSON_VALUE results are cast to VARCHAR because
///   Snowflake returns VARIANT, while Druid returns a string. Unsupported paths keep
///   the original call and receive the 24F01 marker.
/// </summary>
[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
public class DrJsonExtractReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, DrToSnowContext>
{
    protected override object[] GetSelectionKeys() => new object[]
    {
        "JSON_VALUE",
        "JSON_QUERY",
        "JSON_QUERY_ARRAY",
    };

    protected override SqlExpr NewNode(SqlFunctionExpr node, DrToSnowContext ctx)
    {
        // Calls with fewer than two arguments, or whose path argument is missing, skip straight to
        // the marker below; extra arguments beyond the path are ignored.
        if (node.ArgumentList.Arguments.Count >= 2)
        {
            var value = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[0]);
            if (value is not null)
            {
                // A null result means the path was not a literal or fell outside the supported
                // subset.
                var extract = DrJsonPath.TryBuildSnowflakeExtract(value, node.ArgumentList.Arguments[1]);
                if (extract is not null)
                {
                    // JSON_VALUE scalar extraction returns a string in Druid; Snowflake GET_PATH returns
                    // VARIANT, so cast it back to keep type-driven callers (<, >, =, IN) correct. JSON_QUERY
                    // returns JSON text and JSON_QUERY_ARRAY returns a list, both already VARIANT shaped.
                    if (FunctionArgumentUtils.GetFunctionName(node, NameFormat.CaseInsensitive)
                            .Equals("JSON_VALUE", StringComparison.OrdinalIgnoreCase))
                    {
                        // Only JSON_VALUE gets the cast; adding it to JSON_QUERY would turn
                        // structured results into text.
                        return Sql.ExplicitCast(extract,
                            Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar)));
                    }

                    return extract;
                }
            }
        }

        // Fallback keeps the original call unchanged and names the function in the marker so the
        // log shows which call failed.
        EwiProcessor.AddEwiDecoration(node, ctx, IssueName.json_extract_path, CommentPos.Right,
            FunctionArgumentUtils.GetFunctionName(node, NameFormat.CaseInsensitive));
        return node;
    }
}
