/*
 * Defines a syntax-tree node for a CURRENT_TIMESTAMP keyword followed by a parenthesized literal.
 * The node keeps the keyword and both parentheses itself and passes the literal to SqlLiteralExpr.
 * The constructors that take all four parts run MemberValidation first, so a null part throws
 * before any base constructor runs, while the other constructors build error nodes from a location
 * or raw text. Slots, serialization and Replace all use one order: keyword, left parenthesis,
 * literal, right parenthesis. The Builder can change only the literal, and the keyword and
 * punctuators come from the origin through Copy or from TdEmit when building fresh.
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
    public class TdCurrentTimestampLiteral : SqlLiteralExpr, IT12DataAst
    {
        public const string NodeName = "CurrentTimestampLiteral";

        /// <summary>
        /// The ternary always yields current_Timestamp, because MemberValidation either returns
        /// true or throws, and it exists so validation runs inside the chained constructor call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCurrentTimestampLiteral(
            SqlKeyword current_Timestamp,
            SqlPunctuator lpar,
            SqlLiteral literal,
            SqlPunctuator rpar
            )
            : this(
                  MemberValidation(current_Timestamp, lpar, 
                  literal, rpar) 
                  ? current_Timestamp : null,
                  lpar, 
                  literal, 
                  rpar,
                  0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword current_Timestamp,
            SqlPunctuator lpar,
            SqlLiteral literal,
            SqlPunctuator rpar
            )
        {
            // The first null member in this order names the exception's parameter. For example, if
            // both lpar and rpar are null, the name is "Lpar".
            var memberErrorName =
                current_Timestamp == null ? "Current_Timestamp": 
                lpar == null ? "Lpar": 
                literal == null ? "Literal": 
                rpar == null ? "Rpar" : null;
            if (memberErrorName != null) throw new ArgumentNullException(memberErrorName, "TdCurrentTimestampLiteral must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter marks the overload that skips MemberValidation, and it passes
        /// the literal to the base without location info.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCurrentTimestampLiteral(
             SqlKeyword current_Timestamp,
             SqlPunctuator lpar,
             SqlLiteral literal,
             SqlPunctuator rpar,int __filler)
            : base(
        literal,
        0)
        {
            // Reading the static InitToken makes sure this class's static initialization, which
            // reads TdLanguageServices.InitToken, has run before the fields are set, and every
            // constructor does the same.
            _ = InitToken;

            this.Current_Timestamp = current_Timestamp;
            this.Lpar = lpar;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Validates like the four-argument constructor but keeps location info, passing it by
        /// reference to the protected constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCurrentTimestampLiteral(
            SqlKeyword current_Timestamp,
            SqlPunctuator lpar,
            SqlLiteral literal,
            SqlPunctuator rpar,
            ref LocationInfo locationInfo) : 
            this(
            ref locationInfo,
            MemberValidation(current_Timestamp, 
                    lpar, literal, rpar) 
                  ? current_Timestamp : null,
                  lpar, 
                  literal, 
                  rpar
                  )
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCurrentTimestampLiteral(
            ref LocationInfo locationInfo,
            SqlKeyword current_Timestamp,
            SqlPunctuator lpar,
            SqlLiteral literal,
            SqlPunctuator rpar)
            : base(
            ref locationInfo,
            literal)
        {
            _ = InitToken;

            this.Current_Timestamp = current_Timestamp;
            this.Lpar = lpar;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Builds an error node with only location info, so Current_Timestamp, Lpar and Rpar stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCurrentTimestampLiteral(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)

        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCurrentTimestampLiteral(Sequence<PlainAtom> text)
            : base(
            text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes isError true to the base, and NodeFactory.CreateErrorNode uses it for error nodes
        /// at a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCurrentTimestampLiteral(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdCurrentTimestampLiteral(
            PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        readonly static Nil InitToken = TdLanguageServices.InitToken;

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.CurrentTimestampLiteral; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // The slot order follows the source text, and index 4 or higher throws, in line
                // with SlotCount being 4.
                case 0: return slot.Fill(Current_Timestamp);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(Literal);
                case 3: return slot.Fill(Rpar);

                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        [ExcludeFromCodeCoverage]
        public static Factory<TdCurrentTimestampLiteral, TdCurrentTimestampLiteral.Builder> Factory
        {
            // The NodeFactory is created on first access and then cached in the static field
            // factory.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCurrentTimestampLiteral, TdCurrentTimestampLiteral.Builder>
        {
            protected override TdCurrentTimestampLiteral CreateErrorNode(ref LocationInfo location)
            {
                return new TdCurrentTimestampLiteral(ref location);
            }

            protected override TdCurrentTimestampLiteral CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCurrentTimestampLiteral(text);
            }

            public override TdCurrentTimestampLiteral.Builder CreateBuilder(TdCurrentTimestampLiteral node)
            {
                return new TdCurrentTimestampLiteral.Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        protected override SqlLiteralExpr CopyLiteralExpr(SqlLiteral literal, ICopyTrackerTokenSource trackerTokenSource)
        {
            // The base copy hook can change only the literal, which matches the single replaceable
            // member of Copy.
            return Copy(literal, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public TdCurrentTimestampLiteral Copy(
         SqlLiteral literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The keyword and both punctuators are always reused from this node, and a null
            // literal keeps the current one. The new node then goes through TdEmit and is recorded
            // by TrackCopy.
            var newNode = TdEmit.Instance.CreateCurrentTimestampLiteral(
                Current_Timestamp,
                Lpar,
                literal ?? Literal,
                Rpar);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to all four children in slot order, and it does not
            // call TrackCopy.
            return TdEmit.Instance.CreateCurrentTimestampLiteral(
                ctx.Apply(Current_Timestamp),
                ctx.Apply(Lpar),
                ctx.Apply(Literal),
                ctx.Apply(Rpar));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;
        [Compound.First]
        public readonly SqlKeyword Current_Timestamp;
        public readonly SqlPunctuator Lpar;
        [Compound.Last]
        public readonly SqlPunctuator Rpar;
        private const long uniqueKey = 639276723623733044L;

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<TdCurrentTimestampLiteral>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TdCurrentTimestampLiteral node,
                                                  SerializerContext ctx)
            {
                // The write order has to match the four reads in CreateObject.
                ctx.Write(node.Current_Timestamp);
                ctx.Write(node.Lpar);
                ctx.Write(node.Literal);
                ctx.Write(node.Rpar);
            }

            protected override TdCurrentTimestampLiteral CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so MemberValidation does not run on deserialized
                // parts and null parts are not rejected here.
                return new TdCurrentTimestampLiteral(
                   (SqlKeyword)ctx.Read(),
                   (SqlPunctuator)ctx.Read(),
                   (SqlLiteral)ctx.Read(),
                   (SqlPunctuator)ctx.Read(),
                      0);
            }
        }


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCurrentTimestampLiteral>
        {
            public Builder(TdCurrentTimestampLiteral origin = null)
                               : base(origin)
            {
                // Only the literal is taken from the origin, because the keyword and punctuators
                // cannot be changed through the builder.
                if (origin != null)
                {
                    this.literal = origin.Literal;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.CurrentTimestampLiteral; }
            }



SqlLiteral literal;

public SqlLiteral Literal
{
    get { return literal; }
    set
    {
        // Null is rejected only without an origin, because with an origin a null literal means
        // Copy keeps the origin's literal.
        if (Origin == null && value == null) throw new ArgumentNullException("value", "Literal value can't be null.");
        literal = value; SetModified();
    }
}

            

            protected override TdCurrentTimestampLiteral BuildImpl()
            {
                // With an origin, Copy reuses its keyword and parentheses and replaces only the
                // literal, if one was set.
                if (Origin != null) return Origin.Copy(literal, CopyTrackerToken);
                // Without an origin, TdEmit receives only the literal and comments and supplies
                // the rest, and an ArgumentNullException for an unset literal is rethrown through
                // GetMissingMemberException.
                try { return TdEmit.Instance.CurrentTimestampLiteral(literal, Comments); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
