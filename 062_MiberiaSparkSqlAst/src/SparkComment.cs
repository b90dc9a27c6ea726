using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Spark.Sql.Ast {
	/// <summary>
    /// AST element to represent: COMMENT comment = literal
    /// </summary>
	[Category("DDL Content")]
	[GrammarElement("COMMENT")]
	public class SparkComment : SqlAlterColumnAction, ISparkCreateDbSchemaOption {
		/// <summary>Gets the comment</summary>
		public readonly SqlKeyword Comment;
		
		/// <summary>Gets the literal</summary>
		public readonly SqlLiteralExpr Literal;
		
		/// <summary>Node Name</summary>
		public new const string NodeName = "Comment";
		
		/// <summary>
		/// Copied from SparkLanguageServices.InitToken in the static constructor, so
		/// SparkLanguageServices is initialized before any SparkComment exists.
		/// </summary>
		private static readonly Nil InitToken;
		
		/// <summary>
		/// Validates before chaining. A constructor initializer cannot hold statements, so the
		/// check runs inside the argument expression and always yields comment when it returns.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkComment(SqlKeyword comment, SqlLiteralExpr literal)
			: this(
				MemberValidation(comment, literal)
					? comment
					: null,
				literal,
				0
			) {}
		
		/// <summary>
		/// Throws ArgumentNullException naming the first missing member. Comment is checked before
		/// Literal, so if both are null the name is "Comment". Never returns false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword comment, SqlLiteralExpr literal) {
			var missingMemberName =
				comment == null ? "Comment"
				: literal == null ? "Literal"
				: null;

			if (missingMemberName != null) {
				throw new ArgumentNullException(missingMemberName, "SparkComment must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// The unused int only separates this overload from the validating one.
		/// Serializer.CreateObject and the internal constructor use it to assign members without a
		/// null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkComment(SqlKeyword comment, SqlLiteralExpr literal, int __filler)
			: base(0)
		{
			#pragma warning disable 162
			Nil _; _ = InitToken;
			#pragma warning restore 162
			this.Comment = comment;
			this.Literal = literal;
		}
		
		/// <summary>
		/// Same as the validating constructor above, but also records source location. Members are
		/// checked before the base constructor runs.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkComment(SqlKeyword comment, SqlLiteralExpr literal, ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(comment, literal)
					? comment
					: null,
				literal
			) {}
		
		/// <summary>
		/// The base receives isError false, so this is a well-formed node. Members are assigned
		/// without validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkComment(ref LocationInfo locationInfo, SqlKeyword comment, SqlLiteralExpr literal)
			: base(ref locationInfo, false)
		{
			#pragma warning disable 162
			Nil _; _ = InitToken;
			#pragma warning restore 162
			this.Comment = comment;
			this.Literal = literal;
		}

		/// <summary>
		/// For error nodes. Comment and Literal stay null here, so readers of an error node must
		/// expect null members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkComment(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			#pragma warning disable 162
			Nil _; _ = InitToken;
			#pragma warning restore 162
		}

		/// <summary>
		/// Error node that keeps the raw text it was parsed from. Members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SparkComment(Sequence<PlainAtom> text)
			: base(text)
		{
			#pragma warning disable 162
			Nil _; _ = InitToken;
			#pragma warning restore 162
		}

		/// <summary>
		/// Error node at a location only. It passes isError true, and members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SparkComment(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			#pragma warning disable 162
			Nil _; _ = InitToken;
			#pragma warning restore 162
		}

		[ExcludeFromCodeCoverage]
		protected SparkComment(PlainAtom node)
			: base(node)
		{
			#pragma warning disable 162
			Nil _; _ = InitToken;
			#pragma warning restore 162
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SparkConstants.Comment; } }

		/// <summary>
		/// Slot 0 is Comment and slot 1 is Literal. Any index outside 0..1 throws, matching
		/// SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			if (index == 0) return slot.Fill(Comment);
			if (index == 1) return slot.Fill(Literal);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }			
	
		/// <summary>
		/// Error nodes come from the bare location or text constructors. Builders wrap an existing
		/// node as their origin.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SparkComment, Builder> {
			protected override SparkComment CreateErrorNode(ref LocationInfo location) { return new SparkComment(ref location); }
			protected override SparkComment CreateErrorNode(Sequence<PlainAtom>                      text) { return new SparkComment(                text); }
			public override Builder CreateBuilder(SparkComment node) { return new Builder(node); }
		}
		
		private static NodeFactory factory;
		
		/// <summary>
		/// A factory class for SparkComment nodes and builders.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SparkComment, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		
		/// <summary>
		/// Found through the MEF export of ISerializerDelegate. The order of WriteChildren must
		/// match the order of Reads in CreateObject.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SparkComment> {
			public override long Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(SparkComment node, SerializerContext ctx) {
				ctx.Write(node.Comment);
				ctx.Write(node.Literal);
			}

			/// <summary>
			/// Reads children in written order, Comment then Literal. Building through the
			/// unvalidated constructor means a stream with null children still loads.
			/// </summary>
			protected override SparkComment CreateObject(SerializerContext ctx) {
				return new SparkComment(
					(SqlKeyword)                             ctx.Read(),
					(SqlLiteralExpr)                         ctx.Read(),
					0
				);
			}
		}
		
		/// <summary>
		/// Identifies this node type in serialized data. Changing it would stop data already
		/// written from being read back as SparkComment.
		/// </summary>
		private const long uniqueKey = 639276723765267349L;
		
		/// <summary>
		/// Returns a deep copy of this SparkComment.
		/// </summary>
		/// <param name="literal">A replacement node for Literal, or null.</param>
		/// <param name="trackerTokenSource">The token source to mark with a tracker token to follow copies.</param>
		/// <returns>A deep copy of this SparkComment, with the specified replacements.</returns>
		[ExcludeFromCodeCoverage]
		public SparkComment Copy(
			SqlLiteralExpr literal = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		) {
			// Comment is always kept. A null literal argument keeps the current Literal.
			SparkComment result = 
			SparkEmit.Instance.CreateComment(
				Comment,
                literal == null ? Literal : literal
			);
			// Marks the copy so later passes can follow it back to this node.
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// Rebuilds the node with each child passed through the replacer, keeping slot order.
			return SparkEmit.Instance.CreateComment(
				ctx.Apply<SqlKeyword>(Comment),
				ctx.Apply<SqlLiteralExpr>(Literal)
			);
		}
		
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return SparkLanguageServices.Instance; } }
		
		static SparkComment() {
			InitToken = SparkLanguageServices.InitToken;
		}
		
		/// <summary>
		/// A builder class for SparkComment nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<SparkComment> {
			/// <summary>
			/// Only Literal is editable here. Comment comes from the origin on copy.
			/// </summary>
			private Member<SqlLiteralExpr> literal;
			
			 /// <summary>
			/// Initializes a new Builder object.
			/// </summary>
			/// <param name="origin">If null, this Builder represents a new instance, otherwise this Builder represents a modified copy of origin.</param>
			/// <exception cref="System.ArgumentNullException">Thrown if any required member is null.</exception>
			public Builder(SparkComment origin = null) : base(origin) {
				if (origin != null) {
					this.literal.Value = origin.Literal;
				}
			}

			/// <summary>
			/// Gets the type id of the SparkComment node.
			/// </summary>
			public override int TypeId { get { return SparkConstants.Comment; } }

			/// <summary>
			/// Gets or sets the Literal node or builder.
			/// </summary>
			/// <exception cref="System.ArgumentNullException">Thrown if value is null.</exception>
			public SqlLiteralExpr Literal {
				get { return literal.Value; }
				// Null is rejected even for builders with an origin. To keep the original Literal,
				// leave this unset instead.
				set { literal.SetValue(value ?? throw new ArgumentNullException("value", "Literal value can't be null."), this); }
			}
			
			/// <summary>
			/// Gets the Literal builder.
			/// </summary>
			/// <typeparam name="TNode"></typeparam>
			/// <typeparam name="TBuilder"></typeparam>
			/// <param name="factory">The NodeFactory used to instantiate the node and builder if they don't already exist.</param>
			/// <returns>The builder for the Literal, or null if the Literal
			/// is not represented by a builder.</returns>
			public TBuilder GetLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlLiteralExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlLiteralExpr, TNode, TBuilder>(factory, ref literal);
			}	
			
			/// <summary>
			/// Sets the builder for the Literal.
			/// </summary>
			/// <typeparam name="TNode"></typeparam>
			/// <param name="builder">Set to null to create the builder from the node.</param>
			public void SetLiteralBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlLiteralExpr
			{
				this.literal.SetBuilder(builder, this);
			}
			
			/// <summary>
			/// Gets the Literal member proxy.
			/// </summary>
			/// <returns>the Literal MemberProxy.</returns>
			public MemberProxy<SqlLiteralExpr> GetLiteralSlot() {
				return CreateMemberProxy(this, b => ref b.literal);
			}
			
			/// <summary>
			/// Creates a new SparkComment builder based on this Builder.
			/// If the builder is based on an existing node, the build will
			/// construct a copy of the original with all the changes that
			/// have been made to the builder.
			/// </summary>
			/// <returns>The new or copied SparkComment.</returns>
			/// <exception cref="System.ArgumentNullException">Thrown if any required member is null.</exception>
			protected override SparkComment BuildImpl() {
				// With an origin, unset members reach Copy as null and so keep the origin's
				// values.
				if (Origin != null) {
					return Origin.Copy(
						literal.GetValue(),
						CopyTrackerToken
					);
				} else {
					try {
						return SparkEmit.Instance.Comment(
							literal.GetValue(),
							Comments
						);
					} catch (ArgumentNullException e) {
						// Turns the factory's null-argument failure into an exception naming the
						// builder member that was never set.
						throw GetMissingMemberException(e);
					}
				}
			}
		}
	}
}
