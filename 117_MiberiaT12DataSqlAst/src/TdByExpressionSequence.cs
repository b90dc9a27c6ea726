/*
 * Represents a keyword (the By field) followed by a comma-separated sequence of SQL expressions,
 * as an immutable syntax-tree node. The internal constructors reject a null keyword or sequence
 * and then chain to protected constructors that only assign the fields. Deserialization and error
 * recovery call those protected constructors directly. GetSlot exposes the two children in a fixed
 * order, and the nested Serializer writes and reads them in that same order. Copy, Replace and the
 * Builder all produce new nodes through TdEmit.Instance instead of changing an existing one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    ///<pattern>
    ///^^^^^^<EOL>
    ///`By`: `TdKeyword`<EOL>
    ///`ExprSeq`:
    /// Sequence:
    ///     *^ <EOL> Bullet:`SqlExpr`, Separator:`SqlComma`
    ///     <EOL>
    ///</pattern>
    public class TdByExpressionSequence : TdCompound
    {
        /// <summary>
        /// Slot 0. Nodes made by the validating constructors never hold null here, but error nodes
        /// leave it unassigned.
        /// </summary>
        public readonly SqlKeyword By;

        /// <summary>
        /// Slot 1, with the same null rule as By.
        /// </summary>
        public readonly Sequence<SqlExpr, SqlComma> ExprSeq;

public const string NodeName = "ByExpressionSequence";

/// <summary>
/// MemberValidation either throws or returns true, so the conditional always passes `by` through
/// unchanged. The trailing 0 selects the assigning overload below.
/// </summary>
[ExcludeFromCodeCoverage]
internal TdByExpressionSequence(SqlKeyword by, Sequence<SqlExpr, SqlComma> exprSeq)
	: this(MemberValidation(by, exprSeq) ? by : null, exprSeq, 0)
{

}
/// <summary>
/// Throws ArgumentNullException naming the first null member, checking By before ExprSeq; if both
/// are null it reports "By". It returns true only so it can be called inside a constructor
/// initializer.
/// </summary>
[ExcludeFromCodeCoverage]
private static bool MemberValidation(SqlKeyword by, Sequence<SqlExpr, SqlComma> exprSeq)
{
	string param = by == null ? "By" :
		exprSeq == null ? "ExprSeq" : null;
	if (param != null)
	{
		throw new ArgumentNullException(param, "TdByExpressionSequence must not contain null members." );
	}	return true;
}

/// <summary>
/// The unused int parameter only tells this overload apart from the validating one with the same
/// member types. The Serializer calls it directly, so deserialized members are not null-checked.
/// </summary>
[ExcludeFromCodeCoverage]
protected TdByExpressionSequence(SqlKeyword by, Sequence<SqlExpr, SqlComma> exprSeq, int __filler)
	: base(0)
{
	By = by;
	ExprSeq = exprSeq;
}

/// <summary>
/// Same validation as the first constructor, for nodes that also carry a source location.
/// </summary>
[ExcludeFromCodeCoverage]
internal TdByExpressionSequence(SqlKeyword by, Sequence<SqlExpr, SqlComma> exprSeq, ref LocationInfo locationInfo)
	: this(ref locationInfo, MemberValidation(by, exprSeq) ? by : null, exprSeq)
{

}
[ExcludeFromCodeCoverage]
protected TdByExpressionSequence(ref LocationInfo locationInfo, SqlKeyword by, Sequence<SqlExpr, SqlComma> exprSeq)
	: base(ref locationInfo, false)
{
	By = by;
	ExprSeq = exprSeq;
}

/// <summary>
/// Assigns no members; the caller decides through isError whether the node is marked as an error.
/// </summary>
[ExcludeFromCodeCoverage]
protected TdByExpressionSequence(ref LocationInfo locationInfo, bool isError)
	: base(ref locationInfo, isError)
{
}

/// <summary>
/// Built from raw text. NodeFactory uses it for error nodes, so By and ExprSeq stay unassigned.
/// </summary>
[ExcludeFromCodeCoverage]
protected internal TdByExpressionSequence(Sequence<PlainAtom> text)
	: base(text)
{
}

/// <summary>
/// Always produces an error node with no children assigned.
/// </summary>
[ExcludeFromCodeCoverage]
protected internal TdByExpressionSequence(ref LocationInfo locationInfo)
	: base(ref locationInfo, isError: true)
{
}

[ExcludeFromCodeCoverage]
protected TdByExpressionSequence(PlainAtom node)
	: base(node)
{
}


        
[ExcludeFromCodeCoverage]
protected override int AstType
{
	get { return TdConstants.ByExpressionSequence; }
}
/// <summary>
/// Indices 0 and 1 match SlotCount; any other index throws. The sequence fills the slot itself,
/// while the keyword is handed to slot.Fill.
/// </summary>
[ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot)
{
	switch (index)
	{
	case 0: return slot.Fill(By);
	case 1: return ExprSeq.Fill(ref slot);
	default: throw new ArgumentException("Index out of bounds");
	}
}

[ExcludeFromCodeCoverage]
protected override int SlotCount
{
	get { return 2; }
}

/// <summary>
/// Created on the first read of Factory and reused afterwards.
/// </summary>
private static NodeFactory factory = null;
	[ExcludeFromCodeCoverage]
	public static Factory<TdByExpressionSequence, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdByExpressionSequence, Builder>
	{
		protected override TdByExpressionSequence CreateErrorNode(ref LocationInfo location)
		{
			return new TdByExpressionSequence(ref location);
		}
		protected override TdByExpressionSequence CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new TdByExpressionSequence(text);
		}
		public override Builder CreateBuilder(TdByExpressionSequence node)
		{
			return new Builder(node);
		}
	}
/// <summary>
/// Creates a new instance of TdByExpressionSequence, copying the values of this instance.
/// </summary>
[ExcludeFromCodeCoverage]
public TdByExpressionSequence Copy(Sequence<SqlExpr, SqlComma> exprSeq = null, ICopyTrackerTokenSource trackerTokenSource = null)
{
	// A null exprSeq keeps the current sequence, and By is always carried over. The new node and
	// the optional token source then go to TrackCopy.
	TdByExpressionSequence node = TdEmit.Instance.CreateByExpressionSequence(By, exprSeq ?? ExprSeq);
    TrackCopy(node, trackerTokenSource);
    return node;
}

[ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx)
{
    // Applies the replacer context to each child and emits a new node, so a replaced child never
    // changes this node.
    return TdEmit.Instance.CreateByExpressionSequence(
    	ctx.Apply(By),
    	ctx.Apply(ExprSeq)
    );
}


        /// <summary>
		/// Serializer helper for TdByExpressionSequence.
		/// </summary>
        [ExcludeFromCodeCoverage]
[Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdByExpressionSequence>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// By is written before ExprSeq; CreateObject must read them in this order.
            /// </summary>
            protected override void WriteChildren(TdByExpressionSequence node, SerializerContext ctx)
            {
                ctx.Write(node.By);
                node.ExprSeq.Serialize(ctx);
            }

            protected override TdByExpressionSequence CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the keyword is read before the
                // sequence. The 0 selects the non-validating constructor.
                return new TdByExpressionSequence((SqlKeyword)ctx.Read(), Sequence<SqlExpr, SqlComma>.Read(ctx), 0); 
            }
        }
        private const long uniqueKey = 639276723623598440L;

        /// <summary>
        /// TdByExpressionSequence nodes builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<TdByExpressionSequence>
        {
            /// <summary>
            /// Holds the sequence as last set or as taken from the origin. BuildImpl ignores it
            /// once exprSeqBuilder exists.
            /// </summary>
            private Sequence<SqlExpr, SqlComma> exprSeq;
            private SequenceBuilder<SqlExpr, SqlComma> exprSeqBuilder; 

            public Builder(TdByExpressionSequence origin = null) : base(origin)
            {
                if (origin != null)
                {
                    exprSeq = origin.ExprSeq;
                }
            }
            public override int TypeId { get { return TdConstants.ByExpressionSequence; } }

            public SequenceBuilder<SqlExpr, SqlComma> ExprSeqBuilder
            {
                get
                {
                    // Created lazily from the current exprSeq. Once it exists, its built result
                    // takes precedence over exprSeq in BuildImpl.
                    return exprSeqBuilder ?? (exprSeqBuilder = CreateSequenceBuilder<SqlExpr, SqlComma>(exprSeq));
                }
            }
            
            public Sequence<SqlExpr, SqlComma> ExprSeq
            {
                get
                {
                    return exprSeq;
                }
                set
                {
                    // Setting a sequence discards any pending builder, so the assigned value is
                    // what BuildImpl uses.
                    this.exprSeq = value;
                    SetModified();
                    exprSeqBuilder = null;
                }
            }
            protected override TdByExpressionSequence BuildImpl()
            {
                // With an origin only the sequence can change, because Copy keeps the origin's By.
                if (Origin != null)
                {
                    var source = Origin;
                    return source.Copy(
                        exprSeq: exprSeqBuilder?.Build() ?? exprSeq,
                        trackerTokenSource: CopyTrackerToken
                    );
                }
                try
                {
                    // Without an origin only the sequence and the comments are passed. An
                    // ArgumentNullException raised here is rethrown through
                    // GetMissingMemberException.
                    return TdEmit.Instance.ByExpressionSequence(exprSeqBuilder?.Build() ?? exprSeq
                    	, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }    
}
