/*
 * Defines the syntax-tree node for an output clause made of a keyword, a left parenthesis, a
 * quoted string literal and a right parenthesis. Nodes are immutable, and the four tokens are held
 * in readonly fields. GetSlot, Replace, Copy and the nested Serializer all visit these tokens in
 * the same order: keyword, Lpar, QuotedString, Rpar. New nodes come either from the validating
 * constructors or from TdEmit, which Copy, Replace and the Builder call. The Builder exposes only
 * QuotedString; the keyword and parentheses are supplied by TdEmit or kept from the origin node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdOutput : TdCompound
    {
        /// <summary>
        /// The declaration order of these fields is the order used for slots and serialization.
        /// </summary>
        public readonly SqlKeyword Output;
        public readonly SqlPunctuator Lpar;
        public readonly SqlLiteral QuotedString;
        public readonly SqlPunctuator Rpar;

        public const string NodeName = "Output";
        /// <summary>
        /// Created on first access through Factory and reused afterwards.
        /// </summary>
        static TdOutput.NodeFactory factory;
        /// <summary>
        /// Identifies this node type to the serializer framework through Serializer.Key.
        /// </summary>
        const long uniqueKey = 639276723623633293L;

        /// <summary>
        /// Validation runs inside the constructor-initializer argument, so a null member throws
        /// before the base constructor or any field assignment executes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdOutput(SqlKeyword output, SqlPunctuator lpar, SqlLiteral quotedString, SqlPunctuator rpar)
          : this(MemberValidation(output, lpar, quotedString, rpar) ? output : null, lpar, quotedString, rpar, 0)
        { }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword output, SqlPunctuator lpar, SqlLiteral quotedString, SqlPunctuator rpar)
        {
            // Reports only the first null member, checked in slot order; for example, a null lpar
            // and a null rpar together yield "Lpar". A null keyword is reported under NodeName,
            // whose value is "Output".
            var nullMember = output == null ? NodeName : lpar == null ? "Lpar" : quotedString == null ? "QuotedString" : rpar == null ? "Rpar" : null;
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, "TdOutput must not contain null members.");
            return true;
        }
        /// <summary>
        /// The unused int parameter only separates this unchecked overload from the validating one;
        /// Serializer.CreateObject uses it directly, so deserialized members are not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOutput(SqlKeyword output, SqlPunctuator lpar, SqlLiteral quotedString, SqlPunctuator rpar, int __filler)
          : base(0)
        {
            Output = output;
            Lpar = lpar;
            QuotedString = quotedString;
            Rpar = rpar;
        }
        [ExcludeFromCodeCoverage]
        internal TdOutput(SqlKeyword output, SqlPunctuator lpar, SqlLiteral quotedString, SqlPunctuator rpar, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(output, lpar, quotedString, rpar) ? output : null, lpar, quotedString, rpar)
        { }
        [ExcludeFromCodeCoverage]
        protected TdOutput(ref LocationInfo locationInfo, SqlKeyword output, SqlPunctuator lpar, SqlLiteral quotedString, SqlPunctuator rpar)
          : base(ref locationInfo, false)
        {
            Output = output;
            Lpar = lpar;
            QuotedString = quotedString;
            Rpar = rpar;
        }
        /// <summary>
        /// The three following constructors build error nodes from a location or from raw text,
        /// leaving all four members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOutput(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        { }
        [ExcludeFromCodeCoverage]
        protected internal TdOutput(Sequence<PlainAtom> text)
          : base(text)
        { }
        [ExcludeFromCodeCoverage]
        protected internal TdOutput(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        { }
        [ExcludeFromCodeCoverage]
        protected TdOutput(PlainAtom node)
          : base(node)
        { }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.Output; }
        }
        /// <summary>
        /// Index 0 is the keyword and index 3 the closing parenthesis; any index outside 0–3
        /// throws, consistent with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Output);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(QuotedString);
                case 3: return slot.Fill(Rpar);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdOutput, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// Only the literal can be replaced; a null argument keeps the current literal, and the
        /// other three tokens are reused as they are.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdOutput Copy(SqlLiteral quotedString = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateOutput(Output, Lpar, quotedString ?? QuotedString, Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Each member is passed through the context before TdEmit rebuilds the node, so tokens the
        /// context leaves alone are carried over.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateOutput(
              ctx.Apply(Output),
              ctx.Apply(Lpar),
              ctx.Apply(QuotedString),
              ctx.Apply(Rpar)
            );
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdOutput, TdOutput.Builder>
        {
            protected override TdOutput CreateErrorNode(ref LocationInfo location)
            {
                return new TdOutput(ref location);
            }
            protected override TdOutput CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdOutput(text);
            }

            public override TdOutput.Builder CreateBuilder(TdOutput node)
            {
                return new TdOutput.Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF so the serialization framework can find it as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdOutput>
        {
            public override long Key
            {
                get { return TdOutput.uniqueKey; }
            }

            /// <summary>
            /// CreateObject reads children back in this same sequence, so the two methods must stay
            /// in step.
            /// </summary>
            protected override void WriteChildren(TdOutput node, SerializerContext ctx)
            {
                ctx.Write(node.Output);
                ctx.Write(node.Lpar);
                ctx.Write(node.QuotedString);
                ctx.Write(node.Rpar);
            }
            protected override TdOutput CreateObject(SerializerContext ctx)
            {
                return new TdOutput
                (
                  (SqlKeyword)ctx.Read(),
                  (SqlPunctuator)ctx.Read(),
                  (SqlLiteral)ctx.Read(),
                  (SqlPunctuator)ctx.Read(),
                  0
                );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdOutput>
        {
            /// <summary>
            /// Holds the only editable member; the other tokens come from the origin or from
            /// TdEmit.
            /// </summary>
            SqlLiteral quotedString;

            public Builder(TdOutput origin = null)
              : base(origin)
            {
                if (origin != null)
                {
                    quotedString = origin.QuotedString;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.Output; }
            }

            public SqlLiteral QuotedString
            {
                get { return quotedString; }
                // Null is rejected only when building from scratch; with an origin, a null value
                // makes Copy keep the origin's literal.
                set
                {
                    if (Origin == null && value == null)
                        throw new ArgumentNullException("value", "QuotedString value can't be null.");
                    quotedString = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, the node is copied and its tokens and copy tracking are kept;
            /// otherwise TdEmit creates a new node that includes the builder's comments.
            /// </summary>
            protected override TdOutput BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(quotedString, CopyTrackerToken);
                try
                {
                    return TdEmit.Instance.Output(quotedString, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null required member reported by TdEmit is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
