/*
 * Rewrites the SQL string literal inside a Python conditional expression node and returns the
 * rebuilt node. The walk goes conditional expression, then primary, then atom element, then string
 * atom, then its first string piece, and each level is rebuilt through the node's Copy around the
 * replaced child. Node shapes not listed at a level are returned as given, so callers get the
 * input back when no literal can be reached.
 */
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

/// <summary>
/// Replaces literals in PyExpr with literal SQL.
/// </summary>
public static class PyLiteralReplacer
{
    /// <summary>
    /// Replaces the literal in PyExpr with literal SQL.
    /// </summary>
    public static PyExpr Replace(PyExpr node, PyLiteralSql newLitSql)
    {
        // Only the conditional expression form is handled, and every other expression kind comes
        // back unchanged.
        if (node is PyFExprIf fExprIfNode)
        {
            return Replace(fExprIfNode, newLitSql);
        }

        return node;
    }

    private static PyFExprIf Replace(PyFExprIf node, PyLiteralSql newLitSql)
    {
        var newFexpr = Replace(node.FExpr, newLitSql);
        return node.Copy(newFexpr, null);
    }

    private static PyFExpr Replace(PyFExpr node, PyLiteralSql newLitSql)
    {
        // Handle different cases:
        if (node is PyPrimary primaryNode)
        {
            return Replace(primaryNode, newLitSql);
        }

        if (node is PyBinaryExpr)
        {
            // A binary expression, such as two strings joined with +, is dropped as a whole and
            // replaced by a single new string literal.
            return CreatePyPrimaryLiteral(newLitSql);
        }

        return node;
    }

    #region Primary Specific Methods

    private static PyPrimary Replace(PyPrimary node, PyLiteralSql newLitSql)
    {
        if (node is PyPrimaryAtomElem primaryAtomElemNode)
        {
            return Replace(primaryAtomElemNode, newLitSql);
        }
        return node;
    }

    private static PyPrimary CreatePyPrimaryLiteral(PyLiteralSql newLitSql)
    {
        // Builds a primary atom element that holds a string atom with one piece carrying the new
        // SQL literal.
        var litStringOptBackSlashNode = PyEmit.Instance.LitStringOptBackSlash(newLitSql);
        var seq = new List<PyLitStringOptBackSlash>() { litStringOptBackSlashNode };
        var atomStringsNode = PyEmit.Instance.AtomStrings(seq);
        return PyEmit.Instance.PrimaryAtomElem(atomStringsNode);
    }

    private static PyPrimaryAtomElem Replace(PyPrimaryAtomElem node, PyLiteralSql newLitSql)
    {
        var newAtomElem = Replace(node.AtomElem, newLitSql);
        return node.Copy(atomElem: newAtomElem);
    }

    #endregion

    #region Atom Specific Methods

    private static PyAtomElem Replace(PyAtomElem node, PyLiteralSql newLitSql)
    {
        if (node is PyAtomStrings atomStringNode)
        {
            return Replace(atomStringNode, newLitSql);
        }
        return node;
    }

    private static PyAtomStrings Replace(PyAtomStrings node, PyLiteralSql newLitSql)
    {
        var newAtomStringsNode = node;
        // Only the first string piece is replaced, and since the copy gets a one-element list, any
        // later adjacent pieces are left out. An atom with no pieces is returned as is.
        if (node.LitStringOptBackSlash.FirstOrDefault() is PyLitStringOptBackSlash litStringOptBackSlashNode)
        {
            var newLitStringOptBackSlash = Replace(litStringOptBackSlashNode, newLitSql);
            newAtomStringsNode = node.Copy([newLitStringOptBackSlash]);
        }
        return newAtomStringsNode;
    }

    private static PyLitStringOptBackSlash Replace(PyLitStringOptBackSlash node, PyLiteralSql newLitSql)
    {
        return node.Copy(litString: newLitSql);
    }

    #endregion
}
