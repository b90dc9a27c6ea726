/*
 * Models a DB2 ROW data type as an immutable syntax node. It holds the ROW keyword and one
 * row-type child, which is either a parenthesized typed column list or an anchored data type
 * wrapped in a Choice; Value reports a struct SQL type. The internal constructors reject a null
 * keyword or a choice with no value, then chain to protected overloads that only store fields.
 * GetSlot and the nested Serializer let the choice fill its own slot and serialize itself. The
 * nested Builder edits the row type directly or through a lazily created choice builder, then
 * copies an origin or calls Db2Emit.
 */
using System;
using System.Collections.Immutable;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class Db2RowDataType : SqlDataType
    {
        public const string NodeName = "RowDataType";

        #region Children

        public readonly SqlKeyword Row;
        /// <summary>
        /// Wraps whichever of the two alternatives follows the ROW keyword.
        /// </summary>
        public readonly Choice<Db2ParenthesizedTypedColumnList, Db2AnchoredDataType> RowType;

        #endregion

        private static readonly Nil InitToken;

        static Db2RowDataType()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        #region Constructors

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2RowDataType(
            SqlKeyword row,
            Choice<Db2ParenthesizedTypedColumnList, Db2AnchoredDataType> rowType
        )
            : this(MemberValidation(row, rowType) ? row : null, rowType, 0)
        {

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword row,
            Choice<Db2ParenthesizedTypedColumnList, Db2AnchoredDataType> rowType
        )
        {
            // Reports the first missing child, checking the keyword before the row type. The row
            // type counts as missing when the choice's Value is null. For example, a null keyword
            // together with an empty choice reports only "Row".
            switch (
                row == null
                    ? "Row"
                    : rowType.Value == null
                            ? "RowType"
                            : null
            )
            {
                case null:
                    break;

                case var memberName:
                {
                    throw new ArgumentNullException(
                        memberName,
                        $"{nameof(Db2RowDataType)} must not contain null members."
                    );
                }
            }

            return true;
        }

        /// <summary>
        /// Storing overload with no checks. __filler only makes its signature distinct. The
        /// serializer calls it directly, so deserialized nodes skip MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2RowDataType(
            SqlKeyword row,
            Choice<Db2ParenthesizedTypedColumnList, Db2AnchoredDataType> rowType,
            int __filler
        )
            : base(0)
        {
            _ = InitToken;

            this.Row = row;
            this.RowType = rowType;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2RowDataType(
            SqlKeyword row,
            Choice<Db2ParenthesizedTypedColumnList, Db2AnchoredDataType> rowType,
            ref LocationInfo locationInfo
        )
            : this(ref locationInfo, MemberValidation(row, rowType) ? row : null, rowType)
        {
        }

        /// <summary>
        /// Location-aware storing overload. It passes false for the flag that the overload below
        /// forwards as isError.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2RowDataType(
            ref LocationInfo locationInfo,
            SqlKeyword row,
            Choice<Db2ParenthesizedTypedColumnList, Db2AnchoredDataType> rowType
        )
            : base(ref locationInfo, false)
        {
            _ = InitToken;

            this.Row = row;
            this.RowType = rowType;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2RowDataType(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;

        }

        /// <summary>
        /// Error node made from raw text by NodeFactory. Neither child field is assigned here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2RowDataType(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;

        }

        /// <summary>
        /// Error node made from a location by NodeFactory. It passes true for that isError flag,
        /// leaving Row null and RowType at its default.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2RowDataType(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2RowDataType(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.RowDataType; } }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the keyword. For index 1 the choice fills the slot with whichever
            // alternative it holds, so GetSlot needs no separate case per alternative.
            switch (index)
            {
                case 0: return slot.Fill((Atom)this.Row);
                case 1: return this.RowType.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must equal the two indexes that GetSlot handles.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
#pragma warning disable CS8825 // Return type must be at least as visible as 'Operation<IAstNode>' due to the relaxed override compatibility in C# 9 - 12
        public static Factory<Db2RowDataType, Builder> Factory
#pragma warning restore CS8825 // Return type must be at least as visible as 'Operation<IAstNode>' due to the relaxed override compatibility in C# 9 - 12
        {
            // Created on first access and kept in the static field below, so later reads return
            // that same instance.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<Db2RowDataType, Builder>
        {
            protected override Db2RowDataType CreateErrorNode(ref LocationInfo location) { return new Db2RowDataType(ref location); }
            protected override Db2RowDataType CreateErrorNode(Sequence<PlainAtom> text) { return new Db2RowDataType(text); }
            public override Builder CreateBuilder(Db2RowDataType node) { return new Builder(node); }
        }

        #region Serialization

        /// <summary>
        /// Reported by the serializer as its Key. Keep it stable and distinct from the keys of
        /// other node types.
        /// </summary>
        private const long uniqueKey = 639276723740284095L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2RowDataType>
        {
            public override long Key { get { return Db2RowDataType.uniqueKey; } }
            /// <summary>
            /// The keyword is written through the context, then the choice serializes itself.
            /// CreateObject reads the keyword first and then calls Choice.Read, so both sides must
            /// keep this order.
            /// </summary>
            protected override void WriteChildren(Db2RowDataType node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Row);
                node.RowType.Serialize(ctx);
            }

            protected override Db2RowDataType CreateObject(SerializerContext ctx)
            {
                // Rebuilds through the non-validating storing constructor.
                return new Db2RowDataType((SqlKeyword)ctx.Read(), Choice<Db2ParenthesizedTypedColumnList, Db2AnchoredDataType>.Read(ctx), 0);
            }
        }
        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2RowDataType Copy(
            Choice<Db2ParenthesizedTypedColumnList, Db2AnchoredDataType> rowType = default,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A choice whose Kind is None, which is what the default argument gives, keeps this
            // node's row type; any other choice replaces it. So Copy() clones the node as it is,
            // while Copy(rowType: c) swaps in c. The ROW keyword is always reused.
            var clone = Db2Emit.Instance.CreateRowDataType(this.Row, rowType.Kind == ChoiceKind.None ? this.RowType : rowType);

            this.TrackCopy(clone, trackerTokenSource);
            return clone;

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to the keyword and, through the two-type-argument
            // Apply, to the row-type choice, then rebuilds through Db2Emit.
            return Db2Emit.Instance.CreateRowDataType(
                ctx.Apply<SqlKeyword>(this.Row),
                ctx.Apply<Db2ParenthesizedTypedColumnList, Db2AnchoredDataType>(this.RowType)
                );
        }

        public override string GetName(NameFormat format)
        {
            // Returns the same text for every NameFormat.
            return "Row Data Type";
        }

        public override SqlType Value
        {
            get
            {
                return SqlType.Struct;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
        public class Builder : CompoundBuilder<Db2RowDataType>
        {

            #region Fields

            /// <summary>
            /// Current row type. It is seeded from the origin, replaced through RowType, or
            /// overwritten by BuildImpl with the built result of the choice builder.
            /// </summary>
            private Choice<Db2ParenthesizedTypedColumnList, Db2AnchoredDataType> rowType;
            /// <summary>
            /// Exists only once RowTypeBuilder has been read. While it exists, BuildImpl builds it
            /// and uses that result instead of the rowType field.
            /// </summary>
            private ChoiceBuilder<Db2ParenthesizedTypedColumnList, Db2AnchoredDataType> rowTypeBuilder;

            #endregion
            public Builder(Db2RowDataType origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.rowType = origin.RowType;
                    
                }

            }

            public override int TypeId => Db2Constants.RowDataType;

            public ChoiceBuilder<Db2ParenthesizedTypedColumnList, Db2AnchoredDataType> RowTypeBuilder
            {
                // The first read creates a choice builder seeded from the current rowType and
                // caches it.
                get { return rowTypeBuilder ?? (rowTypeBuilder = this.CreateChoiceBuilder(rowType)); }
            }
                
            public Choice<Db2ParenthesizedTypedColumnList, Db2AnchoredDataType> RowType
            {
                get
                {
                    return this.rowType;
                }
                set
                {
                    // A choice without a value is refused only when there is no origin. With an
                    // origin it is accepted.
                    if (value.Value == null && this.Origin == null)
                        throw new ArgumentNullException(nameof(value), "RowType value can't be null.");

                    this.rowType = value;
                    // Marks the builder modified, then drops any cached choice builder so that
                    // BuildImpl uses the value just assigned instead of rebuilding earlier edits.
                    SetModified();
                    this.rowTypeBuilder = null;
                }
            }
            protected override Db2RowDataType BuildImpl()
            {
                // With an origin, a pending choice builder is built first and its result is saved
                // into rowType. The origin is then copied with that row type, keeping the origin's
                // ROW keyword. A choice of kind None leaves the origin's row type in place,
                // because Copy treats it that way.
                if (Origin != null)
                    return Origin.Copy(rowType: rowTypeBuilder != null ? (rowType = rowTypeBuilder.Build()) : rowType, trackerTokenSource: this.CopyTrackerToken);

                try
                {
                    Db2Emit kw = Db2Emit.Instance;
                    // Without an origin, the same choice-builder step runs and Db2Emit.RowDataType
                    // creates the node from the row type and the builder's comments. No ROW
                    // keyword is passed from here.
                    return kw.RowDataType(rowType: rowTypeBuilder != null ? (rowType = rowTypeBuilder.Build()) : rowType, comments: this.Comments);


                }
                catch (ArgumentNullException e)
                {
                    // Any ArgumentNullException raised while creating the node is rethrown as the
                    // builder's missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
