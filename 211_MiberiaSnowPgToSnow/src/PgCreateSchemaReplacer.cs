/*
 * Replaces a terminated script statement that wraps an ANSI CREATE SCHEMA with the compounds built
 * by the injected schema helper, for the Pg, GP, Nz and RS conversions. IsApplicable selects only
 * statements whose inner statement is SqlCreateSchema, and GetTopLevelNode exposes that inner
 * statement. A scope is opened on the context when the node is entered and closed after the
 * replacement is built. HandleException closes it as well, so a failure during processing still
 * ends the scope opened for the schema.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Common.Replacers.Renaming;
using Miberia.SnowFlake.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.PgToSnow
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgCreateSchemaReplacer :
        TopLevelUnitMultiReplaceAstDelegate<IScriptStatWithTermination, ICompound, PgToSnowContext>
    {
        private readonly IPgCreateSchemaHelper schemaHelper;
        
        /// <summary>
        /// Three dependencies are optional imports passed on to the base class; only the schema
        /// helper is required.
        /// </summary>
        [ImportingConstructor]
        public PgCreateSchemaReplacer(
            [Import(AllowDefault = true)]
            IAssessmentConfigurationProvider configurationProvider,
            [Import("Unit", AllowDefault = true)]
            ISqlCodeUnitStateHandler codeUnitStateHandler,
            [Import("RenamingData", AllowDefault = true)]
            RenamingDataObject renamingData,
            IPgCreateSchemaHelper schemaHelper)
            : base(configurationProvider, codeUnitStateHandler, renamingData)
        {
            this.schemaHelper = schemaHelper;
        }

        protected override ICompound GetTopLevelNode(IScriptStatWithTermination node, PgToSnowContext ctx)
        {
            return node.GetStat();
        }
        
        protected override bool IsApplicable(IScriptStatWithTermination node, PgToSnowContext context)
        {
            return node.GetStat() is SqlCreateSchema;
        }

        protected override void EnterNodeExt(IScriptStatWithTermination node, PgToSnowContext ctx)
        {
            // This opens the scope keyed by the inner statement. The matching TryCloseScope is in
            // ReplaceTopLevel, or in HandleException on failure.
            ctx.TryOpenScope(node.GetStat());
        }


        protected override bool ReplaceTopLevel(IScriptStatWithTermination node, PgToSnowContext ctx, out ICompound[] result)
        {
            SfCommentClause objectTagComment = ObjectTaggingProvider.GetObjectTagComment(ctx);
            // The cast holds because IsApplicable admitted only nodes whose inner statement is
            // SqlCreateSchema. The tag comment may be null and is passed to the helper as it is.
            result = schemaHelper.ReplaceCreateSchema((SqlCreateSchema)node.GetStat(), objectTagComment);
            // The scope is closed after the helper call, so if the helper throws, it is still open
            // at that point and HandleException closes it.
            ctx.TryCloseScope(node.GetStat());
            return true;
        }
        
        protected override bool HandleException(
            IAst node,
            PgToSnowContext ctx,
            string methodName,
            Exception exception)
        {
            // This closes the scope using the context's OriginalNode rather than the node
            // argument, cast to ICompound.
            ctx.TryCloseScope((ICompound)ctx.OriginalNode);
            return base.HandleException(node, ctx, methodName, exception);
        }
    }
}
