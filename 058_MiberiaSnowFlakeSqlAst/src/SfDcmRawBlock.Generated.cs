/*
 * Defines a syntax-tree node with three required SqlIdent children, Open, Body and Close, plus its
 * factory, serializer and builder. The internal constructors validate the members with
 * MemberValidation and then chain to protected constructors that store the fields. The error
 * constructors leave all three fields null. GetSlot and SlotCount expose the children as slots 0,
 * 1 and 2, and the Serializer writes and reads them in the same order, so these must stay aligned.
 * Copy, Replace and Builder.BuildImpl all create new nodes through SfEmit.Instance rather than
 * calling the constructors directly.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast {
    
    public class SfDcmRawBlock : Miberia.AnsiSql.AST.SqlDataDefinitionLanguage {
        
        public readonly Miberia.AnsiSql.AST.SqlIdent Open;
        
        public readonly Miberia.AnsiSql.AST.SqlIdent Body;
        
        public readonly Miberia.AnsiSql.AST.SqlIdent Close;
        
        public const string NodeName = "DcmRawBlock";
        
        private static readonly Nil InitToken;
        
        private static NodeFactory factory;
        
        private const long uniqueKey = 639300328274219650L;
        
        /// <summary>
        /// MemberValidation runs inside the chained-constructor argument, so a null member throws
        /// before any field is assigned. The ternary always yields open, because MemberValidation
        /// either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SfDcmRawBlock(Miberia.AnsiSql.AST.SqlIdent open, Miberia.AnsiSql.AST.SqlIdent body, Miberia.AnsiSql.AST.SqlIdent close) : 
                this((MemberValidation(open, body, close) ? open : null), body, close, 0) {
        }
        
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlIdent open, Miberia.AnsiSql.AST.SqlIdent body, Miberia.AnsiSql.AST.SqlIdent close) {
            // Only the first null member in the order Open, Body, Close is reported. For example,
            // a non-null open with null body and null close names "Body".
            string n = ((open == null) ? "Open" : ((body == null) ? "Body" : ((close == null) ? "Close" : null)));
            if ((n != null)) {
                throw new System.ArgumentNullException(n, "SfDcmRawBlock must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// This constructor does no validation and is used by Serializer.CreateObject. The unused
        /// __filler parameter only separates this overload from the validating one with the same
        /// three member types.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SfDcmRawBlock(Miberia.AnsiSql.AST.SqlIdent open, Miberia.AnsiSql.AST.SqlIdent body, Miberia.AnsiSql.AST.SqlIdent close, int __filler) : 
                base(0) {
            // Reading the static field means the static constructor, and through it
            // SfLanguageServices.InitToken, is touched before the node is used.
            _ = InitToken;
            this.Open = open;
            this.Body = body;
            this.Close = close;
        }

        [ExcludeFromCodeCoverage()]
        internal SfDcmRawBlock(Miberia.AnsiSql.AST.SqlIdent open, Miberia.AnsiSql.AST.SqlIdent body, Miberia.AnsiSql.AST.SqlIdent close, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, (MemberValidation(open, body, close) ? open : null), body, close) {
        }
        
        /// <summary>
        /// This is the location-carrying counterpart of the unvalidated constructor; it tells the
        /// base that the node is not an error.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SfDcmRawBlock(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlIdent open, Miberia.AnsiSql.AST.SqlIdent body, Miberia.AnsiSql.AST.SqlIdent close) : 
                base(ref locationInfo, false) {
            _ = InitToken;
            this.Open = open;
            this.Body = body;
            this.Close = close;
        }

        /// <summary>
        /// The error-node constructors below set none of the three members, so Open, Body and Close
        /// stay null on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SfDcmRawBlock(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage()]
        protected internal SfDcmRawBlock(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text) {
            _ = InitToken;
        }

        /// <summary>
        /// Passes isError true to the base; NodeFactory.CreateErrorNode uses this for a
        /// location-only error node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SfDcmRawBlock(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage()]
        protected SfDcmRawBlock(Zenletia.Common.AST.PlainAtom node) : 
                base(node) {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int AstType {
            get {
                return SfConstants.DcmRawBlock;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0:
                    return slot.Fill(this.Open);
                case 1:
                    return slot.Fill(this.Body);
                case 2:
                    return slot.Fill(this.Close);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount {
            get {
                return 3;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public static Factory<SfDcmRawBlock, Builder> Factory {
            get {
                return (factory ?? (factory = new NodeFactory()));
            }
        }
        
        /// <summary>
        /// A null argument means "keep the current member", so Copy can replace children but can
        /// never clear one. For example, Copy(body: x) keeps Open and Close and swaps in x.
        /// TrackCopy then records the new node against the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public SfDcmRawBlock Copy(Miberia.AnsiSql.AST.SqlIdent open = null, Miberia.AnsiSql.AST.SqlIdent body = null, Miberia.AnsiSql.AST.SqlIdent close = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            SfDcmRawBlock copy = SfEmit.Instance.CreateDcmRawBlock((open == null) ? this.Open : open, (body == null) ? this.Body : body, (close == null) ? this.Close : close);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx) {
            return SfEmit.Instance.CreateDcmRawBlock(ctx.Apply(this.Open), ctx.Apply(this.Body), ctx.Apply(this.Close));
        }
        
        [ExcludeFromCodeCoverage()]
        public override LanguageServices Services {
            get {
                return SfLanguageServices.Instance;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<SfDcmRawBlock, Builder> {
            
            protected override SfDcmRawBlock CreateErrorNode(ref LocationInfo location) {
                return new SfDcmRawBlock(ref location);
            }
            
            protected override SfDcmRawBlock CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
                return new SfDcmRawBlock(text);
            }
            
            public override Builder CreateBuilder(SfDcmRawBlock node) {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// The Export attribute makes this serializer discoverable as an ISerializerDelegate. Key
        /// returns uniqueKey, which identifies this node type in serialized data.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SfDcmRawBlock> {
            
            public override long Key {
                get {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(SfDcmRawBlock node, SerializerContext ctx) {
                ctx.Write(node.Open);
                ctx.Write(node.Body);
                ctx.Write(node.Close);
            }
            
            protected override SfDcmRawBlock CreateObject(SerializerContext ctx) {
                // C# evaluates the three ctx.Read calls left to right, so they pick up Open, Body
                // and Close in the order WriteChildren wrote them. The unvalidated constructor
                // lets null values through unchanged.
                return new SfDcmRawBlock(((Miberia.AnsiSql.AST.SqlIdent)(ctx.Read())), ((Miberia.AnsiSql.AST.SqlIdent)(ctx.Read())), ((Miberia.AnsiSql.AST.SqlIdent)(ctx.Read())), 0);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SfDcmRawBlock> {
            
            private Miberia.AnsiSql.AST.SqlIdent open;
            
            private Miberia.AnsiSql.AST.SqlIdent body;
            
            private Miberia.AnsiSql.AST.SqlIdent close;
            
            /// <summary>
            /// When an origin is given, the builder starts with the origin's three members so that
            /// untouched members survive a build.
            /// </summary>
            public Builder(SfDcmRawBlock origin = null) : 
                    base(origin) {
                if ((origin != null)) {
                    this.open = origin.Open;
                    this.body = origin.Body;
                    this.close = origin.Close;
                }
            }
            
            public override int TypeId {
                get {
                    return SfConstants.DcmRawBlock;
                }
            }
            
            public Miberia.AnsiSql.AST.SqlIdent Open {
                get {
                    return this.open;
                }
                set {
                    // Null is rejected only when the builder has no origin. With an origin, null
                    // is stored, and BuildImpl's Copy then treats it as "keep the origin's value".
                    if (((this.Origin == null) 
                                && (value == null))) {
                        throw new System.ArgumentNullException("value", "Open value can\'t be null.");
                    }
                    this.open = value;
                    this.SetModified();
                }
            }
            
            public Miberia.AnsiSql.AST.SqlIdent Body {
                get {
                    return this.body;
                }
                set {
                    if (((this.Origin == null) 
                                && (value == null))) {
                        throw new System.ArgumentNullException("value", "Body value can\'t be null.");
                    }
                    this.body = value;
                    this.SetModified();
                }
            }
            
            public Miberia.AnsiSql.AST.SqlIdent Close {
                get {
                    return this.close;
                }
                set {
                    if (((this.Origin == null) 
                                && (value == null))) {
                        throw new System.ArgumentNullException("value", "Close value can\'t be null.");
                    }
                    this.close = value;
                    this.SetModified();
                }
            }
            
            /// <summary>
            /// With an origin, the node is rebuilt through Copy, so fields left null fall back to
            /// the origin. Without one, any ArgumentNullException from SfEmit.Instance.DcmRawBlock,
            /// such as one caused by a member that was never set, is rethrown via
            /// GetMissingMemberException.
            /// </summary>
            protected override SfDcmRawBlock BuildImpl() {
                if ((this.Origin != null)) {
                    return this.Origin.Copy(this.open, this.body, this.close, this.CopyTrackerToken);
                }
                try {
                    return SfEmit.Instance.DcmRawBlock(this.open, this.body, this.close);
                }
                catch (System.ArgumentNullException ex) {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
        /// <summary>
        /// Copies SfLanguageServices.InitToken, which forces that class to initialize before this
        /// node type is used.
        /// </summary>
        static SfDcmRawBlock() {
            InitToken = SfLanguageServices.InitToken;
        }
    }
}
