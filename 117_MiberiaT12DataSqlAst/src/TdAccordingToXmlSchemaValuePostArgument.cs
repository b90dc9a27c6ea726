/*
 * Defines a syntax-tree node made of four keyword tokens followed by an XML value expression. It
 * comes with validating constructors, error-node constructors, slot access for traversal, copy and
 * replace operations, a serializer and a builder. Normal construction checks that all five members
 * are non-null before storing them, while error and text constructors leave them unassigned. The
 * slot indexes, the serializer write order and the read order in CreateObject all follow the same
 * member order, so they have to change together. The builder exposes only the expression, and
 * rebuilding from an existing node keeps that node's keywords.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Serialization = Zenletia.Common.Serialization;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdAccordingToXmlSchemaValuePostArgument : SqlCompound, ISqlPostArgument
    {
        /// <summary>
        /// MemberValidation runs inside the constructor-chaining argument, so the null check
        /// happens before the chained constructor stores anything; it either returns true, passing
        /// according through unchanged, or throws.
        /// </summary>
        internal TdAccordingToXmlSchemaValuePostArgument(TdKeyword according, SqlKeyword to, TdKeyword xmlSchema, SqlKeyword value, SqlExpr xmlValueExpr)
            : this((MemberValidation(according, to, xmlSchema, value, xmlValueExpr) ? according : null), to, xmlSchema, value, xmlValueExpr, 0) { }

        /// <summary>
        /// Only the first null member is reported, checked in parameter order: if both To and Value
        /// are null, the exception names "To".
        /// </summary>
        private static bool MemberValidation(TdKeyword according, SqlKeyword to, TdKeyword xmlSchema, SqlKeyword value, SqlExpr xmlValueExpr)
        {
            var ArgumentNullName = 
                according == null ? "According" :
                to == null ? "To" :
                xmlSchema == null ? "XmlSchema" :
                value == null ? "Value" :
                xmlValueExpr == null ? "XmlValueExpr" : null;

            if (ArgumentNullName != null)
            {
                throw new System.ArgumentNullException(ArgumentNullName, "TdAccordingToXmlSchemaValuePostArgument must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Stores members without any null check; the unused int only separates this overload from
        /// the validating one with the same leading parameters, and the serializer relies on it to
        /// rebuild nodes.
        /// </summary>
        protected TdAccordingToXmlSchemaValuePostArgument(TdKeyword according, SqlKeyword to, TdKeyword xmlSchema, SqlKeyword value, SqlExpr xmlValueExpr, int __filler)
            : base(0)
        {
            _ = InitToken;

            this.According = according;

            this.To = to;

            this.XmlSchema = xmlSchema;

            this.Value = value;

            this.XmlValueExpr = xmlValueExpr;
        }

        /// <summary>
        /// Reading TdLanguageServices.InitToken here runs that type's static initialization before
        /// the first instance of this node is created.
        /// </summary>
        static TdAccordingToXmlSchemaValuePostArgument()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        public readonly TdKeyword According;
        public readonly SqlKeyword To;
        public readonly TdKeyword XmlSchema;
        public readonly SqlKeyword Value;
        public readonly SqlExpr XmlValueExpr;

        public const string NodeName = "AccordingToXmlSchemaValuePostArgument";
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        protected override int AstType { get { return TdConstants.AccordingToXmlSchemaValuePostArgument; } }

        /// <summary>
        /// Same null validation as the other internal constructor, but the node also records the
        /// given source location.
        /// </summary>
        internal TdAccordingToXmlSchemaValuePostArgument(TdKeyword according, SqlKeyword to, TdKeyword xmlSchema, SqlKeyword value, SqlExpr xmlValueExpr, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(according, to, xmlSchema, value, xmlValueExpr) ? according : null), to, xmlSchema, value, xmlValueExpr) { }

        protected TdAccordingToXmlSchemaValuePostArgument(ref LocationInfo locationInfo, TdKeyword according, SqlKeyword to, TdKeyword xmlSchema, SqlKeyword value, SqlExpr xmlValueExpr)
            : base(ref locationInfo, false)
        {
            _ = InitToken;

            this.According = according;

            this.To = to;

            this.XmlSchema = xmlSchema;

            this.Value = value;

            this.XmlValueExpr = xmlValueExpr;
        }
        /// <summary>
        /// No member is assigned here, so all five stay null whatever isError is.
        /// </summary>
        protected TdAccordingToXmlSchemaValuePostArgument(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }


        /// <summary>
        /// Used by NodeFactory to create an error node from raw text; its members remain null.
        /// </summary>
        protected internal TdAccordingToXmlSchemaValuePostArgument(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Creates an error node at a location, passing true as the error flag to the base; used by
        /// NodeFactory.
        /// </summary>
        protected internal TdAccordingToXmlSchemaValuePostArgument(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        protected TdAccordingToXmlSchemaValuePostArgument(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Exposes children by position for generic traversal, in field order: 0 is According
        /// through 4 for XmlValueExpr, and any other index throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.According);
                case 1: return slot.Fill(this.To);
                case 2: return slot.Fill(this.XmlSchema);
                case 3: return slot.Fill(this.Value);
                case 4: return slot.Fill(this.XmlValueExpr);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Has to stay equal to the number of cases GetSlot handles.
        /// </summary>
        protected override int SlotCount { get { return 5; } }

        /// <summary>
        /// The factory is created on first access and then reused from the static field.
        /// </summary>
        public static Factory<TdAccordingToXmlSchemaValuePostArgument, Builder> Factory => factory ?? (factory = new NodeFactory());

        private class NodeFactory : Factory<TdAccordingToXmlSchemaValuePostArgument, Builder>
        {
            protected override TdAccordingToXmlSchemaValuePostArgument CreateErrorNode(ref LocationInfo location) => new TdAccordingToXmlSchemaValuePostArgument(ref location);
            protected override TdAccordingToXmlSchemaValuePostArgument CreateErrorNode(Sequence<PlainAtom> text) => new TdAccordingToXmlSchemaValuePostArgument(text);
            public override Builder CreateBuilder(TdAccordingToXmlSchemaValuePostArgument node) => new Builder(node);
        }

        /// <summary>
        /// Only the expression can be swapped; passing null keeps the current one, so a copy can
        /// never clear it, and the four keywords always come from this node. The new node is then
        /// handed to TrackCopy together with the optional token source.
        /// </summary>
        public TdAccordingToXmlSchemaValuePostArgument Copy(SqlExpr xmlValueExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateAccordingToXmlSchemaValuePostArgument(this.According, this.To, this.XmlSchema, this.Value, xmlValueExpr ?? this.XmlValueExpr);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node from every child as transformed by the replacer context, in the same
        /// member order as the fields.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateAccordingToXmlSchemaValuePostArgument(ctx.Apply(this.According), ctx.Apply(this.To), ctx.Apply(this.XmlSchema), ctx.Apply(this.Value), ctx.Apply(this.XmlValueExpr));
        }

        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

        [System.ComponentModel.Composition.Export(typeof(Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdAccordingToXmlSchemaValuePostArgument>
        {
            private const long uniqueKey = 639276723623587419L;
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject and the slot order in
            /// GetSlot.
            /// </summary>
            protected override void WriteChildren(TdAccordingToXmlSchemaValuePostArgument node, Serialization.SerializerContext ctx)
            {
                ctx.Write(node.According);
                ctx.Write(node.To);
                ctx.Write(node.XmlSchema);
                ctx.Write(node.Value);
                ctx.Write(node.XmlValueExpr);
            }

            protected override TdAccordingToXmlSchemaValuePostArgument CreateObject(Serialization.SerializerContext ctx)
            {
                // Reads the children back in exactly the order WriteChildren wrote them and goes
                // through the non-validating constructor, so no null check runs on this path.
                return new TdAccordingToXmlSchemaValuePostArgument((TdKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Only the expression is editable here; the keywords come from the origin when one is
        /// given.
        /// </summary>
        public class Builder : CompoundBuilder<TdAccordingToXmlSchemaValuePostArgument>
        {
            private BaseBuilder.Member<SqlExpr> xmlValueExpr;

            public Builder(TdAccordingToXmlSchemaValuePostArgument origin = null)
                : base(origin)
            {
                // Seeds the expression from the origin so that building without any change
                // reproduces it.
                if (origin is not null)
                {
                    this.xmlValueExpr.Value = origin.XmlValueExpr;
                }
            }
            public override int TypeId => TdConstants.AccordingToXmlSchemaValuePostArgument;

            public SqlExpr XmlValueExpr
            {
                get => this.xmlValueExpr.Value;
                // Null is rejected at assignment, and the builder itself is passed along with the
                // new value.
                set => this.xmlValueExpr.SetValue(value ?? throw new System.ArgumentNullException("value", "XmlValueExpr value can't be null."), this);
            }
            public TBuilder GetXmlValueExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.xmlValueExpr);
            }
            public void SetXmlValueExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.xmlValueExpr.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr> GetXmlValueExprSlot()
            {
                // The proxy reaches the expression member through a ref-returning accessor, so
                // edits made through it land in this builder's own field.
                return CreateMemberProxy<Builder, SqlExpr>(this, (member) => ref member.xmlValueExpr);
            }

            protected override TdAccordingToXmlSchemaValuePostArgument BuildImpl()
            {
                // With an origin, the result is a copy that carries the builder's expression and
                // copy-tracker token.
                if (this.Origin is not null)
                {
                    return this.Origin.Copy(xmlValueExpr.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, a fresh node is emitted from the expression and the
                    // builder's comments.
                    return TdEmit.Instance.AccordingToXmlSchemaValuePostArgument(xmlValueExpr.GetValue(), Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // An ArgumentNullException raised while emitting is turned into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
