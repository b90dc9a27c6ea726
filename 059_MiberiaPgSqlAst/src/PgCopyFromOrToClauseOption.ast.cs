/*
 * Defines a syntax-tree node for a COPY option that pairs a FROM/TO keyword with a
 * target-or-source choice, which is either an SQL expression or a copy-from option. The internal
 * constructors run MemberValidation inside the chained constructor call, so a null member throws
 * ArgumentNullException before any field is assigned; the error and missing-token constructors
 * skip validation. Generic traversal reaches the two children through GetSlot and SlotCount. Copy
 * and Replace rebuild the node through PgEmit, and the exported Serializer round-trips it. The
 * mutable Builder keeps a keyword kind and a choice, and BuildImpl either copies its origin node
 * or emits a new one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

using System;

namespace Miberia.Pg.Sql.Ast
{
    using TThis = PgCopyFromOrToClauseOption;
    
    /// <summary>
    /// Represents a <c>PgCopyFromOrToClauseOption</c> node.
    /// </summary>
    public class PgCopyFromOrToClauseOption : PgCompound, IPgCopyOption
    {
        /// <summary>
        /// The <c>FromOrTo</c> keyword of the node.
        /// </summary>
        public readonly SqlFromToKeyword FromOrTo;

        /// <summary>
        /// The <c>TargetOrSource</c> member of the node.
        /// </summary>
        public readonly Choice<SqlExpr, IPgCopyFromOption> TargetOrSource;
        
        /// <summary>
        /// Represents the name of the node with value <c>CopyFromOrToClauseOption</c>.
        /// </summary>
        public new const string NodeName = "CopyFromOrToClauseOption";
        private static NodeFactory factory;
        /// <summary>
        /// The same value is returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723731635507L;
        
        /// <summary>
        /// Validates the non-null members of the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlFromToKeyword fromOrTo, Choice<SqlExpr, IPgCopyFromOption> targetOrSource)
        {
            // Picks the first null member in declaration order, so if both are null only FromOrTo
            // is reported; the choice is tested through its Value.
            string name =
                fromOrTo == null ? "FromOrTo" :
                targetOrSource.Value == null ? "TargetOrSource" :
                null;
            
            // Returns true so the call can sit inside a conditional in a constructor initializer;
            // failure throws instead of returning false, so the null branch of that conditional is
            // never taken.
            if (name != null)
                throw new ArgumentNullException(name, string.Format("{0} must not contain null members.", "PgCopyFromOrToClauseOption"));
            else
                return true;
        }

        /// <summary>
        /// The validation runs as an argument to this(...), which makes it happen before the
        /// chained constructor stores anything.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgCopyFromOrToClauseOption(SqlFromToKeyword fromOrTo, Choice<SqlExpr, IPgCopyFromOption> targetOrSource)
            : this(MemberValidation(fromOrTo, targetOrSource) ? fromOrTo : null, targetOrSource, 0)
        {
        }
        
        // critical constructor:
        // the use of '__filler' is a hack to allow the pre-validation invocation of MemberValidation
        // before the invocation of the hidden constructor
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgCopyFromOrToClauseOption(SqlFromToKeyword fromOrTo, Choice<SqlExpr, IPgCopyFromOption> targetOrSource, int __filler)
            : base(0)
        {
            // This overload stores members without validation, and Serializer.CreateObject calls
            // it directly, so deserialized nodes never pass through MemberValidation.
            this.FromOrTo = fromOrTo;
            this.TargetOrSource = targetOrSource;
        }

        /// <summary>
        /// Same validate-then-chain pattern as above, but it keeps the location and reaches base
        /// with isError false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgCopyFromOrToClauseOption(SqlFromToKeyword fromOrTo, Choice<SqlExpr, IPgCopyFromOption> targetOrSource, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(fromOrTo, targetOrSource) ? fromOrTo : null, targetOrSource)
        {
        }
        
        // factory/parsing constructor:
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgCopyFromOrToClauseOption(ref LocationInfo locationInfo, SqlFromToKeyword fromOrTo, Choice<SqlExpr, IPgCopyFromOption> targetOrSource)
            : base(ref locationInfo, false)
        {
            this.FromOrTo = fromOrTo;
            this.TargetOrSource = targetOrSource;
        }

        // factory/parsing constructor (error nodes):
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgCopyFromOrToClauseOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        // 'for missing token' constructor:
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgCopyFromOrToClauseOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        // 'for missing token' constructor:
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgCopyFromOrToClauseOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        // 'for missing token' constructor:
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgCopyFromOrToClauseOption(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// The constant here matches Builder.TypeId, so both report the same node kind.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.CopyFromOrToClauseOption; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Slot 0 is the keyword, slot 1 the choice; the choice fills the slot itself via
                // Choice.Fill, which lets it write whichever alternative it holds.
                case 0: return slot.Fill(FromOrTo);
                case 1: return TargetOrSource.Fill(ref slot);
            }
            // Any index other than 0 or 1 throws, so this switch must stay in step with SlotCount.
            throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<TThis, Builder> Factory
        {
            get
            {
                // The factory is created on first access and then reused from the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TThis Copy(FromToKeyword? fromOrTo = default, Choice<SqlExpr, IPgCopyFromOption> targetOrSource = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null fromOrTo keeps the existing keyword token, while any value emits a fresh
            // token through SqlEmit, even if the kind is unchanged. A choice whose Kind is default
            // counts as omitted. For example, Copy(FromToKeyword.To) yields a new keyword and the
            // same TargetOrSource.
            var res = PgEmit.Instance.CreateCopyFromOrToClauseOption(fromOrTo.HasValue ? SqlEmit.Instance.FromToKeyword(fromOrTo.Value) : this.FromOrTo, targetOrSource.Kind == default ? this.TargetOrSource : targetOrSource);
            // Records the original-to-copy relation, using the optional token source.
            this.TrackCopy(res, trackerTokenSource);
            return res;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context, and the node is then reassembled by
            // the emitter, so replaced children get a new parent node.
            return PgEmit.Instance.CreateCopyFromOrToClauseOption(ctx.Apply(this.FromOrTo), ctx.Apply(this.TargetOrSource));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TThis, Builder>
        {
            protected override TThis CreateErrorNode(ref LocationInfo location)
            {
                // Builds an error node at the given location; this constructor passes isError true
                // to the base.
                return new TThis(ref location);
            }
            protected override TThis CreateErrorNode(Sequence<PlainAtom> text)
            {
                // Builds an error node that wraps the raw atoms rather than a location.
                return new TThis(text);
            }
            public override Builder CreateBuilder(TThis node) { return new Builder(node); }
        }
        
        /// <summary>
        /// Node serializer for class <see cref="PgCopyFromOrToClauseOption"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PgCopyFromOrToClauseOption>
        {
            public override long Key { get { return 639276723731635507L; } }
            protected override void WriteChildren(PgCopyFromOrToClauseOption node, SerializerContext ctx)
            {
                // Keyword first, then the choice; CreateObject reads in exactly this order, so
                // both methods must change together.
                ctx.Write(node.FromOrTo);
                node.TargetOrSource.Serialize(ctx);
            }

            protected override PgCopyFromOrToClauseOption CreateObject(SerializerContext ctx)
            {
                // Uses the int filler overload, which leaves out the location and skips
                // validation.
                return new PgCopyFromOrToClauseOption((SqlFromToKeyword)ctx.Read(), Choice<SqlExpr, IPgCopyFromOption>.Read(ctx), 0);
            }
        }
        
        /// <summary>
        /// Contains the params for the construction of a <see cref="PgCopyFromOrToClauseOption"/> node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TThis>
        {
            /// <summary>
            /// Only the keyword's kind is stored, not its token; BuildImpl emits a new token from
            /// this enum value.
            /// </summary>
            private FromToKeyword fromOrTo;
            
            private Choice<SqlExpr, IPgCopyFromOption> targetOrSource;
            
            /// <summary>
            /// Created lazily by TargetOrSourceBuilder. When present, it wins over targetOrSource
            /// at build time, and assigning TargetOrSource resets it to null. That setter rejects a
            /// null Value only when there is no origin.
            /// </summary>
            private ChoiceBuilder<SqlExpr, IPgCopyFromOption> targetOrSourceBuilder;

            /// <summary>
            /// Initializes a new instance of the <see cref="Builder"/> helper class.
            /// </summary>
            /// <param name="origin">The origin node to modify, or <see langword="null" /> when creating a new node.</param>
            public Builder(TThis origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // The origin's token kind is cast to the enum, so the builder starts from the
                    // same FROM or TO.
                    this.fromOrTo = (Miberia.AnsiSql.AST.FromToKeyword)origin.FromOrTo.Kind;
                    this.targetOrSource = origin.TargetOrSource;
                }
            }
            public override int TypeId { get { return PgConstants.CopyFromOrToClauseOption; } }

            /// <summary>
            /// Gets or sets the <c>FromOrTo</c> member of the target <see cref="PgCopyFromOrToClauseOption"/> node.
            /// </summary>
            public FromToKeyword FromOrTo { get { return this.fromOrTo; } set { this.fromOrTo = value; SetModified(); } }

            /// <summary>
            /// Gets the choice builder for member <c>TargetOrSource</c>.
            /// </summary>
            /// <remarks>
            /// It gives a way to specify token builders for choice members at any level
            /// down the token hierarchy.
            /// </remarks>
            public ChoiceBuilder<SqlExpr, IPgCopyFromOption> TargetOrSourceBuilder { get { return targetOrSourceBuilder ?? (targetOrSourceBuilder = CreateChoiceBuilder<SqlExpr, IPgCopyFromOption>(targetOrSource)); } }

            /// <summary>
            /// Gets or sets the <c>TargetOrSource</c> member of the target <see cref="PgCopyFromOrToClauseOption"/> node.
            /// </summary>
            public Choice<SqlExpr, IPgCopyFromOption> TargetOrSource { get { return targetOrSource; } set { if (Origin == null && value.Value == null) throw new ArgumentNullException(nameof(value), string.Format("{0} value can't be null.", "TargetOrSource")); targetOrSource = value; SetModified(); targetOrSourceBuilder = null; } }

            /// <summary>
            /// Builds a <see cref="PgCopyFromOrToClauseOption"/> node.
            /// </summary>
            protected override TThis BuildImpl()
            {
                // With an origin, fromOrTo is always passed as a value, so Copy re-emits the
                // keyword token even when it is unchanged. A built choice is written back into
                // targetOrSource, so later reads see the result.
                if (this.Origin != null)
                    return this.Origin.Copy(this.fromOrTo, this.targetOrSourceBuilder != null ? (targetOrSource = this.targetOrSourceBuilder.Build()) : targetOrSource, this.CopyTrackerToken);

                // Without an origin, the node is emitted along with the builder's Comments. An
                // ArgumentNullException from a missing member becomes the builder's missing-member
                // exception.
                try { return PgEmit.Instance.CopyFromOrToClauseOption(this.fromOrTo, this.targetOrSourceBuilder != null ? (targetOrSource = this.targetOrSourceBuilder.Build()) : targetOrSource, Comments); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
