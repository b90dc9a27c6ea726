using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    ///     OraCreateTypeSubtypeDefinition.
    /// </summary>
    /// <description>
    ///		Subtype definition:
    ///
    ///		CREATE TYPE student
    ///		AS OBJECT (
    ///		   person_id NUMBER,
    ///		   name VARCHAR2(100),
    ///		   address VARCHAR2(200))
    ///		NOT FINAL;
    ///		/
    ///		CREATE TYPE part_time_student UNDER student (
    ///		   hours NUMBER,
    ///		   OVERRIDING MEMBER FUNCTION stud_id
    ///		   RETURN NUMBER)
    ///		NOT FINAL;
    ///		/
    ///
    /// </description>
    public class OraCreateTypeSubtypeDefinition: SqlCreateTypeDefinition
	{
		public const string NodeName = "CreateTypeSubtypeDefinition";
		private static readonly Nil InitToken = OraLanguageServices.InitToken;
		private static NodeFactory factory = null;
		[AfterAttribute("Aas")]
        public readonly SqlName SubTypeName;
		private const long uniqueKey = 639276723779070505L;

        /// <summary>
        /// The slot inherited as Aas holds the UNDER keyword for this node, so Under is only
        /// another name for it.
        /// </summary>
        public SqlKeyword Under
        {
            get { return Aas; }
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        internal OraCreateTypeSubtypeDefinition(SqlKeyword aas, SqlName subTypeName, SqlCreateTypeDefinitionBody definitionBody)
            : this(MemberValidation(aas, subTypeName, definitionBody) ? aas : null, subTypeName, definitionBody, 0)
        {
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword aas, SqlName subTypeName, SqlCreateTypeDefinitionBody definitionBody)
        {
            // Members are checked in order Aas, SubTypeName, DefinitionBody; the first null one
            // names the ArgumentNullException.
            string failedMemberName = aas == null ? "Aas" : subTypeName == null ? "SubTypeName" : definitionBody == null ? "DefinitionBody" : null;
            if (failedMemberName != null)
            {
                throw new ArgumentNullException(failedMemberName,
                    $"{nameof(OraCreateTypeSubtypeDefinition)} must not contain null members.");
            }
            // Always true when reached; it exists so the constructor can run validation inside its
            // chained call before the base constructor.
            return true;
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        protected OraCreateTypeSubtypeDefinition(SqlKeyword aas, SqlName subTypeName, SqlCreateTypeDefinitionBody definitionBody, int __filler)
            : base(aas, definitionBody, 0)
        {
            // Touching InitToken makes sure OraLanguageServices' static setup has run before this
            // node is used.
            _ = InitToken;
            // SubTypeName is set after the base constructor, so base code that runs during
            // construction sees it still null.
            SubTypeName = subTypeName;
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        internal OraCreateTypeSubtypeDefinition(SqlKeyword aas, SqlName subTypeName, SqlCreateTypeDefinitionBody definitionBody, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(aas, subTypeName, definitionBody) ? aas : null, subTypeName, definitionBody)
        {
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        protected OraCreateTypeSubtypeDefinition(ref LocationInfo locationInfo, SqlKeyword aas, SqlName subTypeName, SqlCreateTypeDefinitionBody definitionBody)
            : base(ref locationInfo, aas, definitionBody)
        {
            _ = InitToken;
            SubTypeName = subTypeName;
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        protected OraCreateTypeSubtypeDefinition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            // Error-node constructors leave SubTypeName null; code reading it must allow for that
            // on error nodes.
            _ = InitToken;
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        protected internal OraCreateTypeSubtypeDefinition(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        protected internal OraCreateTypeSubtypeDefinition(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        protected OraCreateTypeSubtypeDefinition(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Gets the numeric identifier of this element.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.CreateTypeSubtypeDefinition; }
        }

        /// <summary>
        /// Gets the slot at the given index in the child collection.
        /// </summary>
        /// <param name = "index">The slot index.</param>
        /// <param name = "slot">The slot to fill.</param>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order Aas, SubTypeName, DefinitionBody matches the constructor and serializer
            // order and must be kept in step.
            switch (index)
            {
                // The cast selects the Atom overload of Fill for the keyword.
                case 0: return slot.Fill((Atom) this.Aas);
                case 1: return slot.Fill(this.SubTypeName);
                case 2: return slot.Fill(this.DefinitionBody);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Gets the number of slots.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must match the count of cases in GetSlot.
            get { return 3; }
        }

        /// <summary>
        /// Gets the factory.
        /// </summary>
        public static new Factory<OraCreateTypeSubtypeDefinition, OraCreateTypeSubtypeDefinition.Builder> Factory
        {
            // Lazy creation without locking; concurrent first calls may create more than one
            // factory, which is harmless as only one is kept.
            [ExcludeFromCodeCoverage]
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="subTypeName">Language element corresponding to: Definition of the subTypeName parameter.</param>
        /// <param name="definitionBody">Language element corresponding to: Definition of the definitionBody parameter.</param>
        /// <param name="trackerTokenSource">Token used to track copies of this object.</param>
        [ExcludeFromCodeCoverage]
        public OraCreateTypeSubtypeDefinition Copy(SqlName subTypeName = null, SqlCreateTypeDefinitionBody definitionBody = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The UNDER keyword is always reused from this node; a null argument keeps the
            // existing SubTypeName or DefinitionBody.
            OraCreateTypeSubtypeDefinition result = OraEmit.Instance.CreateCreateTypeSubtypeDefinition(this.Aas, subTypeName ?? this.SubTypeName, definitionBody ?? this.DefinitionBody);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // All three children pass through the replacer context, including the keyword that
            // Copy never changes.
            return OraEmit.Instance.CreateCreateTypeSubtypeDefinition(
                ctx.Apply(this.Aas),
                ctx.Apply(this.SubTypeName),
                ctx.Apply(this.DefinitionBody));
        }

        /// <summary>
        /// Gets the <see cref="LanguageServices"/> for this element.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return OraLanguageServices.Instance; }
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCreateTypeSubtypeDefinition, OraCreateTypeSubtypeDefinition.Builder>
        {
            /// <summary>
            /// Instantiates a error node of type OraCreateTypeSubtypeDefinition.
            /// </summary>
            protected override OraCreateTypeSubtypeDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new OraCreateTypeSubtypeDefinition(ref location);
            }

            /// <summary>
            /// Instantiates a error node of type OraCreateTypeSubtypeDefinition.
            /// </summary>
            protected override OraCreateTypeSubtypeDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraCreateTypeSubtypeDefinition(text);
            }

            /// <summary>
            /// Creates a builder.
            /// </summary>
            /// <param name="node">The node for which the builder must be created.</param>
            /// <returns>The newly created builder.</returns>
            public override OraCreateTypeSubtypeDefinition.Builder CreateBuilder(OraCreateTypeSubtypeDefinition node) { return new OraCreateTypeSubtypeDefinition.Builder(node); }
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCreateTypeSubtypeDefinition>
        {
            public override long Key
            {
                // Identifies this node type among exported serializer delegates; it must stay
                // stable for stored data to be read back.
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OraCreateTypeSubtypeDefinition node, SerializerContext ctx)
            {
                // Read back in the same order by CreateObject; both methods must change together.
                ctx.Write(node.Aas);
                ctx.Write(node.SubTypeName);
                ctx.Write(node.DefinitionBody);
            }

            /// <exclude />
            protected override OraCreateTypeSubtypeDefinition CreateObject(SerializerContext ctx)
            {
                // The filler constructor bypasses MemberValidation, so null children read from the
                // stream are accepted.
                return new OraCreateTypeSubtypeDefinition(
                    (SqlKeyword) ctx.Read(),
                    (SqlName) ctx.Read(),
                    (SqlCreateTypeDefinitionBody) ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Builder for OraCreateTypeSubtypeDefinition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraCreateTypeSubtypeDefinition>
        {
            private Member<SqlName> subTypeName;
            private Member<SqlCreateTypeDefinitionBody> definitionBody;

            /// <summary>
            /// Initializes a new instance of this class.
            /// </summary>
            /// <param name="origin">Optional. The <see cref="OraCreateTypeSubtypeDefinition"/> from which to derive initial values.</param>
            public Builder(OraCreateTypeSubtypeDefinition origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Each member starts from the origin's value so an unmodified builder
                    // reproduces the origin.
                    this.subTypeName.Value = origin.SubTypeName;
                    this.definitionBody.Value = origin.DefinitionBody;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.CreateTypeSubtypeDefinition; }
            }

            /// <summary>
            /// SubTypeName element.
            /// <value>Compound language element.</value>
            /// </summary>
            /// <exception cref="ArgumentNullException">Set value is <b>null</b>.</exception>
            public SqlName SubTypeName
            {
                get { return this.subTypeName.Value; }
                // Null is rejected at once rather than when building.
                set { this.subTypeName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SubTypeName value can't be null."), this); }
            }

            /// <summary>
            /// Gets the builder for SubTypeName element.
            /// </summary>
            /// <returns>The builder for SubTypeName element.</returns>
            /// <exception cref="InvalidOperationException">The builder has already been retrieved or a value has already been set.</exception>
            public TBuilder GetSubTypeNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                // Per its documented contract this fails if a builder was already taken or a value
                // already set for this member.
                return this.GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.subTypeName);
            }

            /// <summary>
            /// Sets a builder for the SubTypeName element.
            /// </summary>
            /// <param name="builder">The builder.</param>
            public void SetSubTypeNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName
            {
                this.subTypeName.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the <see cref="MemberProxy{T}"/> for SubTypeName element.
            /// </summary>
            /// <returns>The <see cref="MemberProxy{T}"/> for SubTypeName element.</returns>
            /// <exception cref="InvalidOperationException">The retrieval of the proxy failed because a builder has already been set or retrieved, or the value has already been set.</exception>
            public MemberProxy<SqlName> GetSubTypeNameSlot()
            {
                // The ref-returning lambda lets the proxy write straight into this builder's
                // member field.
                return CreateMemberProxy<OraCreateTypeSubtypeDefinition.Builder, SqlName>(this, builder => ref builder.subTypeName);
            }

            /// <summary>
            /// DefinitionBody element.
            /// <value>Compound language element.</value>
            /// </summary>
            /// <exception cref="ArgumentNullException">Set value is <b>null</b>.</exception>
            public SqlCreateTypeDefinitionBody DefinitionBody
            {
                get { return this.definitionBody.Value; }
                set { this.definitionBody.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DefinitionBody value can't be null."), this); }
            }

            /// <summary>
            /// Gets the builder for DefinitionBody element.
            /// </summary>
            /// <returns>The builder for DefinitionBody element.</returns>
            /// <exception cref="InvalidOperationException">The builder has already been retrieved or a value has already been set.</exception>
            public TBuilder GetDefinitionBodyBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlCreateTypeDefinitionBody where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlCreateTypeDefinitionBody, TNode, TBuilder>(factory, ref this.definitionBody);
            }

            /// <summary>
            /// Sets a builder for the DefinitionBody element.
            /// </summary>
            /// <param name="builder">The builder.</param>
            public void SetDefinitionBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlCreateTypeDefinitionBody
            {
                this.definitionBody.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the <see cref="MemberProxy{T}"/> for DefinitionBody element.
            /// </summary>
            /// <returns>The <see cref="MemberProxy{T}"/> for DefinitionBody element.</returns>
            /// <exception cref="InvalidOperationException">The retrieval of the proxy failed because a builder has already been set or retrieved, or the value has already been set.</exception>
            public MemberProxy<SqlCreateTypeDefinitionBody> GetDefinitionBodySlot()
            {
                return CreateMemberProxy<OraCreateTypeSubtypeDefinition.Builder, SqlCreateTypeDefinitionBody>(this, builder => ref builder.definitionBody);
            }

            /// <exclude />
            protected override OraCreateTypeSubtypeDefinition BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, building is a copy; the Aas keyword is always taken from the
                    // origin and cannot be changed through the builder.
                    return this.Origin.Copy(subTypeName.GetValue(), definitionBody.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the UNDER keyword is not passed in; OraEmit supplies it,
                    // and a missing member surfaces as ArgumentNullException.
                    return OraEmit.Instance.CreateTypeSubtypeDefinition(
                        subTypeName.GetValue(),
                        definitionBody.GetValue(),
                        this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Reports a missing member through the builder's own exception instead of the
                    // raw ArgumentNullException.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
