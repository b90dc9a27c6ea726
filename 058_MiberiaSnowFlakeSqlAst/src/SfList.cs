/*
 * Defines the syntax node for a list statement, built from a keyword, a required stage path
 * expression and an optional pattern value, together with its factory, serializer and builder. The
 * validating constructors check the keyword and stage path for null, while the pattern is wrapped
 * in an Option and may be empty. Slots, Copy, Replace, serialization and building all visit the
 * members in the order keyword, stage path, pattern, and each of them rebuilds through
 * SfEmit.Instance. A change to one member therefore has to be repeated across all of these paths.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
public class SfList : SqlStat, ISfAst
{
	public readonly SfKeyword List;
	public readonly SqlExpr StagePath;
	public readonly Option<SqlNameExprValue> PatternOption;
	public const string NodeName = "List";

	/// <summary>
	/// The null check runs inside the initializer so it happens before chaining. PatternOption is
	/// not checked because it is optional.
	/// </summary>
	[ExcludeFromCodeCoverage]internal SfList(SfKeyword list, SqlExpr stagePath, Option<SqlNameExprValue> patternOption): this(MemberValidation(list, stagePath) ? list : default(SfKeyword), stagePath, patternOption, 0) {}
	[ExcludeFromCodeCoverage]private static bool MemberValidation(SfKeyword list, SqlExpr stagePath)
	{
		// A null keyword is reported under NodeName, which is "List", and takes priority over a
		// null stage path.
		string argName = list == null ? NodeName : stagePath == null ? $"{nameof(StagePath)}" : null;
		if (argName != null) { throw new System.ArgumentNullException(argName, $"{nameof(SfList)} must not contain null members."); }
		return true;
	}
	/// <summary>
	/// The int parameter only marks this overload as non-validating; the serializer's CreateObject
	/// calls it.
	/// </summary>
	[ExcludeFromCodeCoverage]protected SfList(SfKeyword list, SqlExpr stagePath, Option<SqlNameExprValue> patternOption, int __filler): base(0)
	{_ = InitToken;
		List = list;
		StagePath = stagePath;
		PatternOption = patternOption;
	}
	
	[ExcludeFromCodeCoverage]internal SfList(SfKeyword list, SqlExpr stagePath, Option<SqlNameExprValue> patternOption, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(list, stagePath) ? list : default(SfKeyword), stagePath, patternOption) {}
	[ExcludeFromCodeCoverage]protected SfList(ref LocationInfo locationInfo, SfKeyword list, SqlExpr stagePath, Option<SqlNameExprValue> patternOption): base(ref locationInfo, false)
	{_ = InitToken;
		List = list;
		StagePath = stagePath;
		PatternOption = patternOption;
	}
	
	/// <summary>
	/// Error constructors leave all three members at their default values, so List and StagePath
	/// are null.
	/// </summary>
	[ExcludeFromCodeCoverage]protected SfList(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
	{_ = InitToken;
	}
	
	[ExcludeFromCodeCoverage]protected internal SfList(Sequence<PlainAtom> text) : base(text)
	{_ = InitToken;
	}
	
	[ExcludeFromCodeCoverage]protected internal SfList(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	{_ = InitToken;
	}
	
	[ExcludeFromCodeCoverage]protected SfList(PlainAtom node): base(node)
	{_ = InitToken;
	}

	[ExcludeFromCodeCoverage]protected override int AstType
	{
		get { return SfConstants.List; }
	}

	[ExcludeFromCodeCoverage]protected override int GetSlot(int index, ref Slot slot)
	{
		switch (index)
		{
			case 0: return slot.Fill(List);
			case 1: return slot.Fill(StagePath);
			// The option fills the slot itself, so slot 2 exists whether or not a pattern is
			// present; an index of 3 or more throws.
			case 2: return PatternOption.Fill(ref slot);
		}
		throw new System.ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]protected override int SlotCount
	{
		get { return 3; }
	}

	[ExcludeFromCodeCoverage]private class NodeFactory : Factory<SfList, Builder>
	{
		protected override SfList CreateErrorNode(ref LocationInfo location)
		{
			return new SfList(ref location);
		}
		protected override SfList CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new SfList(text);
		}
		public override Builder CreateBuilder(SfList node)
		{
			return new Builder(node);
		}
	}
	private static readonly Nil InitToken = SfLanguageServices.InitToken;
	private static NodeFactory factory;
	[ExcludeFromCodeCoverage]public static Factory<SfList, Builder> Factory
	{
		get 
		{ 			return factory ?? (factory = new NodeFactory()); 
		}
	}
	
	/// <summary>
	/// Null arguments keep the current values. For the pattern, only a null Option? means keep, so
	/// passing an Option with no value replaces the pattern rather than preserving it.
	/// </summary>
	[ExcludeFromCodeCoverage]public SfList Copy(SqlExpr stagePath = null, Option<SqlNameExprValue>? patternOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		SfList copy = SfEmit.Instance.CreateList(List, stagePath ?? StagePath, patternOption==null?PatternOption:patternOption.Value);
		TrackCopy(copy, trackerTokenSource);
		return copy;
	}
	/// <summary>
	/// Applies the context to the keyword, the stage path and the pattern option alike.
	/// </summary>
	[ExcludeFromCodeCoverage]protected override Compound Replace(ReplacerContext ctx)
	{
		return SfEmit.Instance.CreateList(ctx.Apply(List), ctx.Apply(StagePath), ctx.Apply(PatternOption));
	}

	[ExcludeFromCodeCoverage]public override LanguageServices Services
	{
		get { return SfLanguageServices.Instance; }
	}

	[ExcludeFromCodeCoverage][Export(typeof(ISerializerDelegate))]internal class Serializer : CompoundSerializer<SfList>
	{
		public override long Key
		{
			get {return uniqueKey;}
		}
		
		/// <summary>
		/// The write order is keyword, stage path, pattern, and CreateObject reads in that same
		/// order. The pattern goes through the Option's own Serialize and Read pair instead of
		/// ctx.Write and ctx.Read.
		/// </summary>
		protected override void WriteChildren(SfList node, SerializerContext ctx)
		{
			ctx.Write(node.List);
			ctx.Write(node.StagePath);
			node.PatternOption.Serialize(ctx);
		
		}
		
		protected override SfList CreateObject(SerializerContext ctx)
		{
			return new SfList((SfKeyword)ctx.Read(), (SqlExpr)ctx.Read(), global::Zenletia.Common.AST.Option<SqlNameExprValue >.Read(ctx), 0);
		}
	}
	
	/// Builds new instances of SfList.
	[ExcludeFromCodeCoverage]public class Builder : CompoundBuilder<SfList>
	{
		private Member<SqlExpr> stagePath;
		private Member<SqlNameExprValue > patternOption;

		public Builder(SfList origin = null): base(origin)
		{
			if (origin != null)
			{
				// Only a pattern that is present gets copied, so an origin without one leaves the
				// builder's pattern unset.
				@stagePath.Value = origin.StagePath;if (origin.PatternOption.HasValue)
				{
					@patternOption.Value = origin.PatternOption.Value;
				}
			}
		}

		public override int TypeId
		{
			get { return SfConstants.List; }
		}
		///
		/// The property <c>StagePath</c> gets and sets the value associated with the member <c>stagePath</c>.
		///
		public SqlExpr StagePath
		{
			get
			{
				return @stagePath.Value; 
			}
			set
			{
				@stagePath.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "StagePath value can't be null."), this); 
			}
		}
		public TBuilder GetStagePathBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{return GetBuilder(factory, ref stagePath);
		}
		public void SetStagePathBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
		{stagePath.SetBuilder(builder, this);
		}
		public MemberProxy<SqlExpr> GetStagePathSlot()
		{
			return CreateMemberProxy(this, x => ref x.@stagePath);
		}
		///
		/// The property <c>PatternOption</c> gets and sets the value associated with the member <c>patternOption</c>.
		///
		public SqlNameExprValue PatternOption
		{
			get
			{
				return @patternOption.Value; 
			}
			// Unlike the StagePath setter, this one accepts null, since the pattern is optional.
			set
			{
				@patternOption.SetValue(value, this); 
			}
		}
		public TBuilder GetPatternOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNameExprValue  where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{return GetBuilder(factory, ref patternOption);
		}
		public void SetPatternOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNameExprValue
		{patternOption.SetBuilder(builder, this);
		}
		public MemberProxy<SqlNameExprValue > GetPatternOptionSlot()
		{
			return CreateMemberProxy(this, x => ref x.@patternOption);
		}
		/// <summary>
		/// A pattern sub-builder, when one is set and builds a value, takes precedence over the
		/// stored pattern value. With an origin, the result is wrapped with Option.New and passed
		/// to Copy, which keeps the origin's keyword. Otherwise SfEmit.Instance.List receives the
		/// raw value and Comments, and a null-argument failure becomes the builder's missing-member
		/// exception.
		/// </summary>
		protected override SfList BuildImpl()
		{
			if (Origin != null)
			{
				return Origin.Copy(@stagePath.GetValue(), Option.New<SqlNameExprValue >(@patternOption.Builder?.Build() ?? @patternOption.Value), CopyTrackerToken);
			}
			try
			{
				return SfEmit.Instance.List(@stagePath.GetValue(), @patternOption.Builder?.Build() ?? @patternOption.Value, Comments);
			}
			catch (System.ArgumentNullException ex)
			{
				throw GetMissingMemberException(ex);
			}
		}
	}

	private const long uniqueKey = 639276724023047485L;
}
}
