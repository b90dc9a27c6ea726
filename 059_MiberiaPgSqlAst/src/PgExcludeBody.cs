/*
 * Represents one immutable syntax-tree node with three children (an exclude element, a keyword and
 * an operator processor) and supports building, copying, rewriting and serializing it. The public
 * constructors reject null children; the protected ones store whatever they get. Children are
 * exposed by index in the fixed order element, keyword, operator, and the serializer writes and
 * reads them in that same order. Copy, Replace and the builder create new nodes through PgEmit
 * rather than mutating the existing node. A lazily created factory produces error nodes and
 * builders, and the builder either copies an origin node with changed members or emits a fresh
 * node.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    public class PgExcludeBody : PgCompound
    {
        public readonly PgExcludeElement ExcludeElement;
        public readonly SqlKeyword With;
        public readonly PgExcludeOperatorProcessor Operator;
        public const string NodeName = "ExcludeBody";
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key to tag this node type in serialized data.
        /// </summary>
        const long uniqueKey = 639276723731792263;

        /// <summary>
        /// The null check runs inside the constructor initializer, because the call to this(...)
        /// must come before any statement. MemberValidation either throws or returns true, so
        /// excludeElement is passed on unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgExcludeBody(PgExcludeElement excludeElement, SqlKeyword with, PgExcludeOperatorProcessor @operator)
            : this(MemberValidation(excludeElement, with, @operator) ? excludeElement : default, with, @operator, default)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(PgExcludeElement excludeElement, SqlKeyword with, PgExcludeOperatorProcessor @operator)
        {
            // Members are checked in declaration order and the first null one is reported; if both
            // With and Operator are null, the exception names "With".
            var param = excludeElement == null ? "ExcludeElement" :
                                with == null ? "With" :
                                          @operator == null ? "Operator" :
                                                               default;

            // A null name means all three members were present.
            if (param != default)
                throw new ArgumentNullException(param, "PgExcludeBody must not contain null members.");

            return true;
        }

        /// <summary>
        /// Stores the members without validation; the unused int only gives this overload a
        /// signature distinct from the validating one, and the serializer calls it with 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgExcludeBody(PgExcludeElement excludeElement, SqlKeyword with, PgExcludeOperatorProcessor @operator, int __filler) : base(0)
        {
            ExcludeElement = excludeElement;
            With = with;
            Operator = @operator;
        }

        /// <summary>
        /// Same validation as the first constructor, but the source location is carried through to
        /// the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgExcludeBody(PgExcludeElement excludeElement, SqlKeyword with, PgExcludeOperatorProcessor @operator, ref LocationInfo locationInfo)
                                    : this(ref locationInfo, MemberValidation(excludeElement, with, @operator) ? excludeElement : default, with, @operator)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgExcludeBody(ref LocationInfo locationInfo, PgExcludeElement excludeElement, SqlKeyword with, PgExcludeOperatorProcessor @operator) : base(ref locationInfo, false)
        {
            ExcludeElement = excludeElement;
            With = with;
            Operator = @operator;
        }

        /// <summary>
        /// This and the constructors that follow leave all three children null; NodeFactory uses
        /// the text and location overloads to create error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgExcludeBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgExcludeBody(Sequence<PlainAtom> text) : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgExcludeBody(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgExcludeBody(PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get => PgConstants.ExcludeBody; }

        /// <summary>
        /// Index 0 maps to ExcludeElement, 1 to With and 2 to Operator, matching SlotCount of 3;
        /// any other index throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(ExcludeElement);
                case 1: return slot.Fill(With);
                case 2: return slot.Fill(Operator);
                default:
#pragma warning disable S2372 // Exceptions should not be thrown from property getters
                    throw new ArgumentException("Index out of bounds");
#pragma warning restore S2372 // Exceptions should not be thrown from property getters
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PgExcludeBody, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null argument keeps this node's current child, so Copy cannot clear a member, and With
        /// is always taken from this node. The new node is then registered with the tracker token
        /// source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PgExcludeBody Copy(PgExcludeElement excludeElement = null, PgExcludeOperatorProcessor @operator = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PgExcludeBody node = PgEmit.Instance.CreateExcludeBody(excludeElement ?? ExcludeElement, With, @operator is null ? Operator : @operator);
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        /// <summary>
        /// Every child, With included, is passed through the replacer context before a new node is
        /// emitted.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateExcludeBody(ctx.Apply(ExcludeElement), ctx.Apply(With), ctx.Apply(Operator));
        }

        /// <summary>
        /// Supplies error nodes and builders for Factory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
#pragma warning disable S101 // Types should be named in PascalCase
        new class NodeFactory : Factory<PgExcludeBody, Builder>
#pragma warning restore S101 // Types should be named in PascalCase
        {
            protected override PgExcludeBody CreateErrorNode(ref LocationInfo location)
            {
                return new PgExcludeBody(ref location);
            }

            protected override PgExcludeBody CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgExcludeBody(text);
            }

            public override Builder CreateBuilder(PgExcludeBody node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Export registers this class with the MEF container as an ISerializerDelegate, so it can
        /// be discovered by the Key it returns.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
#pragma warning disable S101 // Types should be named in PascalCase
        internal class Serializer : CompoundSerializer<PgExcludeBody>
#pragma warning restore S101 // Types should be named in PascalCase
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order here must match the read order in CreateObject, or children would be
            /// cast to the wrong types.
            /// </summary>
            protected override void WriteChildren(PgExcludeBody node, SerializerContext ctx)
            {
                ctx.Write(node.ExcludeElement);
                ctx.Write(node.With);
                ctx.Write(node.Operator);
            }

            protected override PgExcludeBody CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so it does not repeat the null checks done
                // at build time.
                return new PgExcludeBody((PgExcludeElement)ctx.Read(), (SqlKeyword)ctx.Read(), (PgExcludeOperatorProcessor)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Holds only the exclude element, which can be a value or a nested builder, and the
        /// operator. With is not editable here: it comes from the origin when one is copied.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgExcludeBody>
        {
            Member<PgExcludeElement> excludeElement;
            PgExcludeOperatorProcessor @operator;

            public Builder(PgExcludeBody origin = null) : base(origin)
            {
                if (origin != null)
                {
                    excludeElement.Value = origin.ExcludeElement;
                    @operator = origin.Operator;
                }
            }

            public override int TypeId { get => PgConstants.ExcludeBody; }

            public PgExcludeElement ExcludeElement
            {
                get { return excludeElement.Value; }
                // Null is rejected even when editing an origin, unlike Operator.
                set { excludeElement.SetValue(value ?? throw new ArgumentNullException("value", "ExcludeElement value can't be null."), this); }
            }

            /// <summary>
            /// The member is passed by ref so that the builder created from the factory is stored
            /// in this builder's own member.
            /// </summary>
            public TBuilder GetExcludeElementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PgExcludeElement where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref excludeElement);
            }

            public PgExcludeElement.Builder GetExcludeElementBuilder()
            {
                return GetExcludeElementBuilder<PgExcludeElement, PgExcludeElement.Builder>(PgExcludeElement.Factory);
            }

            public void SetExcludeElementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgExcludeElement
            {
                excludeElement.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-returning lambda lets the proxy read and write the builder's member field
            /// directly.
            /// </summary>
            public MemberProxy<PgExcludeElement> GetExcludeElementSlot()
            {
                return CreateMemberProxy(this, (Builder b) => ref b.excludeElement);
            }
            public PgExcludeOperatorProcessor Operator
            {
                get { return @operator; }
                set
                {
                    // Null is accepted only when an origin exists; for example, Origin set and
                    // Operator = null makes BuildImpl call Copy with a null operator, which keeps
                    // the origin's operator.
                    if (Origin == null && value == null) throw new ArgumentNullException("value", "Operator value can't be null.");
                    @operator = value;
                    SetModified();
                }
            }

            protected override PgExcludeBody BuildImpl()
            {
                // With an origin, the node is copied, carrying CopyTrackerToken for tracking.
                if (Origin != null) return Origin.Copy(excludeElement.GetValue(), @operator, CopyTrackerToken);
                // Without an origin, a new node is emitted from the current members and comments;
                // a null-member exception from the emitter is rewrapped as a missing-member
                // exception.
                try { return PgEmit.Instance.ExcludeBody(excludeElement.GetValue(), @operator, Comments); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
