using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using static Miberia.Snow.OraToSnow.OraNoDataFoundHandlerFacts;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
	/// <summary>
	/// Plans how a block's NO_DATA_FOUND handler section is converted. It tracks the sections on a
	/// stack while the search walks the tree. Once a block is done, it applies a plan to every
	/// SELECT INTO in the section: a row check, a NO_DATA_FOUND declaration in the declaring unit,
	/// and facts on the section's handlers.
	/// </summary>
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class OraNoDataFoundHandlerPreProcess : BaseSearchAstDelegate<OraPlBody, OraPreprocessContext>
	{
		protected override void BeforeChildren(OraPlBody node, OraPreprocessContext ctx)
		{
			// A region is opened only when the search runs in script mode; AfterChildren checks
			// the same flag, so Open and Close stay paired.
			if (!ctx.ShouldMigrateToSnowScript)
				return;

			var region = OpenRegion(node);
			if (region != null)
				ctx.NoDataFoundRegions.Open(region);
		}

		protected override void AfterChildren(OraPlBody node, OraPreprocessContext ctx)
		{
			if (!ctx.ShouldMigrateToSnowScript)
				return;

			// Close pairs with the Open in BeforeChildren and returns null for a body that opened
			// no region.
			var region = ctx.NoDataFoundRegions.Close(node);
			if (region != null)
			{
				Plan(region, ctx);
			}
		}

		/// <summary>Gathers a body's NO_DATA_FOUND handlers, if it has any.</summary>
		static OraNoDataFoundRegion OpenRegion(OraPlBody body)
		{
			var section = body.ExceptionHandlerClause.Value;
			if (section is null)
				return null;

			var sources = section.ExceptionHandlers
				.Where(OraNoDataFoundSourceRules.SelectsNoDataFound)
				.ToList();

			if (!sources.Any())
				return null;

			return new OraNoDataFoundRegion(body, sources);
		}

		/// <summary>
		/// Applies the plan once the body is converted. Every SELECT INTO in the region gets a row
		/// check, the declaring unit gets a NO_DATA_FOUND declaration, and each handler gets its
		/// facts. Nothing is planned inside a function, when there is no unit to hold the
		/// declaration, or when the region reads file lines.
		/// </summary>
		static void Plan(OraNoDataFoundRegion region, OraPreprocessContext ctx)
		{
			// Function bodies get no declaration or facts, even though their region was collected.
			if (ctx.IsInsideFunction)
				return;

			var unit = FindDeclaringUnit(region.Body, ctx, out var ownedByTopAnonymousBlock);
			if (unit is null)
				return;

			if (region.ReadsFileLine)
				return;

			// A user condition of the same name in any enclosing scope wins: every SELECT INTO is
			// marked shadowed and no handler facts are set.
			if (SeesUserDeclaredNoDataFound(ctx))
			{
				MarkShadowed(region.SelectIntoStatements, ctx);
				MarkShadowed(region.ShadowedSelectIntoStatements, ctx);
				return;
			}

			// A nested block redeclaring the name shadows this region only for the statements
			// recorded while the shadow was open.
			if (region.ShadowsNoDataFound)
			{
				MarkShadowed(region.ShadowedSelectIntoStatements, ctx);

				// The handler section itself is still converted, flagged to not redeclare the shadowed
				// condition.
				foreach (var source in region.Handlers)
				{
					Snow.OraToSnow.OraDecorations.SetNoDataFoundHandlerFacts(source, ctx.ItemInstance, NotDeclaredInScope);
				}

				return;
			}

			foreach (var stat in region.SelectIntoStatements)
			{
				Snow.OraToSnow.OraDecorations.SetNoDataFoundRowCheck(stat, ctx.ItemInstance);
			}

			Snow.OraToSnow.OraDecorations.SetNoDataFoundDeclaration(unit, ctx.ItemInstance);

			// Facts collected during the walk, such as calls to procedures, are merged into every
			// handler's facts.
			var bodyFacts = Converted | region.Facts;
			if (ownedByTopAnonymousBlock)
			{
				bodyFacts |= OwnedByTopAnonymousBlock;

				// Only a top anonymous block whose own body holds the handlers gets the anonymous
				// error-result declaration.
				Snow.Common.Decorations.SetAnonymousErrorResultDeclaration(unit, ctx.ItemInstance);
			}

			foreach (var source in region.Handlers)
			{
				var facts = bodyFacts;
				// Only handlers recorded as reading the error state get that fact; the others keep
				// the shared facts.
				if (region.HandlersReadingErrorState.Contains(source))
					facts |= ReadsErrorState;

				Snow.OraToSnow.OraDecorations.SetNoDataFoundHandlerFacts(source, ctx.ItemInstance, facts);
			}
		}
		static void MarkShadowed(List<OraStat> selectIntoStatements, OraPreprocessContext ctx)
		{
			foreach (var stat in selectIntoStatements)
			{
				Snow.OraToSnow.OraDecorations.SetNoDataFoundShadowed(stat, ctx.ItemInstance);
			}
		}

		/// <summary>
		/// True when a condition of the same name is declared anywhere above the body, in the
		/// routine or an enclosing block.
		/// </summary>
		static bool SeesUserDeclaredNoDataFound(OraPreprocessContext ctx)
		{
			foreach (var parent in ctx.GetParents())
			{
				if (OraNoDataFoundSourceRules.DeclaresNoDataFound(parent))
					return true;
			}
			return false;
		}

		/// <summary>
		/// The unit whose declare section owns the body, or null when there is none to hold the
		/// declaration: a trigger, a function, or a routine nested in another routine or block.
		/// <paramref name="ownedByTopAnonymousBlock"/> tells whether the unit is an anonymous block
		/// whose own body is the given one.
		/// </summary>
		static ICompound FindDeclaringUnit(OraPlBody blockBody, OraPreprocessContext ctx, out bool ownedByTopAnonymousBlock)
		{
			ownedByTopAnonymousBlock = false;
			ICompound anonymousBlock = null;
			ICompound declareSection = null;
			bool outerProcedureSeen = false;

			// The parents are read from the innermost outward, so the first declare section found
			// is the nearest one.
			var parents = ctx.GetParents();
			foreach (var parent in parents)
			{
				if (declareSection is null)
				{
					// A trigger found before any declare section means there is no unit to hold
					// the declaration.
					if (parent is OraPlProcedureDeclareSectionBody block)
						declareSection = block;
					else if (parent is OraPlSqlBlock anon)
						anonymousBlock = anon;
					else if (parent is SqlCreateTrigger)
						return null;
				}
				else if (!outerProcedureSeen)
				{
					// After the declare section, the first routine decides: a procedure owns it, a
					// function rules it out.
					if (parent is SqlCreateProcedure || parent is OraPlProcedureDefinition)
					{
						outerProcedureSeen = true;
					}
					else if (parent is SqlCreateFunction || parent is OraPlFunctionDefinition)
					{
						return null;
					}
				}
				else if (parent is OraPlSqlBlock || parent is OraPlProcedureDeclareSectionBody)
				{
					// A block or declare section above the owning procedure makes that procedure
					// nested, so it is rejected.
					return null;
				}
			}

			if (declareSection is null)
			{
				// Without a declare section the outermost anonymous block is used; it owns the
				// body only when its own Body is this one.
				ownedByTopAnonymousBlock = anonymousBlock is OraPlSqlBlock top && ReferenceEquals(top.Body, blockBody);
				return anonymousBlock;
			}

			return outerProcedureSeen ? declareSection : null;
		}
	}
}
