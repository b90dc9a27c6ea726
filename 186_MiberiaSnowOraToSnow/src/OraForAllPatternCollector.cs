/*
 * For each procedure declare-section body, runs a FORALL pattern analysis, stores the resulting
 * summary as a decoration on the node, and adds the supported and unsupported FORALL counts to
 * assessment keys. The optional package-level collection references go to every new analyzer.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;

namespace Miberia.Snow.OraToSnow
{
  [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraForAllPatternCollector : BaseAssessmentVisitor<OraPlProcedureDeclareSectionBody, OraPreConversionAssessmentContext>
    {
        private readonly IPackageForAllCollectionReferences PackageForAllCollectionReferences;
        /// <summary>
        /// With AllowDefault, MEF supplies null when no export exists, and the field is passed to
        /// the analyzer as it is.
        /// </summary>
        [ImportingConstructor]
        public OraForAllPatternCollector([Import(AllowDefault = true)] IPackageForAllCollectionReferences packageForAllCollectionReferences)
        {
            PackageForAllCollectionReferences = packageForAllCollectionReferences;
        }

        protected override void VisitLogic(OraPlProcedureDeclareSectionBody node, OraPreConversionAssessmentContext ctx)
        {
            var analyzer = new OraForAllPatternAnalyzer(PackageForAllCollectionReferences);
            var summary = analyzer.Analyze(node, ctx.SymbolResolver, ctx.ItemInstance);

            // A null summary, or one with no patterns, records nothing and sets no decoration.
            if (summary == null || !summary.HasPatterns())
                return;

            // Supported FORALLs go to one of two keys, depending on whether the summary is the
            // default pattern; the unsupported count always goes to ProcedureForallNotSupported.
            var bucket = summary.IsDefaultPattern()
                ? "ProcedureForallWithDefaultTransformation"
                : "ProcedureForallWithPatternTransformation";

            SetDecorations(node, summary, ctx.ItemInstance);
            SourceCalculator.Add(bucket, summary.SupportedForallCount);
            SourceCalculator.Add("ProcedureForallNotSupported", summary.UnsupportedForallCount);
        }

        private void SetDecorations(OraPlProcedureDeclareSectionBody node, ForAllPatternSummary patternSummary, IDecorable decorable)
        {
            OraDecorations.SetForAllPatternSummary(node, decorable, patternSummary);
        }
    }
}
