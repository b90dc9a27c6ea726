using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Dtsx.AST
{
#nullable enable
    public partial class DtsxRestriction: DtsxCompound
    {
        private static DtsxRestriction.NodeFactory? factory;
        private const long uniqueKey = 639276723910215477L;
        [ExcludeFromCodeCoverage]
        internal DtsxRestriction(DtsxLiteral? index, DtsxLiteral value): this(MemberValidation(index, value) ? index! : default, value, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(DtsxLiteral? index, DtsxLiteral? value)
        {
            string? __paramName = null;
            if (index is null) __paramName = "Index";
            else if (value is null) __paramName = "Value";

            if (__paramName is not null)
            {
                throw new ArgumentNullException(__paramName, "DtsxRestriction must not contain null members.");
            }

            return true;
        }
        [ExcludeFromCodeCoverage]
        protected DtsxRestriction(DtsxLiteral? index, DtsxLiteral value, int __filler): base(0)
        {
            Index = index!;
            Value = value!;
        }
        [ExcludeFromCodeCoverage]
        internal DtsxRestriction(DtsxLiteral? index, DtsxLiteral? value, ref Zenletia.Common.AST.LocationInfo locationInfo): this(ref locationInfo, MemberValidation(index, value) ? index! : default, value)
        {
        }
        [ExcludeFromCodeCoverage]
        protected DtsxRestriction(ref Zenletia.Common.AST.LocationInfo locationInfo, DtsxLiteral? index, DtsxLiteral? value): base(ref locationInfo, false)
        {
            Index = index!;
            Value = value!;
        }
        [ExcludeFromCodeCoverage]
        protected DtsxRestriction(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal DtsxRestriction(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text): base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal DtsxRestriction(ref Zenletia.Common.AST.LocationInfo locationInfo): base(ref locationInfo, isError: true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected DtsxRestriction(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return DtsxConstants.Restriction;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0) return slot.Fill(Index);
            if (index == 1) return slot.Fill(Value);
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Zenletia.Common.AST.Factory<DtsxRestriction, Builder>
        {
            protected override DtsxRestriction CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) => new DtsxRestriction(ref location);
            protected override DtsxRestriction CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) => new DtsxRestriction(text);
            public override Builder CreateBuilder(DtsxRestriction node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<DtsxRestriction, Builder> Factory
        {
            get => factory ?? (factory = new NodeFactory());
        }

        [ExcludeFromCodeCoverage]
        public DtsxRestriction Copy(DtsxLiteral? index = default, DtsxLiteral? value = default, ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var node = DtsxEmit.Instance.CreateRestriction(index ?? Index, value ?? Value);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            DtsxEmit.Instance.CreateRestriction(
                index: ctx.Apply(Index),
                value: ctx.Apply(Value)
           );

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<DtsxRestriction>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(DtsxRestriction node, SerializerContext ctx)
            {
                ctx.Write(node.Index);
                ctx.Write(node.Value);
            }
            protected override DtsxRestriction CreateObject(SerializerContext ctx)
            {
                return new DtsxRestriction(
                    index: (DtsxLiteral)ctx.Read(),
                    value: (DtsxLiteral)ctx.Read(),
                    0
                );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DtsxRestriction>
        {
            public Builder(DtsxRestriction? origin = null):base(origin)
            {
                if (origin is not null)
                {
                    index.Value = origin.Index;
                    value.Value = origin.Value;
                }
            }

            public override int TypeId
            {
                get
                {
                    return DtsxConstants.Restriction;
                }
            }

            private BaseBuilder.Member<DtsxLiteral> index;

            public DtsxLiteral Index
            {
                get => index.Value;
                set => index.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Index value can't be null."), this);
            }

            public TBuilder GetIndexBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref index);

            public void SetIndexBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
                => index.SetBuilder(builder, this);

            public MemberProxy<DtsxLiteral> GetIndexSlot() => CreateMemberProxy(this, static builder => ref builder.index);

            private BaseBuilder.Member<DtsxLiteral> value;

            public DtsxLiteral Value
            {
                get => value.Value;
                set => this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value value can't be null."), this);
            }

            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref value);

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
                => value.SetBuilder(builder, this);

            public MemberProxy<DtsxLiteral> GetValueSlot() => CreateMemberProxy(this, static builder => ref builder.value);

            protected override DtsxRestriction BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(index.GetValue(), value.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return DtsxEmit.Instance.Restriction(index.GetValue(), value.GetValue());
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

    }
#nullable restore
}
