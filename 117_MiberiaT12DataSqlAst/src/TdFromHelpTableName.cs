/*
 * Represents a syntax tree node holding a keyword followed by a comma-separated sequence of names,
 * exposed as two slots. The public constructors require both members to be non-null, while the
 * serializer and error-node paths skip that check. The names sequence is serialized as one unit
 * after the keyword and read back in the same order. Copies, replacement and builds create the new
 * node through TdEmit.Instance. The builder can edit the names either as a whole sequence or
 * through a lazily created sequence builder, and the sequence builder takes precedence when the
 * node is built.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using SqlType = Miberia.AnsiSql.AST.SqlType;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdFromHelpTableName : TdFromHelpTable
    {
        /// <summary>
        /// The names are held with their separating commas; validation only rejects null, so an
        /// empty sequence passes.
        /// </summary>
        public readonly Sequence<SqlName, SqlComma> Names;

        public const string NodeName = "FromHelpTableName";

        private static NodeFactory factory;
        /// <summary>
        /// The nested Serializer returns this value as its Key.
        /// </summary>
        private const long uniqueKey = 639276723624051974L;

        /// <summary>
        /// MemberValidation runs first inside the ternary and throws on a null member; otherwise
        /// from passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdFromHelpTableName(SqlKeyword from, Sequence<SqlName, SqlComma> names)
            : this(MemberValidation(from, names) ? from : null, names, 0)
        {
        }

        /// <summary>
        /// From is checked before Names, so when both are null the exception names "From".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword from, Sequence<SqlName, SqlComma> names)
        {
            string paramName = (
                from == null ? "From" :
                names == null ? "Names" :
                null);

            if (paramName != null)
                throw new ArgumentNullException(paramName, "TdFromHelpTableName must not contain null members.");

            return true;
        }

        /// <summary>
        /// The int parameter only distinguishes this non-validating overload, which the serializer
        /// uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdFromHelpTableName(SqlKeyword from, Sequence<SqlName, SqlComma> names, int __filler)
            : base(from, 0)
        {
            Names = names;
        }

        /// <summary>
        /// This validating constructor also records the source location through the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdFromHelpTableName(SqlKeyword from, Sequence<SqlName, SqlComma> names, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(from, names) ? from : null, names)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdFromHelpTableName(ref LocationInfo locationInfo, SqlKeyword from, Sequence<SqlName, SqlComma> names)
            : base(ref locationInfo, from)
        {
            Names = names;
        }

        [ExcludeFromCodeCoverage]
        protected TdFromHelpTableName(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdFromHelpTableName(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// This error node has no members, and the base receives true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdFromHelpTableName(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdFromHelpTableName(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.FromHelpTableName; }
        }

        /// <summary>
        /// Index 0 fills the keyword, index 1 lets the sequence fill the slot itself, and any other
        /// index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(From);
                case 1:
                    return Names.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdFromHelpTableName>
        {
            public override long Key
            {
                get { return TdFromHelpTableName.uniqueKey; }
            }

            /// <summary>
            /// The sequence writes itself after the keyword, and CreateObject must read in this
            /// same order.
            /// </summary>
            protected override void WriteChildren(TdFromHelpTableName node, SerializerContext ctx)
            {
                ctx.Write(node.From);
                node.Names.Serialize(ctx);
            }

            /// <summary>
            /// It reads the keyword and then the whole sequence through the sequence's static Read,
            /// building the node without null checks.
            /// </summary>
            protected override TdFromHelpTableName CreateObject(SerializerContext ctx)
            {
                return new TdFromHelpTableName(
                    (SqlKeyword)ctx.Read(),
                    Sequence<SqlName, SqlComma>.Read(ctx),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdFromHelpTableName, Builder> Factory
        {
            // The factory is created on first access and cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        protected override TdFromHelpTable CopyFromHelpTable(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// A null names argument keeps the current sequence, so Copy cannot clear it; the keyword
        /// instance is reused, and the copy goes to TrackCopy with the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdFromHelpTableName Copy(Sequence<SqlName, SqlComma> names = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TdEmit.Instance.CreateFromHelpTableName(From, names ?? Names);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context is applied to the keyword and to the whole sequence, and a new
            // node is emitted from the results.
            return TdEmit.Instance.CreateFromHelpTableName(ctx.Apply(From), ctx.Apply(Names));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdFromHelpTableName, Builder>
        {
            protected override TdFromHelpTableName CreateErrorNode(ref LocationInfo location)
            {
                return new TdFromHelpTableName(ref location);
            }

            protected override TdFromHelpTableName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdFromHelpTableName(text);
            }

            public override Builder CreateBuilder(TdFromHelpTableName node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdFromHelpTableName>
        {
            /// <summary>
            /// It holds the sequence as last assigned or as taken from the origin, and it may be
            /// null on a fresh builder.
            /// </summary>
            Sequence<SqlName, SqlComma> names;

            public Builder(TdFromHelpTableName origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    names = origin.Names;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.FromHelpTableName; }
            }

            /// <summary>
            /// The sequence builder is created from names only when NamesBuilder is first read.
            /// </summary>
            SequenceBuilder<SqlName, SqlComma> namesBuilder;
            public SequenceBuilder<SqlName, SqlComma> NamesBuilder
            {
                get { return namesBuilder ?? (namesBuilder = CreateSequenceBuilder(names)); }
            }

            public Sequence<SqlName, SqlComma> Names
            {
                get { return names; }
                // Dropping namesBuilder lets a direct assignment win over earlier edits made
                // through NamesBuilder, and SetModified flags the change.
                set { names = value; SetModified(); namesBuilder = null; }
            }

            protected override TdFromHelpTableName BuildImpl()
            {
                if (Origin != null)
                {
                    // The sequence builder's output is used when one was created, otherwise names,
                    // e.g. after reading NamesBuilder and editing it, the copy gets the edited
                    // items, not the origin's list.
                    return Origin.Copy(namesBuilder?.Build() ?? names, CopyTrackerToken);
                }

                try
                {
                    // Without an origin, any ArgumentNullException raised while emitting the node
                    // is rethrown as the builder's missing-member exception.
                    return TdEmit.Instance.FromHelpTableName(
                        namesBuilder?.Build() ?? names,
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
