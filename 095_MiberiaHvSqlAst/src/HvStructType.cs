/*
 * Defines immutable syntax-tree nodes for a STRUCT data type and for each member declared inside
 * it, following the grammar rule written above each class. The internal constructors run
 * MemberValidation first, which throws ArgumentNullException naming the first null member, and
 * then chain to protected constructors that only store the fields; the serializer and error-node
 * paths use those unvalidated constructors directly. Each node exposes its children as numbered
 * slots in source order, is recreated through HvEmit by Copy and Replace, and is written and read
 * back in that same child order by its Serializer. Each Builder gathers changed members and, when
 * it started from an existing node, rebuilds through Copy so unchanged children are reused.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    // <StructType> ::= STRUCT "<" <StructTypeBody>+ ">";
    [CategoryAttribute("Data Type", true, false)]
    [GrammarElement("STRUCT", true, false)]
    public class HvStructType : SqlDataType, IHvAst, IVisitable<IAst> {
        /// <summary>
        /// Children in source order: the STRUCT keyword, the opening angle bracket, the
        /// comma-separated member bodies and the closing bracket; GetSlot, Replace and the
        /// serializer all walk them in this order.
        /// </summary>
        public readonly HvKeyword Struct;
        public readonly SqlPunctuator Ltype;
        public readonly Sequence<HvStructTypeBody, SqlComma> StructBody;
        public readonly SqlPunctuator Rtype;
        public const string NodeName = "StructType";
        /// <summary>
        /// Set once by the static constructor from HvLanguageServices.InitToken; instance
        /// constructors only read it into a discard and never use the value.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Created on first access to Factory and then cached.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer Key for this node type; HvStructTypeBody uses a different
        /// constant.
        /// </summary>
        private const long uniqueKey = 637884009895830213L;

        /// <summary>
        /// Every struct node reports the same SqlType, whatever its members are.
        /// </summary>
        public override SqlType Value{ get { return SqlType.Structs; } }
        /// <summary>
        /// Yields exactly one name, the empty string.
        /// </summary>
        public override IEnumerable<string> Names{
            get
            {
                yield return string.Empty;
            }
        }
        /// <summary>
        /// The format argument is ignored; the name is always "Struct".
        /// </summary>
        public override string GetName(NameFormat format)
        {
            return "Struct";
        }

        static HvStructType() {
            InitToken = HvLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        internal HvStructType(HvKeyword @struct, SqlPunctuator ltype, Sequence<HvStructTypeBody, SqlComma> structBody, SqlPunctuator rtype)
            : this(MemberValidation(@struct, ltype, structBody, rtype) ? @struct : null, ltype, structBody, rtype, 0) {
        }

        /// <summary>
        /// Checks members in field order and reports only the first null one; for example, with
        /// both ltype and rtype null the exception names "Ltype".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(HvKeyword @struct, SqlPunctuator ltype, Sequence<HvStructTypeBody, SqlComma> structBody, SqlPunctuator rtype) {
            string missing = @struct is null ? "Struct"
                : ltype is null ? "Ltype"
                : structBody is null ? "StructBody"
                : rtype is null ? "Rtype"
                : null;
            if (missing != null) {
                throw new ArgumentNullException(missing, "HvStructType must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores members without any null check and passes 0 to the base; the serializer's
        /// CreateObject calls this overload directly, so deserialized nodes are not validated.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvStructType(HvKeyword @struct, SqlPunctuator ltype, Sequence<HvStructTypeBody, SqlComma> structBody, SqlPunctuator rtype, int __filler) : base(0) {
            _ = InitToken;
            Struct = @struct;
            Ltype = ltype;
            StructBody = structBody;
            Rtype = rtype;
        }

        /// <summary>
        /// Same validation as the first internal constructor, but the node also carries the source
        /// location given by the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvStructType(HvKeyword @struct, SqlPunctuator ltype, Sequence<HvStructTypeBody, SqlComma> structBody, SqlPunctuator rtype, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@struct, ltype, structBody, rtype) ? @struct : null, ltype, structBody, rtype) {
        }

        /// <summary>
        /// Passes false for the error flag, so nodes built here are regular, non-error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvStructType(ref LocationInfo locationInfo, HvKeyword @struct, SqlPunctuator ltype, Sequence<HvStructTypeBody, SqlComma> structBody, SqlPunctuator rtype) : base(ref locationInfo, false) {
            _ = InitToken;
            Struct = @struct;
            Ltype = ltype;
            StructBody = structBody;
            Rtype = rtype;
        }

        /// <summary>
        /// Leaves every member null; the caller decides through isError whether the node counts as
        /// an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvStructType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
            _ = InitToken;
        }

        /// <summary>
        /// Builds a node from raw text only, leaving all four members null; NodeFactory uses this
        /// for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal HvStructType(Sequence<PlainAtom> text) : base(text) {
            _ = InitToken;
        }

        /// <summary>
        /// Marks the node as an error at the given location with all members null;
        /// NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal HvStructType(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
            _ = InitToken;
        }

        /// <summary>
        /// Wraps a single plain atom, again leaving every member null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvStructType(PlainAtom node) : base(node) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return HvConstants.StructType; } }

        /// <summary>
        /// Maps slot index to child: 0 keyword, 1 opening bracket, 2 body sequence, 3 closing
        /// bracket. The sequence fills the slot itself rather than being filled as one node, and
        /// any index outside 0 to 3 throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
            case 0:
                return slot.Fill(Struct);
            case 1:
                return slot.Fill(Ltype);
            case 2:
                return StructBody.Fill(ref slot);
            case 3:
                return slot.Fill(Rtype);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        [ExcludeFromCodeCoverage]
        public static Factory<HvStructType, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Only the member bodies can be swapped; null keeps the current sequence, while the
        /// keyword and both brackets are always reused. TrackCopy then ties the copy to this node
        /// through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public HvStructType Copy(Sequence<HvStructTypeBody, SqlComma> structBody = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            HvStructType copy = HvEmit.Instance.CreateStructType(Struct, Ltype, structBody ?? StructBody, Rtype);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node with every child passed through the context, so replacements anywhere
        /// below are picked up in one new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return HvEmit.Instance.CreateStructType(ctx.Apply<HvKeyword>(Struct), ctx.Apply<SqlPunctuator>(Ltype), ctx.Apply<HvStructTypeBody, SqlComma>(StructBody), ctx.Apply<SqlPunctuator>(Rtype));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return HvLanguageServices.Instance; } }

        /// <summary>
        /// Supplies error nodes, either by location or by raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<HvStructType, Builder> {
            protected override HvStructType CreateErrorNode(ref LocationInfo location) {
                return new HvStructType(ref location);
            }
            protected override HvStructType CreateErrorNode(Sequence<PlainAtom> text) {
                return new HvStructType(text);
            }
            public override Builder CreateBuilder(HvStructType node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so the serializer picks it up through MEF
        /// composition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<HvStructType> {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Write order must mirror the read order in CreateObject: keyword, opening bracket,
            /// body sequence, closing bracket.
            /// </summary>
            protected override void WriteChildren(HvStructType node, SerializerContext ctx) {
                ctx.Write<HvKeyword>(node.Struct);
                ctx.Write<SqlPunctuator>(node.Ltype);
                node.StructBody.Serialize(ctx);
                ctx.Write<SqlPunctuator>(node.Rtype);
            }

            /// <summary>
            /// Reads children back in write order and calls the protected constructor with 0, which
            /// skips the null-member check.
            /// </summary>
            protected override HvStructType CreateObject(SerializerContext ctx) {
                return new HvStructType((HvKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<HvStructTypeBody, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Only the member bodies are editable here; keyword and brackets come from the origin node
        /// or from HvEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvStructType> {
            /// <summary>
            /// Either the stored sequence or a builder derived from it is in use; assigning
            /// StructBody drops the builder, so edits made through a builder fetched earlier are no
            /// longer used.
            /// </summary>
            private Sequence<HvStructTypeBody, SqlComma> structBody;
            private SequenceBuilder<HvStructTypeBody, SqlComma> structBodyBuilder;

            public Builder(HvStructType origin = null) : base(origin) {
                if (origin is not null) {
                    structBody = origin.StructBody;
                }
            }

            public override int TypeId { get { return HvConstants.StructType; } }

            public SequenceBuilder<HvStructTypeBody, SqlComma> StructBodyBuilder {
                // Created on first use, seeded with the current sequence, and kept until
                // StructBody is assigned again.
                get { return structBodyBuilder ?? (structBodyBuilder = CreateSequenceBuilder<HvStructTypeBody, SqlComma>(structBody)); }
            }

            public Sequence<HvStructTypeBody, SqlComma> StructBody {
                get { return structBody; }
                set {
                    structBody = value;
                    // Flags the builder as changed before discarding the builder.
                    SetModified();
                    structBodyBuilder = null;
                }
            }

            /// <summary>
            /// Output of the sequence builder wins over the stored sequence when both exist. With
            /// an origin, Copy keeps its keyword and brackets and records the copy tracker token;
            /// without one, HvEmit creates the whole node from the body and collected comments, and
            /// a null member surfaces as a missing-member exception.
            /// </summary>
            protected override HvStructType BuildImpl() {
                if (Origin is not null) {
                    return Origin.Copy(structBodyBuilder?.Build() ?? structBody, CopyTrackerToken);
                }
                try {
                    return HvEmit.Instance.StructType(structBodyBuilder?.Build() ?? structBody, Comments);
                } catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    // <StructTypeBody> ::= <ColumnName> ":" <DataType> [<CommentClause>];
    public class HvStructTypeBody : HvCompound {
        /// <summary>
        /// Children in source order: member name, colon, member type and optional comment clause;
        /// only Comment, being an Option, may be absent, and it is never checked for null.
        /// </summary>
        public readonly SqlName ColumnName;
        public readonly SqlPunctuator Colon;
        public readonly SqlDataType DataType;
        public readonly Option<SqlCommentClause> Comment;
        public const string NodeName = "StructTypeBody";
        private static NodeFactory factory;
        /// <summary>
        /// Serializer Key for member bodies, distinct from the one used by HvStructType.
        /// </summary>
        private const long uniqueKey = 637884009895840206L;

        /// <summary>
        /// Validates name, colon and type before chaining; the comment is passed through unchecked
        /// because it is optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvStructTypeBody(SqlName columnName, SqlPunctuator colon, SqlDataType dataType, Option<SqlCommentClause> comment)
            : this(MemberValidation(columnName, colon, dataType) ? columnName : null, colon, dataType, comment, 0) {
        }

        /// <summary>
        /// Checks in field order and reports the first null, so a null colon and a null type give
        /// "Colon".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName columnName, SqlPunctuator colon, SqlDataType dataType) {
            string missing = columnName is null ? "ColumnName"
                : colon is null ? "Colon"
                : dataType is null ? "DataType"
                : null;
            if (missing != null) {
                throw new ArgumentNullException(missing, "HvStructTypeBody must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unvalidated store used by the serializer's CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvStructTypeBody(SqlName columnName, SqlPunctuator colon, SqlDataType dataType, Option<SqlCommentClause> comment, int __filler) : base(0) {
            ColumnName = columnName;
            Colon = colon;
            DataType = dataType;
            Comment = comment;
        }

        [ExcludeFromCodeCoverage]
        internal HvStructTypeBody(SqlName columnName, SqlPunctuator colon, SqlDataType dataType, Option<SqlCommentClause> comment, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(columnName, colon, dataType) ? columnName : null, colon, dataType, comment) {
        }

        /// <summary>
        /// Passes false to the base, so the node is a regular node tied to the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvStructTypeBody(ref LocationInfo locationInfo, SqlName columnName, SqlPunctuator colon, SqlDataType dataType, Option<SqlCommentClause> comment) : base(ref locationInfo, false) {
            ColumnName = columnName;
            Colon = colon;
            DataType = dataType;
            Comment = comment;
        }

        /// <summary>
        /// Error and placeholder constructors below leave every member at its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvStructTypeBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }

        [ExcludeFromCodeCoverage]
        protected internal HvStructTypeBody(Sequence<PlainAtom> text) : base(text) {
        }

        [ExcludeFromCodeCoverage]
        protected internal HvStructTypeBody(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected HvStructTypeBody(PlainAtom node) : base(node) {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return HvConstants.StructTypeBody; } }

        /// <summary>
        /// ColumnName and DataType are cast to ICompound so slot.Fill takes them as compound nodes;
        /// the optional comment fills the slot through Option, which covers the absent case.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
            case 0:
                return slot.Fill((ICompound)ColumnName);
            case 1:
                return slot.Fill(Colon);
            case 2:
                return slot.Fill((ICompound)DataType);
            case 3:
                return Comment.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Matches the four cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        /// <summary>
        /// Created on first access and then cached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<HvStructTypeBody, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Null name or type keeps the current value, and the colon is always reused. Comment is a
        /// nullable Option, so null keeps the current comment, while any Option passed in,
        /// including one with no value, replaces it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public HvStructTypeBody Copy(SqlName columnName = null, SqlDataType dataType = null, Option<SqlCommentClause>? comment = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            HvStructTypeBody copy = HvEmit.Instance.CreateStructTypeBody(columnName ?? ColumnName, Colon, dataType ?? DataType, comment.HasValue ? comment.Value : Comment);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the context to all four children, including the optional comment, and creates a
        /// fresh node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return HvEmit.Instance.CreateStructTypeBody(ctx.Apply<SqlName>(ColumnName), ctx.Apply<SqlPunctuator>(Colon), ctx.Apply<SqlDataType>(DataType), ctx.Apply<SqlCommentClause>(Comment));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<HvStructTypeBody, Builder> {
            protected override HvStructTypeBody CreateErrorNode(ref LocationInfo location) {
                return new HvStructTypeBody(ref location);
            }
            protected override HvStructTypeBody CreateErrorNode(Sequence<PlainAtom> text) {
                return new HvStructTypeBody(text);
            }
            public override Builder CreateBuilder(HvStructTypeBody node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF like the struct serializer, under its own key.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<HvStructTypeBody> {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Order here must match CreateObject: name, colon, type, then the optional comment
            /// written by the Option itself.
            /// </summary>
            protected override void WriteChildren(HvStructTypeBody node, SerializerContext ctx) {
                ctx.Write<SqlName>(node.ColumnName);
                ctx.Write<SqlPunctuator>(node.Colon);
                ctx.Write<SqlDataType>(node.DataType);
                node.Comment.Serialize(ctx);
            }

            protected override HvStructTypeBody CreateObject(SerializerContext ctx) {
                return new HvStructTypeBody((SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlDataType)ctx.Read(), Option<SqlCommentClause>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// The colon is not editable; it comes from the origin node or from HvEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvStructTypeBody> {
            /// <summary>
            /// Each Member holds either a value or a nested builder for that child.
            /// </summary>
            private BaseBuilder.Member<SqlName> columnName;
            private BaseBuilder.Member<SqlDataType> dataType;
            private BaseBuilder.Member<SqlCommentClause> comment;

            /// <summary>
            /// Seeds members from the origin node; the comment is copied only when the origin
            /// actually has one, otherwise it stays unset.
            /// </summary>
            public Builder(HvStructTypeBody origin = null) : base(origin) {
                if (origin is not null) {
                    columnName.Value = origin.ColumnName;
                    dataType.Value = origin.DataType;
                    if (origin.Comment.HasValue) {
                        comment.Value = origin.Comment.Value;
                    }
                }
            }

            public override int TypeId { get { return HvConstants.StructTypeBody; } }

            public SqlName ColumnName {
                get { return columnName.Value; }
                // Null is rejected at once rather than at build time.
                set { columnName.SetValue(value ?? throw new ArgumentNullException("value", "ColumnName value can't be null."), this); }
            }

            /// <summary>
            /// Returns a nested builder for the name, created through the given factory and
            /// attached to the columnName member.
            /// </summary>
            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref columnName);
            }

            public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
                // The builder is stored under the base SqlName type, so any subtype builder can be
                // attached.
                columnName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetColumnNameSlot() {
                // The proxy reaches the field by reference, so writes through it change this
                // builder's member in place.
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.columnName);
            }

            public SqlDataType DataType {
                get { return dataType.Value; }
                // Null is rejected, as for ColumnName.
                set { dataType.SetValue(value ?? throw new ArgumentNullException("value", "DataType value can't be null."), this); }
            }

            /// <summary>
            /// Same nested-builder mechanism as GetColumnNameBuilder, for the member type.
            /// </summary>
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataType
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref dataType);
            }

            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType {
                dataType.SetBuilder((IAstBuilder<SqlDataType>)builder, this);
            }

            public MemberProxy<SqlDataType> GetDataTypeSlot() {
                return BaseBuilder.CreateMemberProxy<Builder, SqlDataType>(this, builder => ref builder.dataType);
            }

            /// <summary>
            /// Unlike the name and type setters, this one accepts null, which leaves the optional
            /// comment absent.
            /// </summary>
            public SqlCommentClause Comment {
                get { return comment.Value; }
                set { comment.SetValue(value, this); }
            }

            /// <summary>
            /// Same nested-builder mechanism, applied to the optional comment.
            /// </summary>
            public TBuilder GetCommentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlCommentClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlCommentClause, TNode, TBuilder>(factory, ref comment);
            }

            public void SetCommentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCommentClause {
                comment.SetBuilder((IAstBuilder<SqlCommentClause>)builder, this);
            }

            public MemberProxy<SqlCommentClause> GetCommentSlot() {
                return BaseBuilder.CreateMemberProxy<Builder, SqlCommentClause>(this, builder => ref builder.comment);
            }

            /// <summary>
            /// A nested comment builder, when present, wins over the stored comment value, and the
            /// result is cast to Option. With an origin, Copy falls back to the origin's name and
            /// type for any that are null here. Without one, HvEmit builds the node and a null
            /// required member becomes a missing-member exception.
            /// </summary>
            protected override HvStructTypeBody BuildImpl() {
                if (Origin is not null) {
                    return Origin.Copy(columnName.GetValue(), dataType.GetValue(), (Option<SqlCommentClause>)(comment.Builder?.Build() ?? comment.Value), CopyTrackerToken);
                }
                try {
                    return HvEmit.Instance.StructTypeBody(columnName.GetValue(), dataType.GetValue(), comment.Builder?.Build() ?? comment.Value, Comments);
                } catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
