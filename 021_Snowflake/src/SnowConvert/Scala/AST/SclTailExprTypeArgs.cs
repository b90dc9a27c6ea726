/*
 * Defines a syntax-tree node whose only child is an SclTypeArgs, together with its factory,
 * serializer and builder. The validating constructors reject a null child before storing it;
 * error-node constructors leave it null. Tree walkers reach the child at slot 0, and GetName
 * delegates to it. Copy rebuilds the child through its own Copy, while Replace applies a replacer
 * context to it. The Builder always emits a fresh node through SclEmit, even when it was seeded
 * from an existing one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclTailExprTypeArgs : SclTailExpr
    {
        /// <summary>
        /// Set only in constructors; null on error nodes.
        /// </summary>
        public readonly SclTypeArgs TypeArgs;

        public const string NodeName = "TailExprTypeArgs";

        static Factory181 factory;
        /// <summary>
        /// Returned as the nested Serializer's Key.
        /// </summary>
        const long uniqueKey = 637673219065253608L;
        /// <summary>
        /// Delegates to the child, so it needs a node with TypeArgs set.
        /// </summary>
        public override string GetName()
        {
            return TypeArgs.GetName();
        }

        /// <summary>
        /// Validation runs in the chained call's arguments, so a null throws before any field is
        /// set; the ternary always yields typeArgs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclTailExprTypeArgs(SclTypeArgs typeArgs) : this(MemberValidation(typeArgs) ? typeArgs : null, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclTypeArgs typeArgs)
        {
            var nullArgName = typeArgs == null ? "TypeArgs" : null;
            if (nullArgName != null)
            {
                throw new ArgumentNullException(nullArgName, "SclTailExprTypeArgs must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int only tells this overload apart from the validating one; the serializer calls it
        /// to store without checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclTailExprTypeArgs(SclTypeArgs typeArgs, int __filler) : base(0)
        {
            this.TypeArgs = typeArgs;
        }

        [ExcludeFromCodeCoverage]
        internal SclTailExprTypeArgs(SclTypeArgs typeArgs, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(typeArgs) ? typeArgs : null)
        {
        }
        
        /// <summary>
        /// Passes false for the error flag and stores the validated child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclTailExprTypeArgs(ref LocationInfo locationInfo, SclTypeArgs typeArgs) : base(ref locationInfo, false)
        {
            this.TypeArgs = typeArgs;
        }

        /// <summary>
        /// Error node with a location and a given error flag; TypeArgs stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclTailExprTypeArgs(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node from raw text, used by Factory181.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclTailExprTypeArgs(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Location-only error node, with the base error flag set to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclTailExprTypeArgs(ref LocationInfo locationInfo
            ) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclTailExprTypeArgs(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.TailExprTypeArgs; } }

        /// <summary>
        /// Only index 0 is valid, matching SlotCount of 1; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.TypeArgs);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } } 

        [ExcludeFromCodeCoverage]
        public static new Factory<SclTailExprTypeArgs, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory181());
            }
        }

        /// <summary>
        /// Takes SclTypes rather than SclTypeArgs: the child is always copied by TypeArgs.Copy,
        /// with types and the token source passed through. The outer node is then linked to this
        /// one by TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclTailExprTypeArgs Copy(SclTypes types = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res = SclEmit.Instance.CreateTailExprTypeArgs(this.TypeArgs.Copy(types, trackerTokenSource));
            this.TrackCopy(res, trackerTokenSource);
            return res;
        }

        /// <summary>
        /// Runs the replacer over the child and wraps the result in a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateTailExprTypeArgs(ctx.Apply<SclTypeArgs>(TypeArgs));
        }

        [ExcludeFromCodeCoverage]
        class Factory181 : Factory<SclTailExprTypeArgs, Builder>
        {
            protected override SclTailExprTypeArgs CreateErrorNode(ref LocationInfo location)
            {
                return new SclTailExprTypeArgs(ref location);
            }

            protected override SclTailExprTypeArgs CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclTailExprTypeArgs(text);
            }

            public override Builder CreateBuilder(SclTailExprTypeArgs node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclTailExprTypeArgs>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// One child written; CreateObject reads it back in the same position.
            /// </summary>
            protected override void WriteChildren(SclTailExprTypeArgs node, SerializerContext ctx)
            {
                ctx.Write(node.TypeArgs);
            }

            protected override SclTailExprTypeArgs CreateObject(SerializerContext ctx)
            {
                return new SclTailExprTypeArgs((SclTypeArgs)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SclTailExprTypeArgs>
        {
            /// <summary>
            /// Holds either the child node or a nested builder for it.
            /// </summary>
            Member<SclTypeArgs> typeArgs;

            
            /// <summary>
            /// The origin only seeds the member here; BuildImpl does not consult Origin afterwards.
            /// </summary>
            public Builder(SclTailExprTypeArgs origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.typeArgs.Value = origin.TypeArgs;
                }
            }

            public override int TypeId { get { return SclConstants.TailExprTypeArgs; } }

            public SclTypeArgs TypeArgs
            {
                get
                {
                    return this.typeArgs.Value;
                }
                set
                {
                    // Null is rejected before it reaches the member.
                    this.typeArgs.SetValue(
                        value ?? throw new ArgumentNullException("value", "TypeArgs value can't be null."),
                        this);
                }
            }
            /// <summary>
            /// Returns a builder for the child from the given factory, stored in the typeArgs
            /// member by reference.
            /// </summary>
            public TBuilder GetTypeArgsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclTypeArgs
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.typeArgs);
            }

            /// <summary>
            /// Same as the generic overload, using SclTypeArgs.Factory.
            /// </summary>
            public SclTypeArgs.Builder GetTypeArgsBuilder()
            {
                return this.GetTypeArgsBuilder(SclTypeArgs.Factory);
            }

            public void SetTypeArgsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclTypeArgs
            {
                this.typeArgs.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the field through a ref-returning lambda, so edits through it
            /// change this builder's member.
            /// </summary>
            public MemberProxy<SclTypeArgs> GetTypeArgsSlot()
            {
                return CreateMemberProxy(this, (builder => ref builder.typeArgs));
            }

            /// <summary>
            /// There is no origin branch, so no Copy or TrackCopy link is made and a new node is
            /// always emitted. A missing child shows up as ArgumentNullException and is rethrown as
            /// the missing-member exception.
            /// </summary>
            protected override SclTailExprTypeArgs BuildImpl()
            {
                try
                {
                    return SclEmit.Instance.TailExprTypeArgs(typeArgs: typeArgs.GetValue());
                }
                catch (ArgumentNullException argNullEx)
                {
                    throw GetMissingMemberException(argNullEx);
                }
            }
        }
    }
}
