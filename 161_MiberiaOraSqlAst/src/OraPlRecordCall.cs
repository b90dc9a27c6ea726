/*
 * Holds an immutable statement node that wraps one SqlExpr child, and supplies its constructors,
 * slot access, copy and replace, serializer and builder. The validated constructors reject a null
 * child. The filler constructor used by deserialization and the constructors that store no child
 * skip that check. The explicit static constructor reads OraLanguageServices.InitToken, so that
 * type's static field is initialized before this type is first used. Copy, Replace and the Builder
 * all create new nodes through OraEmit.Instance.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraPlRecordCall : SqlStat
    {
        /// <summary>
        /// Assigned only in constructors; it is null in nodes from the constructors that store no
        /// child.
        /// </summary>
        public readonly SqlExpr RecordCall;

        public const string NodeName = "PlRecordCall";
        /// <summary>
        /// Filled once by the static constructor; every instance constructor reads it and discards
        /// the value.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723780458866L;

        [ExcludeFromCodeCoverage]
        internal OraPlRecordCall(SqlExpr recordCall)
            : this(MemberValidation(recordCall) ? recordCall : null, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming "RecordCall" when the child is null and otherwise
        /// returns true. The bool return lets it run inside a this(...) chain, where the ternary
        /// then passes recordCall through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr recordCall)
        {
            string stemp = null;
            if (recordCall == null) stemp = "RecordCall";
            if (stemp != null) throw new ArgumentNullException(stemp, "OraPlRecordCall must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the child without validation; the unused int only separates this signature from
        /// the internal one. The serializer's CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlRecordCall(SqlExpr recordCall, int __filler)
            : base(0)
        {
            // Discards a read of the static field; the static constructor has already run before
            // any instance constructor executes.
            _ = InitToken;
            RecordCall = recordCall;
        }

        [ExcludeFromCodeCoverage]
        internal OraPlRecordCall(SqlExpr recordCall, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(recordCall) ? recordCall : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlRecordCall(ref LocationInfo locationInfo, SqlExpr recordCall)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            RecordCall = recordCall;
        }

        /// <summary>
        /// Stores no child, so RecordCall stays null whatever isError is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlRecordCall(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlRecordCall(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// The factory's location-based error node; it always passes isError true and leaves
        /// RecordCall null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlRecordCall(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlRecordCall(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
            => OraConstants.PlRecordCall;

        /// <summary>
        /// Only index 0 is valid and it yields RecordCall, matching SlotCount of 1; any other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(RecordCall);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
            => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<OraPlRecordCall, Builder> Factory
            => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current RecordCall because of the ?? operator, so Copy never
        /// produces a node without a child. TrackCopy then receives the new node and the optional
        /// token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlRecordCall Copy(SqlExpr recordCall = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newnode = OraEmit.Instance.CreatePlRecordCall(recordCall ?? this.RecordCall);
            TrackCopy(newnode, trackerTokenSource);
            return newnode;
        }

        /// <summary>
        /// Passes the child through ctx.Apply and builds a new node from the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => OraEmit.Instance.CreatePlRecordCall(ctx.Apply(RecordCall));

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
            => OraLanguageServices.Instance;

        /// <summary>
        /// An explicit static constructor makes C# run it before the first instance is created or
        /// the first static member is used. Reading OraLanguageServices.InitToken here triggers
        /// that type's static initialization at that point.
        /// </summary>
        static OraPlRecordCall()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlRecordCall, Builder>
        {
            protected override OraPlRecordCall CreateErrorNode(ref LocationInfo location)
                => new OraPlRecordCall(ref location);

            protected override OraPlRecordCall CreateErrorNode(Sequence<PlainAtom> text)
                => new OraPlRecordCall(text);

            public override Builder CreateBuilder(OraPlRecordCall node)
                => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlRecordCall>
        {
            public override long Key => OraPlRecordCall.uniqueKey;

            /// <summary>
            /// Writes the single child; CreateObject reads one value back and casts it to SqlExpr,
            /// so both sides must stay in step.
            /// </summary>
            protected override void WriteChildren(OraPlRecordCall node, SerializerContext ctx)
            {
                ctx.Write(node.RecordCall);
            }

            protected override OraPlRecordCall CreateObject(SerializerContext ctx)
                => new OraPlRecordCall((SqlExpr)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlRecordCall>
        {
            private BaseBuilder.Member<SqlExpr> recordCall;
            /// <summary>
            /// With an origin, this copies its RecordCall into the member so a build with no
            /// changes reuses it.
            /// </summary>
            public Builder(OraPlRecordCall origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.recordCall.Value = origin.RecordCall;
                }
            }

            public override int TypeId
                => OraConstants.PlRecordCall;

            public SqlExpr RecordCall
            {
                get
                {
                    return this.recordCall.Value;
                }
                set
                {
                    // Null is rejected, so a member set through this property is never null.
                    this.recordCall.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RecordCall value can't be null."), this);
                }
            }

            public TBuilder GetRecordCallBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.recordCall);
            }

            public void SetRecordCallBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                recordCall.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetRecordCallSlot()
            {
                // The static lambda returns a ref to this builder's field, so the proxy works on
                // the member in place without capturing any state.
                return CreateMemberProxy(this, static builder => ref builder.recordCall);
            }

            /// <summary>
            /// With an origin, this delegates to Copy, where a null member value keeps the origin's
            /// child. Otherwise it calls OraEmit with the member alone, and an
            /// ArgumentNullException from that call becomes the builder's missing-member exception.
            /// </summary>
            protected override OraPlRecordCall BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(recordCall.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return OraEmit.Instance.PlRecordCall(recordCall.GetValue());
                }
                catch (ArgumentNullException ane)
                {
                    throw GetMissingMemberException(ane);
                }
            }
        }
    }
}
