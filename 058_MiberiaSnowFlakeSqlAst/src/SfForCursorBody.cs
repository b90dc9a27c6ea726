/*
 * Defines an immutable syntax-tree node for a FOR loop body whose one child is a SqlName naming a
 * cursor, deriving from SqlBaseForBody rather than SfCompound. Construction, slots, Copy, Replace,
 * factory and Serializer follow the same pattern as the file nodes. Additionally, the node ties
 * itself to Snowflake language services through a static InitToken and the Services property. Its
 * Builder keeps the child in a Member<SqlName> field, which lets callers attach a child builder or
 * reach the member through a proxy instead of setting a finished node.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.BaseBuilder;

namespace Miberia.SnowFlake.Sql.Ast
{
    /// <summary>Represents a FOR loop body that iterates over a cursor.</summary>
    public class SfForCursorBody : SqlBaseForBody
    {
        /// <summary>Represents the cursor name to iterate over.</summary>
        public readonly SqlName CursorName;

        /// <summary>Represents the canonical name of this node.</summary>
        public const string NodeName = "ForCursorBody";

        /// <summary>
        /// Set once by the static constructor from SfLanguageServices.InitToken; each instance
        /// constructor only reads it.
        /// </summary>
        private static readonly Nil InitToken;

        static SfForCursorBody()
        {
            // Reading SfLanguageServices.InitToken here makes the first use of this type touch
            // SfLanguageServices before any instance exists.
            InitToken = SfLanguageServices.InitToken;
        }

        #region Node Definition.

        /// <summary>
        /// MemberValidation runs ahead of the base constructor and either throws or returns true,
        /// so cursorName is forwarded as is. The 0 selects the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfForCursorBody(SqlName cursorName) : this(MemberValidation(cursorName) ? cursorName : default, 0)
        {
        }

        /// <summary>
        /// A null cursor name raises ArgumentNullException naming CursorName; anything else returns
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName cursorName)
        {
            string nullMember = null == cursorName ? nameof(CursorName) : null;
            if (null != nullMember)
            {
                throw new ArgumentNullException(nullMember, "SfForCursorBody must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SfForCursorBody(SqlName cursorName, int __filler) : base(0)
        {
            // The discard read keeps no value; it only references the static field filled from
            // SfLanguageServices. Every constructor of this class repeats it.
            _ = InitToken;
            this.CursorName = cursorName;
        }

        /// <summary>
        /// Validated overload with a location; the reversed argument order on the target separates
        /// it from this signature.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfForCursorBody(SqlName cursorName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(cursorName) ? cursorName : default)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfForCursorBody(ref LocationInfo locationInfo, SqlName cursorName) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.CursorName = cursorName;
        }

        /// <summary>
        /// The general location constructor passes the caller's error flag straight to the base and
        /// leaves CursorName null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfForCursorBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal SfForCursorBody(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node from a location: the error flag is true and CursorName stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfForCursorBody(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SfForCursorBody(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SfConstants.ForCursorBody;
            }
        }

        /// <summary>
        /// Index 0 returns CursorName; any other index throws, matching a SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(this.CursorName);
            throw new ArgumentException("Index out of bounds");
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
        /// Lazily created by the Factory getter and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SfForCursorBody, Builder> Factory
        {
            get
            {
                return SfForCursorBody.factory ?? (SfForCursorBody.factory = new NodeFactory());
            }
        }

        /// <summary>Creates a copy of this node and if provided, tracks the copy against the instance's tracker token provider.</summary>
        [ExcludeFromCodeCoverage]
        /// <param name="cursorName">A 'CursorName' node to initialize the new instance. If null, defaults to the original value of 'CursorName'.</param>
        /// <param name="trackerTokenSource">The token provider to associate to the new instance or null to not track the connection (default behavior).</param>
        public SfForCursorBody Copy(SqlName cursorName = default, ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            // Passing null keeps the current cursor name via ??. For example, Copy() repeats the
            // node, while Copy(n) uses n. The new node is registered with TrackCopy.
            SfForCursorBody copy = SfEmit.Instance.CreateForCursorBody(cursorName ?? this.CursorName);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Builds a new body around whatever the context returns for the cursor name.
            return SfEmit.Instance.CreateForCursorBody(ctx.Apply(this.CursorName));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            // Associates this node with the Snowflake language services singleton.
            get { return SfLanguageServices.Instance; }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfForCursorBody, Builder>
        {
            protected override SfForCursorBody CreateErrorNode(ref LocationInfo location)
            {
                return new SfForCursorBody(ref location);
            }

            protected override SfForCursorBody CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfForCursorBody(text);
            }

            public override Builder CreateBuilder(SfForCursorBody node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported for discovery as an ISerializerDelegate. It writes one child and reads one
        /// back, cast to SqlName, so the order and count must stay aligned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfForCursorBody>
        {
            public override long Key
            {
                get
                {
                    return SfForCursorBody.uniqueKey;
                }
            }

            protected override void WriteChildren(SfForCursorBody node, SerializerContext ctx)
            {
                ctx.Write(node.CursorName);
            }

            protected override SfForCursorBody CreateObject(SerializerContext ctx)
            {
                return new SfForCursorBody((SqlName)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Serialized type key for this node, distinct from the two file nodes.
        /// </summary>
        private const long uniqueKey = 639276724023031050;

        #endregion Node Definition.

        #region Builder:

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfForCursorBody>
        {
            /// <summary>
            /// Member&lt;SqlName&gt; can hold either a value or a child builder; it is manipulated
            /// through Value, SetValue, SetBuilder, GetBuilder and GetValue.
            /// </summary>
            private Member<SqlName> cursorName;

            /// <summary>Creates a new instance of a builder.</summary>
            /// <param name="origin">The node to modify. If null, a new node is created.</param>
            public Builder(SfForCursorBody origin = default(SfForCursorBody)) : base(origin)
            {
                // Seeds the member from the origin by writing Value directly, not through
                // SetValue, so seeding an origin does not pass the builder as the second argument
                // of SetValue.
                if (null != origin)
                {
                    this.cursorName.Value = origin.CursorName;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SfConstants.ForCursorBody;
                }
            }

            /// <summary>Gets or sets the value of 'CursorName'.</summary>
            /// <param name="value">A 'CursorName' node to initialize the new instance.</param>
            public SqlName CursorName
            {
                get
                {
                    return this.cursorName.Value;
                }

                set
                {
                    // Unlike the file-node builders, null is refused even when an origin exists,
                    // so this builder cannot rely on Copy's ?? fallback through the setter.
                    if (null == value)
                    {
                        throw new ArgumentNullException("value", "CursorName value can't be null.");
                    }

                    this.cursorName.SetValue(value, this);
                }
            }

            /// <summary>
            /// Hands out a builder of the requested type for the cursor name through GetBuilder,
            /// operating on the field by reference so the member itself records the result.
            /// </summary>
            public TBuilder GetCursorNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.cursorName);
            }

            /// <summary>
            /// Attaches an external builder to the member instead of a finished SqlName; the
            /// builder is passed to SetBuilder.
            /// </summary>
            public void SetCursorNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.cursorName.SetBuilder(builder, this);
            }

            /// <summary>
            /// Wraps the field in a MemberProxy through the static ref accessor below, so callers
            /// can work on the slot without knowing the field.
            /// </summary>
            public MemberProxy<SqlName> GetCursorNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, AccessCursorNameSlot);
            }

            /// <summary>
            /// Returns the field by reference so the proxy reads and writes the builder's own
            /// Member, not a copy of the struct or value.
            /// </summary>
            private static ref Member<SqlName> AccessCursorNameSlot(Builder builder)
            {
                return ref builder.cursorName;
            }

            /// <summary>
            /// With an origin, the member's value goes to Copy along with CopyTrackerToken. Without
            /// one, SfEmit.Instance.ForCursorBody builds the node, and any ArgumentNullException
            /// from that call is rethrown through GetMissingMemberException.
            /// </summary>
            protected override SfForCursorBody BuildImpl()
            {
                if (null != this.Origin)
                {
                    return this.Origin.Copy(
                        this.cursorName.GetValue(),
                        this.CopyTrackerToken);
                }

                try
                {
                    return SfEmit.Instance.ForCursorBody(
                        this.cursorName.GetValue());
                }
                catch (ArgumentNullException exc)
                {
                    throw this.GetMissingMemberException(exc);
                }
            }
        }

        #endregion Builder.
    }
}
