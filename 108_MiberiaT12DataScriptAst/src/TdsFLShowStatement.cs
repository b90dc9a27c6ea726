/*
 * Models the fast load SHOW statement as a node with one keyword child, Show. Validating
 * constructors reject a null keyword before chaining to the storing constructors, and the
 * serializer rebuilds through the unchecked filler overload. No member can be edited: Copy and the
 * Builder only reproduce the node through TdsEmit.Instance, and Replace rebuilds it from the
 * replaced keyword.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Sql.Ast;
using SnowFlake.Common;
using SnowFlake.Common.Script.Ast;
using Sql = Miberia.T12Data.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Grammar element text is SHOW, and the node is grouped under fast load.
    /// </summary>
    [Category("Fast Load")]
    [GrammarElement("SHOW")]
    public class TdsFLShowStatement : TdsStat, ITdsScriptTopLevelStatement, IFLoadAst
    {
        public readonly TdsKeyword Show;
        public const string NodeName = "FLShowStatement";
        static NodeFactory factory;
        private const long uniqueKey = 639276723738959600L; 

        /// <summary>
        /// MemberValidation throws on null, so the null branch is never taken and show is passed on
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsFLShowStatement(TdsKeyword show) : this
            (
            MemberValidation(show)
            ? show
            : null,
            0)
        { }

        /// <summary>
        /// Returns true or throws an ArgumentNullException naming the member Show.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword show)
        {
            var assertName =
                show == null ? nameof(Show) :
                null;
            if (assertName != null) {
                throw new ArgumentNullException(assertName, "TdsFLShowStatement must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// __filler only picks this overload; show is stored unchecked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsFLShowStatement(TdsKeyword show, int __filler) : base(0)
        {
            this.Show = show;
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLShowStatement(TdsKeyword show,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(show)
            ? show
            : null)
        { }

        [ExcludeFromCodeCoverage]
        protected TdsFLShowStatement(ref LocationInfo locationInfo, TdsKeyword show)
            : base(ref locationInfo, false)
        {
            this.Show = show;
        }

        /// <summary>
        /// Constructor to create error node with location information
        /// </summary>
        /// <param name="locationInfo">Source information</param>
        /// <param name="isError">Only for overload resolution</param>
        [ExcludeFromCodeCoverage]
        protected TdsFLShowStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Constructor to create error node with test fragment
        /// </summary>
        /// <param name="text">Error text</param>
        [ExcludeFromCodeCoverage]
        protected internal TdsFLShowStatement(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node with a location only; isError is passed as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsFLShowStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        /// <summary>
        /// Wraps a plain atom; Show stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsFLShowStatement(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.FLShowStatement; } }

        /// <summary>
        /// Only slot 0 exists, and it holds Show; any other index throws, in line with SlotCount of
        /// 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Show);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<TdsFLShowStatement, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Takes no child arguments, so the copy carries the same Show keyword; TrackCopy links it
        /// to the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsFLShowStatement Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdsFLShowStatement result = TdsEmit.Instance.CreateFLShowStatement(Show);

            TrackCopy(result, trackerTokenSource);
            return result;

        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => TdsEmit.Instance.CreateFLShowStatement(ctx.Apply(this.Show));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsFLShowStatement, Builder>
        {
            protected override TdsFLShowStatement CreateErrorNode(ref LocationInfo location) => new TdsFLShowStatement(ref location);

            protected override TdsFLShowStatement CreateErrorNode(Sequence<PlainAtom> text) => new TdsFLShowStatement(text);

            public override Builder CreateBuilder(TdsFLShowStatement node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsFLShowStatement>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The single write is read back by CreateObject with a cast to TdsKeyword.
            /// </summary>
            protected override void WriteChildren(TdsFLShowStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Show);
            }
            protected override TdsFLShowStatement CreateObject(SerializerContext ctx) => new TdsFLShowStatement((TdsKeyword)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsFLShowStatement>
        {
            /// <summary>
            /// Keeps no member fields, since there is nothing to set beyond the origin and its
            /// comments.
            /// </summary>
            public Builder(TdsFLShowStatement origin = null) : base(origin)
            {
            }
            public override int TypeId => TdsConstants.FLShowStatement;
             
            /// <summary>
            /// With an origin the node is copied. Otherwise the emitter makes a new statement from
            /// Comments alone, and an ArgumentNullException becomes the missing-member exception.
            /// </summary>
            protected override TdsFLShowStatement BuildImpl()
            {
                if (Origin != null) {
                    return Origin.Copy(CopyTrackerToken);
                }
                try {
                    TdsEmit emit = TdsEmit.Instance;
                    return emit.FLShowStatement(Comments);
                } catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

}
