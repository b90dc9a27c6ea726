/*
 * Represents one regular column entry of a JSON table definition as an immutable syntax node. The
 * node holds a column name, an optional data type, an optional path keyword, an optional path
 * literal and a sequence of empty/error behaviors. The internal constructors reject a null name or
 * a null behavior sequence, then chain to protected constructors that only store the fields;
 * deserialization goes straight to a storing constructor. Tree walkers reach the five children
 * through GetSlot in a fixed order, and the serializer repeats that order when writing and
 * reading. Nodes are never mutated: Copy, Replace and the nested Builder each produce a new node
 * through SqlEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
    public class SqlJsonTableRegularColumnDefinition : SqlJsonTableColumnDefinition {
       
        /// <summary>
        /// Required child. Both validating constructors throw ArgumentNullException when it is
        /// null, and Copy keeps the current name when given null, so it can be replaced but never
        /// cleared.
        /// </summary>
        public readonly SqlName ColumnName;
        
        public readonly Option<SqlDataType> DataType;
        
        /// <summary>
        /// Only presence matters to Copy and the Builder, which describe it as a bool?: true maps
        /// to Keyword.Path, false to an empty option and null to keeping the current value.
        /// </summary>
        public readonly Option<SqlKeyword> Path;
        
        public readonly Option<SqlLiteralExpr> ColumnPathSpecification;
        
        /// <summary>
        /// Not wrapped in Option, but it may be an empty sequence; a null sequence is rejected by
        /// MemberValidation in the internal constructors.
        /// </summary>
        public readonly Sequence<SqlJsonTableBehavior> OnEmptyError;
        
        public const string NodeName = "JsonTableRegularColumnDefinition";

        [ExcludeFromCodeCoverage]
        internal SqlJsonTableRegularColumnDefinition(SqlName columnName, Option<SqlDataType> dataType, Option<SqlKeyword> path, Option<SqlLiteralExpr> columnPathSpecification, Sequence<SqlJsonTableBehavior> onEmptyError) :
                this(MemberValidation(columnName, onEmptyError) ? columnName : null, dataType, path, columnPathSpecification, onEmptyError, 0)
        {
        }

        /// <summary>
        /// Runs inside the constructor initializer, so the check happens before the chained
        /// constructor stores anything. It either throws or returns true, which means the caller's
        /// ternary always passes columnName through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName columnName, Sequence<SqlJsonTableBehavior> onEmptyError)
        {
            // ColumnName is checked first, so when both arguments are null the exception names
            // ColumnName.
            string paramName = columnName is null ? "ColumnName" : onEmptyError is null ? "OnEmptyError" : null;
            if (paramName != null) {
                throw new ArgumentNullException(paramName, $"{nameof(SqlJsonTableRegularColumnDefinition)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the members without any check. The int parameter only separates this signature
        /// from the validating one, and the serializer's CreateObject calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlJsonTableRegularColumnDefinition(SqlName columnName, Option<SqlDataType> dataType, Option<SqlKeyword> path, Option<SqlLiteralExpr> columnPathSpecification, Sequence<SqlJsonTableBehavior> onEmptyError, int __filler) : base(0)
        {
            this.ColumnName = columnName;
            this.DataType = dataType;
            this.Path = path;
            this.ColumnPathSpecification = columnPathSpecification;
            this.OnEmptyError = onEmptyError;
        }

        [ExcludeFromCodeCoverage]
        internal SqlJsonTableRegularColumnDefinition(SqlName columnName, Option<SqlDataType> dataType, Option<SqlKeyword> path, Option<SqlLiteralExpr> columnPathSpecification, Sequence<SqlJsonTableBehavior> onEmptyError, ref LocationInfo locationInfo) :
                this(ref locationInfo, MemberValidation(columnName, onEmptyError) ? columnName : null, dataType, path, columnPathSpecification, onEmptyError)
        {
        }

        /// <summary>
        /// Does the same storing as the filler constructor but also records a source location, and
        /// passes false to the base. The error-node constructors below pass true instead.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlJsonTableRegularColumnDefinition(ref LocationInfo locationInfo, SqlName columnName, Option<SqlDataType> dataType, Option<SqlKeyword> path, Option<SqlLiteralExpr> columnPathSpecification, Sequence<SqlJsonTableBehavior> onEmptyError) : base(ref locationInfo, false)
        {
            this.ColumnName = columnName;
            this.DataType = dataType;
            this.Path = path;
            this.ColumnPathSpecification = columnPathSpecification;
            this.OnEmptyError = onEmptyError;
        }

        /// <summary>
        /// Leaves every member at its default value, for nodes created with an explicit error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlJsonTableRegularColumnDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node constructors leave all five members unset. NodeFactory calls the text and
        /// location variants when it needs an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlJsonTableRegularColumnDefinition(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlJsonTableRegularColumnDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlJsonTableRegularColumnDefinition(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.JsonTableRegularColumnDefinition; }}

        /// <summary>
        /// Maps a child index to a member in this order: name, data type, path keyword, path
        /// literal, behaviors. Indexes outside 0 to 4 throw. The optional members and the sequence
        /// fill the slot through their own Fill method rather than through slot.Fill.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
             switch (index) {
                case 0: return slot.Fill((ICompound)ColumnName);
                case 1: return DataType.Fill(ref slot);
                case 2: return Path.Fill(ref slot);
                case 3: return ColumnPathSpecification.Fill(ref slot);
                case 4: return OnEmptyError.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases GetSlot handles. Adding a member means updating GetSlot,
        /// this count, Replace and both serializer methods together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; }}

        private static NodeFactory factory;

        /// <summary>
        /// Created on first access, then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlJsonTableRegularColumnDefinition, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Each argument left null keeps the current value. The Option? parameters let a caller
        /// pass an empty option to clear a member, which a plain null could not express. For
        /// example, Copy(path: false) on a node that has PATH gives a node whose Path is empty.
        /// columnName and onEmptyError can only be replaced, never cleared.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlJsonTableRegularColumnDefinition Copy(SqlName columnName = null, Option<SqlDataType>? dataType = null, bool? path = null, Option<SqlLiteralExpr>? columnPathSpecification = null, Sequence<SqlJsonTableBehavior> onEmptyError = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SqlEmit.Instance.CreateJsonTableRegularColumnDefinition(
                columnName ?? this.ColumnName, 
                dataType.HasValue ? dataType.Value : this.DataType, 
                path.HasValue ? path.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Path : (Option<SqlKeyword>)Option.Empty : this.Path, 
                columnPathSpecification.HasValue ? columnPathSpecification.Value : this.ColumnPathSpecification, 
                onEmptyError ?? this.OnEmptyError);
            // Registers the copy with the optional tracker token source before returning it.
            // Builder.BuildImpl supplies its CopyTrackerToken here.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds a fresh node with every child passed through ctx.Apply, in slot order. Unlike
        /// Copy, this does not call TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateJsonTableRegularColumnDefinition(
                ctx.Apply(this.ColumnName), 
                ctx.Apply(this.DataType), 
                ctx.Apply(this.Path), 
                ctx.Apply(this.ColumnPathSpecification), 
                ctx.Apply(this.OnEmptyError));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlJsonTableRegularColumnDefinition, Builder>
        {
            protected override SqlJsonTableRegularColumnDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new SqlJsonTableRegularColumnDefinition(ref location);
            }

            protected override SqlJsonTableRegularColumnDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlJsonTableRegularColumnDefinition(text);
            }

            public override Builder CreateBuilder(SqlJsonTableRegularColumnDefinition node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, and its Key ties serialized data to this
        /// node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlJsonTableRegularColumnDefinition>
        {
            public override long Key { get { return uniqueKey; }}

            /// <summary>
            /// The write order must match the read order in CreateObject exactly: name, data type,
            /// path, path literal, behaviors.
            /// </summary>
            protected override void WriteChildren(SqlJsonTableRegularColumnDefinition node, SerializerContext ctx)
            {
                ctx.Write(node.ColumnName);
                node.DataType.Serialize(ctx);
                node.Path.Serialize(ctx);
                node.ColumnPathSpecification.Serialize(ctx);
                node.OnEmptyError.Serialize(ctx);
            }

            /// <summary>
            /// Reads the children in the order WriteChildren wrote them and passes them to the
            /// storing constructor, which does not call MemberValidation.
            /// </summary>
            protected override SqlJsonTableRegularColumnDefinition CreateObject(SerializerContext ctx)
            {
                return new SqlJsonTableRegularColumnDefinition((SqlName)ctx.Read(), Option<SqlDataType>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlLiteralExpr>.Read(ctx), Sequence<SqlJsonTableBehavior>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723485959788;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlJsonTableRegularColumnDefinition>
        {
            /// <summary>
            /// Seeds the builder from an existing node. The name and behavior sequence are always
            /// copied in; the optional members are copied only when present.
            /// </summary>
            public Builder(SqlJsonTableRegularColumnDefinition origin = null) : base(origin)
            {
                if (origin is object)
                {
                    this.columnName.Value = origin.ColumnName;
                    if (origin.DataType.HasValue)
                    {
                        this.dataType.Value = origin.DataType.Value;
                    }
                    if (origin.Path.HasValue)
                    {
                        // Sets path to true only when the origin has the keyword. Otherwise it
                        // stays null, which Copy reads as keeping the origin's absent Path.
                        this.path = origin.Path.HasValue;
                    }
                    if (origin.ColumnPathSpecification.HasValue)
                    {
                        this.columnPathSpecification.Value = origin.ColumnPathSpecification.Value;
                    }
                    this.onEmptyError = origin.OnEmptyError;
                }
            }

            public override int TypeId { get { return SqlConstants.JsonTableRegularColumnDefinition; }}

            private Member<SqlName> columnName;
            public SqlName ColumnName {
                get { return this.columnName.Value; }
                // Rejects null when assigned, unlike the DataType and ColumnPathSpecification
                // setters, which accept null.
                set { this.columnName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ColumnName value can't be null."), this); }
            }

            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.columnName);
            }

            public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.columnName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetColumnNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.columnName);
            }

            private Member<SqlDataType> dataType;
            public SqlDataType DataType {
                get { return this.dataType.Value; }
                set { this.dataType.SetValue(value, this); }
            }

            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.dataType);
            }

            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
            {
                this.dataType.SetBuilder(builder, this);
            }

            public MemberProxy<SqlDataType> GetDataTypeSlot()
            {
                return CreateMemberProxy<Builder, SqlDataType>(this, builder => ref builder.dataType);
            }

            /// <summary>
            /// Tri-state value: null means unspecified, true adds the Path keyword and false
            /// removes it. The setter marks the builder modified.
            /// </summary>
            private bool? path;
            public bool? Path { 
                get { return path; }
                set { path = value; this.SetModified(); }
            }

            private Member<SqlLiteralExpr> columnPathSpecification;
            public SqlLiteralExpr ColumnPathSpecification {
                get { return this.columnPathSpecification.Value; }
                set { this.columnPathSpecification.SetValue(value, this); }
            }

            public TBuilder GetColumnPathSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.columnPathSpecification);
            }

            public void SetColumnPathSpecificationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
            {
                this.columnPathSpecification.SetBuilder(builder, this);
            }

            public MemberProxy<SqlLiteralExpr> GetColumnPathSpecificationSlot()
            {
                return CreateMemberProxy<Builder, SqlLiteralExpr>(this, builder => ref builder.columnPathSpecification);
            }

            private Sequence<SqlJsonTableBehavior> onEmptyError;
            private SequenceBuilder<SqlJsonTableBehavior> onEmptyErrorBuilder;
            
            /// <summary>
            /// Created lazily from the current sequence on first access. Once it exists, BuildImpl
            /// builds the behaviors from it instead of from the onEmptyError field.
            /// </summary>
            public SequenceBuilder<SqlJsonTableBehavior> OnEmptyErrorBuilder { 
                get {
                    return this.onEmptyErrorBuilder ?? (this.onEmptyErrorBuilder = CreateSequenceBuilder(this.onEmptyError));
                }
            }

            public Sequence<SqlJsonTableBehavior> OnEmptyError {
                get {
                    return this.onEmptyError;
                }
                // Assigning a whole sequence discards any sequence builder, so edits made earlier
                // through OnEmptyErrorBuilder do not override the new value.
                set {
                    this.onEmptyError = value;
                    this.SetModified();
                    this.onEmptyErrorBuilder = null;
                }
            }

            /// <summary>
            /// Nested builders take precedence over stored values for the data type, the path
            /// literal and the behaviors.
            /// </summary>
            protected override SqlJsonTableRegularColumnDefinition BuildImpl()
            {
                // With an origin, the result is a Copy of it that carries the builder's copy
                // tracker token.
                if (this.Origin is object)
                {
                    return this.Origin.Copy(this.columnName.GetValue(), Option.New(this.dataType.Builder?.Build() ?? this.dataType.Value), this.path, Option.New(this.columnPathSpecification.Builder?.Build() ?? this.columnPathSpecification.Value), this.onEmptyErrorBuilder?.Build() ?? this.onEmptyError, this.CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.JsonTableRegularColumnDefinition(this.columnName.GetValue(), this.dataType.Builder?.Build() ?? this.dataType.Value, this.path, this.columnPathSpecification.Builder?.Build() ?? this.columnPathSpecification.Value, this.onEmptyErrorBuilder?.Build() ?? this.onEmptyError, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from SqlEmit means a required member was never set,
                    // so it is converted into the builder's missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
