/*
 * Represents the CHECKSUM option of a table definition as an immutable syntax node that holds a
 * keyword, an assignment operator and an integrity-checking option. The internal constructors
 * reject any null child before storing it. The protected overloads, which the serializer uses, and
 * the error constructors skip that check. GetSlot exposes the children by index in the same order
 * the serializer writes and reads them, so the two must change together. Changes go through Copy,
 * Replace or the nested Builder, and only the integrity-checking member can be swapped when
 * rebuilding from an existing node.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode.Attributes;

    [
    Category("DDL Content", true, false),
    GrammarElement("[Create Table] CHECKSUM", true, false)
    ]
    public partial class TdChecksumOption : TdOption
    {
        #region Members

        /// <summary>
        /// The children are readonly, so any change produces a new node through Copy, Replace or
        /// the Builder instead of mutating this one.
        /// </summary>
        public readonly TdKeyword Checksum;

        public readonly SqlOperator Assign;

        public readonly TdChecksumIntegrityCheckingOption IntegrityChecking;
        
        #endregion

        public const string NodeName = "ChecksumOption";

        /// <summary>
        /// Key that Serializer reports as its Key to identify serialized records of this node type.
        /// </summary>
        private const long uniqueKey = 639276723624173563L;

        /// <summary>
        /// Validation is folded into the first chained argument because C# allows no statement
        /// before this(...). The call either throws or passes checksum through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdChecksumOption(TdKeyword checksum, SqlOperator assign, TdChecksumIntegrityCheckingOption integrityChecking) : this(
            MemberValidation(checksum, assign, integrityChecking) ? checksum : null,
            assign,
            integrityChecking,
            0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdKeyword checksum, SqlOperator assign, TdChecksumIntegrityCheckingOption integrityChecking)
        {
            // Only the first null member is reported, checked in the order Checksum, Assign,
            // IntegrityChecking. For example, with assign and integrityChecking both null,
            // paramName becomes "Assign".
            var paramName = checksum == null ? nameof (Checksum) : assign == null ? nameof (Assign) : integrityChecking == null ? nameof (IntegrityChecking) : null;
            if (paramName != null) throw new ArgumentNullException(paramName, "TdChecksumOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused __filler argument only separates this unvalidated overload from the
        /// validating one with the same children. The serializer calls it directly, so no null
        /// check runs on that path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdChecksumOption(TdKeyword checksum, SqlOperator assign, TdChecksumIntegrityCheckingOption integrityChecking, int __filler) : base(0)
        {
            this.Checksum = checksum;
            this.Assign = assign;
            this.IntegrityChecking = integrityChecking;
        }

        /// <summary>
        /// Applies the same validation as the first constructor, then chains with a source location
        /// and builds a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdChecksumOption(TdKeyword checksum, SqlOperator assign, TdChecksumIntegrityCheckingOption integrityChecking, ref LocationInfo locationInfo) : this(
            ref locationInfo,
            MemberValidation(checksum, assign, integrityChecking) ? checksum : null,
            assign,
            integrityChecking)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdChecksumOption(ref LocationInfo locationInfo, TdKeyword checksum, SqlOperator assign, TdChecksumIntegrityCheckingOption integrityChecking) : base(ref locationInfo, false)
        {
            this.Checksum = checksum;
            this.Assign = assign;
            this.IntegrityChecking = integrityChecking;
        }

        [ExcludeFromCodeCoverage]
        protected TdChecksumOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Builds an error node from raw text; NodeFactory uses it, and no children are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdChecksumOption(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Builds an error node at the given location; Checksum, Assign and IntegrityChecking stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdChecksumOption(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TdChecksumOption(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.ChecksumOption;

        /// <summary>
        /// Slot 0 is Checksum, 1 is Assign and 2 is IntegrityChecking, matching SlotCount and the
        /// serializer's write order. Any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill (this.Checksum);
                case 1: return slot.Fill(this.Assign);
                case 2: return slot.Fill(this.IntegrityChecking);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Created on the first access of Factory and cached here for later calls.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdChecksumOption, Builder> Factory => factory ?? (factory = new NodeFactory ());

        /// <summary>
        /// Re-emits the node through TdEmit, reusing Checksum and Assign. A null integrityChecking
        /// keeps the current option, so null cannot be substituted this way. The new node is passed
        /// to TrackCopy with the optional token source before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdChecksumOption Copy(TdChecksumIntegrityCheckingOption integrityChecking = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var replacement = TdEmit.Instance.CreateChecksumOption(
                this.Checksum,
                this.Assign,
                integrityChecking ?? this.IntegrityChecking
                );
            this.TrackCopy (replacement, trackerTokenSource);
            return replacement;
        }

        /// <summary>
        /// Runs every child through the replacer context and emits a fresh node from the results,
        /// leaving this node untouched.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateChecksumOption(
                ctx.Apply(this.Checksum),
                ctx.Apply(this.Assign),
                ctx.Apply(this.IntegrityChecking)
                );
        }

        /// <summary>
        /// Supplies error nodes from a location or from text, and builders seeded from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdChecksumOption, Builder>
        {
            protected override TdChecksumOption CreateErrorNode(ref LocationInfo location)
            {
                return new TdChecksumOption(ref location);
            }
            protected override TdChecksumOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdChecksumOption(text);
            }

            public override Builder CreateBuilder(TdChecksumOption node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The MEF Export attribute lets composition discover this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdChecksumOption>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdChecksumOption node, SerializerContext ctx)
            {
                ctx.Write(node.Checksum);
                ctx.Write(node.Assign);
                ctx.Write(node.IntegrityChecking);
            }
            /// <summary>
            /// Reads the children back in the order WriteChildren wrote them and uses the
            /// unvalidated constructor. A cast throws InvalidCastException if the stream holds a
            /// different type.
            /// </summary>
            protected override TdChecksumOption CreateObject(SerializerContext ctx)
            {
                return new TdChecksumOption((TdKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (TdChecksumIntegrityCheckingOption)ctx.Read(), 0);
            }
        }
    }

    public partial class TdChecksumOption
    {
        /// <summary>
        /// Only IntegrityChecking is editable here; Checksum and Assign have no builder members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdChecksumOption>
        {
            /// <summary>
            /// Given an origin, the builder starts from that node's integrity-checking option.
            /// </summary>
            public Builder(TdChecksumOption origin = null) : base (origin)
            {
                if (origin != null)
                {
                    this.integrityChecking.Value = origin.IntegrityChecking;
                }
            }
            public override int TypeId => TdConstants.ChecksumOption;
            public TdChecksumIntegrityCheckingOption IntegrityChecking
            {
                get { return this.integrityChecking.Value; }
                // Null is rejected at assignment, so a missing option surfaces at the setter
                // rather than at build time.
                set { this.integrityChecking.SetValue(value ?? throw new ArgumentNullException(nameof (value), "IntegrityChecking value can't be null."), this); }
            }
            public TBuilder GetIntegrityCheckingBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TNode : TdChecksumIntegrityCheckingOption where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
			    return this.GetBuilder (factory, ref this.integrityChecking);
            }
            public void SetIntegrityCheckingBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : TdChecksumIntegrityCheckingOption
            {
                this.integrityChecking.SetBuilder(builder, this);
            }
            private Member<TdChecksumIntegrityCheckingOption> integrityChecking;
            /// <summary>
            /// The accessor lambda returns the field by ref, so the proxy reads and writes the
            /// builder's member in place.
            /// </summary>
            public MemberProxy<TdChecksumIntegrityCheckingOption> GetIntegrityCheckingSlot() => CreateMemberProxy(
                this,
                new MemberAccessor<TdChecksumIntegrityCheckingOption, Builder>(builder => ref builder.integrityChecking)
                );

            /// <summary>
            /// With an origin, Copy keeps the origin's keyword and operator and takes the builder's
            /// current integrity-checking value. Without one, only that value and the comments go
            /// to TdEmit, and an ArgumentNullException is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override TdChecksumOption BuildImpl()
            {
                if (this.Origin != null) return this.Origin.Copy(this.integrityChecking.GetValue(), this.CopyTrackerToken);
                try
                {
                    return TdEmit.Instance.ChecksumOption(
                        this.integrityChecking.GetValue(),
                        this.Comments
                        );
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
