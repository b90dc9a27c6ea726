/*
 * Defines the syntax-tree node for a single expression that wraps one block-expression child,
 * along with the code that creates, copies, serializes and rebuilds it. The public constructors
 * check the child for null and then hand off to protected constructors that only store it. Copy,
 * Replace and the Builder create new nodes through SclEmit.Instance rather than editing this node,
 * and the readonly child field is never changed after construction. The Serializer writes and
 * reads the single child through a SerializerContext, and GetSlot and SlotCount expose the child
 * as slot 0.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// The node has exactly one child slot, BlockExpr. On error nodes built from a location or from
    /// text, that slot stays null.
    /// </summary>
    public class SclSingleExprBlockExpr : SclSingleExpr
    {
        
        /// <summary>
        /// Child slot accessor
        /// </summary>
        public readonly SclBlockExpr BlockExpr;
        
        /// <summary>
        /// Name of the node type
        /// </summary>
        public const string NodeName = "SingleExprBlockExpr";
        
        #region Factory
        
        /// <summary>
        /// Created on first access through the Factory property and reused on later accesses.
        /// </summary>
        private static Factory168 factory;

        /// <summary>
        /// The `new` modifier hides the base class's Factory member, so callers get a factory typed
        /// to this node and its Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<SclSingleExprBlockExpr, SclSingleExprBlockExpr.Builder> Factory => factory ?? (factory = new Factory168());

        [ExcludeFromCodeCoverage]
        private class Factory168 : Factory<SclSingleExprBlockExpr, Builder>
        {
            
            /// <summary>
            /// The location overload passes isError true to the base, so the node is flagged as an
            /// error and has no child.
            /// </summary>
            protected override SclSingleExprBlockExpr CreateErrorNode(ref LocationInfo location)
            {
                return new SclSingleExprBlockExpr(ref location);
            }
            
            protected override SclSingleExprBlockExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclSingleExprBlockExpr(text);
            }
            
            /// <summary>
            /// Starts a builder from an existing node, so a build produces a copy of that node
            /// rather than a node from scratch.
            /// </summary>
            public override Builder CreateBuilder(SclSingleExprBlockExpr node)
            {
                return new Builder(node);
            }
        }
        #endregion
        
        #region Node class boilerplate (generated code)
        
        /// <summary>
        /// Must equal the Builder's TypeId, since both name this node kind with the same
        /// SclConstants entry.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.SingleExprBlockExpr;
        #endregion
        
        #region Copy infrastructure
        
        /// <summary>
        /// Passing null or omitting blockExpr keeps the current child, so Copy() gives a new node
        /// with the same child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclSingleExprBlockExpr Copy(SclBlockExpr blockExpr = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            SclSingleExprBlockExpr result = SclEmit.Instance.CreateSingleExprBlockExpr( blockExpr ?? BlockExpr);
            
            // Records the new node as a copy through the optional tracker token source before
            // returning it.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion
        
        #region Serialization infrastructure
        
        /// <summary>
        /// Returned as the serializer's Key, tying stored data to this node's Serializer.
        /// </summary>
        private const long uniqueKey = 637673044714254774L;
        
        /// <summary>
        /// Class responsable of the serialization of nodes
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SclSingleExprBlockExpr> 
        {
            
            public override long Key => uniqueKey;
            
            /// <summary>
            /// The write order must match the read order in CreateObject, which reads a single
            /// value and casts it to SclBlockExpr.
            /// </summary>
            protected override void WriteChildren(SclSingleExprBlockExpr node, SerializerContext ctx)
            {
                
                ctx.Write(node.BlockExpr);
                
            }
            
            /// <summary>
            /// Uses the constructor with the int filler argument, which stores the child without
            /// running MemberValidation.
            /// </summary>
            protected override SclSingleExprBlockExpr CreateObject(SerializerContext ctx)
            {
                return new SclSingleExprBlockExpr(
                    
                    (SclBlockExpr)ctx.Read(),
                    0
                
                );
            }
        }
        #endregion
        
        #region Constructors
        
        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes
        /// blockExpr on. It lets the null check run inside the constructor initializer, before the
        /// storing constructor does.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSingleExprBlockExpr(SclBlockExpr blockExpr)
            
            : this(MemberValidation( blockExpr) ? blockExpr : default, 0)
            
        {
            
        }
        
        /// <summary>
        /// Maps a null child to its property name and throws ArgumentNullException with that name.
        /// A non-null child returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclBlockExpr blockExpr)
        {
            string argumentNullPropertyName =
                
                blockExpr == null ? "BlockExpr" : null;
            if (!(argumentNullPropertyName is null))
            {
                throw new ArgumentNullException(argumentNullPropertyName, "SclSingleExprBlockExpr must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The unused __filler argument gives this overload a different signature from the internal
        /// one-argument constructor, so callers can store the child without validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclSingleExprBlockExpr(
            
            SclBlockExpr blockExpr,
            int __filler)
            : base(0)
        {
            
            BlockExpr = blockExpr;
            
        }
        
        /// <summary>
        /// Same validation trick as the one-argument constructor, but it keeps source location
        /// information by going through the location-aware constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSingleExprBlockExpr(SclBlockExpr blockExpr, ref LocationInfo locationInfo)
            : this(ref locationInfo, 
                MemberValidation( blockExpr) ? blockExpr : default
            ) {}
        
        [ExcludeFromCodeCoverage]
        protected SclSingleExprBlockExpr(
            ref LocationInfo locationInfo,
            
                SclBlockExpr blockExpr
            )
            : base(ref locationInfo, false)
        {
            
            BlockExpr = blockExpr;
            
        }
        
        /// <summary>
        /// Lets subclasses pick the error flag explicitly. No child is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclSingleExprBlockExpr(ref LocationInfo locationInfo, bool isError) 
            : base(ref locationInfo, isError)
        {
            
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SclSingleExprBlockExpr(Sequence<PlainAtom> text)
            : base(text)
        {
            
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SclSingleExprBlockExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            
        }
        
        [ExcludeFromCodeCoverage]
        protected SclSingleExprBlockExpr(PlainAtom node)
            : base(node)
        {
        }
        #endregion
        
        #region Node getter
        
        /// <summary>
        /// Index 0 is the only valid slot and returns BlockExpr. Any other index throws, in line
        /// with SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            
            if (index == 0) return slot.Fill(
                
                BlockExpr
                
                );
            
            throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        #endregion
        
        #region Replace infrastructure
        
        /// <summary>
        /// Each child is passed through ctx.Apply and the result is built as a new node, so this
        /// node stays as it was.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateSingleExprBlockExpr(
                ctx.Apply(BlockExpr)
            
            );
        }
        #endregion
        
        #region Builder
        
        /// <summary>
        /// Represents a builder of the <see cref="SclSingleExprBlockExpr" />
        ///  type
        /// </summary> 
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclSingleExprBlockExpr>
        {
            /// <summary>
            /// BlockExpr backing member
            /// </summary>
            private BaseBuilder.Member<SclBlockExpr> blockExpr;
            
            /// <summary>
            /// Creates an instance of the <see cref="SclSingleExprBlockExpr.Builder" />
            ///  class
            /// </summary>
            /// <param name="origin">Copy origin node</param>
            public Builder(SclSingleExprBlockExpr origin = null) : base(origin)
            {
                // A builder with an origin starts with the origin's child. Without an origin, the
                // slot starts empty.
                if (!(origin is null))
                {
                    this.blockExpr.Value = origin.BlockExpr;
                }
            }
            
            public override int TypeId
            {
                get { return SclConstants.SingleExprBlockExpr; }
            }
            
            /// <summary>
            /// Get or set the BlockExpr value
            /// </summary>
            public SclBlockExpr BlockExpr
            {
                get { return this.blockExpr.Value; }
                set 
                {
                    // Null is rejected even when an origin exists, so the Copy default of "keep
                    // the old child" cannot be reached from here.
                    this.blockExpr.SetValue(value ?? throw new ArgumentNullException("value", "BlockExpr value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Allows for easy setting of nested builders for the BlockExpr node
            ///  property
            /// </summary>
            public TBuilder GetBlockExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclBlockExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder for the child slot, created by the given factory and
                // stored in the blockExpr member.
                return GetBuilder<SclBlockExpr, TNode, TBuilder>(factory, ref this.blockExpr);
            }
            
            public void SetBlockExprBuilder<TNode>(IAstBuilder<TNode> builder) 
                where TNode : SclBlockExpr
            {
                this.blockExpr.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Returns a proxy object to be used when the property slot BlockExpr is
            ///  needed
            /// </summary>
            public MemberProxy<SclBlockExpr> GetBlockExprSlot()
            {
                // The proxy reads and writes the builder's blockExpr member by reference.
                return CreateMemberProxy(this, builder => ref builder.blockExpr);
            }
            
            protected override SclSingleExprBlockExpr BuildImpl()
            {
                // With an origin, the build becomes Origin.Copy, which copies the current slot
                // value and passes the builder's copy-tracker token.
                if (!(Origin is null))
                {
                    return Origin.Copy(
                        this.blockExpr.GetValue()
                        , CopyTrackerToken
                    );
                }
                
                try
                {
                    return SclEmit.Instance.SingleExprBlockExpr(
                        this.blockExpr.GetValue()
                        
                    );
                }
                catch (ArgumentNullException exception)
                {
                    // A missing child surfaces as an ArgumentNullException and is turned into the
                    // exception from GetMissingMemberException.
                    throw GetMissingMemberException(exception);
                }
            }
        }
        #endregion
    }
}
