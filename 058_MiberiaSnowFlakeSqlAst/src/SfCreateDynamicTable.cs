/*
 * Defines the immutable syntax node for creating a dynamic table, keeping its keyword tokens,
 * optional OR REPLACE, name, option list, Aas keyword and query in readonly fields. The internal
 * constructors require every member except OrReplace to be non-null before storing them. The
 * protected constructors store members unchecked or create error nodes from a location or raw
 * text. GetSlot exposes the eight members by position for generic traversal. Copy and Replace
 * produce new nodes through SfEmit, and the nested NodeFactory hands out Builders and error nodes.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
    /// <summary>
    /// Component kind: node.
    /// To build nodes of this kind, consider using the factory <see cref="Factory"/>.
    /// </summary>
    public partial class SfCreateDynamicTable : SqlDataDefinitionLanguage, ISfAst, ISqlReferencingElement, ISqlNamedElement
    {
        /// <summary>
        /// Keyword tokens are stored as nodes beside the semantic members; the Builder cannot
        /// change them, so Copy carries them over unchanged.
        /// </summary>
        public readonly SqlKeyword Create;
        /// <summary>
        /// The only optional member, and the only one MemberValidation does not check.
        /// </summary>
        public readonly Option<SqlOrReplace> OrReplace;
        public readonly SqlKeyword Dynamic;
        public readonly SqlKeyword Table;
        public readonly SqlName Name;
        public readonly Sequence<ISqlCreateTableOption> DynamicTableOptions;
        public readonly SqlKeyword Aas;
        public readonly SqlViewQuery QueryExpression;

        public const string NodeName = "CreateDynamicTable";
        /// <summary>
        /// Assigned from SfLanguageServices.InitToken in the static constructor and read by every
        /// instance constructor.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Reported as the serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276724022695444L;

        public ISqlName GetName()
        {
            return this.Name;
        }

        public ElementKind GetElementKind()
        {
            // The node is classified under the CreateTable element kind, so code that switches on
            // ElementKind handles it as a table creation.
            return ElementKind.CreateTable;
        }

        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional always passes create
        /// through; the point is that validation runs inside the constructor chain before any field
        /// is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SfCreateDynamicTable
            (
            SqlKeyword create,
            Option<SqlOrReplace> orReplace,
            SqlKeyword dynamic,
            SqlKeyword table,
            SqlName name,
            Sequence<ISqlCreateTableOption> dynamicTableOptions,
            SqlKeyword aas,
            SqlViewQuery queryExpression
            ) :
            this(MemberValidation(create, dynamic, table, name, dynamicTableOptions, aas, queryExpression) ? create : null, orReplace, dynamic, table, name, dynamicTableOptions, aas, queryExpression, 0)
        {
        }

        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation
            (
            SqlKeyword create,
            SqlKeyword dynamic,
            SqlKeyword table,
            SqlName name,
            Sequence<ISqlCreateTableOption> dynamicTableOptions,
            SqlKeyword aas,
            SqlViewQuery queryExpression
            )
        {
            {
                // Members are checked in declaration order and only the first null is named; for
                // example, with both Dynamic and Name null the exception names Dynamic.
                var memberName = (create is null ? "Create"
                    : dynamic is null ? "Dynamic"
                    : table is null ? "Table"
                    : name is null ? "Name"
                    : dynamicTableOptions is null ? "DynamicTableOptions"
                    : aas is null ? "Aas"
                    : queryExpression is null ? "QueryExpression"
                    : default);

                if (memberName != null)
                    throw new System.ArgumentNullException(memberName, $"SfCreateDynamicTable must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The int parameter only makes this signature distinct from the validating internal one;
        /// the deserializer passes 0 here to store members without checks.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SfCreateDynamicTable
            (
            SqlKeyword create,
            Option<SqlOrReplace> orReplace,
            SqlKeyword dynamic,
            SqlKeyword table,
            SqlName name,
            Sequence<ISqlCreateTableOption> dynamicTableOptions,
            SqlKeyword aas,
            SqlViewQuery queryExpression,
            int __filler
            ) :
            base(0)
        {
            // Touching the static token means SfLanguageServices.InitToken has been read before
            // any member of this node is set.
            _ = InitToken;

            this.Create = create;
            this.OrReplace = orReplace;
            this.Dynamic = dynamic;
            this.Table = table;
            this.Name = name;
            this.DynamicTableOptions = dynamicTableOptions;
            this.Aas = aas;
            this.QueryExpression = queryExpression;
        }

        /// <summary>
        /// Performs the same validation as the first internal constructor but also records the
        /// given source location on the node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SfCreateDynamicTable
            (
            SqlKeyword create,
            Option<SqlOrReplace> orReplace,
            SqlKeyword dynamic,
            SqlKeyword table,
            SqlName name,
            Sequence<ISqlCreateTableOption> dynamicTableOptions,
            SqlKeyword aas,
            SqlViewQuery queryExpression,
            ref LocationInfo locationInfo
            ) :
            this(ref locationInfo, MemberValidation(create, dynamic, table, name, dynamicTableOptions, aas, queryExpression) ? create : null, orReplace, dynamic, table, name, dynamicTableOptions, aas, queryExpression)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected SfCreateDynamicTable
            (
            ref LocationInfo locationInfo,
            SqlKeyword create,
            Option<SqlOrReplace> orReplace,
            SqlKeyword dynamic,
            SqlKeyword table,
            SqlName name,
            Sequence<ISqlCreateTableOption> dynamicTableOptions,
            SqlKeyword aas,
            SqlViewQuery queryExpression
            )
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Create = create;
            this.OrReplace = orReplace;
            this.Dynamic = dynamic;
            this.Table = table;
            this.Name = name;
            this.DynamicTableOptions = dynamicTableOptions;
            this.Aas = aas;
            this.QueryExpression = queryExpression;
        }

        /// <summary>
        /// Sets only the location and error flag; every member field keeps its default value.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SfCreateDynamicTable
            (
            ref LocationInfo locationInfo,
            bool isError
            ) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw text atoms; NodeFactory uses it for text-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SfCreateDynamicTable(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory for location-based error nodes: passes true as the error flag and
        /// assigns no members.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SfCreateDynamicTable(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage()]
        protected SfCreateDynamicTable(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage()]
        protected override int AstType { get { return SfConstants.CreateDynamicTable; } }

        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices follow the field order and the serializer's order; the Option and
            // Sequence members at indices 1 and 5 fill the slot themselves.
            switch (index)
            {
                case 0: return slot.Fill(this.Create);
                case 1: return this.OrReplace.Fill(ref slot);
                case 2: return slot.Fill(this.Dynamic);
                case 3: return slot.Fill(this.Table);
                case 4: return slot.Fill(this.Name);
                case 5: return this.DynamicTableOptions.Fill(ref slot);
                case 6: return slot.Fill(this.Aas);
                case 7: return slot.Fill(this.QueryExpression);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of indices GetSlot accepts, 0 through 7.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount { get { return 8; } }

        /// <summary>
        /// This property holds an instance that must be used to build
        /// nodes of type <see cref="SfCreateDynamicTable"/>.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public static Factory<SfCreateDynamicTable, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current value. orReplace is a nullable Option, so passing an
        /// Option explicitly, even one without a value, replaces the member, while omitting it
        /// keeps the existing one.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public SfCreateDynamicTable Copy(Option<SqlOrReplace>? orReplace = null, SqlName name = null, Sequence<ISqlCreateTableOption> dynamicTableOptions = null, SqlViewQuery queryExpression = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SfEmit.Instance.CreateCreateDynamicTable(this.Create, (orReplace.HasValue ? orReplace.Value : this.OrReplace), this.Dynamic, this.Table, name ?? this.Name, dynamicTableOptions ?? this.DynamicTableOptions, this.Aas, queryExpression ?? this.QueryExpression);
            // Links the new node to this one through the optional tracker token source.
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every member, keywords included, is passed through the replacer context, and the
            // result is a new node; this node is not modified.
            return SfEmit.Instance.CreateCreateDynamicTable(ctx.Apply(this.Create), ctx.Apply(this.OrReplace), ctx.Apply(this.Dynamic), ctx.Apply(this.Table), ctx.Apply(this.Name), ctx.Apply(this.DynamicTableOptions), ctx.Apply(this.Aas), ctx.Apply(this.QueryExpression));
        }

        [ExcludeFromCodeCoverage()]
        public override LanguageServices Services => SfLanguageServices.Instance;

        /// <summary>
        /// Runs once, before the first instance is created or a static member is used.
        /// </summary>
        static SfCreateDynamicTable()
        {
            InitToken = SfLanguageServices.InitToken;
        }

        /// <summary>
        /// This class allows building nodes of type <see cref="SfCreateDynamicTable"/>.
        /// A factory provides the appropriate infrastructure that is necessary to properly build nodes.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<SfCreateDynamicTable, Builder>
        {
            /// <inheritdoc/>
            protected override SfCreateDynamicTable CreateErrorNode(ref LocationInfo location)
            {
                return new SfCreateDynamicTable(ref location);
            }

            /// <inheritdoc/>
            protected override SfCreateDynamicTable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfCreateDynamicTable(text);
            }

            /// <summary>
            /// Each builder starts from the given node and copies its members.
            /// </summary>
            public override Builder CreateBuilder(SfCreateDynamicTable node)
            {
                return new Builder(node);
            }
        }
    }
}
