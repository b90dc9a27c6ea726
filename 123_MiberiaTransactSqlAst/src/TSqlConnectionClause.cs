/*
 * Represents a T-SQL connection clause as an immutable tree node with three children: a source
 * name, a keyword and a target name. Callers build it through public constructors that reject
 * nulls, through the mutable nested Builder, or through the Copy and Replace rewrites, all of
 * which go through TSqlEmit. Other constructors produce error nodes from a location, raw text or a
 * single atom. Tree walkers read the children through GetSlot and SlotCount, and the nested
 * Serializer writes and reads those same three children in a fixed order.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using T = Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlConnectionClause : TSqlCompound
    {
        /// <summary>
        /// Set once in a constructor. Any constructor reached through MemberValidation guarantees
        /// it is non-null, but error-node and deserialization paths do not check it.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlName NodeSource;
        public readonly Miberia.AnsiSql.AST.SqlKeyword To;
        public readonly Miberia.AnsiSql.AST.SqlName NodeTarget;
        public const string NodeName = "ConnectionClause";
        /// <summary>
        /// Cached instance behind the Factory property, created on first access.
        /// </summary>
        static TSqlConnectionClause.NodeFactory factory;
        /// <summary>
        /// Checks the arguments before delegating. MemberValidation either throws or returns true,
        /// so the conditional always passes nodeSource through unchanged. The trailing default(int)
        /// only selects the unchecked protected overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlConnectionClause(Miberia.AnsiSql.AST.SqlName nodeSource, Miberia.AnsiSql.AST.SqlKeyword to, Miberia.AnsiSql.AST.SqlName nodeTarget) : this((MemberValidation (nodeSource, to, nodeTarget) ? nodeSource : default(Miberia.AnsiSql.AST.SqlName)), to, nodeTarget, default(int))
        {

        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.AnsiSql.AST.SqlName nodeSource, Miberia.AnsiSql.AST.SqlKeyword to, Miberia.AnsiSql.AST.SqlName nodeTarget)
        {
            // Reports the first null in declaration order. If both nodeSource and nodeTarget are
            // null, the exception names "NodeSource".
            string memberName = ( nodeSource == null ? "NodeSource" : to == null ? "To" : nodeTarget == null ? "NodeTarget" : default(string));
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "TSqlConnectionClause must not contain null members.");
            }

            return true;
        }
        
        /// <summary>
        /// Assigns the members without any null check. The serializer's CreateObject relies on this
        /// overload, so deserialized nodes are not validated here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlConnectionClause(Miberia.AnsiSql.AST.SqlName nodeSource, Miberia.AnsiSql.AST.SqlKeyword to, Miberia.AnsiSql.AST.SqlName nodeTarget, int __filler) : base(default(int))
        {
            
            this.NodeSource = nodeSource;
            this.To = to;
            this.NodeTarget = nodeTarget;
        }
        
        /// <summary>
        /// Same check-then-delegate pattern as the three-argument constructor, but it also keeps
        /// the source location for the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlConnectionClause(Miberia.AnsiSql.AST.SqlName nodeSource, Miberia.AnsiSql.AST.SqlKeyword to, Miberia.AnsiSql.AST.SqlName nodeTarget, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation (nodeSource, to, nodeTarget) ? nodeSource : default(Miberia.AnsiSql.AST.SqlName)), to, nodeTarget)
        {
        
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlConnectionClause(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlName nodeSource, Miberia.AnsiSql.AST.SqlKeyword to, Miberia.AnsiSql.AST.SqlName nodeTarget) : base(ref locationInfo, default(bool))
        {
            this.NodeSource = nodeSource;
            this.To = to;
            this.NodeTarget = nodeTarget;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlConnectionClause(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        
        }
        
        /// <summary>
        /// Error-node constructor for unparsed text. NodeFactory uses it, and all three members
        /// stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlConnectionClause(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        
        }
        
        /// <summary>
        /// Error-node constructor from a location alone: the base receives true as the error flag,
        /// and the members stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlConnectionClause(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlConnectionClause(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get {
                return TSqlConstants.ConnectionClause;
            }
        }
        
        /// <summary>
        /// Slot indices follow child order: 0 is NodeSource, 1 is To and 2 is NodeTarget. This
        /// mapping must stay in step with SlotCount and with the serializer's write order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.NodeSource);
                case 1:
                    return slot.Fill(this.To);
                case 2:
                    return slot.Fill(this.NodeTarget);
                default:
                    // Any index outside 0 to 2 is rejected, including negative ones.
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get {
                return 3;
            }
        }
        
        /// <summary>
        /// Shared entry point for creating builders and error nodes for this node type. The
        /// instance is created lazily and then reused.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TSqlConnectionClause, TSqlConnectionClause.Builder> Factory
        {
            get {
                return factory ?? (factory = new TSqlConnectionClause.NodeFactory());
            }
        }
        
        /// <summary>
        /// A null argument means "keep the current member", so Copy cannot clear a member. To has
        /// no parameter and is always carried over from this node. The new node is then registered
        /// with TrackCopy using the optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlConnectionClause Copy(Miberia.AnsiSql.AST.SqlName nodeSource = default(Miberia.AnsiSql.AST.SqlName), Miberia.AnsiSql.AST.SqlName nodeTarget = default(Miberia.AnsiSql.AST.SqlName), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default(Zenletia.Common.Tools.ICopyTrackerTokenSource))
        {
            var target = TSqlEmit.Instance.CreateConnectionClause((nodeSource ?? this.NodeSource),this.To,(nodeTarget ?? this.NodeTarget));
            TrackCopy(target,trackerTokenSource);
            return target;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Unlike Copy, replacement passes all three children through the context, including
            // the To keyword, and then rebuilds the node through TSqlEmit.
            return TSqlEmit.Instance.CreateConnectionClause(ctx.Apply(this.NodeSource),ctx.Apply(this.To),ctx.Apply(this.NodeTarget));
        }
        /// <summary>
        /// Mutable counterpart of the node. It holds only the two names, so a node built without an
        /// origin gets no keyword from the builder itself.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlConnectionClause>
        {
            Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> nodeSource;
            Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> nodeTarget;
            /// <summary>
            /// When an origin node is given, its two names seed the members, so a builder made from
            /// an existing node starts as an equivalent copy.
            /// </summary>
            public Builder(TSqlConnectionClause origin = default(TSqlConnectionClause)) : base(origin)
            {
                if (origin != null)
                {
                    this.nodeSource.Value = origin.NodeSource;
                    this.nodeTarget.Value = origin.NodeTarget;
                }
            }
            
            public override int TypeId
            {
                get {
                    return TSqlConstants.ConnectionClause;
                }
            }
            
            public Miberia.AnsiSql.AST.SqlName NodeSource
            {
                get {
                    return nodeSource.Value;
                }
                set {
                    // Null is rejected here, so a member can only go back to null by never being
                    // set.
                    nodeSource.SetValue(value ?? throw new System.ArgumentNullException("value", "NodeSource value can\'t be null."), this);
                }
            }
            
            /// <summary>
            /// Returns a child builder for NodeSource created by the given factory, so the source
            /// name can be edited in place. The same member slot is shared with the NodeSource
            /// property.
            /// </summary>
            public TBuilder GetNodeSourceBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref this.nodeSource);
            }
            
            public void SetNodeSourceBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
            {
                // Attaches an external builder as the source of NodeSource, which is resolved when
                // GetValue is called during BuildImpl.
                this.nodeSource.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNodeSourceSlot()
            {
                // The lambda returns the member by reference, so the proxy reads and writes the
                // builder's own field rather than a copy.
                return CreateMemberProxy<TSqlConnectionClause.Builder, Miberia.AnsiSql.AST.SqlName>(this, builder => ref builder.nodeSource);
            }
            
            public Miberia.AnsiSql.AST.SqlName NodeTarget
            {
                get {
                    return nodeTarget.Value;
                }
                set {
                    nodeTarget.SetValue(value ?? throw new System.ArgumentNullException("value", "NodeTarget value can\'t be null."), this);
                }
            }
            
            /// <summary>
            /// Same pattern as GetNodeSourceBuilder, applied to the target name.
            /// </summary>
            public TBuilder GetNodeTargetBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref this.nodeTarget);
            }
            
            public void SetNodeTargetBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
            {
                this.nodeTarget.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNodeTargetSlot()
            {
                return CreateMemberProxy<TSqlConnectionClause.Builder, Miberia.AnsiSql.AST.SqlName>(this, builder => ref builder.nodeTarget);
            }
            
            /// <summary>
            /// Two paths. With an origin, Copy reuses the origin's keyword and applies the
            /// builder's names and copy-tracker token. Without one, TSqlEmit creates a fresh node
            /// from the names plus any attached comments.
            /// </summary>
            protected override TSqlConnectionClause BuildImpl()
            {
                if (this.Origin != null)
                {
                    return Origin.Copy(this.nodeSource.GetValue(),this.nodeTarget.GetValue(),this.CopyTrackerToken);
                }

                try
                {
                    return TSqlEmit.Instance.ConnectionClause(this.nodeSource.GetValue(),this.nodeTarget.GetValue(),this.Comments);
                }
                catch (System.ArgumentNullException __ex)
                {
                    // Converts the ArgumentNullException from a missing name into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(__ex);
                }
            }
        }
        /// <summary>
        /// Supplies builders and error nodes to the shared Factory machinery. It only forwards to
        /// the constructors and Builder above.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Zenletia.Common.AST.Factory<TSqlConnectionClause, TSqlConnectionClause.Builder>
        {
            protected override TSqlConnectionClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TSqlConnectionClause (ref location);
            }
            
            protected override TSqlConnectionClause CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TSqlConnectionClause (text);
            }
            
            public override TSqlConnectionClause.Builder CreateBuilder(TSqlConnectionClause node)
            {
                return new TSqlConnectionClause.Builder(node);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlConnectionClause>
        {
            /// <summary>
            /// The constant below identifies this serializer, so it must not change once data has
            /// been written with it.
            /// </summary>
            public override long Key
            {
                get {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(TSqlConnectionClause node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The order written here (source, keyword, target) is the order CreateObject reads
                // back, and the two must be changed together.
                ctx.Write(node.NodeSource);
                ctx.Write(node.To);
                ctx.Write(node.NodeTarget);
            }
            
            protected override TSqlConnectionClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads the three children in write order and casts each one to its member type.
                // It uses the unchecked constructor, so null children from the stream are not
                // rejected at this point.
                return new TSqlConnectionClause((Miberia.AnsiSql.AST.SqlName)ctx.Read(),(Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),(Miberia.AnsiSql.AST.SqlName)ctx.Read(), default(int));
            }
        }
        
        /// <summary>
        /// Fixed identifier returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723842420683L;
    }
}
