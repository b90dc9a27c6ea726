/*
 * Defines an Oracle SQL AST node for identity sequence options: an optional opening parenthesis, a
 * sequence of common sequence-generator options, and an optional closing parenthesis. Only the
 * options sequence is required. The internal constructors reject a null sequence before storing
 * the three members, and the parentheses are held as Option values that may be empty. Generic tree
 * code reads the members as slots 0 to 2, and the serializer writes and reads them in that order.
 * Copy and the Builder describe each parenthesis with a nullable bool that keeps, adds or removes
 * it.
 */
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast;
/*
 OraIdentitySequenceOptions: SYMBOL"("? OraCommonSequenceOption+ SYMBOL")"?
*/
public class OraIdentitySequenceOptions : OraCompound {
	public readonly Zenletia.Common.AST.Option<SqlPunctuator> Lpar;
	public readonly Zenletia.Common.AST.Sequence<ISqlCommonSequenceGeneratorOption> CommonSequenceOption;
	public readonly Zenletia.Common.AST.Option<SqlPunctuator> Rpar;

	/// <summary>
	/// Only CommonSequenceOption is checked; the parenthesis Options are passed through without a
	/// null test.
	/// </summary>
	[ExcludeFromCodeCoverage]
	static bool MemberValidation(Zenletia.Common.AST.Sequence<ISqlCommonSequenceGeneratorOption> commonSequenceOption)
    {
		string memberName = commonSequenceOption is null ? nameof(CommonSequenceOption) : null;
		if (memberName is not null)
			throw new System.ArgumentNullException(memberName, "OraIdentitySequenceOptions must not contain null members.");
		return true;
	}

	/// <summary>
	/// Validation runs inside the chained call and either returns true or throws, so lpar is
	/// forwarded unchanged whenever the sequence is non-null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal OraIdentitySequenceOptions(Zenletia.Common.AST.Option<SqlPunctuator> lpar, Zenletia.Common.AST.Sequence<ISqlCommonSequenceGeneratorOption> commonSequenceOption, Zenletia.Common.AST.Option<SqlPunctuator> rpar) : this(MemberValidation(commonSequenceOption) ? lpar : default, commonSequenceOption, rpar, 0) { }

	[ExcludeFromCodeCoverage]
	internal OraIdentitySequenceOptions(Zenletia.Common.AST.Option<SqlPunctuator> lpar, Zenletia.Common.AST.Sequence<ISqlCommonSequenceGeneratorOption> commonSequenceOption, Zenletia.Common.AST.Option<SqlPunctuator> rpar, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(commonSequenceOption) ? lpar : default, commonSequenceOption, rpar) { }

	/// <summary>
	/// Stores the members without validation. The int only selects this overload, which the
	/// serializer uses.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected OraIdentitySequenceOptions(Zenletia.Common.AST.Option<SqlPunctuator> lpar, Zenletia.Common.AST.Sequence<ISqlCommonSequenceGeneratorOption> commonSequenceOption, Zenletia.Common.AST.Option<SqlPunctuator> rpar, int __filler) : base(0) {
		this.Lpar = lpar;
		this.CommonSequenceOption = commonSequenceOption;
		this.Rpar = rpar;
    }

	[ExcludeFromCodeCoverage]
	protected OraIdentitySequenceOptions(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Option<SqlPunctuator> lpar, Zenletia.Common.AST.Sequence<ISqlCommonSequenceGeneratorOption> commonSequenceOption, Zenletia.Common.AST.Option<SqlPunctuator> rpar) :
		base( ref locationInfo, false) {
		this.Lpar = lpar;
		this.CommonSequenceOption = commonSequenceOption;
		this.Rpar = rpar;
	}

	[ExcludeFromCodeCoverage]
	protected OraIdentitySequenceOptions(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) :
		base( ref locationInfo, isError) { }

	[ExcludeFromCodeCoverage]
	protected internal OraIdentitySequenceOptions(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) { }

	[ExcludeFromCodeCoverage]
	protected internal OraIdentitySequenceOptions(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) { }

	[ExcludeFromCodeCoverage]
	protected OraIdentitySequenceOptions(Zenletia.Common.AST.PlainAtom node) : base(node) { }
	
	public const string NodeName = "IdentitySequenceOptions";

	const long uniqueKey = 639276723778644152L;

	[ExcludeFromCodeCoverage]
	protected override int AstType => OraConstants.IdentitySequenceOptions;

	/// <summary>
	/// Option and Sequence fill the slot themselves and return the int result; indexes outside 0 to
	/// 2 throw.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) => index switch {
		0 => this.Lpar.Fill( ref slot),
		1 => this.CommonSequenceOption.Fill( ref slot),
		2 => this.Rpar.Fill( ref slot),
		_ => throw new System.ArgumentException("Index out of bounds")
	};

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 3;

	static NodeFactory factory;
	[ExcludeFromCodeCoverage]
	public static Zenletia.Common.AST.Factory<OraIdentitySequenceOptions, Builder> Factory => OraIdentitySequenceOptions.factory ??= new NodeFactory();
	
	/// <summary>
	/// Each argument left null keeps this node's member. For a parenthesis, true inserts a fresh
	/// punctuator and false empties it. For example, Copy(lpar: false) yields a node with no
	/// opening parenthesis, the same options and the same Rpar.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraIdentitySequenceOptions Copy(bool? lpar = null, Zenletia.Common.AST.Sequence<ISqlCommonSequenceGeneratorOption> commonSequenceOption = null, bool? rpar = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var copy = OraEmit.Instance.CreateIdentitySequenceOptions(
			lpar is null ? this.Lpar : lpar.Value ? (Zenletia.Common.AST.Option<SqlPunctuator>) (SqlPunctuator) AnsiSql.AST.Punctuator.Lpar : Zenletia.Common.AST.Option.Empty,
			commonSequenceOption ?? this.CommonSequenceOption,
			rpar is null ? this.Rpar : rpar.Value ? (Zenletia.Common.AST.Option<SqlPunctuator>) (SqlPunctuator) AnsiSql.AST.Punctuator.Rpar : Zenletia.Common.AST.Option.Empty
		);
		this.TrackCopy( copy, trackerTokenSource);
		return copy;
	}

	[ExcludeFromCodeCoverage]
	protected override Zenletia.Common.AST.Compound Replace( Zenletia.Common.Tools.ReplacerContext ctx) =>
		OraEmit.Instance.CreateIdentitySequenceOptions(
			ctx.Apply( Lpar),
			ctx.Apply( CommonSequenceOption),
			ctx.Apply( Rpar)
		);

	[ExcludeFromCodeCoverage]
	class NodeFactory : Zenletia.Common.AST.Factory<OraIdentitySequenceOptions, Builder>
	{
		protected override OraIdentitySequenceOptions CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) =>
			new OraIdentitySequenceOptions( ref location);

		protected override OraIdentitySequenceOptions CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) =>
			new OraIdentitySequenceOptions( text);

		public override OraIdentitySequenceOptions.Builder CreateBuilder(OraIdentitySequenceOptions node) =>
			new Builder( node);
	}

	[ExcludeFromCodeCoverage]
	[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraIdentitySequenceOptions>
	{	
		public override long Key => uniqueKey;

		protected override void WriteChildren(OraIdentitySequenceOptions node, Zenletia.Common.Serialization.SerializerContext ctx)
		{
			// The write order here (Lpar, options, Rpar) must match the read order in
			// CreateObject.
			node.Lpar.Serialize( ctx);
			Zenletia.Common.AST.SequenceExt.Serialize( node.CommonSequenceOption, ctx);
			node.Rpar.Serialize( ctx);
		}

		protected override OraIdentitySequenceOptions CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
		{
			// C# evaluates these arguments left to right, so the three reads consume values in the
			// order WriteChildren wrote them.
			return new OraIdentitySequenceOptions( 
				Zenletia.Common.AST.Option<SqlPunctuator>.Read( ctx),
				Zenletia.Common.AST.Sequence<ISqlCommonSequenceGeneratorOption>.Read( ctx),
				Zenletia.Common.AST.Option<SqlPunctuator>.Read( ctx)
			, 0);

		}
	}

	[ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<OraIdentitySequenceOptions>
	{
		/// <summary>
		/// The parenthesis state follows Copy's convention: null keeps the origin's value, true
		/// adds, false removes. The options are held either as a plain sequence or, once requested,
		/// through a sequence builder that takes precedence at build time.
		/// </summary>
		bool? lpar;
		Zenletia.Common.AST.Sequence<ISqlCommonSequenceGeneratorOption> commonSequenceOption;
		Zenletia.Common.AST.SequenceBuilder<ISqlCommonSequenceGeneratorOption> commonSequenceOptionBuilder;
		bool? rpar; 

		public Builder(OraIdentitySequenceOptions origin = null) : base(origin) {
			if (origin != null ) {
				// A present parenthesis maps to true and an absent one to null rather than false.
				// Null then keeps the origin's empty Option when copying.
				this.lpar = origin.Lpar.HasValue ? true : null;
				commonSequenceOption = origin.CommonSequenceOption;
				this.rpar = origin.Rpar.HasValue ? true : null;
		}		}

		public override int TypeId => OraConstants.IdentitySequenceOptions;

		public bool? Lpar {
			get => this.lpar;
			set {
				this.lpar = value;
				this.SetModified();
			}
		}

		/// <summary>
		/// Created lazily from the current sequence on first access, so later edits through it
		/// start from that sequence.
		/// </summary>
		public Zenletia.Common.AST.SequenceBuilder<ISqlCommonSequenceGeneratorOption> CommonSequenceOptionBuilder => 
			this.commonSequenceOptionBuilder ??= this.CreateSequenceBuilder( this.commonSequenceOption); 

		public Zenletia.Common.AST.Sequence<ISqlCommonSequenceGeneratorOption> CommonSequenceOption {
			get => this.commonSequenceOption;
			set {
				this.commonSequenceOption = value;
				this.SetModified();
				// Dropping the builder makes the assigned sequence the one BuildImpl uses,
				// discarding any edits made through the old builder.
				commonSequenceOptionBuilder = null;
			}
		}

		public bool? Rpar {
			get => this.rpar;
			set {
				this.rpar = value;
				this.SetModified();
			}
		}

        /// <summary>
        /// With an origin, the node is copied using the builder's state. The sequence built by
        /// commonSequenceOptionBuilder, if one was created, wins over the plain field.
        /// </summary>
        protected override OraIdentitySequenceOptions BuildImpl() => this.Origin is not null ?
			this.Origin.Copy( this.lpar, commonSequenceOptionBuilder?.Build() ?? commonSequenceOption, this.rpar, trackerTokenSource: CopyTrackerToken ) :
			this.CreateNode();

		OraIdentitySequenceOptions CreateNode()
		{
			try
			{
				// Without an origin, a null lpar or rpar is handed to OraEmit as is. Any
				// ArgumentNullException is turned into the builder's missing-member exception.
				return OraEmit.Instance.IdentitySequenceOptions(lpar : this.lpar, commonSequenceOption: commonSequenceOptionBuilder?.Build() ?? commonSequenceOption, rpar : this.rpar, comments: this.Comments);
			}
			catch (System.ArgumentNullException ex)
			{
				throw this.GetMissingMemberException(ex);
			}
		}

		
	}
}
