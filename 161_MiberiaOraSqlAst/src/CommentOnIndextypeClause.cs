/*
 * Immutable AST node holding a keyword and an SQL name. Construction, slot-based child access,
 * copying, replacement, serialization and builder-driven creation all revolve around these two
 * fields. Internal constructors validate both members before delegating to protected constructors
 * that assign them; the serializer bypasses that check. Error nodes from Factory1396 carry no
 * members. The Builder stores just the name, and when seeded from a node it rebuilds through that
 * node's Copy, so the keyword is carried over from the original.
 */
namespace Miberia.Ora.Sql.Ast
{
	using System;

	using Zenletia.Common.AST;
	using Miberia.AnsiSql.AST;

	#region Class CommentOnIndextypeClause

	/// <summary>
	/// Represents an AST node.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class OraCommentOnIndextypeClause : OraCommentOnBaseClause
	{
		/// <summary>
		/// Get the Indextype Value.
		/// </summary>
		public readonly OraKeyword Indextype;

		/// <summary>
		/// Get the IndextypeName Value.
		/// </summary>
		public readonly SqlName IndextypeName;

		/// <summary>
		/// String name of this node kind, kept apart from the numeric AstType.
		/// </summary>
		public const string NodeName = "CommentOnIndextypeClause";

		/// <summary>
		/// Validation is part of the initializer's argument evaluation, so null input throws before
		/// the protected constructor runs. The ternary never yields null in practice, since
		/// MemberValidation returns true or throws.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraCommentOnIndextypeClause(OraKeyword indextype, SqlName indextypeName)
			: this(MemberValidation(indextype, indextypeName) ? indextype : null, indextypeName, 0)
		{ }

		/// <summary>
		/// Exists as a bool so it can be evaluated within a constructor initializer; it throws
		/// ArgumentNullException naming the first null member.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword indextype, SqlName indextypeName)
		{
			// Indextype is tested first, so with both members null the reported name is Indextype.
			var nullMemberName = 
				indextype == null ? "Indextype" :
				indextypeName == null ? "IndextypeName" :
				null;

			if(nullMemberName != null)
				throw new ArgumentNullException(nullMemberName, "OraCommentOnIndextypeClause must not contain null members.");

			return true;
		}

		/// <summary>
		/// Unchecked assignment with no location via base(0); the __filler argument only tells this
		/// overload apart from the validating one. Deserialization reaches it directly.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraCommentOnIndextypeClause(OraKeyword indextype, SqlName indextypeName, int __filler)
			: base(0)
		{
			this.Indextype = indextype;
			this.IndextypeName = indextypeName;
		}

		/// <summary>
		/// Validates like the two-argument form and forwards the source location by ref.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraCommentOnIndextypeClause(OraKeyword indextype, SqlName indextypeName, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(indextype, indextypeName) ? indextype : null, indextypeName) { }

		/// <summary>
		/// The false flag marks a valid node that has a location.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraCommentOnIndextypeClause(ref LocationInfo locationInfo, OraKeyword indextype, SqlName indextypeName)
			: base(ref locationInfo, false)
		{
			this.Indextype = indextype;
			this.IndextypeName = indextypeName;
		}

		/// <summary>
		/// For subclasses that set the error flag themselves; neither member is assigned.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraCommentOnIndextypeClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraCommentOnIndextypeClause(Sequence<PlainAtom> text)
			: base(text) { }
		/// <summary>
		/// Factory1396 builds location-based error nodes here: error flag true, both members null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraCommentOnIndextypeClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) { }
		/// <summary>
		/// Wraps a single atom through the base; members stay null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraCommentOnIndextypeClause(PlainAtom node)
			: base(node) { }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.CommentOnIndextypeClause; } }

		/// <summary>
		/// Index 0 maps to Indextype and 1 to IndextypeName, in step with SlotCount and
		/// WriteChildren; anything else throws ArgumentException.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(index == 0)
				return slot.Fill(Indextype);
			if(index == 1)
				return slot.Fill(IndextypeName);
			throw new ArgumentException("Index out of bounds");
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		/// <summary>
		/// Creates error nodes from a location or raw text, and builders seeded from a node.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class Factory1396:Factory<OraCommentOnIndextypeClause, Builder>
		{
			protected override OraCommentOnIndextypeClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraCommentOnIndextypeClause(ref location);
			}

			protected override OraCommentOnIndextypeClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraCommentOnIndextypeClause(text);
			}

			public override Builder CreateBuilder(OraCommentOnIndextypeClause node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Built on first read and then reused from the static field.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraCommentOnIndextypeClause, Builder> Factory
		{
			get { return factory ?? (factory = new Factory1396()); }
		}

		private static Factory<OraCommentOnIndextypeClause, Builder> factory;

		/// <summary>
		/// Produces a new node through OraEmit.Instance. Indextype is always reused; passing null
		/// for indextypeName keeps the existing name, so no call can remove it. TrackCopy records
		/// the copy against the given tracker source.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraCommentOnIndextypeClause Copy(SqlName indextypeName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = OraEmit.Instance.CreateCommentOnIndextypeClause(Indextype, indextypeName ?? IndextypeName);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Each child goes through the context in slot order, and the results form a new node.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateCommentOnIndextypeClause(
				ctx.Apply(Indextype),
				ctx.Apply(IndextypeName)
				);
		}

		/// <summary>
		/// Serves as the serializer Key, identifying this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 637472734048681041L;

		[global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal class Serializer : Compound.CompoundSerializer<OraCommentOnIndextypeClause>
		{
			public override long Key { get { return OraCommentOnIndextypeClause.uniqueKey; } }

			/// <summary>
			/// The read order in CreateObject mirrors these writes: keyword first, then name.
			/// </summary>
			protected override void WriteChildren(OraCommentOnIndextypeClause node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Indextype);
				ctx.Write(node.IndextypeName);
			}
			protected override OraCommentOnIndextypeClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Uses the protected constructor without validation, so nulls from the stream are
				// not rejected here.
				return new OraCommentOnIndextypeClause(((OraKeyword)ctx.Read()), ((SqlName)ctx.Read()), 0);
			}
		}

		#region Builder

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraCommentOnIndextypeClause>
		{
			/// <summary>
			/// Seeding copies only the name; the keyword stays with the origin node and returns
			/// through Copy in BuildImpl.
			/// </summary>
			public Builder(OraCommentOnIndextypeClause origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					indextypeName.Value = origin.IndextypeName;
				}
			}

			public override Int32 TypeId { [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]  get { return OraConstants.CommentOnIndextypeClause; } }

			/// <summary>
			/// Single backing member used by the property, the nested-builder accessors and the
			/// slot proxy.
			/// </summary>
			private Member<SqlName> indextypeName;
			public SqlName IndextypeName
			{
				[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
				get { return indextypeName.Value; }
				// Null is refused with ArgumentNullException; an unset name is possible, a null
				// assignment is not.
				[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
				set { indextypeName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "IndextypeName value can't be null."), this); }
			}
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public TBuilder GetIndextypeNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref indextypeName);
			}
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public void SetIndextypeNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				indextypeName.SetBuilder(builder, this);
			}

			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public MemberProxy<SqlName> GetIndextypeNameSlot()
			{
				// A static lambda returns a ref to the field, so the proxy works on this builder's
				// own member.
				return CreateMemberProxy(this, static builder=>ref builder.indextypeName);
			}

			/// <summary>
			/// With Origin set, the result is Origin.Copy with the builder's name, or the origin's
			/// name when that is null. Otherwise OraEmit creates the node from the name and
			/// Comments. An ArgumentNullException from a missing member is rethrown as the
			/// exception from GetMissingMemberException.
			/// </summary>
			[global::System.Runtime.CompilerServices.CompilerGenerated]
			protected override OraCommentOnIndextypeClause BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(indextypeName.GetValue(), CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.CommentOnIndextypeClause(
						this.indextypeName.GetValue(),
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
