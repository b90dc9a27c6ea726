/*
 * Models a T-SQL DROP INDEX statement as an immutable syntax-tree node that adds an optional
 * IfExists member to the drop keyword, index keyword and index-name list it inherits. Public
 * constructors run MemberValidation before chaining to protected constructors that store the
 * fields, and the error constructors build nodes from a location or from raw text. Traversal and
 * serialization both visit four children in the same fixed order. Copy and Replace never mutate a
 * node: they emit a new one through TSqlEmit, and the nested Builder gathers edits and then either
 * copies an origin node or emits a fresh one.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using System;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Represents a TSQL 'DROP INDEX' statement.
    /// </summary>
    [Category("DDL", true, false)]
    [GrammarElement("DROP INDEX", true, false)]
    public class TSqlDropIndex : SqlDropIndex, ITSqlAst
    {
        /// <summary>
        /// Held as an Option so a statement without the clause keeps the same four-slot layout;
        /// filling slot 2 is left to the Option itself.
        /// </summary>
        [After("Index")]
        public readonly Option<SqlIfNotExists> IfExists;

        public const string NodeName = "DropIndex";
        /// <summary>
        /// Assigned once in the static constructor from TSqlLanguageServices.InitToken, so the
        /// first use of this type also triggers the static initialization of TSqlLanguageServices.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so a null drop, index or
        /// indexNames throws before any base constructor runs. It returns true, so drop passes
        /// through unchanged. ifExists is not checked because Copy's nullable parameter shows
        /// Option is a value type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlDropIndex(SqlKeyword drop, SqlKeyword index, Option<SqlIfNotExists> ifExists, Sequence<SqlIndexOnObject, SqlComma> indexNames)
            : this(MemberValidation(drop, index, indexNames) ? drop : null, index, ifExists, indexNames, __filler: default)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword index, Sequence<SqlIndexOnObject, SqlComma> indexNames)
        {
            // Picks the first null member in declaration order: with drop and indexNames both null
            // the result is "Drop", and with all members set it stays null.
            string memberName = null
            ?? (drop == null ? "Drop" : null)
            ?? (index == null ? "Index" : null)
            ?? (indexNames == null ? "IndexNames" : null)
            ;
            if (memberName != null)
            {
                // The member name becomes ParamName; Builder.BuildImpl turns an
                // ArgumentNullException from its emit call into a missing-member exception.
                throw new ArgumentNullException(memberName, "TSqlDropIndex must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Non-validating storing constructor that the serializer uses when reading. The __filler
        /// parameter only keeps its signature distinct from the internal overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlDropIndex(SqlKeyword drop, SqlKeyword index, Option<SqlIfNotExists> ifExists, Sequence<SqlIndexOnObject, SqlComma> indexNames, int __filler)
            : base(drop, index, indexNames, 0)
        {
            _ = InitToken;
            IfExists = ifExists;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlDropIndex(SqlKeyword drop, SqlKeyword index, Option<SqlIfNotExists> ifExists, Sequence<SqlIndexOnObject, SqlComma> indexNames, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, index, indexNames) ? drop : null, index, ifExists, indexNames)
        {
        }

        /// <summary>
        /// Storing constructor with a source location, reached through the validating
        /// ref-LocationInfo overload above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlDropIndex(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword index, Option<SqlIfNotExists> ifExists, Sequence<SqlIndexOnObject, SqlComma> indexNames)
            : base(ref locationInfo, drop, index, indexNames)
        {
            _ = InitToken;
            IfExists = ifExists;
        }

        /// <summary>
        /// Error-node constructor that stores no members, so IfExists keeps its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlDropIndex(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node from raw text; NodeFactory uses it for CreateErrorNode(text).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlDropIndex(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always marks the node as an error; NodeFactory uses it for CreateErrorNode(location).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlDropIndex(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlDropIndex(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        static TSqlDropIndex()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TSqlConstants.DropIndex; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The slot order Drop, Index, IfExists, IndexNames must match SlotCount and the
            // serializer's write and read order. Any index outside 0 to 3 throws.
            switch (index)
            {
                case 0: return slot.Fill((Atom)Drop);
                case 1: return slot.Fill((Atom)Index);
                case 2: return IfExists.Fill(ref slot);
                case 3: return IndexNames.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlDropIndex, Builder>
        {
            protected override TSqlDropIndex CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlDropIndex(ref location);
            }

            protected override TSqlDropIndex CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlDropIndex(text);
            }

            public override Builder CreateBuilder(TSqlDropIndex node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on the first access to Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlDropIndex, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null argument keeps the current member. Because ifExists is a nullable Option, passing
        /// an empty Option removes the clause, while null keeps it. Drop and Index are always
        /// reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDropIndex Copy(Option<SqlIfNotExists>? ifExists = null, Sequence<SqlIndexOnObject, SqlComma> indexNames = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlDropIndex result = TSqlEmit.Instance.CreateDropIndex(Drop, Index, ifExists != null ? ifExists.Value : IfExists, indexNames ?? IndexNames);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member, the optional IfExists included, goes through the replacer context
            // before the node is rebuilt.
            return TSqlEmit.Instance.CreateDropIndex(ctx.Apply(Drop), ctx.Apply(Index), ctx.Apply(IfExists), ctx.Apply(IndexNames));
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TSqlDropIndex>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TSqlDropIndex node, SerializerContext ctx)
            {
                // This write order must match the read order in CreateObject.
                ctx.Write(node.Drop);
                ctx.Write(node.Index);
                node.IfExists.Serialize(ctx);
                node.IndexNames.Serialize<SqlIndexOnObject, SqlComma>(ctx);
            }

            protected override TSqlDropIndex CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the reads follow the write order in
                // WriteChildren.
                return new TSqlDropIndex((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), Sequence<SqlIndexOnObject, SqlComma>.Read(ctx), __filler: default);
            }
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }

        /// <summary>
        /// Returned as the serializer's Key, which identifies this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723842274159L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlDropIndex>
        {
            /// <summary>
            /// Pending edit for IfExists, tracked with its own modified flag and an optional nested
            /// builder.
            /// </summary>
            BaseBuilder.Member<SqlIfNotExists> ifExists;
            Sequence<SqlIndexOnObject, SqlComma> indexNames;
            /// <summary>
            /// Created lazily by IndexNamesBuilder; when it exists, BuildImpl uses its result
            /// instead of indexNames.
            /// </summary>
            SequenceBuilder<SqlIndexOnObject, SqlComma> indexNamesBuilder;

            public Builder(TSqlDropIndex origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Copied only when the origin has the clause; otherwise the member keeps its
                    // default.
                    if (origin.IfExists.HasValue) this.ifExists.Value = origin.IfExists.Value;
                    this.indexNames = origin.IndexNames;
                }
            }

            public override int TypeId { get { return TSqlConstants.DropIndex; } }

            public SqlIfNotExists IfExists
            {
                get { return this.ifExists.Value; }
                set { this.ifExists.SetValue(value, this); }
            }

            public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlIfNotExists
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref this.ifExists);
            }

            public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlIfNotExists
            {
                this.ifExists.SetBuilder(builder, this);
            }

            public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
            {
                return CreateMemberProxy<Builder, SqlIfNotExists>(this, it => ref it.ifExists);
            }

            public SequenceBuilder<SqlIndexOnObject, SqlComma> IndexNamesBuilder
            {
                // The first access seeds a sequence builder with the current indexNames.
                get { return this.indexNamesBuilder ?? (this.indexNamesBuilder = CreateSequenceBuilder<SqlIndexOnObject, SqlComma>(this.indexNames)); }
            }

            public Sequence<SqlIndexOnObject, SqlComma> IndexNames
            {
                get
                {
                    return this.indexNames;
                }

                set
                {
                    this.indexNames = value;
                    this.SetModified();
                    // Dropping the sequence builder lets the assigned value win in BuildImpl
                    // instead of an older builder's result.
                    this.indexNamesBuilder = null;
                }
            }

            protected override TSqlDropIndex BuildImpl()
            {
                if (Origin != null)
                {
                    // IfExists is passed only when it was modified; otherwise null tells Copy to
                    // keep the origin's clause. A nested builder's output takes precedence over a
                    // stored value.
                    return Origin.Copy(this.ifExists.IsModified ? Option.New<SqlIfNotExists>(this.ifExists.Builder?.Build() ?? this.ifExists.Value) : (Option<SqlIfNotExists>?)null, this.indexNamesBuilder?.Build() ?? this.indexNames, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, only IfExists, IndexNames and Comments are passed to
                    // TSqlEmit.DropIndex.
                    return TSqlEmit.Instance.DropIndex(this.ifExists.Builder?.Build() ?? this.ifExists.Value, this.indexNamesBuilder?.Build() ?? this.indexNames, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Converts the emit call's null-argument error into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
