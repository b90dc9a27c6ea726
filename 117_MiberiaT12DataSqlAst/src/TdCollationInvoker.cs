/*
 * Defines the syntax-tree node for a collation/invoker characteristic that holds four keywords and
 * one literal. The node can be built in four ways: validating internal constructors, error-node
 * constructors reached through the lazily created factory, the serializer, and the nested Builder.
 * All of them store the same five fields. Slot access, copying, replacement and serialization all
 * walk these children in one fixed order: Collation, Invoker, Inline, Type, One. The Builder
 * tracks only the literal and produces nodes either by copying an origin node or through TdEmit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdCollationInvoker : SqlCompound, ISqlRoutineCharacteristic, ISqlDdlOption, ISqlOrderSensitiveOption, IT12DataAst
    {
        /// <summary>
        /// The five children are stored in this declaration order, which is also their slot index 0
        /// to 4 and the order the serializer writes and reads them.
        /// </summary>
        public readonly SqlKeyword Collation;
        public readonly SqlKeyword Invoker;
        public readonly SqlKeyword Inline;
        public readonly SqlKeyword Type;
        public readonly SqlLiteral One;
        public const string NodeName = "CollationInvoker";
        /// <summary>
        /// Every instance constructor reads this field, and the static constructor fills it from
        /// TdLanguageServices.InitToken. Building any node therefore also runs TdLanguageServices'
        /// type initialization first.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Stays null until the Factory property is first read; after that the same instance is
        /// returned.
        /// </summary>
        private static NodeFactory factory;
        #region Constructors and Factories

        static TdCollationInvoker()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation runs while the arguments are evaluated, so a null child throws before
        /// the base constructor runs. It returns true or throws, which means the conditional always
        /// passes collation on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCollationInvoker(SqlKeyword collation, SqlKeyword invoker, SqlKeyword inline, SqlKeyword type, SqlLiteral one)
            : this((MemberValidation(collation, invoker, inline, type, one) ? collation : null), invoker, inline, type, one, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword collation, SqlKeyword invoker, SqlKeyword inline, SqlKeyword type, SqlLiteral one)
        {
            // Checks run in slot order and only the first null member is named; for example, if
            // Invoker and Type are both null, the exception names "Invoker".
            string name = collation == null ? "Collation" : invoker == null ? "Invoker" : inline == null ? "Inline" : type == null ? "Type" : one == null ? "One" : null;
            if (name != null) throw new ArgumentNullException(name, "TdCollationInvoker must not contain null members.");
            return true;
        }
        /// <summary>
        /// Skips validation, so it also accepts null children. The int parameter exists only to
        /// tell this overload apart from the validating one, and the serializer uses it for nodes
        /// it reads back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCollationInvoker(SqlKeyword collation, SqlKeyword invoker, SqlKeyword inline, SqlKeyword type, SqlLiteral one, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Collation = collation;
            this.Invoker = invoker;
            this.Inline = inline;
            this.Type = type;
            this.One = one;
        }

        [ExcludeFromCodeCoverage]
        internal TdCollationInvoker(SqlKeyword collation, SqlKeyword invoker, SqlKeyword inline, SqlKeyword type, SqlLiteral one, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(collation, invoker, inline, type, one) ? collation : null), invoker, inline, type, one)
        {
        }
        /// <summary>
        /// Passes isError false to the base, marking the node as well-formed at the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCollationInvoker(ref LocationInfo locationInfo, SqlKeyword collation, SqlKeyword invoker, SqlKeyword inline, SqlKeyword type, SqlLiteral one)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Collation = collation;
            this.Invoker = invoker;
            this.Inline = inline;
            this.Type = type;
            this.One = one;
        }
        /// <summary>
        /// Leaves all five children null; the caller chooses the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCollationInvoker(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Used by the factory to create an error node from raw text; the children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCollationInvoker(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Always passes true to the base, so this creates an error node with no children; the
        /// factory uses it for error nodes at a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCollationInvoker(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected TdCollationInvoker(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #endregion
        #region Tree Node Implementation

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.CollationInvoker; }
        }

        /// <summary>
        /// Maps slot index to child in declaration order; any index outside 0 to 4 throws, so this
        /// must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Collation);
                case 1: return slot.Fill(this.Invoker);
                case 2: return slot.Fill(this.Inline);
                case 3: return slot.Fill(this.Type);
                case 4: return slot.Fill(this.One);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }

        #endregion
        #region NodeFactory

        [ExcludeFromCodeCoverage]
        public static Factory<TdCollationInvoker, TdCollationInvoker.Builder> Factory
        {
            // Lazy creation: the first read stores a new NodeFactory in the static field, and
            // later reads reuse it.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<TdCollationInvoker, TdCollationInvoker.Builder>
        {
            [ExcludeFromCodeCoverage]
            protected override TdCollationInvoker CreateErrorNode(ref LocationInfo location)
            {
                return new TdCollationInvoker(ref location);
            }
            [ExcludeFromCodeCoverage]
            protected override TdCollationInvoker CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCollationInvoker(text);
            }
            [ExcludeFromCodeCoverage]
            public override TdCollationInvoker.Builder CreateBuilder(TdCollationInvoker node)
            {
                return new TdCollationInvoker.Builder(node);
            }
        }

        #endregion
        #region Copy

        /// <summary>
        /// Only One can be replaced. Passing null keeps this node's One, so a copy can never clear
        /// it, and the other four keywords are always carried over. TrackCopy then records the new
        /// node against the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdCollationInvoker Copy(SqlLiteral one = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdCollationInvoker copyNode = TdEmit.Instance.CreateCollationInvoker(this.Collation, this.Invoker, this.Inline, this.Type, one ?? this.One); TrackCopy(copyNode, trackerTokenSource);
            return copyNode;
        }

        #endregion
        #region Transform Support

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context in slot order, and a fresh node is
            // built from the results, so the original is not modified.
            return TdEmit.Instance.CreateCollationInvoker(ctx.Apply(this.Collation), ctx.Apply(this.Invoker), ctx.Apply(this.Inline), ctx.Apply(this.Type), ctx.Apply(this.One));
        }

        #endregion
        #region Serialization

        /// <summary>
        /// Exported to composition as an ISerializerDelegate. CreateObject relies on C# evaluating
        /// arguments left to right, so its five Read calls return children in the same order
        /// WriteChildren wrote them.
        /// </summary>
        [ExcludeFromCodeCoverage][Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdCollationInvoker>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TdCollationInvoker node, SerializerContext ctx)
            {
                ctx.Write(node.Collation);
                ctx.Write(node.Invoker);
                ctx.Write(node.Inline);
                ctx.Write(node.Type);
                ctx.Write(node.One);
            }
            protected override TdCollationInvoker CreateObject(SerializerContext ctx)
            {
                return new TdCollationInvoker((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlLiteral)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Returned as this serializer's Key; the handler-statement serializer returns a different
        /// value.
        /// </summary>
        private const long uniqueKey = 639276723623459383L;
        #endregion
        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCollationInvoker>
        {
            #region Members

            /// <summary>
            /// The only member this builder tracks; the four keywords come from the origin or from
            /// TdEmit, never from builder state.
            /// </summary>
            SqlLiteral one;

            #endregion
            #region Constructor

            [ExcludeFromCodeCoverage]
            public Builder(TdCollationInvoker origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the builder with the origin's literal so that reading One before any
                    // change returns the current value.
                    this.one = origin.One;
                }
            }

            #endregion
            #region IAstBuilder Interface Impl

            [ExcludeFromCodeCoverage]
            public override int TypeId { get { return TdConstants.CollationInvoker; } }

            #endregion
            #region Public Properties

            public SqlLiteral One
            {
                get { return this.one; }
                set
                {
                    // Null is rejected only when there is no origin. With an origin, a null here
                    // reaches Copy in BuildImpl, and Copy keeps the origin's literal.
                    if (this.Origin == null && value == null) throw new ArgumentNullException("value", "One value can't be null.");
                    this.one = value;
                    SetModified();
                }
            }

            #endregion
            #region Build

            [ExcludeFromCodeCoverage]
            protected override TdCollationInvoker BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Copying from the origin passes the builder's tracker token so the new node
                    // is linked to the node it came from.
                    return this.Origin.Copy(one, CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.CollationInvoker(one, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from TdEmit, such as one caused by an unset One, is
                    // turned into the base builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
            #endregion
        }
        #endregion
    }
}
