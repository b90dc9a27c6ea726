/*
 * Defines the syntax tree node for a LOGON statement: a required keyword plus an optional tdpid,
 * user id, comma, password and account id. Nodes come from the validating constructors, from
 * NodeFactory for error nodes, or from Builder, which gathers members and emits through TdsEmit or
 * copies an origin node. GetSlot, Replace and the Serializer all walk the same seven children in
 * one fixed order: point, LogOn, Tdpid, UserId, Comma1, Password, AcctId. Changing that order in
 * one of them without the others would misalign slots or corrupt serialized data. ExtractBindings
 * reports which children hold shell variable references, recognised by a leading "$".
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using AST = Zenletia.Common.AST;

using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Script.Ast
{
	[GrammarElement("LOGON", true, false)]
	public class TdsCommonLogOn : 
		TdsStatWithPoint, IDynamicCategory, Miberia.T12Data.Sql.Ast.ITdShellVariableBearingNode
	{
		/// <summary>
		/// The one child that must be present; MemberValidation rejects null here in the two
		/// internal constructors.
		/// </summary>
		public readonly TdsKeyword LogOn;
		public readonly Option<TdsTdpid> Tdpid;
		public readonly Option<TdsLiteralExpr> UserId;
		/// <summary>
		/// Stored as a token, but Copy and Builder expose it only as a yes/no flag and recreate a
		/// comma punctuator when it is true.
		/// </summary>
		public readonly Option<TdsPunctuator> Comma1;
		public readonly Option<TdsLiteralExpr> Password;
		public readonly Option<TdsAcctid> AcctId;

		public string GetCategory(IElementsContext elementsContext)
		{
			// The category comes from the elements context alone; none of this node's children
			// affect it.
			return ScriptLanguageCategoryResolver.GetLanguageCategory(elementsContext);
		}

		/// <summary>
		/// Lazy iterator that yields sites in the order Tdpid parts, then UserId, then Password;
		/// Comma1 and AcctId are not inspected. For example, a user id literal "$USER" yields one
		/// ParamToken site with text "$USER", while "USER" yields nothing. The ordinal comparison
		/// means the check does not depend on culture.
		/// </summary>
		public System.Collections.Generic.IEnumerable<Miberia.T12Data.Sql.Ast.ShellVariableSite> ExtractBindings()
		{
			if (this.Tdpid.HasValue)
			{
				// Each part of the tdpid is checked separately, and a part whose TdPid is null is
				// skipped.
				foreach (var part in this.Tdpid.Value.TdPidValue)
				{
					var tdp = part.TdPid?.Text;
					if (tdp != null && tdp.StartsWith("$", System.StringComparison.Ordinal))
						yield return new Miberia.T12Data.Sql.Ast.ShellVariableSite(tdp, Miberia.T12Data.Sql.Ast.ShellVariableSitePosition.ParamToken, 0, 0, null);
				}
			}
			if (this.UserId.HasValue)
			{
				// A missing literal token gives null here, so no site is produced for it.
				var v = this.UserId.Value.Literal?.Text;
				if (v != null && v.StartsWith("$", System.StringComparison.Ordinal)) yield return new Miberia.T12Data.Sql.Ast.ShellVariableSite(v, Miberia.T12Data.Sql.Ast.ShellVariableSitePosition.ParamToken, 0, 0, null);
			}
			if (this.Password.HasValue)
			{
				var v = this.Password.Value.Literal?.Text;
				if (v != null && v.StartsWith("$", System.StringComparison.Ordinal)) yield return new Miberia.T12Data.Sql.Ast.ShellVariableSite(v, Miberia.T12Data.Sql.Ast.ShellVariableSitePosition.ParamToken, 0, 0, null);
			}
		}

		public const string NodeName = @"CommonLogOn";

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword logOn)
		{
		    if (logOn == null) throw new ArgumentNullException(@"LogOn", @"TdsCommonLogOn must not contain null members.");
		    return true;
		}

		/// <summary>
		/// Passing 0 as the filler selects the protected overload that calls base(point, 0) and has
		/// no location information.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsCommonLogOn(Option<TdsOperator> point, TdsKeyword logOn, Option<TdsTdpid> tdpid, Option<TdsLiteralExpr> userId, Option<TdsPunctuator> comma1, Option<TdsLiteralExpr> password, Option<TdsAcctid> acctId) : this(MemberValidation(logOn) ? point : default, logOn, tdpid, userId, comma1, password, acctId, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsCommonLogOn(Option<TdsOperator> point, TdsKeyword logOn, Option<TdsTdpid> tdpid, Option<TdsLiteralExpr> userId, Option<TdsPunctuator> comma1, Option<TdsLiteralExpr> password, Option<TdsAcctid> acctId, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(logOn) ? point : default, logOn, tdpid, userId, comma1, password, acctId) { }

		/// <summary>
		/// Assigns children without the null check. The serializer's CreateObject calls this
		/// overload directly, so a deserialized node skips MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsCommonLogOn(Option<TdsOperator> point, TdsKeyword logOn, Option<TdsTdpid> tdpid, Option<TdsLiteralExpr> userId, Option<TdsPunctuator> comma1, Option<TdsLiteralExpr> password, Option<TdsAcctid> acctId, int __filler)
			: base(point, 0)
		{
			LogOn = logOn;
			Tdpid = tdpid;
			UserId = userId;
			Comma1 = comma1;
			Password = password;
			AcctId = acctId;
		}

		[ExcludeFromCodeCoverage]
		protected TdsCommonLogOn(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword logOn, Option<TdsTdpid> tdpid, Option<TdsLiteralExpr> userId, Option<TdsPunctuator> comma1, Option<TdsLiteralExpr> password, Option<TdsAcctid> acctId)
			: base(ref locationInfo, point)
		{
			LogOn = logOn;
			Tdpid = tdpid;
			UserId = userId;
			Comma1 = comma1;
			Password = password;
			AcctId = acctId;
		}

		[ExcludeFromCodeCoverage]
		protected TdsCommonLogOn(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsCommonLogOn(Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Always produces an error node; NodeFactory uses it when it is given only a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsCommonLogOn(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsCommonLogOn(PlainAtom node)
			: base(node)
		{
		}


		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdsConstants.CommonLogOn;
			}
		}

		/// <summary>
		/// The index order here must match SlotCount and the serializer's order. Index 1 fills
		/// LogOn directly because it is not optional. Any index outside 0 to 6 throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return Point.Fill(ref slot);
				case 1:
					return slot.Fill(LogOn);
				case 2:
					return Tdpid.Fill(ref slot);
				case 3:
					return UserId.Fill(ref slot);
				case 4:
					return Comma1.Fill(ref slot);
				case 5:
					return Password.Fill(ref slot);
				case 6:
					return AcctId.Fill(ref slot);
				default:
					throw new ArgumentException(@"Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 7; }
		}


		[ExcludeFromCodeCoverage]
		public static Factory<TdsCommonLogOn, Builder> Factory
		{
			// Creates the factory on first access and caches it in the static field declared
			// below.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsCommonLogOn, Builder>
		{
			protected override TdsCommonLogOn CreateErrorNode(ref LocationInfo location)
			{
				return new TdsCommonLogOn(ref location);
			}

			protected override TdsCommonLogOn CreateErrorNode(Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new TdsCommonLogOn(text);
			}

			public override Builder CreateBuilder(TdsCommonLogOn node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
		{
		    return Copy(point: point, trackerTokenSource: trackerTokenSource);
		}

		/// <summary>
		/// For each argument, null keeps the current child and a value replaces it. For point and
		/// comma1, true makes a fresh token and false removes it. LogOn is always reused from this
		/// node. For example, Copy(comma1: false) returns a node identical except that Comma1 is
		/// empty. The copy is then registered through TrackCopy with the given token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsCommonLogOn Copy(bool? point = default, Option<TdsTdpid>? tdpid = default, Option<TdsLiteralExpr>? userId = default, bool? comma1 = default, Option<TdsLiteralExpr>? password = default, Option<TdsAcctid>? acctId = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsCommonLogOn copy = TdsEmit.Instance.CreateCommonLogOn(point.HasValue ? (point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : Option.Empty) : Point, 
				LogOn, 
				tdpid.HasValue ? tdpid.Value : Tdpid, 
				userId.HasValue ? userId.Value : UserId, 
				comma1.HasValue ? (comma1.Value ? (Option<TdsPunctuator>)(TdsPunctuator)Punctuator.Comma : Option.Empty) : Comma1, 
				password.HasValue ? password.Value : Password, 
				acctId.HasValue ? acctId.Value : AcctId);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer to every child in slot order and emits a new node from the
			// results.
			return TdsEmit.Instance.CreateCommonLogOn(ctx.Apply(Point), ctx.Apply(LogOn), ctx.Apply(Tdpid), ctx.Apply(UserId), ctx.Apply(Comma1), ctx.Apply(Password), ctx.Apply(AcctId));
		}

		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal new class Serializer : CompoundSerializer<TdsCommonLogOn>
		{
			/// <summary>
			/// Returns the fixed constant declared at the end of the class, which tags this node
			/// type in serialized data.
			/// </summary>
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// LogOn is written directly and the other children as options. CreateObject must read
			/// them back in exactly this order.
			/// </summary>
			protected override void WriteChildren(TdsCommonLogOn node, SerializerContext ctx)
			{
				node.Point.Serialize(ctx);
				ctx.Write(node.LogOn);
				node.Tdpid.Serialize(ctx);
				node.UserId.Serialize(ctx);
				node.Comma1.Serialize(ctx);
				node.Password.Serialize(ctx);
				node.AcctId.Serialize(ctx);
			}

			protected override TdsCommonLogOn CreateObject(SerializerContext ctx)
			{
				// Reads the children in the order WriteChildren wrote them and uses the
				// constructor overload without validation.
				return new TdsCommonLogOn(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), Option<TdsTdpid>.Read(ctx), Option<TdsLiteralExpr>.Read(ctx), Option<TdsPunctuator>.Read(ctx), Option<TdsLiteralExpr>.Read(ctx), Option<TdsAcctid>.Read(ctx), 0);
			}
		}

		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsCommonLogOn>
		{
			/// <summary>
			/// Copies each child that is present in the origin. LogOn is not held by the builder;
			/// when building from an origin, Copy reuses the origin's keyword.
			/// </summary>
			public Builder(TdsCommonLogOn origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					if (origin.Point.HasValue)
						point = origin.Point.HasValue ? true : null;
					if (origin.Tdpid.HasValue)
						tdpid.Value = origin.Tdpid.Value;
					if (origin.UserId.HasValue)
						userId.Value = origin.UserId.Value;
					if (origin.Comma1.HasValue)
						comma1 = origin.Comma1.HasValue ? true : null;
					if (origin.Password.HasValue)
						password.Value = origin.Password.Value;
					if (origin.AcctId.HasValue)
						acctId.Value = origin.AcctId.Value;
				}
			}

			public override int TypeId { get { return TdsConstants.CommonLogOn; } }

			/// <summary>
			/// When the builder has an origin, null keeps the origin's point; true or false are
			/// handled as in Copy.
			/// </summary>
			private bool? point;
			public bool? Point
			{
				get { return this.point; }
				set { this.point = value; SetModified(); }
			}

			/// <summary>
			/// Holds either a finished node or a nested builder. BuildImpl uses the nested
			/// builder's output when one is set and falls back to the stored value otherwise.
			/// </summary>
			private AST.BaseBuilder.Member<TdsTdpid> tdpid;
			public TdsTdpid Tdpid
			{
				get { return this.tdpid.Value; }
				set { this.tdpid.SetValue(value, this); }
			}

			public TBuilder GetTdpidBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsTdpid
				where TBuilder : AST.BaseBuilder, IAstBuilder<TNode>
			{
				return ((AST.BaseBuilder.IBaseBuilder)this).GetBuilder<TdsTdpid, TNode, TBuilder>(factory, ref this.tdpid);
			}

			/// <summary>
			/// Uses the default TdsTdpid factory, so callers need no type arguments.
			/// </summary>
			public TdsTdpid.Builder GetTdpidBuilder()
			{
				return GetTdpidBuilder(TdsTdpid.Factory);
			}

			public void SetTdpidBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdsTdpid
			{
				this.tdpid.SetBuilder(builder, this);
			}

			public MemberProxy<TdsTdpid> GetTdpidSlot()
			{
				// The ref-returning lambda lets the proxy read and write the builder's own field
				// instead of a copy of it.
				return CreateMemberProxy(this, m => ref m.tdpid);
			}

			private AST.BaseBuilder.Member<TdsLiteralExpr> userId;
			public TdsLiteralExpr UserId
			{
				get { return this.userId.Value; }
				set { this.userId.SetValue(value, this); }
			}

			public TBuilder GetUserIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsLiteralExpr
				where TBuilder : AST.BaseBuilder, IAstBuilder<TNode>
			{
				return ((AST.BaseBuilder.IBaseBuilder)this).GetBuilder<TdsLiteralExpr, TNode, TBuilder>(factory, ref this.userId);
			}

			public void SetUserIdBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdsLiteralExpr
			{
				this.userId.SetBuilder(builder, this);
			}

			public MemberProxy<TdsLiteralExpr> GetUserIdSlot()
			{
				return CreateMemberProxy(this, m => ref m.userId);
			}

			/// <summary>
			/// Uses the same null/true/false rules as point.
			/// </summary>
			private bool? comma1;
			public bool? Comma1
			{
				get { return this.comma1; }
				set { this.comma1 = value; SetModified(); }
			}

			private AST.BaseBuilder.Member<TdsLiteralExpr> password;
			public TdsLiteralExpr Password
			{
				get { return this.password.Value; }
				set { this.password.SetValue(value, this); }
			}

			public TBuilder GetPasswordBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsLiteralExpr
				where TBuilder : AST.BaseBuilder, IAstBuilder<TNode>
			{
				return ((AST.BaseBuilder.IBaseBuilder)this).GetBuilder<TdsLiteralExpr, TNode, TBuilder>(factory, ref this.password);
			}

			public void SetPasswordBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdsLiteralExpr
			{
				this.password.SetBuilder(builder, this);
			}

			public MemberProxy<TdsLiteralExpr> GetPasswordSlot()
			{
				return CreateMemberProxy(this, m => ref m.password);
			}

			private AST.BaseBuilder.Member<TdsAcctid> acctId;
			public TdsAcctid AcctId
			{
				get { return this.acctId.Value; }
				set { this.acctId.SetValue(value, this); }
			}

			public TBuilder GetAcctIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsAcctid
				where TBuilder : AST.BaseBuilder, IAstBuilder<TNode>
			{
				return ((AST.BaseBuilder.IBaseBuilder)this).GetBuilder<TdsAcctid, TNode, TBuilder>(factory, ref this.acctId);
			}

			public void SetAcctIdBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdsAcctid
			{
				this.acctId.SetBuilder(builder, this);
			}

			public MemberProxy<TdsAcctid> GetAcctIdSlot()
			{
				return CreateMemberProxy(this, m => ref m.acctId);
			}

			/// <summary>
			/// When there is an origin, each node member is wrapped in Option.New and passed as a
			/// nullable, so it always has a value. Copy therefore takes the builder's value for
			/// tdpid, userId, password and acctId, even when that value is empty. Only point and
			/// comma1 can still fall back to the origin, by being null.
			/// </summary>
			protected override TdsCommonLogOn BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(point,
						tdpid: Option.New(((IBuilder<TdsTdpid>)this.tdpid.Builder)?.Build() ?? this.tdpid.Value),
						userId: Option.New(((IBuilder<TdsLiteralExpr>)this.userId.Builder)?.Build() ?? this.userId.Value),
						comma1: comma1,
						password: Option.New(((IBuilder<TdsLiteralExpr>)this.password.Builder)?.Build() ?? this.password.Value),
						acctId: Option.New(((IBuilder<TdsAcctid>)this.acctId.Builder)?.Build() ?? this.acctId.Value),
						trackerTokenSource: CopyTrackerToken);

				// Without an origin, a new node is emitted together with the builder's comments.
				try
				{
					return TdsEmit.Instance.CommonLogOn(point,
						((IBuilder<TdsTdpid>)this.tdpid.Builder)?.Build() ?? this.tdpid.Value,
						((IBuilder<TdsLiteralExpr>)this.userId.Builder)?.Build() ?? this.userId.Value,
						comma1,
						((IBuilder<TdsLiteralExpr>)this.password.Builder)?.Build() ?? this.password.Value,
						((IBuilder<TdsAcctid>)this.acctId.Builder)?.Build() ?? this.acctId.Value, 
						Comments);
				}
				catch (System.ArgumentNullException e)
				{
					// Converts a null-argument failure from the emitter into the builder's
					// missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}

		/// <summary>
		/// Returned by Serializer.Key; changing it would change how serialized nodes of this type
		/// are tagged.
		/// </summary>
		private const long uniqueKey = 639276723738857846L;
	}
}
