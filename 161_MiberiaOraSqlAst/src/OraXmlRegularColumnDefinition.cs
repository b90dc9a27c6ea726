/*
 * Defines the Oracle form of an XML regular column definition. It extends the shared SQL node with
 * an optional `ReturningSeq` placed between the inherited `ColumnDefinition` and `Element`
 * members. Validating constructors reject a null column definition or element list. Non-validating
 * overloads serve the serializer and subclasses. `Copy`, `Replace` and the nested `Builder` all
 * build new nodes through `OraEmit.Instance`. `GetSlot`, the serializer and the emitter calls use
 * the same child order (column definition, returning sequence, elements), and the `AfterAttribute`
 * on `ReturningSeq` records that position relative to `ColumnDefinition`.
 */
#pragma warning disable
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment;

namespace Miberia.Ora.Sql.Ast
{
    public class OraXmlRegularColumnDefinition : SqlXmlRegularColumnDefinition, IOraAst
    {
        [Compound.AfterAttribute(nameof(ColumnDefinition))]
        public readonly Option<OraReturningSequenceByRef> ReturningSeq;

        private static readonly Nil InitToken;

        public const string NodeName = "XmlRegularColumnDefinition";

        private const long uniqueKey = 639276723780881966L;

        /// <summary>
        /// Reading `OraLanguageServices.InitToken` touches that type, so its static initialization
        /// runs no later than this class's.
        /// </summary>
        static OraXmlRegularColumnDefinition()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        internal OraXmlRegularColumnDefinition(SqlColumnDefinition columnDefinition, Option<OraReturningSequenceByRef> returningSeq, Sequence<SqlXmlRegularColumnDefinitionOption> element)
            : this(MemberValidation(columnDefinition, element) ? columnDefinition : null, returningSeq, element, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlColumnDefinition columnDefinition, Sequence<SqlXmlRegularColumnDefinitionOption> element)
        {
            // The column definition is checked before the element list, so if both are null the
            // exception names `ColumnDefinition`. `ReturningSeq` is an `Option` and is not
            // checked.
            var ex = columnDefinition == null ? nameof(ColumnDefinition) : element == null ? nameof(Element) : null;
            if (ex != null) throw new ArgumentNullException(ex, $"OraXmlRegularColumnDefinition must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraXmlRegularColumnDefinition(SqlColumnDefinition columnDefinition, Option<OraReturningSequenceByRef> returningSeq, Sequence<SqlXmlRegularColumnDefinitionOption> element, int __filler) : base(columnDefinition, element, 0)
        {
            _ = InitToken;
            this.ReturningSeq = returningSeq;
        }

        [ExcludeFromCodeCoverage]
        internal OraXmlRegularColumnDefinition(SqlColumnDefinition columnDefinition, Option<OraReturningSequenceByRef> returningSeq, Sequence<SqlXmlRegularColumnDefinitionOption> element, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(columnDefinition, element) ? columnDefinition : null, returningSeq, element)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraXmlRegularColumnDefinition(ref LocationInfo locationInfo, SqlColumnDefinition columnDefinition, Option<OraReturningSequenceByRef> returningSeq, Sequence<SqlXmlRegularColumnDefinitionOption> element)
            : base(ref locationInfo, columnDefinition, element)
        {
            _ = InitToken;
            this.ReturningSeq = returningSeq;
        }

        /// <summary>
        /// Builds an error or placeholder node carrying only a location. `ReturningSeq` keeps its
        /// default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraXmlRegularColumnDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraXmlRegularColumnDefinition(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraXmlRegularColumnDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraXmlRegularColumnDefinition(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.XmlRegularColumnDefinition; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(ColumnDefinition);
                case 1: return ReturningSeq.Fill(ref slot);
                case 2: return Element.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraXmlRegularColumnDefinition, Builder>
        {
            protected override OraXmlRegularColumnDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new OraXmlRegularColumnDefinition(ref location);
            }

            protected override OraXmlRegularColumnDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraXmlRegularColumnDefinition(text);
            }

            public override Builder CreateBuilder(OraXmlRegularColumnDefinition node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<OraXmlRegularColumnDefinition, Builder> Factory
        {
            // The factory is created on first access and reused after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public OraXmlRegularColumnDefinition Copy(SqlColumnDefinition columnDefinition = null, Option<OraReturningSequenceByRef>? returningSeq = null, Sequence<SqlXmlRegularColumnDefinitionOption> element = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = OraEmit.Instance.CreateXmlRegularColumnDefinition(columnDefinition ?? ColumnDefinition, returningSeq ?? ReturningSeq, element ?? Element);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to all three children. The emitter call may then apply its own
            // checks to the results.
            return OraEmit.Instance.CreateXmlRegularColumnDefinition(ctx.Apply(ColumnDefinition), ctx.Apply(ReturningSeq), ctx.Apply(Element));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            // Binds this node to the Oracle language services rather than those of the base SQL
            // node.
            get { return OraLanguageServices.Instance; }
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OraXmlRegularColumnDefinition>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the children in the same order that `CreateObject` reads them. Changing one
            /// without the other would misread streams.
            /// </summary>
            protected override void WriteChildren(OraXmlRegularColumnDefinition node, SerializerContext ctx)
            {
                ctx.Write(node.ColumnDefinition);
                node.ReturningSeq.Serialize(ctx);
                node.Element.Serialize(ctx);
            }

            protected override OraXmlRegularColumnDefinition CreateObject(SerializerContext ctx)
            {
                var columnDefinition = (SqlColumnDefinition)ctx.Read();
                var returningSeq = Option<OraReturningSequenceByRef>.Read(ctx);
                var element = Sequence<SqlXmlRegularColumnDefinitionOption>.Read(ctx);
                // Uses the non-validating overload, so the values read from the stream are not
                // null-checked here.
                return new OraXmlRegularColumnDefinition(columnDefinition, returningSeq, element, 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraXmlRegularColumnDefinition>
        {
            public Builder(OraXmlRegularColumnDefinition origin = null)
                : base(origin)
            {
                // Seeds the builder's members directly from the origin without going through the
                // property setters. `ReturningSeq` is copied only when the origin has one.
                if (origin != null)
                {
                    this.columnDefinition.Value = origin.ColumnDefinition;
                    if (origin.ReturningSeq.HasValue) returningSeq.Value = origin.ReturningSeq.Value;
                    element = origin.Element;
                }
            }

            public override int TypeId => OraConstants.XmlRegularColumnDefinition;

            /// <summary>
            /// A builder member can hold either a finished node or a nested builder for it.
            /// </summary>
            BaseBuilder.Member<SqlColumnDefinition> columnDefinition;
            public SqlColumnDefinition ColumnDefinition
            {
                get { return columnDefinition.Value; }
                set
                {
                    // Null is rejected here because the column definition is required. The
                    // `ReturningSeq` setter accepts null, since that member is optional.
                    columnDefinition.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ColumnDefinition value can't be null."), this);
                }
            }

            public TBuilder GetColumnDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlColumnDefinition where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref columnDefinition);

            /// <summary>
            /// Shortcut that uses the default `SqlColumnDefinition` factory to get or create a
            /// nested builder for the column definition.
            /// </summary>
            public SqlColumnDefinition.Builder GetColumnDefinitionBuilder() => GetColumnDefinitionBuilder(SqlColumnDefinition.Factory);

            public void SetColumnDefinitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlColumnDefinition => columnDefinition.SetBuilder(builder, this);

            /// <summary>
            /// The static lambda returns a reference to the field, so the proxy reads and writes
            /// the builder's own member in place.
            /// </summary>
            public MemberProxy<SqlColumnDefinition> GetColumnDefinitionSlot() => CreateMemberProxy(this, static (Builder builder) => ref builder.columnDefinition);

            BaseBuilder.Member<OraReturningSequenceByRef> returningSeq;
            public OraReturningSequenceByRef ReturningSeq
            {
                get { return returningSeq.Value; }
                set { returningSeq.SetValue(value, this); }
            }

            public TBuilder GetReturningSeqBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraReturningSequenceByRef where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref returningSeq);

            public void SetReturningSeqBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraReturningSequenceByRef => returningSeq.SetBuilder(builder, this);

            public MemberProxy<OraReturningSequenceByRef> GetReturningSeqSlot() => CreateMemberProxy(this, static (Builder builder) => ref builder.returningSeq);

            SequenceBuilder<SqlXmlRegularColumnDefinitionOption> elementBuilder;
            /// <summary>
            /// The sequence builder is created on first use, starting from the current element
            /// list.
            /// </summary>
            public SequenceBuilder<SqlXmlRegularColumnDefinitionOption> ElementBuilder => elementBuilder ?? (elementBuilder = CreateSequenceBuilder(element));

            Sequence<SqlXmlRegularColumnDefinitionOption> element;
            public Sequence<SqlXmlRegularColumnDefinitionOption> Element
            {
                get { return element; }
                // Assigning a new list discards any sequence builder, so edits made through the
                // old `ElementBuilder` are dropped in favour of this value.
                set { element = value; SetModified(); elementBuilder = null; }
            }

            /// <summary>
            /// A nested `ReturningSeq` builder takes priority over its stored value. The element
            /// list comes from the sequence builder if one was ever created, and from the stored
            /// list otherwise. With an origin, the result is a copy of it; otherwise the emitter
            /// creates a new node. An `ArgumentNullException` from the emitter is turned into the
            /// builder's missing-member exception.
            /// </summary>
            protected override OraXmlRegularColumnDefinition BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(columnDefinition.GetValue(), returningSeq.Builder?.Build() ?? returningSeq.Value, elementBuilder?.Build() ?? element, CopyTrackerToken);
                }

                try
                {
                    return OraEmit.Instance.XmlRegularColumnDefinition(columnDefinition.GetValue(), returningSeq.Builder?.Build() ?? returningSeq.Value, elementBuilder?.Build() ?? element);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
