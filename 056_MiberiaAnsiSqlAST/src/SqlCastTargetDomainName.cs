/*
 * Defines an immutable syntax-tree node for a cast whose target is a domain name, holding one
 * SqlName child. The internal constructors check that child for null before storing it. The
 * protected overloads either store it unchecked or build error nodes from a location or raw text,
 * and those error nodes leave the child unset. The node exposes its child through a single slot
 * and rebuilds itself through SqlEmit for Copy and Replace. A nested Serializer, exported for MEF
 * composition, writes and reads that child. The nested Builder holds the child as a mutable member
 * and, when built, either copies its origin node or emits a fresh one.
 */
namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.AST;
    
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    
    
    public partial class SqlCastTargetDomainName : SqlCastTarget
    {
        
        /// <summary>
        /// The node's only child. A constructor sets it once, and it stays null only on nodes made
        /// by the error constructors, which never assign it.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlName DomainName;
        
        public const string NodeName = "CastTargetDomainName";
        
        /// <summary>
        /// Backing field for Factory. It stays null until Factory is first read.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Identifier that the nested Serializer returns as its Key. It differs from the keys of
        /// the sibling cast-target nodes.
        /// </summary>
        private const long uniqueKey = 639276723486220506L;
        
        /// <summary>
        /// A domain-name target carries no data type here, so this always returns null.
        /// SqlCastTargetType, by contrast, returns its type.
        /// </summary>
        public override Miberia.AnsiSql.AST.SqlType? GetDataType() {
            return null;
        }
        
        /// <summary>
        /// Validating constructor. MemberValidation either returns true or throws, so the
        /// conditional always passes domainName through unchanged. The 0 then selects the unchecked
        /// overload below.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlCastTargetDomainName(Miberia.AnsiSql.AST.SqlName domainName) : 
                this(((SqlCastTargetDomainName.MemberValidation(domainName) == true) ? domainName : null), 0)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlName domainName) {
            // Holds the name of the missing member for the exception. With one member this comes
            // down to a single null test.
            string missingMember = ((domainName == null) ? "DomainName" : null);
            if ((missingMember != null)) {
                throw new System.ArgumentNullException(missingMember, "SqlCastTargetDomainName must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Unchecked constructor, also used by the Serializer when reading. The unused int only
        /// separates its signature from the validating one that takes just a SqlName.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlCastTargetDomainName(Miberia.AnsiSql.AST.SqlName domainName, int __filler) : 
                base(0)
        {
            this.DomainName = domainName;
        }
        
        /// <summary>
        /// Applies the same validation as the first constructor but also records a source location.
        /// It forwards to the location-first overload, whose swapped parameter order keeps the two
        /// signatures apart.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlCastTargetDomainName(Miberia.AnsiSql.AST.SqlName domainName, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, ((SqlCastTargetDomainName.MemberValidation(domainName) == true) ? domainName : null))
        {
        }
        
        /// <summary>
        /// Passes false to the base to mark a normal, non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlCastTargetDomainName(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlName domainName) : 
                base(ref locationInfo, false)
        {
            this.DomainName = domainName;
        }
        
        /// <summary>
        /// Leaves DomainName null and lets the caller pick the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlCastTargetDomainName(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Builds an error node from raw text atoms, as NodeFactory does; DomainName stays null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SqlCastTargetDomainName(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Builds an error node at a location: it always passes true as isError and never sets
        /// DomainName.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SqlCastTargetDomainName(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected SqlCastTargetDomainName(Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
        }
        
        /// <summary>
        /// Returns the same type code as Builder.TypeId, so a node and its builder report the same
        /// kind.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int AstType {
            get {
                return SqlConstants.CastTargetDomainName;
            }
        }
        
        /// <summary>
        /// Slot 0 is the only slot, matching SlotCount of 1. For example, GetSlot(1) throws
        /// ArgumentException. The result is whatever slot.Fill returns for the child.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
            switch (index) {
                case 0:
                    return slot.Fill(this.DomainName);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount {
            get {
                return 1;
            }
        }
        
        /// <summary>
        /// Creates the factory on first read and caches it in the static field, so later reads
        /// return that same NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public static Zenletia.Common.AST.Factory<SqlCastTargetDomainName, Builder> Factory {
            get {
                return (factory ?? (factory = new NodeFactory()));
            }
        }
        
        /// <summary>
        /// A null argument falls back to the current value. So Copy() gives a new node with the
        /// same DomainName, while Copy(other) swaps it in. Passing null cannot clear the child.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public SqlCastTargetDomainName Copy(Miberia.AnsiSql.AST.SqlName domainName = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            SqlCastTargetDomainName node = Miberia.AnsiSql.AST.SqlEmit.Instance.CreateCastTargetDomainName((domainName ?? this.DomainName));
            // Links the new node to this one through the tracker token source, which may be null.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }
        
        /// <summary>
        /// Runs the replacer context over the one child first, then emits a new node around the
        /// result.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            return Miberia.AnsiSql.AST.SqlEmit.Instance.CreateCastTargetDomainName(ctx.Apply<SqlName>(this.DomainName));
        }
        
        /// <summary>
        /// Supplies error nodes and builders for the generic factory returned by Factory.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlCastTargetDomainName, Builder> {
            
            protected override SqlCastTargetDomainName CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
                return new SqlCastTargetDomainName(ref location);
            }
            
            protected override SqlCastTargetDomainName CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
                return new SqlCastTargetDomainName(text);
            }
            
            public override Builder CreateBuilder(SqlCastTargetDomainName node) {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Exported as ISerializerDelegate so MEF composition can discover it. WriteChildren and
        /// CreateObject handle exactly one child, in the same order.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlCastTargetDomainName> {
            
            public override long Key {
                get {
                    return SqlCastTargetDomainName.uniqueKey;
                }
            }
            
            protected override void WriteChildren(SqlCastTargetDomainName node, SerializerContext ctx) {
                ctx.Write(node.DomainName);
            }
            
            /// <summary>
            /// Reads back the one child written above and casts it to SqlName. The unchecked
            /// constructor then stores it without going through MemberValidation.
            /// </summary>
            protected override SqlCastTargetDomainName CreateObject(SerializerContext ctx) {
                return new SqlCastTargetDomainName(((SqlName)(ctx.Read())), 0);
            }
        }
    }
    
    public partial class SqlCastTargetDomainName {
        
        /// <summary>
        /// Strongly-typed AST builder for
        ///  <see cref="T:SqlCastTargetDomainName"/> nodes
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlCastTargetDomainName> {
            
            /// <summary>
            /// Holds the child value, or a nested builder for it, as set through DomainName,
            /// SetDomainNameBuilder or GetDomainNameBuilder.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> domainName;
            
            /// <summary>
            /// With an origin, the builder starts from that node's child; without one, the member
            /// stays empty until it is set.
            /// </summary>
            public Builder(SqlCastTargetDomainName origin = null) : 
                    base(origin)
            {
                if ((origin != null)) {
                    this.domainName.Value = origin.DomainName;
                }
            }
            
            public override int TypeId {
                get {
                    return SqlConstants.CastTargetDomainName;
                }
            }
            
            public Miberia.AnsiSql.AST.SqlName DomainName {
                get {
                    return this.domainName.Value;
                }
                set {
                    // Rejects null at once with ArgumentNullException, so the error appears at the
                    // assignment rather than at build time.
                    this.domainName.SetValue(value ?? throw new System.ArgumentNullException("value", "DomainName value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Creates the child builder through the given factory. It passes the member by
            /// reference so GetBuilder can update this builder's own field.
            /// </summary>
            public TBuilder GetDomainNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.domainName);
            }
            
            public void SetDomainNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName {
                this.domainName.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The proxy reaches the member through a ref-returning lambda, so edits made through
            /// it act on this builder's field.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetDomainNameSlot() {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<SqlCastTargetDomainName.Builder, SqlName>(this, (SqlCastTargetDomainName.Builder builder) => ref builder.domainName);
            }
            
            /// <summary>
            /// With an origin, builds by copying it, and a null child from GetValue falls back to
            /// the origin's DomainName through the ?? in Copy. Without an origin, it emits a new
            /// node and turns any ArgumentNullException from that call into the builder's
            /// missing-member exception.
            /// </summary>
            protected override SqlCastTargetDomainName BuildImpl() {
                if ((this.Origin != null)) {
                    return this.Origin.Copy(domainName.GetValue(), this.CopyTrackerToken);
                }
                else {
                    try {
                        return Miberia.AnsiSql.AST.SqlEmit.Instance.CastTargetDomainName(domainName.GetValue());
                    }
                    catch (System.ArgumentNullException ex) {
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
