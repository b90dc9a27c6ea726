/*
 * Represents a name node standing for a dynamic SQL variable reference; it wraps a single ISqlName
 * and returns that child's GetName and Names as its own. It follows the same construction pattern
 * as the table-factor counterpart above: SqlEmit, Copy with null meaning keep the current member,
 * or the nested Builder, which copies its origin when it has one. Its only slot is VarRef, which
 * is also the only child the Serializer writes and reads. NodeFactory supplies builders and error
 * nodes for the lazily created static Factory.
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
    public class SqlDynamicSqlVarRefName : SqlName {
        
        public readonly ISqlName VarRef;

        private static NodeFactory factory = null;
        /// <summary>
        /// Returned as the Serializer's Key, so it tags this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723485675164L;
        public new const string NodeName = "DynamicSqlVarRefName";
        
        /// <summary>
        /// These override SqlName directly, so unlike in the table-factor counterpart they work
        /// without casting to ISqlName. Every format is passed straight to VarRef.
        /// </summary>
        public override string GetName(NameFormat format) {
            return this.VarRef.GetName(format);
        }
        
        public override IEnumerable<string> Names {
            get {
                return this.VarRef.Names;
            }
        }
        
        /// <summary>
        /// MemberValidation runs in the chained-constructor argument, so a null VarRef throws
        /// before the base constructor runs. Because it returns true whenever it returns, varRef
        /// passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlDynamicSqlVarRefName(ISqlName varRef) : 
                this(MemberValidation(varRef) ? varRef : null, 0) {
        }
        
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(ISqlName varRef) {
            string argName = (varRef == null ? "VarRef" : null);
            if ((null != argName)) {
                throw new System.ArgumentNullException(argName, "SqlDynamicSqlVarRefName must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// This constructor does no validation. The unused int exists only to give it a signature
        /// distinct from the internal one-argument constructor, and the Serializer uses it to
        /// restore stored nodes.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlDynamicSqlVarRefName(ISqlName varRef, int __filler) : 
                base(0) {
            this.VarRef = varRef;
        }
        
        [ExcludeFromCodeCoverage()]
        internal SqlDynamicSqlVarRefName(ISqlName varRef, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(varRef) ? varRef : null) {
        }
        
        /// <summary>
        /// Passes false for isError, which marks a well-formed node. The location-only constructor
        /// below passes true, and it builds error nodes whose VarRef stays null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlDynamicSqlVarRefName(ref LocationInfo locationInfo, ISqlName varRef) : 
                base(ref locationInfo, false) {
            this.VarRef = varRef;
        }
        
        [ExcludeFromCodeCoverage()]
        protected SqlDynamicSqlVarRefName(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
        }
        
        [ExcludeFromCodeCoverage()]
        protected internal SqlDynamicSqlVarRefName(Sequence<PlainAtom> text) : 
                base(text) {
        }

        [ExcludeFromCodeCoverage()]
        protected internal SqlDynamicSqlVarRefName(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage()]
        protected SqlDynamicSqlVarRefName(PlainAtom node) : 
                base(node) {
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int AstType {
            get {
                return SqlConstants.DynamicSqlVarRefName;
            }
        }
        
        /// <summary>
        /// Index 0 is VarRef and every other index throws, which matches SlotCount returning 1.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot) {
            if ((0 == index)) {
                return slot.Fill(this.VarRef);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount {
            get {
                return 1;
            }
        }
        
        /// <summary>
        /// The NodeFactory is created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public static Factory<SqlDynamicSqlVarRefName, Builder> Factory {
            get {
                return (factory ?? (factory = new NodeFactory()));
            }
        }
        
        /// <summary>
        /// Produce a copy of this node, replacing zero or more members.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public SqlDynamicSqlVarRefName Copy(ISqlName varRef = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            // A null varRef falls back to the current one, so Copy() with no arguments yields an
            // equivalent node with the copy tracked. VarRef can't be cleared to null this way.
            SqlDynamicSqlVarRefName result = SqlEmit.Instance.CreateDynamicSqlVarRefName((varRef ?? this.VarRef));
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Performs tree replace of the children applying the replacer function.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx) {
            // The child is run through the context's replacer and a new node is built around the
            // result, leaving this node unchanged.
            return SqlEmit.Instance.CreateDynamicSqlVarRefName(ctx.Apply(this.VarRef));
        }
        
        /// <summary>
        /// Factory for non-abstract child node types.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<SqlDynamicSqlVarRefName, Builder> {
            
            protected override SqlDynamicSqlVarRefName CreateErrorNode(ref LocationInfo location) {
                return new SqlDynamicSqlVarRefName(ref location);
            }
            
            protected override SqlDynamicSqlVarRefName CreateErrorNode(Sequence<PlainAtom> text) {
                return new SqlDynamicSqlVarRefName(text);
            }
            
            public override Builder CreateBuilder(SqlDynamicSqlVarRefName node) {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Implements serialization read/write of the node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlDynamicSqlVarRefName> {

            public override long Key {
                get {
                    return SqlDynamicSqlVarRefName.uniqueKey;
                }
            }

            /// <summary>
            /// Only VarRef is written, which is why CreateObject reads back exactly one child.
            /// </summary>
            protected override void WriteChildren(SqlDynamicSqlVarRefName node, SerializerContext ctx)
            {
                ctx.Write<ISqlName>(node.VarRef);
            }

            protected override SqlDynamicSqlVarRefName CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so the restored member does not go through
                // MemberValidation.
                return new SqlDynamicSqlVarRefName((ISqlName)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Implements building logic of nodes; useful to transform and create new ast.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public new class Builder : CompoundBuilder<SqlDynamicSqlVarRefName> {
            
            /// <summary>
            /// Filled either directly through the VarRef property or with a child builder through
            /// SetVarRefBuilder. BuildImpl reads it with GetValue.
            /// </summary>
            private global::Zenletia.Common.AST.BaseBuilder.Member<ISqlName> varRef = new global::Zenletia.Common.AST.BaseBuilder.Member<ISqlName>();

            /// <summary>
            /// Starting from an origin copies its VarRef into the builder, and BuildImpl will then
            /// copy that origin instead of emitting a new node.
            /// </summary>
            public Builder(SqlDynamicSqlVarRefName origin = null) : 
                    base(origin) {
                if ((null != origin)) {
                    this.varRef.Value = origin.VarRef;
                }
            }
            
            public override int TypeId {
                get {
                    return SqlConstants.DynamicSqlVarRefName;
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

            public MemberProxy<ISqlName> GetVarRefSlot()
            {
                // The ref-returning lambda lets the proxy read and write the varRef field in place
                // rather than working on a copy.
                return BaseBuilder.CreateMemberProxy<SqlDynamicSqlVarRefName.Builder, ISqlName>(
                    this,
                    item => ref item.varRef);
            }
            
            /// <summary>
            /// With an origin, a null from varRef.GetValue makes Copy keep the origin's VarRef.
            /// Without an origin, SqlEmit creates the node, and an ArgumentNullException from an
            /// unset member becomes the base builder's missing-member error.
            /// </summary>
            protected override SqlDynamicSqlVarRefName BuildImpl() {
                if ((null != base.Origin)) {
                    return base.Origin.Copy(this.varRef.GetValue(), base.CopyTrackerToken);
                }
                // if any of the components is a Builder, and the value is null, building will lead into generate null elements
                try {
                    return SqlEmit.Instance.DynamicSqlVarRefName(this.varRef.GetValue());
                }
                catch (System.ArgumentNullException argNullEx) {
                    // Detect an attempt to build a node before one of the members has been constructed.
                    throw base.GetMissingMemberException(argNullEx);
                }
            }
        }
    }
}
