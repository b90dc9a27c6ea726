/*
 * Models a block compression option as a syntax tree node with three children: a keyword, an
 * assignment operator and a value keyword, exposed in that order as slots 0 to 2. Checked
 * constructors validate all three children and then chain to unchecked ones that only store them.
 * Error constructors build a node from a location or raw text and set no children. Copy, Replace
 * and the nested Builder never change an existing node; they produce new ones through
 * TdEmit.Instance. The nested Serializer writes the three children in slot order and reads them
 * back in that order through the unchecked constructor.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
#pragma warning disable CA1045
#pragma warning disable CA1062
#pragma warning disable CA1506

namespace Miberia.T12Data.Sql.Ast
{
    public class TdBlockCompressionOption : TdOption
    {
        public readonly TdKeyword BlockCompression;
        public readonly SqlOperator Assign;
        public readonly TdBlockCompressionValueKeyword BlockCompressionOption;
        public const string NodeName = "BlockCompressionOption";

        /// <summary>
        /// Cached NodeFactory, created on the first read of Factory and returned on every later
        /// read.
        /// </summary>
        private static TdBlockCompressionOption.NodeFactory factory;

        /// <summary>
        /// Constant the nested Serializer returns as its Key.
        /// </summary>
        private const long uniqueKey = 639276723624166732L;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null child throws before
        /// any base constructor runs. It returns true on success, so blockCompression always passes
        /// through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdBlockCompressionOption(TdKeyword blockCompression, SqlOperator assign, TdBlockCompressionValueKeyword blockCompressionOption)
            : this(MemberValidation(blockCompression, assign, blockCompressionOption) ? blockCompression : null, assign, blockCompressionOption, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword blockCompression, SqlOperator assign, TdBlockCompressionValueKeyword blockCompressionOption)
        {
            // Checks the children in slot order and names only the first null one. For example,
            // with BlockCompression set but Assign and BlockCompressionOption both null, the
            // exception's parameter name is "Assign".
            string text = ((blockCompression == null) ? "BlockCompression" : ((assign == null) ? "Assign" : ((blockCompressionOption == null) ? "BlockCompressionOption" : null)));
            if (text != null)
            {
                throw new ArgumentNullException(text, "TdBlockCompressionOption must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the children exactly as given, with no null check. The Serializer builds nodes
        /// through this overload, and the __filler argument only keeps its signature apart from the
        /// checked constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdBlockCompressionOption(TdKeyword blockCompression, SqlOperator assign, TdBlockCompressionValueKeyword blockCompressionOption, int __filler)
            : base(0)
        {
            BlockCompression = blockCompression;
            Assign = assign;
            BlockCompressionOption = blockCompressionOption;
        }

        /// <summary>
        /// Same check as the checked constructor above, but the node also records its source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdBlockCompressionOption(TdKeyword blockCompression, SqlOperator assign, TdBlockCompressionValueKeyword blockCompressionOption, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(blockCompression, assign, blockCompressionOption) ? blockCompression : null, assign, blockCompressionOption)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdBlockCompressionOption(ref LocationInfo locationInfo, TdKeyword blockCompression, SqlOperator assign, TdBlockCompressionValueKeyword blockCompressionOption)
            : base(ref locationInfo, isError: false)
        {
            BlockCompression = blockCompression;
            Assign = assign;
            BlockCompressionOption = blockCompressionOption;
        }

        /// <summary>
        /// Sets no children and leaves the error flag to the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdBlockCompressionOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text. NodeFactory uses it, and all three children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdBlockCompressionOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node for a location, always flagged with isError set to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdBlockCompressionOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdBlockCompressionOption(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.BlockCompressionOption;

        /// <summary>
        /// Index 0 is the keyword, 1 the operator and 2 the value, the same order used for
        /// construction and serialization. Any other index, including negatives and 3, throws
        /// ArgumentException, in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            return index switch
            {
                0 => slot.Fill(BlockCompression),
                1 => slot.Fill(Assign),
                2 => slot.Fill(BlockCompressionOption),
                _ => throw new ArgumentException("Index out of bounds"),
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<TdBlockCompressionOption, TdBlockCompressionOption.Builder> Factory => factory ?? (factory = new TdBlockCompressionOption.NodeFactory());

        /// <summary>
        /// Builds a new node that reuses the current keyword and operator. A null
        /// blockCompressionOption keeps the current value, so Copy() with no arguments is a plain
        /// duplicate. TrackCopy then records the new node against the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdBlockCompressionOption Copy(TdBlockCompressionValueKeyword blockCompressionOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdBlockCompressionOption tdBlockCompressionOption = TdEmit.Instance.CreateBlockCompressionOption(BlockCompression, Assign, blockCompressionOption ?? BlockCompressionOption);
            TrackCopy(tdBlockCompressionOption, trackerTokenSource);
            return tdBlockCompressionOption;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the context over each child in slot order and assembles a new node from the
            // results.
            return TdEmit.Instance.CreateBlockCompressionOption(ctx.Apply(BlockCompression), ctx.Apply(Assign), ctx.Apply(BlockCompressionOption));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdBlockCompressionOption, TdBlockCompressionOption.Builder>
        {
            protected override TdBlockCompressionOption CreateErrorNode(ref LocationInfo location)
            {
                return new TdBlockCompressionOption(ref location);
            }

            protected override TdBlockCompressionOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdBlockCompressionOption(text);
            }

            public override TdBlockCompressionOption.Builder CreateBuilder(TdBlockCompressionOption node)
            {
                return new TdBlockCompressionOption.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdBlockCompressionOption>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The children are read back by position and cast to their slot types, so this write
            /// order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(TdBlockCompressionOption node, SerializerContext ctx)
            {
                ctx.Write(node.BlockCompression);
                ctx.Write(node.Assign);
                ctx.Write(node.BlockCompressionOption);
            }

            protected override TdBlockCompressionOption CreateObject(SerializerContext ctx)
            {
                return new TdBlockCompressionOption((TdKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (TdBlockCompressionValueKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Use the builder methods to modify this
        ///  compound {The assignment with the block compression option}.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdBlockCompressionOption>
        {
            /// <summary>
            /// Only the value keyword can be edited; when copying, the keyword and operator come
            /// from Origin.
            /// </summary>
            private TdBlockCompressionValueKeyword blockCompressionOption;

            /// <summary>
            /// Syntax constructor: Initializes a new instance of the <see cref="Builder"/> class.
            /// </summary>
            /// <remarks>
            /// Constructor parameters corresponds with those elements marked as Mandatory in the grammar.
            /// </remarks>
            /// <param name="origin">Copy constructor: fill the remaining values from this node</param>
            public Builder(TdBlockCompressionOption origin = null)
                : base(origin)
            {
                // Seeding from origin means BuildImpl passes the original value to Copy unless the
                // setter has replaced it.
                if (origin != null)
                {
                    blockCompressionOption = origin.BlockCompressionOption;
                }
            }

            public override int TypeId => TdConstants.BlockCompressionOption;

            /// <summary>{ [PROPERTY] => Loc: BlockCompressionValueKeyword, Mandatory, Abs: True }</summary>
            /// <remarks><value>BlockCompressionOption</value> value can't be <see langword="null"/></remarks>
            /// <exception cref="ArgumentNullException">value is null</exception>
            public TdBlockCompressionValueKeyword BlockCompressionOption
            {
                get
                {
                    return blockCompressionOption;
                }
                set
                {
                    // Null is rejected only when there is no Origin. With an origin, a null value
                    // reaches Copy, which then keeps the origin's own value.
                    if (base.Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "BlockCompressionOption value can't be null.");
                    }

                    blockCompressionOption = value;
                    // Marks the builder as changed after every assignment, including a null one.
                    SetModified();
                }
            }

            protected override TdBlockCompressionOption BuildImpl()
            {
                // With an origin, the result is a copy carrying the builder's value and its
                // CopyTrackerToken.
                if (base.Origin != null)
                {
                    return base.Origin.Copy(blockCompressionOption, CopyTrackerToken);
                }

                try
                {
                    // Without an origin, TdEmit receives only the value keyword and Comments. Any
                    // ArgumentNullException it throws is rethrown as the exception returned by
                    // GetMissingMemberException.
                    return TdEmit.Instance.BlockCompressionOption(blockCompressionOption, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
