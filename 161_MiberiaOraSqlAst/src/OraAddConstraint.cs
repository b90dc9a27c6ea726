/*
 * Immutable syntax-tree node for an ADD constraint clause: a required ADD keyword followed by a
 * constraint that is either an out-of-line reference constraint or an out-of-line constraint
 * sequence. Internal constructors reject a null keyword or an empty choice and then chain to
 * protected constructors that only assign fields; the rest build error nodes. GetSlot and the
 * Serializer both use the order Add, then Constraint. Builder edits the constraint, and BuildImpl
 * copies the origin through Copy or emits a new node through OraEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraAddConstraint : OraConstraintClauses
    {
        
        public readonly Miberia.AnsiSql.AST.SqlKeyword Add;
        /// <summary>
        /// Represents an OraOutOfLineRefConstraint or OraOutofLineConstraintSequence
        /// </summary>
        public readonly Choice<OraOutOfLineRefConstraint,OraOutofLineConstraintSequence> Constraint;

        
        public const string NodeName = "AddConstraint";

        /// <summary>
        /// MemberValidation either throws or returns true, so add passes through unchanged. The
        /// trailing 0 selects the non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage] 
        internal OraAddConstraint(Miberia.AnsiSql.AST.SqlKeyword add, Zenletia.Common.AST.Choice<OraOutOfLineRefConstraint,OraOutofLineConstraintSequence> constraint) : 
            this(MemberValidation(add,constraint)?add:null, 
            constraint, 
            0) {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword add,Zenletia.Common.AST.Choice<OraOutOfLineRefConstraint,OraOutofLineConstraintSequence> constraint)
        {
            // The Choice is checked through its Value, so a choice holding neither alternative
            // counts as null. Add is checked first and reported first.
            var memberName = add==null?"Add":constraint.Value==null?"Constraint":null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, 
                    "OraAddConstraint must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns without validation; Serializer.CreateObject reaches it through its trailing 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAddConstraint(Miberia.AnsiSql.AST.SqlKeyword add, Zenletia.Common.AST.Choice<OraOutOfLineRefConstraint,OraOutofLineConstraintSequence> constraint, int __filler) : base(0)
        {
            this.Add = add;
            this.Constraint = constraint;
        }

        [ExcludeFromCodeCoverage]
        internal OraAddConstraint(Miberia.AnsiSql.AST.SqlKeyword add, Zenletia.Common.AST.Choice<OraOutOfLineRefConstraint,OraOutofLineConstraintSequence> constraint, ref LocationInfo locationInfo) : 
            this(ref locationInfo,
            MemberValidation(add, constraint) ? add : null, 
            constraint) {}

        /// <summary>
        /// Passes false as the error flag, giving a normal node that carries a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAddConstraint(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword add, Zenletia.Common.AST.Choice<OraOutOfLineRefConstraint,OraOutofLineConstraintSequence> constraint) : base(ref locationInfo, false)
        {
            this.Add = add;
            this.Constraint = constraint;
        }

        /// <summary>
        /// Leaves both members unset and forwards the caller's error flag unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAddConstraint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraAddConstraint(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node from a location alone; members stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAddConstraint(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraAddConstraint(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.AddConstraint; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the keyword and slot 1 the constraint choice; any other index throws,
            // matching SlotCount of 2.
            if (index == 0)
                return slot.Fill(this.Add);
            else if (index == 1)
                return this.Constraint.Fill(ref slot);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }


        [ExcludeFromCodeCoverage]
        public static Factory<OraAddConstraint, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory = null;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAddConstraint, Builder>
        {
            protected override OraAddConstraint CreateErrorNode(ref LocationInfo location)
            {
                return new OraAddConstraint(ref location);
            }

            protected override OraAddConstraint CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new OraAddConstraint(text);
            }

            public override Builder CreateBuilder(OraAddConstraint node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAddConstraint>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraAddConstraint node, SerializerContext ctx)
            {
                // Must match the read order in CreateObject.
                ctx.Write(node.Add); 
                node.Constraint.Serialize(ctx); 
            }

            protected override OraAddConstraint CreateObject(SerializerContext ctx)
            {
                // The final 0 bypasses MemberValidation, so deserialized values are not checked
                // for null.
                return new OraAddConstraint((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 
                    Zenletia.Common.AST.Choice<OraOutOfLineRefConstraint,OraOutofLineConstraintSequence>.Read(ctx), 
                    0);
            }
        }

        private const long uniqueKey = 639276723778221702;

        [ExcludeFromCodeCoverage]
        public OraAddConstraint Copy(Zenletia.Common.AST.Choice<OraOutOfLineRefConstraint,OraOutofLineConstraintSequence> constraint = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A default Choice has Kind 0, which is treated as "not supplied", so Copy() keeps the
            // current constraint. Add is always carried over.
            var res = OraEmit.Instance.CreateAddConstraint(this.Add, constraint.Kind == 0 ? this.Constraint : constraint); TrackCopy(res, trackerTokenSource); return res; 
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Both members pass through ctx.Apply, and a new node is emitted.
            return OraEmit.Instance.CreateAddConstraint(ctx.Apply(this.Add), ctx.Apply(this.Constraint));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraAddConstraint>
        {
            public Builder(OraAddConstraint origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.constraint = origin.Constraint;
                }
            }

            public override int TypeId { get { return OraConstants.AddConstraint; } }

            #region Properties

            /// <summary>
            /// Represents an OraOutOfLineRefConstraint or OraOutofLineConstraintSequence
            /// </summary>
            public Zenletia.Common.AST.ChoiceBuilder<OraOutOfLineRefConstraint,OraOutofLineConstraintSequence> ConstraintBuilder
            {
                // Seeded from the current constraint on first access. Once it exists, BuildImpl
                // uses its built result instead of the field.
                get { return constraintBuilder ?? (constraintBuilder = CreateChoiceBuilder<OraOutOfLineRefConstraint,OraOutofLineConstraintSequence>(this.constraint)); }
            }

            private Zenletia.Common.AST.Choice<OraOutOfLineRefConstraint,OraOutofLineConstraintSequence> constraint;
            private Zenletia.Common.AST.ChoiceBuilder<OraOutOfLineRefConstraint,OraOutofLineConstraintSequence> constraintBuilder;

            /// <summary>
            /// Represents an OraOutOfLineRefConstraint or OraOutofLineConstraintSequence
            /// </summary>
            public Zenletia.Common.AST.Choice<OraOutOfLineRefConstraint,OraOutofLineConstraintSequence> Constraint 
            {
                get{ return constraint; }
                set {
                    // Only a builder without an origin rejects an empty choice here. A builder
                    // with an origin accepts it, and the check is then left to later construction.
                    if(this.Origin == null && value.Value == null)
                        throw new ArgumentNullException(nameof(value), "Constraint value can't be null.");
                    constraint = value;
                    SetModified();
                    // Drops any choice builder so that the assigned value is what BuildImpl uses.
                    constraintBuilder = null;
                }
            }

            #endregion

            protected override OraAddConstraint BuildImpl()
            {
                // When a choice builder exists, its result is also written back into the
                // constraint field. Later reads of Constraint then see the built value.
                if (this.Origin != null)
                    return this.Origin.Copy(constraintBuilder != null ? (constraint = constraintBuilder.Build()) : constraint, CopyTrackerToken);
                try{
                    // Without an origin the node is emitted with the collected Comments. An
                    // ArgumentNullException from a missing constraint is turned into this
                    // builder's missing-member exception.
                    return OraEmit.Instance.AddConstraint(constraintBuilder != null ? (constraint = constraintBuilder.Build()) : constraint, Comments);
                }
                catch(ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
