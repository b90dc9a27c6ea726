/*
 * Models a column-definition option made of a keyword followed by an encoding keyword, as an
 * immutable syntax node. It follows the same pattern as the other Vt compounds: validating
 * constructors, unchecked constructors for serialization, error-node constructors and slot
 * traversal. Copy and the Builder can change only EncodingType; Encoding is always taken from the
 * existing node. Replace, by contrast, applies the replacer to both children.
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

/// <summary>Representation of VtEncodingClause.</summary>
public class VtEncodingClause : VtCompound, ISqlColumnDefinitionOption {
	public readonly VtKeyword Encoding;
	/// <summary>
	/// The chosen encoding; the only member the Builder and Copy let a caller change.
	/// </summary>
	public readonly VtEncodingKeyword EncodingType;

	public const string NodeName = "EncodingClause";
	private static NodeFactory factory;
	private const long uniqueKey = 639276723730768090L;

	/// <summary>
	/// MemberValidation throws when Encoding or EncodingType is null, checking them in that order.
	/// Otherwise it returns true, so the ternary always forwards encoding as given.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal VtEncodingClause(VtKeyword encoding, VtEncodingKeyword encodingType) : this(MemberValidation(encoding, encodingType) ? encoding: default, encodingType, 0 ) {
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(VtKeyword encoding, VtEncodingKeyword encodingType) {
		if(encoding == null) {
			throw new ArgumentNullException("Encoding", "VtEncodingClause must not contain null members.");
		}
		if(encodingType == null) {
			throw new ArgumentNullException("EncodingType", "VtEncodingClause must not contain null members.");
		}
		return true;
	}

	/// <summary>
	/// The unused int separates this unchecked overload from the validating one;
	/// Serializer.CreateObject relies on it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected VtEncodingClause(VtKeyword encoding, VtEncodingKeyword encodingType, int __filler) : base( 0 ) {
		this.Encoding = encoding;
		this.EncodingType = encodingType;
	}

	[ExcludeFromCodeCoverage]
	internal VtEncodingClause(VtKeyword encoding, VtEncodingKeyword encodingType, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(encoding, encodingType) ? encoding : default, encodingType) {
	}

	[ExcludeFromCodeCoverage]
	protected VtEncodingClause(ref LocationInfo locationInfo, VtKeyword encoding, VtEncodingKeyword encodingType) : base(ref locationInfo, false) {
		this.Encoding = encoding;
		this.EncodingType = encodingType;
	}

	[ExcludeFromCodeCoverage]
	protected VtEncodingClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
	}

	[ExcludeFromCodeCoverage]
	protected internal VtEncodingClause(Sequence<PlainAtom> text) : base(text) {
	}

	[ExcludeFromCodeCoverage]
	protected internal VtEncodingClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
	}

	[ExcludeFromCodeCoverage]
	protected VtEncodingClause(PlainAtom node) : base(node) {
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => VtConstants.EncodingClause;

	/// <summary>
	/// Index 0 is Encoding and 1 is EncodingType, matching SlotCount 2; any other index throws.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot) {
		if(index == 0) {
			return  slot.Fill(this.Encoding);
		}
		if(index == 1) {
			return  slot.Fill(this.EncodingType);
		}
		throw new ArgumentException("Index out of bounds");
	}
	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 2;

	[ExcludeFromCodeCoverage]
	public static Factory<VtEncodingClause, VtEncodingClause.Builder> Factory => factory ??= new NodeFactory();

	/// <summary>
	/// A null encodingType keeps the current one, so Copy() with no arguments gives a new node with
	/// both children and records it through TrackCopy.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtEncodingClause Copy(VtEncodingKeyword encodingType = null, ICopyTrackerTokenSource trackerTokenSource = null) {
	var result = VtEmit.Instance.CreateEncodingClause(this.Encoding, (encodingType == null ? this.EncodingType : encodingType));
		this.TrackCopy(result, trackerTokenSource);
		return result;
	}

	/// <summary>
	/// Both children pass through ctx.Apply, and the results build a new node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) {
	return VtEmit.Instance.CreateEncodingClause(
			ctx.Apply(this.Encoding),
			ctx.Apply(this.EncodingType)
		);
	}

	/// <summary>A factory to create instances of VtEncodingClause.</summary>
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<VtEncodingClause, VtEncodingClause.Builder> {
		protected override VtEncodingClause CreateErrorNode(ref LocationInfo location) {
			return new VtEncodingClause(ref location);
		}

		protected override VtEncodingClause CreateErrorNode(Sequence<PlainAtom> text) {
			return new VtEncodingClause(text);
		}

		public override VtEncodingClause.Builder CreateBuilder(VtEncodingClause node) {
			return new VtEncodingClause.Builder(node);
		}
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<VtEncodingClause> {
		public override long Key => VtEncodingClause.uniqueKey;

		/// <summary>
		/// Encoding is written before EncodingType, the same order CreateObject reads and casts
		/// them back.
		/// </summary>
		protected override void WriteChildren(VtEncodingClause node, SerializerContext ctx) {
			ctx.Write(node.Encoding);
			ctx.Write(node.EncodingType);
		}

		protected override VtEncodingClause CreateObject(SerializerContext ctx) {
			return new VtEncodingClause((VtKeyword)ctx.Read(), (VtEncodingKeyword)ctx.Read(), 0);
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<VtEncodingClause> {
		private VtEncodingKeyword encodingType;
		public Builder(VtEncodingClause origin = default) : base(origin) {
			if(origin != null) {
				this.encodingType = origin.EncodingType;
			}
		}
		public override int TypeId => VtConstants.EncodingClause;

		public VtEncodingKeyword EncodingType {
			get => this.encodingType;
			// Null is rejected only without an Origin. With an Origin, null flows into Copy, which
			// falls back to the origin's EncodingType.
			set {
				if(this.Origin == null && value == null) {
					throw new System.ArgumentNullException(nameof(value), "EncodingType value can't be null.");
				}
				this.encodingType = value;
				this.SetModified();
			}
		}
		/// <summary>
		/// With an Origin, Copy reuses its Encoding keyword; without one, only the encoding type
		/// and Comments are passed to VtEmit.
		/// </summary>
		protected override VtEncodingClause BuildImpl() {
			if(this.Origin != null) {
				return this.Origin.Copy(encodingType: this.encodingType, this.CopyTrackerToken);
			}
			// An ArgumentNullException from VtEmit, raised when EncodingType was never set, is
			// rethrown via GetMissingMemberException.
			try {
				return VtEmit.Instance.EncodingClause(encodingType: this.encodingType, this.Comments);
			} catch(System.ArgumentNullException ane) {
				throw GetMissingMemberException(ane);
			}
		}
	}
} /* VtEncodingClause */
