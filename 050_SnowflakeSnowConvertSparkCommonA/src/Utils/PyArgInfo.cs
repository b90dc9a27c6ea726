/*
 * One call argument: its expression, its position index and a name that is null when none is
 * given.
 */
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
public class PyArgInfo
{
    public static readonly PyArgInfo[] EmptyArray = [];

    public PyArgInfo(PyExpr expr, int idx, string name = null) {
        Expr = expr;
        Index = idx;
        Name = name;
    }

    public int Index { get; set; }

    public string Name { get; set; }

    public PyExpr Expr { get; set; }
}
