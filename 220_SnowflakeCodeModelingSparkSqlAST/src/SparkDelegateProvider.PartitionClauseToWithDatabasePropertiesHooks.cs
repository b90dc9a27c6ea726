/*
 * Routes visitor callbacks for a group of Spark SQL node types to more general handlers, so each
 * node is treated like its broader category unless a subclass overrides the specific method. Each
 * method carries a DelegateRequest attribute whose last argument names the visitor phase (Visit,
 * BeforeChildren, AfterChildren, EnterNode or ExitNode), and the methods for one node type share
 * the same first two arguments. The handlers form chains: specific keyword types call the keyword
 * handlers, which call the atom handlers; binary operators pass through the SparkOperator handlers
 * to the atom handlers; punctuators go straight to the atom handlers; delimited identifiers pass
 * through the SparkIdent handlers to the SqlIdent overloads; clause-like nodes go to the compound
 * handlers. No method here keeps state, and each passes its node object and the caller's context
 * on unchanged, so any shared state lives in TContext or in the handlers at the end of a chain.
 */
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;
using Snowflake.CodeModeling.Spark.Sql.AST; //Local nodes

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    public abstract partial class SparkDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// The partition clause handlers send each phase to the matching compound handler, so a
        /// partition clause behaves like any other compound node. Because each phase is a separate
        /// virtual method, a subclass can change one phase for partition clauses alone by
        /// overriding just that method.
        /// </summary>
        [DelegateRequest(1, 32, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitionClause(SparkPartitionClause node, TContext ctx)
        {
            // The same node and context reach the compound handler. Overriding
            // AfterChildrenCompound therefore also changes this step, unless this method is
            // overridden as well.
            AfterChildrenCompound((SparkPartitionClause)node, ctx);
        }

        /// <summary>
        /// Entering a partition clause counts as entering a generic compound node, through the
        /// EnterNode phase of the compound handler.
        /// </summary>
        [DelegateRequest(1, 32, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitionClause(SparkPartitionClause node, TContext ctx)
        {
            EnterNodeCompound((SparkPartitionClause)node, ctx);
        }

        /// <summary>
        /// Leaving a partition clause is the ExitNode counterpart of the entry handler above, and
        /// it forwards in the same way.
        /// </summary>
        [DelegateRequest(1, 32, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitionClause(SparkPartitionClause node, TContext ctx)
        {
            ExitNodeCompound((SparkPartitionClause)node, ctx);
        }

        /// <summary>
        /// All five handlers for SparkAlterChangeKeyword share the attribute arguments (1, 83) and
        /// defer to the keyword handlers. A subclass that overrides only VisitKeyword changes the
        /// Visit step for this node, for SparkDatabaseSchemaKeyword and for every other keyword
        /// type here that forwards the same way.
        /// </summary>
        [DelegateRequest(1, 83, VisitorRequest.Visit)]
        protected virtual void VisitAlterChangeKeyword(SparkAlterChangeKeyword node, TContext ctx)
        {
            // This resolves to the VisitKeyword overload that fits the node. When that overload is
            // VisitKeyword(SparkKeyword) further down, the call continues to VisitAtom, so two
            // levels of forwarding run before the atom handler does any work.
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 83, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterChangeKeyword(SparkAlterChangeKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 83, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterChangeKeyword(SparkAlterChangeKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        /// <summary>
        /// EnterNode and ExitNode are routed separately from BeforeChildren and AfterChildren, so
        /// each of the four can be overridden on its own for this keyword.
        /// </summary>
        [DelegateRequest(1, 83, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterChangeKeyword(SparkAlterChangeKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 83, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterChangeKeyword(SparkAlterChangeKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Binary operators go through the SparkOperator handlers rather than straight to the atom
        /// handlers. An override of VisitOperator therefore also covers binary operators, while an
        /// override of VisitBinaryOperator covers only them.
        /// </summary>
        [DelegateRequest(1, 84, VisitorRequest.Visit)]
        protected virtual void VisitBinaryOperator(SparkBinaryOperator node, TContext ctx)
        {
            // This call resolves to VisitOperator, which then calls VisitAtom: binary operator,
            // then operator, then atom.
            VisitOperator(node, ctx);
        }

        [DelegateRequest(1, 84, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBinaryOperator(SparkBinaryOperator node, TContext ctx)
        {
            BeforeChildrenOperator(node, ctx);
        }

        [DelegateRequest(1, 84, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBinaryOperator(SparkBinaryOperator node, TContext ctx)
        {
            AfterChildrenOperator(node, ctx);
        }

        [DelegateRequest(1, 84, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBinaryOperator(SparkBinaryOperator node, TContext ctx)
        {
            EnterNodeOperator(node, ctx);
        }

        [DelegateRequest(1, 84, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBinaryOperator(SparkBinaryOperator node, TContext ctx)
        {
            ExitNodeOperator(node, ctx);
        }

        /// <summary>
        /// The database/schema keyword is treated as a plain keyword in every phase, and it uses
        /// the same chain as the other keyword types.
        /// </summary>
        [DelegateRequest(1, 85, VisitorRequest.Visit)]
        protected virtual void VisitDatabaseSchemaKeyword(SparkDatabaseSchemaKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 85, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDatabaseSchemaKeyword(SparkDatabaseSchemaKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 85, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDatabaseSchemaKeyword(SparkDatabaseSchemaKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 85, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDatabaseSchemaKeyword(SparkDatabaseSchemaKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 85, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDatabaseSchemaKeyword(SparkDatabaseSchemaKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Delimited identifiers reuse the identifier handlers, so the same identifier logic runs
        /// for both delimited and undelimited forms.
        /// </summary>
        [DelegateRequest(1, 86, VisitorRequest.Visit)]
        protected virtual void VisitDelimitedIdent(SparkDelimitedIdent node, TContext ctx)
        {
            // When SparkDelimitedIdent derives from SparkIdent, this binds to
            // VisitIdent(SparkIdent) below, which then casts to SqlIdent. The chain ends in the
            // SQL-level identifier handler.
            VisitIdent(node, ctx);
        }

        [DelegateRequest(1, 86, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDelimitedIdent(SparkDelimitedIdent node, TContext ctx)
        {
            BeforeChildrenIdent(node, ctx);
        }

        [DelegateRequest(1, 86, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDelimitedIdent(SparkDelimitedIdent node, TContext ctx)
        {
            AfterChildrenIdent(node, ctx);
        }

        [DelegateRequest(1, 86, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDelimitedIdent(SparkDelimitedIdent node, TContext ctx)
        {
            EnterNodeIdent(node, ctx);
        }

        [DelegateRequest(1, 86, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDelimitedIdent(SparkDelimitedIdent node, TContext ctx)
        {
            ExitNodeIdent(node, ctx);
        }

        /// <summary>
        /// The DESC/DESCRIBE keyword node gets no treatment of its own here and is handled as a
        /// keyword in all five phases.
        /// </summary>
        [DelegateRequest(1, 87, VisitorRequest.Visit)]
        protected virtual void VisitDescOrDescribeKeyword(SparkDescOrDescribeKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 87, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDescOrDescribeKeyword(SparkDescOrDescribeKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 87, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDescOrDescribeKeyword(SparkDescOrDescribeKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 87, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDescOrDescribeKeyword(SparkDescOrDescribeKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 87, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDescOrDescribeKeyword(SparkDescOrDescribeKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// The function-kind keyword forwards to the keyword handlers exactly like the other
        /// keyword types in this class.
        /// </summary>
        [DelegateRequest(1, 88, VisitorRequest.Visit)]
        protected virtual void VisitFunctionKindKeyword(SparkFunctionKindKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 88, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFunctionKindKeyword(SparkFunctionKindKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 88, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFunctionKindKeyword(SparkFunctionKindKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 88, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFunctionKindKeyword(SparkFunctionKindKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 88, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFunctionKindKeyword(SparkFunctionKindKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// These overloads bridge Spark identifiers to the SqlIdent handlers of the SQL-level
        /// provider. They reuse the same method names with a different parameter type.
        /// </summary>
        [DelegateRequest(1, 89, VisitorRequest.Visit)]
        protected virtual void VisitIdent(SparkIdent node, TContext ctx)
        {
            // The cast to SqlIdent is what makes this call reach the SqlIdent overload. If the
            // node stayed typed as SparkIdent, overload resolution would pick this same method as
            // the exact match, and the call would recurse until the stack overflowed.
            VisitIdent((SqlIdent)node, ctx);
        }

        [DelegateRequest(1, 89, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIdent(SparkIdent node, TContext ctx)
        {
            // The same SqlIdent cast keeps each of the remaining identifier phases from calling
            // itself.
            BeforeChildrenIdent((SqlIdent)node, ctx);
        }

        [DelegateRequest(1, 89, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIdent(SparkIdent node, TContext ctx)
        {
            AfterChildrenIdent((SqlIdent)node, ctx);
        }

        [DelegateRequest(1, 89, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIdent(SparkIdent node, TContext ctx)
        {
            EnterNodeIdent((SqlIdent)node, ctx);
        }

        [DelegateRequest(1, 89, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIdent(SparkIdent node, TContext ctx)
        {
            ExitNodeIdent((SqlIdent)node, ctx);
        }

        /// <summary>
        /// The SparkKeyword handlers are the common point that the specific keyword types above
        /// reach, and they hand the node on to the atom handlers.
        /// </summary>
        [DelegateRequest(1, 90, VisitorRequest.Visit)]
        protected virtual void VisitKeyword(SparkKeyword node, TContext ctx)
        {
            // Keywords end up in VisitAtom, the same handler that operators and punctuators reach.
            // Overriding VisitAtom therefore affects all three groups at once.
            VisitAtom((SparkKeyword)node, ctx);
        }

        [DelegateRequest(1, 90, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKeyword(SparkKeyword node, TContext ctx)
        {
            BeforeChildrenAtom((SparkKeyword)node, ctx);
        }

        [DelegateRequest(1, 90, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKeyword(SparkKeyword node, TContext ctx)
        {
            AfterChildrenAtom((SparkKeyword)node, ctx);
        }

        [DelegateRequest(1, 90, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKeyword(SparkKeyword node, TContext ctx)
        {
            EnterNodeAtom((SparkKeyword)node, ctx);
        }

        [DelegateRequest(1, 90, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKeyword(SparkKeyword node, TContext ctx)
        {
            ExitNodeAtom((SparkKeyword)node, ctx);
        }

        /// <summary>
        /// The operator handlers sit between binary operators and the atom handlers. Overriding
        /// them changes operator handling without touching keywords or punctuators.
        /// </summary>
        [DelegateRequest(1, 91, VisitorRequest.Visit)]
        protected virtual void VisitOperator(SparkOperator node, TContext ctx)
        {
            // The call resolves to VisitAtom, the last step of the operator chain in this class.
            VisitAtom(node, ctx);
        }

        [DelegateRequest(1, 91, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOperator(SparkOperator node, TContext ctx)
        {
            BeforeChildrenAtom(node, ctx);
        }

        [DelegateRequest(1, 91, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOperator(SparkOperator node, TContext ctx)
        {
            AfterChildrenAtom(node, ctx);
        }

        [DelegateRequest(1, 91, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOperator(SparkOperator node, TContext ctx)
        {
            EnterNodeAtom(node, ctx);
        }

        [DelegateRequest(1, 91, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOperator(SparkOperator node, TContext ctx)
        {
            ExitNodeAtom(node, ctx);
        }

        /// <summary>
        /// The overwrite/into keyword is handled as a keyword in every phase, so customizing it
        /// takes an override of these specific methods.
        /// </summary>
        [DelegateRequest(1, 92, VisitorRequest.Visit)]
        protected virtual void VisitOverwriteIntoKeyword(SparkOverwriteIntoKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 92, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOverwriteIntoKeyword(SparkOverwriteIntoKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 92, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOverwriteIntoKeyword(SparkOverwriteIntoKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 92, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOverwriteIntoKeyword(SparkOverwriteIntoKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 92, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOverwriteIntoKeyword(SparkOverwriteIntoKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Punctuators skip any intermediate category and go straight to the atom handlers.
        /// </summary>
        [DelegateRequest(1, 93, VisitorRequest.Visit)]
        protected virtual void VisitPunctuator(SparkPunctuator node, TContext ctx)
        {
            // Only an override of VisitPunctuator or VisitAtom changes what happens to a
            // punctuator node.
            VisitAtom(node, ctx);
        }

        [DelegateRequest(1, 93, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPunctuator(SparkPunctuator node, TContext ctx)
        {
            BeforeChildrenAtom(node, ctx);
        }

        [DelegateRequest(1, 93, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPunctuator(SparkPunctuator node, TContext ctx)
        {
            AfterChildrenAtom(node, ctx);
        }

        [DelegateRequest(1, 93, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePunctuator(SparkPunctuator node, TContext ctx)
        {
            EnterNodeAtom(node, ctx);
        }

        [DelegateRequest(1, 93, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePunctuator(SparkPunctuator node, TContext ctx)
        {
            ExitNodeAtom(node, ctx);
        }

        /// <summary>
        /// The set/drop keyword is handled as a keyword in every phase.
        /// </summary>
        [DelegateRequest(1, 94, VisitorRequest.Visit)]
        protected virtual void VisitSetDropKeyword(SparkSetDropKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 94, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetDropKeyword(SparkSetDropKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 94, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetDropKeyword(SparkSetDropKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 94, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetDropKeyword(SparkSetDropKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 94, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetDropKeyword(SparkSetDropKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// The shallow/deep keyword is handled as a keyword in every phase.
        /// </summary>
        [DelegateRequest(1, 95, VisitorRequest.Visit)]
        protected virtual void VisitShallowDeepKeyword(SparkShallowDeepKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 95, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenShallowDeepKeyword(SparkShallowDeepKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 95, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenShallowDeepKeyword(SparkShallowDeepKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 95, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeShallowDeepKeyword(SparkShallowDeepKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 95, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeShallowDeepKeyword(SparkShallowDeepKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// The tables/views keyword is handled as a keyword in every phase.
        /// </summary>
        [DelegateRequest(1, 96, VisitorRequest.Visit)]
        protected virtual void VisitTablesViewsKeyword(SparkTablesViewsKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 96, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTablesViewsKeyword(SparkTablesViewsKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 96, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTablesViewsKeyword(SparkTablesViewsKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 96, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTablesViewsKeyword(SparkTablesViewsKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 96, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTablesViewsKeyword(SparkTablesViewsKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Unlike the other keyword types here, the type-alias keyword goes to the
        /// SqlTypeAliasKeywordBase handlers and not to the keyword handlers. An override of
        /// VisitKeyword does not reach it.
        /// </summary>
        [DelegateRequest(1, 97, VisitorRequest.Visit)]
        protected virtual void VisitTypeAliasKeyword(SparkTypeAliasKeyword node, TContext ctx)
        {
            // The cast to SqlTypeAliasKeywordBase picks the overload of the base-named handler
            // that takes that type, so the SQL-level type-alias logic runs for the Spark node.
            VisitTypeAliasKeywordBase((SqlTypeAliasKeywordBase)node, ctx);
        }

        [DelegateRequest(1, 97, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTypeAliasKeyword(SparkTypeAliasKeyword node, TContext ctx)
        {
            BeforeChildrenTypeAliasKeywordBase((SqlTypeAliasKeywordBase)node, ctx);
        }

        [DelegateRequest(1, 97, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTypeAliasKeyword(SparkTypeAliasKeyword node, TContext ctx)
        {
            AfterChildrenTypeAliasKeywordBase((SqlTypeAliasKeywordBase)node, ctx);
        }

        [DelegateRequest(1, 97, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTypeAliasKeyword(SparkTypeAliasKeyword node, TContext ctx)
        {
            EnterNodeTypeAliasKeywordBase((SqlTypeAliasKeywordBase)node, ctx);
        }

        [DelegateRequest(1, 97, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTypeAliasKeyword(SparkTypeAliasKeyword node, TContext ctx)
        {
            ExitNodeTypeAliasKeywordBase((SqlTypeAliasKeywordBase)node, ctx);
        }

        /// <summary>
        /// A CREATE database/schema comment node is treated as a generic compound node in every
        /// phase.
        /// </summary>
        [DelegateRequest(1, 33, VisitorRequest.Visit)]
        protected virtual void VisitCreateDbSchemaComment(SparkCreateDbSchemaComment node, TContext ctx)
        {
            // Casting to SqlCompound binds the call to the SqlCompound overload of VisitCompound,
            // so the SQL-level compound handler runs with the same node object.
            VisitCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 33, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateDbSchemaComment(SparkCreateDbSchemaComment node, TContext ctx)
        {
            BeforeChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 33, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateDbSchemaComment(SparkCreateDbSchemaComment node, TContext ctx)
        {
            AfterChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 33, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateDbSchemaComment(SparkCreateDbSchemaComment node, TContext ctx)
        {
            EnterNodeCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 33, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateDbSchemaComment(SparkCreateDbSchemaComment node, TContext ctx)
        {
            ExitNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// The WITH database-properties node forwards to the compound handlers without a cast. The
        /// overload is chosen from the node's declared type SparkWithDatabaseProperties, and the
        /// handlers shown here cover the Visit, BeforeChildren, AfterChildren and EnterNode phases.
        /// </summary>
        [DelegateRequest(1, 34, VisitorRequest.Visit)]
        protected virtual void VisitWithDatabaseProperties(SparkWithDatabaseProperties node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 34, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithDatabaseProperties(SparkWithDatabaseProperties node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 34, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithDatabaseProperties(SparkWithDatabaseProperties node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Entering a WITH database-properties node counts as entering a compound node. Overriding
        /// EnterNodeCompound changes this step too, unless this method is overridden.
        /// </summary>
        [DelegateRequest(1, 34, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithDatabaseProperties(SparkWithDatabaseProperties node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
    }
}
