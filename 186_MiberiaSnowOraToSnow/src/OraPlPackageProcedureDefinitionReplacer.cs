/*
 * Turns Oracle package procedure definitions into Snowflake CREATE PROCEDURE nodes, but only when
 * a package name is set and the unit is not being migrated to Snowflake Scripting. BeforeChildren
 * resets the package cursor counters and the procedural context before the base processing runs.
 * ReplaceProceduralScope then transforms the body, computes the new procedure name and sets the
 * return type to the VARCHAR2 alias. It attaches a tagging comment and, when the package splitter
 * holds the source, marks the result as a split-object candidate.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.Common.AST;
using Miberia.Snow.OraToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Common.ProceduralScope;
using Miberia.Snow.Constants;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// N AST Replacer for <see cref="OraPlProcedureDefinition"/> nodes.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraPlPackageProcedureDefinitionReplacer
        : OraProceduralScopeReplaceAstDelegate<OraPlProcedureDefinition, SfCreateProcedure>
    {
        #region Static Fields and Constants
        /// <summary>
        /// The ora singleton instance.
        /// </summary>
        private readonly OraEmit ora = OraEmit.Instance;
        /// <summary>
        /// Imported with AllowDefault, so it may be null; the store step checks it with a
        /// null-conditional call.
        /// </summary>
        private readonly OraPackageSplitter PackageSplitter;
        #endregion

        /// <summary>
        /// MEF builds this replacer; the embedded state handler goes to the base class, and the
        /// splitter is kept here.
        /// </summary>
        [ImportingConstructor]
        public OraPlPackageProcedureDefinitionReplacer(
            [Import("Embedded", AllowDefault = true)]ISqlCodeUnitStateHandler embeddedUnitStateHandler,
            [Import(AllowDefault = true)] OraPackageSplitter packageSplitter)
            :base(embeddedUnitStateHandler)
        {
            PackageSplitter = packageSplitter;
        }

        /// <inheritdoc />
        protected override bool IsApplicable(OraPlProcedureDefinition node, OraToSnowContext context)
        {
            // Only apply to package procedures of a unit not migrated to Snowflake Scripting
            // (OraToSSPackageProcedureDefinitionReplacer converts the others).
            return !context.ShouldMigrateToSnowScript && !string.IsNullOrEmpty(context.CurrentPackageName);
        }

        /// <inheritdoc />
        protected override void BeforeChildren(OraPlProcedureDefinition node, OraToSnowContext ctx)
        {
            // Resets the cursor counters at the start of each procedure so counts from an earlier
            // procedure do not carry into this one.
            ctx.PackageCursorState.ResetCounters();
            ctx.ProceduralContext.Update(ProceduralObjectKind.None, ProceduralObjectKind.None, TargetLanguages.SnowScript);

            // The base call runs after the reset, so base processing sees the fresh counters and
            // the None/SnowScript context.
            base.BeforeChildren(node, ctx);
        }

        /// <inheritdoc />
        protected override bool ReplaceProceduralScope(
            OraPlProcedureDefinition node,
            OraToSnowContext ctx,
            out SfCreateProcedure result)
        {
            // Get procedure name
            var oldName = node.GetName().GetName();
            // The name is read from the untransformed original node, and both names go to the body
            // transformation.
            var originalNode = ctx.OriginalNode as OraPlProcedureDefinition;
            var originalName = originalNode.GetName().GetName();

            // Transform body
            var body = OraProceduralTransformationUtils.GetProceduralBody(node, oldName, originalName, ctx, out _, true);

            // Get new name
            var newName = OraCreatePackageTransformationUtils.GetProceduralObjectNewName(node.Heading.Name, ctx);

            // Transform return type
            var returnTypeDeclaration = SqlEmit.Instance.ReturnsDataType(SqlEmit.Instance.SimpleDataType(ora.TypeAliasKeyword(OraTypeAlias.Varchar2)));

            // Create embedding comment
            var comment = ObjectTaggingProvider.GetObjectTagComment(ctx);

            // Translate result
            result = OraProceduralTransformationUtils.EmitSfProcedure(
                newName, node.Heading.ParametersList.Value, returnTypeDeclaration,
                body, ctx, comment, Miberia.SnowFlake.Sql.Ast.LanguageName.SQL);

            // Store packaged object
            if (PackageSplitter?.IsSourceStored(ctx.CurrentFileName, ctx.OriginalNode.GetHashCode()) == true)
            {
                // The original node's hash code is the key for both the stored-source lookup and
                // the decoration, so the two must match.
                result.SetSplitObjectCandidateDecoration(ctx.OriginalNode.GetHashCode(), ctx.ItemInstance);
            }

            // Once the replacer applies, it always produces a replacement.
            return true;
        }
    }
}
