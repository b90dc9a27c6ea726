/*
 * Represents an expression node that wraps a single literal token. A validated constructor rejects
 * a null literal, error constructors leave it null, one slot exposes it, and a Serializer writes
 * and reads that one child. The Builder holds the literal and builds either a copy of its Origin
 * or a new node through TdsEmit.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsLiteralExpr : TdsExpr, ITdsUsingParameter
    {
        /// <summary>
        /// Set by the member constructors; the error-node constructors leave it null.
        /// </summary>
        public readonly TdsLiteral Literal;

        public const string NodeName = "LiteralExpr";

        private static NodeFactory factory;

        private const long uniqueKey = 639276723738892232L;

        [ExcludeFromCodeCoverage]
        internal TdsLiteralExpr(TdsLiteral literal)
            : this(MemberValidation(literal) ? literal : default(TdsLiteral), 0) { }

        /// <summary>
        /// With only one member, the check reduces to a null test on literal, and the exception
        /// names "Literal".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsLiteral literal)
        {
                                    string name = null;
                                if (literal == null)
                    name = "Literal";
                                if (name != null)
                    throw new System.ArgumentNullException(name, "TdsLiteralExpr must not contain null members.");
                        return true;
                    }

        /// <summary>
        /// Unvalidated form used by the Serializer; the int parameter only selects this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsLiteralExpr(TdsLiteral literal, int __filler)
        : base(0)                {
                        this.Literal = literal;
                    }

        #region API for Analyzer and Emitter
                    /// <summary>
                    /// Validates, then keeps the location and marks the node as not an error.
                    /// </summary>
                    [ExcludeFromCodeCoverage]
        internal TdsLiteralExpr(TdsLiteral literal, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(literal) ? literal : default(TdsLiteral)) { }

        [ExcludeFromCodeCoverage]
        protected TdsLiteralExpr(ref LocationInfo locationInfo, TdsLiteral literal)
            : base(ref locationInfo, false)        {
                        this.Literal = literal;
                    }

        [ExcludeFromCodeCoverage]
        protected TdsLiteralExpr(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }
        #endregion API for Analyzer and Emitter

        #region API for Parser
                [ExcludeFromCodeCoverage]
        protected internal TdsLiteralExpr(Sequence<PlainAtom> text)
        : base(text)        {
                    }

        [ExcludeFromCodeCoverage]
        protected internal TdsLiteralExpr(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }
        #endregion API for Parser

        #region API for serialization
        [ExcludeFromCodeCoverage]
        protected TdsLiteralExpr(PlainAtom node)
        : base(node)
        {
        }
        #endregion API for serialization

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.LiteralExpr; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 exists, matching SlotCount of 1; any other index throws
            // ArgumentException.
            switch (index)
            {
                case 0:
                    return slot.Fill(Literal);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        public static Factory<TdsLiteralExpr, Builder> Factory
        {
            get    { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null literal keeps this node's Literal, so Copy cannot clear it; TrackCopy then links
        /// the copy using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsLiteralExpr Copy(
            TdsLiteral literal = null,
                    ICopyTrackerTokenSource trackerTokenSource = null)
        {
                    var tds = TdsEmit.Instance.CreateLiteralExpr(
                        literal == null ? Literal : literal);
                        TrackCopy(tds, trackerTokenSource);
                        return tds;
                    }

        #region Copy and Replace
        /// <summary>
        /// Applies the replacer context to the literal and wraps the result in a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
                        return TdsEmit.Instance.CreateLiteralExpr(
                        literal: ctx.Apply(Literal));
                    }
        #endregion Copy and Replace

            [ExcludeFromCodeCoverage]
            class NodeFactory : Factory<TdsLiteralExpr, Builder>
            {
                protected override TdsLiteralExpr CreateErrorNode(ref LocationInfo location)
                {
                    return new TdsLiteralExpr(ref location);
                }

                protected override TdsLiteralExpr CreateErrorNode(Sequence<PlainAtom> text)
                {
                    return new TdsLiteralExpr(text);
                }

                public override Builder CreateBuilder(TdsLiteralExpr node)
                {
                    return new Builder(node);
            }
        }

        /// <summary>
        /// Exported for composition. It writes the literal as the only child and reads it back
        /// through the unvalidated constructor, so the result has no location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsLiteralExpr>
    {
        public override long Key { get { return uniqueKey; } }
        protected override void WriteChildren(TdsLiteralExpr node, SerializerContext ctx)
        {
            ctx.Write(node.Literal);
        }
        protected override TdsLiteralExpr CreateObject(SerializerContext ctx)
        {
            return new TdsLiteralExpr((TdsLiteral)ctx.Read(), 0);
        }
    }

        /// <summary>
        /// Starts from the origin's literal when one is given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsLiteralExpr>
    {
        public Builder(TdsLiteralExpr origin = null) : base(origin)
        {
            if (origin != null)
            {
                        this.literal = origin.Literal;
                    }
                }

        public override int TypeId { get { return TdsConstants.LiteralExpr; } }
        TdsLiteral literal;
        public TdsLiteral Literal
        {
            get { return literal; }
            set
            {
                        // Null is refused only when there is no Origin. With an Origin, null is
                        // accepted and means keep the origin's literal, because Copy substitutes
                        // Literal for null. For example, setting Literal to null on a builder made
                        // from an existing node and then building yields a copy that still has the
                        // original literal.
                        if (Origin == default && value == null)
                            throw new System.ArgumentNullException("value", "Literal value can't be null.");
                        literal = value; SetModified();
                    }
                }

        /// <summary>
        /// With an Origin, the literal goes through Copy along with the CopyTrackerToken. Without
        /// one, TdsEmit builds a new node from the literal alone, and an ArgumentNullException is
        /// rethrown as a missing-member exception.
        /// </summary>
        protected override TdsLiteralExpr BuildImpl()
        {
                    if (Origin != null)
                        return Origin.Copy(
                            literal, 
                            CopyTrackerToken);
                    else
                        try {
                        return TdsEmit.Instance.LiteralExpr(
                        literal);
                        }
                        catch (System.ArgumentNullException ex)
                        {
                            throw GetMissingMemberException(ex);
                        }
                    }
                }
            }
}
