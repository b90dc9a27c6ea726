using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> :
    SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// Procesa el nodo especificado..
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 891, VisitorRequest.Visit)]
        protected virtual void VisitNameReturnType(OraNameReturnType node, TContext ctx)
        {
            // OraNameReturnType is sent to the type-attribute handler, not to Compound. An
            // override of VisitTypeAttribute therefore also applies to this node unless this
            // method is overridden too. This call compiles only while OraNameReturnType stays
            // assignable to that handler's parameter type.
            VisitTypeAttribute(node, ctx);
        }

        /// <summary>
        /// Antes de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 891, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNameReturnType(OraNameReturnType node, TContext ctx)
        {
            // If an override skips BeforeChildrenTypeAttribute, the general handler's work for
            // this node is lost. AfterChildrenNameReturnType must then be adjusted the same way so
            // the two halves stay matched.
            BeforeChildrenTypeAttribute(node, ctx);
        }

        /// <summary>
        /// Después de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 891, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNameReturnType(OraNameReturnType node, TContext ctx)
        {
            // This pairs with BeforeChildrenNameReturnType above. Both go to the TypeAttribute
            // family, so any state opened there for this node is closed by the same handler.
            AfterChildrenTypeAttribute(node, ctx);
        }

        /// <summary>
        /// Cuando se visita un (nombre de tipo de retorno).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 891, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNameReturnType(OraNameReturnType node, TContext ctx)
        {
            // The enter and exit hooks use the same TypeAttribute family as the visit and children
            // hooks. Routing one hook elsewhere would split this node's handling across two
            // unrelated handlers.
            EnterNodeTypeAttribute(node, ctx);
        }

        /// <summary>
        /// Después de visitar un (nombre de tipo de retorno).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 891, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNameReturnType(OraNameReturnType node, TContext ctx)
        {
            // This must stay matched with EnterNodeNameReturnType. Overriding only one of the two
            // leaves the other going through ExitNodeTypeAttribute on its own.
            ExitNodeTypeAttribute(node, ctx);
        }

        /// <summary>
        /// Procesa el nodo especificado..
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 892, VisitorRequest.Visit)]
        protected virtual void VisitNoForce(OraNoForce node, TContext ctx)
        {
            // OraNoForce goes to the start-option handlers rather than to Compound, so it is
            // handled like the other start options. The call requires OraNoForce to stay
            // assignable to VisitStartOption's parameter type.
            VisitStartOption(node, ctx);
        }

        /// <summary>
        /// Antes de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 892, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNoForce(OraNoForce node, TContext ctx)
        {
            // All five NoForce hooks use the StartOption family. Moving only this one to another
            // family would give the before and after steps different handlers.
            BeforeChildrenStartOption(node, ctx);
        }

        /// <summary>
        /// Después de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 892, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNoForce(OraNoForce node, TContext ctx)
        {
            // This is the counterpart of BeforeChildrenNoForce, and both forward to StartOption.
            // Change them together.
            AfterChildrenStartOption(node, ctx);
        }

        /// <summary>
        /// Cuando se visita un (no fuerza).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 892, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNoForce(OraNoForce node, TContext ctx)
        {
            // An override of EnterNodeStartOption also runs for OraNoForce through this call,
            // unless this method is overridden and the call is dropped.
            EnterNodeStartOption(node, ctx);
        }

        /// <summary>
        /// Después de visitar un (no fuerza).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 892, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNoForce(OraNoForce node, TContext ctx)
        {
            // This is matched with EnterNodeNoForce. Both reach the StartOption family.
            ExitNodeStartOption(node, ctx);
        }

        /// <summary>
        /// Procesa el nodo especificado..
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 893, VisitorRequest.Visit)]
        protected virtual void VisitNowaitOrWaitOrSkipLocked(OraNowaitOrWaitOrSkipLocked node, TContext ctx)
        {
            // This node kind has no more specific counterpart here, so it falls back to the
            // generic Compound handler. Anything done in VisitCompound applies to it as well.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Antes de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 893, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNowaitOrWaitOrSkipLocked(OraNowaitOrWaitOrSkipLocked node, TContext ctx)
        {
            // This goes to BeforeChildrenCompound. Overriding it without calling the base path
            // removes this node from whatever the Compound handler collects.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Después de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 893, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNowaitOrWaitOrSkipLocked(OraNowaitOrWaitOrSkipLocked node, TContext ctx)
        {
            // This is the closing half of BeforeChildrenNowaitOrWaitOrSkipLocked, and both use the
            // Compound family.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Cuando se visita un (nowait, wait o skip locked).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 893, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNowaitOrWaitOrSkipLocked(OraNowaitOrWaitOrSkipLocked node, TContext ctx)
        {
            // Enter and exit for this node also use Compound. An override should keep them paired
            // the same way.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Después de visitar un (nowait, wait o skip locked).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 893, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNowaitOrWaitOrSkipLocked(OraNowaitOrWaitOrSkipLocked node, TContext ctx)
        {
            // This is matched with EnterNodeNowaitOrWaitOrSkipLocked.
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Procesa el nodo especificado..
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 894, VisitorRequest.Visit)]
        protected virtual void VisitNullEdition(OraNullEdition node, TContext ctx)
        {
            // OraNullEdition goes to the evaluation-edition-option handlers. An override of
            // VisitEvaluationEditionOption therefore reaches this node too, and the call requires
            // OraNullEdition to stay assignable to that parameter type.
            VisitEvaluationEditionOption(node, ctx);
        }

        /// <summary>
        /// Antes de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 894, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNullEdition(OraNullEdition node, TContext ctx)
        {
            // All five NullEdition hooks use the EvaluationEditionOption family. Keep them
            // together if one is redirected.
            BeforeChildrenEvaluationEditionOption(node, ctx);
        }

        /// <summary>
        /// Después de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 894, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNullEdition(OraNullEdition node, TContext ctx)
        {
            // This is the counterpart of BeforeChildrenNullEdition and uses the same family.
            AfterChildrenEvaluationEditionOption(node, ctx);
        }

        /// <summary>
        /// Cuando se visita un (edición nula).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 894, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNullEdition(OraNullEdition node, TContext ctx)
        {
            // This goes to EnterNodeEvaluationEditionOption. It pairs with ExitNodeNullEdition
            // below.
            EnterNodeEvaluationEditionOption(node, ctx);
        }

        /// <summary>
        /// Después de visitar un (edición nula).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 894, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNullEdition(OraNullEdition node, TContext ctx)
        {
            // This is matched with EnterNodeNullEdition.
            ExitNodeEvaluationEditionOption(node, ctx);
        }

        /// <summary>
        /// Procesa el nodo especificado..
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 895, VisitorRequest.Visit)]
        protected virtual void VisitODCIParameters(OraODCIParameters node, TContext ctx)
        {
            // OraODCIParameters has only the generic Compound path. An override of this method
            // that leaves out the call also bypasses the Compound handler for this node.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Antes de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 895, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenODCIParameters(OraODCIParameters node, TContext ctx)
        {
            // This pairs with AfterChildrenODCIParameters. Both forward to Compound.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Después de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 895, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenODCIParameters(OraODCIParameters node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Cuando se visita un (parámetros ODCI).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 895, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeODCIParameters(OraODCIParameters node, TContext ctx)
        {
            // This pairs with ExitNodeODCIParameters. Both forward to Compound.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Después de visitar un (parámetros ODCI).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 895, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeODCIParameters(OraODCIParameters node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Procesa el nodo especificado..
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 896, VisitorRequest.Visit)]
        protected virtual void VisitOnNull(OraOnNull node, TContext ctx)
        {
            // OraOnNull falls back to the generic Compound handler, so a VisitCompound override
            // applies to it.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Antes de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 896, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnNull(OraOnNull node, TContext ctx)
        {
            // This pairs with AfterChildrenOnNull, and both use the Compound family.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Después de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 896, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnNull(OraOnNull node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Cuando se visita un (on null).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 896, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnNull(OraOnNull node, TContext ctx)
        {
            // This pairs with ExitNodeOnNull, and both use the Compound family.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Después de visitar un (on null).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 896, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnNull(OraOnNull node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Procesa el nodo especificado..
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 897, VisitorRequest.Visit)]
        protected virtual void VisitOpaqueType(OraOpaqueType node, TContext ctx)
        {
            // OraOpaqueType falls back to the generic Compound handler. Specific handling belongs
            // in an override here, and dropping the call skips the Compound handler.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Antes de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 897, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOpaqueType(OraOpaqueType node, TContext ctx)
        {
            // This pairs with AfterChildrenOpaqueType, and both use the Compound family.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Después de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 897, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOpaqueType(OraOpaqueType node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Cuando se visita un (tipo opaco).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 897, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOpaqueType(OraOpaqueType node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Después de visitar un (tipo opaco).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 897, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOpaqueType(OraOpaqueType node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Procesa el nodo especificado..
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 898, VisitorRequest.Visit)]
        protected virtual void VisitParenthesizedLiteralList(OraParenthesizedLiteralList node, TContext ctx)
        {
            // OraParenthesizedLiteralList is handled as a generic Compound. An override of
            // VisitCompound also reaches it through this call.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Antes de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 898, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParenthesizedLiteralList(OraParenthesizedLiteralList node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Después de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 898, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParenthesizedLiteralList(OraParenthesizedLiteralList node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Cuando se visita un (lista de literales entre paréntesis).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 898, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParenthesizedLiteralList(OraParenthesizedLiteralList node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Después de visitar un (lista de literales entre paréntesis).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 898, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParenthesizedLiteralList(OraParenthesizedLiteralList node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Procesa el nodo especificado..
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 899, VisitorRequest.Visit)]
        protected virtual void VisitParenthesizedName(OraParenthesizedName node, TContext ctx)
        {
            // OraParenthesizedName is handled as a generic Compound. An override of VisitCompound
            // also reaches it through this call.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Antes de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 899, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParenthesizedName(OraParenthesizedName node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Después de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 899, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParenthesizedName(OraParenthesizedName node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Cuando se visita un (nombre entre paréntesis).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 899, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParenthesizedName(OraParenthesizedName node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Después de visitar un (nombre entre paréntesis).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 899, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParenthesizedName(OraParenthesizedName node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Procesa el nodo especificado..
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 900, VisitorRequest.Visit)]
        protected virtual void VisitParenthesizedPlus(OraParenthesizedPlus node, TContext ctx)
        {
            // OraParenthesizedPlus is handled as a generic Compound. An override of VisitCompound
            // also reaches it through this call.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Antes de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 900, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParenthesizedPlus(OraParenthesizedPlus node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Después de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 900, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParenthesizedPlus(OraParenthesizedPlus node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Cuando se visita un (más entre paréntesis).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 900, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParenthesizedPlus(OraParenthesizedPlus node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Después de visitar un (más entre paréntesis).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 900, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParenthesizedPlus(OraParenthesizedPlus node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Procesa el nodo especificado..
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 901, VisitorRequest.Visit)]
        protected virtual void VisitPartialIndexClause(OraPartialIndexClause node, TContext ctx)
        {
            // OraPartialIndexClause goes to the Clause handlers rather than to Compound, so
            // overrides written for clauses in general apply to it. The call requires it to stay
            // assignable to VisitClause's parameter type.
            VisitClause(node, ctx);
        }

        /// <summary>
        /// Antes de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 901, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartialIndexClause(OraPartialIndexClause node, TContext ctx)
        {
            // All five PartialIndexClause hooks use the Clause family. Redirecting only one would
            // split before and after handling.
            BeforeChildrenClause(node, ctx);
        }

        /// <summary>
        /// Después de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 901, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartialIndexClause(OraPartialIndexClause node, TContext ctx)
        {
            // This is the counterpart of BeforeChildrenPartialIndexClause.
            AfterChildrenClause(node, ctx);
        }

        /// <summary>
        /// Cuando se visita un (cláusula índice parcial).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 901, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartialIndexClause(OraPartialIndexClause node, TContext ctx)
        {
            // This goes to EnterNodeClause and pairs with ExitNodePartialIndexClause below.
            EnterNodeClause(node, ctx);
        }

        /// <summary>
        /// Después de visitar un (cláusula índice parcial).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 901, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartialIndexClause(OraPartialIndexClause node, TContext ctx)
        {
            // This is matched with EnterNodePartialIndexClause.
            ExitNodeClause(node, ctx);
        }

        /// <summary>
        /// Procesa el nodo especificado..
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 902, VisitorRequest.Visit)]
        protected virtual void VisitPartitionODCIParameters(OraPartitionODCIParameters node, TContext ctx)
        {
            // OraPartitionODCIParameters is handled as a generic Compound, the same as
            // OraODCIParameters above. A change to one does not carry over to the other.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Antes de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 902, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitionODCIParameters(OraPartitionODCIParameters node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Después de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 902, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitionODCIParameters(OraPartitionODCIParameters node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Cuando se visita un (parámetros ODCI de partición).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 902, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitionODCIParameters(OraPartitionODCIParameters node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Después de visitar un (parámetros ODCI de partición).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 902, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitionODCIParameters(OraPartitionODCIParameters node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Procesa el nodo especificado..
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 903, VisitorRequest.Visit)]
        protected virtual void VisitPartitionODCIParametersSeq(OraPartitionODCIParametersSeq node, TContext ctx)
        {
            // The sequence node also uses Compound, separately from OraPartitionODCIParameters.
            // Each sequence and each element reaches the Compound handler on its own.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Antes de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 903, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitionODCIParametersSeq(OraPartitionODCIParametersSeq node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Después de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 903, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitionODCIParametersSeq(OraPartitionODCIParametersSeq node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Cuando se visita un (secuencia de parámetros ODCI de partición).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 903, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitionODCIParametersSeq(OraPartitionODCIParametersSeq node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Después de visitar un (secuencia de parámetros ODCI de partición).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 903, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitionODCIParametersSeq(OraPartitionODCIParametersSeq node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Procesa el nodo especificado..
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 904, VisitorRequest.Visit)]
        protected virtual void VisitPartitionXMLIndexParametersClause(OraPartitionXMLIndexParametersClause node, TContext ctx)
        {
            // OraPartitionXMLIndexParametersClause is handled as a generic Compound, not as a
            // Clause. Clause overrides do not reach it.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Antes de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 904, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitionXMLIndexParametersClause(OraPartitionXMLIndexParametersClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Después de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 904, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitionXMLIndexParametersClause(OraPartitionXMLIndexParametersClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Cuando se visita un (cláusula de parámetros de índice XML de partición).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 904, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitionXMLIndexParametersClause(OraPartitionXMLIndexParametersClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Después de visitar un (cláusula de parámetros de índice XML de partición).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 904, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitionXMLIndexParametersClause(OraPartitionXMLIndexParametersClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Procesa el nodo especificado..
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 905, VisitorRequest.Visit)]
        protected virtual void VisitPartitionXMLIndexParametersClauseSeq(OraPartitionXMLIndexParametersClauseSeq node, TContext ctx)
        {
            // The sequence of XML index parameter clauses also goes to Compound. Each contained
            // clause reaches the handler again through its own hooks.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Antes de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 905, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitionXMLIndexParametersClauseSeq(OraPartitionXMLIndexParametersClauseSeq node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Después de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 905, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitionXMLIndexParametersClauseSeq(OraPartitionXMLIndexParametersClauseSeq node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Cuando se visita un (secuencia de cláusulas de parámetros de índice XML de partición).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 905, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitionXMLIndexParametersClauseSeq(OraPartitionXMLIndexParametersClauseSeq node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Después de visitar un (secuencia de cláusulas de parámetros de índice XML de partición).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 905, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitionXMLIndexParametersClauseSeq(OraPartitionXMLIndexParametersClauseSeq node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Procesa el nodo especificado..
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 906, VisitorRequest.Visit)]
        protected virtual void VisitPlCaseStatement(OraPlCaseStatement node, TContext ctx)
        {
            // OraPlCaseStatement goes to the general case-statement handler. An override of
            // VisitCaseStatement therefore also reaches the PL/SQL form, and the call requires
            // OraPlCaseStatement to stay assignable to that parameter type.
            VisitCaseStatement(node, ctx);
        }

        /// <summary>
        /// Antes de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 906, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlCaseStatement(OraPlCaseStatement node, TContext ctx)
        {
            // All five PlCaseStatement hooks use the CaseStatement family. This one pairs with
            // AfterChildrenPlCaseStatement.
            BeforeChildrenCaseStatement(node, ctx);
        }

        /// <summary>
        /// Después de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 906, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlCaseStatement(OraPlCaseStatement node, TContext ctx)
        {
            AfterChildrenCaseStatement(node, ctx);
        }

        /// <summary>
        /// Cuando se visita un (sentencia case de PL).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 906, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlCaseStatement(OraPlCaseStatement node, TContext ctx)
        {
            // This goes to EnterNodeCaseStatement and pairs with ExitNodePlCaseStatement.
            EnterNodeCaseStatement(node, ctx);
        }

        /// <summary>
        /// Después de visitar un (sentencia case de PL).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 906, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlCaseStatement(OraPlCaseStatement node, TContext ctx)
        {
            ExitNodeCaseStatement(node, ctx);
        }

        /// <summary>
        /// Procesa el nodo especificado..
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 907, VisitorRequest.Visit)]
        protected virtual void VisitAggregateBody(OraAggregateBody node, TContext ctx)
        {
            // OraAggregateBody goes to the general routine-body handlers. An override of
            // VisitRoutineBody also reaches it, and the call requires OraAggregateBody to stay
            // assignable to that parameter type.
            VisitRoutineBody(node, ctx);
        }

        /// <summary>
        /// Antes de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 907, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAggregateBody(OraAggregateBody node, TContext ctx)
        {
            // This pairs with AfterChildrenAggregateBody. Both reach the RoutineBody family.
            BeforeChildrenRoutineBody(node, ctx);
        }

        /// <summary>
        /// Después de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 907, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAggregateBody(OraAggregateBody node, TContext ctx)
        {
            AfterChildrenRoutineBody(node, ctx);
        }

        /// <summary>
        /// Cuando se visita un (cuerpo agregado).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 907, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAggregateBody(OraAggregateBody node, TContext ctx)
        {
            // This goes to EnterNodeRoutineBody and pairs with ExitNodeAggregateBody.
            EnterNodeRoutineBody(node, ctx);
        }

        /// <summary>
        /// Después de visitar un (cuerpo agregado).
        /// </summary>
        /// <param name="node">El nodo visitado.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 907, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAggregateBody(OraAggregateBody node, TContext ctx)
        {
            ExitNodeRoutineBody(node, ctx);
        }

        /// <summary>
        /// Procesa el nodo especificado..
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 908, VisitorRequest.Visit)]
        protected virtual void VisitFetchBulkCollect(OraFetchBulkCollect node, TContext ctx)
        {
            // OraFetchBulkCollect goes to the fetch-statement-action handlers. An override of
            // VisitFetchStatementAction also reaches it, and the call requires OraFetchBulkCollect
            // to stay assignable to that parameter type.
            VisitFetchStatementAction(node, ctx);
        }

        /// <summary>
        /// Antes de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 908, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFetchBulkCollect(OraFetchBulkCollect node, TContext ctx)
        {
            // This pairs with AfterChildrenFetchBulkCollect. Both reach the FetchStatementAction
            // family.
            BeforeChildrenFetchStatementAction(node, ctx);
        }

        /// <summary>
        /// Después de procesar el nodo especificado.
        /// </summary>
        /// <param name="node">Nodo a procesar.</param>
        /// <param name="ctx">Contexto de procesamiento.</param>
        [DelegateRequest(1, 908, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFetchBulkCollect(OraFetchBulkCollect node, TContext ctx)
        {
            AfterChildrenFetchStatementAction(node, ctx);
        }
    }
}
