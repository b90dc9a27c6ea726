/*
 * Models a name, an opening punctuator, a literal value and a closing punctuator as one immutable
 * syntax tree node. Nodes come from TdEmit through Copy, Replace or the nested Builder. The
 * internal constructors reject null members before storing them. GetSlot exposes the four children
 * by index, and the Serializer writes and reads them in that same order. The Builder edits only
 * the name and value, and the name may be held either as a node or as a child builder.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdNameValuePair : TdCompound
	{
		public readonly SqlName Name;
		public readonly SqlPunctuator Lpar;
		public readonly SqlLiteral Value;
		public readonly SqlPunctuator Rpar;
		public const string NodeName = "NameValuePair";
		/// <summary>
		/// Returned by Serializer.Key as the serialization key of this node type.
		/// </summary>
		private const long uniqueKey = 639276723623917468L;

		#region T12Data

		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<TdNameValuePair, Builder> Factory
			=> factory ?? (factory = new NodeFactory());
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public TdNameValuePair Copy(
			SqlName name = default(SqlName), 
			SqlLiteral value = default(SqlLiteral), 
			ICopyTrackerTokenSource trackerTokenSource = null) 
		{
			// The punctuators are always kept from this node, and a null name or value falls back
			// to the current one, so Copy(value: v) changes only the literal before TrackCopy
			// records the copy.
			var copy = TdEmit.Instance.CreateNameValuePair(name ?? Name, Lpar, value ?? Value, Rpar);

			TrackCopy(copy, trackerTokenSource);

			return copy;
		}

	#endregion
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => TdEmit.Instance.CreateNameValuePair(ctx.Apply(Name), ctx.Apply(Lpar), ctx.Apply(Value), ctx.Apply(Rpar));

		#region Constructors 

		[ExcludeFromCodeCoverage]
		internal TdNameValuePair(SqlName name, SqlPunctuator lpar, SqlLiteral value, SqlPunctuator rpar)
			: this(
				MemberValidation(name, lpar, value, rpar) ? name : default, 
				lpar, 
				value, 
				rpar, 
				0)
		{}

		#endregion

		#region Validation
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlName name, SqlPunctuator lpar, SqlLiteral value, SqlPunctuator rpar)
		{
			// Members are checked in slot order and the first null one is named; if value and rpar
			// are both null, the exception names Value.
			var paramName = name == null
				? nameof(Name)
				: (lpar == null
					? nameof(Lpar)
					: (value == null
						? nameof(Value)
						: (rpar == null
							? nameof(Rpar)
							: null)));

			if (paramName != null) {
				throw new ArgumentNullException(paramName, "TdNameValuePair must not contain null members.");
			}

			return true;
		}
		#endregion

		#region Protected Constructors

		[ExcludeFromCodeCoverage]
		protected TdNameValuePair(SqlName name, SqlPunctuator lpar, SqlLiteral value, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			Name = name;
			Lpar = lpar;
			Value = value;
			Rpar = rpar;
		}

		#endregion

		#region Internal Constructors

		[ExcludeFromCodeCoverage]
		internal TdNameValuePair(
			SqlName name,
			SqlPunctuator lpar,
			SqlLiteral value,
			SqlPunctuator rpar,
			ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(name, lpar, value, rpar) ? name : default,
				lpar,
				value,
				rpar)
		{}
		#endregion

		#region Protected Constructors

		[ExcludeFromCodeCoverage]
		protected TdNameValuePair(ref LocationInfo locationInfo, SqlName name, SqlPunctuator lpar, SqlLiteral value, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			Name = name;
			Lpar = lpar;
			Value = value;
			Rpar = rpar;
		}
		
		[ExcludeFromCodeCoverage]
		protected TdNameValuePair(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
		
		[ExcludeFromCodeCoverage]
		protected internal TdNameValuePair(Sequence<PlainAtom> text) : base(text) {}
		
		[ExcludeFromCodeCoverage]
		protected internal TdNameValuePair(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected TdNameValuePair(PlainAtom node) : base(node) {}

		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.NameValuePair;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Slots 0 to 3 are Name, Lpar, Value and Rpar, matching SlotCount of 4; index 4 or
			// above throws.
			switch(index) {
			case 0: return slot.Fill(Name);
			case 1: return slot.Fill(Lpar);
			case 2: return slot.Fill(Value);
			case 3: return slot.Fill(Rpar);
			default: throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 4; }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<TdNameValuePair, Builder> {
			protected override TdNameValuePair CreateErrorNode(ref LocationInfo location) {
				return new TdNameValuePair(ref location);
			}
			protected override TdNameValuePair CreateErrorNode(Sequence<PlainAtom> text) {
				return new TdNameValuePair(text);
			}
			public override Builder CreateBuilder(TdNameValuePair node) {
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdNameValuePair>
		{
            public override long Key => TdNameValuePair.uniqueKey;
			protected override void WriteChildren(TdNameValuePair node, SerializerContext ctx) {
				ctx.Write(node.Name);
				ctx.Write(node.Lpar);
				ctx.Write(node.Value);
				ctx.Write(node.Rpar);
			}
			protected override TdNameValuePair CreateObject(SerializerContext ctx) {
				// The reads and casts must follow the order used in WriteChildren, since each read
				// is cast to the type written at that position.
				return new TdNameValuePair((SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlLiteral)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
			}
		}



		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdNameValuePair>
		{
			#region Constructors

			public Builder(TdNameValuePair origin = null)
				:base(origin)
			{
				if (origin != null)
				{
					// Only the name and value are loaded from origin; the builder has no
					// punctuator members, so the parentheses come from Origin.Copy.
					name.Value = origin.Name;
					value = origin.Value;
				}
			}

			#endregion
			public override int TypeId => TdConstants.NameValuePair;

			#region Members
			#endregion

			#region Methods

			public SqlName Name
			{
				get { return name.Value; }
				set 
				{
					// Null is rejected here whether or not there is an origin, unlike the Value
					// setter.
					name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
				}
			}

			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Gets or creates a builder for the name through the factory and keeps it in the
				// name member, so the build uses its result.
				return GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				name.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetNameSlot() { return CreateMemberProxy<Builder, SqlName>(this,
				(Builder builder) => ref builder.name); }

			#endregion

			#region Properties

			public SqlLiteral Value
			{
				get { return value; }
				set {             
					// Null is allowed only when there is an origin, because Copy then falls back
					// to Origin.Value; without one the build would lack a literal.
					if (Origin == null && value == null)
					{
						throw new ArgumentNullException(nameof(value), "Value value can't be null.");
					}
					this.value = value;
					SetModified();
				}
			}
		
			private Member<SqlName> name;
			private SqlLiteral value;
			#endregion

			#region Build
			private bool TryBuildCopy(out TdNameValuePair copy)
			{
				if (Origin == null)
				{
					copy = default(TdNameValuePair);
					return false;
				}

				// Whatever name.GetValue() yields is passed, and a null name or value keeps the
				// origin's member, so an unedited builder reproduces the origin.
				copy = Origin.Copy(
					name.GetValue(),
					value,
					CopyTrackerToken);

				return true;
			}

			protected override TdNameValuePair BuildImpl() 
			{
				if (TryBuildCopy(out TdNameValuePair copy)) return copy;

				try
				{
					// Without an origin, only the name, value and Comments are passed; a missing
					// member's ArgumentNullException is turned into the builder's missing-member
					// exception.
					return TdEmit.Instance.NameValuePair(
						name.GetValue(),
						value,
						Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
            #endregion
		}
	}
}
