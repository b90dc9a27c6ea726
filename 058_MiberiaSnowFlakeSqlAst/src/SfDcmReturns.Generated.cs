/*
 * Defines a DCM clause node that wraps one required SqlReturnsClause, following the same pattern
 * as the three-member node. Its parts are validating internal constructors, an unvalidated
 * constructor for deserialization, and error constructors that leave ReturnsClause null. The node
 * has a single slot at index 0, and the Serializer writes and reads just that child. Copy does not
 * accept a replacement clause; it takes a SqlReturnsType and rebuilds the clause through the
 * clause's own Copy. The Builder keeps the member in a BaseBuilder.Member, which can be filled
 * either with a value or with a nested builder.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast {
    
    public class SfDcmReturns : SfDcmClause {
        
        public readonly Miberia.AnsiSql.AST.SqlReturnsClause ReturnsClause;
        
        public const string NodeName = "DcmReturns";
        
        private static NodeFactory factory;
        
        private const long uniqueKey = 639300328274222731L;
        
        /// <summary>
        /// Validation runs before chaining, so a null clause throws ArgumentNullException naming
        /// "ReturnsClause".
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SfDcmReturns(Miberia.AnsiSql.AST.SqlReturnsClause returnsClause) : 
                this((MemberValidation(returnsClause) ? returnsClause : null), 0) {
        }
        
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlReturnsClause returnsClause) {
            string n = ((returnsClause == null) ? "ReturnsClause" : null);
            if ((n != null)) {
                throw new System.ArgumentNullException(n, "SfDcmReturns must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// This constructor does no validation and is used by Serializer.CreateObject. The __filler
        /// parameter only separates it from the validating one-argument overload.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SfDcmReturns(Miberia.AnsiSql.AST.SqlReturnsClause returnsClause, int __filler) : 
                base(0) {
            this.ReturnsClause = returnsClause;
        }

        [ExcludeFromCodeCoverage()]
        internal SfDcmReturns(Miberia.AnsiSql.AST.SqlReturnsClause returnsClause, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, (MemberValidation(returnsClause) ? returnsClause : null)) {
        }
        
        [ExcludeFromCodeCoverage()]
        protected SfDcmReturns(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlReturnsClause returnsClause) : 
                base(ref locationInfo, false) {
            this.ReturnsClause = returnsClause;
        }

        /// <summary>
        /// The error-node constructors below never assign ReturnsClause.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SfDcmReturns(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
        }
        
        [ExcludeFromCodeCoverage()]
        protected internal SfDcmReturns(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text) {
        }

        [ExcludeFromCodeCoverage()]
        protected internal SfDcmReturns(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage()]
        protected SfDcmReturns(Zenletia.Common.AST.PlainAtom node) : 
                base(node) {
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int AstType {
            get {
                return SfConstants.DcmReturns;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot) {
            // Only index 0 is valid, matching SlotCount returning 1; every other index throws.
            if ((index == 0)) {
                return slot.Fill(this.ReturnsClause);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount {
            get {
                return 1;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public static Factory<SfDcmReturns, Builder> Factory {
            get {
                return (factory ?? (factory = new NodeFactory()));
            }
        }
        
        /// <summary>
        /// The existing clause is always passed through ReturnsClause.Copy together with
        /// returnsType and the tracker source, so the new node receives a copied clause rather than
        /// the same instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public SfDcmReturns Copy(Miberia.AnsiSql.AST.SqlReturnsType returnsType = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            SfDcmReturns copy = SfEmit.Instance.CreateDcmReturns(this.ReturnsClause.Copy(returnsType, trackerTokenSource));
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx) {
            // Replace applies ctx to the single child and wraps the result in a new node.
            return SfEmit.Instance.CreateDcmReturns(ctx.Apply(this.ReturnsClause));
        }
        
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<SfDcmReturns, Builder> {
            
            protected override SfDcmReturns CreateErrorNode(ref LocationInfo location) {
                return new SfDcmReturns(ref location);
            }
            
            protected override SfDcmReturns CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
                return new SfDcmReturns(text);
            }
            
            public override Builder CreateBuilder(SfDcmReturns node) {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SfDcmReturns> {
            
            public override long Key {
                get {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the one child; CreateObject reads it back in the same position.
            /// </summary>
            protected override void WriteChildren(SfDcmReturns node, SerializerContext ctx) {
                ctx.Write(node.ReturnsClause);
            }
            
            protected override SfDcmReturns CreateObject(SerializerContext ctx) {
                return new SfDcmReturns(((Miberia.AnsiSql.AST.SqlReturnsClause)(ctx.Read())), 0);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SfDcmReturns> {
            
            private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlReturnsClause> returnsClause;
            
            public Builder(SfDcmReturns origin = null) : 
                    base(origin) {
                if ((origin != null)) {
                    this.returnsClause.Value = origin.ReturnsClause;
                }
            }
            
            public override int TypeId {
                get {
                    return SfConstants.DcmReturns;
                }
            }
            
            public Miberia.AnsiSql.AST.SqlReturnsClause ReturnsClause {
                get {
                    return this.returnsClause.Value;
                }
                set {
                    // Unlike the three-member builder, null is rejected here even when the builder
                    // was created from an origin.
                    this.returnsClause.SetValue((value ?? throw new System.ArgumentNullException("value", "ReturnsClause value can\'t be null.")), this);
                }
            }
            
            /// <summary>
            /// Passes the member by reference to the base GetBuilder, which uses the given factory
            /// to produce a child builder for the clause.
            /// </summary>
            public TBuilder GetReturnsClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                        where TNode : Miberia.AnsiSql.AST.SqlReturnsClause 
                        where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlReturnsClause, TNode, TBuilder>(factory, ref this.returnsClause);
            }
            
            public void SetReturnsClauseBuilder<TNode>(IAstBuilder<TNode> builder) 
                        where TNode : Miberia.AnsiSql.AST.SqlReturnsClause {
                // Stores a nested builder in place of a plain value; the builder is cast to the
                // base clause type that the member holds.
                this.returnsClause.SetBuilder((IAstBuilder<Miberia.AnsiSql.AST.SqlReturnsClause>)builder, this);
            }
            
            public MemberProxy<Miberia.AnsiSql.AST.SqlReturnsClause> GetReturnsClauseSlot() {
                // The accessor lambda returns a reference to the field, so the proxy reads and
                // writes this builder's own storage.
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlReturnsClause>(this, new BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlReturnsClause, Builder>((Builder builder) => ref builder.returnsClause));
            }
            
            /// <summary>
            /// There is no Origin branch here, so the node is always created fresh from
            /// returnsClause.GetValue(). A missing clause's ArgumentNullException is converted by
            /// GetMissingMemberException.
            /// </summary>
            protected override SfDcmReturns BuildImpl() {
                try {
                    return SfEmit.Instance.DcmReturns(this.returnsClause.GetValue());
                }
                catch (System.ArgumentNullException ex) {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
