/*
 * Defines the immutable Concatenation script node, a compound with one child slot that holds a
 * SqlConcatenation. The internal constructors check that the child is not null before chaining to
 * a protected constructor that stores it; the error-node constructors leave the child unset. Copy
 * and Replace never change a node: they build a new one through TdsEmit.Instance. The nested
 * NodeFactory supplies error nodes and builders, the exported Serializer writes and reads the one
 * child, and the Builder keeps the child as an editable member until it emits a new node.
 */
namespace Miberia.T12Data.Script.Ast
{
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.AST;
    using Zenletia.Common;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode;
    using Miberia.T12Data.Sql.Ast;
    using SnowFlake.Common.Script.Ast;
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    public partial class TdsConcatenation : TdsCompound
    {
        /// <summary>
        /// The only child. It stays null in nodes made by the error-node and text constructors,
        /// which never assign it.
        /// </summary>
        public readonly SqlConcatenation DataType;
        
        public const string NodeName = "Concatenation";
        
        
        private static NodeFactory factory;
        /// <summary>
        /// Key that identifies this node type to the serializer. Changing it would stop data
        /// written under the old key from resolving to this class.
        /// </summary>
        private const long uniqueKey = 639276723739079222L;

        /// <summary>
        /// The ternary exists only to run MemberValidation inside the constructor initializer.
        /// Validation throws on null, so the expression always passes dataType through, and the int
        /// overload then stores it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsConcatenation(SqlConcatenation dataType) : 
                this( MemberValidation(dataType) ? dataType : null, 0)
        {
        }
        
        /// <summary>
        /// Throws ArgumentNullException naming DataType when the child is null. Otherwise it
        /// returns true, which lets it sit inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlConcatenation dataType)
        {
            string memberName = 
                    dataType == null ? "DataType" : null;
            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, "TdsConcatenation must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Stores the child without any check. The int argument only tells this overload apart, and
        /// the Serializer calls it with default(int), so deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsConcatenation(SqlConcatenation dataType, int __filler) : base(0)
        {
            this.DataType = dataType;
        }
        
        /// <summary>
        /// Performs the same null check as the constructor above, but keeps the source location and
        /// builds a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsConcatenation(SqlConcatenation dataType, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                this( ref locationInfo, MemberValidation(dataType) ? dataType : null)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsConcatenation(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlConcatenation dataType) : base(ref locationInfo, false)
        {
            this.DataType = dataType;
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsConcatenation(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Builds a node from raw text, as NodeFactory does for error nodes; DataType stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsConcatenation(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }
        
        /// <summary>
        /// Builds an error node at the given location; DataType stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsConcatenation(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsConcatenation(PlainAtom node) : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.Concatenation;
        
        /// <summary>
        /// Exposes the child to generic tree walks. Slot 0 is DataType and any other index throws,
        /// which matches a SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.DataType);
            }
            else
            {
                throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        
        /// <summary>
        /// The factory is created on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdsConcatenation, Builder> Factory => factory ?? (factory = new NodeFactory());
        
        /// <summary>
        /// Copies DataType, passing left and right on to its own Copy. It wraps the result in a new
        /// node through the emitter, then registers the old and new nodes with TrackCopy using the
        /// given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsConcatenation Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TdsEmit.Instance.CreateConcatenation(this.DataType.Copy(left, right, trackerTokenSource));
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        
        /// <summary>
        /// Applies the replacer to the child and wraps the result in a new node, leaving this node
        /// untouched.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateConcatenation(ctx.Apply(this.DataType));
        }

        /// <summary>
        /// Hooks for the generic factory: both error-node forms map to the error constructors, and
        /// CreateBuilder seeds a Builder from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdsConcatenation, Builder>
        {
            protected override TdsConcatenation CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TdsConcatenation(ref location);
            }


            protected override TdsConcatenation CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TdsConcatenation( text);
            }


            public override Builder CreateBuilder(TdsConcatenation node)
            {
                return new Builder( node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate through MEF so the serializer can discover it.
        /// WriteChildren and CreateObject must write and read the same single child in the same
        /// order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export (typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsConcatenation>
        {
            public override long Key => uniqueKey;
            
            protected override void WriteChildren(TdsConcatenation node, SerializerContext ctx)
            {
                ctx.Write(node.DataType);
            }
            
            protected override TdsConcatenation CreateObject(SerializerContext ctx)
            {
                 return new TdsConcatenation((SqlConcatenation)ctx.Read(), default(int));
            }
            
        }

        [ExcludeFromCodeCoverage]
        public partial class Builder : CompoundBuilder<TdsConcatenation>
        {
            /// <summary>
            /// Holds either the child value or a nested builder for it until BuildImpl runs.
            /// </summary>
            private Member<SqlConcatenation> dataType;
            
            #region CONSTRUCTORS
            /// <summary>
            /// When given an origin, starts from that node's DataType, so callers only need to set
            /// what changes.
            /// </summary>
            public Builder(TdsConcatenation origin = null) :
                    base(origin)
            {
                if (origin != null)
                {
                    dataType.Value = origin.DataType;
                }

            }
            #endregion
            
            public override int TypeId => TdsConstants.Concatenation;
            
            public SqlConcatenation DataType
            {
                get
                {
                    return dataType.Value;
                }
                set
                {
                    // Rejects null at assignment time; a member that is never set is reported only
                    // when the node is built.
                    dataType.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(DataType)} value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a builder for the child through GetBuilder, so callers can edit the child in
            /// place.
            /// </summary>
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SqlConcatenation
                    where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref dataType);
            }
            
            public void SetDataTypeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                    where TNode : SqlConcatenation
            {
                this.dataType.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlConcatenation> GetDataTypeSlot()
            {
                // The proxy reads and writes the dataType field by reference, so changes made
                // through it reach this builder.
                return CreateMemberProxy(this, p => ref p.dataType);
            }
            /// <summary>
            /// Emits the node through TdsEmit.Instance. An ArgumentNullException from reading the
            /// member or from the emitter is rethrown as the exception built by
            /// GetMissingMemberException, so a missing DataType is reported as a missing member.
            /// </summary>
            protected override TdsConcatenation BuildImpl()
            {
                try
                {
                    return TdsEmit.Instance.Concatenation(dataType.GetValue());
                }
                catch (ArgumentNullException ane)
                {
                    throw GetMissingMemberException(ane);
                }
            }
        }
    }
}
