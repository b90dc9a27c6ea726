/*
 * Defines a node pairing a Db2Distribution, which may be any distribution form, with a
 * Db2DistributionClauseValue; the node is itself a Db2DistributionClauseOption. The internal
 * constructors check both children for null. The children are exposed as slots 0 and 1 and are
 * written and read by the serializer in that order. Copy and Replace build new nodes through
 * Db2Emit. The Builder keeps each child in a Member slot that takes either a node through the
 * property setter or a child builder through the builder methods, and both children can change
 * when an existing node is edited.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Miberia.DB2.Sql.Ast
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class Db2DistributionClause : Db2DistributionClauseOption
    {
        #region Properties and indexers

        public readonly Db2Distribution DistributeOption;
        public readonly Db2DistributionClauseValue Value;

        /// <summary>
        /// MemberValidation returns true or throws, so distributeOption always passes through
        /// unchanged. The checks run before the fields are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2DistributionClause(Db2Distribution distributeOption, Db2DistributionClauseValue value)
            : this(MemberValidation(distributeOption, value) ? distributeOption : null, value, 0)
        {
        }



        public const string NodeName = "DistributionClause";

        #endregion


        #region Factory

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<Db2DistributionClause, Builder> Factory { get { return factory = factory ?? new NodeFactory(); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2DistributionClause, Builder>
        {
            protected override Db2DistributionClause CreateErrorNode(ref LocationInfo location)
            {
                return new Db2DistributionClause(ref location);
            }

            protected override Db2DistributionClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2DistributionClause(text);
            }

            public override Builder CreateBuilder(Db2DistributionClause node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// DistributeOption is checked before Value, which decides the name the exception carries
        /// when both are null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2Distribution distributeOption, Db2DistributionClauseValue value)
        {
            if (distributeOption == null)
                throw new ArgumentNullException("DistributeOption", "Db2DistributionClause must not contain null members.");

            if (value == null)
                throw new ArgumentNullException("Value", "Db2DistributionClause must not contain null members.");

            return true;
        }

        /// <summary>
        /// The serializer builds through this overload, which records no location and skips the
        /// null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2DistributionClause(Db2Distribution distributeOption, Db2DistributionClauseValue value, int __filler) : base(0)
        {
            this.DistributeOption = distributeOption;
            this.Value = value;
        }

        [ExcludeFromCodeCoverage]
        internal Db2DistributionClause(Db2Distribution distributeOption, Db2DistributionClauseValue value, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(distributeOption, value) ? distributeOption : null, value)
        {
        }

        /// <summary>
        /// Passing false marks a normal node at the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2DistributionClause(ref LocationInfo locationInfo, Db2Distribution distributeOption, Db2DistributionClauseValue value) : base(ref locationInfo, false)
        {
            this.DistributeOption = distributeOption;
            this.Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected Db2DistributionClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2DistributionClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Creates an error node at the location, with both children left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2DistributionClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2DistributionClause(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region Base class member overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.DistributionClause; } }

        /// <summary>
        /// Index 0 is the distribution and index 1 the value. Other indexes throw, matching a
        /// SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(this.DistributeOption);
            if (index == 1)
                return slot.Fill(this.Value);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Each null argument keeps this node's child. For example, Copy(value: v) yields a node
        /// with the same DistributeOption and v as its Value. The result is then handed to
        /// TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2DistributionClause Copy(Db2Distribution distributeOption = null, Db2DistributionClauseValue value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = Db2Emit.Instance.CreateDistributionClause(distributeOption ?? this.DistributeOption, value ?? this.Value);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies ctx to both children in slot order and builds a fresh node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return
                Db2Emit.Instance.CreateDistributionClause(
                    ctx.Apply(this.DistributeOption),
                    ctx.Apply(this.Value)
                    );
        }
        
        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2DistributionClause>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(Db2DistributionClause node, SerializerContext ctx)
            {
                ctx.Write(node.DistributeOption);
                ctx.Write(node.Value);
            }

            /// <summary>
            /// Reads in the order WriteChildren wrote and casts each record to its child type
            /// before calling the filler constructor, which performs no null checks.
            /// </summary>
            protected override Db2DistributionClause CreateObject(SerializerContext ctx)
            {
                return
                    new Db2DistributionClause(
                        (Db2Distribution)ctx.Read(),
                        (Db2DistributionClauseValue)ctx.Read(),
                        0
                );
            }
        }

        private const long uniqueKey = 639276723740149835L;

        #endregion

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2DistributionClause>
        {
            /// <summary>
            /// Writes the origin's children straight into each Member's Value instead of going
            /// through the property setters. As a result, neither the setters' null checks nor
            /// SetValue are involved here.
            /// </summary>
            public Builder(Db2DistributionClause origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    distributeOption.Value = origin.DistributeOption;
                    value.Value = origin.Value;
                }
            }

            public override int TypeId { get { return Db2Constants.DistributionClause; } }

            /// <summary>
            /// Holds DistributeOption either as a node set through the property or as a builder
            /// attached through the builder methods below.
            /// </summary>
            private Member<Db2Distribution> distributeOption;

            public Db2Distribution DistributeOption
            {
                get { return distributeOption.Value; }
                set 
                {
                    // The throw expression refuses null whether or not there is an origin.
                    // SetValue receives this builder as its second argument.
                    distributeOption.SetValue(value ?? throw new ArgumentNullException("value", "DistributeOption value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a child builder for this slot from the given factory, typed as TBuilder. TNode
            /// may be any Db2Distribution subtype.
            /// </summary>
            public TBuilder GetDistributeOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where  TNode : Db2Distribution
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref distributeOption);
            }

            public void SetDistributeOptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Db2Distribution
            {
                distributeOption.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy over this slot. The slot is reached through a ref-returning lambda,
            /// so the proxy works on the builder's own field.
            /// </summary>
            public MemberProxy<Db2Distribution> GetDistributeOptionSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.distributeOption);
            }
            /// <summary>
            /// This slot works the same way as distributeOption, with Db2DistributionClauseValue as
            /// its type.
            /// </summary>
            private Member<Db2DistributionClauseValue> value;

            public Db2DistributionClauseValue Value
            {
                get { return value.Value; }
                set 
                {
                    // Inside this setter, value is the incoming node, so the field has to be
                    // reached as this.value.
                    this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this);
                }
            }

            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where  TNode : Db2DistributionClauseValue
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref value);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Db2DistributionClauseValue
            {
                this.value.SetBuilder(builder, this);
            }

            public MemberProxy<Db2DistributionClauseValue> GetValueSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.value);
            }

            /// <summary>
            /// With an origin, each slot's GetValue result goes to Copy, where a null keeps the
            /// origin's child. Without an origin, Db2Emit builds the node, and a missing child's
            /// ArgumentNullException is rethrown as the missing-member exception.
            /// </summary>
            protected override Db2DistributionClause BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(distributeOption.GetValue(), value.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return Db2Emit.Instance.DistributionClause(
                        this.distributeOption.GetValue(),
                        this.value.GetValue()
                    );
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
