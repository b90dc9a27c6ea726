/*
 * An immutable syntax-tree node for an ALTER TABLE option made of a DROP keyword, a sequence of
 * SqlName items separated by SqlComma tokens, and a CONSTRAINT keyword. The internal constructors
 * reject any null child, while the serializer builds the node without that check. The three
 * children keep the same order everywhere: slots 0 to 2, Copy, Replace, and the Serializer's
 * writes and reads. The nested Builder edits only the name sequence. It holds either a finished
 * sequence or a lazily created sequence builder, and when building it prefers the builder's
 * output.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdAlterOptionsDropSequenceNameConstraint : TdAlterTableAlterOptions
    {
    
        public readonly SqlKeyword Drop;
        public readonly Sequence<SqlName, SqlComma> SequenceName;
        public readonly SqlKeyword Constraint;
    
        /// <summary>
        /// The null check runs in the constructor chain before any field is set. Because
        /// MemberValidation only returns true or throws, the null branch never applies.
        /// </summary>
        internal TdAlterOptionsDropSequenceNameConstraint(SqlKeyword drop, Sequence<SqlName, SqlComma> sequenceName, SqlKeyword constraint)
            :this(MemberValidation(drop, sequenceName, constraint) ? drop : null , sequenceName, constraint, 0)
        {
        }
        /// <summary>
        /// Children are checked in the order Drop, SequenceName, Constraint, and the first null one
        /// is named. For example, with only Constraint null, the message names "Constraint".
        /// </summary>
        private static bool MemberValidation(SqlKeyword drop, Sequence<SqlName, SqlComma> sequenceName, SqlKeyword constraint)
        {
            var missingMemberName =
                drop is null ? "Drop" :
                sequenceName is null ? "SequenceName" :
                (constraint is null ? "Constraint" : null);
            if (missingMemberName is not null)
                throw new ArgumentNullException(missingMemberName, "TdAlterOptionsDropSequenceNameConstraint must not contain null members.");
            return true;
        }
        /// <summary>
        /// The int parameter only selects this overload. The serializer uses it to build the node
        /// without the null check.
        /// </summary>
        protected TdAlterOptionsDropSequenceNameConstraint(SqlKeyword drop, Sequence<SqlName, SqlComma> sequenceName, SqlKeyword constraint, int _) : base(0)
        {
            this.Drop = drop;
            this.SequenceName = sequenceName;
            this.Constraint = constraint;
        }
        internal TdAlterOptionsDropSequenceNameConstraint(SqlKeyword drop, Sequence<SqlName, SqlComma> sequenceName, SqlKeyword constraint, ref LocationInfo locationInfo)
            : this( ref locationInfo, MemberValidation(drop, sequenceName, constraint) ? drop : null , sequenceName, constraint)
        {
        }
    
        protected TdAlterOptionsDropSequenceNameConstraint(ref LocationInfo locationInfo, SqlKeyword drop, Sequence<SqlName, SqlComma> sequenceName, SqlKeyword constraint)
            : base(ref locationInfo, false)
        {
            this.Drop = drop;
            this.SequenceName = sequenceName;
            this.Constraint = constraint;
        }
    
        /// <summary>
        /// Error nodes created through these constructors leave all three children null.
        /// </summary>
        protected TdAlterOptionsDropSequenceNameConstraint(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        protected internal TdAlterOptionsDropSequenceNameConstraint(Sequence<PlainAtom> text)
            : base(text) {       
        }
    
        protected internal TdAlterOptionsDropSequenceNameConstraint(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {
        }

        protected TdAlterOptionsDropSequenceNameConstraint(PlainAtom node) : base(node) {    
        }
        
        public const string NodeName = "AlterOptionsDropSequenceNameConstraint";

        /// <summary>
        /// Returned as the Serializer's Key. It must differ from the keys of every other serialized
        /// node type, including TdAlterOptionsDropPeriodFor's.
        /// </summary>
        private const long uniqueKey = 639276723623402143L;
    
        protected override int AstType { get { return TdConstants.AlterOptionsDropSequenceNameConstraint; } }
        
        /// <summary>
        /// Slot 0 is Drop and slot 2 is Constraint. Slot 1 is filled by the sequence itself rather
        /// than by slot.Fill, which leaves the sequence in charge of how its elements appear in the
        /// slot. Indexes outside 0 to 2 throw.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index) {
                case 0:
                    return slot.Fill(this.Drop );
                case 1:
                    return SequenceName.Fill(ref slot);
                case 2:
                    return slot.Fill(this.Constraint );
            }
        
            throw new System.ArgumentException("Index out of bounds");
        }    
        
        protected override int SlotCount { get { return 3; } }
        
        private static NodeFactory factory;
        /// <summary>
        /// The factory is created on first use and shared by later calls.
        /// </summary>
        public static Factory<TdAlterOptionsDropSequenceNameConstraint, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
    
        private class NodeFactory : Factory<TdAlterOptionsDropSequenceNameConstraint, Builder>
        {
            protected override TdAlterOptionsDropSequenceNameConstraint CreateErrorNode(ref LocationInfo location) {
                return new TdAlterOptionsDropSequenceNameConstraint(ref location);
            }
    
            protected override TdAlterOptionsDropSequenceNameConstraint CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdAlterOptionsDropSequenceNameConstraint(text);
            }
    
            public override Builder CreateBuilder(TdAlterOptionsDropSequenceNameConstraint node) {
                return new Builder(node);
            }
        }
    
        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        /// <param name="sequenceName">Optional parameter to replace the existing child.</param>
        /// <param name="trackerTokenSource">Token source used for copy tracking.</param>
        /// <returns>Deep copy of this object.</returns>
        public TdAlterOptionsDropSequenceNameConstraint Copy(Sequence<SqlName, SqlComma> sequenceName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Drop and Constraint are reused as they are. A null sequenceName keeps the current
            // sequence, so only the name list can be swapped during a copy.
            var copiedNode = TdEmit.Instance.CreateAlterOptionsDropSequenceNameConstraint(this.Drop, sequenceName ?? this.SequenceName, this.Constraint);
            this.TrackCopy(copiedNode, trackerTokenSource);
            return copiedNode;
        }
        /// <summary>
        /// Creates a replaced copy of this object.
        /// </summary>
        /// <param name="ctx">The context used to replace the internal members.</param>
        /// <returns>Replaced copy of this object.</returns>
        protected override Compound Replace(ReplacerContext ctx)
        {
            // All three children pass through the replacer context, and nothing is recorded for
            // copy tracking.
            var copiedNode = TdEmit.Instance.CreateAlterOptionsDropSequenceNameConstraint(ctx.Apply(this.Drop), ctx.Apply(this.SequenceName), ctx.Apply(this.Constraint) );
            return copiedNode;
        }
    
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdAlterOptionsDropSequenceNameConstraint> {
            public override long Key { get { return uniqueKey; } }
    
            protected override void WriteChildren(TdAlterOptionsDropSequenceNameConstraint node, SerializerContext ctx) {
                // The sequence writes itself between the two keywords. CreateObject must read in
                // the same order: a keyword, then Sequence.Read, then a keyword.
                ctx.Write(node.Drop);
                node.SequenceName.Serialize(ctx);
                ctx.Write(node.Constraint);
            }
    
            protected override TdAlterOptionsDropSequenceNameConstraint CreateObject(SerializerContext ctx) {
                return new TdAlterOptionsDropSequenceNameConstraint((SqlKeyword)ctx.Read(), Sequence<SqlName, SqlComma>.Read(ctx), (SqlKeyword)ctx.Read(), 0);
            }
        }
        public class Builder: CompoundBuilder<TdAlterOptionsDropSequenceNameConstraint>
        {    
            /// <summary>
            /// Only the name sequence is taken from the origin. Drop and Constraint come back
            /// through Origin.Copy when the builder builds.
            /// </summary>
            public Builder(TdAlterOptionsDropSequenceNameConstraint origin = null)
                :base(origin)
            {
                if (origin is not null)
                {
                    this.sequenceName = origin.SequenceName;
                }
            }
            
            public override int TypeId { get { return TdConstants.AlterOptionsDropSequenceNameConstraint ; } }
            
            private Sequence<SqlName, SqlComma> sequenceName;
            /// <summary>
            /// This stays null until SequenceNameBuilder is read. From then on, BuildImpl builds
            /// the sequence from it and ignores the raw sequenceName field.
            /// </summary>
            private SequenceBuilder<SqlName, SqlComma> sequenceNameBuilder;
            public SequenceBuilder<SqlName, SqlComma> SequenceNameBuilder 
            { 
                // The builder is seeded from whatever sequence is stored at the moment of first
                // access. Setting SequenceName afterwards does not update an existing builder; the
                // setter discards it instead.
                get { return this.sequenceNameBuilder ?? (this.sequenceNameBuilder = this.CreateSequenceBuilder(this.sequenceName)); }
            }
            public Sequence<SqlName, SqlComma> SequenceName 
            { 
                get { return this.sequenceName; } 
                set
                {
                    // Unlike PeriodSpecification in the sibling builder, null is accepted here.
                    // Clearing sequenceNameBuilder makes the next build use this value instead of
                    // edits made through an older builder.
                    this.sequenceName = value;
                    this.SetModified();
                    this.sequenceNameBuilder = null;
                }
            }
            /// <summary>
            /// The sequence comes from the builder if one was created, otherwise from the stored
            /// field. With an origin, a null sequence makes Copy keep the origin's names. Without
            /// an origin, any ArgumentNullException from the emitter is rethrown as the builder's
            /// missing-member exception.
            /// </summary>
            protected override TdAlterOptionsDropSequenceNameConstraint BuildImpl()
            {
                if (this.Origin is not null)
                {
                    return this.Origin.Copy(this.sequenceNameBuilder?.Build() ?? this.sequenceName, this.CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.AlterOptionsDropSequenceNameConstraint(this.sequenceNameBuilder?.Build() ?? this.sequenceName, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }    
}
