/*
 * Builds the top-level JavaScript statements for a procedure body. It first registers shared
 * helpers on the context: the fetch-into-collections function, exec validation and package
 * variable helpers. The children's statements are wrapped in a try when the body has an exception
 * clause or uses packages. In that try, a catch runs the exception switch and a finally saves
 * package variable state. Helper statements from the HelpersManager are then placed in front, and
 * comments at the body's end are kept as a trailing empty statement.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Contexts;
using Miberia.Snow.Common.Delegates;
using Compound = Zenletia.Common.AST.Compound;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
public class OraProcedureSourceBodyTransformer : OraBaseTransformAstDelegate<OraPlProcedureDeclareSectionBody, OraToJsContext>
{
    private readonly IdentifierConverter ProceduralIdentifierConverter;

    protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

    [ImportingConstructor]
    public OraProcedureSourceBodyTransformer([Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter)
        => ProceduralIdentifierConverter = proceduralIdentifierConverter;

    /// <summary>
    /// Applies to every procedure body node, with no further check.
    /// </summary>
    protected override bool IsApplicable(OraPlProcedureDeclareSectionBody delegator, OraToJsContext context) => true;

    protected override bool Transform(OraPlProcedureDeclareSectionBody node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound[] result)
    {
        var useTryCatch = false;
        var packagesUsed = OraDecorations.GetDecorationPackagesUsed(node, context.ItemInstance);

        OraToJsProcedureUtils.AddFetchIntoCollectionsFunction(context);
        OraExecHelperGenerator.Instance.ValidateExec(context);
        OraToJsPackageVariablesHelperGenerator.AddPackageVariablesHelper(context, packagesUsed, ProceduralIdentifierConverter);

        List<JSStat> defaultStats = new();
        JSSwitch exceptionHandler = null;
        for (int i = 0; i < postfixResult.Count; i++)
        {
            var r = postfixResult[i];
            // Only a switch on a member of the identifier error counts as the handler. Any other
            // switch falls through to the JSStat test.
            if (r is JSSwitch swt && IsExceptionHandlerSwitch(swt))
            {
                exceptionHandler = swt;
            }
            else if (r is JSStat st)
                defaultStats.Add(st);
        }

        List<JSStat> resultStats;
        // Example: with no exception clause and packagesUsed holding one package, the output is
        // try { ... } finally { ... } with no catch. If neither condition holds, the statements
        // stay unwrapped.
        if (NeedsTry(node, packagesUsed))
        {
            useTryCatch = true;
            var tryCatchFinallyStat = CreateTryCatchFinally(node, packagesUsed, defaultStats, exceptionHandler);
            resultStats = new() { tryCatchFinallyStat };
        }
        else
        {
            resultStats = defaultStats;
        }

        // The raise helper is registered before AddHelpersRegion collects helper statements, so it
        // appears in the emitted helper region.
        if (context.HasExec | useTryCatch)
        {
            OraToJsProcedureUtils.CreateRaiseFunctionHelper(context.HelpersManager);
        }

        AddHelpersRegion(context, resultStats);

        PreserveLastComment(node, resultStats);

        result = new List<ICompound>(resultStats).ToArray();

        return true;
    }

    private static void AddHelpersRegion(OraToJsContext context, List<JSStat> resultStats)
    {
        var helperStatements = context.HelpersManager.GetHelperStatements(context);
        // Inserted at index 0 so the helpers come before the procedure's own statements, including
        // the try.
        resultStats.InsertRange(0, helperStatements);
    }

    private static void PreserveLastComment(OraPlProcedureDeclareSectionBody node, List<JSStat> resultStats)
    {
        var comments = CommentUtils.ExtractAtomComments(node.Body.GetEnd());
        // Added only when some comment position actually holds comments, so a body without
        // trailing comments gets no extra empty statement.
        if (comments.Values.Any(position => position.Count > 0))
        {
            resultStats.Add(Js.EmptyStat().AddOriginalComments(comments));
        }
    }

    private JSStat CreateTryCatchFinally(OraPlProcedureDeclareSectionBody node, HashSet<string> packagesUsed, List<JSStat> statements, JSSwitch exceptionHandler)
    {
        JSCatch possibleCatch = null;
        JSFinally possibleFinally = null;

        if (NeedsCatch(node))
        {
            possibleCatch = Js.Catch("error", Js.Block(exceptionHandler));
        }

        if (NeedsFinally(packagesUsed))
        {
            List<JSStat> stats = OraToJsPackageVariablesHelperGenerator.GetSaveStatePackageVariablesStatement(packagesUsed, ProceduralIdentifierConverter);
            possibleFinally = Js.Finally(Js.Block(stats));
        }

        return Js.Try(Js.Block(statements), possibleCatch, possibleFinally);
    }

    private bool NeedsTry(OraPlProcedureDeclareSectionBody node, HashSet<string> packagesUsed)
        => NeedsCatch(node) || NeedsFinally(packagesUsed);

    private bool NeedsCatch(OraPlProcedureDeclareSectionBody node)
    {
        return node.Body.ExceptionHandlerClause.HasValue;
    }

    private bool NeedsFinally(HashSet<string> packagesUsed)
    {
        // A null or empty set means there is no package state to save, so no finally is built.
        return (packagesUsed is not null) && packagesUsed?.Count > 0;
    }

    private bool IsExceptionHandlerSwitch(JSSwitch node)
    {
        // Matches a switch on a member of error, such as switch (error.x); the member name itself
        // is not checked.
        if (node.Expr is JSExprMemberAccess memberAccess &&
            memberAccess.OwnerExpr is JSSingleAccess owner)
        {
            var ownerName = owner.Name;
            return ownerName.Text.Equals("error");
        }

        return false;
    }
}
