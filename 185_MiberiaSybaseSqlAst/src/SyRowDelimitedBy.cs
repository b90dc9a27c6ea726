/*
 * An immutable AST node that implements ISyScanOption and holds the keywords Row, Delimited and By
 * followed by a Literal expression. The internal constructors reject null members, the protected
 * ones assign without checks, and the remaining ones create error nodes from a location or raw
 * text. The children are exposed as slots 0 to 3 in source order. Copy swaps only the literal and
 * Replace rewrites every child, both through SyEmit.CreateRowDelimitedBy. A lazily created
 * NodeFactory supplies error nodes and builders.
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
    public partial class SyRowDelimitedBy : SqlCompound, ISyScanOption
    {
        public const string NodeName = "RowDelimitedBy";

        /// <summary>
        /// Each constructor reads this value, which makes the static initializer run and touch
        /// SyLanguageServices.InitToken before any node is made.
        /// </summary>
        private static readonly Nil InitToken = SyLanguageServices.InitToken;

        public readonly SqlKeyword Row;
        public readonly SyKeyword Delimited;
        public readonly SqlKeyword By;
        public readonly SqlExpr Literal;

        #region Constructors

        /// <summary>
        /// Validation runs inside the constructor initializer, so a null member throws before the
        /// base constructor runs; MemberValidation returns true or throws, so row always passes
        /// through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SyRowDelimitedBy(SqlKeyword row, SyKeyword delimited, SqlKeyword by, SqlExpr literal)
            : this(MemberValidation(row, delimited, by, literal) ? row : null, delimited, by, literal, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword row, SyKeyword delimited, SqlKeyword by, SqlExpr literal)
        {
            // Members are checked in declaration order and only the first null is named: with row
            // set but delimited and literal both null, the exception names Delimited.
            string memberName = null;
            if (row is null) memberName = nameof(Row);
            else if (delimited is null) memberName = nameof(Delimited);
            else if (by is null) memberName = nameof(By);
            else if (literal is null) memberName = nameof(Literal);
            if (memberName != null) throw new ArgumentNullException(memberName, $"{nameof(SyRowDelimitedBy)} must not contain null members.");
            // Returning true, never false, lets the call sit in the initializer's conditional
            // expression.
            return true;
        }

        /// <summary>
        /// Assigns the members without validation; the int parameter only tells this overload apart
        /// from the internal four-argument one, and the serializer passes 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyRowDelimitedBy(SqlKeyword row, SyKeyword delimited, SqlKeyword by, SqlExpr literal, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Row = row;
            this.Delimited = delimited;
            this.By = by;
            this.Literal = literal;
        }

        /// <summary>
        /// Uses the same validation as the first constructor but also records the given source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SyRowDelimitedBy(SqlKeyword row,
                       SyKeyword delimited,
                       SqlKeyword by,
                       SqlExpr literal,
                       ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(row, delimited, by, literal) ? row : null, delimited, by, literal)
        {
        }

        /// <summary>
        /// Passes isError false to the base, because this overload is reached after validation and
        /// holds all four members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyRowDelimitedBy(ref LocationInfo locationInfo, SqlKeyword row, SyKeyword delimited, SqlKeyword by, SqlExpr literal)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Row = row;
            this.Delimited = delimited;
            this.By = by;
            this.Literal = literal;
        }

        /// <summary>
        /// Leaves all members null, so callers rely on isError to tell the base whether the node is
        /// an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyRowDelimitedBy(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Creates an error node from raw text; the four members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SyRowDelimitedBy(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Creates an error node at a location by passing isError true; the four members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SyRowDelimitedBy(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Wraps a single PlainAtom and leaves the four members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyRowDelimitedBy(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #endregion

        #region Overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SyConstants.RowDelimitedBy; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes follow source order, 0 Row to 3 Literal, matching SlotCount 4; any other
            // index throws ArgumentException.
            switch (index) 
            {
                case 0: return slot.Fill(this.Row);
                case 1: return slot.Fill(this.Delimited);
                case 2: return slot.Fill(this.By);
                case 3: return slot.Fill(this.Literal);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        #endregion

        #region Copy/Replace machinery

        /// <summary>
        /// Lets the shared Factory machinery create error nodes and builders for this type;
        /// CreateBuilder passes the node in as the builder's origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SyRowDelimitedBy, Builder>
        {
            protected override SyRowDelimitedBy CreateErrorNode(ref LocationInfo location)
            {
                return new SyRowDelimitedBy(ref location);
            }

            protected override SyRowDelimitedBy CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SyRowDelimitedBy(text);
            }

            public override Builder CreateBuilder(SyRowDelimitedBy node)
            {
                return new Builder(node);
            }

        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<SyRowDelimitedBy, Builder> Factory
        {
            // Created on first access and then reused from the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public SyRowDelimitedBy Copy(SqlExpr literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null literal keeps the current one, so Copy() with no arguments makes an equal
            // node; the keywords are always reused.
            var result = SyEmit.Instance.CreateRowDelimitedBy(this.Row, this.Delimited, this.By, literal ?? this.Literal);
            // Records result as a copy of this node, using trackerTokenSource when one is given.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including the keywords, goes through ctx.Apply, so a replacement can
            // change any of the four slots.
            return SyEmit.Instance.CreateRowDelimitedBy(ctx.Apply(this.Row), ctx.Apply(this.Delimited), ctx.Apply(this.By), ctx.Apply(this.Literal));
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
