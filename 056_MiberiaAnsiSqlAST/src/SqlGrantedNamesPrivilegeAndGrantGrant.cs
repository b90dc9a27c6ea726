/*
 * Defines three syntax-tree node types for parts of a SQL grant statement, all built on one
 * pattern: readonly children, a numbered slot table for generic traversal, a lazily created
 * factory, a serializer delegate exported for composition, a mutable Builder, and a Copy method
 * that creates a new node rather than changing the current one. SqlGrantedNames holds a required
 * name list between optional parentheses. SqlGrantedPrivilege pairs a required ISqlGrant with
 * optional SqlGrantedNames, and SqlGrantGrant is an ISqlGrant holding a single keyword. New nodes
 * come from SqlEmit or the internal validating constructors, and Replace rebuilds a node from
 * rewritten children.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.AST
{
    #region SqlGrantedNames (Compound Node)
    /// <summary>
    /// Node for a name list with an optional left and an optional right punctuator around it, for
    /// example "(a, b)" or a bare "a, b".
    /// </summary>
    public class SqlGrantedNames : SqlCompound
    {
        public const string NodeName = "GrantedNames";
        /// <summary>
        /// Returns true or throws, so it can run inside a constructor initializer, where no
        /// statements are allowed, before the base constructor runs. Only the name list is checked,
        /// because the two punctuators are Option values that may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlNameList nameList)
        {
            string state = nameList == null ? "NameList" : null;
            if (state != null)
            {
                // The parameter name passed is "NameList", so a caller sees which member was
                // missing.
                throw new ArgumentNullException(state, "SqlGrantedNames must not contain null members.");
            }
            return true;
        }

        #region constructors
        /// <summary>
        /// Validating entry point: the ternary only exists to call MemberValidation first. Its
        /// default branch is never used, because validation throws instead of returning false. It
        /// then forwards to the serialization constructor with a filler of 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlGrantedNames(Zenletia.Common.AST.Option<SqlPunctuator> lpar, SqlNameList nameList, Zenletia.Common.AST.Option<SqlPunctuator> rpar) : this(MemberValidation(nameList) ? lpar : default, nameList, rpar, 0) { }

        /// <summary>
        /// Same validation as the plain constructor, but forwards to the location-aware constructor
        /// so the node keeps its source position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlGrantedNames(Zenletia.Common.AST.Option<SqlPunctuator> lpar, SqlNameList nameList, Zenletia.Common.AST.Option<SqlPunctuator> rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(nameList) ? lpar : default, nameList, rpar) { }

        /// <summary>
        /// Performs no validation, so the serializer can rebuild exactly what was written. The
        /// Int32 argument has no use except to give this overload a distinct signature from the
        /// internal one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlGrantedNames(Zenletia.Common.AST.Option<SqlPunctuator> lpar, SqlNameList nameList, Zenletia.Common.AST.Option<SqlPunctuator> rpar, Int32 __filler) // Constructor used for the AST Serialization.
            : base(0)
        {
            this.Lpar = lpar;
            this.NameList = nameList;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Passes false to the base as the error flag, so nodes made here are regular nodes with a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlGrantedNames(ref LocationInfo locationInfo, Zenletia.Common.AST.Option<SqlPunctuator> lpar, SqlNameList nameList, Zenletia.Common.AST.Option<SqlPunctuator> rpar)
            : base(ref locationInfo, false)
        {
            this.Lpar = lpar;
            this.NameList = nameList;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Lets derived types choose the error flag themselves. Children are left at their
        /// defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlGrantedNames(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Builds a node from raw atoms with no children set; the factory uses it for text-based
        /// error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlGrantedNames(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Error node at a location: the base gets true as the error flag and Lpar, NameList and
        /// Rpar stay at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlGrantedNames(ref LocationInfo locationInfo) // Constructor used for error node creation.
            : base(ref locationInfo, true) { }


        [ExcludeFromCodeCoverage]
        protected SqlGrantedNames(PlainAtom node)
            : base(node) { }

        #endregion

        #region IFormattable Members

        #endregion

        #region SqlCompound Members

        /// <summary>
        /// Type identifier shared with the Builder's TypeId, so a node and its builder report the
        /// same kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.GrantedNames; }
        }

        /// <summary>
        /// Maps slot indexes to children in source order: 0 is the left punctuator, 1 is the name
        /// list, 2 is the right punctuator. The Option members fill the slot themselves, which lets
        /// them handle the empty case, while the name list is filled directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0: return Lpar.Fill(ref slot);
            case 1: return slot.Fill(NameList);
            case 2: return Rpar.Fill(ref slot);
            // Any index outside 0 to 2 is rejected, so callers must stay below SlotCount.
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases in GetSlot. Adding a child means changing both,
                // and the serializer as well.
                return 3;
            }
        }

        #endregion

        #region fixed Values

        /// <summary>
        /// Empty when the source had no left punctuator. Copy writes Punctuator.Lpar here when
        /// asked to add one.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<SqlPunctuator> Lpar;

        /// <summary>
        /// Required child; the validating constructors and the builder setter reject null.
        /// </summary>
        public readonly SqlNameList NameList;

        public readonly Zenletia.Common.AST.Option<SqlPunctuator> Rpar;

        #endregion

        #region NodeFactory

        /// <summary>
        /// Cached factory instance, created on first read of the Factory property.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Factory implementation to build nodes in Miberia.AnsiSql namespace.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlGrantedNames, Builder>
        {
            #region INodeFactory<SqlGrantedNames,Builder> Members

            /// <summary>
            /// Error node tied to a source location, made through the protected internal error
            /// constructor.
            /// </summary>
            protected override SqlGrantedNames CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlGrantedNames(ref location);
            }

            protected override SqlGrantedNames CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlGrantedNames(text);
            }

            /// <summary>
            /// Builders made by the factory start from the given node, so their fields begin with
            /// that node's children.
            /// </summary>
            public override Builder CreateBuilder(SqlGrantedNames node)
            {
                return new Builder(node);
            }

            #endregion
        }

        /// <summary>
        /// The Node Factory instance, used to create nodes and deal with node's serialization.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlGrantedNames, Builder> Factory
        {
            // Creates the factory on first access and returns the cached instance after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #endregion

        #region AST Serialization

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so it can be discovered without a direct
        /// reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlGrantedNames>
        {
            /// <summary>
            /// Returns the constant key of this node type so the serialization framework can tell
            /// its records apart from those of other node types.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the children in the same order as the slots. CreateObject reads them back in
            /// this order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(SqlGrantedNames node, SerializerContext ctx)
            {
                node.Lpar.Serialize(ctx);
                ctx.Write(node.NameList);
                node.Rpar.Serialize(ctx);
            }

            protected override SqlGrantedNames CreateObject(SerializerContext ctx)
            {
                // The argument list is evaluated left to right, so the reads run in the same order
                // as the writes: left punctuator, name list, right punctuator. The trailing 0
                // selects the non-validating constructor.
                return new SqlGrantedNames(Zenletia.Common.AST.Option<SqlPunctuator>.Read(ctx), (SqlNameList)ctx.Read(), Zenletia.Common.AST.Option<SqlPunctuator>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Constant returned by Key; every serializer in this file has its own.
        /// </summary>
        private const long uniqueKey = 639276723485910918L;

        #endregion

        #region AST Edition

        /// <summary>
        /// A builder class for SqlGrantedNames node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlGrantedNames>
        {
            #region Constructors

            /// <summary>
            /// Creates the builder and initializes its members with the values of an already existing AST node.
            /// </summary>
            /// <param name="origin">Node used to initialize member varables with.</param>
            public Builder(SqlGrantedNames origin = null) : base(origin)
            {
                // With no origin, all fields stay at their defaults and everything must be set
                // before building.
                if (origin != null)
                {
                    if (origin.Lpar.HasValue)
                    {
                        // Stores true only when the origin has a left punctuator. Otherwise the
                        // flag stays null, which Copy reads as "keep the origin's value", so an
                        // unchanged builder reproduces the origin.
                        this.lpar = origin.Lpar.HasValue;
                    }
                    // Assigned through Value rather than the public setter, so no null check runs
                    // and SetValue is not called while the builder is loaded.
                    this.nameList.Value = origin.NameList;
                    if (origin.Rpar.HasValue)
                    {
                        this.rpar = origin.Rpar.HasValue;
                    }
                }
            }

            #endregion

            #region ICompoundBuilder Members

            public override int TypeId { get { return SqlConstants.GrantedNames; } }

            #endregion

            #region Data Members that can be manipulated

            /// <summary>
            /// Three states: null keeps what the origin had (or passes null to SqlEmit when there
            /// is no origin), true asks for a left punctuator, and false asks for none.
            /// </summary>
            private bool? lpar;
            /// <summary>
            /// Lpar flag property.
            /// </summary>
            public bool? Lpar
            {
                get { return lpar; }
                // Any assignment, even to the same value, is reported through SetModified.
                set { this.lpar = value; SetModified(); }
            }

            private Member<SqlNameList> nameList;
            /// <summary>
            /// SqlNameList property value.
            /// </summary>
            public SqlNameList NameList
            {
                get { return nameList.Value; }
                // Null is rejected at once here, whereas the constructor above copies the origin's
                // list without this check.
                set { this.nameList.SetValue((value ?? throw new ArgumentNullException("value", "NameList value can't be null.")), this); }
            }
            /// <summary>
            /// SqlNameList builder propotype method.
            /// </summary>
            /// <typeparam name="TNode">Node class type to build.</typeparam>
            /// <typeparam name="TBuilder">SqlNameList Specific builder type.</typeparam>
            /// <param name="factory">Factory instance used to create builder instances.</param>
            /// <returns>A builder instance.</returns>
            public TBuilder GetNameListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNameList where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> { return this.GetBuilder(factory, ref nameList); }
            /// <summary>
            /// SqlNameList builder method.
            /// </summary>
            /// <returns>SqlNameList builder instance.</returns>
            public SqlNameList.Builder GetNameListBuilder() { return GetNameListBuilder(SqlNameList.Factory); }
            /// <summary>
            /// SqlNameList builder properties.
            /// </summary>
            /// <typeparam name="TNode">Node class to be built.</typeparam>
            /// <param name="builder">Builder value.</param>
            public void SetNameListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNameList
            {
                // Installs an external builder for the name list; BuildImpl prefers a builder's
                // output over the stored value.
                this.nameList.SetBuilder(builder, this);
            }
            /// <summary>
            /// SqlNameList slot for assessment.
            /// </summary>
            /// <returns> member proxy instance.</returns>
            public MemberProxy<SqlNameList> GetNameListSlot()
            {
                // The ref-returning lambda lets the proxy read and write the nameList field inside
                // this builder itself rather than a copy of it.
                return CreateMemberProxy<Builder, SqlNameList>(this, b => ref b.nameList);
            }

            private bool? rpar;
            /// <summary>
            /// Rpar flag property.
            /// </summary>
            public bool? Rpar
            {
                get { return rpar; }
                set { this.rpar = value; SetModified(); }
            }
            #endregion

            /// <summary>  
            /// Sql Node Specific Build Implementation. This method must be implemented by the derived class.  
            /// </summary>
            protected override SqlGrantedNames BuildImpl()
            {
                // With an origin, the node is made through Copy, so null flags keep the origin's
                // punctuators and the copy is recorded with CopyTrackerToken.
                if (this.Origin != null)
                {
                    // A name-list sub-builder, if one was set, wins over the stored list. For
                    // example, after GetNameListBuilder() and edits to it, the freshly built list
                    // replaces the origin's list.
                    return this.Origin.Copy(lpar, this.nameList.Builder?.Build() ?? this.nameList.Value, rpar, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the node is created fresh from the flags, the name list
                    // and the builder's comments.
                    return SqlEmit.Instance.GrantedNames(lpar, this.nameList.Builder?.Build() ?? this.nameList.Value, rpar, this.Comments);
                }
                catch (ArgumentNullException argumentNullException)
                {
                    // A null member reported by SqlEmit is turned into the builder's
                    // missing-member exception instead of leaking the raw ArgumentNullException.
                    throw this.GetMissingMemberException(argumentNullException);
                }
            }
        }

        /// <summary>
        /// Node Copy Method. Can be used to modify a current instance, if used with named arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlGrantedNames Copy(
            bool? lpar = default(bool?),
            SqlNameList nameList = null,
            bool? rpar = default(bool?),
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current child. For the flags, true inserts the standard
            // punctuator and false removes it. For example, Copy(lpar: false) yields the same list
            // and right punctuator with no left one, while Copy(nameList: other) keeps both
            // punctuators.
            var toReturn = SqlEmit.Instance.CreateGrantedNames(
                lpar == null ? Lpar : (bool)lpar ? Punctuator.Lpar : Zenletia.Common.AST.Option.Empty,
                nameList == null ? NameList : nameList,
                rpar == null ? Rpar : (bool)rpar ? Punctuator.Rpar : Zenletia.Common.AST.Option.Empty);
            // Links the new node to this one through the optional tracker source before returning
            // it.
            TrackCopy(toReturn, trackerTokenSource);
            return toReturn;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // Rewriting pass: each child goes through the replacer context and a new node is built
            // from the results, while this node stays unchanged.
            return SqlEmit.Instance.CreateGrantedNames(
               ctx.Apply(this.Lpar),
                ctx.Apply(this.NameList),
                ctx.Apply(this.Rpar));
        }

        #endregion
    }
    #endregion
    #region SqlGrantedPrivilege (Compound Node)
    /// <summary>
    /// Node joining a granted privilege with optional names in parentheses; it is also usable where
    /// an ISqlAction is expected.
    /// </summary>
    public class SqlGrantedPrivilege : SqlCompound, ISqlAction
    {
        public const string NodeName = "GrantedPrivilege";
        /// <summary>
        /// The name passed to the exception is NodeName, the node's own name, not a member name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(ISqlGrant grantedPrivilege)
        {
            string state = grantedPrivilege == null ? NodeName : null;
            if (state != null)
            {
                throw new ArgumentNullException(state, "SqlGrantedPrivilege must not contain null members.");
            }
            return true;
        }

        #region constructors
        /// <summary>
        /// Validates the privilege before chaining to the serialization constructor. The names are
        /// not checked because an empty Option is allowed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlGrantedPrivilege(ISqlGrant grantedPrivilege, Zenletia.Common.AST.Option<SqlGrantedNames> names)
            : this(MemberValidation(grantedPrivilege) ? grantedPrivilege : null, names, 0) { }

        /// <summary>
        /// Non-validating constructor used by CreateObject; the Int32 only gives this overload a
        /// distinct signature.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlGrantedPrivilege(ISqlGrant grantedPrivilege, Zenletia.Common.AST.Option<SqlGrantedNames> names, Int32 __filler) // Constructor used for the AST Serialization.
            : base(0)
        {
            this.GrantedPrivilege = grantedPrivilege;
            this.Names = names;
        }

        /// <summary>
        /// Validating constructor that keeps a source location, passing false as the error flag
        /// through the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlGrantedPrivilege(ISqlGrant grantedPrivilege, Zenletia.Common.AST.Option<SqlGrantedNames> names, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(grantedPrivilege) ? grantedPrivilege : null, names) { }

        [ExcludeFromCodeCoverage]
        protected SqlGrantedPrivilege(ref LocationInfo locationInfo, ISqlGrant grantedPrivilege, Zenletia.Common.AST.Option<SqlGrantedNames> names)
            : base(ref locationInfo, false)
        {
            this.GrantedPrivilege = grantedPrivilege;
            this.Names = names;
        }

        /// <summary>
        /// Lets derived types choose the error flag; both children keep their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlGrantedPrivilege(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Text-based constructor used by the factory for error nodes built from raw atoms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlGrantedPrivilege(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Error node at a location; the base receives true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlGrantedPrivilege(ref LocationInfo locationInfo) // Constructor used for error node creation.
            : base(ref locationInfo, true) { }


        [ExcludeFromCodeCoverage]
        protected SqlGrantedPrivilege(PlainAtom node)
            : base(node) { }

        #endregion

        #region IFormattable Members

        #endregion

        #region SqlCompound Members

        /// <summary>
        /// Shared with the Builder's TypeId so that the node and its builder report the same kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.GrantedPrivilege; }
        }

        /// <summary>
        /// Slot 0 is the required privilege, filled directly, and slot 1 is the optional names. The
        /// names Option fills the slot itself, so its empty case is handled there. Any other index
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(GrantedPrivilege);
            if (index == 1)
                return Names.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Kept equal to the number of indexes GetSlot accepts.
                return 2;
            }
        }

        #endregion

        #region fixed Values

        /// <summary>
        /// Any ISqlGrant implementation, such as SqlGrantGrant below; never null in nodes made by
        /// the validating constructors.
        /// </summary>
        public readonly ISqlGrant GrantedPrivilege;

        /// <summary>
        /// Empty when no names were given.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<SqlGrantedNames> Names;

        #endregion

        #region NodeFactory

        /// <summary>
        /// Cached instance behind the Factory property.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Factory implementation to build nodes in Miberia.AnsiSql namespace.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlGrantedPrivilege, Builder>
        {
            #region INodeFactory<SqlGrantedPrivilege,Builder> Members

            protected override SqlGrantedPrivilege CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlGrantedPrivilege(ref location);
            }

            protected override SqlGrantedPrivilege CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlGrantedPrivilege(text);
            }

            public override Builder CreateBuilder(SqlGrantedPrivilege node)
            {
                return new Builder(node);
            }

            #endregion
        }

        /// <summary>
        /// The Node Factory instance, used to create nodes and deal with node's serialization.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlGrantedPrivilege, Builder> Factory
        {
            // Lazily creates the factory on first access and returns the cached one afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #endregion

        #region AST Serialization

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate for discovery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlGrantedPrivilege>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the privilege first and the names second; CreateObject must read in the same
            /// order.
            /// </summary>
            protected override void WriteChildren(SqlGrantedPrivilege node, SerializerContext ctx)
            {
                ctx.Write(node.GrantedPrivilege);
                node.Names.Serialize(ctx);
            }

            protected override SqlGrantedPrivilege CreateObject(SerializerContext ctx)
            {
                // The first read is cast to ISqlGrant, so a record whose first child is not a
                // grant node fails with an InvalidCastException. The 0 picks the non-validating
                // constructor.
                return new SqlGrantedPrivilege((ISqlGrant)ctx.Read(), Zenletia.Common.AST.Option<SqlGrantedNames>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Distinct key returned by Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723485912064L;

        #endregion

        #region AST Edition

        /// <summary>
        /// A builder class for SqlGrantedPrivilege node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlGrantedPrivilege>
        {
            #region Constructors

            /// <summary>
            /// Creates the builder and initializes its members with the values of an already existing AST node.
            /// </summary>
            /// <param name="origin">Node used to initialize member varables with.</param>
            public Builder(SqlGrantedPrivilege origin = null) : base(origin)
            {
                // Copies the privilege directly and copies the names only when present, so an
                // origin without names leaves the names member unset.
                if (origin != null)
                {
                    this.grantedPrivilege.Value = origin.GrantedPrivilege;
                    if (origin.Names.HasValue)
                    {
                        this.names.Value = origin.Names.Value;
                    }
                }
            }

            #endregion

            #region ICompoundBuilder Members

            public override int TypeId { get { return SqlConstants.GrantedPrivilege; } }

            #endregion

            #region Data Members that can be manipulated

            /// <summary>
            /// Required member; the setter below rejects null.
            /// </summary>
            private Member<ISqlGrant> grantedPrivilege;
            /// <summary>
            /// ISqlGrant property value.
            /// </summary>
            public ISqlGrant GrantedPrivilege
            {
                get { return grantedPrivilege.Value; }
                set { this.grantedPrivilege.SetValue((value ?? throw new ArgumentNullException("value", "GrantedPrivilege value can't be null.")), this); }
            }
            /// <summary>
            /// ISqlGrant builder propotype method.
            /// </summary>
            /// <typeparam name="TNode">Node class type to build.</typeparam>
            /// <typeparam name="TBuilder">ISqlGrant Specific builder type.</typeparam>
            /// <param name="factory">Factory instance used to create builder instances.</param>
            /// <returns>A builder instance.</returns>
            public TBuilder GetGrantedPrivilegeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlGrant where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> { return this.GetBuilder(factory, ref grantedPrivilege); }
            /// <summary>
            /// ISqlGrant builder properties.
            /// </summary>
            /// <typeparam name="TNode">Node class to be built.</typeparam>
            /// <param name="builder">Builder value.</param>
            public void SetGrantedPrivilegeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlGrant
            {
                // After this call, the privilege is taken from the given builder when the node is
                // built.
                this.grantedPrivilege.SetBuilder(builder, this);
            }
            /// <summary>
            /// ISqlGrant slot for assessment.
            /// </summary>
            /// <returns> member proxy instance.</returns>
            public MemberProxy<ISqlGrant> GetGrantedPrivilegeSlot()
            {
                // Proxy bound by reference to this builder's privilege field.
                return CreateMemberProxy<Builder, ISqlGrant>(this, b => ref b.grantedPrivilege);
            }

            /// <summary>
            /// Optional member; unlike the privilege, its setter accepts null.
            /// </summary>
            private Member<SqlGrantedNames> names;
            /// <summary>
            /// SqlGrantedNames property value.
            /// </summary>
            public SqlGrantedNames Names
            {
                get { return names.Value; }
                // Null is passed through without a check, since the names child is optional.
                set { this.names.SetValue(value, this); }
            }
            /// <summary>
            /// SqlGrantedNames builder propotype method.
            /// </summary>
            /// <typeparam name="TNode">Node class type to build.</typeparam>
            /// <typeparam name="TBuilder">SqlGrantedNames Specific builder type.</typeparam>
            /// <param name="factory">Factory instance used to create builder instances.</param>
            /// <returns>A builder instance.</returns>
            public TBuilder GetNamesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlGrantedNames where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> { return this.GetBuilder(factory, ref names); }
            /// <summary>
            /// SqlGrantedNames builder method.
            /// </summary>
            /// <returns>SqlGrantedNames builder instance.</returns>
            public SqlGrantedNames.Builder GetNamesBuilder() { return GetNamesBuilder(SqlGrantedNames.Factory); }
            /// <summary>
            /// SqlGrantedNames builder properties.
            /// </summary>
            /// <typeparam name="TNode">Node class to be built.</typeparam>
            /// <param name="builder">Builder value.</param>
            public void SetNamesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlGrantedNames
            {
                this.names.SetBuilder(builder, this);
            }
            /// <summary>
            /// SqlGrantedNames slot for assessment.
            /// </summary>
            /// <returns> member proxy instance.</returns>
            public MemberProxy<SqlGrantedNames> GetNamesSlot()
            {
                // Proxy bound by reference to this builder's names field.
                return CreateMemberProxy<Builder, SqlGrantedNames>(this, b => ref b.names);
            }
            #endregion

            /// <summary>  
            /// Sql Node Specific Build Implementation. This method must be implemented by the derived class.  
            /// </summary>
            protected override SqlGrantedPrivilege BuildImpl()
            {
                // With an origin, Copy keeps the origin's values wherever the member values are
                // null and records the copy with the tracker token.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.grantedPrivilege.GetValue(), this.names.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, SqlEmit builds the node from the member values; unlike
                    // the other builders in this file, no comments are passed.
                    return SqlEmit.Instance.GrantedPrivilege(this.grantedPrivilege.GetValue(), this.names.GetValue());
                }
                catch (ArgumentNullException argumentNullException)
                {
                    // Converts a null-member failure into the builder's missing-member exception.
                    throw this.GetMissingMemberException(argumentNullException);
                }
            }
        }

        /// <summary>
        /// Node Copy Method. Can be used to modify a current instance, if used with named arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlGrantedPrivilege Copy(
            ISqlGrant grantedPrivilege = null,
            Zenletia.Common.AST.Option<SqlGrantedNames>? names = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var toReturn = SqlEmit.Instance.CreateGrantedPrivilege(
                grantedPrivilege == null ? GrantedPrivilege : grantedPrivilege,
                names == null ? Names : (Zenletia.Common.AST.Option<SqlGrantedNames>)names);
            // Records the link between this node and the new node through the optional tracker
            // source.
            TrackCopy(toReturn, trackerTokenSource);
            return toReturn;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // Builds a new node from the privilege and names after the replacer context has been
            // applied to each.
            return SqlEmit.Instance.CreateGrantedPrivilege(
               ctx.Apply(this.GrantedPrivilege),
                ctx.Apply(this.Names));
        }

        #endregion
    }
    #endregion
    #region SqlGrantGrant (Compound Node)
    /// <summary>
    /// Grant node made of a single keyword; it implements ISqlGrant, so it can fill
    /// SqlGrantedPrivilege.GrantedPrivilege.
    /// </summary>
    public class SqlGrantGrant : SqlCompound, ISqlGrant
    {
        public const string NodeName = "GrantGrant";
        /// <summary>
        /// Rejects a null keyword, naming it "Grant" in the exception.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword grant)
        {
            string state = grant == null ? "Grant" : null;
            if (state != null)
            {
                throw new ArgumentNullException(state, "SqlGrantGrant must not contain null members.");
            }
            return true;
        }

        #region constructors
        /// <summary>
        /// Validates the keyword, then chains to the serialization constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlGrantGrant(SqlKeyword grant)
            : this(MemberValidation(grant) ? grant : null, 0) { }

        /// <summary>
        /// Non-validating constructor used when deserializing; the Int32 only selects this
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlGrantGrant(SqlKeyword grant, Int32 __filler) // Constructor used for the AST Serialization.
            : base(0)
        {
            this.Grant = grant;
        }

        /// <summary>
        /// Validating constructor that also keeps a source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlGrantGrant(SqlKeyword grant, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(grant) ? grant : null) { }

        [ExcludeFromCodeCoverage]
        protected SqlGrantGrant(ref LocationInfo locationInfo, SqlKeyword grant)
            : base(ref locationInfo, false)
        {
            this.Grant = grant;
        }

        /// <summary>
        /// Lets derived types pick the error flag; Grant stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlGrantGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlGrantGrant(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Error node at a location with no keyword set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlGrantGrant(ref LocationInfo locationInfo) // Constructor used for error node creation.
            : base(ref locationInfo, true) { }


        [ExcludeFromCodeCoverage]
        protected SqlGrantGrant(PlainAtom node)
            : base(node) { }

        #endregion

        #region IFormattable Members

        #endregion

        #region SqlCompound Members

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.GrantGrant; }
        }

        /// <summary>
        /// The only valid index is 0, which holds the keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Grant);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Matches the single case GetSlot accepts.
                return 1;
            }
        }

        #endregion

        #region fixed Values

        public readonly SqlKeyword Grant;

        #endregion

        #region NodeFactory

        /// <summary>
        /// Cached instance behind the Factory property.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Factory implementation to build nodes in Miberia.AnsiSql namespace.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlGrantGrant, Builder>
        {
            #region INodeFactory<SqlGrantGrant,Builder> Members

            protected override SqlGrantGrant CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlGrantGrant(ref location);
            }

            protected override SqlGrantGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlGrantGrant(text);
            }

            public override Builder CreateBuilder(SqlGrantGrant node)
            {
                return new Builder(node);
            }

            #endregion
        }

        /// <summary>
        /// The Node Factory instance, used to create nodes and deal with node's serialization.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlGrantGrant, Builder> Factory
        {
            // Lazily created on first access.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #endregion

        #region AST Serialization

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate for discovery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlGrantGrant>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlGrantGrant node, SerializerContext ctx)
            {
                // The keyword is the only child written; CreateObject reads it back and casts it
                // to SqlKeyword.
                ctx.Write(node.Grant);
            }

            protected override SqlGrantGrant CreateObject(SerializerContext ctx)
            {
                // The 0 selects the non-validating constructor.
                return new SqlGrantGrant((SqlKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Distinct key returned by Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723485913066L;

        #endregion

        #region AST Edition

        /// <summary>
        /// A builder class for SqlGrantGrant node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlGrantGrant>
        {
            #region Constructors

            /// <summary>
            /// Creates the builder and initializes its members with the values of an already existing AST node.
            /// </summary>
            /// <param name="origin">Node used to initialize member varables with.</param>
            public Builder(SqlGrantGrant origin = null) : base(origin)
            {
            }

            #endregion

            #region ICompoundBuilder Members

            public override int TypeId { get { return SqlConstants.GrantGrant; } }

            #endregion

            /// <summary>  
            /// Sql Node Specific Build Implementation. This method must be implemented by the derived class.  
            /// </summary>
            protected override SqlGrantGrant BuildImpl()
            {
                // With an origin, the result is a tracked copy that reuses the origin's keyword.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    // Without an origin, SqlEmit supplies the keyword itself; only the builder's
                    // comments are passed.
                    return SqlEmit.Instance.GrantGrant(this.Comments);
                }
                catch (ArgumentNullException argumentNullException)
                {
                    // Converts a null-member failure into the builder's missing-member exception.
                    throw this.GetMissingMemberException(argumentNullException);
                }
            }
        }

        /// <summary>
        /// Node Copy Method. Can be used to modify a current instance, if used with named arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlGrantGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Has no parameters for changing the node, so the copy always reuses the current
            // keyword.
            var toReturn = SqlEmit.Instance.CreateGrantGrant(
                Grant);
            // Links the new node to this one through the optional tracker source.
            TrackCopy(toReturn, trackerTokenSource);
            return toReturn;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from the keyword after the replacer context has been applied to
            // it.
            return SqlEmit.Instance.CreateGrantGrant(
               ctx.Apply(this.Grant));
        }

        #endregion
    }
    #endregion
}
