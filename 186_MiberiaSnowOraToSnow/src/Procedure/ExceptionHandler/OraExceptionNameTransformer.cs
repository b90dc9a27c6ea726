/*
 * Renders an exception name that appears in a handler's list of conditions as an upper-case,
 * double-quoted JavaScript string. For example, no_data_found becomes "NO_DATA_FOUND". The name's
 * comments are kept on the literal.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;

namespace Miberia.Snow.OraToSnow.Procedure.ExceptionHandler;

[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
public class OraExceptionNameTransformer : OraBaseTransformAstDelegate<SqlName, OraToJsContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Medium; //Makes the delegate more important than the default implementation.

    protected override ICompound DefaultValue => Js.Literal("ERRORNAME");

    /// <summary>
    /// Only names whose parent is an OR-sequence or an OR-exception node are handled here. Every
    /// other SqlName is left to other delegates.
    /// </summary>
    protected override bool IsApplicable(SqlName delegator, OraToJsContext context)
        => context.Parent is SqlExceptionOrSequence or SqlOrException;

    protected override bool Transform(SqlName node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
    {
        var nodeComments = CommentUtils.CopyNodeComments(node, Miberia.Snow.Common.EmbeddedCommentsBehavior.All);

        // The name is taken in its short, unquoted form and then upper-cased, so different casings
        // of one name give the same literal.
        result = Js.Literal(node.GetName(NameFormat.ShortWithoutQuotes).ToUpper(), QuoteType.DoubleQuote)
            .AddOriginalComments(nodeComments);
        return true;
    }
}
