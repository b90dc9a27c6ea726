/*
 * Defines an immutable syntax-tree node holding a credential keyword, an equals operator and a
 * credential name; it can serve as the value child of TSqlRemoteDataArchiveServer. Its
 * constructors, factory, Copy, Replace, Serializer and Builder follow the same pattern as that
 * node, but with three children. The internal constructors reject null children, while the filler
 * and error-node constructors do not. The Builder tracks only the credential name; the keyword and
 * the operator come from an origin node or from TSqlEmit.
 */
namespace Miberia.Transact.Sql.Ast {
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Serialization;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// Implementing ITSqlRemoveDataArchiveServerValue lets this node be stored in
    /// TSqlRemoteDataArchiveServer.Value and set through that builder's Value property.
    /// </summary>
    public class TSqlServerCredential : TSqlCompound, ITSqlRemoveDataArchiveServerValue {
        public readonly TSqlKeyword Credential;
        public readonly SqlOperator Equal;
        public readonly SqlName CredentialName;
        
        public const string NodeName = "ServerCredential";

        /// <summary>
        /// Validation runs in the chained-constructor argument, so a null child throws before base
        /// construction. The trailing 0 selects the unvalidated assigning overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlServerCredential(TSqlKeyword credential, SqlOperator equal, SqlName credentialName) : this(MemberValidation(credential, equal, credentialName) ? credential : null, equal, credentialName, 0) {}
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword credential, SqlOperator equal, SqlName credentialName) {
            {
                // The first null in the order Credential, Equal, CredentialName names the
                // exception. For example, if both credential and credentialName are null, the
                // parameter name reported is "Credential".
                string memberNull = credential == null ? "Credential" :
                    equal == null ? "Equal" :
                    credentialName == null ? "CredentialName" : null;
                
                if (memberNull != null) throw new System.ArgumentNullException(memberNull, "TSqlServerCredential must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// No null check happens here; the Serializer's CreateObject builds nodes through this
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlServerCredential(TSqlKeyword credential, SqlOperator equal, SqlName credentialName, int __filler) : base(0) {
            this.Credential = credential;
            this.Equal = equal;
            this.CredentialName = credentialName;
        }

        /// <summary>
        /// Validates like the constructor above, but also records the source location and marks the
        /// node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlServerCredential(TSqlKeyword credential, SqlOperator equal, SqlName credentialName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(credential, equal, credentialName) ? credential : null, equal, credentialName) { }

        [ExcludeFromCodeCoverage]
        protected TSqlServerCredential(ref LocationInfo locationInfo, TSqlKeyword credential, SqlOperator equal, SqlName credentialName) : base(ref locationInfo, false) {
            this.Credential = credential;
            this.Equal = equal;
            this.CredentialName = credentialName;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlServerCredential(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        [ExcludeFromCodeCoverage]
        protected internal TSqlServerCredential(Sequence<PlainAtom> text) : base(text) {}

        /// <summary>
        /// Error-node constructor: isError is true and all three children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlServerCredential(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected TSqlServerCredential(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType {
			get { return TSqlConstants.ServerCredential; }
		}

        /// <summary>
        /// Slots follow field order. SlotCount below must stay at 3 to match, and any other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Credential);
                case 1: return slot.Fill(Equal);
                case 2: return slot.Fill(CredentialName);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Created on the first read of Factory and cached.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlServerCredential, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        // NodeFactory encapsulates the construction logic for this class
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlServerCredential, Builder> {
            protected override TSqlServerCredential CreateErrorNode(ref LocationInfo location) {
                return new TSqlServerCredential(ref location);
            }

            protected override TSqlServerCredential CreateErrorNode(Sequence<PlainAtom> text) {
                return new TSqlServerCredential(text);
            }

            public override Builder CreateBuilder(TSqlServerCredential node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Copy this node replacing any provided not null member.
        /// </summary>
        /// <param name="trackerTokenSource">CopyTracker token source, if not null, will register the created copy.</param>
        /// <remarks>Return an AST which implements TSqlServerCredential.</remarks>
        [ExcludeFromCodeCoverage]
        public TSqlServerCredential Copy(SqlName credentialName = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            // Only the credential name can be swapped; passing null keeps the existing name, and
            // the keyword and operator are reused. Copy() with no arguments therefore yields an
            // equal node, registered with the tracker when a token source is given.
            var result = TSqlEmit.Instance.CreateServerCredential(this.Credential, this.Equal, credentialName ?? this.CredentialName);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// All three children pass through ctx.Apply, so a replacer may also substitute the keyword
        /// or the operator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) { return TSqlEmit.Instance.CreateServerCredential(ctx.Apply(this.Credential), ctx.Apply(this.Equal), ctx.Apply(this.CredentialName)); }

        /// <summary>
        /// Serializer mapped to unique key: 639276723841977683
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TSqlServerCredential> {
            
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the children in slot order; CreateObject reads them back in that same
            /// sequence.
            /// </summary>
            protected override void WriteChildren(TSqlServerCredential node, SerializerContext ctx) {
                ctx.Write(node.Credential);
                ctx.Write(node.Equal);
                ctx.Write(node.CredentialName);
            }

            protected override TSqlServerCredential CreateObject(SerializerContext ctx) {
                // Arguments are evaluated left to right, so the reads match the write order. A
                // mistyped child in the stream throws InvalidCastException at its cast.
                return new TSqlServerCredential((TSqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }

        private const long uniqueKey = 639276723841977683;

        /// <summary>
        /// Use TSqlServerCredential.Builder for the construction of a new TSqlServerCredential instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlServerCredential> {
            // Builder members are mutable. Check changes when keeping a reference.
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> credentialName;

            /// <summary>
            /// Copying origin.CredentialName here lets a builder made from an existing node start
            /// with that name.
            /// </summary>
            public Builder(TSqlServerCredential origin = null) : base(origin) {
                if (origin != null) {
                    this.credentialName.Value = origin.CredentialName;
                }
            }

            public override int TypeId { get { return TSqlConstants.ServerCredential; } }

			/// <summary>
			/// The setter throws on null, so this property cannot clear the member.
			/// </summary>
			public Miberia.AnsiSql.AST.SqlName CredentialName { 
                get { return this.credentialName.Value; } 
                set { this.credentialName.SetValue(value ?? throw new System.ArgumentNullException("value", "CredentialName value can't be null."), this); }
			}

            public TBuilder GetCredentialNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> { return GetBuilder(factory, ref this.credentialName); }

            public void SetCredentialNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName { this.credentialName.SetBuilder(builder, this); }

            /// <summary>
            /// The proxy holds a ref to this builder's credentialName field, so writes through it
            /// change this builder.
            /// </summary>
            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetCredentialNameSlot() { return CreateMemberProxy(this, (TSqlServerCredential.Builder builder) => ref builder.credentialName); }

            protected override TSqlServerCredential BuildImpl() {
                // With an origin, Copy keeps the origin's keyword and operator, and falls back to
                // the origin's name if GetValue returns null.
                if (this.Origin != null) return this.Origin.Copy(this.credentialName.GetValue(), this.CopyTrackerToken);
                try {
                    // Without an origin, TSqlEmit builds the node with the builder's comments. A
                    // missing credential name surfaces as ArgumentNullException, which is rethrown
                    // through GetMissingMemberException.
                    return TSqlEmit.Instance.ServerCredential(this.credentialName.GetValue(), this.Comments);
                } catch (System.ArgumentNullException ae) { throw GetMissingMemberException(ae); }
            }
        }
    }
}
