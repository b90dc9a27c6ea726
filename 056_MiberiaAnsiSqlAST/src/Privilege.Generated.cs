/*
 * Defines three immutable syntax tree nodes. SqlObjectPrivilege holds one object-name keyword.
 * SqlPrivilegedObject pairs an ISqlPrivilegedObjectType with a comma-separated list of SqlName
 * items, and SqlPrivilegedObjectNames holds such a list on its own. All three follow one pattern:
 * internal constructors check members for null and then chain to protected constructors that store
 * them, GetSlot and SlotCount expose children by index, and a nested Serializer writes and reads
 * the children in a fixed order under a per-type key. Each nested Builder collects edits: when it
 * starts from an existing node it builds through that node's Copy, which keeps unspecified members
 * and records the copy with TrackCopy, and otherwise it calls the matching SqlEmit.Instance
 * method. Replace rebuilds a node from each child after a ReplacerContext has been applied, and a
 * lazily created NodeFactory per type makes error nodes and builders.
 */
namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Node whose only child is Keyword; because it implements ISqlPrivilegedObjectType, it is one
    /// of the values SqlPrivilegedObject.Object can hold.
    /// </summary>
    public class SqlObjectPrivilege : SqlCompound, ISqlPrivilegedObjectType, ISqlCompound, Zenletia.Common.AST.ICompound, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable, ISql
    {
        /// <summary>
        /// Set once by a storing constructor; the validating constructors reject null here, while
        /// the error-node constructors never assign it and leave it null.
        /// </summary>
        public readonly SqlObjectNameKeyword Keyword;
        public const string NodeName = "ObjectPrivilege";
        /// <summary>
        /// Returned by the nested Serializer as its Key; each of the three node types in this file
        /// declares a different value.
        /// </summary>
        private const long uniqueKey = 639276723485524625L;
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlObjectPrivilege(SqlObjectNameKeyword keyword) : 
                this((SqlObjectPrivilege.MemberValidation(keyword) ? keyword : null), 0)
        {
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlObjectNameKeyword keyword)
        {
            // This runs in the argument list of the chained this(...) call, so the check happens
            // before any base constructor executes; message becomes the name of the first null
            // member, here only Keyword, or null when all members are present.
            global::System.String message = keyword == null ? "Keyword" : null;
            if ((message != null))
            {
                // The member name is passed as the parameter name; Builder.BuildImpl catches
                // ArgumentNullException from node creation and hands it to
                // GetMissingMemberException.
                throw new global::System.ArgumentNullException(message, "SqlObjectPrivilege must not contain null members.");
            }
            // Reached only when no member is null, so the ternary in the calling constructor
            // always picks the argument and never its null branch.
            return true;
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlObjectPrivilege(SqlObjectNameKeyword keyword, int __filler) : 
                base(0)
        {
            // Storing constructor without location: the int parameter only tells this signature
            // apart from the validating one, and callers pass 0. It does no check of its own, and
            // Serializer.CreateObject calls it directly.
            this.Keyword = keyword;
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlObjectPrivilege(SqlObjectNameKeyword keyword, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, (SqlObjectPrivilege.MemberValidation(keyword) ? keyword : null))
        {
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlObjectPrivilege(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlObjectNameKeyword keyword) : 
                base(ref locationInfo, false)
        {
            // Storing constructor with a location; false tells the base this is not an error node,
            // unlike the location-only constructor below, which passes true and leaves Keyword
            // null.
            this.Keyword = keyword;
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlObjectPrivilege(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlObjectPrivilege(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlObjectPrivilege(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlObjectPrivilege(Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Type id from SqlConstants; Builder.TypeId returns the same constant, so a
                // builder and the node it produces agree on kind.
                return AST.SqlConstants.ObjectPrivilege;
            }
        }
        /// <summary>
        /// Writer for the fields owned by the <see cref="SqlObjectPrivilege"/> node.
        /// </summary>
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Index 0 is the only valid slot, matching SlotCount of 1; whatever Fill returns is
            // passed straight back to the caller.
            if ((index == 0))
            {
                return slot.Fill(this.Keyword);
            }
            // Every other index, including negative ones, is rejected here.
            throw new System.ArgumentException("Index out of bounds");
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of indices GetSlot accepts, so adding a member means
                // changing both.
                return 1;
            }
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlObjectPrivilege, SqlObjectPrivilege.Builder>
        {
            // [Generated]
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SqlObjectPrivilege CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                // Error node that keeps only its location; it goes through the constructor that
                // passes isError true and has no Keyword.
                return new SqlObjectPrivilege(ref location);
            }
            // [Generated]
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SqlObjectPrivilege CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                // Error node built from the raw atoms of text that could not be parsed, again
                // without a Keyword.
                return new SqlObjectPrivilege(text);
            }
            // [Generated]
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override SqlObjectPrivilege.Builder CreateBuilder(SqlObjectPrivilege node)
            {
                // A builder made here starts from the given node, so its BuildImpl takes the Copy
                // path instead of calling SqlEmit directly.
                return new SqlObjectPrivilege.Builder(node);
            }
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlObjectPrivilege>
        {
            // [Generated]
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override long Key
            {
                get
                {
                    return SqlObjectPrivilege.uniqueKey;
                }
            }
            // [Generated]
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override void WriteChildren(SqlObjectPrivilege node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes the single child; CreateObject reads it back with one ctx.Read call in
                // the same position.
                ctx.Write<SqlObjectNameKeyword>(node.Keyword);
            }
            // [Generated]
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SqlObjectPrivilege CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Casts the next value to SqlObjectNameKeyword and stores it through the
                // constructor that skips MemberValidation, so no null check is made on this path.
                return new SqlObjectPrivilege(((SqlObjectNameKeyword)(ctx.Read())), 0);
            }
        }
        /// <summary>
        /// Builder object pattern for the <see cref="SqlObjectPrivilege"/> node type.
        /// </summary>
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlObjectPrivilege>
        {
            // [Generated]
            public Builder(SqlObjectPrivilege origin = null) : 
                    base(origin)
            {
                // Without an origin, keyword keeps the default ObjectNameKeyword value, and
                // BuildImpl passes that value to SqlEmit unless Keyword is set first.
                if ((origin != null))
                {
                    // Only the keyword's Kind is kept, as an enum value, not the keyword node
                    // itself; origin.Keyword is dereferenced, so this requires an origin whose
                    // Keyword is not null.
                    this.keyword = ((ObjectNameKeyword)(origin.Keyword.Kind));
                }
            }
            // [Generated]
            public override int TypeId
            {
                get
                {
                    return SqlConstants.ObjectPrivilege;
                }
            }
            /// <summary>
            /// Enum form of the keyword; BuildImpl turns it back into a keyword node on both of its
            /// paths.
            /// </summary>
            private ObjectNameKeyword keyword;
            // [Generated]
            public ObjectNameKeyword Keyword
            {
                get
                {
                    return this.keyword;
                }
                set
                {
                    _ = this.Origin;
                    this.keyword = value;
                    // SetModified is called on every assignment, with no comparison to the
                    // previous value.
                    this.SetModified();
                }
            }
            // [Generated]
            protected override SqlObjectPrivilege BuildImpl()
            {
                // With an origin, the result is always a copy. Wrapping keyword in a nullable
                // means Copy's HasValue branch is always taken, so a new keyword node is created
                // even when the kind is unchanged: a builder made from a node whose Keyword has
                // Kind K builds a node whose Keyword is a new node for K, not the origin's
                // instance.
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(new ObjectNameKeyword?(this.keyword), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the node comes from SqlEmit with the builder's Comments
                    // attached; the origin path passes CopyTrackerToken and no Comments.
                    return Miberia.AnsiSql.AST.SqlEmit.Instance.ObjectPrivilege(this.keyword, this.Comments);
                }
                catch (System.ArgumentNullException exception)
                {
                    // An ArgumentNullException from node creation is rethrown as the builder's
                    // missing-member exception; other exceptions pass through unchanged.
                    throw this.GetMissingMemberException(exception);
                }
            }
        }
        /// <summary>
        /// <see cref="AST.ISql"/> factory holder.
        /// </summary>
        // [Generated]
        private static SqlObjectPrivilege.NodeFactory factory;
        /// <summary>
        /// Gets the factory that creates 'ObjectPrivilege' nodes and their builders.
        /// </summary>
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlObjectPrivilege, SqlObjectPrivilege.Builder> Factory
        {
            get
            {
                // Created on first read and cached in the static field; the ?? check is not
                // synchronized, so two threads reading it first at the same moment may each create
                // a NodeFactory, and the last assignment is the one kept.
                return SqlObjectPrivilege.factory ?? (SqlObjectPrivilege.factory = new NodeFactory());
            }
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlObjectPrivilege Copy(System.Nullable<ObjectNameKeyword> keyword = new System.Nullable<ObjectNameKeyword>(), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // With keyword left at its default, the copy reuses this.Keyword, the same node
            // instance; with a value, a fresh keyword node is made through
            // SqlEmit.Instance.ObjectNameKeyword.
            SqlObjectPrivilege node = Miberia.AnsiSql.AST.SqlEmit.Instance.CreateObjectPrivilege((keyword.HasValue ? Miberia.AnsiSql.AST.SqlEmit.Instance.ObjectNameKeyword(keyword.Value) : this.Keyword));
            // Records the link between this node and its copy using trackerTokenSource, which
            // defaults to null.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // ctx.Apply yields the possibly replaced Keyword, and the result always comes from
            // CreateObjectPrivilege rather than being this node, even when nothing was replaced.
            return Miberia.AnsiSql.AST.SqlEmit.Instance.CreateObjectPrivilege(ctx.Apply<SqlObjectNameKeyword>(this.Keyword));
        }
    }
    /// <summary>
    /// Pairs an object-type node with a comma-separated list of names, and the validating
    /// constructors require both. It implements ISqlObjectNamePrivileges, as
    /// SqlPrivilegedObjectNames does, so either node can be used where that interface is expected.
    /// </summary>
    public class SqlPrivilegedObject : SqlCompound, ISqlObjectNamePrivileges, ISqlCompound, Zenletia.Common.AST.ICompound, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable, ISql
    {
        /// <summary>
        /// Declared as the interface type, so it can hold a SqlObjectPrivilege or any other
        /// ISqlPrivilegedObjectType.
        /// </summary>
        public readonly ISqlPrivilegedObjectType Object;
        /// <summary>
        /// The sequence is typed with SqlComma as its separator type, alongside the SqlName items.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<SqlName, SqlComma> Names;
        public const string NodeName = "PrivilegedObject";
        private const long uniqueKey = 639276723485526878L;
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlPrivilegedObject(ISqlPrivilegedObjectType @object, Zenletia.Common.AST.Sequence<SqlName, SqlComma> names) : 
                this((SqlPrivilegedObject.MemberValidation(@object, names) ? @object : null), names, 0)
        {
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(ISqlPrivilegedObjectType @object, Zenletia.Common.AST.Sequence<SqlName, SqlComma> names)
        {
            // Object is checked before Names, so when both are null the exception names only
            // Object.
            global::System.String message = @object == null ? "Object" : names == null ? "Names" : null;
            if ((message != null))
            {
                throw new global::System.ArgumentNullException(message, "SqlPrivilegedObject must not contain null members.");
            }
            return true;
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPrivilegedObject(ISqlPrivilegedObjectType @object, Zenletia.Common.AST.Sequence<SqlName, SqlComma> names, int __filler) : 
                base(0)
        {
            // Stores both members without checks; Serializer.CreateObject calls this constructor
            // with the deserialized values.
            this.Object = @object;
            this.Names = names;
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlPrivilegedObject(ISqlPrivilegedObjectType @object, Zenletia.Common.AST.Sequence<SqlName, SqlComma> names, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, (SqlPrivilegedObject.MemberValidation(@object, names) ? @object : null), names)
        {
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPrivilegedObject(ref Zenletia.Common.AST.LocationInfo locationInfo, ISqlPrivilegedObjectType @object, Zenletia.Common.AST.Sequence<SqlName, SqlComma> names) : 
                base(ref locationInfo, false)
        {
            // Location-bearing storing constructor; false tells the base this is not an error
            // node.
            this.Object = @object;
            this.Names = names;
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPrivilegedObject(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlPrivilegedObject(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlPrivilegedObject(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPrivilegedObject(Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return AST.SqlConstants.PrivilegedObject;
            }
        }
        /// <summary>
        /// Writer for the fields owned by the <see cref="SqlPrivilegedObject"/> node.
        /// </summary>
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Index 0 fills the slot with the Object node directly, while index 1 lets the
            // sequence fill the slot itself; the order is Object before Names, as in
            // WriteChildren.
            if ((index == 0))
            {
                return slot.Fill(this.Object);
            }
            if ((index == 1))
            {
                return this.Names.Fill(ref slot);
            }
            // Indices above 1 and negative ones end here.
            throw new System.ArgumentException("Index out of bounds");
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Two slots, Object and Names, matching the two indices GetSlot accepts.
                return 2;
            }
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlPrivilegedObject, SqlPrivilegedObject.Builder>
        {
            // [Generated]
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SqlPrivilegedObject CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                // Error node with only a location and neither member set.
                return new SqlPrivilegedObject(ref location);
            }
            // [Generated]
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SqlPrivilegedObject CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                // Error node built from unparsed text atoms, with neither member set.
                return new SqlPrivilegedObject(text);
            }
            // [Generated]
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override SqlPrivilegedObject.Builder CreateBuilder(SqlPrivilegedObject node)
            {
                // Builders made here start from the given node and build through its Copy.
                return new SqlPrivilegedObject.Builder(node);
            }
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlPrivilegedObject>
        {
            // [Generated]
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override long Key
            {
                get
                {
                    // Per-type constant declared on the node, distinct from the keys of the other
                    // two types in this file.
                    return SqlPrivilegedObject.uniqueKey;
                }
            }
            // [Generated]
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override void WriteChildren(SqlPrivilegedObject node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Object is written as one value and Names through SequenceExt.Serialize;
                // CreateObject reads them in this same order, so changing the order here means
                // changing it there too.
                ctx.Write<ISqlPrivilegedObjectType>(node.Object);
                Zenletia.Common.AST.SequenceExt.Serialize<SqlName, SqlComma>(node.Names, ctx);
            }
            // [Generated]
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SqlPrivilegedObject CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so ctx.Read for Object runs before
                // Sequence.Read for Names, matching the write order; the non-validating
                // constructor stores what was read.
                return new SqlPrivilegedObject(((ISqlPrivilegedObjectType)(ctx.Read())), Zenletia.Common.AST.Sequence<SqlName, SqlComma>.Read(ctx), 0);
            }
        }
        /// <summary>
        /// Builder object pattern for the <see cref="SqlPrivilegedObject"/> node type.
        /// </summary>
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlPrivilegedObject>
        {
            // [Generated]
            public Builder(SqlPrivilegedObject origin = null) : 
                    base(origin)
            {
                // Members are copied straight from origin; no sequence builder exists yet, so
                // BuildImpl uses names unless NamesBuilder is read or Names is set later.
                if ((origin != null))
                {
                    // Assigns Value directly, unlike the Object setter, which goes through
                    // SetValue with this builder.
                    this.@object.Value = origin.Object;
                    this.names = origin.Names;
                }
            }
            // [Generated]
            public override int TypeId
            {
                get
                {
                    return SqlConstants.PrivilegedObject;
                }
            }
            /// <summary>
            /// Member wrapper for the Object child, written through Object, SetObjectBuilder or
            /// GetObjectBuilder, and read in BuildImpl through GetValue.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<ISqlPrivilegedObjectType> @object;
            // [Generated]
            public ISqlPrivilegedObjectType Object
            {
                get
                {
                    return this.@object.Value;
                }
                set
                {
                    // Null is rejected here with ArgumentNullException, so on a builder without
                    // origin a missing Object comes only from never setting it.
                    this.@object.SetValue((value ?? throw new System.ArgumentNullException("value", "Object value can't be null.")), this);
                }
            }
            // [Generated]
            public TBuilder GetObjectBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode: class, ISqlPrivilegedObjectType
                where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Forwards to the base builder's GetBuilder and passes the member field by ref, so
                // the call can change what this builder holds for Object.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<ISqlPrivilegedObjectType, TNode, TBuilder>(factory, ref this.@object);
            }
            // [Generated]
            public void SetObjectBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode: class, ISqlPrivilegedObjectType
            {
                // The cast widens the builder to the interface type the member stores, and this
                // builder is passed along to SetBuilder.
                this.@object.SetBuilder(((Zenletia.Common.AST.IAstBuilder<ISqlPrivilegedObjectType>)(builder)), this);
            }
            // [Generated]
            public Zenletia.Common.AST.MemberProxy<ISqlPrivilegedObjectType> GetObjectSlot()
            {
                // The ref-returning lambda gives the proxy direct access to the @object field of
                // whichever Builder it is handed.
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, ISqlPrivilegedObjectType>(this, (Builder builder) => ref builder.@object);
            }
            /// <summary>
            /// Plain sequence value; once namesBuilder exists, BuildImpl builds from it instead of
            /// using this field.
            /// </summary>
            private Zenletia.Common.AST.Sequence<SqlName, SqlComma> names;
            /// <summary>
            /// Created only on demand by NamesBuilder and cleared whenever Names is assigned.
            /// </summary>
            private Zenletia.Common.AST.SequenceBuilder<SqlName, SqlComma> namesBuilder;
            // [Generated]
            public Zenletia.Common.AST.SequenceBuilder<SqlName, SqlComma> NamesBuilder
            {
                get
                {
                    // Created lazily from the current names; from then on, edits made through it
                    // are what BuildImpl uses, until Names is set again.
                    return this.namesBuilder ?? (this.namesBuilder = this.CreateSequenceBuilder<SqlName, SqlComma>(this.names));
                }
            }
            // [Generated]
            public Zenletia.Common.AST.Sequence<SqlName, SqlComma> Names
            {
                get
                {
                    return this.names;
                }
                set
                {
                    this.names = value;
                    this.SetModified();
                    // Clearing the sequence builder makes the assigned sequence win: after reading
                    // NamesBuilder and adding a name, setting Names to X discards that edit and
                    // BuildImpl uses X.
                    this.namesBuilder = null;
                }
            }
            // [Generated]
            protected override SqlPrivilegedObject BuildImpl()
            {
                if ((this.Origin != null))
                {
                    // With an origin, Copy replaces only non-null arguments, so a null from
                    // GetValue or a null names falls back to the origin's member instead of
                    // failing.
                    return this.Origin.Copy(this.@object.GetValue(), this.namesBuilder?.Build() ?? this.names, this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, null members reach SqlEmit, and the ArgumentNullException
                    // that follows is rewrapped below.
                    return Miberia.AnsiSql.AST.SqlEmit.Instance.PrivilegedObject(this.@object.GetValue(), this.namesBuilder?.Build() ?? this.names);
                }
                catch (System.ArgumentNullException exception)
                {
                    // Same conversion as in SqlObjectPrivilege.Builder: only ArgumentNullException
                    // is rewrapped.
                    throw this.GetMissingMemberException(exception);
                }
            }
        }
        /// <summary>
        /// <see cref="AST.ISql"/> factory holder.
        /// </summary>
        // [Generated]
        private static SqlPrivilegedObject.NodeFactory factory;
        /// <summary>
        /// Gets the factory that creates 'PrivilegedObject' nodes and their builders.
        /// </summary>
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlPrivilegedObject, SqlPrivilegedObject.Builder> Factory
        {
            get
            {
                // Lazily created and cached like SqlObjectPrivilege.Factory, with the same
                // unsynchronized first assignment.
                return SqlPrivilegedObject.factory ?? (SqlPrivilegedObject.factory = new NodeFactory());
            }
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlPrivilegedObject Copy(ISqlPrivilegedObjectType @object = null, Zenletia.Common.AST.Sequence<SqlName, SqlComma> names = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null arguments keep the current members, so Copy can replace Object or Names but
            // never clear them; for example, Copy(names: n) keeps this.Object and uses n.
            SqlPrivilegedObject node = Miberia.AnsiSql.AST.SqlEmit.Instance.CreatePrivilegedObject(@object ?? this.Object, names ?? this.Names);
            // Records the copy against this node using the given token source, which may be null.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Object and Names each pass through ctx.Apply, the sequence through its overload with
            // two type arguments, and a new node is built from the results.
            return Miberia.AnsiSql.AST.SqlEmit.Instance.CreatePrivilegedObject(ctx.Apply<ISqlPrivilegedObjectType>(this.Object), ctx.Apply<SqlName, SqlComma>(this.Names));
        }
    }
    /// <summary>
    /// Represents the AST node for 'PrivilegedObjectNames' grammar nonterminal in the SQL language.
    /// </summary>
    public class SqlPrivilegedObjectNames : SqlCompound, ISqlObjectNamePrivileges, ISqlCompound, Zenletia.Common.AST.ICompound, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable, ISql
    {
        /// <summary>
        /// The only member: a comma-separated name list with no object-type child, unlike
        /// SqlPrivilegedObject.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<SqlName, SqlComma> ObjectNames;
        public const string NodeName = "PrivilegedObjectNames";
        private const long uniqueKey = 639276723485528868L;
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlPrivilegedObjectNames(Zenletia.Common.AST.Sequence<SqlName, SqlComma> objectNames) : 
                this((SqlPrivilegedObjectNames.MemberValidation(objectNames) ? objectNames : null), 0)
        {
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Zenletia.Common.AST.Sequence<SqlName, SqlComma> objectNames)
        {
            // Single-member null check; the exception names ObjectNames as its parameter.
            global::System.String message = objectNames == null ? "ObjectNames" : null;
            if ((message != null))
            {
                throw new global::System.ArgumentNullException(message, "SqlPrivilegedObjectNames must not contain null members.");
            }
            return true;
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPrivilegedObjectNames(Zenletia.Common.AST.Sequence<SqlName, SqlComma> objectNames, int __filler) : 
                base(0)
        {
            // Stores the list without checks; Serializer.CreateObject calls this constructor.
            this.ObjectNames = objectNames;
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlPrivilegedObjectNames(Zenletia.Common.AST.Sequence<SqlName, SqlComma> objectNames, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, (SqlPrivilegedObjectNames.MemberValidation(objectNames) ? objectNames : null))
        {
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPrivilegedObjectNames(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Sequence<SqlName, SqlComma> objectNames) : 
                base(ref locationInfo, false)
        {
            // Location-bearing storing constructor; false marks the node as not an error.
            this.ObjectNames = objectNames;
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPrivilegedObjectNames(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlPrivilegedObjectNames(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlPrivilegedObjectNames(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPrivilegedObjectNames(Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Same constant that Builder.TypeId returns for this type.
                return AST.SqlConstants.PrivilegedObjectNames;
            }
        }
        /// <summary>
        /// Writer for the fields owned by the <see cref="SqlPrivilegedObjectNames"/> node.
        /// </summary>
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if ((index == 0))
            {
                // Slot 0 is filled by the sequence itself, as SqlPrivilegedObject does for Names;
                // any other index throws below.
                return this.ObjectNames.Fill(ref slot);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // One slot, matching the single index GetSlot accepts.
                return 1;
            }
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlPrivilegedObjectNames, SqlPrivilegedObjectNames.Builder>
        {
            // [Generated]
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SqlPrivilegedObjectNames CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                // Error node with only a location and no ObjectNames.
                return new SqlPrivilegedObjectNames(ref location);
            }
            // [Generated]
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SqlPrivilegedObjectNames CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                // Error node from unparsed text atoms, without ObjectNames.
                return new SqlPrivilegedObjectNames(text);
            }
            // [Generated]
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override SqlPrivilegedObjectNames.Builder CreateBuilder(SqlPrivilegedObjectNames node)
            {
                // A builder made here builds through the origin's Copy.
                return new SqlPrivilegedObjectNames.Builder(node);
            }
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlPrivilegedObjectNames>
        {
            // [Generated]
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override long Key
            {
                get
                {
                    return SqlPrivilegedObjectNames.uniqueKey;
                }
            }
            // [Generated]
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override void WriteChildren(SqlPrivilegedObjectNames node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes only the sequence; CreateObject reads it back with Sequence.Read.
                Zenletia.Common.AST.SequenceExt.Serialize<SqlName, SqlComma>(node.ObjectNames, ctx);
            }
            // [Generated]
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SqlPrivilegedObjectNames CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Stored through the non-validating constructor, so no null check happens on this
                // path.
                return new SqlPrivilegedObjectNames(Zenletia.Common.AST.Sequence<SqlName, SqlComma>.Read(ctx), 0);
            }
        }
        /// <summary>
        /// Builder object pattern for the <see cref="SqlPrivilegedObjectNames"/> node type.
        /// </summary>
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlPrivilegedObjectNames>
        {
            // [Generated]
            public Builder(SqlPrivilegedObjectNames origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    // Only the sequence is copied from origin; the sequence builder stays null
                    // until ObjectNamesBuilder is read.
                    this.objectNames = origin.ObjectNames;
                }
            }
            // [Generated]
            public override int TypeId
            {
                get
                {
                    return SqlConstants.PrivilegedObjectNames;
                }
            }
            private Zenletia.Common.AST.Sequence<SqlName, SqlComma> objectNames;
            private Zenletia.Common.AST.SequenceBuilder<SqlName, SqlComma> objectNamesBuilder;
            // [Generated]
            public Zenletia.Common.AST.SequenceBuilder<SqlName, SqlComma> ObjectNamesBuilder
            {
                get
                {
                    // Created lazily from the current objectNames; once it exists, BuildImpl
                    // builds from it.
                    return this.objectNamesBuilder ?? (this.objectNamesBuilder = this.CreateSequenceBuilder<SqlName, SqlComma>(this.objectNames));
                }
            }
            // [Generated]
            public Zenletia.Common.AST.Sequence<SqlName, SqlComma> ObjectNames
            {
                get
                {
                    return this.objectNames;
                }
                set
                {
                    this.objectNames = value;
                    this.SetModified();
                    // Clearing the sequence builder means edits made through ObjectNamesBuilder
                    // before this assignment are dropped in favour of the new value.
                    this.objectNamesBuilder = null;
                }
            }
            // [Generated]
            protected override SqlPrivilegedObjectNames BuildImpl()
            {
                if ((this.Origin != null))
                {
                    // With an origin, a null sequence falls back to the origin's ObjectNames
                    // through Copy.
                    return this.Origin.Copy(this.objectNamesBuilder?.Build() ?? this.objectNames, this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, a null sequence makes node creation throw, and the
                    // exception is rewrapped below; unlike SqlObjectPrivilege, no Comments are
                    // passed.
                    return Miberia.AnsiSql.AST.SqlEmit.Instance.PrivilegedObjectNames(this.objectNamesBuilder?.Build() ?? this.objectNames);
                }
                catch (System.ArgumentNullException exception)
                {
                    throw this.GetMissingMemberException(exception);
                }
            }
        }
        /// <summary>
        /// <see cref="AST.ISql"/> factory holder.
        /// </summary>
        // [Generated]
        private static SqlPrivilegedObjectNames.NodeFactory factory;
        /// <summary>
        /// Gets the factory that creates 'PrivilegedObjectNames' nodes and their builders.
        /// </summary>
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlPrivilegedObjectNames, SqlPrivilegedObjectNames.Builder> Factory
        {
            get
            {
                // Cached on first read in the same unsynchronized way as the other two factories.
                return SqlPrivilegedObjectNames.factory ?? (SqlPrivilegedObjectNames.factory = new NodeFactory());
            }
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlPrivilegedObjectNames Copy(Zenletia.Common.AST.Sequence<SqlName, SqlComma> objectNames = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps this.ObjectNames, so the list can be replaced but never
            // cleared through Copy.
            SqlPrivilegedObjectNames node = Miberia.AnsiSql.AST.SqlEmit.Instance.CreatePrivilegedObjectNames(objectNames ?? this.ObjectNames);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }
        // [Generated]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // The list passes through ctx.Apply, and a new node is always built from the result.
            return Miberia.AnsiSql.AST.SqlEmit.Instance.CreatePrivilegedObjectNames(ctx.Apply<SqlName, SqlComma>(this.ObjectNames));
        }
    }
}
