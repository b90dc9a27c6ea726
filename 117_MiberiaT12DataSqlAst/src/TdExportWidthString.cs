/*
 * Defines the syntax node for an export width given as a name, holding a single SqlName child
 * called String. Nodes come from the validating internal constructors, the builder, the
 * serializer, or the emitter calls in Copy and Replace. GetSlot and SlotCount expose the one child
 * by index. Error nodes carry no child and are made by the nested factory from a location or a run
 * of plain atoms. The serializer writes and reads that child in matching order, and the builder
 * either copies an existing node or asks the emitter for a new one.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

/// <summary>
/// Represents a ExportWidthString node in a syntax tree.
/// 
/// Rule name: T12String
/// Structure:
///  ( ExportWidthValue )
/// &lt;hr /&gt;
/// Source Sequence:
///  String=SqlName
/// </summary>
public class TdExportWidthString : TdExportWidthValue
{
	/// <summary>
	/// Type code reported to the tree framework; the builder's TypeId returns the same constant, so
	/// the two must stay in step.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return TdConstants.ExportWidthString; } }

	/// <summary>
	/// The only child, assigned once in a constructor; the error constructors never assign it, so
	/// it stays null on error nodes.
	/// </summary>
	public readonly Miberia.AnsiSql.AST.SqlName String;

	public const string NodeName = "ExportWidthString";

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
	{
		// Slot 0 is the String child; any other index, negatives included, throws, which keeps
		// this in line with a SlotCount of 1.
		if (index == 0)
		{
			return slot.Fill(String);
		}
		else throw new System.ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 1; } }

	/// <summary>
	/// Validation runs inside the chained call: MemberValidation either throws for a null argument
	/// or returns true, so the conditional always passes the argument on unchanged.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdExportWidthString(Miberia.AnsiSql.AST.SqlName @string) :
		this(MemberValidation(@string) ? @string : null, 0)
	{ }

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(Miberia.AnsiSql.AST.SqlName @string)
	{
		var memberName = (object)@string == null ? "String" : null;
		if (memberName != null) 
		{
			throw new System.ArgumentNullException(memberName, "TdExportWidthString must not contain null members.");
		}
		else return true;
	}

	/// <summary>
	/// The unused int only separates this signature from the validating one; it skips the null
	/// check and is the constructor the serializer uses.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdExportWidthString(Miberia.AnsiSql.AST.SqlName @string, int __filler)
		: base(0)
	{
		this.String = @string;
	}

	/// <summary>
	/// Same validation step as above, then records the source location on a node marked as not in
	/// error.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdExportWidthString(Miberia.AnsiSql.AST.SqlName @string, ref Zenletia.Common.AST.LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(@string) ? @string : null)
	{ }

	[ExcludeFromCodeCoverage]
	protected TdExportWidthString(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlName @string)
		: base(ref locationInfo, false)
	{
		this.String = @string;
	}

	[ExcludeFromCodeCoverage]
	protected TdExportWidthString(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal TdExportWidthString(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
		: base(text)
	{ }

	/// <summary>
	/// A location-only node is always marked as an error; the factory uses this for error nodes
	/// that have no child.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal TdExportWidthString(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected TdExportWidthString(Zenletia.Common.AST.PlainAtom node) : base(node)
	{
	}

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Zenletia.Common.AST.Factory<TdExportWidthString, TdExportWidthString.Builder>
	{
		protected override TdExportWidthString CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
		{
			return new TdExportWidthString(ref location);
		}

		protected override TdExportWidthString CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
		{
			return new TdExportWidthString(text);
		}

		public override TdExportWidthString.Builder CreateBuilder(TdExportWidthString node)
		{
			return new TdExportWidthString.Builder(node);
		}
	}


	[ExcludeFromCodeCoverage]
	public static Zenletia.Common.AST.Factory<TdExportWidthString, TdExportWidthString.Builder> Factory
	{
		// The factory is created on first access and then reused from the static field below.
		get { return factory ?? (factory = new NodeFactory()); }
	}

	private static NodeFactory factory;

	#region Serializer
	/// <summary>
	/// Returned as the serializer Key to identify this node type in serialized data.
	/// </summary>
	private const long uniqueKey = 639276723624420378L;

	[ExcludeFromCodeCoverage]
	[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdExportWidthString>
	{
		public override long Key { get { return TdExportWidthString.uniqueKey; } }

		protected override void WriteChildren(TdExportWidthString node, Zenletia.Common.Serialization.SerializerContext ctx)
		{
			// Write order must match the read order in CreateObject.
			ctx.Write(node.String);
		}

		protected override TdExportWidthString CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
		{
			// Goes through the unvalidated constructor, so a null read here is stored without an
			// exception.
			return new TdExportWidthString((Miberia.AnsiSql.AST.SqlName)ctx.Read(), 0);
		}
	}

	#endregion


	[ExcludeFromCodeCoverage]
	public TdExportWidthString Copy(Miberia.AnsiSql.AST.SqlName @string = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		// A null argument means keep the current child, so Copy cannot clear String; TrackCopy
		// then links the new node to this one through the optional token source.
		var retValue = TdEmit.Instance.CreateExportWidthString(@string ?? this.String);
		this.TrackCopy(retValue, trackerTokenSource);
		return retValue;
	}

	[ExcludeFromCodeCoverage]
	protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
	{
		// Builds a new node from whatever the replacer context returns for the child.
		return TdEmit.Instance.CreateExportWidthString(ctx.Apply(this.String));
	}

	/// <summary>
	/// Builds a <see cref="TdExportWidthString" /> instance.
	///	If the instance is built from an existing node, it will function as a copy constructor.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : Zenletia.Common.AST.CompoundBuilder<TdExportWidthString>
	{
		public Builder(TdExportWidthString origin = null) : base(origin)
		{
			if (origin != null)
			{
				// Seeds the member from the origin so a builder left untouched reproduces the
				// origin's child.
				@string.Value = origin.String;
			}
		}

		public override int TypeId => TdConstants.ExportWidthString;

		/// <summary> Represents the Builder value of node member String</summary>
		public Miberia.AnsiSql.AST.SqlName String
		{
			get { return @string.Value; }
			// Null is rejected at assignment rather than at build time.
			set { @string.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "String value can't be null."), this); }
		}

		public TBuilder GetStringBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
			where TNode : Miberia.AnsiSql.AST.SqlName
			where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
		{
			return GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref @string);
		}

		public void SetStringBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
			where TNode : Miberia.AnsiSql.AST.SqlName
		{
			@string.SetBuilder(builder, this);
		}

		public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetStringSlot()
		{
			return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, static builder => ref builder.@string);
		}

		private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> @string;

		protected override TdExportWidthString BuildImpl()
		{
			// With an origin the result is a copy carrying the builder's CopyTrackerToken; without
			// one the emitter creates a fresh node.
			if (Origin != null)
			{
				return Origin.Copy(@string.GetValue(), CopyTrackerToken);
			}
			else
			{
				try
				{
					return TdEmit.Instance.ExportWidthString(@string.GetValue());
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}


	}
}
