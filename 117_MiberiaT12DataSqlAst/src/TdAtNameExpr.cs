/*
 * Represents an At punctuator followed by an Identifier expression as an immutable syntax-tree
 * node with two child slots. Internal constructors validate both children before chaining to
 * protected constructors that store them, while the error constructors leave them null. Nodes are
 * rebuilt rather than changed: Copy and Replace create new nodes through TdEmit, the Builder
 * collects a new Identifier and builds either a copy of its origin or a fresh node, and the nested
 * Serializer writes and reads the two children in a fixed order. The static constructor takes
 * InitToken from TdLanguageServices, so first use of this type reaches that class's static state.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Zenletia.Common;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdAtNameExpr : SqlExpr
    {
        /// <summary>
        /// Child slot 0; the validating constructors reject null, but the error-node constructors
        /// leave it null.
        /// </summary>
        public readonly SqlPunctuator At;
        /// <summary>
        /// Child slot 1; Copy and the Builder can replace it, while At is always carried over
        /// unchanged.
        /// </summary>
        public readonly SqlExpr Identifier;
        protected override Miberia.AnsiSql.AST.Precedence Precedence => Miberia.AnsiSql.AST.Precedence.Atomic;

        public const string NodeName = "AtNameExpr";
        /// <summary>
        /// Set once in the static constructor from TdLanguageServices.InitToken; the instance
        /// constructors only read it and discard the value.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Validation runs inside the constructor-initializer argument, so a null member throws
        /// before any field is assigned. The condition never yields null because MemberValidation
        /// either returns true or throws. The trailing 0 only selects the storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdAtNameExpr(SqlPunctuator at, SqlExpr identifier)
            : this((MemberValidation(at, identifier) ? at : null), identifier, 0)
        {
        }
        /// <summary>
        /// Checks At before Identifier, so when both are null the exception names At. It returns
        /// true only so the check can sit inside a constructor-initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlPunctuator at, SqlExpr identifier)
        {
            var paramName = (at == null) ? "At"
                  : (identifier == null) ? "Identifier"
                  : null;

            if (paramName != null) throw new ArgumentNullException(paramName, "TdAtNameExpr must not contain null members.");
            return true;
        }
        /// <summary>
        /// Stores the children without validation. The Serializer calls this overload directly, so
        /// deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAtNameExpr(SqlPunctuator at, SqlExpr identifier, int __filler)
            : base(0)
        {
            { var _ = InitToken; }
            this.At = at;
            this.Identifier = identifier;
        }
        /// <summary>
        /// Applies the same validation as the first internal constructor, but keeps the given
        /// source location by passing isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdAtNameExpr(SqlPunctuator at, SqlExpr identifier, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(at, identifier) ? at : null), identifier)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TdAtNameExpr(ref LocationInfo locationInfo, SqlPunctuator at, SqlExpr identifier)
            : base(ref locationInfo, false)
        {
            { var _ = InitToken; }
            this.At = at;
            this.Identifier = identifier;
        }
        /// <summary>
        /// Builds a location-only node whose children stay null, whatever isError is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAtNameExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            { var _ = InitToken; }
        }
        /// <summary>
        /// Creates an error node from raw text; At and Identifier remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdAtNameExpr(Sequence<PlainAtom> text)
            : base(text)
        {
            { var _ = InitToken; }
        }
        /// <summary>
        /// Creates an error node at a location by passing isError true; both children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdAtNameExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            { var _ = InitToken; }
        }
        [ExcludeFromCodeCoverage]
        protected TdAtNameExpr(PlainAtom node) : base(node)
        {
            { var _ = InitToken; }
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.AtNameExpr; } }
        /// <summary>
        /// Maps slot 0 to At and slot 1 to Identifier, matching a SlotCount of 2. Any other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.At);
                case 1: return slot.Fill(this.Identifier);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Supplies error nodes and builders for this type; both CreateErrorNode overloads use the
        /// protected internal error constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdAtNameExpr, TdAtNameExpr.Builder>
        {
            protected override TdAtNameExpr CreateErrorNode(ref LocationInfo location)
            {
                return new TdAtNameExpr(ref location);
            }

            protected override TdAtNameExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdAtNameExpr(text);
            }

            public override Builder CreateBuilder(TdAtNameExpr node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on first access and then cached in the static field below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdAtNameExpr, TdAtNameExpr.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723623938358L;
        /// <summary>
        /// A null identifier keeps the current one, so Copy() with no arguments rebuilds an equal
        /// node, and At always comes from this node. TrackCopy then links the new node to this one
        /// using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdAtNameExpr Copy(SqlExpr identifier = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdEmit.Instance.CreateAtNameExpr(
                this.At
, (identifier ?? this.Identifier)
);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Exported as an ISerializerDelegate. WriteChildren and CreateObject must keep the same
        /// order, At then Identifier, because the children are read back by position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdAtNameExpr>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdAtNameExpr node, SerializerContext ctx)
            {
                ctx.Write(node.At);
                ctx.Write(node.Identifier);
            }

            protected override TdAtNameExpr CreateObject(SerializerContext ctx)
            {
                return new TdAtNameExpr(
                    (SqlPunctuator)ctx.Read()
, (SqlExpr)ctx.Read()
, 0);
            }
        }
        /// <summary>
        /// Produces a new node through TdEmit, with each child first passed through the replacer
        /// context.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateAtNameExpr(
                ctx.Apply(this.At)
, ctx.Apply(this.Identifier)
);
        }
        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }
        /// <summary>
        /// Mutable collector that holds only Identifier, not At. A build without an origin
        /// therefore passes only Identifier and Comments to TdEmit.AtNameExpr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdAtNameExpr>
        {
            private BaseBuilder.Member<SqlExpr> identifier;

            public Builder(TdAtNameExpr origin = null)
                : base(origin)
            {
                if (origin == null)
                {
                }
                else
                {
                    // Starting from an origin preloads its Identifier, so a builder left unchanged
                    // copies the same child.
                    this.identifier.Value = origin.Identifier;
                }
            }

            public override int TypeId { get { return TdConstants.AtNameExpr; } }

            public SqlExpr Identifier
            {
                get { return identifier.Value; }
                set
                {
                    // Null is rejected here at assignment rather than later when the node is
                    // built.
                    identifier.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Identifier value can't be null."), this);
                }
            }
            public TBuilder GetIdentifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref identifier);
            }

            public void SetIdentifierBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                identifier.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy bound by reference to the identifier field, so writes through the
            /// proxy change this builder.
            /// </summary>
            public MemberProxy<SqlExpr> GetIdentifierSlot()
            {
                return CreateMemberProxy<TdAtNameExpr.Builder, SqlExpr>(
                    this, (b) => ref b.identifier);
            }

            protected override TdAtNameExpr BuildImpl()
            {
                // With an origin, builds a copy that carries the pending identifier and the
                // copy-tracker token.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        identifier.GetValue()
                        , CopyTrackerToken
);
                }
                try
                {
                    return TdEmit.Instance.AtNameExpr(
                        identifier.GetValue()
                        , Comments
);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException raised by TdEmit is converted into the builder's
                    // missing-member exception instead of escaping unchanged.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        /// <summary>
        /// Reading TdLanguageServices.InitToken runs that class's static initialization before this
        /// type is first used.
        /// </summary>
        static TdAtNameExpr()
        {
            InitToken = Miberia.T12Data.Sql.Ast.TdLanguageServices.InitToken;
        }
    }
}
