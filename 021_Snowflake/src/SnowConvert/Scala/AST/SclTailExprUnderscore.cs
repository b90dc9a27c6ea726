/*
 * Defines the syntax-tree node for an underscore used as a tail expression, holding a single
 * punctuator child exposed as one slot. The internal constructors reject a null underscore, while
 * the serializer and error-recovery constructors skip that check. Copy and Replace rebuild the
 * node through SclEmit.Instance. The nested Builder has no editable members: it either copies its
 * origin or emits a node carrying only the builder's Comments.
 */
using System;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Scala.AST
{
    // Element: TailExprUnderscore
    /**!
     <summary>
      Represents a node for 'TailExprUnderscore' construction.
     </summary>
     <remarks>
       Production:  Underscore
     </remarks>
    !**/
    [ExcludeFromCodeCoverage]
    public class SclTailExprUnderscore:SclTailExpr
    {
        /// <summary>
        /// Name of the grammar element this node stands for.
        /// </summary>
        public const string NodeName = @"TailExprUnderscore";
        // Class members.
        public readonly SclPunctuator Underscore;
    
        #region Constructors
    
        /// <summary>
        /// Validation in the initializer throws on a null underscore before base construction;
        /// otherwise it returns true, so underscore is passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclTailExprUnderscore(SclPunctuator underscore)
            :this(MemberValidation(underscore)? underscore : default(SclPunctuator), 0)
        {}
    
        /// <summary>
        /// With only one child, the null check has a single case: a null underscore is reported as
        /// "Underscore".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclPunctuator underscore)
        {
            var nullParameter = default(string);
            if(underscore == null) nullParameter = "Underscore";
            if(nullParameter != null) throw new System.ArgumentNullException(nullParameter, "SclTailExprUnderscore must not contain null members.");
            return true;
        }
    
        /// <summary>
        /// Non-validating constructor, told apart from the internal one by the int parameter and
        /// used by the serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclTailExprUnderscore(SclPunctuator underscore, int __filler)
            :base(0)
            
        {
            Underscore = underscore;
        }
    
        #endregion // Constructors
    
        #region Factory methods
    
        /// <summary>
        /// Validating constructor that also records source location information and marks the node
        /// as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclTailExprUnderscore(SclPunctuator underscore, ref LocationInfo locationInfo)
            :this(ref locationInfo, MemberValidation(underscore)? underscore : default(SclPunctuator))
        {}
    
        [ExcludeFromCodeCoverage]
        protected SclTailExprUnderscore(ref LocationInfo locationInfo, SclPunctuator underscore)
            :base(ref locationInfo, false)
        {
            Underscore = underscore;
        }
    
        /// <summary>
        /// Leaves Underscore null and lets derived types set the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclTailExprUnderscore(ref LocationInfo locationInfo, bool isError)
            :base(ref locationInfo, isError)
        {}
    
        #endregion
    
        #region Error recovery constructors
    
        /// <summary>
        /// Error-recovery node built from raw text, with Underscore left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclTailExprUnderscore(Sequence<PlainAtom> text)
            :base(text)
        {}
    
        // This constructor is used for error reporting:
        [ExcludeFromCodeCoverage]
        protected internal SclTailExprUnderscore(ref LocationInfo locationInfo)
            :base(ref locationInfo, true)
        {}
    
        // This constructor is used by InplaceParser().GrabNode()
        [ExcludeFromCodeCoverage]
        protected SclTailExprUnderscore(PlainAtom node)
            : base(node)
        {}
    
        #endregion
    
        #region Explicit AST node contract implementation
    
        /// <summary>
        /// Type identifier for this node; the Builder's TypeId returns the same constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SclConstants.TailExprUnderscore; }
        }


        /// <summary>
        /// Index 0 is the only valid slot; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Underscore);
            }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// One slot, matching the single case in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        #endregion
        // Instance creation and other static AST operations.
        #region AST Factory

        private static Factory182 factory;
        /// <summary>
        /// Created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SclTailExprUnderscore, SclTailExprUnderscore.Builder> Factory
        { get { return factory ?? (factory = new Factory182()); } }

        /// <summary>
        /// Maps error-node and builder requests to the error-recovery constructors and the Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory182:Factory<SclTailExprUnderscore, SclTailExprUnderscore.Builder>
        {
            protected override SclTailExprUnderscore CreateErrorNode(ref LocationInfo location)
            {
                return new SclTailExprUnderscore(ref location);
            }

            protected override SclTailExprUnderscore CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclTailExprUnderscore(text);
            }

            public override SclTailExprUnderscore.Builder CreateBuilder(SclTailExprUnderscore node)
            {
                return new SclTailExprUnderscore.Builder(node);
            }
        }

        /// <summary>
        /// Takes no member arguments, so every copy reuses this node's Underscore; the copy is
        /// recorded through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclTailExprUnderscore Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SclTailExprUnderscore copy = SclEmit.Instance.CreateTailExprUnderscore(Underscore);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion

        #region Replace members implementation
        /// <summary>
        /// Runs the replacer over the one child and emits a new node from the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateTailExprUnderscore(ctx.Apply(this.Underscore));
        }
        #endregion //Replace members implementation

        /// <summary>
        /// Serialization key returned by Serializer.Key, identifying this node type in serialized
        /// data.
        /// </summary>
        internal static readonly long uniqueKey = 637673050404658267L;

        // This serializer is automatically registered using Reflection
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclTailExprUnderscore>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes the single child; CreateObject reads it back in the same position.
            /// </summary>
            protected override void WriteChildren(SclTailExprUnderscore node, SerializerContext ctx)
            {
                ctx.Write(node.Underscore);
            }

            /// <summary>
            /// Uses the non-validating constructor, so a null child read from the stream is not
            /// rejected.
            /// </summary>
            protected override SclTailExprUnderscore CreateObject(SerializerContext ctx)
            {
                return new SclTailExprUnderscore(
                    (SclPunctuator)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// No backing members: the underscore cannot be set or replaced through this builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder:CompoundBuilder<SclTailExprUnderscore>
        {
            public Builder(SclTailExprUnderscore origin = null)
                : base(origin)
            {
            }

            public override int TypeId { get { return SclConstants.TailExprUnderscore; } }


            /// <summary>
            /// With an origin the result is Copy, which keeps the origin's underscore and drops the
            /// builder's Comments; without one, only Comments are passed to the emitter. A
            /// missing-member ArgumentNullException is rethrown as the builder's missing-member
            /// exception.
            /// </summary>
            protected override SclTailExprUnderscore BuildImpl()
            {
                if (this.Origin != null) return this.Origin.Copy(this.CopyTrackerToken);
                try
                {
                    return SclEmit.Instance.TailExprUnderscore(
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
    // class SclTailExprUnderscore
}
