/*
 * Prepares procedures for RECORD lowering before their bodies are visited. BeforeChildren first
 * decorates the procedure with the source-owned names that PgRecordUsageClassifier finds. It then
 * classifies each candidate RECORD declaration and stamps the resulting usage kind on the
 * declaration, the loops and references the classifier returns, and the INTO clauses that name the
 * record. AfterChildren resets the shared statement category to Unspecified when the procedure is
 * left.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Linq;


namespace Miberia.Snow.PgToSnow
{

    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class PgCreateProcedurePreProcess : BaseSearchAstDelegate<PgCreateProcedure, PgToSnowPreProcessContext>
    {
        protected override void BeforeChildren(PgCreateProcedure node, PgToSnowPreProcessContext ctx)
        {
            PgDecorations.SetScriptingBindableNames(node, ctx.ItemInstance, PgRecordUsageClassifier.SourceOwnedNamesIn(node));
            ClassifyRecords(node, ctx.ItemInstance);
            base.BeforeChildren(node, ctx);
        }

        /// <summary>
        /// Classifies each RECORD declaration of the procedure and marks the nodes the record replacers read
        /// (the declaration, the loops that bind it, its INTO targets, the handler's field references).
        /// </summary>
        private static void ClassifyRecords(PgCreateProcedure node, IDecorable instance)
        {
            // The candidate declarations are materialized with ToList before any node is
            // decorated.
            foreach (var declaration in node.DescendentCompounds(false).OfType<SqlLocalVariableDeclare>().Where(PgRecordUsageClassifier.IsLoweringCandidate).ToList())
            {
                var kind = PgRecordUsageClassifier.Classify(declaration, node, out var loops, out var field, out var captureName, out var references);
                var recordName = PgRecordUsageClassifier.SimpleNameOf(declaration.VariablesNames.Names.First);
                // INTO clauses are matched by name: a clause counts when any name occurring in its
                // arguments has a simple form matching the record's first declared name.
                var into = node.DescendentCompounds(false).OfType<SqlInto>().Where(clause => clause.Arguments
                    .SelectMany(PgRecordUsageClassifier.NameOccurrencesIn)
                    .Any(name => PgRecordUsageClassifier.NamesMatch(PgRecordUsageClassifier.SimpleNameOf(name), recordName)));
                foreach (var marked in loops.Cast<ICompound>().Concat(references).Concat(into).Prepend(declaration))
                {
                    marked.SetRecordUsageKind(instance, kind);
                    // Only capture-handler records carry a field and a capture name; every other
                    // kind receives just the usage kind.
                    if (kind != PgRecordUsageKind.CaptureHandlerField) continue;
                    marked.SetCapturedRecordField(instance, field);
                    marked.SetCapturedRecordCaptureName(instance, captureName);
                }
            }
        }

        protected override void AfterChildren(PgCreateProcedure node, PgToSnowPreProcessContext ctx)
        {
            ctx.StatementCategory = PgStatementCategoryEnum.Unspecified;
        }
    }

}
