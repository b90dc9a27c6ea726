/*
 * Defines three Spark SQL syntax-tree node types: a keyword atom for type aliases, a compound that
 * wraps a comment clause as a create database/schema option, and a compound that pairs a WITH
 * keyword with database properties. Each compound exposes its children through numbered slots and
 * is rebuilt through SparkEmit when copied or replaced. An exported serializer for each type
 * writes the children in slot order and reads them back in the same order. Each compound also has
 * a builder that holds its members in a mutable form and turns them back into a node through
 * SparkEmit or a copy of the origin node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using System.ComponentModel.Composition;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    /// <summary>
    /// Atom for a type alias keyword. The SparkTypeAlias value is cast to the shared Keyword enum
    /// for the base class, and GetTypeName maps Kind back to its text through SparkEnumValuesUtils.
    /// </summary>
    public class SparkTypeAliasKeyword : SqlTypeAliasKeywordBase
    {
        /// <summary>
        /// Returned as the Key of this type's Serializer.
        /// </summary>
        private const long uniqueKey = 638363333399987050;
        /// <summary>
        /// Computed once per type during static initialization by GetNodeIndex, and reported
        /// through NodeIndex.
        /// </summary>
        static readonly int nodeIndex = GetNodeIndex();
        protected override int NodeIndex { get { return nodeIndex; } }
        protected override int AstType { get { return SparkConstants.TypeAliasKeyword; } }
        /// <summary>
        /// Parameterless constructor that the nested Serializer calls in CreateObject.
        /// </summary>
        protected SparkTypeAliasKeyword() { }
        /// <summary>
        /// Used for keywords read from source, where the text and AtomMetadata are available; the
        /// constructor below takes EmitMetadata and no text.
        /// </summary>
        internal SparkTypeAliasKeyword(string text, SparkTypeAlias kind, ref AtomMetadata md) : base(text, (Miberia.AnsiSql.AST.Keyword)kind, ref md) { }
        internal SparkTypeAliasKeyword(SparkTypeAlias kind, ref EmitMetadata md) : base((Miberia.AnsiSql.AST.Keyword)kind, ref md) { }
        public override string GetTypeName() => SparkEnumValuesUtils.Instance.GetText(Kind);

        /// <summary>
        /// Lets a bare SparkTypeAlias value be used wherever this keyword node is expected. It
        /// creates the node through SparkEmit.TypeAliasKeyword with default metadata.
        /// </summary>
        public static implicit operator SparkTypeAliasKeyword(SparkTypeAlias kind) => SparkEmit.Instance.TypeAliasKeyword(kind, default);

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SparkTypeAliasKeyword>
        {
            protected override SparkTypeAliasKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SparkTypeAliasKeyword();
            }

            public override long Key => SparkTypeAliasKeyword.uniqueKey;
        }
    }

    /// <summary>
    /// Create database/schema option that holds exactly one child, a SqlCommentClause.
    /// </summary>
    public class SparkCreateDbSchemaComment : SqlCompound, ISparkCreateDbSchemaOption, IDdlOption
    {
        public readonly SqlCommentClause CommentClause;
        public const string NodeName = "CreateDbSchemaComment";
        const long uniqueKey = 638521630296585140;
        /// <summary>
        /// MemberValidation runs inside the constructor-chain argument, so a null clause throws
        /// ArgumentNullException before the base constructor runs. Because validation either
        /// returns true or throws, the ternary always passes commentClause on.
        /// </summary>
        internal SparkCreateDbSchemaComment(SqlCommentClause commentClause) : this(MemberValidation(commentClause) ? commentClause : null, 0) { }
        private static bool MemberValidation(SqlCommentClause commentClause)
        {
            if (commentClause is null) throw new System.ArgumentNullException("CommentClause", "SparkCreateDbSchemaComment must not contain null members.");
            return true;
        }
        private static readonly Zenletia.Common.Nil InitToken = SparkLanguageServices.InitToken;

        /// <summary>
        /// The unused int parameter only selects this overload, which skips validation; the
        /// serializer's CreateObject calls it.
        /// </summary>
        protected SparkCreateDbSchemaComment(SqlCommentClause commentClause, int __filler) : base(0)
        {
            var debuggingIssue = InitToken;
            this.CommentClause = commentClause;
        }

        internal SparkCreateDbSchemaComment(SqlCommentClause commentClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(commentClause) ? commentClause : null) {}
        protected SparkCreateDbSchemaComment(ref LocationInfo locationInfo, SqlCommentClause commentClause) : base(ref locationInfo, false)
        {
            var debuggingIssue = SparkLanguageServices.InitToken;
            CommentClause = commentClause;
        }
        protected SparkCreateDbSchemaComment(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            var debuggingIssue = InitToken;
        }

        /// <summary>
        /// Error-node constructor built from raw text; Factory1120.CreateErrorNode(text) calls it.
        /// </summary>
        protected internal SparkCreateDbSchemaComment(Sequence<PlainAtom> text) : base(text)
        {
            var debuggingIssue = InitToken;
        }
        /// <summary>
        /// Created on first access to the Factory property and cached after that.
        /// </summary>
        static Factory1120 factory;
        /// <summary>
        /// Error-node constructor for a location only; it passes isError as true to the base.
        /// </summary>
        protected internal SparkCreateDbSchemaComment(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            var debuggingIssue = InitToken;
        }
        protected SparkCreateDbSchemaComment(PlainAtom node) : base(node)
        {
            var debuggingIssue = SparkLanguageServices.InitToken;
        }
        protected override int AstType
        {
            get
            {
                return SparkConstants.CreateDbSchemaComment;
            }
        }

        /// <summary>
        /// Slot 0 is the comment clause and any other index throws, so callers must stay below
        /// SlotCount, which is 1.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(CommentClause);

            throw new System.ArgumentException("Index out of bounds");
        }

        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Hides the base Factory so that callers get a factory typed to this node and its Builder.
        /// </summary>
        public static new Zenletia.Common.AST.Factory<SparkCreateDbSchemaComment, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory1120());
            }
        }

        private class Factory1120 : Zenletia.Common.AST.Factory<SparkCreateDbSchemaComment, Builder>
        {
            protected override SparkCreateDbSchemaComment CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SparkCreateDbSchemaComment(ref location);
            }

            protected override SparkCreateDbSchemaComment CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SparkCreateDbSchemaComment(text);
            }

            public override Builder CreateBuilder(SparkCreateDbSchemaComment node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Copies the comment clause first, passing on the literal and the tracker source, then
        /// emits a new node around that copy. TrackCopy then records the link from this node to the
        /// result.
        /// </summary>
        public new SparkCreateDbSchemaComment Copy(SqlLiteralExpr literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SparkEmit.Instance.CreateCreateDbSchemaComment(CommentClause.Copy(literal, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each child goes through ctx.Apply, and the node is rebuilt through SparkEmit, so a
        /// replacement yields a new node and leaves this one unchanged.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SparkEmit.Instance.CreateCreateDbSchemaComment(
                ctx.Apply<SqlCommentClause>(this.CommentClause));
        }
        public override LanguageServices Services
        {
          get { return SparkLanguageServices.Instance; }
        }

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SparkCreateDbSchemaComment>
        {
            public override long Key 
            { 
                get { return uniqueKey; }
            }
            /// <summary>
            /// The write order here must match the read order in CreateObject; with a single child,
            /// that is just the comment clause.
            /// </summary>
            protected override void WriteChildren(SparkCreateDbSchemaComment node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<SqlCommentClause>(node.CommentClause);
            }
            /// <summary>
            /// Reads the child back and uses the filler constructor, so a deserialized node does
            /// not go through MemberValidation.
            /// </summary>
            protected override SparkCreateDbSchemaComment CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SparkCreateDbSchemaComment
                (
                    (SqlCommentClause)ctx.Read(),
                    0
                );
            }
        }

        /// <summary>
        /// Mutable form of the node; when an origin is given, the builder starts from that node's
        /// comment clause.
        /// </summary>
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SparkCreateDbSchemaComment>
        {
            BaseBuilder.Member<SqlCommentClause> commentClause;

            public Builder(SparkCreateDbSchemaComment origin = null) : base(origin)
            {
                if (origin is object)
                {
                    this.commentClause.Value = origin.CommentClause;
                }
            }
            public override int TypeId
            {
                get { return SparkConstants.CreateDbSchemaComment; }
            }
            public SqlCommentClause CommentClause
            {
                get { return commentClause.Value; }
                // Null is rejected as soon as it is set, not later during Build.
                set { this.commentClause.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "CommentClause value can't be null."), this); }
            }
            public TBuilder GetCommentClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlCommentClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder for the comment clause, which the given factory
                // creates, and links it to the commentClause member by reference.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlCommentClause, TNode, TBuilder>(factory, ref commentClause);
            }

            public void SetCommentClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlCommentClause
            {
                this.commentClause.SetBuilder(builder, this);
            }

            public MemberProxy<SqlCommentClause> GetCommentClauseSlot()
            {
                // The accessor returns a ref to this builder's own field, so the proxy reads and
                // writes the live member rather than a copy.
                return CreateMemberProxy<Builder, SqlCommentClause>(this, new BaseBuilder.MemberAccessor<SqlCommentClause, Builder>(@this => ref @this.commentClause));
            }
            /// <summary>
            /// Builds from the member's current value through SparkEmit. A null member shows up as
            /// ArgumentNullException and is rethrown as the base builder's missing-member
            /// exception.
            /// </summary>
            protected override SparkCreateDbSchemaComment BuildImpl()
            {
                try
                {
                    return SparkEmit.Instance.CreateDbSchemaComment(
                        this.commentClause.GetValue()
                    );
                }
                catch(System.ArgumentNullException exc)
                {
                    throw GetMissingMemberException(exc);
                }
            }
        }
    }
    /// <summary>
    /// Create database/schema option with two children, the WITH keyword and the database
    /// properties, stored in that slot order.
    /// </summary>
    public class SparkWithDatabaseProperties : SparkCompound, ISparkCreateDbSchemaOption, IDdlOption
    {
        public readonly SqlKeyword With;
        public readonly SparkDatabaseProperties DbProperties;
        public const string NodeName = "WithDatabaseProperties";
        private static readonly Zenletia.Common.Nil InitToken = SparkLanguageServices.InitToken;
        const long uniqueKey = 638421378753537380;
        internal SparkWithDatabaseProperties
        (
            SqlKeyword @with,
            SparkDatabaseProperties dbProperties
        ) : this(MemberValidation(@with, dbProperties) ? @with : null, dbProperties, 0) { }
        /// <summary>
        /// Checks With first and DbProperties second, and reports the first null it finds. For
        /// example, if both are null, the exception names "With".
        /// </summary>
        private static bool MemberValidation(SqlKeyword @with, SparkDatabaseProperties dbProperties)
        {
            var paramName = @with == null ? "With"
                : dbProperties == null ? "DbProperties"
                : null;
            if (paramName != null)
            {
                throw new System.ArgumentNullException(paramName, "SparkWithDatabaseProperties must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Overload without validation, selected by the int filler; the serializer's CreateObject
        /// uses it.
        /// </summary>
        protected SparkWithDatabaseProperties(SqlKeyword with, SparkDatabaseProperties dbProperties, int __filler) : base(0)
        {
            this.With = with;
            this.DbProperties = dbProperties;
        }

        internal SparkWithDatabaseProperties
        (
            SqlKeyword @with,
            SparkDatabaseProperties dbProperties,
            ref LocationInfo locationInfo
        ) : this(ref locationInfo, MemberValidation(@with, dbProperties) ? @with : null, dbProperties) { }

        protected SparkWithDatabaseProperties
        (
            ref LocationInfo locationInfo,
            SqlKeyword @with,
            SparkDatabaseProperties dbProperties
        ) : base(ref locationInfo, false)
        {
            With = @with;
            DbProperties = dbProperties;
        }

        /// <summary>
        /// Error-node constructors. The location-only overload below passes isError as true, and
        /// the text overload serves Factory1121.CreateErrorNode(text).
        /// </summary>
        protected SparkWithDatabaseProperties(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        protected internal SparkWithDatabaseProperties(Sequence<PlainAtom> text) : base(text) { }
        protected internal SparkWithDatabaseProperties(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        protected SparkWithDatabaseProperties(PlainAtom node) : base(node) { }
        protected override int AstType => SparkConstants.WithDatabaseProperties;

        /// <summary>
        /// Slot 0 is With and slot 1 is DbProperties; any index outside 0 to 1 throws, which
        /// matches SlotCount of 2.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(With);
            if (index == 1)
                return slot.Fill(DbProperties);
            throw new System.ArgumentException("Index out of bounds");
        }

        protected override int SlotCount => 2;

        static Factory1121 factory;
        /// <summary>
        /// Created on first access and cached in the static factory field.
        /// </summary>
        public static new Zenletia.Common.AST.Factory<SparkWithDatabaseProperties, Builder> Factory => factory ?? (factory = new Factory1121());
        private class Factory1121 : Zenletia.Common.AST.Factory<SparkWithDatabaseProperties, Builder>
        {
            protected override SparkWithDatabaseProperties CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SparkWithDatabaseProperties(ref location);
            }

            protected override SparkWithDatabaseProperties CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SparkWithDatabaseProperties(text);
            }

            public override Builder CreateBuilder(SparkWithDatabaseProperties node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Reuses this node's With keyword as it is and replaces only DbProperties. A null argument
        /// keeps the current properties, so Copy() with no arguments emits an equivalent node that
        /// TrackCopy links to this one.
        /// </summary>
        public SparkWithDatabaseProperties Copy
        (
            SparkDatabaseProperties dbProperties = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var result = SparkEmit.Instance.CreateWithDatabaseProperties(With, (dbProperties ?? DbProperties));
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Both children go through ctx.Apply before the node is rebuilt through SparkEmit.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SparkEmit.Instance.CreateWithDatabaseProperties
            (
                ctx.Apply<SqlKeyword>(this.With),
                ctx.Apply<SparkDatabaseProperties>(this.DbProperties)
            );
        }
        public override LanguageServices Services
        {
          get { return SparkLanguageServices.Instance; }
        }

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SparkWithDatabaseProperties>
        {
            public override long Key 
            { 
                get { return uniqueKey; }
            }
            /// <summary>
            /// Writes With and then DbProperties; CreateObject reads them in that same order, so
            /// the two methods must change together.
            /// </summary>
            protected override void WriteChildren(SparkWithDatabaseProperties node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.With);
                ctx.Write<SparkDatabaseProperties>(node.DbProperties);
            }
            protected override SparkWithDatabaseProperties CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SparkWithDatabaseProperties
                (
                    (SqlKeyword)ctx.Read(),
                    (SparkDatabaseProperties)ctx.Read(),
                    0
                );
            }
        }

        public class Builder : Zenletia.Common.AST.CompoundBuilder<SparkWithDatabaseProperties>
        {
            /// <summary>
            /// Only the properties are editable here; the builder keeps no member for the With
            /// keyword.
            /// </summary>
            BaseBuilder.Member<SparkDatabaseProperties> dbProperties;

            /// <summary>
            /// With an origin, the builder starts from the origin's DbProperties.
            /// </summary>
            public Builder(SparkWithDatabaseProperties origin = null) : base(origin)
            {
                if (origin is object)
                {
                    this.dbProperties.Value = origin.DbProperties;
                }
            }
            public override int TypeId
            {
                get { return SparkConstants.WithDatabaseProperties; }
            }
            public SparkDatabaseProperties DbProperties
            {
                get { return dbProperties.Value; }
                // Null is rejected as soon as it is set.
                set { this.dbProperties.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "DbProperties value can't be null."), this); }
            }
            public TBuilder GetDbPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SparkDatabaseProperties
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SparkDatabaseProperties, TNode, TBuilder>(factory, ref dbProperties);
            }
            /// <summary>
            /// Shortcut that creates the nested builder with SparkDatabaseProperties.Factory.
            /// </summary>
            public SparkDatabaseProperties.Builder GetDbPropertiesBuilder()
            {
                return GetDbPropertiesBuilder(SparkDatabaseProperties.Factory);
            }

            public void SetDbPropertiesBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SparkDatabaseProperties
            {
                this.dbProperties.SetBuilder(builder, this);
            }

            public MemberProxy<SparkDatabaseProperties> GetDbPropertiesSlot()
            {
                return CreateMemberProxy<Builder, SparkDatabaseProperties>(this, new BaseBuilder.MemberAccessor<SparkDatabaseProperties, Builder>(@this => ref @this.dbProperties));
            }
            /// <summary>
            /// The value comes from a nested builder when one is set, otherwise from the stored
            /// value. With an origin, the builder copies the origin, so that node's With keyword is
            /// kept and the copy is tracked with CopyTrackerToken. For example, for a builder made
            /// from node N with a nested properties builder, the result is N.Copy(nestedResult,
            /// CopyTrackerToken). Without an origin, SparkEmit builds the node from the properties
            /// and this builder's Comments.
            /// </summary>
            protected override SparkWithDatabaseProperties BuildImpl()
            {
                if (this.Origin is object)
                {
                    return this.Origin.Copy((dbProperties.Builder as IBuilder<SparkDatabaseProperties>)?.Build() ?? this.dbProperties.Value, this.CopyTrackerToken);
                }
                try
                {
                    return SparkEmit.Instance.WithDatabaseProperties(
                        (dbProperties.Builder as IBuilder<SparkDatabaseProperties>)?.Build() ?? this.dbProperties.Value,
                        this.Comments
                    );
                }
                catch(System.ArgumentNullException exc)
                {
                    throw GetMissingMemberException(exc);
                }
            }
        }
    }
}
