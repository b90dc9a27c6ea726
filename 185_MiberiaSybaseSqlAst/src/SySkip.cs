/*
 * An immutable AST node that implements ISyScanOption and holds a Skip keyword and a Literal
 * expression. The internal constructors reject null members, the protected ones assign as given,
 * and the remaining ones make error nodes from a location or text. The two children are slots 0
 * and 1. Copy swaps only the literal and Replace maps both children, each producing a new node
 * through SyEmit.CreateSkip. A lazily created NodeFactory provides error nodes and builders.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Sybase.Sql.Ast
{
    public partial class SySkip : SqlCompound, ISyScanOption
    {
        public const string NodeName = "Skip";

        /// <summary>
        /// Each constructor reads this value so that the static initializer, which touches
        /// SyLanguageServices.InitToken, has run.
        /// </summary>
        private static readonly Nil InitToken = SyLanguageServices.InitToken;

        public readonly SqlKeyword Skip;
        public readonly SqlExpr Literal;

        #region Constructors

        /// <summary>
        /// Validation sits in the constructor initializer, so a null member throws before the base
        /// constructor runs; it returns true or throws, so skip always passes through as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SySkip(SqlKeyword skip, SqlExpr literal)
            : this(MemberValidation(skip, literal) ? skip : null, literal, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword skip, SqlExpr literal)
        {
            string memberName = null;
            // Skip is checked first: if both are null, the exception names Skip, not Literal.
            if (skip is null) memberName = nameof(Skip);
            else if (literal is null) memberName = nameof(Literal);
            if (memberName != null) throw new ArgumentNullException(memberName, $"{nameof(SySkip)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the members without checks; the int only selects this overload, and the
        /// serializer passes 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SySkip(SqlKeyword skip, SqlExpr literal, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Skip = skip;
            this.Literal = literal;
        }

        /// <summary>
        /// Uses the same validation as the two-argument constructor and also records the source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SySkip(SqlKeyword skip, SqlExpr literal, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(skip, literal) ? skip : null, literal)
        {
        }

        /// <summary>
        /// isError is false because this path is reached only with both members present after
        /// validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SySkip(ref LocationInfo locationInfo, SqlKeyword skip, SqlExpr literal)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Skip = skip;
            this.Literal = literal;
        }

        [ExcludeFromCodeCoverage]
        protected SySkip(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Creates an error node from raw text, with both members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SySkip(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Creates an error node at a location by passing isError true, with both members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SySkip(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Wraps one PlainAtom and leaves both members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SySkip(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #endregion

        #region Overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SyConstants.Skip; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the keyword and slot 1 the literal, matching SlotCount 2; any other index
            // throws ArgumentException.
            if (index == 0) return slot.Fill(this.Skip);
            if (index == 1) return slot.Fill(this.Literal);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        #endregion

        #region Copy/Replace machinery

        /// <summary>
        /// Plugs SySkip into the shared Factory machinery; CreateBuilder passes the node in as the
        /// builder's origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SySkip, Builder>
        {
            protected override SySkip CreateErrorNode(ref LocationInfo location)
            {
                return new SySkip(ref location);
            }

            protected override SySkip CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SySkip(text);
            }

            public override Builder CreateBuilder(SySkip node)
            {
                return new Builder(node);
            }

        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<SySkip, Builder> Factory
        {
            // Made on first access and then reused from the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public SySkip Copy(SqlExpr literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passing no literal keeps the current one; the Skip keyword is always reused.
            var result = SyEmit.Instance.CreateSkip(this.Skip, literal ?? this.Literal);
            // Records result as a copy of this node, using the token source when one is given.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through ctx.Apply, so the keyword can be replaced as well as the
            // literal.
            return SyEmit.Instance.CreateSkip(ctx.Apply(this.Skip), ctx.Apply(this.Literal));
        }
        #endregion

        #region Dispatcher Support

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return SyLanguageServices.Instance; }
        }

        #endregion
    }
}
