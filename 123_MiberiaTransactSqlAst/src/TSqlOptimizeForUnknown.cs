/*
 * An AST node that holds one keyword child, Unknown, as a concrete kind of TSqlOptimizeForValue.
 * The internal constructors check that child for null and then hand it to protected constructors
 * that store it. The error constructors store no child. GetSlot exposes the child as the node's
 * single slot. Copy and Replace build new nodes through TSqlEmit. The nested Serializer writes and
 * reads the child under a fixed key, and the Builder either copies an origin node or builds one
 * from its Comments alone.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Definition for <see cref="TSqlOptimizeForUnknown"/>.
    /// </summary>
    public class TSqlOptimizeForUnknown : TSqlOptimizeForValue
    {
        /// <summary>
        /// Reserved node type name for objects of type <see cref="TSqlOptimizeForUnknown"/>.
        /// </summary>
        public const string NodeName = "OptimizeForUnknown";
        #region Syntactic Element Fields

        /// <summary>
        /// Child of type SqlKeyword in AST node type
        /// <see cref="TSqlOptimizeForUnknown"/>.
        /// </summary>
        public readonly SqlKeyword Unknown;
        #endregion
        #region AST Node Creation

        /// <summary>
        /// Created on the first read of Factory and then reused by every later read.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key; it is kept apart from the key used by
        /// TSqlOptimizeForVariable.
        /// </summary>
        private const long uniqueKey = 639276723842334869L;
        #region Constructors

        /// <summary>
        /// Internal constructor for external extensions, derived classes, and factories. 
        /// Users should use the <see cref="Factory"/> or builders for concrete. 
        /// </summary>
        [ExcludeFromCodeCoverage]
        
        internal TSqlOptimizeForUnknown(SqlKeyword unknown)
            : this(MemberValidation(unknown) ? unknown : null, 0)
        {
        }
        /// <summary>
        /// Used inside the constructor initializer so the check runs before any base constructor.
        /// It either throws or returns true, so the ternary in the caller always passes the
        /// original argument on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword unknown)
        {
            string missingMemberName = null;
            // The reported name matches the public field, so an exception names Unknown rather
            // than the parameter.
            if (unknown == null) { missingMemberName = "Unknown"; }
            if (missingMemberName != null) 
            {
                throw new System.ArgumentNullException(missingMemberName,
                    "TSqlOptimizeForUnknown must not contain null members.");
             }return true;
        }

        /// <summary>
        ///	Specialized protected constructor for concrete 
        ///	direct descendants of <see cref="TSqlOptimizeForUnknown"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOptimizeForUnknown(SqlKeyword unknown, int __filler)
            : base(0)
        {
            
            // This constructor does no null check. The int argument only sets its signature apart
            // from the one-argument internal constructor, and the serializer calls it directly.
            Unknown = unknown;
        }

        /// <summary>
        /// Internal constructor for external extensions, derived classes, and factories. 
        /// Users should use the <see cref="Factory"/> or builders for concrete. 
        /// </summary>
        [ExcludeFromCodeCoverage]
        
        internal TSqlOptimizeForUnknown(SqlKeyword unknown, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(unknown) ? unknown : null)
        {
        }

        /// <summary>
        ///	Specialized protected constructor for concrete 
        ///	direct descendants of <see cref="TSqlOptimizeForUnknown"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOptimizeForUnknown(ref LocationInfo locationInfo, SqlKeyword unknown)
            : base(ref locationInfo, false)
        {
            
            Unknown = unknown;
        }

        

        /// <summary>
        /// This and the constructors below never assign Unknown, so nodes built through them have a
        /// null child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOptimizeForUnknown(ref LocationInfo locationInfo, bool isError) 
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal TSqlOptimizeForUnknown(Sequence<PlainAtom> text)
            : base(text)
        { }

        
            /// <summary>
            /// Always marks the node as an error; the factory's location-based CreateErrorNode uses
            /// it.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected internal TSqlOptimizeForUnknown(ref LocationInfo locationInfo)
                : base(ref locationInfo, true)
            { }
        
        [ExcludeFromCodeCoverage]
        protected TSqlOptimizeForUnknown(PlainAtom node)
            : base(node)
        { }

        #endregion

        /// <summary>
        /// Gets the node type, <see cref="TSqlConstants.OptimizeForUnknown"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.OptimizeForUnknown; } }
        #endregion
        #region Parse Node Traits
        #region GetSlot, SlotCount
        /// <summary>
        /// Maps a slot index to a child. The only valid index is 0, in line with SlotCount being 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Unknown);
                // Any index other than 0, including a negative one, ends up here.
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        #endregion
        #region ParseNodeFactory
        /// <summary>
        /// Type-safe AST node creation class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlOptimizeForUnknown, Builder>
        {
            /// <summary>
            /// Both error-node factories go through the constructors that leave Unknown null.
            /// </summary>
            protected override TSqlOptimizeForUnknown CreateErrorNode(ref LocationInfo location) => new TSqlOptimizeForUnknown(ref location);
            protected override TSqlOptimizeForUnknown CreateErrorNode(Sequence<PlainAtom> text) => new TSqlOptimizeForUnknown(text);
            /// <summary>
            /// Gives a Builder whose Origin is the given node, so BuildImpl copies that node.
            /// </summary>
            public override Builder CreateBuilder(TSqlOptimizeForUnknown node) => new Builder(node);
        }
        /// <summary>
        /// A factory for <see cref="TSqlOptimizeForUnknown"/> objects.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static public Factory<TSqlOptimizeForUnknown, TSqlOptimizeForUnknown.Builder> Factory
        {
            // Lazy initialization; the static factory field stays null until this getter first
            // runs.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// Copies <see cref="TSqlOptimizeForUnknown"/> objects.
        /// </summary>
        /// <returns>A copy of this tree.</returns>
        [ExcludeFromCodeCoverage]
        public TSqlOptimizeForUnknown Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The new node is built from this node's own Unknown child through the shared TSqlEmit
            // instance.
            TSqlOptimizeForUnknown copy = TSqlEmit.Instance.CreateOptimizeForUnknown(Unknown);
            // The tracker token source may be null, which is the default when callers pass
            // nothing.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
    
        protected override Compound Replace( ReplacerContext ctx )
        {
            // Only the child goes through ctx.Apply; the node itself is always rebuilt from the
            // applied result.
            return TSqlEmit.Instance.CreateOptimizeForUnknown(ctx.Apply(Unknown));
        }
        #endregion
        #region ParseNodeSerializeDelegate

        /// <summary>
        /// Resposible for serialization and deserialization of objects of type
        /// <see cref="TSqlOptimizeForUnknown"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlOptimizeForUnknown>
        {
            public override long Key
            {
                 get { return uniqueKey; }
            }
            /// <summary>
            /// Write order must match the read order in CreateObject, which reads back exactly one
            /// value.
            /// </summary>
            protected override void WriteChildren(TSqlOptimizeForUnknown node, SerializerContext ctx)
            {
                
                ctx.Write<SqlKeyword>(node.Unknown);
            }
            protected override TSqlOptimizeForUnknown CreateObject(SerializerContext ctx)
            {
                // Casts the one value read back to SqlKeyword and uses the protected constructor,
                // so MemberValidation does not run on deserialized input.
                return new TSqlOptimizeForUnknown((SqlKeyword)ctx.Read(), 0);
            }
        }
        #endregion
        #region Node Builder
        /// <summary>
        /// Supports building <see cref="TSqlOptimizeForUnknown"/> objects.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlOptimizeForUnknown>
        {
            
            public Builder(TSqlOptimizeForUnknown origin = null) : base(origin) { }
            
            
            public override int TypeId => TSqlConstants.OptimizeForUnknown;
            
            
            
            /// <summary>
            /// With an Origin the builder returns a tracked copy of that node. Otherwise it calls
            /// TSqlEmit with only the collected Comments.
            /// </summary>
            protected override TSqlOptimizeForUnknown BuildImpl()
            {
                if (Origin != null) 
                    return Origin.Copy(CopyTrackerToken);
                try 
                { 
                    return TSqlEmit.Instance.OptimizeForUnknown( 
                       Comments
                        ); 
                }
                catch (System.ArgumentNullException ex) 
                { 
                    // Turns an ArgumentNullException from construction into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex); 
                }
            }
        }
        #endregion
        #endregion
        #region Interfaces
        #endregion
        #region AST Node Data
        
        #endregion
    }

}
