/*
 * Models a TPump logon statement as a syntax-tree node with exactly one child, a TdsCommonLogOn.
 * The public and internal constructors validate that child before storing it, while the error-node
 * constructors store no child at all. The nested types cover the other ways a node is made or
 * rebuilt: NodeFactory creates error nodes and builders, Serializer writes and reads the child,
 * and Builder collects a child and produces a node through TdsEmit.Instance. Copy and Replace also
 * produce new nodes through TdsEmit.Instance rather than changing this one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.T12Data.Script.Ast;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Represents the TpumpLogOn node.
    /// </summary>
    public class TdsTPumpLogOn : TdsStat, ITPump
    {
        /// <summary>
        /// The node's only child. The constructors that take a logOn assign it; the error-node
        /// constructors leave it null.
        /// </summary>
        public readonly TdsCommonLogOn LogOn;

        public const string NodeName = "TPumpLogOn";

        private static NodeFactory factory;

        private const long uniqueKey = 639276723739481747L;

        /// <summary>
        /// Validation runs inside the constructor-initializer argument because an initializer
        /// cannot hold statements. The null branch is never taken, since MemberValidation either
        /// returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTPumpLogOn(TdsCommonLogOn logOn)
            : this(
#pragma warning disable 162, 429

                MemberValidation(logOn) ? logOn : null
#pragma warning restore 162, 429

                    , 0)
        { }

        /// <summary>
        /// Returns true when logOn is present; otherwise throws ArgumentNullException with "LogOn"
        /// as the parameter name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsCommonLogOn logOn)
        {
            var __errorMessage = logOn is null ? nameof(LogOn)
                : null;
            if (__errorMessage != null)
            {
                throw new System.ArgumentNullException(__errorMessage, "TdsTPumpLogOn must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused __filler argument only gives this overload a different signature from the
        /// internal one. It stores logOn without validation, and Serializer.CreateObject calls it
        /// when reading a stored node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpLogOn(TdsCommonLogOn logOn, int __filler)
            : base(0)
        {
            LogOn = logOn;
        }

        /// <summary>
        /// Validates like the constructor above, then forwards with locationInfo first so that the
        /// overload below is chosen.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTPumpLogOn(TdsCommonLogOn logOn, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo,
#pragma warning disable 162, 429
            MemberValidation(logOn) ? logOn : null
#pragma warning restore 162, 429
            )
        { }

        /// <summary>
        /// Passes isError false because this overload always receives a validated child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpLogOn(ref Zenletia.Common.AST.LocationInfo locationInfo, TdsCommonLogOn logOn)
            : base(ref locationInfo, false)
        {
            LogOn = logOn;
        }

        [ExcludeFromCodeCoverage]
        protected TdsTPumpLogOn(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpLogOn(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Builds an error node from a location with isError true; NodeFactory.CreateErrorNode uses
        /// this overload, and LogOn stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpLogOn(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdsTPumpLogOn(Zenletia.Common.AST.PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.TPumpLogOn;

        /// <summary>
        /// Slot 0 is the only valid index, matching SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:return slot.Fill(this.LogOn);
                default:throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// The NodeFactory is created on first access and reused by later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdsTPumpLogOn, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Passes every optional argument unchanged to LogOn.Copy, which applies the changes to the
        /// child. The copied child is then wrapped in a new node, so this node is left as it is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpLogOn Copy(
        bool? point = default(bool?),
        Zenletia.Common.AST.Option<TdsTdpid>? tdpid = default(Zenletia.Common.AST.Option<TdsTdpid>?),
        Zenletia.Common.AST.Option<TdsLiteralExpr>? userId = default(Zenletia.Common.AST.Option<TdsLiteralExpr>?),
        bool? comma1 = default(bool?),
        Zenletia.Common.AST.Option<TdsLiteralExpr>? password = default(Zenletia.Common.AST.Option<TdsLiteralExpr>?),
        Zenletia.Common.AST.Option<TdsAcctid>? acctId = default(Zenletia.Common.AST.Option<TdsAcctid>?),
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var r = TdsEmit.Instance.CreateTPumpLogOn(LogOn.Copy(point, tdpid, userId, comma1, password, acctId, trackerTokenSource));
            // Records the new node against trackerTokenSource before returning it.
            TrackCopy(r, trackerTokenSource);
            return r;
        }

        /// <summary>
        /// Lets the replacer context substitute the child, then always builds a new node from the
        /// result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            var r = TdsEmit.Instance.CreateTPumpLogOn(
        ctx.Apply<TdsCommonLogOn>(this.LogOn)
        );
    
        return r;
        }


        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdsTPumpLogOn, Builder>
        {
            protected override TdsTPumpLogOn CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTPumpLogOn(ref location);
            }
            protected override TdsTPumpLogOn CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TdsTPumpLogOn(text);
            }
            public override Builder CreateBuilder(TdsTPumpLogOn node)
            {
                return new Builder(node);
            }
        }

    /// <summary>
    /// Uses uniqueKey as its serializer key.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdsTPumpLogOn>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(TdsTPumpLogOn node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Writes the child; CreateObject must read values back in this same order.
            ctx.Write(node.LogOn);
        }

        protected override TdsTPumpLogOn CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // The cast relies on the stored value having been written by WriteChildren.
            return new TdsTPumpLogOn(
        (TdsCommonLogOn)ctx.Read()
        ,
        0
        );
        }
    }
        
        /// <summary>
        /// Collects the child, either as a finished node or as a nested builder, and produces a
        /// node in BuildImpl.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdsTPumpLogOn>
        {
            public Builder(TdsTPumpLogOn origin = null)
                : base(origin)
            {
                if(origin is null)
                        return;
                // Seeds the member from the origin so that an unchanged builder rebuilds the same
                // child.
                logOn.Value = origin.LogOn;
            }

            public override int TypeId => TdsConstants.TPumpLogOn;

            private Zenletia.Common.AST.BaseBuilder.Member<TdsCommonLogOn> logOn; 

            public TdsCommonLogOn LogOn
            {
                get { return logOn.Value; }
                // Rejects null, so a child can only be cleared by leaving the member unset.
                set { logOn.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "LogOn value can't be null."), this); }
            }

            public TBuilder GetLogOnBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode:TdsCommonLogOn
                where TBuilder :  Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Returns a nested builder for the child through the base GetBuilder, which
                // receives the member by ref.
                return GetBuilder<TdsCommonLogOn, TNode, TBuilder>(factory, ref logOn);
            }

            public void SetLogOnBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode:TdsCommonLogOn
            {
                logOn.SetBuilder(builder, this);
            }


            /// <summary>
            /// The accessor returns the builder's member field by ref, so the proxy reads and
            /// writes the builder's own slot.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<TdsCommonLogOn> GetLogOnSlot()
            {
                return CreateMemberProxy(this, new MemberAccessor<TdsCommonLogOn, Builder>(builder => ref builder.logOn));
            }
            
            protected override TdsTPumpLogOn BuildImpl()
            {
                try
                {
                    // A nested builder wins over a stored value: the child is built from the
                    // nested builder if there is one, otherwise the stored value is used.
                    return TdsEmit.Instance.TPumpLogOn(
        this.logOn.Builder?.Build()??this.logOn.Value
        );
                }
                catch(System.ArgumentNullException arg)
                {
                    // Converts a null-argument failure from TdsEmit into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(arg);
                }
            }
        }
    }
}
