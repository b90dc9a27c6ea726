/*
 * Defines an immutable syntax-tree node for a parenthesised option made of seven children: an
 * opening parenthesis, a server keyword, an equals operator, a server name, a comma, a trailing
 * value and a closing parenthesis. Nested types create, copy, rewrite and serialize the node. No
 * constructor is public, so Builder, Copy and Replace create new nodes through TSqlEmit. The
 * children keep one fixed order in the fields, GetSlot, Replace and the Serializer, and these must
 * stay aligned. The Builder exposes only the server name and the value; the other tokens come from
 * an origin node or from TSqlEmit.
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
    /// The fields are readonly, so a node is never changed after construction; edits produce a new
    /// node through Copy, Replace or Builder.
    /// </summary>
    public class TSqlRemoteDataArchiveServer : TSqlCompound, ITSqlOptionSpec {
        public readonly SqlPunctuator Lpar;
        public readonly SqlKeyword Server;
        public readonly SqlOperator Equal;
        public readonly SqlName ServerName;
        public readonly SqlPunctuator Comma;
        public readonly ITSqlRemoveDataArchiveServerValue Value;
        public readonly SqlPunctuator Rpar;
        
        public const string NodeName = "RemoteDataArchiveServer";

        /// <summary>
        /// MemberValidation runs inside the chained-constructor argument, so any null child throws
        /// before the base constructor runs. On success it returns true and lpar passes through
        /// unchanged; the trailing 0 selects the unvalidated filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlRemoteDataArchiveServer(SqlPunctuator lpar, SqlKeyword server, SqlOperator equal, SqlName serverName, SqlPunctuator comma, ITSqlRemoveDataArchiveServerValue value, SqlPunctuator rpar) : this(MemberValidation(lpar, server, equal, serverName, comma, value, rpar) ? lpar : null, server, equal, serverName, comma, value, rpar, 0) {}
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, SqlKeyword server, SqlOperator equal, SqlName serverName, SqlPunctuator comma, ITSqlRemoveDataArchiveServerValue value, SqlPunctuator rpar) {
            {
                // Checks run in field order and the first null wins. For example, if both equal
                // and rpar are null, the exception's parameter name is "Equal".
                string memberNull = lpar == null ? "Lpar" :
                    server == null ? "Server" :
                    equal == null ? "Equal" :
                    serverName == null ? "ServerName" :
                    comma == null ? "Comma" :
                    value == null ? "Value" :
                    rpar == null ? "Rpar" : null;
                
                if (memberNull != null) throw new System.ArgumentNullException(memberNull, "TSqlRemoteDataArchiveServer must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// This overload assigns the children without a null check; the Serializer's CreateObject
        /// calls it directly. The __filler argument only tells its signature apart from the
        /// validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlRemoteDataArchiveServer(SqlPunctuator lpar, SqlKeyword server, SqlOperator equal, SqlName serverName, SqlPunctuator comma, ITSqlRemoveDataArchiveServerValue value, SqlPunctuator rpar, int __filler) : base(0) {
            this.Lpar = lpar;
            this.Server = server;
            this.Equal = equal;
            this.ServerName = serverName;
            this.Comma = comma;
            this.Value = value;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Same validation as the constructor above, but it keeps source location information and
        /// passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlRemoteDataArchiveServer(SqlPunctuator lpar, SqlKeyword server, SqlOperator equal, SqlName serverName, SqlPunctuator comma, ITSqlRemoveDataArchiveServerValue value, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, server, equal, serverName, comma, value, rpar) ? lpar : null, server, equal, serverName, comma, value, rpar) { }

        [ExcludeFromCodeCoverage]
        protected TSqlRemoteDataArchiveServer(ref LocationInfo locationInfo, SqlPunctuator lpar, SqlKeyword server, SqlOperator equal, SqlName serverName, SqlPunctuator comma, ITSqlRemoveDataArchiveServerValue value, SqlPunctuator rpar) : base(ref locationInfo, false) {
            this.Lpar = lpar;
            this.Server = server;
            this.Equal = equal;
            this.ServerName = serverName;
            this.Comma = comma;
            this.Value = value;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Lets derived types choose the error flag themselves; none of the seven children are
        /// assigned here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlRemoteDataArchiveServer(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        [ExcludeFromCodeCoverage]
        protected internal TSqlRemoteDataArchiveServer(Sequence<PlainAtom> text) : base(text) {}

        /// <summary>
        /// Builds an error node with isError true and every child left null; NodeFactory uses it
        /// for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlRemoteDataArchiveServer(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected TSqlRemoteDataArchiveServer(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType {
			get { return TSqlConstants.RemoteDataArchiveServer; }
		}

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Lpar);
                case 1: return slot.Fill(Server);
                case 2: return slot.Fill(Equal);
                case 3: return slot.Fill(ServerName);
                case 4: return slot.Fill(Comma);
                case 5: return slot.Fill(Value);
                case 6: return slot.Fill(Rpar);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 7; } }

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlRemoteDataArchiveServer, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        // NodeFactory encapsulates the construction logic for this class
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlRemoteDataArchiveServer, Builder> {
            protected override TSqlRemoteDataArchiveServer CreateErrorNode(ref LocationInfo location) {
                return new TSqlRemoteDataArchiveServer(ref location);
            }

            protected override TSqlRemoteDataArchiveServer CreateErrorNode(Sequence<PlainAtom> text) {
                return new TSqlRemoteDataArchiveServer(text);
            }

            public override Builder CreateBuilder(TSqlRemoteDataArchiveServer node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Copy this node replacing any provided not null member.
        /// </summary>
        /// <param name="trackerTokenSource">CopyTracker token source, if not null, will register the created copy.</param>
        /// <remarks>Return an AST which implements TSqlRemoteDataArchiveServer.</remarks>
        [ExcludeFromCodeCoverage]
        public TSqlRemoteDataArchiveServer Copy(SqlName serverName = null, ITSqlRemoveDataArchiveServerValue value = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            // Only ServerName and Value can be replaced; a null argument keeps the current child,
            // and the punctuation and keyword tokens are reused. For example, Copy(value: v) keeps
            // this.ServerName and swaps only the value.
            var result = TSqlEmit.Instance.CreateRemoteDataArchiveServer(this.Lpar, this.Server, this.Equal, serverName ?? this.ServerName, this.Comma, value ?? this.Value, this.Rpar);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Every child, including the punctuation, goes through ctx.Apply before a new node is
        /// built, so a replacer can substitute any of the seven tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) { return TSqlEmit.Instance.CreateRemoteDataArchiveServer(ctx.Apply(this.Lpar), ctx.Apply(this.Server), ctx.Apply(this.Equal), ctx.Apply(this.ServerName), ctx.Apply(this.Comma), ctx.Apply(this.Value), ctx.Apply(this.Rpar)); }

        /// <summary>
        /// Serializer mapped to unique key: 639276723841976451
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TSqlRemoteDataArchiveServer> {
            
            /// <summary>
            /// Returns uniqueKey, the constant this serializer is registered under.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order here must equal the read order in CreateObject; reordering either
            /// side would cast children into the wrong slots.
            /// </summary>
            protected override void WriteChildren(TSqlRemoteDataArchiveServer node, SerializerContext ctx) {
                ctx.Write(node.Lpar);
                ctx.Write(node.Server);
                ctx.Write(node.Equal);
                ctx.Write(node.ServerName);
                ctx.Write(node.Comma);
                ctx.Write(node.Value);
                ctx.Write(node.Rpar);
            }

            protected override TSqlRemoteDataArchiveServer CreateObject(SerializerContext ctx) {
                // C# evaluates arguments left to right, so the seven reads happen in the Lpar to
                // Rpar order that WriteChildren wrote. A stream child of an unexpected type fails
                // the cast with InvalidCastException.
                return new TSqlRemoteDataArchiveServer((SqlPunctuator)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), (ITSqlRemoveDataArchiveServerValue)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        private const long uniqueKey = 639276723841976451;

        /// <summary>
        /// Use TSqlRemoteDataArchiveServer.Builder for the construction of a new TSqlRemoteDataArchiveServer instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlRemoteDataArchiveServer> {
            // Builder members are mutable. Check changes when keeping a reference.
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> serverName;
            /// <summary>
            /// Along with serverName, this is the only state the Builder holds; the remaining
            /// tokens are never set through it.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<ITSqlRemoveDataArchiveServerValue> value;

            /// <summary>
            /// With an origin, the builder starts from that node's server name and value. Without
            /// one, both start empty until set.
            /// </summary>
            public Builder(TSqlRemoteDataArchiveServer origin = null) : base(origin) {
                if (origin != null) {
                    this.serverName.Value = origin.ServerName;
                    this.value.Value = origin.Value;
                }
            }

            public override int TypeId { get { return TSqlConstants.RemoteDataArchiveServer; } }

			/// <summary>
			/// The setter rejects null outright, so clearing a member has to go through the
			/// member's own mechanisms rather than this property.
			/// </summary>
			public Miberia.AnsiSql.AST.SqlName ServerName { 
                get { return this.serverName.Value; } 
                set { this.serverName.SetValue(value ?? throw new System.ArgumentNullException("value", "ServerName value can't be null."), this); }
			}

            /// <summary>
            /// Returns a nested builder for the server name from the given factory, so the name can
            /// be assembled in place.
            /// </summary>
            public TBuilder GetServerNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> { return GetBuilder(factory, ref this.serverName); }

            public void SetServerNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName { this.serverName.SetBuilder(builder, this); }

            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetServerNameSlot() { return CreateMemberProxy(this, (TSqlRemoteDataArchiveServer.Builder builder) => ref builder.serverName); }

            public ITSqlRemoveDataArchiveServerValue Value { 
                get { return this.value.Value; } 
                set { this.value.SetValue(value ?? throw new System.ArgumentNullException("value", "Value value can't be null."), this); }
			}

            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ITSqlRemoveDataArchiveServerValue where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> { return GetBuilder(factory, ref this.value); }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ITSqlRemoveDataArchiveServerValue { this.value.SetBuilder(builder, this); }

            /// <summary>
            /// The proxy reaches the value field by ref, so writes through the slot change this
            /// builder's own member.
            /// </summary>
            public MemberProxy<ITSqlRemoveDataArchiveServerValue> GetValueSlot() { return CreateMemberProxy(this, (TSqlRemoteDataArchiveServer.Builder builder) => ref builder.value); }

            protected override TSqlRemoteDataArchiveServer BuildImpl() {
                // With an origin, the result goes through Copy. Any member that GetValue returns
                // as null falls back to the origin's child through Copy's null-coalescing, and the
                // origin's punctuation is kept.
                if (this.Origin != null) return this.Origin.Copy(this.serverName.GetValue(), this.value.GetValue(), this.CopyTrackerToken);
                try {
                    // Without an origin, TSqlEmit builds the node from the two members and the
                    // builder's comments; comments are used only on this path.
                    return TSqlEmit.Instance.RemoteDataArchiveServer(this.serverName.GetValue(), this.value.GetValue(), this.Comments);
                } catch (System.ArgumentNullException ae) { throw GetMissingMemberException(ae); }
            }
        }
    }
}
