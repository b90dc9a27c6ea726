using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Translates an Oracle RECORD TYPE declaration into a JavaScript class
/// declaration, complete with a parameterized constructor that emulates
/// the record type's positional initialization semantics.
/// </summary>
[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
public class OraPlRecordTypeDefinitionTransformer : OraBaseTransformAstDelegate<OraPlRecordTypeDefinition, OraToJsContext>
{
	public override PriorityLevel SCPriority => (PriorityLevel)(-10);

	protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

	protected override bool Transform(OraPlRecordTypeDefinition node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
	{
		Dictionary<CommentPos, List<IComment>> comments = CommentUtils.CopyNodeComments<OraPlRecordTypeDefinition>(node, EmbeddedCommentsBehavior.AddToFirstTokenChild, null);
		JSIdent record_identifier = null;
		List<JSClassMember> class_body = new List<JSClassMember>();
		// Children arrive in postfix order; only the first JSSingleAccess is taken as the class
		// name, so a later identifier cannot rename the class.
		for (int i = 0; i < postfixResult.Count; i++)
		{
			ICompound ico = postfixResult[i];
            if (ico is JSSingleAccess jsSingleAccess)
			{
				if (record_identifier == null)
				{
					record_identifier = jsSingleAccess.Name;
				}
			}
			else
			{
                // Children that are neither the name nor a class member are dropped, so they never
                // reach the emitted class body.
                if (ico is not JSClassMember jsClassMember)
				{
					continue;
				}
				class_body.Add(jsClassMember);
			}
		}
		// The constructor is appended last, after every field member, so the class always has
		// exactly this generated constructor.
		class_body.Add(GetRecordConstructor());
		result = NodeCommentsUtils.AddOriginalComments(Js.Class(record_identifier, null, Js.ClassBody(class_body)), comments);
		return true;
	}

	/// <summary>
	/// Builds the constructor that emulates Oracle's record type instantiation semantics:
	/// - When called with no arguments, it constructs the record with default values (all `null`).
	/// - When called with `N` arguments, it populates the first `N` fields in declaration order
	///   and leaves the remaining fields as `null`.
	/// </summary>
	private JSClassMember GetRecordConstructor()
	{
		// Spreading `arguments` into an array gives it `map`; with zero arguments the map runs no
		// callbacks and no field is assigned.
		JSArrayLiteral arguments_keys = Js.ArrayLiteral(Js.Spread(Js.SingleAccess("arguments")));
		JSExprMemberAccess argumentsMap = Js.ExprMemberAccess(arguments_keys, "map");
		JSSingleAccess keyElementAccess = Js.SingleAccess("element");
		JSSingleAccess keyIndexAccess = Js.SingleAccess("Index");
		JSArgList initRecordArguments = Js.ArgList(keyElementAccess, keyIndexAccess);
		JSSingleAccess objectIdentifier = Js.SingleAccess("Object");
		JSExprMemberAccess objectKeys = Js.ExprMemberAccess(objectIdentifier, "keys");
		// Object.keys(this) follows field insertion order, so argument i lands in the i-th
		// declared field; with three fields and two arguments, the third keeps its initial value.
		JSExprElementAccess currentKey = Js.ExprElementAccess(Js.Call(objectKeys, Js.This()), keyIndexAccess);
		JSExprElementAccess leftHandSide = Js.ExprElementAccess(Js.This(), currentKey);
		// fill `this` with the new values recorded in `arguments`
		JSAssign fieldAssignment = Js.Assign(leftHandSide, keyElementAccess);
		JSArrowFunction mapFunction = Js.ArrowFunction(initRecordArguments, fieldAssignment);
		JSCall arguments_mapping = Js.Call(argumentsMap, mapFunction);
		JSBlock constructorBody = Js.Block(Js.ExpressionStat(arguments_mapping));
		return Js.Method("constructor", null, null, null, constructorBody);
	}
}
