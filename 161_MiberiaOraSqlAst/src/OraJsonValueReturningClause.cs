/*
 * Represents a RETURNING clause as an immutable syntax tree node made of a required keyword, a
 * required return type and an optional ASCII keyword. The internal constructors check the two
 * required members before the protected constructors assign fields, while the error constructors
 * leave members unset. Slots expose the members in source order, Copy and Replace rebuild the node
 * through OraEmit, and the Serializer writes and reads the members in one fixed order. The Builder
 * holds the return type in a member that can carry either a value or a nested builder. It holds
 * ASCII as a nullable flag that Copy turns into a keyword or an empty option.
 */
using System;
using System.ComponentModel.Composition;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraJsonValueReturningClause : OraCompound, ISqlPostArgument
	{
		public readonly SqlKeyword Returning;
		public readonly OraJsonValueReturnType ReturnType;
		/// <summary>
		/// May be empty, so MemberValidation never checks it.
		/// </summary>
		public readonly Option<SqlKeyword> Ascii;

		public new const string NodeName = "JsonValueReturningClause";

		/// <summary>
		/// Returned by Serializer.Key to tag this node type in serialized output.
		/// </summary>
		private const long uniqueKey = 639276723779772758L;

		/// <summary>
		/// MemberValidation throws or returns true, so returning is always forwarded unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraJsonValueReturningClause(SqlKeyword returning, OraJsonValueReturnType returnType, Option<SqlKeyword> ascii)
			: this(MemberValidation(returning, returnType) ? returning : default(SqlKeyword), returnType, ascii, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword returning, OraJsonValueReturnType returnType)
		{
			// Checks Returning before ReturnType and names the first null one; if both are null,
			// the exception names Returning.
			string argumentName = returning == null ? "Returning" : returnType == null ? "ReturnType" : null;
			if (argumentName != null)
				throw new ArgumentNullException(argumentName, "OraJsonValueReturningClause must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused int only separates this signature from the validating one; no checks run, and
		/// the serializer uses this path.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraJsonValueReturningClause(SqlKeyword returning, OraJsonValueReturnType returnType, Option<SqlKeyword> ascii, int __filler)
			: base(0)
		{
			Returning = returning;
			ReturnType = returnType;
			Ascii = ascii;
		}

		[ExcludeFromCodeCoverage]
		internal OraJsonValueReturningClause(SqlKeyword returning, OraJsonValueReturnType returnType, Option<SqlKeyword> ascii, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(returning, returnType) ? returning : null, returnType, ascii)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraJsonValueReturningClause(ref LocationInfo locationInfo, SqlKeyword returning, OraJsonValueReturnType returnType, Option<SqlKeyword> ascii)
			: base(ref locationInfo, false)
		{
			Returning = returning;
			ReturnType = returnType;
			Ascii = ascii;
		}

		[ExcludeFromCodeCoverage]
		protected OraJsonValueReturningClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraJsonValueReturningClause(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraJsonValueReturningClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraJsonValueReturningClause(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get {
				return OraConstants.JsonValueReturningClause;
			}
		}

		/// <summary>
		/// Slot 2 is filled by the option itself, which also covers the case where no ASCII keyword
		/// is present; any index other than 0 to 2 throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Returning);
				case 1:
					return slot.Fill(ReturnType);
				case 2:
					return Ascii.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get {
				return 3;
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraJsonValueReturningClause, Builder>
		{
			protected override OraJsonValueReturningClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraJsonValueReturningClause(ref location);
			}

			protected override OraJsonValueReturningClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraJsonValueReturningClause(text);
			}

			public override Builder CreateBuilder(OraJsonValueReturningClause node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraJsonValueReturningClause, Builder> Factory
		{
			get {
				return factory ?? (factory = new NodeFactory());
			}
		}

		private static NodeFactory factory;

		/// <summary>
		/// Copies a <see cref="OraJsonValueReturningClause"/> node, optionally changing one or more members in the process.
		/// </summary>
		/// <remarks>This method always returns a new node instance; if no members were supplied the new node is an exact copy of the current node. Comments are untracked members, and as such, they are not part of the node state and are never copied. Location information though is copied.</remarks>
		/// <seealso cref="Replace(ReplacerContext)"/>
		/// <include file="AST.xml" path='doc/members/member[@name="JsonValueReturningClause"]/Copy/*'/>
		[ExcludeFromCodeCoverage]
		public OraJsonValueReturningClause Copy(OraJsonValueReturnType returnType = null, bool? ascii = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// ascii has three states: null keeps this node's Ascii, true inserts a fresh ASCII
			// keyword, and false yields an empty option; Copy(ascii: false) on a clause with ASCII
			// drops it while keeping Returning and ReturnType.
			OraJsonValueReturningClause copy = OraEmit.Instance.CreateJsonValueReturningClause(Returning, returnType ?? ReturnType, ascii == null ? Ascii : ascii.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Ascii : (Option<SqlKeyword>)Option.Empty);
			base.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Ascii passes through the context as an option, so a replacement can also supply or
			// remove the keyword.
			return OraEmit.Instance.CreateJsonValueReturningClause(ctx.Apply<SqlKeyword>(Returning), ctx.Apply<OraJsonValueReturnType>(ReturnType), ctx.Apply<SqlKeyword>(Ascii));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraJsonValueReturningClause>
		{
			public override long Key
			{
				get {
					return uniqueKey;
				}
			}

			protected override void WriteChildren(OraJsonValueReturningClause node, SerializerContext ctx)
			{
				// Write order must match CreateObject: Returning, ReturnType, then the Ascii
				// option.
				ctx.Write<SqlKeyword>(node.Returning);
				ctx.Write<OraJsonValueReturnType>(node.ReturnType);
				node.Ascii.Serialize(ctx);
			}

			protected override OraJsonValueReturningClause CreateObject(SerializerContext ctx)
			{
				// Reads in write order through the non-validating constructor, so null members are
				// not rejected here.
				return new OraJsonValueReturningClause((SqlKeyword)ctx.Read(), (OraJsonValueReturnType)ctx.Read(), Option<SqlKeyword>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraJsonValueReturningClause>
		{
			public Builder(OraJsonValueReturningClause origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// The return type is always taken from the origin; ascii is set to true only
					// when the origin has the keyword and otherwise stays null, which Copy treats
					// as keeping the origin's empty option.
					returnType.Value = origin.ReturnType;
					if (origin.Ascii.HasValue)
					{
						ascii = origin.Ascii.HasValue;
					}
				}
			}

			public override int TypeId {
				get {
					return OraConstants.JsonValueReturningClause;
				}
			}

			public OraJsonValueReturnType ReturnType
			{
				get {
					return returnType.Value;
				}
				set {
					// Null is refused here, so assigning through this setter can never clear the
					// return type.
					returnType.SetValue(value ?? throw new ArgumentNullException("value", "ReturnType value can't be null."), this);
				}
			}

			/// <include file="AST.xml" path='doc/members/member[@name="JsonValueReturningClause"]/ReturnType/*'/>
			public TBuilder GetReturnTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraJsonValueReturnType
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Hands back a builder of the requested node type, tied to the shared returnType
				// member so that BuildImpl picks up its result.
				return GetBuilder(factory, ref returnType);
			}

			/// <exclude />
			/// <include file="AST.xml" path='doc/members/member[@name="JsonValueReturningClause"]/ReturnType/*'/>
			public void SetReturnTypeBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : OraJsonValueReturnType
			{
				// Puts a nested builder in place of a direct value; this builder is passed along
				// with it.
				returnType.SetBuilder(builder, this);
			}

			/// <include file="AST.xml" path='doc/members/member[@name="JsonValueReturningClause"]/ReturnType/*'/>
			public MemberProxy<OraJsonValueReturnType> GetReturnTypeSlot()
			{
				// The static lambda returns a reference to the field, so the proxy reads and
				// writes this builder's own member rather than a copy of it.
				return CreateMemberProxy<Builder, OraJsonValueReturnType>(this, static (builder) => ref builder.returnType);
			}

			/// <exclude />
			private Member<OraJsonValueReturnType> returnType;

			/// <exclude />
			private bool? ascii;

			/// <include file="AST.xml" path='doc/members/member[@name="JsonValueReturningClause"]/Ascii/*'/>
			public bool? Ascii
			{
				get { return ascii; }
				set { 
					ascii = value;
					// Only marks the builder modified; there is no cached sub-builder to reset,
					// unlike a sequence member.
					SetModified();
				}
			}

			protected override OraJsonValueReturningClause BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin, Returning is always kept, and a null ascii leaves the
					// origin's keyword state untouched.
					return Origin.Copy(returnType.GetValue(), ascii, CopyTrackerToken);
				}
				try
				{
					// Without an origin the clause is emitted from the return type, the flag and
					// the builder's comments; an ArgumentNullException for a missing member is
					// rethrown as a missing-member exception.
					return OraEmit.Instance.JsonValueReturningClause(returnType.GetValue(), ascii, Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
