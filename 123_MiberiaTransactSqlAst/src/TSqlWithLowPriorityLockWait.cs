/*
 * Represents the WITH ( WAIT_AT_LOW_PRIORITY ... ) option as an immutable tree node with four
 * children: the WITH keyword, an opening parenthesis, a wait-at-low-priority node and a closing
 * parenthesis. Validating constructors reject a null child and then delegate to constructors that
 * only store the children. Other constructors create error nodes from a location or from raw text.
 * GetSlot, Replace and the serializer keep the same child order: With, Lpar, WaitAtLowPriority,
 * Rpar. The nested Builder edits only WaitAtLowPriority, and its member can hold either a finished
 * node or a nested builder that produces one.
 */
using Zenletia.Common.AST;
namespace Miberia.Transact.Sql.Ast
{
    using SqlFragment = Zenletia.Common.AST.IAtom;

    /// <summary>
    /// WITH (WAIT_AT_LOW_PRIORITY(MAX_DURATION = number [MINUTES], ABORT_AFTER_WAIT = [NONE|SELF|BLOCKERS]))
    /// </summary>
    public class TSqlWithLowPriorityLockWait
        : TSqlCompound
    {
        /// <summary>
        /// WITH
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword With;

        /// <summary>
        /// (
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;

        /// <summary>
        /// WAIT_AT_LOW_PRIORITY
        /// </summary>
        public readonly TSqlWaitAtLowPriority WaitAtLowPriority;

        /// <summary>
        /// )
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;

        /// <summary>
        /// "WithLowPriorityLockWait"
        /// </summary>
        public const string NodeName = "WithLowPriorityLockWait";

        /// <summary>
        /// Created on the first read of the Factory property and reused on later reads.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the serializer's Key, and differs from the key used by TSqlWithCheckNoCheck.
        /// </summary>
        private const long uniqueKey = 639276723842087797L;

        /// <summary>
        /// Validation has to run inside the initializer expression. MemberValidation throws or
        /// returns true, so with always passes through unchanged to the storing constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlWithLowPriorityLockWait(Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlPunctuator lpar, TSqlWaitAtLowPriority waitAtLowPriority, Miberia.AnsiSql.AST.SqlPunctuator rpar)
            : this(MemberValidation(with, lpar, waitAtLowPriority, rpar) ? with : default, lpar, waitAtLowPriority, rpar, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlPunctuator lpar, TSqlWaitAtLowPriority waitAtLowPriority, Miberia.AnsiSql.AST.SqlPunctuator rpar)
        {
            // Checks the members in declaration order and names the first null one. For example,
            // if with is set but lpar and rpar are both null, the exception names "Lpar".
            var argName = 
                with == null ? "With" :
                lpar == null ? "Lpar" :
                waitAtLowPriority == null ? "WaitAtLowPriority" :
                rpar == null ? "Rpar" :
                null;
            if (argName != null)
            {
                throw new System.ArgumentNullException(argName, "TSqlWithLowPriorityLockWait must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores all four children without null checks; the int exists only to separate this
        /// overload from the validating one. Deserialization builds nodes through this overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlWithLowPriorityLockWait(Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlPunctuator lpar, TSqlWaitAtLowPriority waitAtLowPriority, Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler) : base(0)
        {
            this.With = with;
            this.Lpar = lpar;
            this.WaitAtLowPriority = waitAtLowPriority;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Validates all four children, then records the source location through the non-error
        /// constructor below.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlWithLowPriorityLockWait(Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlPunctuator lpar, TSqlWaitAtLowPriority waitAtLowPriority, Miberia.AnsiSql.AST.SqlPunctuator rpar, ref Zenletia.Common.AST.LocationInfo @locationInfo)
            : this(ref locationInfo, MemberValidation(with, lpar, waitAtLowPriority, rpar) ? with : default, lpar, waitAtLowPriority, rpar) { }

        /// <summary>
        /// Passes false as the error flag and does no null checks of its own.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlWithLowPriorityLockWait(ref Zenletia.Common.AST.LocationInfo @locationInfo, Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlPunctuator lpar, TSqlWaitAtLowPriority waitAtLowPriority, Miberia.AnsiSql.AST.SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            this.With = with;
            this.Lpar = lpar;
            this.WaitAtLowPriority = waitAtLowPriority;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Leaves all four children null and forwards the caller's error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlWithLowPriorityLockWait(ref Zenletia.Common.AST.LocationInfo @locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlWithLowPriorityLockWait(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Passes true as the error flag; NodeFactory builds its location-based error nodes through
        /// this overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlWithLowPriorityLockWait(ref Zenletia.Common.AST.LocationInfo @locationInfo)
            : base(ref locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlWithLowPriorityLockWait(Zenletia.Common.AST.PlainAtom node) : base(node) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.WithLowPriorityLockWait; } }

        /// <summary>
        /// Index 0 is With, 1 is Lpar, 2 is WaitAtLowPriority and 3 is Rpar, matching a SlotCount
        /// of 4. Index 4 or any negative index throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.With);
                case 1: return slot.Fill(this.Lpar);
                case 2: return slot.Fill(this.WaitAtLowPriority);
                case 3: return slot.Fill(this.Rpar);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TSqlWithLowPriorityLockWait, TSqlWithLowPriorityLockWait.Builder> Factory
        {
            get { return factory ??= new NodeFactory(); }
        }

        /// <summary>
        /// With and both parentheses are always reused from this node, and only WaitAtLowPriority
        /// can be replaced. A null argument keeps the current child because of the ??.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlWithLowPriorityLockWait Copy(TSqlWaitAtLowPriority waitAtLowPriority = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = TSqlEmit.Instance.CreateWithLowPriorityLockWait(this.With, this.Lpar, waitAtLowPriority ?? this.WaitAtLowPriority, this.Rpar);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Passes every child, parentheses included, through ctx.Apply in slot order and emits a
        /// new node from the results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateWithLowPriorityLockWait(
                ctx.Apply(this.With),
                ctx.Apply(this.Lpar),
                ctx.Apply(this.WaitAtLowPriority),
                ctx.Apply(this.Rpar));
        }

        /// <summary>
        /// Creates error nodes from a location or raw text, and builders seeded from an existing
        /// node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Zenletia.Common.AST.Factory<TSqlWithLowPriorityLockWait, TSqlWithLowPriorityLockWait.Builder>
        {
            protected override TSqlWithLowPriorityLockWait CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TSqlWithLowPriorityLockWait(ref location);
            }
            protected override TSqlWithLowPriorityLockWait CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TSqlWithLowPriorityLockWait(text);
            }
            public override TSqlWithLowPriorityLockWait.Builder CreateBuilder(TSqlWithLowPriorityLockWait node)
            {
                return new TSqlWithLowPriorityLockWait.Builder(node);
            }
        }

        /// <summary>
        /// Exported under ISerializerDelegate so that MEF composition can pick it up.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal sealed class Serializer : Compound.CompoundSerializer<TSqlWithLowPriorityLockWait>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// CreateObject reads the children back in this exact order, so reordering these writes
            /// would cast the wrong child to the wrong type when reading.
            /// </summary>
            protected override void WriteChildren(TSqlWithLowPriorityLockWait node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.With);
                ctx.Write(node.Lpar);
                ctx.Write(node.WaitAtLowPriority);
                ctx.Write(node.Rpar);
            }
            protected override TSqlWithLowPriorityLockWait CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Each cast assumes the next value read has the type written at that position. The
                // filler constructor is used, so no null validation runs.
                return new TSqlWithLowPriorityLockWait((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), (TSqlWaitAtLowPriority)ctx.Read(), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// WaitAtLowPriority is the only editable member. WITH and the parentheses come from the
        /// origin, or otherwise from TSqlEmit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlWithLowPriorityLockWait>
        {
            /// <summary>
            /// Held as a Member wrapper rather than a plain field, so the slot can carry either a
            /// node value or a nested builder.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<TSqlWaitAtLowPriority> waitAtLowPriority;

            public Builder(TSqlWithLowPriorityLockWait origin = null) : base(origin)
            {
                // Seeds the member by assigning Value directly, not through the SetValue call that
                // the property setter uses.
                if (origin != null)
                {
                    this.waitAtLowPriority.Value = origin.WaitAtLowPriority;
                }
            }

            public override int TypeId { get { return TSqlConstants.WithLowPriorityLockWait; } }
            public TSqlWaitAtLowPriority WaitAtLowPriority
            {
                get { return this.waitAtLowPriority.Value; }
                // Null is rejected whether or not an origin exists. Unlike
                // TSqlWithCheckNoCheck.Builder, null therefore cannot be used here to mean keep
                // the origin's value.
                set { this.waitAtLowPriority.SetValue(value ?? throw new System.ArgumentNullException("value", "WaitAtLowPriority value can't be null."), this); }
            }
            /// <summary>
            /// Hands the member, by reference, to the shared GetBuilder helper together with the
            /// caller's factory, so the helper can read or update the slot in place.
            /// </summary>
            public TBuilder GetWaitAtLowPriorityBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlWaitAtLowPriority where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlWaitAtLowPriority, TNode, TBuilder>(factory, ref this.waitAtLowPriority);
            }
            public void SetWaitAtLowPriorityBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : TSqlWaitAtLowPriority
            {
                // Stores a nested builder in the member instead of a finished node; the cast
                // widens the builder to the member's declared node type.
                this.waitAtLowPriority.SetBuilder((Zenletia.Common.AST.IAstBuilder<TSqlWaitAtLowPriority>)builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<TSqlWaitAtLowPriority> GetWaitAtLowPrioritySlot()
            {
                // The lambda returns the field by reference, so the proxy works on this builder's
                // own member rather than on a copy of it.
                return CreateMemberProxy<TSqlWithLowPriorityLockWait.Builder, TSqlWaitAtLowPriority>(this, builder => ref builder.waitAtLowPriority);
            }

            protected override TSqlWithLowPriorityLockWait BuildImpl()
            {
                // With an origin, the result is a copy that takes the member's value from GetValue
                // and carries the CopyTrackerToken.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                            this.waitAtLowPriority.GetValue(),
                            this.CopyTrackerToken
                        );
                }
                // Without an origin, the node is emitted from the member's value and the builder's
                // Comments. An ArgumentNullException from the emitter is replaced by the exception
                // that GetMissingMemberException returns.
                try
                {
                    return TSqlEmit.Instance.WithLowPriorityLockWait(
                            this.waitAtLowPriority.GetValue(),
                            this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
