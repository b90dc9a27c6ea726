namespace Miberia.GP.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    
    /// <summary>
    /// <para>This file defines the GPAlterTableAlterPartition node.</para>
    /// <para>GPAlterTableAlterPartition inherits from: <br />
    ///   <seealso cref="Miberia.AnsiSql.AST.SqlAlterTableAction" /> <br />
    /// </para>
    /// <para>Productions where it is used:<br />
    /// <font face="Courier New">AlterTableAction:<br />
    ///    AlterTableAlterPartition | GPSqlAlterTableAction ;</font><br />
    /// </para>
    /// </summary>
    public class GPAlterTableAlterPartition : SqlAlterTableAction, IGPAst
    {
        
        // All children as public readonly fields (only some children may have been flagged public)        
        
        /// <summary>
        /// 
        /// Children Description:
        ///      The 'AlterPartition' child.
        /// 
        /// Production where it is used:
        /// <font face="Courier New">AlterTableAlterPartition:<br />
        ///    alterPartition=GPAlterPartition? action=GPPartitionAction ;</font><br />
        /// 
        /// </summary>
        public readonly Option<GPAlterPartition> AlterPartition;
        
        /// <summary>
        /// 
        /// Children Description:
        ///      The 'Action' child.
        /// 
        /// Production where it is used:
        /// <font face="Courier New">AlterTableAlterPartition:<br />
        ///    alterPartition=GPAlterPartition? action=GPPartitionAction ;</font><br />
        /// 
        /// </summary>
        public readonly GPPartitionAction Action;
        
        /// <summary>
        /// The name identifying a node of this type.
        /// </summary>
        public const string NodeName = "AlterTableAlterPartition";
        /// <summary>
        /// Read by every constructor so the static constructor, and with it the language
        /// registration, runs before any node of this type exists.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Validates members are not null, throwing an exception compromised otherwise.
        /// <param name="action">The value being validated.</param>
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(GPPartitionAction action) {
            // Only Action is checked: AlterPartition is an Option and may be legitimately empty,
            // matching the optional element in the production.
            string arg;
            if (action == default(GPPartitionAction)) {
                arg = "Action";
            }
            else {
                arg = null;
            }
            if (arg != null) {
                throw new System.ArgumentNullException(arg, "GPAlterTableAlterPartition must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// <para>
        /// GPAlterTableAlterPartition class constructor. Used internally by the <see cref="Factory"/>.
        /// </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPAlterTableAlterPartition(Option<GPAlterPartition> alterPartition, GPPartitionAction action) : this(MemberValidation(action) ? alterPartition : default, action, 0) { }

        [ExcludeFromCodeCoverage]
        internal GPAlterTableAlterPartition(Option<GPAlterPartition> alterPartition, GPPartitionAction action, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(action) ? alterPartition : default, action) { }

        [ExcludeFromCodeCoverage]
        protected GPAlterTableAlterPartition(Option<GPAlterPartition> alterPartition,GPPartitionAction action, int __filler)
                : base(0) {
            _ = InitToken;
            this.AlterPartition = alterPartition;
            this.Action = action;
        }
        /// <summary>
        /// <para>
        /// GPAlterTableAlterPartition class constructor. Used internally by the <see cref="Factory"/>.
        /// </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPAlterTableAlterPartition(ref LocationInfo locationInfo,Option<GPAlterPartition> alterPartition,GPPartitionAction action)
                : base(ref locationInfo,false) {
            _ = InitToken;
            this.AlterPartition = alterPartition;
            this.Action = action;
        }
        
        /// <summary>
        /// <para>
        /// GPAlterTableAlterPartition class constructor. Used internally by the <see cref="Factory"/>.
        /// </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPAlterTableAlterPartition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
            _ = InitToken;
        }
        
        /// <summary>
        /// <para>
        /// GPAlterTableAlterPartition class constructor. Used internally by the compiler.
        /// </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal GPAlterTableAlterPartition(Sequence<PlainAtom> text) : base(text) {
            _ = InitToken;
        }
        /// <summary>
        /// <para>
        /// GPAlterTableAlterPartition class constructor. Used internally by the compiler.
        /// </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal GPAlterTableAlterPartition(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
            _ = InitToken;
        }
        
        /// <summary>
        /// <para>
        /// GPAlterTableAlterPartition class constructor. Used internally by the <see cref="SourceModel"/>.
        /// </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPAlterTableAlterPartition(PlainAtom node) : base(node) {
            _ = InitToken;
        }
        
        /// <summary>
        /// <para>Gets the corresponding identifier.</para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return GPConstants.AlterTableAlterPartition;
            }
        }
        
        /// <summary>
        /// <para>Clears and fills a slot with the <see cref="GPAlterTableAlterPartition" />'s member at the provided index.</para>
        /// </summary>
        /// <param name="index">The index on the children of this node.</param>
        /// <param name="slot">The slot to fill.</param>
        /// <returns>Returns the number of children it filled the slot with (1).</returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                // The Option fills the slot itself and returns how many children it filled, which
                // lets an empty AlterPartition take up no child even though the slot index stays
                // reserved.
                case 0: return this.AlterPartition.Fill(ref slot);
                case 1: return slot.Fill(((ICompound) this.Action));
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        
        
        /// <summary>
        /// <para>
        /// Gets the number of slots.
        /// </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                // Two fixed slots, optional one included; must stay in step with GetSlot, Replace
                // and the serializer order.
                return 2;
            }
        }
        // A lazily created Factory of this node's type.
        private static NodeFactory factory;
        /// <summary>
        /// <para>
        /// Factory object that allows to consistently create objects of the <see cref="GPAlterTableAlterPartition"/> type. 
        /// </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<GPAlterTableAlterPartition, Builder> Factory {
            get {
                return factory != default(NodeFactory)? factory :(factory = new NodeFactory());
            }
        }

        /// <summary>
        /// <para>
        /// Creates a deep copy of this object, performing the changes specified on the parameter list.
        /// </para>
        /// </summary>
        /// <param name="alterPartition">The new value for the 'AlterPartition' member.</param>
        /// <param name="action">The new value for the 'Action' member.</param>
        /// <param name="trackerTokenSource">The <see cref="ICopyTrackerTokenSource"/> instance being used to track copies made during the current operation.</param>
        /// <returns>A deep copy of this object.</returns>
        [ExcludeFromCodeCoverage]
        public GPAlterTableAlterPartition Copy(Option<GPAlterPartition>? alterPartition = null, GPPartitionAction action = default(GPPartitionAction), ICopyTrackerTokenSource trackerTokenSource = null) {
            // Uses a nullable Option so null means keep the current value, while passing an empty
            // Option explicitly clears AlterPartition; Action cannot be cleared this way.
            GPAlterTableAlterPartition result = GPEmit.Instance.CreateAlterTableAlterPartition(alterPartition ?? this.AlterPartition, action ?? this.Action);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// <para>
        /// Internal replace operation.
        /// </para>
        /// </summary>
        /// <returns>A non-null replacement for this object if changes where needed to any part of this composite; this object itself if its no composite or no replacement was needed.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx
        ) {
            // Applies the replacer to the Option as a whole so an absent AlterPartition stays
            // absent.
            return GPEmit.Instance.CreateAlterTableAlterPartition(ctx.Apply(this.AlterPartition), ctx.Apply(this.Action));
        }
        /// <summary>
        /// <para>
        /// Gets the corresponding service object. Used internally on services implementation.
        /// </para>
        /// </summary>    
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services {
            get {
                return GPLanguageServices.Instance;
            }
        }
        /// <summary>
        /// <para>Initializes class static fields and perform registration </para>
        /// </summary>
        static GPAlterTableAlterPartition() {
            InitToken = GPLanguageServices.InitToken;
        }
        
        // Implements the Factory of this node's type.
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<GPAlterTableAlterPartition, Builder> {
            
            /// <summary>
            /// <para>
            /// A specialized factory for this node type.
            /// </para>
            /// </summary>
            /// <param name="location">Source location for the node to be created.</param>
            protected override GPAlterTableAlterPartition CreateErrorNode(ref LocationInfo location) {
                return new GPAlterTableAlterPartition(ref location);
            }
            /// <summary>
            /// <para>
            /// A specialized factory for this node type.
            /// </para>
            /// </summary>
            /// <param name="text">The text (to be) contained by the new node.</param>
            protected override GPAlterTableAlterPartition CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text) {
                return new GPAlterTableAlterPartition(text);
            }
            
            /// <summary>
            /// <para> A specialized factory for this node type: creates a Builder </para>
            /// </summary>
            /// <param name="node">The node to be used as origin for the builder.</param>
            /// <returns>The new Builder instance.</returns>
            public override Builder CreateBuilder(GPAlterTableAlterPartition node) {
                return new Builder(node);
            }
        }
        /// <summary>
        /// <para>Serializer for this class: encodes and decodes instances into a binary format.</para>
        /// </summary>
        [ExcludeFromCodeCoverage(), Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<GPAlterTableAlterPartition> {
            
            /// <summary>
            /// <para>The unique key of the Alter table alter partition </para>
            /// </summary>
            public override long Key {
                get {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// <para>Writes the members of a node given a writer context.</para>
            /// </summary>
            /// <param name="node">The node to write.</param>
            /// <param name="ctx">Context for writing.</param>
            protected override void WriteChildren(GPAlterTableAlterPartition node, SerializerContext ctx) {
                // The Option writes its own presence marker and value; it must be read back with
                // Option.Read in the same position.
                node.AlterPartition.Serialize(ctx); 
                ctx.Write(node.Action); 
            }
            
            /// <summary>
            /// <para>Reads the members of a node given a reader context.</para>
            /// </summary>
            /// <param name="ctx">Context for reading.</param>
            protected override GPAlterTableAlterPartition CreateObject(SerializerContext ctx) {
                // Reads in write order, Option first then Action, through the unvalidated filler
                // constructor.
                return new GPAlterTableAlterPartition(Option<GPAlterPartition>.Read(ctx), (GPPartitionAction)ctx.Read(), 0);
            }
        }
        private const long uniqueKey = 639276723827835823;
        /// <summary>
        /// <para>
        /// Builder for the <see cref="GPAlterTableAlterPartition"/> type.
        /// </para>
        /// <para>
        /// Implements the "Builder pattern" over the <see cref="GPAlterTableAlterPartition"/> class.
        /// You can use this class to create new <see cref="GPAlterTableAlterPartition"/> nodes or 
        /// to create new versions of existing ones. 
        /// </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<GPAlterTableAlterPartition> {
            
            /// <summary>
            /// Stored as a plain member; the Option from the origin is unwrapped in the
            /// constructor, and an empty one leaves the member unset.
            /// </summary>
            private Member<GPAlterPartition> alterPartition;
            private Member<GPPartitionAction> action;
            /// <summary>
            /// <para> Builder constructor for the <see cref="GPAlterTableAlterPartition" /> type. </para>
            /// </summary>
            /// <param name="origin">Node to be used as origin for the builder.</param>
            public Builder(GPAlterTableAlterPartition origin = null) : base(origin) {
                if (origin!= null) {
                    if (origin.AlterPartition.HasValue)
                        this.alterPartition.Value = origin.AlterPartition.Value;
                    this.action.Value = origin.Action;
                }
            }
            
            /// <summary>
            /// The type id of <see cref="GPAlterTableAlterPartition" />.
            /// </summary>
            public override int TypeId {
                get {
                    return GPConstants.AlterTableAlterPartition;
                }
            }
            /// <summary>
            /// <para>Represents the "AlterPartition" member.</para>
            /// </summary>
            public GPAlterPartition AlterPartition {
                get {
                    return this.alterPartition.Value;
                }
                set {
                    // No null check, unlike Action: null here means the optional partition clause
                    // is absent.
                    this.alterPartition.SetValue(value, this);
                }
            }
            /// <summary>
            /// <para>Gets the builder object for member "AlterPartition" if available.</para>
            /// </summary>
            public TBuilder GetAlterPartitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: GPAlterPartition where TBuilder: BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.alterPartition);
            }
            /// <summary>
            /// Shortcut for the generic overload using the default GPAlterPartition factory.
            /// </summary>
            public GPAlterPartition.Builder GetAlterPartitionBuilder() {
                 return GetAlterPartitionBuilder<GPAlterPartition, GPAlterPartition.Builder>(GPAlterPartition.Factory);
            }
            /// <summary>
            /// <para>Sets the builder object for member "AlterPartition".</para>
            /// </summary>
            public void SetAlterPartitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPAlterPartition {
                this.alterPartition.SetBuilder(builder, this);
            }
            /// <summary>
            /// <para>Gets the member proxy.</para>
            /// </summary>
            public MemberProxy<GPAlterPartition> GetAlterPartitionSlot() {
                return CreateMemberProxy(this, builder => ref builder.alterPartition);
            }
            
            /// <summary>
            /// <para>Represents the "Action" member.</para>
            /// </summary>
            public GPPartitionAction Action {
                get {
                    return this.action.Value;
                }
                set {
                    this.action.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Action value can't be null."), this);
                }
            }
            /// <summary>
            /// <para>Gets the builder object for member "Action" if available.</para>
            /// </summary>
            public TBuilder GetActionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: GPPartitionAction where TBuilder: BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.action);
            }
            /// <summary>
            /// <para>Sets the builder object for member "Action".</para>
            /// </summary>
            public void SetActionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPPartitionAction {
                this.action.SetBuilder(builder, this);
            }
            /// <summary>
            /// <para>Gets the member proxy.</para>
            /// </summary>
            public MemberProxy<GPPartitionAction> GetActionSlot() {
                return CreateMemberProxy(this, builder => ref builder.action);
            }
            
            /// <summary>
            /// <para>
            /// Creates a new version of the node, based on given object.
            /// </para>
            /// </summary>
            /// <returns>A new version of the node.</returns>
            protected override GPAlterTableAlterPartition BuildImpl() {
                if (this.Origin != default(GPAlterTableAlterPartition)) {
                   // A pending sub-builder takes precedence over the stored value. Option.New
                   // wraps the result even when it is null; whether that yields an empty Option
                   // depends on Option.New, and since the Option is never null the origin's value
                   // is not kept by default.
                   return this.Origin.Copy(Option.New(this.alterPartition.Builder?.Build() ?? this.alterPartition.Value), this.action.GetValue(), this.CopyTrackerToken);
                }
                
                try {
                    // Note the argument order here, Action before AlterPartition, which differs
                    // from the member order; an unset Action surfaces as a missing-member error.
                    return GPEmit.Instance.AlterTableAlterPartition(this.action.GetValue(), this.alterPartition.Builder?.Build() ?? this.alterPartition.Value);
                }
                catch (ArgumentNullException exc) {
                    throw this.GetMissingMemberException(exc);
                }
            }
        }
    }
}
