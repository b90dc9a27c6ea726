/*
 * Models a DB2 SET DATA TYPE column alteration as an immutable tree node with three keyword tokens
 * and a data type. Public constructors run MemberValidation before chaining to protected
 * constructors that assign the fields. The nested NodeFactory makes error nodes from a location or
 * raw text. GetSlot, SlotCount and the Serializer all expose the four children in the same fixed
 * order, and Copy and Replace rebuild nodes through Db2Emit. The nested Builder edits only the
 * data type and, when it has an origin node, rebuilds from that origin through Copy.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast {
    public class Db2ColumnAlterationSetDataType : SqlAlterColumnAction, IDb2Ast {

        #region Constructors

        /// <summary>
        /// MemberValidation runs inside the chained argument list, so it checks every member before
        /// any constructor body runs. It returns true or throws, so set is always passed on. The
        /// trailing 0 picks the overload that assigns the fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2ColumnAlterationSetDataType(
            SqlKeyword set,
            SqlKeyword data,
            SqlKeyword type,
            SqlDataType dataType
        ) : this(
            MemberValidation(set, data, type, dataType) ? set : null,
            data,
            type,
            dataType,
            0
        ) {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
            SqlKeyword set,
            SqlKeyword data,
            SqlKeyword type,
            SqlDataType dataType
        ) {
            // Null checks run in member order, so the first null member is the one reported. For
            // example, if both data and dataType are null, the exception names "Data".
            string argumentNull =
                set is null ? "Set" :
                data is null ? "Data" :
                type is null ? "Type" :
                dataType is null ? "DataType" :
                null;
            if (argumentNull is null) return true;
            throw new ArgumentNullException(argumentNull, "Db2ColumnAlterationSetDataType must not contain null members.");
        }

        /// <summary>
        /// __filler exists only to give this overload a different signature from the public
        /// four-argument one; its value is ignored. Fields are assigned without validation, which
        /// lets the Serializer rebuild nodes directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ColumnAlterationSetDataType(
          SqlKeyword set,
          SqlKeyword data,
          SqlKeyword type,
          SqlDataType dataType,
          int __filler
        ) : base(0) {
            // Reads the static token and discards the value.
            _ = InitToken;
            this.Set = set;
            this.Data = data;
            this.Type = type;
            this.DataType = dataType;
        }

        [ExcludeFromCodeCoverage]
        internal Db2ColumnAlterationSetDataType(
            SqlKeyword set,
            SqlKeyword data,
            SqlKeyword type,
            SqlDataType dataType,
            ref LocationInfo locationInfo
        ) : this(
            ref locationInfo,
            MemberValidation(set, data, type, dataType) ? set : null,
            data,
            type,
            dataType
        ) {
        }

        /// <summary>
        /// Reached from the validating location constructor, so it assumes non-null members and
        /// always marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ColumnAlterationSetDataType(
            ref LocationInfo locationInfo,
            SqlKeyword set,
            SqlKeyword data,
            SqlKeyword type,
            SqlDataType dataType
        ) : base(ref locationInfo, isError: false) {
            _ = InitToken;
            this.Set = set;
            this.Data = data;
            this.Type = type;
            this.DataType = dataType;
        }

        /// <summary>
        /// Sets only location and the error flag; Set, Data, Type and DataType stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ColumnAlterationSetDataType(
            ref LocationInfo locationInfo,
            bool isError
        ) : base(ref locationInfo, isError) {
            _ = InitToken;
        }

        /// <summary>
        /// Builds a node from raw text, leaving all four members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2ColumnAlterationSetDataType(
            Sequence<PlainAtom> text
        ) : base(text) {
            _ = InitToken;
        }

        /// <summary>
        /// Always creates an error node; NodeFactory.CreateErrorNode uses it when parsing fails at
        /// a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2ColumnAlterationSetDataType(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected Db2ColumnAlterationSetDataType(PlainAtom node) : base(node) {
            _ = InitToken;
        }

        #endregion

        #region NodeFactory

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<Db2ColumnAlterationSetDataType, Builder> {

            protected override Db2ColumnAlterationSetDataType CreateErrorNode(ref LocationInfo location) {
                return new Db2ColumnAlterationSetDataType(ref location);
            }
            protected override Db2ColumnAlterationSetDataType CreateErrorNode(Sequence<PlainAtom> text) {
                return new Db2ColumnAlterationSetDataType(text);
            }

            public override Builder CreateBuilder(Db2ColumnAlterationSetDataType node) {
                return new Builder(node);
            }

        }

        #endregion

        #region Tree methods

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.ColumnAlterationSetDataType;

        /// <summary>
        /// Index 0 is Set, 1 is Data, 2 is Type and 3 is DataType. Any other index, such as 4 or
        /// -1, throws ArgumentException. This order must stay in step with SlotCount and the
        /// Serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            return index switch {
                0 => slot.Fill(Set),
                1 => slot.Fill(Data),
                2 => slot.Fill(Type),
                3 => slot.Fill(DataType),
                _ => throw new ArgumentException("Index out of bounds")
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        #endregion

        #region Properties

        public readonly SqlKeyword Set;
        public readonly SqlKeyword Data;
        public readonly SqlKeyword Type;
        public readonly SqlDataType DataType;

        /// <summary>
        /// Creates the factory on first access and then returns the cached static instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2ColumnAlterationSetDataType, Builder> Factory
            => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// The three keywords are always kept. A null dataType argument keeps the current DataType,
        /// so Copy() with no arguments clones the node. TrackCopy then records the new node against
        /// this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2ColumnAlterationSetDataType Copy(
            SqlDataType dataType = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        ) {
            var result = Db2Emit.Instance.CreateColumnAlterationSetDataType(Set, Data, Type, dataType ?? DataType);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Passes each of the four children through ctx and builds a new node from the results, so
        /// children that ctx does not change are reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return Db2Emit.Instance.CreateColumnAlterationSetDataType(
                ctx.Apply(Set),
                ctx.Apply(Data),
                ctx.Apply(Type),
                ctx.Apply(DataType)
            );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => Db2LanguageServices.Instance;

        #endregion

        #region Factory handling

        public const string NodeName = "ColumnAlterationSetDataType";
        /// <summary>
        /// Returned as the Serializer's Key, so it must not change once data has been serialized
        /// with it.
        /// </summary>
        const long uniqueKey = 639276723739925100L;

        static readonly Nil InitToken;

        static NodeFactory factory;

        /// <summary>
        /// Reading Db2LanguageServices.InitToken forces that type to initialize before the first
        /// node of this type exists.
        /// </summary>
        static Db2ColumnAlterationSetDataType() {
            InitToken = Db2LanguageServices.InitToken;
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so it is found by composition rather
        /// than by direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2ColumnAlterationSetDataType> {

            public override long Key => uniqueKey;

            protected override void WriteChildren(
                Db2ColumnAlterationSetDataType node,
                SerializerContext ctx
            ) {
                ctx.Write(node.Set);
                ctx.Write(node.Data);
                ctx.Write(node.Type);
                ctx.Write(node.DataType);
            }

            /// <summary>
            /// Reads the children in the order WriteChildren wrote them. It uses the __filler
            /// overload, so members are not null-checked here.
            /// </summary>
            protected override Db2ColumnAlterationSetDataType CreateObject(SerializerContext ctx) {
                return new Db2ColumnAlterationSetDataType(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlDataType)ctx.Read(),
                    0
                );
            }

        }

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2ColumnAlterationSetDataType> {

            #region Constructors

            /// <summary>
            /// Only DataType is copied from the origin; the keywords come back through Origin.Copy
            /// when the builder builds.
            /// </summary>
            public Builder(Db2ColumnAlterationSetDataType origin = null) : base(origin) {
                if (origin is not null) {
                    dataType.Value = origin.DataType;
                }
            }

            #endregion

            #region Properties

            public override int TypeId => Db2Constants.ColumnAlterationSetDataType;

            BaseBuilder.Member<SqlDataType> dataType;
            public SqlDataType DataType {
                get => dataType.Value;
                // Rejects null at once, so a missing data type can only come from a builder that
                // was never set.
                set => dataType.SetValue(value ?? throw new ArgumentNullException("value", "DataType value can't be null."), this);
            }

            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataType
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref dataType);
            }
            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDataType {
                dataType.SetBuilder(builder, this);
            }
            /// <summary>
            /// The static lambda returns a ref to the builder's own field, so the proxy reads and
            /// writes that member directly.
            /// </summary>
            public MemberProxy<SqlDataType> GetDataTypeSlot() {
                return CreateMemberProxy(this, static(Builder builder) => ref builder.dataType);
            }

            #endregion

            #region BuildImpl

            /// <summary>
            /// With an origin, a null data type falls through Copy to the origin's DataType.
            /// Without one, Db2Emit receives only the data type and Comments. Its
            /// ArgumentNullException is turned into a missing-member exception.
            /// </summary>
            protected override Db2ColumnAlterationSetDataType BuildImpl() {
                if (Origin is not null) {
                    return Origin.Copy(
                        dataType.GetValue(),
                        CopyTrackerToken);
                }
                try {
                    return Db2Emit.Instance.ColumnAlterationSetDataType(
                        dataType.GetValue(),
                        Comments
                    );
                } catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }

            #endregion

        }

        #endregion

    }

}
