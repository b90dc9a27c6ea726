//------------------------------------------------------------------------------
// This file contains the syntactic tree node definitions for
// Transact language.
// You can modify this file and add your changes here,
// however you will lose all your changes whenever the file is
// regenerated. Consider creating partial classes instead.
// </auto-generated>
//------------------------------------------------------------------------------

using System;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Linq;

// Defines the syntactic tree nodes for definition DatabaseSnapshotClause
namespace Miberia.Transact.Sql.Ast
{
/// <summary>
/// Class for syntactic tree node TSqlDatabaseSnapshotClause.
/// </summary>
[ExcludeFromCodeCoverage()]
public  class TSqlDatabaseSnapshotClause : global::Miberia.Transact.Sql.Ast.TSqlCompound, global::Miberia.AnsiSql.AST.ISqlDdlOption
{
#pragma warning disable CS1573 // Parameter has no matching param tag in the XML comment (but other parameters do)
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member 'DatabaseSnapshotClause'
public readonly global::Miberia.AnsiSql.AST.SqlKeyword On;
public readonly global::Zenletia.Common.AST.Sequence<global::Miberia.Transact.Sql.Ast.TSqlDatabaseFileSpec, global::Miberia.AnsiSql.AST.SqlComma> FileSpecs;
public readonly global::Miberia.AnsiSql.AST.SqlKeyword Aas;
public readonly global::Miberia.Transact.Sql.Ast.TSqlKeyword Snapshot;
public readonly global::Miberia.AnsiSql.AST.SqlKeyword Of;
public readonly global::Miberia.AnsiSql.AST.SqlName SourceDatabase;

public const string NodeName = "DatabaseSnapshotClause";

private const long uniqueKey = 639311283872021519L;

/// <summary>
/// Constructor of the TSqlDatabaseSnapshotClause with all node members.
/// </summary>
/// <exception cref="System.ArgumentNullException">When some parameter in the AST is null.</exception>
[ExcludeFromCodeCoverage()]
internal TSqlDatabaseSnapshotClause(global::Miberia.AnsiSql.AST.SqlKeyword On, global::Zenletia.Common.AST.Sequence<global::Miberia.Transact.Sql.Ast.TSqlDatabaseFileSpec, global::Miberia.AnsiSql.AST.SqlComma> FileSpecs, global::Miberia.AnsiSql.AST.SqlKeyword Aas, global::Miberia.Transact.Sql.Ast.TSqlKeyword Snapshot, global::Miberia.AnsiSql.AST.SqlKeyword Of, global::Miberia.AnsiSql.AST.SqlName SourceDatabase):
	this(MemberValidation(On, FileSpecs, Aas, Snapshot, Of, SourceDatabase) ? On : null, FileSpecs, Aas, Snapshot, Of, SourceDatabase, 0)
{
}

[ExcludeFromCodeCoverage()]
private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlKeyword On, global::Zenletia.Common.AST.Sequence<global::Miberia.Transact.Sql.Ast.TSqlDatabaseFileSpec, global::Miberia.AnsiSql.AST.SqlComma> FileSpecs, global::Miberia.AnsiSql.AST.SqlKeyword Aas, global::Miberia.Transact.Sql.Ast.TSqlKeyword Snapshot, global::Miberia.AnsiSql.AST.SqlKeyword Of, global::Miberia.AnsiSql.AST.SqlName SourceDatabase)
{
	string memberName =
		On is null? "On" :
		FileSpecs is null? "FileSpecs" :
		Aas is null? "Aas" :
		Snapshot is null? "Snapshot" :
		Of is null? "Of" :
		SourceDatabase is null? "SourceDatabase" : null;
	if (memberName != null)
		throw new global::System.ArgumentNullException(memberName, "TSqlDatabaseSnapshotClause must not contain null members.");
	return true;
}
[ExcludeFromCodeCoverage()]
protected TSqlDatabaseSnapshotClause(global::Miberia.AnsiSql.AST.SqlKeyword On, global::Zenletia.Common.AST.Sequence<global::Miberia.Transact.Sql.Ast.TSqlDatabaseFileSpec, global::Miberia.AnsiSql.AST.SqlComma> FileSpecs, global::Miberia.AnsiSql.AST.SqlKeyword Aas, global::Miberia.Transact.Sql.Ast.TSqlKeyword Snapshot, global::Miberia.AnsiSql.AST.SqlKeyword Of, global::Miberia.AnsiSql.AST.SqlName SourceDatabase, int @__filler) : base(0)
{
	this.On = On;
	this.FileSpecs = FileSpecs;
	this.Aas = Aas;
	this.Snapshot = Snapshot;
	this.Of = Of;
	this.SourceDatabase = SourceDatabase;
}


[ExcludeFromCodeCoverage()]
internal TSqlDatabaseSnapshotClause(global::Miberia.AnsiSql.AST.SqlKeyword On, global::Zenletia.Common.AST.Sequence<global::Miberia.Transact.Sql.Ast.TSqlDatabaseFileSpec, global::Miberia.AnsiSql.AST.SqlComma> FileSpecs, global::Miberia.AnsiSql.AST.SqlKeyword Aas, global::Miberia.Transact.Sql.Ast.TSqlKeyword Snapshot, global::Miberia.AnsiSql.AST.SqlKeyword Of, global::Miberia.AnsiSql.AST.SqlName SourceDatabase, ref global::Zenletia.Common.AST.LocationInfo locationInfo):
	this(ref locationInfo, MemberValidation(On, FileSpecs, Aas, Snapshot, Of, SourceDatabase) ? On : null, FileSpecs, Aas, Snapshot, Of, SourceDatabase)
{
}

[ExcludeFromCodeCoverage()]
protected TSqlDatabaseSnapshotClause(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlKeyword On, global::Zenletia.Common.AST.Sequence<global::Miberia.Transact.Sql.Ast.TSqlDatabaseFileSpec, global::Miberia.AnsiSql.AST.SqlComma> FileSpecs, global::Miberia.AnsiSql.AST.SqlKeyword Aas, global::Miberia.Transact.Sql.Ast.TSqlKeyword Snapshot, global::Miberia.AnsiSql.AST.SqlKeyword Of, global::Miberia.AnsiSql.AST.SqlName SourceDatabase): base(ref locationInfo, false)
{
	this.On = On;
	this.FileSpecs = FileSpecs;
	this.Aas = Aas;
	this.Snapshot = Snapshot;
	this.Of = Of;
	this.SourceDatabase = SourceDatabase;
}


[ExcludeFromCodeCoverage()]
protected TSqlDatabaseSnapshotClause(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
{
}

[ExcludeFromCodeCoverage()]
protected internal TSqlDatabaseSnapshotClause(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
	: base(text)
{
}
/// <summary>
/// Node instance representing an erroneous node.
/// </summary>
/// <param name="locationInfo">Location information from the ANTLR token.</param>
[ExcludeFromCodeCoverage()]
protected internal TSqlDatabaseSnapshotClause(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
	: base(ref locationInfo, true)
{
}

/// <summary>
/// Constructor node which creates a tree node from a single PlainAtom.
/// </summary>
/// <param name="node">Node with the PlainAtom to build from.  Must have exactly 1 PlainAtom.</param>
[ExcludeFromCodeCoverage()]
protected TSqlDatabaseSnapshotClause(global::Zenletia.Common.AST.PlainAtom node)
	: base(node)
{
}

/// <summary>
/// Type of the node by its constant defined in its constant file, which identifies it
///             uniquely in the grammar.
/// </summary>
[ExcludeFromCodeCoverage()]
protected override int AstType { get { return global::Miberia.Transact.Sql.Ast.TSqlConstants.DatabaseSnapshotClause; } }

/// <summary>
/// Returns a child node by "index."
/// It is intended that as this function is called with increasing values
/// ofindex (by our code), that it retrieves all children in a "natural" order.
/// </summary>
/// <param name="index">The index of the child to obtain</param>
/// <returns>A child node or null</returns>
/// <exception cref="System.ArgumentException">When index is out of bounds.</exception>
[ExcludeFromCodeCoverage()]
protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
{
	switch (index)
	{
		case 0: return slot.Fill(On);
		case 1: return FileSpecs.Fill(ref slot);
		case 2: return slot.Fill(Aas);
		case 3: return slot.Fill(Snapshot);
		case 4: return slot.Fill(Of);
		case 5: return slot.Fill(SourceDatabase);
		default: throw new global::System.ArgumentException("Index out of bounds");
	}
}

[ExcludeFromCodeCoverage()]
protected override int SlotCount { get { return 6; } }


private static NodeFactory factory;
[ExcludeFromCodeCoverage()]
public static new global::Zenletia.Common.AST.Factory<global::Miberia.Transact.Sql.Ast.TSqlDatabaseSnapshotClause, Builder> Factory
{
	get { return factory ?? (factory = new NodeFactory()); }
}

/// <summary>
/// Creates a non-erroneous copy, with new children.
/// </summary>
/// <param name="fileSpecs">New children for this node.</param>
/// <param name="sourceDatabase">New children for this node.</param>
/// <param name="trackerTokenSource">Copy tracking token to support tracing copies.</param>
[ExcludeFromCodeCoverage()]
public TSqlDatabaseSnapshotClause Copy(Zenletia.Common.AST.Sequence<global::Miberia.Transact.Sql.Ast.TSqlDatabaseFileSpec, global::Miberia.AnsiSql.AST.SqlComma> fileSpecs = null, global::Miberia.AnsiSql.AST.SqlName sourceDatabase = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
{
	var copy = global::Miberia.Transact.Sql.Ast.TSqlEmit.Instance.CreateDatabaseSnapshotClause(On, fileSpecs ?? this.FileSpecs, Aas, Snapshot, Of, sourceDatabase ?? this.SourceDatabase);
	TrackCopy(copy, trackerTokenSource);
	return copy;
}

/// <summary>
/// Obtain a copy of the node with new visitable children.
/// </summary>
/// <returns>Copy of the node or null.</returns>
[ExcludeFromCodeCoverage()]
protected override global::Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
{
	return global::Miberia.Transact.Sql.Ast.TSqlEmit.Instance.CreateDatabaseSnapshotClause(ctx.Apply(On), ctx.Apply(FileSpecs), ctx.Apply(Aas), ctx.Apply(Snapshot), ctx.Apply(Of), ctx.Apply(SourceDatabase));
}

/// <summary>
/// Factory for creating DatabaseSnapshotClause nodes.
/// </summary>
[ExcludeFromCodeCoverage()]
private class NodeFactory : global::Zenletia.Common.AST.Factory<global::Miberia.Transact.Sql.Ast.TSqlDatabaseSnapshotClause, Builder>
{
	protected override TSqlDatabaseSnapshotClause CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
	{
		return new TSqlDatabaseSnapshotClause(ref location);
	}
	protected override TSqlDatabaseSnapshotClause CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
	{
		return new TSqlDatabaseSnapshotClause(text);
	}

	public override Builder CreateBuilder(global::Miberia.Transact.Sql.Ast.TSqlDatabaseSnapshotClause node)
	{
		return new Builder(node);
	}
#pragma warning restore CS1573 // Parameter has no matching param tag in the XML comment (but other parameters do)
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member 'DatabaseSnapshotClause'
}

/// <summary>
/// Serializer for syntactic tree node TSqlDatabaseSnapshotClause..
/// </summary>
[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
[ExcludeFromCodeCoverage()]
internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<global::Miberia.Transact.Sql.Ast.TSqlDatabaseSnapshotClause>
{
	/// <summary>
	/// Unique key to serialize <see cref="global::Miberia.Transact.Sql.Ast.TSqlDatabaseSnapshotClause"/>
	/// </summary>
	public override long Key
	{
		get { return TSqlDatabaseSnapshotClause.uniqueKey; }
	}

	/// <summary>
	/// Serializes child abstract syntax nodes.
	/// </summary>
	/// <param name="node">The <see cref="global::Miberia.Transact.Sql.Ast.TSqlDatabaseSnapshotClause"/> being serialized.</param>
	/// <param name="ctx">An object with the serialization state information.</param>
	protected override void WriteChildren(global::Miberia.Transact.Sql.Ast.TSqlDatabaseSnapshotClause node, Zenletia.Common.Serialization.SerializerContext ctx)
	{
		ctx.Write(node.On);
		node.FileSpecs.Serialize(ctx);
		ctx.Write(node.Aas);
		ctx.Write(node.Snapshot);
		ctx.Write(node.Of);
		ctx.Write(node.SourceDatabase);
	}

	/// <summary>
	/// Creates a node of type <see cref="global::Miberia.Transact.Sql.Ast.TSqlDatabaseSnapshotClause"/> and populates any child nodes.
	/// </summary>
	/// <param name="ctx">An object with the serialized state information.</param>
	/// <returns>An populated node <see cref="global::Miberia.Transact.Sql.Ast.TSqlDatabaseSnapshotClause"/>.</returns>
	protected override global::Miberia.Transact.Sql.Ast.TSqlDatabaseSnapshotClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
	{
		return new global::Miberia.Transact.Sql.Ast.TSqlDatabaseSnapshotClause((global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), global::Zenletia.Common.AST.Sequence<global::Miberia.Transact.Sql.Ast.TSqlDatabaseFileSpec, global::Miberia.AnsiSql.AST.SqlComma>.Read(ctx), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.Transact.Sql.Ast.TSqlKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlName)ctx.Read(), 0);
	}
}

/// <summary>
/// Builder for node <see cref="TSqlDatabaseSnapshotClause"/>.
/// </summary>
[ExcludeFromCodeCoverage()]
public class Builder : Zenletia.Common.AST.CompoundBuilder<global::Miberia.Transact.Sql.Ast.TSqlDatabaseSnapshotClause>
{
	private global::Zenletia.Common.AST.Sequence<global::Miberia.Transact.Sql.Ast.TSqlDatabaseFileSpec, global::Miberia.AnsiSql.AST.SqlComma> fileSpecs;
	/// <summary>
	/// Initializes a new instance of Builder class.
	/// </summary>
	/// <param name="origin">The node to get children from, or null.</param>
	public Builder(global::Miberia.Transact.Sql.Ast.TSqlDatabaseSnapshotClause origin = null): base(origin)
	{
		if (origin != null)
		{
			fileSpecs = origin.FileSpecs;
			sourceDatabase.Value = origin.SourceDatabase;
		}
	}
	/// <summary>
	/// Type of the node by its constant defined in its constant file, which identifies it
	///             uniquely in the grammar.
	/// </summary>
	public override int TypeId { get { return global::Miberia.Transact.Sql.Ast.TSqlConstants.DatabaseSnapshotClause; } }
	
	private global::Zenletia.Common.AST.SequenceBuilder<global::Miberia.Transact.Sql.Ast.TSqlDatabaseFileSpec, global::Miberia.AnsiSql.AST.SqlComma> fileSpecsBuilder;
	public global::Zenletia.Common.AST.SequenceBuilder<global::Miberia.Transact.Sql.Ast.TSqlDatabaseFileSpec, global::Miberia.AnsiSql.AST.SqlComma> FileSpecsBuilder
	{ 
		get { return fileSpecsBuilder ?? (fileSpecsBuilder = CreateSequenceBuilder(fileSpecs)); }
	}
	public global::Zenletia.Common.AST.Sequence<global::Miberia.Transact.Sql.Ast.TSqlDatabaseFileSpec, global::Miberia.AnsiSql.AST.SqlComma> FileSpecs
	{
		get { return fileSpecs; }
		set { 
			fileSpecs=value;
			SetModified();
			fileSpecsBuilder = null;
		}
	}
	
	private Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlName> sourceDatabase;
	public global::Miberia.AnsiSql.AST.SqlName SourceDatabase
	{
		get { return sourceDatabase.Value; }
		set
		{
			sourceDatabase.SetValue(value ?? throw new System.ArgumentNullException("value", "SourceDatabase value can't be null."), this);
		}
	}
	public TBuilder GetSourceDatabaseBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
		where TNode : global::Miberia.AnsiSql.AST.SqlName
		where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
	{
		return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<global::Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref this.sourceDatabase);
	}
	public void SetSourceDatabaseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
		where TNode : global::Miberia.AnsiSql.AST.SqlName
	{
		this.sourceDatabase.SetBuilder((Zenletia.Common.AST.IAstBuilder<global::Miberia.AnsiSql.AST.SqlName>)builder, this);
	}
	public Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlName> GetSourceDatabaseSlot()
	{
		return CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlName>(this, new MemberAccessor<global::Miberia.AnsiSql.AST.SqlName, Builder>(g => ref g.sourceDatabase));
	}

	/// <summary>
	/// Actual build method to return the built node.
	/// </summary>
	/// <returns>Built copy of the node, or newly constructed node.</returns>
	/// <exception cref="Zenletia.Common.AST.MissingASTMemberException">When a node field is null.</exception>
	/// <exception cref="System.InvalidOperationException">When the origin is not set.</exception>
	/// <exception cref="System.ArgumentException">When a copy was tried with an invaild condition.</exception>
	protected override global::Miberia.Transact.Sql.Ast.TSqlDatabaseSnapshotClause BuildImpl()
	{
		if (Origin != null)
			return Origin.Copy(fileSpecsBuilder?.Build() ?? fileSpecs, sourceDatabase.GetValue(), CopyTrackerToken);
		try
		{
			return global::Miberia.Transact.Sql.Ast.TSqlEmit.Instance.DatabaseSnapshotClause(sourceDatabase.GetValue(), fileSpecsBuilder?.Build() ?? fileSpecs, Comments);
		}
		catch (System.ArgumentNullException aNull)
		{
			throw GetMissingMemberException(aNull);
		}
	}
}
}
}
