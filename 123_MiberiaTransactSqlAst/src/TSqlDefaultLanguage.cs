/*
 * Defines the syntax-tree node for a DEFAULT_LANGUAGE option, together with its factory,
 * serializer and builder. The node is made of a keyword, an operator, and a choice between a
 * keyword and a name. Internal constructors check that every part is present before assigning it,
 * while protected constructors assign without checks for use by deserialization and derived types.
 * GetSlot and SlotCount expose the three parts to generic traversal, and Copy and Replace build
 * new nodes through TSqlEmit.Instance instead of changing this one. The Builder holds only the
 * choice and builds either by copying an Origin node or through the emitter.
 */
#pragma warning disable
using System;
using System.Diagnostics.CodeAnalysis;

using System.Collections.Immutable;
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;

using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;

namespace Miberia.Transact.Sql.Ast
{
	////////////////////////// AST Node Declaration //////////////////////////
	[ExcludeFromCodeCoverage]
	public partial class TSqlDefaultLanguage : TSqlLimitedOptionsList
	{
		////////////////////// AST Node Member Declarations //////////////////////
		public readonly TSqlKeyword Default_Language;
		public readonly SqlOperator Equals;
		/// <summary>
		/// Presence of this member is judged by the choice's Value, not by comparing the choice
		/// itself with null.
		/// </summary>
		public readonly Choice<SqlKeyword,SqlName> NoneOrLanguageName;
		public new const String NodeName = "DefaultLanguage";
		//////////////////////////////// Factory ////////////////////////////////
		private static NodeFactory factory = null;
		/// <summary>
		/// Returned as the serializer Key so that this node type's serialized form can be
		/// recognized.
		/// </summary>
		private const long uniqueKey = 639276723842243769L;
		/// <summary>
		/// MemberValidation runs inside the argument list so the check happens before the chained
		/// constructor assigns anything; the ternary's null branch is never taken because
		/// validation either returns true or throws.
		/// </summary>
		internal TSqlDefaultLanguage(
				TSqlKeyword default_Language,
				SqlOperator equals,
				Choice<SqlKeyword,SqlName> noneOrLanguageName)
			: this(
				MemberValidation(default_Language,equals,noneOrLanguageName) ? default_Language : null,
				equals,
				noneOrLanguageName,
				0)
		{
		}

		/// <summary>
		/// Only the first null member is reported, in the order Default_Language, Equals,
		/// NoneOrLanguageName: if both equals and the choice's Value are null, the exception names
		/// Equals.
		/// </summary>
		private static bool MemberValidation(
				TSqlKeyword default_Language,
				SqlOperator equals,
				Choice<SqlKeyword,SqlName> noneOrLanguageName)
		{
			String memberName = 
					(default_Language==null)? nameof(Default_Language):
					(equals==null)? nameof(Equals):
					(noneOrLanguageName.Value==null)? nameof(NoneOrLanguageName):
					null;
			if(memberName != null)
			{
				throw new ArgumentNullException(memberName, $"{nameof(TSqlDefaultLanguage)} must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused __filler parameter gives this unchecked constructor a signature distinct from
		/// the validating one with the same three members; the serializer calls it, so deserialized
		/// nodes skip MemberValidation.
		/// </summary>
		protected TSqlDefaultLanguage(
				TSqlKeyword default_Language,
				SqlOperator equals,
				Choice<SqlKeyword,SqlName> noneOrLanguageName,
				int __filler)
			: base(0)
		{
			this.Default_Language = default_Language;
			this.Equals = equals;
			this.NoneOrLanguageName = noneOrLanguageName;
		}

		//////////////////////// Location Info Constructor ////////////////////////
		internal TSqlDefaultLanguage(
				TSqlKeyword default_Language,
				SqlOperator equals,
				Choice<SqlKeyword,SqlName> noneOrLanguageName,
				ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(default_Language,equals,noneOrLanguageName) ? default_Language : null,
				equals,
				noneOrLanguageName)
		{
		}

		/// <summary>
		/// Assigns the members without checks, like the filler constructor, but also keeps the
		/// source location; the false argument marks the node as not being an error.
		/// </summary>
		protected TSqlDefaultLanguage(
				ref LocationInfo locationInfo,
				TSqlKeyword default_Language,
				SqlOperator equals,
				Choice<SqlKeyword,SqlName> noneOrLanguageName)
			: base(ref locationInfo, false)
		{
			this.Default_Language = default_Language;
			this.Equals = equals;
			this.NoneOrLanguageName = noneOrLanguageName;
		}

		protected TSqlDefaultLanguage(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		//////////////////////////// Error Constructor ////////////////////////////
		protected internal TSqlDefaultLanguage(Sequence<PlainAtom> text) : base(text) { }
		////////////////////////////// Location Constructor ///////////////////////////////
		protected internal TSqlDefaultLanguage(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		//////////////////////////// Trivial Constructor ////////////////////////////
		protected TSqlDefaultLanguage(PlainAtom node) : base(node) { }
		////////////////////////////// AST Properties //////////////////////////////
		protected override Int32 AstType
		{
			get
			{
				return TSqlConstants.DefaultLanguage;
			}
		}

		////////////////////////////////// Methods //////////////////////////////////
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(this.Default_Language);
				case 1: return slot.Fill(this.Equals);
				// The choice fills the slot itself, since it may hold either a SqlKeyword or a
				// SqlName.
				case 2: return this.NoneOrLanguageName.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		/// <summary>
		/// Must stay equal to the number of cases in GetSlot; any index of 3 or above throws.
		/// </summary>
		protected override Int32 SlotCount
		{
			get { return 3; }
		}

		/////////////////////////////// Initialization ///////////////////////////////
		public static Factory<TSqlDefaultLanguage, Builder> Factory
		{
			get
			{
				// Creates the factory on first access and reuses it afterwards.
				return factory ?? (factory = new NodeFactory());
			}
		}

		/////////////////////////////////// Copying ///////////////////////////////////
		public TSqlDefaultLanguage Copy(
			Choice<SqlKeyword, SqlName> noneOrLanguageName = default(Choice<SqlKeyword, SqlName>),
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// If the passed choice's Kind is ChoiceKind.None, as with the parameter's default, the
			// current value is kept; the keyword and operator are always carried over unchanged.
			var copy = TSqlEmit.Instance.CreateDefaultLanguage(this.Default_Language, this.Equals, noneOrLanguageName.Kind == ChoiceKind.None ? this.NoneOrLanguageName : noneOrLanguageName);
			// Lets an optional tracker token source record the link between this node and its
			// copy.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		////////////////////////////////// Replace ///////////////////////////////////
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Passes every member through the replacer context and builds a new node from the
			// results, leaving this node unchanged.
			return TSqlEmit.Instance.CreateDefaultLanguage(
					 ctx.Apply(this.Default_Language)
					,ctx.Apply(this.Equals)
					,ctx.Apply(NoneOrLanguageName));
		}

		////////////////////////////// Node Factory //////////////////////////////
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<TSqlDefaultLanguage, Builder>
		{
			/// <summary>
			/// Error nodes carry only a location or raw text, and all three members are left unset.
			/// </summary>
			protected override TSqlDefaultLanguage CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlDefaultLanguage(ref location);
			}

			protected override TSqlDefaultLanguage CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlDefaultLanguage(text);
			}

			public override Builder CreateBuilder(TSqlDefaultLanguage node)
			{
				return new Builder(node);
			}
		}

		/////////////////////////////////// Serialization /////////////////////////////////
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlDefaultLanguage>
		{
			public override Int64 Key { get { return TSqlDefaultLanguage.uniqueKey; } }

			protected override void WriteChildren(TSqlDefaultLanguage node, SerializerContext ctx)
			{
				//Default_Language: TSqlKeyword
				ctx.Write(node.Default_Language);
				//Equals: SqlOperator
				ctx.Write(node.Equals);
				//NoneOrLanguageName: Choice<SqlKeyword,SqlName>
				node.NoneOrLanguageName.Serialize(ctx);
			}

			protected override TSqlDefaultLanguage CreateObject(SerializerContext ctx)
			{
				// The reads must follow the order in which WriteChildren writes: keyword, then
				// operator, then choice.
				return new TSqlDefaultLanguage((TSqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), Choice<SqlKeyword,SqlName>.Read(ctx), 0);
			}
		}
	}

	//////////////////////////////// Builder ////////////////////////////////
	public partial class TSqlDefaultLanguage
	{
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<TSqlDefaultLanguage>
		{
			/// <summary>
			/// With an origin, the builder starts from that node's choice; without one, the choice
			/// keeps its default until it is set.
			/// </summary>
			public Builder(TSqlDefaultLanguage origin = null): base(origin)
			{
				if(origin!=null)
				{
					this.noneOrLanguageName = origin.NoneOrLanguageName;
				}
			}
			public override int TypeId { get { return TSqlConstants.DefaultLanguage; } }

			private Choice<SqlKeyword,SqlName> noneOrLanguageName;
			private ChoiceBuilder<SqlKeyword,SqlName> noneOrLanguageNameBuilder;
			/// <summary>
			/// Created lazily from the current choice; once it exists, BuildImpl builds the choice
			/// from it instead of from the plain field.
			/// </summary>
			public ChoiceBuilder<SqlKeyword,SqlName> NoneOrLanguageNameBuilder { get { return this.noneOrLanguageNameBuilder ?? (this.noneOrLanguageNameBuilder = CreateChoiceBuilder<SqlKeyword,SqlName>(this.noneOrLanguageName)); } }
			public Choice<SqlKeyword,SqlName> NoneOrLanguageName
			{
				get
				{
					return this.noneOrLanguageName;
				}
				set
				{
					// Null is rejected only when there is no origin node.
					if(Origin == null)
					{
						if(((object)value.Value == null))
						{
							throw new ArgumentNullException(nameof(value), "NoneOrLanguageName value can't be null.");
						}
					}
					this.noneOrLanguageName = value;
					SetModified();
					// Drops any choice builder so that BuildImpl uses the value just set instead
					// of an outdated builder.
					this.noneOrLanguageNameBuilder = null;
				}
			}

			protected override TSqlDefaultLanguage BuildImpl()
			{
				if(this.Origin != null)
				{
					var origin = this.Origin;
					// The assignment inside the argument stores the built choice back in the field
					// before the copy is made.
					return origin.Copy(
						this.noneOrLanguageNameBuilder != null ?
								this.noneOrLanguageName = this.noneOrLanguageNameBuilder.Build() :
								this.noneOrLanguageName,
						CopyTrackerToken
					);
				}
				try
				{
					// Without an origin, only the choice and Comments are passed; the keyword and
					// operator are left to TSqlEmit.DefaultLanguage.
					return TSqlEmit.Instance.DefaultLanguage(
						this.noneOrLanguageNameBuilder != null ?
								this.noneOrLanguageName = this.noneOrLanguageNameBuilder.Build() :
								this.noneOrLanguageName, Comments
					);
				}
				catch(ArgumentNullException ex)
				{
					// Turns a null-member failure into the builder's missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
