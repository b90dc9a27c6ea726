/*
 * Represents a parsed BTEQ SHOW ERRORMAP statement as an immutable AST node with an optional
 * leading point operator and the required SHOW and ERRORMAP keywords. Validating internal
 * constructors reject a null keyword and then hand off to protected constructors that assign the
 * children. Visiting, replacing and serializing all use the same child order: point, Show,
 * ErrorMap. Variants are made by Copy, by the base CopyStatWithPoint hook, or by the nested
 * Builder, which goes through Copy when it has an origin node and through TdsEmit when it has
 * none.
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
    /// The <c>Show ErrorMap</c> phases.
    /// </summary>
    #region Class
	[Assessment.AssessmentMode.Attributes.GrammarElementAttribute("SHOW ERRORMAP", true, false)]
	[Assessment.AssessmentMode.Attributes.CategoryAttribute(@"BTEQ", true, false)]
	public class TdsShowErrorMap : TdsStatWithPoint, IBteqAst
    {
        #region Children
		/// <summary>
		/// Both keywords are required, and only the point is optional.
		/// </summary>
		public readonly TdsKeyword Show;
		public readonly TdsKeyword ErrorMap;
        #endregion

        /// <summary>
        /// The AST node name.
        /// </summary>
        public const string NodeName = "ShowErrorMap";

        /// <summary>
        /// Returned as the Serializer's Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723738777903L;

        #region Validation
        /// <summary>
        /// Returns true so it can be used in a constructor-initializer ternary; otherwise it throws
        /// ArgumentNullException naming Show first, or ErrorMap if only that one is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsKeyword show, TdsKeyword errorMap)
        {
            var nullmember = show == null ? "Show" :
              errorMap == null ? "ErrorMap" : 
              null;
            if (nullmember != null)
                throw new System.ArgumentNullException(nullmember, "TdsShowErrorMap must not contain null members.");
            return true;
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Validation runs before chaining, and because MemberValidation never returns false, point
        /// is always passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsShowErrorMap(Option<TdsOperator> point, TdsKeyword show, TdsKeyword errorMap) : this(MemberValidation(show, errorMap) ? point : default, show, errorMap, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsShowErrorMap(Option<TdsOperator> point, TdsKeyword show, TdsKeyword errorMap, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(show, errorMap) ? point : default, show, errorMap) { }

        /// <summary>
        /// The int parameter only distinguishes this overload; it does no validation and is the
        /// path the Serializer uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsShowErrorMap(Option<TdsOperator> point, TdsKeyword show, TdsKeyword errorMap, int __filler)
            : base(point, 0)
	    {
			Show = show;
			ErrorMap = errorMap;
        }
        [ExcludeFromCodeCoverage]
        protected TdsShowErrorMap(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword show, TdsKeyword errorMap)
            : base(ref locationInfo, point)
	    {
			Show = show;
			ErrorMap = errorMap;
        }
        #region ErrorHandling
        /// <summary>
        /// The error constructors assign no children, so Show and ErrorMap stay null on error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsShowErrorMap(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
  
        [ExcludeFromCodeCoverage]
        internal protected TdsShowErrorMap(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        internal protected TdsShowErrorMap(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	    {
        }
        #endregion
        [ExcludeFromCodeCoverage]
        protected TdsShowErrorMap(PlainAtom node) : base(node)
        {
        }
        #endregion

  
        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.ShowErrorMap;
        #region Visitor
        /// <summary>
        /// Index 0 is the point, 1 is Show and 2 is ErrorMap, matching SlotCount 3; any other index
        /// throws ArgumentException.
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
				return slot.Fill(ErrorMap);
			default:
                throw new System.ArgumentException(@"Index out of bounds");
		    }
        }
        #endregion

  
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// The NodeFactory is built on first use and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdsShowErrorMap, Builder>
	        Factory => factory ?? (factory = new NodeFactory());

        private static NodeFactory factory;
        /// <summary>
        /// The point flag is the only variable child, so this hook forwards it straight to Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// A null point keeps the current point, true sets Operator.Point, and false removes it;
        /// for example, Copy(false) on ".SHOW ERRORMAP" yields the statement without the point.
        /// Show and ErrorMap are reused, and TrackCopy records the copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsShowErrorMap Copy(bool? point = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdsEmit.Instance.CreateShowErrorMap(
                  point.HasValue ? (point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : Option.Empty) : Point,
                  Show,
                  ErrorMap);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the context to each child in slot order and builds a replacement node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateShowErrorMap(
                  ctx.Apply<TdsOperator>(Point),
                  ctx.Apply<TdsKeyword>(Show),
                  ctx.Apply<TdsKeyword>(ErrorMap));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsShowErrorMap, Builder>
        {
            protected override TdsShowErrorMap CreateErrorNode(ref LocationInfo location)
	        {
                return new TdsShowErrorMap(ref location);
	        }

            protected override TdsShowErrorMap CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsShowErrorMap(text);
            }

            public override Builder CreateBuilder(TdsShowErrorMap node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets MEF composition find this class as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsShowErrorMap>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Point, Show, ErrorMap, in the same order CreateObject reads them.
            /// </summary>
            protected override void WriteChildren(TdsShowErrorMap node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                ctx.Write(node.Show);
                ctx.Write(node.ErrorMap);
            }

            /// <summary>
            /// Uses the filler constructor, so no null check runs while reading.
            /// </summary>
            protected override TdsShowErrorMap CreateObject(SerializerContext ctx)
            {
                return new TdsShowErrorMap(
                      (Option<TdsOperator>)Option<TdsOperator>.Read(ctx),
                      (TdsKeyword)ctx.Read(),
                      (TdsKeyword)ctx.Read(),
                      0);
            }
        }

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsShowErrorMap>
        {
            /// <summary>
            /// The flag is set to true only when the origin has a point; otherwise it stays null,
            /// meaning Copy keeps the origin's point.
            /// </summary>
            public Builder(TdsShowErrorMap origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if(origin.Point.HasValue)
                        point = origin.Point.HasValue;
                }
            }

            public override int TypeId => TdsConstants.ShowErrorMap;
            #region Members
            bool? point;
			

            public bool? Point { get => point; set { point = value; SetModified();} }
            #endregion

            /// <summary>
            /// Copies the origin with the point flag when there is one; otherwise it emits a fresh
            /// node with Comments and converts an ArgumentNullException into a missing-member
            /// exception.
            /// </summary>
            protected override TdsShowErrorMap BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(point, trackerTokenSource: CopyTrackerToken);
                try
                {
                    return TdsEmit.Instance.ShowErrorMap(point, comments: Comments);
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
