/*
 * Models an externalMetadataColumns element as an immutable AST node with two children: an
 * optional isUsed literal and a sequence of DtsxExternalMetadataColumn entries. ReadFrom keeps the
 * isUsed attribute text as a string literal when it is present and reads each
 * externalMetadataColumn child element. WriteTo writes the attribute only when the option holds a
 * value, then writes every column. The children occupy slots 0 and 1 in that order, and the
 * Serializer writes and reads them in the same order. The Builder treats the literal as a member
 * that may hold either a value or a nested builder, and makes new nodes through Copy or DtsxEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Dtsx.Tools;
using SnowFlake.Common.Script.Ast;

#nullable disable
// This is a generated file, don't modify.
namespace Snowflake.SnowConvert.Dtsx.AST
{
    public class DtsxMetadataColumns : DtsxCompound
    {
        /// <summary>
        /// Optional child. An absent isUsed attribute on input leads to no attribute on output.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<DtsxLiteral> IsUsed;
        public readonly Zenletia.Common.AST.Sequence<DtsxExternalMetadataColumn> Columns;
        public const string NodeName = "MetadataColumns";

        /// <summary>
        /// Created on the first read of Factory and kept for reuse.
        /// </summary>
        private static DtsxMetadataColumns.NodeFactory factory;
        /// <summary>
        /// Returned by the Serializer's Key to associate stored data with this node type.
        /// </summary>
        private const long uniqueKey = 639276723910277579L;

        public static DtsxMetadataColumns ReadFrom(XElement element, IScriptParser embeddedSqlParser)
        {
            // The ?. operator skips Let entirely when the attribute is missing, leaving c null.
            // When the attribute is present, its raw text becomes a string literal without further
            // parsing.
            DtsxLiteral c = element.Attribute("isUsed")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            // Only direct externalMetadataColumn children are read, in document order. None
            // present gives an empty array.
            DtsxExternalMetadataColumn[] d = element.Elements("externalMetadataColumn").Select(e => DtsxExternalMetadataColumn.ReadFrom(e, embeddedSqlParser)).ToArray();
            // Both values are converted to their AST wrapper types and passed to
            // CreateMetadataColumns, the same entry point that Copy and Replace use.
            return DtsxEmit.Instance.CreateMetadataColumns((Zenletia.Common.AST.Option<DtsxLiteral>)c, (Zenletia.Common.AST.Sequence<DtsxExternalMetadataColumn>)d);
        }
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("externalMetadataColumns");
            // XmlWriter requires attributes before any child content, which is why IsUsed is
            // written ahead of the column loop. An empty option writes nothing.
            IsUsed.IfSome(u => writer.WriteAttributeString("isUsed", u.Value.Text));
            foreach (var child in Columns)
            {
                child.WriteTo(writer);
            }
            writer.WriteEndElement();
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Zenletia.Common.AST.Sequence<DtsxExternalMetadataColumn> columns)
        {
            if (columns == null)
                throw new ArgumentNullException("Columns", "DtsxMetadataColumns must not contain null members.");
            return true;
        }

        // Added: the forms DtsxEmit creates this node with (not in the first commit).
        internal DtsxMetadataColumns(Zenletia.Common.AST.Option<DtsxLiteral> isUsed, Zenletia.Common.AST.Sequence<DtsxExternalMetadataColumn> columns) : this(isUsed, columns, 0) { }
        /// <summary>
        /// Location-keeping form. It forwards to the location-first overload with the arguments
        /// reordered, and that overload passes isError false.
        /// </summary>
        internal DtsxMetadataColumns(Zenletia.Common.AST.Option<DtsxLiteral> isUsed, Zenletia.Common.AST.Sequence<DtsxExternalMetadataColumn> columns, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, isUsed, columns) { }

        /// <summary>
        /// Field-setting form with no checks. __filler only gives it its own signature, and the
        /// Serializer calls it with default(int).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxMetadataColumns(Zenletia.Common.AST.Option<DtsxLiteral> isUsed, Zenletia.Common.AST.Sequence<DtsxExternalMetadataColumn> columns, int __filler) : base(
            0)
        {
            IsUsed = isUsed;
            Columns = columns;
        }

        /// <summary>
        /// Records the source location and marks the node as not in error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxMetadataColumns(ref LocationInfo locationInfo, Zenletia.Common.AST.Option<DtsxLiteral> isUsed, Zenletia.Common.AST.Sequence<DtsxExternalMetadataColumn> columns) : base(ref locationInfo, false)
        {
            IsUsed = isUsed;
            Columns = columns;
        }

        [ExcludeFromCodeCoverage]
        protected DtsxMetadataColumns(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node from raw text atoms, created by NodeFactory. Both fields keep their default
        /// values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxMetadataColumns(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
        { }

        /// <summary>
        /// Error node from a location alone. isError is fixed to true, and both fields stay at
        /// their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxMetadataColumns(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected DtsxMetadataColumns(PlainAtom node) : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return DtsxConstants.MetadataColumns;
            }
        }
        /// <summary>
        /// Slot order is fixed: 0 is IsUsed and 1 is Columns, matching SlotCount 2, and any other
        /// index throws. An empty IsUsed still occupies slot 0, so Columns is always at index 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot  slot)
        {
            if (index == 0)
                return this.IsUsed.Fill(ref slot);
            if (index == 1)
                return this.Columns.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<DtsxMetadataColumns, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// isUsed is a nullable Option. Null keeps the current IsUsed, while any Option passed in,
        /// even an empty one, replaces it. For example, Copy(columns: s) keeps IsUsed and swaps
        /// only the columns. A null columns argument keeps Columns, and the new node is then
        /// registered through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxMetadataColumns Copy(Option<DtsxLiteral>? isUsed = default, Zenletia.Common.AST.Sequence<DtsxExternalMetadataColumn> columns = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var ans = DtsxEmit.Instance.CreateMetadataColumns(isUsed == null ? IsUsed : isUsed.GetValueOrDefault(), columns ?? Columns);
            TrackCopy(ans, trackerTokenSource);
            return ans;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to each child separately and builds a new node from both
            // results. This node is left as it was.
            return DtsxEmit.Instance.CreateMetadataColumns(ctx.Apply(IsUsed), ctx.Apply(Columns));
        }

        /// <summary>
        /// Provides builders and the two error-node forms to the shared Factory machinery. Neither
        /// error form sets IsUsed or Columns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<DtsxMetadataColumns, Builder>
        {
            protected override DtsxMetadataColumns CreateErrorNode(ref LocationInfo location)
            {
                return new DtsxMetadataColumns(ref location);
            }

            protected override DtsxMetadataColumns CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new DtsxMetadataColumns(text);
            }

            public override Builder CreateBuilder(DtsxMetadataColumns node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported for MEF composition as an ISerializerDelegate, so it can be discovered
        /// alongside the other node serializers.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<DtsxMetadataColumns>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(DtsxMetadataColumns node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // IsUsed goes first and Columns second, which is the order CreateObject reads them
                // back in. Swapping either side alone would misread stored data.
                node.IsUsed.Serialize(ctx);
                Zenletia.Common.AST.SequenceExt.Serialize(node.Columns, ctx);
            }

            protected override DtsxMetadataColumns CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads the option and then the sequence, and passes both to the unvalidated
                // filler constructor.
                return new (Zenletia.Common.AST.Option<DtsxLiteral>.Read(ctx), Zenletia.Common.AST.Sequence<DtsxExternalMetadataColumn>.Read(ctx), default(int));
            }
        }
        /// <summary>
        /// Holds isUsed as a Member, which may contain a literal or a nested builder, and holds the
        /// columns as a sequence or a lazily made SequenceBuilder. Nested builders win over stored
        /// values when the node is built.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<DtsxMetadataColumns>
        {
            /// <summary>
            /// Stays empty when the origin had no isUsed, or when there is no origin.
            /// </summary>
            private Member<DtsxLiteral> isUsed;
            private Zenletia.Common.AST.Sequence<DtsxExternalMetadataColumn> columns;
            private Zenletia.Common.AST.SequenceBuilder<DtsxExternalMetadataColumn> columnsBuilder;
            public Builder(DtsxMetadataColumns origin = default) : base(origin)
            {
                if (origin != null)
                {
                    // Only a present value is copied, so an origin with an empty IsUsed leaves
                    // this member unset.
                    if (origin.IsUsed.HasValue)
                        this.isUsed.Value = origin.IsUsed.Value;
                    this.columns = origin.Columns;
                }
            }

            public override int TypeId
            {
                get
                {
                    return DtsxConstants.MetadataColumns;
                }
            }
            public DtsxLiteral IsUsed
            {
                get
                {
                    // Returns only a stored literal. A nested builder set for isUsed is used by
                    // BuildImpl, not by this getter.
                    return isUsed.Value;
                }
                set
                {
                    isUsed.SetValue(value, this);
                }
            }

            public TBuilder GetIsUsedBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the field by ref, so the base builder's GetBuilder can read and update
                // this builder's isUsed in place, using the supplied factory to make the typed
                // nested builder.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref isUsed);
            }

            public void SetIsUsedBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                isUsed.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetIsUsedSlot()
            {
                // The static lambda returns the field by ref, so the proxy works on this builder's
                // own isUsed without capturing a closure.
                return CreateMemberProxy<Builder, DtsxLiteral>(this, static b => ref b.isUsed);
            }

            public Zenletia.Common.AST.SequenceBuilder<DtsxExternalMetadataColumn> ColumnsBuilder
            {
                get
                {
                    // Made on first access from the current columns, so edits start from the
                    // origin's sequence or the last one assigned.
                    return columnsBuilder ?? (columnsBuilder = CreateSequenceBuilder(columns));
                }
            }

            public Zenletia.Common.AST.Sequence<DtsxExternalMetadataColumn> Columns
            {
                get
                {
                    return columns;
                }
                set
                {
                    columns = value;
                    SetModified();
                    // Dropping the stale SequenceBuilder ensures the sequence just assigned is
                    // what BuildImpl uses, because BuildImpl prefers columnsBuilder whenever it
                    // exists.
                    columnsBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, the literal is wrapped by Option.New and passed explicitly, so Copy
            /// takes it as a replacement instead of falling back to the origin's IsUsed. An
            /// unchanged builder therefore reproduces the origin's value. Without an origin,
            /// DtsxEmit.MetadataColumns receives the bare literal, and an ArgumentNullException
            /// from it is rethrown as the missing-member exception.
            /// </summary>
            protected override DtsxMetadataColumns BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(Zenletia.Common.AST.Option.New(isUsed.Builder?.Build() ?? isUsed.Value), columnsBuilder?.Build() ?? columns, CopyTrackerToken);
                }
                try
                {
                    return DtsxEmit.Instance.MetadataColumns(isUsed.Builder?.Build() ?? isUsed.Value, columnsBuilder?.Build() ?? columns);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
