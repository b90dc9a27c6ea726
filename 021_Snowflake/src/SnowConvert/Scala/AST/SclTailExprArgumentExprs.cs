/*
 * Defines a syntax-tree node whose only child is an SclArgumentExprs, together with its factory,
 * serializer and builder. The internal constructors pass the child through MemberValidation, which
 * throws on null before a protected constructor stores it; error-node constructors skip that step
 * and leave Arguments null. Tree walkers reach the child through SlotCount and GetSlot at index 0.
 * Copy and Replace never change this node but emit a new one through SclEmit. The Builder either
 * copies an origin node or emits a fresh one, and the serializer writes and reads back the one
 * child in the same order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclTailExprArgumentExprs : SclTailExpr
    {
        /// <summary>
        /// Set only in a constructor; non-null on nodes from the validating constructors, null on
        /// error nodes.
        /// </summary>
        public readonly SclArgumentExprs Arguments;

        public const string NodeName = "TailExprArgumentExprs";

        /// <summary>
        /// Created on first read of the Factory property and reused afterwards.
        /// </summary>
        static Factory179 factory;
        /// <summary>
        /// Returned as the nested Serializer's Key.
        /// </summary>
        const long uniqueKey = 637673048235845756L;
        /// <summary>
        /// Calls into Arguments, so it must only be used on a node that has one; an error node has
        /// Arguments null.
        /// </summary>
        public string[] GetArgumentsNames()
        {
            // A null result from the child becomes an empty array, so callers can loop over the
            // result without a null check.
            return Arguments.GetArgumentsNames() ?? new string[] {};
        }

        /// <summary>
        /// MemberValidation runs inside the chained call's arguments, so a null child throws before
        /// any field is set; the ternary always yields arguments because validation returns true or
        /// throws. The 0 picks the protected storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclTailExprArgumentExprs(SclArgumentExprs arguments) : this(MemberValidation(arguments) ? arguments : null, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclArgumentExprs arguments)
        {
            // The name becomes the exception's parameter name.
            var nullArgName = arguments == null ? "Arguments" : null;
            if (nullArgName != null)
            {
                throw new ArgumentNullException(nullArgName, "SclTailExprArgumentExprs must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int only tells this overload apart from the validating one with the same
        /// first parameter; the serializer calls it directly to skip validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclTailExprArgumentExprs(SclArgumentExprs arguments, int __filler) : base(0)
        {
            this.Arguments = arguments;
        }

        /// <summary>
        /// Same validation as the plain internal constructor, but the node also keeps its source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclTailExprArgumentExprs(SclArgumentExprs arguments, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(arguments) ? arguments : null)
        {
        }
        
        /// <summary>
        /// Passes false for the error flag, marking this as a well-formed node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclTailExprArgumentExprs(ref LocationInfo locationInfo, SclArgumentExprs arguments) : base(ref locationInfo, false)
        {
            this.Arguments = arguments;
        }

        /// <summary>
        /// Error node with a location; Arguments is left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclTailExprArgumentExprs(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; Factory179 uses it, and Arguments stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclTailExprArgumentExprs(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Location-only error node; the base receives true as its error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclTailExprArgumentExprs(ref LocationInfo locationInfo
            ) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclTailExprArgumentExprs(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.TailExprArgumentExprs; } }

        /// <summary>
        /// Only index 0 is valid, matching SlotCount of 1; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.Arguments);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } } 

        [ExcludeFromCodeCoverage]
        public static new Factory<SclTailExprArgumentExprs, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory179());
            }
        }

        /// <summary>
        /// A null arguments means keep the current child, so Copy cannot clear it. TrackCopy links
        /// the new node to this one, using the token source when one is given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclTailExprArgumentExprs Copy(SclArgumentExprs arguments = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res = SclEmit.Instance.CreateTailExprArgumentExprs((arguments ?? this.Arguments));
            this.TrackCopy(res, trackerTokenSource);
            return res;
        }

        /// <summary>
        /// Runs the replacer context over the child and wraps whatever it returns in a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateTailExprArgumentExprs(ctx.Apply<SclArgumentExprs>(Arguments));
        }

        /// <summary>
        /// Supplies error nodes for a location or raw text, and a Builder seeded from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class Factory179 : Factory<SclTailExprArgumentExprs, Builder>
        {
            protected override SclTailExprArgumentExprs CreateErrorNode(ref LocationInfo location)
            {
                return new SclTailExprArgumentExprs(ref location);
            }

            protected override SclTailExprArgumentExprs CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclTailExprArgumentExprs(text);
            }

            public override Builder CreateBuilder(SclTailExprArgumentExprs node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclTailExprArgumentExprs>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes exactly one child; CreateObject must read back the same count in the same
            /// order.
            /// </summary>
            protected override void WriteChildren(SclTailExprArgumentExprs node, SerializerContext ctx)
            {
                ctx.Write(node.Arguments);
            }

            protected override SclTailExprArgumentExprs CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a null read back is stored without validation.
                return new SclTailExprArgumentExprs((SclArgumentExprs)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SclTailExprArgumentExprs>
        {
            /// <summary>
            /// Member can hold either a finished node or a nested builder for it, set through
            /// SetValue or SetBuilder.
            /// </summary>
            Member<SclArgumentExprs> arguments;

            
            /// <summary>
            /// With an origin, the member starts from the origin's child, so an untouched builder
            /// rebuilds an equal node.
            /// </summary>
            public Builder(SclTailExprArgumentExprs origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.arguments.Value = origin.Arguments;
                }
            }

            public override int TypeId { get { return SclConstants.TailExprArgumentExprs; } }

            public SclArgumentExprs Arguments
            {
                get
                {
                    return this.arguments.Value;
                }
                set
                {
                    // Null is rejected here, before it can reach the member.
                    this.arguments.SetValue(
                        value ?? throw new ArgumentNullException("value", "Arguments value can't be null."),
                        this);
                }
            }
            /// <summary>
            /// Hands out a builder for the child from the given factory, kept in the arguments
            /// member by reference.
            /// </summary>
            public TBuilder GetArgumentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclArgumentExprs
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.arguments);
            }

            public void SetArgumentsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclArgumentExprs
            {
                this.arguments.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the field through a ref-returning lambda, so edits through it
            /// change this builder's member.
            /// </summary>
            public MemberProxy<SclArgumentExprs> GetArgumentsSlot()
            {
                return CreateMemberProxy(this, (builder => ref builder.arguments));
            }

            /// <summary>
            /// With an origin, the result is a Copy of it that carries the copy-tracking token;
            /// without one, a new node is emitted. A missing child shows up as
            /// ArgumentNullException and is rethrown as the missing-member exception.
            /// </summary>
            protected override SclTailExprArgumentExprs BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(arguments: arguments.GetValue(), trackerTokenSource: this.CopyTrackerToken);
                }
                try
                {
                    return SclEmit.Instance.TailExprArgumentExprs(arguments: arguments.GetValue());
                }
                catch (ArgumentNullException argNullEx)
                {
                    throw GetMissingMemberException(argNullEx);
                }
            }
        }
    }
}
