using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition; // MEF
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Represents a non-terminal grammar node, generated automatically from a grammar rule.
    /// The main attributes are listed below:
    /// Full name:		CommonSleep
    /// Source symbol:	CommonSleep
    /// </summary>
    public class TdsCommonSleep : TdsStat
    {
        /// <summary>
        /// Node name that almost corresponds to the grammar rule in which it is defined.
        /// It can be different if the grammar rules was modified to achieve one or various semantic predicates.
        /// </summary>
        public const string NodeName = "CommonSleep";

        // Grammar nodes composition rule:
        /// <summary>The member that represents the '&lt;TdsKeyword&gt;' element declared on rule 'CommonSleep'.</summary>
        public readonly TdsKeyword Sleep;
        /// <summary>The member that represents the '&lt;TdsLiteralExpr&gt;' element declared on rule 'CommonSleep'.</summary>
        public readonly TdsLiteralExpr Minutes;

        /// <summary>
        /// Used to get a node factory able to create new TdsCommonSleep instances, check errors and
        /// create node builders to check node completion.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// A constant that identifies how this type of node is serialized.
        /// </summary>
        const long uniqueKey = 639276723738864565L;

        /// <summary>
        /// Initialize a non-terminal node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsCommonSleep(TdsKeyword sleep, TdsLiteralExpr minutes)
            : this(MemberValidation(sleep, minutes) ? sleep : null, minutes, 0)
        {
        }
        
        /// <summary>
        /// Check members are non-null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsKeyword sleep, TdsLiteralExpr minutes)
        {
            // Sleep is checked first, so when both members are null the exception names Sleep.
            string name = sleep == null ? "Sleep" : minutes == null ? "Minutes" : null;
            if (name != null)
                throw new ArgumentNullException(name, "TdsCommonSleep must not contain null members.");

            return true;
        }

        /// <summary>
        /// Initialize a non-terminal node. This constructor must not be invoked directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonSleep(TdsKeyword sleep, TdsLiteralExpr minutes, int __filler)
            : base(0)
        {
            // No null checks are made here; the serializer relies on this constructor to rebuild
            // nodes from the stream.
            this.Sleep = sleep;
            this.Minutes = minutes;
        }

        // Constructor that takes explicit LocationInfo:
        /// <summary>
        /// Initialize a non-terminal node, attaching a location information to it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsCommonSleep(TdsKeyword sleep, TdsLiteralExpr minutes, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(sleep, minutes) ? sleep : null, minutes)
        {
        }

        /// <summary>
        /// Initialize a non-terminal node, attaching a location information to it.
        /// This constructor must not be invoked directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonSleep(ref LocationInfo locationInfo, TdsKeyword sleep, TdsLiteralExpr minutes)
            : base(ref locationInfo, false)
        {
            this.Sleep = sleep;
            this.Minutes = minutes;
        }

        /// <summary>
        /// Constructor for erroneous nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonSleep(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Constructor for error nodes without any context information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsCommonSleep(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Constructor for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsCommonSleep(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Constructor for terminal nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonSleep(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Gets a code that identifies the actual type of node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.CommonSleep; }
        }

        /// <summary>
        /// Initializes the slot with index 'index'. Its contents will be generic, a <see cref="Leaf"/> or a <see cref="Compound"/> element,
        /// depending on the actual slot contents.
        /// </summary>
        /// <param name="index">Slot index.</param>
        /// <param name="slot">Slot instance to be initialized.</param>
        /// <returns>A bitmask stored where the node is initialized.</returns>
        /// <exception cref="ArgumentException">The slot index is out of bounds.</exception>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The indexes must agree with SlotCount and the serializer order: Sleep at 0, Minutes
            // at 1.
            if (index == 0)
                return slot.Fill(Sleep);
            if (index == 1)
                return slot.Fill(Minutes);

            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Get the number of child slots of the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must stay equal to the indexes GetSlot accepts; asking for index 2 or above throws.
            get { return 2; }
        }

        #region Factory and Copy & Replace support
        /// <summary>
        /// Used to get a node factory able to create new TdsCommonSleep instances, check errors and
        /// create node builders to check node completion.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<TdsCommonSleep, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Initializes a new instance of <see cref="TdsCommonSleep"/> copying the members of the current instance, but replacing the values of the specific members received.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new TdsCommonSleep Copy(TdsLiteralExpr minutes = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Sleep cannot be replaced through Copy and is always carried over; a null minutes
            // argument keeps the current value.
            var node = TdsEmit.Instance.CreateCommonSleep(this.Sleep, minutes ?? this.Minutes);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Creates a new instance of <see cref="TdsCommonSleep"/>, replacing the new content applying the <see cref="Replacer{T}"/> received.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, the replacer may also substitute the Sleep keyword.
            return TdsEmit.Instance.CreateCommonSleep(ctx.Apply(Sleep), ctx.Apply(Minutes));
        }
        #endregion

        #region Node Factory - Creates new nodes, checks error status and creates a builder

        /// <summary>
        /// Private class that provides all these query operations concerning TdsCommonSleep nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdsCommonSleep, Builder>
        {
            /// <summary>
            /// Create a new erroneous node. Not intended for regular use.
            /// </summary>
            protected override TdsCommonSleep CreateErrorNode(ref LocationInfo location)
            {
                return new TdsCommonSleep(ref location);
            }

            /// <summary>
            /// Create a new erroneous node. Not intended for regular use.
            /// </summary>
            protected override TdsCommonSleep CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsCommonSleep(text);
            }

            /// <summary>
            /// Create a new builder instance from the given node. Not intended for regular use.
            /// </summary>
            public override Builder CreateBuilder(TdsCommonSleep node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serializer - Manages the node serialization

        /// <summary>
        /// Class that provides all the serialization operations concerning TdsCommonSleep nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsCommonSleep>
        {
            /// <summary>
            /// Gets a constant that identifies how this type of node is serialized.
            /// </summary>
            public override long Key
            {
                get { return TdsCommonSleep.uniqueKey; }
            }

            /// <summary>
            /// Writes the members of the current child nodes, from specific AST node instance (that inherits from the current Serializer)
            /// using the specified <see cref="SerializerContext"/>.
            /// </summary>
            protected override void WriteChildren(TdsCommonSleep node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject: Sleep first, then
                // Minutes.
                ctx.Write(node.Sleep);
                ctx.Write(node.Minutes);
            }

            /// <summary>
            /// Creates a partially initialized instance, using the specified <see cref="SerializerContext"/>.
            /// </summary>
            protected override TdsCommonSleep CreateObject(SerializerContext ctx)
            {
                // The filler constructor skips validation, so a null read from the stream is
                // stored as it is.
                return new TdsCommonSleep((TdsKeyword) ctx.Read(), (TdsLiteralExpr) ctx.Read(), 0);
            }
        }
        #endregion

        #region Builder - Allows creating new nodes, or keeping their structure

        /// <summary>
        /// Class used to create and/or complete new nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdsCommonSleep>
        {
            /// <summary>
            /// The builder holds no Sleep field, so an origin's keyword is used on copy and the
            /// emitter supplies one otherwise.
            /// </summary>
            BaseBuilder.Member<TdsLiteralExpr> minutes;

            /// <summary>
            /// Initializes a new instance of the <see cref="Builder"/> class, using the received <see cref="TdsCommonSleep"/> instance as origin.
            /// </summary>
            /// <param name="origin">Element from where the builder will be initialized. Can be null.</param>
            public Builder(TdsCommonSleep origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Minutes is required, so unlike an optional member it is copied without
                    // checking whether it is present.
                    this.minutes.Value = origin.Minutes;
                }
            }

            /// <summary>
            /// Gets a constant value that identifies the node built by the current instance.
            /// </summary>
            public override int TypeId
            {
                get { return TdsConstants.CommonSleep; }
            }

            /// <summary>
            /// Gets or sets the element of the '&lt;TdsLiteralExpr&gt;' rule.
            /// </summary>
            public TdsLiteralExpr Minutes
            {
                get { return minutes.Value; }
                // Null is rejected even when an origin exists, unlike the keyword setter of the
                // quote node.
                set { minutes.SetValue(value ?? throw new ArgumentNullException("value", "Minutes value can't be null."), this); }
            }

            /// <summary>
            /// Gets a builder instance for the '&lt;TdsLiteralExpr&gt;' member. If the member already exists,
            /// a new builder is created for it. If it doesn't exist yet, sets a new builder instance, using the given factory.
            /// </summary>
            public TBuilder GetMinutesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder) this).GetBuilder<TdsLiteralExpr, TNode, TBuilder>(factory, ref this.minutes);
            }

            /// <summary>
            /// Sets a builder for the '&lt;TdsLiteralExpr&gt;' member. For internal use only.
            /// </summary>
            public void SetMinutesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsLiteralExpr
            {
                this.minutes.SetBuilder(builder, this);
            }

            /// <summary>
            /// Get a <see cref="MemberProxy&lt;TdsLiteralExpr&gt;"/> that allows keeping the updated element of the '&lt;TdsLiteralExpr&gt;' slot.
            /// </summary>
            public MemberProxy<TdsLiteralExpr> GetMinutesSlot()
            {
                // The proxy binds to the field by reference, so writes through it change this
                // builder.
                return CreateMemberProxy(this, (builder) => ref builder.minutes);
            }

            /// <summary>
            /// Builds a new <see cref="TdsCommonSleep"/> using current builder element values. 
            /// </summary>
            protected override TdsCommonSleep BuildImpl()
            {
                if (Origin != null)
                {
                    // GetValue presumably prefers a nested builder's result; passing it to Copy
                    // keeps the origin's Sleep keyword.
                    return Origin.Copy(minutes.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Only the minutes value and the builder's comments are supplied here; the
                    // emitter provides the rest of the node.
                    return TdsEmit.Instance.CommonSleep(minutes.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ae)
                {
                    // The null-argument failure is rethrown as a missing-member error, so callers
                    // learn which member of the builder was never set.
                    throw GetMissingMemberException(ae);
                }
            }
        }
        #endregion
    }
}
