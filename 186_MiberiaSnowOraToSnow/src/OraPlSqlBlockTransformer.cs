/*
 * Turns a PL/SQL block into a JavaScript block statement. The children's translated statements
 * arrive in postfixResult, and a switch among them is taken as the exception handler. When the
 * block has an exception clause, the remaining statements are wrapped in a try whose catch binds
 * error and runs that switch. Each statement label then wraps the result in a labeled statement,
 * and the node's comments are carried over. BeforeChildren and AfterChildren open and close an
 * exceptions scope around the transformation of the children.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
public class OraPlSqlBlockTransformer : OraBaseTransformAstDelegate<OraPlSqlBlock, OraToJsContext>
{
    private readonly IdentifierConverter ProceduralIdentifierConverter;

    public override PriorityLevel SCPriority => (PriorityLevel)(-10);

    protected override ICompound DefaultValue => Js.Block();

    [ImportingConstructor]
    public OraPlSqlBlockTransformer([Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter)
        => ProceduralIdentifierConverter = proceduralIdentifierConverter;

    protected override void BeforeChildren(OraPlSqlBlock node, OraToJsContext ctx)
        => ctx.OraExceptions.CreateExceptionsScope();

    protected override bool Transform(OraPlSqlBlock node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
    {
        var leadingComments =
            CommentUtils.CopyNodeComments(
                node,
                EmbeddedCommentsBehavior.PreserveAndEmitAllComments);
        // Retrieving the different type of statements
        List<JSStat> resultStats = new();
        // If several switches appear, the last one wins. The switch test comes first, so a switch
        // is never added to the plain statement list.
        JSSwitch exceptionHandler = null;
        for (int i = 0; i < postfixResult.Count; i++)
        {
            var r = postfixResult[i];
            if (r is JSSwitch swt)
                exceptionHandler = swt;
            else if (r is JSStat st)
                resultStats.Add(st);
        }

        // Transform exception handler in try-catch statement
        JSStat blockCompound = node.Body.ExceptionHandlerClause.HasValue
            ? GetTryCatch(node, context, resultStats, exceptionHandler)
            : Js.Block(resultStats);

        // Add statement labels if there is any
        var stLabels = OraDecorations.GetDecorationStatementLabelsNodes(node, context.ItemInstance);
        // Null when the block has no labels, in which case the block is returned unlabeled.
        if (stLabels is not null)
        {
            blockCompound = GetLabeledBlock(stLabels, context, blockCompound);
        }

        result =
            blockCompound
                .AddOriginalComments(leadingComments);

        return true;
    }

    protected override void AfterChildren(OraPlSqlBlock node, OraToJsContext ctx)
    {
        // Pairs with the scope opened in BeforeChildren for this same node.
        ctx.OraExceptions.CloseExceptionsScope();
        base.AfterChildren(node, ctx);
    }

    private JSTry GetTryCatch(OraPlSqlBlock node, OraToJsContext ctx, List<JSStat> stats, JSSwitch exceptionSwitch)
    {
        var catch_ = Js.Catch(
            "error",
            Js.Block(exceptionSwitch));

        // No finally clause is built here; only the exception switch is placed in the catch.
        return Js.Try(
            Js.Block(stats),
            catch_,
            null);
    }

    private JSStat GetLabeledBlock(Sequence<SqlLabelTagged> labels, OraToJsContext ctx, JSStat blockStat)
    {
        // A try statement is first put inside a plain block, and the labels wrap that block.
        var currentBlock = (blockStat is JSTry) ? Js.Block(blockStat) : blockStat;

        // Each label wraps the previous result. For labels A then B the output is B: { A: { ... }
        // }, so the last label in the sequence ends up outermost.
        foreach (var label in labels)
        {
            var trivias =
                CommentUtils.CopyNodeComments(
                    label,
                    EmbeddedCommentsBehavior.PreserveAndEmitAllComments);
            JSIdent labelName = JSNameEmitterUtils.TransformNameToJSIdent(ProceduralIdentifierConverter, label.LabelName, ctx);
            currentBlock =
                Js.LabeledStat(labelName, currentBlock)
                    .AddOriginalComments(trivias);
        }

        return currentBlock;
    }
}
