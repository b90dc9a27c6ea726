/*
 * Defines an immutable syntax-tree node with four children in fixed order: a keyword, an opening
 * punctuator, a data type and a closing punctuator. The internal constructors check that no child
 * is null and then chain to protected constructors that only store the fields. Error constructors
 * build placeholder nodes from a location or from raw text. GetSlot and SlotCount expose the
 * children by index, and the nested Serializer writes and reads them in that same order. The
 * Builder lets only the data type change, and both Copy and Replace produce new nodes through
 * TdsEmit instead of altering this one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Sql.Ast;


namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// This class represents an AST node for a TDS statement(s).
    /// </summary>
    [SuppressMessage("Microsoft.MegaPolice", "MP2500:AstNodeCommentMustProvideValueDescription", Justification = "Need to write the code that uses it instead.")]
    public class TdsTptNullDatatype
            : TdsExpr, ITptAst
    {
        /// <summary>
        /// Slot 0. The validating constructors require it to be non-null, and Copy and the Builder
        /// reuse it unchanged.
        /// </summary>
        public readonly TdsKeyword Null;

        public readonly TdsPunctuator Lpar;

        /// <summary>
        /// Slot 2 and the only child the Builder can replace; Copy substitutes it when given a
        /// non-null data type.
        /// </summary>
        public readonly TdsDataType DataType;

        public readonly TdsPunctuator Rpar;

        public const string NodeName = "TptNullDatatype";

        /// <summary>
        /// Returned by Serializer.Key to identify this node type's serialized form.
        /// </summary>
        private const long uniqueKey = 639276723739225883L;

        [ExcludeFromCodeCoverage()]
        internal
        TdsTptNullDatatype(TdsKeyword null_, TdsPunctuator lpar, TdsDataType dataType, TdsPunctuator rpar)
            : this(MemberValidation(null_, lpar, dataType, rpar) ? null_ : null, lpar, dataType, rpar, default)
        { }

        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(TdsKeyword null_, TdsPunctuator lpar, TdsDataType dataType, TdsPunctuator rpar)
        {
            // Children are checked in slot order and only the first null is reported; for example,
            // if both lpar and rpar are null, the exception names Lpar.
            var memberName = null_ == null ? nameof(Null)
                : lpar == null ? nameof(Lpar)
                : dataType == null ? nameof(DataType)
                : rpar == null ? nameof(Rpar)
                : null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, "" + nameof(TdsTptNullDatatype) + " must not contain null members.");

            return true;
        }

        /// <summary>
        /// Stores the children without any null check. The first validating constructor reaches it,
        /// and so does Serializer.CreateObject by passing 0 as the filler, so deserialized children
        /// are not re-validated.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected
        TdsTptNullDatatype(TdsKeyword null_, TdsPunctuator lpar, TdsDataType dataType, TdsPunctuator rpar, int __filler)
            : base(0)
        {
            Null = null_;
            Lpar = lpar;
            DataType = dataType;
            Rpar = rpar;
        }
        [ExcludeFromCodeCoverage()]
        internal
        TdsTptNullDatatype(TdsKeyword null_, TdsPunctuator lpar, TdsDataType dataType, TdsPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(null_, lpar, dataType, rpar) ? null_ : null, lpar, dataType, rpar)
        { }

        [ExcludeFromCodeCoverage()]
        protected
        TdsTptNullDatatype(ref LocationInfo locationInfo, TdsKeyword null_, TdsPunctuator lpar, TdsDataType dataType, TdsPunctuator rpar)
            : base(ref locationInfo, false)
        {
            Null = null_;
            Lpar = lpar;
            DataType = dataType;
            Rpar = rpar;
        }

        /// <summary>
        /// Lets a derived type choose the error flag itself; no children are assigned, so all four
        /// fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected
        TdsTptNullDatatype(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// NodeFactory uses this for error nodes built from raw text; all four children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal
        TdsTptNullDatatype(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// NodeFactory uses this for error nodes built from a location. It passes true as the error
        /// flag and leaves every child null, so code that reads an error node's children must
        /// expect nulls.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal
        TdsTptNullDatatype(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage()]
        protected
        TdsTptNullDatatype(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage()]
        protected override
        int AstType { get { return TdsConstants.TptNullDatatype; } }

        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The index order must match SlotCount and the Serializer's write and read order. Any
            // index outside 0 to 3 throws ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(Null);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(DataType);
                case 3: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage()]
        protected override
        int SlotCount { get { return 4; } }

        /// <summary>
        /// Shared by all instances; it is created the first time Factory is read and cached after
        /// that.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage()]
        public static
        new
        Factory<TdsTptNullDatatype, Builder> Factory
        { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<TdsTptNullDatatype, Builder>
        {
            protected override
            TdsTptNullDatatype CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTptNullDatatype(ref location);
            }

            protected override
            TdsTptNullDatatype CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTptNullDatatype(text);
            }

            public override
            Builder CreateBuilder(TdsTptNullDatatype node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal
        new class Serializer : CompoundSerializer<TdsTptNullDatatype>
        {
            [ExcludeFromCodeCoverage()]
            public override long Key { get { return TdsTptNullDatatype.uniqueKey; } }

            [ExcludeFromCodeCoverage()]
            protected override void WriteChildren(TdsTptNullDatatype node, SerializerContext ctx)
            {
                // The write order must mirror CreateObject, because the children are read back by
                // position and cast to their types.
                ctx.Write(node.Null);
                ctx.Write(node.Lpar);
                ctx.Write(node.DataType);
                ctx.Write(node.Rpar);
            }

            [ExcludeFromCodeCoverage()]
            protected override
            TdsTptNullDatatype CreateObject(SerializerContext ctx)
            {
                // Each cast assumes the stream holds the child written at the same position. The
                // trailing 0 selects the non-validating constructor.
                return new
                    TdsTptNullDatatype((TdsKeyword)ctx.Read(), (TdsPunctuator)ctx.Read(), (TdsDataType)ctx.Read(), (TdsPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage()]
        public
        class Builder : CompoundBuilder<TdsTptNullDatatype>
        {
            /// <summary>
            /// Only the data type is tracked. The keyword and both punctuators come from Origin
            /// during Copy.
            /// </summary>
            private Member<TdsDataType> dataType;

            public
            Builder(TdsTptNullDatatype origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    dataType.Value = origin.DataType;
                }
            }

            public
            override
            int TypeId { get { return TdsConstants.TptNullDatatype; } }

            public
            TdsDataType DataType
            {
                get { return dataType.Value; }
                // Null is rejected at assignment, so a missing data type can only surface at build
                // time when it was never set.
                set { dataType.SetValue(value ?? throw new ArgumentNullException("value", "" + nameof(DataType) + " value can't be null."), this); }
            }

            public
            TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsDataType
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref dataType);
            }

            public
            void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsDataType
            {
                dataType.SetBuilder(builder, this);
            }

            public
            MemberProxy<TdsDataType> GetDataTypeSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, TdsDataType>(this, (b) => ref b.dataType);
            }

            protected override
            TdsTptNullDatatype BuildImpl()
            {
                // With an origin, the node is rebuilt through Copy, which keeps the origin's
                // keyword and punctuators and swaps in the current data type.
                if (Origin != null)
                {
                    return Origin.Copy(dataType.GetValue(), CopyTrackerToken);
                }

                try
                {
                    // Without an origin, TdsEmit builds a new node from the data type and any
                    // comments. An ArgumentNullException raised there is converted into the
                    // builder's missing-member exception.
                    return TdsEmit.Instance.TptNullDatatype(dataType.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

        }


        [ExcludeFromCodeCoverage()]
        public
        TdsTptNullDatatype Copy(TdsDataType dataType = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null dataType argument keeps the current DataType, so Copy() with no arguments
            // reuses all four existing children. The result is then registered through TrackCopy.
            var result = TdsEmit.Instance.CreateTptNullDatatype(Null, Lpar, dataType ?? DataType, Rpar);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage()]
        protected override
        Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to every child in slot order and builds a new node from the
            // results.
            return TdsEmit.Instance.CreateTptNullDatatype(ctx.Apply(this.Null), ctx.Apply(this.Lpar), ctx.Apply(this.DataType), ctx.Apply(this.Rpar));
        }

    }
}
