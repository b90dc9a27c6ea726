/*
 * Defines an immutable syntax-tree node that serves as a table scope made of two keyword children,
 * read and only. Nodes come from the validating internal constructors, the Serializer, the
 * error-node factory, or the nested Builder. The Builder holds no members: it either copies its
 * origin or asks SfEmit for a new node with just the comments. Slot access, Replace and
 * serialization walk the two keywords in the same order.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using static Miberia.AnsiSql.AST.SqlConstants;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfReadOnlyTableType : SqlTableScope, ISfAst
    {

		/// <summary>
		/// Set only by the member-taking constructors; the error, text and PlainAtom constructors
		/// leave both keywords null.
		/// </summary>
		public readonly SqlKeyword Read;
		public readonly SqlKeyword Only;

		public const string NodeName = "ReadOnlyTableType";

		private static readonly Nil InitToken;

		private static NodeFactory factory;

		private const long uniqueKey = 639276724022828892L;

		/// <summary>
		/// Both keywords are validated in the initializer before the base constructor runs; the
		/// ternary always passes read on.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfReadOnlyTableType(SqlKeyword read, SqlKeyword only)
		    : this(MemberValidation(read, only) ? read : null, only, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword read, SqlKeyword only)
		{
		    // Read is checked first and Only only in the else branch. So when both are null, the
		    // exception names "Read" alone.
		    string argsName = null;
		    if (read == null)
		    {
		        argsName = "Read";
		    }
		    else if (only == null)
		    {
		        argsName = "Only";
		    }
		    // If one arg is wrong, raise the exception
		    if (argsName != null)
		    {
		        throw new ArgumentNullException(argsName, $"{nameof(SfReadOnlyTableType)} must not contain null members.");
		    }
		    return true;
		} 

		/// <summary>
		/// The __filler argument only keeps this overload apart from the validating one, and it
		/// skips validation; the Serializer calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfReadOnlyTableType(SqlKeyword read, SqlKeyword only, int __filler)
		    : base(0)
		{
		    _ = InitToken; Read = read; Only = only; 
		}

		[ExcludeFromCodeCoverage]
		internal SfReadOnlyTableType(SqlKeyword read, SqlKeyword only, ref LocationInfo locationInfo)
		    : this(ref locationInfo, MemberValidation(read, only) ? read : null, only)
		{
		}

		/// <summary>
		/// Passes false for the error flag, so nodes made here are not error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfReadOnlyTableType(ref LocationInfo locationInfo, SqlKeyword read, SqlKeyword only)
		    : base(ref locationInfo, false)
		{
		    _ = InitToken; Read = read; Only = only; 
		}

		[ExcludeFromCodeCoverage]
		protected SfReadOnlyTableType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected internal SfReadOnlyTableType(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected internal SfReadOnlyTableType(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected SfReadOnlyTableType(PlainAtom node)
		    : base(node)
		{
		    _ = InitToken; 
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType 
		{ 
		    get { return SfConstants.ReadOnlyTableType; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
		    // Index 0 is Read and index 1 is Only, matching SlotCount 2; any other index throws.
		    if (index == 0)
		        return slot.Fill(Read);

		    if (index == 1)
		        return slot.Fill(Only);

		    throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount 
		{ 
		    get { return 2; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<SfReadOnlyTableType, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Takes no member arguments, so the copy reuses the same Read and Only keywords.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SfReadOnlyTableType Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
		    var result = SfEmit.Instance.CreateReadOnlyTableType(Read, Only);
		    TrackCopy(result, trackerTokenSource);
		    return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
		    // Applies the context to both keywords in slot order and builds a new node from the
		    // results.
		    return SfEmit.Instance.CreateReadOnlyTableType(
		        ctx.Apply<SqlKeyword>(node: Read), 
		        ctx.Apply<SqlKeyword>(node: Only)
		    );
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return SfLanguageServices.Instance; } }

		static SfReadOnlyTableType()
		{
		    InitToken = SfLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfReadOnlyTableType, Builder>
		{
		    protected override SfReadOnlyTableType CreateErrorNode(ref LocationInfo location)
		    {
		        return new SfReadOnlyTableType(ref location);
		    }

		    protected override SfReadOnlyTableType CreateErrorNode(Sequence<PlainAtom> text)
		    {
		        return new SfReadOnlyTableType(text);
		    }

		    public override Builder CreateBuilder(SfReadOnlyTableType node)
		    {
		        return new Builder(node);
		    }
		}		

		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : Compound.CompoundSerializer<SfReadOnlyTableType>
		{
		    public override long Key { get { return uniqueKey; } }

		    /// <summary>
		    /// Writes Read before Only; CreateObject reads them back in that same order.
		    /// </summary>
		    protected override void WriteChildren(SfReadOnlyTableType node, SerializerContext ctx)
		    {
		        ctx.Write(node: node.Read);
		        ctx.Write(node: node.Only);
		    }

		    protected override SfReadOnlyTableType CreateObject(SerializerContext ctx)
		    {
		        return new SfReadOnlyTableType(
		            read: (SqlKeyword)ctx.Read(),
		            only: (SqlKeyword)ctx.Read(),
		            __filler: 0
		        );
		    }
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfReadOnlyTableType>
		{
		    /// <summary>
		    /// No member state is copied from the origin, since BuildImpl only needs the origin
		    /// itself.
		    /// </summary>
		    public Builder(SfReadOnlyTableType origin = null) : base(origin)
		    {
		    }

		    public override int TypeId
		    {
		        get { return SfConstants.ReadOnlyTableType; }
		    }

		    /// <summary>
		    /// With an origin, the result is a tracked Copy of it. Otherwise SfEmit creates the
		    /// node from the comments alone, and an ArgumentNullException becomes a missing-member
		    /// exception.
		    /// </summary>
		    protected override SfReadOnlyTableType BuildImpl()
		    {
		        if (this.Origin != null)
		        {
		            return this.Origin.Copy(
		                trackerTokenSource: CopyTrackerToken);
		        }

		        try {
		            return SfEmit.Instance.ReadOnlyTableType(
		                comments: Comments
		            );
		        } catch (ArgumentNullException e) {
		            throw GetMissingMemberException(e);
		        }
		    }
		}
    }
}
