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

	public partial class SfDcmViewColumns : SfDcmSignature
{
	/// <summary>
	/// Name of this node.
	/// </summary>
	public const string NodeName = "DcmViewColumns";
	
	/// <summary>
	/// Builds a <see cref="SfDcmViewColumns"/> node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : Zenletia.Common.AST.CompoundBuilder<SfDcmViewColumns>
	{
		/// <summary>
		/// Initializes a new instance of the <c>Builder</c> class copying the
		/// of another <see cref="SfDcmViewColumns"/> node.
		/// </summary>
		/// <param name="origin">Compound object this builder is based on.</param>
		public Builder(SfDcmViewColumns origin = null)
			: base(origin)
		{
			if (origin != null)
			{
				// Seeds only the plain field; the sequence builder stays null until ColumnsBuilder
				// is first read.
				columns = origin.Columns;
			}
		}
	
		/// <inheritdoc/>
		public override int TypeId
		{
			get
			{
				return SfConstants.DcmViewColumns;
			}
		}
		
		private Zenletia.Common.AST.Sequence<SfDcmViewColumn, SqlComma> columns;
		
		private 
		Zenletia.Common.AST.SequenceBuilder
		<
			SfDcmViewColumn, SqlComma> 
		columnsBuilder;
		/// <summary>
		/// Gets a builder based on the <see cref="Columns"/> property.
		/// </summary>
		/// <remarks>If the property has not being set yet, it returns a new builder object.</remarks>
		public 
		Zenletia.Common.AST.SequenceBuilder
		<
			SfDcmViewColumn, SqlComma> 
		ColumnsBuilder
		{
			get 
			{
				// Created lazily from the current Columns. Once it exists, BuildImpl takes its
				// result in preference to the columns field.
				return columnsBuilder ?? (columnsBuilder = CreateSequenceBuilder(columns));
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="Columns"/> member of <see cref="SfDcmViewColumns"/> that this builder represents.
		/// </summary>
		/// <value>
		/// <see cref="Columns"/> member of <see cref="SfDcmViewColumns"/> that this builder represents.
		/// </value>
		public Zenletia.Common.AST.Sequence
		<
			SfDcmViewColumn, SqlComma> 
		Columns
		{
			get 
			{
				return columns;
			}
			set 
			{
				columns = value;
				SetModified();
				// Dropping the builder makes BuildImpl use the value just set. Otherwise the older
				// builder content would win.
				columnsBuilder = null;
			}
		}
		
		/// <inheritdoc/>
		protected override SfDcmViewColumns BuildImpl()
		{
			if (Origin != null)
			{
				// Rebuilding from an origin keeps its Lpar and Rpar; only Columns can differ.
				return Origin.Copy(
					  columnsBuilder?.Build() ?? columns 
					, CopyTrackerToken
				);
			}

			try
			{
				// A null member makes the emitter throw ArgumentNullException. It is rethrown
				// below as a missing-member error for the builder.
				return SfEmit.Instance.DcmViewColumns(
					columnsBuilder?.Build() ?? columns 
					, Comments
				);
			}
			catch (ArgumentNullException ex)
			{
				throw GetMissingMemberException(ex);
			}
		}
	}
	
	/// <summary>
	/// Provides methods and properties that build and factories to construct a <see cref="SfDcmViewColumns"/> node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<SfDcmViewColumns, Builder>
	{
		protected override SfDcmViewColumns CreateErrorNode(ref LocationInfo location)
		{
			return new SfDcmViewColumns(ref location);
		}

		protected override SfDcmViewColumns CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new SfDcmViewColumns(text);
		}
		
		public override Builder CreateBuilder(SfDcmViewColumns node)
		{
			return new Builder(node);
		}
	}

	/// <summary>
	/// Represents the singleton instance used to construct a <see cref="SfDcmViewColumns"/> node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static Factory<SfDcmViewColumns, Builder> Factory 
	{
		get
		{
			return factory ?? (factory = new NodeFactory());
		}
	}
	private static NodeFactory factory;

	/// <summary>
	/// MemberValidation either throws or returns true, so lpar always passes through. Calling it
	/// here checks all members before the base constructor runs. The trailing 0 selects the
	/// unvalidated overload.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfDcmViewColumns (
		SqlPunctuator lpar, 
		Zenletia.Common.AST.Sequence
		<
			SfDcmViewColumn, SqlComma
		> 
		columns, 
		SqlPunctuator rpar
		) 
		: this 
		(
			MemberValidation
			(
				lpar, 
				columns, 
				rpar
			)
			? lpar 
			: null,
			columns, 
			rpar,
			0
		)
	{
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation
	(
		SqlPunctuator lpar, 
		Zenletia.Common.AST.Sequence
		<
			SfDcmViewColumn, SqlComma
		>
		columns, 
		SqlPunctuator rpar
	) 
	{
		// Names the first null member in declaration order. The name becomes the exception's
		// parameter name.
		string message 
			// IMPORTANT: update with the member name when adding new params!
			= lpar == null ? "Lpar" 
			: columns == null ? "Columns" 
			: rpar == null ? "Rpar" 

			: null;
		if (message != null)
		{
			throw new ArgumentNullException(message, "SfDcmViewColumns must not contain null members.");
		}
		return true;
	}
	
	/// <summary>
	/// The unused filler argument only separates this overload from the validating one. Nothing
	/// here checks for null, so callers must pass non-null members.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SfDcmViewColumns
	(
		SqlPunctuator lpar, 
		Zenletia.Common.AST.Sequence
		<
			SfDcmViewColumn, SqlComma
		> 
		columns, 
		SqlPunctuator rpar,
		int __filler
		)
		: base(0)
	{
		this.Lpar = lpar;
		this.Columns = columns;
		this.Rpar = rpar;
	}

	[ExcludeFromCodeCoverage]
	internal SfDcmViewColumns (
		SqlPunctuator lpar, 
		Zenletia.Common.AST.Sequence
		<
			SfDcmViewColumn, SqlComma
		> 
		columns, 
		SqlPunctuator rpar, 
		ref LocationInfo locationInfo
		) 
		: this 
		(
			ref locationInfo, 
			MemberValidation
			(
				lpar, 
				columns, 
				rpar
			)
			? lpar 
			: null,
			columns, 
			rpar
		)
	{
	} 

	/// <summary>
	/// Passes false as the error flag to the base, so this is a regular node that carries a
	/// location.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SfDcmViewColumns
	(
		ref LocationInfo locationInfo, 
		SqlPunctuator lpar, 
		Zenletia.Common.AST.Sequence
		<
			SfDcmViewColumn, SqlComma
		> 
		columns, 
		SqlPunctuator rpar
		) 
		: base(ref locationInfo, false)
	{
		this.Lpar = lpar;
		this.Columns = columns;
		this.Rpar = rpar;
	}

    [ExcludeFromCodeCoverage]
	protected SfDcmViewColumns(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal SfDcmViewColumns(Sequence<PlainAtom> text) : base(text)
	{
	}

    /// <summary>
    /// Error node with a location only; its members stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
	protected internal SfDcmViewColumns(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	{
	}

    [ExcludeFromCodeCoverage]
	protected SfDcmViewColumns(PlainAtom node) : base(node)
	{
	}

	/// <inheritdoc/>
	[ExcludeFromCodeCoverage]
	protected override int AstType
	{
		get
		{
			return SfConstants.DcmViewColumns;
		}
	}

	/// <summary>
	/// Represents a lpar node.
	/// </summary>
	public readonly 
	SqlPunctuator 
	Lpar;

	/// <summary>
	/// Represents a columns node.
	/// </summary>
	public readonly 
	Zenletia.Common.AST.Sequence
	<
		SfDcmViewColumn, SqlComma
	> 
	Columns;

	/// <summary>
	/// Represents a rpar node.
	/// </summary>
	public readonly 
	SqlPunctuator 
	Rpar;
	/// <inheritdoc/>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Slot indexes follow source order: open paren, columns, close paren. Keep this in step
		// with SlotCount.
		switch (index)
		{
			case 0: return slot.Fill(Lpar); 
			// The sequence fills the slot itself, together with its comma separators.
			case 1: return Columns.Fill(ref slot);
			case 2: return slot.Fill(Rpar); 

			default: throw new ArgumentException("Index out of bounds");
		}
	}

	/// <inheritdoc/>
	[ExcludeFromCodeCoverage]
	protected override int SlotCount
	{
		get
		{
			return 3;
		}
	}

	/// <summary>
	/// Creates a new node replacing some of the children of this one.
	/// </summary>
	/// <remarks>If a parameter is null, the current value should be kept.</remarks>
	/// <returns>A new copy of the current node.</returns>
	[ExcludeFromCodeCoverage]
	public SfDcmViewColumns Copy(
		  Zenletia.Common.AST.Sequence
		<
			SfDcmViewColumn, SqlComma
		> 
		columns = null
		, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
	)
	{
		// The parentheses always come from this node; a null columns argument keeps the current
		// list.
		var result = SfEmit.Instance.CreateDcmViewColumns(
			Lpar,  
			columns ?? this.Columns,  
			Rpar
		);
		
		TrackCopy(result, trackerTokenSource);
		return result;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		// Each child goes through the replacer in slot order, and the result is a new node.
		return SfEmit.Instance.CreateDcmViewColumns(
			ctx.Apply
			<SqlPunctuator>(
				Lpar
			),
			ctx.Apply
			<SfDcmViewColumn, SqlComma>(
				Columns
			),
			ctx.Apply
			<SqlPunctuator>(
				Rpar
			)
		);
	}

	private const long uniqueKey = 639300328274254318L;

	/// <summary>
	/// Exported through MEF so the composition container can discover this serializer.
	/// </summary>
	[Export(typeof(ISerializerDelegate))]
	[ExcludeFromCodeCoverage]
	internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SfDcmViewColumns>
	{
		public override long Key
		{
			get { return SfDcmViewColumns.uniqueKey; }
		}

		protected override void WriteChildren(SfDcmViewColumns node, SerializerContext ctx)
		{
			// The write order must match the read order in CreateObject.
			ctx.Write(node.Lpar);
			SequenceExt.Serialize(node.Columns, ctx);
			ctx.Write(node.Rpar);

		}

		protected override SfDcmViewColumns CreateObject(SerializerContext ctx)
		{
			// Uses the filler constructor, so deserialized members are not null-checked and get no
			// location.
			return new SfDcmViewColumns(
				(SqlPunctuator)ctx.Read(),
				Zenletia.Common.AST.Sequence<SfDcmViewColumn, SqlComma>.Read(ctx),
				(SqlPunctuator)ctx.Read(),
				0
			);
		}
	}

}
