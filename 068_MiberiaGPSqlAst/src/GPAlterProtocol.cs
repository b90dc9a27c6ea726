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
    /// <para>This file defines the GPAlterProtocol node.</para>
    /// <para>GPAlterProtocol inherits from: <br />
    ///   <seealso cref="Miberia.AnsiSql.AST.SqlAlterStatement" /> <br />
    /// </para>
    /// <para>Productions where it is used:<br />
    /// <font face="Courier New">AlterStatement:<br />
    ///    SqlAlterStatement | GPAlterProtocol ;</font><br />
    /// </para>
    /// </summary>
    public class GPAlterProtocol : SqlAlterStatement, IGPAst
    {
        
        // All children as public readonly fields (only some children may have been flagged public)        
        
        /// <summary>
        /// 
        /// Children Description:
        ///      The 'Alter' child.
        /// 
        /// Production where it is used:
        /// <font face="Courier New">AlterProtocol:<br />
        ///    'ALTER' 'PROTOCOL' name=SqlName action=ISqlAlterStatementAction ;</font><br />
        /// 
        /// </summary>
        public readonly SqlKeyword Alter;
        
        /// <summary>
        /// 
        /// Children Description:
        ///      The 'Protocol' child.
        /// 
        /// Production where it is used:
        /// <font face="Courier New">AlterProtocol:<br />
        ///    'ALTER' 'PROTOCOL' name=SqlName action=ISqlAlterStatementAction ;</font><br />
        /// 
        /// </summary>
        public readonly GPKeyword Protocol;
        
        /// <summary>
        /// 
        /// Children Description:
        ///      The 'Name' child.
        /// 
        /// Production where it is used:
        /// <font face="Courier New">AlterProtocol:<br />
        ///    'ALTER' 'PROTOCOL' name=SqlName action=ISqlAlterStatementAction ;</font><br />
        /// 
        /// </summary>
        public readonly SqlName Name;
        
        /// <summary>
        /// 
        /// Children Description:
        ///      The 'Action' child.
        /// 
        /// Production where it is used:
        /// <font face="Courier New">AlterProtocol:<br />
        ///    'ALTER' 'PROTOCOL' name=SqlName action=ISqlAlterStatementAction ;</font><br />
        /// 
        /// </summary>
        public readonly ISqlAlterStatementAction Action;
        
        /// <summary>
        /// The name identifying a node of this type.
        /// </summary>
        public const string NodeName = "AlterProtocol";
        /// <summary>
        /// Holds the language services init token; every constructor reads it so the static
        /// constructor, and with it the language-wide registration, runs before any node of this
        /// type exists.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// <para>Gets the kind of element this node represents.</para>
        /// </summary>
        public override ElementKind GetElementKind() {
            return ElementKind.AlterProtocol;
        }
        /// <summary>
        /// <para>
        /// GPAlterProtocol class constructor. Used internally by the <see cref="Factory"/>.
        /// </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPAlterProtocol(SqlKeyword alter,GPKeyword protocol,SqlName name,ISqlAlterStatementAction action)
                : this(MemberValidation(alter,protocol,name,action)? alter:default(SqlKeyword), protocol,name,action,default(int)) {
        }
        /// <summary>
        /// Validates members are not null, throwing an exception compromised otherwise.
        /// <param name="alter">The value being validated.</param>
        /// <param name="protocol">The value being validated.</param>
        /// <param name="name">The value being validated.</param>
        /// <param name="action">The value being validated.</param>
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter,GPKeyword protocol,SqlName name,ISqlAlterStatementAction action) {
            string arg;
            // Only the first null member is reported, checked in declaration order Alter,
            // Protocol, Name, Action, so with both Name and Action null the exception names
            // "Name".
            if (alter == default(SqlKeyword)) {
                arg = "Alter";
            }
            else if (protocol == default(GPKeyword)) {
                arg = "Protocol";
            }
            else if (name == default(SqlName)) {
                arg = "Name";
            }
            else if (action == default(ISqlAlterStatementAction)) {
                arg = "Action";
            }
            else {
                arg = null;
            }
            if (arg != null) {
                throw new System.ArgumentNullException(arg, "GPAlterProtocol must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// <para>
        /// GPAlterProtocol class constructor. Used internally by the <see cref="Factory"/>.
        /// </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPAlterProtocol(SqlKeyword alter,GPKeyword protocol,SqlName name,ISqlAlterStatementAction action, int __filler)
                : base(0) {
            // Discarded read of InitToken; its sole effect is to force the static constructor to
            // have run.
            _ = InitToken;
            this.Alter = alter;
            this.Protocol = protocol;
            this.Name = name;
            this.Action = action;
        }
        /// <summary>
        /// <para>
        /// GPAlterProtocol class constructor. Used internally by the <see cref="Factory"/>.
        /// </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPAlterProtocol(SqlKeyword alter,GPKeyword protocol,SqlName name,ISqlAlterStatementAction action, ref LocationInfo locationInfo)
                    : this(ref locationInfo, MemberValidation(alter,protocol,name,action)? alter:default(SqlKeyword), protocol,name,action) {
        }
        /// <summary>
        /// <para>
        /// GPAlterProtocol class constructor. Used internally by the <see cref="Factory"/>.
        /// </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPAlterProtocol(ref LocationInfo locationInfo,SqlKeyword alter,GPKeyword protocol,SqlName name,ISqlAlterStatementAction action)
                : base(ref locationInfo,false) {
            _ = InitToken;
            this.Alter = alter;
            this.Protocol = protocol;
            this.Name = name;
            this.Action = action;
        }
        
        /// <summary>
        /// <para>
        /// GPAlterProtocol class constructor. Used internally by the <see cref="Factory"/>.
        /// </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPAlterProtocol(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
            _ = InitToken;
        }
        
        /// <summary>
        /// <para>
        /// GPAlterProtocol class constructor. Used internally by the compiler.
        /// </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal GPAlterProtocol(Sequence<PlainAtom> text) : base(text) {
            _ = InitToken;
        }
        /// <summary>
        /// <para>
        /// GPAlterProtocol class constructor. Used internally by the compiler.
        /// </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal GPAlterProtocol(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
            _ = InitToken;
        }
        
        /// <summary>
        /// <para>
        /// GPAlterProtocol class constructor. Used internally by the <see cref="SourceModel"/>.
        /// </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPAlterProtocol(PlainAtom node) : base(node) {
            _ = InitToken;
        }
        
        /// <summary>
        /// <para>Gets the corresponding identifier.</para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return GPConstants.AlterProtocol;
            }
        }
        
        /// <summary>
        /// <para>Clears and fills a slot with the <see cref="GPAlterProtocol" />'s member at the provided index.</para>
        /// </summary>
        /// <param name="index">The index on the children of this node.</param>
        /// <param name="slot">The slot to fill.</param>
        /// <returns>Returns the number of children it filled the slot with (1).</returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Slot order 0 to 3 must match the declaration order, SlotCount, Replace and the
            // serializer write order; reordering any one of them mismatches children across
            // traversal and round-tripping.
            switch (index) {
                case 0: return slot.Fill(this.Alter);
                case 1: return slot.Fill(this.Protocol);
                case 2: return slot.Fill(this.Name);
                // Action is typed as an interface, so it is cast to ICompound for the slot; an
                // implementation that is not an ICompound fails here with an invalid cast.
                case 3: return slot.Fill(((ICompound) this.Action));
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
                // Must equal the number of cases in GetSlot; a larger value makes traversal hit
                // the out-of-bounds throw.
                return 4;
            }
        }
        // A lazily created Factory of this node's type.
        private static NodeFactory factory;
        /// <summary>
        /// <para>
        /// Factory object that allows to consistently create objects of the <see cref="GPAlterProtocol"/> type. 
        /// </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<GPAlterProtocol, Builder> Factory {
            get {
                // Lazy creation without locking: concurrent first calls may each build a
                // NodeFactory and one wins, which is harmless only while NodeFactory carries no
                // state.
                return factory != default(NodeFactory)? factory :(factory = new NodeFactory());
            }
        }

        /// <summary>
        /// <para>
        /// Creates a deep copy of this object, performing the changes specified on the parameter list.
        /// </para>
        /// </summary>
        /// <param name="name">The new value for the 'Name' member.</param>
        /// <param name="action">The new value for the 'Action' member.</param>
        /// <param name="trackerTokenSource">The <see cref="ICopyTrackerTokenSource"/> instance being used to track copies made during the current operation.</param>
        /// <returns>A deep copy of this object.</returns>
        [ExcludeFromCodeCoverage]
        public GPAlterProtocol Copy(SqlName name = default(SqlName), ISqlAlterStatementAction action = default(ISqlAlterStatementAction), ICopyTrackerTokenSource trackerTokenSource = null) {
            // Alter and Protocol are always copied from this node and cannot be overridden; a null
            // argument means keep the current value, so Copy cannot be used to clear Name or
            // Action.
            GPAlterProtocol result = GPEmit.Instance.CreateAlterProtocol(this.Alter, this.Protocol, name ?? this.Name, action ?? this.Action);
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
            // Rebuilds unconditionally through the emitter from each child after the replacer
            // context is applied; every child is passed so slot order is preserved.
            return GPEmit.Instance.CreateAlterProtocol(ctx.Apply(this.Alter), ctx.Apply(this.Protocol), ctx.Apply(this.Name), ctx.Apply(this.Action));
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
        static GPAlterProtocol() {
            // Pulls the shared language init token, which ties first use of this node type to
            // initialization of the language services.
            InitToken = GPLanguageServices.InitToken;
        }
        
        // Implements the Factory of this node's type.
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<GPAlterProtocol, Builder> {
            
            /// <summary>
            /// <para>
            /// A specialized factory for this node type.
            /// </para>
            /// </summary>
            /// <param name="location">Source location for the node to be created.</param>
            protected override GPAlterProtocol CreateErrorNode(ref LocationInfo location) {
                return new GPAlterProtocol(ref location);
            }
            /// <summary>
            /// <para>
            /// A specialized factory for this node type.
            /// </para>
            /// </summary>
            /// <param name="text">The text (to be) contained by the new node.</param>
            protected override GPAlterProtocol CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text) {
                return new GPAlterProtocol(text);
            }
            
            /// <summary>
            /// <para> A specialized factory for this node type: creates a Builder </para>
            /// </summary>
            /// <param name="node">The node to be used as origin for the builder.</param>
            /// <returns>The new Builder instance.</returns>
            public override Builder CreateBuilder(GPAlterProtocol node) {
                return new Builder(node);
            }
        }
        /// <summary>
        /// <para>Serializer for this class: encodes and decodes instances into a binary format.</para>
        /// </summary>
        [ExcludeFromCodeCoverage(), Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<GPAlterProtocol> {
            
            /// <summary>
            /// <para>The unique key of the SQL Alter protocol </para>
            /// </summary>
            public override long Key {
                get {
                    // Identifies this node type in the binary format; changing it makes previously
                    // serialized data unreadable as this type, and it must not collide with
                    // another serializer's key.
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// <para>Writes the members of a node given a writer context.</para>
            /// </summary>
            /// <param name="node">The node to write.</param>
            /// <param name="ctx">Context for writing.</param>
            protected override void WriteChildren(GPAlterProtocol node, SerializerContext ctx) {
                // Write order must match the read order in CreateObject exactly: Alter, Protocol,
                // Name, Action.
                ctx.Write(node.Alter); 
                ctx.Write(node.Protocol); 
                ctx.Write(node.Name); 
                ctx.Write(node.Action); 
            }
            
            /// <summary>
            /// <para>Reads the members of a node given a reader context.</para>
            /// </summary>
            /// <param name="ctx">Context for reading.</param>
            protected override GPAlterProtocol CreateObject(SerializerContext ctx) {
                // Arguments are evaluated left to right, so each ctx.Read() takes the next written
                // child in order; the filler constructor skips null validation.
                return new GPAlterProtocol((SqlKeyword)ctx.Read(), (GPKeyword)ctx.Read(), (SqlName)ctx.Read(), (ISqlAlterStatementAction)ctx.Read(), 0);
            }
        }
        private const long uniqueKey = 639276723827829695;
        /// <summary>
        /// <para>
        /// Builder for the <see cref="GPAlterProtocol"/> type.
        /// </para>
        /// <para>
        /// Implements the "Builder pattern" over the <see cref="GPAlterProtocol"/> class.
        /// You can use this class to create new <see cref="GPAlterProtocol"/> nodes or 
        /// to create new versions of existing ones. 
        /// </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<GPAlterProtocol> {
            
            /// <summary>
            /// The builder tracks only Name and Action; Alter and Protocol are not editable and
            /// come from the origin during Copy.
            /// </summary>
            private Member<SqlName> name;
            private Member<ISqlAlterStatementAction> action;
            /// <summary>
            /// <para> Builder constructor for the <see cref="GPAlterProtocol" /> type. </para>
            /// </summary>
            /// <param name="origin">Node to be used as origin for the builder.</param>
            public Builder(GPAlterProtocol origin = null) : base(origin) {
                if (origin!= null) {
                    this.name.Value = origin.Name;
                    this.action.Value = origin.Action;
                }
            }
            
            /// <summary>
            /// The type id of <see cref="GPAlterProtocol" />.
            /// </summary>
            public override int TypeId {
                get {
                    return GPConstants.AlterProtocol;
                }
            }
            /// <summary>
            /// <para>Represents the "Name" member.</para>
            /// </summary>
            public SqlName Name {
                get {
                    return this.name.Value;
                }
                set {
                    // Null is rejected here with the member named, instead of later in BuildImpl.
                    this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
                }
            }
            /// <summary>
            /// <para>Gets the builder object for member "Name" if available.</para>
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.name);
            }
            /// <summary>
            /// <para>Sets the builder object for member "Name".</para>
            /// </summary>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
                this.name.SetBuilder(builder, this);
            }
            /// <summary>
            /// <para>Gets the member proxy.</para>
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot() {
                // The proxy reaches the member field by reference so edits through it land in this
                // builder, not in a copy of the struct.
                return CreateMemberProxy(this, builder => ref builder.name);
            }
            
            /// <summary>
            /// <para>Represents the "Action" member.</para>
            /// </summary>
            public ISqlAlterStatementAction Action {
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
            public TBuilder GetActionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: class, ISqlAlterStatementAction where TBuilder: BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.action);
            }
            /// <summary>
            /// <para>Sets the builder object for member "Action".</para>
            /// </summary>
            public void SetActionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlAlterStatementAction {
                this.action.SetBuilder(builder, this);
            }
            /// <summary>
            /// <para>Gets the member proxy.</para>
            /// </summary>
            public MemberProxy<ISqlAlterStatementAction> GetActionSlot() {
                return CreateMemberProxy(this, builder => ref builder.action);
            }
            
            /// <summary>
            /// <para>
            /// Creates a new version of the node, based on given object.
            /// </para>
            /// </summary>
            /// <returns>A new version of the node.</returns>
            protected override GPAlterProtocol BuildImpl() {
                // With an origin, the result is a Copy carrying over its keywords; GetValue
                // results that are null fall back to the origin's values inside Copy.
                if (this.Origin != default(GPAlterProtocol)) {
                   return this.Origin.Copy(this.name.GetValue(), this.action.GetValue(), this.CopyTrackerToken);
                }
                
                try {
                    // Without an origin the emitter supplies the keywords; a member never set
                    // reaches it as null and the ArgumentNullException is turned into a
                    // missing-member error for this builder.
                    return GPEmit.Instance.AlterProtocol(this.name.GetValue(), this.action.GetValue(), this.Comments);
                }
                catch (ArgumentNullException exc) {
                    throw this.GetMissingMemberException(exc);
                }
            }
        }
    }
}
