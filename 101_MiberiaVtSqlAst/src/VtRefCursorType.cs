/*
 * Represents the REFCURSOR data type as a syntax-tree node whose single child is the Refcursor
 * keyword. It follows the same construction scheme as the other node classes: internal
 * constructors check for null, protected ones assign without checks, and error constructors leave
 * the keyword null. Copy, Replace and the Builder create nodes through VtEmit.Instance, and the
 * Serializer writes and reads the one keyword. Tree walkers see exactly one slot.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using AstType = System.Int32;
using AstText = Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom>;
using AstLocation = Zenletia.Common.AST.LocationInfo;
using MissingSlot = Zenletia.Common.AST.Atom;
using AstAttributes = System.Collections.Immutable.ImmutableDictionary<System.String, System.Object>;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common;
namespace Miberia.Vt.Sql.Ast
{
    using Contracts = System.Diagnostics.Contracts;
    
    
    /// <summary>Reference cursor data type.</summary>
    public  class VtRefCursorType
        : SqlDataType
    {
        
        /// <summary>Represents the <c>VtRefCursorType.Refcursor</c> member.</summary>
        public readonly  VtKeyword Refcursor;
        
        /// <summary>The node name string returned by <see cref = "GetName"/>.</summary>
        /// <remarks>This constant exits in every node class.</remarks>
        public const string NodeName = "RefCursorType";
        
        /// <summary>
        /// Filled by the static constructor from VtLanguageServices.InitToken; the instance
        /// constructors assert that it is null.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Lazily created backing value for Factory.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Always "REFCURSOR", whatever format is requested.
        /// </summary>
        public override string GetName(NameFormat format)
        {
            return "REFCURSOR";
        }
        
        /// <summary>
        /// The null check runs in the initializer before the base constructor; when it passes,
        /// refcursor is forwarded unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal VtRefCursorType(VtKeyword refcursor)
            : this(VtRefCursorType.MemberValidation(refcursor) ? (refcursor) : (null), 0)
        {
        }
        
        /// <summary>
        /// With one member, the only possible parameter name in the exception is "Refcursor".
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(VtKeyword refcursor)
        {
            string __memberName = ((refcursor == null)) ? ("Refcursor") : (null);
            if ((__memberName != null))
            {
                throw new System.ArgumentNullException(__memberName, ("VtRefCursorType must not contain null members."));
            }
            return true;
        }

        
        /// <summary>
        /// The int parameter keeps this signature apart from the validating one-argument
        /// constructor. It skips validation and is what the Serializer uses.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected VtRefCursorType(VtKeyword refcursor, int __filler)
            : base(0)
        {
            Contracts.Contract.Assert((VtRefCursorType.InitToken == null));
            this.Refcursor = refcursor;
        }
        
        /// <summary>
        /// Validating path that also records a source location.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal VtRefCursorType(VtKeyword refcursor, ref AstLocation locationInfo)
            : this(ref locationInfo, ( VtRefCursorType.MemberValidation(refcursor))? (refcursor) : (null))
        {
        }
        
        /// <summary>
        /// This is the unchecked location-aware constructor; base receives isError false.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected VtRefCursorType(ref AstLocation locationInfo, VtKeyword refcursor)
            : base(ref locationInfo, false)
        {
            Contracts.Contract.Assert((VtRefCursorType.InitToken == null));
            this.Refcursor = refcursor;
        }
        
        /// <summary>
        /// Lets the caller set the error flag; Refcursor is left null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected VtRefCursorType(ref AstLocation locationInfo, Boolean isError)
            : base(ref locationInfo, isError)
        {
            Contracts.Contract.Assert((VtRefCursorType.InitToken == null));
        }
        
        /// <summary>
        /// This error-node constructor from raw text is reached through NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal VtRefCursorType(AstText text)
            : base(text)
        {
            Contracts.Contract.Assert((VtRefCursorType.InitToken == null));
        }
        
        /// <summary>
        /// This error-node constructor for a location passes isError true and leaves Refcursor
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal VtRefCursorType(ref AstLocation locationInfo)
            : base(ref locationInfo, true)
        {
            Contracts.Contract.Assert((VtRefCursorType.InitToken == null));
        }
        
        [ExcludeFromCodeCoverage()]
        protected VtRefCursorType(PlainAtom node)
            : base(node)
        {
            Contracts.Contract.Assert((VtRefCursorType.InitToken == null));
        }
        
        [ExcludeFromCodeCoverage()]
        protected override AstType AstType
        {
            get
            {
                return VtConstants.RefCursorType;
            }
        }
        
        /// <summary>
        /// Only index 0 is valid, matching SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override AstType GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                {
                    return slot.Fill(this.Refcursor);
                }
                default:
                {
                    throw new System.ArgumentException(("Index out of bounds"));
                }
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        
        /// <summary>
        /// Created on first use and then reused.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public static Factory<VtRefCursorType, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// The copy reuses the same keyword instance and links the result to this node through
        /// TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public VtRefCursorType Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = VtEmit.Instance.CreateRefCursorType(this.Refcursor);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context is applied to the keyword, and a new node is built around the
            // result.
            return VtEmit.Instance.CreateRefCursorType(ctx.Apply(this.Refcursor));
        }
        
        [ExcludeFromCodeCoverage()]
        public override LanguageServices Services
        {
            get
            {
                return VtLanguageServices.Instance;
            }
        }
        
        /// <summary>
        /// Touching VtLanguageServices.InitToken initializes that class before any instance here is
        /// created.
        /// </summary>
        static VtRefCursorType()
        {
            VtRefCursorType.InitToken =  VtLanguageServices.InitToken;
        }
        
        /// <summary>
        /// Supplies the error-node constructors and Builder creation to the generic factory.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class NodeFactory
                : Factory<VtRefCursorType, Builder>
        {
            protected override VtRefCursorType CreateErrorNode(ref AstLocation location)
            {
                return new VtRefCursorType(ref location);
            }
            
            protected override VtRefCursorType CreateErrorNode(AstText text)
            {
                return new VtRefCursorType(text);
            }
            
            public override Builder CreateBuilder(VtRefCursorType node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
                : CompoundSerializer<VtRefCursorType>
        {
            
            /// <summary>
            /// Identifies this serializer for the type; the value is used as given.
            /// </summary>
            public override long Key
            {
                get
                {
                    return VtRefCursorType.uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes only the keyword; CreateObject reads it back in the same position.
            /// </summary>
            protected override void WriteChildren(VtRefCursorType node, SerializerContext ctx)
            {
                ctx.Write(node.Refcursor);
            }
            
            /// <summary>
            /// The value read is cast to VtKeyword and passed to the unchecked constructor.
            /// </summary>
            protected override VtRefCursorType CreateObject(SerializerContext ctx)
            {
                return new VtRefCursorType(((VtKeyword)(ctx.Read())), /*legacy filler:*/0);
            }
        }
        
        private const long uniqueKey = 639276723730655956;
        
        [ExcludeFromCodeCoverage()]
        public class Builder
                : CompoundBuilder<VtRefCursorType>
        {
            /// <summary>
            /// There are no settable members, so the builder holds only its origin and the base
            /// state.
            /// </summary>
            public Builder(VtRefCursorType origin = null)
                : base(origin)
            {
            }
            
            public override AstType TypeId
            {
                get
                {
                    return VtConstants.RefCursorType;
                }
            }

            /// <summary>
            /// With an origin, the result is a tracked copy; otherwise VtEmit creates the node with
            /// only the builder's comments.
            /// </summary>
            protected override VtRefCursorType BuildImpl()
            {
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                try
                {
                    return VtEmit.Instance.RefCursorType(this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Turns an ArgumentNullException from VtEmit into the builder's missing-member
                    // exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
