/*
 * Defines a syntax node with two slots, a keyword followed by a signed numeric literal, along with
 * its constructors, slot access, copy, rewrite, serialization and Builder. The validating
 * constructors require both members and report the first one that is missing. The protected
 * constructors store the members, and the error-node constructors leave both null. Copy and the
 * Builder can change only Number: Copy carries the keyword over from the existing node. A node
 * built without an origin goes through OraEmit.Instance.WorkeridClause, which receives only the
 * number and the builder's comments. The serializer writes the keyword and then the number, and
 * reads them back in that same order.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>OraWorkeridClause = Workerid :&lt; <i>null</i> &gt;, SqlSignedNumericLiteral</summary>
    public class OraWorkeridClause : OraCompound, IOraOpaqueFormat
    {
        /// <summary>
        /// This is the keyword in slot 0. Copy carries it over unchanged, and the Builder has no
        /// member for it.
        /// </summary>
        public readonly OraKeyword Workerid;
        /// <summary>
        /// This is the numeric child in slot 1, the only member that Copy and the Builder let
        /// callers change.
        /// </summary>
        public readonly AnsiSql.AST.SqlSignedNumericLiteral Number;
        public const string NodeName = "WorkeridClause";
        private static NodeFactory factory;
        /// <summary>
        /// This value is returned as Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723778583778L;

        /// <summary>
        /// Validation runs inside the constructor chain, so neither member can be stored as null.
        /// The conditional is always true when reached, because MemberValidation throws otherwise.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraWorkeridClause(OraKeyword workerid, AnsiSql.AST.SqlSignedNumericLiteral number) : this(MemberValidation(workerid, number) ? workerid : null, number, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword workerid, AnsiSql.AST.SqlSignedNumericLiteral number)
        {
            // Workerid is checked first. When both are null, the exception names "Workerid", and
            // "Number" is named only when the keyword is present.
            string missing = workerid is null ? "Workerid" : number is null ? "Number" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "OraWorkeridClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only makes this signature differ from the validating one. This
        /// constructor stores both members without checking them, and the serializer calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraWorkeridClause(OraKeyword workerid, AnsiSql.AST.SqlSignedNumericLiteral number, int __filler) : base(0)
        {
            Workerid = workerid;
            Number = number;
        }

        /// <summary>
        /// This validates like the first constructor, then keeps the source location and passes
        /// false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraWorkeridClause(OraKeyword workerid, AnsiSql.AST.SqlSignedNumericLiteral number, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(workerid, number) ? workerid : null, number)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraWorkeridClause(ref LocationInfo locationInfo, OraKeyword workerid, AnsiSql.AST.SqlSignedNumericLiteral number) : base(ref locationInfo, false)
        {
            Workerid = workerid;
            Number = number;
        }

        /// <summary>
        /// This constructor and the ones below leave Workerid and Number null. The nodes are built
        /// with an explicit error flag, from raw text, as error nodes at a location, or from a
        /// plain atom.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraWorkeridClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraWorkeridClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraWorkeridClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraWorkeridClause(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.WorkeridClause;

        /// <summary>
        /// Slot 0 is passed in as an atom (the keyword) and slot 1 as a compound (the number),
        /// matching SlotCount of 2. Any other index, such as 2, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((Atom)Workerid);
            }
            if (index == 1)
            {
                return slot.Fill((ICompound)Number);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// The factory is created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Zenletia.Common.AST.Factory<OraWorkeridClause, OraWorkeridClause.Builder> Factory
                                                                => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Only Number can be overridden, and a null argument keeps the current Number. Copy()
        /// rebuilds both members, while Copy(n) keeps Workerid and swaps in n.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraWorkeridClause Copy(AnsiSql.AST.SqlSignedNumericLiteral number = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraWorkeridClause copy = OraEmit.Instance.CreateWorkeridClause(Workerid, number ?? Number);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through ctx.Apply, so unlike Copy, a replacement can also change
            // the keyword.
            return OraEmit.Instance.CreateWorkeridClause(ctx.Apply<OraKeyword>(Workerid), ctx.Apply<AnsiSql.AST.SqlSignedNumericLiteral>(Number));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraWorkeridClause, OraWorkeridClause.Builder>
        {
            protected override OraWorkeridClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraWorkeridClause(ref location);
            }

            protected override OraWorkeridClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraWorkeridClause(text);
            }

            public override OraWorkeridClause.Builder CreateBuilder(OraWorkeridClause node)
            {
                return new OraWorkeridClause.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraWorkeridClause>
        {
            public override long Key => OraWorkeridClause.uniqueKey;

            protected override void WriteChildren(OraWorkeridClause node, SerializerContext ctx)
            {
                // The order matters because CreateObject reads the keyword first and the number
                // second.
                ctx.Write<OraKeyword>(node.Workerid);
                ctx.Write<AnsiSql.AST.SqlSignedNumericLiteral>(node.Number);
            }

            protected override OraWorkeridClause CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read supplies the keyword and
                // the second supplies the number, matching WriteChildren. This constructor skips
                // MemberValidation.
                return new OraWorkeridClause((OraKeyword)ctx.Read(), (AnsiSql.AST.SqlSignedNumericLiteral)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraWorkeridClause>
        {
            /// <summary>
            /// Only the number is tracked here, because the keyword has no builder member.
            /// </summary>
            private BaseBuilder.Member<AnsiSql.AST.SqlSignedNumericLiteral> number;

            /// <summary>
            /// When an origin is given, the pending number is seeded from it, so a builder left
            /// unchanged rebuilds the same number.
            /// </summary>
            public Builder(OraWorkeridClause origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    number.Value = origin.Number;
                }
            }

            public override int TypeId => OraConstants.WorkeridClause;

            public AnsiSql.AST.SqlSignedNumericLiteral Number
            {
                get => number.Value;
                // Null is rejected here even when an origin exists. To keep the origin's Number,
                // leave this property unset.
                set => number.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Number value can't be null."), this);
            }

            public TBuilder GetNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : AnsiSql.AST.SqlSignedNumericLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The member is passed by reference, so the shared GetBuilder helper can update it
                // with a nested builder of the requested type.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<AnsiSql.AST.SqlSignedNumericLiteral, TNode, TBuilder>(factory, ref number);
            }

            public void SetNumberBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : AnsiSql.AST.SqlSignedNumericLiteral
            {
                // The builder is cast to the member's base node type, which the constraint on
                // TNode allows.
                number.SetBuilder((IAstBuilder<AnsiSql.AST.SqlSignedNumericLiteral>)builder, this);
            }

            public MemberProxy<AnsiSql.AST.SqlSignedNumericLiteral> GetNumberSlot()
            {
                // The proxy reaches the member through a lambda that returns a ref, so writes
                // through the proxy go into this builder's field.
                return BaseBuilder.CreateMemberProxy<OraWorkeridClause.Builder, AnsiSql.AST.SqlSignedNumericLiteral>(this, builder => ref builder.number);
            }

            protected override OraWorkeridClause BuildImpl()
            {
                // With an origin, the build goes through Copy, which keeps the origin's keyword
                // and falls back to its number when GetValue returns null.
                if (Origin is not null)
                {
                    return Origin.Copy(number.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the emitter receives only the number and the builder's
                    // Comments. A missing number is reported through GetMissingMemberException and
                    // not as the raw ArgumentNullException.
                    return OraEmit.Instance.WorkeridClause(number.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
