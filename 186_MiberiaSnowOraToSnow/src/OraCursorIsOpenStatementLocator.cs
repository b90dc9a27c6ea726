using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow;

internal static class OraCursorIsOpenStatementLocator
{
    /// <summary>
    /// Returns the statement's position in the outermost enclosing body of its procedure, together with
    /// the child that sits in that body, or -1 and null.
    /// </summary>
    public static (int Index, ICompound? Parent) Locate(ICompound node, OraPreprocessContext ctx)
    {
        int statementIndex = -1;
        ICompound? parent = null;
        ICompound? current = node;

        foreach (Compound ancestor in ctx.GetParents())
        {
            // A later body further out replaces an earlier result, so the outermost body reached
            // before the stop wins.
            if (ancestor is OraPlBody body)
            {
                statementIndex = IndexOf(body, current);
                parent = statementIndex >= 0 ? current : null;
            }

            if (ancestor is OraPlProcedureDeclareSectionBody)
            {
                // The walk stops at the procedure's declare section so that enclosing procedures
                // are never searched.
                break;
            }

            current = ancestor;
        }

        return (statementIndex, parent);
    }

    private static int IndexOf(OraPlBody body, ICompound candidate)
    {
        for (int i = 0; i < body.Stats.Count; i++)
        {
            // Reference identity is used so that structurally equal statements are not mistaken
            // for this one.
            if (ReferenceEquals(body.Stats[i], candidate))
            {
                return i;
            }
        }

        return -1;
    }
}
