/*
 * Represents a SQL connect-to-server clause as an immutable tree node with a required server name
 * and optional alias and user sub-nodes. Only ServerName is null-checked; Alias and User are
 * Option values that may be empty. As in the alias node, the internal constructors validate and
 * then delegate to protected ones, while the location and text constructors make error nodes with
 * empty members. GetSlot, Copy, Replace, the Serializer and the Builder all handle the three
 * members in the order ServerName, Alias, User. The Builder keeps a plain value or a nested
 * builder for each member and builds the nested ones when BuildImpl runs.
 */
namespace Miberia.AnsiSql.AST {
    
    
    public class SqlConnectToServer : SqlCompound, ISqlCompound, Zenletia.Common.AST.ICompound, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable, ISql {
        
        /// <summary>The name of the element.</summary>
        public const string NodeName = "ConnectToServer";
        
        /// <summary>
        /// Filled on first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>The unique key read from the source.</summary>
        private const long uniqueKey = 639276723486240822;
        
        /// <summary>
        /// Null only on error nodes; valid constructors reject null here.
        /// </summary>
        public readonly SqlName ServerName;
        
        /// <summary>
        /// An Option, so a missing alias is an empty value rather than a null field.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<SqlConnectToAlias> Alias;
        
        public readonly Zenletia.Common.AST.Option<SqlConnectToUser> User;
        
        /// <summary>
        /// Only serverName is validated; alias and user pass through unchanged because an empty
        /// Option is allowed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal SqlConnectToServer(SqlName serverName, Zenletia.Common.AST.Option<SqlConnectToAlias> alias, Zenletia.Common.AST.Option<SqlConnectToUser> user) : 
                this(MemberValidation(serverName) ? serverName : default, alias, user, 0) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private static bool MemberValidation(SqlName serverName) {
            // Only a null ServerName makes this throw, and the exception is named "ServerName".
            string nullMember = (serverName == null ? "ServerName" : null);
            if ((nullMember != null)) {
                throw (new System.ArgumentNullException(nullMember, "SqlConnectToServer must not contain null members."));
            }
            // Returns true or throws, so it can sit inside the conditional expression in the
            // constructor initializer.
            return true;
        }
        
        /// <summary>
        /// The int parameter only sets this overload apart; the Serializer uses it, so a
        /// deserialized ServerName is not null-checked.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SqlConnectToServer(SqlName serverName, Zenletia.Common.AST.Option<SqlConnectToAlias> alias, Zenletia.Common.AST.Option<SqlConnectToUser> user, int __filler) : 
                base(0) {
            ServerName = serverName;
            Alias = alias;
            User = user;
        }
        
        /// <summary>
        /// Same validation as the first constructor, but the node also records its source location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal SqlConnectToServer(SqlName serverName, Zenletia.Common.AST.Option<SqlConnectToAlias> alias, Zenletia.Common.AST.Option<SqlConnectToUser> user, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(serverName) ? serverName : default, alias, user) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SqlConnectToServer(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlName serverName, Zenletia.Common.AST.Option<SqlConnectToAlias> alias, Zenletia.Common.AST.Option<SqlConnectToUser> user) : 
                base(ref locationInfo, false) {
            ServerName = serverName;
            Alias = alias;
            User = user;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SqlConnectToServer(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
        }
        
        /// <summary>
        /// Used by NodeFactory to make an error node from raw text; ServerName is null and both
        /// Options keep their default value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal SqlConnectToServer(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text) {
        }
        
        /// <summary>
        /// Passes true as the error flag, so this located node has empty members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal SqlConnectToServer(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }
        
        /// <summary>
        /// Wraps a single PlainAtom through the base class without setting any member.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SqlConnectToServer(Zenletia.Common.AST.PlainAtom node) : 
                base(node) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int AstType {
            get {
                return SqlConstants.ConnectToServer;
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
            // Slot 0 is ServerName, 1 is Alias and 2 is User; each Option fills the slot itself.
            switch (index) {
                case 0:
                    return slot.Fill(ServerName);
                case 1:
                    return Alias.Fill(ref slot);
                case 2:
                    return User.Fill(ref slot);
            }
            // Indices outside 0 to 2 throw.
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int SlotCount {
            get {
                // Must equal the number of cases GetSlot handles.
                return 3;
            }
        }
        
        /// <summary>
        /// The factory for this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public static Zenletia.Common.AST.Factory<SqlConnectToServer, Builder> Factory {
            get {
                // Creates the NodeFactory on first use and returns the cached one after that.
                return (factory ?? (factory = new NodeFactory()));
            }
        }
        
        /// <summary>
        /// Creates a new copy for this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public SqlConnectToServer Copy(SqlName serverName = default, System.Nullable<Zenletia.Common.AST.Option<SqlConnectToAlias>> alias = default, System.Nullable<Zenletia.Common.AST.Option<SqlConnectToUser>> user = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default) {
            // Alias and user are wrapped in Nullable so that leaving them out keeps the current
            // value, while passing any Option, even an empty one, replaces it; a null serverName
            // keeps the current ServerName.
            SqlConnectToServer result = SqlEmit.Instance.CreateConnectToServer(serverName ?? ServerName, alias.HasValue ? alias.Value : Alias, user.HasValue ? user.Value : User);
            // Records the result as a copy of this node, using the given token source, which may
            // be null.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            // Each child, including both Options, goes through the replacer context before the new
            // node is built.
            return SqlEmit.Instance.CreateConnectToServer(ctx.Apply(ServerName), ctx.Apply(Alias), ctx.Apply(User));
        }
        
        /// <summary>
        /// The node factory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlConnectToServer, Builder> {
            
            /// <summary>
            /// Both overloads return error nodes whose members are unset.
            /// </summary>
            protected override SqlConnectToServer CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
                return new SqlConnectToServer(ref location);
            }
            
            protected override SqlConnectToServer CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
                return new SqlConnectToServer(text);
            }
            
            public override Builder CreateBuilder(SqlConnectToServer node) {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// The Export attribute makes this class discoverable through MEF as a serializer delegate.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlConnectToServer> {
            
            public override long Key {
                get {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(SqlConnectToServer node, Zenletia.Common.Serialization.SerializerContext ctx) {
                // The node writes ServerName, then Alias, then User, and CreateObject must read
                // them back in that order.
                ctx.Write(node.ServerName);
                node.Alias.Serialize(ctx);
                node.User.Serialize(ctx);
            }
            
            protected override SqlConnectToServer CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                // Each Option reads its own form from the stream, and the unvalidated constructor
                // stores the results as they are.
                return new SqlConnectToServer(((SqlName)(ctx.Read())), Zenletia.Common.AST.Option<SqlConnectToAlias>.Read(ctx), Zenletia.Common.AST.Option<SqlConnectToUser>.Read(ctx), 0);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlConnectToServer> {
            
            private Zenletia.Common.AST.BaseBuilder.Member<SqlName> serverName;
            
            private Zenletia.Common.AST.BaseBuilder.Member<SqlConnectToAlias> alias;
            
            private Zenletia.Common.AST.BaseBuilder.Member<SqlConnectToUser> user;
            
            /// <summary>
            /// Copies only the Options that hold a value, so an origin with no alias leaves the
            /// alias member empty.
            /// </summary>
            public Builder(SqlConnectToServer origin = default) : 
                    base(origin) {
                if ((origin != null)) {
                    this.serverName.Value = origin.ServerName;
                    if (origin.Alias.HasValue) {
                        this.alias.Value = origin.Alias.Value;
                    }
                    if (origin.User.HasValue) {
                        this.user.Value = origin.User.Value;
                    }
                }
            }
            
            public override int TypeId {
                get {
                    return SqlConstants.ConnectToServer;
                }
            }
            
            public SqlName ServerName {
                get {
                    return this.serverName.Value;
                }
                set {
                    // ServerName is the one member whose setter rejects null.
                    this.serverName.SetValue(value ?? throw new System.ArgumentNullException("value", "ServerName value can\'t be null."), this);
                }
            }
            
            public TBuilder GetServerNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                // Returns a nested builder bound by reference to the serverName member; BuildImpl
                // reads its result through GetValue.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)(this)).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.serverName);
            }
            
            public void SetServerNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlName {
                this.serverName.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<SqlName> GetServerNameSlot() {
                // The accessor returns a ref to the builder's serverName field, so the proxy reads
                // and writes that field itself.
                return CreateMemberProxy(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<SqlName, Builder>(_ => ref _.serverName));
            }
            
            public SqlConnectToAlias Alias {
                get {
                    return this.alias.Value;
                }
                set {
                    // Null is accepted here because Alias is optional.
                    this.alias.SetValue(value, this);
                }
            }
            
            public TBuilder GetAliasBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlConnectToAlias where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                // A builder set up here is built in BuildImpl and takes priority over the plain
                // Alias value.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)(this)).GetBuilder<SqlConnectToAlias, TNode, TBuilder>(factory, ref this.alias);
            }
            
            public void SetAliasBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlConnectToAlias {
                this.alias.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<SqlConnectToAlias> GetAliasSlot() {
                return CreateMemberProxy(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<SqlConnectToAlias, Builder>(_ => ref _.alias));
            }
            
            public SqlConnectToUser User {
                get {
                    return this.user.Value;
                }
                set {
                    // Null is accepted here because User is optional.
                    this.user.SetValue(value, this);
                }
            }
            
            public TBuilder GetUserBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlConnectToUser where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                // A builder set up here is built in BuildImpl and takes priority over the plain
                // User value.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)(this)).GetBuilder<SqlConnectToUser, TNode, TBuilder>(factory, ref this.user);
            }
            
            public void SetUserBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlConnectToUser {
                this.user.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<SqlConnectToUser> GetUserSlot() {
                return CreateMemberProxy(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<SqlConnectToUser, Builder>(_ => ref _.user));
            }
            
            protected override SqlConnectToServer BuildImpl() {
                if ((this.Origin != null)) {
                    // With an origin, alias and user are always passed to Copy, so they always
                    // replace the origin's Options; for example, an origin with alias A and no
                    // nested builder gives Option.New(A) again.
                    return this.Origin.Copy(serverName: this.serverName.GetValue(), alias: Zenletia.Common.AST.Option.New(this.alias.Builder?.Build() ?? this.alias.Value), user: Zenletia.Common.AST.Option.New(this.user.Builder?.Build() ?? this.user.Value), CopyTrackerToken);
                }
                try {
                    // Without an origin, the node is emitted from the current values, with a built
                    // nested builder taking priority over a plain value for each optional member.
                    return SqlEmit.Instance.ConnectToServer(serverName: this.serverName.GetValue(), alias: this.alias.Builder?.Build() ?? this.alias.Value, user: this.user.Builder?.Build() ?? this.user.Value);
                } catch (System.ArgumentNullException error) {
                    // Turns a null-argument failure, such as a missing ServerName, into the
                    // builder's missing-member exception.
                    throw this.GetMissingMemberException(error);
                }
            }
        }
    }
}
