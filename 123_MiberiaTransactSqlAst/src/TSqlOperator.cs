using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.Serialization;
using static Miberia.Transact.Sql.Ast.TSqlConstants;

namespace Miberia.Transact.Sql.Ast;
using static OperatorExt;

using Miberia.AnsiSql.AST;

/// <summary>
///	Node class <c>TSqlOperator</c> that corresponds to the category Operator. 
///	Atom nodes are always terminals.
/// </summary>
/// <remarks>
///	<para>
///	The node kind is stored in the field <c>kind</c> and exposed by the member
///	<c>IntKind</c> that is of type <c> int</c>. The preferable way to get the kind
///	is by using the property <c>Kind</c> that is of type
///	<c> Operator</c>
///	</para><para>
///	Any operation that sets the field <c>kind</c> also updates the member <c>IntKind</c>.
///	</para>
///	<para>
///	The operator <c> TSqlOperator</c> with
///	an expression of type <c> Operator</c> will create
///	a node.
///	</para>
/// </remarks>
public class TSqlOperator : SqlAtom
{
	private static readonly Zenletia.Common.Nil InitToken;

	private static readonly int nodeIndex;

	/// <summary>
	/// Stored as ushort, so a kind above 65535 would not survive SetKind.
	/// </summary>
	private ushort kind;

	private const long uniqueKey = 639276723842743805L;

	static TSqlOperator()
	{
		// Read in the static constructor so the language services are initialized before any
		// operator node is created.
		InitToken = TSqlLanguageServices.InitToken;
		// Each atom class takes its own index once, when the class is first used.
		nodeIndex = Atom.GetNodeIndex();
	}

    /// <summary>
    ///	Constructor of the node in stage "SyntaxParsed" to use in ANTLR grammar only.
    /// </summary>
    /// <remarks>Creates an instance of<c> TSqlOperator</c>.</remarks>
    protected TSqlOperator() 
    {
    }

	internal TSqlOperator(Operator kind, ref EmitMetadata md) : 
		base((int) kind, ref md)
	{
	}

	internal TSqlOperator(string text, Operator kind, ref AtomMetadata md) : 
		base(text, (int) kind, ref md)
	{
	}

	/// <summary>
	/// Operator to convert a Operator to a <c>TSqlOperator</c>.
	/// </summary>
	/// <param name="keyword"> the keyword</param>
	/// <returns> a TSqlOperator</returns>
	public static explicit operator TSqlOperator (Operator keyword)
	{
		// Builds the token through the emitter with default metadata, so the node has no source
		// location.
		return TSqlEmit.Instance.Operator(
			keyword,
			default);
	}	

    #region Int-based polymorphism
	[ExcludeFromCodeCoverage]
    protected override int AstType
    {
    	get { return TSqlConstants.Operator; }
    }

	[ExcludeFromCodeCoverage]
    protected override int NodeIndex
    {
    	get { return nodeIndex; }
    }

	/// <summary>
	/// Returns the enumeration value.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public Operator Kind
	{
		get
		{		
			return (Operator) kind;
		}
	}

	[ExcludeFromCodeCoverage]
	protected override int IntKind
	{
		get
		{		
			return kind;
		}
	}

	[ExcludeFromCodeCoverage]
	protected override string SetKind(int value, bool getText)
	{
		// The value is truncated to ushort before it is stored.
		this.kind = (ushort)value;
		// The text is looked up only when asked for; the lookup throws for a kind outside the
		// table.
		return getText? 
		    ((Operator) this.kind).ToText():
		    null;
	}
    #endregion
	#region Comparison and hash
	[ExcludeFromCodeCoverage]
	public override bool SEquals(IAst other)
	{
	    // Equality compares only the kind, so two tokens with the same operator are equal whatever
	    // their text or location.
	    return other is TSqlOperator tsqloperator &&
			tsqloperator.kind == this.kind;
	}
	#endregion

	#region Serialization

	[Export(typeof (ISerializerDelegate))]
	private new class Serializer : global::Zenletia.Common.AST.Atom.Serializer<TSqlOperator>
	{ 
		/// <summary>
		/// Creates an empty node; the base atom serializer fills in its contents.
		/// </summary>
		protected override TSqlOperator CreateObject(SerializerContext context) =>
			new TSqlOperator();
	  
		public override long Key => uniqueKey;
	}

	#endregion
}

public static class OperatorExt
{
	const int OFFSETWITHANSI =78;

	const int ENUMLENGTH = 14;

	static readonly string[] Values;

	// Construct table of names at class initialization time
	static OperatorExt()
	{
	    // The table is the ANSI operator names followed by the T-SQL ones, so an enumeration value
	    // indexes straight into it; the order of the entries must match the enumeration.
	    Values = 
	    	new List<string>().Concat(AnsiSql.AST.EnumValues.operatorValues)
	    		.Concat(
	    			new [] {
			"FIRST" , 
			"+=" , 
			"&" , 
			"&=" , 
			"^" , 
			"^=" , 
			"|" , 
			"|=" , 
			"/=" , 
			"%" , 
			"%=" , 
			"*=" , 
			"!>" , 
			"!<" , 
			"-=" , 
		}).ToArray();

		// Fails class initialization if the combined table does not hold exactly 92 entries, so an
		// enumeration that drifts from the table is caught at first use instead of giving wrong
		// text.
		if (Values.Length != 92)
		    throw new InvalidOperationException(
		    	"Operator enumeration is out of sync.");
	}

    public static string ToText(this Operator keyword)
	{
		// No range check beyond the array's own, so a value outside 0 to 91 throws
		// IndexOutOfRangeException.
		return Values[(int) keyword];
	}

	public static string GetText(Operator kw)
	{
		var text = Values[(int) kw];		
		
		// Unlike ToText, a null table entry throws here instead of being returned.
		return
			text??
			throw new InvalidOperationException("Missing Operator");
	}
}
