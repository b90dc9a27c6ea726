/*
 * Defines an immutable syntax node for the PostgreSQL ALTER ATTRIBUTE action of ALTER TYPE,
 * holding eight children: five required and three optional. The constructors check the required
 * members for null and store them. GetSlot exposes the children by a fixed index. The nested
 * Serializer writes and reads them in that same order. The Builder seeds its editable members from
 * an existing node and produces a new node through Copy, or through PgEmit when it has no origin.
 * NodeFactory supplies error nodes and builders.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast
{
    using static PgConstants;

    /// <summary>
    /// Represents the ATTRIBUTE modification action for ALTER TYPE in PostgreSQL:
    /// ALTER TYPE name ALTER ATTRIBUTE attribute_name [ SET DATA ] TYPE data_type [ COLLATE collation ] [ CASCADE | RESTRICT ]
    /// </summary>
    public class PgAlterAttributeElement
        : PgCompound
        , ISqlAlterStatementAction
    {
        /// <summary>
        /// Alter, Attribute, Name, Type and TypeSpecification are required: the validating
        /// constructors reject null for any of them.
        /// </summary>
        public readonly SqlKeyword Alter;
        public readonly SqlKeyword Attribute;
        public readonly SqlName Name;
        /// <summary>
        /// The Option fields are the optional parts of the clause; an empty Option means that part
        /// is absent from the statement.
        /// </summary>
        public readonly Option<PgSetData> SetData;
        public readonly SqlKeyword Type;
        public readonly SqlDataType TypeSpecification;
        public readonly Option<SqlCollate> Collate;
        public readonly Option<SqlCascadeRestrictKeyword> CascadeOrRestrict;

        public const string NodeName = "AlterAttributeElement";

        #region Constructors
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null member throws before
        /// the base constructor runs. The ternary always yields alter, because validation either
        /// returns true or throws. The trailing 0 selects the non-validating protected overload.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        internal PgAlterAttributeElement(
            SqlKeyword alter,
            SqlKeyword attribute,
            SqlName name,
            Option<PgSetData> setData,
            SqlKeyword type,
            SqlDataType typeSpecification,
            Option<SqlCollate> collate,
            Option<SqlCascadeRestrictKeyword> cascadeOrRestrict)
            : this(MemberValidation(alter, attribute, name, type, typeSpecification) ? alter : null, attribute, name, setData, type, typeSpecification, collate, cascadeOrRestrict, 0)
        { }

        /// <summary>
        /// Checks the required members in declaration order and reports only the first null one;
        /// for example, with both alter and name null the exception names "Alter". Optional members
        /// are not checked, since they are wrapped in Option.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        private static bool MemberValidation(
            SqlKeyword alter, SqlKeyword attribute, SqlName name,
            SqlKeyword type, SqlDataType typeSpecification)
        {
            var paramName = alter == null ? "Alter"
                          : attribute == null ? "Attribute"
                          : name == null ? "Name"
                          : type == null ? "Type"
                          : typeSpecification == null ? "TypeSpecification"
                          : null;

            if (paramName != null)
                throw new ArgumentNullException(paramName, "PgAlterAttributeElement must not contain null members.");

            return true;
        }

        /// <summary>
        /// The unused int parameter only gives this overload a distinct signature; it stores
        /// members without validation, and the Serializer's CreateObject uses it, so deserialized
        /// nodes skip the null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterAttributeElement(
            SqlKeyword alter,
            SqlKeyword attribute,
            SqlName name,
            Option<PgSetData> setData,
            SqlKeyword type,
            SqlDataType typeSpecification,
            Option<SqlCollate> collate,
            Option<SqlCascadeRestrictKeyword> cascadeOrRestrict,
            int __filler)
            : base(0)
        {
            this.Alter = alter;
            this.Attribute = attribute;
            this.Name = name;
            this.SetData = setData;
            this.Type = type;
            this.TypeSpecification = typeSpecification;
            this.Collate = collate;
            this.CascadeOrRestrict = cascadeOrRestrict;
        }

        /// <summary>
        /// Same validation as the first constructor, but records source location through the ref
        /// LocationInfo.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAlterAttributeElement(
            SqlKeyword alter,
            SqlKeyword attribute,
            SqlName name,
            Option<PgSetData> setData,
            SqlKeyword type,
            SqlDataType typeSpecification,
            Option<SqlCollate> collate,
            Option<SqlCascadeRestrictKeyword> cascadeOrRestrict,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alter, attribute, name, type, typeSpecification) ? alter : null, attribute, name, setData, type, typeSpecification, collate, cascadeOrRestrict)
        { }

        /// <summary>
        /// Passes false as the isError flag, so a node built here is a normal, non-error node at
        /// the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterAttributeElement(
            ref LocationInfo locationInfo,
            SqlKeyword alter,
            SqlKeyword attribute,
            SqlName name,
            Option<PgSetData> setData,
            SqlKeyword type,
            SqlDataType typeSpecification,
            Option<SqlCollate> collate,
            Option<SqlCascadeRestrictKeyword> cascadeOrRestrict)
            : base(ref locationInfo, false)
        {
            this.Alter = alter;
            this.Attribute = attribute;
            this.Name = name;
            this.SetData = setData;
            this.Type = type;
            this.TypeSpecification = typeSpecification;
            this.Collate = collate;
            this.CascadeOrRestrict = cascadeOrRestrict;
        }

        /// <summary>
        /// Leaves every member at its default, so members can be null here despite the
        /// required-member rule.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterAttributeElement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Builds a node from raw atom text with no members set; NodeFactory uses it for error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAlterAttributeElement(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Marks the node as an error (isError true) at the location; NodeFactory's location-based
        /// CreateErrorNode calls this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAlterAttributeElement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected PgAlterAttributeElement(PlainAtom node)
            : base(node)
        { }
        #endregion Constructors

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Must stay equal to Builder.TypeId so a builder and its nodes report the same type
            // id.
            get { return PgConstants.AlterAttributeElement; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order follows field order and the serializer's write order; optional members
            // fill through their Option, and any index outside 0..7 throws.
            switch (index)
            {
                case 0: return slot.Fill(this.Alter);
                case 1: return slot.Fill(this.Attribute);
                case 2: return slot.Fill(this.Name);
                case 3: return this.SetData.Fill(ref slot);
                case 4: return slot.Fill(this.Type);
                case 5: return slot.Fill(this.TypeSpecification);
                case 6: return this.Collate.Fill(ref slot);
                case 7: return this.CascadeOrRestrict.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases in GetSlot.
            get { return 8; }
        }

        #region Factory
        /// <summary>
        /// Adapts this node type to the shared factory: error nodes come from the text or location
        /// constructors, and builders wrap an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory
            : Factory<PgAlterAttributeElement, Builder>
        {
            protected override PgAlterAttributeElement CreateErrorNode(ref LocationInfo location)
            {
                return new PgAlterAttributeElement(ref location);
            }

            protected override PgAlterAttributeElement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgAlterAttributeElement(text);
            }

            public override Builder CreateBuilder(PgAlterAttributeElement node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723731516540;

        [ExcludeFromCodeCoverage]
        public static Factory<PgAlterAttributeElement, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion Factory

        /// <summary>
        /// A null argument keeps the current value. The nullable Option&lt;T&gt;? parameters let a
        /// caller pass an explicit empty Option to remove a part, which differs from passing null.
        /// The Alter, Attribute and Type keywords are always reused. A null cascadeOrRestrict keeps
        /// the existing clause, so Copy cannot clear it; the Builder works around this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAlterAttributeElement Copy(
            SqlName name = null,
            Option<PgSetData>? setData = null,
            SqlDataType typeSpecification = null,
            Option<SqlCollate>? collate = null,
            CascadeRestrictKeyword? cascadeOrRestrict = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PgEmit.Instance.CreateAlterAttributeElement(
                this.Alter,
                this.Attribute,
                name ?? this.Name,
                setData != null ? setData.Value : this.SetData,
                this.Type,
                typeSpecification ?? this.TypeSpecification,
                collate != null ? collate.Value : this.Collate,
                cascadeOrRestrict != null ? (SqlCascadeRestrictKeyword)cascadeOrRestrict.Value : this.CascadeOrRestrict);

            // Records the link between this node and the copy, using the caller's token source if
            // one was given.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node with the replacer applied to every child, including the keywords
            // and the optional members.
            return PgEmit.Instance.CreateAlterAttributeElement(
                ctx.Apply(this.Alter), ctx.Apply(this.Attribute), ctx.Apply(this.Name),
                ctx.Apply(this.SetData), ctx.Apply(this.Type), ctx.Apply(this.TypeSpecification),
                ctx.Apply(this.Collate), ctx.Apply(this.CascadeOrRestrict));
        }

        #region Serializer
        [Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
        internal class Serializer
            : CompoundSerializer<PgAlterAttributeElement>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(
                PgAlterAttributeElement node,
                SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject, or reading will assign
                // children to the wrong members.
                ctx.Write(node.Alter);
                ctx.Write(node.Attribute);
                ctx.Write(node.Name);
                node.SetData.Serialize(ctx);
                ctx.Write(node.Type);
                ctx.Write(node.TypeSpecification);
                node.Collate.Serialize(ctx);
                node.CascadeOrRestrict.Serialize(ctx);
            }

            protected override PgAlterAttributeElement CreateObject(
                SerializerContext ctx)
            {
                // Reads children in the order WriteChildren wrote them. The trailing 0 picks the
                // protected constructor, which does not revalidate.
                return new PgAlterAttributeElement(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    Option<PgSetData>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    (SqlDataType)ctx.Read(),
                    Option<SqlCollate>.Read(ctx),
                    Option<SqlCascadeRestrictKeyword>.Read(ctx),
                    0
                );
            }
        }
        #endregion Serializer

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Class must be partial.")]
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgAlterAttributeElement>
        {
            /// <summary>
            /// Only Name, SetData, TypeSpecification, Collate and CascadeOrRestrict are editable;
            /// the keywords come from the origin, or are left for PgEmit to supply when there is no
            /// origin.
            /// </summary>
            Member<SqlName> name;
            Member<PgSetData> setData;
            Member<SqlDataType> typeSpecification;
            Member<SqlCollate> collate;
            /// <summary>
            /// Kept as a plain nullable enum rather than a Member; null means no CASCADE or
            /// RESTRICT clause.
            /// </summary>
            CascadeRestrictKeyword? cascadeOrRestrict;

            public override int TypeId
            {
                get { return PgConstants.AlterAttributeElement; }
            }

            /// <summary>
            /// Optional members are copied only when the origin has them, so an absent part stays
            /// unset. CASCADE/RESTRICT is converted from the keyword's Kind to the enum.
            /// </summary>
            public Builder(PgAlterAttributeElement origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.name.Value = origin.Name;

                    if (origin.SetData.HasValue)
                        this.setData.Value = origin.SetData.Value;

                    this.typeSpecification.Value = origin.TypeSpecification;

                    if (origin.Collate.HasValue)
                        this.collate.Value = origin.Collate.Value;

                    if (origin.CascadeOrRestrict.HasValue)
                        this.cascadeOrRestrict = (CascadeRestrictKeyword)origin.CascadeOrRestrict.Value.Kind;
                }
            }

            /// <summary>
            /// The setter rejects null because Name is a required member; the builder methods below
            /// let a nested builder supply the value instead.
            /// </summary>
            public SqlName Name { get { return name.Value; } set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }}
            public TBuilder GetNameBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref this.name); }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            { this.name.SetBuilder(builder, this); }

            public MemberProxy<SqlName> GetNameSlot()
            { return CreateMemberProxy(this, b => ref b.name); }

            /// <summary>
            /// Accepts null, which leaves SET DATA absent in the built node.
            /// </summary>
            public PgSetData SetData { get { return setData.Value; } set { setData.SetValue(value, this); }}
            public TBuilder GetSetDataBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PgSetData
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref this.setData); }

            public void SetSetDataBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgSetData
            { this.setData.SetBuilder(builder, this); }

            public MemberProxy<PgSetData> GetSetDataSlot()
            { return CreateMemberProxy(this, b => ref b.setData); }

            /// <summary>
            /// Rejects null for the same reason as Name: the type is required.
            /// </summary>
            public SqlDataType TypeSpecification { get { return typeSpecification.Value; } set { typeSpecification.SetValue(value ?? throw new ArgumentNullException("value", "TypeSpecification value can't be null."), this); }}
            public TBuilder GetTypeSpecificationBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataType
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref this.typeSpecification); }

            public void SetTypeSpecificationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
            { this.typeSpecification.SetBuilder(builder, this); }

            public MemberProxy<SqlDataType> GetTypeSpecificationSlot()
            { return CreateMemberProxy(this, b => ref b.typeSpecification); }

            /// <summary>
            /// Accepts null, which leaves the COLLATE clause absent.
            /// </summary>
            public SqlCollate Collate { get { return collate.Value; } set { collate.SetValue(value, this); }}
            public TBuilder GetCollateBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlCollate
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref this.collate); }

            public void SetCollateBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCollate
            { this.collate.SetBuilder(builder, this); }

            public MemberProxy<SqlCollate> GetCollateSlot()
            { return CreateMemberProxy(this, b => ref b.collate); }

            /// <summary>
            /// Calls SetModified directly because this value is not held in a Member, which would
            /// otherwise track the change.
            /// </summary>
            public CascadeRestrictKeyword? CascadeOrRestrict { get { return cascadeOrRestrict; } set { this.cascadeOrRestrict = value; SetModified(); }}

            protected override PgAlterAttributeElement BuildImpl()
            {
                // Throughout BuildImpl, a nested builder for SetData or Collate takes precedence
                // over a plain value, and its Build result is used.
                if (this.Origin != null)
                {
                    // Copy keeps CASCADE/RESTRICT when given null, so a cleared clause is emitted directly.
                    if (cascadeOrRestrict == null && this.Origin.CascadeOrRestrict.HasValue)
                    {
                        // The copy is made without a tracker token; only the final node built from
                        // it is tracked, against the origin. For example, if the origin has
                        // CASCADE and the builder's value is set to null, Copy alone would keep
                        // CASCADE, so it is rebuilt here with an empty option.
                        var c = this.Origin.Copy(name.GetValue(), Option.New<PgSetData>(setData.Builder?.Build() ?? setData.Value), typeSpecification.GetValue(), Option.New<SqlCollate>(collate.Builder?.Build() ?? collate.Value));
                        var res = PgEmit.Instance.CreateAlterAttributeElement(c.Alter, c.Attribute, c.Name, c.SetData, c.Type, c.TypeSpecification, c.Collate, Option.Empty);
                        this.Origin.TrackCopy(res, this.CopyTrackerToken);
                        return res;
                    }
                    // Here a null cascadeOrRestrict only means the origin had no clause, so
                    // passing it on keeps the node free of one.
                    return this.Origin.Copy(
                        name.GetValue(),
                        Option.New<PgSetData>(setData.Builder?.Build() ?? setData.Value),
                        typeSpecification.GetValue(),
                        Option.New<SqlCollate>(collate.Builder?.Build() ?? collate.Value),
                        cascadeOrRestrict,
                        this.CopyTrackerToken);
                }
                else
                {
                    // With no origin, the node is created from the members alone. A required
                    // member that is still unset raises ArgumentNullException, which is turned
                    // into the builder's missing-member exception. The builder's Comments are
                    // passed along.
                    try
                    {
                        return PgEmit.Instance.AlterAttributeElement(
                            name.GetValue(),
                            typeSpecification.GetValue(),
                            setData.Builder?.Build() ?? setData.Value,
                            collate.Builder?.Build() ?? collate.Value,
                            cascadeOrRestrict,
                            this.Comments);
                    }
                    catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
                }
            }
        }
    }
}
