/*
 * Models a parenthesized list of table elements followed by a sequence of trailing constraints
 * written after the closing parenthesis, adding one child to the ANSI SQL table element list it
 * extends. Nodes come from the validating internal constructors, from the nested Builder, from
 * Replace and Copy (both through RSEmit), or from the Serializer, which reads the four children in
 * the order it writes them. GetSlot exposes the children in source order as slots 0 to 3 (Lpar,
 * TableElements, Rpar, TrailingConstraints), matching SlotCount and the serializer order.
 * NodeFactory builds error nodes from a location or raw text, and in those nodes every member is
 * left unset.
 */
namespace Miberia.RS.Sql.Ast
{

    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Sql = Miberia.AnsiSql.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    public class RSTableElementListWithTrailingConstraints : Sql.SqlTableElementList, IRSAst, IAst, ILocatable
    {
        /// <summary>
        /// The attribute names Rpar as the member this one follows, which matches its place as slot
        /// 3 and as the last child the serializer writes.
        /// </summary>
        [After("Rpar")]
        public readonly Sequence<RSTrailingTableConstraint> TrailingConstraints;

        private static readonly Nil InitToken;

        /// <summary>
        /// Validation runs inside the argument list, so a null member throws before any base
        /// constructor runs; the conditional always yields lpar because MemberValidation either
        /// returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSTableElementListWithTrailingConstraints(Sql.SqlPunctuator lpar, Sequence<Sql.ISqlTableElement, Sql.SqlComma> tableElements, Sql.SqlPunctuator rpar, Sequence<RSTrailingTableConstraint> trailingConstraints)
        : this(MemberValidation(lpar, tableElements, rpar, trailingConstraints) ? lpar : null, tableElements, rpar, trailingConstraints, 0)
        { }

        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(Sql.SqlPunctuator lpar, Sequence<Sql.ISqlTableElement, Sql.SqlComma> tableElements, Sql.SqlPunctuator rpar, Sequence<RSTrailingTableConstraint> trailingConstraints)
        {
            // The members are checked in source order and only the first null one is reported;
            // with both lpar and rpar null, the parameter name in the exception is "Lpar".
            string message =
            lpar == null ? "Lpar" :
            tableElements == null ? "TableElements" :
            rpar == null ? "Rpar" :
            trailingConstraints == null ? "TrailingConstraints" : null;
            if (message != null) { throw new ArgumentNullException(message, "RSTableElementListWithTrailingConstraints must not contain null members."); }
            return true;
        }

        /// <summary>
        /// This overload does no null checks, and the unused int only tells it apart from the
        /// validating overload; the Serializer calls it, so deserialized nodes skip validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSTableElementListWithTrailingConstraints(Sql.SqlPunctuator lpar, Sequence<Sql.ISqlTableElement, Sql.SqlComma> tableElements, Sql.SqlPunctuator rpar, Sequence<RSTrailingTableConstraint> trailingConstraints, int __filler)
        : base(lpar, tableElements, rpar, 0)
        {
            Nil init = RSTableElementListWithTrailingConstraints.InitToken;
            this.TrailingConstraints = trailingConstraints;
        }

        /// <summary>
        /// This is the location-carrying counterpart of the validating constructor above; it checks
        /// the same four members in the same order before chaining.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSTableElementListWithTrailingConstraints(Sql.SqlPunctuator lpar, Sequence<Sql.ISqlTableElement, Sql.SqlComma> tableElements, Sql.SqlPunctuator rpar, Sequence<RSTrailingTableConstraint> trailingConstraints, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(lpar, tableElements, rpar, trailingConstraints) ? lpar : null, tableElements, rpar, trailingConstraints)
        { }

        [ExcludeFromCodeCoverage]
        protected RSTableElementListWithTrailingConstraints(ref LocationInfo locationInfo, Sql.SqlPunctuator lpar, Sequence<Sql.ISqlTableElement, Sql.SqlComma> tableElements, Sql.SqlPunctuator rpar, Sequence<RSTrailingTableConstraint> trailingConstraints)
        : base(ref locationInfo, lpar, tableElements, rpar)
        {
            Nil init = RSTableElementListWithTrailingConstraints.InitToken;
            this.TrailingConstraints = trailingConstraints;
        }

        /// <summary>
        /// Error-node constructors leave TrailingConstraints unassigned and pass the members of the
        /// base list to nothing, so consumers must expect null children on error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSTableElementListWithTrailingConstraints(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
        {
            Nil init = RSTableElementListWithTrailingConstraints.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal RSTableElementListWithTrailingConstraints(Sequence<PlainAtom> text) : base (text)
        {
            Nil init = RSTableElementListWithTrailingConstraints.InitToken;
        }

        /// <summary>
        /// The error flag is always passed as true here, so a node built only from a location is
        /// always an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSTableElementListWithTrailingConstraints(ref LocationInfo locationInfo) : base (ref locationInfo, true)
        {
            Nil init = RSTableElementListWithTrailingConstraints.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected RSTableElementListWithTrailingConstraints(PlainAtom node) : base (node)
        {
            Nil init = RSTableElementListWithTrailingConstraints.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return RSConstants.TableElementListWithTrailingConstraints; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Token children go through slot.Fill, while the two sequences fill the slot
            // themselves; any index outside 0 to 3, negative values included, throws.
            switch (index)
            {
                case 0: return slot.Fill(this.Lpar);
                case 1: return this.TableElements.Fill(ref slot);
                case 2: return slot.Fill(this.Rpar);
                case 3: return this.TrailingConstraints.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }

        /// <summary>
        /// For each list member the builder holds either a finished sequence or a lazily created
        /// sequence builder, and at build time the sequence builder takes precedence. Lpar and Rpar
        /// are not held here: they come from the origin when copying and from RSEmit otherwise.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSTableElementListWithTrailingConstraints>
        {
            private Sequence<Sql.ISqlTableElement, Sql.SqlComma> tableElements;
            private SequenceBuilder<Sql.ISqlTableElement, Sql.SqlComma> tableElementsBuilder;
            private Sequence<RSTrailingTableConstraint> trailingConstraints;
            private SequenceBuilder<RSTrailingTableConstraint> trailingConstraintsBuilder;
            public Builder(RSTableElementListWithTrailingConstraints origin = null) : base (origin)
            {
                // Seeding from the origin lets an edit of one list keep the other list unchanged.
                if (origin != null)
                {
                    this.tableElements = origin.TableElements;
                    this.trailingConstraints = origin.TrailingConstraints;
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId
            {
                get { return RSConstants.TableElementListWithTrailingConstraints; }
            }

            public SequenceBuilder<Sql.ISqlTableElement, Sql.SqlComma> TableElementsBuilder
            {
                get
                {
                    // The sequence builder is created on first access and seeded from the current
                    // sequence, so edits made through it start from the existing elements.
                    return tableElementsBuilder ?? (tableElementsBuilder = base.CreateSequenceBuilder(tableElements));
                }
            }

            [ExcludeFromCodeCoverage]
            public Sequence<Sql.ISqlTableElement, Sql.SqlComma> TableElements
            {
                get
                {
                    return tableElements;
                }
                set
                {
                    // Assigning a whole sequence discards any pending sequence builder, so
                    // BuildImpl uses this value and not earlier edits made through
                    // TableElementsBuilder.
                    tableElements = value;
                    SetModified();
                    tableElementsBuilder = null;
                }
            }

            public SequenceBuilder<RSTrailingTableConstraint> TrailingConstraintsBuilder
            {
                get
                {
                    return trailingConstraintsBuilder ?? (trailingConstraintsBuilder = base.CreateSequenceBuilder(trailingConstraints));
                }
            }

            [ExcludeFromCodeCoverage]
            public Sequence<RSTrailingTableConstraint> TrailingConstraints
            {
                get
                {
                    return trailingConstraints;
                }
                set
                {
                    // Same rule as TableElements: the assignment wins over earlier edits made
                    // through TrailingConstraintsBuilder, which is reset to null.
                    trailingConstraints = value;
                    SetModified();
                    trailingConstraintsBuilder = null;
                }
            }

            [ExcludeFromCodeCoverage]
            protected override RSTableElementListWithTrailingConstraints BuildImpl()
            {
                // With an origin, Copy keeps the origin's parentheses and substitutes only the two
                // lists. Without one, RSEmit creates a fresh node carrying the builder's Comments.
                // An ArgumentNullException raised there, for example when neither a sequence nor a
                // sequence builder was ever set for TableElements, is rethrown as the exception
                // from GetMissingMemberException.
                if (base.Origin != null)
                    return base.Origin.Copy(tableElementsBuilder?.Build() ?? tableElements, trailingConstraintsBuilder?.Build() ?? trailingConstraints, CopyTrackerToken);
                try
                {
                    return RSEmit.Instance.TableElementListWithTrailingConstraints(tableElementsBuilder?.Build() ?? tableElements, trailingConstraintsBuilder?.Build() ?? trailingConstraints, Comments);
                }
                catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each of the four children is passed through the replacer context, and a new node is
            // built from the results instead of changing this one.
            return RSEmit.Instance.CreateTableElementListWithTrailingConstraints(ctx.Apply(this.Lpar), ctx.Apply(this.TableElements), ctx.Apply(this.Rpar), ctx.Apply(this.TrailingConstraints));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return RSLanguageServices.Instance; }
        }

        static RSTableElementListWithTrailingConstraints()
        {
            // The static constructor copies the language services' token into the field read by
            // every instance constructor.
            InitToken = RSLanguageServices.InitToken;
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<RSTableElementListWithTrailingConstraints, RSTableElementListWithTrailingConstraints.Builder> Factory
        {
            // The factory is created on first access and then reused.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public RSTableElementListWithTrailingConstraints Copy(Sequence<Sql.ISqlTableElement, Sql.SqlComma> tableElements = null, Sequence<RSTrailingTableConstraint> trailingConstraints = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means "keep the current value", so Copy cannot clear a list; Lpar
            // and Rpar are always taken from this node. TrackCopy then links the new node to this
            // one through the optional token source.
            RSTableElementListWithTrailingConstraints node = RSEmit.Instance.CreateTableElementListWithTrailingConstraints(this.Lpar, tableElements ?? this.TableElements, this.Rpar, trailingConstraints ?? this.TrailingConstraints);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSTableElementListWithTrailingConstraints, RSTableElementListWithTrailingConstraints.Builder>
        {
            protected override RSTableElementListWithTrailingConstraints CreateErrorNode(ref LocationInfo location)
            {
                return new RSTableElementListWithTrailingConstraints(ref location);
            }
            protected override RSTableElementListWithTrailingConstraints CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSTableElementListWithTrailingConstraints(text);
            }
            public override RSTableElementListWithTrailingConstraints.Builder CreateBuilder(RSTableElementListWithTrailingConstraints node)
            {
                return new RSTableElementListWithTrailingConstraints.Builder(node);
            }
        }

        public const string NodeName = "TableElementListWithTrailingConstraints";
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<RSTableElementListWithTrailingConstraints>
        {
            /// <summary>
            /// This fixed key is reported through Key to the serializer framework for this node
            /// type.
            /// </summary>
            private const long uniqueKey = 639280121842487580L;

            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(RSTableElementListWithTrailingConstraints node, SerializerContext ctx)
            {
                // The write order must stay identical to the read order in CreateObject, or
                // children would be cast to the wrong types on read.
                ctx.Write(node.Lpar);
                node.TableElements.Serialize(ctx);
                ctx.Write(node.Rpar);
                node.TrailingConstraints.Serialize(ctx);
            }

            protected override RSTableElementListWithTrailingConstraints CreateObject(SerializerContext ctx)
            {
                // The children are read back in the written order and passed to the non-validating
                // constructor, so null children in the stream are not rejected here.
                return new RSTableElementListWithTrailingConstraints((Sql.SqlPunctuator)ctx.Read(), Sequence<Sql.ISqlTableElement, Sql.SqlComma>.Read(ctx), (Sql.SqlPunctuator)ctx.Read(), Sequence<RSTrailingTableConstraint>.Read(ctx), 0);
            }
        }
    }
}
