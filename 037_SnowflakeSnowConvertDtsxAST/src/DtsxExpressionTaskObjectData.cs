/*
 * Represents an expression task's object data as an immutable tree node that holds a single
 * literal, the expression text. ReadFrom builds the node from an XML element's Expression
 * attribute, and WriteTo writes it back as an ExpressionTask element carrying that attribute. The
 * node exposes its one child through the slot API. It can be copied, rebuilt through a replacer
 * context, and serialized by the nested Serializer, which writes and reads that one child. The
 * nested Builder assembles a node member by member and turns a missing expression into its own
 * missing-member exception.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Linq;
using System.ComponentModel.Composition;
using System.Xml;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Dtsx.AST {
    /// <summary>
    /// Expression is readonly, so any change means a new node made by Copy, Replace or a Builder.
    /// </summary>
    public class DtsxExpressionTaskObjectData : DtsxBaseExecutableObjectData
    {
        public readonly DtsxLiteral Expression;
        public const string NodeName = "ExpressionTaskObjectData";
        private static DtsxExpressionTaskObjectData.NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723910186814L;
        public static DtsxExpressionTaskObjectData ReadFrom(XElement element)
        {
            // The null-conditional gives null only when the attribute is absent; an attribute that
            // is present but empty passes this check and becomes an empty literal.
            var elementExpression = element.Attribute("Expression")?.Value;
            if (elementExpression == null)
            {
                throw new System.NullReferenceException("'Expression' attribute not found for ExpressionTask object data.");
            }
            
            return DtsxEmit.Instance.ExpressionTaskObjectData(
                DtsxEmit.Instance.Literal(elementExpression));
        }
        public override void WriteTo(XmlWriter writer)
        {
            // The element name written is ExpressionTask rather than NodeName, and the expression
            // goes out as the same attribute name that ReadFrom looks up.
            writer.WriteStartElement("ExpressionTask");
            writer.WriteAttributeString("Expression", this.Expression.Value.AsString());
            writer.WriteEndElement();
        }
        /// <summary>
        /// MemberValidation sits in a ternary inside the constructor initializer so the null check
        /// runs before the chained constructor; it either throws or returns true, so the expression
        /// passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal DtsxExpressionTaskObjectData(DtsxLiteral expression) : 
                this(MemberValidation(expression) ? expression : default(DtsxLiteral), 0)
        {
        }
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(DtsxLiteral expression)
        {
            // paramName stays null when the expression is present; otherwise it names the missing
            // member for the exception.
            string paramName = (expression is null)? "Expression" : null;
            if ((!(paramName is null)))
            {
                throw new ArgumentNullException(paramName, "DtsxExpressionTaskObjectData must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The int parameter exists only to tell this overload apart from the validating one; it
        /// stores the expression without any check, and the serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected DtsxExpressionTaskObjectData(DtsxLiteral expression, int __filler) : 
                base(0)
        {
            this.Expression = expression;
        }
        /// <summary>
        /// Same validation as the plain constructor, but the source location is kept and the node
        /// is marked as not being an error.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal DtsxExpressionTaskObjectData(DtsxLiteral expression, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(expression) ? expression : default(DtsxLiteral))
        {
        }
        [ExcludeFromCodeCoverage()]
        protected DtsxExpressionTaskObjectData(ref LocationInfo locationInfo, DtsxLiteral expression) : 
                base(ref locationInfo, false)
        {
            this.Expression = expression;
        }
        /// <summary>
        /// This constructor and the location-only and text-only ones below leave Expression null;
        /// NodeFactory uses the location-only form, which passes isError true, and the text form
        /// for its error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected DtsxExpressionTaskObjectData(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage()]
        protected internal DtsxExpressionTaskObjectData(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        [ExcludeFromCodeCoverage()]
        protected internal DtsxExpressionTaskObjectData(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage()]
        protected DtsxExpressionTaskObjectData(PlainAtom node) : 
                base(node)
        {
        }
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return DtsxConstants.ExpressionTaskObjectData;
            }
        }
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if ((index == 0))
            {
                return slot.Fill(this.Expression);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        [ExcludeFromCodeCoverage()]
        public static Factory<DtsxExpressionTaskObjectData, DtsxExpressionTaskObjectData.Builder> Factory
        {
            get
            {
                // The factory is created on first access and the same instance is returned
                // afterwards.
                return factory ?? (factory = new DtsxExpressionTaskObjectData.NodeFactory());
            }
        }
        [ExcludeFromCodeCoverage()]
        public DtsxExpressionTaskObjectData Copy(DtsxLiteralValue value = default(DtsxLiteralValue), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            // The child literal is itself copied, with the optional value and tracker forwarded to
            // it, and TrackCopy then records the new node against this one.
            DtsxExpressionTaskObjectData result = DtsxEmit.Instance.CreateExpressionTaskObjectData(this.Expression.Copy(value, trackerTokenSource));
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer is applied to the single child and a new node is built from the result,
            // leaving this node untouched.
            return DtsxEmit.Instance.CreateExpressionTaskObjectData(ctx.Apply(this.Expression));
        }
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<DtsxExpressionTaskObjectData, DtsxExpressionTaskObjectData.Builder>
        {
            protected override DtsxExpressionTaskObjectData CreateErrorNode(ref LocationInfo location)
            {
                return new DtsxExpressionTaskObjectData(ref location);
            }
            protected override DtsxExpressionTaskObjectData CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DtsxExpressionTaskObjectData(text);
            }
            public override DtsxExpressionTaskObjectData.Builder CreateBuilder(DtsxExpressionTaskObjectData node)
            {
                return new DtsxExpressionTaskObjectData.Builder(node);
            }
        }
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DtsxExpressionTaskObjectData>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            protected override void WriteChildren(DtsxExpressionTaskObjectData node, SerializerContext ctx)
            {
                ctx.Write(node.Expression);
            }
            /// <summary>
            /// Reads exactly one value, matching the single write in WriteChildren; the filler
            /// constructor means a null read back is not rejected here.
            /// </summary>
            protected override DtsxExpressionTaskObjectData CreateObject(SerializerContext ctx)
            {
                return new DtsxExpressionTaskObjectData(((DtsxLiteral)(ctx.Read())), 0);
            }
        }
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<DtsxExpressionTaskObjectData>
        {
            private BaseBuilder.Member<DtsxLiteral> expression;
            public Builder(DtsxExpressionTaskObjectData origin = default(DtsxExpressionTaskObjectData)) : 
                    base(origin)
            {
                // With an origin the builder starts from its expression; without one the member
                // stays unset until assigned.
                if ((!(origin is null)))
                {
                    this.expression.Value = origin.Expression;
                }
            }
            public override int TypeId
            {
                get
                {
                    return DtsxConstants.ExpressionTaskObjectData;
                }
            }
            public DtsxLiteral Expression
            {
                get
                {
                    return this.expression.Value;
                }
                set
                {
                    // Assigning null throws at once instead of surfacing later at build time.
                    this.expression.SetValue(value ?? throw new System.ArgumentNullException("value", "Expression value can't be null."), this);
                }
            }
            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : DtsxLiteral
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.expression);
            }
            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
                        where TNode : DtsxLiteral
            {
                this.expression.SetBuilder(builder, this);
            }
            public MemberProxy<DtsxLiteral> GetExpressionSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, m => ref m.expression);
            }
            /// <summary>
            /// A new node is emitted from the member value, and an ArgumentNullException from a
            /// missing expression is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override DtsxExpressionTaskObjectData BuildImpl()
            {
                try
                {
                    return DtsxEmit.Instance.ExpressionTaskObjectData(this.expression.GetValue());
                }
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
