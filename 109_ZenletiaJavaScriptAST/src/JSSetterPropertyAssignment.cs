/*
 * Models an object-literal setter such as set name(v) { ... } as a compound node with six required
 * children: the accessor keyword, property name, opening parenthesis, parameter, closing
 * parenthesis and body. The internal constructors reject null children, while error nodes hold
 * only a location or raw text. Copy and the Builder can change only the name, the parameter and
 * the body. The accessor keyword and both parentheses are never taken from the builder's own
 * state. Slot order, serializer write order and serializer read order all follow the same
 * sequence.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Zenletia.JavaScript.AST
{
    public class JSSetterPropertyAssignment : JSPropertyAssignment
    {
        /// <summary>
        /// All six are required; only the internal constructors check them for null.
        /// </summary>
        public readonly JSAccessorKind Set;
        public readonly JSPropertyName PropertyName;
        public readonly JSPunctuator Lpar;
        public readonly IJSParameter Param;
        public readonly JSPunctuator Rpar;
        public readonly JSBlock Body;

        public const string NodeName = "SetterPropertyAssignment";

        private const long uniqueKey = 635931956089790244L;

        [ExcludeFromCodeCoverage]
        internal JSSetterPropertyAssignment(
            JSAccessorKind @set,
            JSPropertyName propertyName,
            JSPunctuator lpar,
            IJSParameter param,
            JSPunctuator rpar,
            JSBlock body) :
            this(@set != null ? @set : throw new ArgumentNullException("Set", "JSSetterPropertyAssignment must not contain null members."),
                propertyName != null ? propertyName : throw new ArgumentNullException("PropertyName", "JSSetterPropertyAssignment must not contain null members."),
                lpar != null ? lpar : throw new ArgumentNullException("Lpar", "JSSetterPropertyAssignment must not contain null members."),
                param != null ? param : throw new ArgumentNullException("Param", "JSSetterPropertyAssignment must not contain null members."),
                rpar != null ? rpar : throw new ArgumentNullException("Rpar", "JSSetterPropertyAssignment must not contain null members."),
                body != null ? body : throw new ArgumentNullException("Body", "JSSetterPropertyAssignment must not contain null members."), 0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSSetterPropertyAssignment(
            JSAccessorKind @set,
            JSPropertyName propertyName,
            JSPunctuator lpar,
            IJSParameter param,
            JSPunctuator rpar,
            JSBlock body,
            int __filler) : base(0)
        {
            this.Set = @set;
            this.PropertyName = propertyName;
            this.Lpar = lpar;
            this.Param = param;
            this.Rpar = rpar;
            this.Body = body;
        }

        [ExcludeFromCodeCoverage]
        internal JSSetterPropertyAssignment(
            JSAccessorKind @set,
            JSPropertyName propertyName,
            JSPunctuator lpar,
            IJSParameter param,
            JSPunctuator rpar,
            JSBlock body,
            ref LocationInfo locationInfo)
            : this(ref locationInfo,
                @set != null ? @set : throw new ArgumentNullException("Set", "JSSetterPropertyAssignment must not contain null members."),
                propertyName != null ? propertyName : throw new ArgumentNullException("PropertyName", "JSSetterPropertyAssignment must not contain null members."),
                lpar != null ? lpar : throw new ArgumentNullException("Lpar", "JSSetterPropertyAssignment must not contain null members."),
                param != null ? param : throw new ArgumentNullException("Param", "JSSetterPropertyAssignment must not contain null members."),
                rpar != null ? rpar : throw new ArgumentNullException("Rpar", "JSSetterPropertyAssignment must not contain null members."),
                body != null ? body : throw new ArgumentNullException("Body", "JSSetterPropertyAssignment must not contain null members."))
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSSetterPropertyAssignment(
            ref LocationInfo locationInfo,
            JSAccessorKind @set,
            JSPropertyName propertyName,
            JSPunctuator lpar,
            IJSParameter param,
            JSPunctuator rpar,
            JSBlock body) : base(ref locationInfo, false)
        {
            this.Set = @set;
            this.PropertyName = propertyName;
            this.Lpar = lpar;
            this.Param = param;
            this.Rpar = rpar;
            this.Body = body;
        }

        [ExcludeFromCodeCoverage]
        protected JSSetterPropertyAssignment(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal JSSetterPropertyAssignment(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal JSSetterPropertyAssignment(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSSetterPropertyAssignment(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return JSConstants.SetterPropertyAssignment; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indices 0 to 5 follow source order and must agree with SlotCount and the serializer;
            // any other index throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Set);
                case 1:
                    return slot.Fill(this.PropertyName);
                case 2:
                    return slot.Fill(this.Lpar);
                case 3:
                    return slot.Fill(this.Param);
                case 4:
                    return slot.Fill(this.Rpar);
                case 5:
                    return slot.Fill(this.Body);
                default:
            throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get; } = 6;

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<JSSetterPropertyAssignment, Builder> Factory
        {
            // Built on first access and reused afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public JSSetterPropertyAssignment Copy(JSPropertyName propertyName = default(JSPropertyName), IJSParameter param = default(IJSParameter), JSBlock body = default(JSBlock), ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var replacement = JSEmit.Instance.CreateSetterPropertyAssignment(this.Set, propertyName is null is true ? this.PropertyName : propertyName, this.Lpar, param is null is true ? this.Param : param, this.Rpar, body is null is true ? this.Body : body);
            TrackCopy(replacement, trackerTokenSource);
            return replacement;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            JSEmit.Instance.CreateSetterPropertyAssignment(ctx.Apply(this.Set), ctx.Apply(this.PropertyName), ctx.Apply(this.Lpar), ctx.Apply(this.Param), ctx.Apply(this.Rpar), ctx.Apply(this.Body));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSSetterPropertyAssignment, Builder>
        {
            protected override JSSetterPropertyAssignment CreateErrorNode(ref LocationInfo location) => 
                new JSSetterPropertyAssignment(ref location);

            protected override JSSetterPropertyAssignment CreateErrorNode(Sequence<PlainAtom> text) => new JSSetterPropertyAssignment(text);

            public override Builder CreateBuilder(JSSetterPropertyAssignment node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JSSetterPropertyAssignment>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(JSSetterPropertyAssignment node, SerializerContext ctx)
            {
                // The write order must match the read order and casts in CreateObject.
                ctx.Write(node.Set);
                ctx.Write(node.PropertyName);
                ctx.Write(node.Lpar);
                ctx.Write(node.Param);
                ctx.Write(node.Rpar);
                ctx.Write(node.Body);
            }

            protected override JSSetterPropertyAssignment CreateObject(SerializerContext ctx)
            {
                // Each read is cast to the expected child type, so a stream entry of another type
                // throws InvalidCastException. The filler constructor skips the null checks.
                var node = new JSSetterPropertyAssignment(
            (JSAccessorKind)ctx.Read(),
            (JSPropertyName)ctx.Read(),
            (JSPunctuator)ctx.Read(),
            (IJSParameter)ctx.Read(),
            (JSPunctuator)ctx.Read(),
            (JSBlock)ctx.Read(), 0);
                return node;
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSSetterPropertyAssignment>
        {
            /// <summary>
            /// Seeds only the three editable members from origin; the builder holds no keyword or
            /// parentheses.
            /// </summary>
            public Builder(JSSetterPropertyAssignment origin = default) : base(origin)
            {
                if (origin != null)
                {
                    propertyName = origin.PropertyName;
                    param.Value = origin.Param;
                    body.Value = origin.Body;
                }
            }

            public override int TypeId { get { return JSConstants.SetterPropertyAssignment; } }

            /// <summary>
            /// Held as a plain field rather than a Member, so, unlike Param and Body, it has no
            /// child-builder support.
            /// </summary>
            private JSPropertyName propertyName;

            public JSPropertyName PropertyName
            {
                get => propertyName;
                set
                {
                    // Null is allowed only when an origin exists, and there a null name makes Copy
                    // keep the origin's name.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException("value", "PropertyName value can't be null.");
                    this.propertyName = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Holds either a parameter value or a child builder for it.
            /// </summary>
            BaseBuilder.Member<IJSParameter> param;

            public IJSParameter Param
            {
                get => param.Value;
                // Null is rejected even when an origin exists, unlike PropertyName.
                set => param.SetValue(value ?? throw new ArgumentNullException("value", "Param value can't be null."), this);
            }

            /// <summary>
            /// Obtains a child builder for the parameter through factory and keeps it in param.
            /// </summary>
            public TBuilder GetParamBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, IJSParameter
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                ((BaseBuilder.IBaseBuilder)this).GetBuilder<IJSParameter, TNode, TBuilder>(factory, ref param);

            public void SetParamBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, IJSParameter => param.SetBuilder(builder, this);

            public MemberProxy<IJSParameter> GetParamSlot() => CreateMemberProxy<Builder, IJSParameter>(this, static (Builder builder) => ref builder.param);
            BaseBuilder.Member<JSBlock> body;

            public JSBlock Body
            {
                get => body.Value;
                set => body.SetValue(value ?? throw new ArgumentNullException("value", "Body value can't be null."), this);
            }

            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : JSBlock
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                ((BaseBuilder.IBaseBuilder)this).GetBuilder<JSBlock, TNode, TBuilder>(factory, ref body);

            /// <summary>
            /// Shortcut that uses JSBlock's own factory and builder type.
            /// </summary>
            public JSBlock.Builder GetBodyBuilder() =>
                GetBodyBuilder<JSBlock, JSBlock.Builder>(JSBlock.Factory);

            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : JSBlock => body.SetBuilder(builder, this);

            /// <summary>
            /// The static accessor returns the body field by reference, so the proxy works on this
            /// builder's member directly.
            /// </summary>
            public MemberProxy<JSBlock> GetBodySlot() => CreateMemberProxy<Builder, JSBlock>(this, static (Builder builder) => ref builder.body);
            protected override JSSetterPropertyAssignment BuildImpl()
            {
                // With an origin, the body is the built child builder when one is set and
                // otherwise the stored value. Any argument that is null makes Copy keep the
                // origin's child.
                if (Origin != null)
                    return Origin.Copy(
                        propertyName, 
                        param.GetValue(), 
                        body.Builder?.Build() ?? body.Value, 
                        CopyTrackerToken);
                
                try
                {
                    // Without an origin, only the name, parameter, body and comments come from the
                    // builder. An ArgumentNullException from emitting is caught below.
                    return JSEmit.Instance.SetterPropertyAssignment(
                        this.propertyName, 
                        param.GetValue(), 
                        body.Builder?.Build() ?? body.Value, 
                        Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // Rethrown as the builder's missing-member exception.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
