/*
 * An immutable syntax-tree node for an OPEN SYMMETRIC KEY statement, holding seven children: four
 * keywords, the key name, a keyword before BY, and the decryption mechanism. The internal
 * constructors check for nulls before storing anything; the protected ones store values unchecked
 * or build error nodes with no children. GetSlot, Serializer and Replace all walk the children in
 * the same fixed order. Copy, Replace and Builder.BuildImpl never mutate a node; they produce new
 * ones through TSqlEmit. Builder can only edit KeyName and DecryptionMechanism, and it keeps the
 * remaining children from its origin node.
 */
namespace Miberia.Transact.Sql.Ast
{
using System;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common;
using static System.FormattableString;
public class TSqlOpenSymmetricKey : SqlStat , ISqlTopLevelStatement , IScriptTopLevelElement , ITSqlAst {

	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int AstType { 
		get {
			return TSqlConstants.OpenSymmetricKey;
	    }
	}

	public const string NodeName = "OpenSymmetricKey";

	public readonly SqlKeyword Open;
	public readonly SqlKeyword Symmetric;
	public readonly SqlKeyword Key;
	public readonly SqlName KeyName;
	public readonly TSqlKeyword Decryption;
	public readonly SqlKeyword By;
	public readonly ITSqlDecryptionMechanism DecryptionMechanism;
	/// <summary>
	/// Every constructor reads this field through a discard, so this type's static initializer,
	/// which reads TSqlLanguageServices.InitToken, has run before any instance exists.
	/// </summary>
	private static readonly global::Zenletia.Common.Nil InitToken = TSqlLanguageServices.InitToken;
	/// <summary>
	/// MemberValidation runs inside the this(...) argument list, so nulls are rejected before the
	/// base constructor runs. It either throws or returns true, so the conditional always passes
	/// open; the trailing 0 selects the unchecked protected overload.
	/// </summary>
	internal TSqlOpenSymmetricKey (SqlKeyword open, SqlKeyword symmetric, SqlKeyword key, SqlName keyName, TSqlKeyword decryption, SqlKeyword by, ITSqlDecryptionMechanism decryptionMechanism)
	: 
			this (MemberValidation(open, symmetric, key, keyName, decryption, by, decryptionMechanism)? open: null, symmetric, key, keyName, decryption, by, decryptionMechanism, 0)
	{}
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	static bool MemberValidation(SqlKeyword open, SqlKeyword symmetric, SqlKeyword key, SqlName keyName, TSqlKeyword decryption, SqlKeyword by, ITSqlDecryptionMechanism decryptionMechanism)
	{
		// Only the first null in declaration order is reported: if open and symmetric are set but
		// key and by are both null, the exception names "Key".
		var __localPathVariable = open == null ? "Open" :
					  symmetric == null ? "Symmetric":
					  key == null ? "Key":
					  keyName == null ? "KeyName":
					  decryption == null ? "Decryption":
					  by == null ? "By":
					  decryptionMechanism == null ? "DecryptionMechanism" :
						default(string);
		if (__localPathVariable != null)
		{
			throw new ArgumentNullException(__localPathVariable, "TSqlOpenSymmetricKey must not contain null members.");
		}
		return true;
	}
	/// <summary>
	/// Stores the members without validation; the __filler argument exists only to tell this
	/// overload apart from the checked internal one. Serializer.CreateObject uses it.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TSqlOpenSymmetricKey(SqlKeyword open, SqlKeyword symmetric, SqlKeyword key, SqlName keyName, TSqlKeyword decryption, SqlKeyword by, ITSqlDecryptionMechanism decryptionMechanism, int __filler):
	base (0)
	{
		_ = InitToken;
		Open = open;
		Symmetric = symmetric;
		Key = key;
		KeyName = keyName;
		Decryption = decryption;
		By = by;
		DecryptionMechanism = decryptionMechanism;
	}
	/// <summary>
	/// Same null check as the plain internal constructor, but it hands locationInfo by ref to the
	/// base with isError false.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal TSqlOpenSymmetricKey (SqlKeyword open, SqlKeyword symmetric, SqlKeyword key, SqlName keyName, TSqlKeyword decryption, SqlKeyword by, ITSqlDecryptionMechanism decryptionMechanism, ref LocationInfo locationInfo)
	: 
			this (ref locationInfo, MemberValidation(open, symmetric, key, keyName, decryption, by, decryptionMechanism)? open: null, symmetric, key, keyName, decryption, by, decryptionMechanism)
	{}
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TSqlOpenSymmetricKey(ref LocationInfo locationInfo, SqlKeyword open, SqlKeyword symmetric, SqlKeyword key, SqlName keyName, TSqlKeyword decryption, SqlKeyword by, ITSqlDecryptionMechanism decryptionMechanism):
	base (ref locationInfo, false)
	{
		_ = InitToken;
		Open = open;
		Symmetric = symmetric;
		Key = key;
		KeyName = keyName;
		Decryption = decryption;
		By = by;
		DecryptionMechanism = decryptionMechanism;
	}
	/// <summary>
	/// Leaves all seven child fields null, so callers must not treat the result as a complete
	/// statement.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TSqlOpenSymmetricKey(ref LocationInfo locationInfo, bool isError):
	base (ref locationInfo, isError)
	{
		_ = InitToken;
	}
	/// <summary>
	/// Builds a node from raw text atoms with every child left null; NodeFactory uses it for
	/// text-based error nodes.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal TSqlOpenSymmetricKey(Sequence<PlainAtom> text):
		base (text)
	{
		_ = InitToken;
	}
	/// <summary>
	/// Passes isError true, so a node made here is an error node with null children, as
	/// NodeFactory.CreateErrorNode requires.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal TSqlOpenSymmetricKey(ref LocationInfo locationInfo):
		base (ref locationInfo, true)
	{
		_ = InitToken;
	}
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TSqlOpenSymmetricKey(PlainAtom node):
		base (node)
	{
		_ = InitToken;
	}
	/// <summary>
	/// Must equal the number of cases in GetSlot (indexes 0 to 6) and the number of values
	/// Serializer writes.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int SlotCount {
		get {
			return 7;
		}
	}

	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot) {
		switch (index) 
		{
			case 0:
				return slot.Fill(Open);
			case 1:
				return slot.Fill(Symmetric);
			case 2:
				return slot.Fill(Key);
			case 3:
				return slot.Fill(KeyName);
			case 4:
				return slot.Fill(Decryption);
			case 5:
				return slot.Fill(By);
			case 6:
				return slot.Fill(DecryptionMechanism);
			default:
				throw new ArgumentException("Index out of bounds");
		}
	}

	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public static Factory<TSqlOpenSymmetricKey, Builder> Factory {
		get {
			return factory ?? (factory = new NodeFactory());
		}
	}
	
	static NodeFactory factory;
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	private class NodeFactory:Factory<TSqlOpenSymmetricKey, Builder> 
	{
		protected override TSqlOpenSymmetricKey CreateErrorNode(ref LocationInfo location) {
			return new TSqlOpenSymmetricKey(ref location);
		}
		protected override TSqlOpenSymmetricKey CreateErrorNode (Sequence<PlainAtom> text) {
			return new TSqlOpenSymmetricKey(text);
		}
		public override Builder CreateBuilder(TSqlOpenSymmetricKey node) {
			return new Builder(node);
		}
	}

	/// <summary>
	/// Exported through MEF as an ISerializerDelegate. Key identifies this node type in the
	/// serialized stream, so it must not change while serialized data still exists.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer:Compound.CompoundSerializer<TSqlOpenSymmetricKey> {

		const long uniqueKey = 639276723842396113L;
		public override long Key { get { return uniqueKey; } }
		
		/// <summary>
		/// Write order must match the read order in CreateObject. C# evaluates the constructor
		/// arguments there left to right, so the first value read becomes Open.
		/// </summary>
		protected override void WriteChildren(TSqlOpenSymmetricKey node, SerializerContext ctx)
		{
			ctx.Write(node.Open);
			ctx.Write(node.Symmetric);
			ctx.Write(node.Key);
			ctx.Write(node.KeyName);
			ctx.Write(node.Decryption);
			ctx.Write(node.By);
			ctx.Write(node.DecryptionMechanism);
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override TSqlOpenSymmetricKey CreateObject(SerializerContext ctx) {
			return new TSqlOpenSymmetricKey((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (TSqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (ITSqlDecryptionMechanism)ctx.Read(), 0);
		}
	}

	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public TSqlOpenSymmetricKey Copy (SqlName keyName = null, ITSqlDecryptionMechanism decryptionMechanism = null, ICopyTrackerTokenSource trackerTokenSource = null) {
		var newValue = TSqlEmit.Instance.CreateOpenSymmetricKey(Open, Symmetric, Key, keyName ?? KeyName, Decryption, By, decryptionMechanism ?? DecryptionMechanism);
		this.TrackCopy(newValue, trackerTokenSource);
		return newValue;
	}
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) {
		return TSqlEmit.Instance.CreateOpenSymmetricKey(ctx.Apply(Open), ctx.Apply(Symmetric), ctx.Apply(Key), ctx.Apply(KeyName), ctx.Apply(Decryption), ctx.Apply(By), ctx.Apply(DecryptionMechanism));
	}
	
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public override LanguageServices Services { 
	get {
			return TSqlLanguageServices.Instance;
		}
	}
	
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class Builder:CompoundBuilder<TSqlOpenSymmetricKey> {

		BaseBuilder.Member<SqlName> keyName;
		BaseBuilder.Member<ITSqlDecryptionMechanism> decryptionMechanism;

		/// <summary>
		/// With an origin, both members start from that node's values, so an untouched builder
		/// builds an equivalent node.
		/// </summary>
		public Builder(TSqlOpenSymmetricKey origin = null):base(origin)
		{
			if (origin != null) {
				keyName.Value = origin.KeyName;
				decryptionMechanism.Value = origin.DecryptionMechanism;
			}
		}
		
		public override int TypeId {
			get {
				return TSqlConstants.OpenSymmetricKey;
			}
		}
		
		public Miberia.AnsiSql.AST.SqlName KeyName
		{
			get { return keyName.Value; }
			set { 
				// Null is rejected here, so a member can only become unset if it was never
				// assigned.
				keyName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "KeyName value can't be null."), this); 	
			}
		}

		public TBuilder GetKeyNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref keyName);
		public void SetKeyNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName =>keyName.SetBuilder(builder, this);
		public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetKeyNameSlot() => CreateMemberProxy<TSqlOpenSymmetricKey.Builder, Miberia.AnsiSql.AST.SqlName>(this, _ => ref _.keyName);
		public ITSqlDecryptionMechanism DecryptionMechanism
		{
			get { return decryptionMechanism.Value; }
			set { 
				decryptionMechanism.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DecryptionMechanism value can't be null."), this); 	
			}
		}

		public TBuilder GetDecryptionMechanismBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class,ITSqlDecryptionMechanism where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref decryptionMechanism);
		public void SetDecryptionMechanismBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class,ITSqlDecryptionMechanism =>decryptionMechanism.SetBuilder(builder, this);
		public MemberProxy<ITSqlDecryptionMechanism> GetDecryptionMechanismSlot() => CreateMemberProxy<TSqlOpenSymmetricKey.Builder, ITSqlDecryptionMechanism>(this, _ => ref _.decryptionMechanism);
		/// <summary>
		/// With an origin, Copy keeps the origin's value for any member that reads back null.
		/// Without one, the emitter's ArgumentNullException is turned into a missing-member
		/// exception, so callers learn which builder member was never set.
		/// </summary>
		protected override TSqlOpenSymmetricKey BuildImpl()
		{
			if (Origin != null) {
				return Origin.Copy(keyName.GetValue(), decryptionMechanism.GetValue(), CopyTrackerToken);
			} 
			try {
				return TSqlEmit.Instance.OpenSymmetricKey(keyName.GetValue(), decryptionMechanism.GetValue(), Comments);
			} catch(ArgumentNullException ex) {
				throw GetMissingMemberException(ex);
			}
		}
	}
}
}
