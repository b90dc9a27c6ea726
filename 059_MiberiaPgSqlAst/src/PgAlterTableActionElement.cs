// Added: the first commit uses this node class (PgEmit, the delegate provider, the parser and the
// matchers take it) but does not hold it; written from its callers, in the form of the other
// node classes of this part.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.Compound;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// One action of ALTER TABLE with the comma that separates it from the next.
    /// </summary>
    public class PgAlterTableActionElement : SqlAlterTableAction, IPgAst
    {
        /// <summary>
        /// The wrapped action; it is the only required member.
        /// </summary>
        public readonly SqlAlterTableAction Action;
        /// <summary>
        /// Optional comma token; an empty Option means the element holds no comma.
        /// </summary>
        public readonly Option<SqlPunctuator> Comma;

        public const string NodeName = "AlterTableActionElement";

        private static readonly Nil InitToken;
        /// <summary>
        /// Serialization key for this node type; keep it stable and different from every other
        /// serializer key.
        /// </summary>
        private const long uniqueKey = 639276723708129933L;
        private static NodeFactory factory;

        /// <summary>
        /// Reading PgLanguageServices.InitToken forces that type's static initialization before
        /// this node type is used.
        /// </summary>
        static PgAlterTableActionElement()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        /// <summary>
        /// Only Action is checked; Comma is an Option, so an empty Comma is accepted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAlterTableActionElement(SqlAlterTableAction action, Option<SqlPunctuator> comma)
            : this(MemberValidation(action) ? action : default, comma, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlAlterTableAction action)
        {
            // Action is the only member that can be reported, since it is the only one checked.
            string fieldName =
                action == null ? "Action" :
                null;
            if (fieldName != null)
            {
                throw new ArgumentNullException(fieldName, "PgAlterTableActionElement must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Non-validating constructor used by the validating one and by deserialization; the int
        /// only sets the signature apart.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterTableActionElement(SqlAlterTableAction action, Option<SqlPunctuator> comma, int __filler)
            : base(0)
        {
            _ = InitToken;
            Action = action;
            Comma = comma;
        }

        [ExcludeFromCodeCoverage]
        internal PgAlterTableActionElement(SqlAlterTableAction action, Option<SqlPunctuator> comma, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(action) ? action : default, comma)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterTableActionElement(ref LocationInfo locationInfo, SqlAlterTableAction action, Option<SqlPunctuator> comma)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Action = action;
            Comma = comma;
        }

        /// <summary>
        /// Error-node constructor; Action stays null and Comma stays empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterTableActionElement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgAlterTableActionElement(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgAlterTableActionElement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterTableActionElement(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.AlterTableActionElement;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 1 is filled through the Option, so it keeps its index even when there is no
            // comma; the order must agree with SlotCount and the serializer.
            switch (index)
            {
                case 0: return slot.Fill(Action);
                case 1: return Comma.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<PgAlterTableActionElement, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public PgAlterTableActionElement Copy(SqlAlterTableAction action = null, bool? comma = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // comma is three-way: null keeps the current Comma, false removes it, and true keeps
            // an existing comma token or creates a new Comma punctuator through SqlEmit; for
            // example, Copy(comma: true) on a node without a comma gains a fresh comma, while
            // Copy(comma: false) drops one.
            var copy = PgEmit.Instance.CreateAlterTableActionElement(action ?? Action, comma == null ? Comma : comma.Value ? (Comma.HasValue ? Comma : (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma)) : Option<SqlPunctuator>.Empty);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through the replacer, so a replacement can swap the comma token
            // itself and not just add or remove it.
            return PgEmit.Instance.CreateAlterTableActionElement(ctx.Apply(Action), ctx.Apply(Comma));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<PgAlterTableActionElement, Builder>
        {
            protected override PgAlterTableActionElement CreateErrorNode(ref LocationInfo location) => new PgAlterTableActionElement(ref location);

            protected override PgAlterTableActionElement CreateErrorNode(Sequence<PlainAtom> text) => new PgAlterTableActionElement(text);

            public override Builder CreateBuilder(PgAlterTableActionElement node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgAlterTableActionElement>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PgAlterTableActionElement node, SerializerContext ctx)
            {
                ctx.Write(node.Action);
                // The Option writes itself, presence included, so CreateObject reads it back with
                // Option.Read at the same position.
                node.Comma.Serialize(ctx);
            }

            protected override PgAlterTableActionElement CreateObject(SerializerContext ctx)
            {
                // Reads in write order through the filler constructor, so deserialized members
                // skip MemberValidation.
                return new PgAlterTableActionElement((SqlAlterTableAction)ctx.Read(), Option<SqlPunctuator>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgAlterTableActionElement>
        {
            private Member<SqlAlterTableAction> action;
            /// <summary>
            /// Only whether a comma is wanted is stored here; on the copy path, Copy reuses or
            /// creates the actual token.
            /// </summary>
            private bool? comma;

            public Builder(PgAlterTableActionElement origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    action.Value = origin.Action;
                    // Taken from the origin as a flag, so a builder that is not changed asks Copy
                    // to keep the comma the origin has.
                    comma = origin.Comma.HasValue;
                }
            }

            public override int TypeId => PgConstants.AlterTableActionElement;

            public SqlAlterTableAction Action
            {
                get => this.action.Value;
                set => this.action.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Action value can't be null."), this);
            }

            public TBuilder GetActionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlAlterTableAction
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.action);
            }

            public void SetActionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAlterTableAction
            {
                this.action.SetBuilder(builder, this);
            }

            public MemberProxy<SqlAlterTableAction> GetActionSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.action);
            }

            public bool? Comma
            {
                get => this.comma;
                // Any assignment, null included, marks the builder modified; null on a builder
                // with an origin keeps the origin's Comma through Copy.
                set { this.comma = value; SetModified(); }
            }

            protected override PgAlterTableActionElement BuildImpl()
            {
                if (Origin != null)
                {
                    // Passes the flag to Copy, so true on an origin that already has a comma keeps
                    // that token rather than making a new one.
                    return Origin.Copy(action.GetValue(), comma, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the element is emitted from the action, the comma flag
                    // and the builder's comments.
                    return PgEmit.Instance.AlterTableActionElement(action.GetValue(), comma, Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // An ArgumentNullException from the emitter is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
