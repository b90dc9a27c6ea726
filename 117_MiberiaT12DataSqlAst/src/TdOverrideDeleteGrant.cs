/*
 * Models a grant node in the syntax tree made of two keyword children, a TdKeyword in Override and
 * a SqlKeyword in Delete, exposed to tree walkers as slots 0 and 1. The internal constructors
 * first run MemberValidation to reject nulls and then hand off to protected constructors that just
 * store the fields. The error constructors make placeholder nodes without children, from a
 * location or from raw text, for NodeFactory. Copy and Replace create new nodes through
 * TdEmit.Instance, and Builder delegates to Copy when an origin is present. The nested Serializer
 * stores and restores the children in a fixed order through the unvalidated filler constructor.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// TdOverrideDeleteGrant <br />
    /// Original Production: OverrideDeleteGrant <br />
    ///  <br />
    /// Slot count: 2
    /// </summary>
    public class TdOverrideDeleteGrant : TdCompound, ISqlGrant
    {
        // Trying to instantiate a type's static field from a
        // different type's static constructor may cause
        // an InvocationTargetException containing a nested
        // TypeInitializationException.
        //
        // To prevent this, we use a "forced" type initializer
        // to guarantee consistency across the entire codebase.
        private static readonly Nil InitToken =
            TdLanguageServices.InitToken;

        #region Fields

        /// <summary>Original field name = "Override"</summary>
        public readonly TdKeyword Override;
    
        /// <summary>Original field name = "Delete"</summary>
        public readonly SqlKeyword Delete;
            
        #endregion

        #region Node constructors

        [ExcludeFromCodeCoverage]
        internal TdOverrideDeleteGrant(TdKeyword @override, SqlKeyword delete)
            : this(MemberValidation(@override, delete)
                ? @override
                : null,
                   delete,
                   0) {}

        /// <summary>
        /// Override is tested before Delete, so when both are null the exception names "Override".
        /// The method reaches its return only with two non-null children, which is what lets it
        /// serve as an expression inside constructor initialisers.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword @override, SqlKeyword delete)
        {
            string invalidArgumentName =
                @override == null ? "Override" : 
                delete == null ? "Delete" :
                null;
                
            if (invalidArgumentName != null)
                throw new ArgumentNullException(
                    invalidArgumentName, 
                    "TdOverrideDeleteGrant must not contain null members.");
                
            return true;
        }
        
        /// <summary>
        /// The int parameter is unused. It only makes this overload's signature differ from the
        /// validating constructor that takes the same two keywords. No null check happens here, and
        /// this is the constructor the Serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOverrideDeleteGrant(TdKeyword @override, SqlKeyword delete, int __filler) : base(0)
        {
            this.Override = @override;
            this.Delete = delete;

            
        }

        /// <summary>
        /// Same null check as the two-argument form, but the source position is kept by delegating
        /// to the location-taking constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdOverrideDeleteGrant(TdKeyword @override, SqlKeyword delete, 
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo, 
                MemberValidation(@override, delete)
                    ? @override
                    : null, delete) {}

        /// <summary>
        /// Passes false as the error flag, marking the node as not an error. Fields are stored
        /// unchecked, so non-null children rely on the calling overload having validated them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOverrideDeleteGrant(ref LocationInfo locationInfo, 
            TdKeyword @override, SqlKeyword delete) 
            : base(ref locationInfo, false)
        {
            Override = @override;
            Delete = delete;
        }

        /// <summary>
        /// Leaves the error flag to subclasses and assigns no children, so Override and Delete
        /// remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOverrideDeleteGrant(ref LocationInfo locationInfo, 
            bool isError) 
            : base(ref locationInfo, isError) {}

        /// <summary>
        /// Text-based error node used by NodeFactory's text overload of CreateErrorNode; neither
        /// child is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdOverrideDeleteGrant(Sequence<PlainAtom> text) 
            : base(text) {}
            
        /// <summary>
        /// Error node from a location alone: true flags the error, and both children remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdOverrideDeleteGrant(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true) {}

        /// <summary>
        /// Wraps an existing PlainAtom via the base constructor; Override and Delete are not set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOverrideDeleteGrant(PlainAtom node) : base(node) {}
            
        #endregion

        #region Overrides

        /// <summary>
        /// Type tag, read from the same TdConstants member as Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => 
            TdConstants.OverrideDeleteGrant;
        
        /// <summary>
        /// Slot 0 is Override and slot 1 is Delete, matching the Serializer's write order. Other
        /// indices throw, so walkers must keep below SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Override);
                    
            if (index == 1)
                return slot.Fill(Delete);
                    
            throw new ArgumentException("Index out of bounds");
        }
        
        /// <summary>
        /// Has to match the indices GetSlot handles; a larger count with no matching branch throws
        /// for the new index.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
            
        #endregion

        #region Interface members

        #region Factory

        /// <summary>
        /// Per-type hooks. The two CreateErrorNode overloads yield nodes with null children, and
        /// CreateBuilder makes the given node the Builder's origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdOverrideDeleteGrant, 
            TdOverrideDeleteGrant.Builder>
        {
            protected override TdOverrideDeleteGrant CreateErrorNode
                (ref LocationInfo location)
            {
                return new TdOverrideDeleteGrant(ref location);
            }
    
            protected override TdOverrideDeleteGrant CreateErrorNode
                (Sequence<PlainAtom> text)
            {
                return new TdOverrideDeleteGrant(text);
            }
    
            public override TdOverrideDeleteGrant.Builder CreateBuilder
                (TdOverrideDeleteGrant node)
            {
                return new TdOverrideDeleteGrant.Builder(node);
            }
        }
            
        /// <summary>
        /// Null until Factory is first accessed, then keeps the created instance.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Creates the NodeFactory lazily on first access and reuses it afterwards. The new
        /// modifier hides the base Factory with a typed one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<TdOverrideDeleteGrant, TdOverrideDeleteGrant.Builder> Factory => 
            factory ?? (factory = new NodeFactory());
            
        #endregion

        /// <summary>
        /// Builds a new node through TdEmit from the current Override and Delete references, then
        /// registers this node as the copy's source via TrackCopy; trackerTokenSource is optional
        /// and defaults to null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdOverrideDeleteGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateOverrideDeleteGrant(Override, Delete);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Produces a new node whose children are Override and Delete, each mapped through
        /// ctx.Apply.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateOverrideDeleteGrant(ctx.Apply(Override), ctx.Apply(Delete));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services =>
            TdLanguageServices.Instance;

        /// <summary>
        /// MEF export under ISerializerDelegate so the serializer can be found by composition; its
        /// Key marks stored data as this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdOverrideDeleteGrant>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Order is Override then Delete. CreateObject reads back in that order, so changing
            /// one method means changing the other.
            /// </summary>
            protected override void WriteChildren
                (TdOverrideDeleteGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Override);
                ctx.Write(node.Delete);
            }

            /// <summary>
            /// Each value read is cast to its field type, so data in another order or with other
            /// types throws InvalidCastException here. The filler constructor skips validation, so
            /// nulls from the stream are accepted.
            /// </summary>
            protected override TdOverrideDeleteGrant CreateObject(SerializerContext ctx)
            {
                var ctx0 = (TdKeyword) ctx.Read();
                var ctx1 = (SqlKeyword) ctx.Read();
                return new TdOverrideDeleteGrant(ctx0, ctx1, 0);
            }
        }

        /// <summary>
        /// Serves as the Serializer's Key. Each grant node type in these files uses a different
        /// value.
        /// </summary>
        private const long uniqueKey = 639276723623699175;
        
        /// <summary>
        /// Yields a node from an origin node or from the builder's state; TypeId equals AstType.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdOverrideDeleteGrant>
        {
            public Builder(TdOverrideDeleteGrant origin = null) 
                : base(origin) {}

            public override int TypeId => 
                TdConstants.OverrideDeleteGrant;

            /// <summary>
            /// When Origin is set, the result is a tracked copy of it, and Comments play no part.
            /// Otherwise TdEmit assembles the node from Comments, and an ArgumentNullException
            /// raised for a missing child is turned into the builder's missing-member exception.
            /// </summary>
            protected override TdOverrideDeleteGrant BuildImpl()
            {   
                if (Origin != null)
                    return Origin.Copy(this.CopyTrackerToken);

                try
                {
                    return TdEmit.Instance.OverrideDeleteGrant(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
            
        #endregion

        /// <summary>Original Production Name = "OverrideDeleteGrant"
        /// </summary>
        public const string NodeName = "OverrideDeleteGrant";
    }
}
