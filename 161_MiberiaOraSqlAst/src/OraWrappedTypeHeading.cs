/*
 * Models a wrapped CREATE TYPE heading as an immutable syntax node. It holds the CREATE keyword,
 * optional OR and REPLACE, an optional editionable keyword, the TYPE keyword and the type name.
 * Copy routes through CopyWrappedTypeHeading to OraEmit.Instance.CreateWrappedTypeHeading, and a
 * null argument means "keep this node's value". The six children keep one order, Create, Or,
 * REPLACE, EditionableKeyword, Type, Name, across GetSlot, Replace, the serializer's writes and
 * its reads. The nested Builder collects edits and rebuilds either by copying its origin node or,
 * without one, through OraEmit.Instance.WrappedTypeHeading.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1600:ElementsMustBeDocumented", Justification = "Generated file.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1200:UsingDirectivesMustBePlacedWithinNamespace", Justification = "Generated file.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated file.")]
    public class OraWrappedTypeHeading : OraCreateWrappedElement
    {
        public const string NodeName = "WrappedTypeHeading";

        /// <summary>
        /// The attribute ties Type to the position after EditionableKeyword, which matches its slot
        /// index 4 following slot 3.
        /// </summary>
        [After("EditionableKeyword")]
        public readonly OraKeyword Type;

        /// <summary>
        /// The kind is taken from the Type keyword's Kind and cast to the ANSI keyword enum, so it
        /// depends on Type being set.
        /// </summary>
        public override Miberia.AnsiSql.AST.Keyword GetKind() => (Miberia.AnsiSql.AST.Keyword)Type.Kind;

        /// <summary>
        /// Returns the same grammar text whatever context is passed.
        /// </summary>
        public override string GetPartialGrammarElement(Miberia.Assessment.AssessmentMode.Model.IElementsContext context) => @"CREATE TYPE";

        public override Miberia.AnsiSql.AST.ElementKind GetElementKind() => Miberia.AnsiSql.AST.ElementKind.CreateType;

        /// <summary>
        /// Lets callers holding the base wrapped-element type get a copy that is still an
        /// OraWrappedTypeHeading, by forwarding to the public Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override OraCreateWrappedElement CopyCreateWrappedElement(bool? or, bool? rEPLACE, Option<OraNonEditionableKeyword>? editionableKeyword, SqlName name, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(or, rEPLACE, editionableKeyword, name, trackerTokenSource);
        }

        /// <summary>
        /// For or and rEPLACE, null keeps the current token, true creates the token and false
        /// removes it; for editionableKeyword, null keeps the current value and any supplied
        /// Option, empty or not, replaces it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraWrappedTypeHeading Copy(bool? or = null, bool? rEPLACE = null, Option<OraNonEditionableKeyword>? editionableKeyword = null, SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyWrappedTypeHeading(or, rEPLACE, editionableKeyword, name, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected virtual OraWrappedTypeHeading CopyWrappedTypeHeading(bool? or, bool? rEPLACE, Option<OraNonEditionableKeyword>? editionableKeyword, SqlName name, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Example: with or = false on a node that has OR, the copy gets Option.Empty; with or
            // = null it keeps this.Or. Create and Type are always taken from this node and can't
            // be overridden here.
            var result = OraEmit.Instance.CreateWrappedTypeHeading(this.Create, or.HasValue ? (or.Value ? (Option<SqlOperator>)AnsiSql.AST.Operator.Or : Option.Empty) : this.Or, rEPLACE.HasValue ? (rEPLACE.Value ? (Option<SqlKeyword>)Keyword.REPLACE : Option.Empty) : this.REPLACE, editionableKeyword.HasValue ? editionableKeyword.Value : this.EditionableKeyword, this.Type, name ?? this.Name);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// MemberValidation runs inside the chained-call argument list, so a null create, type or
        /// name throws before the base constructor runs; it returns true or throws, so the ternary
        /// always passes create through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraWrappedTypeHeading(SqlKeyword create, Option<SqlOperator> @or, Option<SqlKeyword> rEPLACE, Option<OraNonEditionableKeyword> editionableKeyword, OraKeyword type, SqlName name)
           : this(MemberValidation(create, type, name) ? create : null, @or, rEPLACE, editionableKeyword, type, name, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword create, OraKeyword type, SqlName name)
        {
            // The checks run in the order Create, Type, Name, and the first null one is named in
            // the exception; for example, a present create with a null type reports "Type".
            var arg_name = create == null ? "Create" : type == null ? "Type" : name == null ? "Name" : null;
            if (arg_name != null)
                throw new ArgumentNullException(arg_name, "OraWrappedTypeHeading must not contain null members.");
            return true;
        }

        /// <summary>
        /// __filler only makes this signature distinct from the validating overload; this
        /// constructor does no null checks, and the serializer's CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraWrappedTypeHeading(SqlKeyword create, Option<SqlOperator> @or, Option<SqlKeyword> rEPLACE, Option<OraNonEditionableKeyword> editionableKeyword, OraKeyword type, SqlName name, int __filler)
             : base(create, @or, rEPLACE, editionableKeyword, name, 0)
        {
            this.Type = type;
        }

        /// <summary>
        /// Same validation as the other internal constructor, but the source location is carried to
        /// the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraWrappedTypeHeading(SqlKeyword create, Option<SqlOperator> @or, Option<SqlKeyword> rEPLACE, Option<OraNonEditionableKeyword> editionableKeyword, OraKeyword type, SqlName name, ref LocationInfo locationInfo)
           : this(ref locationInfo, MemberValidation(create, type, name) ? create : null, @or, rEPLACE, editionableKeyword, type, name)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraWrappedTypeHeading(ref LocationInfo locationInfo, SqlKeyword create, Option<SqlOperator> @or, Option<SqlKeyword> rEPLACE, Option<OraNonEditionableKeyword> editionableKeyword, OraKeyword type, SqlName name)
             : base(ref locationInfo, create, @or, rEPLACE, editionableKeyword, name)
        {
            this.Type = type;
        }

        /// <summary>
        /// Error-node constructor; Type is never assigned here, so it stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraWrappedTypeHeading(ref LocationInfo locationInfo, bool isError)
             : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected OraWrappedTypeHeading(Sequence<PlainAtom> text)
             : base(text)
        {
        }

        /// <summary>
        /// Location-only error node; isError is always true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected OraWrappedTypeHeading(ref LocationInfo locationInfo)
             : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraWrappedTypeHeading(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Same identifier the Builder reports as TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.WrappedTypeHeading;

        /// <summary>
        /// Required members fill through slot.Fill, and Option members fill themselves. Any index
        /// outside 0 to 5, including a negative one, throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Create);
                case 1: return this.Or.Fill(ref slot);
                case 2: return this.REPLACE.Fill(ref slot);
                case 3: return this.EditionableKeyword.Fill(ref slot);
                case 4: return slot.Fill(this.Type);
                case 5: return slot.Fill(this.Name);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;

        /// <summary>
        /// Created on first access to Factory and cached afterwards.
        /// </summary>
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<OraWrappedTypeHeading, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Unlike Copy, this applies the context to every child, Create and Type included, and
        /// builds a fresh node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateWrappedTypeHeading(ctx.Apply(this.Create), ctx.Apply(this.Or), ctx.Apply(this.REPLACE), ctx.Apply(this.EditionableKeyword), ctx.Apply(this.Type), ctx.Apply(this.Name));

        /// <summary>
        /// Maps the generic factory's error-node requests onto this class's error constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraWrappedTypeHeading, Builder>
        {
            protected override OraWrappedTypeHeading CreateErrorNode(ref LocationInfo location) => new OraWrappedTypeHeading(ref location);

            protected override OraWrappedTypeHeading CreateErrorNode(Sequence<PlainAtom> text) => new OraWrappedTypeHeading(text);

            public override Builder CreateBuilder(OraWrappedTypeHeading node) => new Builder(node);
        }

        /// <summary>
        /// Exported as an ISerializerDelegate, so composition can find it; its Key is the uniqueKey
        /// constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraWrappedTypeHeading>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// The write order must mirror the read order in CreateObject, or children would be
            /// restored into the wrong members.
            /// </summary>
            protected override void WriteChildren(OraWrappedTypeHeading node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                node.Or.Serialize(ctx);
                node.REPLACE.Serialize(ctx);
                node.EditionableKeyword.Serialize(ctx);
                ctx.Write(node.Type);
                ctx.Write(node.Name);
            }

            /// <summary>
            /// Reads the six children in the written order and uses the non-validating constructor,
            /// so deserialized nodes skip the null checks.
            /// </summary>
            protected override OraWrappedTypeHeading CreateObject(SerializerContext ctx) => new OraWrappedTypeHeading((SqlKeyword)ctx.Read(), Option<SqlOperator>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<OraNonEditionableKeyword>.Read(ctx), (OraKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
        }

        const long uniqueKey = 639276723780923398L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraWrappedTypeHeading>
        {

            /// <summary>
            /// From an origin it records Or and REPLACE as true only when they are present; when
            /// absent they stay null, which Copy reads as "keep", and the origin has none anyway.
            /// Create and Type are not held by the builder and come back from the origin in
            /// BuildImpl.
            /// </summary>
            public Builder(OraWrappedTypeHeading origin = null)
             : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Or.HasValue)
                    {
                        this.or = true;
                    }
                    if (origin.REPLACE.HasValue)
                    {
                        this.rEPLACE = true;
                    }
                    if (origin.EditionableKeyword.HasValue)
                    {
                        this.editionableKeyword = origin.EditionableKeyword.Value;
                    }
                    // Assigned straight to Value, so the null check and change marking in the Name
                    // setter are skipped.
                    this.name.Value = origin.Name;
                }
            }

            public override int TypeId => OraConstants.WrappedTypeHeading;

            bool? or;
            public bool? Or
            {
                get
                {
                    return this.or;
                }
                set
                {
                    // Every assignment marks the builder modified, even if the value is unchanged.
                    this.or = value;
                    SetModified();
                }
            }
            bool? rEPLACE;
            public bool? REPLACE
            {
                get
                {
                    return this.rEPLACE;
                }
                set
                {
                    this.rEPLACE = value;
                    SetModified();
                }
            }
            /// <summary>
            /// Copied from the origin only when that option has a value.
            /// </summary>
            OraNonEditionableKeyword editionableKeyword;
            public OraNonEditionableKeyword EditionableKeyword
            {
                get
                {
                    return this.editionableKeyword;
                }
                set
                {
                    this.editionableKeyword = value;
                    SetModified();
                }
            }
            Member<SqlName> name;
            public SqlName Name
            {
                get
                {
                    return this.name.Value;
                }
                set
                {
                    // A null name is rejected here; SetValue gets this builder along with the
                    // value.
                    this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
                }
            }

            /// <summary>
            /// Gives a typed builder for the name member, obtained through the supplied factory and
            /// the name field by reference.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName
             where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name); }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
             where TNode : SqlName
            { this.name.SetBuilder(builder, this); }

            /// <summary>
            /// The proxy reaches the name field through a ref-returning accessor, so edits land in
            /// this builder's field.
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot() { return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.name); }

            protected sealed override OraWrappedTypeHeading BuildImpl()
            {
                // With an origin, the flags and editionable keyword pass to Copy as they are, name
                // is read from its member, and the copy-tracking token goes along.
                if (this.Origin != null)
                    return this.Origin.Copy(this.or, this.rEPLACE, this.editionableKeyword, this.name.GetValue(), this.CopyTrackerToken);

                try
                {
                    // Without an origin, neither Create nor Type is passed in; only the name, the
                    // flags, the editionable keyword and Comments are.
                    return OraEmit.Instance.WrappedTypeHeading(this.name.GetValue(), this.or, this.rEPLACE, this.editionableKeyword, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException raised while building, for example from an unset
                    // name, is rethrown as the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }

    }
}
