/*
 * Represents the IsolatedLoadingPurpose node: the For keyword followed by a value of the abstract
 * IsolatedLoadingPurposeValue type, such as IsolatedLoadingAll. The validating constructors
 * require both children non-null. GetSlot exposes them as slots 0 and 1, Replace rewrites them
 * together, and Serializer writes and reads them in that same order. Only Value is editable: Copy
 * takes a replacement Value but reuses For. The Builder tracks Value alone and, when building a
 * fresh node, passes TdEmit just that value and its Comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// <syntax rule="IsolatedLoadingPurpose">
    /// nonterminal IsolatedLoadingPurpose
    /// { 
    /// - For:keyword 
    /// - Value:IsolatedLoadingPurposeValue 
    /// }
    /// </syntax>
    /// </summary>
    public class TdIsolatedLoadingPurpose : TdCompound
    {
        /// <summary>
        /// Keyword child, slot 0; unassigned on error nodes.
        /// </summary>
        public readonly SqlKeyword For;
        /// <summary>
        /// Purpose value child, slot 1; the one member Copy and Builder can change.
        /// </summary>
        public readonly TdIsolatedLoadingPurposeValue Value;

        public new const string NodeName = "IsolatedLoadingPurpose";

        /// <summary>
        /// Both members are checked inside the initializer, before any base constructor runs; the
        /// check throws or returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdIsolatedLoadingPurpose(SqlKeyword @for, TdIsolatedLoadingPurposeValue value)
            : this(MemberValidation(@for, value) ? @for : null, value, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @for, TdIsolatedLoadingPurposeValue value)
        {
            // For is checked before Value, so with both null the exception names For; for example
            // (null, v) reports For and (k, null) reports Value.
            var memberWithNull = @for == null ? nameof(For) : value == null ? nameof(Value) : null;
            if (memberWithNull != null)
            {
                throw new ArgumentNullException(memberWithNull, $"{nameof(TdIsolatedLoadingPurpose)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Non-validating overload that the serializer calls directly; __filler exists only to make
        /// its signature differ from the internal one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdIsolatedLoadingPurpose(SqlKeyword @for, TdIsolatedLoadingPurposeValue value, int __filler)
            : base(0)
        {
            For = @for;
            Value = value;
        }



        /// <summary>
        /// Located variant of the validating constructor; the protected target reverses the
        /// argument order so the overloads do not clash.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdIsolatedLoadingPurpose(SqlKeyword @for, TdIsolatedLoadingPurposeValue value, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@for, value) ? @for : null, value)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdIsolatedLoadingPurpose(ref LocationInfo locationInfo, SqlKeyword @for, TdIsolatedLoadingPurposeValue value)
            : base(ref locationInfo, false)
        {
            For = @for;
            Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected TdIsolatedLoadingPurpose(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            /* empty child constructor */
        }

        [ExcludeFromCodeCoverage]
        protected internal TdIsolatedLoadingPurpose(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode; always builds an error node with both children
        /// unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdIsolatedLoadingPurpose(ref LocationInfo locationInfo)
            : this(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdIsolatedLoadingPurpose(PlainAtom node)
            : base(node)
        {
        }




        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.IsolatedLoadingPurpose;

        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes follow the grammar order, For then Value; anything outside 0 to 1 throws.
            switch (index)
            {
                case 0: return slot.Fill(For);
                case 1: return slot.Fill(Value);
                default: break;
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<TdIsolatedLoadingPurpose, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public TdIsolatedLoadingPurpose Copy(TdIsolatedLoadingPurposeValue value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null value keeps the current Value, and For is always reused; for example Copy()
            // clones both children, while Copy(v) keeps For and takes v.
            var clone = TdEmit.Instance.CreateIsolatedLoadingPurpose(For, value ?? Value);

            TrackCopy(clone, trackerTokenSource);
            return clone;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply separately, so replacing either one yields a new
            // node with the other unchanged.
            return TdEmit.Instance.CreateIsolatedLoadingPurpose(ctx.Apply<SqlKeyword>(For), ctx.Apply<TdIsolatedLoadingPurposeValue>(Value));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdIsolatedLoadingPurpose, Builder>
        {
            protected override TdIsolatedLoadingPurpose CreateErrorNode(ref LocationInfo location)
            {
                return new TdIsolatedLoadingPurpose(ref location);
            }

            protected override TdIsolatedLoadingPurpose CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdIsolatedLoadingPurpose(text);
            }

            public override Builder CreateBuilder(TdIsolatedLoadingPurpose node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdIsolatedLoadingPurpose>
        {
            /// <summary>
            /// Fixed per-type key reported through Key by the exported serializer delegate.
            /// </summary>
            private const long uniqueKey = 639276723624190288L;
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdIsolatedLoadingPurpose node, SerializerContext ctx)
            {
                // The write order For then Value must match the read order in CreateObject.
                ctx.Write(node.For);
                ctx.Write(node.Value);
            }

            protected override TdIsolatedLoadingPurpose CreateObject(SerializerContext ctx)
            {
                // Reads For first and Value second, mirroring WriteChildren; the non-validating
                // constructor keeps any null that was read.
                return new TdIsolatedLoadingPurpose((SqlKeyword)ctx.Read(), (TdIsolatedLoadingPurposeValue)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdIsolatedLoadingPurpose>
        {
            /// <summary>
            /// Shared across builders and created on the first GetValueSlot call.
            /// </summary>
            static MemberAccessor<TdIsolatedLoadingPurposeValue, Builder> ValueSlotAccessor;

            /// <summary>
            /// Only Value has a builder member; For is never tracked here.
            /// </summary>
            Member<TdIsolatedLoadingPurposeValue> value;

            public Builder(TdIsolatedLoadingPurpose origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Seeding from the origin lets BuildImpl copy the origin with just Value
                    // changed.
                    this.value.Value = origin.Value;
                }
            }

            public override int TypeId => TdConstants.IsolatedLoadingPurpose;

            public TdIsolatedLoadingPurposeValue Value
            {
                get { return this.value.Value; }
                set
                {
                    // The setter rejects null, but a builder without an origin starts with Value
                    // unset until one is assigned.
                    if (value == null) throw new ArgumentNullException(nameof(value), $"{nameof(this.Value)} value can't be null.");
                    this.value.SetValue(value, this);
                }
            }

            public TBuilder GetValueBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdIsolatedLoadingPurposeValue
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Lets the caller edit Value through a nested builder made by the given factory,
                // working on this builder's member.
                return GetBuilder<TdIsolatedLoadingPurposeValue, TNode, TBuilder>(factory, ref this.value);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdIsolatedLoadingPurposeValue
            {
                this.value.SetBuilder(builder, this);
            }

            public MemberProxy<TdIsolatedLoadingPurposeValue> GetValueSlot()
                => CreateMemberProxy(this, ValueSlotAccessor ?? (ValueSlotAccessor = new MemberAccessor<TdIsolatedLoadingPurposeValue, Builder>(builder => ref builder.value)));

            protected override TdIsolatedLoadingPurpose BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the copy keeps the origin's For and takes the builder's
                    // current Value and copy tracker token.
                    return Origin.Copy(value: value.GetValue(), trackerTokenSource: CopyTrackerToken);
                }

                try
                {
                    // The keyword is not passed; TdEmit gets only Value and Comments, and an
                    // ArgumentNullException it throws becomes the builder's missing-member
                    // exception.
                    return TdEmit.Instance.IsolatedLoadingPurpose(this.value.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
