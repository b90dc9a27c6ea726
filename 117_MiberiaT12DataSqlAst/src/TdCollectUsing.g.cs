using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdCollectUsing : TdCompound
    {
        public readonly SqlKeyword Using;
        public readonly Sequence<TdCollectUsingOptions, SqlAndKeyword> UsingOptions;

        public const string NodeName = "CollectUsing";

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        internal TdCollectUsing(SqlKeyword @using, Sequence<TdCollectUsingOptions, SqlAndKeyword> usingOptions)
            : this(MemberValidation(@using, usingOptions) ? @using : null, usingOptions, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @using, Sequence<TdCollectUsingOptions, SqlAndKeyword> usingOptions)
        {
            string missing;
            missing =
                @using == null ? nameof(Using) :
                usingOptions == null ? nameof(UsingOptions) :
                null;

            if (missing != null)
                throw new ArgumentNullException(missing, "TdCollectUsing must not contain null members.");

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TdCollectUsing(SqlKeyword @using, Sequence<TdCollectUsingOptions, SqlAndKeyword> usingOptions, int __filler)
            : base(0)
        {
            Using = @using;
            UsingOptions = usingOptions;
        }

        [ExcludeFromCodeCoverage]
        internal TdCollectUsing(SqlKeyword @using, Sequence<TdCollectUsingOptions, SqlAndKeyword> usingOptions, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@using, usingOptions) ? @using : null, usingOptions)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCollectUsing(ref LocationInfo locationInfo, SqlKeyword @using, Sequence<TdCollectUsingOptions, SqlAndKeyword> usingOptions)
            : base(ref locationInfo, false)
        {
            Using = @using;
            UsingOptions = usingOptions;
        }

        [ExcludeFromCodeCoverage]
        protected TdCollectUsing(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCollectUsing(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCollectUsing(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCollectUsing(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.CollectUsing;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Using);
                case 1:
                    return UsingOptions.Fill(ref slot);

                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<TdCollectUsing, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<TdCollectUsing, Builder>
        {
            protected override TdCollectUsing CreateErrorNode(ref LocationInfo location) => new TdCollectUsing(ref location);
            protected override TdCollectUsing CreateErrorNode(Sequence<PlainAtom> text) => new TdCollectUsing(text);
            public override Builder CreateBuilder(TdCollectUsing node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        public TdCollectUsing Copy(Sequence<TdCollectUsingOptions, SqlAndKeyword> usingOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateCollectUsing(Using, usingOptions ?? UsingOptions);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => TdEmit.Instance.CreateCollectUsing(ctx.Apply(Using), ctx.Apply(UsingOptions));

        private const long uniqueKey = 639276723623964593L;

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal sealed class Serializer : CompoundSerializer<TdCollectUsing>
        {
            public override long Key => uniqueKey;
            
            protected override void WriteChildren(TdCollectUsing node, SerializerContext ctx)
            {
                ctx.Write(node.Using);
                node.UsingOptions.Serialize(ctx);
            }

            protected override TdCollectUsing CreateObject(SerializerContext ctx)
            {
                return new TdCollectUsing((SqlKeyword)ctx.Read(), Sequence<TdCollectUsingOptions, SqlAndKeyword>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCollectUsing>
        {
            private Sequence<TdCollectUsingOptions, SqlAndKeyword> usingOptions;
            private SequenceBuilder<TdCollectUsingOptions, SqlAndKeyword> usingOptionsBuilder;
            public Builder(TdCollectUsing origin = null) : base(origin)
            {
                if (origin != null)
                {
                    usingOptions = origin.UsingOptions;
                }
            }

            public override int TypeId => TdConstants.CollectUsing;

            public SequenceBuilder<TdCollectUsingOptions, SqlAndKeyword> UsingOptionsBuilder => usingOptionsBuilder ?? (usingOptionsBuilder = CreateSequenceBuilder(usingOptions));
            public Sequence<TdCollectUsingOptions, SqlAndKeyword> UsingOptions
            {
                get { return usingOptions; }
                set
                {
                    usingOptions = value;
                    SetModified();
                    usingOptionsBuilder = null;
                }
            }

            protected override TdCollectUsing BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(usingOptionsBuilder?.Build() ?? usingOptions, CopyTrackerToken);
                }
                else
                try
                {
                    return TdEmit.Instance.CollectUsing(usingOptionsBuilder?.Build() ?? usingOptions, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
