/*
 * Rewrites parsed SQL function calls and object names when converting from the source dialects to
 * Snowflake. Each replacer is exported under its conversion keys as an AST delegate. Function
 * replacers declare a SelectionKey string, can narrow their match in IsApplicable, and build the
 * replacement in NewNode. Each function replacer's NewNode first marks the original call's
 * migration status as Transformation. HvNameReplacer builds the same name provider in IsApplicable
 * and in NewNode: it rewrites a name only inside CREATE TABLE or CREATE VIEW, and only when the
 * provider actually changes the name.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.HvToSnow
{
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvIsNullFunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlNullPredicate, HvToSnowContext>
    {
        protected override object SelectionKey
        {
            get { return "ISNULL"; }
        }

        /// <summary>
        /// Matches only a call with exactly one argument that is a regular argument with an
        /// expression. Zero or several arguments, or an argument that is not a regular one, makes
        /// ToRegularArgument()?.Expr null, so the call is left alone.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, HvToSnowContext context)
        {
            if (node.ArgumentList.Arguments.Count != 1)
                return false;
            return node.ArgumentList.Arguments[0].ToRegularArgument()?.Expr != null;
        }

        protected override SqlNullPredicate NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
        {
            ((SqlFunctionExpr)ctx.OriginalNode).SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Transformation);

            SqlExpr content = node.ArgumentList.Arguments[0].ToRegularArgument().Expr;
            // Wrapping the argument in parentheses keeps a compound operand such as a + b grouped
            // as a single operand of the null predicate.
            SqlParenthesizedExpr parenthesizedExpr = Sql.ParenthesizedExpr(new SqlExpr[] { content });

            return Sql.NullPredicate(parenthesizedExpr, Sql.NullPredicateIsNotNull());
        }
    }

    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvMapFunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, HvToSnowContext>
    {
        protected override object SelectionKey
        {
            get { return "MAP"; }
        }
        
        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
        {
            ((SqlFunctionExpr)ctx.OriginalNode).SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Transformation);

            var newFuncName = Sql.SingleNameExpr((Miberia.AnsiSql.AST.SqlIdent)"OBJECT_CONSTRUCT");

            // Every argument, keys and values alike, gets an explicit VARCHAR cast and keeps its
            // position, so MAP(k1, v1, k2, v2) becomes OBJECT_CONSTRUCT with four cast arguments
            // in the same order.
            var newArgs = node.ArgumentList.Arguments.Select(item => Sql.Argument(Sql.ExplicitCast((SqlExpr)item, Sql.SimpleDataType(Sql.TypeAliasKeyword(Miberia.AnsiSql.AST.SqlTypeAlias.Varchar), null)))).ToList<SqlArgumentBase>();

            // Copy keeps the existing node but swaps in the new name and argument list.
            return node.Copy(newFuncName, Sql.ArgumentList(newArgs), ctx);
        }

    }

    
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvMonthsBetweenReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, HvToSnowContext>
    {
        protected override object SelectionKey
        {
            get { return "MONTHS_BETWEEN"; }
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
        {
            ((SqlFunctionExpr)ctx.OriginalNode).SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Transformation);

            var newFuncName = Sql.SingleNameExpr((Miberia.AnsiSql.AST.SqlIdent)"MONTHS_BETWEEN");

            // The function name is unchanged, so only the arguments change: each one, however many
            // there are, gets an explicit DATE cast.
            var newArgs = node.ArgumentList.Arguments.Select(item => Sql.Argument(Sql.ExplicitCast((SqlExpr)item, Sql.SimpleDataType(Sql.TypeAliasKeyword(Miberia.AnsiSql.AST.SqlTypeAlias.Date), null)))).ToList<SqlArgumentBase>();

            return node.Copy(newFuncName, Sql.ArgumentList(newArgs), ctx);
        }
    }

    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    public class HvNameReplacer : SingleReplaceAstDelegate<SqlName, SqlName, HvToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;
        
        protected override bool IsApplicable(SqlName node, HvToSnowContext context)
        {
            if (!ShouldApply(context.Parent)) return false;

            // Names with more than two parts are left as they are.
            if (node.Names.Count() > 2) return false;
            
            // Null context settings become empty strings. NewNode builds the provider with the
            // same four values, so the change this test predicts is the one NewNode produces; keep
            // the two in step.
            var provider = new HvNameProvider(
                context.CustomSchemaName ?? string.Empty,
                context.CustomDatabaseName ?? string.Empty,
                context.CustomSchemaNameFromTag ?? string.Empty,
                context.UseExistingNameQualification);
            
            var newName = provider.GetNewName(node, context.IsScript);

            var originalValue = node.GetName(NameFormat.SimpleQualified);
            var newValue = newName.GetName(NameFormat.SimpleQualified);

            // The comparison is ordinal, so a change in letter case alone counts as a change and
            // triggers the replacement.
            return !string.Equals(originalValue, newValue, System.StringComparison.Ordinal);
        }

        protected override SqlName NewNode(SqlName node, HvToSnowContext ctx)
        {
            var provider = new HvNameProvider(
                ctx.CustomSchemaName ?? string.Empty,
                ctx.CustomDatabaseName ?? string.Empty,
                ctx.CustomSchemaNameFromTag ?? string.Empty,
                ctx.UseExistingNameQualification);
            return provider.GetNewName(node, ctx.IsScript);
        }

        /// <summary>
        /// Only the immediate parent is checked. Any other parent, including a null one, returns
        /// false.
        /// </summary>
        private bool ShouldApply(ICompound parent)
        {
            switch (parent)
            {
                // The external-table case comes before the general table case, so if
                // SqlCreateExternalTable is a subtype of SqlCreateTable it is still excluded.
                case SqlCreateExternalTable _:
                    return false;
                    
                case SqlCreateTable _:
                case SqlCreateView _:
                    return true;
            }
            return false;
        }
    }
}
