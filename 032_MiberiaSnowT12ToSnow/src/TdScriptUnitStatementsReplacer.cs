using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Hands whole script units, meaning anything not loaded as a plain SQL file, to the Python
    /// translator at high priority.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdScriptUnitStatementsReplacer : TopLevelUnitReplaceAstDelegate<TdsUnit, TdsUnit, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// Can be null because the import allows a default; the transformation provider receives it
        /// as it is.
        /// </summary>
        private readonly TdIdentityColumnConverter IdentityColumnConverter;

        /// <summary>
        /// Override in concrete replacers in order to preceed or not to preserve inner comments in the process of replacement.
        /// </summary>
        public override bool PreserveInnerComments => false;

        /// <summary>
        /// Override to adjust replacers priority level on transformation.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.HIGH;

        [ImportingConstructor]
        public TdScriptUnitStatementsReplacer(
            [Import(AllowDefault = true)] TdIdentityColumnConverter identityColumnConverter
        ) { this.IdentityColumnConverter = identityColumnConverter; }

        /// <summary>
        /// Plain SQL files keep their statements as SQL; only script-language files are turned into
        /// Python.
        /// </summary>
        protected override bool IsApplicable(TdsUnit node, T12ToSnowReplacerContext context)
        {
            return context.CurrentFileLanguage != FileExtensions.Sql;
        }

        protected override bool ReplaceTopLevel(TdsUnit node, T12ToSnowReplacerContext ctx, out TdsUnit result)
        {
            return TdsToPythonUnitTransformationProvider.TransformStatementSequence(node, ctx, this.IdentityColumnConverter, out result);

		}
	}
}
