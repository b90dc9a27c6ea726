/*
 * Represents an optional AS keyword followed by a literal as an immutable syntax-tree node, with
 * paths to create, copy, rewrite, serialize and build it step by step. Internal constructors check
 * that the literal is present, then pass to protected constructors that only assign fields; the
 * serializer and error-node paths skip that check. Generic tree code reads the children through
 * two slots, Aas then LiteralValue, and the serializer writes and reads them in that same order.
 * Copy and Replace get new nodes from SqlEmit.Instance instead of calling constructors, and the
 * nested Builder either copies from an origin node or asks SqlEmit for a fresh one.
 */
using Zenletia.Common.AST;
using System;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Keep the slot order, the serializer's write and read order, and the Copy and Replace
    /// argument order all as Aas then LiteralValue, because the serializer reads children by
    /// position and casts each one.
    /// </summary>
    public class SqlAsLiteral : SqlCompound, IAst
    {
        /// <summary>
        /// The AS keyword may be absent, so this is an Option; GetSlot and the serializer hand that
        /// case to the Option rather than checking for null here.
        /// </summary>
        public readonly Option<SqlKeyword> Aas;
        /// <summary>
        /// Required child: the validating constructors throw ArgumentNullException naming
        /// LiteralValue when it is null.
        /// </summary>
        public readonly SqlLiteral LiteralValue;

        public const string NodeName = "AsLiteral";

        /// <summary>
        /// Built on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returns true or throws, never false, so it can sit inside a constructor-chaining ternary
        /// and run before any field is assigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//Internal use
        private static bool MemberValidation(SqlLiteral literalValue)
        {
            var nullMemberName = (null == literalValue) ? nameof(LiteralValue) : null;

            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, "SqlAsLiteral must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The default branch of the ternary is never taken; the ternary only makes validation run
        /// ahead of the chained constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//Internal use
        internal SqlAsLiteral(Option<SqlKeyword> aas, SqlLiteral literalValue) : this(MemberValidation(literalValue) ? aas : default, literalValue, 0) { }

        internal SqlAsLiteral(Option<SqlKeyword> aas, SqlLiteral literalValue, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(literalValue) ? aas : default, literalValue) { }

        /// <summary>
        /// Assigns without checking, and the serializer calls it directly, so deserialized nodes
        /// are not validated again. The int argument only tells this overload apart from the
        /// validating one.
        /// </summary>
        protected SqlAsLiteral(Option<SqlKeyword> aas, SqlLiteral literalValue, int __filler)
            : base(0)
        {
            Aas = aas;
            LiteralValue = literalValue;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//Internal use
        protected SqlAsLiteral(ref LocationInfo locationInfo, Option<SqlKeyword> aas, SqlLiteral literalValue)
            : base(ref locationInfo, false)
        {
            Aas = aas;
            LiteralValue = literalValue;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//Internal use
        protected SqlAsLiteral(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//Used only in the Parser
        protected internal SqlAsLiteral(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//Used only in the Parser
        protected internal SqlAsLiteral(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//Internal use
        protected SqlAsLiteral(PlainAtom node)
            : base(node)

        {
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.AsLiteral;
            }
        }

        /// <summary>
        /// Maps slot 0 to Aas and slot 1 to LiteralValue for generic tree walkers. Any other index,
        /// negatives included, throws, and SlotCount reports 2 so callers stay in range.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    // Passes the work to the Option, so an absent keyword is filled by the
                    // Option's own rule rather than by a null check here.
                    return Aas.Fill(ref slot);
                case 1:
                    return slot.Fill(LiteralValue);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<SqlAsLiteral, Builder> Factory
        {
            get
            {
                if (factory == null)
                {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }

        /// <summary>
        /// A parameter left null keeps the current child. For aas, true inserts the AS keyword and
        /// false removes it; for example, Copy(aas: false) on a node written with AS gives a node
        /// with an empty Aas and the same literal.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlAsLiteral Copy(bool? aas = default, SqlLiteral literalValue = default, Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = default)
        {
            var node = SqlEmit.Instance.CreateAsLiteral(aas.HasValue ? aas.Value ? (SqlKeyword)Keyword.Aas : Option.Empty : Aas, literalValue ?? LiteralValue);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Builds a new node with each child passed through ctx.Apply, so the replacer context can
        /// swap the keyword, the literal, or both.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateAsLiteral(ctx.Apply(Aas), ctx.Apply(LiteralValue));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private new class NodeFactory : Factory<SqlAsLiteral, Builder>
        {
            protected override SqlAsLiteral CreateErrorNode(ref LocationInfo location)
            {
                return new SqlAsLiteral(ref location);
            }

            protected override SqlAsLiteral CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlAsLiteral(text);
            }

            public override Builder CreateBuilder(SqlAsLiteral node)
            {
                return new Builder(node);
            }
        }

        const long uniqueKey = 639276723485707262L;

        /// <summary>
        /// Exported through MEF as a serializer delegate, so it can be found by its contract type
        /// rather than referenced directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlAsLiteral>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlAsLiteral node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.Aas.Serialize(ctx);
                ctx.Write(node.LiteralValue);
            }

            protected override SqlAsLiteral CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                var aas = Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx);
                var literalValue = (SqlLiteral)ctx.Read();
                // Uses the non-validating constructor and reads in the order WriteChildren wrote:
                // Aas, then LiteralValue.
                return new SqlAsLiteral(aas, literalValue, 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlAsLiteral>

        {
            /// <summary>
            /// Null means keep the origin's Aas. True or false is passed on to Copy to add or drop
            /// the keyword.
            /// </summary>
            bool? aas;
            private SqlLiteral literalValue;

            public Builder(SqlAsLiteral? origin = default)
                : base(origin)
            {
                if (origin != null)
                {
                    // Set only when the origin had the keyword, so aas becomes true or stays null.
                    // An origin without AS therefore leaves aas null, which Copy reads as keeping
                    // the empty Aas.
                    if (origin.Aas.HasValue)
                    {
                        aas = origin.Aas.HasValue;
                    }
                    literalValue = origin.LiteralValue;
                }
            }

            public override int TypeId { get { return SqlConstants.AsLiteral; } }

            public bool? Aas
            {
                get { return aas; }
                set
                {
                    aas = value;
                    SetModified();
                }
            }

            public SqlLiteral LiteralValue
            {
                get { return literalValue; }
                set
                {
                    // Null is refused only for a fresh builder. With an origin, null makes Copy
                    // keep the origin's literal.
                    if (Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException(nameof(value), "LiteralValue value can't be null.");
                    }
                    literalValue = value;
                    SetModified();
                }
            }


            /// <summary>
            /// With an origin, builds through Copy so any member left unset falls back to the
            /// origin. Without one, it creates a fresh node that carries the builder's comments.
            /// </summary>
            protected override SqlAsLiteral BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(aas, literalValue, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // SqlEmit.AsLiteral takes the literal first and the keyword flag second,
                        // which is the reverse of the field order.
                        return SqlEmit.Instance.AsLiteral(literalValue, aas, Comments);
                    }
                    catch (ArgumentNullException exc)
                    {
                        // A null literal shows up as ArgumentNullException and is rethrown as the
                        // builder's missing-member error.
                        throw GetMissingMemberException(exc);
                    }

                }
            }
        }
    }
}
