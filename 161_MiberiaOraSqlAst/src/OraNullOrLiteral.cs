/*
 * Defines the syntax node for the nullOrLiteral rule, which holds one member that is either an SQL
 * expression or an SQL keyword, stored as a two-way Choice. Nodes are made in three ways: through
 * validating internal constructors, through the OraEmit factory that Copy and Replace call, or
 * through the nested Builder, which either edits a copy of an existing node or assembles a new
 * one. The node exposes its single member to generic tree walkers as slot 0, and the nested
 * Serializer writes and reads that member under this type's key. Error nodes made by NodeFactory
 * carry a location or raw text instead of a member.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Nullornumericliteral of the grammar.
    /// </summary>
    /// <remarks>
    /// This node is generated based on the following rules:
    /// 
    /// Grammar Rule:
    /// nullOrLiteral = SqlExpr | SqlKeyword;
    /// </remarks>
    public class OraNullOrLiteral : OraCompound
    {
        /// <summary>
        /// NullOrLiteral member
        /// </summary>
        public readonly Choice<SqlExpr, Miberia.AnsiSql.AST.SqlKeyword> NullOrLiteral;
        /// <summary>
        /// Node type name
        /// </summary>
        public const string NodeName = "NullOrLiteral";
        /// <summary>
        /// Cached factory, created on the first read of Factory and returned on every later read.
        /// </summary>
        private static OraNullOrLiteral.NodeFactory factory;
        /// <summary>
        /// Key the nested Serializer reports so serialized records can be matched back to this node
        /// type; each node type shown here uses its own value.
        /// </summary>
        private const long uniqueKey = 639276723778838501L;

        /// <summary>
        /// Returns true or throws, so it can sit inside a constructor-chaining argument, where no
        /// statement may run before the chained constructor. A Choice whose Value is null throws
        /// ArgumentNullException with NodeName as the parameter name, which means the default
        /// branch of the callers' ternary is never taken.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<SqlExpr, Miberia.AnsiSql.AST.SqlKeyword> nullOrLiteral)
        {
            string name = nullOrLiteral.Value == null ? NodeName : null;
            if (name != null) throw new System.ArgumentNullException(name, $"OraNullOrLiteral must not contain null members.");
            return true;
        }

        /// <summary>
        /// Validating entry point without a location; it passes 0 as the filler argument to reach
        /// the storing constructor below.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraNullOrLiteral(Choice<SqlExpr, Miberia.AnsiSql.AST.SqlKeyword> nullOrLiteral) : this(MemberValidation(nullOrLiteral) ? nullOrLiteral : default, 0) { }

        /// <summary>
        /// Runs the same validation but chains to the location-aware constructor, which marks the
        /// node as not an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraNullOrLiteral(Choice<SqlExpr, Miberia.AnsiSql.AST.SqlKeyword> nullOrLiteral, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(nullOrLiteral) ? nullOrLiteral : default) { }

        /// <summary>
        /// The int parameter only separates this overload from the validating one. It stores the
        /// member without any check, and the Serializer also uses it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraNullOrLiteral(Choice<SqlExpr, Miberia.AnsiSql.AST.SqlKeyword> nullOrLiteral, int __filler)
            : base(0)
        {
            NullOrLiteral = nullOrLiteral;
        }

        /// <summary>
        /// Stores the member and passes false as isError to the base, so the node keeps its source
        /// location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraNullOrLiteral(ref LocationInfo locationInfo, Choice<SqlExpr, Miberia.AnsiSql.AST.SqlKeyword> nullOrLiteral)
            : base(ref locationInfo, false)
        {
            NullOrLiteral = nullOrLiteral;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraNullOrLiteral(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraNullOrLiteral(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node made from a location alone; it passes true as isError and leaves
        /// NullOrLiteral at its default.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraNullOrLiteral(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraNullOrLiteral(PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.NullOrLiteral;

        /// <summary>
        /// Exposes the member to generic tree walkers. Index 0 is the only valid index, matching
        /// SlotCount of 1, and the Choice fills the slot with whichever alternative it holds.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return NullOrLiteral.Fill(ref slot);
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraNullOrLiteral, OraNullOrLiteral.Builder> Factory => factory ?? (factory = new OraNullOrLiteral.NodeFactory());

        /// <summary>
        /// Both parameters are optional. A missing choice is detected by its Kind being default,
        /// not by its Value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraNullOrLiteral Copy(Choice<SqlExpr, Miberia.AnsiSql.AST.SqlKeyword> nullOrLiteral = default(Choice<SqlExpr, Miberia.AnsiSql.AST.SqlKeyword>), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            // Example: Copy() with no arguments sees a default Kind and rebuilds from this node's
            // own member, while Copy(x) with a set Kind uses x instead.
            var result = OraEmit.Instance.CreateNullOrLiteral((nullOrLiteral.Kind == default) ? NullOrLiteral : nullOrLiteral);
            // Links the new node to this one through the token source, which may be default when
            // the caller gave none.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to the member and builds a fresh node from the result,
            // so this node itself is not changed.
            return OraEmit.Instance.CreateNullOrLiteral(ctx.Apply<SqlExpr, Miberia.AnsiSql.AST.SqlKeyword>(NullOrLiteral));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraNullOrLiteral, OraNullOrLiteral.Builder>
        {
            protected override OraNullOrLiteral CreateErrorNode(ref LocationInfo location)
            {
                return new OraNullOrLiteral(ref location);
            }
            protected override OraNullOrLiteral CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraNullOrLiteral(text);
            }
            public override OraNullOrLiteral.Builder CreateBuilder(OraNullOrLiteral node)
            {
                return new OraNullOrLiteral.Builder(node);
            }
        }

        /// <summary>
        /// Exported as ISerializerDelegate through MEF, so a composition container can find it
        /// without a direct reference.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraNullOrLiteral>
        {
            public override long Key => OraNullOrLiteral.uniqueKey;
            protected override void WriteChildren(OraNullOrLiteral node, SerializerContext ctx)
            {
                // Writes only the member; CreateObject must read it back in this same order.
                node.NullOrLiteral.Serialize(ctx);
            }
            protected override OraNullOrLiteral CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so no null check runs on the value read back.
                return new OraNullOrLiteral(Choice<SqlExpr, Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Builder class NullOrLiteral
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraNullOrLiteral>
        {
            /// <summary>
            /// Plain value of the member; a non-null child builder below takes precedence over it
            /// at build time.
            /// </summary>
            private Choice<SqlExpr, Miberia.AnsiSql.AST.SqlKeyword> nullOrLiteral;
            /// <summary>
            /// Created lazily from the current value by NullOrLiteralBuilder and dropped whenever
            /// the value is set directly.
            /// </summary>
            private ChoiceBuilder<SqlExpr, Miberia.AnsiSql.AST.SqlKeyword> nullOrLiteralBuilder;

            /// <summary>
            /// Creates a child of OraNullOrLiteral
            /// </summary>
            public Builder(OraNullOrLiteral origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // With an origin, the builder starts from the origin's member, so an unchanged
                    // builder rebuilds an equal node.
                    nullOrLiteral = origin.NullOrLiteral;
                }
            }

            /// <summary>
            /// Gets the node's type identifier.
            /// </summary>
            public override int TypeId => OraConstants.NullOrLiteral;

            /// <summary>
            /// Returns a child builder for NullOrLiteral
            /// </summary>
            public ChoiceBuilder<SqlExpr, Miberia.AnsiSql.AST.SqlKeyword> NullOrLiteralBuilder => nullOrLiteralBuilder ?? (nullOrLiteralBuilder = CreateChoiceBuilder(nullOrLiteral));

            /// <summary>
            /// The OraNullOrLiteral.NullOrLiteral member
            /// </summary>
            /// <exception cref="System.ArgumentNullException">Setting to null throws ArgumentNullException</exception>
            public Choice<SqlExpr, Miberia.AnsiSql.AST.SqlKeyword> NullOrLiteral
            {
                get { return nullOrLiteral; }
                set
                {
                    // The null check applies only to builders made from scratch. A builder editing
                    // an origin accepts a choice with a null Value.
                    if (Origin == null)
                    {
                        if (value.Value == null) throw new System.ArgumentNullException("value", "NullOrLiteral value can't be null.");
                    }

                    nullOrLiteral = value;
                    SetModified();
                    // Clearing the child builder keeps a stale child builder from overriding this
                    // value in BuildImpl.
                    nullOrLiteralBuilder = null;
                }
            }

            protected override OraNullOrLiteral BuildImpl()
            {
                // With an origin, the result is a copy of it; without one, a new node is made
                // through OraEmit.
                if (Origin != null)
                {
                    var o = Origin;
                    // A child builder's result wins and is written back into the field, so later
                    // reads of NullOrLiteral see what was built.
                    var n = nullOrLiteralBuilder != null ? (nullOrLiteral = nullOrLiteralBuilder.Build()) : nullOrLiteral;

                    // Copy falls back to the origin's member when n has a default Kind.
                    return o.Copy(n, CopyTrackerToken);
                }
                // An ArgumentNullException raised while creating the node, such as for a missing
                // member, is rethrown as the exception GetMissingMemberException produces.
                try
                {
                    var f = OraEmit.Instance;
                    var n = nullOrLiteralBuilder != null ? (nullOrLiteral = nullOrLiteralBuilder.Build()) : nullOrLiteral;

                    return f.NullOrLiteral(n);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
