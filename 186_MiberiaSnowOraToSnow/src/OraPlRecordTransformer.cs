/*
 * Turns a dotted SQL name whose left part resolves to a record or reference type into a chain of
 * JavaScript member accesses, and keeps the node's comments. IsApplicable decides through the type
 * solver and the context's symbol resolver. Transform then rebuilds the name piece by piece.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Ora.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraPlRecordTransformer : OraBaseTransformAstDelegate<SqlDotName, OraToJsContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override ICompound DefaultValue => Js.SingleAccess("ERRORNAME");

        protected override bool IsApplicable(SqlDotName delegator, OraToJsContext context)
        {
            // The resolved symbol is discarded; only whether the left side matches one of the two
            // listed symbol interfaces matters.
            return OraTypeSolver.Instance.IsType(
                delegator.Left,
                key => context.SymbolResolver.GetSymbol(key),
                out _,
                typeof(IOraRecordCustomTypeSymbol),
                typeof(IOraReferenceTypeSymbol)
            );
        }

        protected override bool Transform( SqlDotName node, ref PostfixResult postfixResult, OraToJsContext context,out ICompound result)
        {
            var comments = CommentUtils.CopyNodeComments(node, Miberia.Snow.Common.EmbeddedCommentsBehavior.All);
            // The name is upper-cased before splitting. Example: "rec.field.sub" gives REC, FIELD
            // and SUB. The first two form the base access, and the loop appends SUB from index 2,
            // producing REC.FIELD.SUB.
            List<string> names = node.GetName().ToUpper().Split('.').ToList();
            JSExprMemberAccess memberAccess = Js.Dot(Js.SingleAccess(names[0]), names[1]);
            for (int i = 2; i < names.Count; i++)
            {
                memberAccess = Js.Dot(memberAccess, names[i]);
            }
            result = memberAccess
                .AddOriginalComments(comments);
            return true;
        }
    }
}
