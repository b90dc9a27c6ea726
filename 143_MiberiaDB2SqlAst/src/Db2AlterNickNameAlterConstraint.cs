/*
 * An immutable syntax-tree node for a DB2 ALTER NICKNAME clause that alters a constraint. It holds
 * four children: the ALTER keyword, a unique specification, a constraint name and a sequence of
 * constraint characteristics. The internal constructors reject null children and then delegate to
 * protected constructors that only assign fields, while the other constructors build error nodes
 * from a location or raw text and leave the children unset. The base class walks the children
 * through SlotCount and GetSlot in a fixed order, and the nested Serializer writes and reads them
 * in that same order. The nested Builder collects mutable values and produces a node either by
 * copying an origin node or by calling Db2Emit.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.DB2.Sql.Ast
{
    
    public class Db2AlterNickNameAlterConstraint : Db2AlterNicknameRequiredStatements
    {
        /// <summary>
        ///   ALTER
        /// </summary>
        public readonly SqlKeyword Alter;
        /// <summary>
        /// Child in slot 1. Unlike Alter, Copy and Builder can replace it.
        /// </summary>
        public readonly SqlUniqueSpecification KeywordSpecification;
        public readonly SqlName ConstraintName;
        /// <summary>
        /// Child in slot 3. GetSlot and the Serializer handle it through the sequence's own Fill
        /// and Serialize methods rather than slot.Fill and ctx.Write.
        /// </summary>
        public readonly Sequence<ISqlConstraintCharacteristics> ConstraintAlteration;
        
        public const string NodeName = "AlterNickNameAlterConstraint";
        
        /// <summary>
        /// Cached NodeFactory, created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Returned as Serializer.Key, so the serialization layer can tell this node type apart
        /// from others.
        /// </summary>
        private const long uniqueKey = 639276723740029366L;
        
        
        /// <summary>
        /// The ternary runs MemberValidation only for its throwing side effect. If any child is
        /// null it throws; otherwise it returns true, so alter passes through unchanged. The
        /// trailing 0 selects the protected overload that assigns the fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2AlterNickNameAlterConstraint(SqlKeyword alter, SqlUniqueSpecification keywordSpecification, SqlName constraintName, Sequence<ISqlConstraintCharacteristics> constraintAlteration) : this(MemberValidation(alter, keywordSpecification, constraintName, constraintAlteration) ? alter : null, keywordSpecification, constraintName, constraintAlteration, 0) {
        }
        
        /// <summary>
        /// Checks run in field order, so when several members are null only the first one is named,
        /// e.g. null alter and null constraintName reports "Alter". The method never returns false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlUniqueSpecification keywordSpecification, SqlName constraintName, Sequence<ISqlConstraintCharacteristics> constraintAlteration) {
            if (alter is null) {
                throw new ArgumentNullException("Alter", "Db2AlterNickNameAlterConstraint must not contain null members.");
            }
            else if (keywordSpecification is null) {
                throw new ArgumentNullException("KeywordSpecification", "Db2AlterNickNameAlterConstraint must not contain null members.");
            }
            else if (constraintName is null) {
                throw new ArgumentNullException("ConstraintName", "Db2AlterNickNameAlterConstraint must not contain null members.");
            }
            else if (constraintAlteration is null) {
                throw new ArgumentNullException("ConstraintAlteration", "Db2AlterNickNameAlterConstraint must not contain null members.");
            }
            else {
                return true;
            }
        }
        
        /// <summary>
        /// __filler exists only to give this overload a different signature from the validating
        /// one. It assigns without checking, so both the validating constructor and
        /// Serializer.CreateObject reach the fields through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AlterNickNameAlterConstraint(SqlKeyword alter, SqlUniqueSpecification keywordSpecification, SqlName constraintName, Sequence<ISqlConstraintCharacteristics> constraintAlteration, int __filler) : base(0) {
            
            this.Alter = alter;
            this.KeywordSpecification = keywordSpecification;
            this.ConstraintName = constraintName;
            this.ConstraintAlteration = constraintAlteration;
        }
        
        /// <summary>
        /// Uses the same validate-then-delegate ternary as the constructor above, but also carries
        /// a source location. The location is passed by ref to the overload that takes it as its
        /// first parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2AlterNickNameAlterConstraint(SqlKeyword alter, SqlUniqueSpecification keywordSpecification, SqlName constraintName, Sequence<ISqlConstraintCharacteristics> constraintAlteration, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(alter, keywordSpecification, constraintName, constraintAlteration) ? alter : null, keywordSpecification, constraintName, constraintAlteration) {
        }
        
        /// <summary>
        /// Passes false for the flag that the isError overload below forwards under the name
        /// isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AlterNickNameAlterConstraint(ref LocationInfo locationInfo, SqlKeyword alter, SqlUniqueSpecification keywordSpecification, SqlName constraintName, Sequence<ISqlConstraintCharacteristics> constraintAlteration) : base(ref locationInfo, false) {
            
            this.Alter = alter;
            this.KeywordSpecification = keywordSpecification;
            this.ConstraintName = constraintName;
            this.ConstraintAlteration = constraintAlteration;
        }
        
        /// <summary>
        /// No children are assigned, so all four fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AlterNickNameAlterConstraint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal Db2AlterNickNameAlterConstraint(Sequence<PlainAtom> text) : base(text) {
        }
        
        /// <summary>
        /// Passes true for isError and leaves every child null. NodeFactory uses this to create
        /// error nodes from a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2AlterNickNameAlterConstraint(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        
        /// <summary>
        /// Wraps a PlainAtom; the children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AlterNickNameAlterConstraint(PlainAtom node) : base(node) {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return Db2Constants.AlterNickNameAlterConstraint;
            }
        }
        
        /// <summary>
        /// Maps a slot index to a child in the same order the Serializer uses, e.g. index 2 yields
        /// ConstraintName. Any index outside 0–3, including negative ones, throws
        /// ArgumentException, which matches a SlotCount of 4.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0:
                    return slot.Fill(this.Alter);
                case 1:
                    return slot.Fill(this.KeywordSpecification);
                case 2:
                    return slot.Fill(this.ConstraintName);
                case 3:
                    return this.ConstraintAlteration.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 4;
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Factory<Db2AlterNickNameAlterConstraint, Db2AlterNickNameAlterConstraint.Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Alter is not a parameter, so a copy always keeps this node's ALTER keyword. A null or
        /// default argument falls back to the current value through ??, so Copy cannot clear a
        /// member. For example, Copy(constraintName: n) yields a node with n and the other three
        /// children taken from this one. The new node is registered through TrackCopy with the
        /// given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2AlterNickNameAlterConstraint Copy(SqlUniqueSpecification keywordSpecification = default, SqlName constraintName = default, Sequence<ISqlConstraintCharacteristics> constraintAlteration = default, ICopyTrackerTokenSource trackerTokenSource = default) {
            var result = Db2Emit.Instance.CreateAlterNickNameAlterConstraint(this.Alter, keywordSpecification ?? this.KeywordSpecification, constraintName ?? this.ConstraintName, constraintAlteration ?? this.ConstraintAlteration);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Each child, including Alter, goes through ctx.Apply before Db2Emit rebuilds the node.
        /// That lets a replacement reach the keyword, which Copy cannot change.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return Db2Emit.Instance.CreateAlterNickNameAlterConstraint(
                ctx.Apply(this.Alter),
                ctx.Apply(this.KeywordSpecification),
                ctx.Apply(this.ConstraintName),
                ctx.Apply(this.ConstraintAlteration));
        }
        
        /// <summary>
        /// Supplies error nodes built from a location or from raw text, and builders seeded with an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2AlterNickNameAlterConstraint, Db2AlterNickNameAlterConstraint.Builder> {
            
            protected override Db2AlterNickNameAlterConstraint CreateErrorNode(ref LocationInfo location) {
                return new Db2AlterNickNameAlterConstraint(ref location);
            }
            
            protected override Db2AlterNickNameAlterConstraint CreateErrorNode(Sequence<PlainAtom> text) {
                return new Db2AlterNickNameAlterConstraint(text);
            }
            
            public override Builder CreateBuilder(Db2AlterNickNameAlterConstraint node) {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// The MEF Export attribute registers this class as an ISerializerDelegate so composition
        /// can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2AlterNickNameAlterConstraint> {
            
            public override long Key {
                get {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// The write order of Alter, KeywordSpecification, ConstraintName and then the sequence
            /// must match the read order in CreateObject, or the children would be cast to the
            /// wrong types.
            /// </summary>
            protected override void WriteChildren(Db2AlterNickNameAlterConstraint node, SerializerContext ctx) {
                ctx.Write(node.Alter);
                ctx.Write(node.KeywordSpecification);
                ctx.Write(node.ConstraintName);
                node.ConstraintAlteration.Serialize(ctx);
            }
            
            protected override Db2AlterNickNameAlterConstraint CreateObject(SerializerContext ctx) {
                // Calls the unvalidated constructor (filler 0), so null children read from the
                // stream are not rejected here.
                return new Db2AlterNickNameAlterConstraint(((SqlKeyword)(ctx.Read())), ((SqlUniqueSpecification)(ctx.Read())), ((SqlName)(ctx.Read())), Sequence<ISqlConstraintCharacteristics>.Read(ctx), 0);
            }
        }
        
        /// <summary>
        /// Keeps no state for Alter. A built node either takes Alter from Origin through Copy or
        /// comes from Db2Emit.AlterNickNameAlterConstraint, which is given no keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2AlterNickNameAlterConstraint> {
            
            // State
            private BaseBuilder.Member<SqlUniqueSpecification> keywordSpecification;
            
            private BaseBuilder.Member<SqlName> constraintName;
            
            private Sequence<ISqlConstraintCharacteristics> constraintAlteration;
            
            // Builders
            private SequenceBuilder<ISqlConstraintCharacteristics> constraintAlterationBuilder;
            
            /// <summary>
            /// When origin is null, all members start unset and must be supplied before BuildImpl
            /// can produce a node.
            /// </summary>
            public Builder(Db2AlterNickNameAlterConstraint origin = default) : base(origin) {
                if ((origin is not null)) {
                    this.keywordSpecification.Value = origin.KeywordSpecification;
                    this.constraintName.Value = origin.ConstraintName;
                    this.constraintAlteration = origin.ConstraintAlteration;
                }
            }
            
            public override int TypeId {
                get {
                    return Db2Constants.AlterNickNameAlterConstraint;
                }
            }
            
            public SqlUniqueSpecification KeywordSpecification {
                get {
                    return this.keywordSpecification.Value;
                }
                set {
                    // Rejects null, so once set, a member can only be replaced, never cleared.
                    this.keywordSpecification.SetValue(value ?? throw new ArgumentNullException("value", "KeywordSpecification value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Returns a nested builder for this member, created through the given factory and
            /// stored in the member's state.
            /// </summary>
            public TBuilder GetKeywordSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlUniqueSpecification where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder<SqlUniqueSpecification, TNode, TBuilder>(factory, ref this.keywordSpecification);
            }
            
            public void SetKeywordSpecificationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUniqueSpecification {
                this.keywordSpecification.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlUniqueSpecification> GetKeywordSpecificationSlot() {
                // The static lambda returns a reference to the field, so the proxy reads and
                // writes the builder's own state rather than a copy.
                return CreateMemberProxy<Builder, SqlUniqueSpecification>(this, static (builder) => ref builder.keywordSpecification);
            }
            
            public SqlName ConstraintName {
                get {
                    return this.constraintName.Value;
                }
                set {
                    this.constraintName.SetValue(value ?? throw new ArgumentNullException("value", "ConstraintName value can't be null."), this);
                }
            }
            
            public TBuilder GetConstraintNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.constraintName);
            }
            
            public void SetConstraintNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
                this.constraintName.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlName> GetConstraintNameSlot() {
                return CreateMemberProxy<Builder, SqlName>(this, static (builder) => ref builder.constraintName);
            }
            
            /// <summary>
            /// Created lazily from the current sequence. Once it exists, BuildImpl uses its built
            /// result instead of the constraintAlteration field.
            /// </summary>
            public SequenceBuilder<ISqlConstraintCharacteristics> ConstraintAlterationBuilder {
                get {
                    return this.constraintAlterationBuilder ?? (this.constraintAlterationBuilder = this.CreateSequenceBuilder(this.constraintAlteration));
                }
            }
            
            public Sequence<ISqlConstraintCharacteristics> ConstraintAlteration {
                get {
                    return this.constraintAlteration;
                }
                // Discards any existing sequence builder so its edits cannot override the value
                // just assigned, and marks the builder modified.
                set {
                    this.constraintAlteration = value;
                    SetModified();
                    this.constraintAlterationBuilder = null;
                }
            }
            
            /// <summary>
            /// With an Origin, the node is built through Copy, so any member whose GetValue is null
            /// falls back to the origin's value and Alter comes from the origin. Without an Origin,
            /// Db2Emit builds the node, and an ArgumentNullException raised for an unset member is
            /// turned into the builder's missing-member exception.
            /// </summary>
            protected override Db2AlterNickNameAlterConstraint BuildImpl() {
                if ((this.Origin is not null)) {
                    return this.Origin.Copy(this.keywordSpecification.GetValue(), this.constraintName.GetValue(), this.constraintAlterationBuilder?.Build() ?? this.constraintAlteration, this.CopyTrackerToken);
                }
                try {
                    return Db2Emit.Instance.AlterNickNameAlterConstraint(this.keywordSpecification.GetValue(), this.constraintName.GetValue(), this.constraintAlterationBuilder?.Build() ?? this.constraintAlteration, this.Comments);
                }
                catch (ArgumentNullException e) {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
