/*
 * Models a session statement that sets a date form as an immutable syntax-tree node with four
 * required children: the set-session part, a keyword, an assignment operator and the chosen value.
 * The internal constructors reject null children and then hand off to protected constructors that
 * only store fields, while the error-node constructors leave every child unset. GetSlot exposes
 * the children by index, and Copy and Replace rebuild the node through TdEmit. The nested
 * serializer writes and reads the children in one fixed order. The mutable Builder edits the
 * set-session part and the value, then either copies its origin or emits a fresh node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;

namespace Miberia.T12Data.Sql.Ast
{
	public partial class TdSetSessionDateform
		: SqlStat
		, IT12DataAst
	{
		/// <summary>
		/// The four children, in the slot order 0 to 3 that GetSlot and the serializer both follow.
		/// </summary>
		public readonly SqlSetSessionAbstract SetSession;
		public readonly TdKeyword Dateform;
		public readonly SqlOperator Assign;
		public readonly TdDateformKeyword DateformValue;
		public const string NodeName = "SetSessionDateform";

		/// <summary>
		/// Filled by the static constructor from TdLanguageServices.InitToken; every instance
		/// constructor reads it, tying node creation to that static setup.
		/// </summary>
		private static readonly Nil InitToken;

		/// <summary>
		/// Created on the first read of Factory and reused afterwards.
		/// </summary>
		private static TdSetSessionDateform.NodeFactory factory;
		/// <summary>
		/// Returned as the serializer's Key to tag this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723623884818;

		/// <summary>
		/// Constructs a new <see cref="TdSetSessionDateform"/>.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">setSession</exception>
		/// <exception cref="System.ArgumentNullException">dateform</exception>
		/// <exception cref="System.ArgumentNullException">assign</exception>
		/// <exception cref="System.ArgumentNullException">dateformValue</exception>
		[ExcludeFromCodeCoverage]
		internal TdSetSessionDateform(SqlSetSessionAbstract setSession, TdKeyword dateform, SqlOperator assign, TdDateformKeyword dateformValue)
			: this(MemberValidation(setSession, dateform, assign, dateformValue) ? setSession : null, dateform, assign, dateformValue, 0)
		{

		}
		/// <summary>
		/// Checks the members in declaration order and reports only the first null one, so with
		/// both dateform and assign null the ParamName is "Dateform". It returns true so it can sit
		/// inside the ternary of a constructor initializer; the null branch of that ternary is
		/// never reached because a failure throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlSetSessionAbstract setSession, TdKeyword dateform, SqlOperator assign, TdDateformKeyword dateformValue)
		{
			var name = setSession is null ? "SetSession" : dateform is null ? "Dateform" : assign is null ? "Assign" : dateformValue is null ? "DateformValue" : null;
			if(name != null) {
				throw new System.ArgumentNullException(name, "TdSetSessionDateform must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// The unused int only separates this signature from the validating one; it stores members
		/// unchecked and is what serializer CreateObject calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdSetSessionDateform(SqlSetSessionAbstract setSession, TdKeyword dateform, SqlOperator assign, TdDateformKeyword dateformValue, int __filler)
			: base(0)
		{
			_ = InitToken;
			this.SetSession = setSession;
			this.Dateform = dateform;
			this.Assign = assign;
			this.DateformValue = dateformValue;
		}

		/// <summary>
		/// Validates like the first constructor, then passes the source location on to the storing
		/// constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdSetSessionDateform(SqlSetSessionAbstract setSession, TdKeyword dateform, SqlOperator assign, TdDateformKeyword dateformValue, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(setSession, dateform, assign, dateformValue) ? setSession : null, dateform, assign, dateformValue)
		{

		}
		/// <summary>
		/// Passing false to the base marks this as a regular, non-error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdSetSessionDateform(ref LocationInfo locationInfo, SqlSetSessionAbstract setSession, TdKeyword dateform, SqlOperator assign, TdDateformKeyword dateformValue)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.SetSession = setSession;
			this.Dateform = dateform;
			this.Assign = assign;
			this.DateformValue = dateformValue;
		}

		/// <summary>
		/// Constructs an instance of a node representing an error.
		/// </summary>
		/// <param name="locationInfo">The location at where the error is found.</param>
		[ExcludeFromCodeCoverage]
		protected TdSetSessionDateform(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		/// <summary>
		/// Constructs an instance of a node representing an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdSetSessionDateform(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}
		/// <summary>
		/// Passing true to the base marks an error node whose children all stay null;
		/// NodeFactory.CreateErrorNode uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdSetSessionDateform(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected TdSetSessionDateform(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}
		/// <summary>
		/// Gets the ast type of the current node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdConstants.SetSessionDateform; } }

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is SetSession, 1 Dateform, 2 Assign and 3 DateformValue; any other index,
			// such as 4, throws.
			switch(index) {
				case 0: return slot.Fill(SetSession);
				case 1: return slot.Fill(Dateform);
				case 2: return slot.Fill(Assign);
				case 3: return slot.Fill(DateformValue);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			// Must equal the number of cases GetSlot handles.
			get { return 4; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdSetSessionDateform, TdSetSessionDateform.Builder> Factory
		{
			get { return factory ?? (factory = new TdSetSessionDateform.NodeFactory()); }
		}

		/// <param name="setSession"><see cref="TdSetSessionDateform.SetSession"/></param>
		/// <param name="dateformValue"><see cref="TdSetSessionDateform.DateformValue"/></param>
		[ExcludeFromCodeCoverage]
		public TdSetSessionDateform Copy(
			SqlSetSessionAbstract setSession = null,
			TdDateformKeyword dateformValue = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Dateform and Assign always come from this node, and a null argument keeps the
			// current child, so Copy cannot clear a child. TrackCopy then records the link between
			// this node and the result, using the given token source.
			TdSetSessionDateform result = TdEmit.Instance.CreateSetSessionDateform(
				setSession: setSession ?? SetSession,
				dateform: Dateform,
				assign: Assign,
				dateformValue: dateformValue is not null ? dateformValue : DateformValue);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		/// <summary>
		/// <see cref="Compound.Replace(ReplacerContext)"/>
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child is passed through the context and a new node is built from the results,
			// even if none changed.
			return TdEmit.Instance.CreateSetSessionDateform(
				ctx.Apply(SetSession),
				ctx.Apply(Dateform),
				ctx.Apply(Assign),
				ctx.Apply<TdDateformKeyword>(DateformValue));
		}

		/// <summary>
		/// See <see cref="Ast.Services"/> for more information.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return TdLanguageServices.Instance;
			}
		}

		static TdSetSessionDateform()
		{
			// Runs before any instance constructor, so InitToken is set by the time a constructor
			// reads it.
			InitToken = TdLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory
			: Factory<TdSetSessionDateform, TdSetSessionDateform.Builder>
		{
			/// <summary>
			/// Both overloads build error nodes through the error-only constructors.
			/// </summary>
			protected override TdSetSessionDateform CreateErrorNode(ref LocationInfo location)
			{
				return new TdSetSessionDateform(ref location);
			}

			protected override TdSetSessionDateform CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdSetSessionDateform(text);
			}

			public override TdSetSessionDateform.Builder CreateBuilder(TdSetSessionDateform node)
			{
				return new TdSetSessionDateform.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		[SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "The builder is disposed by its format.")]
		internal class Serializer :
			Compound.CompoundSerializer<TdSetSessionDateform>
		{
			public override long Key { get { return TdSetSessionDateform.uniqueKey; } }

			protected override void WriteChildren(TdSetSessionDateform node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject, or children are cast
				// to the wrong types.
				ctx.Write<SqlSetSessionAbstract>(node.SetSession);
				ctx.Write<TdKeyword>(node.Dateform);
				ctx.Write<SqlOperator>(node.Assign);
				ctx.Write<TdDateformKeyword>(node.DateformValue);
			}

		protected override TdSetSessionDateform CreateObject(SerializerContext ctx)
		{
			// Reads the children back in the order they were written and uses the unchecked
			// constructor, so no null validation happens here.
			return new TdSetSessionDateform((SqlSetSessionAbstract)ctx.Read(), (TdKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (TdDateformKeyword)ctx.Read(), 0);
		}
		}
		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder
			: CompoundBuilder<TdSetSessionDateform>
		{
			/// <summary>
			/// Only these two children are editable; Dateform and Assign come from the origin
			/// through Copy or are supplied by TdEmit.SetSessionDateform.
			/// </summary>
			private BaseBuilder.Member<SqlSetSessionAbstract> setSession;
			private TdDateformKeyword dateformValue;
			public Builder(TdSetSessionDateform origin = null)
				: base(origin)
			{
				// Starts from the origin's children so that an unchanged builder rebuilds the same
				// values.
				if (origin is not null) {
					this.setSession.Value = origin.SetSession;
					this.dateformValue = origin.DateformValue;
				}
			}
			public override int TypeId 
			{ 
				get { return TdConstants.SetSessionDateform; } 
			}
			public SqlSetSessionAbstract SetSession
			{
				get
				{
					return this.setSession.Value;
				}
				set
				{
					// Null is rejected here even when an origin exists.
					this.setSession.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SetSession value can't be null."), this);
				}
			}
			public TBuilder GetSetSessionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlSetSessionAbstract
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Hands back a builder for the set-session child and ties it to this member slot,
				// so the child can be edited through that builder.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.setSession);
			}
			public void SetSetSessionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlSetSessionAbstract
			{
				this.setSession.SetBuilder(builder, this);
			}
			public MemberProxy<SqlSetSessionAbstract> GetSetSessionSlot()
			{
				// The static lambda returns a reference to the field, so the proxy reads and
				// writes this builder's slot without capturing state.
				return CreateMemberProxy(this, static (Builder b) => ref b.setSession);
			}
			/// <value>Value of <see cref="TdDateformKeyword"/> that waits until BuildImpl is called to figure out if it should use the Origin's value if no other value is set, several tries to set the value will modify its state.</value>
			public TdDateformKeyword DateformValue
			{
				get
				{
					return this.dateformValue;
				}
				set
				{

					// Null is accepted only when there is an origin, because BuildImpl then passes
					// null to Copy, which falls back to the origin's value.
					if(Origin is null && value is null) {
						throw new ArgumentNullException(nameof(value), "DateformValue value can't be null.");
					}
					this.dateformValue = value;
					SetModified();
				}
			}
		protected override TdSetSessionDateform BuildImpl()
		{
			// With an origin, Copy keeps every unset or null child from the origin and carries
			// this builder's copy-tracking token.
			if(this.Origin is not null) {
				return this.Origin.Copy(setSession: this.setSession.GetValue(), dateformValue: this.dateformValue, trackerTokenSource: this.CopyTrackerToken);
			} else {
				try {
					// Without an origin, a new node is emitted with the builder's comments, and a
					// null member there surfaces as ArgumentNullException.
					var result = TdEmit.Instance.SetSessionDateform(setSession: this.setSession.GetValue(), dateformValue: this.dateformValue, comments: Comments);
					return result;
				} catch(ArgumentNullException e) {
					// Converts that exception into the builder's missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
		}
		#endregion
	}
}
