using System;
using System.Linq;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;using System.Text.RegularExpressions;

namespace Miberia.Ora.Script.Ast
{
    /// <summary>
    /// Represents the <see cref="NodeName"/>.
    /// </summary>
    public class OrasColumnOnOffOption : OrasColumnOption
    {
        /// <summary>
        /// The <c>OnOff</c> child node.
        /// </summary>
        public readonly OrasOnOffClause OnOff;

        /// <summary>
        /// Name used by the summary cref of this class; it is independent of the type id and
        /// serializer key.
        /// </summary>
        public const string NodeName = "ColumnOnOffOption";

        /// <summary>
        /// Created lazily by Factory; racing first calls may each create one, and the last
        /// assignment wins.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Initializes a new instance of the <see cref="OrasColumnOnOffOption" /> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasColumnOnOffOption(OrasOnOffClause onOff) : this(MemberValidation(onOff) ? onOff : default(OrasOnOffClause), 0)
        {
        }

        /// <summary>
        /// Called in the constructor initializer so a null child throws before the base constructor
        /// runs. The true result lets it sit in a conditional expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OrasOnOffClause onOff)
        {
            // A null child is reported under the field name "OnOff".
            var paramName = onOff == null ? nameof(OnOff) : default;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, $"{nameof(OrasColumnOnOffOption)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrasColumnOnOffOption" /> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasColumnOnOffOption(OrasOnOffClause onOff, int __filler) : base(0)
        {
            // Unvalidated path, used by deserialization; a null child read from the stream is
            // kept.
            this.OnOff = onOff;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrasColumnOnOffOption" /> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasColumnOnOffOption(OrasOnOffClause onOff, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(onOff) ? onOff : default(OrasOnOffClause))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrasColumnOnOffOption" /> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasColumnOnOffOption(ref LocationInfo locationInfo, OrasOnOffClause onOff) : base(ref locationInfo, false)
        {
            this.OnOff = onOff;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrasColumnOnOffOption"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasColumnOnOffOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Creates a new invalid instance of the <see cref="OrasColumnOnOffOption" /> class from <paramref name="text"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasColumnOnOffOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Creates a new invalid instance of the <see cref="OrasColumnOnOffOption" /> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasColumnOnOffOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrasColumnOnOffOption"  /> class representing <paramref name="node"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasColumnOnOffOption(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Must equal Builder.TypeId for this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => OrasConstants.ColumnOnOffOption;

        /// <summary>
        /// OnOff is the only child, at slot 0; SlotCount must stay 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.OnOff);
            }

            // All other indices throw, including negative ones.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Provides access to the factory instance used to create new or modified instances of this node type and its builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OrasColumnOnOffOption, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// The onOff keyword is forwarded to OnOff.Copy, so it replaces the keyword inside the
        /// nested clause. The copy is then linked to this node through the tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OrasColumnOnOffOption Copy(OrasOnOffKeyword onOff = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Created through OrasEmit, so copies are built the same way as new nodes.
            OrasColumnOnOffOption newNode = OrasEmit.Instance.CreateColumnOnOffOption(this.OnOff.Copy(onOff, trackerTokenSource));
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Always creates a new node from the replaced child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OrasEmit.Instance.CreateColumnOnOffOption(ctx.Apply(OnOff));
        }

        /// <summary>
        /// Provides a factory for <see cref="OrasColumnOnOffOption"/> nodes and builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OrasColumnOnOffOption, Builder>
        {
            /// <summary>
            /// Goes through the constructor that marks the node as an error.
            /// </summary>
            protected override OrasColumnOnOffOption CreateErrorNode(ref LocationInfo location)
            {
                return new OrasColumnOnOffOption(ref location);
            }

            protected override OrasColumnOnOffOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OrasColumnOnOffOption(text);
            }

            public override Builder CreateBuilder(OrasColumnOnOffOption node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Implements serialization and de-serialization of <see cref="OrasColumnOnOffOption" /> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OrasColumnOnOffOption>
        {
            /// <summary>
            /// This serializer's globally unique type key: a constant identifying
            /// the type uniquely. Must be stable across all instances, including
            /// different versions of the application.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// Identifies this node type in serialized data. It must stay fixed across releases and
            /// be unique among serializers.
            /// </summary>
            private const long uniqueKey = 639276724017963412L;

            protected override void WriteChildren(OrasColumnOnOffOption node, SerializerContext ctx)
            {
                // Write order must match the reads in CreateObject.
                ctx.Write(node.OnOff);
            }

            protected override OrasColumnOnOffOption CreateObject(SerializerContext ctx)
            {
                // Skips null validation; whatever the stream holds becomes the child.
                return new OrasColumnOnOffOption((OrasOnOffClause)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Represents a new or modified <see cref="OrasColumnOnOffOption" /> instance
        /// during a <see cref="OrasCompound.Replacer" /> operation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OrasColumnOnOffOption>
        {
            /// <summary>
            /// Stores either a value or a nested builder for the OnOff child.
            /// </summary>
            private BaseBuilder.Member<OrasOnOffClause> onOff;

            /// <summary>
            /// Initializes a new instance of the
            /// <see cref="OrasColumnOnOffOption.Builder"/> class.
            /// </summary>
            public Builder(OrasColumnOnOffOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Copies the origin's child so an untouched builder rebuilds the same node.
                    onOff.Value = origin.OnOff;
                }
            }

            public override int TypeId => Miberia.Ora.Script.Ast.OrasConstants.ColumnOnOffOption;

            /// <summary>
            /// Gets or sets the new value of the <see cref="OrasColumnOnOffOption.OnOff" /> child node.
            /// </summary>
            public OrasOnOffClause OnOff
            {
                get
                {
                    return this.onOff.Value;
                }
                set
                {
                    // Null is rejected at assignment, so an unset child can only come from a
                    // builder created without an origin.
                    this.onOff.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(OnOff)} value can't be null."), this);
                }
            }

            public TBuilder GetOnOffBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OrasOnOffClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder bound to this member, so edits to it flow back into
                // this builder.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OrasOnOffClause, TNode, TBuilder>(factory, ref this.onOff);
            }

            public void SetOnOffBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OrasOnOffClause
            {
                // Throws InvalidCastException if the builder does not also implement IAstBuilder
                // of OrasOnOffClause.
                onOff.SetBuilder((IAstBuilder<OrasOnOffClause>)builder, this);
            }

            public MemberProxy<OrasOnOffClause> GetOnOffSlot()
            {
                // The member is captured by ref, so proxy writes change this builder.
                return CreateMemberProxy(this, builder => ref builder.onOff);
            }

            protected override OrasColumnOnOffOption BuildImpl()
            {
                try
                {
                    // An unset child makes GetValue return null, and creation then throws
                    // ArgumentNullException.
                    return OrasEmit.Instance.ColumnOnOffOption(onOff.GetValue());
                }
                catch (ArgumentNullException nre)
                {
                    // Turns the null failure into the builder's missing-member error.
                    throw this.GetMissingMemberException(nre);
                }
            }
        }
    }
}
