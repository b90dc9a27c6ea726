/*
 * Db2PreviousValueExpr is an immutable syntax-tree expression with four child nodes: the PREVIOUS
 * keyword, two SQL keywords and a name. The child order is fixed, and GetSlot, the serializer's
 * write and read, Replace and the emitter calls all follow it. Public-facing constructors check
 * for nulls before the base constructor runs, while the serializer uses an unchecked overload.
 * Copy, Replace and the Builder produce new nodes through Db2Emit, so an existing node is never
 * changed in place.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using static Miberia.DB2.Sql.Ast.Db2Constants;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2PreviousValueExpr : SqlExpr
	{
		/// <summary>
		/// Each constructor reads this field, which makes sure Db2LanguageServices.InitToken has
		/// been initialised before any node exists.
		/// </summary>
		private static readonly Nil InitToken = Db2LanguageServices.InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Serializer reports this key to identify the node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723740560456L;

		#region Constructors
		/// <summary>
		/// The check runs inside the this(...) argument list, so it throws before any base
		/// constructor runs. On success it returns true, so pREVIOUS passes through unchanged, and
		/// the trailing 0 selects the unchecked overload.
		/// </summary>
		internal Db2PreviousValueExpr(Db2Keyword pREVIOUS, SqlKeyword value, SqlKeyword @for, SqlName qualifedName)
			: this(MemberValidation(pREVIOUS, value, @for, qualifedName) ? pREVIOUS : null, value, @for, qualifedName, 0)
		{ }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2Keyword pREVIOUS, SqlKeyword value, SqlKeyword @for, SqlName qualifedName)
		{
			// The members are tested in order, so only the first null is named. For example, if
			// value and @for are both null, the exception names "Value".
			string argName = pREVIOUS == null ? "PREVIOUS" : value == null ? "Value" : @for == null ? "For" : qualifedName == null ? "QualifedName" : null;
			if (argName != null) throw new ArgumentNullException(argName, "Db2PreviousValueExpr must not contain null members.");
			return true;
		}

		/// <summary>
		/// This overload does no null check. CreateObject relies on it by passing 0 for the filler
		/// argument.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2PreviousValueExpr(Db2Keyword pREVIOUS, SqlKeyword value, SqlKeyword @for, SqlName qualifedName, int __filler)
			: base(0)
		 {
			_ = InitToken;

			PREVIOUS = pREVIOUS;
			Value = value;
			For = @for;
			QualifedName = qualifedName;
		}

		[ExcludeFromCodeCoverage]
		internal Db2PreviousValueExpr(Db2Keyword pREVIOUS, SqlKeyword value, SqlKeyword @for, SqlName qualifedName, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(pREVIOUS, value, @for, qualifedName) ? pREVIOUS : null, value, @for, qualifedName)
		{ }

		/// <summary>
		/// This overload stores the members with a source location and passes false for isError.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2PreviousValueExpr(ref LocationInfo locationInfo, Db2Keyword pREVIOUS, SqlKeyword value, SqlKeyword @for, SqlName qualifedName)
			: base(ref locationInfo, false)
		{
			_ = InitToken;

			PREVIOUS = pREVIOUS;
			Value = value;
			For = @for;
			QualifedName = qualifedName;
		}

		[ExcludeFromCodeCoverage]
		protected Db2PreviousValueExpr(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ _ = InitToken; }

		#endregion

		[ExcludeFromCodeCoverage]
		protected internal Db2PreviousValueExpr(Sequence<PlainAtom> text) : base(text)
			{ _ = InitToken; }

		/// <summary>
		/// This builds an error node with a location (isError is true). NodeFactory.CreateErrorNode
		/// uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2PreviousValueExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
			{ _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected Db2PreviousValueExpr(PlainAtom node) : base(node)
			{ _ = InitToken; }

		public const string NodeName = "PreviousValueExpr";

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PreviousValueExpr; } }

		/// <summary>
		/// Indices 0 to 3 map to the members in declaration order, which matches SlotCount. Any
		/// other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) 
		{
			switch (index)
			{
				case 0:
					return slot.Fill(PREVIOUS);

				case 1:
					return slot.Fill(Value);

				case 2:
					return slot.Fill(For);

				case 3:
					return slot.Fill(QualifedName);

				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

		public readonly Db2Keyword PREVIOUS;
		public readonly SqlKeyword Value;
		public readonly SqlKeyword For;
		public readonly SqlName QualifedName;

		/// <summary>
		/// The factory is created on first access and reused after that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<Db2PreviousValueExpr, Builder> Factory
		{ get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2PreviousValueExpr, Builder>
		{
			protected override Db2PreviousValueExpr CreateErrorNode(ref LocationInfo location) { return new Db2PreviousValueExpr(ref location); }

			protected override Db2PreviousValueExpr CreateErrorNode(Sequence<PlainAtom> text) { return new Db2PreviousValueExpr(text); }

			public override Builder CreateBuilder(Db2PreviousValueExpr node) { return new Builder(node); }
		}

		/// <summary>
		/// A null qualifedName keeps the current name, and the three keywords are always carried
		/// over. TrackCopy then links the new node to this one through trackerTokenSource.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2PreviousValueExpr Copy(SqlName qualifedName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = Db2Emit.Instance.CreatePreviousValueExpr(PREVIOUS, Value, For, qualifedName ?? QualifedName);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through ctx.Apply, and the result is rebuilt with Db2Emit rather
			// than by changing this node.
			return Db2Emit.Instance.CreatePreviousValueExpr(ctx.Apply(PREVIOUS), ctx.Apply(Value), ctx.Apply(For), ctx.Apply(QualifedName));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }

		protected override Precedence Precedence { get { return (Precedence)1; } }

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<Db2PreviousValueExpr>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(Db2PreviousValueExpr node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.PREVIOUS);
				ctx.Write(node.Value);
				ctx.Write(node.For);
				ctx.Write(node.QualifedName);
			}

			protected override Db2PreviousValueExpr CreateObject(SerializerContext ctx)
			{
				// The reads follow WriteChildren's order. The 0 filler skips the null check.
				return new Db2PreviousValueExpr((Db2Keyword) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlName) ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2PreviousValueExpr>
		{
			/// <summary>
			/// This field holds either a finished SqlName or a nested builder, which GetValue
			/// resolves when the node is built.
			/// </summary>
			private Member<SqlName> qualifedName;

			public Builder(Db2PreviousValueExpr origin = null) 
				: base(origin)
			{
				// Without an origin the name starts unset, and it must be supplied before
				// BuildImpl.
				if (origin == null) return;
				qualifedName.Value = origin.QualifedName;
			}

			public override int TypeId { get { return Db2Constants.PreviousValueExpr; } }

			public SqlName QualifedName
			{
				get { return qualifedName.Value; }
				// Null is refused here, even when an origin exists.
				set { qualifedName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "QualifedName value can't be null."), this); }
			}

			public TBuilder GetQualifedNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref qualifedName);
			}

			public void SetQualifedNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName { qualifedName.SetBuilder(builder, this); }

			public MemberProxy<SqlName> GetQualifedNameSlot() { return CreateMemberProxy(this, obj => ref obj.qualifedName); }

			protected override Db2PreviousValueExpr BuildImpl()
			{
				// If there is an origin, Copy keeps its keywords and swaps in the current name.
				// Otherwise the emitter creates the node from the name and Comments. If it throws
				// ArgumentNullException, that is rethrown as the builder's missing-member
				// exception.
				if (Origin != null) return Origin.Copy(qualifedName.GetValue(), CopyTrackerToken);
				try { return Db2Emit.Instance.PreviousValueExpr(qualifedName.GetValue(), Comments); }
				catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
			}
		}
	}
}
