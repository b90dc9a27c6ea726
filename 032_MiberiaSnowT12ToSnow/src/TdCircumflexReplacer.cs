using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Replaces the Teradata circumflex glyph operator with the ANSI <c>NOT</c> keyword, which
    /// expresses the same logical negation in Snowflake.
    /// </summary>
    [Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdCircumflexReplacer : TdSingleReplaceAstDelegate<TdCircumflexOperator, SqlNotKeyword, T12ToSnowReplacerContext>
    {
        
        /// <inheritdoc/>
        public override PriorityLevel SCPriority { get { return PriorityLevel.Cero; } }

        /// <inheritdoc/>
        protected override SqlNotKeyword NewNode(TdCircumflexOperator node, T12ToSnowReplacerContext ctx)
        {
            // Each circumflex becomes one NOT keyword; operands are left as they are.
            return SqlEmit.Instance.NotKeyword();
        }
    }
}
