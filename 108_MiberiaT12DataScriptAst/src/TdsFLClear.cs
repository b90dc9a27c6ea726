/*
 * Defines a top-level script statement node made of a single CLEAR keyword. Attributes place it in
 * the Fast Load category and tie it to the CLEAR grammar element. Construction checks that the
 * keyword is not null, the node exposes that keyword as its only slot, and the serializer writes
 * and reads just that keyword. Copying, replacement and the Builder all produce new nodes through
 * TdsEmit. The Builder has no editable members, so it either copies its origin or asks TdsEmit for
 * a fresh node carrying the builder's comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
    [Category("Fast Load", true, false), GrammarElement("CLEAR", true, false)]
    public class TdsFLClear : TdsStat, IFLoadAst, ITdsScriptTopLevelStatement
    {
        /// <summary>
        /// The keyword token. It is slot 0 and the only child the serializer writes.
        /// </summary>
        public readonly TdsKeyword Clear;
        public const string NodeName = "FLClear";

        /// <summary>
        /// Validation runs inside the initializer, so a null keyword throws an
        /// ArgumentNullException naming Clear before the base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsFLClear(TdsKeyword clear)
            : this(MemberValidation(clear) ? clear : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsKeyword clear)
        {
            string name =
                clear == null ? "Clear" : null;
            if (name != null)
            {
                throw new System.ArgumentNullException(name,
                  "TdsFLClear must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked overload, picked by the unused int. The serializer's CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsFLClear(TdsKeyword clear, int __filler)
            : base(0)
        {
            this.Clear = clear; 
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLClear(TdsKeyword clear, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(clear) ? clear : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsFLClear(ref LocationInfo locationInfo, TdsKeyword clear)
            : base(ref locationInfo, false)
        {
            this.Clear = clear; 
        }

        /// <summary>
        /// This protected constructor and the ones below leave Clear null. They cover error nodes
        /// built from a location or raw text, and derived types that pass their own error flag or
        /// atom.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsFLClear(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsFLClear(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsFLClear(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsFLClear(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.FLClear; } }

        /// <summary>
        /// Only index 0 is valid, which matches a SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Clear);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Always reuses the current keyword, because the node has no other child to vary.
        /// TrackCopy then receives the copy and the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsFLClear Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdsEmit.Instance.CreateFLClear(Clear);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Wraps the replacer's result for the keyword in a fresh node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateFLClear(ctx.Apply(Clear));
        }

        /// <summary>
        /// Created lazily on the first Factory access, then reused from this static field on later
        /// calls.
        /// </summary>
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdsFLClear, TdsFLClear.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdsFLClear, TdsFLClear.Builder>
        {
            protected override TdsFLClear CreateErrorNode(ref LocationInfo location)
            {
                return new TdsFLClear(ref location);
            }
            protected override TdsFLClear CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsFLClear(text);
            }
            public override TdsFLClear.Builder CreateBuilder(TdsFLClear node)
            {
                return new TdsFLClear.Builder(node);
            }
        }

        /// <summary>
        /// Returned as the Serializer's Key for this node type.
        /// </summary>
        const long uniqueKey = 639276723738918437L;

        /// <summary>
        /// Exported as an ISerializerDelegate. A single Write matches a single Read, and the cast
        /// in CreateObject throws if the stored child is a non-null value of another type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsFLClear>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TdsFLClear node, SerializerContext ctx)
            {
                ctx.Write(node.Clear);
            }
            protected override TdsFLClear CreateObject(SerializerContext ctx)
            {
                return new TdsFLClear((TdsKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsFLClear>
        {
            /// <summary>
            /// Holds no member fields of its own, since the keyword is not editable through the
            /// builder.
            /// </summary>
            public Builder(TdsFLClear origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return TdsConstants.FLClear; }
            }

            /// <summary>
            /// With an origin, the node is copied using the builder's copy-tracker token. Otherwise
            /// TdsEmit.FLClear receives only the comments, and an ArgumentNullException from it
            /// becomes the builder's missing-member exception.
            /// </summary>
            protected override TdsFLClear BuildImpl()
            {
                if (Origin != null) return Origin.Copy(CopyTrackerToken);
                try
                {
                    return TdsEmit.Instance.FLClear(Comments);
                }catch(System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

    }
}
