/*
 * A syntax-tree node for one column entry: a required name, optional parentheses around a required
 * data type, a required attribute list and an optional deferred-locator clause, all held in
 * readonly fields. The internal constructors reject null required children before delegating to
 * protected constructors that only store fields, while other protected constructors make error
 * nodes from a location, raw text or a plain atom. Generic tree code reaches the children through
 * six indexed slots, Copy and Replace rebuild the node through TdEmit, and the nested Serializer
 * writes and reads the children in one fixed order. The nested Builder holds mutable member state
 * seeded from an existing node; BuildImpl either copies that origin or emits a new node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast {
    using uniqueKey = Int64;

    /// <include file='../XmlDoc.xml' path='Atom/Class[@name="TdUsingRequestModifierColumn" and @language="en-US"]/*' />
    public class TdUsingRequestModifierColumn : SqlCompound {
        /// <include file='../XmlDoc.xml' path='Atom/Children/Child[@name="Name" and @container="TdUsingRequestModifierColumn"]/*' />
        public readonly SqlName Name;

        /// <include file='../XmlDoc.xml' path='Atom/Children/Child[@name="Lpar" and @container="TdUsingRequestModifierColumn"]/*' />
        public readonly Option<SqlPunctuator> Lpar;

        /// <include file='../XmlDoc.xml' path='Atom/Children/Child[@name="DataType" and @container="TdUsingRequestModifierColumn"]/*' />
        public readonly SqlDataType DataType;

        /// <include file='../XmlDoc.xml' path='Atom/Children/Child[@name="Rpar" and @container="TdUsingRequestModifierColumn"]/*' />
        public readonly Option<SqlPunctuator> Rpar;

        /// <include file='../XmlDoc.xml' path='Atom/Children/Child[@name="Attributes" and @container="TdUsingRequestModifierColumn"]/*' />
        public readonly Sequence<TdDataTypeAttribute> Attributes;

        /// <include file='../XmlDoc.xml' path='Atom/Children/Child[@name="AsDefferredLocator" and @container="TdUsingRequestModifierColumn"]/*' />
        public readonly Option<TdAsDeferredLocator> AsDefferredLocator;

        /// <summary>String representation of this node type.</summary>
        public new const string NodeName = "UsingRequestModifierColumn";
        /// <summary>
        /// Assigned from TdLanguageServices.InitToken in the static constructor, and read by every
        /// instance constructor; the read result is discarded.
        /// </summary>
        static readonly Nil InitToken;

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key as the key for this node type's serializer.
        /// </summary>
        const uniqueKey uniqueKey = 639276723624329682L;

        /// <summary>
        /// MemberValidation runs inside the constructor-initializer arguments, so the null check
        /// happens before any field is stored. It either returns true or throws, so the conditional
        /// always passes name through. The trailing 0 selects the protected storing overload that
        /// takes no location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdUsingRequestModifierColumn(SqlName name, Option<SqlPunctuator> lpar, SqlDataType dataType, Option<SqlPunctuator> rpar, Sequence<TdDataTypeAttribute> attributes, Option<TdAsDeferredLocator> asDefferredLocator)
            : this(MemberValidation(name, dataType, attributes) ? name : default, lpar, dataType, rpar, attributes, asDefferredLocator, 0) {
        }

        /// <summary>
        /// Checks name, then dataType, then attributes, and reports only the first null. For
        /// example, if both name and dataType are null, the ArgumentNullException names Name. Lpar,
        /// Rpar and AsDefferredLocator are not checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlName name, SqlDataType dataType, Sequence<TdDataTypeAttribute> attributes) {
            var invalidMember = name == null ? nameof(Name)
                : dataType == null ? nameof(DataType)
                : attributes == null ? nameof(Attributes)
                : null;
            if(invalidMember != null)
                throw new ArgumentNullException(invalidMember, $"{nameof(TdUsingRequestModifierColumn)} must not contain null members.");
            return true;
        }
        /// <summary>
        /// Stores the children without validation and passes 0 to the base. Serializer.CreateObject
        /// calls it directly, and __filler only keeps its signature apart from the validating
        /// internal overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdUsingRequestModifierColumn(SqlName name, Option<SqlPunctuator> lpar, SqlDataType dataType, Option<SqlPunctuator> rpar, Sequence<TdDataTypeAttribute> attributes, Option<TdAsDeferredLocator> asDefferredLocator, int __filler)
            : base(0) {
            
            _ = InitToken;
            Name = name;
            Lpar = lpar;
            DataType = dataType;
            Rpar = rpar;
            Attributes = attributes;
            AsDefferredLocator = asDefferredLocator;
        }

        /// <summary>
        /// Validates like the location-free overload, then hands the location to the protected
        /// storing constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdUsingRequestModifierColumn(SqlName name, Option<SqlPunctuator> lpar, SqlDataType dataType, Option<SqlPunctuator> rpar, Sequence<TdDataTypeAttribute> attributes, Option<TdAsDeferredLocator> asDefferredLocator, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name, dataType, attributes) ? name : default, lpar, dataType, rpar, attributes, asDefferredLocator) {
        }

        /// <summary>
        /// Passes false as the base flag, whereas the location-only error constructor passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdUsingRequestModifierColumn(ref LocationInfo locationInfo, SqlName name, Option<SqlPunctuator> lpar, SqlDataType dataType, Option<SqlPunctuator> rpar, Sequence<TdDataTypeAttribute> attributes, Option<TdAsDeferredLocator> asDefferredLocator)
            : base(ref locationInfo, false) {

            _ = InitToken;
            Name = name;
            Lpar = lpar;
            DataType = dataType;
            Rpar = rpar;
            Attributes = attributes;
            AsDefferredLocator = asDefferredLocator;
        }

        /// <summary>
        /// Leaves every child field at its default, so Name and DataType stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdUsingRequestModifierColumn(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {

            _ = InitToken;
        }

        /// <summary>
        /// NodeFactory.CreateErrorNode uses this when only raw text is available; the children stay
        /// unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdUsingRequestModifierColumn(Sequence<PlainAtom> text)
            : base(text) {

            _ = InitToken;
        }

        /// <summary>
        /// NodeFactory.CreateErrorNode uses this for a located error node; it passes true to the
        /// base and sets no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdUsingRequestModifierColumn(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {

            _ = InitToken;
        }

        /// <summary>
        /// Wraps a plain atom; no child fields are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdUsingRequestModifierColumn(PlainAtom node)
            : base(node) {

            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get {
                // This is the same constant that Builder.TypeId returns.
                return TdConstants.UsingRequestModifierColumn; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Indexes 0 to 5 follow declaration order, the same order the serializer uses.
            // Required single children fill through slot.Fill, while the options and the sequence
            // fill themselves. Any other index, negative or 6 and above, throws.
            switch(index) {
            case 0: return slot.Fill(Name);
            case 1: return Lpar.Fill(ref slot);
            case 2: return slot.Fill(DataType);
            case 3: return Rpar.Fill(ref slot);
            case 4: return Attributes.Fill(ref slot);
            case 5: return AsDefferredLocator.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }

        /// <summary>
        /// Gets the factory singleton instance associated with <see cref="TdUsingRequestModifierColumn"/> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        new public static Factory<TdUsingRequestModifierColumn, Builder> Factory {
            get {
                // Lazily creates the shared NodeFactory on first access.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <include file='../XmlDoc.xml' path='programlisting[@language="c#"]/class[@name="TdUsingRequestModifierColumn"]/method[@name="Copy"]/*' />
        [ExcludeFromCodeCoverage]
        public TdUsingRequestModifierColumn Copy(SqlName name = default, bool? lpar = default, SqlDataType dataType = default, bool? rpar = default, Sequence<TdDataTypeAttribute> attributes = null, Option<TdAsDeferredLocator>? asDefferredLocator = default, ICopyTrackerTokenSource trackerTokenSource = default) {
            // Each argument replaces the matching child only when given; null keeps the current
            // one. For a parenthesis flag, null keeps it, true supplies Punctuator.Lpar or
            // Punctuator.Rpar, and false supplies Option.Empty. For example, Copy(lpar: false)
            // drops only the left parenthesis. The locator parameter is a nullable Option, so an
            // explicit empty option removes the clause, whereas null keeps it. Name, dataType and
            // attributes cannot be cleared this way.
            TdUsingRequestModifierColumn copiedNode = TdEmit.Instance.CreateUsingRequestModifierColumn(name ?? Name, lpar.HasValue ? lpar.Value ? Punctuator.Lpar : Option.Empty : Lpar, dataType ?? DataType, rpar.HasValue ? rpar.Value ? Punctuator.Rpar : Option.Empty : Rpar, attributes ?? Attributes, asDefferredLocator.HasValue ? asDefferredLocator.Value : AsDefferredLocator);
            // Records the copy against this node through the given token source before returning
            // it.
            TrackCopy(copiedNode, trackerTokenSource);
            return copiedNode;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Passes every child through the replacer context in slot order and rebuilds the node
            // from the results.
            return TdEmit.Instance.CreateUsingRequestModifierColumn(ctx.Apply(Name), ctx.Apply(Lpar), ctx.Apply(DataType), ctx.Apply(Rpar), ctx.Apply(Attributes), ctx.Apply(AsDefferredLocator));
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

        /// <summary>
        /// Runs before any instance is created, so InitToken is assigned before a constructor reads
        /// it.
        /// </summary>
        static TdUsingRequestModifierColumn() {
            InitToken     = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// Supplies error nodes from a location or from text, and builders seeded from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdUsingRequestModifierColumn, Builder> {
            protected override TdUsingRequestModifierColumn CreateErrorNode(ref LocationInfo location) {
                return new TdUsingRequestModifierColumn(ref location);
            }
            protected override TdUsingRequestModifierColumn CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdUsingRequestModifierColumn(text);
            }

            public override Builder CreateBuilder(TdUsingRequestModifierColumn node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Composition export for <see cref="TdUsingRequestModifierColumn"/> serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdUsingRequestModifierColumn> {
            /// <inheritdoc/>
            public override uniqueKey Key { get { return uniqueKey; } }

            /// <summary>
            /// This write order must match the read order in CreateObject exactly, or
            /// deserialization will misassign children.
            /// </summary>
            protected override void WriteChildren(TdUsingRequestModifierColumn node, SerializerContext ctx) {
                ctx.Write(node.Name);
                node.Lpar.Serialize(ctx);
                ctx.Write(node.DataType);
                node.Rpar.Serialize(ctx);
                node.Attributes.Serialize(ctx);
                node.AsDefferredLocator.Serialize(ctx);
            }

            /// <summary>
            /// Uses the unvalidated protected constructor, so deserialized nodes skip
            /// MemberValidation and are rebuilt without location information.
            /// </summary>
            protected override TdUsingRequestModifierColumn CreateObject(SerializerContext ctx) {
                return new TdUsingRequestModifierColumn((SqlName)ctx.Read(), Option<SqlPunctuator>.Read(ctx), (SqlDataType)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Sequence<TdDataTypeAttribute>.Read(ctx), Option<TdAsDeferredLocator>.Read(ctx), 0);
            }
        }

        /// <include file='../XmlDoc.xml' path='programlisting[@language="c#"]/class[@name="TdUsingRequestModifierColumn"]/*' />
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdUsingRequestModifierColumn> {
            /// <summary>
            /// Each Member field holds either a plain value or a child builder.
            /// </summary>
            Member<SqlName> name;

            /// <summary>
            /// Null means no explicit choice, which the Copy path treats as keeping the origin's
            /// parenthesis.
            /// </summary>
            bool? lpar;

            Member<SqlDataType> dataType;

            bool? rpar;

            /// <summary>
            /// When attributesBuilder exists, its Build result takes priority over this field in
            /// BuildImpl.
            /// </summary>
            Sequence<TdDataTypeAttribute> attributes;
            SequenceBuilder<TdDataTypeAttribute> attributesBuilder;

            Member<TdAsDeferredLocator> asDefferredLocator;

            public Builder(TdUsingRequestModifierColumn origin = default)
                : base(origin) {
                // With no origin, every member starts unset, and BuildImpl relies on TdEmit
                // rejecting the missing required ones.
                if(origin != null) {
                    name.Value = origin.Name;
                    // Only set when the origin has a left parenthesis, so it becomes true;
                    // otherwise it stays null, and Copy then keeps the origin's empty option.
                    if(origin.Lpar.HasValue)
                        lpar = origin.Lpar.HasValue;
                    dataType.Value = origin.DataType;
                    if(origin.Rpar.HasValue)
                        rpar = origin.Rpar.HasValue;
                    attributes = origin.Attributes;
                    // An origin without the clause leaves the member unset.
                    if (origin.AsDefferredLocator.HasValue) {
                        asDefferredLocator.Value = origin.AsDefferredLocator.Value;
                    }
                }
            }

            /// <inheritdoc/>
            public override int TypeId { get { return TdConstants.UsingRequestModifierColumn; } }

            public SqlName Name {
                get { return name.Value; }
                set {
                    // Rejects null with a throw expression before the value reaches the member.
                    name.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Name)} value can't be null."), this);
                }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
                name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot() {
                // The static lambda returns the field by reference without capturing state, so the
                // proxy reads and writes this builder's own member.
                return CreateMemberProxy(this, static builder => ref builder.name);
            }

            /// <summary>
            /// The setter marks the builder modified; the true, false and null meanings follow
            /// Copy.
            /// </summary>
            public bool? Lpar { get { return lpar; } set { lpar = value; SetModified(); } }

            public SqlDataType DataType {
                get { return dataType.Value; }
                set {
                    dataType.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(DataType)} value can't be null."), this);
                }
            }

            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref dataType);
            }

            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType {
                dataType.SetBuilder(builder, this);
            }

            public MemberProxy<SqlDataType> GetDataTypeSlot() {
                return CreateMemberProxy(this, static builder => ref builder.dataType);
            }

            public bool? Rpar { get { return rpar; } set { rpar = value; SetModified(); } }

            public SequenceBuilder<TdDataTypeAttribute> AttributesBuilder {
                get {
                    // Seeded from the current attributes on first access.
                    return attributesBuilder ?? (attributesBuilder = CreateSequenceBuilder(attributes));
                }
            }

            public Sequence<TdDataTypeAttribute> Attributes {
                get { return attributes; }
                // Dropping the pending sequence builder keeps a stale builder from overriding this
                // new value in BuildImpl.
                set {
                    attributes = value;
                    SetModified();
                    attributesBuilder = null;
                }
            }

            public TdAsDeferredLocator AsDefferredLocator {
                get { return asDefferredLocator.Value; }
                // Unlike Name and DataType, null is accepted here because the clause is optional.
                set { asDefferredLocator.SetValue(value, this); }
            }


            public TBuilder GetAsDefferredLocatorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdAsDeferredLocator where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref asDefferredLocator);
            }

            public TdAsDeferredLocator.Builder GetAsDefferredLocatorBuilder() {
                // Shortcut that uses the locator node type's own factory.
                return GetAsDefferredLocatorBuilder(TdAsDeferredLocator.Factory);
            }

            public void SetAsDefferredLocatorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdAsDeferredLocator {
                asDefferredLocator.SetBuilder(builder, this);
            }

            public MemberProxy<TdAsDeferredLocator> GetAsDefferredLocatorSlot() {
                return CreateMemberProxy(this, static builder => ref builder.asDefferredLocator);
            }

            /// <inheritdoc/>
            protected override TdUsingRequestModifierColumn BuildImpl() {
                // A child builder's Build result wins over the stored locator value. Because the
                // result is always wrapped in a non-null Option, Copy takes the builder's locator
                // rather than keeping the origin's.
                if(Origin != null) {
                    return Origin.Copy(name.GetValue(), lpar, dataType.GetValue(), rpar, attributesBuilder?.Build() ?? attributes, Option.New<TdAsDeferredLocator>(asDefferredLocator.Builder?.Build() ?? asDefferredLocator.Value), CopyTrackerToken);
                }
                try {
                    // The argument order differs from the constructor: dataType comes before the
                    // parenthesis flags. Comments from the builder are passed along.
                    return TdEmit.Instance.UsingRequestModifierColumn(name.GetValue(), dataType.GetValue(), lpar, rpar, attributesBuilder?.Build() ?? attributes, asDefferredLocator.Builder?.Build() ?? asDefferredLocator.Value, Comments);
                } catch(ArgumentNullException e) {
                    // Converts a null-argument failure into the builder's missing-member
                    // exception; the origin branch above is not wrapped.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
