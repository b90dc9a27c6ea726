/*
 * Links SQL text stored in a variable to a later session sql call that uses the variable, and
 * marks both for SQL processing. MarkVarSqlScenarios walks the statements in order and remembers
 * each plain assignment of a name to a SQL literal. For each qualifying sql call whose argument is
 * a remembered name, it marks that literal and the argument. Matching is by name text and follows
 * statement order, so an assignment placed after the call is not used.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;

using FExprIf = Snowflake.SnowConvert.Python.AST.PyFExprIf;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.SqlLiterals
{
    /// <summary>
    /// Only visit the first-level statements to handle the following case:
    ///   "query = r'''...{params['data']}...'''" and "spark.sql(query)".
    /// Note that after visiting this level, all the statements will be scanned.
    /// We handle the "sql" calls here to prevent the visit each extended method
    /// in the PyReplacerMetadata. This is just an optimization.
    /// </summary>
    public static class PyVarSqlHelper
    {
        /// <summary>
        /// Full symbol names whose calls count as SQL execution; a method named sql on any other
        /// resolved symbol is ignored.
        /// </summary>
        private static HashSet<string> SqlEmbeddedFunctions =
            new() { "pyspark.sql.session.SparkSession.sql" };

        /// <summary>
        /// Scenarios:
        /// (1) query = r'''select * from {param1} where {param2}'''
        ///     params["column"] = 'string'
        ///     spark.sql(query)
        /// (2) query = r'''select * from {param1} where {param2}'''
        ///     finalQuery = query.format(**params)
        ///     self.sql(finalQuery)
        /// </summary>
        public static void MarkVarSqlScenarios(Sequence<PyStat> stats,
            IPySclReplacerContext ctx, bool fromPyProgram = false)
        {
            // query = r'''...'''
            var variables = new Dictionary<string, PyExpr>();
            // Statements flagged as errors are skipped.
            foreach (var ast in stats.Where(s => s.IsError == false))
            {
                try
                {
                    // handle variable assignment
                    if (IsVarAssignmentWithLiteral(
                            ast, out var varName, out var rightExpr))
                    {
                        // A later literal assignment to the same name overwrites the entry, so q =
                        // 'a'; q = 'b'; spark.sql(q) marks 'b'. A non-literal reassignment leaves
                        // the earlier entry in place.
                        variables[varName] = rightExpr;
                        continue;
                    }

                    // spark.sql(query)
                    if (IsFuncCallVar(ast, out var funcName,
                        out var exprToMark, ctx, fromPyProgram) &&
                        variables.TryGetValue(funcName, out var literalStringExpr))
                    {
                        MarkNodes(literalStringExpr, exprToMark, ctx);
                    }
                }
                catch
                {
                    // An exception while inspecting one statement skips only that statement; the
                    // scan goes on.
                    continue;
                }
            }
        }
        /// <summary>
        /// Marks the literal as SQL argument and the call's argument as SQL variable, both against
        /// ctx.ItemInstance, then lets SqlEmbeddedHelper handle interpolation inside the literal.
        /// </summary>
        private static void MarkNodes(PyExpr literalStringExpr, PyExpr variableExpr,
            IPySclReplacerContext ctx)
        {
            literalStringExpr.MarkSqlArgToProcess(ctx.ItemInstance);
            variableExpr.MarkSqlVarToProcess(ctx.ItemInstance);
            SqlEmbeddedHelper.MarkIfInterpolation(literalStringExpr, ctx);
        }

        /// <summary>
        /// Accepts only the first small statement of a simple statement, when it is an assignment
        /// whose first target is a single plain name. The first right-hand expression must also
        /// resolve as a SQL literal. Tuple, attribute and subscript targets fail the pattern.
        /// </summary>
        private static bool IsVarAssignmentWithLiteral(PyStat stat, out string varName,
            out PyExpr rightExpr)
        {
            varName = null;
            rightExpr = null;
            // query = r'''...'''
            // query = '...' + r'...' + foo + f'...'
            if (stat is PySimpleStat { SmallStats.Count: > 0 } simpleStat
                && simpleStat.SmallStats.First() is PyAssignStar
                {
                    StarTargetsAssign.Count: > 0
                } assignStar
                && assignStar.StarTargetsAssign.First() is { } target
                && target.StarTargets is PyStarTargetsSingle
                {
                    StarTarget: PyStarTargetWithStarAtom
                    {
                        TargetWithStarAtom: PyTWSAStar
                        {
                            StarAtom: PyStarAtomName atomName
                        }
                    }
                }
                && assignStar.AnnotatedRhs is PyAnnotatedStars
                {
                    StarExprs.StarExprs.Count: > 0
                } assignStar1
                && assignStar1.StarExprs.StarExprs.First() is PyStarExprExpr
                    {
                        Expr: FExprIf { FExpr: not null } fExpr
                    }
                && IsSqlLiteral(fExpr))
            {
                // The target's name text becomes the dictionary key that calls are matched
                // against.
                varName = atomName.Name.Text;
                rightExpr = fExpr;
                return true;
            }
            return false;
        }

        /// <summary>
        /// spark.sql(query)
        /// </summary>
        private static bool IsFuncCallVar(PyStat stat, out string varName,
            out PyExpr varExpr, IPySclReplacerContext ctx, bool fromPyProgram = false)
        {
            varName = null;
            varExpr = null;
            // Only the first tail element is examined, so the call must follow the atom directly,
            // as in spark.sql(q) or self.sql(q); a.b.sql(q) does not match.
            if (stat is PySimpleStat { SmallStats.Count: > 0 } simpleStat
                && simpleStat.SmallStats.First() is PyStarExprs { StarExprs.Count: > 0, } starExprs
                && starExprs.StarExprs.First() is PyStarExprExpr { Expr: FExprIf fExpr }
                && fExpr.FExpr is PyPrimaryAtomElem { Tail.Count: > 0 } primaryAtomElem
                && primaryAtomElem.Tail.First() is PyTailFuncCall { FuncCall: { Name: { } } funcCall } memberAccess)
            {
                var exprCall = memberAccess.FuncCall;
                // Requires parentheses with arguments, the name "sql", and a first argument that
                // is a plain expression. The resolved symbol must also be in SqlEmbeddedFunctions.
                var isSqlCall = exprCall.Arguments.HasValue &&
                                exprCall.Name.Text == "sql" &&
                                exprCall.Arguments.Value.Args is PyArgsExprs { ArgExprs.Count: > 0 } argsExprs &&
                                argsExprs.ArgExprs.First() is PyArgExprExpr
                                && IsSqlExecution(memberAccess, primaryAtomElem, ctx);
                if (isSqlCall)
                {
                    // query
                    var arg = PyArgsResolver.GetArgExpr(funcCall, 0, "sqlQuery");
                    if (IsVariable(arg, out varName, ctx, fromPyProgram))
                    {
                        varExpr = arg;
                        return true;
                    }
                }
            }
            return false;
        }

        private static bool IsSqlExecution(PyTailFuncCall node, PyPrimaryAtomElem parent, IPySclReplacerContext ctx)
        {
            // The call is resolved with the enclosing primary as its parent, so the receiver takes
            // part in finding the full name.
            var funcSymbol = ctx.PySymbolResolver.GetSymbolWithParent(node, parent);
            return SqlEmbeddedFunctions.Contains(funcSymbol.FullName);
        }

        private static bool IsVariable(PyExpr expr, out string varName,
            IPySclReplacerContext ctx, bool fromPyProgram = false)
        {
            varName = null;
            // Only a bare name counts as the argument; query.format(...) or a literal written
            // inline fails here.
            if (expr is FExprIf
                {
                    FExpr: PyPrimaryAtomElem
                    {
                        AtomElem: PyAtomName atom
                    }
                } fExpr &&
                atom.GetVariableSymbol(ctx.PySymbolResolver) is
                {
                    VariableKind: Python.SymbolTable.PyVariableKind.Local or Python.SymbolTable.PyVariableKind.Module
                } symbol
                && symbol.VariableKind == Python.SymbolTable.PyVariableKind.Module == fromPyProgram)
            {
                varName = atom.Name.Text;
                return true;
            }
            return false;
        }

        // The name's symbol as the resolver finds it in the open scopes; null when it is no variable.
        private static Python.SymbolTable.PyVariableSymbol GetVariableSymbol(this PyAtomName atom,
            Python.SymbolTable.IPySymbolResolver resolver) =>
            resolver.GetSymbol(atom) as Python.SymbolTable.PyVariableSymbol;

        private static bool IsSqlLiteral(PyExpr expr)
        {
            // The resolved literal must be valid and free of format interpolation; a null result
            // fails the property pattern.
            var literalInfo = SqlEmbeddedHelper.LitResolver.Resolve(expr);
            return literalInfo is { IsValidLiteral: true, HasFormatInterpolation: false };
        }
    }
}
