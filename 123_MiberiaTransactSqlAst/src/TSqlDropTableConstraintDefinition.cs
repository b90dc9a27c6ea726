/*
 * Defines the T-SQL syntax-tree node for dropping a table constraint, which extends the ANSI node
 * with two optional members, IfExists and WithIndexOption, alongside the inherited Constraint
 * keyword, ConstraintName list and DropBehavior. Members are readonly and set only by
 * constructors. Changes go through Copy, Replace or the nested Builder, and each of these produces
 * a new node through TSqlEmit. The five children keep one fixed order: Constraint, IfExists,
 * ConstraintName, WithIndexOption, DropBehavior. GetSlot, the Serializer's write and read paths
 * and the constructor parameters all repeat that order and must stay in step. Error nodes built
 * from a location or from raw text come from the private NodeFactory.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlDropTableConstraintDefinition : SqlDropTableConstraintDefinition
    {
        /// <summary>
        /// Each After attribute names the member this field sits behind, and that placement matches
        /// the slot order used by GetSlot and the Serializer.
        /// </summary>
        [Compound.After("Constraint")]
        public readonly Option<SqlIfNotExists> IfExists;
        [Compound.After("ConstraintName")]
        public readonly Option<TSqlWithIndexOption> WithIndexOption;

        public const string NodeName = "DropTableConstraintDefinition";

        /// <summary>
        /// Returned as the nested Serializer's Key and used nowhere else in this class.
        /// </summary>
        private const long uniqueKey = 639276723842066788L;

        /// <summary>
        /// Constructors read this field, so its initializer, which reads
        /// TSqlLanguageServices.InitToken, is certain to have run before any node exists.
        /// </summary>
        static readonly Nil InitToken = TSqlLanguageServices.InitToken;
        
        /// <summary>
        /// Validation runs inside the constructor-initializer argument, so a null Constraint or
        /// ConstraintName throws before the base constructor runs. The ternary always yields
        /// constraint, because MemberValidation either throws or returns true. The trailing 0
        /// selects the protected overload below, which does no checking of its own.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlDropTableConstraintDefinition(SqlKeyword constraint, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> constraintName, Option<TSqlWithIndexOption> withIndexOption, Option<SqlDropBehavior> dropBehavior) : this(MemberValidation(constraint, constraintName) ? constraint : null, ifExists, constraintName, withIndexOption, dropBehavior, 0) { }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword constraint, Sequence<SqlName, SqlComma> constraintName) {
            // Constraint is tested first, so when both members are null the exception names only
            // Constraint. IfExists, WithIndexOption and DropBehavior are Option structs and cannot
            // be null, which is why they are not checked.
            var nullMemberName = constraint is null ? nameof(Constraint) : constraintName is null ? nameof(ConstraintName) : null;
            if (nullMemberName != null)
                throw new ArgumentNullException(nullMemberName, $"{nameof(TSqlDropTableConstraintDefinition)} must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The unused __filler parameter only sets this overload apart from the internal one, which
        /// has the same leading parameters. Serializer.CreateObject calls it directly, so
        /// deserialized nodes skip MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlDropTableConstraintDefinition(SqlKeyword constraint, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> constraintName, Option<TSqlWithIndexOption> withIndexOption, Option<SqlDropBehavior> dropBehavior, int __filler) : base(constraint, constraintName, dropBehavior, 0) {
            _ = InitToken;
            IfExists = ifExists;
            WithIndexOption = withIndexOption;
        }
        
        /// <summary>
        /// Performs the same null check as the first constructor but forwards the source location
        /// to the base. The protected overload takes the location as its first parameter, which
        /// keeps the two signatures apart.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlDropTableConstraintDefinition(SqlKeyword constraint, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> constraintName, Option<TSqlWithIndexOption> withIndexOption, Option<SqlDropBehavior> dropBehavior, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(constraint, constraintName) ? constraint : null, ifExists, constraintName, withIndexOption, dropBehavior) { }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlDropTableConstraintDefinition(ref LocationInfo locationInfo, SqlKeyword constraint, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> constraintName, Option<TSqlWithIndexOption> withIndexOption, Option<SqlDropBehavior> dropBehavior) : base(ref locationInfo, constraint, constraintName, dropBehavior) {
            _ = InitToken;
            IfExists = ifExists;
            WithIndexOption = withIndexOption;
        }
        
        /// <summary>
        /// Error-node constructors pass only the location, text or atom to the base. IfExists and
        /// WithIndexOption keep their default Option values.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlDropTableConstraintDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
            _ = InitToken;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlDropTableConstraintDefinition(Sequence<PlainAtom> text) : base(text) {
            _ = InitToken;
        }
        
        /// <summary>
        /// Always marks the node as an error by passing true; NodeFactory.CreateErrorNode uses this
        /// for location-based error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlDropTableConstraintDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
            _ = InitToken;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlDropTableConstraintDefinition(PlainAtom node) : base(node) {
            _ = InitToken;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Builder.TypeId returns the same constant, so the node and its builder report one
                // type.
                return TSqlConstants.DropTableConstraintDefinition;
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Valid indexes run from 0 to 4, matching SlotCount. Adding a child needs a new case
            // here, a larger SlotCount, and matching changes in the Serializer, Replace, Copy and
            // the Builder. Constraint is a plain node filled through slot.Fill, while the Option
            // and Sequence members fill the slot themselves.
            switch(index)
            {
                case 0:
                    return slot.Fill(Constraint);
                case 1:
                    return IfExists.Fill(ref slot);
                case 2:
                    return ConstraintName.Fill(ref slot);
                case 3:
                    return WithIndexOption.Fill(ref slot);
                case 4:
                    return DropBehavior.Fill(ref slot);
                default:
                    // Any index outside 0 to 4, negative ones included, throws.
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 5;
            }
        }
        
        /// <summary>
        /// Exported as an ISerializerDelegate through MEF composition, so it is found by discovery
        /// rather than referenced by name.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlDropTableConstraintDefinition>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(TSqlDropTableConstraintDefinition node, SerializerContext ctx)
            {
                // This write order must match the read order in CreateObject exactly. Swapping two
                // lines would make each value be read back into the wrong member.
                ctx.Write(node.Constraint);
                node.IfExists.Serialize(ctx);
                node.ConstraintName.Serialize<SqlName, SqlComma>(ctx);
                node.WithIndexOption.Serialize(ctx);
                node.DropBehavior.Serialize(ctx);
            }
            
            protected override TSqlDropTableConstraintDefinition CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the reads follow the written order. The
                // cast throws InvalidCastException if the first stored node is not a SqlKeyword.
                return new TSqlDropTableConstraintDefinition((SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), Sequence<SqlName, SqlComma>.Read(ctx), Option<TSqlWithIndexOption>.Read(ctx), Option<SqlDropBehavior>.Read(ctx), 0);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlDropTableConstraintDefinition, Builder>
        {
            protected override TSqlDropTableConstraintDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlDropTableConstraintDefinition(ref location);
            }
            
            protected override TSqlDropTableConstraintDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlDropTableConstraintDefinition(text);
            }
            
            public override Builder CreateBuilder(TSqlDropTableConstraintDefinition node)
            {
                return new Builder(node);
            }
        }
        private static NodeFactory factory;
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<TSqlDropTableConstraintDefinition, Builder> Factory
        {
            get
            {
                // The factory is created on the first read of this property and reused on later
                // reads.
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// A null argument keeps the current value, while a non-null Option replaces it even when
        /// empty. For example, passing an empty Option for withIndexOption drops that member, but
        /// omitting the argument keeps it. Constraint cannot be changed here and always comes from
        /// this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlDropTableConstraintDefinition Copy(Option<SqlIfNotExists>? ifExists = null, Sequence<SqlName, SqlComma> constraintName = null, Option<TSqlWithIndexOption>? withIndexOption = null, Option<SqlDropBehavior>? dropBehavior = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateDropTableConstraintDefinition(this.Constraint, ifExists ?? this.IfExists, constraintName ?? this.ConstraintName, withIndexOption ?? this.WithIndexOption, dropBehavior ?? this.DropBehavior);
            // Links the copy to trackerTokenSource; BuildImpl passes its CopyTrackerToken here.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply in slot order and a fresh node is emitted, so this
            // node is left unchanged.
            return TSqlEmit.Instance.CreateDropTableConstraintDefinition(ctx.Apply<SqlKeyword>(Constraint), ctx.Apply<SqlIfNotExists>(IfExists), ctx.Apply<SqlName, SqlComma>(ConstraintName), ctx.Apply<TSqlWithIndexOption>(WithIndexOption), ctx.Apply<SqlDropBehavior>(DropBehavior));
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TSqlLanguageServices.Instance;
            }
        }
        
        /// <summary>
        /// Collects member values or child builders and turns them into a node in BuildImpl. When
        /// created from an existing node, it starts from that node's values and builds the result
        /// as a Copy of it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlDropTableConstraintDefinition>
        {
            /// <summary>
            /// Each Member field can hold either a finished node or a child builder. ConstraintName
            /// instead uses a plain sequence plus an optional SequenceBuilder.
            /// </summary>
            BaseBuilder.Member<SqlIfNotExists> ifExists;
            Sequence<SqlName, SqlComma> constraintName;
            SequenceBuilder<SqlName, SqlComma> constraintNameBuilder;
            BaseBuilder.Member<TSqlWithIndexOption> withIndexOption;
            BaseBuilder.Member<SqlDropBehavior> dropBehavior;
            
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Builder(TSqlDropTableConstraintDefinition origin = null) : base(origin) {
                // Optional members are copied only when present, so an absent Option leaves the
                // Member field at its default. ConstraintName is always copied, even if it is
                // null.
                if (origin != null) {
                    if (origin.IfExists.HasValue)
                        this.ifExists.Value = origin.IfExists.Value;
                    this.constraintName = origin.ConstraintName;
                    if (origin.WithIndexOption.HasValue)
                        this.withIndexOption.Value = origin.WithIndexOption.Value;
                    if (origin.DropBehavior.HasValue)
                        this.dropBehavior.Value = origin.DropBehavior.Value;
                }
            }
            
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override int TypeId {
                get {
                    return TSqlConstants.DropTableConstraintDefinition;
                }
            }
            
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public SqlIfNotExists IfExists
            {
                get
                {
                    return this.ifExists.Value;
                }
                set
                {
                    this.ifExists.SetValue(value, this);
                }
            }
            
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref this.ifExists);
            }
            
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists {
                this.ifExists.SetBuilder(builder, this);
            }
            
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public MemberProxy<SqlIfNotExists> GetIfExistsSlot() {
                return CreateMemberProxy(this, x => ref x.ifExists);
            }
            
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public SequenceBuilder<SqlName, SqlComma> ConstraintNameBuilder
            {
                get
                {
                    // The sequence builder is created on first access from the current
                    // constraintName. After that, BuildImpl prefers its Build result over the
                    // stored sequence.
                    return this.constraintNameBuilder ?? (this.constraintNameBuilder = this.CreateSequenceBuilder(this.constraintName));
                }
            }
            
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Sequence<SqlName, SqlComma> ConstraintName
            {
                get
                {
                    return this.constraintName;
                }
                set
                {
                    // Assigning a sequence discards any earlier sequence builder, so BuildImpl
                    // uses this value rather than a stale builder.
                    this.constraintName = value;
                    SetModified();
                    this.constraintNameBuilder = null;
                }
            }
            
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public TSqlWithIndexOption WithIndexOption
            {
                get
                {
                    return this.withIndexOption.Value;
                }
                set
                {
                    this.withIndexOption.SetValue(value, this);
                }
            }
            
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public TBuilder GetWithIndexOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlWithIndexOption where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder<TSqlWithIndexOption, TNode, TBuilder>(factory, ref this.withIndexOption);
            }
            
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public TSqlWithIndexOption.Builder GetWithIndexOptionBuilder() {
                // A shortcut that uses TSqlWithIndexOption.Factory. IfExists and DropBehavior have
                // only the overload that takes a factory argument.
                return GetWithIndexOptionBuilder<TSqlWithIndexOption, TSqlWithIndexOption.Builder>(TSqlWithIndexOption.Factory);
            }
            
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public void SetWithIndexOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlWithIndexOption {
                this.withIndexOption.SetBuilder(builder, this);
            }
            
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public MemberProxy<TSqlWithIndexOption> GetWithIndexOptionSlot() {
                return CreateMemberProxy(this, x => ref x.withIndexOption);
            }
            
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public SqlDropBehavior DropBehavior
            {
                get
                {
                    return this.dropBehavior.Value;
                }
                set
                {
                    this.dropBehavior.SetValue(value, this);
                }
            }
            
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public TBuilder GetDropBehaviorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDropBehavior where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder<SqlDropBehavior, TNode, TBuilder>(factory, ref this.dropBehavior);
            }
            
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public void SetDropBehaviorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDropBehavior {
                this.dropBehavior.SetBuilder(builder, this);
            }
            
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public MemberProxy<SqlDropBehavior> GetDropBehaviorSlot() {
                return CreateMemberProxy(this, x => ref x.dropBehavior);
            }
            
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override TSqlDropTableConstraintDefinition BuildImpl() {
                // Each member prefers its child builder's Build result over its stored value. With
                // an Origin, the result is a Copy, so the Origin's Constraint keyword is kept. The
                // member values are wrapped in Option.New, which makes every argument non-null, so
                // Copy takes each member from the builder rather than from Origin.
                if (this.Origin != null) {
                    return this.Origin.Copy(ifExists: Option.New(this.ifExists.Builder?.Build() ?? this.ifExists.Value), constraintName: this.constraintNameBuilder?.Build() ?? this.constraintName, withIndexOption: Option.New(this.withIndexOption.Builder?.Build() ?? this.withIndexOption.Value), dropBehavior: Option.New(this.dropBehavior.Builder?.Build() ?? this.dropBehavior.Value), trackerTokenSource: CopyTrackerToken);
                } else {
                    try {
                        // Without an Origin, Constraint is not passed to TSqlEmit and Comments are
                        // attached. This path is the only one guarded for missing members.
                        return TSqlEmit.Instance.DropTableConstraintDefinition(this.ifExists.Builder?.Build() ?? this.ifExists.Value, this.constraintNameBuilder?.Build() ?? this.constraintName, this.withIndexOption.Builder?.Build() ?? this.withIndexOption.Value, this.dropBehavior.Builder?.Build() ?? this.dropBehavior.Value, Comments);
                    } catch (ArgumentNullException e) {
                        // An ArgumentNullException raised while building is rethrown through
                        // GetMissingMemberException rather than passed on unchanged.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
