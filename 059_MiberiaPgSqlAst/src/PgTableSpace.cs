/*
 * Models a tablespace clause as a tree node made of a keyword token and a tablespace name, usable
 * wherever its option and specification interfaces are accepted. The internal constructors require
 * both members, while the protected ones, used for error nodes and deserialization, skip that
 * check. Copy and the Builder expose only the name, and Copy always reuses this node's keyword.
 * The two children are exposed as slots 0 and 1 and serialized in that same order.
 */
namespace Miberia.Pg.Sql.Ast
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
    using System.Linq;

    /// <summary>
    /// The IN TABLESPACE tablespace_name is used to specify the tablespace for the index. If not specified, default_tablespace is consulted, or temp_tablespaces for indexes on temporary tables.
    /// </summary>
    public class PgTableSpace : SqlCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption, IPgAst, ISqlCreateIndexOption, ISqlViewSpecification
    {
        public const string NodeName = "TableSpace";
        public readonly SqlKeyword Tablespace;
        public readonly SqlName TablespaceName;
        /// <summary>
        /// Read by every constructor so that PgLanguageServices.InitToken is evaluated before any
        /// node is built.
        /// </summary>
        private static readonly Nil InitToken = PgLanguageServices.InitToken;
        /// <summary>
        /// Do not use directly. Use  the factory to create new instances
        /// </summary>
        /// <param name="tablespace"></param>
        /// <param name="tablespaceName"></param>
        [ExcludeFromCodeCoverage]
        internal PgTableSpace(SqlKeyword tablespace, SqlName tablespaceName) :
            this(MemberValidation(tablespace, tablespaceName) ? tablespace : null, tablespaceName, 0)
        { }
        /// <summary>
        /// Returns true so that the check fits inside the chained constructor call; on failure it
        /// throws instead.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword tablespace, SqlName tablespaceName)
        {
            // Names are listed in declaration order and the first null one is reported: if both
            // members are null, the exception names "Tablespace", not "TablespaceName".
            var nullStr = new[] { ((tablespace == null) ? "Tablespace" : null), ((tablespaceName == null) ? "TablespaceName" : null) }.Where(s => s != null).FirstOrDefault();
            if (nullStr != null) { throw new ArgumentNullException(nullStr, typeof(PgTableSpace).Name + " must not contain null members."); }
            return true;
        }
        /// <summary>
        /// The int filler separates this overload from the internal two-argument one, and it
        /// performs no null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgTableSpace(SqlKeyword tablespace, SqlName tablespaceName, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Tablespace = tablespace;
            this.TablespaceName = tablespaceName;
        }

        /// <summary>
        /// Do not use directly. Use  the factory to create new instances
        /// </summary>
        /// <param name="tablespace"></param>
        /// <param name="tablespaceName"></param>
        /// <param name="locationInfo"></param>
        [ExcludeFromCodeCoverage]
        internal PgTableSpace(SqlKeyword tablespace, SqlName tablespaceName, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(tablespace, tablespaceName) ? tablespace : null, tablespaceName)
        { }
        [ExcludeFromCodeCoverage]
        protected PgTableSpace (ref LocationInfo locationInfo, SqlKeyword tablespace, SqlName tablespaceName)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Tablespace = tablespace;
            this.TablespaceName = tablespaceName;
        }
        #pragma warning disable 672
        /// <summary>
        /// Error constructor; both members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgTableSpace(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        #pragma warning restore 672

        [ExcludeFromCodeCoverage]
        protected internal PgTableSpace(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes true as the error flag; NodeFactory uses this overload for error nodes that have
        /// only a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgTableSpace(ref LocationInfo locationInfo): base(ref locationInfo,       true)
        { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected PgTableSpace(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.TableSpace; } }

        /// <summary>
        /// Slot 0 is the keyword and slot 1 the name, matching a SlotCount of 2; any other index
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
            case 0: return slot.Fill(Tablespace);
            case 1: return slot.Fill(TablespaceName);
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        public static Factory<PgTableSpace,Builder> Factory {
            // The NodeFactory is created on first access and cached in the static field below.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgTableSpace, Builder>
        {
            protected override PgTableSpace CreateErrorNode(ref LocationInfo location)
            {
                return new PgTableSpace(ref location);
            }
            protected override PgTableSpace CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgTableSpace(text);
            }

            public override Builder CreateBuilder(PgTableSpace node)
            {
                return new Builder(node);
            }
        }
        private static Factory<PgTableSpace, Builder> factory;

        #region Copy creation methods

        /// <summary>
        /// Only the name can be replaced, and null keeps the current one. For example,
        /// Copy(newName) yields a node with this node's keyword and newName.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgTableSpace Copy(
            SqlName tablespaceName = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PgEmit.Instance.CreateTableSpace(
                tablespace: this.Tablespace,
                tablespaceName: tablespaceName ?? this.TablespaceName);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, the replacer context is applied to the keyword as well as the name.
            return PgEmit.Instance.CreateTableSpace(
                tablespace: ctx.Apply(this.Tablespace),
                tablespaceName: ctx.Apply(this.TablespaceName));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return PgLanguageServices.Instance;
            }
        }

        #endregion

        #region NodeSerializer

        /// <summary>
        /// A serialization delegate that is used to save out instances of the <see cref="PgTableSpace"/> class and that save restore instances from storage.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgTableSpace>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Key returned by this serializer to tag this node type in serialized data.
            /// </summary>
            const long uniqueKey = 639276723731740037L /* aka PgTableSpace */;

            /// <summary>
            /// Keyword first, then name; CreateObject reads them back in this order.
            /// </summary>
            protected override void WriteChildren(PgTableSpace node, SerializerContext ctx)
            {
                ctx.Write(node.Tablespace);
                ctx.Write(node.TablespaceName);
            }

            protected override PgTableSpace CreateObject(SerializerContext ctx)
            {
                // Goes through the filler constructor, so deserialized members bypass
                // MemberValidation; the casts throw InvalidCastException if the stream holds other
                // node types at these positions.
                return new PgTableSpace(
                    tablespace: (SqlKeyword)ctx.Read(),
                    tablespaceName: (SqlName)ctx.Read(),
                    0);
            }
        }
        #endregion

        #region Builder

        /// <summary>
        /// A partial tree transformer that builds <see cref="PgTableSpace"/> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgTableSpace>
        {
            /// <summary>
            /// Only the name is taken from the origin, since the builder has no member for the
            /// keyword.
            /// </summary>
            public Builder(PgTableSpace origin = null)
                : base(origin)
            {
                if(origin != null)
                {
                    this.tablespaceName.Value = origin.TablespaceName;
                }
            }
            public override int TypeId
            {
                get { return PgConstants.TableSpace; }
            }

            Member<SqlName> tablespaceName;
            public SqlName TablespaceName
            {
                get
                {
                    return this.tablespaceName.Value;
                }
                set
                {
                    // Null is rejected immediately, matching the rule that the node's name is
                    // required.
                    this.tablespaceName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TablespaceName value can't be null."), this);
                }
            }
            public TBuilder GetTablespaceNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.tablespaceName);
            }
            public void SetTablespaceNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.tablespaceName.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetTablespaceNameSlot()
            {
                return CreateMemberProxy(this, d => ref d.tablespaceName);
            }

            /// <summary>
            /// With an origin, the result keeps the origin's keyword through Copy.
            /// </summary>
            protected override PgTableSpace BuildImpl()
            {
                if(Origin != null)
                {
                    return Origin.Copy(
                        this.tablespaceName.GetValue(),
                        CopyTrackerToken);
                }

                try
                {
                    // Without an origin, PgEmit.TableSpace receives only the name and the
                    // builder's Comments, with no keyword argument.
                    return PgEmit.Instance.TableSpace(
                        tablespaceName: this.tablespaceName.GetValue(),
                        comments: Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from creating the node is converted into the base
                    // builder's missing-member exception, with the original exception passed in.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
