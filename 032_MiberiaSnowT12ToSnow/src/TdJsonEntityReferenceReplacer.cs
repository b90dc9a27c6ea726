using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using Miberia.Snow.T12ToSnow.Json;

namespace Miberia.Snow.T12ToSnow
{

	public struct TdJsonEntityReferenceLocalContext
	{
		/// <summary>
		/// Queue of SqlIdents to refactor inside root JsonExtract
		/// </summary>
		public LinkedList<SqlIdent> IdentLinkedList { get; set; }

		/// <summary>
		/// Flag to determine if the TdJsonAccess is after multiple acces in the same data source.
		/// Example: a.b.c.d: here the c is after multiple access
		/// </summary>
		public bool IsPathAfterMultipleAccess { get; set; }

		/// <summary>
		/// Null if OutputExpression is not yet created, identifies if is set.
		/// </summary>
		public SqlExpr OutputExpression { get; set; }
	}

	[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
	public class TdJsonEntityReferenceReplacer : TdSingleReplaceAstDelegate<TdJsonEntityReference, SqlExpr, T12ToSnowReplacerContext, TdJsonEntityReferenceLocalContext>
	{
		readonly JsonDotNotationHelper JsonRegexAccess;

		[ImportingConstructor]
		internal TdJsonEntityReferenceReplacer( [Import(AllowDefault = true)] JsonDotNotationHelper jsonRegexAccess) : base()
		{
			JsonRegexAccess = jsonRegexAccess;
		}

		protected override bool IsApplicable(TdJsonEntityReference node, T12ToSnowReplacerContext context, out TdJsonEntityReferenceLocalContext localCtx)
		{
			if (!base.IsApplicable(node, context, out localCtx))
			{
				return false;
			}

			// Without the dot-notation helper the reference cannot be converted.
			if (JsonRegexAccess == null)
			{
				return false;
			}

			// ST_SPHERICALDISTANCE written with dot syntax is a function call, not JSON access, so
			// it is left alone.
			if ((node.JsonAccessSequence.First as TdJsonObjectMemberAccess)?.Name.Text.Equals("ST_SPHERICALDISTANCE", StringComparison.OrdinalIgnoreCase) == true)
			{
				return false;
			}

			// A reference that is itself the name of a function call is a function name, not JSON
			// data, and is not rewritten.
			if (context.Parent is SqlFunctionExpr functionExpr && functionExpr.Name == node)
			{
				return false;
			}

			// Non-qualified expressions always apply; for qualified names the ident check also
			// fills localCtx with the path prefix used later in NewNode.
			return node.JsonExpr is not SqlQualifiedNameExpr qualifiedNameExpr ||
				JsonEntityReferenceUtils.IsJsonIdentList(qualifiedNameExpr.GetQualifiedNameExprIdentList(),
														context,
														ref localCtx);
		}

		/// <summary>
		/// To make the refactoring to support the legacy behavior we need to add the 
		/// prefix to the JSON Access Sequence 
		/// </summary>
		protected override SqlExpr NewNode(TdJsonEntityReference node, T12ToSnowReplacerContext ctx, ref TdJsonEntityReferenceLocalContext localCtx)
		{
			// build json access sequence in base on q ue are receiving from the context
			List<TdJsonAccess> jsonAccessList = localCtx.IdentLinkedList.CreateJsonAccessList();

			if (node != null)
			{
				var nodeCopy = node;
				jsonAccessList.AddRange(nodeCopy.JsonAccessSequence.ToList());

				// Key is the base expression of the Json Access sequence
				if (localCtx.OutputExpression == null)
				{
					localCtx.OutputExpression = nodeCopy.JsonExpr;
				}
			}

			// The helper is imported with AllowDefault, so it may be null when no export is
			// present.
			return JsonRegexAccess.CreateJsonExtractDotNotation(jsonAccessList, ref localCtx, ctx);
		}
	}
}
