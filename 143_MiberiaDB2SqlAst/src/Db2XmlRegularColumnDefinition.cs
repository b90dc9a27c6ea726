/*
 * Represents a DB2 XML regular column definition as an immutable syntax-tree node. It extends the
 * ANSI node, which holds a column definition and a sequence of options, with an optional Db2ByRef
 * member. Public construction goes through the validating internal constructors, Db2Emit, Copy or
 * the nested Builder, while error nodes come from NodeFactory. The three children are exposed in
 * the fixed order ColumnDefinition, ByRef, Element. GetSlot, Replace and the Serializer all follow
 * that order. Every constructor reads InitToken, which ties node creation to the static
 * initialization that fetches Db2LanguageServices.InitToken.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2XmlRegularColumnDefinition : SqlXmlRegularColumnDefinition, IDb2Ast
    {

        /// <summary>
        /// Hides the base class NodeName constant with the DB2 node name, so code that names this
        /// type gets this value rather than the inherited one.
        /// </summary>
        public new const string NodeName = "XmlRegularColumnDefinition";
        /// <summary>
        /// The member is an Option, so a column definition may have no ByRef at all. It sits
        /// between ColumnDefinition and Element, which matches slot index 1 and the serialization
        /// order.
        /// </summary>
        [AfterAttribute("ColumnDefinition")]
        public readonly Option<Db2ByRef> ByRef;


        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes
        /// columnDefinition through and its null branch is never reached. It is written as an
        /// expression so the check runs inside the constructor initializer, before the base
        /// constructor. byRef is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2XmlRegularColumnDefinition(SqlColumnDefinition columnDefinition, Option<Db2ByRef> byRef, Sequence<SqlXmlRegularColumnDefinitionOption> element)
            : this(MemberValidation(columnDefinition, element)?columnDefinition:null, byRef, element, 0)
        { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlColumnDefinition columnDefinition, Sequence<SqlXmlRegularColumnDefinitionOption> element)
        {
            // ColumnDefinition is tested first, so when both arguments are null the exception
            // names ColumnDefinition.
            string __nullMember = (columnDefinition == null)?"ColumnDefinition":(element == null)?"Element":null;
            if (__nullMember != null)
            {
                throw new ArgumentNullException(__nullMember, "Db2XmlRegularColumnDefinition must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The unused __filler parameter only separates this overload from the validating internal
        /// one with the same leading parameters. The Serializer uses this overload to build nodes
        /// without running MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2XmlRegularColumnDefinition(SqlColumnDefinition columnDefinition, Option<Db2ByRef> byRef, Sequence<SqlXmlRegularColumnDefinitionOption> element, int __filler)
            : base(columnDefinition, element, 0)
        {
            // The result is discarded on purpose: the read exists only to touch the static field
            // set from Db2LanguageServices.InitToken.
            _ = InitToken;
            this.ByRef = byRef;
        }

        /// <summary>
        /// This is the location-carrying counterpart of the validating constructor. It applies the
        /// same null checks before delegating to the protected constructor that takes the location
        /// first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2XmlRegularColumnDefinition(SqlColumnDefinition columnDefinition, Option<Db2ByRef> byRef, Sequence<SqlXmlRegularColumnDefinitionOption> element, ref LocationInfo locationInfo)
               : this(ref locationInfo, MemberValidation(columnDefinition, element)?columnDefinition:null, byRef, element)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2XmlRegularColumnDefinition(ref LocationInfo locationInfo, SqlColumnDefinition columnDefinition, Option<Db2ByRef> byRef, Sequence<SqlXmlRegularColumnDefinitionOption> element)
            : base(ref locationInfo, columnDefinition, element)
        {
            _ = InitToken;
            this.ByRef = byRef;
        }

        /// <summary>
        /// Builds an error node that carries only a location and an error flag. ByRef is never
        /// assigned here, so it keeps the default value of its Option type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2XmlRegularColumnDefinition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node from the raw text atoms that could not be parsed into the expected
        /// shape. NodeFactory uses it for text-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2XmlRegularColumnDefinition(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Always passes isError true to the base constructor. NodeFactory uses it for
        /// location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2XmlRegularColumnDefinition(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected Db2XmlRegularColumnDefinition(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.XmlRegularColumnDefinition;

        /// <summary>
        /// Maps child indexes to members: 0 is ColumnDefinition, 1 is ByRef and 2 is Element. This
        /// must stay consistent with SlotCount and with the order used by Replace and the
        /// Serializer. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0: return slot.Fill(this.ColumnDefinition);
            // Filling goes through the Option itself, so an absent ByRef is handled by Option.Fill
            // rather than by a null check here.
            case 1: return this.ByRef.Fill(ref slot);
            case 2: return this.Element.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Supplies the generic factory infrastructure with this type's error nodes and with
        /// Builder instances seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2XmlRegularColumnDefinition, Builder>
        {
            protected override Db2XmlRegularColumnDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new Db2XmlRegularColumnDefinition(ref location);
            }
            protected override Db2XmlRegularColumnDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2XmlRegularColumnDefinition(text);
            }

            public override Builder CreateBuilder(Db2XmlRegularColumnDefinition node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<Db2XmlRegularColumnDefinition, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument means keep the current value. byRef is a nullable Option, so passing
        /// null keeps the existing ByRef, while passing an empty Option removes it. For example,
        /// Copy(element: s) yields a node with the same ColumnDefinition and ByRef but Element s.
        /// The new node comes from Db2Emit, and TrackCopy then records it against
        /// trackerTokenSource.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2XmlRegularColumnDefinition Copy(SqlColumnDefinition columnDefinition = null, Option<Db2ByRef>? byRef = null, Sequence<SqlXmlRegularColumnDefinitionOption> element = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = Db2Emit.Instance.CreateXmlRegularColumnDefinition(columnDefinition ?? this.ColumnDefinition, byRef ?? this.ByRef, element ?? this.Element);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer context over each child in slot order and rebuilds the node
            // through Db2Emit from the results.
            return Db2Emit.Instance.CreateXmlRegularColumnDefinition(ctx.Apply(this.ColumnDefinition), ctx.Apply(this.ByRef), ctx.Apply(this.Element));
        }


        /// <summary>
        /// Set once by the static constructor from Db2LanguageServices.InitToken. Instance
        /// constructors read it only to reference it.
        /// </summary>
        private static readonly Nil InitToken;
        static Db2XmlRegularColumnDefinition()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<Db2XmlRegularColumnDefinition>
        {

            /// <summary>
            /// Identifies this node type in serialized data through the constant uniqueKey.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject exactly, or
            /// deserialization would hand children to the wrong parameters.
            /// </summary>
            protected override void WriteChildren(Db2XmlRegularColumnDefinition node, SerializerContext ctx)
            {
                ctx.Write(node.ColumnDefinition);
                node.ByRef.Serialize(ctx);
                node.Element.Serialize(ctx);
            }
            protected override Db2XmlRegularColumnDefinition CreateObject(SerializerContext ctx)
            {
                // Reads the children back in the order WriteChildren wrote them. It calls the
                // filler constructor, so MemberValidation is not run on deserialized values.
                return new Db2XmlRegularColumnDefinition((Miberia.AnsiSql.AST.SqlColumnDefinition)(ctx.Read()), Option<Db2ByRef>.Read(ctx), Sequence<Miberia.AnsiSql.AST.SqlXmlRegularColumnDefinitionOption>.Read(ctx), 0);
            }
        }

        private const long uniqueKey = 639276723740520525L;

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => Db2LanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2XmlRegularColumnDefinition>
        {
            /// <summary>
            /// Seeds the builder from an existing node. ByRef is copied only when the origin has a
            /// value, so an absent ByRef stays unset in the builder.
            /// </summary>
            public Builder(Db2XmlRegularColumnDefinition origin = null) : base(origin)
            {
                if ((origin != null))
                {
                    this.columnDefinition.Value = origin.ColumnDefinition;
                    if (origin.ByRef.HasValue)
                    {
                        this.byRef.Value = origin.ByRef.Value;
                    }
                    this.element = origin.Element;
                }
            }

            public override int TypeId => Db2Constants.XmlRegularColumnDefinition;

            /// <summary> Gets or sets the property. </summary>
            public Miberia.AnsiSql.AST.SqlColumnDefinition ColumnDefinition
            {
                get => this.columnDefinition.Value;
                // Rejects null because ColumnDefinition is a required member. ByRef below accepts
                // any value.
                set => this.columnDefinition.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ColumnDefinition value can't be null."), this);
            }

            /// <summary>
            /// Returns an nested builder for the property.
            /// If not set or set with a node object, the builder will be created from the property, and set.
            /// </summary>
            /// <typeparam name="TNode">The type of the property.</typeparam>
            /// <typeparam name="TBuilder">The type of the builder for the property.</typeparam>
            /// <param name="factory">The factory to create a builder for the node.</param>
            /// <returns>The builder.</returns>
            public TBuilder GetColumnDefinitionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: Miberia.AnsiSql.AST.SqlColumnDefinition where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.columnDefinition);
            }

            /// <summary>
            /// Returns an nested builder for the property.
            /// If not set or set with a node object, the builder will be created from the property, and set.
            /// </summary>
            /// <returns>The builder.</returns>
            public Miberia.AnsiSql.AST.SqlColumnDefinition.Builder GetColumnDefinitionBuilder()
            {
                return this.GetColumnDefinitionBuilder<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlColumnDefinition.Builder>(SqlColumnDefinition.Factory);
            }

            /// <summary>
            /// Sets the builder for the property.
            /// </summary>
            /// <typeparam name="TNode">The type of the property node.</typeparam>
            /// <param name="builder">The builder.</param>
            public void SetColumnDefinitionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: Miberia.AnsiSql.AST.SqlColumnDefinition
            {
                this.columnDefinition.SetBuilder(builder, this);
            }

            /// <summary>
            /// Enables to use a slot accessor for the property.
            /// </summary>
            /// <returns>The slot builder.</returns>
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlColumnDefinition> GetColumnDefinitionSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.columnDefinition);
            }
            /// <summary> Gets or sets the property. </summary>
            public Db2ByRef ByRef
            {
                get => this.byRef.Value;
                // No null check is made here, unlike ColumnDefinition, because ByRef is the
                // optional member.
                set => this.byRef.SetValue(value, this);
            }

            /// <summary>
            /// Returns an nested builder for the property.
            /// If not set or set with a node object, the builder will be created from the property, and set.
            /// </summary>
            /// <typeparam name="TNode">The type of the property.</typeparam>
            /// <typeparam name="TBuilder">The type of the builder for the property.</typeparam>
            /// <param name="factory">The factory to create a builder for the node.</param>
            /// <returns>The builder.</returns>
            public TBuilder GetByRefBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: Miberia.DB2.Sql.Ast.Db2ByRef where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.byRef);
            }


            /// <summary>
            /// Sets the builder for the property.
            /// </summary>
            /// <typeparam name="TNode">The type of the property node.</typeparam>
            /// <param name="builder">The builder.</param>
            public void SetByRefBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: Miberia.DB2.Sql.Ast.Db2ByRef
            {
                this.byRef.SetBuilder(builder, this);
            }

            /// <summary>
            /// Enables to use a slot accessor for the property.
            /// </summary>
            /// <returns>The slot builder.</returns>
            public Zenletia.Common.AST.MemberProxy<Miberia.DB2.Sql.Ast.Db2ByRef> GetByRefSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.byRef);
            }

            private SequenceBuilder<Miberia.AnsiSql.AST.SqlXmlRegularColumnDefinitionOption> elementBuilder;
            /// <summary>
            /// Created lazily from the current element sequence on first access and then cached.
            /// BuildImpl prefers its built result over the element field.
            /// </summary>
            public SequenceBuilder<Miberia.AnsiSql.AST.SqlXmlRegularColumnDefinitionOption> ElementBuilder => this.elementBuilder ?? (elementBuilder = this.CreateSequenceBuilder(element));
            public Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlXmlRegularColumnDefinitionOption> Element { get => this.element; set {
                this.element = value;
                this.SetModified();
                // Dropping the cached sequence builder makes a newly assigned Element win in
                // BuildImpl. Without this, an older builder's contents would override the new
                // value.
                this.elementBuilder = null;
            }}


            private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlColumnDefinition> columnDefinition;
            private BaseBuilder.Member<Miberia.DB2.Sql.Ast.Db2ByRef> byRef;
            private Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlXmlRegularColumnDefinitionOption> element;
            /// <summary>
            /// Values held in nested builders take priority over stored values, for both ByRef and
            /// Element. With an Origin, the node is rebuilt through Copy, and ByRef is wrapped in
            /// Option.New so Copy receives a non-null argument and uses it rather than the origin's
            /// value.
            /// </summary>
            protected override Db2XmlRegularColumnDefinition BuildImpl()
            {
                if ((Origin != null))
                {
                    return Origin.Copy(this.columnDefinition.GetValue(), Option.New((this.byRef.Builder?.Build())??(this.byRef.Value)), this.elementBuilder?.Build() ?? element, CopyTrackerToken);
                }
                // Without an Origin, the node is created fresh through Db2Emit.
                try
                {
                    return Db2Emit.Instance.XmlRegularColumnDefinition(this.columnDefinition.GetValue(), (this.byRef.Builder?.Build())??(this.byRef.Value), this.elementBuilder?.Build() ?? element);
                }
                catch (ArgumentNullException __ex)
                {
                    // Turns a null-argument failure, for example a ColumnDefinition that was never
                    // set, into the builder's missing-member exception.
                    throw GetMissingMemberException(__ex);
                }
            }
        }
    }
}
