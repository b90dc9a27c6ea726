/*
 * Defines an update-statement start node with one keyword child. It also carries constructors that
 * null-check parser-built nodes, unchecked constructors used when deserializing, error-node
 * constructors, slot access by index, a serializer keyed by a fixed constant, and a builder. The
 * Update field is read-only, so Copy and Replace never change a node: they emit a new one through
 * SqlEmit.Instance. The builder does the same, either copying an origin node or emitting a fresh
 * one.
 */
namespace Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
public class SqlUpdateKeywordStart : SqlUpdateStart
{
     public readonly SqlKeyword Update;
    public const string NodeName="UpdateKeywordStart";

     [ExcludeFromCodeCoverage]
     internal SqlUpdateKeywordStart(SqlKeyword update) : this((MemberValidation(update) ? update : null), 0) { }

     [ExcludeFromCodeCoverage]
     private static bool MemberValidation(SqlKeyword update)
     {
        var message = (update == null) ? "Update" :
        
            null;
        if (message != null)
       {
            throw new System.ArgumentNullException(message, "SqlUpdateKeywordStart must not contain null members.");
        }
        else
        {
            return true;
        }
     }

     /// <summary>
     /// The unused int parameter only separates this overload from the validating one, so callers
     /// that reach it, such as the serializer, store update without a null check.
     /// </summary>
     [ExcludeFromCodeCoverage]
     protected SqlUpdateKeywordStart(SqlKeyword update, int __filler) : base(0)
     {
        Update = update;
     }

     [ExcludeFromCodeCoverage]
     internal SqlUpdateKeywordStart(SqlKeyword update, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(update) ? update : null)) { }

     [ExcludeFromCodeCoverage]
     protected SqlUpdateKeywordStart(ref LocationInfo locationInfo, SqlKeyword update) : base(ref locationInfo, false)
     {
        Update = update;
     }

     /// <summary>
     /// The error-node constructors, whether built from a location, from raw text or from an atom,
     /// leave Update null. The location-only overload passes isError as true.
     /// </summary>
     [ExcludeFromCodeCoverage]
     protected SqlUpdateKeywordStart(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

     [ExcludeFromCodeCoverage]
     protected internal SqlUpdateKeywordStart(Sequence<PlainAtom> text): base(text) { }

     [ExcludeFromCodeCoverage]
     protected internal SqlUpdateKeywordStart(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

     [ExcludeFromCodeCoverage]
     protected SqlUpdateKeywordStart(PlainAtom node): base(node) { }

     [ExcludeFromCodeCoverage]
     protected override int AstType => SqlConstants.UpdateKeywordStart;

     [ExcludeFromCodeCoverage]
     protected override int GetSlot(int index, ref Slot slot)
     {
        // Slot 0 is the only slot, matching a SlotCount of 1. Any other index, negative ones
        // included, throws ArgumentException.
        if (index == 0) return slot.Fill(Update);
        throw new System.ArgumentException("Index out of bounds");
     }

     [ExcludeFromCodeCoverage]
     protected override int SlotCount => 1;

     private static NodeFactory factory;

     private const long uniqueKey = 639276723486571637;

     [ExcludeFromCodeCoverage]
     public static Factory<SqlUpdateKeywordStart, SqlUpdateKeywordStart.Builder> Factory => factory ?? (factory = new NodeFactory());

     [ExcludeFromCodeCoverage]
     public SqlUpdateKeywordStart Copy(ICopyTrackerTokenSource trackerTokenSource = null)
     {
         // The copy is emitted from the same Update child and then tied to this node by TrackCopy,
         // using the optional token source.
         var newNode = SqlEmit.Instance.CreateUpdateKeywordStart(Update);
         TrackCopy(newNode, trackerTokenSource);
        return newNode;
     }

     [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
        =>
            SqlEmit.Instance.CreateUpdateKeywordStart(ctx.Apply(Update));

     [ExcludeFromCodeCoverage]
     private class NodeFactory : Factory<SqlUpdateKeywordStart, SqlUpdateKeywordStart.Builder>
     {
        protected override SqlUpdateKeywordStart CreateErrorNode(ref LocationInfo location)
        {
            return new SqlUpdateKeywordStart(ref location);
        }

        protected override SqlUpdateKeywordStart CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlUpdateKeywordStart(text);
        }

        public override SqlUpdateKeywordStart.Builder CreateBuilder(SqlUpdateKeywordStart node) => new SqlUpdateKeywordStart.Builder(node);
     }

     [ExcludeFromCodeCoverage]
     [Export(typeof(ISerializerDelegate))]
     internal class Serializer : CompoundSerializer<SqlUpdateKeywordStart>
     {
        public override long Key => uniqueKey;

        protected override void WriteChildren(SqlUpdateKeywordStart node, SerializerContext ctx)
        {
            // Writes the single child; CreateObject must read back exactly what is written here.
            ctx.Write(node.Update);
        }

        protected override SqlUpdateKeywordStart CreateObject(SerializerContext ctx)
        {
            // Uses the unchecked filler constructor, so a null read from the stream is stored
            // without throwing.
            return new SqlUpdateKeywordStart(
			((SqlKeyword)ctx.Read()),
			0);
        }
     }

     [ExcludeFromCodeCoverage]
     public class Builder : CompoundBuilder<SqlUpdateKeywordStart>
     {
        public Builder(SqlUpdateKeywordStart origin = null): base(origin)
        {
        }
        public override int TypeId => SqlConstants.UpdateKeywordStart;

        protected override SqlUpdateKeywordStart BuildImpl()
        {
            // This builder holds no members of its own to apply, so with an origin, building is
            // just a tracked copy of that origin.
            if (Origin != null)
            {
                return Origin.Copy(CopyTrackerToken);
            }
            try
            {
                // Without an origin, the node is emitted from the builder's comments alone. An
                // ArgumentNullException from the emitter is rethrown as the builder's
                // missing-member exception.
                return SqlEmit.Instance.UpdateKeywordStart(this.Comments);
            }
            catch (System.ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
     }
}
