/*
 * Represents a parsed BTEQ SHOW CONTROLS statement as an immutable AST node with an optional
 * leading point operator, the required SHOW and CONTROLS keywords, and two optional keywords.
 * Internal constructors check the required keywords and then hand off to protected constructors
 * that store the children. GetSlot, Replace and the nested Serializer all walk the children in one
 * fixed order: point, Show, Controls, OptionalCMD, CMD. Changed versions are made in three ways:
 * Copy with nullable flags, the base CopyStatWithPoint hook, or the nested Builder, which routes
 * through Copy when it has an origin node and through TdsEmit when it has none.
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
    /// The <c>Show Controls</c> phases.
    /// </summary>
    #region Class
	[Assessment.AssessmentMode.Attributes.GrammarElementAttribute("SHOW CONTROLS", true, false)]
	[Assessment.AssessmentMode.Attributes.CategoryAttribute(@"BTEQ", true, false)]
	public class TdsShowControls : TdsStatWithPoint, IBteqAst
    {
        #region Children
		/// <summary>
		/// Show and Controls are required children; the validating constructors reject null for
		/// either one.
		/// </summary>
		public readonly TdsKeyword Show;
		public readonly TdsKeyword Controls;
		/// <summary>
		/// The optional keywords use an empty Option to mean the keyword is absent, and Copy and
		/// the Builder switch them with bool? flags.
		/// </summary>
		public readonly Option<TdsKeyword> OptionalCMD;
		public readonly Option<TdsKeyword> CMD;
        #endregion

        /// <summary>
        /// The AST node name.
        /// </summary>
        public const string NodeName = "ShowControls";

        /// <summary>
        /// Returned as the Serializer's Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723738776486L;

        #region Validation
        /// <summary>
        /// Returns true so it can sit inside a constructor-initializer ternary; on failure it
        /// throws ArgumentNullException naming the first null member, testing Show before Controls,
        /// so with both null the name is "Show". The optional children are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsKeyword show, TdsKeyword controls)
        {
            var nullmember = show == null ? "Show" :
              controls == null ? "Controls" : 
              null;
            if (nullmember != null)
                throw new System.ArgumentNullException(nullmember, "TdsShowControls must not contain null members.");
            return true;
        }
        #endregion
        #region Constructors
        /// <summary>
        /// The ternary's default branch is never reached, because MemberValidation either returns
        /// true or throws before the chained constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsShowControls(Option<TdsOperator> point, TdsKeyword show, TdsKeyword controls, Option<TdsKeyword> optionalCMD, Option<TdsKeyword> cMD) : this(MemberValidation(show, controls) ? point : default, show, controls, optionalCMD, cMD, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsShowControls(Option<TdsOperator> point, TdsKeyword show, TdsKeyword controls, Option<TdsKeyword> optionalCMD, Option<TdsKeyword> cMD, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(show, controls) ? point : default, show, controls, optionalCMD, cMD) { }

        /// <summary>
        /// The trailing int only separates this overload from the internal one with the same
        /// leading parameters; it skips validation, and the Serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsShowControls(Option<TdsOperator> point, TdsKeyword show, TdsKeyword controls, Option<TdsKeyword> optionalCMD, Option<TdsKeyword> cMD, int __filler)
            : base(point, 0)
	    {
			Show = show;
			Controls = controls;
			OptionalCMD = optionalCMD;
			CMD = cMD;
        }
        [ExcludeFromCodeCoverage]
        protected TdsShowControls(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword show, TdsKeyword controls, Option<TdsKeyword> optionalCMD, Option<TdsKeyword> cMD)
            : base(ref locationInfo, point)
	    {
			Show = show;
			Controls = controls;
			OptionalCMD = optionalCMD;
			CMD = cMD;
        }
        #region ErrorHandling
        /// <summary>
        /// The error-node constructors assign no children, so the required keywords stay null and
        /// the optional ones keep their default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsShowControls(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
  
        [ExcludeFromCodeCoverage]
        internal protected TdsShowControls(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        internal protected TdsShowControls(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	    {
        }
        #endregion
        [ExcludeFromCodeCoverage]
        protected TdsShowControls(PlainAtom node) : base(node)
        {
        }
        #endregion

  
        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.ShowControls;
        #region Visitor
        /// <summary>
        /// Index 0 to 4 maps to point, Show, Controls, OptionalCMD and CMD, matching SlotCount, the
        /// Serializer order and the Replace arguments; optional children fill through their Option,
        /// and any other index throws ArgumentException.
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
				return slot.Fill(Controls);
			case 3:
				return this.OptionalCMD.Fill(ref slot);
			case 4:
				return this.CMD.Fill(ref slot);
			default:
                throw new System.ArgumentException(@"Index out of bounds");
		    }
        }
        #endregion

  
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// The NodeFactory is created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdsShowControls, Builder>
	        Factory => factory ?? (factory = new NodeFactory());

        private static NodeFactory factory;
        /// <summary>
        /// The base hook can only change the point, so both optional keywords are passed as null
        /// and kept unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// For each flag, null keeps the current child, true sets the fixed Operator.Point or
        /// keyword, and false empties the slot; for example, Copy(cMD: true) keeps Point and
        /// OptionalCMD and adds CMD. Show and Controls are carried over, and the copy is registered
        /// through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsShowControls Copy(bool? point = null, bool? optionalCMD = null, bool? cMD = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdsEmit.Instance.CreateShowControls(
                  point.HasValue ? (point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : Option.Empty) : Point,
                  Show,
                  Controls,
                  optionalCMD.HasValue ? (optionalCMD.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.OptionalCMD : Option.Empty) : OptionalCMD,
                  cMD.HasValue ? (cMD.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.CMD : Option.Empty) : CMD);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Runs the context over every child in slot order and emits a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateShowControls(
                  ctx.Apply<TdsOperator>(Point),
                  ctx.Apply<TdsKeyword>(Show),
                  ctx.Apply<TdsKeyword>(Controls),
                  ctx.Apply<TdsKeyword>(OptionalCMD),
                  ctx.Apply<TdsKeyword>(CMD));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsShowControls, Builder>
        {
            protected override TdsShowControls CreateErrorNode(ref LocationInfo location)
	        {
                return new TdsShowControls(ref location);
	        }

            protected override TdsShowControls CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsShowControls(text);
            }

            public override Builder CreateBuilder(TdsShowControls node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute makes this class available to MEF composition as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsShowControls>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(TdsShowControls node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                ctx.Write(node.Show);
                ctx.Write(node.Controls);
                node.OptionalCMD.Serialize(ctx);
                node.CMD.Serialize(ctx);
            }

            /// <summary>
            /// Reads through the filler constructor, so deserialized nodes bypass the null check.
            /// </summary>
            protected override TdsShowControls CreateObject(SerializerContext ctx)
            {
                return new TdsShowControls(
                      (Option<TdsOperator>)Option<TdsOperator>.Read(ctx),
                      (TdsKeyword)ctx.Read(),
                      (TdsKeyword)ctx.Read(),
                      (Option<TdsKeyword>)Option<TdsKeyword>.Read(ctx),
                      (Option<TdsKeyword>)Option<TdsKeyword>.Read(ctx),
                      0);
            }
        }

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsShowControls>
        {
            /// <summary>
            /// Only a present child sets its flag, and always to true; an absent child leaves the
            /// flag null, which Copy treats as keeping it unchanged.
            /// </summary>
            public Builder(TdsShowControls origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if(origin.Point.HasValue)
                        point = origin.Point.HasValue;
                    if(origin.OptionalCMD.HasValue)
                        optionalCMD = origin.OptionalCMD.HasValue;
                    if(origin.CMD.HasValue)
                        cMD = origin.CMD.HasValue;
                }
            }

            public override int TypeId => TdsConstants.ShowControls;
            #region Members
            bool? point;
			bool? optionalCMD;
			bool? cMD;

            public bool? Point { get => point; set { point = value; SetModified();} }
            public bool? OptionalCMD { get => optionalCMD; set { optionalCMD = value; SetModified();} }
            public bool? CMD { get => cMD; set { cMD = value; SetModified();} }
            #endregion

            /// <summary>
            /// With an origin node, the flags are applied through Copy; without one, the node is
            /// emitted from the flags and Comments, and an ArgumentNullException is turned into a
            /// missing-member exception.
            /// </summary>
            protected override TdsShowControls BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(point, optionalCMD, cMD, trackerTokenSource: CopyTrackerToken);
                try
                {
                    return TdsEmit.Instance.ShowControls(point, optionalCMD, cMD, comments: Comments);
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
