/*
 * Defines an immutable syntax-tree node made of a keyword followed by a comma-separated sequence
 * of VtDefineBodyClauses nodes, together with its factory, copy, rewrite, serialization and
 * builder support. The public constructors check for nulls inside their constructor initializers,
 * while deserialization uses the unchecked filler constructor. GetSlot exposes the keyword as slot
 * 0 and lets the sequence fill slot 1 itself. The serializer writes the keyword and then the
 * sequence, in the order CreateObject reads them back. The Builder edits the clauses either as a
 * whole sequence or through a lazily created sequence builder, and the builder's content wins when
 * both exist.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
    public class VtDefineEvent : VtCompound
    {
        public readonly VtKeyword Define;
        /// <summary>
        /// Holds clause nodes separated by comma tokens; the validating constructors reject a null
        /// sequence.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<VtDefineBodyClauses, SqlComma> DefineClauses;
        public const string NodeName = "DefineEvent";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723730738488L;

        #region Constructors

        /// <summary>
        /// Validation runs in the initializer argument before the chained constructor; when both
        /// arguments are null, Define is reported because it is checked first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtDefineEvent(VtKeyword define, Zenletia.Common.AST.Sequence<VtDefineBodyClauses, SqlComma> defineClauses) : this(MemberValidation(define, defineClauses) ? define : default(VtKeyword), defineClauses, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(VtKeyword define, Zenletia.Common.AST.Sequence<VtDefineBodyClauses, SqlComma> defineClauses)
        {
            string paramName =
                    define is null ? nameof(Define) :
                    defineClauses is null ? nameof(DefineClauses) :
                    null;
            if(paramName != null) throw new ArgumentNullException(paramName, "VtDefineEvent must not contain null members.");
            return true;
        }
        /// <summary>
        /// The int parameter only selects this overload, which skips validation; the Serializer's
        /// CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtDefineEvent(VtKeyword define, Zenletia.Common.AST.Sequence<VtDefineBodyClauses, SqlComma> defineClauses, int __filler) : base(0)
        {
            this.Define = define;
            this.DefineClauses = defineClauses;
        }

        [ExcludeFromCodeCoverage]
        internal VtDefineEvent(VtKeyword define, Zenletia.Common.AST.Sequence<VtDefineBodyClauses, SqlComma> defineClauses, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(define, defineClauses) ? define : default(VtKeyword), defineClauses)
        {
        }
        [ExcludeFromCodeCoverage]
        protected VtDefineEvent(ref LocationInfo locationInfo, VtKeyword define, Zenletia.Common.AST.Sequence<VtDefineBodyClauses, SqlComma> defineClauses) : base(ref locationInfo, false)
        {
            this.Define = define;
            this.DefineClauses = defineClauses;
        }

        [ExcludeFromCodeCoverage]
        protected VtDefineEvent(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal VtDefineEvent(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Builds an error node for a location, leaving Define and DefineClauses null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtDefineEvent(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected VtDefineEvent(PlainAtom node) : base(node)
        {
        }

        #endregion Constructors

        [ExcludeFromCodeCoverage]
        protected override int AstType => VtConstants.DefineEvent;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the keyword atom, and slot 1 is handed to the sequence, which fills the
            // slot with its own content; any other index throws.
            if(index == 0) return slot.Fill((Atom)this.Define);
            if(index == 1) return this.DefineClauses.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<VtDefineEvent, Builder> Factory => factory ??= new NodeFactory();

        [ExcludeFromCodeCoverage]
        public VtDefineEvent Copy(Zenletia.Common.AST.Sequence<VtDefineBodyClauses, SqlComma> defineClauses = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current clauses, so Copy can't clear them; the Define
            // keyword is always reused from this node.
            var copy = VtEmit.Instance.CreateDefineEvent(this.Define, defineClauses ?? this.DefineClauses);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => VtEmit.Instance.CreateDefineEvent(ctx.Apply(this.Define), ctx.Apply(this.DefineClauses));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtDefineEvent, Builder>
        {
            protected override VtDefineEvent CreateErrorNode(ref LocationInfo location)
            {
                return new VtDefineEvent(ref location);
            }
            protected override VtDefineEvent CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new VtDefineEvent(text);
            }
            /// <summary>
            /// A null node gives an empty builder; otherwise the node becomes the builder's Origin.
            /// </summary>
            public override Builder CreateBuilder(VtDefineEvent node) => node is null ? new() : new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<VtDefineEvent>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(VtDefineEvent node, SerializerContext ctx)
            {
                ctx.Write(node.Define);
                // The sequence serializes itself instead of going through ctx.Write, and
                // CreateObject reads it back with the matching static Sequence Read after the
                // keyword.
                node.DefineClauses.Serialize(ctx);
            }
            protected override VtDefineEvent CreateObject(SerializerContext ctx)
            {
                return new VtDefineEvent((VtKeyword)ctx.Read(), Zenletia.Common.AST.Sequence<VtDefineBodyClauses, SqlComma>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtDefineEvent>
        {
            public Builder(VtDefineEvent origin = null) : base(origin)
            {
                if(origin != null)
                {
                    // Assigns the field directly rather than through the property, so seeding
                    // calls neither SetModified nor resets the sequence builder.
                    this.defineClauses = origin.DefineClauses;
                }
            }
            public override int TypeId => VtConstants.DefineEvent;

            private Zenletia.Common.AST.SequenceBuilder<VtDefineBodyClauses, SqlComma> defineClausesBuilder;
            /// <summary>
            /// Created on first access from whatever sequence is stored at that moment; edits made
            /// through it reach the node only when BuildImpl calls Build.
            /// </summary>
            public Zenletia.Common.AST.SequenceBuilder<VtDefineBodyClauses, SqlComma> DefineClausesBuilder => defineClausesBuilder ??= base.CreateSequenceBuilder(this.defineClauses);

            private Zenletia.Common.AST.Sequence<VtDefineBodyClauses, SqlComma> defineClauses;
            public Zenletia.Common.AST.Sequence<VtDefineBodyClauses, SqlComma> DefineClauses
            {
                get => this.defineClauses;
                set
                {
                    this.defineClauses = value;
                    SetModified();
                    // Dropping the sequence builder makes the next DefineClausesBuilder access
                    // start from the new value; otherwise BuildImpl would prefer the old builder's
                    // content over the assigned sequence.
                    this.defineClausesBuilder = null;
                }
            }

            protected override VtDefineEvent BuildImpl()
            {
                if(base.Origin != null)
                {
                    // If the sequence builder was ever accessed, its Build result takes precedence
                    // over the stored sequence; otherwise the stored sequence is used.
                    return base.Origin.Copy(this.defineClausesBuilder?.Build() ?? this.defineClauses, this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, no keyword is passed in. An ArgumentNullException from
                    // VtEmit is turned into the builder's missing-member exception.
                    return VtEmit.Instance.DefineEvent(this.defineClausesBuilder?.Build() ?? this.defineClauses, this.Comments);
                }
                catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
