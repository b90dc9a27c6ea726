/*
 * Represents the T-SQL NATIVE_COMPILATION option as a syntax tree node with a single keyword
 * child, Native_Compilation. The internal constructors reject a null keyword before chaining to
 * protected constructors that store it, while the error constructors build flagged nodes from a
 * location or raw text. The child sits in slot 0 for generic traversal. TSqlEmit produces copies
 * and rewritten versions, the nested Serializer writes and reads the one child, and the nested
 * Builder either copies an existing node or asks TSqlEmit for a fresh one.
 */
using System;
using System.Security.Permissions;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;

namespace Miberia.Transact.Sql.Ast
{
	/// <summary>
	/// NATIVE_COMPILATION
	/// </summary>
	public class TSqlNativeCompilationOption : SqlCompound, ISqlRoutineCharacteristic, ISqlDdlOption, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql, ISqlOrderSensitiveOption, ITSqlAst
	{
		/// <summary>
		/// Only child, slot 0; it is not null on validated nodes, but error nodes leave it unset.
		/// </summary>
		public readonly TSqlKeyword Native_Compilation;

		public const string NodeName = "NativeCompilationOption";

		private static readonly Zenletia.Common.Nil InitToken;

		/// <summary>
		/// MemberValidation either throws or returns true, so the keyword passes through unchanged
		/// to the storing constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		internal TSqlNativeCompilationOption(TSqlKeyword native_Compilation)
            : this(MemberValidation(native_Compilation)? native_Compilation : null, 0)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword native_Compilation)
        {
            // Yields the member name for the exception when the keyword is null, otherwise null,
            // which lets the next check pass.
            var validationError=
            native_Compilation == null? "Native_Compilation": 
            null;
            if (validationError != null)
            {
                throw new ArgumentNullException(validationError, "TSqlNativeCompilationOption must not contain null members.");
            }
            return true;
        }
		/// <summary>
		/// Stores the keyword without a null check; the int parameter only separates this overload
		/// from the validating one, and the serializer uses it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		protected TSqlNativeCompilationOption(TSqlKeyword native_Compilation, int __filler) : base(0) 
		{
			// Discarded read of InitToken; the static constructor, which sets it from
			// TSqlLanguageServices.InitToken, runs before any instance is created.
			_ = InitToken;
			Native_Compilation = native_Compilation;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		internal TSqlNativeCompilationOption(TSqlKeyword native_Compilation, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(native_Compilation)? native_Compilation : null)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		protected TSqlNativeCompilationOption(ref LocationInfo locationInfo, TSqlKeyword native_Compilation) : base(ref locationInfo, false) 
		{
			_ = InitToken;
			Native_Compilation = native_Compilation;
		}
		/// <summary>
		/// Builds a node without a child, so Native_Compilation stays null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		protected TSqlNativeCompilationOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
		{
			_ = InitToken;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		protected internal TSqlNativeCompilationOption(Sequence<PlainAtom> text) : base(text) 
		{
			_ = InitToken;
		}
		/// <summary>
		/// Used by NodeFactory.CreateErrorNode; passes isError true to the base.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		protected internal TSqlNativeCompilationOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
		{
			_ = InitToken;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		protected TSqlNativeCompilationOption(PlainAtom node) : base(node) 
		{
			_ = InitToken;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		protected override int AstType { get { return TSqlConstants.NativeCompilationOption; } }
		/// <summary>
		/// Only index 0 is valid, and any other index throws, matching SlotCount of 1.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill(Native_Compilation);
			throw new ArgumentException("Index out of bounds");
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		protected override int SlotCount { get { return 1; } }
		private static Factory<TSqlNativeCompilationOption, Builder> factory;
		/// <summary>
		/// Created on first access and reused afterwards.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		public static Factory<TSqlNativeCompilationOption, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		private class NodeFactory : Factory<TSqlNativeCompilationOption, Builder>
		{
			protected override TSqlNativeCompilationOption CreateErrorNode(ref LocationInfo location) { return new TSqlNativeCompilationOption(ref location); }
			protected override TSqlNativeCompilationOption CreateErrorNode(Sequence<PlainAtom> text) { return new TSqlNativeCompilationOption(text); }
			public override Builder CreateBuilder(TSqlNativeCompilationOption node) { return new Builder(node); }
		}
		/// <summary>
		/// Builds a new node from the same keyword through TSqlEmit, then TrackCopy links it to
		/// this node using the optional token source.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		public TSqlNativeCompilationOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TSqlNativeCompilationOption res = TSqlEmit.Instance.CreateNativeCompilationOption(Native_Compilation);
			TrackCopy(res, trackerTokenSource);
			return res;
		}
		/// <summary>
		/// Applies the replacer to the keyword and builds a new node from the result, leaving this
		/// node as it was.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		protected override Compound Replace(ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateNativeCompilationOption(ctx.Apply(Native_Compilation));
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }
		static TSqlNativeCompilationOption()
		{
			InitToken = TSqlLanguageServices.InitToken;
		}
		private const long uniqueKey = 639276723842150082L;
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate for discovery by a composition container;
		/// Key reports uniqueKey to identify this node type.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		internal class Serializer : CompoundSerializer<TSqlNativeCompilationOption>
		{
			public override long Key { get {
				return uniqueKey;
			}}
			protected override void WriteChildren(TSqlNativeCompilationOption node, SerializerContext ctx)
			{
				ctx.Write(node.Native_Compilation);
			}
			protected override TSqlNativeCompilationOption CreateObject(SerializerContext ctx)
			{
				// Reads back the single keyword written by WriteChildren and bypasses the null
				// check.
				return new TSqlNativeCompilationOption((TSqlKeyword)ctx.Read(), 0);
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		public class Builder : CompoundBuilder<TSqlNativeCompilationOption> 
		{
			public Builder(TSqlNativeCompilationOption origin = null) : base(origin) {}
			public override int TypeId { get { return TSqlConstants.NativeCompilationOption; } }
			/// <summary>
			/// With an origin, returns its copy tagged with the builder's tracker token; otherwise
			/// asks TSqlEmit for a new option carrying the collected comments, and an
			/// ArgumentNullException from that call becomes the base builder's missing-member
			/// exception.
			/// </summary>
			protected override TSqlNativeCompilationOption BuildImpl()
			{
				if (Origin != null) 
				{ 
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return TSqlEmit.Instance.NativeCompilationOption(Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
