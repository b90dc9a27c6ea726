/*
 * Holds an immutable syntax-tree node for a DB2 data type made of two required keywords,
 * RESULT_SET_LOCATOR and Varying, exposed as two child slots. Validating constructors reject null
 * keywords, an unchecked constructor serves the Serializer, and error constructors serve
 * NodeFactory. Copy and Replace create new nodes through
 * Db2Emit.Instance.CreateVariableDeclarationResultSet. The Builder has no member setters, so it
 * either copies an origin or asks Db2Emit for a node from comments alone.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Visitor;
namespace Miberia.DB2.Sql.Ast
{
	public class Db2VariableDeclarationResultSet : SqlDataType
	{
		/// <summary>
		/// Both keywords are required; MemberValidation checks RESULT_SET_LOCATOR first and throws
		/// ArgumentNullException naming whichever is null.
		/// </summary>
		public readonly Db2Keyword RESULT_SET_LOCATOR;
		public readonly SqlKeyword Varying;
		public const String NodeName = "VariableDeclarationResultSet";
		#pragma warning disable 414, 162
		static readonly Nil InitToken = Db2LanguageServices.InitToken;
		#pragma warning restore 414, 162
		private static NodeFactory factory;
		private const long uniqueKey = 639276723740862552L;
		/// <summary>
		/// The format argument is ignored; the fixed NodeName is always returned.
		/// </summary>
		public override String GetName(NameFormat format)
		{
			return NodeName;
		}
		[ExcludeFromCodeCoverage]
		internal Db2VariableDeclarationResultSet(Db2Keyword rESULT_SET_LOCATOR, SqlKeyword varying) : this(MemberValidation(rESULT_SET_LOCATOR, varying) ? rESULT_SET_LOCATOR : null, varying, 0)
		{
		}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2Keyword rESULT_SET_LOCATOR, SqlKeyword varying)
		{
			string paramName = rESULT_SET_LOCATOR == null ? "RESULT_SET_LOCATOR" : varying == null ? "Varying" : null;
			if(paramName != null)
			{
				throw new ArgumentNullException(paramName, "Db2VariableDeclarationResultSet must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// The __filler argument only separates this unchecked overload from the validating one;
		/// the Serializer calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2VariableDeclarationResultSet(Db2Keyword rESULT_SET_LOCATOR, SqlKeyword varying, int __filler) : base(0)
		{
			// Reading the static field ensures the static initializer that copies
			// Db2LanguageServices.InitToken has run first.
			_ = InitToken;
			this.RESULT_SET_LOCATOR = rESULT_SET_LOCATOR;
			this.Varying = varying;
		}
		[ExcludeFromCodeCoverage]
		internal Db2VariableDeclarationResultSet(Db2Keyword rESULT_SET_LOCATOR, SqlKeyword varying, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(rESULT_SET_LOCATOR, varying) ? rESULT_SET_LOCATOR : null, varying)
		{
		}
		[ExcludeFromCodeCoverage]
		protected Db2VariableDeclarationResultSet(ref LocationInfo locationInfo, Db2Keyword rESULT_SET_LOCATOR, SqlKeyword varying) : base(ref locationInfo, false)
		{
			_ = InitToken;
			this.RESULT_SET_LOCATOR = rESULT_SET_LOCATOR;
			this.Varying = varying;
		}
		[ExcludeFromCodeCoverage]
		protected Db2VariableDeclarationResultSet(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal Db2VariableDeclarationResultSet(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}
		/// <summary>
		/// This error node sets neither keyword, so both fields stay null; NodeFactory uses it for
		/// location-only errors.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2VariableDeclarationResultSet(ref LocationInfo locationInfo) : base(ref locationInfo, isError:true)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected Db2VariableDeclarationResultSet(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return Db2Constants.VariableDeclarationResultSet;
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is RESULT_SET_LOCATOR and slot 1 is Varying, matching SlotCount 2 and the
			// serializer order; other indices throw.
			switch (index)
			{
			case  0:
				return slot.Fill(this.RESULT_SET_LOCATOR);
			case  1:
				return slot.Fill(this.Varying);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}
		[ExcludeFromCodeCoverage]
		public static Factory<Db2VariableDeclarationResultSet, Builder> Factory
		{
			get
			{
				// The factory is created on first access and reused afterwards.
				return factory ?? (factory = new NodeFactory());
			}
		}
		/// <summary>
		/// Copy takes no member arguments, so the copy always carries the same two keywords; only
		/// the tracking source can differ.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2VariableDeclarationResultSet Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = Db2Emit.Instance.CreateVariableDeclarationResultSet(this.RESULT_SET_LOCATOR, this.Varying);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Both keywords pass through ctx.Apply, and a new node is built from the results.
			return Db2Emit.Instance.CreateVariableDeclarationResultSet(ctx.Apply(this.RESULT_SET_LOCATOR), ctx.Apply(this.Varying));
		}
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return Db2LanguageServices.Instance;
			}
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2VariableDeclarationResultSet, Builder>
		{
			protected override Db2VariableDeclarationResultSet CreateErrorNode(ref LocationInfo location)
			{
				return new Db2VariableDeclarationResultSet(ref location);
			}
			protected override Db2VariableDeclarationResultSet CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2VariableDeclarationResultSet(text);
			}
			public override Builder CreateBuilder(Db2VariableDeclarationResultSet node)
			{
				return new Builder(node);
			}
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<Db2VariableDeclarationResultSet>
		{
			public override Int64 Key
			{
				get
				{
					return uniqueKey;
				}
			}
			protected override void WriteChildren(Db2VariableDeclarationResultSet node, SerializerContext ctx)
			{
				// This order must match the reads in CreateObject, which use the unchecked
				// constructor, so no null check runs on deserialized members.
				ctx.Write(node.RESULT_SET_LOCATOR);
				ctx.Write(node.Varying);
			}
			protected override Db2VariableDeclarationResultSet CreateObject(SerializerContext ctx)
			{
				return new Db2VariableDeclarationResultSet((Db2Keyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2VariableDeclarationResultSet>
		{
			/// <summary>
			/// The builder keeps no member fields, so BuildImpl can only reproduce the origin or
			/// request a node from Db2Emit.
			/// </summary>
			public Builder(Db2VariableDeclarationResultSet origin = null): base(origin)
			{
			}
			public override int TypeId
			{
				get
				{
					return Db2Constants.VariableDeclarationResultSet;
				}
			}
			protected override Db2VariableDeclarationResultSet BuildImpl()
			{
				if(this.Origin != null)
				{
					// With an origin, the result is a plain copy that carries the builder's
					// copy-tracker token.
					return this.Origin.Copy(this.CopyTrackerToken);
				}
				try
				{
					// Without an origin, only Comments is supplied. An ArgumentNullException from
					// Db2Emit is rethrown as the exception from GetMissingMemberException.
					return Db2Emit.Instance.VariableDeclarationResultSet(this.Comments);
				}					
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
