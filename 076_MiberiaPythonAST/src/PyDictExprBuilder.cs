/*
 * Adds a mutable builder for the dictionary node in which only the element sequence can be edited,
 * either directly or through a nested builder. A builder created from an existing node starts with
 * that node's elements, and BuildImpl copies the origin so its braces are kept. Without an origin,
 * it asks PyEmit for a new node with the collected comments.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
namespace Miberia.Python.AST
{
    public partial class PyDictExpr
    {
        /// <summary>
        /// Builder to create instances of the <see cref="PyDictExpr"/> node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyDictExpr>
        {
            public Builder(PyDictExpr origin = null) : base(origin)
            {
                if (origin != null) {
                    // Seeds the member so the Elements getter returns the origin's value before
                    // any change.
                    elements.Value = origin.Elements;
                }
            }

            public override int TypeId
            {
                get { return PyConstants.DictExpr; }
            }

            #region Children

            private Member<PyExprSequence> elements;
            public PyExprSequence Elements
            {
                get { return elements.Value; }
                // Null is rejected here with the parameter name value, so a null can't be set
                // through this property.
                set { elements.SetValue(value ?? throw new ArgumentNullException ("value", "Elements value can't be null."), this); }
            }

            public TBuilder GetElementsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyExprSequence
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<PyExprSequence, TNode, TBuilder>(factory, ref elements);
            }

            public PyExprSequence.Builder GetElementsBuilder()
            {
                // Uses the sequence type's own Factory as the default builder factory.
                return GetElementsBuilder(PyExprSequence.Factory);
            }

            public void SetElementsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyExprSequence
            {
                elements.SetBuilder(builder, this);
            }

            public MemberProxy<PyExprSequence> GetElementsSlot()
            {
                return CreateMemberProxy<PyDictExpr.Builder, PyExprSequence>(this, x => ref x.elements);
            }

            #endregion // Children

            protected override PyDictExpr BuildImpl()
            {
                // In both branches, a nested elements builder, if one was set, takes precedence
                // over the stored value.
                if (Origin != null)
                    return Origin.Copy(
                        elements: elements.Builder?.Build() ?? elements.Value
                        , 
                        trackerTokenSource: CopyTrackerToken 
                    );
                else
                    try
                    {
                        return PyEmit.Instance.DictExpr(
                            elements: elements.Builder?.Build() ?? elements.Value
                            ,
                            comments: Comments
                        );
                    }
                    catch (ArgumentNullException e)
                    {
                        // Turns a null-argument failure from node creation into the base class's
                        // missing-member exception.
                        throw GetMissingMemberException (e);
                    }
            }
        }
    }
}
