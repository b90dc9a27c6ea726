/*
 * Defines the TPUMP LOGOFF statement node, a thin wrapper around a single required TdsCommonLogOff
 * child. The internal constructors run a null check on that child before chaining, and the builder
 * setter refuses null outright. The nested Builder always builds a new node through TdsEmit rather
 * than copying an origin. Copy passes its point and retcode arguments straight to the wrapped
 * log-off node's own Copy and wraps the result. GetSlot, Replace and the Serializer each treat the
 * one child as slot 0.
 */
namespace Miberia.T12Data.Script.Ast
{
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Miberia.T12Data.Sql.Ast;
    using SnowFlake.Common.Script.Ast;

    public class TdsTPumpLogOff : TdsStat, ITPump
    {
        /// <summary>
        /// The only child, required, exposed as slot 0.
        /// </summary>
        public readonly TdsCommonLogOff LogOff;

        public const string NodeName = "TPumpLogOff";

        /// <summary>
        /// Builder with a single member slot. It is seeded from an origin node but never copies
        /// that origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<TdsTPumpLogOff>
        {
            private Member<TdsCommonLogOff> logOff;

            public Builder(TdsTPumpLogOff origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.logOff.Value = origin.LogOff;
                }
            }

            public override global::System.Int32 TypeId => TdsConstants.TPumpLogOff;

            public TdsCommonLogOff LogOff
            {
                get
                {
                    return this.logOff.Value;
                }
                set
                {
                    // Null is refused whether or not the builder has an origin.
                    this.logOff.SetValue(value ?? throw new global::System.ArgumentNullException("value", $"{nameof(LogOff)} value can't be null."), this);
                }
            }
            public TBuilder GetLogOffBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsCommonLogOff
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                TBuilder builder = ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.logOff);
                return builder;
            }
            public void SetLogOffBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsCommonLogOff
            {
                this.logOff.SetBuilder(builder, this);
            }
            public MemberProxy<TdsCommonLogOff> GetLogOffSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.logOff);
            }

            /// <summary>
            /// Always makes a new node through TdsEmit, even when the builder started from an
            /// origin. A nested child builder, if set, is built first.
            /// </summary>
            protected override TdsTPumpLogOff BuildImpl()
            {
                try
                {
                    return TdsEmit.Instance.TPumpLogOff(
                        logOff.Builder?.Build() ?? logOff.Value
                    );
                }
                catch (global::System.ArgumentNullException e)
                {
                    // Turns a null child reported by TdsEmit into the builder's missing-member
                    // error.
                    throw this.GetMissingMemberException(e);
                }
            }
        }

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes logOff
        /// on. Its role is to run the null check inside the constructor initializer, before the
        /// chained constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", MessageId = "MemberValidation")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        internal TdsTPumpLogOff
            (
                TdsCommonLogOff logOff
            ) : this
            (
                MemberValidation(logOff) ? logOff : null,
                0
            )
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming LogOff when it is null; otherwise it returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation
            (
                TdsCommonLogOff logOff
            )
        {
            var __test__ = (logOff == null) ? "LogOff" :
                        null;
            if (__test__ != null)
            {
                throw new System.ArgumentNullException(__test__, $"{nameof(TdsTPumpLogOff)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the child as given, with no location. The int parameter only tells this overload
        /// apart from the others.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpLogOff
            (
                TdsCommonLogOff logOff,
                int __filler
            ) : base(
                     0
                     )
        {
            this.LogOff = logOff;
        }

        /// <summary>Initializes a new instance of type <see cref="TdsTPumpLogOff"/>, with the provided members, and the location.</summary>
        /// <returns><see cref="Miberia.T12Data.Script.Ast.TdsTPumpLogOff"/></returns>
        /// <remarks>Used by the helper class <see cref="Miberia.T12Data.Script.Ast.TdsEmit"/> only.</remarks>
        ///
        /// <param name="locationInfo">The location of the tree element.</param>
        /// <param name="logOff">The value for the member 0 called 'LogOff'.</param>
        [ExcludeFromCodeCoverage]
        internal TdsTPumpLogOff
            (
                TdsCommonLogOff logOff,
                ref LocationInfo locationInfo
            ) : this
            (
                ref locationInfo,
                MemberValidation(logOff) ? logOff : null
            )
        {
        }

        /// <summary>Initializes a new instance of type <see cref="TdsTPumpLogOff"/>, with the provided members, and the location.</summary>
        /// <returns><see cref="Miberia.T12Data.Script.Ast.TdsTPumpLogOff"/></returns>
        /// <remarks>Used by the derived class.</remarks>
        ///
        /// <param name="locationInfo">The location of the tree element.</param>
        /// <param name="logOff">The value for the member 0 called 'LogOff'.</param>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpLogOff
            (
                ref LocationInfo locationInfo,
                TdsCommonLogOff logOff
            ) : base(
                     ref locationInfo,
                     false
                     )
        {
            this.LogOff = logOff;
        }

        /// <summary>Initializes a new instance of type <see cref="TdsTPumpLogOff"/>, representing an error in the tree.</summary>
        /// <remarks>Used by the grammar.</remarks>
        ///
        /// <param name="locationInfo">The location in the syntax of the error.</param>
        /// <param name="isError">An indicator to overlap with another constructor.</param>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpLogOff(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>Initializes a new instance of type <see cref="TdsTPumpLogOff"/> from the provided text.</summary>
        /// <remarks>Used internally.</remarks>
        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpLogOff(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>Initializes a new instance of type <see cref="TdsTPumpLogOff"/>, with the location information.</summary>
        /// <remarks>Used internally.</remarks>
        /// <param name="locationInfo">The location information in the syntax.</param>
        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpLogOff
            (
                ref LocationInfo locationInfo
            ) : this
            (
                ref locationInfo,
                true
            )
        {
        }

        /// <summary>Initializes a new instance of type <see cref="TdsTPumpLogOff"/>, as a clone of node <paramref name="node"/>.</summary>
        /// <param name="node"><see cref="Miberia.T12Data.Script.Ast.TdsTPumpLogOff"/> object to be cloned.</param>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpLogOff(PlainAtom node) : base(node)
        {
        }

        /// <summary>See <see cref="Zenletia.Common.AST.IAst.AstType"/>.</summary>
        /// <value><see cref="TdsConstants.TPumpLogOff"/></value>
        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.TPumpLogOff;

        /// <summary>
        /// Only index 0 is valid and yields the LogOff child. SlotCount has to stay at 1 to agree
        /// with this switch.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.LogOff);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        #region Creation/Copying API
        /// <summary>
        /// Backing field for Factory. It is created on first access and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdsTPumpLogOff, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// The parameters are those of the wrapped log-off node and go to LogOff.Copy as given. The
        /// copied child is then wrapped in a new node, so what a null argument keeps is decided by
        /// LogOff.Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpLogOff Copy(
            bool? point = null,
            Option<TdsLiteralExpr>? retcode = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var result = TdsEmit.Instance.CreateTPumpLogOff(
                this.LogOff.Copy(
                    point: point,
                    retcode: retcode,
                    trackerTokenSource: trackerTokenSource
                    )
            );
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Wraps whatever the context makes of the single child in a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateTPumpLogOff(
                ctx.Apply(this.LogOff)
            );
        }
        #endregion

        /// <summary>
        /// Supplies error nodes built from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTPumpLogOff, Builder>
        {
            protected override TdsTPumpLogOff CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTPumpLogOff(ref location);
            }
            protected override TdsTPumpLogOff CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTPumpLogOff(text);
            }

            public override Builder CreateBuilder(TdsTPumpLogOff node)
            {
                return new Builder(node);
            }
        }

        #region Serialization

        /// <summary>
        /// Exported as an ISerializerDelegate for discovery through MEF. It writes the single child
        /// and reads it back through the filler constructor, which stores it as read and adds no
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTPumpLogOff>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdsTPumpLogOff node, SerializerContext ctx)
            {
                ctx.Write(node.LogOff);
            }

            protected override TdsTPumpLogOff CreateObject(SerializerContext ctx)
            {
                return new TdsTPumpLogOff(
                    /* logOff = */ (TdsCommonLogOff)ctx.Read(),
                    0
                );
            }
        }
        /// <summary>
        /// Reported as this serializer's Key. Written data is matched to this serializer by it, so
        /// it has to stay unchanged and distinct from other keys.
        /// </summary>
        private const long uniqueKey = 639276723739479506L;
        #endregion
    }
}
