/*
 * Routes visitor callbacks for a set of DB2 keyword, operator and punctuator nodes to the
 * enclosing provider. Each nested delegate handles one node type: it derives from AstDelegate for
 * that type, takes the owning provider plus a VisitorRequest that it passes to the base
 * constructor, and overrides hook methods that call the owner's matching method with the same node
 * and context. Nothing is computed here; the node and context are handed on unchanged, so all
 * behaviour, and any state carried in the context, lives in the owner's methods. The first
 * delegate forwards only its enter and exit hooks, and the last only stores its owner in a field.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.DB2.Sql.Ast;

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
[DelegateProviderRoot(1, 515)]
public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    private partial class MinValueMaxValueKeywordDelegate : AstDelegate<Db2MinValueMaxValueKeyword, TContext>
    {
        /// <summary>
        /// Receives the node already typed as Db2MinValueMaxValueKeyword, so the owner's handler
        /// needs no cast. The owner reference is not a constructor parameter of this declaration,
        /// unlike the delegates below, but it is used the same way.
        /// </summary>
        protected override void EnterNode(Db2MinValueMaxValueKeyword node, TContext ctx)
        {
            // The node and context are passed through unchanged; the owner decides everything
            // about how this node is treated on entry.
            owner.EnterNodeMinValueMaxValueKeyword(node, ctx);
        }

        /// <summary>
        /// Only EnterNode and ExitNode are overridden for this node type, so Visit, BeforeChildren
        /// and AfterChildren are not forwarded to the owner from this declaration.
        /// </summary>
        protected override void ExitNode(Db2MinValueMaxValueKeyword node, TContext ctx)
        {
            owner.ExitNodeMinValueMaxValueKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Binds Db2NoneChangesKeyword nodes to the provider. The request goes to the AstDelegate base,
    /// and owner is a primary-constructor parameter captured by the overrides, so the provider
    /// stays reachable for as long as the delegate exists.
    /// </summary>
    private class NoneChangesKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<Db2NoneChangesKeyword, TContext>(request)
    {
        /// <summary>
        /// ctx is passed as its type allows: if TContext is a reference type, the owner works on
        /// the caller's context object; if it is a struct, the owner gets a copy and its changes do
        /// not reach the caller.
        /// </summary>
        protected override void Visit(Db2NoneChangesKeyword node, TContext ctx)
        {
            owner.VisitNoneChangesKeyword(node, ctx);
        }

        /// <summary>
        /// BeforeChildren and AfterChildren map to two distinct owner methods, so code placed in
        /// one of them does not run for the other hook.
        /// </summary>
        protected override void BeforeChildren(Db2NoneChangesKeyword node, TContext ctx)
        {
            owner.BeforeChildrenNoneChangesKeyword(node, ctx);
        }

        protected override void AfterChildren(Db2NoneChangesKeyword node, TContext ctx)
        {
            owner.AfterChildrenNoneChangesKeyword(node, ctx);
        }

        /// <summary>
        /// EnterNode and ExitNode are forwarded separately from Visit and the children hooks, and
        /// each call reaches its own owner method with the same node.
        /// </summary>
        protected override void EnterNode(Db2NoneChangesKeyword node, TContext ctx)
        {
            owner.EnterNodeNoneChangesKeyword(node, ctx);
        }

        protected override void ExitNode(Db2NoneChangesKeyword node, TContext ctx)
        {
            owner.ExitNodeNoneChangesKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Same five-hook forwarding for Db2NonePlusBlankKeyword. Each call names the owner method with
    /// this node type's suffix, so a rename on either side is caught when the code is compiled, not
    /// while a tree is walked.
    /// </summary>
    private class NonePlusBlankKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<Db2NonePlusBlankKeyword, TContext>(request)
    {
        /// <summary>
        /// The owner's Visit handler for this node gets the strongly typed node, which lets it read
        /// members specific to Db2NonePlusBlankKeyword directly.
        /// </summary>
        protected override void Visit(Db2NonePlusBlankKeyword node, TContext ctx)
        {
            owner.VisitNonePlusBlankKeyword(node, ctx);
        }

        protected override void BeforeChildren(Db2NonePlusBlankKeyword node, TContext ctx)
        {
            owner.BeforeChildrenNonePlusBlankKeyword(node, ctx);
        }

        protected override void AfterChildren(Db2NonePlusBlankKeyword node, TContext ctx)
        {
            owner.AfterChildrenNonePlusBlankKeyword(node, ctx);
        }

        protected override void EnterNode(Db2NonePlusBlankKeyword node, TContext ctx)
        {
            owner.EnterNodeNonePlusBlankKeyword(node, ctx);
        }

        protected override void ExitNode(Db2NonePlusBlankKeyword node, TContext ctx)
        {
            owner.ExitNodeNonePlusBlankKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for Db2NullValueKeyword nodes. The delegate keeps no state apart
    /// from the captured owner and whatever the base keeps from the request.
    /// </summary>
    private class NullValueKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<Db2NullValueKeyword, TContext>(request)
    {
        protected override void Visit(Db2NullValueKeyword node, TContext ctx)
        {
            owner.VisitNullValueKeyword(node, ctx);
        }

        protected override void BeforeChildren(Db2NullValueKeyword node, TContext ctx)
        {
            owner.BeforeChildrenNullValueKeyword(node, ctx);
        }

        protected override void AfterChildren(Db2NullValueKeyword node, TContext ctx)
        {
            owner.AfterChildrenNullValueKeyword(node, ctx);
        }

        /// <summary>
        /// Entry and exit for this node go to separate owner methods, so work begun in
        /// EnterNodeNullValueKeyword has to be finished by ExitNodeNullValueKeyword, since the
        /// delegate does not pair them.
        /// </summary>
        protected override void EnterNode(Db2NullValueKeyword node, TContext ctx)
        {
            owner.EnterNodeNullValueKeyword(node, ctx);
        }

        protected override void ExitNode(Db2NullValueKeyword node, TContext ctx)
        {
            owner.ExitNodeNullValueKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for Db2OnOffModeKeyword nodes to the provider, with the node and
    /// context unchanged.
    /// </summary>
    private class OnOffModeKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<Db2OnOffModeKeyword, TContext>(request)
    {
        protected override void Visit(Db2OnOffModeKeyword node, TContext ctx)
        {
            owner.VisitOnOffModeKeyword(node, ctx);
        }

        protected override void BeforeChildren(Db2OnOffModeKeyword node, TContext ctx)
        {
            owner.BeforeChildrenOnOffModeKeyword(node, ctx);
        }

        /// <summary>
        /// AfterChildren has its own owner method here as well, so code that must run once the
        /// children are handled belongs in AfterChildrenOnOffModeKeyword.
        /// </summary>
        protected override void AfterChildren(Db2OnOffModeKeyword node, TContext ctx)
        {
            owner.AfterChildrenOnOffModeKeyword(node, ctx);
        }

        protected override void EnterNode(Db2OnOffModeKeyword node, TContext ctx)
        {
            owner.EnterNodeOnOffModeKeyword(node, ctx);
        }

        protected override void ExitNode(Db2OnOffModeKeyword node, TContext ctx)
        {
            owner.ExitNodeOnOffModeKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for Db2OnOffTrueFalseKeepKeyword nodes. Like the other delegates, it
    /// adds no checks, so a null node or context reaches the owner as is.
    /// </summary>
    private class OnOffTrueFalseKeepKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<Db2OnOffTrueFalseKeepKeyword, TContext>(request)
    {
        protected override void Visit(Db2OnOffTrueFalseKeepKeyword node, TContext ctx)
        {
            owner.VisitOnOffTrueFalseKeepKeyword(node, ctx);
        }

        protected override void BeforeChildren(Db2OnOffTrueFalseKeepKeyword node, TContext ctx)
        {
            owner.BeforeChildrenOnOffTrueFalseKeepKeyword(node, ctx);
        }

        protected override void AfterChildren(Db2OnOffTrueFalseKeepKeyword node, TContext ctx)
        {
            owner.AfterChildrenOnOffTrueFalseKeepKeyword(node, ctx);
        }

        protected override void EnterNode(Db2OnOffTrueFalseKeepKeyword node, TContext ctx)
        {
            owner.EnterNodeOnOffTrueFalseKeepKeyword(node, ctx);
        }

        protected override void ExitNode(Db2OnOffTrueFalseKeepKeyword node, TContext ctx)
        {
            owner.ExitNodeOnOffTrueFalseKeepKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Follows the keyword delegates' shape even though Db2Operator is not a keyword node: the same
    /// five hooks are each forwarded to an owner method with the Operator suffix.
    /// </summary>
    private class OperatorDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<Db2Operator, TContext>(request)
    {
        /// <summary>
        /// The owner receives the node typed as Db2Operator, not as a general node, so operator
        /// handling stays in the provider's VisitOperator.
        /// </summary>
        protected override void Visit(Db2Operator node, TContext ctx)
        {
            owner.VisitOperator(node, ctx);
        }

        protected override void BeforeChildren(Db2Operator node, TContext ctx)
        {
            owner.BeforeChildrenOperator(node, ctx);
        }

        protected override void AfterChildren(Db2Operator node, TContext ctx)
        {
            owner.AfterChildrenOperator(node, ctx);
        }

        protected override void EnterNode(Db2Operator node, TContext ctx)
        {
            owner.EnterNodeOperator(node, ctx);
        }

        protected override void ExitNode(Db2Operator node, TContext ctx)
        {
            owner.ExitNodeOperator(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for Db2PartitionKeyword nodes. It is a separate delegate from the
    /// one for Db2PartitionNumKeyword, so the two node types reach different owner methods.
    /// </summary>
    private class PartitionKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<Db2PartitionKeyword, TContext>(request)
    {
        protected override void Visit(Db2PartitionKeyword node, TContext ctx)
        {
            owner.VisitPartitionKeyword(node, ctx);
        }

        protected override void BeforeChildren(Db2PartitionKeyword node, TContext ctx)
        {
            owner.BeforeChildrenPartitionKeyword(node, ctx);
        }

        protected override void AfterChildren(Db2PartitionKeyword node, TContext ctx)
        {
            owner.AfterChildrenPartitionKeyword(node, ctx);
        }

        protected override void EnterNode(Db2PartitionKeyword node, TContext ctx)
        {
            owner.EnterNodePartitionKeyword(node, ctx);
        }

        protected override void ExitNode(Db2PartitionKeyword node, TContext ctx)
        {
            owner.ExitNodePartitionKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for Db2PartitionNumKeyword nodes to owner methods with the
    /// PartitionNumKeyword suffix.
    /// </summary>
    private class PartitionNumKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<Db2PartitionNumKeyword, TContext>(request)
    {
        protected override void Visit(Db2PartitionNumKeyword node, TContext ctx)
        {
            owner.VisitPartitionNumKeyword(node, ctx);
        }

        protected override void BeforeChildren(Db2PartitionNumKeyword node, TContext ctx)
        {
            owner.BeforeChildrenPartitionNumKeyword(node, ctx);
        }

        protected override void AfterChildren(Db2PartitionNumKeyword node, TContext ctx)
        {
            owner.AfterChildrenPartitionNumKeyword(node, ctx);
        }

        protected override void EnterNode(Db2PartitionNumKeyword node, TContext ctx)
        {
            owner.EnterNodePartitionNumKeyword(node, ctx);
        }

        protected override void ExitNode(Db2PartitionNumKeyword node, TContext ctx)
        {
            owner.ExitNodePartitionNumKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Handles Db2Punctuator nodes with the same five forwarding hooks. Like the operator delegate,
    /// it is not tied to a keyword node, yet it uses the same owner-method naming.
    /// </summary>
    private class PunctuatorDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<Db2Punctuator, TContext>(request)
    {
        /// <summary>
        /// The punctuator node is passed to the owner unchanged; this delegate neither reads nor
        /// alters it.
        /// </summary>
        protected override void Visit(Db2Punctuator node, TContext ctx)
        {
            owner.VisitPunctuator(node, ctx);
        }

        protected override void BeforeChildren(Db2Punctuator node, TContext ctx)
        {
            owner.BeforeChildrenPunctuator(node, ctx);
        }

        protected override void AfterChildren(Db2Punctuator node, TContext ctx)
        {
            owner.AfterChildrenPunctuator(node, ctx);
        }

        protected override void EnterNode(Db2Punctuator node, TContext ctx)
        {
            owner.EnterNodePunctuator(node, ctx);
        }

        protected override void ExitNode(Db2Punctuator node, TContext ctx)
        {
            owner.ExitNodePunctuator(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for Db2QuotedValueStringDelimiterKeyword nodes to the provider's
    /// methods with the same suffix.
    /// </summary>
    private class QuotedValueStringDelimiterKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<Db2QuotedValueStringDelimiterKeyword, TContext>(request)
    {
        protected override void Visit(Db2QuotedValueStringDelimiterKeyword node, TContext ctx)
        {
            owner.VisitQuotedValueStringDelimiterKeyword(node, ctx);
        }

        protected override void BeforeChildren(Db2QuotedValueStringDelimiterKeyword node, TContext ctx)
        {
            owner.BeforeChildrenQuotedValueStringDelimiterKeyword(node, ctx);
        }

        protected override void AfterChildren(Db2QuotedValueStringDelimiterKeyword node, TContext ctx)
        {
            owner.AfterChildrenQuotedValueStringDelimiterKeyword(node, ctx);
        }

        protected override void EnterNode(Db2QuotedValueStringDelimiterKeyword node, TContext ctx)
        {
            owner.EnterNodeQuotedValueStringDelimiterKeyword(node, ctx);
        }

        protected override void ExitNode(Db2QuotedValueStringDelimiterKeyword node, TContext ctx)
        {
            owner.ExitNodeQuotedValueStringDelimiterKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for Db2ReadFetchKeyword nodes, passing the node and context through
    /// unchanged.
    /// </summary>
    private class ReadFetchKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<Db2ReadFetchKeyword, TContext>(request)
    {
        protected override void Visit(Db2ReadFetchKeyword node, TContext ctx)
        {
            owner.VisitReadFetchKeyword(node, ctx);
        }

        protected override void BeforeChildren(Db2ReadFetchKeyword node, TContext ctx)
        {
            owner.BeforeChildrenReadFetchKeyword(node, ctx);
        }

        protected override void AfterChildren(Db2ReadFetchKeyword node, TContext ctx)
        {
            owner.AfterChildrenReadFetchKeyword(node, ctx);
        }

        protected override void EnterNode(Db2ReadFetchKeyword node, TContext ctx)
        {
            owner.EnterNodeReadFetchKeyword(node, ctx);
        }

        protected override void ExitNode(Db2ReadFetchKeyword node, TContext ctx)
        {
            owner.ExitNodeReadFetchKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for Db2RecordDelimKeyword nodes. The owner is fixed when the
    /// delegate is built, so every hook on this instance reaches the same provider.
    /// </summary>
    private class RecordDelimKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<Db2RecordDelimKeyword, TContext>(request)
    {
        protected override void Visit(Db2RecordDelimKeyword node, TContext ctx)
        {
            owner.VisitRecordDelimKeyword(node, ctx);
        }

        protected override void BeforeChildren(Db2RecordDelimKeyword node, TContext ctx)
        {
            owner.BeforeChildrenRecordDelimKeyword(node, ctx);
        }

        /// <summary>
        /// AfterChildrenRecordDelimKeyword gets the same node object as
        /// BeforeChildrenRecordDelimKeyword did, so the owner can compare the node before and after
        /// its children are handled.
        /// </summary>
        protected override void AfterChildren(Db2RecordDelimKeyword node, TContext ctx)
        {
            owner.AfterChildrenRecordDelimKeyword(node, ctx);
        }

        protected override void EnterNode(Db2RecordDelimKeyword node, TContext ctx)
        {
            owner.EnterNodeRecordDelimKeyword(node, ctx);
        }

        protected override void ExitNode(Db2RecordDelimKeyword node, TContext ctx)
        {
            owner.ExitNodeRecordDelimKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for Db2ReplicationRandomKeyword nodes to owner methods with the
    /// ReplicationRandomKeyword suffix.
    /// </summary>
    private class ReplicationRandomKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<Db2ReplicationRandomKeyword, TContext>(request)
    {
        protected override void Visit(Db2ReplicationRandomKeyword node, TContext ctx)
        {
            owner.VisitReplicationRandomKeyword(node, ctx);
        }

        protected override void BeforeChildren(Db2ReplicationRandomKeyword node, TContext ctx)
        {
            owner.BeforeChildrenReplicationRandomKeyword(node, ctx);
        }

        protected override void AfterChildren(Db2ReplicationRandomKeyword node, TContext ctx)
        {
            owner.AfterChildrenReplicationRandomKeyword(node, ctx);
        }

        protected override void EnterNode(Db2ReplicationRandomKeyword node, TContext ctx)
        {
            owner.EnterNodeReplicationRandomKeyword(node, ctx);
        }

        protected override void ExitNode(Db2ReplicationRandomKeyword node, TContext ctx)
        {
            owner.ExitNodeReplicationRandomKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for Db2RowColumnKeyword nodes, one owner method per hook.
    /// </summary>
    private class RowColumnKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<Db2RowColumnKeyword, TContext>(request)
    {
        protected override void Visit(Db2RowColumnKeyword node, TContext ctx)
        {
            owner.VisitRowColumnKeyword(node, ctx);
        }

        protected override void BeforeChildren(Db2RowColumnKeyword node, TContext ctx)
        {
            owner.BeforeChildrenRowColumnKeyword(node, ctx);
        }

        protected override void AfterChildren(Db2RowColumnKeyword node, TContext ctx)
        {
            owner.AfterChildrenRowColumnKeyword(node, ctx);
        }

        protected override void EnterNode(Db2RowColumnKeyword node, TContext ctx)
        {
            owner.EnterNodeRowColumnKeyword(node, ctx);
        }

        protected override void ExitNode(Db2RowColumnKeyword node, TContext ctx)
        {
            owner.ExitNodeRowColumnKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for Db2RowTableBlockinsertKeyword nodes. The lower-case i in
    /// Blockinsert is part of both the node type name and the owner method names, and they must
    /// match exactly.
    /// </summary>
    private class RowTableBlockinsertKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<Db2RowTableBlockinsertKeyword, TContext>(request)
    {
        protected override void Visit(Db2RowTableBlockinsertKeyword node, TContext ctx)
        {
            owner.VisitRowTableBlockinsertKeyword(node, ctx);
        }

        protected override void BeforeChildren(Db2RowTableBlockinsertKeyword node, TContext ctx)
        {
            owner.BeforeChildrenRowTableBlockinsertKeyword(node, ctx);
        }

        protected override void AfterChildren(Db2RowTableBlockinsertKeyword node, TContext ctx)
        {
            owner.AfterChildrenRowTableBlockinsertKeyword(node, ctx);
        }

        protected override void EnterNode(Db2RowTableBlockinsertKeyword node, TContext ctx)
        {
            owner.EnterNodeRowTableBlockinsertKeyword(node, ctx);
        }

        protected override void ExitNode(Db2RowTableBlockinsertKeyword node, TContext ctx)
        {
            owner.ExitNodeRowTableBlockinsertKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for Db2SampledUnsampledKeyword nodes to the provider with the node
    /// and context unchanged.
    /// </summary>
    private class SampledUnsampledKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<Db2SampledUnsampledKeyword, TContext>(request)
    {
        protected override void Visit(Db2SampledUnsampledKeyword node, TContext ctx)
        {
            owner.VisitSampledUnsampledKeyword(node, ctx);
        }

        protected override void BeforeChildren(Db2SampledUnsampledKeyword node, TContext ctx)
        {
            owner.BeforeChildrenSampledUnsampledKeyword(node, ctx);
        }

        protected override void AfterChildren(Db2SampledUnsampledKeyword node, TContext ctx)
        {
            owner.AfterChildrenSampledUnsampledKeyword(node, ctx);
        }

        protected override void EnterNode(Db2SampledUnsampledKeyword node, TContext ctx)
        {
            owner.EnterNodeSampledUnsampledKeyword(node, ctx);
        }

        protected override void ExitNode(Db2SampledUnsampledKeyword node, TContext ctx)
        {
            owner.ExitNodeSampledUnsampledKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for Db2SingleYesDoubleNoKeyword nodes to owner methods with the
    /// SingleYesDoubleNoKeyword suffix.
    /// </summary>
    private class SingleYesDoubleNoKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<Db2SingleYesDoubleNoKeyword, TContext>(request)
    {
        protected override void Visit(Db2SingleYesDoubleNoKeyword node, TContext ctx)
        {
            owner.VisitSingleYesDoubleNoKeyword(node, ctx);
        }

        protected override void BeforeChildren(Db2SingleYesDoubleNoKeyword node, TContext ctx)
        {
            owner.BeforeChildrenSingleYesDoubleNoKeyword(node, ctx);
        }

        protected override void AfterChildren(Db2SingleYesDoubleNoKeyword node, TContext ctx)
        {
            owner.AfterChildrenSingleYesDoubleNoKeyword(node, ctx);
        }

        protected override void EnterNode(Db2SingleYesDoubleNoKeyword node, TContext ctx)
        {
            owner.EnterNodeSingleYesDoubleNoKeyword(node, ctx);
        }

        protected override void ExitNode(Db2SingleYesDoubleNoKeyword node, TContext ctx)
        {
            owner.ExitNodeSingleYesDoubleNoKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for Db2SizeKindKeyword nodes. The request given at construction goes
    /// only to the base class; the overrides here use only the owner.
    /// </summary>
    private class SizeKindKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<Db2SizeKindKeyword, TContext>(request)
    {
        /// <summary>
        /// Visit forwards the node as is, so the owner's VisitSizeKindKeyword sees the same
        /// instance the traversal holds.
        /// </summary>
        protected override void Visit(Db2SizeKindKeyword node, TContext ctx)
        {
            owner.VisitSizeKindKeyword(node, ctx);
        }

        protected override void BeforeChildren(Db2SizeKindKeyword node, TContext ctx)
        {
            owner.BeforeChildrenSizeKindKeyword(node, ctx);
        }

        protected override void AfterChildren(Db2SizeKindKeyword node, TContext ctx)
        {
            owner.AfterChildrenSizeKindKeyword(node, ctx);
        }

        protected override void EnterNode(Db2SizeKindKeyword node, TContext ctx)
        {
            owner.EnterNodeSizeKindKeyword(node, ctx);
        }

        protected override void ExitNode(Db2SizeKindKeyword node, TContext ctx)
        {
            owner.ExitNodeSizeKindKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for Db2SkipRowsKeyword nodes to the provider's matching methods.
    /// </summary>
    private class SkipRowsKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<Db2SkipRowsKeyword, TContext>(request)
    {
        protected override void Visit(Db2SkipRowsKeyword node, TContext ctx)
        {
            owner.VisitSkipRowsKeyword(node, ctx);
        }

        protected override void BeforeChildren(Db2SkipRowsKeyword node, TContext ctx)
        {
            owner.BeforeChildrenSkipRowsKeyword(node, ctx);
        }

        protected override void AfterChildren(Db2SkipRowsKeyword node, TContext ctx)
        {
            owner.AfterChildrenSkipRowsKeyword(node, ctx);
        }

        protected override void EnterNode(Db2SkipRowsKeyword node, TContext ctx)
        {
            owner.EnterNodeSkipRowsKeyword(node, ctx);
        }

        protected override void ExitNode(Db2SkipRowsKeyword node, TContext ctx)
        {
            owner.ExitNodeSkipRowsKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for Db2SqlstateSqlcodeKeyword nodes, with no branching on the node's
    /// content, so one owner method per hook handles every node of this type.
    /// </summary>
    private class SqlstateSqlcodeKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<Db2SqlstateSqlcodeKeyword, TContext>(request)
    {
        protected override void Visit(Db2SqlstateSqlcodeKeyword node, TContext ctx)
        {
            owner.VisitSqlstateSqlcodeKeyword(node, ctx);
        }

        protected override void BeforeChildren(Db2SqlstateSqlcodeKeyword node, TContext ctx)
        {
            owner.BeforeChildrenSqlstateSqlcodeKeyword(node, ctx);
        }

        protected override void AfterChildren(Db2SqlstateSqlcodeKeyword node, TContext ctx)
        {
            owner.AfterChildrenSqlstateSqlcodeKeyword(node, ctx);
        }

        protected override void EnterNode(Db2SqlstateSqlcodeKeyword node, TContext ctx)
        {
            owner.EnterNodeSqlstateSqlcodeKeyword(node, ctx);
        }

        protected override void ExitNode(Db2SqlstateSqlcodeKeyword node, TContext ctx)
        {
            owner.ExitNodeSqlstateSqlcodeKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for Db2StatementInformationKeyword nodes to owner methods with the
    /// StatementInformationKeyword suffix.
    /// </summary>
    private class StatementInformationKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<Db2StatementInformationKeyword, TContext>(request)
    {
        protected override void Visit(Db2StatementInformationKeyword node, TContext ctx)
        {
            owner.VisitStatementInformationKeyword(node, ctx);
        }

        protected override void BeforeChildren(Db2StatementInformationKeyword node, TContext ctx)
        {
            owner.BeforeChildrenStatementInformationKeyword(node, ctx);
        }

        protected override void AfterChildren(Db2StatementInformationKeyword node, TContext ctx)
        {
            owner.AfterChildrenStatementInformationKeyword(node, ctx);
        }

        protected override void EnterNode(Db2StatementInformationKeyword node, TContext ctx)
        {
            owner.EnterNodeStatementInformationKeyword(node, ctx);
        }

        protected override void ExitNode(Db2StatementInformationKeyword node, TContext ctx)
        {
            owner.ExitNodeStatementInformationKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for Db2StaticAdaptiveKeyword nodes, passing the node and context
    /// through unchanged.
    /// </summary>
    private class StaticAdaptiveKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<Db2StaticAdaptiveKeyword, TContext>(request)
    {
        protected override void Visit(Db2StaticAdaptiveKeyword node, TContext ctx)
        {
            owner.VisitStaticAdaptiveKeyword(node, ctx);
        }

        protected override void BeforeChildren(Db2StaticAdaptiveKeyword node, TContext ctx)
        {
            owner.BeforeChildrenStaticAdaptiveKeyword(node, ctx);
        }

        protected override void AfterChildren(Db2StaticAdaptiveKeyword node, TContext ctx)
        {
            owner.AfterChildrenStaticAdaptiveKeyword(node, ctx);
        }

        protected override void EnterNode(Db2StaticAdaptiveKeyword node, TContext ctx)
        {
            owner.EnterNodeStaticAdaptiveKeyword(node, ctx);
        }

        protected override void ExitNode(Db2StaticAdaptiveKeyword node, TContext ctx)
        {
            owner.ExitNodeStaticAdaptiveKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for Db2StringSubtypeKeyword nodes. If an owner method throws, the
    /// exception goes straight to the caller, since this delegate catches nothing.
    /// </summary>
    private class StringSubtypeKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<Db2StringSubtypeKeyword, TContext>(request)
    {
        protected override void Visit(Db2StringSubtypeKeyword node, TContext ctx)
        {
            owner.VisitStringSubtypeKeyword(node, ctx);
        }

        protected override void BeforeChildren(Db2StringSubtypeKeyword node, TContext ctx)
        {
            owner.BeforeChildrenStringSubtypeKeyword(node, ctx);
        }

        protected override void AfterChildren(Db2StringSubtypeKeyword node, TContext ctx)
        {
            owner.AfterChildrenStringSubtypeKeyword(node, ctx);
        }

        protected override void EnterNode(Db2StringSubtypeKeyword node, TContext ctx)
        {
            owner.EnterNodeStringSubtypeKeyword(node, ctx);
        }

        protected override void ExitNode(Db2StringSubtypeKeyword node, TContext ctx)
        {
            owner.ExitNodeStringSubtypeKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for Db2SymmetricHighLowKeyword nodes to the provider's methods with
    /// the same suffix.
    /// </summary>
    private class SymmetricHighLowKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<Db2SymmetricHighLowKeyword, TContext>(request)
    {
        protected override void Visit(Db2SymmetricHighLowKeyword node, TContext ctx)
        {
            owner.VisitSymmetricHighLowKeyword(node, ctx);
        }

        protected override void BeforeChildren(Db2SymmetricHighLowKeyword node, TContext ctx)
        {
            owner.BeforeChildrenSymmetricHighLowKeyword(node, ctx);
        }

        protected override void AfterChildren(Db2SymmetricHighLowKeyword node, TContext ctx)
        {
            owner.AfterChildrenSymmetricHighLowKeyword(node, ctx);
        }

        protected override void EnterNode(Db2SymmetricHighLowKeyword node, TContext ctx)
        {
            owner.EnterNodeSymmetricHighLowKeyword(node, ctx);
        }

        protected override void ExitNode(Db2SymmetricHighLowKeyword node, TContext ctx)
        {
            owner.ExitNodeSymmetricHighLowKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for Db2SystemUserKeyword nodes, the last delegate here that
    /// overrides all five hooks.
    /// </summary>
    private class SystemUserKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<Db2SystemUserKeyword, TContext>(request)
    {
        protected override void Visit(Db2SystemUserKeyword node, TContext ctx)
        {
            owner.VisitSystemUserKeyword(node, ctx);
        }

        protected override void BeforeChildren(Db2SystemUserKeyword node, TContext ctx)
        {
            owner.BeforeChildrenSystemUserKeyword(node, ctx);
        }

        protected override void AfterChildren(Db2SystemUserKeyword node, TContext ctx)
        {
            owner.AfterChildrenSystemUserKeyword(node, ctx);
        }

        protected override void EnterNode(Db2SystemUserKeyword node, TContext ctx)
        {
            owner.EnterNodeSystemUserKeyword(node, ctx);
        }

        protected override void ExitNode(Db2SystemUserKeyword node, TContext ctx)
        {
            owner.ExitNodeSystemUserKeyword(node, ctx);
        }
    }

    private partial class TextInternalBinaryFixedKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<Db2TextInternalBinaryFixedKeyword, TContext>(request)
    {
        /// <summary>
        /// The primary-constructor parameter is copied into a readonly field of the same name.
        /// Because it is used only in this initializer, the parameter is not captured separately,
        /// and a reference to owner inside a method of this class resolves to this field, which
        /// cannot be reassigned after construction.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner = owner;
    }
}
