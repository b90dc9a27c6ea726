/*
 * Models a clause node with one required keyword followed by two optional keywords, kept in the
 * fixed order Compression, EnabledDisabled, CompressionOption. GetSlot, Replace, WriteChildren and
 * CreateObject all walk the children in that order, so a change to one must be mirrored in the
 * others. Only the required keyword is null-checked on construction. Copy and the Builder can
 * change just the two optional children; the required keyword always comes from the existing node
 * or from OraEmit. Nodes never change once built, and every edit yields a new node.
 */
namespace Miberia.Ora.Sql.Ast
{
	using LocationInfo = Zenletia.Common.AST.LocationInfo;
	using Compound = Zenletia.Common.AST.Compound;
	using Slot = Zenletia.Common.AST.Slot;
	using Atom = Zenletia.Common.AST.Atom;
	using Option = Zenletia.Common.AST.Option;
	using ReplacerContext = Zenletia.Common.Tools.ReplacerContext;
	using SerializerContext = Zenletia.Common.Serialization.SerializerContext;

	using System;
	using System.Diagnostics.CodeAnalysis;

	using System.ComponentModel.Composition;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;

	using Zenletia.Common.Tools;

	using Miberia.AnsiSql.AST;

public class OraCompressionClause
	: OraCompound
	, IOraOpaqueFormat
{
	/// <summary>
	/// Required child and the only member checked by MemberValidation.
	/// </summary>
	public readonly SqlKeyword Compression;
	/// <summary>
	/// Option wrapper that may hold no keyword; the Builder reads it through HasValue and Value.
	/// </summary>
	public readonly Option<SqlEnabledDisabledKeyword> EnabledDisabled;
	public readonly Option<OraCriticalHighLowMediumNoneKeyword> CompressionOption;

	public const string NodeName = "CompressionClause";

	#region constructors

	/// <summary>
	/// MemberValidation throws on a null Compression or returns true, so this ternary only ever
	/// forwards the keyword; the two options pass through unchecked.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal OraCompressionClause(SqlKeyword compression, Option<SqlEnabledDisabledKeyword> enabledDisabled, Option<OraCriticalHighLowMediumNoneKeyword> compressionOption)
		: this(MemberValidation(compression) ? compression : null, enabledDisabled, compressionOption, 0)
	{
	}

	[ExcludeFromCodeCoverage]
	static bool MemberValidation(SqlKeyword compression)
	{
		var missingMember = (compression == null) ? "Compression" : null;
		if (missingMember != null)
		{
			throw new ArgumentNullException(missingMember, "OraCompressionClause must not contain null members.");
		}

		return true;
	}

	/// <summary>
	/// The int parameter only sets this unchecked overload apart from the validating internal one.
	/// The serializer uses it, so deserialized children are stored without checks.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected OraCompressionClause(SqlKeyword compression, Option<SqlEnabledDisabledKeyword> enabledDisabled, Option<OraCriticalHighLowMediumNoneKeyword> compressionOption, int __filler)
		: base(0)
	{
		this.Compression = compression;
		this.EnabledDisabled = enabledDisabled;
		this.CompressionOption = compressionOption;
	}

	[ExcludeFromCodeCoverage]
	internal OraCompressionClause(SqlKeyword compression, Option<SqlEnabledDisabledKeyword> enabledDisabled, Option<OraCriticalHighLowMediumNoneKeyword> compressionOption, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(compression) ? compression : null, enabledDisabled, compressionOption)
	{
	}

	[ExcludeFromCodeCoverage]
	protected OraCompressionClause(ref LocationInfo locationInfo, SqlKeyword compression, Option<SqlEnabledDisabledKeyword> enabledDisabled, Option<OraCriticalHighLowMediumNoneKeyword> compressionOption)
		: base(ref locationInfo, false)
	{
		this.Compression = compression;
		this.EnabledDisabled = enabledDisabled;
		this.CompressionOption = compressionOption;
	}

	/// <summary>
	/// Passes isError straight to the base and leaves all three children unassigned.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected OraCompressionClause(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal OraCompressionClause(Sequence<PlainAtom> text)
		: base(text)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal OraCompressionClause(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected OraCompressionClause(PlainAtom node)
		: base(node)
	{
	}
	#endregion

	#region overridden Ast methods

	[ExcludeFromCodeCoverage]
	protected override int AstType
	{
		get { return OraConstants.CompressionClause; }
	}

	/// <summary>
	/// Slot 0 is filled directly from the keyword. Slots 1 and 2 delegate to each Option's Fill,
	/// which decides how an absent value fills the slot. Index 3 or above throws, matching
	/// SlotCount of 3.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch (index)
		{
			case 0:
				return slot.Fill(this.Compression);
			case 1:
				return this.EnabledDisabled.Fill(ref slot);
			case 2:
				return this.CompressionOption.Fill(ref slot);
		}
		throw new ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount
	{
		get { return 3; }
	}
	#endregion

	#region factory
	static private NodeFactory factory = null;

	/// <summary>
	/// Factory to create and build OraCompressionClause
	/// </summary>
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<OraCompressionClause, Builder>
	{
		protected override OraCompressionClause CreateErrorNode(ref LocationInfo location)
		{
			return new OraCompressionClause(ref location);
		}

		protected override OraCompressionClause CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new OraCompressionClause(text);
		}

		public override Builder CreateBuilder(OraCompressionClause node)
		{
			return new Builder(node);
		}

	}

	[ExcludeFromCodeCoverage]
	static public Factory<OraCompressionClause, Builder> Factory
	{
		get { return factory ?? (factory = new NodeFactory()); }
	}
	#endregion

	#region Copy and Replace methods

	/// <summary>
	/// The parameters are nullable Options: leaving one null keeps the current child. Passing an
	/// Option replaces the child even if that Option holds no keyword, so Copy can drop an optional
	/// child. Compression is always carried over.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraCompressionClause Copy(
			Option<SqlEnabledDisabledKeyword>? enabledDisabled = null, 
			Option<OraCriticalHighLowMediumNoneKeyword>? compressionOption = null, 

			ICopyTrackerTokenSource trackerTokenSource = null
		)
	{
		var copy = OraEmit.Instance.CreateCompressionClause(
				this.Compression,
				(enabledDisabled == null) ? this.EnabledDisabled : enabledDisabled.Value, 
				(compressionOption == null) ? this.CompressionOption : compressionOption.Value
			);
		this.TrackCopy(copy, trackerTokenSource);
		return copy;
	}

	/// <summary>
	/// Applies the replacer context to each child in slot order and builds a fresh clause from the
	/// results.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		return OraEmit.Instance.CreateCompressionClause(
			ctx.Apply(this.Compression),
			ctx.Apply(this.EnabledDisabled),
			ctx.Apply(this.CompressionOption)
			);
	}
	#endregion // Copy and Replace methods

	#region serializer

	[Export(typeof(ISerializerDelegate))]
	[ExcludeFromCodeCoverage]
	internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraCompressionClause>
	{
		public override long Key
		{
			get { return uniqueKey; }
		}
		/// <summary>
		/// The required keyword goes through ctx.Write, and each Option serializes itself.
		/// CreateObject reads them back in this exact order with ctx.Read and Option&lt;T&gt;.Read.
		/// </summary>
		protected override void WriteChildren(OraCompressionClause node, SerializerContext ctx)
		{
			ctx.Write(node.Compression);
			node.EnabledDisabled.Serialize(ctx);
			node.CompressionOption.Serialize(ctx);
		}
		protected override OraCompressionClause CreateObject(SerializerContext ctx)
		{
			return new OraCompressionClause(
			(SqlKeyword)ctx.Read()
			, Option<SqlEnabledDisabledKeyword>.Read(ctx)
			, Option<OraCriticalHighLowMediumNoneKeyword>.Read(ctx)
			, 0
			);
		}
	}
	#endregion // serializer

	#region Builder
	/// <summary>
	/// Builder for OraCompressionClause
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : Zenletia.Common.AST.CompoundBuilder<OraCompressionClause>
	{
		/// <summary>
		/// Only optional values that are present are copied; absent ones leave the builder fields
		/// null.
		/// </summary>
		public Builder(OraCompressionClause origin = null)
			: base(origin)
		{
			if (origin != null)
			{
				if (origin.EnabledDisabled.HasValue)
				{
					this.enabledDisabled = origin.EnabledDisabled.Value;
				}
				if (origin.CompressionOption.HasValue)
				{
					this.compressionOption = origin.CompressionOption.Value;
				}

			}
		}

		public override int TypeId
		{
			get { return OraConstants.CompressionClause; }
		}

		private SqlEnabledDisabledKeyword enabledDisabled;

		public SqlEnabledDisabledKeyword EnabledDisabled
		{
			get
			{
				return enabledDisabled;
			}
			// No null check here, unlike required members, since both children are optional.
			set
			{
				enabledDisabled = value;
				this.SetModified();
			}
		}
		private OraCriticalHighLowMediumNoneKeyword compressionOption;

		public OraCriticalHighLowMediumNoneKeyword CompressionOption
		{
			get
			{
				return compressionOption;
			}
			set
			{
				compressionOption = value;
				this.SetModified();
			}
		}

		/// <summary>
		/// This builder has no Compression property. With an origin, Copy keeps the origin's
		/// Compression. Without one, OraEmit.Instance.CompressionClause gets only the two optional
		/// keywords and the builder's Comments.
		/// </summary>
		protected override OraCompressionClause BuildImpl()
		{
			if (Origin != null)
			{
				return Origin.Copy(
					enabledDisabled, compressionOption, this.CopyTrackerToken
					);
			}
			try
			{
				return OraEmit.Instance.CompressionClause(
				enabledDisabled, compressionOption
				, this.Comments
				);
			}
			catch (ArgumentNullException e)
			{
				// An ArgumentNullException from creation is rethrown as the exception
				// GetMissingMemberException returns.
				throw GetMissingMemberException(e);
			}
		}
	}
	#endregion // Builder
	/// <summary>
	/// Returned by Serializer.Key; it differs from the constants of the other node classes here.
	/// </summary>
	private const long uniqueKey = 639276723778556517L;
}// class OraCompressionClause
}
