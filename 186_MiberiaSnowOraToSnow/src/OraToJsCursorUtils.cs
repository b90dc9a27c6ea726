/*
 * Emits at most one JavaScript var SQL object per conversion context, mimicking Oracle's implicit
 * cursor attributes, and registers it as a helper statement; the context's HasSQLCursor flag
 * prevents duplicates.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;

namespace Miberia.Snow.OraToSnow
{
    public static class OraToJsCursorUtils
    {
        public static void DeclareProcedureSQLImplicitCursor(OraToJsContext ctx)
        {
			// Later calls in the same context return here without a second declaration.
			if (ctx.HasSQLCursor)
			{ 
				return; 
			}

			// Initial state: FOUND and NOTFOUND are false, ROWCOUNT is 0 and ISOPEN is false.
			List<JSPropertyAssignment> stateProperties =
				new List<JSPropertyAssignment>
				{
					Js.NameValuePropertyAssignment(
						Js.PropertyName("FOUND"),
						Js.Literal(false)
					),
					Js.NameValuePropertyAssignment(
						Js.PropertyName("NOTFOUND"),
						Js.Literal(false)
					),
					Js.NameValuePropertyAssignment(
						Js.PropertyName("ROWCOUNT"),
						Js.Literal(0L)
					),
					Js.NameValuePropertyAssignment(
						Js.PropertyName("ISOPEN"),
						Js.Literal(false)
					)
				};

			ctx.HasSQLCursor = true;
			
			JSVarDeclarator varDecl = Js.VarDeclarator("SQL", Js.ObjectLiteral(Sequence.Create<JSPropertyAssignment, JSComma>(stateProperties, null, false)));
			JSVarStat varStat = Js.VarStat(varDecl);
			ctx.HelpersManager.AddHelperStatement(varStat, true);

		}

		private static JSEmit Js { get; } = JSEmit.Instance;
	}
}
