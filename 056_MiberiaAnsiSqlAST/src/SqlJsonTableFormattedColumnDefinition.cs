/*
 * An immutable syntax-tree node for a formatted JSON table column: a column name, an optional data
 * type, the FORMAT and JSON keywords, an optional PATH keyword with a literal path, optional
 * wrapper and quotes behaviours, and a sequence of on-empty/on-error behaviours. It comes with a
 * lazily created factory, a serializer and a mutable Builder. Internal constructors validate the
 * required members and then chain to protected ones that only assign fields; the error-node
 * constructors leave every field unset. GetSlot, Replace and the serializer all walk the nine
 * children in the same fixed order. Builder gathers members, optionally starting from an origin
 * node, and BuildImpl either copies that origin or emits a fresh node.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// <para>Grammar</para>
    /// <para>&lt;json table specification&gt; ::= ...</para>
    /// <para>                                    | &lt;formatted column definition&gt; "JSON" [ PATH &lt;column path specification&gt; ]</para>
    /// <para>                                        [&lt;json column wrapper behavior&gt;] [&lt;json quotes behavior&gt;]</para>
    /// <para>                                        [&lt;json table on empty or error&gt; ...]</para>
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SqlJsonTableFormattedColumnDefinition : SqlJsonTableColumnDefinition 
    {
        /// <summary>
        /// Required member; the internal constructors reject null here through MemberValidation.
        /// </summary>
        public readonly SqlName ColumnName;
        public readonly Option<SqlDataType> DataType;

        /// <summary>
        /// Format and Json are required keyword tokens. Copy and the builder never change them;
        /// Copy always passes the current ones through.
        /// </summary>
        public readonly SqlKeyword Format;
        public readonly SqlKeyword Json;
        /// <summary>
        /// Optional keyword that Copy and the Builder expose only as a bool? flag rather than as a
        /// token.
        /// </summary>
        public readonly Option<SqlKeyword> Path;
        public readonly Option<SqlLiteralExpr> ColumnPathSpecification;
        public readonly Option<SqlJsonColumnWrapperBehavior> WrapperBehavior;
        public readonly Option<SqlJsonQuotesBehavior> QuotesBehavior;
        /// <summary>
        /// A Sequence rather than an Option, so it must itself be non-null; MemberValidation checks
        /// it with the other required members.
        /// </summary>
        public readonly Sequence<SqlJsonTableBehavior> OnEmptyError;
        /// <summary>
        /// Runs MemberValidation inside the constructor initializer, so a null required member
        /// throws before the base constructor runs. The ternary never yields default, because
        /// MemberValidation either returns true or throws. The trailing 0 selects the protected,
        /// unvalidated overload through its __filler parameter, since that overload otherwise has
        /// the same parameter list.
        /// </summary>
        internal SqlJsonTableFormattedColumnDefinition(SqlName columnName, Option<SqlDataType> dataType, SqlKeyword format, SqlKeyword json, Option<SqlKeyword> path, Option<SqlLiteralExpr> columnPathSpecification, Option<SqlJsonColumnWrapperBehavior> wrapperBehavior, Option<SqlJsonQuotesBehavior> quotesBehavior, Sequence<SqlJsonTableBehavior> onEmptyError) : this(MemberValidation(columnName, format, json, onEmptyError) ? columnName : default, dataType, format, json, path, columnPathSpecification, wrapperBehavior, quotesBehavior, onEmptyError, 0)
        { }
        /// <summary>
        /// Names only the first null member, checked in the order ColumnName, Format, Json,
        /// OnEmptyError. For example, with both format and json null, the exception names Format.
        /// Option members are not checked. It returns true so it can sit inside a
        /// constructor-initializer expression.
        /// </summary>
        private static bool MemberValidation(SqlName columnName, SqlKeyword format, SqlKeyword json, Sequence<SqlJsonTableBehavior> onEmptyError)
        {
            var message = columnName is null ? nameof(ColumnName) : format is null ? nameof(Format) : json is null ? nameof(Json) : onEmptyError is null ? nameof(OnEmptyError) : null;
            if (message is not null) throw new System.ArgumentNullException(message, $"{nameof(SqlJsonTableFormattedColumnDefinition)} must not contain null members.");
            return true;
        }
        /// <summary>
        /// Assigns fields without validation; the deserializer reaches this overload by passing 0
        /// for __filler.
        /// </summary>
        protected SqlJsonTableFormattedColumnDefinition(SqlName columnName, Option<SqlDataType> dataType, SqlKeyword format, SqlKeyword json, Option<SqlKeyword> path, Option<SqlLiteralExpr> columnPathSpecification, Option<SqlJsonColumnWrapperBehavior> wrapperBehavior, Option<SqlJsonQuotesBehavior> quotesBehavior, Sequence<SqlJsonTableBehavior> onEmptyError, int __filler) : base(0)
        {
            ColumnName = columnName;
            DataType = dataType;
            Format = format;
            Json = json;
            Path = path;
            ColumnPathSpecification = columnPathSpecification;
            WrapperBehavior = wrapperBehavior;
            QuotesBehavior = quotesBehavior;
            OnEmptyError = onEmptyError;
        }

        /// <summary>
        /// Same validation as the other internal constructor, but it forwards the source location
        /// by ref to the location-aware protected overload.
        /// </summary>
        internal SqlJsonTableFormattedColumnDefinition(SqlName columnName, Option<SqlDataType> dataType, SqlKeyword format, SqlKeyword json, Option<SqlKeyword> path, Option<SqlLiteralExpr> columnPathSpecification, Option<SqlJsonColumnWrapperBehavior> wrapperBehavior, Option<SqlJsonQuotesBehavior> quotesBehavior, Sequence<SqlJsonTableBehavior> onEmptyError, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(columnName, format, json, onEmptyError) ? columnName : default, dataType, format, json, path, columnPathSpecification, wrapperBehavior, quotesBehavior, onEmptyError) { }

        /// <summary>
        /// Passes false for the base isError flag, marking this as a regular node rather than an
        /// error node.
        /// </summary>
        protected SqlJsonTableFormattedColumnDefinition(ref LocationInfo locationInfo, SqlName columnName, Option<SqlDataType> dataType, SqlKeyword format, SqlKeyword json, Option<SqlKeyword> path, Option<SqlLiteralExpr> columnPathSpecification, Option<SqlJsonColumnWrapperBehavior> wrapperBehavior, Option<SqlJsonQuotesBehavior> quotesBehavior, Sequence<SqlJsonTableBehavior> onEmptyError) : base(ref locationInfo, false)
        {
            ColumnName = columnName;
            DataType = dataType;
            Format = format;
            Json = json;
            Path = path;
            ColumnPathSpecification = columnPathSpecification;
            WrapperBehavior = wrapperBehavior;
            QuotesBehavior = quotesBehavior;
            OnEmptyError = onEmptyError;
        }
        /// <summary>
        /// Error-node constructors set no fields, so ColumnName, Format, Json and OnEmptyError stay
        /// null and the Options stay at their default.
        /// </summary>
        protected SqlJsonTableFormattedColumnDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        protected internal SqlJsonTableFormattedColumnDefinition(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Location-only form used by the factory for error nodes; it sets isError to true.
        /// </summary>
        protected internal SqlJsonTableFormattedColumnDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        protected SqlJsonTableFormattedColumnDefinition(PlainAtom node) : base(node) { }
        /// <summary>
        /// Builder.TypeId below returns the same constant, tying builders to this node kind.
        /// </summary>
        protected override int AstType => SqlConstants.JsonTableFormattedColumnDefinition;
        /// <summary>
        /// Maps slot indices 0 to 8 onto the children in field-declaration order. Optional and
        /// sequence members fill the slot through their own Fill, and required members go through
        /// slot.Fill. Any other index throws ArgumentException, so the range must agree with
        /// SlotCount.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            return index switch
            {
                0 => slot.Fill(ColumnName),
                1 => DataType.Fill(ref slot),
                2 => slot.Fill(Format),
                3 => slot.Fill(Json),
                4 => Path.Fill(ref slot),
                5 => ColumnPathSpecification.Fill(ref slot),
                6 => WrapperBehavior.Fill(ref slot),
                7 => QuotesBehavior.Fill(ref slot),
                8 => OnEmptyError.Fill(ref slot),
                _ => throw new System.ArgumentException("Index out of bounds"),
            };
        }
        /// <summary>
        /// Must equal the number of index cases in GetSlot.
        /// </summary>
        protected override int SlotCount => 9;
        public const string NodeName = "JsonTableFormattedColumnDefinition";
        private static NodeFactory factory;


        /// <summary>
        /// The factory is built on first access and reused from then on.
        /// </summary>
        public static Factory<SqlJsonTableFormattedColumnDefinition, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// A null argument keeps the current member. Because the Option parameters are nullable,
        /// passing an explicit empty Option clears that member. path works as a three-way flag:
        /// null keeps Path, true sets the PATH keyword, and false removes it. For example,
        /// Copy(path: false) on a node with PATH returns a node without it and with everything else
        /// the same. The new node is then registered through TrackCopy.
        /// </summary>
        public SqlJsonTableFormattedColumnDefinition Copy(SqlName columnName = null, Option<SqlDataType>? dataType = null, bool? path = null, Option<SqlLiteralExpr>? columnPathSpecification = null, Option<SqlJsonColumnWrapperBehavior>? wrapperBehavior = null, Option<SqlJsonQuotesBehavior>? quotesBehavior = null, Sequence<SqlJsonTableBehavior> onEmptyError = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SqlEmit.Instance.CreateJsonTableFormattedColumnDefinition(columnName ?? ColumnName, dataType ?? DataType, Format, Json, path.HasValue ? (path.Value ? Keyword.Path : Option.Empty) : Path, columnPathSpecification ?? ColumnPathSpecification, wrapperBehavior ?? WrapperBehavior, quotesBehavior ?? QuotesBehavior, onEmptyError ?? OnEmptyError);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        /// <summary>
        /// Applies the replacer context to each of the nine children in slot order and emits a new
        /// node from the results.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateJsonTableFormattedColumnDefinition(ctx.Apply(ColumnName), ctx.Apply(DataType), ctx.Apply(Format), ctx.Apply(Json), ctx.Apply(Path), ctx.Apply(ColumnPathSpecification), ctx.Apply(WrapperBehavior), ctx.Apply(QuotesBehavior), ctx.Apply(OnEmptyError));
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlJsonTableFormattedColumnDefinition, Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads produce nodes with no members set, one from a source
            /// location and one from raw text atoms.
            /// </summary>
            protected override SqlJsonTableFormattedColumnDefinition CreateErrorNode(ref LocationInfo location) => new SqlJsonTableFormattedColumnDefinition(ref location);
            protected override SqlJsonTableFormattedColumnDefinition CreateErrorNode(Sequence<PlainAtom> text) => new SqlJsonTableFormattedColumnDefinition(text);
            public override Builder CreateBuilder(SqlJsonTableFormattedColumnDefinition node) => new Builder(node);
        }
        /// <summary>
        /// Exported as an ISerializerDelegate so MEF composition can discover it.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SqlJsonTableFormattedColumnDefinition>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order must match the read order in CreateObject exactly, or deserialized
            /// members land in the wrong fields.
            /// </summary>
            protected override void WriteChildren(SqlJsonTableFormattedColumnDefinition node, SerializerContext ctx)
            {
                ctx.Write(node.ColumnName);
                node.DataType.Serialize(ctx);
                ctx.Write(node.Format);
                ctx.Write(node.Json);
                node.Path.Serialize(ctx);
                node.ColumnPathSpecification.Serialize(ctx);
                node.WrapperBehavior.Serialize(ctx);
                node.QuotesBehavior.Serialize(ctx);
                node.OnEmptyError.Serialize(ctx);
            }
            protected override SqlJsonTableFormattedColumnDefinition CreateObject(SerializerContext ctx)
            {
                // Reads the members in WriteChildren order and uses the __filler overload, so
                // deserialization skips the null checks.
                return new SqlJsonTableFormattedColumnDefinition((SqlName)ctx.Read(), Option<SqlDataType>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlLiteralExpr>.Read(ctx), Option<SqlJsonColumnWrapperBehavior>.Read(ctx), Option<SqlJsonQuotesBehavior>.Read(ctx), Sequence<SqlJsonTableBehavior>.Read(ctx), 0);
            }
        }
        /// <summary>
        /// Returned as Key by the serializer.
        /// </summary>
        private const long uniqueKey = 639276723485955600L;
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlJsonTableFormattedColumnDefinition>
        {
            /// <summary>
            /// Each Member holds either a plain value or a nested builder; BuildImpl prefers the
            /// builder's result when one is set.
            /// </summary>
            private Member<SqlName> columnName;
            private Member<SqlDataType> dataType;
            /// <summary>
            /// Three-way flag with the same meaning as Copy's path argument, rather than the
            /// keyword token itself.
            /// </summary>
            private bool? path;
            private Member<SqlLiteralExpr> columnPathSpecification;
            private Member<SqlJsonColumnWrapperBehavior> wrapperBehavior;
            private Member<SqlJsonQuotesBehavior> quotesBehavior;
            private Sequence<SqlJsonTableBehavior> onEmptyError;
            private SequenceBuilder<SqlJsonTableBehavior> onEmptyErrorBuilder;
            /// <summary>
            /// With an origin, the required members and any present optional members are copied in.
            /// Absent optional members stay unset.
            /// </summary>
            public Builder(SqlJsonTableFormattedColumnDefinition origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    columnName.Value = origin.ColumnName;
                    if (origin.DataType.HasValue) dataType.Value = origin.DataType.Value;
                    // This yields true whenever the origin has Path; otherwise path stays null,
                    // which Copy treats as keeping the origin's (absent) Path.
                    if (origin.Path.HasValue) path = origin.Path.HasValue;
                    if (origin.ColumnPathSpecification.HasValue) columnPathSpecification.Value = origin.ColumnPathSpecification.Value;
                    if (origin.WrapperBehavior.HasValue) wrapperBehavior.Value = origin.WrapperBehavior.Value;
                    if (origin.QuotesBehavior.HasValue) quotesBehavior.Value = origin.QuotesBehavior.Value;
                    onEmptyError = origin.OnEmptyError;
                }
            }
            public override int TypeId => SqlConstants.JsonTableFormattedColumnDefinition;
            public SqlName ColumnName
            {
                get => columnName.Value;
                // Unlike the optional members, ColumnName rejects null at assignment.
                set => columnName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(ColumnName)} value can't be null."), this);
            }
            /// <summary>
            /// Returns a nested builder for the column name created by the given factory, held in
            /// the columnName member.
            /// </summary>
            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref columnName);
            public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
                => columnName.SetBuilder(builder, this);
            /// <summary>
            /// Exposes the columnName member by ref so callers can read or replace its value or
            /// builder in place.
            /// </summary>
            public MemberProxy<SqlName> GetColumnNameSlot()
                => CreateMemberProxy(this, static builder => ref builder.columnName);
            public SqlDataType DataType
            {
                get => dataType.Value;
                set => dataType.SetValue(value, this);
            }
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref dataType);
            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
                => dataType.SetBuilder(builder, this);
            public MemberProxy<SqlDataType> GetDataTypeSlot()
                => CreateMemberProxy(this, static builder => ref builder.dataType);
            /// <summary>
            /// null means unspecified, true adds the PATH keyword and false omits it. SetModified
            /// records the change.
            /// </summary>
            public bool? Path
            {
                get => path;
                set { path = value; SetModified(); }
            }
            public SqlLiteralExpr ColumnPathSpecification
            {
                get => columnPathSpecification.Value;
                set => columnPathSpecification.SetValue(value, this);
            }
            public TBuilder GetColumnPathSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref columnPathSpecification);
            public void SetColumnPathSpecificationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
                => columnPathSpecification.SetBuilder(builder, this);
            public MemberProxy<SqlLiteralExpr> GetColumnPathSpecificationSlot()
                => CreateMemberProxy(this, static builder => ref builder.columnPathSpecification);
            public SqlJsonColumnWrapperBehavior WrapperBehavior
            {
                get => wrapperBehavior.Value;
                set => wrapperBehavior.SetValue(value, this);
            }
            public TBuilder GetWrapperBehaviorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlJsonColumnWrapperBehavior where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref wrapperBehavior);
            public void SetWrapperBehaviorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlJsonColumnWrapperBehavior
                => wrapperBehavior.SetBuilder(builder, this);
            public MemberProxy<SqlJsonColumnWrapperBehavior> GetWrapperBehaviorSlot()
                => CreateMemberProxy(this, static builder => ref builder.wrapperBehavior);
            public SqlJsonQuotesBehavior QuotesBehavior
            {
                get => quotesBehavior.Value;
                set => quotesBehavior.SetValue(value, this);
            }
            public TBuilder GetQuotesBehaviorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlJsonQuotesBehavior where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref quotesBehavior);
            public void SetQuotesBehaviorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlJsonQuotesBehavior
                => quotesBehavior.SetBuilder(builder, this);
            public MemberProxy<SqlJsonQuotesBehavior> GetQuotesBehaviorSlot()
                => CreateMemberProxy(this, static builder => ref builder.quotesBehavior);
            /// <summary>
            /// Created lazily from the current OnEmptyError sequence; at build time its result
            /// takes precedence over the stored sequence.
            /// </summary>
            public SequenceBuilder<SqlJsonTableBehavior> OnEmptyErrorBuilder => onEmptyErrorBuilder ?? (onEmptyErrorBuilder = CreateSequenceBuilder(onEmptyError));
            public Sequence<SqlJsonTableBehavior> OnEmptyError
            {
                get => onEmptyError;
                // Dropping the sequence builder makes sure a builder made from the old sequence
                // does not override the newly assigned value at build time.
                set { onEmptyError = value; SetModified(); onEmptyErrorBuilder = null; }
            }
            /// <summary>
            /// With an origin, building goes through Origin.Copy, wrapping each optional result in
            /// Option.New and passing the copy-tracker token. Without one, building calls the emit
            /// factory directly, passes the builder's Comments, and turns an ArgumentNullException
            /// into a missing-member exception. In both paths each member takes a nested builder's
            /// output over its stored value.
            /// </summary>
            protected override SqlJsonTableFormattedColumnDefinition BuildImpl()
            {
                if (Origin is not null)
                {

                    // Format and Json are not passed here, so Copy carries over the origin's
                    // tokens unchanged.
                    return Origin.Copy(columnName: columnName.GetValue(), dataType: Option.New(dataType.Builder?.Build() ?? dataType.Value), path: path, columnPathSpecification: Option.New(columnPathSpecification.Builder?.Build() ?? columnPathSpecification.Value), wrapperBehavior: Option.New(wrapperBehavior.Builder?.Build() ?? wrapperBehavior.Value), quotesBehavior: Option.New(quotesBehavior.Builder?.Build() ?? quotesBehavior.Value), onEmptyError: onEmptyErrorBuilder?.Build() ?? onEmptyError, trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.JsonTableFormattedColumnDefinition(columnName: columnName.GetValue(), dataType: dataType.Builder?.Build() ?? dataType.Value, path: path, columnPathSpecification: columnPathSpecification.Builder?.Build() ?? columnPathSpecification.Value, wrapperBehavior: wrapperBehavior.Builder?.Build() ?? wrapperBehavior.Value, quotesBehavior: quotesBehavior.Builder?.Build() ?? quotesBehavior.Value, onEmptyError: onEmptyErrorBuilder?.Build() ?? onEmptyError, comments: Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // Converts the null-argument failure from the emit call into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
