/*
 * Represents the opening clause of a create-table statement that carries an extra keyword between
 * the optional replace clause and the optional table scope. It keeps three required keyword
 * children and three optional children, and reads them in one fixed order: Create, OrReplace,
 * External, TableScope, Table, IfNotExists. GetSlot, the serializer, Copy and Replace all walk the
 * children in that order. Copy, Replace and the Builder all build new nodes through SqlEmit. The
 * nested Builder edits only the three optional children and either copies an origin node or emits
 * a fresh node.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Extends SqlCreateTableStart with the External keyword and overrides the base copy hooks so
    /// that copies keep this subtype.
    /// </summary>
    public class SqlCreateExternalTableStart : SqlCreateTableStart
    {
        /// <summary>
        /// External sits between OrReplace and TableScope in every child order below, so it has to
        /// stay in that position in each of them.
        /// </summary>
        [After ( "OrReplace" )]
        public readonly SqlKeyword External;

        /// <summary>
        /// The ternary always yields create, because MemberValidation either returns true or
        /// throws; it exists so the null check runs before any base constructor code.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateExternalTableStart(SqlKeyword create, Option<SqlOrReplace> orReplace, SqlKeyword external, Option<SqlTableScope> tableScope, SqlKeyword table, Option<SqlIfNotExists> ifNotExists)
            : this(MemberValidation(create, external, table) ? create : null, orReplace, external, tableScope, table, ifNotExists, 0)
        {
        }

        /// <summary>
        /// Only required keywords are checked here; the Option members can be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword create, SqlKeyword external, SqlKeyword table)
        {
            // Reports the first null in the order Create, External, Table; with create set and
            // both external and table null, the message names only "External".
            var param = create == null ? "Create" : 
            external == null ? "External" : 
            table == null ? "Table" : 
            null;
            if(param != null) throw new System.ArgumentNullException(param, "SqlCreateExternalTableStart must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused __filler argument gives this overload a signature that differs from the
        /// validating internal one. It passes the members to the base without the null check, and
        /// the serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateExternalTableStart(SqlKeyword create, Option<SqlOrReplace> orReplace, SqlKeyword external, Option<SqlTableScope> tableScope, SqlKeyword table, Option<SqlIfNotExists> ifNotExists, int __filler)
            : base(create, orReplace, tableScope, table, ifNotExists, 0)
        {
            this.External = external;
        }

        /// <summary>
        /// Same validate-then-chain pattern as the first constructor, but it also forwards source
        /// location info.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateExternalTableStart(SqlKeyword create, Option<SqlOrReplace> orReplace, SqlKeyword external, Option<SqlTableScope> tableScope, SqlKeyword table, Option<SqlIfNotExists> ifNotExists, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(create, external, table) ? create : null, orReplace, external, tableScope, table, ifNotExists)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateExternalTableStart(ref LocationInfo locationInfo, SqlKeyword create, Option<SqlOrReplace> orReplace, SqlKeyword external, Option<SqlTableScope> tableScope, SqlKeyword table, Option<SqlIfNotExists> ifNotExists)
            : base(ref locationInfo, create, orReplace, tableScope, table, ifNotExists)
        {
            this.External = external;
        }

        /// <summary>
        /// Builds an error node at a location without any children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateExternalTableStart(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode to build an error node from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCreateExternalTableStart(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode for location-only error nodes, with isError fixed to
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCreateExternalTableStart(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateExternalTableStart(PlainAtom node):base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.CreateExternalTableStart;

        /// <summary>
        /// Maps child indexes to members in the fixed order; optional members fill the slot through
        /// their Option, and keywords fill it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(base.Create);
                case 1: return base.OrReplace.Fill(ref slot);
                case 2: return slot.Fill(this.External);
                case 3: return base.TableScope.Fill(ref slot);
                case 4: return slot.Fill(base.Table);
                case 5: return base.IfNotExists.Fill(ref slot);
                // Any index outside 0 to 5 throws, so SlotCount must stay at 6 whenever this
                // switch changes.
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SqlCreateExternalTableStart, Builder> Factory=> factory ?? (factory=new NodeFactory());


        /// <summary>
        /// Both base copy hooks route to Copy, so copying through the base type still returns this
        /// subtype with External intact.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlCreateTableStart CopyCreateTableStart(Option<SqlOrReplace>? orReplace, Option<SqlTableScope>? tableScope, Option<SqlIfNotExists>? ifNotExists, ICopyTrackerTokenSource trackerTokenSource)
             => Copy(orReplace, tableScope, ifNotExists, trackerTokenSource);

        [ExcludeFromCodeCoverage]
        protected override SqlCreateTableStartBase CopyCreateTableStartBase(Option<SqlOrReplace>? orReplace, Option<SqlTableScope>? tableScope, Option<SqlIfNotExists>? ifNotExists, ICopyTrackerTokenSource trackerTokenSource)
             => Copy(orReplace, tableScope, ifNotExists, trackerTokenSource);

        /// <summary>
        /// A null argument keeps the current member, while any supplied Option, even an empty one,
        /// replaces it. Create, External and Table are always carried over unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCreateExternalTableStart Copy(
              Option<SqlOrReplace>? orReplace=null
            , Option<SqlTableScope>? tableScope=null
            , Option<SqlIfNotExists>? ifNotExists=null
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlCreateExternalTableStart _copyResult = SqlEmit.Instance.CreateCreateExternalTableStart(this.Create
            , orReplace.HasValue ? orReplace.Value : this.OrReplace
            , this.External
            , tableScope.HasValue ? tableScope.Value : this.TableScope
            , this.Table
            , ifNotExists.HasValue ? ifNotExists.Value : this.IfNotExists);
            // Links the new node to this one through the optional token source before it is
            // returned.
            this.TrackCopy(_copyResult, trackerTokenSource);
            return _copyResult;
        }

        /// <summary>
        /// Passes each child through the replacer context in slot order and emits a new node from
        /// the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => SqlEmit.Instance.CreateCreateExternalTableStart(
               ctx.Apply(this.Create),
               ctx.Apply(this.OrReplace),
               ctx.Apply(this.External),
               ctx.Apply(this.TableScope),
               ctx.Apply(this.Table),
               ctx.Apply(this.IfNotExists)
            );

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlCreateExternalTableStart, Builder>
        {
            [ExcludeFromCodeCoverage]
            protected override SqlCreateExternalTableStart CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCreateExternalTableStart(ref location);
            }
            [ExcludeFromCodeCoverage]
            protected override SqlCreateExternalTableStart CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCreateExternalTableStart(text);
            }

            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(SqlCreateExternalTableStart node)
                => new Builder(node);
        }

        public const string NodeName = "CreateExternalTableStart";

        /// <summary>
        /// Returned as the serializer's Key to identify this node type's stream format.
        /// </summary>
        private const long uniqueKey = 639276723485388113L;

        /// <summary>
        /// Exported as an ISerializerDelegate so a MEF composition container can discover it.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SqlCreateExternalTableStart>
        {

            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject exactly, or children
            /// would be read into the wrong members.
            /// </summary>
            protected override void WriteChildren(SqlCreateExternalTableStart node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                node.OrReplace.Serialize(ctx);
                ctx.Write(node.External);
                node.TableScope.Serialize(ctx);
                ctx.Write(node.Table);
                node.IfNotExists.Serialize(ctx);
            }

            /// <summary>
            /// Reads the children back in write order, casting the keywords, and uses the filler
            /// constructor, so no null check happens here.
            /// </summary>
            protected override SqlCreateExternalTableStart CreateObject(SerializerContext ctx)
            {
                return new SqlCreateExternalTableStart(
                    (SqlKeyword)ctx.Read(),
                    Option<SqlOrReplace>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    Option<SqlTableScope>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    Option<SqlIfNotExists>.Read(ctx),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCreateExternalTableStart>
        {

            /// <summary>
            /// Seeds only the optional members that the origin actually has; the keywords are not
            /// held by the builder and come from the origin in BuildImpl.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public Builder(SqlCreateExternalTableStart origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.OrReplace.HasValue)
                    {
                        this.orReplace.Value = origin.OrReplace.Value;
                    }
                    if (origin.TableScope.HasValue)
                    {
                        this.tableScope.Value = origin.TableScope.Value;
                    }
                    if (origin.IfNotExists.HasValue)
                    {
                        this.ifNotExists.Value = origin.IfNotExists.Value;
                    }
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId => SqlConstants.CreateExternalTableStart;

            /// <summary>
            /// Holds either a direct value or a nested builder for the OrReplace child.
            /// </summary>
            Member<SqlOrReplace> orReplace;
            [ExcludeFromCodeCoverage]
            public SqlOrReplace OrReplace
            {
                get { return this.orReplace.Value; }
                set { this.orReplace.SetValue(value, this); }
            }
            [ExcludeFromCodeCoverage]
            public TBuilder GetOrReplaceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlOrReplace where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref this.orReplace);
            [ExcludeFromCodeCoverage]
            public void SetOrReplaceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOrReplace
                => this.orReplace.SetBuilder(builder, this);
            /// <summary>
            /// The static lambda returns a ref to the field, so the proxy reads and writes the
            /// builder's own member rather than a copy.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlOrReplace> GetOrReplaceSlot()
                => CreateMemberProxy(this, static builder => ref builder.orReplace);

            Member<SqlTableScope> tableScope;
            [ExcludeFromCodeCoverage]
            public SqlTableScope TableScope
            {
                get { return this.tableScope.Value; }
                set { this.tableScope.SetValue(value, this); }
            }
            [ExcludeFromCodeCoverage]
            public TBuilder GetTableScopeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlTableScope where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref this.tableScope);
            [ExcludeFromCodeCoverage]
            public void SetTableScopeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTableScope
                => this.tableScope.SetBuilder(builder, this);
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlTableScope> GetTableScopeSlot()
                => CreateMemberProxy(this, static builder => ref builder.tableScope);

            Member<SqlIfNotExists> ifNotExists;
            [ExcludeFromCodeCoverage]
            public SqlIfNotExists IfNotExists
            {
                get { return this.ifNotExists.Value; }
                set { this.ifNotExists.SetValue(value, this); }
            }
            [ExcludeFromCodeCoverage]
            public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref this.ifNotExists);
            [ExcludeFromCodeCoverage]
            public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
                => this.ifNotExists.SetBuilder(builder, this);
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot()
                => CreateMemberProxy(this, static builder => ref builder.ifNotExists);

            /// <summary>
            /// A nested builder for a member takes precedence over its plain value in both branches
            /// below.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override SqlCreateExternalTableStart BuildImpl()
            {
                // With an origin, every optional member is passed wrapped in Option.New, so the
                // builder's current state, seeded from the origin, replaces each one.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                          Option.New(this.orReplace.Builder?.Build() ?? this.orReplace.Value)
                        , Option.New(this.tableScope.Builder?.Build() ?? this.tableScope.Value)
                        , Option.New(this.ifNotExists.Builder?.Build() ?? this.ifNotExists.Value)
                        , this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, a new node is emitted from the optional members and the
                    // builder's comments.
                    return SqlEmit.Instance.CreateExternalTableStart(
                              this.orReplace.Builder?.Build() ?? this.orReplace.Value
                            , this.tableScope.Builder?.Build() ?? this.tableScope.Value
                            , this.ifNotExists.Builder?.Build() ?? this.ifNotExists.Value
                            , this.Comments
                    );
                 }
                catch (System.ArgumentNullException ex)
                {
                    // Turns a null-argument failure from the emitter into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
