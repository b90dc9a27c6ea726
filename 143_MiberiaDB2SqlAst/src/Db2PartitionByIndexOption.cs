/*
 * Represents the DB2 index option PARTITION BY [RANGE] ( element, element, ... ) as an immutable
 * syntax-tree node that holds its keywords, an optional RANGE keyword, parentheses and
 * comma-separated elements. The public constructors null-check the required children through
 * MemberValidation and then chain to a constructor that assigns the fields, while the error
 * constructors build placeholder nodes. GetSlot exposes the six children by position for tree
 * walks. Copy, Replace and the nested Builder never change a node; each builds a new one through
 * Db2Emit. The nested Serializer writes the children in slot order and reads them back in that
 * same order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.DB2.Sql.Ast
{

    /// <summary>
    /// PartitionByIndexOption
    /// </summary>
    public class Db2PartitionByIndexOption: Db2Compound, ISqlCreateIndexOption
    {
        public readonly SqlKeyword Partition;
        public readonly SqlKeyword By;
        /// <summary>
        /// Range is the only optional child: an empty Option means the RANGE keyword was absent,
        /// and it is the one member MemberValidation does not check.
        /// </summary>
        public readonly Option<SqlKeyword>/*?*/ Range;
        public readonly SqlPunctuator Lpar;
        public readonly Sequence<Db2PartitionByIndexElement, SqlComma> Elements;
        public readonly SqlPunctuator Rpar;

        public const string NodeName = "PartitionByIndexOption";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <exception cref="ArgumentNullException"/>
        [ExcludeFromCodeCoverage]
        internal Db2PartitionByIndexOption(SqlKeyword partition, SqlKeyword by, Option<SqlKeyword> range, SqlPunctuator lpar, Sequence<Db2PartitionByIndexElement, SqlComma> elements, SqlPunctuator rpar)
            : this(MemberValidation(partition,by,lpar,elements,rpar) ? partition : default, by, range, lpar, elements, rpar, 0) {  }
        /// <summary>
        /// Reports the first null in the order Partition, By, Lpar, Elements, Rpar, so with both by
        /// and rpar null the exception names By. It either returns true or throws, which lets a
        /// constructor call it inside a conditional expression in its this(...) chain, so the check
        /// runs before any field is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword partition, SqlKeyword by, SqlPunctuator lpar, Sequence<Db2PartitionByIndexElement, SqlComma> elements, SqlPunctuator rpar)
        {
            var nameOfThrowingArgException =    partition == null ? nameof(Partition) :
                                                by == null ? nameof(By) :
                                                lpar == null ? nameof(Lpar) :
                                                elements == null ? nameof(Elements) :
                                                rpar == null ? nameof(Rpar) :
                                                null;
            if (nameOfThrowingArgException != null)
            {
                throw new ArgumentNullException(nameOfThrowingArgException, "Db2PartitionByIndexOption must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The trailing int only gives this overload a signature distinct from the internal one
        /// with the same members; it assigns fields without validation, and the Serializer calls it
        /// directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2PartitionByIndexOption(SqlKeyword partition, SqlKeyword by, Option<SqlKeyword> range, SqlPunctuator lpar, Sequence<Db2PartitionByIndexElement, SqlComma> elements, SqlPunctuator rpar, int __filler):
            base (0)
        {
            Partition = partition;
            By = by;
            Range = range;
            Lpar = lpar;
            Elements = elements;
            Rpar = rpar;
        }

        /// <summary>
        /// Constructor for raw tree rewriting.
        /// </summary>
        /// <exception cref="ArgumentNullException"/>
        [ExcludeFromCodeCoverage]
        internal Db2PartitionByIndexOption(SqlKeyword partition, SqlKeyword by, Option<SqlKeyword> range, SqlPunctuator lpar, Sequence<Db2PartitionByIndexElement, SqlComma> elements, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(partition,by,lpar,elements,rpar) ? partition : default, by, range, lpar, elements, rpar) {  }

        [ExcludeFromCodeCoverage]
        protected Db2PartitionByIndexOption(ref LocationInfo locationInfo, SqlKeyword partition, SqlKeyword by, Option<SqlKeyword> range, SqlPunctuator lpar, Sequence<Db2PartitionByIndexElement, SqlComma> elements, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            Partition = partition;
            By = by;
            Range = range;
            Lpar = lpar;
            Elements = elements;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected Db2PartitionByIndexOption(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal Db2PartitionByIndexOption(Sequence<PlainAtom> text): base(text) { }
        /// <summary>
        /// Passes true as the error flag and sets no children; NodeFactory.CreateErrorNode uses
        /// this overload for error placeholders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2PartitionByIndexOption(ref LocationInfo locationInfo): base (ref locationInfo, true) {}
        [ExcludeFromCodeCoverage]
        protected Db2PartitionByIndexOption(PlainAtom node): base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.PartitionByIndexOption;

        /// <summary>
        /// Slot indices follow source order; the optional and sequence children fill the slot
        /// themselves, and any index outside 0 to 5 throws, so SlotCount must stay equal to the
        /// number of cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Partition);
                case 1: return slot.Fill(By);
                case 2: return Range.Fill(ref slot);
                case 3: return slot.Fill(Lpar);
                case 4: return Elements.Fill(ref slot);
                case 5: return slot.Fill(Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;

        /// <summary>
        /// The factory is created on first access and cached in _factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2PartitionByIndexOption, Db2PartitionByIndexOption.Builder> Factory => _factory ?? (_factory = new NodeFactory());
        private static NodeFactory/*?*/ _factory;

        /// <summary>
        /// Automatically generated node copy method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2PartitionByIndexOption Copy(bool? range = null, Sequence<Db2PartitionByIndexElement, SqlComma> elements = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null range keeps the current Range, true inserts the shared RANGE keyword and
            // false empties it: for example, Copy(range: false) on PARTITION BY RANGE (...) yields
            // PARTITION BY (...). A null elements argument also keeps the current sequence, and
            // the new node is registered through TrackCopy with the given tracker source.
            var newNode = Db2Emit.Instance.CreatePartitionByIndexOption(Partition, By, range.HasValue ? (range.Value ? (SqlKeyword)Miberia.AnsiSql.AST.Keyword.Range : Option.Empty) : Range, Lpar, elements ?? Elements, Rpar);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Automatically generated node replace method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child passes through the replacer context in slot order, and the results are
            // assembled into a new node.
            return Db2Emit.Instance.CreatePartitionByIndexOption(
                ctx.Apply(Partition),
                ctx.Apply(By),
                ctx.Apply(Range),
                ctx.Apply(Lpar),
                ctx.Apply(Elements),
                ctx.Apply(Rpar)
            );
        }

        /// <summary>
        /// PartitionByIndexOption factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<Db2PartitionByIndexOption, Db2PartitionByIndexOption.Builder>
        {
            protected override Db2PartitionByIndexOption CreateErrorNode(ref LocationInfo location)
            {
                return new Db2PartitionByIndexOption(ref location);
            }
            protected override Db2PartitionByIndexOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2PartitionByIndexOption(text);
            }
            public override Db2PartitionByIndexOption.Builder CreateBuilder(Db2PartitionByIndexOption node)
            {
                return new Db2PartitionByIndexOption.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<Db2PartitionByIndexOption>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject; the optional and sequence
            /// children serialize themselves.
            /// </summary>
            protected override void WriteChildren(Db2PartitionByIndexOption node, SerializerContext ctx)
            {
                ctx.Write(node.Partition);
                ctx.Write(node.By);
                { node.Range.Serialize(ctx); }
                ctx.Write(node.Lpar);
                node.Elements.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override Db2PartitionByIndexOption CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the six reads consume the stream in
                // exactly the order WriteChildren produced it.
                return new Db2PartitionByIndexOption((SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlPunctuator) ctx.Read(), Sequence<Db2PartitionByIndexElement, SqlComma>.Read(ctx), (SqlPunctuator) ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Serializer.Key returns this value to identify this node type's serializer.
        /// </summary>
        private const long uniqueKey = 639276723740063726L;

        /// <summary>
        /// PartitionByIndexOption builder class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2PartitionByIndexOption>
        {
            private bool? _range;
            private Sequence<Db2PartitionByIndexElement, SqlComma> _elements;

            /// <summary>
            /// Constructor.
            /// </summary>
            public Builder(Db2PartitionByIndexOption origin = null):
                base(origin)
            {
                if (origin != null)
                {
                    // _range becomes true only when the origin has RANGE; otherwise it stays null,
                    // which Copy treats as keep-as-is, so an untouched builder reproduces the
                    // origin's Range.
                    if (origin.Range.HasValue) _range = origin.Range.HasValue;
                    _elements = origin.Elements;
                }
            }

            /// <summary>
            /// Type identifier.
            /// </summary>
            public override int TypeId => Db2Constants.PartitionByIndexOption;

            public bool? Range
            {
                get { return _range; }
                set { _range = value; SetModified(); }
            }

            private SequenceBuilder<Db2PartitionByIndexElement, SqlComma> _elementsBuilder;
            /// <summary>
            /// The sequence builder is created from _elements on first access; once it exists,
            /// BuildImpl uses its built result instead of _elements.
            /// </summary>
            public SequenceBuilder<Db2PartitionByIndexElement, SqlComma> ElementsBuilder => _elementsBuilder ?? (_elementsBuilder = CreateSequenceBuilder(_elements));

            public Sequence<Db2PartitionByIndexElement, SqlComma> Elements
            {
                get { return _elements; }
                // Dropping the sequence builder keeps earlier builder edits from overriding a
                // sequence that was assigned directly.
                set { _elements = value; SetModified(); _elementsBuilder = null; }
            }

            /// <exception cref="MissingMemberException"/>
            protected override Db2PartitionByIndexOption BuildImpl()
            {
                // With an origin, the node is copied with only the builder's overrides applied.
                // Without one, Db2Emit builds a new node from _range, the elements and Comments,
                // and a missing required member, which surfaces as ArgumentNullException, is
                // rethrown as MissingMemberException.
                if (Origin != null)
                    return Origin.Copy(_range, ((BaseBuilder<Sequence<Db2PartitionByIndexElement, SqlComma>>) _elementsBuilder)?.Build() ?? _elements, CopyTrackerToken);
                try
                {
                    return Db2Emit.Instance.PartitionByIndexOption(_range, (((BaseBuilder<Sequence<Db2PartitionByIndexElement, SqlComma>>)_elementsBuilder)?.Build()) ?? _elements, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
