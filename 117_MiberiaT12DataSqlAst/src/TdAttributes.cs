/*
 * Defines three syntax-tree node types for column data type attributes: a NAMED clause carrying a
 * name, NO COMPRESS, and NULL with an optional NOT. Each node keeps its child keywords and names
 * in readonly fields and exposes them by position through GetSlot and SlotCount. Nodes are never
 * changed in place: Copy, Replace and the nested Builder all produce new instances through
 * TdEmit.Instance. A lazily created NodeFactory supplies error nodes and builders. A nested
 * Serializer, exported for composition, writes the children in a fixed order that CreateObject
 * reads back in the same order.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using SnowFlake.Common.Script.Ast;

    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Miberia.Assessment.AssessmentMode.Attributes;

    // +TdNamedAttribute:TdDataTypeAttribute<NAMED>
    //  (								
    //      Kw.Named,			
    //      SqlName.Optional	
    //  )
    [Category("Query")]
    [GrammarElement("NAMED")]
    public class TdNamedAttribute : TdDataTypeAttribute
    {
        #region CodeTemplate

        /// <summary>
        /// The clause's keyword token. Checked constructors reject null here, while error-node
        /// constructors leave it unassigned and so null.
        /// </summary>
        public readonly TdKeyword Named;
        /// <summary>
        /// The name after the keyword, under the same null rules as Named. It is the only member
        /// the Builder lets a caller change.
        /// </summary>
        public readonly SqlName Name;
        public const string NodeName = "NamedAttribute";
        /// <summary>
        /// Cached factory, assigned on the first read of the Factory property.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data; each node type
        /// in this file uses its own value.
        /// </summary>
        private const long uniqueKey = 639276723623551281L;

        /// <summary>
        /// Checked constructor. MemberValidation runs inside the this(...) argument list, so a null
        /// member throws before the base constructor or any field assignment. It returns true
        /// whenever it returns, so named passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdNamedAttribute(TdKeyword named, SqlName name)
            : this(MemberValidation(named, name) ? named : null, name, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword named, SqlName name)
        {
            // Named is tested first. When both members are null the exception names "Named"; when
            // only name is null it names "Name".
            string missing = named == null ? "Named" : name == null ? "Name" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TdNamedAttribute must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked constructor that assigns members as given, with no null test. The int
        /// parameter only separates its signature from the checked one, and Serializer.CreateObject
        /// relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdNamedAttribute(TdKeyword named, SqlName name, int __filler)
            : base(0)
        {
            Named = named;
            Name = name;
        }

        /// <summary>
        /// Checked constructor that also records a source location. Validation happens the same
        /// way, and the node is then created as a non-error node (isError false).
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdNamedAttribute(TdKeyword named, SqlName name, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(named, name) ? named : null, name)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdNamedAttribute(ref LocationInfo locationInfo, TdKeyword named, SqlName name)
            : base(ref locationInfo, false)
        {
            Named = named;
            Name = name;
        }

        /// <summary>
        /// Lets derived types choose the error flag themselves. Named and Name are left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdNamedAttribute(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text. Named and Name are not assigned, so code that reads an
        /// error node's members must expect null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdNamedAttribute(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node for a source position. It passes isError true and leaves the members unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdNamedAttribute(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdNamedAttribute(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // The same constant backs Builder.TypeId, so the node and its builder report one type
            // id.
            get { return TdConstants.NamedAttribute; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Children are exposed by position: 0 is the keyword and 1 the name. Any other index
            // throws, which matches SlotCount of 2. Reordering here changes what tree walkers find
            // at each position.
            if (index == 0)
            {
                return slot.Fill((Atom)Named);
            }
            if (index == 1)
            {
                // Name goes in as a compound child rather than an atom because it is a SqlName
                // subtree, not a single token.
                return slot.Fill((ICompound)Name);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdNamedAttribute, Builder> Factory
        {
            // Created on first access and cached in the static field for later calls.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Returns a new node with the same keyword. A null name keeps the current Name, and any
        /// other value replaces it. TrackCopy links the copy to this node using the optional token
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdNamedAttribute Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdNamedAttribute copy = TdEmit.Instance.CreateNamedAttribute(Named, name ?? Name);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node with each child passed through the replacer context, so a
            // replacement inside a child yields a new parent instead of editing this one.
            return TdEmit.Instance.CreateNamedAttribute(ctx.Apply<TdKeyword>(Named), ctx.Apply<SqlName>(Name));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdNamedAttribute, Builder>
        {
            /// <summary>
            /// Used for parse errors at a position. It returns a node flagged as an error, with no
            /// members set.
            /// </summary>
            protected override TdNamedAttribute CreateErrorNode(ref LocationInfo location)
            {
                return new TdNamedAttribute(ref location);
            }

            protected override TdNamedAttribute CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdNamedAttribute(text);
            }

            public override Builder CreateBuilder(TdNamedAttribute node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdNamedAttribute>
        {
            /// <summary>
            /// Identifies which node type this serializer handles when data is read back.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the keyword, then the name. CreateObject reads them in that same order, so
            /// the two methods must change together.
            /// </summary>
            protected override void WriteChildren(TdNamedAttribute node, SerializerContext ctx)
            {
                ctx.Write<TdKeyword>(node.Named);
                ctx.Write<SqlName>(node.Name);
            }

            protected override TdNamedAttribute CreateObject(SerializerContext ctx)
            {
                // Goes through the unchecked constructor, so children read from the stream are
                // taken as they are, without MemberValidation.
                return new TdNamedAttribute((TdKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdNamedAttribute>
        {
            /// <summary>
            /// Shared by all builders of this type. GetNameSlot creates it once, and it holds a
            /// ref-returning accessor into a builder's name member.
            /// </summary>
            private static BaseBuilder.MemberAccessor<SqlName, Builder> nameAccessor;
            /// <summary>
            /// Builder-side state for Name, which can hold either a value or a child builder. No
            /// member exists for the Named keyword: a copy keeps the origin's keyword, and a new
            /// node gets whatever TdEmit supplies.
            /// </summary>
            private BaseBuilder.Member<SqlName> name;

            public Builder(TdNamedAttribute origin = null)
                : base(origin)
            {
                // When editing an existing node, the builder starts from its name, so BuildImpl
                // copies it unchanged unless the caller sets a new one.
                if (origin != null)
                {
                    name.Value = origin.Name;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.NamedAttribute; }
            }

            public SqlName Name
            {
                get { return name.Value; }
                // Null is rejected when assigned rather than at build time. SetValue also receives
                // this builder.
                set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            }

            /// <summary>
            /// Gets a child builder for the name through factory and keeps it in the name member,
            /// so edits made through that builder feed into this builder's result.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
            }

            /// <summary>
            /// Attaches an existing child builder. The cast to IAstBuilder&lt;SqlName&gt; relies on
            /// the constraint that TNode derives from SqlName.
            /// </summary>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                name.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            /// <summary>
            /// Exposes the name member as a proxy. The accessor lambda returns a ref to
            /// builder.name, so the proxy reads and writes that builder's own field.
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(
                    this,
                    nameAccessor ?? (nameAccessor = new BaseBuilder.MemberAccessor<SqlName, Builder>(builder => ref builder.name)));
            }

            protected override TdNamedAttribute BuildImpl()
            {
                // With an origin, the result is a copy that keeps the origin's keyword and takes
                // the current name. For example, an origin NAMED x with Name set to y yields NAMED
                // y.
                if (Origin != null)
                {
                    return Origin.Copy(name.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, a new node is made from the name and the accumulated
                    // Comments. An ArgumentNullException from the emitter is rethrown as the
                    // exception GetMissingMemberException builds from it.
                    return TdEmit.Instance.NamedAttribute(name.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        #endregion
    }

    // +TdNoCompressAttribute:TdDataTypeAttribute<Ddl com>
    //  (					// no compress
    //      No,
    //      Compress
    //  )
    public class TdNoCompressAttribute : TdDataTypeAttribute
    {
        #region CodeTemplate

        /// <summary>
        /// Required NO keyword token; error nodes leave it null.
        /// </summary>
        public readonly SqlKeyword No;
        /// <summary>
        /// Required COMPRESS keyword token; error nodes leave it null.
        /// </summary>
        public readonly TdKeyword Compress;
        public const string NodeName = "NoCompressAttribute";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723623552935L;

        /// <summary>
        /// Checked constructor with the same pattern as the other node types. No is tested before
        /// Compress, so when both are null the exception names "No".
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdNoCompressAttribute(SqlKeyword no, TdKeyword compress)
            : this(MemberValidation(no, compress) ? no : null, compress, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword no, TdKeyword compress)
        {
            string missing = no == null ? "No" : compress == null ? "Compress" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TdNoCompressAttribute must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked constructor used by deserialization; it assigns both keywords without a null
        /// test.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdNoCompressAttribute(SqlKeyword no, TdKeyword compress, int __filler)
            : base(0)
        {
            No = no;
            Compress = compress;
        }

        [ExcludeFromCodeCoverage]
        internal TdNoCompressAttribute(SqlKeyword no, TdKeyword compress, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(no, compress) ? no : null, compress)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdNoCompressAttribute(ref LocationInfo locationInfo, SqlKeyword no, TdKeyword compress)
            : base(ref locationInfo, false)
        {
            No = no;
            Compress = compress;
        }

        [ExcludeFromCodeCoverage]
        protected TdNoCompressAttribute(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdNoCompressAttribute(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdNoCompressAttribute(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdNoCompressAttribute(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.NoCompressAttribute; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Both children are single tokens, so each fills its slot as an atom: index 0 is NO
            // and index 1 is COMPRESS.
            if (index == 0)
            {
                return slot.Fill((Atom)No);
            }
            if (index == 1)
            {
                return slot.Fill((Atom)Compress);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdNoCompressAttribute, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Takes no member overrides because no member can vary. It recreates the node from the
        /// same two keywords and records the copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdNoCompressAttribute Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdNoCompressAttribute copy = TdEmit.Instance.CreateNoCompressAttribute(No, Compress);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each keyword is passed through the replacer context, and the node is rebuilt from
            // the results.
            return TdEmit.Instance.CreateNoCompressAttribute(ctx.Apply<SqlKeyword>(No), ctx.Apply<TdKeyword>(Compress));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdNoCompressAttribute, Builder>
        {
            protected override TdNoCompressAttribute CreateErrorNode(ref LocationInfo location)
            {
                return new TdNoCompressAttribute(ref location);
            }

            protected override TdNoCompressAttribute CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdNoCompressAttribute(text);
            }

            public override Builder CreateBuilder(TdNoCompressAttribute node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdNoCompressAttribute>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes NO, then COMPRESS; CreateObject casts the reads back in the same order.
            /// </summary>
            protected override void WriteChildren(TdNoCompressAttribute node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.No);
                ctx.Write<TdKeyword>(node.Compress);
            }

            protected override TdNoCompressAttribute CreateObject(SerializerContext ctx)
            {
                return new TdNoCompressAttribute((SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// This builder holds no members. BuildImpl copies an origin as it is, and for a new node
        /// both keywords come from TdEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdNoCompressAttribute>
        {
            public Builder(TdNoCompressAttribute origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return TdConstants.NoCompressAttribute; }
            }

            protected override TdNoCompressAttribute BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    // A new node is built only from the accumulated Comments, and
                    // ArgumentNullException is converted the same way as in the other builders.
                    return TdEmit.Instance.NoCompressAttribute(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        #endregion
    }

    // +TdNotNullAttribute:Type,+Sql.ColumnDefOption<timestamp>,+Sql.OrderSensOption
    //  (    				// not null
    //      Not#Opt,
    //      Kw.Null
    //  )
    [Category("DDL Content")]
    [GrammarElement("[Create Table] NOT NULL")]
    public class TdNotNullAttribute : TdDataTypeAttribute, ISqlColumnDefinitionOption, ISqlOrderSensitiveOption, ISqlNotNullColumnOption
    {
        #region CodeTemplate

        /// <summary>
        /// Optional NOT keyword. It is empty for a bare NULL attribute and present for NOT NULL.
        /// </summary>
        public readonly Option<SqlKeyword> Not;
        /// <summary>
        /// Required NULL keyword, validated by the checked constructors.
        /// </summary>
        public readonly SqlKeyword Null;
        public const string NodeName = "NotNullAttribute";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723623554697L;

        /// <summary>
        /// True only when NOT is present, so a plain NULL attribute reports false.
        /// </summary>
        public bool IsNotNull
        {
            get { return Not.HasValue; }
        }

        public OptionPriority GetOutputPriority()
        {
            // Always returns the interface's default priority, so this option gets no special ordering when
            // output (default(OptionPriority) is Highest, which put NOT NULL before a DEFAULT).
            return OptionPriority.Medium;
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @null)
        {
            // Only Null is checked, because Not is an Option and is allowed to be empty.
            string missing = @null == null ? "Null" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TdNotNullAttribute must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        internal TdNotNullAttribute(Option<SqlKeyword> @not, SqlKeyword @null) : this(MemberValidation(@null) ? @not : default, @null, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdNotNullAttribute(Option<SqlKeyword> @not, SqlKeyword @null, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@null) ? @not : default, @null) { }

        /// <summary>
        /// Unchecked constructor, used by Serializer.CreateObject; neither member is tested.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdNotNullAttribute(Option<SqlKeyword> @not, SqlKeyword @null, int __filler)
            : base(0)
        {
            Not = @not;
            Null = @null;
        }

        [ExcludeFromCodeCoverage]
        protected TdNotNullAttribute(ref LocationInfo locationInfo, Option<SqlKeyword> @not, SqlKeyword @null)
            : base(ref locationInfo, false)
        {
            Not = @not;
            Null = @null;
        }

        [ExcludeFromCodeCoverage]
        protected TdNotNullAttribute(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdNotNullAttribute(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdNotNullAttribute(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdNotNullAttribute(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.NotNullAttribute; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                // The optional NOT fills slot 0 through Option's own Fill, which decides how an
                // absent keyword is represented. Slot 1 is always NULL.
                return Not.Fill(ref slot);
            }
            if (index == 1)
            {
                return slot.Fill((Atom)Null);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdNotNullAttribute, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public TdNotNullAttribute Copy(bool? @not = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Maps the nullable flag. Null keeps the current Not, true installs the NOT keyword,
            // and false clears it. For example, Copy(false) on NOT NULL yields a node holding only
            // NULL.
            Option<SqlKeyword> notKeyword = @not.HasValue
                ? (@not.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Not : (Option<SqlKeyword>)Option.Empty)
                : Not;
            // The NULL keyword is reused from this node whatever the flag is.
            TdNotNullAttribute copy = TdEmit.Instance.CreateNotNullAttribute(notKeyword, Null);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The Option itself goes to the replacer context, so the optional child is replaced,
            // or left empty, alongside NULL.
            return TdEmit.Instance.CreateNotNullAttribute(ctx.Apply<SqlKeyword>(Not), ctx.Apply<SqlKeyword>(Null));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdNotNullAttribute, Builder>
        {
            protected override TdNotNullAttribute CreateErrorNode(ref LocationInfo location)
            {
                return new TdNotNullAttribute(ref location);
            }

            protected override TdNotNullAttribute CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdNotNullAttribute(text);
            }

            public override Builder CreateBuilder(TdNotNullAttribute node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdNotNullAttribute>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdNotNullAttribute node, SerializerContext ctx)
            {
                // The option serializes itself first, and Option<SqlKeyword>.Read in CreateObject
                // reads it back before the NULL keyword. The two orders must match.
                node.Not.Serialize(ctx);
                ctx.Write<SqlKeyword>(node.Null);
            }

            protected override TdNotNullAttribute CreateObject(SerializerContext ctx)
            {
                return new TdNotNullAttribute(Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdNotNullAttribute>
        {
            /// <summary>
            /// Three states: null means keep an origin's Not, or let TdEmit decide for a new node;
            /// true asks for NOT; false removes it.
            /// </summary>
            private bool? @not;

            public Builder(TdNotNullAttribute origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Only a present NOT is recorded, as true. An origin without NOT leaves the
                    // flag null, and Copy then keeps the empty option, which gives the same result
                    // as false.
                    if (origin.Not.HasValue)
                    {
                        @not = origin.Not.HasValue;
                    }
                }
            }

            public override int TypeId
            {
                get { return TdConstants.NotNullAttribute; }
            }

            public bool? Not
            {
                get { return @not; }
                set
                {
                    @not = value;
                    // SetModified marks the builder as changed.
                    SetModified();
                }
            }

            protected override TdNotNullAttribute BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the flag is applied through Copy. For example, an origin
                    // NULL with Not set to true yields NOT NULL.
                    return Origin.Copy(@not, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the node is created from the flag and Comments. An
                    // ArgumentNullException is rethrown via GetMissingMemberException.
                    return TdEmit.Instance.NotNullAttribute(@not, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        #endregion
    }
}
