/*
 * Represents a DML LABEL statement as an immutable syntax-tree node: two keywords, a label
 * identifier, an optional leading point operator and optional DO INSERT and mark/ignore clauses.
 * Nodes come from the internal constructors, from Copy and Replace, from the Serializer reading
 * them back, or from the nested Builder. The Builder either edits a copy of an existing node or
 * emits a fresh one through TdsEmit. The Serializer writes and reads the members in one fixed
 * order (point, DML, Label, LabelName, DoInsertClause, MarkIgnoreClause), and GetSlot numbers them
 * the same way. The error constructors leave every member null.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using text = Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast
{
    [Category("Multi Load", true, false)]
    [GrammarElement("DML LABEL", true, false)]
    public partial class TdsMLDmlLabel : TdsStatWithPoint, IMLoadAst, ITdsScriptTopLevelStatement, ITdsScriptStatement, ITdsCompound, ITdsRemovableScriptStat
    {
        /// <summary>
        /// The name of this node, "MLDmlLabel".
        /// </summary>
        public const string NodeName = "MLDmlLabel";

        /// <summary>
        /// Created on the first read of Factory and reused on every later read.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Factory to create this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdsMLDmlLabel, Builder> Factory
        {
            get 
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsMLDmlLabel, Builder>
        {
            /// <summary>
            /// Error node built from a location, through the constructor that always flags the base
            /// as an error, so all members stay null.
            /// </summary>
            protected override TdsMLDmlLabel CreateErrorNode(ref LocationInfo location)
            {
                return new TdsMLDmlLabel(ref location);
            }
            /// <summary>
            /// Error node built from raw text atoms, with all members left null.
            /// </summary>
            protected override TdsMLDmlLabel CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsMLDmlLabel(text);
            }

            /// <summary>
            /// Returns a Builder seeded from the given node, so its edits produce a modified copy
            /// of that node.
            /// </summary>
            public override Builder CreateBuilder(TdsMLDmlLabel node)
            {
                return new Builder(node);
            }
        }

		[ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsMLDmlLabel>
        {
            /// <summary>
            /// Reports the uniqueKey constant declared on the node class.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the members in slot order. CreateObject reads them back in this same order,
            /// so the two methods must change together.
            /// </summary>
            protected override void WriteChildren (TdsMLDmlLabel node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                ctx.Write(node.DML);
                ctx.Write(node.Label);
                ctx.Write(node.LabelName);
                node.DoInsertClause.Serialize(ctx);
                node.MarkIgnoreClause.Serialize(ctx);
            }

            protected override TdsMLDmlLabel CreateObject (SerializerContext ctx)
            {
                // Reads the point, the two keywords, the identifier and the two optional clauses
                // in write order. The trailing 0 picks the constructor without location info.
                return new TdsMLDmlLabel(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), (TdsIdent)ctx.Read(), Option<TdsMLDmlLabelDoInsert>.Read(ctx), Option<TdsMLDmlLabelMarkIgnore>.Read(ctx), 0);
            }
        }

		[ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsMLDmlLabel>
        {
        	/// <summary>
        	/// Null means not set: with an origin, Copy then keeps the origin's point. True adds a
        	/// point operator and false removes it.
        	/// </summary>
        	private bool? point;
			private TdsIdent labelName;
			/// <summary>
			/// Holds either a clause value or a child builder. BuildImpl uses the child builder's
			/// output in preference to the stored value.
			/// </summary>
			private Member<TdsMLDmlLabelDoInsert> doInsertClause;
			
			private Member<TdsMLDmlLabelMarkIgnore> markIgnoreClause;


            /// <summary>
            /// With an origin, copies the point flag, the label name and any clause values. DML and
            /// Label are not held here, because Copy reuses the origin's keywords.
            /// </summary>
            public Builder(TdsMLDmlLabel origin = null)
                : base(origin)
            {
                if (origin == null)
                    return;
                
                // Stores true rather than the operator itself. A missing point leaves null, which
                // Copy reads as keeping the origin's (absent) point.
                if (origin.Point.HasValue)
                    this.point = origin.Point.HasValue;
                this.labelName = origin.LabelName;
                if (origin.DoInsertClause.HasValue)
                    this.doInsertClause.Value = origin.DoInsertClause.Value;

                if (origin.MarkIgnoreClause.HasValue)
                    this.markIgnoreClause.Value = origin.MarkIgnoreClause.Value;

            }

            /// <summary>
            /// Same constant as the node's AstType.
            /// </summary>
            public override int TypeId
            {
                get
                {
                    return TdsConstants.MLDmlLabel;
                }
            }

            /// <summary>
            /// Whether the DML LABEL is preceded by a Point
            /// </summary>
            public bool? Point
            {
                get { return this.point; }
                set
                {
                    this.point = value;
                    this.SetModified();
                }
            }

            /// <summary>
			/// Name of the label
			/// </summary>
			public TdsIdent LabelName
			{
				get { return this.labelName; }
				set {
					// Null is rejected only when there is no origin. With an origin, null tells
					// Copy to keep the origin's label name.
					if (this.Origin == null && value == null)
						throw new ArgumentNullException("value", "LabelName value can't be null.");
					this.labelName = value; this.SetModified(); }
			}

			/// <summary>
			/// DO INSERT
			/// </summary>
			public TdsMLDmlLabelDoInsert DoInsertClause
			{
				get { return this.doInsertClause.Value; }
				set { this.doInsertClause.SetValue(value, this); }
			}
			
			/// <summary>
			/// Passes the field by reference, so the base GetBuilder can read and update this
			/// builder's own member.
			/// </summary>
			public TBuilder GetDoInsertClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsMLDmlLabelDoInsert where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<TdsMLDmlLabelDoInsert, TNode, TBuilder>(factory, ref this.doInsertClause);
			}

			public void SetDoInsertClauseBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdsMLDmlLabelDoInsert
			{
				this.doInsertClause.SetBuilder((IAstBuilder<TdsMLDmlLabelDoInsert>)builder, this);
			}

			/// <summary>
			/// The ref-returning lambda reaches this builder's own doInsertClause field, so edits
			/// through the proxy land in this builder.
			/// </summary>
			public MemberProxy<TdsMLDmlLabelDoInsert> GetDoInsertClauseSlot()
			{
				return CreateMemberProxy<TdsMLDmlLabel.Builder, TdsMLDmlLabelDoInsert>(this, b => ref b.doInsertClause);
			}

			/// <summary>
			/// MarkIgnoreClause
			/// </summary>
			public TdsMLDmlLabelMarkIgnore MarkIgnoreClause
			{
				get { return this.markIgnoreClause.Value; }
				set { this.markIgnoreClause.SetValue(value, this); }
			}
			
			public TBuilder GetMarkIgnoreClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsMLDmlLabelMarkIgnore where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<TdsMLDmlLabelMarkIgnore, TNode, TBuilder>(factory, ref this.markIgnoreClause);
			}

			/// <summary>
			/// Shortcut that uses the clause type's default Factory and Builder types.
			/// </summary>
			public TdsMLDmlLabelMarkIgnore.Builder GetMarkIgnoreClauseBuilder()
			{
				return this.GetMarkIgnoreClauseBuilder<TdsMLDmlLabelMarkIgnore, TdsMLDmlLabelMarkIgnore.Builder>(TdsMLDmlLabelMarkIgnore.Factory);
			}
            
            public void SetMarkIgnoreClauseBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdsMLDmlLabelMarkIgnore
			{
				this.markIgnoreClause.SetBuilder((IAstBuilder<TdsMLDmlLabelMarkIgnore>)builder, this);
			}

			public MemberProxy<TdsMLDmlLabelMarkIgnore> GetMarkIgnoreClauseSlot()
			{
				return CreateMemberProxy<TdsMLDmlLabel.Builder, TdsMLDmlLabelMarkIgnore>(this, b => ref b.markIgnoreClause);
			}


            /// <summary>
            /// With an origin, returns a Copy of it; otherwise emits a new node through TdsEmit.
            /// Without an origin, a missing-argument error is turned into the builder's
            /// missing-member exception.
            /// </summary>
            protected override TdsMLDmlLabel BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
						point: this.point, 
						labelName: this.labelName,
						doInsertClause : Option.New(this.doInsertClause.Builder?.Build() ?? this.doInsertClause.Value),
						markIgnoreClause : Option.New(this.markIgnoreClause.Builder?.Build() ?? this.markIgnoreClause.Value),
						trackerTokenSource: this.CopyTrackerToken
                    );
                }

				// Only an ArgumentNullException from emitting is converted; any other exception
				// propagates unchanged.
				try
				{
					return TdsEmit.Instance.MLDmlLabel(
						this.LabelName, 
						this.point, 
						doInsertClause: this.doInsertClause.Builder?.Build() ?? this.doInsertClause.Value,
						markIgnoreClause: this.markIgnoreClause.Builder?.Build() ?? this.markIgnoreClause.Value,
						comments : this.Comments
					);
				}
				catch (ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
            }
        }

        /// <summary>
        /// Serializer exposes this constant as its Key.
        /// </summary>
        private const long uniqueKey = 639276723738996159L;

        /// <summary>
        /// Checks DML, Label and LabelName in that order and throws for the first null one, naming
        /// it. Otherwise returns true. The point and the optional clauses are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword dML, TdsKeyword label, TdsIdent labelName)
        {
            if (dML == null) throw new ArgumentNullException("DML", "TdsMLDmlLabel must not contain null members.");
            if (label == null) throw new ArgumentNullException("Label", "TdsMLDmlLabel must not contain null members.");
            if (labelName == null) throw new ArgumentNullException("LabelName", "TdsMLDmlLabel must not contain null members.");
            return true;
        }

        /// <summary>
		/// DML
        ///  MLoad grammar element
        /// </summary>
        public readonly TdsKeyword DML;


        /// <summary>
		/// Label
        ///  MLoad grammar element
        /// </summary>
        public readonly TdsKeyword Label;


        /// <summary>
		/// Name of the label
        ///  MLoad grammar element
        /// </summary>
        public readonly TdsIdent LabelName;


        /// <summary>
        /// DO INSERT
        ///  MLoad grammar element
        /// </summary>
        public readonly Option<TdsMLDmlLabelDoInsert> DoInsertClause;


        /// <summary>
        /// MarkIgnoreClause
        ///  MLoad grammar element
        /// </summary>
        public readonly Option<TdsMLDmlLabelMarkIgnore> MarkIgnoreClause;


        /// <summary>
        /// Overload without location info; forwards to the filler constructor with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsMLDmlLabel(Option<TdsOperator> point, TdsKeyword dML, TdsKeyword label, TdsIdent labelName, Option<TdsMLDmlLabelDoInsert> doInsertClause, Option<TdsMLDmlLabelMarkIgnore> markIgnoreClause) : this(point, dML, label, labelName, doInsertClause, markIgnoreClause, 0) { }

        /// <summary>
        /// Forwards to the location constructor, which takes the location as its first argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsMLDmlLabel(Option<TdsOperator> point, TdsKeyword dML, TdsKeyword label, TdsIdent labelName, Option<TdsMLDmlLabelDoInsert> doInsertClause, Option<TdsMLDmlLabelMarkIgnore> markIgnoreClause, ref LocationInfo locationInfo) : this(ref locationInfo, point, dML, label, labelName, doInsertClause, markIgnoreClause) { }

        /// <summary>
        /// __filler only tells this overload apart from the others, and the base receives the point
        /// and 0. No member is null-checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLDmlLabel(Option<TdsOperator> point, TdsKeyword dML, TdsKeyword label, TdsIdent labelName, Option<TdsMLDmlLabelDoInsert> doInsertClause, Option<TdsMLDmlLabelMarkIgnore> markIgnoreClause, int __filler) : base(point, 0)
        {
            this.DML = dML;
            this.Label = label;
            this.LabelName = labelName;
            this.DoInsertClause = doInsertClause;
            this.MarkIgnoreClause = markIgnoreClause;
        }

        /// <summary>
        /// Same assignments as the filler constructor, but passes the location info to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLDmlLabel(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword dML, TdsKeyword label, TdsIdent labelName, Option<TdsMLDmlLabelDoInsert> doInsertClause, Option<TdsMLDmlLabelMarkIgnore> markIgnoreClause) : base(ref locationInfo, point)
        {
            this.DML = dML;
            this.Label = label;
            this.LabelName = labelName;
            this.DoInsertClause = doInsertClause;
            this.MarkIgnoreClause = markIgnoreClause;
        }

        /// <summary>
        /// Leaves every member null; isError decides whether the base flags the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLDmlLabel(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsMLDmlLabel(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Always flags the base as an error and leaves every member null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsMLDmlLabel(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLDmlLabel(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.MLDmlLabel; }
        }

        /// <summary>
        /// Maps index 0 to 5 onto the members in serialization order. Optional members fill the
        /// slot through Option.Fill and required ones as atoms. Any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return this.Point.Fill(ref slot);
                case 1: return slot.Fill((Atom)this.DML);
                case 2: return slot.Fill((Atom)this.Label);
                case 3: return slot.Fill((Atom)this.LabelName);
                case 4: return this.DoInsertClause.Fill(ref slot);
                case 5: return this.MarkIgnoreClause.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 6; }
        }

        /// <summary>
        /// Makes a copy of this node replacing the specified members (if they are supplied)
        /// </summary>
		/// <param name="point"> 
		/// Whether the DML LABEL is preceded by a Point
		/// </param>
		/// <param name="trackerTokenSource"> 
		/// Source of the copy tracker token
		/// </param>
        /// <returns>
        /// A new instance of TdsMLDmlLabel with the specified changes
        /// </returns>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Base-class hook that changes only the point; Copy's defaults keep every other
            // member.
            return Copy(
                point: point,
                trackerTokenSource: trackerTokenSource
            );
        }

        /// <summary>
        /// Makes a copy of this node.
        /// </summary>
        /// <param name="point">
        /// Specify this value to copy and override the original value of the new instance
        /// </param>
        /// <param name="labelName">
        /// Specify to copy and replace LabelName.
		/// Name of the label
        /// </param>
		/// <param name="doInsertClause">
		/// Specify to copy and replace DoInsertClause.
		/// DO INSERT
		/// </param>
		/// <param name="markIgnoreClause">
		/// Specify to copy and replace MarkIgnoreClause.
		/// MarkIgnoreClause
		/// </param>
        /// <returns>
        /// A new instance of TdsMLDmlLabel with the specified changes
        /// </returns>
		[ExcludeFromCodeCoverage]
        public TdsMLDmlLabel Copy(bool? point = default, TdsIdent labelName = default, Option<TdsMLDmlLabelDoInsert>? doInsertClause = default, Option<TdsMLDmlLabelMarkIgnore>? markIgnoreClause = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The point is tri-state: null keeps this.Point, true gives Operator.Point and false
            // gives Option.Empty. DML and Label are always reused, and a null labelName keeps the
            // current one. A clause is replaced only when its nullable wrapper has a value, so
            // passing an empty Option removes that clause.
            var copy = TdsEmit.Instance.CreateMLDmlLabel(
				point.HasValue ? point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : Option.Empty : this.Point, 
				this.DML, 
				this.Label,
                labelName == null ? this.LabelName : labelName,
				doInsertClause.HasValue ? doInsertClause.Value : this.DoInsertClause,
				markIgnoreClause.HasValue ? markIgnoreClause.Value : this.MarkIgnoreClause
            );
			// Registers the copy against the token source, which defaults to null.
			this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node from ctx.Apply on every member, including the point. Unlike Copy, it
        /// does not call TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateMLDmlLabel(
				ctx.Apply(this.Point),
                ctx.Apply(this.DML),
                ctx.Apply(this.Label),
                ctx.Apply(this.LabelName),
                ctx.Apply(this.DoInsertClause),
                ctx.Apply(this.MarkIgnoreClause)
            );
        }
    }
}
