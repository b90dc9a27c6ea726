/*
 * Routes visitor callbacks for Spark-specific syntax-tree node types to per-type hook methods on
 * SparkDelegateProvider, and supplies a table that files Spark node-kind constants under category
 * names for the template reader. Each nested delegate is bound to one node class, and each of its
 * overrides calls the owner method with the same hook name and node suffix, passing the node and
 * context through unchanged. A provider subclass therefore changes how a traversal treats a node
 * type by overriding the owner's hook, not the delegate. SparkTemplateReader.Setup builds a new
 * dictionary on every call, and one constant may appear under several keys.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Hv.Sql.Ast;
namespace Miberia.Spark.Sql.Ast
{
    /// <summary>
    /// Delegates for <see cref= "SparkAst" />.
    /// </summary>
    public abstract partial class SparkDelegateProvider<TContext> : HvDelegateProvider<TContext>
    {
        /// <summary>
        /// Delegate for <see cref="SparkRefresh"/>.
        /// </summary>
        private partial class RefreshDelegate : AstDelegate<SparkRefresh, TContext>
        {
            /// <summary>
            /// Runs the owner's Refresh entry hook through the owner reference of this partial
            /// delegate; nothing is added to the node or context before the call.
            /// </summary>
            protected override void EnterNode(SparkRefresh node, TContext ctx)
            {
                owner.EnterNodeRefresh(node, ctx);
            }
            /// <summary>
            /// Matches EnterNode so that the owner's Refresh exit hook receives the same node; the
            /// delegate never calls these overrides itself, so when they run is up to the
            /// AstDelegate base.
            /// </summary>
            protected override void ExitNode(SparkRefresh node, TContext ctx)
            {
                owner.ExitNodeRefresh(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for <see cref="SparkRowFilter"/>.
        /// </summary>
        private class RowFilterDelegate : AstDelegate<SparkRowFilter, TContext>
        {
            /// <summary>
            /// Provider that receives every forwarded call; it is set once in the constructor and
            /// is readonly, so one delegate instance always reports to the same provider.
            /// </summary>
            private readonly SparkDelegateProvider<TContext> owner;
            /// <summary>
            /// Takes the provider to forward to and hands the VisitorRequest to the AstDelegate
            /// base; the delegate keeps no copy of the request and never reads it.
            /// </summary>
            public RowFilterDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwards the general visit of a SparkRowFilter to VisitRowFilter, so a provider
            /// subclass handles row filters by overriding that method. Because this class is nested
            /// in the provider, it can reach the owner's hooks whatever their access level.
            /// </summary>
            protected override void Visit(SparkRowFilter node, TContext ctx)
            {
                owner.VisitRowFilter(node, ctx);
            }
            /// <summary>
            /// The node passed here is the same SparkRowFilter instance the other hooks receive, so
            /// state the owner stores per node in ctx stays consistent across the hooks.
            /// </summary>
            protected override void BeforeChildren(SparkRowFilter node, TContext ctx)
            {
                owner.BeforeChildrenRowFilter(node, ctx);
            }
            protected override void AfterChildren(SparkRowFilter node, TContext ctx)
            {
                owner.AfterChildrenRowFilter(node, ctx);
            }
            /// <summary>
            /// Enter and exit are forwarded separately from Visit, so the owner can handle entry
            /// and exit in their own methods.
            /// </summary>
            protected override void EnterNode(SparkRowFilter node, TContext ctx)
            {
                owner.EnterNodeRowFilter(node, ctx);
            }
            protected override void ExitNode(SparkRowFilter node, TContext ctx)
            {
                owner.ExitNodeRowFilter(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for <see cref="SparkRowFilterStatement"/>.
        /// </summary>
        private class RowFilterStatementDelegate : AstDelegate<SparkRowFilterStatement, TContext>
        {
            /// <summary>
            /// Same forwarding pattern as the row-filter delegate, but for the statement-level
            /// SparkRowFilterStatement node, which has its own set of owner hooks.
            /// </summary>
            private readonly SparkDelegateProvider<TContext> owner;
            public RowFilterStatementDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Calls the statement-specific VisitRowFilterStatement, not VisitRowFilter, so the two
            /// node kinds can be handled differently by one provider.
            /// </summary>
            protected override void Visit(SparkRowFilterStatement node, TContext ctx)
            {
                owner.VisitRowFilterStatement(node, ctx);
            }
            protected override void BeforeChildren(SparkRowFilterStatement node, TContext ctx)
            {
                owner.BeforeChildrenRowFilterStatement(node, ctx);
            }
            protected override void AfterChildren(SparkRowFilterStatement node, TContext ctx)
            {
                owner.AfterChildrenRowFilterStatement(node, ctx);
            }
            /// <summary>
            /// Only the node type differs from the other delegates; an exception thrown by the
            /// owner hook is not caught here.
            /// </summary>
            protected override void EnterNode(SparkRowFilterStatement node, TContext ctx)
            {
                owner.EnterNodeRowFilterStatement(node, ctx);
            }
            protected override void ExitNode(SparkRowFilterStatement node, TContext ctx)
            {
                owner.ExitNodeRowFilterStatement(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for <see cref="SparkSetStatement"/>.
        /// </summary>
        private class SetStatementDelegate : AstDelegate<SparkSetStatement, TContext>
        {
            /// <summary>
            /// Owner for SparkSetStatement hooks; as in every delegate here, a null owner is not
            /// checked in the constructor and would only fail on the first forwarded call.
            /// </summary>
            private readonly SparkDelegateProvider<TContext> owner;
            public SetStatementDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Passes the set statement on to VisitSetStatement, leaving any reading of the node to
            /// the owner.
            /// </summary>
            protected override void Visit(SparkSetStatement node, TContext ctx)
            {
                owner.VisitSetStatement(node, ctx);
            }
            protected override void BeforeChildren(SparkSetStatement node, TContext ctx)
            {
                owner.BeforeChildrenSetStatement(node, ctx);
            }
            protected override void AfterChildren(SparkSetStatement node, TContext ctx)
            {
                owner.AfterChildrenSetStatement(node, ctx);
            }
            protected override void EnterNode(SparkSetStatement node, TContext ctx)
            {
                owner.EnterNodeSetStatement(node, ctx);
            }
            /// <summary>
            /// Closes the pair begun in EnterNode by forwarding to ExitNodeSetStatement with the
            /// same context object.
            /// </summary>
            protected override void ExitNode(SparkSetStatement node, TContext ctx)
            {
                owner.ExitNodeSetStatement(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for <see cref="SparkStat"/>.
        /// </summary>
        private class StatDelegate : AstDelegate<SparkStat, TContext>
        {
            /// <summary>
            /// Holds the provider whose Stat hooks are called for SparkStat nodes.
            /// </summary>
            private readonly SparkDelegateProvider<TContext> owner;
            public StatDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Routes the general visit of a SparkStat to VisitStat without inspecting the node.
            /// </summary>
            protected override void Visit(SparkStat node, TContext ctx)
            {
                owner.VisitStat(node, ctx);
            }
            protected override void BeforeChildren(SparkStat node, TContext ctx)
            {
                owner.BeforeChildrenStat(node, ctx);
            }
            /// <summary>
            /// Forwards the after-children notification; whether children were visited at all is
            /// decided outside this class.
            /// </summary>
            protected override void AfterChildren(SparkStat node, TContext ctx)
            {
                owner.AfterChildrenStat(node, ctx);
            }
            protected override void EnterNode(SparkStat node, TContext ctx)
            {
                owner.EnterNodeStat(node, ctx);
            }
            protected override void ExitNode(SparkStat node, TContext ctx)
            {
                owner.ExitNodeStat(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for <see cref="SparkTransformFunctionExpr"/>.
        /// </summary>
        private class TransformFunctionExprDelegate : AstDelegate<SparkTransformFunctionExpr, TContext>
        {
            /// <summary>
            /// Provider used for SparkTransformFunctionExpr, an expression-level node, even though
            /// it shares the forwarding shape of the statement delegates.
            /// </summary>
            private readonly SparkDelegateProvider<TContext> owner;
            public TransformFunctionExprDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Expression nodes reach the owner through VisitTransformFunctionExpr, so expression
            /// handling can be overridden in one place.
            /// </summary>
            protected override void Visit(SparkTransformFunctionExpr node, TContext ctx)
            {
                owner.VisitTransformFunctionExpr(node, ctx);
            }
            protected override void BeforeChildren(SparkTransformFunctionExpr node, TContext ctx)
            {
                owner.BeforeChildrenTransformFunctionExpr(node, ctx);
            }
            protected override void AfterChildren(SparkTransformFunctionExpr node, TContext ctx)
            {
                owner.AfterChildrenTransformFunctionExpr(node, ctx);
            }
            protected override void EnterNode(SparkTransformFunctionExpr node, TContext ctx)
            {
                owner.EnterNodeTransformFunctionExpr(node, ctx);
            }
            /// <summary>
            /// Pairs with the entry hook above; both hooks get the same ctx, so the owner can keep
            /// state in it between entry and exit.
            /// </summary>
            protected override void ExitNode(SparkTransformFunctionExpr node, TContext ctx)
            {
                owner.ExitNodeTransformFunctionExpr(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for <see cref="SparkUsing"/>.
        /// </summary>
        private class UsingDelegate : AstDelegate<SparkUsing, TContext>
        {
            /// <summary>
            /// Provider for SparkUsing nodes; the Using, UsingColumns and UsingCommandOrScript
            /// delegates each call their own owner hooks.
            /// </summary>
            private readonly SparkDelegateProvider<TContext> owner;
            public UsingDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwards to VisitUsing; the UsingColumns and UsingCommandOrScript node types below
            /// do not go through this method.
            /// </summary>
            protected override void Visit(SparkUsing node, TContext ctx)
            {
                owner.VisitUsing(node, ctx);
            }
            protected override void BeforeChildren(SparkUsing node, TContext ctx)
            {
                owner.BeforeChildrenUsing(node, ctx);
            }
            protected override void AfterChildren(SparkUsing node, TContext ctx)
            {
                owner.AfterChildrenUsing(node, ctx);
            }
            protected override void EnterNode(SparkUsing node, TContext ctx)
            {
                owner.EnterNodeUsing(node, ctx);
            }
            protected override void ExitNode(SparkUsing node, TContext ctx)
            {
                owner.ExitNodeUsing(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for <see cref="SparkUsingColumns"/>.
        /// </summary>
        private class UsingColumnsDelegate : AstDelegate<SparkUsingColumns, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;
            public UsingColumnsDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Column-list form of USING, forwarded to VisitUsingColumns.
            /// </summary>
            protected override void Visit(SparkUsingColumns node, TContext ctx)
            {
                owner.VisitUsingColumns(node, ctx);
            }
            protected override void BeforeChildren(SparkUsingColumns node, TContext ctx)
            {
                owner.BeforeChildrenUsingColumns(node, ctx);
            }
            protected override void AfterChildren(SparkUsingColumns node, TContext ctx)
            {
                owner.AfterChildrenUsingColumns(node, ctx);
            }
            protected override void EnterNode(SparkUsingColumns node, TContext ctx)
            {
                owner.EnterNodeUsingColumns(node, ctx);
            }
            protected override void ExitNode(SparkUsingColumns node, TContext ctx)
            {
                owner.ExitNodeUsingColumns(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for <see cref="SparkUsingCommandOrScript"/>.
        /// </summary>
        private class UsingCommandOrScriptDelegate : AstDelegate<SparkUsingCommandOrScript, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;
            public UsingCommandOrScriptDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Command-or-script form of USING, handled by its own owner hook family so it can be
            /// treated separately from the other two forms.
            /// </summary>
            protected override void Visit(SparkUsingCommandOrScript node, TContext ctx)
            {
                owner.VisitUsingCommandOrScript(node, ctx);
            }
            protected override void BeforeChildren(SparkUsingCommandOrScript node, TContext ctx)
            {
                owner.BeforeChildrenUsingCommandOrScript(node, ctx);
            }
            protected override void AfterChildren(SparkUsingCommandOrScript node, TContext ctx)
            {
                owner.AfterChildrenUsingCommandOrScript(node, ctx);
            }
            protected override void EnterNode(SparkUsingCommandOrScript node, TContext ctx)
            {
                owner.EnterNodeUsingCommandOrScript(node, ctx);
            }
            protected override void ExitNode(SparkUsingCommandOrScript node, TContext ctx)
            {
                owner.ExitNodeUsingCommandOrScript(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for <see cref="SparkZOrderClause"/>.
        /// </summary>
        private class ZOrderClauseDelegate : AstDelegate<SparkZOrderClause, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;
            public ZOrderClauseDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwards a SparkZOrderClause to VisitZOrderClause; the clause itself is not examined
            /// here.
            /// </summary>
            protected override void Visit(SparkZOrderClause node, TContext ctx)
            {
                owner.VisitZOrderClause(node, ctx);
            }
            protected override void BeforeChildren(SparkZOrderClause node, TContext ctx)
            {
                owner.BeforeChildrenZOrderClause(node, ctx);
            }
            protected override void AfterChildren(SparkZOrderClause node, TContext ctx)
            {
                owner.AfterChildrenZOrderClause(node, ctx);
            }
            /// <summary>
            /// Entry hook for the Z-order clause, passed to the owner with the same node and
            /// context the visit receives.
            /// </summary>
            protected override void EnterNode(SparkZOrderClause node, TContext ctx)
            {
                owner.EnterNodeZOrderClause(node, ctx);
            }
            protected override void ExitNode(SparkZOrderClause node, TContext ctx)
            {
                owner.ExitNodeZOrderClause(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for <see cref="SparkCreateWidget"/>.
        /// </summary>
        private class CreateWidgetDelegate : AstDelegate<SparkCreateWidget, TContext>
        {
            /// <summary>
            /// Provider that receives SparkCreateWidget callbacks.
            /// </summary>
            private readonly SparkDelegateProvider<TContext> owner;
            public CreateWidgetDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwards the widget-creation node to VisitCreateWidget.
            /// </summary>
            protected override void Visit(SparkCreateWidget node, TContext ctx)
            {
                owner.VisitCreateWidget(node, ctx);
            }
            protected override void BeforeChildren(SparkCreateWidget node, TContext ctx)
            {
                owner.BeforeChildrenCreateWidget(node, ctx);
            }
            protected override void AfterChildren(SparkCreateWidget node, TContext ctx)
            {
                owner.AfterChildrenCreateWidget(node, ctx);
            }
            protected override void EnterNode(SparkCreateWidget node, TContext ctx)
            {
                owner.EnterNodeCreateWidget(node, ctx);
            }
            protected override void ExitNode(SparkCreateWidget node, TContext ctx)
            {
                owner.ExitNodeCreateWidget(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for <see cref="SparkRemoveWidget"/>.
        /// </summary>
        private class RemoveWidgetDelegate : AstDelegate<SparkRemoveWidget, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;
            public RemoveWidgetDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwards the widget-removal node to VisitRemoveWidget; the create and remove
            /// delegates are independent and share no state.
            /// </summary>
            protected override void Visit(SparkRemoveWidget node, TContext ctx)
            {
                owner.VisitRemoveWidget(node, ctx);
            }
            protected override void BeforeChildren(SparkRemoveWidget node, TContext ctx)
            {
                owner.BeforeChildrenRemoveWidget(node, ctx);
            }
            protected override void AfterChildren(SparkRemoveWidget node, TContext ctx)
            {
                owner.AfterChildrenRemoveWidget(node, ctx);
            }
            protected override void EnterNode(SparkRemoveWidget node, TContext ctx)
            {
                owner.EnterNodeRemoveWidget(node, ctx);
            }
            /// <summary>
            /// Last hook of the last delegate; like every other hook in this file it forwards and
            /// returns nothing.
            /// </summary>
            protected override void ExitNode(SparkRemoveWidget node, TContext ctx)
            {
                owner.ExitNodeRemoveWidget(node, ctx);
            }
        }
    }
    /// <summary>
    /// Template reader for Spark.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SparkTemplateReader : HvTemplateReader
    {
        /// <summary>
        /// Overrides the HvTemplateReader setup and returns a new map from a category name to the
        /// SparkConstants values filed under it, so changes a caller makes to one result do not
        /// carry into later calls.
        /// </summary>
        protected override System.Collections.Generic.Dictionary<string, int[]> Setup()
        {
            var dic = new System.Collections.Generic.Dictionary<string, int[]>();
            // The five drop actions listed here are listed again under Compound, so each of them
            // belongs to two categories.
            dic.Add("DropAction", new[]
            {
                SparkConstants.DropConstraint, SparkConstants.DropForeignKey, SparkConstants.DropPartition,
                SparkConstants.DropPrimaryKey, SparkConstants.DropRowFilter});
            // Atom combines the general Keyword, Operator and Punctuator kinds with every
            // specialised keyword kind and BinaryOperator; for example SetDropKeyword can be found
            // under both Atom and the narrower Keyword key.
            dic.Add("Atom", new[]
            {
                SparkConstants.Keyword, SparkConstants.AlterChangeKeyword, SparkConstants.Operator,
                SparkConstants.BinaryOperator, SparkConstants.DatabaseSchemaKeyword, SparkConstants.DescOrDescribeKeyword,
                SparkConstants.FileFormatKeyword, SparkConstants.FunctionKindKeyword, SparkConstants.Punctuator,
                SparkConstants.SetDropKeyword, SparkConstants.ShallowDeepKeyword, SparkConstants.TablesViewsKeyword,
                SparkConstants.FromOrInKeyword});
            // Ident holds a single kind, DelimitedIdent.
            dic.Add("Ident", new[]
            {
                SparkConstants.DelimitedIdent
            });
            // Keyword repeats the specialised keyword kinds from Atom but leaves out
            // SparkConstants.Keyword itself; a new specialised keyword kind has to be added to
            // both arrays to appear under each key.
            dic.Add("Keyword", new[]
            {
                SparkConstants.AlterChangeKeyword,
                SparkConstants.DatabaseSchemaKeyword, SparkConstants.DescOrDescribeKeyword,
                SparkConstants.FileFormatKeyword, SparkConstants.FunctionKindKeyword, SparkConstants.SetDropKeyword,
                SparkConstants.ShallowDeepKeyword, SparkConstants.TablesViewsKeyword, SparkConstants.FromOrInKeyword});
            // Operator holds only BinaryOperator, while Atom lists both Operator and
            // BinaryOperator.
            dic.Add("Operator", new[]
            {
                SparkConstants.BinaryOperator
            });
            // The trailing comma after QueryParameter is legal in a C# array initializer and adds
            // no element, so Expr has exactly two entries.
            dic.Add("Expr", new[]
            {
                SparkConstants.BinaryExpr, SparkConstants.QueryParameter,
            });
            // SelectBodyClause holds the single SelectExceptClause kind.
            dic.Add("SelectBodyClause", new[]
            {
                SparkConstants.SelectExceptClause
            });
            // Compound is the largest group, with 32 entries, and repeats the drop actions from
            // DropAction and both local-variable set kinds from SetItem. Dictionary.Add throws
            // ArgumentException only when a key such as Compound is added twice; repeated values
            // within or across arrays are accepted.
            dic.Add("Compound", new[]
            {
                SparkConstants.NoRelyConstraint, 
                SparkConstants.DropConstraint, SparkConstants.DropForeignKey, SparkConstants.DropPartition,
                SparkConstants.DropPrimaryKey, SparkConstants.DropRowFilter, SparkConstants.WithSerdeProperties,
                SparkConstants.AlterViewOwnerTo, SparkConstants.AnalyzeTable, 
                SparkConstants.ComputeStatistics, SparkConstants.ComputeStatisticsOptions,
                SparkConstants.ForClause, SparkConstants.WithDatabaseProperties, 
                SparkConstants.TableCloneClause, SparkConstants.TableContentsSourceOption, SparkConstants.DataSourceOptions,
                SparkConstants.IntervalUnitValue,
                SparkConstants.AsColumnNameTypes, SparkConstants.ConcatStat,
                SparkConstants.DatabaseProperties, SparkConstants.LocalVariableSet,
                SparkConstants.LocalVariableSetParen, SparkConstants.MaskClause,
                SparkConstants.Options, 
                SparkConstants.PartitionLocation,
                SparkConstants.Refresh, SparkConstants.RowFilter,
                SparkConstants.RowFilterStatement, SparkConstants.Using,
                SparkConstants.UsingColumns, SparkConstants.UsingCommandOrScript,
                SparkConstants.ZOrderClause
            });
            // PositionIdentifier groups its After and First kinds.
            dic.Add("PositionIdentifier", new[]
            {
                SparkConstants.PositionIdentifierAfter, SparkConstants.PositionIdentifierFirst
            });
            // SetItem holds the two local-variable set forms, which Compound also contains.
            dic.Add("SetItem", new[]
            {
                SparkConstants.LocalVariableSet, SparkConstants.LocalVariableSetParen
            });
            // Returns the newly built dictionary; nothing here caches it, so each call to Setup
            // allocates all arrays again.
            return dic;
        }
    }
}
