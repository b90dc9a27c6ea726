/*
 * Neutralizes assignments whose right-hand side resolves to a PySpark SparkConf. ShouldTransform
 * matches on the resolved symbol's full name. Transform keeps the assignment targets, replaces the
 * value with the literal None, and attaches the printed text of the original assignment as a line
 * comment above the new node.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.SqlConfGet;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.SparkSession;

[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class PyAssignmentReplacer : PyReplacerBase<PyAssignStar, PyAssignStar>
{
    private const string SparkConfGetFullName =
        "pyspark.conf.SparkConf";

    public override int Priority => 30;

    /// <summary>
    /// The right-hand side is resolved, not the whole statement, and the match is a substring test.
    /// Any full name containing "pyspark.conf.SparkConf" qualifies. A null symbol leaves the result
    /// false.
    /// </summary>
    public override bool ShouldTransform(PyAssignStar node, IPySclReplacerContext ctx)
    {
        var result = false;
        var symbol = ctx.PySymbolResolver.GetSymbol(node.AnnotatedRhs);

        if (symbol is not null)
        {
            result = symbol.FullName.Contains(SparkConfGetFullName);
        }

        return result;
    }

    /// <summary>
    /// For example, `conf = SparkConf()` becomes `conf = None`, with the original assignment text
    /// kept in a comment above it. The comment is printed from `node` before the copy is made, so
    /// it shows the statement as it looked before this replacement.
    /// </summary>
    public override bool Transform(PyAssignStar node, IPySclReplacerContext ctx, PyAssignStar originalNode, out PyAssignStar result)
    {
        var commentString = node.PrintNode();
        var comment = co.LineComment(commentString);
        
        var expression = co.Expr_Literal(LiteralValue.None);
        var starExpre = new List<PyStarExpr>()
                                { co.StarExprExpr(expression)};

        var annotatedStars = co.AnnotatedStars(co.StarExprs(starExpre)); 

        PyAssignStar newAssignStart = node.Copy(node.StarTargetsAssign,
                                                annotatedStars);
        
        newAssignStart = newAssignStart.ApplyToComments(
                                            above: commentBuilder =>
                                                           {
                                                               commentBuilder.Add(comment);
                                                           });

        result = newAssignStart;

        return true;
    }
}
