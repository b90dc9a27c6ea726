/*
 * Represents a window frame bound of the form value FOLLOWING, as a kind of SqlWindowFrameStart
 * with an expression child UnsignedValue and a Following keyword. The internal constructors reject
 * null children, while the filler overload the serializer uses does not. Copy can swap the value
 * but always reuses this node's Following keyword. The Builder stores the value in a
 * BaseBuilder.Member, which can hold either a node or a nested builder. BuildImpl resolves that
 * member with GetValue before copying the origin or calling SqlEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Data;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.AnsiSql.AST{
    public class SqlWindowFrameFollowing : SqlWindowFrameStart {
        public readonly SqlExpr UnsignedValue;
        public readonly SqlKeyword Following;
    
        public const string NodeName = "WindowFrameFollowing";
    
        private static SqlWindowFrameFollowing.NodeFactory factory;
    
        private const long uniqueKey = 639276723486595434L;
    
        [ExcludeFromCodeCoverage]
        internal SqlWindowFrameFollowing(SqlExpr unsignedValue, SqlKeyword following) : 
            this(MemberValidation(unsignedValue, following) ? unsignedValue : null, following, 0) {
        }
    
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr unsignedValue, SqlKeyword following) {
            // Names the first missing member, checking UnsignedValue before Following; if both are
            // null, "UnsignedValue" is reported.
            var missingMemberName = unsignedValue == null ? "UnsignedValue" : following == null ? "Following" : null;
            if (missingMemberName != null) throw new ArgumentNullException(missingMemberName, "SqlWindowFrameFollowing must not contain null members.");
            return true;
        }
    
        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameFollowing(SqlExpr unsignedValue, SqlKeyword following, int __filler) : base(0) {
            
            this.UnsignedValue = unsignedValue;
            this.Following = following;
        }
    
        [ExcludeFromCodeCoverage]
        internal SqlWindowFrameFollowing(SqlExpr unsignedValue, SqlKeyword following, ref LocationInfo locationInfo) : 
            this(ref locationInfo, MemberValidation(unsignedValue, following) ? unsignedValue : null, following) {
        }
    
        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameFollowing(ref LocationInfo locationInfo, SqlExpr unsignedValue, SqlKeyword following) : base(ref locationInfo, false) {
            this.UnsignedValue = unsignedValue;
            this.Following = following;
        
        }
        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameFollowing(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlWindowFrameFollowing(Sequence<PlainAtom> text) : base(text) {
        }
        /// <summary>
        /// Builds an error node with isError true; UnsignedValue and Following are not assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlWindowFrameFollowing(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameFollowing(PlainAtom node) : base(node) {
        }
    
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.WindowFrameFollowing;
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(this.UnsignedValue);
                case 1: return slot.Fill(this.Following);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
    
        [ExcludeFromCodeCoverage]
        public static Factory<SqlWindowFrameFollowing, SqlWindowFrameFollowing.Builder> Factory { get => factory ?? (factory = new NodeFactory()); }
        
    
        [ExcludeFromCodeCoverage]
        public SqlWindowFrameFollowing Copy(SqlExpr unsignedValue = default, ICopyTrackerTokenSource trackerTokenSource = default) {
            var result = SqlEmit.Instance.CreateWindowFrameFollowing(unsignedValue ?? this.UnsignedValue, this.Following);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
    
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Both children pass through the replacer, including the keyword, which Copy cannot
            // change.
            return SqlEmit.Instance.CreateWindowFrameFollowing(ctx.Apply(this.UnsignedValue), ctx.Apply(this.Following));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlWindowFrameFollowing, Builder> {
            protected override SqlWindowFrameFollowing CreateErrorNode(ref LocationInfo location)
                => new SqlWindowFrameFollowing(ref location);
            
            protected override SqlWindowFrameFollowing CreateErrorNode(Sequence<PlainAtom> text)
                => new SqlWindowFrameFollowing(text);
            
            public override SqlWindowFrameFollowing.Builder CreateBuilder(SqlWindowFrameFollowing node) {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlWindowFrameFollowing> {
            public override long Key => uniqueKey;
    
            protected override void WriteChildren(SqlWindowFrameFollowing node, SerializerContext ctx) {
                // Written as value then keyword; CreateObject must read them in this same order.
                ctx.Write(node.UnsignedValue);
                ctx.Write(node.Following);
            }
    
            protected override SqlWindowFrameFollowing CreateObject(SerializerContext ctx) {
                // Left-to-right argument evaluation binds the first Read to the expression and the
                // second to the keyword. The filler overload skips the null check.
                return new SqlWindowFrameFollowing((SqlExpr)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }
    
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlWindowFrameFollowing> {
            public Builder(SqlWindowFrameFollowing origin = default) : base(origin) {
                if(origin != null) {
                    // Only the value is seeded from the origin; the builder has no member for the
                    // Following keyword.
                    this.unsignedValue.Value = origin.UnsignedValue;
                }
            }
            
            public override int TypeId => SqlConstants.WindowFrameFollowing;
    
    
            private BaseBuilder.Member<SqlExpr> unsignedValue;
            public SqlExpr UnsignedValue { 
                get => unsignedValue.Value;
                // Null is always rejected here, even with an Origin. The builder passes itself to
                // SetValue along with the new value.
                set => unsignedValue.SetValue(value ?? throw new ArgumentNullException(nameof(value), "UnsignedValue value can't be null."), this);
            }
    
            /// <summary>
            /// Returns a nested builder for the value, created through the given factory. Passing
            /// the member by ref lets the helper store that builder in it, so BuildImpl's GetValue
            /// sees its result.
            /// </summary>
            public TBuilder GetUnsignedValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref unsignedValue);
            
            /// <summary>
            /// Attaches an existing builder to the value member in place of a finished node.
            /// </summary>
            public void SetUnsignedValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr =>
                this.unsignedValue.SetBuilder(builder, this);
            
                /// <summary>
                /// The proxy reaches the member field by reference, so writes through it change
                /// this builder's own member rather than a copy.
                /// </summary>
                public MemberProxy<SqlExpr> GetUnsignedValueSlot() => CreateMemberProxy(this, ctx => ref ctx.unsignedValue);
        
            protected override SqlWindowFrameFollowing BuildImpl() {
                if (this.Origin != null)
                {
                    // GetValue gives the member's current value, and Copy replaces the origin's
                    // value only when that result is non-null.
                    return this.Origin.Copy(unsignedValue: this.unsignedValue.GetValue(), trackerTokenSource: this.CopyTrackerToken);
                }
                else
                {
                    try {
                        // Only the value and comments are passed, since the builder has no
                        // Following member. A missing-member ArgumentNullException becomes the
                        // builder's missing-member exception.
                        return SqlEmit.Instance.WindowFrameFollowing(unsignedValue: this.unsignedValue.GetValue(), this.Comments);
                    } catch (ArgumentNullException ex) {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
