/*
 * Models an inputColumns list as an immutable AST node whose only child is a sequence of
 * DtsxInputColumn entries. ReadFrom turns each inputColumn child element into a column and hands
 * the collected array to DtsxEmit. WriteTo does the reverse, wrapping each column's own output in
 * an inputColumns element. GetSlot and SlotCount expose the sequence as slot 0, and the nested
 * Serializer stores and restores it. The Builder gathers edits and produces a new node through
 * Copy or DtsxEmit instead of altering an existing one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;

#nullable disable
// This is a generated file, don't modify.
namespace Snowflake.SnowConvert.Dtsx.AST
{
    public class DtsxInputColumns : DtsxCompound
    {
        /// <summary>
        /// Set once in a constructor. The validating constructors reject null; the error-node
        /// constructors never assign it, so on those nodes it stays null.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<DtsxInputColumn> Columns;
        public const string NodeName = "InputColumns";

        /// <summary>
        /// Created by the Factory property on first access and reused after that.
        /// </summary>
        private static DtsxInputColumns.NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key so that serialized data can be matched back to this
        /// node type.
        /// </summary>
        private const long uniqueKey = 639276723910272242L;

        public static DtsxInputColumns ReadFrom(XElement element, IScriptParser embeddedSqlParser)
        {
            // Only direct inputColumn children are read, in document order, and other child
            // elements are skipped. An element with no such children yields an empty array, not
            // null.
            DtsxInputColumn[] c = element.Elements("inputColumn").Select(e => DtsxInputColumn.ReadFrom(e, embeddedSqlParser)).ToArray();
            // The array is converted to a Sequence before DtsxEmit builds the node.
            return DtsxEmit.Instance.InputColumns((Zenletia.Common.AST.Sequence<DtsxInputColumn>)c);
        }
        public override void WriteTo(XmlWriter writer)
        {
            // Each column's element is nested inside inputColumns in sequence order.
            writer.WriteStartElement("inputColumns");
            foreach (var child in Columns)
            {
                child.WriteTo(writer);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// MemberValidation runs inside the constructor initializer and either throws or returns
        /// true, so the ternary always forwards columns and its default branch is never taken. The
        /// trailing 0 only selects the field-setting overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxInputColumns(Zenletia.Common.AST.Sequence<DtsxInputColumn> columns) : this(
            MemberValidation(columns) ? columns : default, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Zenletia.Common.AST.Sequence<DtsxInputColumn> columns)
        {
            if (columns == null)
                throw new ArgumentNullException("Columns", "DtsxInputColumns must not contain null members.");
            return true;
        }

        /// <summary>
        /// Field-setting overload with no null check. The __filler argument exists only to give it
        /// a distinct signature, and the Serializer's CreateObject calls it with default(int).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxInputColumns(Zenletia.Common.AST.Sequence<DtsxInputColumn> columns, int __filler) : base(
            0)
        {
            Columns = columns;
        }

        /// <summary>
        /// Performs the same null check as the plain form, then keeps the source location by
        /// chaining to the location-taking overload, with the arguments in swapped order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxInputColumns(Zenletia.Common.AST.Sequence<DtsxInputColumn> columns, ref LocationInfo locationInfo) : this(
            ref locationInfo, MemberValidation(columns) ? columns : default)
        { }

        /// <summary>
        /// Passes isError as false, so this node counts as well formed while still carrying its
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxInputColumns(ref LocationInfo locationInfo, Zenletia.Common.AST.Sequence<DtsxInputColumn> columns) : base(ref locationInfo, false)
        {
            Columns = columns;
        }

        [ExcludeFromCodeCoverage]
        protected DtsxInputColumns(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error-node form built from raw text atoms and used by NodeFactory. Columns stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxInputColumns(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
        { }

        /// <summary>
        /// Error-node form built from a location alone. isError is fixed to true, and Columns stays
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxInputColumns(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected DtsxInputColumns(PlainAtom node) : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return DtsxConstants.InputColumns;
            }
        }
        /// <summary>
        /// Index 0 is the only valid slot, matching SlotCount 1, and any other index throws. Fill
        /// writes the sequence into slot, and its int result is passed straight back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot  slot)
        {
            if (index == 0)
                return this.Columns.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<DtsxInputColumns, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null columns argument keeps the current sequence, so Copy() with no arguments
        /// duplicates the node. The result is built through CreateInputColumns and then registered
        /// with TrackCopy using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxInputColumns Copy(Zenletia.Common.AST.Sequence<DtsxInputColumn> columns = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var ans = DtsxEmit.Instance.CreateInputColumns(columns ?? Columns);
            TrackCopy(ans, trackerTokenSource);
            return ans;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to the column sequence and builds a fresh node from the result.
            // This node is left unchanged.
            return DtsxEmit.Instance.CreateInputColumns(ctx.Apply(Columns));
        }

        /// <summary>
        /// Supplies builders and both kinds of error node to the shared Factory machinery. Neither
        /// error form sets Columns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<DtsxInputColumns, Builder>
        {
            protected override DtsxInputColumns CreateErrorNode(ref LocationInfo location)
            {
                return new DtsxInputColumns(ref location);
            }

            protected override DtsxInputColumns CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new DtsxInputColumns(text);
            }

            public override Builder CreateBuilder(DtsxInputColumns node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets MEF composition discover this serializer as an
        /// ISerializerDelegate. CreateObject must read back exactly what WriteChildren wrote, in
        /// the same order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<DtsxInputColumns>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(DtsxInputColumns node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                Zenletia.Common.AST.SequenceExt.Serialize(node.Columns, ctx);
            }

            protected override DtsxInputColumns CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads the single sequence that WriteChildren wrote and passes it to the
                // unvalidated filler constructor.
                return new (Zenletia.Common.AST.Sequence<DtsxInputColumn>.Read(ctx), default(int));
            }
        }
        /// <summary>
        /// Keeps either a plain sequence or a lazily created SequenceBuilder for the columns. Once
        /// a SequenceBuilder exists, it takes precedence at build time.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<DtsxInputColumns>
        {
            private Zenletia.Common.AST.Sequence<DtsxInputColumn> columns;
            private Zenletia.Common.AST.SequenceBuilder<DtsxInputColumn> columnsBuilder;
            public Builder(DtsxInputColumns origin = default) : base(origin)
            {
                if (origin != null)
                {
                    this.columns = origin.Columns;
                }
            }

            public override int TypeId
            {
                get
                {
                    return DtsxConstants.InputColumns;
                }
            }
            public Zenletia.Common.AST.SequenceBuilder<DtsxInputColumn> ColumnsBuilder
            {
                get
                {
                    // Created on first access from the current columns, so edits start from the
                    // origin's sequence or the last one assigned.
                    return columnsBuilder ?? (columnsBuilder = CreateSequenceBuilder(columns));
                }
            }

            public Zenletia.Common.AST.Sequence<DtsxInputColumn> Columns
            {
                get
                {
                    return columns;
                }
                set
                {
                    columns = value;
                    SetModified();
                    // Discarding the old SequenceBuilder lets the assigned value win at build
                    // time. For example, if ColumnsBuilder is edited and then Columns = s is set,
                    // Build uses s. Without this step, BuildImpl would still prefer the earlier
                    // builder.
                    columnsBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, the node comes from Origin.Copy so that CopyTrackerToken links it to
            /// the original. Without an origin, DtsxEmit creates it, and any ArgumentNullException
            /// from that call is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override DtsxInputColumns BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(columnsBuilder?.Build() ?? columns, CopyTrackerToken);
                }
                try
                {
                    return DtsxEmit.Instance.InputColumns(columnsBuilder?.Build() ?? columns);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
