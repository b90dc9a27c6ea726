/*
 * A syntax-tree node for a column-partitioning level that holds a required keyword, optional
 * auto-compress and column-partition children, and the add-constant option inherited from the base
 * level. The constructors check the keyword through MemberValidation and then fill read-only
 * fields. GetSlot, Replace and the serializer all walk the four children in the same order. Copy
 * and Replace never change a node; they emit a new one through TdEmit. The nested Builder collects
 * values or child builders, and then either copies its origin node or emits a fresh node.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Partition By Column Expression
    /// </summary>
    public class TdPartitionByColumnExpr : TdPartitioningLevel
    {
        /// <summary>
        /// Copy always passes this field through unchanged, so only Replace or a new construction
        /// can change the keyword.
        /// </summary>
        [First]
        public readonly SqlKeyword Column;

        /// <summary>
        /// Copy keeps this value unless the caller passes a non-null Option for it.
        /// </summary>
        [After(nameof(Column))]
        public readonly Option<TdAutoCompress> AutoCompress;

        [After(nameof(AutoCompress))]
        public readonly Option<TdColumnPartition> ColumnPartition;

        public const string NodeName = "PartitionByColumnExpr";

        /// <summary>
        /// The validation runs as a conditional inside the constructor initializer because
        /// statements cannot run before the chained call. A null column throws before any base
        /// constructor runs. The trailing 0 selects the protected overload that takes the filler
        /// parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdPartitionByColumnExpr(
            SqlKeyword column,
            Option<TdAutoCompress> autoCompress,
            Option<TdColumnPartition> columnPartition,
            Option<TdAddConstant> addConstant)
           : this(MemberValidation(column) ? column : null, autoCompress, columnPartition, addConstant, 0)
        { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword column)
        {
            // Throwing here means the method can only return true, which lets it be used as the
            // condition in the initializers above.
            if (column == null) throw new System.ArgumentNullException(nameof(Column), "TdPartitionByColumnExpr must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter is ignored and only separates this signature from the validating
        /// internal one. No null check happens here, which is why the serializer uses this overload
        /// to rebuild nodes exactly as they were stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdPartitionByColumnExpr(
            SqlKeyword column,
            Option<TdAutoCompress> autoCompress,
            Option<TdColumnPartition> columnPartition,
            Option<TdAddConstant> addConstant,
            int __filler)
           : base(addConstant, 0)
        {
            Column = column;
            AutoCompress = autoCompress;
            ColumnPartition = columnPartition;
        }

        /// <summary>
        /// Applies the same validation as the first constructor but keeps location data. It
        /// forwards to the overload that takes the ref parameter first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdPartitionByColumnExpr(
            SqlKeyword column,
            Option<TdAutoCompress> autoCompress,
            Option<TdColumnPartition> columnPartition,
            Option<TdAddConstant> addConstant,
            ref LocationInfo locationInfo)
           : this(ref locationInfo, MemberValidation(column) ? column : null, autoCompress, columnPartition, addConstant)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdPartitionByColumnExpr(
            ref LocationInfo locationInfo,
            SqlKeyword column,
            Option<TdAutoCompress> autoCompress,
            Option<TdColumnPartition> columnPartition,
            Option<TdAddConstant> addConstant)
           : base(ref locationInfo, addConstant)
        {
            Column = column;
            AutoCompress = autoCompress;
            ColumnPartition = columnPartition;
        }

        /// <summary>
        /// Passes the error flag through to the base and leaves every member field at its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdPartitionByColumnExpr(
            ref LocationInfo locationInfo,
            bool isError)
           : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text; NodeFactory uses this for unparsable input.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdPartitionByColumnExpr(Sequence<PlainAtom> text)
           : base(text)
        {
        }

        /// <summary>
        /// Always marks the node as an error, so Column stays null. NodeFactory.CreateErrorNode(ref
        /// location) relies on this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdPartitionByColumnExpr(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdPartitionByColumnExpr(PlainAtom node)
           : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.PartitionByColumnExpr;

        /// <summary>
        /// Index order is fixed: 0 is Column, 1 AutoCompress, 2 ColumnPartition and 3 the inherited
        /// AddConstant. This matches SlotCount and the order WriteChildren writes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Column);
                // Option.Fill handles the case where the optional child is absent.
                case 1: return AutoCompress.Fill(ref slot);
                case 2: return ColumnPartition.Fill(ref slot);
                case 3: return AddConstant.Fill(ref slot);
            }
            // Any index outside 0 to 3, including a negative one, ends here.
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdPartitionByColumnExpr, Builder>
        {
            protected override TdPartitionByColumnExpr CreateErrorNode(ref LocationInfo location)
            {
               return new TdPartitionByColumnExpr(ref location);
            }

            protected override TdPartitionByColumnExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
               return new TdPartitionByColumnExpr(text);
            }

            public override Builder CreateBuilder(TdPartitionByColumnExpr node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The factory is created on first access and cached in the static field below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdPartitionByColumnExpr, Builder> Factory => factory ?? (factory = new NodeFactory());

        static NodeFactory factory;

        /// <summary>
        /// This is the base-level copy hook. Passing null for this class's own options makes Copy
        /// keep them, and only addConstant is forwarded.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdPartitioningLevel CopyPartitioningLevel(
            Option<TdAddConstant>? addConstant,
            ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(null, null, addConstant, trackerTokenSource);
        }

        /// <summary>
        /// A null argument keeps the current member, and a non-null Option replaces it, even one
        /// without a value. For example, Copy(addConstant: x) keeps AutoCompress and
        /// ColumnPartition but swaps in x.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdPartitionByColumnExpr Copy(
            Option<TdAutoCompress>? autoCompress = null,
            Option<TdColumnPartition>? columnPartition = null,
            Option<TdAddConstant>? addConstant = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdEmit.Instance.CreatePartitionByColumnExpr(
                Column,
                autoCompress.HasValue ? autoCompress.Value : AutoCompress,
                columnPartition.HasValue ? columnPartition.Value : ColumnPartition,
                addConstant.HasValue ? addConstant.Value : AddConstant
            );
            // Records the new node against the token source so callers can relate the copy to its
            // source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer to every child, including Column, in slot order, then emits a new
        /// node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreatePartitionByColumnExpr(
                ctx.Apply(Column),
                ctx.Apply(AutoCompress),
                ctx.Apply(ColumnPartition),
                ctx.Apply(AddConstant)
            );
        }

        /// <summary>
        /// The serializer is exported as an ISerializerDelegate. Its Key comes from uniqueKey and
        /// identifies this node type in serialized data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdPartitionByColumnExpr>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(TdPartitionByColumnExpr node, SerializerContext ctx)
            {
                // Children are written in slot order, and CreateObject must read them back in
                // exactly this sequence.
                ctx.Write(node.Column);
                node.AutoCompress.Serialize(ctx);
                node.ColumnPartition.Serialize(ctx);
                node.AddConstant.Serialize(ctx);
            }
            /// <summary>
            /// The keyword is cast straight from the stream, and the filler constructor skips the
            /// null check, so a stored null column is restored as null.
            /// </summary>
            protected override TdPartitionByColumnExpr CreateObject(SerializerContext ctx)
            {
                return new TdPartitionByColumnExpr(
                    column: (SqlKeyword)ctx.Read(),
                    autoCompress: Option<TdAutoCompress>.Read(ctx),
                    columnPartition: Option<TdColumnPartition>.Read(ctx),
                    addConstant: Option<TdAddConstant>.Read(ctx),
                    0
                );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdPartitionByColumnExpr>
        {
            /// <summary>
            /// Only options that hold a value are copied into the builder. The builder has no
            /// Column member; with an origin, the keyword comes from the origin through Copy.
            /// </summary>
            public Builder(TdPartitionByColumnExpr origin = null)
                : base(origin)
            {
                if (origin != null)
                    {
                        if (origin.AutoCompress.HasValue) { autoCompress.Value = origin.AutoCompress.Value; }
                        if (origin.ColumnPartition.HasValue) { columnPartition.Value = origin.ColumnPartition.Value; }
                        if (origin.AddConstant.HasValue) { addConstant.Value = origin.AddConstant.Value; }
                    }
            }

            public override int TypeId => TdConstants.PartitionByColumnExpr;
            /// <summary>
            /// Each member holds either a plain value or a child builder. BuildImpl prefers the
            /// builder when one is set.
            /// </summary>
            BaseBuilder.Member<TdAutoCompress> autoCompress;
            public TdAutoCompress AutoCompress
            {
                get => autoCompress.Value;
                set => autoCompress.SetValue(value, this);
            }

            /// <summary>
            /// This returns the child builder created through the given factory for the
            /// auto-compress member.
            /// </summary>
            public TBuilder GetAutoCompressBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory
            ) where TNode : TdAutoCompress
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref autoCompress);
            }

            public void SetAutoCompressBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdAutoCompress
            {
                this.autoCompress.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy gives ref access to the member through the lambda, so callers can read or
            /// assign the slot indirectly.
            /// </summary>
            public MemberProxy<TdAutoCompress> GetAutoCompressSlot()
            {
                return CreateMemberProxy(this, m => ref m.autoCompress);
            }

            BaseBuilder.Member<TdColumnPartition> columnPartition;
            public TdColumnPartition ColumnPartition
            {
                get => columnPartition.Value;
                set => columnPartition.SetValue(value, this);
            }

            public TBuilder GetColumnPartitionBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory
            ) where TNode : TdColumnPartition
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref columnPartition);
            }

            public TdColumnPartition.Builder GetColumnPartitionBuilder()
            {
                // This shortcut uses the column-partition node's own factory.
                return GetColumnPartitionBuilder(TdColumnPartition.Factory);
            }

            public void SetColumnPartitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdColumnPartition
            {
                this.columnPartition.SetBuilder(builder, this);
            }

            public MemberProxy<TdColumnPartition> GetColumnPartitionSlot()
            {
                return CreateMemberProxy(this, m => ref m.columnPartition);
            }

            BaseBuilder.Member<TdAddConstant> addConstant;
            public TdAddConstant AddConstant
            {
                get => addConstant.Value;
                set => addConstant.SetValue(value, this);
            }

            public TBuilder GetAddConstantBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory
            ) where TNode : TdAddConstant
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref addConstant);
            }

            public void SetAddConstantBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdAddConstant
            {
                this.addConstant.SetBuilder(builder, this);
            }

            public MemberProxy<TdAddConstant> GetAddConstantSlot()
            {
                return CreateMemberProxy(this, m => ref m.addConstant);
            }

            /// <summary>
            /// With an origin, every Copy argument is a non-null Option, so all three members come
            /// from builder state rather than from the origin's fields. The constructor seeded that
            /// state from the origin, so unchanged members survive, and the origin's Column is
            /// kept.
            /// </summary>
            protected override TdPartitionByColumnExpr BuildImpl()
            {
                if (Origin != null)
                {
                     return Origin.Copy(
                      Option.New(((IBuilder<TdAutoCompress>)autoCompress.Builder)?.Build() ?? autoCompress.Value),
                      Option.New(((IBuilder<TdColumnPartition>)columnPartition.Builder)?.Build() ?? columnPartition.Value),
                      Option.New(((IBuilder<TdAddConstant>)addConstant.Builder)?.Build() ?? addConstant.Value),
                      CopyTrackerToken
                     );
                }

                // Without an origin, the node is emitted fresh along with any collected comments.
                try
                {
                     return TdEmit.Instance.PartitionByColumnExpr(
                       ((IBuilder<TdAutoCompress>)autoCompress.Builder)?.Build() ?? autoCompress.Value,
                       ((IBuilder<TdColumnPartition>)columnPartition.Builder)?.Build() ?? columnPartition.Value,
                       ((IBuilder<TdAddConstant>)addConstant.Builder)?.Build() ?? addConstant.Value,
                       Comments
                     );
                }
                catch (System.ArgumentNullException e)
                {
                     // A null-argument failure during emission is turned into the builder's
                     // missing-member exception.
                     throw GetMissingMemberException(e);
                }
            }
        }

        /// <summary>
        /// Serializer.Key returns this constant.
        /// </summary>
        private const long uniqueKey = 639276723624229506L;
    }
}
