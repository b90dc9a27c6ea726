using System.ComponentModel.Composition;

using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Replaces the <c>sys.all_parameters</c> existence probe recognized by
    /// <seealso cref="TSqlMsReplRaiseErrorParameterProbe"/> with a <c>TRUE</c> literal.
    /// </summary>
    [Export( "TSql->Snow", typeof( IExtensibleAstDelegate ) )]
    [Export( "Sy->Snow", typeof( IExtensibleAstDelegate ) )]
    public class TSqlMsReplRaiseErrorProbeExistsReplacer : TSqlSingleReplaceAstDelegate<SqlExistsPredicate, SqlExpr, TSqlToSnowContext>
    {
        /// Delegate execution priority level (i.e. order of execution)
        public override PriorityLevel SCPriority => PriorityLevel.TRIGGER;

        protected override bool IsApplicable( SqlExistsPredicate node, TSqlToSnowContext ctx )
        {
            return TSqlMsReplRaiseErrorParameterProbe.IsProbe( node );
        }

        /// <summary>
        /// The probe's subquery is left unconverted.
        /// </summary>
        protected override void BeforeChildren( SqlExistsPredicate node, TSqlToSnowContext ctx )
        {
            base.BeforeChildren( node, ctx );
            // Children are skipped because the whole predicate is replaced; converting the catalog
            // subquery first would be wasted work on a node that is discarded.
            ctx.Visitor.SkipChildren();
        }

        protected override SqlExpr NewNode( SqlExistsPredicate node, TSqlToSnowContext ctx )
        {
            // The replacement is recorded as carrying no assessment issue, so the dropped catalog
            // query raises no finding.
            ctx.OriginalNode.MarkTransformation( ctx, AssessmentStatus.Migrated, true, true );
            return Sql.LiteralExpr( Sql.Literal( LiteralValue.True, default ) );
        }
    }
}
