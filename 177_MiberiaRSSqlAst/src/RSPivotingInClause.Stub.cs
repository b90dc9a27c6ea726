/*
 * Holds an immutable syntax-tree node for a pivot IN clause, made of a keyword, an opening
 * punctuator, a comma-separated sequence of expressions and a closing punctuator. The internal
 * constructors run MemberValidation before chaining to protected constructors that only assign
 * fields, while the error and text constructors leave all four members unset. GetSlot and the
 * nested Serializer both walk the children in the same order: In, Lpar, PivotBody, Rpar. The
 * nested Builder tracks only the body, either as a plain value or through a lazily created
 * sequence builder, and BuildImpl turns that into a new node.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;
using Miberia.RS;

namespace Miberia.RS.Sql.Ast
{
	#region Node Class

	/// <summary>
	/// Members are readonly and set only in constructors, so Copy, Replace and the Builder always
	/// produce new instances instead of changing this one.
	/// </summary>
	[SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1201:Elements should appear in the correct order", Justification = "Generated code")]
	[SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1124:Do not use regions", Justification = "Generated code")]
	public class RSPivotingInClause : RSCompound, IRSAst
	{
		#region Members

		///<summary>Returns the In member</summary>
		public readonly Miberia.AnsiSql.AST.SqlKeyword In;

		///<summary>Returns the Lpar member</summary>
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;

		///<summary>Returns the PivotBody member</summary>
		public readonly Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> PivotBody;

		///<summary>Returns the Rpar member</summary>
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;

		///<summary>Name of the syntax tree node</summary>
		public const string NodeName = "PivotingInClause";

		#endregion

		#region Construction

		/// <summary>
		/// Constructor for class <see cref="RSPivotingInClause"/> instances
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSPivotingInClause(Miberia.AnsiSql.AST.SqlKeyword @in, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> pivotBody, Miberia.AnsiSql.AST.SqlPunctuator rpar)
			: this(MemberValidation(@in, lpar, pivotBody, rpar) ? @in : null, lpar, pivotBody, rpar, 0)
		{ }

		/// <summary>
		/// Returns true or throws; it is called inside the constructor initializer's conditional
		/// because an initializer cannot hold statements, so validation runs before the chained
		/// constructor, and the null branch of that conditional is never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword @in, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> pivotBody, Miberia.AnsiSql.AST.SqlPunctuator rpar)
		{
			// Members are checked in declaration order and only the first null one is reported;
			// for example, with both Lpar and Rpar null the exception's parameter name is "Lpar".
			string invalidValue = @in is null ? "In" : lpar is null ? "Lpar" : pivotBody is null ? "PivotBody" : rpar is null ? "Rpar" : null;
			if (invalidValue != null) throw new System.ArgumentNullException(invalidValue, $"{nameof(RSPivotingInClause)} must not contain null members.");
			return true;
		}

		/// <summary>
		/// Constructor for class <see cref="RSPivotingInClause"/> instances
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected RSPivotingInClause(Miberia.AnsiSql.AST.SqlKeyword @in, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> pivotBody, Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler)
			: base(0)
		{
			// Assigns without checks: the internal overload validates first, but CreateObject
			// reaches this constructor directly with whatever was deserialized.
			this.In = @in;
			this.Lpar = lpar;
			this.PivotBody = pivotBody;
			this.Rpar = rpar;
		}

		/// <summary>
		/// Constructor for class <see cref="RSPivotingInClause"/> instances
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSPivotingInClause(Miberia.AnsiSql.AST.SqlKeyword @in, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> pivotBody, Miberia.AnsiSql.AST.SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@in, lpar, pivotBody, rpar) ? @in : null, lpar, pivotBody, rpar)
		{ }

		/// <summary>
		/// Constructor for class <see cref="RSPivotingInClause"/> instances
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected RSPivotingInClause(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword @in, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> pivotBody, Miberia.AnsiSql.AST.SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			// Same assignment as the unlocated form, but the location is passed to the base with
			// isError false, marking a well-formed node.
			this.In = @in;
			this.Lpar = lpar;
			this.PivotBody = pivotBody;
			this.Rpar = rpar;
		}

		/// <summary>
		/// Constructor for class <see cref="RSPivotingInClause"/> instances
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected RSPivotingInClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		/// <summary>
		/// Constructor for class <see cref="RSPivotingInClause"/> instances
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal RSPivotingInClause(Sequence<PlainAtom> text)
			: base(text)
		{ }

		/// <summary>
		/// Constructor for class <see cref="RSPivotingInClause"/> instances
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal RSPivotingInClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		/// <summary>
		/// Constructor for class <see cref="RSPivotingInClause"/> instances
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected RSPivotingInClause(PlainAtom node)
			: base(node)
		{ }

		#endregion

		#region Infrastructure for AST

		///<summary>Gets a unique identifier for the syntax tree node <see cref = "RSPivotingInClause" /></summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return RSConstants.PivotingInClause; } }

		/// <summary>
		/// Maps slot indexes 0 to 3 onto the members in source order, matching SlotCount of 4; any
		/// other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.In);
				case 1: return slot.Fill(this.Lpar);
				// The body sequence fills the slot through its own Fill method instead of
				// slot.Fill, as a sequence rather than a single child.
				case 2: return this.PivotBody.Fill(ref slot);
				case 3: return slot.Fill(this.Rpar);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		///<summary>Gets the number of non null fields of the tree node.</summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

		#endregion

		#region Node Factory

		/// <summary>
		/// Backing field for Factory, created on first access and reused afterwards.
		/// </summary>
		private static NodeFactory factory;

		///<summary>Gets a factory that allows creating syntax tree nodes for the target language.</summary>
		[ExcludeFromCodeCoverage]
		public static Factory<RSPivotingInClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<RSPivotingInClause, Builder>
		{
			/// <summary>
			/// Error nodes built from a location use the constructor that passes isError true to
			/// the base and leaves every member null.
			/// </summary>
			protected override RSPivotingInClause CreateErrorNode(ref LocationInfo location)
			{
				return new RSPivotingInClause(ref location);
			}

			protected override RSPivotingInClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new RSPivotingInClause(text);
			}

			/// <summary>
			/// The returned builder is seeded from the node, so its body starts as the node's
			/// current body.
			/// </summary>
			public override Builder CreateBuilder(RSPivotingInClause node)
			{
				return new Builder(node);
			}
		}

		#endregion

		#region Copy Imp
		/// <summary>
		/// Virtual Constructor
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSPivotingInClause Copy(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> pivotBody = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Keeps In, Lpar and Rpar and replaces only the body; a null argument keeps the
			// current body, so Copy() with no arguments duplicates the node.
			var copy = RSEmit.Instance.CreatePivotingInClause(In, Lpar, pivotBody ?? this.PivotBody, Rpar);
			// Records the copy relationship through TrackCopy, using the token source when one is
			// given.
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		#endregion

		#region Replace

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the context to all four children in slot order and builds a new node from
			// the results.
			return RSEmit.Instance.CreatePivotingInClause(ctx.Apply(this.In), ctx.Apply(this.Lpar), ctx.Apply(this.PivotBody), ctx.Apply(this.Rpar));
		}
		#endregion

		#region Serialization

		/// <summary>
		/// Returned by Serializer.Key to identify this node type's serializer.
		/// </summary>
		private const long uniqueKey = 639276723832927568L;

		/// <summary>
		/// The MEF Export attribute publishes this serializer as an ISerializerDelegate, so a
		/// composition container can discover it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<RSPivotingInClause>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Write order must match the read order in CreateObject exactly: In, Lpar, body, Rpar.
			/// </summary>
			protected override void WriteChildren(RSPivotingInClause node, SerializerContext ctx)
			{
				ctx.Write(node.In);
				ctx.Write(node.Lpar);
				// The body writes itself and is read back with the matching static Sequence.Read.
				node.PivotBody.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			/// <summary>
			/// Here an instance of <see cref="RSPivotingInClause"/> is created after reading all children
			/// </summary>
			protected override RSPivotingInClause CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the four reads happen in the order the
				// children were written; the filler constructor skips MemberValidation.
				return new RSPivotingInClause((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), 0);
			}
		}
		#endregion

		#region Builder

		/// <summary>
		/// Provides a convenient way to create <see cref="RSPivotingInClause"/> instances
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<RSPivotingInClause>
		{
			#region Members

			/// <summary>
			/// Builder state for the body: the plain value is used unless pivotBodyBuilder exists,
			/// in which case the builder's output takes precedence when building.
			/// </summary>
			private Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> pivotBody;
			private Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> pivotBodyBuilder;

			#endregion

			#region Constructors

			/// <summary>
			/// Implements the pattern MakeMutable to create the object <see cref="RSPivotingInClause"/>
			/// </summary>
			public Builder(RSPivotingInClause origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// Seeding from the origin means an untouched builder rebuilds a node with the
					// same body.
					this.pivotBody = origin.PivotBody;
				}
			}
			#endregion

			#region Infrastructure helper methods

			/// <inheritdoc/>
			public override int TypeId { get { return RSConstants.PivotingInClause; } }
			#endregion

			#region Members Proxy properties

			///<summary>Gets a builder that creates values for the member PivotBody</summary>
			public Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> PivotBodyBuilder
			{
				// Created on first access from the current body value; later gets return the same
				// builder, so edits made through it accumulate.
				get { return this.pivotBodyBuilder ?? (this.pivotBodyBuilder = this.CreateSequenceBuilder<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>(pivotBody)); }
			}

			///<summary>Gets or sets a value for the member PivotBody</summary>
			public Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> PivotBody
			{
				get { return this.pivotBody; }
				set
				{
					// Setting a value marks the builder modified and discards any sequence
					// builder; without the reset, a stale builder's output would override the
					// value just assigned in BuildImpl.
					this.pivotBody = value;
					this.SetModified();
					this.pivotBodyBuilder = null;
				}
			}
			#endregion

			#region Create imp

			/// <inheritdoc/>
			protected override RSPivotingInClause BuildImpl()
			{
				// With an origin, the node is rebuilt through Copy, so the origin's In, Lpar and
				// Rpar are kept and only the body can change; if both body sources are null, Copy
				// keeps the origin's body.
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						this.pivotBodyBuilder?.Build() ?? pivotBody,
						this.CopyTrackerToken);
				}
				// Without an origin, only the body and collected comments go to RSEmit, and any
				// ArgumentNullException raised there is turned into a missing-member exception by
				// GetMissingMemberException.
				try
				{
					return RSEmit.Instance.PivotingInClause(
						this.pivotBodyBuilder?.Build() ?? pivotBody,
						this.Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
			#endregion
		}
		#endregion
	}
	#endregion
}
