/*
 * Represents the WITH CHECK / NO CHECK clause as an immutable tree node with two children: a WITH
 * keyword and a CHECK-or-NO-CHECK keyword. The validating constructors check both children and
 * then hand off to protected constructors that only store them. Other constructors build error
 * nodes from a location or from raw text. GetSlot, Replace and the serializer all visit the
 * children in the same order, With then CheckNoCheck. New nodes come from TSqlEmit, either
 * directly, through Copy, or through the nested Builder, which lets callers change only
 * CheckNoCheck.
 */
using Zenletia.Common.AST;
namespace Miberia.Transact.Sql.Ast
{
    using SqlFragment = Zenletia.Common.AST.IAtom;

    /// <summary>
    /// WITH CHECK | NO CHECK
    /// </summary>
    public class TSqlWithCheckNoCheck
        : TSqlCompound
    {
        /// <summary>
        /// WITH
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword With;

        /// <summary>
        /// CHECK | NO CHECK
        /// </summary>
        public readonly TSqlCheckNoCheckKeyword CheckNoCheck;

        /// <summary>
        /// "WithCheckNoCheck"
        /// </summary>
        public const string NodeName = "WithCheckNoCheck";

        /// <summary>
        /// Created on the first read of the Factory property and reused on later reads.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the serializer's Key, and differs from the key used by
        /// TSqlWithLowPriorityLockWait.
        /// </summary>
        private const long uniqueKey = 639276723842086563L;

        /// <summary>
        /// A constructor initializer can only take expressions, so validation runs inside the
        /// ternary. MemberValidation either throws or returns true, so with always passes through
        /// unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlWithCheckNoCheck(Miberia.AnsiSql.AST.SqlKeyword with, TSqlCheckNoCheckKeyword checkNoCheck)
            : this(MemberValidation(with, checkNoCheck) ? with : default, checkNoCheck, 0) { }

        /// <summary>
        /// Reports only the first null member, checked in declaration order; when both arguments
        /// are null the exception names "With". The method never returns false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword with, TSqlCheckNoCheckKeyword checkNoCheck)
        {
            var argName = 
                with == null ? "With" :
                checkNoCheck == null ? "CheckNoCheck" :
                null;
            if (argName != null)
            {
                throw new System.ArgumentNullException(argName, "TSqlWithCheckNoCheck must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the children without a null check. The unused int only gives this overload a
        /// signature distinct from the validating one, and the serializer's CreateObject builds
        /// nodes through it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlWithCheckNoCheck(Miberia.AnsiSql.AST.SqlKeyword with, TSqlCheckNoCheckKeyword checkNoCheck, int __filler) : base(0)
        {
            this.With = with;
            this.CheckNoCheck = checkNoCheck;
        }

        /// <summary>
        /// Runs the same null validation as the plain constructor, then records the source
        /// location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlWithCheckNoCheck(Miberia.AnsiSql.AST.SqlKeyword with, TSqlCheckNoCheckKeyword checkNoCheck, ref Zenletia.Common.AST.LocationInfo @locationInfo)
            : this(ref locationInfo, MemberValidation(with, checkNoCheck) ? with : default, checkNoCheck) { }

        /// <summary>
        /// Passes false as the error flag, so the node is not marked as an error; this overload
        /// does no null checks itself.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlWithCheckNoCheck(ref Zenletia.Common.AST.LocationInfo @locationInfo, Miberia.AnsiSql.AST.SqlKeyword with, TSqlCheckNoCheckKeyword checkNoCheck) : base(ref locationInfo, false)
        {
            this.With = with;
            this.CheckNoCheck = checkNoCheck;
        }

        /// <summary>
        /// Leaves both children null and forwards the caller's error flag unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlWithCheckNoCheck(ref Zenletia.Common.AST.LocationInfo @locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlWithCheckNoCheck(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Passes true as the error flag; NodeFactory builds its location-based error nodes through
        /// this overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlWithCheckNoCheck(ref Zenletia.Common.AST.LocationInfo @locationInfo)
            : base(ref locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlWithCheckNoCheck(Zenletia.Common.AST.PlainAtom node) : base(node) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.WithCheckNoCheck; } }

        /// <summary>
        /// Slot 0 is With and slot 1 is CheckNoCheck, which matches a SlotCount of 2; any other
        /// index, for example 2, throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.With);
                case 1: return slot.Fill(this.CheckNoCheck);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TSqlWithCheckNoCheck, TSqlWithCheckNoCheck.Builder> Factory
        {
            get { return factory ??= new NodeFactory(); }
        }

        /// <summary>
        /// Only CheckNoCheck can be swapped, and With is always taken from this node. Because of
        /// the ??, passing null keeps the current keyword rather than clearing it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlWithCheckNoCheck Copy(TSqlCheckNoCheckKeyword checkNoCheck = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = TSqlEmit.Instance.CreateWithCheckNoCheck(this.With, checkNoCheck ?? this.CheckNoCheck);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Rebuilds the node from each child after ctx.Apply, taking the children in GetSlot order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateWithCheckNoCheck(
                ctx.Apply(this.With),
                ctx.Apply(this.CheckNoCheck));
        }

        /// <summary>
        /// Supplies error nodes, from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Zenletia.Common.AST.Factory<TSqlWithCheckNoCheck, TSqlWithCheckNoCheck.Builder>
        {
            protected override TSqlWithCheckNoCheck CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TSqlWithCheckNoCheck(ref location);
            }
            protected override TSqlWithCheckNoCheck CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TSqlWithCheckNoCheck(text);
            }
            public override TSqlWithCheckNoCheck.Builder CreateBuilder(TSqlWithCheckNoCheck node)
            {
                return new TSqlWithCheckNoCheck.Builder(node);
            }
        }

        /// <summary>
        /// Exported under ISerializerDelegate so that MEF composition can pick it up.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal sealed class Serializer : Compound.CompoundSerializer<TSqlWithCheckNoCheck>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// The write order here must match the read order in CreateObject: With first, then
            /// CheckNoCheck.
            /// </summary>
            protected override void WriteChildren(TSqlWithCheckNoCheck node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.With);
                ctx.Write(node.CheckNoCheck);
            }
            protected override TSqlWithCheckNoCheck CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Goes through the filler constructor, so a deserialized node is neither
                // null-checked nor given location info here.
                return new TSqlWithCheckNoCheck((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (TSqlCheckNoCheckKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Only CheckNoCheck is a builder member, so a built node's WITH keyword comes either from
        /// the origin or from TSqlEmit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlWithCheckNoCheck>
        {
            private TSqlCheckNoCheckKeyword checkNoCheck;

            public Builder(TSqlWithCheckNoCheck origin = null) : base(origin)
            {
                // Seeds the field directly from the origin, which skips the setter's null check
                // and its SetModified call.
                if (origin != null)
                {
                    this.checkNoCheck = origin.CheckNoCheck;
                }
            }

            public override int TypeId { get { return TSqlConstants.WithCheckNoCheck; } }
            public TSqlCheckNoCheckKeyword CheckNoCheck
            {
                get { return this.checkNoCheck; }
                set
                {
                    // Null is rejected only when the builder has no origin. On a builder seeded
                    // from a node, null is accepted, and through Copy's ?? it keeps the origin's
                    // keyword.
                    if (this.Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException("value", "CheckNoCheck value can't be null.");
                    }
                    this.checkNoCheck = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, the result is a copy of it that carries the builder's CheckNoCheck
            /// and CopyTrackerToken.
            /// </summary>
            protected override TSqlWithCheckNoCheck BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                            this.checkNoCheck,
                            this.CopyTrackerToken
                        );
                }
                // Without an origin, the node is emitted from CheckNoCheck and the builder's
                // Comments. An ArgumentNullException from the emitter is replaced by the exception
                // that GetMissingMemberException returns.
                try
                {
                    return TSqlEmit.Instance.WithCheckNoCheck(
                            this.checkNoCheck,
                            this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
