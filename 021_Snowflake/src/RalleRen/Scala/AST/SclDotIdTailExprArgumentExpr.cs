/*
 * Represents a syntax node whose only child is an argument list, together with the factory,
 * serializer and mutable builder that create it. Nodes come from three sources: the validating
 * internal constructors, the filler constructor used by deserialization, or error constructors
 * that leave Arguments unset. The builder either copies an origin node with a new argument list or
 * asks SclEmit for a fresh node. Copy and Replace also go through SclEmit rather than calling
 * constructors directly. GetSlot and SlotCount expose the single child to generic tree walkers by
 * index.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclDotIdTailExprArgumentExpr : SclDotIdTailExpr
    {
        public readonly SclArgumentExprs Arguments;

        /// <summary>
        /// Falls back to an empty array when the argument list reports no names, so callers can
        /// enumerate the result without a null check.
        /// </summary>
        public string[] GetArgumentsNames() => Arguments.GetArgumentsNames() ?? new string[0];

        public const string NodeName = "DotIdTailExprArgumentExpr";

        /// <summary>
        /// The ternary always yields arguments, because MemberValidation either returns true or
        /// throws; this lets the null check run inside the constructor chain before the protected
        /// constructor stores the field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclDotIdTailExprArgumentExpr(SclArgumentExprs arguments) : this(MemberValidation(arguments) ? arguments : null, 0)
        {
        }
        
        /// <summary>
        /// Throws ArgumentNullException naming the Arguments member when it is null, and otherwise
        /// returns true so it can sit inside a constructor initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclArgumentExprs arguments)
        {
            var argumentNull = arguments == null ? "Arguments" : null;
            if (argumentNull != null)
            {
                throw new ArgumentNullException(argumentNull, "SclDotIdTailExprArgumentExpr must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The unused int only separates this overload from the internal one; it stores arguments
        /// without validation, and the serializer's CreateObject calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclDotIdTailExprArgumentExpr(SclArgumentExprs arguments, int __filler)
            : base(default(int))
        {
            Arguments = arguments;
        }
        [ExcludeFromCodeCoverage]
        internal SclDotIdTailExprArgumentExpr(SclArgumentExprs arguments, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(arguments) ? arguments : null)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SclDotIdTailExprArgumentExpr(ref LocationInfo locationInfo, SclArgumentExprs arguments)
            : base(ref locationInfo, false)
        {
            Arguments = arguments;
        }

        /// <summary>
        /// This and the following error-node constructors leave Arguments null and hand the isError
        /// flag, the raw text or the atom to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclDotIdTailExprArgumentExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SclDotIdTailExprArgumentExpr(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SclDotIdTailExprArgumentExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SclDotIdTailExprArgumentExpr(PlainAtom node) : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.DotIdTailExprArgumentExpr;
        /// <summary>
        /// Index 0 is the only valid slot, matching SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Arguments);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        /// <summary>
        /// Created on first access and cached in the static factory field declared further down.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SclDotIdTailExprArgumentExpr, Builder> Factory => factory ??= new Factory102();

        /// <summary>
        /// A null arguments parameter means keep the current Arguments, so Copy() with no arguments
        /// clones the node; the new node is then passed to TrackCopy with the optional token
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclDotIdTailExprArgumentExpr Copy(SclArgumentExprs arguments = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SclEmit.Instance.CreateDotIdTailExprArgumentExpr(arguments ?? Arguments);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        /// <summary>
        /// Builds a new node from whatever ctx.Apply returns for the child instead of changing this
        /// node, whose field is readonly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateDotIdTailExprArgumentExpr(ctx.Apply(Arguments));
        }

        [ExcludeFromCodeCoverage]
        private class Factory102 : Factory<SclDotIdTailExprArgumentExpr, Builder>
        {
            protected override SclDotIdTailExprArgumentExpr CreateErrorNode(ref LocationInfo location)
            {
                return new SclDotIdTailExprArgumentExpr(ref location);
            }
            protected override SclDotIdTailExprArgumentExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclDotIdTailExprArgumentExpr(text);
            }
            
            public override Builder CreateBuilder(SclDotIdTailExprArgumentExpr node)
            {
                return new Builder(node);
            }
        }


        /// <summary>
        /// Exported as an ISerializerDelegate; WriteChildren and CreateObject must agree on the
        /// single child they write and read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclDotIdTailExprArgumentExpr>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(SclDotIdTailExprArgumentExpr node, SerializerContext ctx)
            {
                ctx.Write(node.Arguments);
            }

            protected override SclDotIdTailExprArgumentExpr CreateObject(SerializerContext ctx)
            {
                return new SclDotIdTailExprArgumentExpr((SclArgumentExprs)ctx.Read(), 0);
            }
        }
        private static Factory102 factory;
        /// <summary>
        /// Fixed key the serializer reports through its Key property.
        /// </summary>
        private const long uniqueKey = 637835330225265921L;

        /// <summary>
        /// Mutable builder; when given an origin it starts from the origin's Arguments, and
        /// building either copies the origin or creates a fresh node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<SclDotIdTailExprArgumentExpr>
        {
            private Member<SclArgumentExprs> arguments;
            
            
            public Builder(SclDotIdTailExprArgumentExpr origin = null) : base(origin)
            {
                if (origin != null)
                {
                    arguments.Value = origin.Arguments;
                }
            }
            
            public override int TypeId => SclConstants.DotIdTailExprArgumentExpr;
            
            public SclArgumentExprs Arguments
            {
                get => arguments.Value;
                // Null is rejected here, so the member stays unset only if no value was ever
                // assigned.
                set => arguments.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Arguments value can't be null."), this);
            }

            public TBuilder GetArgumentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclArgumentExprs where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref arguments);
            }

            public void SetArgumentsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclArgumentExprs
            {
                arguments.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Returns a proxy over the arguments member taken by reference, so writes through the
            /// proxy update this builder's own field.
            /// </summary>
            public MemberProxy<SclArgumentExprs> GetArgumentsSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.arguments);
            }
            
            /// <summary>
            /// With an origin, Copy keeps the origin's Arguments when the member yields null.
            /// Without an origin, any ArgumentNullException raised while creating the node is
            /// rewrapped by GetMissingMemberException.
            /// </summary>
            protected override SclDotIdTailExprArgumentExpr BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(arguments.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return SclEmit.Instance.DotIdTailExprArgumentExpr(arguments.GetValue());
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
