/*
 * Models a SKEWED BY table option as an immutable syntax-tree node. It holds the SKEWED, BY and ON
 * keyword tokens, the column list, the comma-separated ON values and an optional stored clause.
 * The internal constructors check that the five required members are non-null and then hand off to
 * protected constructors that assign the fields, while the error constructors build nodes from
 * plain atoms or a location alone. GetSlot, the Serializer and Replace all walk the children in
 * the same fixed order. The nested Builder keeps editable copies of the column list, ON values and
 * stored clause, and builds a new node by copying its origin or by calling HvEmit.SkewedBy.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Hv.Sql.Ast
{
    /// <summary>
    /// A wrapper around the SKEWED BY clause.
    /// </summary>
    [CategoryAttribute("DDL Content", true, false)]
    [GrammarElement("SKEWED_BY", true, false)]
    public class HvSkewedBy : SqlCompound, ISqlCreateTableOption, IHvAst
    {
        //Skewed BY ( Keyword Column | Column List) ON ( Value List ) [Store]
        public readonly HvKeyword Skewed;
        public readonly SqlKeyword By;
        public readonly SqlColumnNameList ColumnList;
        public readonly SqlKeyword On;
        public readonly Sequence<SqlExpr, SqlComma> OnValues;
        public readonly Option<HvStored> StoredAs;
        /// <summary>
        /// The node tree node name.
        /// </summary>
        public const string NodeName = "SkewedBy";
        private static readonly Nil InitToken; // Dummy field to trigger static constructor.
        #region Constructors
        [ExcludeFromCodeCoverage]
        internal HvSkewedBy(HvKeyword skewed, SqlKeyword by, SqlColumnNameList columnList, SqlKeyword on, Sequence<SqlExpr, SqlComma> onValues, Option<HvStored> storedAs)
            : this(MemberValidation(skewed, by, columnList, on, onValues) ? skewed : null, by, columnList, on, onValues, storedAs, 0)
        { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(HvKeyword skewed, SqlKeyword by, SqlColumnNameList columnList, SqlKeyword on, Sequence<SqlExpr, SqlComma> onValues)
        {
            // Checks members in declaration order and reports only the first null one. For
            // example, if both by and on are null, the exception names "By". StoredAs is not
            // checked because it is an Option and may be empty.
            var memberName = (null == skewed) ? "Skewed"
                           : (null == by) ? "By"
                           : (null == columnList) ? "ColumnList"
                           : (null == on) ? "On"
                           : (null == onValues) ? "OnValues"
                           : default(string);

            if (null != memberName)
                throw new ArgumentNullException(memberName, "HvSkewedBy must not contain null members.");

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected HvSkewedBy(HvKeyword skewed, SqlKeyword by, SqlColumnNameList columnList, SqlKeyword on, Sequence<SqlExpr, SqlComma> onValues, Option<HvStored> storedAs, int __filler)
            : base(0)
        {
            // Reading InitToken makes sure the static constructor, which copies
            // HvLanguageServices.InitToken, has run before the node is populated. Every
            // constructor repeats this read.
            _ = InitToken;
            Skewed = skewed;
            By = by;
            ColumnList = columnList;
            On = on;
            OnValues = onValues;
            StoredAs = storedAs;
        }

        /// <summary>
        /// Same validation as the constructor above, but it carries a source location, which goes
        /// to the protected constructor below and then to the base with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvSkewedBy(HvKeyword skewed, SqlKeyword by, SqlColumnNameList columnList, SqlKeyword on, Sequence<SqlExpr, SqlComma> onValues, Option<HvStored> storedAs, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(skewed, by, columnList, on, onValues) ? skewed : null, by, columnList, on, onValues, storedAs)
        { }


        [ExcludeFromCodeCoverage]
        protected HvSkewedBy(ref LocationInfo locationInfo, HvKeyword skewed, SqlKeyword by, SqlColumnNameList columnList, SqlKeyword on, Sequence<SqlExpr, SqlComma> onValues, Option<HvStored> storedAs)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Skewed = skewed;
            By = by;
            ColumnList = columnList;
            On = on;
            OnValues = onValues;
            StoredAs = storedAs;
        }

        /// <summary>
        /// Error constructor that leaves every member field at its default, so slot access on such
        /// a node yields null children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvSkewedBy(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        #endregion
        #region Internal constructors takes PlainAtoms to fail parsing.
        /// <summary>
        /// Builds an error node from raw atoms when parsing fails. NodeFactory.CreateErrorNode uses
        /// it and the location-only overload below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal HvSkewedBy(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal HvSkewedBy(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected HvSkewedBy(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #endregion
        [ExcludeFromCodeCoverage]
        protected override int AstType => HvConstants.SkewedBy;
        #region Slot management:
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices follow the clause order, 0 to 5, and must stay in step with SlotCount
            // and with the serializer's write order. The last two slots are filled by the Sequence
            // and the Option themselves rather than through slot.Fill, because they are container
            // types.
            switch (index)
            {
                case 0: return slot.Fill(Skewed);
                case 1: return slot.Fill(By);
                case 2: return slot.Fill(ColumnList);
                case 3: return slot.Fill(On);
                case 4: return OnValues.Fill(ref slot);
                case 5: return StoredAs.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;
        #endregion Slot management
        static Factory<HvSkewedBy, Builder> factory;
        [ExcludeFromCodeCoverage]
        public new static Factory<HvSkewedBy, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public HvSkewedBy Copy(SqlColumnNameList columnList = null, Sequence<SqlExpr, SqlComma> onValues = null, Option<HvStored>? storedAs = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps this node's current value. storedAs is a nullable Option, so
            // leaving it unset keeps StoredAs, while passing an empty Option clears the stored
            // clause. The keyword tokens are always reused from this node. TrackCopy then links
            // the copy to the optional tracker token source.
            var copy = HvEmit.Instance.CreateSkewedBy(Skewed, By, columnList ?? ColumnList, On, onValues ?? OnValues, storedAs.HasValue ? storedAs.Value : StoredAs);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to every child, keywords included, and rebuilds the node
            // through HvEmit. Each Apply call is typed to the member's declared type.
            return HvEmit.Instance.CreateSkewedBy(
                ctx.Apply<HvKeyword>(Skewed),
                ctx.Apply<SqlKeyword>(By),
                ctx.Apply<SqlColumnNameList>(ColumnList),
                ctx.Apply<SqlKeyword>(On),
                ctx.Apply<SqlExpr, SqlComma>(OnValues),
                ctx.Apply<HvStored>(StoredAs));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => HvLanguageServices.Instance;

        static HvSkewedBy()
        {
            InitToken = HvLanguageServices.InitToken;
        }

        #region Factory
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<HvSkewedBy, Builder>
        {
            protected override HvSkewedBy CreateErrorNode(ref LocationInfo location)
            {
                // Both CreateErrorNode overloads forward to the error constructors. CreateBuilder
                // wraps an existing node, so the builder starts from that node's values.
                return new HvSkewedBy(ref location);
            }
            protected override HvSkewedBy CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvSkewedBy(text);
            }
            public override Builder CreateBuilder(HvSkewedBy node)
            {
                var builder = new Builder(node);
                return builder;
            }
        }
        #endregion Factory

        #region Serializer
        /// <summary>
        /// Identifier that the Serializer returns as its Key.
        /// </summary>
        const long uniqueKey = 639276723729397796L;

        /// <summary>
        /// Implementation of <see cref="ISerializerDelegate"/> to serialize code objects.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<HvSkewedBy>
        {
            /// <summary>
            /// The unique identifier of the custom serializer.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Serialization of AST nodes.
            /// </summary>
            protected override void WriteChildren(HvSkewedBy node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject exactly. Four single
                // nodes are written through ctx, then the sequence and the option serialize
                // themselves.
                ctx.Write(node.Skewed);
                ctx.Write(node.By);
                ctx.Write(node.ColumnList);
                ctx.Write(node.On);
                node.OnValues.Serialize(ctx);
                node.StoredAs.Serialize(ctx);
            }

            protected override HvSkewedBy CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {

                // Reads back in the same order as WriteChildren and passes 0 to reach the
                // non-validating protected constructor.
                return new HvSkewedBy(
                    (HvKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlColumnNameList)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    Sequence<SqlExpr, SqlComma>.Read(ctx),
                    Option<HvStored>.Read(ctx),
                    0);
            }
        }
        #endregion Serializer

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<HvSkewedBy>
        {
            Member<SqlColumnNameList> columnList;
            Sequence<SqlExpr, SqlComma> onValues;
            SequenceBuilder<SqlExpr, SqlComma> onValuesBuilder;
            Member<HvStored> storedAs;

            /// <summary>
            /// Only the editable members are captured from the origin. The keywords are taken from
            /// the origin again in Copy. storedAs is set only when the origin's Option has a value,
            /// so an empty Option leaves the member unset.
            /// </summary>
            public Builder(HvSkewedBy origin = default(HvSkewedBy))
                : base(origin)
            {
                if (null != origin)
                {
                    columnList.Value = origin.ColumnList;
                    onValues = origin.OnValues;
                    if (origin.StoredAs.HasValue)
                        storedAs.Value = origin.StoredAs.Value;
                }
            }
            public override int TypeId => HvConstants.SkewedBy;
            #region ColumnList:
            public SqlColumnNameList ColumnList
            {
                get { return columnList.Value; }
                // A null column list is rejected at once instead of failing later in BuildImpl.
                set { columnList.SetValue(value ?? throw new ArgumentNullException("value", "ColumnList value can't be null."), this); }
            }

            public TBuilder GetColumnListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlColumnNameList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // GetBuilder works on the columnList member by reference, so the nested builder it
                // returns is stored in this builder's own field.
                return GetBuilder(factory, ref columnList);
            }

            public SqlColumnNameList.Builder GetColumnListBuilder()
            {
                return GetColumnListBuilder(SqlColumnNameList.Factory);
            }

            public void SetColumnListBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlColumnNameList
            {
                columnList.SetBuilder(builder, this);
            }

            public MemberProxy<SqlColumnNameList> GetColumnListSlot()
            {
                // The proxy reads and writes the columnList field through a ref-returning lambda,
                // so edits made through the proxy land in this builder.
                return CreateMemberProxy(this, it => ref it.columnList);
            }

            #endregion
            #region OnValues:
            public SequenceBuilder<SqlExpr, SqlComma> OnValuesBuilder
            {
                get
                {
                    // The sequence builder is created lazily from the current onValues. The
                    // OnValues setter discards it, so the next access starts from the newly
                    // assigned sequence rather than from stale edits.
                    return onValuesBuilder
                        ?? (onValuesBuilder = CreateSequenceBuilder(onValues));
                }
            }

            public Sequence<SqlExpr, SqlComma> OnValues
            {
                get { return onValues; }
                // SetModified marks the builder as changed when a whole sequence is assigned
                // directly.
                set { onValues = value; SetModified(); onValuesBuilder = null; }
            }
            #endregion
            #region StoredAs:
            public HvStored StoredAs
            {
                get { return storedAs.Value; }
                set { storedAs.SetValue(value, this); }
            }

            public TBuilder GetStoredAsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : HvStored
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Same pattern as the column list. A child builder obtained here takes precedence
                // over StoredAs when BuildImpl runs.
                return GetBuilder(factory, ref storedAs);
            }

            public void SetStoredAsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : HvStored
            {
                storedAs.SetBuilder(builder, this);
            }

            public MemberProxy<HvStored> GetStoredAsSlot()
            {
                return CreateMemberProxy(this, it => ref it.storedAs);
            }

            #endregion
            protected override HvSkewedBy BuildImpl()
            {
                // With an origin, the node is built by copying the origin. For each member, a
                // pending child builder's output is preferred over the stored value, and the
                // original keywords are kept.
                if (null != Origin)
                    return Origin.Copy(
                        columnList.Builder?.Build() ?? columnList.Value,
                        onValuesBuilder?.Build() ?? onValues,
                        Option.New(storedAs.Builder?.Build() ?? storedAs.Value),
                        CopyTrackerToken
                        );

                try
                {
                    // Without an origin, the node comes from HvEmit.SkewedBy along with the
                    // builder's comments. Any ArgumentNullException raised for an unset member is
                    // rethrown as the builder's missing-member exception.
                    return HvEmit.Instance.SkewedBy(
                                columnList.Builder?.Build() ?? columnList.Value,
                                onValuesBuilder?.Build() ?? onValues,
                                storedAs.Builder?.Build() ?? storedAs.Value,
                                Comments);

                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
