using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Redshift permits CTAS syntax wrapped in outer parentheses:
/// <code>
/// CREATE PROCEDURE p() AS $$
/// BEGIN
///   (CREATE OR REPLACE TABLE t AS SELECT ...);
/// END; $$;
/// </code>
/// For such procedures this replacer runs the standard procedure header
/// translation (<c>RSCreateProcedureReplacer.ReplaceTopLevel</c>), then
/// adds a @c TEMPORARY start option and a @c RETURN 'done' statement at
/// the end of the procedure body.
/// </summary>
#pragma warning disable RST0001 // Missing XML comment for publicly visible type or member
[Export("RS->Snow", typeof(IExtensibleAstDelegate))] 
public class RSParenthesizedCtasProcedureReplacer : RSCreateProcedureReplacer
#pragma warning restore RST0001 // Missing XML comment for publicly visible type or member
{
	public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

	/// <summary>Only procedures holding a parenthesized CTAS; RSCreateProcedureReplacer converts the others.</summary>
	protected override bool IsApplicable(SqlCreateProcedure node, PgToSnowContext context)
		=> RSDecorations.IsParenthesizedCtasProcedure(node, context.ItemInstance);

	protected override bool ReplaceTopLevel(SqlCreateProcedure node, PgToSnowContext ctx, out SqlCreateProcedure result)
	{
		if (!RSDecorations.IsParenthesizedCtasProcedure(node, ctx.ItemInstance))
		{
			return base.ReplaceTopLevel(node, ctx, out result);
		}

		// The base result's return value is ignored, because parenthesized CTAS procedures are
		// always reported as replaced.
		base.ReplaceTopLevel(node, ctx, out result);

		// If the base translation did not yield a procedure with a standard start, the base result
		// is kept unchanged but still reported as replaced.
		if (result is not SfCreateProcedure converted
		    || result.ProcedureStart is not SqlCreateProcedureStart start)
		{
			return true;
		}

		List<SqlStartOption> startOptions = start.StartOptions.ToList();
		startOptions.Add(Sql.TemporaryStartOption(TempOrTemporaryKeyword.Temporary));
		SqlCreateProcedureStart temporaryStart = start.Copy(Sequence.Create(startOptions), ctx);

		SqlRoutineBody routineBody = AddReturnStatement(result.RoutineBody, ctx);
		// The copy keeps the converted procedure's name, parameters and other parts; only the start
		// and the body change.
		result = converted.Copy(
			procedureStart: temporaryStart,
			routineBody: routineBody, trackerTokenSource: ctx);

		return true;
	}

	private static SqlRoutineBody AddReturnStatement(SqlRoutineBody routineBody, PgToSnowContext ctx)
	{
		// Only a dollar-quoted body definition is rewritten; any other body form is returned as
		// is.
		if (routineBody is not SqlRoutineBodyDefinition
		{
			RoutineOptions: SqlRoutineBodyDollarQuote routineOptions
		} definition)
		{
			return routineBody;
		}

		List<ISqlStatement> statements = routineOptions.Statements.ToList();
		// Only the first compound statement gets the RETURN, and if none is found the body is
		// returned unchanged.
		for (int i = 0; i < statements.Count; i++)
		{
			if (statements[i] is not PgStat
			    {
				    Stat: SqlCompoundStat compoundStat
			    } outerStat)
			{
				continue;
			}

			List<ISqlStatement> innerStatements = compoundStat.Statements.ToList();
			innerStatements.Add(
				RSEmit.Instance.Stat(Sql.ReturnStatement(Sql.LiteralExpr("done"))));

			statements[i] = outerStat.Copy(compoundStat.Copy(Sequence.Create(innerStatements), null, null, ctx), null, ctx);
			routineOptions = routineOptions.Copy(Sequence.Create(statements), ctx);
			return definition.Copy(null, routineOptions, ctx);
		}

		return routineBody;
	}
}
