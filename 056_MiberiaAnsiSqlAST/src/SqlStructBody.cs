/*
 * Models one field entry in a struct body as a syntax-tree node with five slots. In order they
 * are: an optional field name, an optional colon, a required data type, an optional NOT NULL
 * clause and an optional comment clause. Instances come from validating internal constructors,
 * from Replace, from the Serializer, or from the nested Builder. The Builder uses Copy when it has
 * an origin and SqlEmit.StructBody otherwise. The colon is stored as a punctuator node. Copy and
 * the Builder, however, handle it as a nullable bool that only says whether a colon is present;
 * Copy turns true into a colon punctuator and false into an empty option. All members keep the
 * slot order above in GetSlot, serialization and Replace.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using static Miberia.AnsiSql.AST.SqlConstants;
using static Zenletia.Common.AST.Option;
using static Zenletia.Common.AST.Sequence;

namespace Miberia.AnsiSql.AST
{
    public class SqlStructBody : SqlCompound
    {
        /// <summary>
        /// Optional, so a struct entry can consist of a data type alone.
        /// </summary>
        public readonly Option<SqlName> FieldName;
        /// <summary>
        /// Holds the separator between name and type when present. Copy and the Builder only record
        /// whether it exists.
        /// </summary>
        public readonly Option<SqlPunctuator> Colon;
        // DataType
        public readonly SqlDataType DataType;
        // NotNull
        public readonly Option<SqlNotNullClause> NotNull;
        // Comment
        public readonly Option<SqlCommentClause> Comment;

        /// <summary>
        /// NodeName and uniqueKey follow the same pattern as the other node classes; the Serializer
        /// returns uniqueKey as its Key.
        /// </summary>
        public const string NodeName = "StructBody";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723486551111L;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlDataType dataType)
        {
            // Only the data type is required; the four optional members are Options and are not
            // checked.
            var nullMember = dataType is null 
                ? nameof(DataType) 
                : null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "SqlStructBody must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Validation runs while the arguments are evaluated and can only yield fieldName, because
        /// it returns true or throws. A null data type therefore throws ArgumentNullException
        /// naming DataType before the fields are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlStructBody(Option<SqlName> fieldName, Option<SqlPunctuator> colon, SqlDataType dataType, Option<SqlNotNullClause> notNull, Option<SqlCommentClause> comment) : this(MemberValidation(dataType) ? fieldName : default, colon, dataType, notNull, comment, 0) { }

        /// <summary>
        /// Checks the same way as the constructor above, then moves the location to the front for
        /// the located constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlStructBody(Option<SqlName> fieldName, Option<SqlPunctuator> colon, SqlDataType dataType, Option<SqlNotNullClause> notNull, Option<SqlCommentClause> comment, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dataType) ? fieldName : default, colon, dataType, notNull, comment) { }

        /// <summary>
        /// Performs no checks. The serializer's CreateObject reaches it through the trailing int
        /// argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlStructBody(
            Option<SqlName> fieldName, 
            Option<SqlPunctuator> colon, 
            SqlDataType dataType, 
            Option<SqlNotNullClause> notNull, 
            Option<SqlCommentClause> comment,
            int __filler) // Filler is used to make the constructor different from the others in the erasure.
        : base (
            0)
        {
            FieldName = fieldName;
            Colon = colon;
            DataType = dataType;
            NotNull = notNull;
            Comment = comment;
        }

        /// <summary>
        /// Passes false as the error flag, so a located node with members is a normal node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlStructBody(
            ref LocationInfo locationInfo, 
            Option<SqlName> fieldName, 
            Option<SqlPunctuator> colon, 
            SqlDataType dataType, 
            Option<SqlNotNullClause> notNull, 
            Option<SqlCommentClause> comment)
        : base(ref locationInfo, false)
        {
            FieldName = fieldName;
            Colon = colon;
            DataType = dataType;
            NotNull = notNull;
            Comment = comment;
        }        

        /// <summary>
        /// This and the next three constructors produce nodes without members, so DataType stays
        /// null and the Options stay default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlStructBody(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlStructBody(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// NodeFactory uses this one for errors at a location, passing true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlStructBody(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlStructBody(PlainAtom node)
            : base(node) { }


        #region ICompound Members

        [ExcludeFromCodeCoverage]
        protected override int AstType =>
            StructBody;

        /// <summary>
        /// Five slots, matching SlotCount; a name-less entry still uses index 0, filled from an
        /// empty Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => FieldName.Fill(ref slot),
            1 => Colon.Fill(ref slot),
            2 => slot.Fill(DataType),
            3 => NotNull.Fill(ref slot),
            4 => Comment.Fill(ref slot),
            _ => throw new ArgumentException("Index out of bounds")
        };

        #endregion

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// Gets the node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlStructBody, Builder> Factory 
            => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Null arguments keep the current members. The colon is a bool?: null keeps the current
        /// Colon, true makes a colon punctuator and false empties it. For example, Copy(colon:
        /// false) on a node holding "x : INT" keeps the name x, drops the colon and keeps INT.
        /// dataType uses ??, so it cannot be cleared.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlStructBody Copy(
            Option<SqlName>? fieldName = null,
            bool? colon = null,
            SqlDataType dataType = null,
            Option<SqlNotNullClause>? notNull = null,
            Option<SqlCommentClause>? comment = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SqlEmit.Instance.CreateStructBody(
                fieldName is null ? FieldName : fieldName.Value,
                colon is null ? Colon : colon.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Punctuator.Colon : Option.Empty,
                dataType ?? DataType,
                notNull is null ? NotNull : notNull.Value,
                comment is null ? Comment : comment.Value);

            // Records the new node as a copy of this one through the optional token source.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Each of the five children passes through ctx.Apply, and the rebuilt values go to SqlEmit
        /// in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => SqlEmit.Instance
                .CreateStructBody(
                    ctx.Apply(FieldName),
                    ctx.Apply(Colon),
                    ctx.Apply(DataType),
                    ctx.Apply(NotNull),
                    ctx.Apply(Comment));
        

        /// <summary>
        /// Provides the functionality to create and serialize
        /// a <see cref="{SqlStructBody}"/> node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlStructBody, Builder>
        {
            protected override SqlStructBody CreateErrorNode(ref LocationInfo location)
                => new SqlStructBody(ref location);

            protected override SqlStructBody CreateErrorNode(Sequence<PlainAtom> text)
                => new SqlStructBody(text);

            public override Builder CreateBuilder(SqlStructBody node)
                => new Builder(node);

        }

        /// <summary>
        /// Defines the binary serializer for the 
        /// <c>SqlStructBody</c> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlStructBody>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Write order must match the read order in CreateObject, since the stream carries no
            /// names.
            /// </summary>
            protected override void WriteChildren(SqlStructBody node, SerializerContext ctx)
            {
                node.FieldName.Serialize(ctx);
                node.Colon.Serialize(ctx);
                ctx.Write(node.DataType);
                node.NotNull.Serialize(ctx);
                node.Comment.Serialize(ctx);
            }

            /// <summary>
            /// Uses the unvalidated constructor, so a stream holding a null data type still
            /// produces a node.
            /// </summary>
            protected override SqlStructBody CreateObject(SerializerContext ctx) => 
                new SqlStructBody(
                    Option<SqlName>.Read(ctx),
                    Option<SqlPunctuator>.Read(ctx),
                    (SqlDataType) ctx.Read(),
                    Option<SqlNotNullClause>.Read(ctx),
                    Option<SqlCommentClause>.Read(ctx),
                    0);
        }

        /// <summary>
        /// Represents the builder for an <c>SqlStructBody</c> node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlStructBody>
        {
            private BaseBuilder.Member<SqlName> fieldName;
            /// <summary>
            /// Null means no explicit choice: with an origin, Copy then keeps the origin's colon
            /// state.
            /// </summary>
            private bool? colon;
            private BaseBuilder.Member<SqlDataType> dataType;
            private BaseBuilder.Member<SqlNotNullClause> notNull;
            private BaseBuilder.Member<SqlCommentClause> comment;

            /// <summary>
            /// Only the parts the origin has are copied; the data type is copied unconditionally,
            /// as it is required.
            /// </summary>
            public Builder(SqlStructBody origin = null)
            : base(origin)
            {
                if (origin is object)
                {
                    if (origin.FieldName.HasValue)
                    {
                        this.fieldName.Value = origin.FieldName.Value;
                    }
                    if (origin.Colon.HasValue)
                    {
                        // Stores true, since only presence matters. An origin without a colon
                        // leaves null, which Copy reads as keep the origin's empty colon.
                        this.colon = origin.Colon.HasValue;
                    }
                    this.dataType.Value = origin.DataType;
                    if (origin.NotNull.HasValue)
                    {
                        this.notNull.Value = origin.NotNull.Value;
                    }
                    if (origin.Comment.HasValue)
                    {
                        this.comment.Value = origin.Comment.Value;
                    }
                }
            }

            public override int TypeId => StructBody;

            /// <summary>
            /// Gets or sets the fieldName of this node.
            /// </summary>
            public SqlName FieldName
            { 
                get => this.fieldName.Value;
                set => this.fieldName.SetValue(value, this); 
            }
            /// <summary>
            /// Returns a nested builder for the name; BuildImpl builds it in preference to a plain
            /// value.
            /// </summary>
            public TBuilder GetFieldNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                GetBuilder(factory, ref this.fieldName);

            public void SetFieldNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName =>
                this.fieldName.SetBuilder(builder, this);
            
            public MemberProxy<SqlName> GetFieldNameSlot() =>
                CreateMemberProxy(this, static (Builder builder) => ref builder.fieldName);


            /// <summary>
            /// Gets or sets the colon of this node.
            /// </summary>
            public bool? Colon
            {
                // Any value is accepted, including null. Without an origin, null is passed on to
                // SqlEmit.StructBody as it is.
                get => this.colon;
                set
                {
                    // Marks the builder as changed, as the other setters do through SetValue.
                    this.colon = value;
                    base.SetModified();
                }
            }
        
        
            /// <summary>
            /// Gets or sets the dataType of this node.
            /// </summary>
            public SqlDataType DataType
            {
                get => this.dataType.Value;
                // Rejects null even when there is an origin, so the data type can only be
                // replaced, never removed.
                set => this.dataType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DataType value can't be null."), this);
            }
            /// <summary>
            /// A nested builder for the data type lets a caller edit the type in place instead of
            /// supplying a whole node.
            /// </summary>
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataType
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                GetBuilder(factory, ref this.dataType);

            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDataType =>
                this.dataType.SetBuilder(builder, this);

            public MemberProxy<SqlDataType> GetDataTypeSlot() =>
                CreateMemberProxy(this, static (Builder builder) => ref builder.dataType);
            /// <summary>
            /// Gets or sets the notNull of this node.
            /// </summary>
            public SqlNotNullClause NotNull
            { 
                // Setting null leaves the NOT NULL clause empty in the built node.
                get => this.notNull.Value;
                set => this.notNull.SetValue(value, this); 
            }
            public TBuilder GetNotNullBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlNotNullClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                GetBuilder(factory, ref this.notNull);

            public void SetNotNullBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlNotNullClause =>
                this.notNull.SetBuilder(builder, this);
            
            public MemberProxy<SqlNotNullClause> GetNotNullSlot() =>
                CreateMemberProxy(this, static (Builder builder) => ref builder.notNull);


            /// <summary>
            /// Gets or sets the comment of this node.
            /// </summary>
            public SqlCommentClause Comment
            { 
                // Setting null leaves the comment clause empty in the built node.
                get => this.comment.Value;
                set => this.comment.SetValue(value, this); 
            }
            public TBuilder GetCommentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlCommentClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                GetBuilder(factory, ref this.comment);

            public void SetCommentBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlCommentClause =>
                this.comment.SetBuilder(builder, this);
            
            public MemberProxy<SqlCommentClause> GetCommentSlot() =>
                CreateMemberProxy(this, static (Builder builder) => ref builder.comment);
            /// <summary>
            /// For each optional member a nested builder takes precedence over a directly set
            /// value. The data type is read through GetValue.
            /// </summary>
            protected override SqlStructBody BuildImpl()
            {
                if (this.Origin is object)
                {
                    // Goes through Copy so the new node stays tracked as a copy of the origin
                    // under the builder's token.
                    return this.Origin.Copy( 
                        Zenletia.Common.AST.Option.New<SqlName>(this.fieldName.Builder?.Build() ?? this.fieldName.Value),
                        this.colon,
                        this.dataType.GetValue(),
                        Zenletia.Common.AST.Option.New<SqlNotNullClause>(this.notNull.Builder?.Build() ?? this.notNull.Value),
                        Zenletia.Common.AST.Option.New<SqlCommentClause>(this.comment.Builder?.Build() ?? this.comment.Value),
                        this.CopyTrackerToken);
                }

                try
                {
                    // The required data type comes first, then name, colon flag, NOT NULL clause
                    // and comment clause. The builder's Comments are passed on last.
                    return SqlEmit.Instance.StructBody(
                      this.dataType.GetValue(),                  
                      this.fieldName.Builder?.Build() ?? this.fieldName.Value,
                      this.colon,                  
                      this.notNull.Builder?.Build() ?? this.notNull.Value,
                      this.comment.Builder?.Build() ?? this.comment.Value,
                      Comments);
                }
                catch(ArgumentNullException e)
                {
                    // A missing required member surfaces as the builder's missing-member exception
                    // instead of a bare ArgumentNullException.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
