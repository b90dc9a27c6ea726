/*
 * Defines an AST node holding a keyword and a name, with the construction, slot access, copying,
 * replacement, serialization and builder support its node framework expects. The internal
 * constructors validate both children through MemberValidation and then chain to protected
 * constructors that only assign the fields. The error and text constructors leave both fields
 * null. Serializer writes View then Name and reads them back in that order. Builder edits only
 * Name, and it either copies an origin node or asks TdEmit.Instance for a new one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdLogAccessView: TdLogAccessObject
	{
		public readonly SqlKeyword View;
		public readonly SqlName Name;

		public const string NodeName = "LogAccessView";

		/// <summary>
		/// Validation runs inside the constructor initializer. MemberValidation either throws or
		/// returns true, so the conditional always forwards view unchanged to the assigning
		/// constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdLogAccessView(SqlKeyword view, SqlName name)
			: this(MemberValidation(view, name) ? view : null, name, 0)
		{
		}

		/// <summary>
		/// View is checked before Name, so the exception names "View" when both are null and names
		/// "Name" when only name is null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword view, SqlName name)
		{
			string memberName = (view == null) ? "View" : (name == null) ? "Name" : null;
			if (memberName != null)
			{
				throw new ArgumentNullException(memberName, "TdLogAccessView must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int parameter only separates this unchecked, location-free overload from the
		/// validated internal one with the same first two parameters. The serializer calls this
		/// overload directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdLogAccessView(SqlKeyword view, SqlName name, int __filler)
			: base(0)
		{
			View = view;
			Name = name;
		}

		[ExcludeFromCodeCoverage]
		internal TdLogAccessView(SqlKeyword view, SqlName name, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(view, name) ? view : null, name)
		{
		}

		/// <summary>
		/// This constructor passes isError as false to the base, unlike the location-only overload
		/// below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdLogAccessView(ref LocationInfo locationInfo, SqlKeyword view, SqlName name)
			: base(ref locationInfo, false)
		{
			View = view;
			Name = name;
		}

		[ExcludeFromCodeCoverage]
		protected TdLogAccessView(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdLogAccessView(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Builds an error node: isError is passed as true, and View and Name stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdLogAccessView(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdLogAccessView(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdConstants.LogAccessView; }
		}

		/// <summary>
		/// Slot 0 is View and slot 1 is Name; any other index throws. SlotCount must stay at 2 to
		/// match.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill(View);
			if (index == 1) return slot.Fill(Name);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static Factory<TdLogAccessView, Builder> factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TdLogAccessView, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Always keeps the existing View keyword. A null name argument keeps the current Name, so
		/// Copy() with no arguments reproduces both children, and TrackCopy then records the copy
		/// against the token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdLogAccessView Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = TdEmit.Instance.CreateLogAccessView(
				this.View,
				name ?? this.Name);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Passes each child through ctx.Apply and rebuilds the node through TdEmit.Instance from
		/// the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateLogAccessView(
				ctx.Apply(View),
				ctx.Apply(Name));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdLogAccessView, Builder>
		{
			protected override TdLogAccessView CreateErrorNode(ref LocationInfo location)
			{
				return new TdLogAccessView(ref location);
			}

			protected override TdLogAccessView CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdLogAccessView(text);
			}

			public override Builder CreateBuilder(TdLogAccessView node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Returned by Serializer.Key.
		/// </summary>
		private const long uniqueKey = 639276723623763789L;

		/// <summary>
		/// The Export attribute publishes this class as an ISerializerDelegate for MEF composition.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<TdLogAccessView>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(TdLogAccessView node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.View);
				ctx.Write<SqlName>(node.Name);
			}

			/// <summary>
			/// Reads the children in the order WriteChildren wrote them, View then Name. Changing
			/// one order without the other would make the casts receive the wrong child.
			/// </summary>
			protected override TdLogAccessView CreateObject(SerializerContext ctx)
			{
				return new TdLogAccessView(
					(SqlKeyword)ctx.Read(),
					(SqlName)ctx.Read(),
					0);
			}

		}

		/// <summary>
		/// Only Name is a builder member; the keyword cannot be set through this builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<TdLogAccessView>
		{
			public Builder(TdLogAccessView origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.name.Value = origin.Name;
				}
			}

			public override int TypeId
			{ get { return TdConstants.LogAccessView; } }

			public SqlName Name
			{
				get { return this.name.Value; }
				// Rejects null with ArgumentNullException before handing the value to the member.
				set { this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
			}

			private Member<SqlName> name;

			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				this.name.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy(this, m => ref m.name);
			}

			/// <summary>
			/// With an origin node, building copies it using the builder's current name and
			/// CopyTrackerToken, which keeps the origin's keyword. Without an origin, it asks
			/// TdEmit.Instance for a new node from the name and Comments. Any ArgumentNullException
			/// on that path is rethrown through GetMissingMemberException.
			/// </summary>
			protected override TdLogAccessView BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						this.name.GetValue(),
						CopyTrackerToken);
				}
				try
				{
					return TdEmit.Instance.LogAccessView(
						this.name.GetValue(),
						Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
