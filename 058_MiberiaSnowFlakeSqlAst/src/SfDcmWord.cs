using Miberia.SnowFlake.Sql.Ast;

using Zenletia.Common.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.SnowFlake.Sql.Ast;

	public partial class SfDcmWord : SfDcmClause
{
	/// <summary>
	/// Name of this node.
	/// </summary>
	public const string NodeName = "DcmWord";
	
	/// <summary>
	/// Builds a <see cref="SfDcmWord"/> node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : Zenletia.Common.AST.CompoundBuilder<SfDcmWord>
	{
		/// <summary>
		/// Initializes a new instance of the <c>Builder</c> class copying the
		/// of another <see cref="SfDcmWord"/> node.
		/// </summary>
		/// <param name="origin">Compound object this builder is based on.</param>
		public Builder(SfDcmWord origin = null)
			: base(origin)
		{
			if (origin != null)
			{
				word = origin.Word;
			}
		}
	
		/// <inheritdoc/>
		public override int TypeId
		{
			get
			{
				return SfConstants.DcmWord;
			}
		}
		
		private SqlIdent word;
		/// <summary>
		/// Gets or sets the <see cref="Word"/> member of <see cref="SfDcmWord"/> that this builder represents.
		/// </summary>
		/// <value>
		/// <see cref="Word"/> member of <see cref="SfDcmWord"/> that this builder represents.
		/// </value>
		public SqlIdent Word
		{
			get 
			{
				return word;
			}
			set 
			{
				// Null is accepted only with an origin, where Copy then keeps the origin's Word.
				// Without an origin there would be no word to build with.
				if (Origin == null && value == null)
				{
					throw new ArgumentNullException("value", "Word value can't be null.");
				}

				word = value;
				SetModified();
			}
		}
		
		/// <inheritdoc/>
		protected override SfDcmWord BuildImpl()
		{
			if (Origin != null)
			{
				// A null word here leaves the origin's Word unchanged.
				return Origin.Copy(
					word 
					, CopyTrackerToken
				);
			}

			try
			{
				// A null word makes the emitter throw. The exception is turned into a
				// missing-member error below.
				return SfEmit.Instance.DcmWord(
					word 
				);
			}
			catch (ArgumentNullException ex)
			{
				throw GetMissingMemberException(ex);
			}
		}
	}
	
	/// <summary>
	/// Provides methods and properties that build and factories to construct a <see cref="SfDcmWord"/> node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<SfDcmWord, Builder>
	{
		protected override SfDcmWord CreateErrorNode(ref LocationInfo location)
		{
			return new SfDcmWord(ref location);
		}

		protected override SfDcmWord CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new SfDcmWord(text);
		}
		
		public override Builder CreateBuilder(SfDcmWord node)
		{
			return new Builder(node);
		}
	}

	/// <summary>
	/// Represents the singleton instance used to construct a <see cref="SfDcmWord"/> node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static Factory<SfDcmWord, Builder> Factory 
	{
		get
		{
			return factory ?? (factory = new NodeFactory());
		}
	}
	private static NodeFactory factory;

	/// <summary>
	/// Validation throws on a null word before the base constructor runs; the 0 selects the
	/// unvalidated overload.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfDcmWord (
		SqlIdent word
		) 
		: this 
		(
			MemberValidation
			(
				word
			)
			? word 
			: null,
			0
		)
	{
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation
	(
		SqlIdent word
	) 
	{
		string message 
			// IMPORTANT: update with the member name when adding new params!
			= word == null ? "Word" 

			: null;
		if (message != null)
		{
			throw new ArgumentNullException(message, "SfDcmWord must not contain null members.");
		}
		return true;
	}
	
	/// <summary>
	/// The filler only distinguishes this overload. No null check happens here.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SfDcmWord
	(
		SqlIdent word,
		int __filler
		)
		: base(0)
	{
		this.Word = word;
	}

	[ExcludeFromCodeCoverage]
	internal SfDcmWord (
		SqlIdent word, 
		ref LocationInfo locationInfo
		) 
		: this 
		(
			ref locationInfo, 
			MemberValidation
			(
				word
			)
			? word 
			: null
		)
	{
	} 

	/// <summary>
	/// Regular node with a location. Validation is done by the internal overload that chains here.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SfDcmWord
	(
		ref LocationInfo locationInfo, 
		SqlIdent word
		) 
		: base(ref locationInfo, false)
	{
		this.Word = word;
	}

    [ExcludeFromCodeCoverage]
	protected SfDcmWord(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal SfDcmWord(Sequence<PlainAtom> text) : base(text)
	{
	}

    [ExcludeFromCodeCoverage]
	protected internal SfDcmWord(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	{
	}

    [ExcludeFromCodeCoverage]
	protected SfDcmWord(PlainAtom node) : base(node)
	{
	}

	/// <inheritdoc/>
	[ExcludeFromCodeCoverage]
	protected override int AstType
	{
		get
		{
			return SfConstants.DcmWord;
		}
	}

	/// <summary>
	/// Represents a word node.
	/// </summary>
	public readonly 
	SqlIdent 
	Word;
	/// <inheritdoc/>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch (index)
		{
			// A single slot, so SlotCount is 1.
			case 0: return slot.Fill(Word); 

			default: throw new ArgumentException("Index out of bounds");
		}
	}

	/// <inheritdoc/>
	[ExcludeFromCodeCoverage]
	protected override int SlotCount
	{
		get
		{
			return 1;
		}
	}

	/// <summary>
	/// Creates a new node replacing some of the children of this one.
	/// </summary>
	/// <remarks>If a parameter is null, the current value should be kept.</remarks>
	/// <returns>A new copy of the current node.</returns>
	[ExcludeFromCodeCoverage]
	public SfDcmWord Copy(
		  SqlIdent word = null
		, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
	)
	{
		// The object cast forces a reference null test and bypasses any == overload on SqlIdent.
		var result = SfEmit.Instance.CreateDcmWord(
			(object)word == null ? Word : word  
		);
		
		TrackCopy(result, trackerTokenSource);
		return result;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		// The replacer may substitute the word; the result is always a new node.
		return SfEmit.Instance.CreateDcmWord(
			ctx.Apply
			<SqlIdent>(
				Word
			)
		);
	}

	private const long uniqueKey = 639300328274260373L;

	/// <summary>
	/// Exported through MEF so the composition container can find this serializer.
	/// </summary>
	[Export(typeof(ISerializerDelegate))]
	[ExcludeFromCodeCoverage]
	internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SfDcmWord>
	{
		public override long Key
		{
			get { return SfDcmWord.uniqueKey; }
		}

		protected override void WriteChildren(SfDcmWord node, SerializerContext ctx)
		{
			ctx.Write(node.Word);

		}

		protected override SfDcmWord CreateObject(SerializerContext ctx)
		{
			// Pairs with WriteChildren's single write. The filler constructor performs no null
			// check on the word read back.
			return new SfDcmWord(
				(SqlIdent)ctx.Read(),
				0
			);
		}
	}

}
