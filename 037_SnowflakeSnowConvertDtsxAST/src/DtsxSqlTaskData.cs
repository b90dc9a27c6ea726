/*
 * Represents an Execute SQL task's SqlTaskData element as an immutable AST node with six optional
 * string attributes and two lists of child bindings. ReadFrom turns an XElement into a node
 * through DtsxEmit, and WriteTo writes the same attributes and children back under the same names.
 * The Builder edits a node's members and rebuilds it through Copy or DtsxEmit. The fixed member
 * order (Connection, TimeOut, SqlStatementSource, SqlStmtSourceType, IsStoredProc, ResultSetType,
 * ParameterBinding, ResultBinding) is shared by the constructors, GetSlot, Replace and the
 * Serializer, so all of them must change together.
 */
using System.Linq;
using Snowflake.SnowConvert.Dtsx.Tools;

namespace Snowflake.SnowConvert.Dtsx.AST;
public class DtsxSqlTaskData: DtsxBaseExecutableObjectData
{
	/// <summary>
	/// Each optional member holds the raw attribute text as a literal and is empty when the
	/// attribute was absent; no value is parsed or checked here.
	/// </summary>
	public readonly Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> Connection;
	public readonly Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> TimeOut;
	public readonly Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> SqlStatementSource;
	public readonly Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> SqlStmtSourceType;
	public readonly Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> IsStoredProc;
	/// <summary>
	/// Read from and written to the attribute named ResultType, not ResultSetType, in both ReadFrom
	/// and WriteTo.
	/// </summary>
	public readonly Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> ResultSetType;
	/// <summary>
	/// Holds the ParameterBinding child elements in document order; an element with no such
	/// children gives an empty sequence, not an absent one.
	/// </summary>
	public readonly Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxParameterBinding> ParameterBinding;
	public readonly Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxResultBinding> ResultBinding;
	/// <summary>
	/// WriteTo uses this as the element's local name; ReadFrom does not check the name, so the
	/// caller must pass the SqlTaskData element itself.
	/// </summary>
	public const string NodeName = "SqlTaskData";
	/// <summary>
	/// Builds the node from attributes and direct child elements, all looked up in the
	/// Utils.SqlTask namespace; an attribute or child in another namespace is not found and counts
	/// as missing.
	/// </summary>
	public static DtsxSqlTaskData ReadFrom(System.Xml.Linq.XElement element)
	{
		// When the attribute is absent, Attribute returns null and the ?. stops before
		// LiteralString, so null rather than a literal is what goes into the Option.
		Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> connection = element
				.Attribute(Snowflake.SnowConvert.Dtsx.AST.Utils.SqlTask + "Connection")
				?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
		// The value stays text; for example TimeOut="30" becomes the string literal "30", and a
		// non-numeric value is accepted the same way.
		Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> timeOut = element
				.Attribute(Snowflake.SnowConvert.Dtsx.AST.Utils.SqlTask + "TimeOut")
				?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
		Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> sqlStatementSource = element
				.Attribute(Snowflake.SnowConvert.Dtsx.AST.Utils.SqlTask + "SqlStatementSource")
				?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
		Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> sqlStmtSourceType = element
				.Attribute(Snowflake.SnowConvert.Dtsx.AST.Utils.SqlTask + "SqlStmtSourceType")
				?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
		Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> isStoredProc = element
				.Attribute(Snowflake.SnowConvert.Dtsx.AST.Utils.SqlTask + "IsStoredProc")
				?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
		// The XML attribute is ResultType while the member is ResultSetType; WriteTo uses the same
		// attribute name, so a round trip keeps it.
		Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> resultSetType = element
				.Attribute(Snowflake.SnowConvert.Dtsx.AST.Utils.SqlTask + "ResultType")
				?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
		// Elements finds only direct children with this exact name and keeps their document order;
		// each child is parsed by DtsxParameterBinding.ReadFrom, so a failure there propagates out
		// of this method.
		DtsxParameterBinding[] parameterBinding = element
				.Elements(Snowflake.SnowConvert.Dtsx.AST.Utils.SqlTask + "ParameterBinding")
				.Select(e => DtsxParameterBinding.ReadFrom(e))
				.ToArray();
		DtsxResultBinding[] resultBinding = element
				.Elements(Snowflake.SnowConvert.Dtsx.AST.Utils.SqlTask + "ResultBinding")
				.Select(e => DtsxResultBinding.ReadFrom(e))
				.ToArray();

		// The node is made by the DtsxEmit factory rather than a constructor here, and the arrays
		// are cast to Sequence to match its parameters.
		return DtsxEmit.Instance.SqlTaskData(
				(Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral)connection,
				(Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral)timeOut,
				(Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral)sqlStatementSource,
				(Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral)sqlStmtSourceType,
				(Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral)isStoredProc,
				(Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral)resultSetType,
				(Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxParameterBinding>)parameterBinding,
				(Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxResultBinding>)resultBinding);
	}

	/// <summary>
	/// Mirrors ReadFrom: one element with the optional attributes, then the binding children in
	/// stored order.
	/// </summary>
	public override void WriteTo(System.Xml.XmlWriter writer)
	{
		// The element and attribute names are written in the Utils.SqlTask namespace, the same
		// namespace ReadFrom looks them up in.
		var ns = Snowflake.SnowConvert.Dtsx.AST.Utils.SqlTask.NamespaceName;
		writer.WriteStartElement(NodeName, ns);

		// IfSome writes an attribute only for a present member, so an absent Connection produces
		// no attribute and reads back as absent.
		Connection.IfSome(v => 
				writer.WriteAttributeString("Connection", ns, v.Value.AsString()) );
		TimeOut.IfSome(v => 
				writer.WriteAttributeString("TimeOut", ns, v.Value.AsString()) );
		SqlStatementSource.IfSome(v => 
				writer.WriteAttributeString("SqlStatementSource", ns, v.Value.AsString()) );
		SqlStmtSourceType.IfSome(v => 
				writer.WriteAttributeString("SqlStmtSourceType", ns, v.Value.AsString()) );
		IsStoredProc.IfSome(v => 
				writer.WriteAttributeString("IsStoredProc", ns, v.Value.AsString()) );
		// Written under the name ResultType so that ReadFrom finds it again.
		ResultSetType.IfSome(v => 
				writer.WriteAttributeString("ResultType", ns, v.Value.AsString()) );

		// XmlWriter accepts attributes only before any child content, so the bindings must be
		// written after every attribute above.
		foreach(var n in ParameterBinding)
			 n.WriteTo(writer);
		foreach(var n in ResultBinding)
			 n.WriteTo(writer);

		writer.WriteEndElement();
	}
	#region AST support
	/// <summary>
	/// Only the two sequences are tested, because the Option members are value types (they appear
	/// inside System.Nullable in Copy) and cannot be null. When both are null, the first test wins
	/// and the exception names ParameterBinding.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	private static bool MemberValidation(
			Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxParameterBinding> parameterBinding, 
			Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxResultBinding> resultBinding)
	{
			var condition = 
					parameterBinding == null ? "ParameterBinding" :
					resultBinding == null ? "ResultBinding"
					:null;
			if (condition != null)
					throw new System.ArgumentNullException(condition, $"DtsxSqlTaskData must not contain null members.");
			return true;
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	// Added: the forms DtsxEmit creates this node with (not in the first commit).
	internal DtsxSqlTaskData(Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> connection, Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> timeOut, Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> sqlStatementSource, Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> sqlStmtSourceType, Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> isStoredProc, Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> resultSetType, Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxParameterBinding> parameterBinding, Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxResultBinding> resultBinding) : this(connection, timeOut, sqlStatementSource, sqlStmtSourceType, isStoredProc, resultSetType, parameterBinding, resultBinding, 0) { }
	/// <summary>
	/// Forwards to the protected constructor that records the source location, with the node marked
	/// as not being an error.
	/// </summary>
	internal DtsxSqlTaskData(Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> connection, Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> timeOut, Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> sqlStatementSource, Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> sqlStmtSourceType, Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> isStoredProc, Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> resultSetType, Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxParameterBinding> parameterBinding, Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxResultBinding> resultBinding, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, connection, timeOut, sqlStatementSource, sqlStmtSourceType, isStoredProc, resultSetType, parameterBinding, resultBinding) { }

	/// <summary>
	/// The unused __filler argument separates this signature from the location-taking overload;
	/// passing 0 gives a node with no source location and calls base(0).
	/// </summary>
	protected DtsxSqlTaskData(
			Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> connection, 
			Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> timeOut, 
			Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> sqlStatementSource, 
			Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> sqlStmtSourceType, 
			Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> isStoredProc, 
			Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> resultSetType, 
			Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxParameterBinding> parameterBinding, 
			Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxResultBinding> resultBinding,
			int __filler): base(0)
	{
		this.Connection = connection;
		this.TimeOut = timeOut;
		this.SqlStatementSource = sqlStatementSource;
		this.SqlStmtSourceType = sqlStmtSourceType;
		this.IsStoredProc = isStoredProc;
		this.ResultSetType = resultSetType;
		this.ParameterBinding = parameterBinding;
		this.ResultBinding = resultBinding;
	}

	/// <summary>
	/// Records the source location through the base class, passing false to mark a normal node,
	/// then stores every member in the shared order.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected DtsxSqlTaskData(
			ref Zenletia.Common.AST.LocationInfo locationInfo,
			Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> connection, 
			Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> timeOut, 
			Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> sqlStatementSource, 
			Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> sqlStmtSourceType, 
			Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> isStoredProc, 
			Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> resultSetType, 
			Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxParameterBinding> parameterBinding, 
			Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxResultBinding> resultBinding): base(ref locationInfo, false)
	{
		this.Connection = connection;
		this.TimeOut = timeOut;
		this.SqlStatementSource = sqlStatementSource;
		this.SqlStmtSourceType = sqlStmtSourceType;
		this.IsStoredProc = isStoredProc;
		this.ResultSetType = resultSetType;
		this.ParameterBinding = parameterBinding;
		this.ResultBinding = resultBinding;
	}

	/// <summary>
	/// Used for nodes whose error flag is chosen by the caller; no member is set, so the Options
	/// stay at their defaults and the sequences stay null.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected DtsxSqlTaskData(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
	{
	}

	/// <summary>
	/// Creates an error node from raw text; the members are left unset, so code reading them must
	/// allow for null sequences.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal DtsxSqlTaskData(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text): base(text)
	{
	}

	/// <summary>
	/// Creates an error node at a location, with the base flag set to true; NodeFactory uses this
	/// for parse failures.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal DtsxSqlTaskData(ref Zenletia.Common.AST.LocationInfo locationInfo): base(ref locationInfo, true)
	{
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected DtsxSqlTaskData(Zenletia.Common.AST.PlainAtom node): base(node)
	{
	}

	/// <summary>
	/// Identifies this node kind to the AST framework; Builder.TypeId returns the same constant.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int AstType => Snowflake.SnowConvert.Dtsx.AST.DtsxConstants.SqlTaskData;

	/// <summary>
	/// Maps slot numbers to members in the shared order; for example index 6 fills the slot from
	/// ParameterBinding, and index 8 or a negative index throws ArgumentException. The range must
	/// agree with SlotCount.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) => index switch
	{
		0 => Connection.Fill(ref slot),
		1 => TimeOut.Fill(ref slot),
		2 => SqlStatementSource.Fill(ref slot),
		3 => SqlStmtSourceType.Fill(ref slot),
		4 => IsStoredProc.Fill(ref slot),
		5 => ResultSetType.Fill(ref slot),
		6 => ParameterBinding.Fill(ref slot),
		7 => ResultBinding.Fill(ref slot),
		_ => throw new System.ArgumentException("Index out of bounds"),
	};

	/// <summary>
	/// Must equal the number of cases GetSlot handles, 0 through 7.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int SlotCount => 8;

	/// <summary>
	/// Creates the NodeFactory on first access and keeps reusing the one cached in the static
	/// field.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public static Zenletia.Common.AST.Factory<DtsxSqlTaskData, Builder> Factory => factory ?? (factory = new NodeFactory());

	/// <summary>
	/// Each Option argument is wrapped in System.Nullable so that null means keep this node's
	/// value, while any passed Option, even an empty one, replaces it. The sequence arguments use
	/// null for keep, so Copy cannot set a sequence to null.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public DtsxSqlTaskData Copy(
			System.Nullable<Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>> connection = null, 
			System.Nullable<Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>> timeOut = null, 
			System.Nullable<Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>> sqlStatementSource = null, 
			System.Nullable<Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>> sqlStmtSourceType = null, 
			System.Nullable<Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>> isStoredProc = null, 
			System.Nullable<Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>> resultSetType = null, 
			Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxParameterBinding> parameterBinding = null, 
			Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxResultBinding> resultBinding = null,
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
	{
			// Goes through CreateSqlTaskData instead of a constructor, so the new node comes from
			// the same factory the Builder and Replace use.
			var nnode = DtsxEmit.Instance.CreateSqlTaskData(
						connection != null ? connection.Value : this.Connection,
						timeOut != null ? timeOut.Value : this.TimeOut,
						sqlStatementSource != null ? sqlStatementSource.Value : this.SqlStatementSource,
						sqlStmtSourceType != null ? sqlStmtSourceType.Value : this.SqlStmtSourceType,
						isStoredProc != null ? isStoredProc.Value : this.IsStoredProc,
						resultSetType != null ? resultSetType.Value : this.ResultSetType,
						parameterBinding ?? this.ParameterBinding,
						resultBinding ?? this.ResultBinding);
			// Links the new node to this one through the tracker token source so copy tracking can
			// follow it; the token source may be null.
			TrackCopy(nnode, trackerTokenSource);
			return nnode;
	}

	/// <summary>
	/// Rebuilds the node with ctx applied to every member in slot order, so a replacement anywhere
	/// below reaches a new parent node.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
	{
		return DtsxEmit.Instance.CreateSqlTaskData(
				ctx.Apply(Connection),
				ctx.Apply(TimeOut),
				ctx.Apply(SqlStatementSource),
				ctx.Apply(SqlStmtSourceType),
				ctx.Apply(IsStoredProc),
				ctx.Apply(ResultSetType),
				ctx.Apply(ParameterBinding),
				ctx.Apply(ResultBinding));
	}

	/// <summary>
	/// Supplies the error nodes and builders the generic AST factory asks for when a SqlTaskData
	/// cannot be built normally.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	private class NodeFactory : Zenletia.Common.AST.Factory<DtsxSqlTaskData, Builder>
	{
		protected override DtsxSqlTaskData CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
		{
			return new DtsxSqlTaskData(ref location);
		}

		protected override DtsxSqlTaskData CreateErrorNode(
				Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
		{
			return new DtsxSqlTaskData(text);
		}

		/// <summary>
		/// The builder starts from the given node's members, so building without changes gives a
		/// copy of it.
		/// </summary>
		public override Builder CreateBuilder(DtsxSqlTaskData node) => new DtsxSqlTaskData.Builder(node);
	}

	/// <summary>
	/// The Export attribute registers this class through MEF as a serializer delegate, so it is
	/// found without being named anywhere in this file.
	/// </summary>
	[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<DtsxSqlTaskData>
	{
		/// <summary>
		/// Returns the constant that identifies this node kind in serialized data; changing it
		/// makes earlier data unreadable as this type.
		/// </summary>
		public override long Key { get { return uniqueKey; } }

		/// <summary>
		/// Writes the six Options and then the two sequences; CreateObject reads them back in the
		/// same order, so any reordering here must be repeated there.
		/// </summary>
		protected override void WriteChildren(DtsxSqlTaskData node, Zenletia.Common.Serialization.SerializerContext ctx)
		{
			node.Connection.Serialize(ctx);
			node.TimeOut.Serialize(ctx);
			node.SqlStatementSource.Serialize(ctx);
			node.SqlStmtSourceType.Serialize(ctx);
			node.IsStoredProc.Serialize(ctx);
			node.ResultSetType.Serialize(ctx);
			Zenletia.Common.AST.SequenceExt.Serialize(node.ParameterBinding, ctx);
			Zenletia.Common.AST.SequenceExt.Serialize(node.ResultBinding, ctx);
		}

		/// <summary>
		/// Reads members in the order WriteChildren wrote them and passes 0 to choose the
		/// constructor without location info, so deserialized nodes carry no source position.
		/// </summary>
		protected override DtsxSqlTaskData CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
		{
			return new DtsxSqlTaskData(
				Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>.Read(ctx), 
				Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>.Read(ctx), 
				Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>.Read(ctx), 
				Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>.Read(ctx), 
				Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>.Read(ctx), 
				Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>.Read(ctx), 
				Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxParameterBinding>.Read(ctx), 
				Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxResultBinding>.Read(ctx),
				0);
		}
	}

	/// <summary>
	/// Holds editable copies of the members; each optional member can carry either a value or a
	/// child builder, and each sequence either the sequence itself or a lazily made sequence
	/// builder.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class Builder: Zenletia.Common.AST.CompoundBuilder<DtsxSqlTaskData>
	{
		private Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> connection;
		private Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> timeOut;
		private Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> sqlStatementSource;
		private Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> sqlStmtSourceType;
		private Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> isStoredProc;
		private Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> resultSetType;
		private Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxParameterBinding> parameterBinding;
		private Zenletia.Common.AST.SequenceBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxParameterBinding> parameterBindingBuilder;
		private Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxResultBinding> resultBinding;
		private Zenletia.Common.AST.SequenceBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxResultBinding> resultBindingBuilder;
		/// <summary>
		/// With an origin, present options and both sequences are taken over and BuildImpl goes
		/// through Origin.Copy; without one, members start unset and BuildImpl builds through
		/// DtsxEmit.
		/// </summary>
		public Builder(DtsxSqlTaskData origin = null): base(origin)
		{
			if (origin != null)
			{
				// An absent option is skipped, so the matching member keeps its default and reads
				// as null through the property.
				if ((origin.Connection.HasValue))
					this.connection.Value = origin.Connection.Value;
				if ((origin.TimeOut.HasValue))
					this.timeOut.Value = origin.TimeOut.Value;
				if ((origin.SqlStatementSource.HasValue))
					this.sqlStatementSource.Value = origin.SqlStatementSource.Value;
				if ((origin.SqlStmtSourceType.HasValue))
					this.sqlStmtSourceType.Value = origin.SqlStmtSourceType.Value;
				if ((origin.IsStoredProc.HasValue))
					this.isStoredProc.Value = origin.IsStoredProc.Value;
				if ((origin.ResultSetType.HasValue))
					this.resultSetType.Value = origin.ResultSetType.Value;
				// The sequences are taken as they are, and a sequence builder is made only when
				// ParameterBindingBuilder or ResultBindingBuilder is first used.
				this.parameterBinding = origin.ParameterBinding;
				this.resultBinding = origin.ResultBinding;
			}
		}
		public override int TypeId => Snowflake.SnowConvert.Dtsx.AST.DtsxConstants.SqlTaskData;
		/// <summary>
		/// The getter returns the stored value and does not build a pending child builder;
		/// BuildImpl is what prefers the builder.
		/// </summary>
		public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral Connection 
		{
			get { return this.connection.Value; }
			set { this.connection.SetValue(value, this); }
		}

		/// <summary>
		/// Gets, through the framework's GetBuilder, a builder for the Connection child, working on
		/// the field by reference so that builder stays attached to this member.
		/// </summary>
		public TBuilder GetConnectionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref this.connection);
		}

		public void SetConnectionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
		{
			this.connection.SetBuilder(builder, this);
		}

		/// <summary>
		/// The lambda returns the field by reference, so the proxy reads and writes this builder's
		/// own connection member rather than a copy.
		/// </summary>
		public Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetConnectionSlot() =>
				CreateMemberProxy(this, (_this) => ref _this.connection);
		public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral TimeOut 
		{
			get { return this.timeOut.Value; }
			set { this.timeOut.SetValue(value, this); }
		}

		public TBuilder GetTimeOutBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref this.timeOut);
		}

		public void SetTimeOutBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
		{
			this.timeOut.SetBuilder(builder, this);
		}

		public Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetTimeOutSlot() =>
				CreateMemberProxy(this, (_this) => ref _this.timeOut);
		public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral SqlStatementSource 
		{
			get { return this.sqlStatementSource.Value; }
			set { this.sqlStatementSource.SetValue(value, this); }
		}

		public TBuilder GetSqlStatementSourceBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref this.sqlStatementSource);
		}

		public void SetSqlStatementSourceBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
		{
			this.sqlStatementSource.SetBuilder(builder, this);
		}

		public Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetSqlStatementSourceSlot() =>
				CreateMemberProxy(this, (_this) => ref _this.sqlStatementSource);
		public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral SqlStmtSourceType 
		{
			get { return this.sqlStmtSourceType.Value; }
			set { this.sqlStmtSourceType.SetValue(value, this); }
		}

		public TBuilder GetSqlStmtSourceTypeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref this.sqlStmtSourceType);
		}

		public void SetSqlStmtSourceTypeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
		{
			this.sqlStmtSourceType.SetBuilder(builder, this);
		}

		public Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetSqlStmtSourceTypeSlot() =>
				CreateMemberProxy(this, (_this) => ref _this.sqlStmtSourceType);
		public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral IsStoredProc 
		{
			get { return this.isStoredProc.Value; }
			set { this.isStoredProc.SetValue(value, this); }
		}

		public TBuilder GetIsStoredProcBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref this.isStoredProc);
		}

		public void SetIsStoredProcBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
		{
			this.isStoredProc.SetBuilder(builder, this);
		}

		public Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetIsStoredProcSlot() =>
				CreateMemberProxy(this, (_this) => ref _this.isStoredProc);
		public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral ResultSetType 
		{
			get { return this.resultSetType.Value; }
			set { this.resultSetType.SetValue(value, this); }
		}

		public TBuilder GetResultSetTypeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref this.resultSetType);
		}

		public void SetResultSetTypeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
		{
			this.resultSetType.SetBuilder(builder, this);
		}

		public Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetResultSetTypeSlot() =>
				CreateMemberProxy(this, (_this) => ref _this.resultSetType);
		/// <summary>
		/// Created on first access from the current sequence and cached; once it exists, BuildImpl
		/// takes its result in place of the stored sequence.
		/// </summary>
		public Zenletia.Common.AST.SequenceBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxParameterBinding> ParameterBindingBuilder =>
				this.parameterBindingBuilder ?? (this.parameterBindingBuilder = CreateSequenceBuilder(this.parameterBinding));
		/// <summary>
		/// Setting a new sequence drops the cached builder; otherwise BuildImpl would still build
		/// from the old builder and ignore the value just set.
		/// </summary>
		public Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxParameterBinding> ParameterBinding
		{
			get { return this.parameterBinding; }
			set
			{
				this.parameterBinding = value;
				SetModified();
				this.parameterBindingBuilder = null;
			}
		}

		/// <summary>
		/// Works like ParameterBindingBuilder: lazily created from resultBinding, then used by
		/// BuildImpl ahead of the stored sequence.
		/// </summary>
		public Zenletia.Common.AST.SequenceBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxResultBinding> ResultBindingBuilder =>
				this.resultBindingBuilder ?? (this.resultBindingBuilder = CreateSequenceBuilder(this.resultBinding));
		/// <summary>
		/// Replacing the sequence also clears resultBindingBuilder, so the new value is the one
		/// built.
		/// </summary>
		public Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxResultBinding> ResultBinding
		{
			get { return this.resultBinding; }
			set
			{
				this.resultBinding = value;
				SetModified();
				this.resultBindingBuilder = null;
			}
		}

		/// <summary>
		/// For each member, a child builder's result is used when one exists, and otherwise the
		/// stored value. For example, if GetTimeOutBuilder was called, TimeOut comes from that
		/// builder even if the TimeOut property was set later.
		/// </summary>
		protected override DtsxSqlTaskData BuildImpl()
		{
			// With an origin, the rebuild goes through Copy so that CopyTrackerToken links the
			// result to its origin. Each option is wrapped by Option.New and so always replaces
			// the origin's value, even when it is empty.
			if (Origin != null)
				return Origin.Copy(
					Zenletia.Common.AST.Option.New((this.connection.Builder)?.Build() ?? this.connection.Value),
					Zenletia.Common.AST.Option.New((this.timeOut.Builder)?.Build() ?? this.timeOut.Value),
					Zenletia.Common.AST.Option.New((this.sqlStatementSource.Builder)?.Build() ?? this.sqlStatementSource.Value),
					Zenletia.Common.AST.Option.New((this.sqlStmtSourceType.Builder)?.Build() ?? this.sqlStmtSourceType.Value),
					Zenletia.Common.AST.Option.New((this.isStoredProc.Builder)?.Build() ?? this.isStoredProc.Value),
					Zenletia.Common.AST.Option.New((this.resultSetType.Builder)?.Build() ?? this.resultSetType.Value),
					(this.parameterBindingBuilder)?.Build() ?? this.parameterBinding,
					(this.resultBindingBuilder)?.Build() ?? this.resultBinding,
					this.CopyTrackerToken);
			// Only this path catches the exception, so a null sequence on the Origin path surfaces
			// directly from the factory.
			try
			{
				return DtsxEmit.Instance.SqlTaskData(
						(this.connection.Builder)?.Build() ?? this.connection.Value,
						(this.timeOut.Builder)?.Build() ?? this.timeOut.Value,
						(this.sqlStatementSource.Builder)?.Build() ?? this.sqlStatementSource.Value,
						(this.sqlStmtSourceType.Builder)?.Build() ?? this.sqlStmtSourceType.Value,
						(this.isStoredProc.Builder)?.Build() ?? this.isStoredProc.Value,
						(this.resultSetType.Builder)?.Build() ?? this.resultSetType.Value,
						(this.parameterBindingBuilder)?.Build() ?? this.parameterBinding,
						(this.resultBindingBuilder)?.Build() ?? this.resultBinding);
			}
			catch (System.ArgumentNullException x)
			{
				// Turns the factory's ArgumentNullException into the builder's missing-member
				// exception, which reports which member was left unset.
				throw GetMissingMemberException(x);
			}
		}
	}
	/// <summary>
	/// The serializer's Key; it must stay unique among node serializers and stable across builds so
	/// stored data can be matched to this type.
	/// </summary>
	const long uniqueKey = 639276723910365390L;
	/// <summary>
	/// The cache behind the Factory property; it is null until Factory is first read.
	/// </summary>
	private static NodeFactory factory;
	#endregion
}
