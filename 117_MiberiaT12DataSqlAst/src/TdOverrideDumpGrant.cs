/*
 * Models a grant node in the syntax tree holding two TdKeyword children, Override and Dump, which
 * tree walkers reach as slots 0 and 1. The internal constructors call MemberValidation to refuse
 * null children before chaining to protected constructors that only set fields. The error
 * constructors make child-less nodes from a location or from raw text for NodeFactory. Copy and
 * Replace obtain new nodes from TdEmit.Instance, and Builder uses Copy when it was given an
 * origin. The nested Serializer persists both children in a fixed order and restores them through
 * the unvalidated filler constructor.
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
    /// TdOverrideDumpGrant <br />
    /// Original Production: OverrideDumpGrant <br />
    ///  <br />
    /// Slot count: 2
    /// </summary>
    public class TdOverrideDumpGrant : TdCompound, ISqlGrant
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
    
        /// <summary>Original field name = "Dump"</summary>
        public readonly TdKeyword Dump;
            
        #endregion

        #region Node constructors

        [ExcludeFromCodeCoverage]
        internal TdOverrideDumpGrant(TdKeyword @override, TdKeyword dump)
            : this(MemberValidation(@override, dump)
                ? @override
                : null,
                   dump,
                   0) {}

        /// <summary>
        /// Override is tested first, so with both children null the exception names "Override". It
        /// returns only when both are non-null, and its bool result makes the check usable inside
        /// constructor initialisers.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword @override, TdKeyword dump)
        {
            string invalidArgumentName =
                @override == null ? "Override" : 
                dump == null ? "Dump" :
                null;
                
            if (invalidArgumentName != null)
                throw new ArgumentNullException(
                    invalidArgumentName, 
                    "TdOverrideDumpGrant must not contain null members.");
                
            return true;
        }
        
        /// <summary>
        /// The int parameter is never used. It only separates this overload from the validating
        /// constructor with the same two TdKeyword parameters. Fields are set with no null check,
        /// and the Serializer constructs through here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOverrideDumpGrant(TdKeyword @override, TdKeyword dump, int __filler) : base(0)
        {
            this.Override = @override;
            this.Dump = dump;

            
        }

        /// <summary>
        /// Validates exactly as the two-argument form, but keeps source position by chaining to the
        /// location-taking constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdOverrideDumpGrant(TdKeyword @override, TdKeyword dump, 
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo, 
                MemberValidation(@override, dump)
                    ? @override
                    : null, dump) {}

        /// <summary>
        /// Passes false as the error flag, so the node is treated as valid. The fields are set
        /// unchecked, so callers that skip validation can leave nulls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOverrideDumpGrant(ref LocationInfo locationInfo, 
            TdKeyword @override, TdKeyword dump) 
            : base(ref locationInfo, false)
        {
            Override = @override;
            Dump = dump;
        }

        /// <summary>
        /// Subclasses supply the error flag; no child is assigned, so Override and Dump stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOverrideDumpGrant(ref LocationInfo locationInfo, 
            bool isError) 
            : base(ref locationInfo, isError) {}

        /// <summary>
        /// Error node from raw text, produced by NodeFactory's text overload of CreateErrorNode;
        /// both children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdOverrideDumpGrant(Sequence<PlainAtom> text) 
            : base(text) {}
            
        /// <summary>
        /// Location-only error node: true sets the error flag, and neither child is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdOverrideDumpGrant(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true) {}

        /// <summary>
        /// Wraps an existing PlainAtom through the base constructor and sets neither child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOverrideDumpGrant(PlainAtom node) : base(node) {}
            
        #endregion

        #region Overrides

        /// <summary>
        /// Type tag, from the same TdConstants member Builder.TypeId returns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => 
            TdConstants.OverrideDumpGrant;
        
        /// <summary>
        /// Slot 0 yields Override and slot 1 yields Dump, the same order the Serializer writes.
        /// Every other index throws, so callers must stay under SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Override);
                    
            if (index == 1)
                return slot.Fill(Dump);
                    
            throw new ArgumentException("Index out of bounds");
        }
        
        /// <summary>
        /// Must equal the number of indices GetSlot handles; a higher value without a new branch
        /// throws for the extra index.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
            
        #endregion

        #region Interface members

        #region Factory

        /// <summary>
        /// Hooks for this node type. Each CreateErrorNode overload returns a node with null
        /// children, and CreateBuilder gives a Builder the node as its origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdOverrideDumpGrant, 
            TdOverrideDumpGrant.Builder>
        {
            protected override TdOverrideDumpGrant CreateErrorNode
                (ref LocationInfo location)
            {
                return new TdOverrideDumpGrant(ref location);
            }
    
            protected override TdOverrideDumpGrant CreateErrorNode
                (Sequence<PlainAtom> text)
            {
                return new TdOverrideDumpGrant(text);
            }
    
            public override TdOverrideDumpGrant.Builder CreateBuilder
                (TdOverrideDumpGrant node)
            {
                return new TdOverrideDumpGrant.Builder(node);
            }
        }
            
        /// <summary>
        /// Null until Factory is first read; afterwards it keeps that instance.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Builds NodeFactory on the first read and returns the stored instance later. The new
        /// modifier hides the inherited Factory with a typed member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<TdOverrideDumpGrant, TdOverrideDumpGrant.Builder> Factory => 
            factory ?? (factory = new NodeFactory());
            
        #endregion

        /// <summary>
        /// Makes a new node through TdEmit from the current Override and Dump references, then
        /// links this node to the copy with TrackCopy; trackerTokenSource may be omitted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdOverrideDumpGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateOverrideDumpGrant(Override, Dump);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Returns a new node built from Override and Dump after each is passed through ctx.Apply.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateOverrideDumpGrant(ctx.Apply(Override), ctx.Apply(Dump));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services =>
            TdLanguageServices.Instance;

        /// <summary>
        /// Exported to MEF as an ISerializerDelegate so composition can locate it; Key identifies
        /// stored data as this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdOverrideDumpGrant>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes Override and then Dump. CreateObject depends on that order, so both methods
            /// change together.
            /// </summary>
            protected override void WriteChildren
                (TdOverrideDumpGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Override);
                ctx.Write(node.Dump);
            }

            /// <summary>
            /// Both reads are cast to TdKeyword, so a stream holding other types fails with
            /// InvalidCastException. The filler constructor is used, so null children in the stream
            /// are not rejected.
            /// </summary>
            protected override TdOverrideDumpGrant CreateObject(SerializerContext ctx)
            {
                var ctx0 = (TdKeyword) ctx.Read();
                var ctx1 = (TdKeyword) ctx.Read();
                return new TdOverrideDumpGrant(ctx0, ctx1, 0);
            }
        }

        /// <summary>
        /// The Serializer's Key. Each grant node type in these files has its own value.
        /// </summary>
        private const long uniqueKey = 639276723623700170;
        
        /// <summary>
        /// Builds a node from an origin or from collected state; TypeId is the same constant as
        /// AstType.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdOverrideDumpGrant>
        {
            public Builder(TdOverrideDumpGrant origin = null) 
                : base(origin) {}

            public override int TypeId => 
                TdConstants.OverrideDumpGrant;

            /// <summary>
            /// If Origin is present, a tracked copy of it is returned and Comments are ignored.
            /// Otherwise TdEmit creates the node from Comments, and an ArgumentNullException for an
            /// absent child is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override TdOverrideDumpGrant BuildImpl()
            {   
                if (Origin != null)
                    return Origin.Copy(this.CopyTrackerToken);

                try
                {
                    return TdEmit.Instance.OverrideDumpGrant(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
            
        #endregion

        /// <summary>Original Production Name = "OverrideDumpGrant"
        /// </summary>
        public const string NodeName = "OverrideDumpGrant";
    }
}
