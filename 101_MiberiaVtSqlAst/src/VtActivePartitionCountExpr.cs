/*
 * Builds and holds an immutable expression node made of a keyword followed by a signed numeric
 * literal, exposed through exactly two child slots. Nodes come from the validating constructors,
 * from NodeFactory as error nodes, from the Serializer, or from the nested Builder. The Builder
 * either copies an existing node with a new literal or asks VtEmit to create a fresh node. Copy
 * and Replace also rebuild through VtEmit instead of changing fields, so the keyword and literal
 * never change after construction. The child order, keyword then literal, is shared by GetSlot,
 * Replace and the serializer's write and read steps, and must stay the same in all of them.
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

namespace Miberia.Vt.Sql.Ast
{
    public class VtActivePartitionCountExpr : SqlExpr, IVtAst
    {
        /// <summary>
        /// Child in slot 0. It is non-null on nodes from the validating constructors, but the
        /// error-node constructors never assign it.
        /// </summary>
        public readonly VtKeyword ActivePartitionCount;
        /// <summary>
        /// Child in slot 1, and the only member the Builder lets a caller change.
        /// </summary>
        public readonly SqlSignedNumericLiteral IntegerValue;
        public const string NodeName = "ActivePartitionCountExpr";
        /// <summary>
        /// Set once by the static constructor; each instance constructor reads it and discards the
        /// value.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Cached NodeFactory, created on the first read of the Factory property.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723730666535L;

        protected override Miberia.AnsiSql.AST.Precedence Precedence
        {
            get { return Miberia.AnsiSql.AST.Precedence.Atomic; }
        }

        /// <summary>
        /// MemberValidation runs inside the argument list of the this(...) call, so it executes
        /// before any base constructor. It either throws or returns true, so the null branch of the
        /// ternary is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtActivePartitionCountExpr(VtKeyword activePartitionCount, SqlSignedNumericLiteral integerValue)
            : this(MemberValidation(activePartitionCount, integerValue) ? activePartitionCount : null, integerValue, 0)
        {
        }

        /// <summary>
        /// The keyword is checked first, so when both members are null the exception names
        /// ActivePartitionCount, not IntegerValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(VtKeyword activePartitionCount, SqlSignedNumericLiteral integerValue)
        {
            string missing = activePartitionCount is null ? "ActivePartitionCount" : integerValue is null ? "IntegerValue" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "VtActivePartitionCountExpr must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// This constructor does no validation; the unused int only selects the overload.
        /// Serializer.CreateObject uses it, so deserialized nodes are not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtActivePartitionCountExpr(VtKeyword activePartitionCount, SqlSignedNumericLiteral integerValue, int __filler)
            : base(0)
        {
            _ = InitToken;
            ActivePartitionCount = activePartitionCount;
            IntegerValue = integerValue;
        }

        /// <summary>
        /// Applies the same null checks as the two-argument constructor, then records the source
        /// location with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtActivePartitionCountExpr(VtKeyword activePartitionCount, SqlSignedNumericLiteral integerValue, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(activePartitionCount, integerValue) ? activePartitionCount : null, integerValue)
        {
        }

        [ExcludeFromCodeCoverage]
        protected VtActivePartitionCountExpr(ref LocationInfo locationInfo, VtKeyword activePartitionCount, SqlSignedNumericLiteral integerValue)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            ActivePartitionCount = activePartitionCount;
            IntegerValue = integerValue;
        }

        /// <summary>
        /// Leaves both children unassigned; the caller's isError flag is passed straight to the
        /// base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtActivePartitionCountExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal VtActivePartitionCountExpr(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node for a source span: isError is fixed at true and both children stay
        /// null. NodeFactory.CreateErrorNode(ref LocationInfo) calls this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtActivePartitionCountExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected VtActivePartitionCountExpr(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Reading VtLanguageServices.InitToken here makes that type initialize before this one
        /// finishes initializing.
        /// </summary>
        static VtActivePartitionCountExpr()
        {
            InitToken = VtLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return VtConstants.ActivePartitionCountExpr; }
        }

        /// <summary>
        /// Index 0 maps to the keyword and 1 to the literal; any other index, negatives included,
        /// throws. SlotCount must stay at 2 to match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(ActivePartitionCount);
            }
            if (index == 1)
            {
                return slot.Fill(IntegerValue);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Creates the NodeFactory on first access and returns the cached instance afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<VtActivePartitionCountExpr, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Rebuilds through VtEmit with the same keyword. A null integerValue keeps the current
        /// literal, so Copy cannot clear it. The copy is then passed to TrackCopy with the optional
        /// token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public VtActivePartitionCountExpr Copy(SqlSignedNumericLiteral integerValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            VtActivePartitionCountExpr copy = VtEmit.Instance.CreateActivePartitionCountExpr(ActivePartitionCount, integerValue ?? IntegerValue);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes each child through the context in slot order and emits a new node from the
        /// results; this node is left as it was.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return VtEmit.Instance.CreateActivePartitionCountExpr(ctx.Apply<VtKeyword>(ActivePartitionCount), ctx.Apply<SqlSignedNumericLiteral>(IntegerValue));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return VtLanguageServices.Instance; }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtActivePartitionCountExpr, Builder>
        {
            protected override VtActivePartitionCountExpr CreateErrorNode(ref LocationInfo location)
            {
                return new VtActivePartitionCountExpr(ref location);
            }

            protected override VtActivePartitionCountExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtActivePartitionCountExpr(text);
            }

            public override Builder CreateBuilder(VtActivePartitionCountExpr node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The MEF Export attribute publishes this class as an ISerializerDelegate so a composition
        /// container can find it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<VtActivePartitionCountExpr>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the keyword, then the literal. CreateObject reads them in that order, so the
            /// two methods must change together.
            /// </summary>
            protected override void WriteChildren(VtActivePartitionCountExpr node, SerializerContext ctx)
            {
                ctx.Write<VtKeyword>(node.ActivePartitionCount);
                ctx.Write<SqlSignedNumericLiteral>(node.IntegerValue);
            }

            /// <summary>
            /// Uses the non-validating constructor, so a null child read from the stream is kept
            /// rather than rejected.
            /// </summary>
            protected override VtActivePartitionCountExpr CreateObject(SerializerContext ctx)
            {
                return new VtActivePartitionCountExpr((VtKeyword)ctx.Read(), (SqlSignedNumericLiteral)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Tracks only the literal; the keyword is not a builder member. BuildImpl therefore passes
        /// only the literal and comments to VtEmit, and an edited node keeps its origin's keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtActivePartitionCountExpr>
        {
            private BaseBuilder.Member<SqlSignedNumericLiteral> integerValue;

            /// <summary>
            /// When started from a node, the builder preloads its literal, so building without
            /// edits reproduces that literal.
            /// </summary>
            public Builder(VtActivePartitionCountExpr origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    integerValue.Value = origin.IntegerValue;
                }
            }

            public override int TypeId
            {
                get { return VtConstants.ActivePartitionCountExpr; }
            }

            public SqlSignedNumericLiteral IntegerValue
            {
                get { return integerValue.Value; }
                // Null is rejected when assigned rather than left for BuildImpl to report.
                set { integerValue.SetValue(value ?? throw new ArgumentNullException(nameof(value), "IntegerValue value can't be null."), this); }
            }

            /// <summary>
            /// Hands a ref to the member field to the base GetBuilder, so the nested builder is
            /// kept in that same member.
            /// </summary>
            public TBuilder GetIntegerValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlSignedNumericLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlSignedNumericLiteral, TNode, TBuilder>(factory, ref integerValue);
            }

            public void SetIntegerValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlSignedNumericLiteral
            {
                integerValue.SetBuilder((IAstBuilder<SqlSignedNumericLiteral>)builder, this);
            }

            public MemberProxy<SqlSignedNumericLiteral> GetIntegerValueSlot()
            {
                // The ref-returning lambda gives the proxy direct access to this builder's field,
                // so its reads and writes reach the field itself.
                return BaseBuilder.CreateMemberProxy<Builder, SqlSignedNumericLiteral>(this, (Builder builder) => ref builder.integerValue);
            }

            /// <summary>
            /// With an origin, the origin is copied with the current literal substituted; this path
            /// is outside the try. Otherwise VtEmit creates the node, and any ArgumentNullException
            /// it raises is rethrown as the exception GetMissingMemberException builds from it.
            /// </summary>
            protected override VtActivePartitionCountExpr BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(integerValue.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return VtEmit.Instance.ActivePartitionCountExpr(integerValue.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
