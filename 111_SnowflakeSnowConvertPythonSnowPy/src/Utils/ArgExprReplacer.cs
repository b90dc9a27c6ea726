/*
 * Rebuilds a Python function call with the argument at one position given a new expression. The
 * rest of the tree stays as it was. ReplaceArgExpr descends from the call through its arguments to
 * the positional expressions, then into the keyword sequences. When the index passes the
 * positional ones, it is renumbered for the keyword part. Each level rebuilds its node through
 * Copy with the replaced child. An index beyond every sequence, or a node kind that no switch
 * matches, returns the node unchanged.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.Python.AST;
using System.Linq;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils
{
    public static class ArgExprReplacer
    {
        public static PyFuncCall ReplaceArgExpr(PyFuncCall funcCall, int idx, PyExpr expr)
        {
            return Replace(funcCall, idx, expr);
        }

        private static PyFuncCall Replace(PyFuncCall node, int idx, PyExpr expr)
        {
            var result = node;
            // A call with no arguments has nothing to replace, so the same node comes back.
            if (node.Arguments.HasValue)
            {
                result = node.Copy(arguments: Replace(node.Arguments.Value, idx, expr));
            }
            return result;
        }

        private static PyArguments Replace(PyArguments node, int idx, PyExpr expr)
        {
            return node.Copy(args: Replace(node.Args, idx, expr));
        }

        private static PyArgs Replace(PyArgs node, int idx, PyExpr expr)
        {
            var result = node;
            if (node is PyArgsExprs argExprs)
            {
                // Example: with positional [a, b] and a keyword part, idx 1 replaces b. idx 2
                // continues into the keyword part as index 0. Without a keyword part, idx 2
                // changes nothing.
                if (idx < argExprs.ArgExprs.Count)
                {
                    var argExpr = Replace(argExprs.ArgExprs[idx], expr);
                    // ToList produces a new list, so the positional sequence the node still holds
                    // is not edited in place.
                    var newSequence = argExprs.ArgExprs.ToList();
                    newSequence[idx] = argExpr;
                    result = argExprs.Copy(argExprs: newSequence);
                }
                else if (argExprs.CommaKwargs.HasValue && idx >= argExprs.ArgExprs.Count)
                {
                    result = argExprs.Copy(commaKwargs: Replace(argExprs.CommaKwargs.Value, idx - argExprs.ArgExprs.Count, expr));
                }
            }
            else if (node is PyArgsKwargs argsKwargs)
            {
                // With keyword-style arguments only, the index counts from the first keyword item,
                // with no offset.
                result = argsKwargs.Copy(kwargs: Replace(argsKwargs.Kwargs, idx, expr));
            }
            return result;
        }

        private static PyCommaKwargs Replace(PyCommaKwargs node, int idx, PyExpr expr)
        {
            var kwargs = Replace(node.Kwargs, idx, expr);
            return node.Copy(kwargs: kwargs);
        }

        /// <summary>
        /// The new expression takes the place of the wrapped value, while the star or assignment
        /// wrapper around it is kept.
        /// </summary>
        public static PyArgExpr Replace(PyArgExpr node, PyExpr expr)
        {
            return node switch
            {
                PyArgStarExpr pyArgStarExpr => pyArgStarExpr.Copy(starredExpr: Replace(pyArgStarExpr.StarredExpr, expr)),
                PyArgAssigExpr pyArgAssigExpr => pyArgAssigExpr.Copy(assignmentExpr: Replace(pyArgAssigExpr.AssignmentExpr, expr)),
                PyArgExprExpr pyArgExprExpr => pyArgExprExpr.Copy(expr),
                _ => node
            };
        }

        private static PyStarredExpr Replace(PyStarredExpr node, PyExpr expr)
        {
            return node.Copy(expr: expr);
        }

        private static PyAssignmentExpr Replace(PyAssignmentExpr node, PyExpr expr)
        {
            return node.Copy(expr: expr);
        }

        /// <summary>
        /// Both known named-expression kinds receive the new expression; any other kind comes back
        /// unchanged.
        /// </summary>
        public static PyNamedExpr Replace(PyNamedExpr node, PyExpr expr)
        {
            return node switch
            {
                PyNamedExprName pyNamedExprName => pyNamedExprName.Copy(expr: expr),
                PyNamedExprExpr pyNamedExprExpr => pyNamedExprExpr.Copy(expr),
                _ => node
            };
        }

        /// <summary>
        /// The index counts from the first item of the keyword part, whichever of the three shapes
        /// it has.
        /// </summary>
        public static PyKwargs Replace(PyKwargs node, int idx, PyExpr expr)
        {
            return node switch
            {
                PyKwargsStarDoubleStar pyKwargsStarDoubleStar => Replace(pyKwargsStarDoubleStar, idx, expr),
                PyKwargsStar pyKwargsStar => Replace(pyKwargsStar, idx, expr),
                PyKwargsDoubleStar pyKwargsDoubleStar => Replace(pyKwargsDoubleStar, idx, expr),
                _ => node
            };
        }

        private static PyKwargsStar Replace(PyKwargsStar node, int idx, PyExpr expr)
        {
            var result = node;
            var newKwargsStarSeq = Replace(node.KwargsStarSeq, idx, expr);
            // The outer node is rebuilt only when the inner sequence came back as a different
            // node, meaning idx fell inside it. Otherwise the original instance is returned.
            if (newKwargsStarSeq != node.KwargsStarSeq)
            {
                // The rebuilt node takes the new sequence's leading item and trailing items
                // separately rather than the sequence object.
                result = node.Copy(kwargOrStar: newKwargsStarSeq.KwargOrStar, kwargOrStars: newKwargsStarSeq.KwargOrStars);
            }
            return result;
        }

        private static PyKwargsDoubleStar Replace(PyKwargsDoubleStar node, int idx, PyExpr expr)
        {
            var result = node;
            var newKwargsDoubleStarSeq = Replace(node.KwargsDoubleStarSeq, idx, expr);
            if (newKwargsDoubleStarSeq != node.KwargsDoubleStarSeq)
            {
                result = node.Copy(kwargOrDoubleStars: newKwargsDoubleStarSeq.KwargOrDoubleStars);
            }
            return result;
        }

        private static PyKwargsStarDoubleStar Replace(PyKwargsStarDoubleStar node, int idx, PyExpr expr)
        {
            var result = node;
            var newKwargsStarSeq = Replace(node.KwargsStarSeq, idx, expr);
            // The star sequence is tried first. The double-star sequence is tried only if nothing
            // changed, and it gets the same idx, not offset by the star sequence's length.
            if (newKwargsStarSeq != node.KwargsStarSeq)
            {
                result = node.Copy(kwargsStarSeq: newKwargsStarSeq);
            }
            else
            {
                var newKwargsDoubleStarSeq = Replace(node.KwargsDoubleStarSeq, idx, expr);
                if (newKwargsDoubleStarSeq != node.KwargsDoubleStarSeq)
                {
                    result = node.Copy(kwargsDoubleStarSeq: newKwargsDoubleStarSeq);
                }
            }
            return result;
        }

        private static PyKwargsStarSeq Replace(PyKwargsStarSeq node, int idx, PyExpr expr)
        {
            var result = node;
            // Index 0 is the leading item, kept apart from the comma-prefixed rest, so idx 1 maps
            // to KwargOrStars[0]. Example: idx 3 with two trailing items fails 2 < 2 and leaves
            // the node unchanged.
            if (idx == 0)
            {
                result = node.Copy(kwargOrStar: Replace(node.KwargOrStar, expr));
            }
            else if (idx - 1 < node.KwargOrStars.Count)
            {
                var newKwargOrStar = Replace(node.KwargOrStars[idx - 1], expr);
                var newSequence = node.KwargOrStars.ToList();
                newSequence[idx - 1] = newKwargOrStar;
                result = node.Copy(kwargOrStars: newSequence);
            }
            return result;
        }

        private static PyCommaKwargOrStar Replace(PyCommaKwargOrStar node, PyExpr expr)
        {
            var kwargOrStar = Replace(node.KwargOrStar, expr);
            return node.Copy(kwargOrStar: kwargOrStar);
        }

        public static PyKwargOrStar Replace(PyKwargOrStar node, PyExpr expr)
        {
            return node switch
            {
                PyKwargOrStarKwarg pyKwargOrStarKwarg => pyKwargOrStarKwarg.Copy(expr: expr),
                PyKwargOrStarStar pyKwargOrStarStar => pyKwargOrStarStar.Copy(expr: expr),
                _ => node
            };
        }

        private static PyKwargsDoubleStarSeq Replace(PyKwargsDoubleStarSeq node, int idx, PyExpr expr)
        {
            var result = node;
            // Here every item sits in one list, so idx indexes it directly with no leading-item
            // shift.
            if (idx < node.KwargOrDoubleStars.Count)
            {
                var newKwargOrDoubleStar = Replace(node.KwargOrDoubleStars[idx], expr);
                var newSequence = node.KwargOrDoubleStars.ToList();
                newSequence[idx] = newKwargOrDoubleStar;
                result = node.Copy(kwargOrDoubleStars: newSequence);
            }
            return result;
        }

        public static PyKwargOrDoubleStar Replace(PyKwargOrDoubleStar node, PyExpr expr)
        {
            return node switch
            {
                PyKwargOrDoubleStarKwarg pyKwargOrDoubleStarKwarg => pyKwargOrDoubleStarKwarg.Copy(expr: expr),
                PyKwargOrDoubleStarDoubleStar pyKwargOrDoubleStarDoubleStar => pyKwargOrDoubleStarDoubleStar.Copy(expr),
                _ => node
            };
        }
    }
}
