/*
 * An immutable syntax-tree node for a T-SQL ALTER PARTITION SCHEME statement, holding six required
 * keyword and name children plus an optional filegroup name. The internal constructors first
 * validate the required children, then chain to protected constructors that only assign fields.
 * Other constructors build error, marked or atom-wrapped nodes whose children stay unset. Children
 * are exposed by position through GetSlot, and the serializer writes and reads them in that same
 * order. Copy, Replace and the nested Builder never change this instance; each produces a new node
 * through TSqlEmit.
 */
namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// A node for a SQL AlterPartitionSchemeStatement
    /// </summary>
    public class TSqlAlterPartitionScheme : SqlDataDefinitionLanguage, ITSqlAst
    {
        /// <summary>
        /// Alter keyword
        /// </summary>
        public readonly SqlKeyword Alter;

        /// <summary>
        /// Partition keyword
        /// </summary>
        public readonly SqlKeyword Partition;

        /// <summary>
        /// Partition Scheme keyword
        /// </summary>
        public readonly TSqlKeyword Scheme;

		/// <summary>
		/// Partition scheme name
		/// </summary>
        public readonly SqlName SchemeName;

        /// <summary>
        /// Next keyword
        /// </summary>
        public readonly SqlKeyword Next;

        /// <summary>
        /// Used keyword
        /// </summary>
        public readonly TSqlKeyword Used;

        /// <summary>
        /// FileGroup name
        /// </summary>
        public readonly Option<SqlName> FileGroupName;

        public const string NodeName = "AlterPartitionScheme";

        /// <summary>
        /// Creates a new error-less Node
        /// </summary>
        /// <param name="alter">Alter keyword</param>
        /// <param name="partition">Partition keyword</param>
        /// <param name="scheme">Partition Scheme keyword</param>
        /// <param name="schemeName">SchemeName</param>
        /// <param name="next">Next keyword</param>
        /// <param name="used">Used keyword</param>
        /// <param name="fileGroupName">FileGroup name</param>
        [ExcludeFromCodeCoverage]
        internal TSqlAlterPartitionScheme(SqlKeyword alter, SqlKeyword partition, TSqlKeyword scheme, SqlName schemeName, SqlKeyword next, TSqlKeyword used, Option<SqlName> fileGroupName) : this(MemberValidation(alter, partition, scheme, schemeName, next, used) ? alter : null, partition, scheme, schemeName, next, used, fileGroupName, 0)
        {
        }

        /// <summary>
        /// Checks the required children in a fixed order and throws ArgumentNullException naming
        /// the first null one. For example, if both partition and used are null, the message names
        /// "Partition". FileGroupName is not checked because it is an Option. The method returns
        /// true whenever it returns, so the callers' ternary always passes alter through; the
        /// ternary exists so the check runs inside the constructor initializer, before chaining.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlKeyword partition, TSqlKeyword scheme, SqlName schemeName, SqlKeyword next, TSqlKeyword used)
        {
            string mn = alter is null
                ? "Alter"
                : partition is null
                ? "Partition"
                : scheme is null
                ? "Scheme"
                : schemeName is null
                ? "SchemeName"
                : next is null
                ? "Next"
                : used is null
                ? "Used"
                : null;

            if (mn != null)
            {
                throw new ArgumentNullException(mn, "TSqlAlterPartitionScheme must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused __filler argument only gives this overload a signature distinct from the
        /// internal seven-argument one. Fields are assigned without null checks, which is why the
        /// serializer's CreateObject can rebuild nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAlterPartitionScheme(SqlKeyword alter, SqlKeyword partition, TSqlKeyword scheme, SqlName schemeName, SqlKeyword next, TSqlKeyword used, Option<SqlName> fileGroupName, int __filler) : base(0)
        {
            _ = InitToken;
            this.Alter = alter;
            this.Partition = partition;
            this.Scheme = scheme;
            this.SchemeName = schemeName;
            this.Next = next;
            this.Used = used;
            this.FileGroupName = fileGroupName;
        }

        /// <summary>
        /// Creates a new <c>TSqlAlterPartitionScheme</c> Node
        /// </summary>
        /// <param name="alter">Alter keyword</param>
        /// <param name="partition">Partition keyword</param>
        /// <param name="scheme">Partition Scheme keyword</param>
        /// <param name="schemeName">SchemeName</param>
        /// <param name="next">Next keyword</param>
        /// <param name="used">Used keyword</param>
        /// <param name="fileGroupName">FileGroup name</param>
        /// <param name="locationInfo">The node's location interval</param>
        [ExcludeFromCodeCoverage]
        internal TSqlAlterPartitionScheme(SqlKeyword alter, SqlKeyword partition, TSqlKeyword scheme, SqlName schemeName, SqlKeyword next, TSqlKeyword used, Option<SqlName> fileGroupName, ref LocationInfo locationInfo) : this(ref locationInfo,
            MemberValidation(alter, partition, scheme, schemeName, next, used) ? alter : null, partition, scheme, schemeName, next, used, fileGroupName)
        {
        }

        /// <summary>
        /// Assigns children without validation and passes false for the base's error flag; the
        /// constructor below shows that flag is isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAlterPartitionScheme(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword partition, TSqlKeyword scheme, SqlName schemeName, SqlKeyword next, TSqlKeyword used, Option<SqlName> fileGroupName) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Alter = alter;
            this.Partition = partition;
            this.Scheme = scheme;
            this.SchemeName = schemeName;
            this.Next = next;
            this.Used = used;
            this.FileGroupName = fileGroupName;
        }

        /// <summary>
        /// Forwards isError unchanged and leaves every child field null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAlterPartitionScheme(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Creates a Broken node (error-node)
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlAlterPartitionScheme(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Creates a Marked node (used to break grammar ambiguities)
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlAlterPartitionScheme(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Wraps an existing atom; as with the error constructors, no child fields are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAlterPartitionScheme(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Same constant that Builder.TypeId returns, so a node and its builder report the same
        /// kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.AlterPartitionScheme;

        /// <summary>
        /// Maps slot indexes 0 to 6 to the children in statement order. Slot 6 delegates to the
        /// Option so an absent filegroup fills the slot its own way. Any other index throws. This
        /// order must stay in step with SlotCount and with the serializer's write and read order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Alter);
                case 1: return slot.Fill(this.Partition);
                case 2: return slot.Fill(this.Scheme);
                case 3: return slot.Fill(this.SchemeName);
                case 4: return slot.Fill(this.Next);
                case 5: return slot.Fill(this.Used);
                case 6: return this.FileGroupName.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Counts the optional filegroup slot whether or not it holds a value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 7;

        /// <summary>
        /// Supplies error nodes from a location (through the marked-node constructor, which passes
        /// isError true) or from raw text. It also supplies builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlAlterPartitionScheme, Builder>
        {
            protected override TSqlAlterPartitionScheme CreateErrorNode(ref LocationInfo location) => new TSqlAlterPartitionScheme(ref location);

            protected override TSqlAlterPartitionScheme CreateErrorNode(Sequence<PlainAtom> text) => new TSqlAlterPartitionScheme(text);

			public override TSqlAlterPartitionScheme.Builder CreateBuilder(TSqlAlterPartitionScheme node)
				=> new TSqlAlterPartitionScheme.Builder(node);
        }

        /// <summary>
        /// Node's Singleton
        /// </summary>
        [ExcludeFromCodeCoverage]
		public static Factory<TSqlAlterPartitionScheme, Builder> Factory
        {
            get
            {
                // The factory is created on first access and the same instance is returned
                // afterwards.
                if (factory == null)
                {
                    factory = new NodeFactory();
                }

                return factory;
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so it can be found by composition. Its Key is the
        /// class-wide uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlAlterPartitionScheme>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Children are written in slot order, with the optional filegroup last, serialized by
            /// the Option itself.
            /// </summary>
            protected override void WriteChildren(TSqlAlterPartitionScheme node, SerializerContext ctx)
            {
                ctx.Write(node.Alter);
                ctx.Write(node.Partition);
                ctx.Write(node.Scheme);
                ctx.Write(node.SchemeName);
                ctx.Write(node.Next);
                ctx.Write(node.Used);
                node.FileGroupName.Serialize(ctx);
            }

            /// <summary>
            /// Reads children back in exactly the order WriteChildren wrote them. It uses the
            /// filler constructor, so no null validation runs on deserialized input.
            /// </summary>
            protected override TSqlAlterPartitionScheme CreateObject(SerializerContext ctx)
                => new TSqlAlterPartitionScheme((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (TSqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), (TSqlKeyword)ctx.Read(), Option<SqlName>.Read(ctx), 0);
        }

        /// <summary>
        /// Creates a copy of this node with classes replaced by the non-null arguments
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlAlterPartitionScheme Copy(SqlName schemeName = null, Option<SqlName>? fileGroupName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the scheme name and filegroup can be replaced; the keyword children are reused
            // from this node. A null argument keeps the current value. Passing an empty Option for
            // fileGroupName is not null, so it replaces an existing filegroup with the empty
            // Option.
            TSqlAlterPartitionScheme result = TSqlEmit.Instance.CreateAlterPartitionScheme(this.Alter, this.Partition, this.Scheme, schemeName ?? this.SchemeName, this.Next, this.Used, fileGroupName ?? this.FileGroupName);
            // Links the new node to this one through the given token source.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Runs the replacer context over every child, including the optional filegroup, and
        /// rebuilds the node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => TSqlEmit.Instance.CreateAlterPartitionScheme(ctx.Apply(this.Alter), ctx.Apply(this.Partition), ctx.Apply(this.Scheme), ctx.Apply(this.SchemeName), ctx.Apply(this.Next), ctx.Apply(this.Used), ctx.Apply(this.FileGroupName));

		/// <summary>
        /// Emits a fluent builder for this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlAlterPartitionScheme>
        {
            /// <summary>
            /// Copies only the two editable members from the origin. The keyword children are never
            /// held by the builder: BuildImpl takes them from the origin through Copy, or they come
            /// from TSqlEmit when there is no origin.
            /// </summary>
            public Builder(TSqlAlterPartitionScheme origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // SchemeName on an existing node is required and is copied as is; the
                    // filegroup is copied only when the origin's Option has a value.
                    this.schemeName.Value = origin.SchemeName;
                    if (origin.FileGroupName.HasValue)
                    {
                        this.fileGroupName.Value = origin.FileGroupName.Value;
                    }
                }
            }

            /// <summary>
            /// The type identifier for this node.
            /// </summary>
            public override int TypeId => TSqlConstants.AlterPartitionScheme;

            private Member<SqlName> schemeName;

            /// <summary>
            /// SchemeName
            /// </summary>
            public SqlName SchemeName
            {
                get { return this.schemeName.Value; }
                // Rejects null because the scheme name is mandatory, unlike the FileGroupName
                // setter below, which accepts null.
                set { this.schemeName.SetValue(value ?? throw new ArgumentNullException("value", "SchemeName value can't be null."), this); ; }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetSchemeNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref this.schemeName);

            [ExcludeFromCodeCoverage]
            public void SetSchemeNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
                => this.schemeName.SetBuilder(builder, this);

            /// <summary>
            /// Exposes the schemeName member by reference, so the proxy reads and writes this
            /// builder's field rather than a copy.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlName> GetSchemeNameSlot() => CreateMemberProxy(this, b => ref b.schemeName);

            private Member<SqlName> fileGroupName;

            /// <summary>
            /// FileGroup name
            /// </summary>
            public SqlName FileGroupName
            {
                get { return this.fileGroupName.Value; }
                // Null is accepted here, so the filegroup can be left unset.
                set { this.fileGroupName.SetValue(value, this); ; }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetFileGroupNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref this.fileGroupName);

            [ExcludeFromCodeCoverage]
            public void SetFileGroupNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
                => this.fileGroupName.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlName> GetFileGroupNameSlot() => CreateMemberProxy(this, b => ref b.fileGroupName);

            /// <summary>
            /// With an origin, the node is rebuilt through Copy, so unchanged keywords and copy
            /// tracking carry over. Without one, TSqlEmit creates a fresh node, and the builder's
            /// comments are attached.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override TSqlAlterPartitionScheme BuildImpl()
            {
                if (this.Origin != null)
                {
                    // For the filegroup, a nested builder takes priority over a directly set
                    // value; the result is wrapped with Option.New before being passed to Copy.
                    return this.Origin.Copy(this.schemeName.GetValue(), Option.New(this.fileGroupName.Builder?.Build() ?? this.fileGroupName.Value), this.CopyTrackerToken);
                }

                try
                {
                    return TSqlEmit.Instance.AlterPartitionScheme(this.schemeName.GetValue(), this.fileGroupName.Builder?.Build() ?? this.fileGroupName.Value, this.Comments);
                }
                catch (ArgumentNullException ane)
                {
					// An ArgumentNullException from TSqlEmit, for example when SchemeName was
					// never set, is turned into the builder's missing-member exception.
					throw this.GetMissingMemberException(ane);
				}
            }
        }

        /// <summary>
        /// Hides any inherited InitToken. It is assigned once in the static constructor and read by
        /// every constructor, directly or through chaining.
        /// </summary>
        private static new readonly Nil InitToken;

        private static NodeFactory factory = null;

        /// <summary>
        /// Returned as the serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723841924242L;

        static TSqlAlterPartitionScheme()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        /// <summary>
        /// Every node of this type reports the T-SQL language services singleton.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;
    }
}
