/*
 * Represents an optionally parenthesized, comma-separated list of out-of-line column constraints
 * as a node in the Oracle SQL tree. The node has three children: an optional opening punctuator,
 * the constraint sequence and an optional closing punctuator. Slot access, serialization and
 * replacement all handle them in that same order. The nested Builder edits the parentheses as
 * nullable flags and the constraints either as a whole sequence or through a lazily created
 * sequence builder. On build it either copies the origin node or emits a new one. The factory
 * supplies error nodes and builders.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraOutofLineConstraintSequence :
        OraCompound
    {
        /// <summary>
        /// Empty when there is no opening parenthesis; Copy sets it to Option.Empty when asked for
        /// false.
        /// </summary>
        public readonly Option<SqlPunctuator> Lpar;
        public readonly Sequence<OraColumnOutOfLineConstraint, SqlComma> Constraints;
        public readonly Option<SqlPunctuator> Rpar;

        public const String NodeName = "OutofLineConstraintSequence";

        /// <summary>
        /// Returned as the serializer's Key, so it ties serialized data of this node type to this
        /// class.
        /// </summary>
        private const long uniqueKey = 639276723778272401L;

        /// <summary>
        /// Checks only the constraint sequence, throwing ArgumentNullException for null and
        /// otherwise returning true; the two punctuator options are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(Sequence<OraColumnOutOfLineConstraint, SqlComma> constraints)
        {
            if (constraints == null) { throw new ArgumentNullException("Constraints", "OraOutofLineConstraintSequence must not contain null members."); }
            return true;
        }

        /// <summary>
        /// The trailing 0 only selects the filler overload, which stores the children without
        /// location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraOutofLineConstraintSequence(Option<SqlPunctuator> lpar, Sequence<OraColumnOutOfLineConstraint, SqlComma> constraints, Option<SqlPunctuator> rpar) : this(lpar, constraints, rpar, 0) { }

        /// <summary>
        /// Reorders the arguments to reach the overload taking a LocationInfo, which passes isError
        /// as false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraOutofLineConstraintSequence(Option<SqlPunctuator> lpar, Sequence<OraColumnOutOfLineConstraint, SqlComma> constraints, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo) : this(ref locationInfo, lpar, constraints, rpar) { }

        [ExcludeFromCodeCoverage]
        protected OraOutofLineConstraintSequence(Option<SqlPunctuator> lpar, Sequence<OraColumnOutOfLineConstraint, SqlComma> constraints, Option<SqlPunctuator> rpar, Int32 __filler)
            : base(0)
        {
            Lpar = lpar;
            Constraints = constraints;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected OraOutofLineConstraintSequence(ref LocationInfo locationInfo, Option<SqlPunctuator> lpar, Sequence<OraColumnOutOfLineConstraint, SqlComma> constraints, Option<SqlPunctuator> rpar)
            : base(ref locationInfo, false)
        {
            Lpar = lpar;
            Constraints = constraints;
            Rpar = rpar;
        }

        /// <summary>
        /// Leaves all three children at their defaults, so Constraints is null unless a derived
        /// class assigns it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraOutofLineConstraintSequence(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms rather than parsed children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraOutofLineConstraintSequence(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a source location with no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraOutofLineConstraintSequence(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraOutofLineConstraintSequence(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 AstType
        {
            get
            {
                return OraConstants.OutofLineConstraintSequence;
            }
        }

        /// <summary>
        /// The index-to-child mapping must match SlotCount and the serializer's write order. For
        /// example, index 1 fills the slot from Constraints, and index 3 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Lpar.Fill(ref slot);
                case 1: return Constraints.Fill(ref slot);
                case 2: return Rpar.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount
        {
            get
            {
                return 3;
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraOutofLineConstraintSequence, Builder>
        {
            protected override OraOutofLineConstraintSequence CreateErrorNode(ref LocationInfo location)
            {
                return new OraOutofLineConstraintSequence(ref location);
            }

            protected override OraOutofLineConstraintSequence CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraOutofLineConstraintSequence(text);
            }

            public override Builder CreateBuilder(OraOutofLineConstraintSequence node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on first access of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraOutofLineConstraintSequence, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraOutofLineConstraintSequence>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order must stay Lpar, Constraints, Rpar, because CreateObject reads the
            /// children back in exactly that sequence.
            /// </summary>
            protected override void WriteChildren(OraOutofLineConstraintSequence node, SerializerContext ctx)
            {
                node.Lpar.Serialize(ctx);
                node.Constraints.Serialize(ctx);
                node.Rpar.Serialize(ctx);
            }

            protected override OraOutofLineConstraintSequence CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized nodes carry no location
                // information.
                return new OraOutofLineConstraintSequence(
                    Zenletia.Common.AST.Option<SqlPunctuator>.Read(ctx), Sequence<OraColumnOutOfLineConstraint, SqlComma>.Read(ctx), Zenletia.Common.AST.Option<SqlPunctuator>.Read(ctx)
                , 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder :
            CompoundBuilder<OraOutofLineConstraintSequence>
        {
            /// <summary>
            /// Null means "leave as is" when passed to Copy, true means add the punctuator, and
            /// false means remove it. The constructor sets it only when the origin has a
            /// parenthesis, so an origin without one leaves it null rather than false.
            /// </summary>
            private Boolean? lpar;
            private Sequence<OraColumnOutOfLineConstraint, SqlComma> constraints;
            /// <summary>
            /// When this builder exists, BuildImpl uses its output instead of the constraints
            /// field.
            /// </summary>
            private SequenceBuilder<OraColumnOutOfLineConstraint, SqlComma> constraintsBuilder;
            private Boolean? rpar;

            public Builder(OraOutofLineConstraintSequence origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Lpar.HasValue) { lpar = origin.Lpar.HasValue; }
                    constraints = origin.Constraints;
                    if (origin.Rpar.HasValue) { rpar = origin.Rpar.HasValue; }
                }
            }

            public override Int32 TypeId
            {
                get { return OraConstants.OutofLineConstraintSequence; }
            }

            public Boolean? Lpar
            {
                get
                {
                    return lpar;
                }
                set
                {
                    lpar = value;
                    SetModified();
                }
            }

            public SequenceBuilder<OraColumnOutOfLineConstraint, SqlComma> ConstraintsBuilder
            {
                get
                {
                    // Seeded from the current constraints on first access; later changes go
                    // through this builder.
                    return constraintsBuilder ?? (constraintsBuilder = CreateSequenceBuilder(constraints));
                }
            }

            public Sequence<OraColumnOutOfLineConstraint, SqlComma> Constraints
            {
                get
                {
                    return constraints;
                }
                set
                {
                    constraints = value;
                    SetModified();
                    // Dropping the sequence builder keeps its earlier contents from overriding the
                    // sequence just assigned.
                    constraintsBuilder = null;
                }
            }

            public Boolean? Rpar
            {
                get
                {
                    return rpar;
                }
                set
                {
                    rpar = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, Copy keeps every child whose builder value is null, so only edited
            /// parts change. Without one, OraEmit creates a fresh node carrying the builder's
            /// comments. An ArgumentNullException raised for a missing member is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override OraOutofLineConstraintSequence BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(lpar, constraintsBuilder?.Build() ?? constraints, rpar, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return OraEmit.Instance.OutofLineConstraintSequence(lpar, constraintsBuilder?.Build() ?? constraints, rpar, Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public OraOutofLineConstraintSequence Copy(Boolean? lpar = null, Sequence<OraColumnOutOfLineConstraint, SqlComma> constraints = null, Boolean? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each nullable flag picks one of three outcomes: null keeps the current child, true
            // inserts the standard punctuator and false empties the option. A null constraints
            // argument keeps the current sequence. For example, Copy(rpar: true) on a node without
            // a closing parenthesis keeps Lpar and Constraints and sets Rpar to the Rpar
            // punctuator.
            var clone = OraEmit.Instance.CreateOutofLineConstraintSequence(lpar.HasValue ? (lpar.Value ? (Zenletia.Common.AST.Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Lpar : Zenletia.Common.AST.Option.Empty) : Lpar, constraints ?? Constraints, rpar.HasValue ? (rpar.Value ? (Zenletia.Common.AST.Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Rpar : Zenletia.Common.AST.Option.Empty) : Rpar);
            // Registers the clone with the given tracker token source before it is returned.
            TrackCopy(clone, trackerTokenSource);
            return clone;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to each child in slot order and builds a new node from
            // the results.
            return OraEmit.Instance.CreateOutofLineConstraintSequence(ctx.Apply(Lpar), ctx.Apply(Constraints), ctx.Apply(Rpar));
        }
    }
}
