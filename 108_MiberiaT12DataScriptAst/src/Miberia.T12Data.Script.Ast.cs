/*
 * Defines two immutable syntax-tree nodes for a script grammar: a "thru" clause made of a keyword
 * and an optional literal position, and a required literal position optionally followed by such a
 * clause. Each node exposes its members as two ordered slots, copies and rewrites itself through
 * TdsEmit.Instance, and is written and read by a nested serializer that handles the required
 * member first and the optional one second. A nested Builder holds each member either as a
 * finished node or as a child builder, and builds from it either a copy of an origin node or a new
 * node. A static factory makes error nodes and builders.
 */
namespace Miberia.T12Data.Script.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.T12Data.Sql.Ast;
    using SnowFlake.Common.Script.Ast;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    
    
    public class TdsThru
        : TdsCompound, IAst
    {
        /// <summary>
        /// Required member; the validating constructors reject null here, but the unvalidated
        /// constructor and the error constructors can leave it null.
        /// </summary>
        public readonly TdsKeyword Thru;
        /// <summary>
        /// Optional literal position; absence is carried by the Option, not by null.
        /// </summary>
        public readonly Option<TdsLiteralExpr> Charpos;
        
        public const string NodeName = "Thru";
        
        /// <summary>
        /// Cached on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Identifies this node type to the serialization layer through Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723739109990;
        
        [ExcludeFromCodeCoverage()]
        internal TdsThru(TdsKeyword thru, Option<TdsLiteralExpr> charpos)
            : this(MemberValidation(thru) ? thru:null, charpos, 0)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(TdsKeyword thru)
        {
            // The parameter name reported is NodeName, which is "Thru", so the message names the
            // missing keyword member.
            string argName = thru == null ? NodeName : null;
            if ((argName != null))
            {
                throw new ArgumentNullException(argName, "TdsThru must not contain null members.");
            }
            return true;
        }
        
        [ExcludeFromCodeCoverage()]
        protected TdsThru(TdsKeyword thru, Option<TdsLiteralExpr> charpos, int __filler)
            : base(0)
        {
            this.Thru = thru;
            this.Charpos = charpos;
        }
        
        [ExcludeFromCodeCoverage()]
        internal TdsThru(TdsKeyword thru, Option<TdsLiteralExpr> charpos, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(thru) ? thru:null, charpos)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected TdsThru(ref LocationInfo locationInfo, TdsKeyword thru, Option<TdsLiteralExpr> charpos)
            : base(ref locationInfo, false)
        {
            this.Thru = thru;
            this.Charpos = charpos;
        }
        
        [ExcludeFromCodeCoverage()]
        protected TdsThru(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected internal TdsThru(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected internal TdsThru(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected TdsThru(PlainAtom node)
            : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return TdsConstants.Thru;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if ((index == 0))
            {
                return slot.Fill(this.Thru);
            }
            if ((index == 1))
            {
                // The Option fills the slot itself, so an absent position is handled by
                // Option.Fill rather than by a null check here.
                return this.Charpos.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public static Factory<TdsThru, Builder> Factory
        {
            get
            {
                if ((factory == null))
                {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public TdsThru Copy(Option<TdsLiteralExpr>? charpos = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdsThru copy = TdsEmit.Instance.CreateThru(this.Thru, (charpos != null ? charpos.Value : this.Charpos));
            // Records the new node as a copy of this one, using the optional token source.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes both members through the replacer context and makes a fresh node; the
            // optional member goes through the Option overload of Apply.
            return TdsEmit.Instance.CreateThru(ctx.Apply(this.Thru), ctx.Apply(this.Charpos));
        }
        
        [ExcludeFromCodeCoverage()]
        private class NodeFactory
            : Factory<TdsThru, Builder>
        {
            protected override TdsThru CreateErrorNode(ref LocationInfo location)
            {
                return new TdsThru(ref location);
            }
            
            protected override TdsThru CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsThru(text);
            }
            
            public override Builder CreateBuilder(TdsThru node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : Compound.CompoundSerializer<TdsThru>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(TdsThru node, SerializerContext ctx)
            {
                ctx.Write(node.Thru);
                node.Charpos.Serialize(ctx);
            }
            
            protected override TdsThru CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so a stream holding a null keyword yields a
                // node with a null Thru and no exception.
                return new TdsThru(((TdsKeyword)(ctx.Read())), Option<TdsLiteralExpr>.Read(ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public class Builder
            : CompoundBuilder<TdsThru>
        {
            /// <summary>
            /// Holds either a finished literal or a child builder for the position; the builder has
            /// no member for the keyword.
            /// </summary>
            private Member<TdsLiteralExpr> charpos;
            
            public Builder(TdsThru origin = null)
                : base(origin)
            {
                // Copies the position only when the origin has one, so a builder over a node
                // without a position starts empty.
                if ((origin != null))
                {
                    if (origin.Charpos.HasValue)
                    {
                        this.charpos.Value = origin.Charpos.Value;
                    }
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TdsConstants.Thru;
                }
            }
            
            public TdsLiteralExpr Charpos
            {
                get
                {
                    return this.charpos.Value;
                }
                set
                {
                    // SetValue gets the builder itself, so the member can link the value to its
                    // owner; null is accepted here.
                    this.charpos.SetValue(value, this);
                }
            }
            
            public TBuilder GetCharposBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder for the position, made through the given factory and
                // kept in the charpos member.
                return ((IBaseBuilder)this).GetBuilder<TdsLiteralExpr, TNode, TBuilder>(factory, ref this.charpos);
            }
            
            public void SetCharposBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsLiteralExpr
            {
                this.charpos.SetBuilder(builder, this);
            }
            
            public MemberProxy<TdsLiteralExpr> GetCharposSlot()
            {
                // The proxy reaches the field by reference, so writes through it change this
                // builder's member in place.
                return CreateMemberProxy<TdsThru.Builder, TdsLiteralExpr>(this, (builder) => ref builder.charpos);
            }
            
            protected override TdsThru BuildImpl()
            {
                // With an origin, the result is a copy that keeps the origin's keyword and takes
                // the position from the child builder's Build result when a child builder is set,
                // otherwise from the stored value.
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(Option.New(((IBuilder<TdsLiteralExpr>)(this.charpos.Builder))?.Build() ?? this.charpos.Value), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, only the position and the builder's comments go to
                    // TdsEmit.Instance.Thru; the keyword comes from that call.
                    return TdsEmit.Instance.Thru(((IBuilder<TdsLiteralExpr>)(this.charpos.Builder))?.Build() ?? this.charpos.Value, this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // An ArgumentNullException raised while building is turned into the builder's
                    // missing-member exception, carrying the original as input.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
    
    /// <summary>
    /// Node pairing a required literal position with an optional thru clause; its constructors,
    /// slots, copy, serializer and builder follow the same pattern as TdsThru.
    /// </summary>
    public class TdsThruWithCharposOne
        : TdsCompound, IAst
    {
        /// <summary>
        /// Required; the validating constructors and the builder's Charpos1 setter reject null.
        /// </summary>
        public readonly TdsLiteralExpr Charpos1;
        /// <summary>
        /// Optional nested clause, which holds its own keyword and optional position.
        /// </summary>
        public readonly Option<TdsThru> Charpos2;
        
        public const string NodeName = "ThruWithCharposOne";
        
        private static NodeFactory factory;
        
        private const long uniqueKey = 639276723739111366;
        
        [ExcludeFromCodeCoverage()]
        internal TdsThruWithCharposOne(TdsLiteralExpr charpos1, Option<TdsThru> charpos2)
            : this(MemberValidation(charpos1) ? charpos1:null, charpos2, 0)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(TdsLiteralExpr charpos1)
        {
            // Unlike TdsThru, the reported parameter name here is the member name "Charpos1".
            string argName = charpos1 == null ? "Charpos1" : null;
            if ((argName != null))
            {
                throw new ArgumentNullException(argName, "TdsThruWithCharposOne must not contain null members.");
            }
            return true;
        }
        
        [ExcludeFromCodeCoverage()]
        protected TdsThruWithCharposOne(TdsLiteralExpr charpos1, Option<TdsThru> charpos2, int __filler)
            : base(0)
        {
            this.Charpos1 = charpos1;
            this.Charpos2 = charpos2;
        }
        
        [ExcludeFromCodeCoverage()]
        internal TdsThruWithCharposOne(TdsLiteralExpr charpos1, Option<TdsThru> charpos2, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(charpos1) ? charpos1:null, charpos2)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected TdsThruWithCharposOne(ref LocationInfo locationInfo, TdsLiteralExpr charpos1, Option<TdsThru> charpos2)
            : base(ref locationInfo, false)
        {
            this.Charpos1 = charpos1;
            this.Charpos2 = charpos2;
        }
        
        [ExcludeFromCodeCoverage()]
        protected TdsThruWithCharposOne(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected internal TdsThruWithCharposOne(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected internal TdsThruWithCharposOne(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected TdsThruWithCharposOne(PlainAtom node)
            : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return TdsConstants.ThruWithCharposOne;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if ((index == 0))
            {
                return slot.Fill(this.Charpos1);
            }
            if ((index == 1))
            {
                return this.Charpos2.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public static Factory<TdsThruWithCharposOne, Builder> Factory
        {
            get
            {
                if ((factory == null))
                {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public TdsThruWithCharposOne Copy(TdsLiteralExpr charpos1 = null, Option<TdsThru>? charpos2 = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdsThruWithCharposOne copy = TdsEmit.Instance.CreateThruWithCharposOne((charpos1 ?? this.Charpos1), (charpos2 != null ? charpos2.Value : this.Charpos2));
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both members pass through the replacer context, the second through its Option
            // overload, and a new node is made through TdsEmit.
            return TdsEmit.Instance.CreateThruWithCharposOne(ctx.Apply(this.Charpos1), ctx.Apply(this.Charpos2));
        }
        
        [ExcludeFromCodeCoverage()]
        private class NodeFactory
            : Factory<TdsThruWithCharposOne, Builder>
        {
            protected override TdsThruWithCharposOne CreateErrorNode(ref LocationInfo location)
            {
                return new TdsThruWithCharposOne(ref location);
            }
            
            protected override TdsThruWithCharposOne CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsThruWithCharposOne(text);
            }
            
            public override Builder CreateBuilder(TdsThruWithCharposOne node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : Compound.CompoundSerializer<TdsThruWithCharposOne>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(TdsThruWithCharposOne node, SerializerContext ctx)
            {
                ctx.Write(node.Charpos1);
                node.Charpos2.Serialize(ctx);
            }
            
            protected override TdsThruWithCharposOne CreateObject(SerializerContext ctx)
            {
                // Example: a node written as literal L followed by an empty Option reads back as
                // Charpos1 = L and an empty Charpos2, with no validation.
                return new TdsThruWithCharposOne(((TdsLiteralExpr)(ctx.Read())), Option<TdsThru>.Read(ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public class Builder
            : CompoundBuilder<TdsThruWithCharposOne>
        {
            private Member<TdsLiteralExpr> charpos1;
            
            private Member<TdsThru> charpos2;
            
            public Builder(TdsThruWithCharposOne origin = null)
                : base(origin)
            {
                // Charpos1 is copied without a check because the origin should already hold it;
                // Charpos2 is copied only when present.
                if ((origin != null))
                {
                    this.charpos1.Value = origin.Charpos1;
                    if (origin.Charpos2.HasValue)
                    {
                        this.charpos2.Value = origin.Charpos2.Value;
                    }
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TdsConstants.ThruWithCharposOne;
                }
            }
            
            public TdsLiteralExpr Charpos1
            {
                get
                {
                    return this.charpos1.Value;
                }
                set
                {
                    // Null is rejected here at once, so a missing Charpos1 is reported when set
                    // rather than at build time.
                    if ((value == null))
                    {
                        throw new ArgumentNullException("value", "Charpos1 value can\'t be null.");
                    }
                    this.charpos1.SetValue(value, this);
                }
            }
            
            public TBuilder GetCharpos1Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<TdsLiteralExpr, TNode, TBuilder>(factory, ref this.charpos1);
            }
            
            public void SetCharpos1Builder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsLiteralExpr
            {
                this.charpos1.SetBuilder(builder, this);
            }
            
            public MemberProxy<TdsLiteralExpr> GetCharpos1Slot()
            {
                return CreateMemberProxy<TdsThruWithCharposOne.Builder, TdsLiteralExpr>(this, (builder) => ref builder.charpos1);
            }
            
            public TdsThru Charpos2
            {
                get
                {
                    return this.charpos2.Value;
                }
                set
                {
                    // No null check here, since this member is optional.
                    this.charpos2.SetValue(value, this);
                }
            }
            
            public TBuilder GetCharpos2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsThru
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder for the nested clause, made through the given factory
                // and kept in the charpos2 member.
                return ((IBaseBuilder)this).GetBuilder<TdsThru, TNode, TBuilder>(factory, ref this.charpos2);
            }
            
            public void SetCharpos2Builder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsThru
            {
                this.charpos2.SetBuilder(builder, this);
            }
            
            public MemberProxy<TdsThru> GetCharpos2Slot()
            {
                return CreateMemberProxy<TdsThruWithCharposOne.Builder, TdsThru>(this, (builder) => ref builder.charpos2);
            }
            
            protected override TdsThruWithCharposOne BuildImpl()
            {
                if ((this.Origin != null))
                {
                    // With an origin, Charpos1 comes from charpos1.GetValue() and Charpos2 is
                    // wrapped as an Option. A child builder, when set, wins over the stored value,
                    // so a Charpos2 builder overrides a Charpos2 value set earlier.
                    return this.Origin.Copy(this.charpos1.GetValue(), Option.New(((IBuilder<TdsThru>)(this.charpos2.Builder))?.Build() ?? this.charpos2.Value), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, a new node is made through TdsEmit; unlike
                    // TdsThru.BuildImpl, no comments are passed on.
                    return TdsEmit.Instance.ThruWithCharposOne(this.charpos1.GetValue(), ((IBuilder<TdsThru>)(this.charpos2.Builder))?.Build() ?? this.charpos2.Value);
                }
                catch (System.ArgumentNullException e)
                {
                    // An ArgumentNullException raised during building, for example when no
                    // Charpos1 has been given, is turned into the builder's missing-member
                    // exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
