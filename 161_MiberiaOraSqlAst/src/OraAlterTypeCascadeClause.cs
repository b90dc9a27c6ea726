/*
 * Defines an immutable syntax-tree node for a cascade clause of an ALTER TYPE statement: a
 * required Cascade keyword followed by an optional table-data-handling part and an optional
 * exceptions clause. The internal constructors reject a null Cascade and then chain to protected
 * overloads that only assign fields, while the error-node constructors leave every member unset.
 * Tree walkers read the children through GetSlot in the fixed order Cascade, TableDataHandling,
 * Exceptions, and the serializer writes and reads them in that same order. Copy, Replace and the
 * nested Builder never mutate a node; each produces a new one through OraEmit, and the Builder
 * copies from its origin node when it has one.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	// <BEGIN ITEM>
	public class OraAlterTypeCascadeClause : SqlCompound
	{
		/// <summary>
		/// Required keyword. The validating constructors throw ArgumentNullException named
		/// "Cascade" when it is null, so it can only be null on error nodes or on nodes built
		/// through the unchecked overloads.
		/// </summary>
		public readonly SqlKeyword Cascade;
		/// <summary>
		/// The two optional parts are held in Option wrappers and may each be empty, independently
		/// of the other.
		/// </summary>
		public readonly Option<OraAlterTypeTableDataHandling> TableDataHandling;
		public readonly Option<OraAlterTypeExceptionsClause> Exceptions;
		public const string NodeName = "AlterTypeCascadeClause";

		#region BEGIN CLASS BODY
		// <BEGIN MEMBER CLASS: OraAlterTypeCascadeClause>
		
		// concrete constructor 1
		[ExcludeFromCodeCoverage]
		internal OraAlterTypeCascadeClause(SqlKeyword cascade, Option<OraAlterTypeTableDataHandling> tableDataHandling, Option<OraAlterTypeExceptionsClause> exceptions)
			: this((cascade != null ? cascade : MemberValidation(cascade) ? cascade : null), tableDataHandling, exceptions, 0)
		{
		}

		/// <summary>
		/// Throws ArgumentNullException naming "Cascade" when the keyword is null, and otherwise
		/// returns true. The internal constructors call it inside a conditional only when cascade
		/// is already null, so a non-null keyword passes straight through without the call.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword cascade)
		{
			var memberName = cascade == null? "Cascade" : null;
			if (memberName != null) throw new System.ArgumentNullException(memberName, "OraAlterTypeCascadeClause must not contain null members.");
			return true;
		}
		
		// concrete constructor 2
		[ExcludeFromCodeCoverage]
		protected OraAlterTypeCascadeClause(SqlKeyword cascade, Option<OraAlterTypeTableDataHandling> tableDataHandling, Option<OraAlterTypeExceptionsClause> exceptions, int __filler)
			: base( 0)
		{
			// Reading the static InitToken makes every construction depend on the static
			// constructor, which copies the token from OraLanguageServices.
			_ = InitToken;
			// No null check here: the serializer reaches this overload through the trailing int
			// argument and stores exactly what it read.
			Cascade = cascade;
			TableDataHandling = tableDataHandling;
			Exceptions = exceptions;
		}

		// concrete constructor 3
		[ExcludeFromCodeCoverage]
		internal OraAlterTypeCascadeClause(SqlKeyword cascade, Option<OraAlterTypeTableDataHandling> tableDataHandling, Option<OraAlterTypeExceptionsClause> exceptions, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, (cascade != null ? cascade : MemberValidation(cascade) ? cascade : null), tableDataHandling, exceptions)
		{
		}
		
		// concrete constructor 4
		[ExcludeFromCodeCoverage]
		protected OraAlterTypeCascadeClause(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword cascade, Option<OraAlterTypeTableDataHandling> tableDataHandling, Option<OraAlterTypeExceptionsClause> exceptions) : base(ref locationInfo, false)
		{
			// Same assignments as the unchecked overload, but the base also records the source
			// location and marks the node as not being an error.
			_ = InitToken;
			Cascade = cascade;
			TableDataHandling = tableDataHandling;
			Exceptions = exceptions;
		}
		
		// error-node constructor 1 (explicit)
		[ExcludeFromCodeCoverage]
		protected OraAlterTypeCascadeClause(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			// Error nodes keep Cascade null and both Options at their default; only the base
			// location and the error flag are set.
			_ = InitToken;
		}

		// error-node constructor 2 (implicit)
		[ExcludeFromCodeCoverage]
		protected internal OraAlterTypeCascadeClause(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
		{
			// Wraps raw atom text as an error node; the members stay unset, as with the other
			// error constructors.
			_ = InitToken;
		}

		// error-node constructor 3 (move)
		[ExcludeFromCodeCoverage]
		protected internal OraAlterTypeCascadeClause(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		
		// copy constructor
		[ExcludeFromCodeCoverage]
		protected OraAlterTypeCascadeClause(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}
		
		/// <summary>
		/// Node kind id, also returned by Builder.TypeId, so that nodes and builders agree on the
		/// kind.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get{ return OraConstants.AlterTypeCascadeClause; } }
		
		/// <summary>
		/// Maps child indexes to members in the fixed order Cascade, TableDataHandling, Exceptions.
		/// Optional members fill the slot through their Option, and any index outside 0 to 2 throws
		/// ArgumentException, which keeps this method in step with SlotCount of 3.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Cascade);
				case 1: return TableDataHandling.Fill(ref slot);
				case 2: return Exceptions.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{ get { return 3; } }

		/// <summary>
		/// Created on first access and cached in the static factory field. It makes error nodes
		/// from a location or from text, and it makes builders seeded from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<OraAlterTypeCascadeClause, OraAlterTypeCascadeClause.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Cascade is always reused. A null argument keeps the current Option, while any supplied
		/// Option replaces it; for example, passing an empty Option as exceptions keeps
		/// TableDataHandling and leaves Exceptions empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraAlterTypeCascadeClause Copy(Option<OraAlterTypeTableDataHandling>? tableDataHandling = null, Option<OraAlterTypeExceptionsClause>? exceptions = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateAlterTypeCascadeClause(Cascade, (tableDataHandling.HasValue ? tableDataHandling.Value : TableDataHandling), (exceptions.HasValue ? exceptions.Value : Exceptions));
			// Registers the new node with the tracker token source, which defaults to null.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Runs every child, including the keyword, through the replacer context and builds a
			// fresh node from the results, leaving this node unchanged.
			return OraEmit.Instance.CreateAlterTypeCascadeClause(ctx.Apply(Cascade), ctx.Apply(TableDataHandling), ctx.Apply(Exceptions));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return OraLanguageServices.Instance; } }

		private static NodeFactory factory;
		#endregion

		private static readonly Nil InitToken;

		static OraAlterTypeCascadeClause()
		{
			// Set once from OraLanguageServices, before any instance is created.
			InitToken = OraLanguageServices.InitToken;
		} 

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<OraAlterTypeCascadeClause, Builder>
		{
			protected override OraAlterTypeCascadeClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new OraAlterTypeCascadeClause(ref location);
			}
			protected override OraAlterTypeCascadeClause CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
			{
				return new OraAlterTypeCascadeClause(text);
			}
			public override Builder CreateBuilder(OraAlterTypeCascadeClause node)
			{
				return new Builder(node);
			}
		}
		
		/// <summary>
		/// Exported through MEF as a serializer delegate and identified by uniqueKey. WriteChildren
		/// and CreateObject must keep the same order (keyword, then TableDataHandling, then
		/// Exceptions); otherwise values read back would land in the wrong members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraAlterTypeCascadeClause>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(OraAlterTypeCascadeClause node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Cascade);
				node.TableDataHandling.Serialize(ctx);
				node.Exceptions.Serialize(ctx);
			}
			protected override OraAlterTypeCascadeClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Uses the unchecked overload, so a null keyword read from the stream is stored
				// without raising ArgumentNullException.
				return new OraAlterTypeCascadeClause((SqlKeyword)ctx.Read(), Zenletia.Common.AST.Option<OraAlterTypeTableDataHandling>.Read(ctx), Zenletia.Common.AST.Option<OraAlterTypeExceptionsClause>.Read(ctx), 0);
			}
		}

		private const long uniqueKey = 639276723778310336;

		// <BEGIN MEMBER CLASS: Builder>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraAlterTypeCascadeClause>
		{
			/// <summary>
			/// Copies only the optional values that the origin holds. Cascade has no builder
			/// member, because BuildImpl takes it from the origin through Copy or leaves it to
			/// OraEmit.
			/// </summary>
			public Builder(OraAlterTypeCascadeClause origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.TableDataHandling.HasValue) this.tableDataHandling.Value = origin.TableDataHandling.Value;
					if (origin.Exceptions.HasValue) this.exceptions.Value = origin.Exceptions.Value;
				}
			}

			public override int TypeId { get { return OraConstants.AlterTypeCascadeClause; } }

			public OraAlterTypeTableDataHandling TableDataHandling
			{
				get { return tableDataHandling.Value; }
				set { tableDataHandling.SetValue(value, this); }
			}
			/// <summary>
			/// Passes the tableDataHandling member by reference to GetBuilder, so the nested
			/// builder the factory makes is tied to this member and is built later by BuildImpl.
			/// </summary>
			public TBuilder GetTableDataHandlingBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : OraAlterTypeTableDataHandling where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraAlterTypeTableDataHandling, TNode, TBuilder>(factory, ref tableDataHandling);
			}
			public OraAlterTypeTableDataHandling.Builder GetTableDataHandlingBuilder()
			{
				 return GetTableDataHandlingBuilder(OraAlterTypeTableDataHandling.Factory);
			}
			
			public void SetTableDataHandlingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraAlterTypeTableDataHandling
			{
				tableDataHandling.SetBuilder((IAstBuilder<OraAlterTypeTableDataHandling>)builder, this);
			}

			/// <summary>
			/// The proxy reaches the field through a static lambda that returns it by reference, so
			/// writes through the proxy change this builder's own member.
			/// </summary>
			public Zenletia.Common.AST.MemberProxy<OraAlterTypeTableDataHandling> GetTableDataHandlingSlot()
			{
				return
					CreateMemberProxy(this, static (builder) => ref builder.tableDataHandling);
			}

			public OraAlterTypeExceptionsClause Exceptions
			{
				get { return exceptions.Value; }
				set { exceptions.SetValue(value, this); }
			}
			public TBuilder GetExceptionsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : OraAlterTypeExceptionsClause where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraAlterTypeExceptionsClause, TNode, TBuilder>(factory, ref exceptions);
			}
			
			public void SetExceptionsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraAlterTypeExceptionsClause
			{
				exceptions.SetBuilder((IAstBuilder<OraAlterTypeExceptionsClause>)builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<OraAlterTypeExceptionsClause> GetExceptionsSlot()
			{
				return
					CreateMemberProxy(this, static (builder) => ref builder.exceptions);
			}

			private Zenletia.Common.AST.BaseBuilder.Member<OraAlterTypeTableDataHandling> tableDataHandling;
			private Zenletia.Common.AST.BaseBuilder.Member<OraAlterTypeExceptionsClause> exceptions;

			/// <summary>
			/// For each member, a nested builder, when one is set, takes priority over a stored
			/// value. With an origin, the result is a Copy with both Options replaced and tracked
			/// by CopyTrackerToken. Without an origin, OraEmit creates the node with the gathered
			/// Comments, and any ArgumentNullException it raises is rethrown as a missing-member
			/// exception.
			/// </summary>
			protected override OraAlterTypeCascadeClause BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(Zenletia.Common.AST.Option.New<OraAlterTypeTableDataHandling>(this.tableDataHandling.Builder?.Build() ?? this.tableDataHandling.Value), Zenletia.Common.AST.Option.New<OraAlterTypeExceptionsClause>(this.exceptions.Builder?.Build() ?? this.exceptions.Value), this.CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.AlterTypeCascadeClause(this.tableDataHandling.Builder?.Build() ?? this.tableDataHandling.Value, this.exceptions.Builder?.Build() ?? this.exceptions.Value, this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}// </END MEMBER CLASS: Builder>
	// <END MEMBER CLASS: OraAlterTypeCascadeClause>
	// <END MEMBER BODY: OraAlterTypeCascadeClause>
}// </END ITEM>
