/*
 * Builds Snowflake syntax nodes for reaching into semi-structured values: chained key access under
 * lowercased keys, and a LATERAL FLATTEN over a path. It also finds the position (1 or 2) of the
 * leftmost part of a qualified name whose resolved type value is 947, or 0 if neither part has it.
 * The type checks go through the context's TypeSolver, which is given the SymbolResolver as its
 * lookup callback.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.RSToSnow
{
    public static class RSPartiqlPathUtils
    {
        private static SqlEmit Sql => SqlEmit.Instance;
        private static SfEmit Sf => SfEmit.Instance;

        /// <summary>
        /// Nests one access per key, innermost first: keys a, B on owner x yield x accessed by a,
        /// then by b. With no keys the owner comes back unchanged.
        /// </summary>
        public static SqlExpr AppendLowerCaseKeys(SqlExpr owner, IEnumerable<string> keys)
        {
            var path = owner;
            foreach (var key in keys)
            {
                path = Sf.SemiStructuredAccessExpression(path, Sql.SimpleName(key.ToLowerInvariant()));
            }
            return path;
        }

        public static SqlTableFactor CreateLateralFlatten(SqlExpr path, string alias)
        {
            List<SqlArgumentBase> inputArgs = [Sql.Argument(path)];
            // The path is wrapped in AS_ARRAY, and that call, not the raw path, becomes FLATTEN's
            // INPUT named argument.
            var flattenInitialResult = Sql.FunctionExpr(Sql.SingleNameExpr("AS_ARRAY"), Sql.ArgumentList(inputArgs));
            List<SqlArgumentBase> args = [Sql.NamedArgument(Sql.SimpleName("INPUT"), flattenInitialResult)];
            List<ISqlTableFactorOption> options = [];
            var flattenResult = Sql.TableValuedFunctionCall(Sql.SimpleName("FLATTEN"), Sql.ArgumentList(args), options);
            List<ISqlTableFactorOption> derivedColumnsOptions = [Sql.AsCorrelationName(true, Sql.SimpleName(alias))];
            return Sql.LateralTableFactor(flattenResult, true, derivedColumnsOptions);
        }

        public static int GetSuperColumnNameCount(SqlExprName name, RSToSnowContext context)
        {
            // Collects the name and then each Left part in turn, so for a.b.c the list is a.b.c,
            // a.b, a, and path[^1] is the leftmost part. Only the last two entries are tested: 1
            // if a passes IsSuper, else 2 if a.b does, else 0. A single unqualified name is tested
            // once.
            var path = new List<SqlExprName>([name]);
            SqlExprName current = name;

            while (current is SqlQualifiedNameExpr qualified)
            {
                current = qualified.Left;
                path.Add(current);
            }

            if (IsSuper(path[^1], context))
            {
                return 1;
            }

            if (path.Count >= 2 && IsSuper(path[^2], context))
            {
                return 2;
            }

            return 0;
        }

        public static string GetAttributeKey(string name)
        {
            // Double-quoted names keep their case and quotes; other names are lowercased, so Foo
            // gives foo.
            return name.StartsWith('"') ? name : name.ToLowerInvariant();
        }

        private static bool IsSuper(SqlExprName name, RSToSnowContext context)
        {
            var type = context.TypeSolver.GetType(name, key => context.SymbolResolver.GetSymbol(key));
            // An unresolved type counts as false.
            return type is not null && (int)type.Value == 947;
        }
    }
}
