/*
 * Models an external-table execute-location option that carries one SQL literal, NumberSegments,
 * and supplies the factory, builder, copy, rewrite and serialization support for it. The internal
 * constructors call MemberValidation inside their constructor initializers, so a null literal
 * throws ArgumentNullException before any base constructor runs. The protected constructors store
 * their arguments unchecked or make error nodes. NodeFactory supplies error nodes and builders,
 * Builder either copies an origin node or asks GPEmit for a new one, and Serializer writes and
 * reads the single child under the uniqueKey value.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.GP.Sql.Ast
{
    public class GPExecuteLocationNumberSegments :
        GPExternalTableExecuteLocationOption
    {
        public const string NodeName = "ExecuteLocationNumberSegments";

        /// <summary>
        /// MemberValidation either throws or returns true, so the ternary always passes
        /// numberSegments through, and the trailing 0 picks the unchecked __filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPExecuteLocationNumberSegments(SqlLiteral numberSegments)
            : 
            this
                (MemberValidation(numberSegments) ? numberSegments : null,
                0)
        {
        }

        /// <summary>
        /// Returning bool lets the check run inside a constructor initializer; a null literal
        /// throws with parameter name NumberSegments, so false is never returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlLiteral numberSegments)
        {
            var memberName =
                numberSegments == null
                    ? "NumberSegments"
                    : null;
            if (memberName != null)
                throw new System.ArgumentNullException(memberName, "GPExecuteLocationNumberSegments must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the literal with no null check; __filler only sets this overload apart from the
        /// validating one, and Serializer.CreateObject calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPExecuteLocationNumberSegments(
            SqlLiteral numberSegments,
            int __filler)
            : 
            base(0)
        {
            NumberSegments = numberSegments;
        }

        /// <summary>
        /// Validates like the first constructor, then reaches the location-aware overload, whose
        /// reordered parameters keep the signatures distinct.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPExecuteLocationNumberSegments(SqlLiteral numberSegments, ref LocationInfo locationInfo)
            : 
            this(ref locationInfo, MemberValidation(numberSegments) ? numberSegments : null)
        {
        }

        /// <summary>
        /// isError false marks a well-formed node that still records its source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPExecuteLocationNumberSegments(ref LocationInfo locationInfo, SqlLiteral numberSegments)
            : 
            base(ref locationInfo, false)
        {
            NumberSegments = numberSegments;
        }

        [ExcludeFromCodeCoverage]
        protected GPExecuteLocationNumberSegments(ref LocationInfo locationInfo, bool isError)
            : 
            base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal GPExecuteLocationNumberSegments(Sequence<PlainAtom> text)
            : 
            base(text)
        {
        }

        /// <summary>
        /// Passes isError true and leaves NumberSegments null; NodeFactory uses it, and the text
        /// overload, to make error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal GPExecuteLocationNumberSegments(ref LocationInfo locationInfo)
            : 
            base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected GPExecuteLocationNumberSegments(PlainAtom node)
            : 
            base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return GPConstants.ExecuteLocationNumberSegments;
            }
        }

        /// <summary>
        /// Index 0 yields NumberSegments and any other index throws ArgumentException, matching
        /// SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(
            int index,
            ref Slot slot)
        {
            if (index == 0)
            {
                return
                    slot.Fill(NumberSegments);
            }

            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Both error nodes it makes have a null NumberSegments, and CreateBuilder treats the given
        /// node as the builder's origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory :
            Factory<GPExecuteLocationNumberSegments, GPExecuteLocationNumberSegments.Builder>
        {
            protected override GPExecuteLocationNumberSegments CreateErrorNode(ref LocationInfo location)
            {
                return
                    new GPExecuteLocationNumberSegments(ref location);
            }

            protected override GPExecuteLocationNumberSegments CreateErrorNode(Sequence<PlainAtom> text)
            {
                return
                    new GPExecuteLocationNumberSegments(text);
            }

            public override GPExecuteLocationNumberSegments.Builder CreateBuilder(GPExecuteLocationNumberSegments node)
            {
                return
                    new GPExecuteLocationNumberSegments.Builder(node);
            }
        }

        /// <summary>
        /// Created on first read and cached in the static field, so later reads get the same
        /// NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<GPExecuteLocationNumberSegments, GPExecuteLocationNumberSegments.Builder> Factory
        {
            get
            {
                return
                    GPExecuteLocationNumberSegments.factory ?? (GPExecuteLocationNumberSegments.factory = new GPExecuteLocationNumberSegments.NodeFactory());
            }
        }

        private static GPExecuteLocationNumberSegments.NodeFactory factory;
        public readonly SqlLiteral NumberSegments;
        private const long uniqueKey = 639276723827922900L;

        /// <summary>
        /// A null argument keeps the current literal, so Copy() reproduces the node and a literal
        /// cannot be cleared this way; GPEmit builds the result and TrackCopy ties it to this node
        /// through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public GPExecuteLocationNumberSegments Copy(SqlLiteral numberSegments = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy =
                GPEmit.Instance.CreateExecuteLocationNumberSegments(
                    (numberSegments != null ? numberSegments : NumberSegments));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds a new node from ctx.Apply on the child instead of changing this one, whose field
        /// is read-only.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return
                GPEmit.Instance.CreateExecuteLocationNumberSegments(
                    ctx.Apply(NumberSegments));
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer :
            Zenletia.Common.AST.Compound.CompoundSerializer<GPExecuteLocationNumberSegments>
        {
            public override long Key
            {
                get
                {
                    return GPExecuteLocationNumberSegments.uniqueKey;
                }
            }

            protected override void WriteChildren(GPExecuteLocationNumberSegments node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.NumberSegments);
            }

            /// <summary>
            /// Reads the child written by WriteChildren and uses the __filler constructor, so no
            /// null test runs here.
            /// </summary>
            protected override GPExecuteLocationNumberSegments CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return
                    new GPExecuteLocationNumberSegments((SqlLiteral)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder :
            Zenletia.Common.AST.CompoundBuilder<GPExecuteLocationNumberSegments>
        {
            /// <summary>
            /// Seeds the field from the origin so an untouched builder reproduces it.
            /// </summary>
            public Builder(GPExecuteLocationNumberSegments origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.numberSegments = origin.NumberSegments;
                }
            }

            public override int TypeId
            {
                get
                {
                    return GPConstants.ExecuteLocationNumberSegments;
                }
            }

            public SqlLiteral NumberSegments
            {
                get
                {
                    return this.numberSegments;
                }
                // Null is refused only without an origin; with one, a null value reaches Copy in
                // BuildImpl and the origin's literal is kept.
                set
                {
                    if (Origin == null && value == null)
                        throw new System.ArgumentNullException("value", "NumberSegments value can't be null.");
                    this.numberSegments = value;
                    SetModified();
                }
            }

            private SqlLiteral numberSegments;

            /// <summary>
            /// An ArgumentNullException from GPEmit, as when NumberSegments was never set, is
            /// rethrown as the builder's missing-member exception.
            /// </summary>
            protected override GPExecuteLocationNumberSegments BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(this.numberSegments, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return GPEmit.Instance.ExecuteLocationNumberSegments(this.numberSegments);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
