/*
 * Represents a table factor whose table is named through a dynamic SQL variable reference: a node
 * that holds one ISqlName child plus the table-factor options from SqlTableFactor, and answers
 * name queries by forwarding them to that child. Nodes come from SqlEmit, from Copy (which keeps
 * any member passed as null), or from the nested Builder, whose BuildImpl copies its origin when
 * it has one and otherwise goes through SqlEmit. The slot methods expose the two children in the
 * fixed order VarRef then Options, and the Serializer writes and reads them in that same order.
 * NodeFactory supplies builders and error nodes for the lazily created static Factory.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using ExportAttribute = System.ComponentModel.Composition.ExportAttribute;
namespace Miberia.AnsiSql.AST {
    public class SqlDynamicSqlVarRefFactor : SqlTableFactor, ISqlName {
        [FirstAttribute()]
        public readonly ISqlName VarRef;

        private static NodeFactory factory = null;
        /// <summary>
        /// Returned as the Serializer's Key, so it tags this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723485672826L;
        public new const string NodeName = "DynamicSqlVarRefFactor";
        
        /// <summary>
        /// This is an explicit interface implementation, so both name members are reachable only
        /// through an ISqlName reference; each returns what the wrapped VarRef reports, passing the
        /// requested format through unchanged.
        /// </summary>
        string ISqlName.GetName(NameFormat format) {
            return this.VarRef.GetName(format);
        }
        
        IEnumerable<string> ISqlName.Names {
            get {
                return this.VarRef.Names;
            }
        }
        
        /// <summary>
        /// This is the validating path. MemberValidation runs inside the chained-constructor
        /// argument, so a null VarRef or Options throws before the base constructor runs. Because
        /// it returns true whenever it returns at all, varRef then passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlDynamicSqlVarRefFactor(ISqlName varRef, Sequence<ISqlTableFactorOption> options) : 
                this(MemberValidation(varRef, options) ? varRef : null, options, 0) {
        }
        
        /// <summary>
        /// VarRef is checked before Options, so when both are null the exception names VarRef.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(ISqlName varRef, Sequence<ISqlTableFactorOption> options) {
            string argName = (varRef == null ? "VarRef" : 
                    (options == null ? "Options" : null));
            if ((null != argName)) {
                throw new System.ArgumentNullException(argName, "SqlDynamicSqlVarRefFactor must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// This constructor does no validation. The unused int exists only to make this signature
        /// differ from the internal two-argument one, and the Serializer calls it when rebuilding a
        /// node from stored members.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlDynamicSqlVarRefFactor(ISqlName varRef, Sequence<ISqlTableFactorOption> options, int __filler) : 
                base(options, 0) {
            this.VarRef = varRef;
        }
        
        [ExcludeFromCodeCoverage()]
        internal SqlDynamicSqlVarRefFactor(ISqlName varRef, Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(varRef, options) ? varRef : null, options) {
        }
        
        /// <summary>
        /// This is the location-aware counterpart of the unvalidated constructor and is reached
        /// only after the validating overload above has checked the members.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlDynamicSqlVarRefFactor(ref LocationInfo locationInfo, ISqlName varRef, Sequence<ISqlTableFactorOption> options) : 
                base(ref locationInfo, options) {
            this.VarRef = varRef;
        }
        
        [ExcludeFromCodeCoverage()]
        protected SqlDynamicSqlVarRefFactor(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
        }
        
        [ExcludeFromCodeCoverage()]
        protected internal SqlDynamicSqlVarRefFactor(Sequence<PlainAtom> text) : 
                base(text) {
        }

        /// <summary>
        /// Builds an error node at a location by passing true for isError. VarRef stays null here,
        /// as it does in the other error and atom constructors.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SqlDynamicSqlVarRefFactor(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage()]
        protected SqlDynamicSqlVarRefFactor(PlainAtom node) : 
                base(node) {
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int AstType {
            get {
                return SqlConstants.DynamicSqlVarRefFactor;
            }
        }
        
        /// <summary>
        /// Slot 0 is VarRef and slot 1 is the options sequence, and any other index throws.
        /// SlotCount has to stay at 2 while this mapping stays as it is.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot) {
            if ((0 == index)) {
                return slot.Fill(this.VarRef);
            }
            if ((1 == index)) {
                return this.Options.Fill(ref slot);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount {
            get {
                return 2;
            }
        }
        
        /// <summary>
        /// The NodeFactory is created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public static Factory<SqlDynamicSqlVarRefFactor, Builder> Factory {
            get {
                return (factory ?? (factory = new NodeFactory()));
            }
        }
        
        /// <summary>
        /// Passing null for varRef makes Copy keep the current VarRef, so only the options are
        /// replaced.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource) {
            return this.Copy(null, options, trackerTokenSource);
        }

        /// <summary>
        /// Produce a copy of this node, replacing zero or more members.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public SqlDynamicSqlVarRefFactor Copy(ISqlName varRef = null, Sequence<ISqlTableFactorOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            // Each null argument falls back to this node's own member. For example, Copy(options:
            // o) yields a node with the same VarRef and with options o. A member therefore can't
            // be cleared to null through Copy.
            SqlDynamicSqlVarRefFactor result = SqlEmit.Instance.CreateDynamicSqlVarRefFactor((varRef ?? this.VarRef), (options ?? this.Options));
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Performs tree replace of the children applying the replacer function.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx) {
            // Each child is run through the context's replacer and a new node is built from the
            // results, while this node's readonly fields stay as they are.
            return SqlEmit.Instance.CreateDynamicSqlVarRefFactor(ctx.Apply(this.VarRef), ctx.Apply(this.Options));
        }
        
        /// <summary>
        /// Factory for non-abstract child node types.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<SqlDynamicSqlVarRefFactor, Builder> {
            
            protected override SqlDynamicSqlVarRefFactor CreateErrorNode(ref LocationInfo location) {
                return new SqlDynamicSqlVarRefFactor(ref location);
            }
            
            protected override SqlDynamicSqlVarRefFactor CreateErrorNode(Sequence<PlainAtom> text) {
                return new SqlDynamicSqlVarRefFactor(text);
            }
            
            public override Builder CreateBuilder(SqlDynamicSqlVarRefFactor node) {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Implements serialization read/write of the node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlDynamicSqlVarRefFactor> {

            public override long Key {
                get {
                    return SqlDynamicSqlVarRefFactor.uniqueKey;
                }
            }

            /// <summary>
            /// Writes VarRef first and the options second; CreateObject must read them back in
            /// exactly this order.
            /// </summary>
            protected override void WriteChildren(SqlDynamicSqlVarRefFactor node, SerializerContext ctx)
            {
                ctx.Write<ISqlName>(node.VarRef);
                node.Options.Serialize(ctx);
            }

            protected override SqlDynamicSqlVarRefFactor CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so members restored from serialized data do not go
                // through MemberValidation.
                return new SqlDynamicSqlVarRefFactor((ISqlName)ctx.Read(), Sequence<ISqlTableFactorOption>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Implements building logic of nodes; useful to transform and create new ast.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public new class Builder : CompoundBuilder<SqlDynamicSqlVarRefFactor> {
            
            /// <summary>
            /// Filled either directly through the VarRef property or with a child builder through
            /// SetVarRefBuilder. BuildImpl reads it with GetValue.
            /// </summary>
            private global::Zenletia.Common.AST.BaseBuilder.Member<ISqlName> varRef = new global::Zenletia.Common.AST.BaseBuilder.Member<ISqlName>();

            private global::Zenletia.Common.AST.Sequence<ISqlTableFactorOption> options;
            /// <summary>
            /// Created lazily by OptionsBuilder. Once it exists, BuildImpl builds the options from
            /// it in preference to the options field.
            /// </summary>
            private SequenceBuilder<ISqlTableFactorOption> optionsBuilder;

            /// <summary>
            /// Starting from an origin copies its members into the builder, and BuildImpl will then
            /// derive the result by copying that origin.
            /// </summary>
            public Builder(SqlDynamicSqlVarRefFactor origin = null) : 
                    base(origin) {
                if ((null != origin)) {
                    this.varRef.Value = origin.VarRef;
                    this.options = origin.Options;
                }
            }
            
            public override int TypeId {
                get {
                    return SqlConstants.DynamicSqlVarRefFactor;
                }
            }
            
            public ISqlName VarRef {
                get {
                    return this.varRef.Value;
                }
                set {
                    // Null is rejected here. An unset member can only come from never assigning
                    // it, which BuildImpl reports as a missing member.
                    this.varRef.SetValue((value ?? throw new System.ArgumentNullException("value", "VarRef value can't be null.")), this);
                }
            }
            public TBuilder GetVarRefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : class, ISqlName
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.varRef);
            }

            public void SetVarRefBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : class, ISqlName
            {
                varRef.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-returning lambda lets the proxy read and write the varRef field in place
            /// rather than working on a copy of it.
            /// </summary>
            public MemberProxy<ISqlName> GetVarRefSlot()
            {
                return BaseBuilder.CreateMemberProxy<SqlDynamicSqlVarRefFactor.Builder, ISqlName>(
                    this,
                    item => ref item.varRef);
            }
            
            public SequenceBuilder<ISqlTableFactorOption> OptionsBuilder {
                get {
                    return (optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(this.options)));
                }
            }
            
            public Sequence<ISqlTableFactorOption> Options {
                get {
                    return this.options;
                }
                // Any existing options builder is dropped. BuildImpl prefers a builder's output
                // over this field, so a stale builder would otherwise override the value set here.
                set {
                    this.options = value;
                    SetModified();
                    this.optionsBuilder = null;
                }
            }
            
            /// <summary>
            /// With an origin, a null from varRef.GetValue makes Copy keep the origin's VarRef.
            /// Without an origin, SqlEmit creates a fresh node, and an ArgumentNullException raised
            /// by a missing member is turned into the base builder's missing-member error.
            /// </summary>
            protected override SqlDynamicSqlVarRefFactor BuildImpl() {
                if ((null != base.Origin)) {
                    return base.Origin.Copy(this.varRef.GetValue(), ((BaseBuilder<Sequence<ISqlTableFactorOption>>)optionsBuilder)?.Build() ?? options, base.CopyTrackerToken);
                }
                // if any of the components is a Builder, and the value is null, building will lead into generate null elements
                try {
                    return SqlEmit.Instance.DynamicSqlVarRefFactor(this.varRef.GetValue(), ((BaseBuilder<Sequence<ISqlTableFactorOption>>)optionsBuilder)?.Build() ?? options);
                }
                catch (System.ArgumentNullException argNullEx) {
                    // Detect an attempt to build a node before one of the members has been constructed.
                    throw base.GetMissingMemberException(argNullEx);
                }
            }
        }
    }
}
