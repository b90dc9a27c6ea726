/*
 * Turns element and relation kind enum values into upper-case display labels. Most members go
 * through one regex rule that splits the member name into words and upper-cases it. Members whose
 * label needs a dash or slash instead of a space are mapped explicitly before that fallback.
 */
using System.Text.RegularExpressions;

namespace Miberia.AnsiSql.AST
{
    public static class EnumExtensions
    {
        private const string ExpectedCreatePackageBodyFunction = "CREATE PACKAGE BODY - FUNCTION";
        private const string ExpectedCreatePackageBodyProcedure = "CREATE PACKAGE BODY - PROCEDURE";
        private const string ExpectedBeginEnd = "BEGIN/END";
        private const string ExpectedGotoLabel = "GOTO/LABEL";
        /// <summary>
        /// Matches an upper-case letter directly preceded by a lower-case one, so replacing with "
        /// $1" turns a name such as CreateTable into "Create Table". A capital after another
        /// capital or a digit gets no space, so SQLText stays one word.
        /// </summary>
        private const string ExpectedUppercasePattern = "(?<=[a-z])([A-Z])";

        public static string GetFriendlyName(this ElementKind kind)
        {
            // Without these cases the fallback would give "GOTO LABEL" or "CREATE PACKAGE BODY
            // FUNCTION", with no slash or dash.
            return kind switch
            {
                ElementKind.CreatePackageBodyFunction => ExpectedCreatePackageBodyFunction,
                ElementKind.CreatePackageBodyProcedure => ExpectedCreatePackageBodyProcedure,
                ElementKind.GotoLabel => ExpectedGotoLabel,
                ElementKind.BeginEnd => ExpectedBeginEnd,
                _ => Regex.Replace(kind.ToString(), ExpectedUppercasePattern, " $1").ToUpperInvariant()
            };
        }

        public static string GetFriendlyName(this SnowFlake.Common.Script.Ast.RelationKind kind)
        {
            return kind switch
            {
                SnowFlake.Common.Script.Ast.RelationKind.SelectColumn => "SELECT - COLUMN",
                SnowFlake.Common.Script.Ast.RelationKind.SelectFrom => "SELECT - FROM",
                SnowFlake.Common.Script.Ast.RelationKind.SelectJoin => "SELECT - JOIN",
                SnowFlake.Common.Script.Ast.RelationKind.SelectWhere => "SELECT - WHERE",
                SnowFlake.Common.Script.Ast.RelationKind.SelectGroupBy => "SELECT - GROUP BY",
                SnowFlake.Common.Script.Ast.RelationKind.SelectHaving => "SELECT - HAVING",
                SnowFlake.Common.Script.Ast.RelationKind.SelectOrderBy => "SELECT - ORDER BY",
                _ => Regex.Replace(kind.ToString(), ExpectedUppercasePattern, " $1").ToUpperInvariant()
            };
        }
    }
}
