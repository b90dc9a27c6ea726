/*
 * Defines the node for a parenthesized, comma-separated list of data types: a left punctuator, the
 * sequence of types and commas, and a right punctuator. Validating constructors reject any null
 * member before chaining to the storing constructors. GetSlot, Replace and the Serializer visit
 * the three children in the same left-to-right order. The Builder only edits the list itself,
 * through either a whole Sequence or a lazily created SequenceBuilder, and BuildImpl either copies
 * the origin node or asks SqlEmit for a new one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Zenletia.Common.Visitor;
namespace Miberia.AnsiSql.AST
{
    public class SqlDataTypeList : SqlCompound
    {
        public readonly SqlPunctuator Lpar;
        public readonly Sequence<SqlDataType, SqlComma> DataTypeList;
        public readonly SqlPunctuator Rpar;
        public const string NodeName = "DataTypeList";
        /// <summary>
        /// Identifies this node type to the serializer.
        /// </summary>
        private const long uniqueKey = 639276723485510533L;

        /// <summary>
        /// The validation call runs before the chained constructor, so a missing member throws
        /// before any base construction happens; the `: null` branch cannot be taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDataTypeList(SqlPunctuator lpar, Sequence<SqlDataType, SqlComma> dataTypeList, SqlPunctuator rpar)
            : this(MemberValidation(lpar, dataTypeList, rpar) ? lpar : null, dataTypeList, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlPunctuator lpar, Sequence<SqlDataType, SqlComma> dataTypeList, SqlPunctuator rpar)
        {
            // Checks happen in order, Lpar, then DataTypeList, then Rpar, and only the first null
            // is reported: with lpar present and rpar null, the exception's parameter name is
            // "Rpar".
            var missingMemberName =
                lpar == null ? nameof(Lpar) :
                dataTypeList == null ? nameof(DataTypeList) :
                rpar == null ? nameof(Rpar) :
                null;
            if (missingMemberName != null)
                throw new ArgumentNullException(missingMemberName, $"SqlDataTypeList must not contain null members.");
            return true;
        }

        /// <summary>
        /// Storing constructor with no checks; the int argument only separates this overload from
        /// the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDataTypeList(SqlPunctuator lpar, Sequence<SqlDataType, SqlComma> dataTypeList, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            Lpar = lpar;
            DataTypeList = dataTypeList;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal SqlDataTypeList(SqlPunctuator lpar, Sequence<SqlDataType, SqlComma> dataTypeList, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, dataTypeList, rpar) ? lpar : null, dataTypeList, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDataTypeList(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<SqlDataType, SqlComma> dataTypeList, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            Lpar = lpar;
            DataTypeList = dataTypeList;
            Rpar = rpar;
        }

        /// <summary>
        /// Error-node constructors: passing true to the base marks the node as erroneous, and all
        /// members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDataTypeList(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SqlDataTypeList(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlDataTypeList(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlDataTypeList(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.DataTypeList;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 1 is filled by the sequence itself through Fill(ref slot), while the
            // punctuators fill their slots directly.
            switch (index)
            {
                case 0: return slot.Fill(Lpar);
                case 1: return DataTypeList.Fill(ref slot);
                case 2: return slot.Fill(Rpar);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        static private Factory<SqlDataTypeList, Builder> factory;
        [ExcludeFromCodeCoverage]
        static public Factory<SqlDataTypeList, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Only the list can be swapped: if no list is passed, the current one is kept, and Lpar
        /// and Rpar are always taken from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlDataTypeList Copy(
            Sequence<SqlDataType, SqlComma> dataTypeList = default,
            ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var copy =
                SqlEmit.Instance.CreateDataTypeList(
                    Lpar,
                    dataTypeList ?? DataTypeList,
                    Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes all three children through the replacer context in slot order and builds a new
        /// node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateDataTypeList(
                ctx.Apply<SqlPunctuator>(Lpar),
                ctx.Apply<SqlDataType, SqlComma>(DataTypeList),
                ctx.Apply<SqlPunctuator>(Rpar));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlDataTypeList, Builder>
        {
            protected override SqlDataTypeList CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDataTypeList(ref location);
            }

            protected override SqlDataTypeList CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDataTypeList(text);
            }

            public override Builder CreateBuilder(SqlDataTypeList node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlDataTypeList>
        {
            // IMPORTANT: this value is auto-generated and immutable.
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes Lpar, then the sequence, then Rpar; CreateObject reads back in exactly this
            /// order, so the two must change together.
            /// </summary>
            protected override void WriteChildren(SqlDataTypeList node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                node.DataTypeList.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override SqlDataTypeList CreateObject(SerializerContext ctx)
            {
                // Reads the values in the order they were written and stores them without
                // validation.
                return new SqlDataTypeList(
                    (SqlPunctuator)ctx.Read(),
                    Sequence<SqlDataType, SqlComma>.Read(ctx),
                    (SqlPunctuator)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlDataTypeList>
        {
            /// <summary>
            /// Only the data-type list is carried over from the origin; the parentheses are not
            /// stored in the builder.
            /// </summary>
            public Builder(SqlDataTypeList origin = null) : base(origin)
            {
                if (origin != null)
                {
                    dataTypeList = origin.DataTypeList;
                }
            }

            /// <summary>
            /// Gets the describing id of this node: SqlConstants.DataTypeList
            /// </summary>
            public override int TypeId => SqlConstants.DataTypeList;

            /// <summary>
            /// Created on first access from the current list and kept until DataTypeList is
            /// assigned again.
            /// </summary>
            public SequenceBuilder<SqlDataType, SqlComma> DataTypeListBuilder
            {
                get
                {
                    return dataTypeListBuilder ?? (dataTypeListBuilder = CreateSequenceBuilder(dataTypeList));
                }
            }

            public Sequence<SqlDataType, SqlComma> DataTypeList
            {
                get { return dataTypeList; }
                // Assigning a whole sequence marks the builder modified and discards any sequence
                // builder, so earlier edits made through DataTypeListBuilder are lost and the
                // assigned value is used.
                set
                {
                    dataTypeList = value;
                    SetModified();
                    dataTypeListBuilder = null;
                }
            }

            Sequence<SqlDataType, SqlComma> dataTypeList;
            SequenceBuilder<SqlDataType, SqlComma> dataTypeListBuilder;

            /// <summary>
            /// A sequence builder, when one exists, takes precedence over the stored list. With an
            /// origin, the result is Origin.Copy, so the origin's parentheses are reused; without
            /// one, SqlEmit builds the node from the list and the builder's Comments.
            /// </summary>
            protected override SqlDataTypeList BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                        dataTypeListBuilder?.Build() ?? dataTypeList,
                        CopyTrackerToken);

                try
                {
                    return SqlEmit.Instance.DataTypeList(
                        dataTypeListBuilder?.Build() ?? dataTypeList,
                        Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // An ArgumentNullException raised while emitting is turned into the
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
