/*
 * Translates Oracle collection EXISTS(index) nodes. When the collection variable's category is an
 * associative array, the test becomes a key-membership check against OBJECT_KEYS of the
 * collection. Any other collection becomes a parenthesized IS NOT NULL test on the element at the
 * zero-based index, with an EWI that carries the index text.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSCollectionExistsReplacer : OraToSSSingleReplaceAstDelegate<SqlExpr, SqlExpr, OraToSnowContext>
{
	/// <summary>
	/// The selection key is the type name, and NewNode still checks the type and returns any other
	/// node unchanged.
	/// </summary>
	private static readonly string[] SelectionKeys = [nameof(OraPlCollectionExists)];
	protected override object[] GetSelectionKeys()
	{
		var defaultKeys = SelectionKeys;
		return defaultKeys;
	}

	protected override SqlExpr NewNode(SqlExpr node, OraToSnowContext ctx)
	{
		if (node is not OraPlCollectionExists existsNode)
		{
			return node;
		}

		// Associative-array `EXISTS(k)` semantics: the key's presence in the collection, independent of its contents.
		SqlExpr associativeExists;
		if (TryBuildAssociativeExists(existsNode, ctx, out associativeExists))
		{
			return associativeExists;
		}

		// The EWI takes the literal value when the index is a literal, falling back to the printed index expression.
		string index = existsNode.Index is SqlLiteralExpr literalExpr
			? literalExpr.Literal.Text
			: CommonUtils.PrettyPrint(existsNode.Index, ctx.CurrentFileLocator, true);

		// Otherwise the element at the zero-based index must not be null.
		SqlExpr zeroBasedExpr = OraCollectionExpressionBuilder.ToZeroBasedIndex(existsNode.Index, false);
		// The parentheses keep the null test intact when it sits inside larger boolean
		// expressions.
		var collectionAccess = Sql.ArrayAccess(existsNode.CollectionExpr, Sql.DimsExpr(zeroBasedExpr));
		var nullPredicate = Sql.NullPredicate(collectionAccess, Sql.NullPredicateIsNotNull(Sql.NotKeyword()));
		var translatedExpr = Sql.ParenthesizedExpr(new SqlExpr[] { nullPredicate });

		EwiProcessor.AddEwiDecoration(translatedExpr, ctx, IssueName.OraCollectExistsMethod, CommentPos.Left, index);

		return translatedExpr;
	}

	private static bool TryBuildAssociativeExists(
		OraPlCollectionExists existsNode,
		OraToSnowContext ctx,
		[NotNullWhen(true)] out SqlExpr? result)
	{
		result = null;

		// A failed category lookup, or any category other than associative array, returns false,
		// so NewNode uses the index path.
		if (!OraCollectionHelper.TryGetCollectionVariableCategory(
				existsNode.CollectionExpr,
				ctx,
				out _,
				out var category)
			|| category != OraCustomTypeUsageTransformationUtils.CustomTypeCategory.ASSOCIATIVEARRAY)
		{
			return false;
		}

		// ARRAY_CONTAINS(TO_VARIANT(key), OBJECT_KEYS(collection)); non-literal keys are converted to text first.
		var binder = OraCollectionHelper.BindCollectionOperand(existsNode.CollectionExpr);
		SqlExpr keyExprClause;
		if (existsNode.Index is SqlLiteralExpr literalExpr)
		{
			// A literal key's text becomes a string literal, so key 5 is compared as '5' against
			// the object keys.
			keyExprClause = Sql.LiteralExpr(literalExpr.Literal.Text);
		}
		else
		{
			// Single names are emitted as host parameters; any other expression is passed through
			// unchanged, then converted to text.
			SqlExpr keyExpr = existsNode.Index is SqlSingleNameExpr
				? Sql.HostParameterName(existsNode.Index)
				: existsNode.Index;

			keyExprClause = Sql.FunctionExpr(
				Sql.SingleNameExpr("TO_VARCHAR"),
				Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(keyExpr) }));
		}

		// The key is wrapped in TO_VARIANT because ARRAY_CONTAINS expects a variant value as the
		// item being searched for.
		var variantKeyExpr = Sql.FunctionExpr(
			Sql.SingleNameExpr("TO_VARIANT"),
			Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(keyExprClause) }));
		var keysFunctionExpr = Sql.FunctionExpr(
			Sql.SingleNameExpr("OBJECT_KEYS"),
			Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(binder) }));

		result = Sql.FunctionExpr(
			Sql.SingleNameExpr("ARRAY_CONTAINS"),
			Sql.ArgumentList(new List<SqlArgumentBase>
			{
				Sql.Argument(variantKeyExpr),
				Sql.Argument(keysFunctionExpr)
			}));
		return true;
	}
}
