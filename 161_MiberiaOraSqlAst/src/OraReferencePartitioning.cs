/*
 * Represents the Oracle reference-partitioning clause of a partitioning definition as an immutable
 * syntax node: PARTITION BY REFERENCE, a parenthesised constraint name, and an optional trailing
 * description sequence. Nodes are made through validating constructors, through the nested
 * Builder, or by the nested Serializer when reading a stored tree. The child order used by
 * GetSlot, WriteChildren and CreateObject is the same, so a node read back from a stream exposes
 * its children at the same slot indexes. Copy and Builder can change only the constraint name and
 * the description sequence; the keywords and parentheses always come from the original node or
 * from OraEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

#pragma warning disable 219

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Only ReferencePartitioningDescSequence is optional; the other six members are checked for
    /// null when built through the internal constructors.
    /// </summary>
    public class OraReferencePartitioning : OraTablePartitioningClause
    {
        public readonly OraKeyword Partition;
        public readonly SqlKeyword By;
        public readonly SqlKeyword Reference;
        public readonly SqlPunctuator Lpar;
        public readonly SqlName ConstraintName;
        public readonly SqlPunctuator Rpar;
        /// <summary>
        /// An empty Option means the clause has no description sequence; it is not checked by
        /// MemberValidation.
        /// </summary>
        public readonly Option<OraReferencePartitioningDescSequence> ReferencePartitioningDescSequence;
        public const string NodeName = @"ReferencePartitioning";
        /// <summary>
        /// Cached by the Factory property the first time it is read.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Key the Serializer reports so this node type can be recognised in a serialized stream.
        /// </summary>
        private const long uniqueKey = 639276723778852064L;
        
        /// <summary>
        /// MemberValidation runs inside the argument list, so it throws before the protected
        /// constructor stores anything; because it either throws or returns true, the conditional
        /// always passes partition through. The trailing 0 only selects the protected overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraReferencePartitioning(OraKeyword partition, SqlKeyword by, SqlKeyword reference, SqlPunctuator lpar, SqlName constraintName, SqlPunctuator rpar, Option<OraReferencePartitioningDescSequence> referencePartitioningDescSequence) : this(MemberValidation(partition, by, reference, lpar, constraintName, rpar) ? partition : null, by, reference, lpar, constraintName, rpar, referencePartitioningDescSequence, 0)
        {
        }
        /// <summary>
        /// Reports the first null member in declaration order, so with both By and Rpar null the
        /// exception names "By". Returns true only so it can sit inside a constructor argument
        /// expression.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(OraKeyword partition, SqlKeyword by, SqlKeyword reference, SqlPunctuator lpar, SqlName constraintName, SqlPunctuator rpar)
        {
            var nullOrMissingMemberName = partition == null ? @"Partition" : by == null ? @"By" : reference == null ? @"Reference" : lpar == null ? @"Lpar" : constraintName == null ? @"ConstraintName" : rpar == null ? @"Rpar" : null;
            if (nullOrMissingMemberName != null)
            {
                throw new System.ArgumentNullException(nullOrMissingMemberName, @"OraReferencePartitioning must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Stores members without any null check; the Serializer uses this overload, so
        /// deserialized nodes are not validated.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraReferencePartitioning(OraKeyword partition, SqlKeyword by, SqlKeyword reference, SqlPunctuator lpar, SqlName constraintName, SqlPunctuator rpar, Option<OraReferencePartitioningDescSequence> referencePartitioningDescSequence, int __filler) : base(0)
        {
            this.Partition = partition;
            this.By = by;
            this.Reference = reference;
            this.Lpar = lpar;
            this.ConstraintName = constraintName;
            this.Rpar = rpar;
            this.ReferencePartitioningDescSequence = referencePartitioningDescSequence;
        }
        
        /// <summary>
        /// Same validation trick as the other internal constructor, but the node also records
        /// source location information.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraReferencePartitioning(OraKeyword partition, SqlKeyword by, SqlKeyword reference, SqlPunctuator lpar, SqlName constraintName, SqlPunctuator rpar, Option<OraReferencePartitioningDescSequence> referencePartitioningDescSequence, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(partition, by, reference, lpar, constraintName, rpar) ? partition : null, by, reference, lpar, constraintName, rpar, referencePartitioningDescSequence)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraReferencePartitioning(ref LocationInfo locationInfo, OraKeyword partition, SqlKeyword by, SqlKeyword reference, SqlPunctuator lpar, SqlName constraintName, SqlPunctuator rpar, Option<OraReferencePartitioningDescSequence> referencePartitioningDescSequence) : base(ref locationInfo, false)
        {
            this.Partition = partition;
            this.By = by;
            this.Reference = reference;
            this.Lpar = lpar;
            this.ConstraintName = constraintName;
            this.Rpar = rpar;
            this.ReferencePartitioningDescSequence = referencePartitioningDescSequence;
        }
        
        /// <summary>
        /// Lets derived types build a node carrying only a location, with the error flag chosen by
        /// the caller.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraReferencePartitioning(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraReferencePartitioning(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        /// <summary>
        /// Builds an error node with a location and no members; NodeFactory uses it for failed
        /// parses.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraReferencePartitioning(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        /// <summary>
        /// Wraps an existing PlainAtom instead of member fields.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraReferencePartitioning(PlainAtom node) : base(node)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.ReferencePartitioning;
            }
        }
        
        /// <summary>
        /// Slot indexes 0 to 5 are the fixed tokens and name in source order, and 6 is the optional
        /// description sequence; any other index throws, and the range must stay in step with
        /// SlotCount.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Partition);
                case 1:
                    return slot.Fill(this.By);
                case 2:
                    return slot.Fill(this.Reference);
                case 3:
                    return slot.Fill(this.Lpar);
                case 4:
                    return slot.Fill(this.ConstraintName);
                case 5:
                    return slot.Fill(this.Rpar);
                case 6:
                    // The Option fills the slot itself, which lets an absent sequence be reported
                    // differently from a present one.
                    return this.ReferencePartitioningDescSequence.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases handled in GetSlot.
                return 7;
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraReferencePartitioning, Builder> Factory
        {
            get
            {
                // Creates the NodeFactory lazily on first access and returns the cached one
                // afterwards.
                return OraReferencePartitioning.factory ?? (OraReferencePartitioning.factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// A null constraintName keeps the current name. The description sequence is a nullable
        /// Option so that leaving it unset keeps the current value, while passing an empty Option
        /// removes it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraReferencePartitioning Copy(SqlName constraintName = null, System.Nullable<Option<OraReferencePartitioningDescSequence>> referencePartitioningDescSequence = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraReferencePartitioning node = OraEmit.Instance.CreateReferencePartitioning(this.Partition, this.By, this.Reference, this.Lpar, constraintName ?? this.ConstraintName, this.Rpar, referencePartitioningDescSequence.HasValue ? referencePartitioningDescSequence.Value : this.ReferencePartitioningDescSequence);
            // Links the copy to this node, using the optional tracker token source.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Every child, the optional sequence included, goes through the replacer context
            // before a new node is emitted.
            return OraEmit.Instance.CreateReferencePartitioning(ctx.Apply(this.Partition), ctx.Apply(this.By), ctx.Apply(this.Reference), ctx.Apply(this.Lpar), ctx.Apply(this.ConstraintName), ctx.Apply(this.Rpar), ctx.Apply(this.ReferencePartitioningDescSequence));
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraReferencePartitioning, OraReferencePartitioning.Builder>
        {
            /// <summary>
            /// Error nodes from a location use the constructor that sets the error flag.
            /// </summary>
            protected override OraReferencePartitioning CreateErrorNode(ref LocationInfo location)
            {
                return new OraReferencePartitioning(ref location);
            }
            
            protected override OraReferencePartitioning CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraReferencePartitioning(text);
            }
            
            /// <summary>
            /// Starts a builder seeded from an existing node, so unchanged members are taken from
            /// it.
            /// </summary>
            public override OraReferencePartitioning.Builder CreateBuilder(OraReferencePartitioning node)
            {
                return new OraReferencePartitioning.Builder(node);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraReferencePartitioning>
        {
            public override long Key
            {
                get
                {
                    return OraReferencePartitioning.uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the six required children in slot order and then lets the Option write
            /// itself; CreateObject depends on this exact order.
            /// </summary>
            protected override void WriteChildren(OraReferencePartitioning node, SerializerContext ctx)
            {
                ctx.Write(node.Partition);
                ctx.Write(node.By);
                ctx.Write(node.Reference);
                ctx.Write(node.Lpar);
                ctx.Write(node.ConstraintName);
                ctx.Write(node.Rpar);
                node.ReferencePartitioningDescSequence.Serialize(ctx);
            }
            
            protected override OraReferencePartitioning CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so each ctx.Read() matches the child
                // written at the same position in WriteChildren.
                return new OraReferencePartitioning((OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), Option<OraReferencePartitioningDescSequence>.Read(ctx), 0);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraReferencePartitioning>
        {
            /// <summary>
            /// Only the name and the description sequence are editable; the builder has no fields
            /// for the keywords and parentheses.
            /// </summary>
            Member<SqlName> constraintName;
            Member<OraReferencePartitioningDescSequence> referencePartitioningDescSequence;
            
            /// <summary>
            /// Copies the origin's constraint name, and its description sequence only when one is
            /// present, leaving that member unset otherwise.
            /// </summary>
            public Builder(OraReferencePartitioning origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.constraintName.Value = origin.ConstraintName;
                    if (origin.ReferencePartitioningDescSequence.HasValue)
                    {
                        this.referencePartitioningDescSequence.Value = origin.ReferencePartitioningDescSequence.Value;
                    }
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return OraConstants.ReferencePartitioning;
                }
            }
            
            public SqlName ConstraintName
            {
                get
                {
                    return this.constraintName.Value;
                }
                set
                {
                    // Rejects null because the constraint name is required, unlike the description
                    // sequence setter, which accepts null.
                    this.constraintName.SetValue(value ?? throw new System.ArgumentNullException("value", "ConstraintName value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Returns a nested builder for the name, created through the given factory and held in
            /// the constraintName member.
            /// </summary>
            public TBuilder GetConstraintNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return base.GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.constraintName);
            }
            
            public void SetConstraintNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.constraintName.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlName> GetConstraintNameSlot()
            {
                // The proxy reaches the field by reference, so writes through it change this
                // builder's member.
                return BaseBuilder.CreateMemberProxy(this, (builder => ref builder.constraintName));
            }
            
            public OraReferencePartitioningDescSequence ReferencePartitioningDescSequence
            {
                get
                {
                    return this.referencePartitioningDescSequence.Value;
                }
                set
                {
                    this.referencePartitioningDescSequence.SetValue(value, this);
                }
            }
            
            /// <summary>
            /// Works like GetConstraintNameBuilder, but for the optional description sequence
            /// member.
            /// </summary>
            public TBuilder GetReferencePartitioningDescSequenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraReferencePartitioningDescSequence where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return base.GetBuilder<OraReferencePartitioningDescSequence, TNode, TBuilder>(factory, ref this.referencePartitioningDescSequence);
            }
            
            public OraReferencePartitioningDescSequence.Builder GetReferencePartitioningDescSequenceBuilder()
            {
                // Convenience overload that uses the sequence node type's own factory.
                return this.GetReferencePartitioningDescSequenceBuilder(OraReferencePartitioningDescSequence.Factory);
            }
            
            public void SetReferencePartitioningDescSequenceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraReferencePartitioningDescSequence
            {
                this.referencePartitioningDescSequence.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Slot access for the description sequence, writing through to this builder's field by
            /// reference.
            /// </summary>
            public MemberProxy<OraReferencePartitioningDescSequence> GetReferencePartitioningDescSequenceSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, (builder => ref builder.referencePartitioningDescSequence));
            }
            
            /// <summary>
            /// A nested builder, if set, takes precedence over a directly assigned value for the
            /// description sequence.
            /// </summary>
            protected override OraReferencePartitioning BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, the result is a Copy of it, so the keywords and parentheses
                    // of the origin are kept and the copy is tracked with this builder's token.
                    return this.Origin.Copy(this.constraintName.GetValue(), Zenletia.Common.AST.Option.New<OraReferencePartitioningDescSequence>(this.referencePartitioningDescSequence.Builder?.Build() ?? this.referencePartitioningDescSequence.Value), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, OraEmit supplies the fixed tokens and the builder's
                    // comments are attached.
                    return OraEmit.Instance.ReferencePartitioning(this.constraintName.GetValue(), this.referencePartitioningDescSequence.Builder?.Build() ?? this.referencePartitioningDescSequence.Value, this.Comments);
                }
                catch(System.ArgumentNullException argumentNullException)
                {
                    // A null required member, such as a constraint name never set, surfaces as an
                    // ArgumentNullException and is rethrown as the builder's missing-member
                    // exception.
                    throw this.GetMissingMemberException(argumentNullException);
                }
            }
        }
    }
}
