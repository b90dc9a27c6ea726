/*
 * Turns an Oracle function-call expression into a JavaScript object instantiation when it is a
 * record initialization. IsApplicable accepts the call if its name resolves to a record custom
 * type, or if a declaration among its parents uses an attribute-reference data type over a simply
 * named user-defined type. Transform then takes the already translated children from postfixResult
 * and wraps their call in a new-object node, keeping the node's comments.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;
using Miberia.Ora.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Transforms an Oracle record type initialization into a JavaScript object instantiation.
/// </summary>
[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
public class OraRecordConstructorTransformer : OraBaseTransformAstDelegate<SqlFunctionExpr, OraToJsContext>
{
	public override PriorityLevel SCPriority => PriorityLevel.Medium;

	protected override ICompound DefaultValue => JSDefaults.DefaultExpression;

	protected override bool IsApplicable(SqlFunctionExpr delegator, OraToJsContext context)
	{
		// The resolver lambda lets the type lookup use the context's symbols; the resolved type
		// itself is discarded, and only the yes or no answer matters.
		return OraTypeSolver.Instance.IsType(delegator.GetFunctionName(NameFormat.Default), (ISymbolKey key) => context.SymbolResolver.GetSymbol(key), out var _, typeof(IOraRecordCustomTypeSymbol)) || ParentIsCustomTypeInitialization(context);
	}

	protected override bool Transform(SqlFunctionExpr node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
	{
		Dictionary<CommentPos, List<IComment>> comments = CommentUtils.CopyNodeComments<SqlFunctionExpr>(node, EmbeddedCommentsBehavior.AddToFirstTokenChild, null);
		JSExpr record_constructor = null;
		JSArgList argsList = null;
		// Later matches overwrite earlier ones, so with several candidates the last argument list
		// and the last other expression are used.
		for (int i = 0; i < postfixResult.Count; i++)
		{
			ICompound ico = postfixResult[i];
            // Argument lists are tested first, so they are never taken as the constructor
            // expression.
            if (ico is JSArgList jsArgList)
            {
                argsList = jsArgList;
            }
            else
            {
                if (ico is not JSExpr jsExpr)
                {
                    continue;
                }
                record_constructor = jsExpr;
            }
		}
		JSCall jsCall = Js.Call(record_constructor, argsList);
		// For a translated call such as rec_t(1, 2), this yields an instantiation of rec_t with
		// those same two arguments.
		result = NodeCommentsUtils.AddOriginalComments(Js.NewObject(jsCall, null), comments);
		return true;
	}

    /// <summary>
    /// Test the context for a variable declaration that includes a record instatiation
    /// </summary>
	private bool ParentIsCustomTypeInitialization(OraToJsContext context)
	{
		// Only the first OraPlVariableDeclaration found among the parents is examined.
		OraPlVariableDeclaration node = context.GetParents().FirstOfType<OraPlVariableDeclaration>(context);
		if (node != null)
		{
            // The variable declaration has the custom record type as datatype
			if (node.DataType.Value is OraPlDataTypeAttributeRef { DataType: SqlUserDefinedType { TypeName: SqlSimpleName } })
			{
				return true;
			}
		}
		// Reached when there is no declaration parent or its data type has a different shape.
		return false;
	}
}
