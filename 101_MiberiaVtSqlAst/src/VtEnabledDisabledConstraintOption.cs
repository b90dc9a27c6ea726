/*
 * Models an option node that wraps one enabled/disabled keyword as an immutable syntax node. Valid
 * nodes come from the validating internal constructors. Error nodes come from the nested
 * NodeFactory, built from a location or from raw text. GetSlot exposes the single child to generic
 * traversal. Copy, Replace and the Builder never mutate a node; they build new ones through
 * VtEmit, while the Serializer writes and reads the child.
 */
namespace Miberia.Vt.Sql.Ast;

using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common;
using Miberia.AnsiSql.AST;

/// <summary>Representation of VtEnabledDisabledConstraintOption.</summary>
public class VtEnabledDisabledConstraintOption : VtCompound, ISqlColumnDefinitionOption, ISqlConstraintCharacteristics {
	public readonly Miberia.AnsiSql.AST.SqlEnabledDisabledKeyword EnabledDisabled;

	public const string NodeName = "EnabledDisabledConstraintOption";
	private static NodeFactory factory;
	/// <summary>
	/// Returned as Serializer.Key to tag this node type in serialized data.
	/// </summary>
	private const long uniqueKey = 639276723730763797L;

	/// <summary>
	/// The null check runs inside the constructor initializer because no statement may precede a
	/// chained constructor call. MemberValidation either throws or returns true, so the ternary
	/// always forwards enabledDisabled and default is never taken.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal VtEnabledDisabledConstraintOption(Miberia.AnsiSql.AST.SqlEnabledDisabledKeyword enabledDisabled) : this(MemberValidation(enabledDisabled) ? enabledDisabled: default, 0 ) {
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(Miberia.AnsiSql.AST.SqlEnabledDisabledKeyword enabledDisabled) {
		if(enabledDisabled == null) {
			throw new ArgumentNullException("EnabledDisabled", "VtEnabledDisabledConstraintOption must not contain null members.");
		}
		return true;
	}

	/// <summary>
	/// The unused int only gives this overload a signature distinct from the validating one. It
	/// assigns the child without a null check, and Serializer.CreateObject builds nodes through it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected VtEnabledDisabledConstraintOption(Miberia.AnsiSql.AST.SqlEnabledDisabledKeyword enabledDisabled, int __filler) : base( 0 ) {
		this.EnabledDisabled = enabledDisabled;
	}

	[ExcludeFromCodeCoverage]
	internal VtEnabledDisabledConstraintOption(Miberia.AnsiSql.AST.SqlEnabledDisabledKeyword enabledDisabled, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(enabledDisabled) ? enabledDisabled : default) {
	}

	/// <summary>
	/// Passes false as the error flag to the base, marking a normal node with a source location;
	/// the internal overload above runs the null check first.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected VtEnabledDisabledConstraintOption(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlEnabledDisabledKeyword enabledDisabled) : base(ref locationInfo, false) {
		this.EnabledDisabled = enabledDisabled;
	}

	[ExcludeFromCodeCoverage]
	protected VtEnabledDisabledConstraintOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
	}

	[ExcludeFromCodeCoverage]
	protected internal VtEnabledDisabledConstraintOption(Sequence<PlainAtom> text) : base(text) {
	}

	/// <summary>
	/// Error node built from a location alone: isError is true and EnabledDisabled is never
	/// assigned.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal VtEnabledDisabledConstraintOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
	}

	[ExcludeFromCodeCoverage]
	protected VtEnabledDisabledConstraintOption(PlainAtom node) : base(node) {
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => VtConstants.EnabledDisabledConstraintOption;

	/// <summary>
	/// Slot 0 is the only child, matching SlotCount 1; any other index throws.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot) {
		if(index == 0) {
			return  slot.Fill(this.EnabledDisabled);
		}
		throw new ArgumentException("Index out of bounds");
	}
	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 1;

	[ExcludeFromCodeCoverage]
	public static Factory<VtEnabledDisabledConstraintOption, VtEnabledDisabledConstraintOption.Builder> Factory => factory ??= new NodeFactory();

	/// <summary>
	/// A null argument means keep the current keyword, so the child can't be cleared through Copy.
	/// TrackCopy then links the new node to this one, using the optional token source.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtEnabledDisabledConstraintOption Copy(Miberia.AnsiSql.AST.SqlEnabledDisabledKeyword enabledDisabled = null, ICopyTrackerTokenSource trackerTokenSource = null) {
	var result = VtEmit.Instance.CreateEnabledDisabledConstraintOption((enabledDisabled == null ? this.EnabledDisabled : enabledDisabled));
		this.TrackCopy(result, trackerTokenSource);
		return result;
	}

	/// <summary>
	/// Rewrites the child through ctx.Apply and returns a fresh node, leaving this one unchanged.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) {
	return VtEmit.Instance.CreateEnabledDisabledConstraintOption(
			ctx.Apply(this.EnabledDisabled)
		);
	}

	/// <summary>A factory to create instances of VtEnabledDisabledConstraintOption.</summary>
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<VtEnabledDisabledConstraintOption, VtEnabledDisabledConstraintOption.Builder> {
		protected override VtEnabledDisabledConstraintOption CreateErrorNode(ref LocationInfo location) {
			return new VtEnabledDisabledConstraintOption(ref location);
		}

		protected override VtEnabledDisabledConstraintOption CreateErrorNode(Sequence<PlainAtom> text) {
			return new VtEnabledDisabledConstraintOption(text);
		}

		public override VtEnabledDisabledConstraintOption.Builder CreateBuilder(VtEnabledDisabledConstraintOption node) {
			return new VtEnabledDisabledConstraintOption.Builder(node);
		}
	}

	/// <summary>
	/// The Export attribute lets MEF composition discover this class as an ISerializerDelegate.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<VtEnabledDisabledConstraintOption> {
		public override long Key => VtEnabledDisabledConstraintOption.uniqueKey;

		protected override void WriteChildren(VtEnabledDisabledConstraintOption node, SerializerContext ctx) {
			ctx.Write(node.EnabledDisabled);
		}

		protected override VtEnabledDisabledConstraintOption CreateObject(SerializerContext ctx) {
			return new VtEnabledDisabledConstraintOption((Miberia.AnsiSql.AST.SqlEnabledDisabledKeyword)ctx.Read(), 0);
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<VtEnabledDisabledConstraintOption> {
		private Miberia.AnsiSql.AST.SqlEnabledDisabledKeyword enabledDisabled;
		public Builder(VtEnabledDisabledConstraintOption origin = default) : base(origin) {
			if(origin != null) {
				this.enabledDisabled = origin.EnabledDisabled;
			}
		}
		public override int TypeId => VtConstants.EnabledDisabledConstraintOption;

		public Miberia.AnsiSql.AST.SqlEnabledDisabledKeyword EnabledDisabled {
			get => this.enabledDisabled;
			// Null is refused only when there is no Origin. With an Origin, a null value reaches
			// Copy in BuildImpl, which then keeps the origin's keyword. So an origin holding
			// keyword K plus a null assignment builds a node holding K again.
			set {
				if(this.Origin == null && value == null) {
					throw new System.ArgumentNullException(nameof(value), "EnabledDisabled value can't be null.");
				}
				this.enabledDisabled = value;
				this.SetModified();
			}
		}
		protected override VtEnabledDisabledConstraintOption BuildImpl() {
			if(this.Origin != null) {
				return this.Origin.Copy(enabledDisabled: this.enabledDisabled, this.CopyTrackerToken);
			}
			// A keyword never set stays null here, and the resulting ArgumentNullException is
			// rethrown as the exception built by GetMissingMemberException.
			try {
				return VtEmit.Instance.EnabledDisabledConstraintOption(this.enabledDisabled);
			} catch(System.ArgumentNullException ane) {
				throw GetMissingMemberException(ane);
			}
		}
	}
} /* VtEnabledDisabledConstraintOption */
