/*
 * Builds an immutable syntax-tree node with four required children: a set-session part, a function
 * keyword, a trace keyword and a trace option. The validating constructors reject any null child
 * before chaining to the protected constructors that store them, while the error constructors
 * leave every child null. Children are exposed by index through GetSlot and SlotCount, and the
 * serializer writes and reads them in that same 0–3 order. Copy and the nested Builder can change
 * only SetSession and TraceOption. Function and Trace are always carried over from the source node
 * when copying.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Provides access to the services and information for the 'SetSessionFunctionTrace' element.
    /// This class also allows access to other services for the element.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
    public class TdSetSessionFunctionTrace : SqlStat, IT12DataAst
    {
        #region Class members

        /// <summary>
        /// The four children are assigned only in constructors. Their declaration order matches
        /// slot indices 0–3 and the serializer order. Nodes made by the error or text constructors
        /// leave all four null.
        /// </summary>
        public readonly SqlSetSessionAbstract SetSession;
        public readonly SqlKeyword Function;
        public readonly TdKeyword Trace;
        public readonly TdFunctionTraceOption TraceOption;

        public const string NodeName = "SetSessionFunctionTrace";
        /// <summary>
        /// Assigned once in the static constructor from TdLanguageServices.InitToken. Every
        /// instance constructor reads it and discards the value.
        /// </summary>
        private static readonly Nil InitToken;

        #endregion

        #region Class Constructor
        
        /// <summary>
        /// MemberValidation runs inside the chained-constructor argument list, so the null check
        /// happens before any base constructor executes. It either throws or returns true, so the
        /// conditional always passes setSession on. The trailing 0 selects the storing overload.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
        [ExcludeFromCodeCoverage]
        internal TdSetSessionFunctionTrace(
              SqlSetSessionAbstract setSession, SqlKeyword function, TdKeyword trace, TdFunctionTraceOption traceOption
            )
            : this(
                MemberValidation(setSession, function, trace, traceOption) ? setSession : null,
                function, trace, traceOption, 0
            ) {
        }

        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlSetSessionAbstract setSession, SqlKeyword function, TdKeyword trace, TdFunctionTraceOption traceOption) {
            // Checks run in declaration order and only the first null is reported. For example,
            // with function and trace both null, the exception names "Function".
            var argName =
                setSession is null ? "SetSession" :
                function is null ? "Function" :
                trace is null ? "Trace" :
                traceOption is null ? "TraceOption" :
                default(string);
            if (!(argName is null)) {
                throw new ArgumentNullException(argName, "TdSetSessionFunctionTrace must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the members without any null check. Only the validating constructor and
        /// Serializer.CreateObject reach it, so deserialized nodes skip validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdSetSessionFunctionTrace(
              SqlSetSessionAbstract setSession, SqlKeyword function, TdKeyword trace, TdFunctionTraceOption traceOption, int __filler
            ) : base(0) {
            _ = InitToken;
            SetSession = setSession;
            Function = function;
            Trace = trace;
            TraceOption = traceOption;
        }

        /// <summary>
        /// This is the location-aware variant of the validating constructor. It reaches the base
        /// with isError set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdSetSessionFunctionTrace(SqlSetSessionAbstract setSession, SqlKeyword function, TdKeyword trace, TdFunctionTraceOption traceOption, ref LocationInfo locationInfo) : this(
            ref locationInfo, 
            MemberValidation(setSession, function, trace, traceOption) ? setSession : null, function, trace, traceOption) {}

        [ExcludeFromCodeCoverage]
        protected TdSetSessionFunctionTrace(ref LocationInfo locationInfo, SqlSetSessionAbstract setSession, SqlKeyword function, TdKeyword trace, TdFunctionTraceOption traceOption) : base(ref locationInfo,
            false) {
            _ = InitToken;
            SetSession = setSession;
            Function = function;
            Trace = trace;
            TraceOption = traceOption;
        }
        /// <summary>
        /// Leaves all four members null. The caller decides through isError whether the node is
        /// marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdSetSessionFunctionTrace(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
            _ = InitToken;
        }
        
        /// <summary>
        /// Used by NodeFactory.CreateErrorNode for raw text. No members are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
        protected internal TdSetSessionFunctionTrace(Sequence<PlainAtom> text) : base(text) {
            _ = InitToken;
        }
          
        /// <summary>
        /// Always passes isError as true to the base. NodeFactory uses it to make error nodes at a
        /// source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdSetSessionFunctionTrace(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
        protected TdSetSessionFunctionTrace(PlainAtom node) : base(node) {
            _ = InitToken;
        }

        #endregion

        #region ILangNode properties

        /// <summary>
        /// Returns the same constant as Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
        protected override int AstType { 
            get { 
                return TdConstants.SetSessionFunctionTrace;
            }
        }

        #endregion

        #region Compound members implementation

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
        protected override int GetSlot(int index, ref Slot slot) {
            // Any index outside 0–3 throws ArgumentException. This mapping must stay in step with
            // SlotCount and with the serializer order.
            switch (index) {
                case 0: return slot.Fill(SetSession);
                case 1: return slot.Fill(Function);
                case 2: return slot.Fill(Trace);
                case 3: return slot.Fill(TraceOption);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
        protected override int SlotCount {
            get {
                return 4;
            }
        }

        #endregion

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
        [ExcludeFromCodeCoverage]
        public static Factory<TdSetSessionFunctionTrace, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }

        #region Copy methods
        /// <summary>
        /// A null argument keeps this node's current child, so a child can't be cleared through
        /// Copy. For example, Copy(traceOption: t) reuses SetSession, Function and Trace and swaps
        /// in t. TrackCopy then links the new node to this one using the optional token source.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
        [ExcludeFromCodeCoverage]
        public TdSetSessionFunctionTrace Copy(SqlSetSessionAbstract setSession = null, TdFunctionTraceOption traceOption = null, ICopyTrackerTokenSource trackerTokenSource = null)  {
            var res = TdEmit.Instance.CreateSetSessionFunctionTrace(setSession ?? SetSession, Function, Trace, traceOption ?? TraceOption);
            TrackCopy(res, trackerTokenSource);
            return res;
        }
        #endregion

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
        protected override Compound Replace(ReplacerContext ctx) {
            // Applies the replacer context to each child in slot order and builds a new node from
            // the results.
            return TdEmit.Instance.CreateSetSessionFunctionTrace(
                  ctx.Apply(SetSession)
                , ctx.Apply(Function)
                , ctx.Apply(Trace)
                , ctx.Apply(TraceOption)
            );
        }

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
        public override LanguageServices Services {
            get { return TdLanguageServices.Instance; }
        }

        static TdSetSessionFunctionTrace() {
            InitToken = TdLanguageServices.InitToken;
        }
        
        /// <summary>
        /// Exported as an ISerializerDelegate for MEF discovery. Key returns uniqueKey so this node
        /// type can be recognised in a serialized stream.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
        internal class Serializer : CompoundSerializer<TdSetSessionFunctionTrace> {
            public Serializer() { }

            public override long Key {
                get {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject. If two writes were
            /// swapped, the casts there would receive the wrong node types.
            /// </summary>
            protected override void WriteChildren(TdSetSessionFunctionTrace node, SerializerContext ctx) {
                ctx.Write(node.SetSession);
                ctx.Write(node.Function);
                ctx.Write(node.Trace);
                ctx.Write(node.TraceOption);
            }

            protected override TdSetSessionFunctionTrace CreateObject(SerializerContext ctx) {
                // The trailing 0 selects the unvalidated storing constructor.
                return new TdSetSessionFunctionTrace(
              (SqlSetSessionAbstract)ctx.Read()
            , (SqlKeyword)ctx.Read()
            , (TdKeyword)ctx.Read()
            , (TdFunctionTraceOption)ctx.Read()
            , 0
            );
            }
        }

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
        private class NodeFactory : Factory<TdSetSessionFunctionTrace, TdSetSessionFunctionTrace.Builder> {
            /// <summary>
            /// Builds an error node through the location-only constructor, so isError is true.
            /// </summary>
            protected override TdSetSessionFunctionTrace CreateErrorNode(ref LocationInfo location) {
                return new TdSetSessionFunctionTrace( ref location);
            }
            protected override TdSetSessionFunctionTrace CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdSetSessionFunctionTrace(text);
            }

            public override TdSetSessionFunctionTrace.Builder CreateBuilder(TdSetSessionFunctionTrace node) {
                return new TdSetSessionFunctionTrace.Builder(node);
            }
        }

        #region Builder
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
        public class Builder : CompoundBuilder<TdSetSessionFunctionTrace> {
            /// <summary>
            /// A null origin leaves both members empty. A non-null origin seeds them from that
            /// node's children.
            /// </summary>
            public Builder(TdSetSessionFunctionTrace origin = null) : base(origin) {
                if (!(origin is {})) {
                    return;
                }
                setSession.Value = origin.SetSession;
                traceOption.Value = origin.TraceOption;
                
            }
            public override int TypeId { get { return TdConstants.SetSessionFunctionTrace; } }
            /// <summary>
            /// Only SetSession and TraceOption can be built. Function and Trace have no builder
            /// members.
            /// </summary>
            Member<SqlSetSessionAbstract> setSession;
            public SqlSetSessionAbstract SetSession {
                get {
                    return setSession.Value;
                }
                set {
                    // The throw expression rejects null before SetValue runs, so a member can't be
                    // cleared through this setter.
                    setSession.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SetSession value can't be null."), this);
                }
            }
            
            public TBuilder GetSetSessionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlSetSessionAbstract where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                // The member field is passed by ref, so the base GetBuilder works on this
                // builder's own field rather than a copy.
                return ((IBaseBuilder)this).GetBuilder(factory, ref setSession);
            }

            public void SetSetSessionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSetSessionAbstract {
                setSession.SetBuilder(builder, this);
            }
            public MemberProxy<SqlSetSessionAbstract> GetSetSessionSlot() {
                // The accessor lambda returns a ref to the field, so the proxy reads and writes
                // this builder's member directly.
                return CreateMemberProxy<Builder, SqlSetSessionAbstract>(this, new MemberAccessor<SqlSetSessionAbstract, Builder>((Builder b) => ref b.setSession));
            }

            Member<TdFunctionTraceOption> traceOption;
            public TdFunctionTraceOption TraceOption {
                get {
                    return traceOption.Value;
                }
                set {
                    traceOption.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TraceOption value can't be null."), this);
                }
            }
            
            public TBuilder GetTraceOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: TdFunctionTraceOption where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((IBaseBuilder)this).GetBuilder(factory, ref traceOption);
            }

            public void SetTraceOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdFunctionTraceOption {
                traceOption.SetBuilder(builder, this);
            }
            public MemberProxy<TdFunctionTraceOption> GetTraceOptionSlot() {
                return CreateMemberProxy<Builder, TdFunctionTraceOption>(this, new MemberAccessor<TdFunctionTraceOption, Builder>((Builder b) => ref b.traceOption));
            }
            #region LangNodeCopierBuilder members
            [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
            protected override TdSetSessionFunctionTrace BuildImpl() {
                // With an origin, this delegates to Copy, where any member left without a value
                // becomes null and so keeps the origin's child. Only the origin path passes
                // CopyTrackerToken.
                if (Origin is object) {
                    return Origin.Copy(
                        setSession.GetValue(),
                        traceOption.GetValue(),
                        CopyTrackerToken
                    );
                }
                // Without an origin, both members are handed to TdEmit together with Comments. An
                // ArgumentNullException raised there is converted by GetMissingMemberException.
                try {
                    return TdEmit.Instance.SetSessionFunctionTrace(
                        setSession.GetValue(),
                        traceOption.GetValue(),
                        Comments
                    );
                } catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
            #endregion
        }
        #endregion Builder
        #region Support for transformation framework
        #endregion
        
        /// <summary>
        /// This is the serializer key returned by Serializer.Key.
        /// </summary>
        const long uniqueKey = 639276723623890381L;
    }
}
