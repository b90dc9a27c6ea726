/*
 * Defines a Teradata-style implicit concatenation node that adds a Unicode escape specifier to the
 * inherited sequence of values. It is built through validating constructors, error constructors
 * used by the nested factory, or a Builder. Copy, Replace and the base class's
 * CopyImplicitConcatenation hook all create new nodes through TdEmit, so the escape specifier
 * carries through any copy the base class starts. The Serializer writes the values sequence and
 * then the specifier, and reads them back in that order through the constructor that skips
 * validation.
 */
namespace Miberia.T12Data.Sql.Ast;

using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using serialization = Zenletia.Common.Serialization;

public class TdUnicodeConcatenation : TdImplicitConcatenation
{
	#region Member definitions.
	
	/// <summary>
	/// The After attribute places this member after the inherited Values, which matches slot 1 in
	/// GetSlot and the serializer's order.
	/// </summary>
	[Compound.After("Values")]
	public readonly SqlUnicodeEscapeSpecifier EscapeSpecifier;
	public const string NodeName = "UnicodeConcatenation";
	private static TdUnicodeConcatenation.NodeFactory factory;
	/// <summary>
	/// Serializer key for this node type; it must not clash with any other node serializer's key.
	/// </summary>
	private const long uniqueKey = 639276723624323638L;
	
	#endregion Member definitions.

	#region Constructors
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal TdUnicodeConcatenation(Sequence<SqlExpr> values, SqlUnicodeEscapeSpecifier escapeSpecifier):
		this(MemberValidation(values, escapeSpecifier) ? values : null, escapeSpecifier, 0)
	{
	}
	
	/// <summary>
	/// Returns true only so that it can run in a constructor initializer. Values is checked before
	/// EscapeSpecifier, so when both are null the error names Values.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	private static bool MemberValidation(Sequence<SqlExpr> values, SqlUnicodeEscapeSpecifier escapeSpecifier)
	{
		string details = values is null ? "Values" : escapeSpecifier is null ? "EscapeSpecifier" : null;
		if (details != null)
		{
			throw new System.ArgumentNullException(details, $"{nameof(TdUnicodeConcatenation)} must not contain null members.");
		}
		return true;
	}

	/// <summary>
	/// The int only selects this overload, which skips validation; the base class gets the values
	/// through its matching filler overload.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TdUnicodeConcatenation(Sequence<SqlExpr> values, SqlUnicodeEscapeSpecifier escapeSpecifier, int __filler):
		base(values, 0)
	{
		EscapeSpecifier = escapeSpecifier;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal TdUnicodeConcatenation(Sequence<SqlExpr> values, SqlUnicodeEscapeSpecifier escapeSpecifier, ref LocationInfo locationInfo):
		this(ref locationInfo, MemberValidation(values, escapeSpecifier) ? values : null, escapeSpecifier)
	{
	}
	
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TdUnicodeConcatenation(ref LocationInfo locationInfo, Sequence<SqlExpr> values, SqlUnicodeEscapeSpecifier escapeSpecifier):
		base(ref locationInfo, values)
	{
		EscapeSpecifier = escapeSpecifier;
	}
	/// <summary>
	/// Error-node paths set no escape specifier, so it stays null.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TdUnicodeConcatenation(ref LocationInfo locationInfo, bool isError):
		base(ref locationInfo, isError)
	{
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal TdUnicodeConcatenation(Sequence<PlainAtom> text):
		base(text)
	{
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal TdUnicodeConcatenation(ref LocationInfo locationInfo): 
		base(ref locationInfo, true)
	{
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TdUnicodeConcatenation(PlainAtom node):
		base(node)
	{
	}
	#endregion Constructors

	#region Navigation properties
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int AstType
	{
		get
		{
			return TdConstants.UnicodeConcatenation;
		}
	}
	/// <summary>
	/// Slot 0 is filled from the whole Values sequence and slot 1 from the specifier; no other
	/// index is valid.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch (index)
		{
			case 0: return Values.Fill(ref slot);
			case 1: return slot.Fill(EscapeSpecifier);
			default: throw new System.ArgumentException("Index out of bounds");
		}
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int SlotCount
	{
		get
		{
			return 2;
		}
	}
	#endregion Navigation properties
	
	#region Node Factories.
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdUnicodeConcatenation, Builder>
	{
		protected override TdUnicodeConcatenation CreateErrorNode(ref LocationInfo location)
		{
			return new TdUnicodeConcatenation(ref location);
		}
		protected override TdUnicodeConcatenation CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new TdUnicodeConcatenation(text);
		}
		public override Builder CreateBuilder(TdUnicodeConcatenation node)
		{
			return new Builder(node);
		}
	}
	#endregion Node Factories.

	/// <summary>
	/// Reports additive precedence, the level the base expression code uses when it places this
	/// node among other operators.
	/// </summary>
	protected override Precedence Precedence
	{
		get
		{
			return Precedence.Additive;
		}
	}
	#region Properties
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public static Factory<TdUnicodeConcatenation, Builder> Factory
	{
		get
		{
			return factory ?? (factory = new TdUnicodeConcatenation.NodeFactory());
		}
	}
	#endregion Properties

	#region Copy Family.
	/// <summary>
	/// Lets base-class code that only knows about values make a copy that still keeps this node's
	/// EscapeSpecifier.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override TdImplicitConcatenation CopyImplicitConcatenation(Sequence<SqlExpr> values, ICopyTrackerTokenSource trackerTokenSource)
	{
		return this.Copy(values: values, trackerTokenSource: trackerTokenSource);
	}
	/// <summary>
	/// Null arguments fall back to the current members, so a copy can swap Values or the specifier
	/// but never clear them.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public TdUnicodeConcatenation Copy(Sequence<SqlExpr> values = null, SqlUnicodeEscapeSpecifier escapeSpecifier = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		TdUnicodeConcatenation result = TdEmit.Instance.CreateUnicodeConcatenation(
			values ?? this.Values,
			escapeSpecifier ?? this.EscapeSpecifier
			);
		TrackCopy(result, trackerTokenSource);
		return result;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		return TdEmit.Instance.CreateUnicodeConcatenation(
			ctx.Apply(Values),
			ctx.Apply(EscapeSpecifier)
			);
	}
	#endregion Copy Family.
	#region Serializer
	/// <summary>
	/// Class that handles the serialization for the <see cref="TdUnicodeConcatenation"/> nodes.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[Export(typeof(serialization::ISerializerDelegate))]
	internal class Serializer: CompoundSerializer<TdUnicodeConcatenation>
	{
		public override long Key
		{
			get
			{
				return uniqueKey;
			}
		}
		/// <summary>
		/// Values are written as a sequence, then the specifier; CreateObject must read them back
		/// in that order.
		/// </summary>
		protected override void WriteChildren(TdUnicodeConcatenation node, serialization::SerializerContext ctx)
		{
			node.Values.Serialize(ctx);
			ctx.Write(node.EscapeSpecifier);
		}
		protected override TdUnicodeConcatenation CreateObject(serialization::SerializerContext ctx)
		{
			return new TdUnicodeConcatenation(
				Sequence<SqlExpr>.Read(ctx),
				(SqlUnicodeEscapeSpecifier)ctx.Read(),
				0
				);
		}
	}
	#endregion Serializer
	#region Builder
	/// <summary>
	/// Represents a builder for <see cref="TdUnicodeConcatenation"/>.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<TdUnicodeConcatenation>
	{
		#region Member Declarations
		Sequence<SqlExpr> values;
		/// <summary>
		/// Created lazily from values; when present, it takes priority over values in BuildImpl.
		/// </summary>
		SequenceBuilder<SqlExpr> valuesBuilder;
		Member<SqlUnicodeEscapeSpecifier> escapeSpecifier;
		#endregion Member Declarations
		public Builder(TdUnicodeConcatenation origin = null):
			base(origin)
		{
			if (origin != null)
			{
				values = origin.Values;
				escapeSpecifier.Value = origin.EscapeSpecifier;
			}
		}
		
		#region TypeId
		public override int TypeId
		{
			get
			{
				return TdConstants.UnicodeConcatenation;
			}
		}
		#endregion TypeId

		#region Members
		public SequenceBuilder<SqlExpr> ValuesBuilder
		{
			get
			{
				// The first access seeds the sequence builder from the current values, and later
				// edits go through it.
				return valuesBuilder ?? (valuesBuilder = CreateSequenceBuilder(values));
			}
		}
		public Sequence<SqlExpr> Values
		{ 
			get
			{
				return values;
			}
			// Setting Values throws away any sequence builder, so earlier edits made through
			// ValuesBuilder are not applied at build time. Unlike EscapeSpecifier, null is not
			// rejected here.
			set
			{
				values = value;
				SetModified();
				valuesBuilder = null;
			}
		}

		public SqlUnicodeEscapeSpecifier EscapeSpecifier
		{ 
			get
			{
				return escapeSpecifier.Value;
			}
			set
			{
				// A null is always rejected, even when the builder has an origin.
				escapeSpecifier.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(EscapeSpecifier)} value can't be null."), this);
			}

		}

		#region EscapeSpecifier Builder
		public TBuilder GetEscapeSpecifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlUnicodeEscapeSpecifier
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref escapeSpecifier);
		}
		public void SetEscapeSpecifierBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlUnicodeEscapeSpecifier
		{
			escapeSpecifier.SetBuilder(builder, this);
		}
		public MemberProxy<SqlUnicodeEscapeSpecifier> GetEscapeSpecifierSlot()
		{
			// The proxy reads and writes the member field through a ref, so its changes act on
			// this builder.
			return CreateMemberProxy(this, static (Builder builder) => ref builder.escapeSpecifier);
		}
		#endregion EscapeSpecifier Builder
		#endregion Members

		#region Build related methods.
		/// <summary>
		/// Values are taken from the sequence builder when one exists, otherwise from the stored
		/// sequence; the origin path then fills any null from the origin through Copy.
		/// </summary>
		protected override TdUnicodeConcatenation BuildImpl()
		{
			if (Origin != null)
			{
				return Origin.Copy(
					valuesBuilder?.Build() ?? values,
					escapeSpecifier.GetValue(),
					CopyTrackerToken
				);
			}
			try
			{
				// TdEmit takes the escape specifier first and the values second, the reverse of
				// the constructor's order.
				return TdEmit.Instance.UnicodeConcatenation(
					escapeSpecifier.GetValue(),
					valuesBuilder?.Build() ?? values
				);
			}
			catch (System.ArgumentNullException e)
			{
				// Any null member reported by TdEmit becomes the builder's missing-member
				// exception.
				throw GetMissingMemberException(e);
			}
		}
		#endregion Build related methods.
	}
	#endregion Builder

}
