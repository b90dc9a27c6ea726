/*
 * Represents a date-format field definition in the Oracle SQL syntax tree, with four optional
 * parts: two keyword flags (Date_Format and Mask), a date-time type and a value expression. Nodes
 * are not changed in place; Copy, Replace and the nested Builder each produce a new node through
 * OraEmit.Instance. GetSlot exposes the four members by index in declaration order, and the nested
 * Serializer writes and reads them in that same order. The static Factory lazily creates a
 * NodeFactory, which makes error nodes and builders.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraFieldDefinitionDateFormat : OraFieldDefinitionsItem
    {
        /// <summary>
        /// Copy and the Builder treat the keyword members as on/off flags: present means the
        /// Keyword.Date_Format or Keyword.Mask token, and empty means the keyword is absent.
        /// </summary>
        public readonly Option<OraKeyword> Date_Format;
        public readonly Option<SqlDateTimeType> DateType;
        public readonly Option<OraKeyword> Mask;
        public readonly Option<SqlExpr> Value;

        public const string NodeName = "FieldDefinitionDateFormat";
        private static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this value to tag this node type's serialized records.
        /// </summary>
        private const long uniqueKey = 639276723778524413L;

        /// <summary>
        /// argNullExMsg is a null constant, so the throw is never reached and the method returns
        /// true. The constructors call it inside a ternary so that it runs before they chain to
        /// another constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation()
        {
            const string argNullExMsg = null;
            if (argNullExMsg != null) { throw new ArgumentNullException(argNullExMsg, "OraFieldDefinitionDateFormat must not contain null members."); }
            return true;
        }

        /// <summary>
        /// Creates a node without a location: it validates, then chains to the filler constructor,
        /// which calls base(0).
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraFieldDefinitionDateFormat(Option<OraKeyword> date_Format, Option<SqlDateTimeType> dateType, Option<OraKeyword> mask, Option<SqlExpr> value) : this(MemberValidation() ? date_Format : default, dateType, mask, value, 0) { }

        /// <summary>
        /// Same as the constructor above, but it keeps a source location and chains to the ref
        /// LocationInfo constructor with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraFieldDefinitionDateFormat(Option<OraKeyword> date_Format, Option<SqlDateTimeType> dateType, Option<OraKeyword> mask, Option<SqlExpr> value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? date_Format : default, dateType, mask, value) { }

        /// <summary>
        /// __filler only gives this overload a signature distinct from the others, and its value is
        /// ignored. Serializer.CreateObject also calls this constructor directly with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitionDateFormat(Option<OraKeyword> date_Format, Option<SqlDateTimeType> dateType, Option<OraKeyword> mask, Option<SqlExpr> value, int __filler)
            : base(0)
        {

            this.Date_Format = date_Format;
            this.DateType = dateType;
            this.Mask = mask;
            this.Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitionDateFormat(ref LocationInfo locationInfo, Option<OraKeyword> date_Format, Option<SqlDateTimeType> dateType, Option<OraKeyword> mask, Option<SqlExpr> value)
            : base(ref locationInfo, false)
        {

            this.Date_Format = date_Format;
            this.DateType = dateType;
            this.Mask = mask;
            this.Value = value;
        }

        /// <summary>
        /// Sets only location and error state, so the four members keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitionDateFormat(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms, used by NodeFactory.CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraFieldDefinitionDateFormat(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: isError is always passed as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraFieldDefinitionDateFormat(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitionDateFormat(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.FieldDefinitionDateFormat; } }

        /// <summary>
        /// Maps index to member in declaration order: 0 Date_Format, 1 DateType, 2 Mask, 3 Value.
        /// Any other index throws, so callers must stay below SlotCount (4). The return value is
        /// whatever Fill reports for that Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.Date_Format.Fill(ref slot);
                case 1:
                    return this.DateType.Fill(ref slot);
                case 2:
                    return this.Mask.Fill(ref slot);
                case 3:
                    return this.Value.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        /// <summary>
        /// Created on first access and cached in the factory field for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraFieldDefinitionDateFormat, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// A null argument keeps this node's member. For the keyword flags, true inserts the
        /// keyword and false clears it; for example, Copy(mask: false) yields a node equal to this
        /// one but with Mask empty. dateType and value are whole Options, so passing an empty
        /// Option clears that member. The new node is registered with TrackCopy before it is
        /// returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraFieldDefinitionDateFormat Copy(bool? date_Format = null, Option<SqlDateTimeType>? dateType = null, bool? mask = null, Option<SqlExpr>? value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = OraEmit.Instance.CreateFieldDefinitionDateFormat((date_Format != null ? (date_Format.Value ? (Option<OraKeyword>)Keyword.Date_Format : Option.Empty) : this.Date_Format), (dateType != null ? dateType.Value : this.DateType), (mask != null ? (mask.Value ? (Option<OraKeyword>)Keyword.Mask : Option.Empty) : this.Mask), (value != null ? value.Value : this.Value));
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Rebuilds the node from the four members after each is passed through ctx.Apply, keeping
        /// slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateFieldDefinitionDateFormat(
                ctx.Apply<OraKeyword>(this.Date_Format),
                ctx.Apply<SqlDateTimeType>(this.DateType),
                ctx.Apply<OraKeyword>(this.Mask),
                ctx.Apply<SqlExpr>(this.Value));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraFieldDefinitionDateFormat, Builder>
        {
            protected override OraFieldDefinitionDateFormat CreateErrorNode(ref LocationInfo location)
            {
                return new OraFieldDefinitionDateFormat(ref location);
            }

            protected override OraFieldDefinitionDateFormat CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraFieldDefinitionDateFormat(text);
            }

            public override Builder CreateBuilder(OraFieldDefinitionDateFormat node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraFieldDefinitionDateFormat>
        {
            public override long Key { get { return OraFieldDefinitionDateFormat.uniqueKey; } }

            /// <summary>
            /// Writes members in slot order. CreateObject reads them back in exactly this order, so
            /// the two methods must change together.
            /// </summary>
            protected override void WriteChildren(OraFieldDefinitionDateFormat node, SerializerContext ctx)
            {
            	node.Date_Format.Serialize(ctx);
            	node.DateType.Serialize(ctx);
            	node.Mask.Serialize(ctx);
            	node.Value.Serialize(ctx);
            }

            /// <summary>
            /// Goes through the filler constructor, so a deserialized node gets no location info.
            /// </summary>
            protected override OraFieldDefinitionDateFormat CreateObject(SerializerContext ctx)
            {
            	return new OraFieldDefinitionDateFormat(Option<OraKeyword>.Read(ctx), Option<SqlDateTimeType>.Read(ctx), Option<OraKeyword>.Read(ctx), Option<SqlExpr>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraFieldDefinitionDateFormat>
        {
            /// <summary>
            /// Keyword members are held as bool?: null means the builder has not set them, and true
            /// means include the keyword. The constructor only ever sets true, when origin has the
            /// keyword.
            /// </summary>
            private bool? date_Format;
            private Member<SqlDateTimeType> dateType;
            private bool? mask;
            private Member<SqlExpr> value;

            public Builder(OraFieldDefinitionDateFormat origin = null)
                : base(origin)
            {
                // Copies only the members present on origin; absent ones stay unset (a null flag
                // or an untouched Member).
                if (origin != null)
                {
                    if (origin.Date_Format.HasValue)
                    {
                        this.date_Format = origin.Date_Format.HasValue;
                    }
                    if (origin.DateType.HasValue)
                    {
                        this.dateType.Value = origin.DateType.Value;
                    }
                    if (origin.Mask.HasValue)
                    {
                        this.mask = origin.Mask.HasValue;
                    }
                    if (origin.Value.HasValue)
                    {
                        this.value.Value = origin.Value.Value;
                    }
                }
            }

            public override int TypeId { get { return OraConstants.FieldDefinitionDateFormat; } }

            public bool? Date_Format { get { return this.date_Format; } set { this.date_Format = value; SetModified(); } }

            public SqlDateTimeType DateType { get { return this.dateType.Value; } set { this.dateType.SetValue(value, this); } }
            /// <summary>
            /// Creates a nested builder for DateType through factory and stores it in the dateType
            /// member. At build time, that builder's Build result takes precedence over the plain
            /// value.
            /// </summary>
            public TBuilder GetDateTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDateTimeType where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.dateType);
            }
            
            public void SetDateTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDateTimeType
            {
            	this.dateType.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The proxy reaches the dateType field by reference, so writes through it change this
            /// builder's own member.
            /// </summary>
            public MemberProxy<SqlDateTimeType> GetDateTypeSlot()
            {
            	return CreateMemberProxy(this, (Builder builder) => ref builder.dateType);
            }

            public bool? Mask { get { return this.mask; } set { this.mask = value; SetModified(); } }

            public SqlExpr Value { get { return this.value.Value; } set { this.value.SetValue(value, this); } }
            /// <summary>
            /// Same pattern as GetDateTypeBuilder, for the Value member; BuildImpl prefers this
            /// nested builder's result over the stored value.
            /// </summary>
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.value);
            }
            
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
            	this.value.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlExpr> GetValueSlot()
            {
            	return CreateMemberProxy(this, (Builder builder) => ref builder.value);
            }

            /// <summary>
            /// For each node member, BuildImpl uses the nested builder's Build result if a builder
            /// is set, otherwise the stored value. With no origin, OraEmit.Instance builds a fresh
            /// node that carries the builder's Comments.
            /// </summary>
            protected override OraFieldDefinitionDateFormat BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Null keyword flags keep the origin's keyword, while DateType and Value are
                    // always passed as non-null Options and so always replace the origin's. For
                    // example, a builder made from a node with Date_Format present and Mask absent
                    // passes true and null, so both keywords end up as they were.
                    return this.Origin.Copy(date_Format, (Option<SqlDateTimeType>?)Option.New(this.dateType.Builder?.Build() ?? this.dateType.Value), mask, (Option<SqlExpr>?)Option.New(this.value.Builder?.Build() ?? this.value.Value), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return OraEmit.Instance.FieldDefinitionDateFormat(date_Format, this.dateType.Builder?.Build() ?? this.dateType.Value, mask, this.value.Builder?.Build() ?? this.value.Value, Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        // Turns the ArgumentNullException raised by the emit call into a
                        // missing-member exception through GetMissingMemberException.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
