/*
 * Represents a delimited row-format option made of a Null keyword followed by a shared option
 * body, as an immutable syntax node. Nodes come from the validating constructors, from a Builder
 * that either copies an origin node or emits a fresh one, from a serializer that writes and reads
 * the two children in a fixed order, or from Copy and Replace, which both rebuild through HvEmit.
 * GetSlot exposes the children by position, with Null first and Body second.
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
	public class HvDelimitedNull : HvRowFormatDelimitedOption
	{
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<HvDelimitedNull>
		{
			/// <summary>
			/// Body slot: it can hold a node set through Body, or a child builder set through
			/// SetBodyBuilder or GetBodyBuilder, and BuildImpl reads it with GetValue.
			/// </summary>
			private BaseBuilder.Member<HvDelimitedOptionBody> body;

			public override int TypeId => HvConstants.DelimitedNull;

			public HvDelimitedOptionBody Body
			{
				get
				{
					return body.Value;
				}
				set
				{
					// Null is rejected here, so a missing body is caught when it is assigned
					// instead of when the node is built.
					body.SetValue(value ?? throw new ArgumentNullException("value", "Body value can't be null."), this);
				}
			}

			public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : HvDelimitedOptionBody where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref body);
			}

			public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : HvDelimitedOptionBody
			{
				body.SetBuilder(builder, this);
			}

			public MemberProxy<HvDelimitedOptionBody> GetBodySlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, HvDelimitedOptionBody>(this, builder => ref builder.body);
			}

			public Builder(HvDelimitedNull origin = null)
				: base(origin)
			{
				// Seeding from the origin lets an unchanged builder rebuild with the origin's
				// body.
				if (origin != null)
				{
					body.Value = origin.Body;
				}
			}

			protected override HvDelimitedNull BuildImpl()
			{
				// With an origin, the result is a copy of that origin carrying the builder's body
				// and copy-tracker token. The Null keyword always comes from the origin, so this
				// builder cannot change it.
				if (base.Origin != null)
				{
					return base.Origin.Copy(body.GetValue(), base.CopyTrackerToken);
				}
				// Without an origin, the emitter gets only the body and the comments, and any
				// ArgumentNullException it raises is rethrown as a missing-member error.
				try
				{
					return HvEmit.Instance.DelimitedNull(body.GetValue(), base.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<HvDelimitedNull, Builder>
		{
			protected override HvDelimitedNull CreateErrorNode(ref LocationInfo location)
			{
				return new HvDelimitedNull(ref location);
			}

			protected override HvDelimitedNull CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new HvDelimitedNull(text);
			}

			public override Builder CreateBuilder(HvDelimitedNull node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<HvDelimitedNull>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Writes Null before Body, and CreateObject must read them back in this same order.
			/// </summary>
			protected override void WriteChildren(HvDelimitedNull node, SerializerContext ctx)
			{
				ctx.Write(node.Null);
				ctx.Write(node.Body);
			}

			protected override HvDelimitedNull CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so deserialized members do not pass through
				// MemberValidation.
				return new HvDelimitedNull((SqlKeyword)ctx.Read(), (HvDelimitedOptionBody)ctx.Read(), 0);
			}
		}

		[FirstAttribute]
		public readonly SqlKeyword Null;

		public const string NodeName = "DelimitedNull";

		/// <summary>
		/// Created on the first access of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory = null;
		private const long uniqueKey = 639276723729439515L;

		[ExcludeFromCodeCoverage]
		internal HvDelimitedNull(SqlKeyword @null, HvDelimitedOptionBody body)
			: this(MemberValidation(@null, body) ? @null : null, body, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @null, HvDelimitedOptionBody body)
		{
			// Only the first missing member is reported, checked in the order Null then Body; for
			// example, if both are null the parameter name is "Null".
			string text = (@null == null) ? "Null" : ((body == null) ? "Body" : null);
			if (text != null)
			{
				throw new ArgumentNullException(text, "HvDelimitedNull must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Unchecked constructor, used after validation and by the serializer; Body is handed to
		/// the base constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvDelimitedNull(SqlKeyword @null, HvDelimitedOptionBody body, int __filler)
			: base(body, 0)
		{
			Null = @null;
		}

		[ExcludeFromCodeCoverage]
		internal HvDelimitedNull(SqlKeyword @null, HvDelimitedOptionBody body, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@null, body) ? @null : null, body)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvDelimitedNull(ref LocationInfo locationInfo, SqlKeyword @null, HvDelimitedOptionBody body)
			: base(ref locationInfo, body)
		{
			Null = @null;
		}

		[ExcludeFromCodeCoverage]
		protected HvDelimitedNull(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal HvDelimitedNull(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node at a location with no members set, created by NodeFactory.CreateErrorNode.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal HvDelimitedNull(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvDelimitedNull(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => HvConstants.DelimitedNull;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order matches the serialization order, and SlotCount below must stay at 2 to
			// match these cases.
			return index switch
			{
				0 => slot.Fill(Null), 
				1 => slot.Fill(Body), 
				_ => throw new ArgumentException("Index out of bounds"), 
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<HvDelimitedNull, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Delegates to Copy with a null body, which falls back to this node's Body; the delimiter
		/// arguments are not consulted.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override HvRowFormatDelimitedOption CopyRowFormatDelimitedOption(HvDefinedTerminatedKeyword definedTerminated, HvAsByKeyword asOrBy, SqlLiteralExpr @char, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(null, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		public HvDelimitedNull Copy(HvDelimitedOptionBody body = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null body argument keeps the current Body, so Copy cannot clear it, and Null is
			// always reused.
			HvDelimitedNull hvDelimitedNull = HvEmit.Instance.CreateDelimitedNull(Null, body ?? Body);
            // Passes the original, the copy and the token source to TrackCopy before returning.
            this.TrackCopy(hvDelimitedNull, trackerTokenSource);
			return hvDelimitedNull;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child is run through the replacer context, and a new node is always emitted
			// from the results, even when nothing changed.
			return HvEmit.Instance.CreateDelimitedNull(ctx.Apply<SqlKeyword>(Null), ctx.Apply<HvDelimitedOptionBody>(Body));
		}
	}
}
