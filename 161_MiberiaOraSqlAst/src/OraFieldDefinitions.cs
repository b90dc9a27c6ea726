/*
 * Models a Fields clause as an immutable node that holds the Fields keyword, an ordered sequence
 * of definition items and an optional field list. The validating constructors null-check the
 * keyword and the sequence; the field list is an Option value and gets no such check. GetSlot, the
 * serializer and Replace visit the three members in the same order, and the sequence and the
 * option fill slots and serialize themselves. The nested Builder holds either finished values or
 * child builders for the sequence and the field list, prefers the builders when building, and then
 * emits through OraEmit or copies from an origin node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraFieldDefinitions : OraCompound, IOraOpaqueFormat
    {
        public readonly OraKeyword Fields;
        public readonly Sequence<OraFieldDefinitionsItem> Definitions;
        public readonly Option<OraFieldList> FieldList;

        /// <summary>
        /// Validation runs in the constructor initializer and throws before any field is set; when
        /// it passes, fields flows through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraFieldDefinitions(OraKeyword fields, Sequence<OraFieldDefinitionsItem> definitions, Option<OraFieldList> fieldList)
            : this(MemberValidation(fields, definitions) ? fields : null, definitions, fieldList, 0)
        { }

        /// <summary>
        /// Fields is checked before Definitions, so with both null the exception names "Fields".
        /// FieldList is not checked because Option is a value type, as its Nullable use in Copy
        /// requires.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword fields, Sequence<OraFieldDefinitionsItem> definitions)
        {
            var nullMemberName = fields == null ? "Fields" : definitions == null ? "Definitions" : null;
            if (nullMemberName != null)
                throw new ArgumentNullException(nullMemberName, "OraFieldDefinitions must not contain null members.");
            return true;
        }

        /// <summary>
        /// The trailing int only selects this overload; members are stored unchecked, which the
        /// serializer relies on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitions(OraKeyword fields, Sequence<OraFieldDefinitionsItem> definitions, Option<OraFieldList> fieldList, int __filler)
            : base(0)
        {
            this.Fields = fields;
            this.Definitions = definitions;
            this.FieldList = fieldList;
        }

        #region Constructors

        [ExcludeFromCodeCoverage]
        internal OraFieldDefinitions(OraKeyword fields, Sequence<OraFieldDefinitionsItem> definitions, Option<OraFieldList> fieldList, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(fields, definitions) ? fields : null, definitions, fieldList)
        { }

        /// <summary>
        /// A false error flag gives a normal node that carries a source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitions(ref LocationInfo locationInfo, OraKeyword fields, Sequence<OraFieldDefinitionsItem> definitions, Option<OraFieldList> fieldList)
            : base(ref locationInfo, false)
        {
            this.Fields = fields;
            this.Definitions = definitions;
            this.FieldList = fieldList;
        }

        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitions(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal OraFieldDefinitions(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node at a location: the flag is forced to true and all members keep their
        /// defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraFieldDefinitions(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitions(PlainAtom node)
            : base(node)
        { }

        #endregion

        public const string NodeName = "FieldDefinitions";

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.FieldDefinitions; } }

        /// <summary>
        /// Slot 0 is the keyword. Slots 1 and 2 are filled by the sequence's and the option's own
        /// Fill, so their handling of an empty sequence or an absent list applies here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Fields);
                case 1: return this.Definitions.Fill(ref slot);
                case 2: return this.FieldList.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        #region Factory

        /// <summary>
        /// Created on first access and then reused.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraFieldDefinitions, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraFieldDefinitions, Builder>
        {
            protected override OraFieldDefinitions CreateErrorNode(ref LocationInfo location)
            {
                return new OraFieldDefinitions(ref location);
            }

            protected override OraFieldDefinitions CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraFieldDefinitions(text);
            }

            public override Builder CreateBuilder(OraFieldDefinitions node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraFieldDefinitions>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Must mirror CreateObject: the keyword, then the sequence, then the option, each read
            /// back by its own reader in that order.
            /// </summary>
            protected override void WriteChildren(OraFieldDefinitions node, SerializerContext ctx)
            {
                ctx.Write(node.Fields);
                node.Definitions.Serialize<OraFieldDefinitionsItem>(ctx);
                node.FieldList.Serialize(ctx);
            }

            protected override OraFieldDefinitions CreateObject(SerializerContext ctx)
            {
                // Filler overload, so deserialized nodes are not null-checked.
                return new OraFieldDefinitions(
                    (OraKeyword)ctx.Read(),
                    Sequence<OraFieldDefinitionsItem>.Read(ctx),
                    Option<OraFieldList>.Read(ctx),
                    0);
            }
        }

        #endregion Serializer

        #region Copy constructor


        /// <summary>
        /// Null arguments keep this node's values, and Fields is always taken from this node.
        /// Because fieldList is a nullable Option, passing an Option with no value is not null and
        /// replaces the list with an absent one, whereas omitting the argument keeps the current
        /// list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraFieldDefinitions Copy(
            Sequence<OraFieldDefinitionsItem> definitions = null,
            Option<OraFieldList>? fieldList = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateFieldDefinitions(this.Fields, definitions ?? this.Definitions, fieldList ?? this.FieldList);
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each member goes through the replacer, including the whole sequence and the option as
        /// units, and a new node is emitted from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateFieldDefinitions(ctx.Apply(this.Fields), ctx.Apply(this.Definitions), ctx.Apply(this.FieldList));
        }

        #endregion

        private const long uniqueKey = 639276723778533331L;

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraFieldDefinitions>
        {
            /// <summary>
            /// The finished sequence. If definitionsBuilder exists at build time, its output is
            /// used instead.
            /// </summary>
            private Sequence<OraFieldDefinitionsItem> definitions;
            private SequenceBuilder<OraFieldDefinitionsItem> definitionsBuilder;

            /// <summary>
            /// Holds either a finished field list or a child builder, and the builder takes
            /// precedence at build time.
            /// </summary>
            private Member<OraFieldList> fieldList;

            public Builder(OraFieldDefinitions origin = null)
                : base(origin)
            {
                // Starting from an origin, the builder copies its sequence and copies its field
                // list only when one is present; the Fields keyword is not held by the builder.
                if (origin != null)
                {
                    this.definitions = origin.Definitions;
                    if (origin.FieldList.HasValue)
                    {
                        fieldList.Value = origin.FieldList.Value;
                    }
                }
            }

            public override int TypeId { get { return OraConstants.FieldDefinitions; } }
            /// <summary>
            /// Created on first access from the current definitions; later edits to the sequence go
            /// through this builder.
            /// </summary>
            public SequenceBuilder<OraFieldDefinitionsItem> DefinitionsBuilder { get { return definitionsBuilder ?? (definitionsBuilder = CreateSequenceBuilder<OraFieldDefinitionsItem>(definitions)); } }

            public Sequence<OraFieldDefinitionsItem> Definitions
            {
                get { return definitions; }
                // Setting a new sequence drops any sequence builder, so the assigned value is what
                // gets built instead of the builder's earlier contents.
                set { definitions = value; SetModified(); definitionsBuilder = null; }
            }

            public OraFieldList FieldList
            {
                get { return fieldList.Value; }
                set { fieldList.SetValue(value, this); }
            }

            /// <summary>
            /// Gets a field-list builder of the requested type through the given factory, working
            /// on the fieldList member by reference.
            /// </summary>
            public TBuilder GetFieldListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraFieldList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((IBaseBuilder)this).GetBuilder<OraFieldList, TNode, TBuilder>(factory, ref fieldList); }

            public OraFieldList.Builder GetFieldListBuilder() { return GetFieldListBuilder(OraFieldList.Factory); }
            public void SetFieldListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraFieldList { fieldList.SetBuilder(builder, this); }

            /// <summary>
            /// The lambda returns a reference to this builder's own fieldList, so the proxy reads
            /// and writes that member directly.
            /// </summary>
            public MemberProxy<OraFieldList> GetFieldListSlot() { return CreateMemberProxy(this, b => ref b.fieldList); }

            /// <summary>
            /// With an origin, the node is copied using the built or stored definitions and field
            /// list and keeps the origin's Fields keyword. Otherwise OraEmit builds a fresh node,
            /// and an ArgumentNullException for a missing member is converted to the base's
            /// missing-member exception.
            /// </summary>
            protected override OraFieldDefinitions BuildImpl()
            {
                if (base.Origin != null) return base.Origin.Copy(this.definitionsBuilder?.Build() ?? this.definitions, Option.New(fieldList.Builder?.Build() ?? fieldList.Value), this.CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.FieldDefinitions(this.definitionsBuilder?.Build() ?? this.definitions, fieldList.Builder?.Build() ?? fieldList.Value, this.Comments);

                }
                catch (ArgumentNullException ane) { throw base.GetMissingMemberException(ane); }
            }
        }
        #endregion
    }
}
