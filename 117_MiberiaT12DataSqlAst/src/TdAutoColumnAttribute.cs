/*
 * Defines an immutable syntax-tree node with two required keyword children, Auto and Column, plus
 * the factory, serializer and builder that produce it. The internal constructors reject null
 * children and then hand off to protected constructors that only assign fields. Other constructors
 * build error nodes from a location or raw text. GetSlot and SlotCount expose the children by
 * index. The Serializer writes both children and reads them back through the non-validating
 * constructor, and the Builder either copies an origin node or asks TdEmit for a new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdAutoColumnAttribute : TdDataTypeAttribute
    {
        public const string NodeName = "AutoColumnAttribute";

        public readonly TdKeyword Auto;
        public readonly SqlKeyword Column;

        /// <summary>
        /// Validation runs inside the argument to this(...), so a null child throws before the base
        /// constructor runs or any field is assigned. Once validation returns, the ternary always
        /// yields auto.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdAutoColumnAttribute(TdKeyword auto, SqlKeyword column)
            : this(MemberValidation(auto, column) ? auto : null, column, 0) { }

        /// <summary>
        /// Auto is checked before Column, so when both are null the exception names Auto. It
        /// returns true only so that it can sit inside a constructor argument expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdKeyword auto, SqlKeyword column)
        {
            var memberName = auto == null ? nameof(Auto) :
                             column == null ? nameof(Column) :
                             null;
            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, $"{nameof(TdAutoColumnAttribute)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this overload from the validating one, which
        /// takes the same keyword parameters. This overload skips the null check, and
        /// Serializer.CreateObject uses it to rebuild nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAutoColumnAttribute(TdKeyword auto, SqlKeyword column, int __filler)
            : base(0)
        {
            Auto = auto;
            Column = column;
        }

        [ExcludeFromCodeCoverage]
        internal TdAutoColumnAttribute(TdKeyword auto, SqlKeyword column, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(auto, column) ? auto : null, column) { }

        /// <summary>
        /// Passes isError false to mark a well-formed node. The error-node constructors below pass
        /// true and leave both children unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAutoColumnAttribute(ref LocationInfo locationInfo, TdKeyword auto, SqlKeyword column)
            : base(ref locationInfo, false)
        {
            Auto = auto;
            Column = column;
        }

        [ExcludeFromCodeCoverage]
        protected TdAutoColumnAttribute(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal TdAutoColumnAttribute(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal TdAutoColumnAttribute(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdAutoColumnAttribute(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.AutoColumnAttribute;

        /// <summary>
        /// Slot order must agree with SlotCount: index 0 is Auto and 1 is Column. Any other index,
        /// negative ones included, throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Auto);
            if (index == 1) return slot.Fill(Column);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Holds the NodeFactory created on the first read of Factory and reused by every later
        /// read.
        /// </summary>
        static Factory<TdAutoColumnAttribute, Builder> factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdAutoColumnAttribute, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Builds a new node with the same Auto and Column through TdEmit, then records the copy
        /// against the optional tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdAutoColumnAttribute Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdAutoColumnAttribute result = TdEmit.Instance.CreateAutoColumnAttribute((this.Auto), (this.Column));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Runs the replacer context over each child in slot order and builds a new node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            TdEmit.Instance.CreateAutoColumnAttribute(
                ctx.Apply<TdKeyword>(Auto),
                ctx.Apply<SqlKeyword>(Column));

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdAutoColumnAttribute, Builder>
        {
            protected override TdAutoColumnAttribute CreateErrorNode(ref LocationInfo location) =>
                new TdAutoColumnAttribute(ref location);

            protected override TdAutoColumnAttribute CreateErrorNode(Sequence<PlainAtom> text) =>
                new TdAutoColumnAttribute(text);

            public override Builder CreateBuilder(TdAutoColumnAttribute node) => new Builder(node);
        }

        /// <summary>
        /// The Export attribute lets MEF composition discover this class as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdAutoColumnAttribute>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes Auto and then Column. CreateObject reads them back in that same order, so the
            /// two methods must change together.
            /// </summary>
            protected override void WriteChildren(TdAutoColumnAttribute node, SerializerContext ctx)
            {
                ctx.Write(node.Auto);
                ctx.Write(node.Column);
            }

            protected override TdAutoColumnAttribute CreateObject(SerializerContext ctx) =>
                new TdAutoColumnAttribute((TdKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
        }

        private const long uniqueKey = 639276723623540803L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdAutoColumnAttribute>
        {
            public Builder(TdAutoColumnAttribute origin = null)
                : base(origin)
            {
            }

            public override int TypeId => TdConstants.AutoColumnAttribute;

            /// <summary>
            /// When the builder was made from an existing node, it returns a tracked copy of that
            /// node. Otherwise, any ArgumentNullException from TdEmit is turned into the builder's
            /// missing-member exception.
            /// </summary>
            protected override TdAutoColumnAttribute BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    return TdEmit.Instance.AutoColumnAttribute(Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
