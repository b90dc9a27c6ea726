/*
 * Defines an immutable syntax-tree node made of a drop keyword, an optional constraint keyword, an
 * optional name and a check keyword, together with its serializer, factory and builder. Only the
 * two required keywords are null-checked; the optional parts are Option values that may be empty.
 * The slots 0 to 3 and the serializer use the same member order. The builder holds the optional
 * keyword as a nullable bool and the name as a member that may carry its own sub-builder. With an
 * origin node, building goes through Copy; otherwise it goes through the emitter.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// Represents an <see cref="TdAlterOptionsDropCheck"/> Ast node from T12Data.Sql.AST.
	/// </summary>
	[ExcludeFromCodeCoverage]	
	public class TdAlterOptionsDropCheck:TdAlterTableAlterOptions
	{
		public const string NodeName = "AlterOptionsDropCheck";
		public readonly SqlKeyword Drop;
		public readonly Option<SqlKeyword> Constraint;
		public readonly Option<SqlName> Name;
		public readonly SqlKeyword Check;

		private static NodeFactory factory;
		/// <summary>
		/// The validation runs inside the chaining expression and either returns true or throws, so
		/// drop passes through unchanged. The optional constraint and name are never checked.
		/// </summary>
		internal TdAlterOptionsDropCheck(SqlKeyword drop, Option<SqlKeyword> constraint, Option<SqlName> name, SqlKeyword check)
			: this(MemberValidation(drop, check)? drop : null, constraint, name, check, 0)
		{
		}

		private static bool MemberValidation(SqlKeyword drop, SqlKeyword check)
		{
			// Reports the first missing required member: if both drop and check are null, "Drop"
			// is named.
			string nullName = drop == null? "Drop" : check == null? "Check" : null;
			if (nullName != null)
				throw new ArgumentNullException(nullName, "TdAlterOptionsDropCheck must not contain null members.");
			return true;
		}

		/// <summary>
		/// The filler int marks the unchecked overload that only assigns. The serializer uses it to
		/// rebuild nodes.
		/// </summary>
		protected TdAlterOptionsDropCheck(SqlKeyword drop, Option<SqlKeyword> constraint, Option<SqlName> name, SqlKeyword check, int __filler)
			: base(0)
		{
			Drop = drop;
			Constraint = constraint;
			Name = name;
			Check = check;
		}

		/// <summary>
		/// Does the same check as the plain constructor and records the location, with false
		/// meaning the node is not an error.
		/// </summary>
		internal TdAlterOptionsDropCheck(SqlKeyword drop, Option<SqlKeyword> constraint, Option<SqlName> name, SqlKeyword check, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(drop, check)? drop : null, constraint, name, check)
		{
		}

		protected TdAlterOptionsDropCheck(ref LocationInfo locationInfo, SqlKeyword drop, Option<SqlKeyword> constraint, Option<SqlName> name, SqlKeyword check)
			: base(ref locationInfo, false)
		{
			Drop = drop;
			Constraint = constraint;
			Name = name;
			Check = check;
		}

		protected TdAlterOptionsDropCheck(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Builds an error node from text: the keywords stay null and the Option members keep their
		/// default values.
		/// </summary>
		protected internal TdAlterOptionsDropCheck(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Builds a location-only error node, flagged with true; its members stay unassigned.
		/// </summary>
		protected internal TdAlterOptionsDropCheck(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		protected TdAlterOptionsDropCheck(PlainAtom node)
			: base(node)
		{
		}

		protected override int AstType
		{
			get { return TdConstants.AlterOptionsDropCheck; }
		}

		/// <summary>
		/// Slots 1 and 2 let the Option values fill the slot themselves. Any index above 3 throws,
		/// matching SlotCount.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0:
				return slot.Fill(Drop);
			case 1:
				return Constraint.Fill(ref slot);
			case 2:
				return Name.Fill(ref slot);
			case 3:
				return slot.Fill(Check);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount
		{
			get { return 4; }
		}

		public static Factory<TdAlterOptionsDropCheck, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// The constraint argument has three states: null keeps the current option, true inserts
		/// the shared Constraint keyword, and false gives an empty option. For name, null keeps the
		/// current value, and any supplied Option, even an empty one, replaces it. Drop and Check
		/// are always reused.
		/// </summary>
		public TdAlterOptionsDropCheck Copy(bool? constraint = null, Option<SqlName>? name = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var res = TdEmit.Instance.CreateAlterOptionsDropCheck(Drop, constraint.HasValue? constraint.Value? (SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Constraint : Option.Empty : Constraint, name.HasValue? name.Value : Name, Check);
			TrackCopy(res, trackerTokenSource);
			return res;
		}

		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateAlterOptionsDropCheck(ctx.Apply(Drop), ctx.Apply(Constraint), ctx.Apply(Name), ctx.Apply(Check));
		}

		private const long uniqueKey = 639276723623395173;

		[Export(typeof(ISerializerDelegate))]
		internal class Serializer:CompoundSerializer<TdAlterOptionsDropCheck>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// The write order must match CreateObject: drop, constraint option, name option,
			/// check.
			/// </summary>
			protected override void WriteChildren(TdAlterOptionsDropCheck node, SerializerContext ctx)
			{
				ctx.Write(node.Drop);
				node.Constraint.Serialize(ctx);
				node.Name.Serialize(ctx);
				ctx.Write(node.Check);
			}

			protected override TdAlterOptionsDropCheck CreateObject(SerializerContext ctx)
			{
				// Uses the filler overload, so the deserialized keywords are not null-checked.
				return new TdAlterOptionsDropCheck((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlName>.Read(ctx), (SqlKeyword)ctx.Read(), 0);
			}
		}

		private class NodeFactory:Factory<TdAlterOptionsDropCheck, Builder>
		{
			protected override TdAlterOptionsDropCheck CreateErrorNode(ref LocationInfo location)
			{
				return new TdAlterOptionsDropCheck(ref location);
			}

			protected override TdAlterOptionsDropCheck CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdAlterOptionsDropCheck(text);
			}

			public override Builder CreateBuilder(TdAlterOptionsDropCheck node)
			{
				return new Builder(node);
			}
		}

		public class Builder:CompoundBuilder<TdAlterOptionsDropCheck>
		{
			public override int TypeId
			{
				get { return TdConstants.AlterOptionsDropCheck; }
			}

			/// <summary>
			/// The flag is passed to Copy or to the emitter. In the Copy path, null keeps the
			/// origin's keyword, true adds it and false removes it.
			/// </summary>
			private bool? constraint;
			BaseBuilder.Member<SqlName> name;

			public bool? Constraint
			{
				get { return constraint; }
				set { constraint = value; SetModified(); }
			}

			public SqlName Name
			{
				get { return name.Value; }
				set { name.SetValue(value, this); }
			}

			/// <summary>
			/// Obtains a typed sub-builder for the name from the factory and stores it in the name
			/// member.
			/// </summary>
			public TBuilder GetNameBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode:SqlName where TBuilder:BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SqlName
			{
				this.name.SetBuilder(builder, this);
			}

			/// <summary>
			/// The lambda returns the name member by reference, so the proxy reads and writes this
			/// builder's field in place.
			/// </summary>
			public MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy<Builder, SqlName>(this, (ref BaseBuilder.Member<SqlName> (builder) => ref builder.name));
			}

			public Builder(TdAlterOptionsDropCheck origin = null):base(origin)
			{
				if (origin != null)
				{
					// An origin that has the keyword gives true. One without it gives null, which
					// Copy treats as keeping the existing empty option.
					this.constraint = origin.Constraint.HasValue? origin.Constraint.HasValue : null;
					if (origin.Name.HasValue)
						name.Value = origin.Name.Value;
				}
			}

			protected override TdAlterOptionsDropCheck BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(constraint, Option.New(name.Builder?.Build() ?? name.Value), CopyTrackerToken);
				try
				{
					// Without an origin, the emitter receives only the flag, the name and the
					// comments.
					return TdEmit.Instance.AlterOptionsDropCheck(constraint, name.Builder?.Build() ?? name.Value, Comments);
				}
				catch (ArgumentNullException e)
				{
					// Turns a null-member failure from the emitter into the builder's
					// missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
	}

}
