/*
 * Maps a literal expression to a Python simple literal according to its kind. Numbers become int
 * and reals become float. Strings, nulls and any other kind keep their source text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Python.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;
using System.Security.Cryptography;
using LiteralKind = Miberia.T12Data.Script.Ast.LiteralKind;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsLiteralTransformer : TdBaseTransformAstDelegate<TdsLiteralExpr, Miberia.Snow.T12ToSnow.T12ToPythonContext>
    {
        protected override void Transform(TdsLiteralExpr node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            PySimpleLiteralExpr expr;
            switch (node.Literal.Kind)
            {
                case LiteralKind.String:
                    expr = Py.SimpleLiteralExpr(node.Literal.Text);

                    break;
                case LiteralKind.Number:
                    // int.Parse throws for text that is not an integer or is out of int range, so
                    // the exception leaves Transform. Example: 3000000000 raises
                    // OverflowException.
                    int number = int.Parse(node.Literal.Text);
                    expr = Py.SimpleLiteralExpr(number);

                    break;
                case LiteralKind.Real:
                    // float.Parse follows the current culture's number format. The value is
                    // narrowed to single precision, so 0.1 is stored as about 0.100000001.
                    float real = float.Parse(node.Literal.Text);
                    expr = Py.SimpleLiteralExpr(real);

                    break;
                case LiteralKind.Null:
                    // Null literals are passed on as their raw text, as in the string and default
                    // branches.
                    expr = Py.SimpleLiteralExpr(node.Literal.Text);
                
                    break;
                default:
                    expr = Py.SimpleLiteralExpr(node.Literal.Text);
                    
                    break;
            }
            TargetUtils.Add(target, expr);
        }
    }
}
