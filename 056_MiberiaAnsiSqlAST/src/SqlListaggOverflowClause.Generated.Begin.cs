/*
 * Holds the three parts of a listagg overflow clause: an ON keyword, an OVERFLOW keyword, and a
 * choice between a plain keyword and a truncate subnode. The internal constructors check for null
 * members before storing them. The protected constructors store members without checks or build
 * error nodes from a location or text. GetSlot, Replace and the Serializer all walk the children
 * in the same order: On, Overflow, OverflowClause. The Builder tracks only the choice member, and
 * builds either a copy of its origin or a new node through SqlEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlListaggOverflowClause : SqlCompound, ISqlPostArgument
    {
        /// <summary>
        /// Name of this AST node.
        /// </summary>
        public const string NodeName = "ListaggOverflowClause";

        #region GENERATED codespec.yaml

        // GENERATED: BEGIN GENERATED FIELDS
        public readonly SqlKeyword On;
        public readonly SqlKeyword Overflow;
        /// <summary>
        /// Either a keyword or a truncate subnode; validation treats it as missing when its Value
        /// is null, whichever kind it holds.
        /// </summary>
        public readonly Choice<SqlKeyword, SqlListaggOverflowTruncate> OverflowClause;
        // GENERATED: END GENERATED FIELDS

        /// <summary>
        /// Initializes a new instance of <see cref="SqlListaggOverflowClause"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlListaggOverflowClause(SqlKeyword on, SqlKeyword overflow, Choice<SqlKeyword, SqlListaggOverflowTruncate> overflowClause)
            : this(MemberValidation(on, overflow, overflowClause) ? on : default, overflow, overflowClause, default)
        {
        }

        /// <summary>
        /// Returns true or throws, so it can sit inside a conditional in a constructor initializer
        /// and run before any field is assigned. Members are checked in declaration order and the
        /// first null one is named, so if both on and overflow are null the exception's parameter
        /// name is On.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword on, SqlKeyword overflow, Choice<SqlKeyword, SqlListaggOverflowTruncate> overflowClause)
        {
            string nullMember =
                on == null ? nameof(On) :
                overflow == null ? nameof(Overflow) :
                overflowClause.Value == null ? nameof(OverflowClause) :
                default;
            // A null string here means every member passed; otherwise the message names the node
            // type, not the member.
            if (nullMember != default) { throw new ArgumentNullException(nullMember, string.Concat(nameof(SqlListaggOverflowClause), " must not contain null members.")); }
            return true;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="SqlListaggOverflowClause"/> class with no validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlListaggOverflowClause(SqlKeyword on, SqlKeyword overflow, Choice<SqlKeyword, SqlListaggOverflowTruncate> overflowClause, int __filler)
            : base(default(int)) // do not chain constructors so instance gets allocated only once
        {
            // No validation happens on this path; the Serializer calls it with 0 as the unused
            // extra argument, which only keeps the signature apart from the validated constructor.
            this.On = on;
            this.Overflow = overflow;
            this.OverflowClause = overflowClause;
        }

        /// <summary>
        /// Same validation as the unlocated constructor, then chains to the located one, which
        /// marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlListaggOverflowClause(SqlKeyword on, SqlKeyword overflow, Choice<SqlKeyword, SqlListaggOverflowTruncate> overflowClause, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(on, overflow, overflowClause) ? on : default, overflow, overflowClause)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlListaggOverflowClause(ref LocationInfo locationInfo, SqlKeyword on, SqlKeyword overflow, Choice<SqlKeyword, SqlListaggOverflowTruncate> overflowClause)
            : base(ref locationInfo, isError: false)
        {
            this.On = on;
            this.Overflow = overflow;
            this.OverflowClause = overflowClause;
        }

        [ExcludeFromCodeCoverage]
        protected SqlListaggOverflowClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlListaggOverflowClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory to make an error node at a location, with every member left unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlListaggOverflowClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlListaggOverflowClause(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.ListaggOverflowClause;

        /// <summary>
        /// Index 0 is On, 1 is Overflow and 2 is OverflowClause, matching SlotCount; any other
        /// index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(On);
                case 1: return slot.Fill(Overflow);
                // The choice fills the slot itself because the child may be either a keyword or a
                // truncate node.
                case 2: return OverflowClause.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Gets the factory instance that acts as a helper to create nodes of type <see cref="SqlListaggOverflowClause" />.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlListaggOverflowClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Create a copy of this instance with possibly some members replaced.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlListaggOverflowClause Copy(Choice<SqlKeyword, SqlListaggOverflowTruncate> overflowClause = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A default choice has Kind None and keeps the current clause; On and Overflow are
            // always carried over from this instance. For example, Copy() alone rebuilds the same
            // three members through SqlEmit.
            var result = SqlEmit.Instance.CreateListaggOverflowClause(On, Overflow, overflowClause.Kind == ChoiceKind.None ? OverflowClause : overflowClause);
            // Links the new node to this one through the given token source, so it can be tracked
            // as a copy.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected sealed override Compound Replace(ReplacerContext ctx)
        {
            // Each child passes through the replacer context, so replaced children produce a new
            // node built through SqlEmit.
            return SqlEmit.Instance.CreateListaggOverflowClause(ctx.Apply(On), ctx.Apply(Overflow), ctx.Apply(OverflowClause));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlListaggOverflowClause, Builder>
        {
            protected sealed override SqlListaggOverflowClause CreateErrorNode(ref LocationInfo location)
            {
                return new SqlListaggOverflowClause(ref location);
            }

            protected sealed override SqlListaggOverflowClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlListaggOverflowClause(text);
            }

            public sealed override Builder CreateBuilder(SqlListaggOverflowClause node)
            {
                return new Builder(node);
            }
        }

        #region Builder

        /// <summary>
        /// Internal serializer of object <see cref="SqlListaggOverflowClause"/>.
        /// This type is provided to support the SnowConvert.AST infrastructure and should not be used.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlListaggOverflowClause>
        {
            /// <summary>
            /// Identifies this node type in serialized data; it is the fixed uniqueKey declared at
            /// the end of the class.
            /// </summary>
            public sealed override long Key => uniqueKey;

            protected sealed override void WriteChildren(SqlListaggOverflowClause node, SerializerContext ctx)
            {
                ctx.Write(node.On);
                ctx.Write(node.Overflow);
                node.OverflowClause.Serialize(ctx);
            }

            protected sealed override SqlListaggOverflowClause CreateObject(SerializerContext ctx)
            {
                // Reads must follow the order written by WriteChildren: two keywords, then the
                // choice.
                return new SqlListaggOverflowClause((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Choice<SqlKeyword, SqlListaggOverflowTruncate>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Provides methods to construct instances of type <see cref="SqlListaggOverflowClause"/> with possibly some initialized members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlListaggOverflowClause>
        {
            /// <summary>
            /// Holds the current choice value; it is seeded from the origin when there is one.
            /// </summary>
            private Choice<SqlKeyword, SqlListaggOverflowTruncate> overflowClause;
        
            /// <summary>
            /// Created only on demand; when present, its output takes precedence over the stored
            /// choice at build time.
            /// </summary>
            private ChoiceBuilder<SqlKeyword, SqlListaggOverflowTruncate> overflowClauseBuilder;
        
            /// <summary>
            /// Initializes a new instance of <see cref="SqlListaggOverflowClause.Builder"/> class to build a new instance of the node <see cref="SqlListaggOverflowClause"/>.
            /// </summary>
            public Builder(SqlListaggOverflowClause origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.overflowClause = origin.OverflowClause;
                }
            }
        
            public sealed override int TypeId => SqlConstants.ListaggOverflowClause;

            public ChoiceBuilder<SqlKeyword, SqlListaggOverflowTruncate> OverflowClauseBuilder
            {
                // Lazily builds the nested choice builder from the current value and caches it
                // until the setter clears it.
                get => overflowClauseBuilder ?? (overflowClauseBuilder = CreateChoiceBuilder(overflowClause));
            }
            
            public Choice<SqlKeyword, SqlListaggOverflowTruncate> OverflowClause
            {
                get => overflowClause;
                set
                {
                    // A null choice is rejected only for a builder with no origin, because
                    // building from scratch requires the clause.
                    if (Origin == null && value.Value == null) { throw new ArgumentNullException(nameof(value), "OverflowClause value can't be null."); }
                    overflowClause = value;
                    SetModified();
                    // Drops any nested builder so BuildImpl uses the value just set rather than
                    // stale builder output.
                    overflowClauseBuilder = null;
                }
            }
            
            protected sealed override SqlListaggOverflowClause BuildImpl()
            {
                if (Origin != null)
                {
                    var origin = Origin;
                    // When a nested builder exists, its result is also written back to the field,
                    // so later reads of OverflowClause see it.
                    var overflowClause = overflowClauseBuilder != null ? this.overflowClause = overflowClauseBuilder.Build() : this.overflowClause;
                    return origin.Copy(overflowClause, CopyTrackerToken);
                }
                try
                {
                    var overflowClause = overflowClauseBuilder != null ? this.overflowClause = overflowClauseBuilder.Build() : this.overflowClause;
                    // Only the choice and the collected comments are passed to SqlEmit.
                    return SqlEmit.Instance.ListaggOverflowClause(overflowClause, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null-member error from creation is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion Builder

        #endregion GENERATED codespec.yaml

        /// <summary>
        /// Internal factory instance.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Unique key assigned to all instances of this node type during analysis.
        /// </summary>
        const long uniqueKey = 639276723485995174;
    }
}
