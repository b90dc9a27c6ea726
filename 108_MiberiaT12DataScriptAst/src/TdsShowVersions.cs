/*
 * Represents a parsed BTEQ SHOW VERSIONS statement as an immutable AST node with an optional
 * leading point operator and the required SHOW and VERSIONS keywords. Unlike a fixed category
 * attribute, its assessment category is resolved at run time through GetCategory. Internal
 * constructors validate the keywords before protected constructors store them. GetSlot, Replace
 * and the Serializer share the child order point, Show, Versions. Copy, the base CopyStatWithPoint
 * hook and the nested Builder produce modified nodes, with the Builder going through Copy when it
 * has an origin and through TdsEmit when it has none.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
#pragma warning disable
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
    #region Constants
    #endregion

    /// <summary>
    /// The <c>Show Versions</c> phases.
    /// </summary>
    #region Class
	[Assessment.AssessmentMode.Attributes.GrammarElementAttribute("SHOW VERSIONS", true, false)]
	public class TdsShowVersions : TdsStatWithPoint, IBteqAst, Assessment.AssessmentMode.Attributes.IDynamicCategory
    {
        #region Children
		/// <summary>
		/// Both keywords must be non-null when a node is built through the validating constructors.
		/// </summary>
		public readonly TdsKeyword Show;
		public readonly TdsKeyword Versions;
        #endregion

        /// <summary>
        /// Implements IDynamicCategory by handing the elements context to
        /// ScriptLanguageCategoryResolver, so the category depends on that context rather than on a
        /// fixed attribute.
        /// </summary>
        public string GetCategory(Assessment.AssessmentMode.Model.IElementsContext elementsContext)
        {
            return ScriptLanguageCategoryResolver.GetLanguageCategory(elementsContext);
        }

        /// <summary>
        /// The AST node name.
        /// </summary>
        public const string NodeName = "ShowVersions";

        /// <summary>
        /// Exposed as the Serializer's Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723738779217L;

        #region Validation
        /// <summary>
        /// Always returns true when it returns, so it can guard a constructor initializer; a null
        /// keyword throws ArgumentNullException naming Show first, then Versions.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsKeyword show, TdsKeyword versions)
        {
            var nullmember = show == null ? "Show" :
              versions == null ? "Versions" : 
              null;
            if (nullmember != null)
                throw new System.ArgumentNullException(nullmember, "TdsShowVersions must not contain null members.");
            return true;
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Runs the check and then chains to the filler overload, passing point through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsShowVersions(Option<TdsOperator> point, TdsKeyword show, TdsKeyword versions) : this(MemberValidation(show, versions) ? point : default, show, versions, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsShowVersions(Option<TdsOperator> point, TdsKeyword show, TdsKeyword versions, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(show, versions) ? point : default, show, versions) { }

        /// <summary>
        /// The int argument only separates this overload from the internal one; it stores children
        /// without checking them, as the Serializer needs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsShowVersions(Option<TdsOperator> point, TdsKeyword show, TdsKeyword versions, int __filler)
            : base(point, 0)
	    {
			Show = show;
			Versions = versions;
        }
        [ExcludeFromCodeCoverage]
        protected TdsShowVersions(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword show, TdsKeyword versions)
            : base(ref locationInfo, point)
	    {
			Show = show;
			Versions = versions;
        }
        #region ErrorHandling
        /// <summary>
        /// The error constructors leave Show and Versions unassigned, so both are null on error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsShowVersions(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
  
        [ExcludeFromCodeCoverage]
        internal protected TdsShowVersions(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        internal protected TdsShowVersions(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	    {
        }
        #endregion
        [ExcludeFromCodeCoverage]
        protected TdsShowVersions(PlainAtom node) : base(node)
        {
        }
        #endregion

  
        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.ShowVersions;
        #region Visitor
        /// <summary>
        /// Slots are point, Show and Versions at 0 to 2, matching SlotCount 3 and the Serializer
        /// order; other indexes throw ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
	    {
			switch(index)
	        {
			case 0:
				return this.Point.Fill(ref slot);
			case 1:
				return slot.Fill(Show);
			case 2:
				return slot.Fill(Versions);
			default:
                throw new System.ArgumentException(@"Index out of bounds");
		    }
        }
        #endregion

  
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// The NodeFactory is created lazily on first access and kept in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdsShowVersions, Builder>
	        Factory => factory ?? (factory = new NodeFactory());

        private static NodeFactory factory;
        /// <summary>
        /// Forwards the base hook's point flag to Copy, since the point is the only child that can
        /// change.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// A null point keeps the current point, true sets Operator.Point, and false drops it; for
        /// example, Copy(true) on "SHOW VERSIONS" gives the point form. Show and Versions are
        /// reused unchanged, and TrackCopy registers the copy with the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsShowVersions Copy(bool? point = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdsEmit.Instance.CreateShowVersions(
                  point.HasValue ? (point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : Option.Empty) : Point,
                  Show,
                  Versions);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Runs the context over each child in slot order and emits a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateShowVersions(
                  ctx.Apply<TdsOperator>(Point),
                  ctx.Apply<TdsKeyword>(Show),
                  ctx.Apply<TdsKeyword>(Versions));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsShowVersions, Builder>
        {
            protected override TdsShowVersions CreateErrorNode(ref LocationInfo location)
	        {
                return new TdsShowVersions(ref location);
	        }

            protected override TdsShowVersions CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsShowVersions(text);
            }

            public override Builder CreateBuilder(TdsShowVersions node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute makes this class discoverable through MEF composition as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsShowVersions>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(TdsShowVersions node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                ctx.Write(node.Show);
                ctx.Write(node.Versions);
            }

            /// <summary>
            /// Rebuilds through the filler constructor, so a null keyword read here is not
            /// rejected.
            /// </summary>
            protected override TdsShowVersions CreateObject(SerializerContext ctx)
            {
                return new TdsShowVersions(
                      (Option<TdsOperator>)Option<TdsOperator>.Read(ctx),
                      (TdsKeyword)ctx.Read(),
                      (TdsKeyword)ctx.Read(),
                      0);
            }
        }

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsShowVersions>
        {
            /// <summary>
            /// The flag becomes true only when the origin has a point; otherwise it stays null,
            /// meaning Copy keeps the origin's point.
            /// </summary>
            public Builder(TdsShowVersions origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if(origin.Point.HasValue)
                        point = origin.Point.HasValue;
                }
            }

            public override int TypeId => TdsConstants.ShowVersions;
            #region Members
            bool? point;
			

            public bool? Point { get => point; set { point = value; SetModified();} }
            #endregion

            /// <summary>
            /// Copies the origin with the point flag, or emits a new node with Comments; an
            /// ArgumentNullException from emitting becomes a missing-member exception.
            /// </summary>
            protected override TdsShowVersions BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(point, trackerTokenSource: CopyTrackerToken);
                try
                {
                    return TdsEmit.Instance.ShowVersions(point, comments: Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
    #endregion
}
