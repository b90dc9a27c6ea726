/*
 * Handles nodes the parser marked as errors, under the "PrintEwis" contract at VeryHigh priority,
 * and registers one EWI for each such node. Replace picks a dynamic-SQL-not-parsed EWI when the
 * error lies in a dynamic SQL branch and a parsing-error EWI otherwise. Both reuse an EWI already
 * decorated on the node or create one at the context's original node, and then prepare its
 * arguments. Inside an embedded statement the node is also commented out with the EWI text. The
 * node itself is returned as it was.
 */
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Assessment.Models;
using Miberia.Snow.Common.Contexts;
using Miberia.Snow.Common.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.SnowFlake.Script.Ast;
using Miberia.Ora.Sql.Ast;
using Zenletia.JavaScript.AST;

namespace Miberia.Snow.Common.Delegates.CountEwis
{
    [Export("PrintEwis", typeof(IExtensibleAstDelegate))]
    public class ParsingErrorEwiReplacer : BaseReplaceAstDelegate<ICompound, ICompound, ReportPrintEwisContext>
	{
		public readonly Issues.IEwiFormatter EwiFormatter;

		public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

		[ImportingConstructor]
		public ParsingErrorEwiReplacer(
			[Import(AllowDefault = false)] Issues.IEwiFormatter ewiFormatter)
		{
			EwiFormatter = ewiFormatter;
		}

		protected override bool IsApplicable(ICompound node, ReportPrintEwisContext context)
		{
			return node.IsError;
		}

		protected override bool Replace(ICompound node, ReportPrintEwisContext ctx, out ICompound result)
		{
			result = node;
			// The dynamic SQL branch check decides which issue is reported, so an unparsed dynamic
			// SQL text never also gets a generic parsing error from this delegate.
			var parsingErrorEwi = ParsingErrorInformationHelper.IsDynamicSqlBranchParseError(node, ctx)
			    	? GetDynamicSqlNotParsedEwi(node, ctx)
			    	: GetParsingErrorEwi(node, ctx);
			// Only inside an embedded statement is the node commented out here, with the EWI text
			// attached.
			if (ctx.IsInEmbeddedStatement)
			{
				ReapplyParsingErrorMessage(ctx, result, parsingErrorEwi);
			}
			EwiProcessor.RegisterEwi(ctx, parsingErrorEwi);
			return true;
		}

		/// <summary>
		/// Returns the dynamic SQL not-parsed EWI already attached to the branch node,
		/// or creates one at the original node when none is attached.
		/// </summary>
		private Ewi GetDynamicSqlNotParsedEwi(ICompound node, ToSnowContext ctx)
		{
			var pinned = node.GetDecorationEwis(ctx.ItemInstance)
				.FirstOrDefault(e => e.IssueName == Issues.IssueName.DynamicSqlOrScriptNotParsed);
			var ewi = pinned ?? EwiProcessor.CreateEwi(ctx.OriginalNode, ctx, Issues.IssueName.DynamicSqlOrScriptNotParsed);
			return EwiProcessor.PrepareEwiArguments(ewi, ctx);
		}
		private Ewi GetParsingErrorEwi(ICompound node, ToSnowContext ctx)
		{
			// Reusing a decorated ParsingError EWI keeps the node from getting a second one.
			var ewi = node.GetDecorationEwis(ctx.ItemInstance).FirstOrDefault(ewi => ewi.IssueName == Issues.IssueName.ParsingError);
			if (ewi == null)
				ewi = CreateParsingErrorEwi(ctx);
			return EwiProcessor.PrepareEwiArguments(ewi, ctx);
		}
		private Ewi CreateParsingErrorEwi(ToSnowContext ctx)
		{
			// The description arguments come from the original node, not from the error node being
			// replaced.
			var parsingData = ParsingErrorInformationHelper.GetArgumentsForParsingError(ctx.OriginalNode as Compound, ctx);
			return EwiProcessor.CreateEwi(ctx.OriginalNode, ctx, Issues.IssueName.ParsingError, ewiDescriptionArguments: parsingData);
		}

		private void ReapplyParsingErrorMessage(ISnowReportContext ctx, ICompound result, Ewi parsingErrorEwi)
		{
			var parsingErrorEwiComment = EwiFormatter.CreateEwiComment(parsingErrorEwi.IssueName, parsingErrorEwi.EwiDescriptionArguments.ToArray());
			// The EWI comment goes to CommentOut as a one-element immutable array together with
			// the item instance.
			PrettyPrinter.CommentOut(ctx.ItemInstance, result, System.Collections.Immutable.ImmutableArray.Create(parsingErrorEwiComment));
		}
	}
}
