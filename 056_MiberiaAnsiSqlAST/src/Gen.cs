/*
 * Defines the tree nodes for a SQL routine security characteristic: a two-child clause node
 * holding a keyword and a privilege, and two one-keyword privilege variants that share an abstract
 * base. Each concrete node checks its children for null inside its constructor chain and exposes
 * them by position through SlotCount and GetSlot. Copy and Replace rebuild nodes through
 * SqlEmit.Instance. A lazily created NodeFactory supplies error nodes and builders, and a
 * MEF-exported Serializer writes the children in slot order and reads them back in that same
 * order. A nested Builder produces a node either by copying its origin node or by calling
 * SqlEmit.Instance with its members and comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// ANSI SQL Tree Node Expression.
    ///
    /// &lt; routine characteristics &gt; ::= [ &lt; routine characteristic &gt;... ]
    ///
    /// </summary>
    /// Overriden By: ast.nd
    public class SqlSecurityClause : SqlCompound, ISqlRoutineCharacteristic, ISqlDdlOption, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql, ISqlOrderSensitiveOption
    {
        /// <summary>
        /// Keyword child, reported as slot 0. Nodes made through the validating constructors always
        /// have it set. The error-node constructors never assign it, so on those nodes it stays
        /// null.
        /// </summary>
        public readonly SqlKeyword Security;
        /// <summary>
        /// Privilege child, reported as slot 1. Its declared type is the abstract
        /// SqlSecurityPrivilege, of which the invoker and definer variants below derive. Like
        /// Security, it stays null on error nodes.
        /// </summary>
        public readonly SqlSecurityPrivilege SecurityPrivilege;
        public const string NodeName = "SecurityClause";
        /// <summary>
        /// Backing field for the static Factory property. It is filled on first access and then
        /// reused.
        /// </summary>
        private static Factory<SqlSecurityClause, SqlSecurityClause.Builder> factory;
        /// <summary>
        /// Key that the nested Serializer reports to identify this node type. Each node class here
        /// has its own distinct constant.
        /// </summary>
        private const long uniqueKey = 639276723485622973;

        /// <summary>
        /// Parameterizes the constructor for the SEQUENCE.
        /// </summary>
        /// <param name="SECURITY">
        /// SQL Tree Node Lexeme.
        /// </param>
        /// <param name="SECURITY_PRIVILEGE">
        /// SQL Tree Node Security Privilege.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [ExcludeFromCodeCoverage]
        internal SqlSecurityClause(SqlKeyword security, SqlSecurityPrivilege securityPrivilege)
            : this((MemberValidation(security, securityPrivilege)) ? security : null, securityPrivilege, 0)
        {
        }
        
        /// <summary>
        /// Returns true or throws; it never returns false. It is called inside the constructor
        /// initializer's ternary because a chained this(...) call cannot run statements first, so
        /// validation happens before any field is assigned. The null branch of that ternary is
        /// therefore never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword security, SqlSecurityPrivilege securityPrivilege)
        {
            string nullMember = null;
            // Security is checked first, so when both arguments are null the exception names only
            // "Security". At most one member is reported per call.
            if (security == null) nullMember = "Security";
            else if(securityPrivilege == null) nullMember = "SecurityPrivilege";
            
            if (nullMember != null) 
            {
                // The parameter name is the member name, for example "SecurityPrivilege". The
                // Builder's BuildImpl catches ArgumentNullException and rethrows it through
                // GetMissingMemberException.
                throw new ArgumentNullException(nullMember, "SqlSecurityClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Parameterizes the internal constructor for the SEQUENCE.
        /// </summary>
        /// <param name="SECURITY">
        /// SQL Tree Node Lexeme.
        /// </param>
        /// <param name="SECURITY_PRIVILEGE">
        /// SQL Tree Node Security Privilege.
        /// </param>
        /// <param name="__filler">
        /// Discriminator argument, Unused.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected SqlSecurityClause(SqlKeyword security, SqlSecurityPrivilege securityPrivilege, int __filler)
            : base(0)
        {
            // This overload performs no null check. The unused int argument only gives it a
            // signature distinct from the validating two-argument constructor.
            // Serializer.CreateObject uses it, so deserialized children are stored exactly as
            // read.
            Security = security;
            SecurityPrivilege = securityPrivilege;
        }

        /// <summary>
        /// Validating counterpart that also records source location. It runs MemberValidation
        /// first, then delegates to the protected location constructor, which marks the node as not
        /// an error.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        /// <summary>
        /// Parameterizes the location information of an ast node.
        /// </summary>
        /// <param name="SECURITY">
        /// SQL Tree Node Lexeme.
        /// </param>
        /// <param name="SECURITY_PRIVILEGE">
        /// SQL Tree Node Security Privilege.
        /// </param>
        /// <param name="locationInfo">
        /// Location information.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal SqlSecurityClause(SqlKeyword security, SqlSecurityPrivilege securityPrivilege, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(security, securityPrivilege)) ? security : null, securityPrivilege)
        {
        }

        /// <summary>
        /// The parameter order puts the ref location first so the signature differs from the
        /// internal validating overload. It passes isError false and assigns the children without
        /// checking them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSecurityClause(ref LocationInfo locationInfo, SqlKeyword security, SqlSecurityPrivilege securityPrivilege)
            : base(ref locationInfo, false)
        {
            Security = security;
            SecurityPrivilege = securityPrivilege;
        }

        /// <summary>
        /// Lets subclasses or factories choose the error flag explicitly. No children are assigned
        /// here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSecurityClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw token text with both children left null.
        /// NodeFactory.CreateErrorNode(text) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlSecurityClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always passes isError true, so any node from this constructor is an error node with null
        /// children. NodeFactory.CreateErrorNode(ref location) relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlSecurityClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a PlainAtom through the base class. Neither child is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSecurityClause(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Returns the same SqlConstants value as Builder.TypeId, so a node and its builder report
        /// the same type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.SecurityClause;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Positions must match SlotCount and the Serializer's write order: 0 is Security and 1
            // is SecurityPrivilege. Any other index, including a negative one, throws.
            if (index == 0) return slot.Fill(Security);
            if (index == 1) return slot.Fill(SecurityPrivilege);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // If a child is added or removed, this count, GetSlot, Replace and both Serializer
                // methods must change together.
                return 2;
            }
        }

        /// <summary>
        /// Exports the node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlSecurityClause, SqlSecurityClause.Builder> Factory
        {
            // The null-coalescing assignment creates the NodeFactory once, on first access, and
            // returns the cached one afterwards.
            get { return SqlSecurityClause.factory ?? (SqlSecurityClause.factory = new SqlSecurityClause.NodeFactory()); }
        }

        /// <summary>
        /// Copies the node changing any set parameter.
        /// </summary>
        /// <param name="SECURITY_PRIVILEGE"> SQL Tree Node Security Privilege. </param>
        /// <returns></returns>
        [ExcludeFromCodeCoverage]
        public SqlSecurityClause Copy(SqlSecurityPrivilege securityPrivilege = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Security is always taken from this node, so only the privilege can be swapped. A
            // null argument means "keep the current privilege", so Copy() with no arguments yields
            // a node with the same children, and a privilege cannot be cleared this way.
            var node = SqlEmit.Instance.CreateSecurityClause(
                        Security,
                        securityPrivilege ?? SecurityPrivilege);
            // Records the copy relation by passing the token source to TrackCopy, even when it is
            // the default null.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child is passed through ctx.Apply in slot order. The result is always a new
            // node built by SqlEmit, never this instance.
            return SqlEmit.Instance.CreateSecurityClause(
                ctx.Apply(Security),
                ctx.Apply(SecurityPrivilege)
            );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlSecurityClause, SqlSecurityClause.Builder>
        {
            /// <summary>
            /// Error node tied to a source location. It goes through the constructor that forces
            /// isError to true.
            /// </summary>
            protected override SqlSecurityClause CreateErrorNode(ref LocationInfo location)
            {
                return new SqlSecurityClause(ref location);
            }
            protected override SqlSecurityClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlSecurityClause(text);
            }
            /// <summary>
            /// Seeds the builder with the node as its origin, so building without changes
            /// reproduces the node through Copy.
            /// </summary>
            public override SqlSecurityClause.Builder CreateBuilder(SqlSecurityClause node)
            {
                return new SqlSecurityClause.Builder(node);
            }
        }

        #region Serializer

        /// <summary>
        /// The Export attribute lets a MEF container discover this class as an ISerializerDelegate.
        /// Key pairs it with this node type.
        /// </summary>
        [Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<SqlSecurityClause>
        {
            public override long Key
            {
                get { return SqlSecurityClause.uniqueKey; }
            }

            protected override void WriteChildren(SqlSecurityClause node, SerializerContext ctx)
            {
                // Security is written before SecurityPrivilege. CreateObject reads in that same
                // order, so reordering one side breaks round-trips.
                ctx.Write(node.Security);
                ctx.Write(node.SecurityPrivilege);
            }

            protected override SqlSecurityClause CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor with filler 0, so no null check runs and no
                // location is attached. If the stream holds another node type at either position,
                // the casts throw InvalidCastException.
                return new SqlSecurityClause(
                    (SqlKeyword)ctx.Read(),
                    (SqlSecurityPrivilege)ctx.Read(),
                    0);
            }
        }

        #endregion

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlSecurityClause>
        {
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
            public Builder(SqlSecurityClause origin = null)
                : base(origin)
            {
                // Only the privilege is copied from the origin, because the builder has no keyword
                // member. When an origin is present, the keyword comes from it through Copy in
                // BuildImpl.
                if (origin != null)
                {
                    this.securityPrivilege.Value = origin.SecurityPrivilege;
                }
            }

            /// <summary>
            /// Gets the node type.
            /// </summary>
            public override int TypeId
            {
                get
                {
                    return SqlConstants.SecurityClause;
                }
            }

            /// <summary>
            /// Holds the privilege child either as a direct value, set through SetValue, or as a
            /// registered child builder, set through SetBuilder. BuildImpl reads it with GetValue.
            /// </summary>
            private Member<SqlSecurityPrivilege> securityPrivilege;

            /// <summary>
            /// Gets or sets the SecurityPrivilege node.
            /// <returns>Value of SqlSecurityClause.SecurityPrivilege</returns>
            /// </summary>
            public SqlSecurityPrivilege SecurityPrivilege
            {
                get
                {
                    return this.securityPrivilege.Value;
                }
                set
                {
                    // The throw expression rejects null before SetValue runs, so this property
                    // cannot clear the member. The builder passes itself as the owner.
                    this.securityPrivilege.SetValue(value ?? throw new ArgumentNullException("value", "SecurityPrivilege value can't be null."), this);
                }
            }

            /// <summary>
            /// Acess a child builder related to this <see cref="SqlSecurityClause"/> node's child securityPrivilege.
            /// NOTE: SetSecurityPrivilege(builder) must be called at least once after using this method.
            /// <see cref="Builder.SetSecurityPrivilege"\>.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public TBuilder GetSecurityPrivilegeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlSecurityPrivilege
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Obtains a child builder for the privilege through the shared GetBuilder helper,
                // which receives the member field by reference.
                return GetBuilder(factory, ref this.securityPrivilege);
            }

            /// <summary>
            /// Registers a child builder, so any parameterless build called in any of it's
            /// ancestors will be bound to the provided builder.
            /// <see cref="Builder.GetSecurityPrivilege"\>.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public void SetSecurityPrivilegeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlSecurityPrivilege
            {
                // Binds the given builder to the privilege member, passing this builder as the
                // owner.
                this.securityPrivilege.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a proxy that acts as a member value holder, but setting this in a
            /// builder by function <see cref="MemberProxy"<T>.Set"\>, registers in the 
            /// builder a <see cref="MemberBuilder"<T>.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlSecurityPrivilege> GetSecurityPrivilegeSlot()
            {
                // The ref-returning lambda lets the proxy reach the securityPrivilege field of
                // whichever Builder instance it is given, rather than a copy of the field.
                return CreateMemberProxy<Builder, SqlSecurityPrivilege>(this, (Builder b) => ref b.securityPrivilege);
            }

            [ExcludeFromCodeCoverage]
            protected override SqlSecurityClause BuildImpl()
            {
                // When the builder was created from an existing node, the result is a copy of that
                // node with the current privilege value. If GetValue yields null, Copy keeps the
                // origin's privilege through its ?? fallback.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.securityPrivilege.GetValue(),
                        CopyTrackerToken);
                }
                try
                {
                    // Without an origin, only the privilege and the collected Comments are passed
                    // to SqlEmit.Instance.SecurityClause. The builder holds no keyword to pass.
                    return SqlEmit.Instance.SecurityClause(
                        this.securityPrivilege.GetValue(),
                        Comments);
                }
                catch (ArgumentNullException ane)
                {
                    // Turns a null-member failure, such as an unset privilege, into the builder's
                    // missing-member exception. Any other exception type propagates unchanged.
                    throw GetMissingMemberException(ane);
                }
            }
        }
    }
}

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// ANSI Sql Compound node for a Security Privilege.
    /// </summary>
    /// Overriden By: ast.nd
    public abstract class SqlSecurityPrivilege : SqlCompound
    {
        /// <summary>
        /// Shared base for the privilege variants. It declares only constructors, so each concrete
        /// subclass supplies AstType, GetSlot, SlotCount and its own Builder.
        /// </summary>
        public const string NodeName = "SecurityPrivilege";

        /// <summary>
        /// Used by subclasses' unvalidated constructors. It takes the base(0) path, which carries
        /// no location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSecurityPrivilege(int __filler)
            : base(0)
        {
        }

        /// <summary>
        /// Forwards the subclass's error flag unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSecurityPrivilege(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSecurityPrivilege(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always marks the node as an error, matching the subclasses' error-node constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSecurityPrivilege(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSecurityPrivilege(PlainAtom node)
            : base(node)
        {
        }
    }
}

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// ANSI SQL Tree Node Expression.
    ///
    /// &lt; privilege &gt; ::= INVOKER | DEFINER
    ///
    /// </summary>
    /// Overriden By: ast.nd
    public class SqlSecurityInvoker : SqlSecurityPrivilege
    {
        /// <summary>
        /// The single keyword child, reported as slot 0. It is null on error nodes.
        /// </summary>
        public readonly SqlKeyword Invoker;
        public const string NodeName = "SecurityInvoker";
        private static Factory<SqlSecurityInvoker, SqlSecurityInvoker.Builder> factory;
        /// <summary>
        /// Serializer key for this node type, distinct from the clause's and the definer's.
        /// </summary>
        private const long uniqueKey = 639276723485625044;

        /// <summary>
        /// Parameterizes the constructor for the SEQUENCE.
        /// </summary>
        /// <param name="INVOKER">
        /// SQL Tree Node Lexeme.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [ExcludeFromCodeCoverage]
        internal SqlSecurityInvoker(SqlKeyword invoker)
            : this((MemberValidation(invoker)) ? invoker : null, 0)
        {
        }
        
        /// <summary>
        /// Throws ArgumentNullException naming "Invoker" when the keyword is null; otherwise
        /// returns true. It runs inside the constructor initializer so the check precedes
        /// assignment.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword invoker)
        {
            string nullMember = null;
            if (invoker == null) nullMember = "Invoker";
            
            if (nullMember != null) 
            {
                throw new ArgumentNullException(nullMember, "SqlSecurityInvoker must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Parameterizes the internal constructor for the SEQUENCE.
        /// </summary>
        /// <param name="INVOKER">
        /// SQL Tree Node Lexeme.
        /// </param>
        /// <param name="__filler">
        /// Discriminator argument, Unused.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected SqlSecurityInvoker(SqlKeyword invoker, int __filler)
            : base(0)
        {
            // Unvalidated assignment, reached through the filler overload. Serializer.CreateObject
            // uses this path, so a deserialized keyword is stored as read.
            Invoker = invoker;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        /// <summary>
        /// Parameterizes the location information of an ast node.
        /// </summary>
        /// <param name="INVOKER">
        /// SQL Tree Node Lexeme.
        /// </param>
        /// <param name="locationInfo">
        /// Location information.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal SqlSecurityInvoker(SqlKeyword invoker, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(invoker)) ? invoker : null)
        {
        }

        /// <summary>
        /// Location-aware, non-error construction. The internal overload validates before
        /// delegating here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSecurityInvoker(ref LocationInfo locationInfo, SqlKeyword invoker)
            : base(ref locationInfo, false)
        {
            Invoker = invoker;
        }

        [ExcludeFromCodeCoverage]
        protected SqlSecurityInvoker(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlSecurityInvoker(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, with Invoker left null. NodeFactory.CreateErrorNode(ref
        /// location) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlSecurityInvoker(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSecurityInvoker(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.SecurityInvoker;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 is valid, in line with SlotCount 1. Any other index throws.
            if (index == 0) return slot.Fill(Invoker);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Exports the node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlSecurityInvoker, SqlSecurityInvoker.Builder> Factory
        {
            // Creates the factory on first access and reuses it afterwards.
            get { return SqlSecurityInvoker.factory ?? (SqlSecurityInvoker.factory = new SqlSecurityInvoker.NodeFactory()); }
        }

        /// <summary>
        /// Copies the node changing any set parameter.
        /// </summary>
        /// <returns></returns>
        [ExcludeFromCodeCoverage]
        public SqlSecurityInvoker Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // There is no child parameter, so the copy always carries the same keyword. The new
            // node is built by SqlEmit and then recorded with TrackCopy.
            var node = SqlEmit.Instance.CreateSecurityInvoker(
                        Invoker);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // The single child passes through ctx.Apply, and the node is rebuilt through SqlEmit.
            return SqlEmit.Instance.CreateSecurityInvoker(
                ctx.Apply(Invoker)
            );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlSecurityInvoker, SqlSecurityInvoker.Builder>
        {
            protected override SqlSecurityInvoker CreateErrorNode(ref LocationInfo location)
            {
                // Produces an error node through the constructor that forces the error flag.
                return new SqlSecurityInvoker(ref location);
            }
            protected override SqlSecurityInvoker CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlSecurityInvoker(text);
            }
            public override SqlSecurityInvoker.Builder CreateBuilder(SqlSecurityInvoker node)
            {
                return new SqlSecurityInvoker.Builder(node);
            }
        }

        #region Serializer

        /// <summary>
        /// Exported for MEF discovery. It writes and reads exactly one child.
        /// </summary>
        [Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<SqlSecurityInvoker>
        {
            public override long Key
            {
                get { return SqlSecurityInvoker.uniqueKey; }
            }

            protected override void WriteChildren(SqlSecurityInvoker node, SerializerContext ctx)
            {
                ctx.Write(node.Invoker);
            }

            protected override SqlSecurityInvoker CreateObject(SerializerContext ctx)
            {
                // The one child read is cast to SqlKeyword and stored without validation.
                return new SqlSecurityInvoker(
                    (SqlKeyword)ctx.Read(),
                    0);
            }
        }

        #endregion

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlSecurityInvoker>
        {
            /// <summary>
            /// This builder declares no member fields, so the origin, when given, is its only
            /// input.
            /// </summary>
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
            public Builder(SqlSecurityInvoker origin = null)
                : base(origin)
            {
            }

            /// <summary>
            /// Gets the node type.
            /// </summary>
            public override int TypeId
            {
                get
                {
                    return SqlConstants.SecurityInvoker;
                }
            }

            [ExcludeFromCodeCoverage]
            protected override SqlSecurityInvoker BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Copies the origin with the builder's tracking token. Nothing else can differ
                    // from the origin.
                    return this.Origin.Copy(
                        CopyTrackerToken);
                }
                try
                {
                    // Without an origin, SqlEmit.Instance.SecurityInvoker receives only Comments,
                    // because the builder holds no keyword.
                    return SqlEmit.Instance.SecurityInvoker(
                        Comments);
                }
                catch (ArgumentNullException ane)
                {
                    // Converts a null-member failure into the builder's missing-member exception.
                    throw GetMissingMemberException(ane);
                }
            }
        }
    }
}

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// ANSI SQL Tree Node Expression.
    ///
    /// &lt; privilege &gt; ::= INVOKER | DEFINER
    ///
    /// </summary>
    /// Overriden By: ast.nd
    public class SqlSecurityDefiner : SqlSecurityPrivilege
    {
        /// <summary>
        /// The single keyword child, reported as slot 0. It is null on error nodes.
        /// </summary>
        public readonly SqlKeyword Definer;
        public const string NodeName = "SecurityDefiner";
        private static Factory<SqlSecurityDefiner, SqlSecurityDefiner.Builder> factory;
        /// <summary>
        /// Serializer key for this node type, distinct from the other two keys.
        /// </summary>
        private const long uniqueKey = 639276723485626562;

        /// <summary>
        /// Parameterizes the constructor for the SEQUENCE.
        /// </summary>
        /// <param name="DEFINER">
        /// SQL Tree Node Lexeme.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [ExcludeFromCodeCoverage]
        internal SqlSecurityDefiner(SqlKeyword definer)
            : this((MemberValidation(definer)) ? definer : null, 0)
        {
        }
        
        /// <summary>
        /// Throws ArgumentNullException naming "Definer" when the keyword is null; otherwise
        /// returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword definer)
        {
            string nullMember = null;
            if (definer == null) nullMember = "Definer";
            
            if (nullMember != null) 
            {
                throw new ArgumentNullException(nullMember, "SqlSecurityDefiner must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Parameterizes the internal constructor for the SEQUENCE.
        /// </summary>
        /// <param name="DEFINER">
        /// SQL Tree Node Lexeme.
        /// </param>
        /// <param name="__filler">
        /// Discriminator argument, Unused.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected SqlSecurityDefiner(SqlKeyword definer, int __filler)
            : base(0)
        {
            // Unvalidated path through the filler overload, used when deserializing.
            Definer = definer;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        /// <summary>
        /// Parameterizes the location information of an ast node.
        /// </summary>
        /// <param name="DEFINER">
        /// SQL Tree Node Lexeme.
        /// </param>
        /// <param name="locationInfo">
        /// Location information.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal SqlSecurityDefiner(SqlKeyword definer, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(definer)) ? definer : null)
        {
        }

        /// <summary>
        /// Location-aware, non-error construction reached after validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSecurityDefiner(ref LocationInfo locationInfo, SqlKeyword definer)
            : base(ref locationInfo, false)
        {
            Definer = definer;
        }

        [ExcludeFromCodeCoverage]
        protected SqlSecurityDefiner(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlSecurityDefiner(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, with Definer left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlSecurityDefiner(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSecurityDefiner(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.SecurityDefiner;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 is valid, in line with SlotCount 1.
            if (index == 0) return slot.Fill(Definer);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Exports the node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlSecurityDefiner, SqlSecurityDefiner.Builder> Factory
        {
            // Creates the factory on first access and reuses it afterwards.
            get { return SqlSecurityDefiner.factory ?? (SqlSecurityDefiner.factory = new SqlSecurityDefiner.NodeFactory()); }
        }

        /// <summary>
        /// Copies the node changing any set parameter.
        /// </summary>
        /// <returns></returns>
        [ExcludeFromCodeCoverage]
        public SqlSecurityDefiner Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The copy keeps the same keyword and is recorded with TrackCopy.
            var node = SqlEmit.Instance.CreateSecurityDefiner(
                        Definer);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Rebuilds the node with the Definer child passed through ctx.Apply.
            return SqlEmit.Instance.CreateSecurityDefiner(
                ctx.Apply(Definer)
            );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlSecurityDefiner, SqlSecurityDefiner.Builder>
        {
            protected override SqlSecurityDefiner CreateErrorNode(ref LocationInfo location)
            {
                return new SqlSecurityDefiner(ref location);
            }
            protected override SqlSecurityDefiner CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlSecurityDefiner(text);
            }
            public override SqlSecurityDefiner.Builder CreateBuilder(SqlSecurityDefiner node)
            {
                return new SqlSecurityDefiner.Builder(node);
            }
        }

        #region Serializer

        /// <summary>
        /// Exported serializer. It writes and reads one child, in the same order.
        /// </summary>
        [Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<SqlSecurityDefiner>
        {
            public override long Key
            {
                get { return SqlSecurityDefiner.uniqueKey; }
            }

            protected override void WriteChildren(SqlSecurityDefiner node, SerializerContext ctx)
            {
                ctx.Write(node.Definer);
            }

            protected override SqlSecurityDefiner CreateObject(SerializerContext ctx)
            {
                // Reads one child and casts it to SqlKeyword without a null check.
                return new SqlSecurityDefiner(
                    (SqlKeyword)ctx.Read(),
                    0);
            }
        }

        #endregion

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlSecurityDefiner>
        {
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
            public Builder(SqlSecurityDefiner origin = null)
                : base(origin)
            {
            }

            /// <summary>
            /// Gets the node type.
            /// </summary>
            public override int TypeId
            {
                get
                {
                    return SqlConstants.SecurityDefiner;
                }
            }

            [ExcludeFromCodeCoverage]
            protected override SqlSecurityDefiner BuildImpl()
            {
                // Copies the origin, because this builder has no members of its own.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        CopyTrackerToken);
                }
                try
                {
                    // Without an origin, only Comments reach SqlEmit.Instance.SecurityDefiner.
                    return SqlEmit.Instance.SecurityDefiner(
                        Comments);
                }
                catch (ArgumentNullException ane)
                {
                    // Converts a null-member failure into the builder's missing-member exception.
                    throw GetMissingMemberException(ane);
                }
            }
        }
    }
}
