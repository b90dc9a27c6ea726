/*
 * Supplies overridable default hooks that a visitor calls for each node type of this SQL dialect's
 * syntax tree, extending the Pg provider it derives from. Each hook carries a DelegateRequest
 * whose first argument 2 matches the first argument of the class's DelegateProviderRoot, whose
 * second argument numbers the node type from 0 to 13 in declaration order, and whose third names
 * the visitor request. Every hook forwards the node and context unchanged to a base class hook for
 * a broader category: data definition statements, compound nodes, alter table actions or alter
 * column actions. A subclass overrides one hook to change one node type, and all other types keep
 * their category behavior.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.Pg.Sql.Ast;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.RS.Sql.Ast
{
    [DelegateProviderRoot(2, 174)]
    public abstract partial class RSDelegateProvider<TContext> : PgDelegateProvider<TContext>
    {
         /// <summary>
         /// Passes the dialect's shared RSLanguageServices.Instance to the base, so a subclass
         /// built this way needs no language argument.
         /// </summary>
         protected RSDelegateProvider()
             : base(RSLanguageServices.Instance) { }

         /// <summary>
         /// Lets a subclass pass its own LanguageServices, which goes straight to the base
         /// constructor.
         /// </summary>
         protected RSDelegateProvider(LanguageServices language)
             : base(language) { }

         /*AlterDataShare*/

        [DelegateRequest(2, 0, VisitorRequest.Visit)]
        protected virtual void VisitAlterDataShare(RSAlterDataShare node, TContext ctx)
            => VisitDataDefinitionLanguage(node, ctx);

        /// <summary>
        /// Before-children hook for the data share alter. Like the Visit hook above, it falls back
        /// to the data definition category and shares index 0 with it.
        /// </summary>
        [DelegateRequest(2, 0, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterDataShare(RSAlterDataShare node, TContext ctx)
            => BeforeChildrenDataDefinitionLanguage(node, ctx);

        /// <summary>
        /// After-children counterpart at index 0. Overriding only this hook leaves the node's other
        /// hooks on the data definition defaults.
        /// </summary>
        [DelegateRequest(2, 0, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterDataShare(RSAlterDataShare node, TContext ctx)
            => AfterChildrenDataDefinitionLanguage(node, ctx);

        /// <summary>
        /// Enter-node hook at index 0. The index and the request kind together distinguish this
        /// method from the other hooks of the same node.
        /// </summary>
        [DelegateRequest(2, 0, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterDataShare(RSAlterDataShare node, TContext ctx)
            => EnterNodeDataDefinitionLanguage(node, ctx);

        /// <summary>
        /// Exit-node hook, the last of the index 0 group, still forwarding to the data definition
        /// category.
        /// </summary>
        [DelegateRequest(2, 0, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterDataShare(RSAlterDataShare node, TContext ctx)
            => ExitNodeDataDefinitionLanguage(node, ctx);

        /*AlterDataShareFunctionClause*/

        [DelegateRequest(2, 1, VisitorRequest.Visit)]
        protected virtual void VisitAlterDataShareFunctionClause(RSAlterDataShareFunctionClause node, TContext ctx)
            => VisitCompound(node, ctx);

        /// <summary>
        /// Function clauses of a data share alter are not treated as statements here, so index 1
        /// routes them to the generic Compound hooks instead of the data definition ones.
        /// </summary>
        [DelegateRequest(2, 1, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterDataShareFunctionClause(RSAlterDataShareFunctionClause node, TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// After-children hook for index 1, which forwards to the Compound default.
        /// </summary>
        [DelegateRequest(2, 1, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterDataShareFunctionClause(RSAlterDataShareFunctionClause node, TContext ctx)
            => AfterChildrenCompound(node, ctx);

        /// <summary>
        /// Enter-node hook for index 1. An override here changes only function clauses, not other
        /// nodes that fall back to Compound.
        /// </summary>
        [DelegateRequest(2, 1, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterDataShareFunctionClause(RSAlterDataShareFunctionClause node, TContext ctx)
            => EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit-node hook for index 1, again falling back to ExitNodeCompound.
        /// </summary>
        [DelegateRequest(2, 1, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterDataShareFunctionClause(RSAlterDataShareFunctionClause node, TContext ctx)
            => ExitNodeCompound(node, ctx);

        /*AlterDataShareSchemaClause*/

        [DelegateRequest(2, 2, VisitorRequest.Visit)]
        protected virtual void VisitAlterDataShareSchemaClause(RSAlterDataShareSchemaClause node, TContext ctx)
            => VisitCompound(node, ctx);

        /// <summary>
        /// Schema clauses take index 2 and share the Compound defaults with function clauses. This
        /// is their before-children hook.
        /// </summary>
        [DelegateRequest(2, 2, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterDataShareSchemaClause(RSAlterDataShareSchemaClause node, TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// After-children hook for schema clauses at index 2.
        /// </summary>
        [DelegateRequest(2, 2, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterDataShareSchemaClause(RSAlterDataShareSchemaClause node, TContext ctx)
            => AfterChildrenCompound(node, ctx);

        /// <summary>
        /// Enter-node hook for index 2. Overriding it leaves function and table clauses unchanged.
        /// </summary>
        [DelegateRequest(2, 2, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterDataShareSchemaClause(RSAlterDataShareSchemaClause node, TContext ctx)
            => EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit-node hook that closes the index 2 group.
        /// </summary>
        [DelegateRequest(2, 2, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterDataShareSchemaClause(RSAlterDataShareSchemaClause node, TContext ctx)
            => ExitNodeCompound(node, ctx);

        /*AlterDataShareTableClause*/

        [DelegateRequest(2, 3, VisitorRequest.Visit)]
        protected virtual void VisitAlterDataShareTableClause(RSAlterDataShareTableClause node, TContext ctx)
            => VisitCompound(node, ctx);

        /// <summary>
        /// Table clauses follow at index 3 with the same Compound fallback, here for the
        /// before-children request.
        /// </summary>
        [DelegateRequest(2, 3, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterDataShareTableClause(RSAlterDataShareTableClause node, TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// After-children hook for index 3.
        /// </summary>
        [DelegateRequest(2, 3, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterDataShareTableClause(RSAlterDataShareTableClause node, TContext ctx)
            => AfterChildrenCompound(node, ctx);

        /// <summary>
        /// Enter-node hook for index 3. It stays separate from the schema and function clause hooks
        /// even though all three share a default.
        /// </summary>
        [DelegateRequest(2, 3, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterDataShareTableClause(RSAlterDataShareTableClause node, TContext ctx)
            => EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit-node hook for index 3.
        /// </summary>
        [DelegateRequest(2, 3, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterDataShareTableClause(RSAlterDataShareTableClause node, TContext ctx)
            => ExitNodeCompound(node, ctx);

        /*SetIncludenewClause*/

        [DelegateRequest(2, 4, VisitorRequest.Visit)]
        protected virtual void VisitSetIncludenewClause(RSSetIncludenewClause node, TContext ctx)
            => VisitCompound(node, ctx);

        /// <summary>
        /// Index 4 is the last node in this class that falls back to Compound. From index 5 onward,
        /// the defaults are alter table or alter column actions.
        /// </summary>
        [DelegateRequest(2, 4, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetIncludenewClause(RSSetIncludenewClause node, TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// After-children hook for index 4, forwarding to the Compound default.
        /// </summary>
        [DelegateRequest(2, 4, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetIncludenewClause(RSSetIncludenewClause node, TContext ctx)
            => AfterChildrenCompound(node, ctx);

        /// <summary>
        /// Enter-node hook for index 4.
        /// </summary>
        [DelegateRequest(2, 4, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetIncludenewClause(RSSetIncludenewClause node, TContext ctx)
            => EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit-node hook for index 4.
        /// </summary>
        [DelegateRequest(2, 4, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetIncludenewClause(RSSetIncludenewClause node, TContext ctx)
            => ExitNodeCompound(node, ctx);

        /*AlterAddPartition*/

        [DelegateRequest(2, 5, VisitorRequest.Visit)]
        protected virtual void VisitAlterAddPartition(RSAlterAddPartition node, TContext ctx)
            => VisitAlterTableAction(node, ctx);

        /// <summary>
        /// Adding a partition counts as an alter table action, so index 5 routes to the
        /// AlterTableAction category hooks.
        /// </summary>
        [DelegateRequest(2, 5, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterAddPartition(RSAlterAddPartition node, TContext ctx)
            => BeforeChildrenAlterTableAction(node, ctx);

        /// <summary>
        /// After-children hook for index 5. A subclass that handles table actions in one place will
        /// see this node there unless this hook is overridden.
        /// </summary>
        [DelegateRequest(2, 5, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterAddPartition(RSAlterAddPartition node, TContext ctx)
            => AfterChildrenAlterTableAction(node, ctx);

        /// <summary>
        /// Enter-node hook for index 5.
        /// </summary>
        [DelegateRequest(2, 5, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterAddPartition(RSAlterAddPartition node, TContext ctx)
            => EnterNodeAlterTableAction(node, ctx);

        /// <summary>
        /// Exit-node hook for index 5.
        /// </summary>
        [DelegateRequest(2, 5, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterAddPartition(RSAlterAddPartition node, TContext ctx)
            => ExitNodeAlterTableAction(node, ctx);

        /*AlterColumnEncode*/

        [DelegateRequest(2, 6, VisitorRequest.Visit)]
        protected virtual void VisitAlterColumnEncode(RSAlterColumnEncode node, TContext ctx)
            => VisitAlterColumnAction(node, ctx);

        /// <summary>
        /// Column encoding changes are the only node here that falls back to AlterColumnAction
        /// rather than AlterTableAction. This is the before-children hook at index 6.
        /// </summary>
        [DelegateRequest(2, 6, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterColumnEncode(RSAlterColumnEncode node, TContext ctx)
            => BeforeChildrenAlterColumnAction(node, ctx);

        /// <summary>
        /// After-children hook for index 6, forwarding to the column action default.
        /// </summary>
        [DelegateRequest(2, 6, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterColumnEncode(RSAlterColumnEncode node, TContext ctx)
            => AfterChildrenAlterColumnAction(node, ctx);

        /// <summary>
        /// Enter-node hook for index 6, also bound to the column action category.
        /// </summary>
        [DelegateRequest(2, 6, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterColumnEncode(RSAlterColumnEncode node, TContext ctx)
            => EnterNodeAlterColumnAction(node, ctx);

        /// <summary>
        /// Exit-node hook for index 6.
        /// </summary>
        [DelegateRequest(2, 6, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterColumnEncode(RSAlterColumnEncode node, TContext ctx)
            => ExitNodeAlterColumnAction(node, ctx);

        /*AlterDistKey*/

        [DelegateRequest(2, 7, VisitorRequest.Visit)]
        protected virtual void VisitAlterDistKey(RSAlterDistKey node, TContext ctx)
            => VisitAlterTableAction(node, ctx);

        /// <summary>
        /// The numbering is sequential. For example, the distribution key change takes 7, between
        /// the column encode at 6 and the distribution style at 8, and it returns to the table
        /// action defaults.
        /// </summary>
        [DelegateRequest(2, 7, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterDistKey(RSAlterDistKey node, TContext ctx)
            => BeforeChildrenAlterTableAction(node, ctx);

        /// <summary>
        /// After-children hook for index 7.
        /// </summary>
        [DelegateRequest(2, 7, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterDistKey(RSAlterDistKey node, TContext ctx)
            => AfterChildrenAlterTableAction(node, ctx);

        /// <summary>
        /// Enter-node hook for index 7.
        /// </summary>
        [DelegateRequest(2, 7, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterDistKey(RSAlterDistKey node, TContext ctx)
            => EnterNodeAlterTableAction(node, ctx);

        /// <summary>
        /// Exit-node hook for index 7.
        /// </summary>
        [DelegateRequest(2, 7, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterDistKey(RSAlterDistKey node, TContext ctx)
            => ExitNodeAlterTableAction(node, ctx);

        /*AlterDiststyle*/

        [DelegateRequest(2, 8, VisitorRequest.Visit)]
        protected virtual void VisitAlterDiststyle(RSAlterDiststyle node, TContext ctx)
            => VisitAlterTableAction(node, ctx);

        /// <summary>
        /// At index 8, distribution style changes share the table action defaults with distribution
        /// key changes but keep their own overridable hooks.
        /// </summary>
        [DelegateRequest(2, 8, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterDiststyle(RSAlterDiststyle node, TContext ctx)
            => BeforeChildrenAlterTableAction(node, ctx);

        /// <summary>
        /// After-children hook for index 8.
        /// </summary>
        [DelegateRequest(2, 8, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterDiststyle(RSAlterDiststyle node, TContext ctx)
            => AfterChildrenAlterTableAction(node, ctx);

        /// <summary>
        /// Enter-node hook for index 8.
        /// </summary>
        [DelegateRequest(2, 8, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterDiststyle(RSAlterDiststyle node, TContext ctx)
            => EnterNodeAlterTableAction(node, ctx);

        /// <summary>
        /// Exit-node hook for index 8.
        /// </summary>
        [DelegateRequest(2, 8, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterDiststyle(RSAlterDiststyle node, TContext ctx)
            => ExitNodeAlterTableAction(node, ctx);

        /*AlterDropPartition*/

        [DelegateRequest(2, 9, VisitorRequest.Visit)]
        protected virtual void VisitAlterDropPartition(RSAlterDropPartition node, TContext ctx)
            => VisitAlterTableAction(node, ctx);

        /// <summary>
        /// Dropping a partition, at index 9, mirrors adding one at index 5 by falling back to the
        /// table action hooks.
        /// </summary>
        [DelegateRequest(2, 9, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterDropPartition(RSAlterDropPartition node, TContext ctx)
            => BeforeChildrenAlterTableAction(node, ctx);

        /// <summary>
        /// After-children hook for index 9.
        /// </summary>
        [DelegateRequest(2, 9, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterDropPartition(RSAlterDropPartition node, TContext ctx)
            => AfterChildrenAlterTableAction(node, ctx);

        /// <summary>
        /// Enter-node hook for index 9.
        /// </summary>
        [DelegateRequest(2, 9, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterDropPartition(RSAlterDropPartition node, TContext ctx)
            => EnterNodeAlterTableAction(node, ctx);

        /// <summary>
        /// Exit-node hook for index 9.
        /// </summary>
        [DelegateRequest(2, 9, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterDropPartition(RSAlterDropPartition node, TContext ctx)
            => ExitNodeAlterTableAction(node, ctx);

        /*AlterEncodeAuto*/

        [DelegateRequest(2, 10, VisitorRequest.Visit)]
        protected virtual void VisitAlterEncodeAuto(RSAlterEncodeAuto node, TContext ctx)
            => VisitAlterTableAction(node, ctx);

        /// <summary>
        /// Automatic encoding at index 10 is a table action here, unlike the column-level encode at
        /// index 6, which uses the column action defaults.
        /// </summary>
        [DelegateRequest(2, 10, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterEncodeAuto(RSAlterEncodeAuto node, TContext ctx)
            => BeforeChildrenAlterTableAction(node, ctx);

        /// <summary>
        /// After-children hook for index 10.
        /// </summary>
        [DelegateRequest(2, 10, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterEncodeAuto(RSAlterEncodeAuto node, TContext ctx)
            => AfterChildrenAlterTableAction(node, ctx);

        /// <summary>
        /// Enter-node hook for index 10.
        /// </summary>
        [DelegateRequest(2, 10, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterEncodeAuto(RSAlterEncodeAuto node, TContext ctx)
            => EnterNodeAlterTableAction(node, ctx);

        /// <summary>
        /// Exit-node hook for index 10.
        /// </summary>
        [DelegateRequest(2, 10, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterEncodeAuto(RSAlterEncodeAuto node, TContext ctx)
            => ExitNodeAlterTableAction(node, ctx);

        /*AlterMaskingForDatashares*/

        [DelegateRequest(2, 11, VisitorRequest.Visit)]
        protected virtual void VisitAlterMaskingForDatashares(RSAlterMaskingForDatashares node, TContext ctx)
            => VisitAlterTableAction(node, ctx);

        /// <summary>
        /// Index 11 covers masking changes for data shares, again routed to the table action
        /// defaults.
        /// </summary>
        [DelegateRequest(2, 11, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterMaskingForDatashares(RSAlterMaskingForDatashares node, TContext ctx)
            => BeforeChildrenAlterTableAction(node, ctx);

        /// <summary>
        /// After-children hook for index 11.
        /// </summary>
        [DelegateRequest(2, 11, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterMaskingForDatashares(RSAlterMaskingForDatashares node, TContext ctx)
            => AfterChildrenAlterTableAction(node, ctx);

        /// <summary>
        /// Enter-node hook for index 11.
        /// </summary>
        [DelegateRequest(2, 11, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterMaskingForDatashares(RSAlterMaskingForDatashares node, TContext ctx)
            => EnterNodeAlterTableAction(node, ctx);

        /// <summary>
        /// Exit-node hook for index 11.
        /// </summary>
        [DelegateRequest(2, 11, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterMaskingForDatashares(RSAlterMaskingForDatashares node, TContext ctx)
            => ExitNodeAlterTableAction(node, ctx);

        /*AlterPartitionSetLocation*/

        [DelegateRequest(2, 12, VisitorRequest.Visit)]
        protected virtual void VisitAlterPartitionSetLocation(RSAlterPartitionSetLocation node, TContext ctx)
            => VisitAlterTableAction(node, ctx);

        /// <summary>
        /// At index 12, setting a partition location falls back to the table action hooks, like the
        /// partition add and drop nodes.
        /// </summary>
        [DelegateRequest(2, 12, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterPartitionSetLocation(RSAlterPartitionSetLocation node, TContext ctx)
            => BeforeChildrenAlterTableAction(node, ctx);

        /// <summary>
        /// After-children hook for index 12.
        /// </summary>
        [DelegateRequest(2, 12, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterPartitionSetLocation(RSAlterPartitionSetLocation node, TContext ctx)
            => AfterChildrenAlterTableAction(node, ctx);

        /// <summary>
        /// Enter-node hook for index 12.
        /// </summary>
        [DelegateRequest(2, 12, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterPartitionSetLocation(RSAlterPartitionSetLocation node, TContext ctx)
            => EnterNodeAlterTableAction(node, ctx);

        /// <summary>
        /// Exit-node hook for index 12.
        /// </summary>
        [DelegateRequest(2, 12, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterPartitionSetLocation(RSAlterPartitionSetLocation node, TContext ctx)
            => ExitNodeAlterTableAction(node, ctx);

        /*AlterRowLevelSecurity*/

        [DelegateRequest(2, 13, VisitorRequest.Visit)]
        protected virtual void VisitAlterRowLevelSecurity(RSAlterRowLevelSecurity node, TContext ctx)
            => VisitAlterTableAction(node, ctx);

        /// <summary>
        /// Index 13, the highest in this class, routes row-level security changes to the table
        /// action defaults.
        /// </summary>
        [DelegateRequest(2, 13, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterRowLevelSecurity(RSAlterRowLevelSecurity node, TContext ctx)
            => BeforeChildrenAlterTableAction(node, ctx);

        /// <summary>
        /// After-children hook for index 13, forwarding to AfterChildrenAlterTableAction like the
        /// other table action nodes.
        /// </summary>
        [DelegateRequest(2, 13, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterRowLevelSecurity(RSAlterRowLevelSecurity node, TContext ctx)
            => AfterChildrenAlterTableAction(node, ctx);
   }
}
