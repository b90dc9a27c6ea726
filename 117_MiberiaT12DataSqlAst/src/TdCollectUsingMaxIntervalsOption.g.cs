using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdCollectUsingMaxIntervalsOption : TdCollectUsingOptions
    {
        [First]
        public readonly Option<SqlKeyword> System;
        [After("System")]
        public readonly TdKeyword MaxIntervals;
        [After("MaxIntervals")]
        public readonly Option<SqlLiteral> Number;

        public const string NodeName = "CollectUsingMaxIntervalsOption";

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword maxIntervals)
        {
            string missing;
            missing =
                maxIntervals == null ? nameof(MaxIntervals) :
                null;

            if (missing != null)
                throw new ArgumentNullException(missing, "TdCollectUsingMaxIntervalsOption must not contain null members.");

            return true;
        }

        [ExcludeFromCodeCoverage]
        internal TdCollectUsingMaxIntervalsOption(Option<SqlKeyword> system, TdKeyword maxIntervals, Option<SqlLiteral> number, Option<TdForCurrent> forCurrent) : this(MemberValidation(maxIntervals) ? system : default, maxIntervals, number, forCurrent, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdCollectUsingMaxIntervalsOption(Option<SqlKeyword> system, TdKeyword maxIntervals, Option<SqlLiteral> number, Option<TdForCurrent> forCurrent, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(maxIntervals) ? system : default, maxIntervals, number, forCurrent) { }

        [ExcludeFromCodeCoverage]
        protected TdCollectUsingMaxIntervalsOption(Option<SqlKeyword> system, TdKeyword maxIntervals, Option<SqlLiteral> number, Option<TdForCurrent> forCurrent, int __filler)
            : base(forCurrent, 0)
        {
            this.System = system;
            MaxIntervals = maxIntervals;
            Number = number;
        }

        [ExcludeFromCodeCoverage]
        protected TdCollectUsingMaxIntervalsOption(ref LocationInfo locationInfo, Option<SqlKeyword> system, TdKeyword maxIntervals, Option<SqlLiteral> number, Option<TdForCurrent> forCurrent)
            : base(ref locationInfo, forCurrent)
        {
            this.System = system;
            MaxIntervals = maxIntervals;
            Number = number;
        }

        [ExcludeFromCodeCoverage]
        protected TdCollectUsingMaxIntervalsOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCollectUsingMaxIntervalsOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCollectUsingMaxIntervalsOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCollectUsingMaxIntervalsOption(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.CollectUsingMaxIntervalsOption;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return System.Fill(ref slot);
                case 1:
                    return slot.Fill(MaxIntervals);
                case 2:
                    return Number.Fill(ref slot);
                case 3:
                    return ForCurrent.Fill(ref slot);

                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        public static Factory<TdCollectUsingMaxIntervalsOption, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<TdCollectUsingMaxIntervalsOption, Builder>
        {
            protected override TdCollectUsingMaxIntervalsOption CreateErrorNode(ref LocationInfo location) => new TdCollectUsingMaxIntervalsOption(ref location);
            protected override TdCollectUsingMaxIntervalsOption CreateErrorNode(Sequence<PlainAtom> text) => new TdCollectUsingMaxIntervalsOption(text);
            public override Builder CreateBuilder(TdCollectUsingMaxIntervalsOption node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        protected override TdCollectUsingOptions CopyCollectUsingOptions(Option<TdForCurrent>? forCurrent = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return Copy(null, null, forCurrent, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public TdCollectUsingMaxIntervalsOption Copy(bool? system = null, Option<SqlLiteral>? number = null, Option<TdForCurrent>? forCurrent = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateCollectUsingMaxIntervalsOption(system != null ? (bool)system ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.System : (Option<SqlKeyword>)Option.Empty : this.System, maxIntervals: MaxIntervals, number != null ? number.Value : this.Number, forCurrent != null ? forCurrent.Value : this.ForCurrent);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => TdEmit.Instance.CreateCollectUsingMaxIntervalsOption(ctx.Apply(this.System), maxIntervals: ctx.Apply(MaxIntervals), ctx.Apply(Number), ctx.Apply(ForCurrent));

        private const long uniqueKey = 639276723623966089L;

        [ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal sealed class Serializer : CompoundSerializer<TdCollectUsingMaxIntervalsOption>
        {
            public override long Key => uniqueKey;
            
            protected override void WriteChildren(TdCollectUsingMaxIntervalsOption node, SerializerContext ctx)
            {
                node.System.Serialize(ctx);
                ctx.Write(node.MaxIntervals);
                node.Number.Serialize(ctx);
                node.ForCurrent.Serialize(ctx);
            }

            protected override TdCollectUsingMaxIntervalsOption CreateObject(SerializerContext ctx)
            {
                return new TdCollectUsingMaxIntervalsOption(Option<SqlKeyword>.Read(ctx), (TdKeyword)ctx.Read(), Option<SqlLiteral>.Read(ctx), Option<TdForCurrent>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCollectUsingMaxIntervalsOption>
        {
            private bool? system;
            private SqlLiteral number;
            private BaseBuilder.Member<TdForCurrent> forCurrent;
            public Builder(TdCollectUsingMaxIntervalsOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.System.HasValue)
                    {
                        system = origin.System.HasValue;
                    }
                    if (origin.Number.HasValue)
                    {
                        number = origin.Number.Value;
                    }
                    if (origin.ForCurrent.HasValue)
                    {
                        forCurrent.Value = origin.ForCurrent.Value;
                    }
                }
            }

            public override int TypeId => TdConstants.CollectUsingMaxIntervalsOption;

            public bool? System
            {
                get { return system; }
                set
                {
                    system = value;
                    SetModified();
                }
            }

            public SqlLiteral Number
            {
                get { return number; }
                set
                {
                    number = value;
                    SetModified();
                }
            }

            public TdForCurrent ForCurrent
            {
                get { return forCurrent.Value; }
                set { forCurrent.SetValue(value, this); }
            }
            public TBuilder GetForCurrentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdForCurrent where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref forCurrent);
            public void SetForCurrentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdForCurrent => forCurrent.SetBuilder(builder, this);
            public MemberProxy<TdForCurrent> GetForCurrentSlot() => CreateMemberProxy(this, static builder => ref builder.forCurrent);

            protected override TdCollectUsingMaxIntervalsOption BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(system, number, (Option<TdForCurrent>?)Option.New(forCurrent.Builder?.Build() ?? forCurrent.Value), CopyTrackerToken);
                }
                else
                try
                {
                    return TdEmit.Instance.CollectUsingMaxIntervalsOption(system, number, forCurrent.Builder?.Build() ?? forCurrent.Value, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
