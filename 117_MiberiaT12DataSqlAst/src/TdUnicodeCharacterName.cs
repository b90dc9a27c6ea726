/*
 * Defines a syntax-tree node for a Unicode character name, made of an identifier and a Unicode
 * escape specifier, plus the machinery to rebuild and store it. Nodes come from validating
 * constructors, from the error constructors used by the nested factory, or from a Builder, which
 * either copies an existing node or emits a new one through TdEmit. Copy and Replace also produce
 * fresh nodes through TdEmit rather than changing this one. The nested Serializer writes the two
 * children in a fixed order and reads them back through the constructor that skips validation, so
 * write order and read order must stay in step.
 */
namespace Miberia.T12Data.Sql.Ast;

using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using serialization = Zenletia.Common.Serialization;

public class TdUnicodeCharacterName : SqlName
{
	#region Member definitions.
	
	/// <summary>
	/// Child at slot 0, and the only value reported by Names and GetName.
	/// </summary>
	public readonly SqlIdent Name;
	public readonly SqlUnicodeEscapeSpecifier EscapeSpecifier;
	public const string NodeName = "UnicodeCharacterName";
	/// <summary>
	/// Assigned once in the static constructor from TdLanguageServices.InitToken; the constructors
	/// only read it.
	/// </summary>
	private static readonly Zenletia.Common.Nil InitToken;
	private static TdUnicodeCharacterName.NodeFactory factory;
	/// <summary>
	/// Returned as the Serializer's Key, so it must differ from every other node serializer's key.
	/// </summary>
	private const long uniqueKey = 639276723624322539L;
	
	#endregion Member definitions.
	public override IEnumerable<string> Names
	{
		get
		{
			yield return Name.Text;
		}
	}
	/// <summary>
	/// Only bit 0 of the format flags matters: if it is clear the result is empty; if it is set,
	/// the identifier text is returned whatever the other bits hold.
	/// </summary>
	public override string GetName(NameFormat format)
	{
		if (((int)format & 1) == 0) return string.Empty;
		return Name.Text;
	}
	
	#region Constructors
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal TdUnicodeCharacterName(SqlIdent name, SqlUnicodeEscapeSpecifier escapeSpecifier):
		this(MemberValidation(name, escapeSpecifier) ? name : null, escapeSpecifier, 0)
	{
	}
	
	/// <summary>
	/// Returns true only so that it can run inside a constructor initializer. When both members are
	/// null, Name is checked first and reported.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlIdent name, SqlUnicodeEscapeSpecifier escapeSpecifier)
	{
		string details = name is null ? "Name" : escapeSpecifier is null ? "EscapeSpecifier" : null;
		if (details != null)
		{
			throw new System.ArgumentNullException(details, $"{nameof(TdUnicodeCharacterName)} must not contain null members.");
		}
		return true;
	}

	/// <summary>
	/// The unused int only tells this overload apart from the validating one, so callers such as
	/// the serializer can build a node without the null checks.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TdUnicodeCharacterName(SqlIdent name, SqlUnicodeEscapeSpecifier escapeSpecifier, int __filler):
		base(0)
	{
		// Reading the static field makes sure the type's static state is set up before any
		// instance exists; every constructor does the same.
		_ = InitToken;
		Name = name;
		EscapeSpecifier = escapeSpecifier;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal TdUnicodeCharacterName(SqlIdent name, SqlUnicodeEscapeSpecifier escapeSpecifier, ref LocationInfo locationInfo):
		this(ref locationInfo, MemberValidation(name, escapeSpecifier) ? name : null, escapeSpecifier)
	{
	}
	
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TdUnicodeCharacterName(ref LocationInfo locationInfo, SqlIdent name, SqlUnicodeEscapeSpecifier escapeSpecifier):
		base(ref locationInfo, false)
	{
		_ = InitToken;
		Name = name;
		EscapeSpecifier = escapeSpecifier;
	}
	/// <summary>
	/// Shared by the error-node paths: no members are set, so Name and EscapeSpecifier stay null on
	/// such nodes.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TdUnicodeCharacterName(ref LocationInfo locationInfo, bool isError):
		base(ref locationInfo, isError)
	{
		_ = InitToken;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal TdUnicodeCharacterName(Sequence<PlainAtom> text):
		base(text)
	{
		_ = InitToken;
	}
	/// <summary>
	/// Builds an error node, since isError is passed as true.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal TdUnicodeCharacterName(ref LocationInfo locationInfo): 
		base(ref locationInfo, true)
	{
		_ = InitToken;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TdUnicodeCharacterName(PlainAtom node):
		base(node)
	{
		_ = InitToken;
	}
	#endregion Constructors

	#region Navigation properties
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int AstType
	{
		get
		{
			return TdConstants.UnicodeCharacterName;
		}
	}
	/// <summary>
	/// Slot indexes match SlotCount: 0 is Name, 1 is EscapeSpecifier, and any other index throws.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch (index)
		{
			case 0: return slot.Fill(Name);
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
	private class NodeFactory : Factory<TdUnicodeCharacterName, Builder>
	{
		protected override TdUnicodeCharacterName CreateErrorNode(ref LocationInfo location)
		{
			return new TdUnicodeCharacterName(ref location);
		}
		protected override TdUnicodeCharacterName CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new TdUnicodeCharacterName(text);
		}
		public override Builder CreateBuilder(TdUnicodeCharacterName node)
		{
			return new Builder(node);
		}
	}
	#endregion Node Factories.

	#region Properties
	/// <summary>
	/// Created on first access and reused after that; this is the entry point for error nodes and
	/// builders.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public static Factory<TdUnicodeCharacterName, Builder> Factory
	{
		get
		{
			return factory ?? (factory = new TdUnicodeCharacterName.NodeFactory());
		}
	}
	#endregion Properties

	#region Copy Family.
	/// <summary>
	/// A null argument keeps the current member, so Copy can replace children but never clear them.
	/// For example, Copy(escapeSpecifier: e) keeps this.Name and swaps only the specifier.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public TdUnicodeCharacterName Copy(SqlIdent name = null, SqlUnicodeEscapeSpecifier escapeSpecifier = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		TdUnicodeCharacterName result = TdEmit.Instance.CreateUnicodeCharacterName(
			name == null ? this.Name : name,
			escapeSpecifier ?? this.EscapeSpecifier
			);
		// Links the new node to this one through the given tracker source, so the copy can be
		// traced back.
		TrackCopy(result, trackerTokenSource);
		return result;
	}
	/// <summary>
	/// Applies the replacer context to each child in slot order and wraps the results in a new
	/// node.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		return TdEmit.Instance.CreateUnicodeCharacterName(
			ctx.Apply(Name),
			ctx.Apply(EscapeSpecifier)
			);
	}
	#endregion Copy Family.

	#region Services
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public override LanguageServices Services
	{
		get
		{
			return TdLanguageServices.Instance;
		}
	}
	#endregion Services

	static TdUnicodeCharacterName()
	{
		InitToken = TdLanguageServices.InitToken;
	}

	#region Serializer
	/// <summary>
	/// Class that handles the serialization for the <see cref="TdUnicodeCharacterName"/> nodes.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[Export(typeof(serialization::ISerializerDelegate))]
	internal class Serializer: CompoundSerializer<TdUnicodeCharacterName>
	{
		public override long Key
		{
			get
			{
				return uniqueKey;
			}
		}
		/// <summary>
		/// Name is written before EscapeSpecifier, and CreateObject reads them back in that same
		/// order.
		/// </summary>
		protected override void WriteChildren(TdUnicodeCharacterName node, serialization::SerializerContext ctx)
		{
			ctx.Write(node.Name);
			ctx.Write(node.EscapeSpecifier);
		}
		protected override TdUnicodeCharacterName CreateObject(serialization::SerializerContext ctx)
		{
			return new TdUnicodeCharacterName(
				(SqlIdent)ctx.Read(),
				(SqlUnicodeEscapeSpecifier)ctx.Read(),
				0
				);
		}
	}
	#endregion Serializer
	#region Builder
	/// <summary>
	/// Represents a builder for <see cref="TdUnicodeCharacterName"/>.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<TdUnicodeCharacterName>
	{
		#region Member Declarations
		SqlIdent name;
		/// <summary>
		/// Wrapped in Member so the child can be held either as a finished node or as a nested
		/// builder.
		/// </summary>
		Member<SqlUnicodeEscapeSpecifier> escapeSpecifier;
		#endregion Member Declarations
		/// <summary>
		/// With an origin, the fields start from the origin's children, so a build with no changes
		/// reproduces the node through Copy.
		/// </summary>
		public Builder(TdUnicodeCharacterName origin = null):
			base(origin)
		{
			if (origin != null)
			{
				name = origin.Name;
				escapeSpecifier.Value = origin.EscapeSpecifier;
			}
		}
		
		#region TypeId
		public override int TypeId
		{
			get
			{
				return TdConstants.UnicodeCharacterName;
			}
		}
		#endregion TypeId

		#region Members
		public SqlIdent Name
		{ 
			get
			{
				return name;
			}
			set
			{
				// A null is accepted only when the builder copies an origin, where it means "keep
				// the origin's Name".
				if (Origin == null && value == null) throw new System.ArgumentNullException(nameof(value), $"{nameof(Name)} value can't be null.");
				name = value;
				SetModified();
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
				// A null is rejected even when there is an origin, unlike the Name setter.
				escapeSpecifier.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(EscapeSpecifier)} value can't be null."), this);
			}

		}

		#region EscapeSpecifier Builder
		/// <summary>
		/// Returns a nested builder for the escape specifier, created through the given factory and
		/// stored in the member.
		/// </summary>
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
			// The static ref lambda gives the proxy direct access to the builder's member field,
			// so changes through the proxy reach this builder.
			return CreateMemberProxy(this, static (Builder builder) => ref builder.escapeSpecifier);
		}
		#endregion EscapeSpecifier Builder
		#endregion Members

		#region Build related methods.
		/// <summary>
		/// With an origin, the work is passed to Copy, whose null fallbacks fill in any member that
		/// was not set.
		/// </summary>
		protected override TdUnicodeCharacterName BuildImpl()
		{
			if (Origin != null)
			{
				return Origin.Copy(
					name,
					escapeSpecifier.GetValue(),
					CopyTrackerToken
				);
			}
			try
			{
				return TdEmit.Instance.UnicodeCharacterName(
					name,
					escapeSpecifier.GetValue()
				);
			}
			catch (System.ArgumentNullException e)
			{
				// A null member raised by TdEmit is turned into the builder's missing-member
				// exception.
				throw GetMissingMemberException(e);
			}
		}
		#endregion Build related methods.
	}
	#endregion Builder
}
