/*
 * Represents the body of a delimited row-format option as an immutable node with three required
 * children: a defined/terminated keyword, an as-or-by keyword and a literal character expression.
 * Nodes come from the validating constructors, from a Builder that copies an origin or emits a
 * fresh node through HvEmit, from a serializer that writes the three children in order, or from
 * Copy and Replace, which rebuild through HvEmit. GetSlot exposes the same three children by index
 * 0 to 2.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
	public class HvDelimitedOptionBody : HvCompound
	{
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<HvDelimitedOptionBody>
		{
			private HvDefinedTerminatedKeyword definedTerminated;

			private HvAsByKeyword asOrBy;

			private BaseBuilder.Member<SqlLiteralExpr> @char;

			public override int TypeId => HvConstants.DelimitedOptionBody;

			public HvDefinedTerminatedKeyword DefinedTerminated
			{
				get
				{
					return definedTerminated;
				}
				set
				{
					// Null is allowed once an origin exists because BuildImpl passes the value to
					// Origin.Copy, which falls back to the origin's member. For example, setting
					// the value to null on a builder made from node N rebuilds with N's keyword.
					if (base.Origin == null && value == null)
					{
						throw new ArgumentNullException("value", "DefinedTerminated value can't be null.");
					}
					definedTerminated = value;
					// Flags the builder as modified after the field changes.
					SetModified();
				}
			}

			public HvAsByKeyword AsOrBy
			{
				get
				{
					return asOrBy;
				}
				set
				{
					if (base.Origin == null && value == null)
					{
						throw new ArgumentNullException("value", "AsOrBy value can't be null.");
					}
					asOrBy = value;
					SetModified();
				}
			}

			public SqlLiteralExpr Char
			{
				get
				{
					return @char.Value;
				}
				set
				{
					// Char rejects null even when there is an origin, unlike the two keyword
					// setters.
					@char.SetValue(value ?? throw new ArgumentNullException("value", "Char value can't be null."), this);
				}
			}

			public TBuilder GetCharBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref @char);
			}

			public void SetCharBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
			{
				@char.SetBuilder(builder, this);
			}

			public MemberProxy<SqlLiteralExpr> GetCharSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlLiteralExpr>(this, builder => ref builder.@char);
			}

			public Builder(HvDelimitedOptionBody origin = null)
				: base(origin)
			{
				// Seeding all three members from the origin means the copy differs only in the
				// members the caller changed.
				if (origin != null)
				{
					definedTerminated = origin.DefinedTerminated;
					asOrBy = origin.AsOrBy;
					@char.Value = origin.Char;
				}
			}

			protected override HvDelimitedOptionBody BuildImpl()
			{
				if (base.Origin != null)
				{
					// Any keyword left null here falls back to the origin's value inside Copy.
					return base.Origin.Copy(definedTerminated, asOrBy, @char.GetValue(), base.CopyTrackerToken);
				}
				try
				{
					// Any ArgumentNullException from the emitter, such as one caused by a missing
					// member, is turned into a missing-member error.
					return HvEmit.Instance.DelimitedOptionBody(definedTerminated, asOrBy, @char.GetValue());
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<HvDelimitedOptionBody, Builder>
		{
			protected override HvDelimitedOptionBody CreateErrorNode(ref LocationInfo location)
			{
				return new HvDelimitedOptionBody(ref location);
			}

			protected override HvDelimitedOptionBody CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new HvDelimitedOptionBody(text);
			}

			public override Builder CreateBuilder(HvDelimitedOptionBody node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<HvDelimitedOptionBody>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(HvDelimitedOptionBody node, SerializerContext ctx)
			{
				// Writes the children in slot order, and CreateObject reads them back in this same
				// sequence.
				ctx.Write(node.DefinedTerminated);
				ctx.Write(node.AsOrBy);
				ctx.Write(node.Char);
			}

			protected override HvDelimitedOptionBody CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips MemberValidation for deserialized members.
				return new HvDelimitedOptionBody((HvDefinedTerminatedKeyword)ctx.Read(), (HvAsByKeyword)ctx.Read(), (SqlLiteralExpr)ctx.Read(), 0);
			}
		}

		public readonly HvDefinedTerminatedKeyword DefinedTerminated;

		public readonly HvAsByKeyword AsOrBy;

		public readonly SqlLiteralExpr Char;

		public const string NodeName = "DelimitedOptionBody";

		/// <summary>
		/// Created on the first access of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory = null;
		private const long uniqueKey = 639276723729441835L;

		/// <summary>
		/// MemberValidation throws or returns true, so the ternary only forces the null check to
		/// run before delegation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal HvDelimitedOptionBody(HvDefinedTerminatedKeyword definedTerminated, HvAsByKeyword asOrBy, SqlLiteralExpr @char)
			: this(MemberValidation(definedTerminated, asOrBy, @char) ? definedTerminated : null, asOrBy, @char, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(HvDefinedTerminatedKeyword definedTerminated, HvAsByKeyword asOrBy, SqlLiteralExpr @char)
		{
			// The first null member in the order DefinedTerminated, AsOrBy, Char names the
			// parameter; for example, if only Char is null the name is "Char".
			string text = (definedTerminated == null) ? "DefinedTerminated" : ((asOrBy == null) ? "AsOrBy" : ((@char == null) ? "Char" : null));
			if (text != null)
			{
				throw new ArgumentNullException(text, "HvDelimitedOptionBody must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Unchecked constructor, used after validation and by the serializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvDelimitedOptionBody(HvDefinedTerminatedKeyword definedTerminated, HvAsByKeyword asOrBy, SqlLiteralExpr @char, int __filler)
			: base(0)
		{
			DefinedTerminated = definedTerminated;
			AsOrBy = asOrBy;
			Char = @char;
		}

		[ExcludeFromCodeCoverage]
		internal HvDelimitedOptionBody(HvDefinedTerminatedKeyword definedTerminated, HvAsByKeyword asOrBy, SqlLiteralExpr @char, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(definedTerminated, asOrBy, @char) ? definedTerminated : null, asOrBy, @char)
		{
		}

		/// <summary>
		/// Located constructor for a valid node, so it passes isError as false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvDelimitedOptionBody(ref LocationInfo locationInfo, HvDefinedTerminatedKeyword definedTerminated, HvAsByKeyword asOrBy, SqlLiteralExpr @char)
			: base(ref locationInfo, isError: false)
		{
			DefinedTerminated = definedTerminated;
			AsOrBy = asOrBy;
			Char = @char;
		}

		[ExcludeFromCodeCoverage]
		protected HvDelimitedOptionBody(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal HvDelimitedOptionBody(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node at a location with no members set, created by NodeFactory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal HvDelimitedOptionBody(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvDelimitedOptionBody(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => HvConstants.DelimitedOptionBody;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index order matches serialization, and SlotCount must stay at 3 to match these
			// cases.
			return index switch
			{
				0 => slot.Fill(DefinedTerminated), 
				1 => slot.Fill(AsOrBy), 
				2 => slot.Fill(Char), 
				_ => throw new ArgumentException("Index out of bounds"), 
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		public static Factory<HvDelimitedOptionBody, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public HvDelimitedOptionBody Copy(HvDefinedTerminatedKeyword definedTerminated = null, HvAsByKeyword asOrBy = null, SqlLiteralExpr @char = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Each null argument keeps this node's member, so Copy() with no arguments duplicates
			// the node and no member can be cleared this way. For example, Copy(asOrBy: k)
			// replaces only AsOrBy.
			HvDelimitedOptionBody hvDelimitedOptionBody = HvEmit.Instance.CreateDelimitedOptionBody((definedTerminated == null) ? DefinedTerminated : definedTerminated, (asOrBy == null) ? AsOrBy : asOrBy, @char ?? Char);
            // Passes the original, the copy and the token source to TrackCopy.
            this.TrackCopy(hvDelimitedOptionBody, trackerTokenSource);
			return hvDelimitedOptionBody;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// All three children go through the replacer context, and a new node is always emitted
			// from the results.
			return HvEmit.Instance.CreateDelimitedOptionBody(ctx.Apply<HvDefinedTerminatedKeyword>(DefinedTerminated), ctx.Apply<HvAsByKeyword>(AsOrBy), ctx.Apply<SqlLiteralExpr>(Char));
		}
	}
}
