/*
 * Abstract base for XML-expression forms of a single expression: it holds no children and simply
 * forwards each constructor form (normal, error by location, error by text, atom-based) to
 * SclSingleExpr.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST;

public abstract class SclSingleExprXmlExpr : SclSingleExpr
{
    public const string NodeName = "SingleExprXmlExpr";
    protected SclSingleExprXmlExpr(int __filler) : base(0) { }
    protected SclSingleExprXmlExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    protected SclSingleExprXmlExpr(Sequence<PlainAtom> text) : base(text) { }
    protected SclSingleExprXmlExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    protected SclSingleExprXmlExpr(PlainAtom node) : base(node) { }

}
