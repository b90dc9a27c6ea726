using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.PgToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// RS → Snow raise-statement replacer. Rewrites Redshift's
/// <c>RAISE &lt;level&gt; '&lt;msg&gt;' [, opt...];</c> through the shared
/// raise replacement, and handles bare <c>RAISE;</c> rethrows inside
/// exception handlers by emitting the empty-level form.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSRaiseStatementReplacer : RaiseStatementReplaceAstDelegate
{
    private static readonly PgEmit Pg = PgEmit.Instance;

    public override PriorityLevel SCPriority => PriorityLevel.High;

    // Surface the rewrite as a review note so the
    // semantic change is auditable per migration.
    protected override IssueName? IssueToUse => IssueName.RaiseStatement;

    protected override bool IsApplicable(PgStat node, PgToSnowContext context,
        out LocalRaiseContext localContext)
    {
        localContext = new LocalRaiseContext();
        // localContext is set before any return because an out parameter must be assigned on every
        // path.
        if (node.Stat is not PgRaiseStat pgRaiseStat) return false;

        // A RAISE with a valid level and a message keeps its level name for the base rewrite.
        if (IsValidLevel(pgRaiseStat) && HasRaiseExpression(pgRaiseStat))
        {
            var level = pgRaiseStat.Level.Value.Text;
            localContext.LevelName = level;
            return true;
        }

        // A bare RAISE outside a handler is left unchanged, since it has nothing to rethrow.
        if (RSRaiseUtils.IsBareRaise(pgRaiseStat))
        {
            // Bare `RAISE;` is only replaced inside an exception handler.
            return IsInsideException(context);
        }

        return false;
    }

    protected override SqlStat[] NewNodes(PgStat node, PgToSnowContext ctx,
        ref LocalRaiseContext localContext)
    {
        // IsApplicable accepted only raise statements, so this cast holds.
        var pgRaiseStat = (PgRaiseStat)node.Stat;

        // Bare `RAISE;` becomes the empty-level form.
        if (RSRaiseUtils.IsBareRaise(pgRaiseStat))
        {
            return [
                Pg.Stat(Pg.RaiseStat(), true)
            ];
        }

        // Delegate to base for anything else...
        var pipelineResult = base.NewNodes(node, ctx, ref localContext);

        // ... and follow an EXCEPTION raised inside a handler with a bare re-raise.
        if (pgRaiseStat.Level.Value.Kind == Miberia.Pg.Sql.Ast.Keyword.Exception
            && IsInsideException(ctx))
        {
            return [
                ..pipelineResult,
                Pg.Stat(Pg.RaiseStat(), true)
            ];
        }

        return pipelineResult;
    }
}
