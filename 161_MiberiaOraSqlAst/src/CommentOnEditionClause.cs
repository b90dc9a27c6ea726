/*
 * Immutable AST node that pairs a keyword with an SQL name. It has a null-checked creation path,
 * two-slot child access for tree walkers, copy and replace operations that rebuild through
 * OraEmit.Instance, a keyed serializer and a mutable Builder. Internal constructors run
 * MemberValidation before handing off to protected constructors that assign the fields, so those
 * paths reject null members while the protected ones assign whatever they receive. Error-node
 * constructors leave both fields null, and Factory1395 uses two of them. The Builder holds only
 * the name; when it starts from an existing node, it builds by copying that node, which keeps its
 * keyword.
 */
namespace Miberia.Ora.Sql.Ast
{
	using System;

	using Zenletia.Common.AST;
	using Miberia.AnsiSql.AST;

	#region Class CommentOnEditionClause

	/// <summary>
	/// Represents an AST node.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class OraCommentOnEditionClause : OraCommentOnBaseClause
	{
		/// <summary>
		/// Get the Edition Value.
		/// </summary>
		public readonly OraKeyword Edition;

		/// <summary>
		/// Get the EditionName Value.
		/// </summary>
		public readonly SqlName EditionName;

		/// <summary>
		/// Constant naming this node kind as a string, separate from the numeric AstType below.
		/// </summary>
		public const string NodeName = "CommentOnEditionClause";

		/// <summary>
		/// MemberValidation runs inside the this(...) argument list, so it throws before any field
		/// is assigned. The ternary always yields edition because validation either returns true or
		/// throws. The trailing 0 only selects the protected unchecked overload.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraCommentOnEditionClause(OraKeyword edition, SqlName editionName)
			: this(MemberValidation(edition, editionName) ? edition : null, editionName, 0)
		{ }

		/// <summary>
		/// Returns true only so it can sit inside a constructor-initializer expression; on a null
		/// member it throws ArgumentNullException carrying the member's name.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword edition, SqlName editionName)
		{
			// Members are checked in declaration order, so when both are null the exception names
			// Edition, not EditionName.
			var nullMemberName = 
				edition == null ? "Edition" :
				editionName == null ? "EditionName" :
				null;

			if(nullMemberName != null)
				throw new ArgumentNullException(nullMemberName, "OraCommentOnEditionClause must not contain null members.");

			return true;
		}

		/// <summary>
		/// Assigns without checks and passes base(0) with no location. Both the validating
		/// constructor and the serializer's CreateObject land here, so deserialized nodes skip the
		/// null check.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraCommentOnEditionClause(OraKeyword edition, SqlName editionName, int __filler)
			: base(0)
		{
			this.Edition = edition;
			this.EditionName = editionName;
		}

		/// <summary>
		/// Same validation as the two-argument constructor, but it also keeps the source location
		/// by passing it by ref to the base.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraCommentOnEditionClause(OraKeyword edition, SqlName editionName, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(edition, editionName) ? edition : null, editionName) { }

		/// <summary>
		/// Passes false as the error flag, marking a well-formed node that has a location.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraCommentOnEditionClause(ref LocationInfo locationInfo, OraKeyword edition, SqlName editionName)
			: base(ref locationInfo, false)
		{
			this.Edition = edition;
			this.EditionName = editionName;
		}

		/// <summary>
		/// Lets a subclass choose the error flag itself; Edition and EditionName stay null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraCommentOnEditionClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraCommentOnEditionClause(Sequence<PlainAtom> text)
			: base(text) { }
		/// <summary>
		/// Used by Factory1395.CreateErrorNode: sets the error flag to true and assigns no members,
		/// so both slots of such a node hold null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraCommentOnEditionClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) { }
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraCommentOnEditionClause(PlainAtom node)
			: base(node) { }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.CommentOnEditionClause; } }

		/// <summary>
		/// Slot 0 is the keyword and slot 1 the name, matching SlotCount of 2 and the serializer's
		/// write order; any other index, negative ones included, throws ArgumentException.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(index == 0)
				return slot.Fill(Edition);
			if(index == 1)
				return slot.Fill(EditionName);
			throw new ArgumentException("Index out of bounds");
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		/// <summary>
		/// Supplies error nodes from a location or from raw text, plus builders seeded from an
		/// existing node.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class Factory1395:Factory<OraCommentOnEditionClause, Builder>
		{
			protected override OraCommentOnEditionClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraCommentOnEditionClause(ref location);
			}

			protected override OraCommentOnEditionClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraCommentOnEditionClause(text);
			}

			public override Builder CreateBuilder(OraCommentOnEditionClause node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Created on first access and cached in the static field below.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraCommentOnEditionClause, Builder> Factory
		{
			get { return factory ?? (factory = new Factory1395()); }
		}

		private static Factory<OraCommentOnEditionClause, Builder> factory;

		/// <summary>
		/// Rebuilds through OraEmit.Instance instead of cloning fields. The keyword always comes
		/// from this node, and a null editionName means keep the current name, so Copy cannot clear
		/// it. TrackCopy then links the new node to the tracker source.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraCommentOnEditionClause Copy(SqlName editionName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = OraEmit.Instance.CreateCommentOnEditionClause(Edition, editionName ?? EditionName);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Applies the context to each child in slot order and builds a fresh node from the
		/// results.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateCommentOnEditionClause(
				ctx.Apply(Edition),
				ctx.Apply(EditionName)
				);
		}

		/// <summary>
		/// Returned as the serializer Key, so stored data is matched back to this class by this
		/// value.
		/// </summary>
		private const long uniqueKey = 637472734048671034L;

		[global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal class Serializer : Compound.CompoundSerializer<OraCommentOnEditionClause>
		{
			public override long Key { get { return OraCommentOnEditionClause.uniqueKey; } }

			/// <summary>
			/// CreateObject reads keyword then name, so these writes must stay in the same order as
			/// those reads.
			/// </summary>
			protected override void WriteChildren(OraCommentOnEditionClause node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Edition);
				ctx.Write(node.EditionName);
			}
			protected override OraCommentOnEditionClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Goes through the unchecked protected constructor, so null values read from the
				// stream raise no ArgumentNullException here.
				return new OraCommentOnEditionClause(((OraKeyword)ctx.Read()), ((SqlName)ctx.Read()), 0);
			}
		}

		#region Builder

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraCommentOnEditionClause>
		{
			/// <summary>
			/// Starting from a node copies only its name; the keyword is not held, and BuildImpl
			/// gets it back through Origin.Copy.
			/// </summary>
			public Builder(OraCommentOnEditionClause origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					editionName.Value = origin.EditionName;
				}
			}

			public override Int32 TypeId { [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]  get { return OraConstants.CommentOnEditionClause; } }

			/// <summary>
			/// Backing member shared by the property, the nested-builder methods and the slot
			/// proxy.
			/// </summary>
			private Member<SqlName> editionName;
			public SqlName EditionName
			{
				[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
				get { return editionName.Value; }
				// Null is rejected with ArgumentNullException, so the name can be left unset but
				// never set to null.
				[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
				set { editionName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "EditionName value can't be null."), this); }
			}
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public TBuilder GetEditionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref editionName);
			}
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public void SetEditionNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				editionName.SetBuilder(builder, this);
			}

			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public MemberProxy<SqlName> GetEditionNameSlot()
			{
				// The proxy reaches the field through a static ref-returning lambda, so edits made
				// through the slot act on this builder's member itself.
				return CreateMemberProxy(this, static builder=>ref builder.editionName);
			}

			/// <summary>
			/// With an origin, builds through Copy, which keeps the origin's keyword and takes the
			/// builder's name, falling back to the origin's name if that is null. Without an
			/// origin, it passes the name and the gathered Comments to OraEmit. Any
			/// ArgumentNullException, such as for a missing name, is turned into a missing-member
			/// error.
			/// </summary>
			[global::System.Runtime.CompilerServices.CompilerGenerated]
			protected override OraCommentOnEditionClause BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(editionName.GetValue(), CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.CommentOnEditionClause(
						this.editionName.GetValue(),
						Comments
					);
				}
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion
	}

	#endregion
}
