/*
 * Turns argument info, where a name can come first by position or as "name", and a mode third by
 * position or as "mode", into keyword-only PyArguments. The first keyword is table_name, or mode
 * when there is no name, optionally followed by one mode keyword. CreatePyArgsExprs assembles the
 * nested nodes with the shared Py builder. It takes the first keyword from GetFirtsPyKwarg and the
 * extra one from GetModeNode, and the Has/Get helpers locate entries by keyword or position. Null
 * means no arguments, or neither a name nor a mode.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.Python.AST;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils
{
    public static class ArgFuncCallReplacer
    {
        private static readonly PyEmit Py = PyEmit.Instance;

        public static PyArguments CreatePyArgsExprs(PyArgInfo[] argsInfo)
        {
            // This check must come first, because HasNameByIndex calls First(), which throws on an
            // empty array.
            if (argsInfo.Length.Equals(0)) return null;
            if (!HasName(argsInfo) && !HasMode(argsInfo)) return null;

            // Example: positional ("t", x, "overwrite") gives table_name="t", and GetModeNode then
            // adds mode="overwrite" because there are three entries.
            var kwarg = GetFirtsPyKwarg(argsInfo);
            var kwargOrStarKwarg = Py.KwargOrStarKwarg(kwarg);
            var commaKwargOrStarsElements = GetModeNode(argsInfo);
            var commaKwargOrStars = Sequence.Create(commaKwargOrStarsElements.ToArray());
            var kwargsStarSeq = Py.KwargsStarSeq(kwargOrStarKwarg, commaKwargOrStars);
            var kwargsStar = Py.KwargsStar(kwargsStarSeq);
            var argsKwargs = Py.ArgsKwargs(kwargsStar);
            return Py.Arguments(argsKwargs);
        }

        private static List<PyCommaKwargOrStar> GetModeNode(PyArgInfo[] argsInfo)
        {
            var list = new List<PyCommaKwargOrStar>();
            // A mode without a name is already the first keyword and is not repeated. With
            // a name and a mode by keyword but exactly one argument, mode is dropped.
            if (!HasMode(argsInfo) || !HasName(argsInfo) || argsInfo.Count().Equals(1)) return list;

            // GetMode prefers a "mode" keyword over the third position.
            var node = GetMode(argsInfo);
            list.Add(PyCommaKwargOrStar(node.Expr));
            return list;
        }

        private static PyKwarg GetFirtsPyKwarg(PyArgInfo[] argsInfo)
        {
            if (HasName(argsInfo))
            {
                var node = GetName(argsInfo);
                // The output keyword is table_name even when the input used "name"; the mode
                // keyword keeps its own name.
                return Py.Kwarg(Py.Name("table_name"), node.Expr);
            }

            if (HasMode(argsInfo))
            {
                var node = GetMode(argsInfo);
                return Py.Kwarg(Py.Name("mode"), node.Expr);
            }
            return null;
        }

        private static bool HasName(PyArgInfo[] argsInfo)
        {
            return HasNameByKeyword(argsInfo) || HasNameByIndex(argsInfo);
        }

        private static bool HasMode(PyArgInfo[] argsInfo)
        {
            return HasModeByKeyword(argsInfo) || HasModeByIndex(argsInfo);
        }

        private static PyArgInfo GetName(PyArgInfo[] argsInfo)
        {
            if (HasNameByKeyword(argsInfo))
            {
                // A "name" keyword wins over a positional first entry.
                return GetNode(argsInfo, "name");
            }

            if (HasNameByIndex(argsInfo))
            {
                return argsInfo.First();
            }
            return null;
        }

        private static PyArgInfo GetMode(PyArgInfo[] argsInfo)
        {
            if (HasModeByKeyword(argsInfo))
            {
                return GetNode(argsInfo, "mode");
            }

            if (HasModeByIndex(argsInfo))
            {
                // Only the third position is treated as the mode; the second entry is never read.
                return argsInfo[2];
            }
            return null;
        }

        private static bool HasModeByIndex(PyArgInfo[] argsInfo)
        {
            if (argsInfo.Length < 3) return false;
            // The Length guard keeps argsInfo[2] in range. An unnamed third entry whose Expr is
            // null does not count as a mode.
            return string.IsNullOrWhiteSpace(argsInfo[2].Name) && argsInfo[2].Expr is not null;
        }

        private static bool HasNameByIndex(PyArgInfo[] argsInfo)
        {
            return string.IsNullOrWhiteSpace(argsInfo.First().Name) && argsInfo.First().Expr is not null;
        }

        private static bool HasModeByKeyword(PyArgInfo[] argsInfo)
        {
            return HasNode(argsInfo, "mode");
        }

        private static bool HasNameByKeyword(PyArgInfo[] argsInfo)
        {
            return HasNode(argsInfo, "name");
        }

        private static bool HasNode(PyArgInfo[] argInfo, string name)
        {
            return GetNode(argInfo, name) is not null;
        }

        private static PyArgInfo GetNode(PyArgInfo[] argsInfo, string name)
        {
            foreach (var val in argsInfo)
            {
                // Names match by exact, case-sensitive equality, and entries with a null Name are
                // skipped. With duplicates, the first match wins.
                if (val.Name is not null && val.Name.Equals(name))
                {
                    return val;
                }
            }
            return null;
        }

        /// <summary>
        /// Wraps the mode keyword in the comma-prefixed form that follows the leading keyword in
        /// the star sequence.
        /// </summary>
        private static PyCommaKwargOrStar PyCommaKwargOrStar(PyExpr expr)
        {
            var kwarg = Py.Kwarg(Py.Name("mode"), expr);
            var kwargOrStarKwarg = Py.KwargOrStarKwarg(kwarg);
            return Py.CommaKwargOrStar(kwargOrStarKwarg);
        }
    }
}
