/*
 * Extends the ANSI SQL table element list node with a second comma-separated sequence,
 * TableConstraints, kept after TableElements inside the same parentheses. Nodes come from
 * constructors that reject null members, from a Builder that either copies an existing node or
 * emits a fresh one through TSqlEmit, or from the nested serializer. The serializer, GetSlot and
 * Replace all handle the same four children in one fixed order: Lpar, TableElements,
 * TableConstraints, Rpar. Each instance constructor reads the static InitToken, which the static
 * constructor takes from TSqlLanguageServices.
 */
namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System;
    using System.ComponentModel.Composition;
    using Compound = Zenletia.Common.AST.Compound;
    using SqlPunctuator = Miberia.AnsiSql.AST.SqlPunctuator;
    using System.Diagnostics.CodeAnalysis;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common;

    public class TSqlTableElementList : SqlTableElementList, ITSqlAst
    {
        /// <summary>
        /// The attribute names TableElements as the member this sequence follows, matching its slot
        /// index 2 and its place in serialization.
        /// </summary>
        [Compound.After(nameof(TableElements))]
        public readonly Sequence<ISqlTableElement, SqlComma> TableConstraints;

        #region Factories

        /// <summary>
        /// Builds error nodes from either a source location or raw text, and hands out Builders
        /// seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlTableElementList, Builder>
        {
            protected override TSqlTableElementList CreateErrorNode(ref LocationInfo location) => new TSqlTableElementList(ref location);
            protected override TSqlTableElementList CreateErrorNode(Sequence<PlainAtom> text) => new TSqlTableElementList(text);

            public override Builder CreateBuilder(TSqlTableElementList node) => new Builder(node);
        }

        #endregion

        #region Serializer

		/// <summary>
		/// Provides a serialization delegate for TSqlTableElementList.
		/// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlTableElementList>
        {
            /// <summary>
            /// Returns the uniqueKey constant declared at the end of the class.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject, or deserialized
            /// children land in the wrong members.
            /// </summary>
            protected override void WriteChildren(TSqlTableElementList node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                node.TableElements.Serialize(ctx);
                node.TableConstraints.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// Reads the four children back in write order and uses the five-argument constructor
            /// with filler 0, which does not go through MemberValidation.
            /// </summary>
            protected override TSqlTableElementList CreateObject(SerializerContext ctx) => new TSqlTableElementList((SqlPunctuator)ctx.Read(), Sequence<ISqlTableElement, SqlComma>.Read(ctx), Sequence<ISqlTableElement, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
        }
        
        #endregion

        #region Public API

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlTableElementList>
        {
            /// <summary>
            /// Each sequence is held both as a plain value and as a lazily created builder; when a
            /// builder exists, BuildImpl uses its result instead of the plain value.
            /// </summary>
            Sequence<ISqlTableElement, SqlComma> tableElements;
            SequenceBuilder<ISqlTableElement, SqlComma> tableElementsBuilder;

            Sequence<ISqlTableElement, SqlComma> tableConstraints;
            SequenceBuilder<ISqlTableElement, SqlComma> tableConstraintsBuilder;

            /// <summary>
            /// With no origin the builder starts empty and BuildImpl emits a brand-new node rather
            /// than copying.
            /// </summary>
            public Builder(TSqlTableElementList origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.tableElements = origin.TableElements;
                    this.tableConstraints = origin.TableConstraints;
                }
            }

            public override int TypeId => TSqlConstants.TableElementList;

            /// <summary>
            /// Created on first access from the current tableElements value; later reads return the
            /// same builder, so edits accumulate.
            /// </summary>
            public SequenceBuilder<ISqlTableElement, SqlComma> TableElementsBuilder => tableElementsBuilder ?? (tableElementsBuilder = CreateSequenceBuilder(this.tableElements));

            public Sequence<ISqlTableElement, SqlComma> TableElements
            {
                get => tableElements;
                // Dropping the builder makes BuildImpl use the assigned sequence instead of
                // earlier builder edits.
                set {
                    tableElements = value;
                    SetModified();
                    tableElementsBuilder = null;
                }
            }

            /// <summary>
            /// Same lazy pattern as TableElementsBuilder, seeded from the current tableConstraints.
            /// </summary>
            public SequenceBuilder<ISqlTableElement, SqlComma> TableConstraintsBuilder => tableConstraintsBuilder ?? (tableConstraintsBuilder = CreateSequenceBuilder(this.tableConstraints));

            public Sequence<ISqlTableElement, SqlComma> TableConstraints
            {
                get => tableConstraints;
                set {
                    tableConstraints = value;
                    SetModified();
                    tableConstraintsBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, only the two sequences are replaced and Lpar and Rpar are reused;
            /// for example, touching only TableConstraintsBuilder keeps the origin's TableElements
            /// and takes the constraints from the builder.
            /// </summary>
            protected override TSqlTableElementList BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(tableElementsBuilder?.Build() ?? this.tableElements, tableConstraintsBuilder?.Build() ?? this.tableConstraints, CopyTrackerToken);

                try
                {
                    return TSqlEmit.Instance.TableElementList(this.tableElementsBuilder?.Build() ?? this.tableElements, this.tableConstraintsBuilder?.Build() ?? this.tableConstraints, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes lpar
        /// through once all four members are checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlTableElementList(SqlPunctuator lpar, Sequence<ISqlTableElement, SqlComma> tableElements, Sequence<ISqlTableElement, SqlComma> tableConstraints, SqlPunctuator rpar) : this(MemberValidation(lpar, tableElements, tableConstraints, rpar) ? lpar : null, tableElements, tableConstraints, rpar, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlPunctuator lpar, Sequence<ISqlTableElement, SqlComma> tableElements, Sequence<ISqlTableElement, SqlComma> tableConstraints, SqlPunctuator rpar)
        {
            // Members are checked in declaration order and only the first null is named; with both
            // lpar and rpar null the message names Lpar.
            string paramName = lpar == null ? "Lpar" : tableElements == null ? "TableElements" : tableConstraints == null ? "TableConstraints" : rpar == null ? "Rpar" : null;

            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "TSqlTableElementList must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused filler parameter only separates this overload from the validating
        /// four-argument constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlTableElementList(SqlPunctuator lpar, Sequence<ISqlTableElement, SqlComma> tableElements, Sequence<ISqlTableElement, SqlComma> tableConstraints, SqlPunctuator rpar, int __filler) : base(lpar, tableElements, rpar, 0)
        {
            _ = InitToken;
            TableConstraints = tableConstraints;
        }

        #region Replacer Constructors

        /// <summary>
        /// Same validation as the four-argument constructor, but also carries a source location to
        /// the base node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlTableElementList(SqlPunctuator lpar, Sequence<ISqlTableElement, SqlComma> tableElements, Sequence<ISqlTableElement, SqlComma> tableConstraints, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, tableElements, tableConstraints, rpar) ? lpar : null, tableElements, tableConstraints, rpar)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TSqlTableElementList(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<ISqlTableElement, SqlComma> tableElements, Sequence<ISqlTableElement, SqlComma> tableConstraints, SqlPunctuator rpar) : base(ref locationInfo, lpar, tableElements, rpar)
        {
            _ = InitToken;
            TableConstraints = tableConstraints;
        }

        #endregion

        #region Internal Constructors

        /// <summary>
        /// Error and text constructors leave TableConstraints unassigned, so it stays null on those
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlTableElementList(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlTableElementList(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlTableElementList(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlTableElementList(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        #endregion

        public const string NodeName = "TableElementList";

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.TableElementList;

        /// <summary>
        /// Slots 1 and 2 delegate to the sequences' own Fill; any index outside 0 to 3 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Lpar);
                case 1: return TableElements.Fill(ref slot);
                case 2: return TableConstraints.Fill(ref slot);
                case 3: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        static readonly Nil InitToken;

        static NodeFactory factory;

        /// <summary>
        /// The factory is created on the first read and then reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlTableElementList, Builder> Factory
        {
            get
            {
                if (factory == null)
                    factory = new NodeFactory();

                return factory;
            }
        }

        /// <summary>
        /// A null sequence argument keeps this node's current sequence; Lpar and Rpar are always
        /// carried over, and the new node is recorded through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlTableElementList Copy(Sequence<ISqlTableElement, SqlComma> tableElements = null, Sequence<ISqlTableElement, SqlComma> tableConstraints = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var gen = TSqlEmit.Instance.CreateTableElementList(this.Lpar, tableElements ?? TableElements, tableConstraints ?? TableConstraints, this.Rpar);
            TrackCopy(gen, trackerTokenSource);

            return gen;
        }

        /// <summary>
        /// Applies the replacer context to each of the four children in slot order and emits a new
        /// node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => TSqlEmit.Instance.CreateTableElementList(ctx.Apply(this.Lpar), ctx.Apply(this.TableElements), ctx.Apply(this.TableConstraints), ctx.Apply(this.Rpar));

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        /// <summary>
        /// Sets InitToken once, before any instance constructor reads it.
        /// </summary>
        static TSqlTableElementList()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        /// <summary>
        /// Identifies this node type to the serializer through Serializer.Key.
        /// </summary>
        const long uniqueKey = 639276723842234265L;
    }
}
