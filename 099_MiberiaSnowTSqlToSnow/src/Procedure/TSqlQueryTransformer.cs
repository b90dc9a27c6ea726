/*
 * Picks query-like statements inside procedures being turned into JavaScript and hands each one to
 * a utility that converts it to Snowflake SQL and adds a JavaScript statement to the target slot.
 * WITH queries are taken only when they carry a delete decoration or are not a select-into shape.
 * After a statement's children are visited, the identity helper is registered if the context has
 * recorded an identity function.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Utils.WithQuery;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Procedure
{
	/// <summary>
	/// Transformacion de nodos query
	/// </summary>
	[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
	public class TSqlQueryTransformer : TSqlBaseTransformer<SqlStat, TSqlToJSContext>
	{
		private readonly TSqlIdentityFunctionHelperGenerator identityFunctionHelperGenerator;

		[ImportingConstructor]
		public TSqlQueryTransformer(TSqlIdentityFunctionHelperGenerator identityFunctionHelperGenerator)
		{
			this.identityFunctionHelperGenerator = identityFunctionHelperGenerator;
		}

		/// <summary>
		/// The &amp;&amp; binds tighter than ||, so CheckWithQuery runs only for the SqlWithCte
		/// alternative.
		/// </summary>
		protected override bool IsApplicable(SqlStat delegator, TSqlToJSContext context) =>
			delegator is SqlSelect
			|| delegator is TSqlUpdateStatement
			|| delegator is SqlInsertStatement
			|| delegator is SqlCreateTable
			|| delegator is SqlSetOperation
			|| delegator is SqlAlterTableStatement
			|| delegator is TSqlBulkInsert
			|| delegator is SqlWithCte withQuery && CheckWithQuery(withQuery, context);

		protected override void Transform(SqlStat node, IBuilderSlot target, TSqlToJSContext ctx)
		{
			TSqlToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat(node, target, ctx);
		}

		protected override void AfterChildren(SqlStat node, TSqlToJSContext ctx)
		{
			if (ctx.HasIdentityFunction)
			{
				// The helper is registered under the key IdentityHelper, with the generator method
				// that builds it.
				ctx.HelpersManager.AddHelperAdderMethod<TSqlToJSContext>("IdentityHelper", identityFunctionHelperGenerator.ValidateInsertIntoFunction);
			}
		}

		private bool CheckWithQuery(SqlWithCte withQuery, TSqlToJSContext ctx)
		{
			// A delete decoration on the current item takes the query regardless of its inner
			// statement.
			if (withQuery.HasWithDeleteDecoration(ctx.ItemInstance))
				return true;
			return !WithSelectIntoTransformation.IsAppplicable(withQuery.Statement);
		}
	}
}
