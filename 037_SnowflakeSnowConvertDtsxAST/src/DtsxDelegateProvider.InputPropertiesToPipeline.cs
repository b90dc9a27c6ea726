using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    public abstract partial class DtsxDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {


        /// <summary>
        /// <see cref="BeforeChildrenInputProperties"/> Prototype: void BeforeChildrenInputProperties(DtsxInputProperties node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 33, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInputProperties(DtsxInputProperties node, TContext ctx)
        {
            // Each hook in this class only forwards to the matching generic Compound hook. An
            // override of the generic hook therefore applies to every package element kind below,
            // unless a kind-specific override replaces it without calling base.
            BeforeChildrenCompound(node, ctx);
        }

      
        /// <summary>
        /// <see cref="AfterChildrenInputProperties"/> Prototype: void AfterChildrenInputProperties(DtsxInputProperties node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 33, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInputProperties(DtsxInputProperties node, TContext ctx)
        {
            // This forwards after the children are processed. An override that does not call base
            // skips AfterChildrenCompound for input properties.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="EnterNodeInputProperties"/> Prototype: void EnterNodeInputProperties(DtsxInputProperties node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 33, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInputProperties(DtsxInputProperties node, TContext ctx)
        {
           // Enter and exit forwarding should stay symmetric. Overriding only one of them without
           // calling base leaves the generic hook seeing unmatched enter and exit events.
           EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="ExitNodeInputProperties"/> Prototype: void ExitNodeInputProperties(DtsxInputProperties node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 33, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInputProperties(DtsxInputProperties node, TContext ctx)
        {
           // This pairs with EnterNodeInputProperties. Keep both forwarding to the Compound hooks,
           // or override both.
           ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// <see cref="VisitInputColumns"/> Prototype: void VisitInputColumns(DtsxInputColumns node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 34, VisitorRequest.Visit)]
        protected virtual void VisitInputColumns(DtsxInputColumns node, TContext ctx)
        {
            // This forwards to the generic visit, so input column collections behave like any
            // compound node unless overridden.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="BeforeChildrenInputColumns"/> Prototype: void BeforeChildrenInputColumns(DtsxInputColumns node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 34, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInputColumns(DtsxInputColumns node, TContext ctx)
        {
            // An override that skips this call also skips BeforeChildrenCompound for input column
            // collections.
            BeforeChildrenCompound(node, ctx);
        }

      
        /// <summary>
        /// <see cref="AfterChildrenInputColumns"/> Prototype: void AfterChildrenInputColumns(DtsxInputColumns node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 34, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInputColumns(DtsxInputColumns node, TContext ctx)
        {
            // An override that skips this call also skips AfterChildrenCompound for input column
            // collections.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="EnterNodeInputColumns"/> Prototype: void EnterNodeInputColumns(DtsxInputColumns node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 34, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInputColumns(DtsxInputColumns node, TContext ctx)
        {
           // This pairs with ExitNodeInputColumns. Keep both forwarding to the Compound hooks, or
           // override both.
           EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="ExitNodeInputColumns"/> Prototype: void ExitNodeInputColumns(DtsxInputColumns node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 34, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInputColumns(DtsxInputColumns node, TContext ctx)
        {
           // This pairs with EnterNodeInputColumns.
           ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="VisitMetadataColumns"/> Prototype: void VisitMetadataColumns(DtsxMetadataColumns node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 35, VisitorRequest.Visit)]
        protected virtual void VisitMetadataColumns(DtsxMetadataColumns node, TContext ctx)
        {
            // Metadata column collections are handled as generic compound nodes unless this is
            // overridden.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="BeforeChildrenMetadataColumns"/> Prototype: void BeforeChildrenMetadataColumns(DtsxMetadataColumns node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 35, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMetadataColumns(DtsxMetadataColumns node, TContext ctx)
        {
            // An override that skips this call also skips BeforeChildrenCompound for metadata
            // columns.
            BeforeChildrenCompound(node, ctx);
        }

      
        /// <summary>
        /// <see cref="AfterChildrenMetadataColumns"/> Prototype: void AfterChildrenMetadataColumns(DtsxMetadataColumns node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 35, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMetadataColumns(DtsxMetadataColumns node, TContext ctx)
        {
            // An override that skips this call also skips AfterChildrenCompound for metadata
            // columns.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="EnterNodeMetadataColumns"/> Prototype: void EnterNodeMetadataColumns(DtsxMetadataColumns node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 35, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMetadataColumns(DtsxMetadataColumns node, TContext ctx)
        {
           // This pairs with ExitNodeMetadataColumns. Keep enter and exit forwarding symmetric.
           EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="ExitNodeMetadataColumns"/> Prototype: void ExitNodeMetadataColumns(DtsxMetadataColumns node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 35, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMetadataColumns(DtsxMetadataColumns node, TContext ctx)
        {
           // This pairs with EnterNodeMetadataColumns.
           ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="VisitInputColumn"/> Prototype: void VisitInputColumn(DtsxInputColumn node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 36, VisitorRequest.Visit)]
        protected virtual void VisitInputColumn(DtsxInputColumn node, TContext ctx)
        {
            // A single input column is visited as a generic compound node unless this is
            // overridden.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="BeforeChildrenInputColumn"/> Prototype: void BeforeChildrenInputColumn(DtsxInputColumn node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 36, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInputColumn(DtsxInputColumn node, TContext ctx)
        {
            // An override that skips this call also skips BeforeChildrenCompound for input
            // columns.
            BeforeChildrenCompound(node, ctx);
        }

      
        /// <summary>
        /// <see cref="AfterChildrenInputColumn"/> Prototype: void AfterChildrenInputColumn(DtsxInputColumn node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 36, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInputColumn(DtsxInputColumn node, TContext ctx)
        {
            // An override that skips this call also skips AfterChildrenCompound for input columns.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="EnterNodeInputColumn"/> Prototype: void EnterNodeInputColumn(DtsxInputColumn node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 36, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInputColumn(DtsxInputColumn node, TContext ctx)
        {
           // This pairs with ExitNodeInputColumn. Keep enter and exit forwarding symmetric.
           EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="ExitNodeInputColumn"/> Prototype: void ExitNodeInputColumn(DtsxInputColumn node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 36, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInputColumn(DtsxInputColumn node, TContext ctx)
        {
           // This pairs with EnterNodeInputColumn.
           ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="VisitLiteral"/> Prototype: void VisitLiteral(DtsxLiteral node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 37, VisitorRequest.Visit)]
        protected virtual void VisitLiteral(DtsxLiteral node, TContext ctx)
        {
            // Literals are visited as generic compound nodes here. Literal-specific conversion
            // belongs in an override.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="BeforeChildrenLiteral"/> Prototype: void BeforeChildrenLiteral(DtsxLiteral node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 37, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLiteral(DtsxLiteral node, TContext ctx)
        {
            // An override that skips this call also skips BeforeChildrenCompound for literals.
            BeforeChildrenCompound(node, ctx);
        }

      
        /// <summary>
        /// <see cref="AfterChildrenLiteral"/> Prototype: void AfterChildrenLiteral(DtsxLiteral node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 37, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLiteral(DtsxLiteral node, TContext ctx)
        {
            // An override that skips this call also skips AfterChildrenCompound for literals.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="EnterNodeLiteral"/> Prototype: void EnterNodeLiteral(DtsxLiteral node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 37, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLiteral(DtsxLiteral node, TContext ctx)
        {
           // This pairs with ExitNodeLiteral. Keep enter and exit forwarding symmetric.
           EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="ExitNodeLiteral"/> Prototype: void ExitNodeLiteral(DtsxLiteral node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 37, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLiteral(DtsxLiteral node, TContext ctx)
        {
           // This pairs with EnterNodeLiteral.
           ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// <see cref="VisitLoggingOptions"/> Prototype: void VisitLoggingOptions(DtsxLoggingOptions node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 38, VisitorRequest.Visit)]
        protected virtual void VisitLoggingOptions(DtsxLoggingOptions node, TContext ctx)
        {
            // Logging options are visited as generic compound nodes unless this is overridden.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="BeforeChildrenLoggingOptions"/> Prototype: void BeforeChildrenLoggingOptions(DtsxLoggingOptions node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 38, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLoggingOptions(DtsxLoggingOptions node, TContext ctx)
        {
            // An override that skips this call also skips BeforeChildrenCompound for logging
            // options.
            BeforeChildrenCompound(node, ctx);
        }

      
        /// <summary>
        /// <see cref="AfterChildrenLoggingOptions"/> Prototype: void AfterChildrenLoggingOptions(DtsxLoggingOptions node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 38, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLoggingOptions(DtsxLoggingOptions node, TContext ctx)
        {
            // An override that skips this call also skips AfterChildrenCompound for logging
            // options.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="EnterNodeLoggingOptions"/> Prototype: void EnterNodeLoggingOptions(DtsxLoggingOptions node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 38, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLoggingOptions(DtsxLoggingOptions node, TContext ctx)
        {
           // This pairs with ExitNodeLoggingOptions. Keep enter and exit forwarding symmetric.
           EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="ExitNodeLoggingOptions"/> Prototype: void ExitNodeLoggingOptions(DtsxLoggingOptions node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 38, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLoggingOptions(DtsxLoggingOptions node, TContext ctx)
        {
           // This pairs with EnterNodeLoggingOptions.
           ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="VisitLoggingOptionsProperty"/> Prototype: void VisitLoggingOptionsProperty(DtsxLoggingOptionsProperty node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 39, VisitorRequest.Visit)]
        protected virtual void VisitLoggingOptionsProperty(DtsxLoggingOptionsProperty node, TContext ctx)
        {
            // A logging options property is visited as a generic compound node unless this is
            // overridden.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="BeforeChildrenLoggingOptionsProperty"/> Prototype: void BeforeChildrenLoggingOptionsProperty(DtsxLoggingOptionsProperty node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 39, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLoggingOptionsProperty(DtsxLoggingOptionsProperty node, TContext ctx)
        {
            // An override that skips this call also skips BeforeChildrenCompound for this node
            // kind.
            BeforeChildrenCompound(node, ctx);
        }

      
        /// <summary>
        /// <see cref="AfterChildrenLoggingOptionsProperty"/> Prototype: void AfterChildrenLoggingOptionsProperty(DtsxLoggingOptionsProperty node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 39, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLoggingOptionsProperty(DtsxLoggingOptionsProperty node, TContext ctx)
        {
            // An override that skips this call also skips AfterChildrenCompound for this node
            // kind.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="EnterNodeLoggingOptionsProperty"/> Prototype: void EnterNodeLoggingOptionsProperty(DtsxLoggingOptionsProperty node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 39, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLoggingOptionsProperty(DtsxLoggingOptionsProperty node, TContext ctx)
        {
           // This pairs with ExitNodeLoggingOptionsProperty.
           EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="ExitNodeLoggingOptionsProperty"/> Prototype: void ExitNodeLoggingOptionsProperty(DtsxLoggingOptionsProperty node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 39, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLoggingOptionsProperty(DtsxLoggingOptionsProperty node, TContext ctx)
        {
           // This pairs with EnterNodeLoggingOptionsProperty.
           ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="VisitLoggingOptionsPropertyProperty"/> Prototype: void VisitLoggingOptionsPropertyProperty(DtsxLoggingOptionsPropertyProperty node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 40, VisitorRequest.Visit)]
        protected virtual void VisitLoggingOptionsPropertyProperty(DtsxLoggingOptionsPropertyProperty node, TContext ctx)
        {
            // The nested property kind also falls back to the generic compound visit.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="BeforeChildrenLoggingOptionsPropertyProperty"/> Prototype: void BeforeChildrenLoggingOptionsPropertyProperty(DtsxLoggingOptionsPropertyProperty node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 40, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLoggingOptionsPropertyProperty(DtsxLoggingOptionsPropertyProperty node, TContext ctx)
        {
            // An override that skips this call also skips BeforeChildrenCompound for nested
            // logging properties.
            BeforeChildrenCompound(node, ctx);
        }

      
        /// <summary>
        /// <see cref="AfterChildrenLoggingOptionsPropertyProperty"/> Prototype: void AfterChildrenLoggingOptionsPropertyProperty(DtsxLoggingOptionsPropertyProperty node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 40, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLoggingOptionsPropertyProperty(DtsxLoggingOptionsPropertyProperty node, TContext ctx)
        {
            // An override that skips this call also skips AfterChildrenCompound for nested logging
            // properties.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="EnterNodeLoggingOptionsPropertyProperty"/> Prototype: void EnterNodeLoggingOptionsPropertyProperty(DtsxLoggingOptionsPropertyProperty node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 40, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLoggingOptionsPropertyProperty(DtsxLoggingOptionsPropertyProperty node, TContext ctx)
        {
           // This pairs with ExitNodeLoggingOptionsPropertyProperty.
           EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="ExitNodeLoggingOptionsPropertyProperty"/> Prototype: void ExitNodeLoggingOptionsPropertyProperty(DtsxLoggingOptionsPropertyProperty node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 40, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLoggingOptionsPropertyProperty(DtsxLoggingOptionsPropertyProperty node, TContext ctx)
        {
           // This pairs with EnterNodeLoggingOptionsPropertyProperty.
           ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="VisitOutput"/> Prototype: void VisitOutput(DtsxOutput node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 41, VisitorRequest.Visit)]
        protected virtual void VisitOutput(DtsxOutput node, TContext ctx)
        {
            // Outputs are visited as generic compound nodes unless this is overridden.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="BeforeChildrenOutput"/> Prototype: void BeforeChildrenOutput(DtsxOutput node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 41, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOutput(DtsxOutput node, TContext ctx)
        {
            // An override that skips this call also skips BeforeChildrenCompound for outputs.
            BeforeChildrenCompound(node, ctx);
        }

      
        /// <summary>
        /// <see cref="AfterChildrenOutput"/> Prototype: void AfterChildrenOutput(DtsxOutput node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 41, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOutput(DtsxOutput node, TContext ctx)
        {
            // An override that skips this call also skips AfterChildrenCompound for outputs.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="EnterNodeOutput"/> Prototype: void EnterNodeOutput(DtsxOutput node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 41, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOutput(DtsxOutput node, TContext ctx)
        {
           // This pairs with ExitNodeOutput. Keep enter and exit forwarding symmetric.
           EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="ExitNodeOutput"/> Prototype: void ExitNodeOutput(DtsxOutput node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 41, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOutput(DtsxOutput node, TContext ctx)
        {
           // This pairs with EnterNodeOutput.
           ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="VisitOutputProperties"/> Prototype: void VisitOutputProperties(DtsxOutputProperties node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 42, VisitorRequest.Visit)]
        protected virtual void VisitOutputProperties(DtsxOutputProperties node, TContext ctx)
        {
            // Output properties fall back to the generic compound visit.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="BeforeChildrenOutputProperties"/> Prototype: void BeforeChildrenOutputProperties(DtsxOutputProperties node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 42, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOutputProperties(DtsxOutputProperties node, TContext ctx)
        {
            // An override that skips this call also skips BeforeChildrenCompound for output
            // properties.
            BeforeChildrenCompound(node, ctx);
        }

      
        /// <summary>
        /// <see cref="AfterChildrenOutputProperties"/> Prototype: void AfterChildrenOutputProperties(DtsxOutputProperties node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 42, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOutputProperties(DtsxOutputProperties node, TContext ctx)
        {
            // An override that skips this call also skips AfterChildrenCompound for output
            // properties.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="EnterNodeOutputProperties"/> Prototype: void EnterNodeOutputProperties(DtsxOutputProperties node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 42, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOutputProperties(DtsxOutputProperties node, TContext ctx)
        {
           // This pairs with ExitNodeOutputProperties.
           EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="ExitNodeOutputProperties"/> Prototype: void ExitNodeOutputProperties(DtsxOutputProperties node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 42, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOutputProperties(DtsxOutputProperties node, TContext ctx)
        {
           // This pairs with EnterNodeOutputProperties.
           ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// <see cref="VisitOutputColumns"/> Prototype: void VisitOutputColumns(DtsxOutputColumns node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 43, VisitorRequest.Visit)]
        protected virtual void VisitOutputColumns(DtsxOutputColumns node, TContext ctx)
        {
            // Output column collections fall back to the generic compound visit.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="BeforeChildrenOutputColumns"/> Prototype: void BeforeChildrenOutputColumns(DtsxOutputColumns node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 43, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOutputColumns(DtsxOutputColumns node, TContext ctx)
        {
            // An override that skips this call also skips BeforeChildrenCompound for output column
            // collections.
            BeforeChildrenCompound(node, ctx);
        }

      
        /// <summary>
        /// <see cref="AfterChildrenOutputColumns"/> Prototype: void AfterChildrenOutputColumns(DtsxOutputColumns node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 43, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOutputColumns(DtsxOutputColumns node, TContext ctx)
        {
            // An override that skips this call also skips AfterChildrenCompound for output column
            // collections.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="EnterNodeOutputColumns"/> Prototype: void EnterNodeOutputColumns(DtsxOutputColumns node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 43, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOutputColumns(DtsxOutputColumns node, TContext ctx)
        {
           // This pairs with ExitNodeOutputColumns.
           EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="ExitNodeOutputColumns"/> Prototype: void ExitNodeOutputColumns(DtsxOutputColumns node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 43, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOutputColumns(DtsxOutputColumns node, TContext ctx)
        {
           // This pairs with EnterNodeOutputColumns.
           ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="VisitOutputColumn"/> Prototype: void VisitOutputColumn(DtsxOutputColumn node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 44, VisitorRequest.Visit)]
        protected virtual void VisitOutputColumn(DtsxOutputColumn node, TContext ctx)
        {
            // A single output column falls back to the generic compound visit.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="BeforeChildrenOutputColumn"/> Prototype: void BeforeChildrenOutputColumn(DtsxOutputColumn node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 44, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOutputColumn(DtsxOutputColumn node, TContext ctx)
        {
            // An override that skips this call also skips BeforeChildrenCompound for output
            // columns.
            BeforeChildrenCompound(node, ctx);
        }

      
        /// <summary>
        /// <see cref="AfterChildrenOutputColumn"/> Prototype: void AfterChildrenOutputColumn(DtsxOutputColumn node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 44, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOutputColumn(DtsxOutputColumn node, TContext ctx)
        {
            // An override that skips this call also skips AfterChildrenCompound for output
            // columns.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="EnterNodeOutputColumn"/> Prototype: void EnterNodeOutputColumn(DtsxOutputColumn node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 44, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOutputColumn(DtsxOutputColumn node, TContext ctx)
        {
           // This pairs with ExitNodeOutputColumn.
           EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="ExitNodeOutputColumn"/> Prototype: void ExitNodeOutputColumn(DtsxOutputColumn node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 44, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOutputColumn(DtsxOutputColumn node, TContext ctx)
        {
           // This pairs with EnterNodeOutputColumn.
           ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="VisitOutputColumnProperties"/> Prototype: void VisitOutputColumnProperties(DtsxOutputColumnProperties node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 45, VisitorRequest.Visit)]
        protected virtual void VisitOutputColumnProperties(DtsxOutputColumnProperties node, TContext ctx)
        {
            // Output column properties fall back to the generic compound visit.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="BeforeChildrenOutputColumnProperties"/> Prototype: void BeforeChildrenOutputColumnProperties(DtsxOutputColumnProperties node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 45, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOutputColumnProperties(DtsxOutputColumnProperties node, TContext ctx)
        {
            // An override that skips this call also skips BeforeChildrenCompound for output column
            // properties.
            BeforeChildrenCompound(node, ctx);
        }

      
        /// <summary>
        /// <see cref="AfterChildrenOutputColumnProperties"/> Prototype: void AfterChildrenOutputColumnProperties(DtsxOutputColumnProperties node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 45, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOutputColumnProperties(DtsxOutputColumnProperties node, TContext ctx)
        {
            // An override that skips this call also skips AfterChildrenCompound for output column
            // properties.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="EnterNodeOutputColumnProperties"/> Prototype: void EnterNodeOutputColumnProperties(DtsxOutputColumnProperties node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 45, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOutputColumnProperties(DtsxOutputColumnProperties node, TContext ctx)
        {
           // This pairs with ExitNodeOutputColumnProperties.
           EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="ExitNodeOutputColumnProperties"/> Prototype: void ExitNodeOutputColumnProperties(DtsxOutputColumnProperties node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 45, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOutputColumnProperties(DtsxOutputColumnProperties node, TContext ctx)
        {
           // This pairs with EnterNodeOutputColumnProperties.
           ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="VisitPackageParameter"/> Prototype: void VisitPackageParameter(DtsxPackageParameter node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 46, VisitorRequest.Visit)]
        protected virtual void VisitPackageParameter(DtsxPackageParameter node, TContext ctx)
        {
            // Package parameters fall back to the generic compound visit.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="BeforeChildrenPackageParameter"/> Prototype: void BeforeChildrenPackageParameter(DtsxPackageParameter node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 46, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPackageParameter(DtsxPackageParameter node, TContext ctx)
        {
            // An override that skips this call also skips BeforeChildrenCompound for package
            // parameters.
            BeforeChildrenCompound(node, ctx);
        }

      
        /// <summary>
        /// <see cref="AfterChildrenPackageParameter"/> Prototype: void AfterChildrenPackageParameter(DtsxPackageParameter node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 46, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPackageParameter(DtsxPackageParameter node, TContext ctx)
        {
            // An override that skips this call also skips AfterChildrenCompound for package
            // parameters.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="EnterNodePackageParameter"/> Prototype: void EnterNodePackageParameter(DtsxPackageParameter node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 46, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePackageParameter(DtsxPackageParameter node, TContext ctx)
        {
           // This pairs with ExitNodePackageParameter.
           EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="ExitNodePackageParameter"/> Prototype: void ExitNodePackageParameter(DtsxPackageParameter node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 46, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePackageParameter(DtsxPackageParameter node, TContext ctx)
        {
           // This pairs with EnterNodePackageParameter.
           ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="VisitPackageParameterProperty"/> Prototype: void VisitPackageParameterProperty(DtsxPackageParameterProperty node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 47, VisitorRequest.Visit)]
        protected virtual void VisitPackageParameterProperty(DtsxPackageParameterProperty node, TContext ctx)
        {
            // Package parameter properties fall back to the generic compound visit.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="BeforeChildrenPackageParameterProperty"/> Prototype: void BeforeChildrenPackageParameterProperty(DtsxPackageParameterProperty node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 47, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPackageParameterProperty(DtsxPackageParameterProperty node, TContext ctx)
        {
            // An override that skips this call also skips BeforeChildrenCompound for parameter
            // properties.
            BeforeChildrenCompound(node, ctx);
        }

      
        /// <summary>
        /// <see cref="AfterChildrenPackageParameterProperty"/> Prototype: void AfterChildrenPackageParameterProperty(DtsxPackageParameterProperty node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 47, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPackageParameterProperty(DtsxPackageParameterProperty node, TContext ctx)
        {
            // An override that skips this call also skips AfterChildrenCompound for parameter
            // properties.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="EnterNodePackageParameterProperty"/> Prototype: void EnterNodePackageParameterProperty(DtsxPackageParameterProperty node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 47, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePackageParameterProperty(DtsxPackageParameterProperty node, TContext ctx)
        {
           // This pairs with ExitNodePackageParameterProperty.
           EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="ExitNodePackageParameterProperty"/> Prototype: void ExitNodePackageParameterProperty(DtsxPackageParameterProperty node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 47, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePackageParameterProperty(DtsxPackageParameterProperty node, TContext ctx)
        {
           // This pairs with EnterNodePackageParameterProperty.
           ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="VisitPackageParameterPropertyEncryptedValueProperty"/> Prototype: void VisitPackageParameterPropertyEncryptedValueProperty(DtsxPackageParameterPropertyEncryptedValueProperty node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 48, VisitorRequest.Visit)]
        protected virtual void VisitPackageParameterPropertyEncryptedValueProperty(DtsxPackageParameterPropertyEncryptedValueProperty node, TContext ctx)
        {
            // The encrypted-value property node gets no special handling here and forwards to the
            // generic compound visit. Any treatment of the value has to be added in an override.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="BeforeChildrenPackageParameterPropertyEncryptedValueProperty"/> Prototype: void BeforeChildrenPackageParameterPropertyEncryptedValueProperty(DtsxPackageParameterPropertyEncryptedValueProperty node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 48, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPackageParameterPropertyEncryptedValueProperty(DtsxPackageParameterPropertyEncryptedValueProperty node, TContext ctx)
        {
            // An override that skips this call also skips BeforeChildrenCompound for
            // encrypted-value properties.
            BeforeChildrenCompound(node, ctx);
        }

      
        /// <summary>
        /// <see cref="AfterChildrenPackageParameterPropertyEncryptedValueProperty"/> Prototype: void AfterChildrenPackageParameterPropertyEncryptedValueProperty(DtsxPackageParameterPropertyEncryptedValueProperty node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 48, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPackageParameterPropertyEncryptedValueProperty(DtsxPackageParameterPropertyEncryptedValueProperty node, TContext ctx)
        {
            // An override that skips this call also skips AfterChildrenCompound for
            // encrypted-value properties.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="EnterNodePackageParameterPropertyEncryptedValueProperty"/> Prototype: void EnterNodePackageParameterPropertyEncryptedValueProperty(DtsxPackageParameterPropertyEncryptedValueProperty node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 48, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePackageParameterPropertyEncryptedValueProperty(DtsxPackageParameterPropertyEncryptedValueProperty node, TContext ctx)
        {
           // This pairs with ExitNodePackageParameterPropertyEncryptedValueProperty.
           EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="ExitNodePackageParameterPropertyEncryptedValueProperty"/> Prototype: void ExitNodePackageParameterPropertyEncryptedValueProperty(DtsxPackageParameterPropertyEncryptedValueProperty node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 48, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePackageParameterPropertyEncryptedValueProperty(DtsxPackageParameterPropertyEncryptedValueProperty node, TContext ctx)
        {
           // This pairs with EnterNodePackageParameterPropertyEncryptedValueProperty.
           ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="VisitPackageVariable"/> Prototype: void VisitPackageVariable(DtsxPackageVariable node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 49, VisitorRequest.Visit)]
        protected virtual void VisitPackageVariable(DtsxPackageVariable node, TContext ctx)
        {
            // Package variables fall back to the generic compound visit.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="BeforeChildrenPackageVariable"/> Prototype: void BeforeChildrenPackageVariable(DtsxPackageVariable node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 49, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPackageVariable(DtsxPackageVariable node, TContext ctx)
        {
            // An override that skips this call also skips BeforeChildrenCompound for package
            // variables.
            BeforeChildrenCompound(node, ctx);
        }

      
        /// <summary>
        /// <see cref="AfterChildrenPackageVariable"/> Prototype: void AfterChildrenPackageVariable(DtsxPackageVariable node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 49, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPackageVariable(DtsxPackageVariable node, TContext ctx)
        {
            // An override that skips this call also skips AfterChildrenCompound for package
            // variables.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="EnterNodePackageVariable"/> Prototype: void EnterNodePackageVariable(DtsxPackageVariable node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 49, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePackageVariable(DtsxPackageVariable node, TContext ctx)
        {
           // This pairs with ExitNodePackageVariable.
           EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="ExitNodePackageVariable"/> Prototype: void ExitNodePackageVariable(DtsxPackageVariable node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 49, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePackageVariable(DtsxPackageVariable node, TContext ctx)
        {
           // This pairs with EnterNodePackageVariable.
           ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="VisitPackageVariableProperty"/> Prototype: void VisitPackageVariableProperty(DtsxPackageVariableProperty node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 50, VisitorRequest.Visit)]
        protected virtual void VisitPackageVariableProperty(DtsxPackageVariableProperty node, TContext ctx)
        {
            // Package variable properties fall back to the generic compound visit.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="BeforeChildrenPackageVariableProperty"/> Prototype: void BeforeChildrenPackageVariableProperty(DtsxPackageVariableProperty node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 50, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPackageVariableProperty(DtsxPackageVariableProperty node, TContext ctx)
        {
            // An override that skips this call also skips BeforeChildrenCompound for variable
            // properties.
            BeforeChildrenCompound(node, ctx);
        }

      
        /// <summary>
        /// <see cref="AfterChildrenPackageVariableProperty"/> Prototype: void AfterChildrenPackageVariableProperty(DtsxPackageVariableProperty node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 50, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPackageVariableProperty(DtsxPackageVariableProperty node, TContext ctx)
        {
            // An override that skips this call also skips AfterChildrenCompound for variable
            // properties.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="EnterNodePackageVariableProperty"/> Prototype: void EnterNodePackageVariableProperty(DtsxPackageVariableProperty node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 50, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePackageVariableProperty(DtsxPackageVariableProperty node, TContext ctx)
        {
           // This pairs with ExitNodePackageVariableProperty.
           EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="ExitNodePackageVariableProperty"/> Prototype: void ExitNodePackageVariableProperty(DtsxPackageVariableProperty node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 50, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePackageVariableProperty(DtsxPackageVariableProperty node, TContext ctx)
        {
           // This pairs with EnterNodePackageVariableProperty.
           ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// <see cref="VisitPipeline"/> Prototype: void VisitPipeline(DtsxPipeline node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 51, VisitorRequest.Visit)]
        protected virtual void VisitPipeline(DtsxPipeline node, TContext ctx)
        {
            // Pipeline nodes forward to the BaseExecutableObjectData hooks, not the Compound
            // hooks. Logic written for executable objects therefore also runs for pipelines, and
            // code that overrides only the Compound hooks never sees a pipeline.
            VisitBaseExecutableObjectData(node, ctx);
        }

        /// <summary>
        /// <see cref="BeforeChildrenPipeline"/> Prototype: void BeforeChildrenPipeline(DtsxPipeline node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 51, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPipeline(DtsxPipeline node, TContext ctx)
        {
            // This forwards to the executable-object level, like the other pipeline hooks. An
            // override that skips the base call also skips any
            // BeforeChildrenBaseExecutableObjectData logic for pipelines.
            BeforeChildrenBaseExecutableObjectData(node, ctx);
        }

      
        /// <summary>
        /// <see cref="AfterChildrenPipeline"/> Prototype: void AfterChildrenPipeline(DtsxPipeline node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 51, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPipeline(DtsxPipeline node, TContext ctx)
        {
            // This forwards to the executable-object level. An override should call the base
            // method, unless it is meant to suppress AfterChildrenBaseExecutableObjectData for
            // pipelines.
            AfterChildrenBaseExecutableObjectData(node, ctx);
        }

        /// <summary>
        /// <see cref="EnterNodePipeline"/> Prototype: void EnterNodePipeline(DtsxPipeline node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 51, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePipeline(DtsxPipeline node, TContext ctx)
        {
           // Pipelines enter through the executable-object hook. Keep this forwarding so that
           // executable-level bookkeeping done on entry stays paired with the exit hook.
           EnterNodeBaseExecutableObjectData(node, ctx);
        }

        /// <summary>
        /// <see cref="ExitNodePipeline"/> Prototype: void ExitNodePipeline(DtsxPipeline node, TContext ctx)
        /// </summary>
        [DelegateRequest(1, 51, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePipeline(DtsxPipeline node, TContext ctx)
        {
           // This pairs with EnterNodePipeline. If only one of the two is overridden without
           // calling base, the executable-object enter and exit hooks stop matching for pipelines.
           ExitNodeBaseExecutableObjectData(node, ctx);
        }
    }
}
