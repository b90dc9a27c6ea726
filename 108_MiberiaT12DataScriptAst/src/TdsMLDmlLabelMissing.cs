/*
 * Models a syntax-tree node made of one required keyword and an optional update-or-delete keyword,
 * stored in readonly fields. The internal constructors check the required keyword for null and
 * then chain to protected constructors that only store values. Other protected constructors build
 * error nodes, which the nested NodeFactory hands out. GetSlot and SlotCount expose the two
 * children by position. Copy, Replace and the Builder each produce a new node through
 * TdsEmit.Instance. The Serializer writes the children and reads them back in one fixed order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Both child fields are readonly, so Copy, Replace and the Builder return a new instance
    /// instead of changing this one.
    /// </summary>
    public class TdsMLDmlLabelMissing : TdsCompound, IMLoadAst
    {
        /// <summary>
        /// Required child: the validating constructors reject null here, but the error-node
        /// constructors never set it, so it stays null on error nodes.
        /// </summary>
        public readonly TdsKeyword Missing;
        /// <summary>
        /// Optional child; an empty Option is stored as is and is not validated.
        /// </summary>
        public readonly Option<TdsUpdateDeleteKeyword> UpdateDelete;
        public const string NodeName = "MLDmlLabelMissing";
        /// <summary>
        /// Created on first access to the Factory property and reused after that.
        /// </summary>
        private static TdsMLDmlLabelMissing.NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key, so serialized data for this node type is matched with this
        /// class's Serializer.
        /// </summary>
        private const long uniqueKey = 639276723739001544L;

        #region Constructors

        /// <summary>
        /// The ternary only makes MemberValidation run inside the constructor initializer before
        /// chaining. It returns true and passes missing through, or it throws, so the null branch
        /// is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsMLDmlLabelMissing(
            TdsKeyword missing, 
            Option<TdsUpdateDeleteKeyword> updateDelete) 
            : this(
                MemberValidation(missing) ? missing : null, 
                updateDelete, 
                0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException with parameter name "Missing" when missing is null;
        /// otherwise returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdsKeyword missing)
        {
            string paramWithError = 
                missing == null ? "Missing" : null;

            if (paramWithError != null)
            {
                throw new ArgumentNullException(
                    paramWithError, 
                    "TdsMLDmlLabelMissing must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the members without checking them. The unused int parameter only keeps this
        /// signature apart from the internal two-argument one. The Serializer calls it, so
        /// deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLDmlLabelMissing(
            TdsKeyword missing, 
            Option<TdsUpdateDeleteKeyword> updateDelete,
            int __filler) 
            : base(0)
        {
            this.Missing = missing;
            this.UpdateDelete = updateDelete;
        }

        /// <summary>
        /// Same check as the two-argument constructor, but the source location goes to the base
        /// instead of 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsMLDmlLabelMissing(
            TdsKeyword missing, 
            Option<TdsUpdateDeleteKeyword> updateDelete,
            ref LocationInfo locationInfo) 
            : this(
                ref locationInfo, 
                MemberValidation(missing) ? missing : null, 
                updateDelete) 
        {
        }

        /// <summary>
        /// Stores the members with location info and passes false for the base's isError flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLDmlLabelMissing(
            ref LocationInfo locationInfo, 
            TdsKeyword missing, 
            Option<TdsUpdateDeleteKeyword> updateDelete) 
            : base (ref locationInfo, false)
        {
            this.Missing = missing;
            this.UpdateDelete = updateDelete;
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLDmlLabelMissing(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsMLDmlLabelMissing(
            Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node for the factory: isError is true and both members keep their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsMLDmlLabelMissing(
            ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLDmlLabelMissing(PlainAtom node) : base(node)
        {
        }

        #endregion

        #region Properties And Methods

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.MLDmlLabelMissing; }
        }

        /// <summary>
        /// Index 0 gives Missing and index 1 gives UpdateDelete. Any other index, such as 2, throws
        /// ArgumentException, so this must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(
            int index,
            ref Slot slot)
        {
            if (index == 0)
            { return slot.Fill(Missing); }
            if (index == 1)
            { return this.UpdateDelete.Fill(ref slot); }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Supplies error nodes, built from a location or from raw text, and Builders seeded from
        /// an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsMLDmlLabelMissing, TdsMLDmlLabelMissing.Builder>
        {
            protected override TdsMLDmlLabelMissing CreateErrorNode(
                ref LocationInfo location)
            {
                return new TdsMLDmlLabelMissing(ref location);
            }

            protected override TdsMLDmlLabelMissing CreateErrorNode(
                Sequence<PlainAtom> text)
            {
                return new TdsMLDmlLabelMissing(text);
            }

            public override TdsMLDmlLabelMissing.Builder CreateBuilder(
                TdsMLDmlLabelMissing node)
            {
                return new TdsMLDmlLabelMissing.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdsMLDmlLabelMissing, TdsMLDmlLabelMissing.Builder> Factory
        {
            get { return factory ?? 
                (factory = new TdsMLDmlLabelMissing.NodeFactory()); }
        }

        /// <summary>
        /// Always keeps Missing. A null updateDelete argument keeps the current UpdateDelete, while
        /// any supplied Option, even an empty one, replaces it. The new node is then passed to
        /// TrackCopy with the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsMLDmlLabelMissing Copy(
            Option<TdsUpdateDeleteKeyword>? updateDelete = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdsMLDmlLabelMissing result = TdsEmit.Instance.CreateMLDmlLabelMissing(
                Missing, 
                updateDelete.HasValue ? updateDelete.Value : UpdateDelete);

            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node with each child passed through ctx.Apply, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateMLDmlLabelMissing(
                ctx.Apply(Missing),
                ctx.Apply(UpdateDelete));
        }

        #endregion

        #region

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsMLDmlLabelMissing>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes Missing and then UpdateDelete. CreateObject reads them in the same order, so
            /// the two methods must change together.
            /// </summary>
            protected override void WriteChildren(
                TdsMLDmlLabelMissing node, 
                SerializerContext ctx)
            {
                ctx.Write(node.Missing);
                node.UpdateDelete.Serialize(ctx); 
            }

            protected override TdsMLDmlLabelMissing CreateObject(
                SerializerContext ctx)
            {
                return new TdsMLDmlLabelMissing(
                    (TdsKeyword)ctx.Read(),
                    Option<TdsUpdateDeleteKeyword>.Read(ctx),
                    0);
            }
        }
        #endregion
        
        #region

        /// <summary>
        /// Only UpdateDelete can be set here. Missing is not exposed and comes from the origin when
        /// one is given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsMLDmlLabelMissing>
        {
            private TdsUpdateDeleteKeyword updateDelete;

            public Builder(
                TdsMLDmlLabelMissing origin = null)
                : base(origin)
            {
                // An origin with an empty UpdateDelete leaves the field null.
                if (origin != null)
                {
                    if (origin.UpdateDelete.HasValue)
                    {
                        this.updateDelete = origin.UpdateDelete.Value;
                    }
                }
            }

            public override int TypeId
            { 
                get { return TdsConstants.MLDmlLabelMissing; }
            }

            public TdsUpdateDeleteKeyword UpdateDelete
            {
                get { return this.updateDelete; }
                set { this.updateDelete = value; base.SetModified(); }
            }

            protected override TdsMLDmlLabelMissing BuildImpl()
            {
                // With an origin, the result is a Copy carrying the builder's keyword and copy
                // tracker token. Without an origin, the node is created through TdsEmit with the
                // comments, and an ArgumentNullException is rethrown as the builder's
                // missing-member exception.
                if (this.Origin != null)
                {     
                    return this.Origin.Copy(this.updateDelete, this.CopyTrackerToken);
                }
    
                try
                {
                    return TdsEmit.Instance.MLDmlLabelMissing(
                        updateDelete,
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
