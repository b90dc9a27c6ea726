/*
 * Defines syntax-tree nodes for a GET DIAGNOSTICS EXCEPTION statement, its exception keyword and a
 * SQLSTATE condition, together with an abstract base that maps information items to grammar
 * element names. A node is created either through internal constructors, which throw
 * ArgumentNullException for a null child before any field is set, or as an error node that keeps
 * only a location or raw text and leaves its children null. Children are exposed by position
 * through GetSlot and SlotCount, copied by Copy and rebuilt by Replace. A nested Serializer,
 * registered through the MEF Export attribute, writes and reads them. Each compound node also has
 * a Builder that holds its editable children and produces a new node through SqlEmit.Instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Abstract base for diagnostics nodes; its constructors only forward to SqlCompound, and it
    /// adds the grammar-element lookup required by IDynamicGrammarElement.
    /// </summary>
    [CategoryAttribute("Statement", true)]
	public abstract class SqlDiagnosticsInformation: SqlCompound, IDynamicGrammarElement
	{
		public const string NodeName = "DiagnosticsInformation";

		/// <summary>
		/// When this instance is an SqlInformationItem, returns the full name of its Right node in
		/// upper case; otherwise it returns the fixed marker string. For example, a full name
		/// row_count yields ROW_COUNT, and ToUpperInvariant keeps the result the same under any
		/// culture.
		/// </summary>
		public string GetGrammarElement(IElementsContext elementsContext) 
		{
			if (this is SqlInformationItem item)
			{
				var fullName = item.Right.GetName(NameFormat.Fullname);
				return fullName.ToUpperInvariant();
			}
			return "IGNORE_GRAMMAR_ELEMENT";
		}

		/// <summary>
		/// The int argument only selects this overload; it chains to the base overload that also
		/// takes a placeholder int.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlDiagnosticsInformation(int __filler) : base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlDiagnosticsInformation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlDiagnosticsInformation(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Unlike the overload with an explicit flag, this one always passes true, so the node is
		/// marked as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlDiagnosticsInformation(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlDiagnosticsInformation(PlainAtom node) : base(node)
		{
		}
	}
    
	/// <summary>
	///   <para>SqlGetDiagnosticsException</para>
	///   <para>Grammar location: SqlGetDiagnosticsStatement.g4:38</para>
	///   <para>Grammar raw: GET DIAGNOSTICS EXCEPTION WhiteSpacesOrComments simpleValueSpecification WhiteSpacesOrComments diagnosticsInformation</para>
	/// </summary>
	public class SqlGetDiagnosticsException: SqlDiagnosticsInformation
	{
		/// <summary>
		/// Keyword child; the Builder has no member for it, so it cannot be set or replaced through
		/// the Builder.
		/// </summary>
		public readonly SqlKeyword Exception;
		public readonly SqlSimpleValueSpecification ConditionNumber;
		public readonly SqlInformationItem InformationItem;

		public const string NodeName = "GetDiagnosticsException";
		private static NodeFactory factory;
		/// <summary>
		/// Value returned by Serializer.Key for this node type; changing it changes the key under
		/// which serialized nodes of this type are written.
		/// </summary>
		private const long uniqueKey = 639276723485644557L;

		/// <summary>
		/// Validation runs inside the constructor initializer, so a null child throws before the
		/// chained constructor assigns any field; MemberValidation either returns true or throws,
		/// so the conditional always passes exception on.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlGetDiagnosticsException(SqlKeyword exception, SqlSimpleValueSpecification conditionNumber, SqlInformationItem informationItem)
			: this(MemberValidation(exception, conditionNumber, informationItem) ? exception : null, conditionNumber, informationItem, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword exception, SqlSimpleValueSpecification conditionNumber, SqlInformationItem informationItem)
		{
			// Children are checked in order and only the first null one is reported: with
			// exception set and the other two null, the exception's parameter name is
			// ConditionNumber.
			string missingMember = exception == null ? "Exception"
				: conditionNumber == null ? "ConditionNumber"
				: informationItem == null ? "InformationItem"
				: null;
			if (missingMember != null)
			{
				throw new System.ArgumentNullException(missingMember, "SqlGetDiagnosticsException must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns children without validation; the trailing int only separates this overload from
		/// the validating one, and Serializer.CreateObject calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlGetDiagnosticsException(SqlKeyword exception, SqlSimpleValueSpecification conditionNumber, SqlInformationItem informationItem, int __filler) : base(0)
		{
			Exception = exception;
			ConditionNumber = conditionNumber;
			InformationItem = informationItem;
		}

		/// <summary>
		/// Location-aware path: the same validation runs first, then the chained constructor marks
		/// the node as not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlGetDiagnosticsException(SqlKeyword exception, SqlSimpleValueSpecification conditionNumber, SqlInformationItem informationItem, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(exception, conditionNumber, informationItem) ? exception : null, conditionNumber, informationItem)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlGetDiagnosticsException(ref LocationInfo locationInfo, SqlKeyword exception, SqlSimpleValueSpecification conditionNumber, SqlInformationItem informationItem)
			: base(ref locationInfo, false)
		{
			Exception = exception;
			ConditionNumber = conditionNumber;
			InformationItem = informationItem;
		}

		/// <summary>
		/// Error-node constructors leave all three children null, so code that reads them must
		/// allow for that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlGetDiagnosticsException(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlGetDiagnosticsException(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlGetDiagnosticsException(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlGetDiagnosticsException(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.GetDiagnosticsException;

		/// <summary>
		/// Maps positions 0, 1 and 2 to Exception, ConditionNumber and InformationItem, matching
		/// SlotCount of 3; the keyword is filled as an Atom and the other two as ICompound. Any
		/// other index throws ArgumentException. Adding a child means changing this switch,
		/// SlotCount, Replace and the Serializer together.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill((Atom)Exception);
				case 1:
					return slot.Fill((ICompound)ConditionNumber);
				case 2:
					return slot.Fill((ICompound)InformationItem);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		/// <summary>
		/// The factory is created on first access and cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SqlGetDiagnosticsException, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null argument keeps the current child, so Copy can replace a child but never clear it,
		/// and Exception is always reused. For example, Copy(informationItem: x) gives a node with
		/// the same keyword and condition number and with x as its item. The copy is then
		/// registered through TrackCopy with the given token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlGetDiagnosticsException Copy(SqlSimpleValueSpecification conditionNumber = null, SqlInformationItem informationItem = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			SqlGetDiagnosticsException copy = SqlEmit.Instance.CreateGetDiagnosticsException(Exception, conditionNumber ?? ConditionNumber, informationItem ?? InformationItem);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Unlike Copy, this also passes the keyword through ctx, so a replacer can swap all three
		/// children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateGetDiagnosticsException(ctx.Apply<SqlKeyword>(Exception), ctx.Apply<SqlSimpleValueSpecification>(ConditionNumber), ctx.Apply<SqlInformationItem>(InformationItem));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlGetDiagnosticsException, Builder>
		{
			/// <summary>
			/// Both overloads make error nodes: this one through the constructor that passes
			/// isError true, the next one through the raw-text constructor.
			/// </summary>
			protected override SqlGetDiagnosticsException CreateErrorNode(ref LocationInfo location)
			{
				return new SqlGetDiagnosticsException(ref location);
			}

			protected override SqlGetDiagnosticsException CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlGetDiagnosticsException(text);
			}

			public override Builder CreateBuilder(SqlGetDiagnosticsException node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Export lets MEF discover this serializer as an ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SqlGetDiagnosticsException>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The write order here must equal the read order in CreateObject: keyword, condition
			/// number, information item.
			/// </summary>
			protected override void WriteChildren(SqlGetDiagnosticsException node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Exception);
				ctx.Write<SqlSimpleValueSpecification>(node.ConditionNumber);
				ctx.Write<SqlInformationItem>(node.InformationItem);
			}

			protected override SqlGetDiagnosticsException CreateObject(SerializerContext ctx)
			{
				// Uses the non-validating overload, so children are stored as they are read; C#
				// evaluates arguments left to right, which keeps the three reads in the write
				// order.
				return new SqlGetDiagnosticsException((SqlKeyword)ctx.Read(), (SqlSimpleValueSpecification)ctx.Read(), (SqlInformationItem)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Holds the two replaceable children; each Member field can take either a finished value
		/// or a nested builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlGetDiagnosticsException>
		{
			private BaseBuilder.Member<SqlSimpleValueSpecification> conditionNumber;
			private BaseBuilder.Member<SqlInformationItem> informationItem;

			/// <summary>
			/// The origin is passed to the base, and its children are preloaded so that unchanged
			/// members keep their current values.
			/// </summary>
			public Builder(SqlGetDiagnosticsException origin = null) : base(origin)
			{
				if (origin != null)
				{
					conditionNumber.Value = origin.ConditionNumber;
					informationItem.Value = origin.InformationItem;
				}
			}

			public override int TypeId => SqlConstants.GetDiagnosticsException;

			public SqlSimpleValueSpecification ConditionNumber
			{
				get => conditionNumber.Value;
				// Null is rejected here with ArgumentNullException; a child that was never set is
				// reported only at build time.
				set => conditionNumber.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ConditionNumber value can't be null."), this);
			}

			/// <summary>
			/// Returns a builder for this child, obtained through the base builder with the given
			/// factory and a reference to the member field.
			/// </summary>
			public TBuilder GetConditionNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlSimpleValueSpecification
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlSimpleValueSpecification, TNode, TBuilder>(factory, ref conditionNumber);
			}

			public void SetConditionNumberBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSimpleValueSpecification
			{
				conditionNumber.SetBuilder((IAstBuilder<SqlSimpleValueSpecification>)builder, this);
			}

			public MemberProxy<SqlSimpleValueSpecification> GetConditionNumberSlot()
			{
				// The ref-returning lambda lets the proxy read and write the member field in place
				// rather than a copy of it.
				return BaseBuilder.CreateMemberProxy<Builder, SqlSimpleValueSpecification>(this, builder => ref builder.conditionNumber);
			}

			public SqlInformationItem InformationItem
			{
				get => informationItem.Value;
				set => informationItem.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "InformationItem value can't be null."), this);
			}

			public TBuilder GetInformationItemBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlInformationItem
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlInformationItem, TNode, TBuilder>(factory, ref informationItem);
			}

			public void SetInformationItemBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlInformationItem
			{
				informationItem.SetBuilder((IAstBuilder<SqlInformationItem>)builder, this);
			}

			public MemberProxy<SqlInformationItem> GetInformationItemSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlInformationItem>(this, builder => ref builder.informationItem);
			}

			/// <summary>
			/// With an Origin, the node is made by Copy, so a member whose GetValue returns null
			/// keeps the origin's child. Without one, SqlEmit builds a new node with the builder's
			/// Comments. Only this second path turns an ArgumentNullException for a missing child
			/// into the builder's missing-member exception.
			/// </summary>
			protected override SqlGetDiagnosticsException BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(conditionNumber.GetValue(), informationItem.GetValue(), CopyTrackerToken);
				}
				try
				{
					return SqlEmit.Instance.GetDiagnosticsException(conditionNumber.GetValue(), informationItem.GetValue(), Comments);
				}
				catch (System.ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
    
	/// <summary>
	///   <para>SqlDiagnosticsExceptionKeyword</para>
	///   <para>Grammar location: SqlGetDiagnosticsStatement.g4:38</para>
	///   <para>Parent: SqlGetDiagnosticsException</para>
	///   <para>Type: DiagnosticsExceptionKeywords</para>
	/// </summary>
	public class SqlDiagnosticsExceptionKeyword: SqlKeyword, IUnfixedAtom
	{
		private const long uniqueKey = 639276723486649935L;

		/// <summary>
		/// Obtained once when the type initializes and returned by NodeIndex.
		/// </summary>
		private static readonly int nodeIndex = Atom.GetNodeIndex();

		protected SqlDiagnosticsExceptionKeyword()
		{
		}

		/// <summary>
		/// Both constructors pass the kind to the base as a Keyword by a plain enum cast, which
		/// keeps its underlying value.
		/// </summary>
		internal SqlDiagnosticsExceptionKeyword(DiagnosticsExceptionKeywords kind, ref EmitMetadata md) : base((Keyword)kind, ref md)
		{
		}

		internal SqlDiagnosticsExceptionKeyword(string text, DiagnosticsExceptionKeywords kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md)
		{
		}

		/// <summary>
		/// Lets a DiagnosticsExceptionKeywords value be used wherever this keyword is expected,
		/// creating it through SqlEmit with a default Comments value.
		/// </summary>
		public static implicit operator SqlDiagnosticsExceptionKeyword(DiagnosticsExceptionKeywords kind)
            => SqlEmit.Instance.DiagnosticsExceptionKeyword(kind, default(Comments));

		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.DiagnosticsExceptionKeyword;

		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => nodeIndex;

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<SqlDiagnosticsExceptionKeyword>, ISerializerDelegate, IWellKnownDelegate
		{
			/// <summary>
			/// Returns an instance made by the parameterless constructor; no kind or text is set
			/// here.
			/// </summary>
			protected override SqlDiagnosticsExceptionKeyword CreateObject(SerializerContext ctx)
			{
				return new SqlDiagnosticsExceptionKeyword();
			}

			public override long Key => uniqueKey;
		}
	}
	
	/// <summary>
	///   <para>SqlConditionSqlState</para>
	///   <para>Grammar location: SqlGetDiagnosticsStatement.g4:49</para>
	///   <para>Parent: SqlConditionNameOrSqlState</para>
	///   <para>Grammar raw: SQLSTATE WhiteSpacesOrComments STRING_LITERAL</para>
	/// </summary>
	public class SqlConditionSqlState: SqlConditionNameOrSqlState
	{
		/// <summary>
		/// The only child; the validating constructors require it to be non-null.
		/// </summary>
		public readonly SqlErrorStateCondition StateCode;

		public const string NodeName = "ConditionSqlState";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723485641615L;

		/// <summary>
		/// Same validate-then-chain pattern as the statement node: a null stateCode throws
		/// ArgumentNullException with parameter name StateCode before anything is assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlConditionSqlState(SqlErrorStateCondition stateCode) : this(MemberValidation(stateCode) ? stateCode : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlErrorStateCondition stateCode)
		{
			string missingMember = stateCode == null ? "StateCode" : null;
			if (missingMember != null)
			{
				throw new System.ArgumentNullException(missingMember, "SqlConditionSqlState must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Non-validating overload used by Serializer.CreateObject; the int only distinguishes the
		/// signature.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlConditionSqlState(SqlErrorStateCondition stateCode, int __filler) : base(0)
		{
			StateCode = stateCode;
		}

		[ExcludeFromCodeCoverage]
		internal SqlConditionSqlState(SqlErrorStateCondition stateCode, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(stateCode) ? stateCode : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlConditionSqlState(ref LocationInfo locationInfo, SqlErrorStateCondition stateCode) : base(ref locationInfo, false)
		{
			StateCode = stateCode;
		}

		[ExcludeFromCodeCoverage]
		protected SqlConditionSqlState(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlConditionSqlState(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlConditionSqlState(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlConditionSqlState(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.ConditionSqlState;

		/// <summary>
		/// Only index 0 exists, matching SlotCount of 1; any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill((ICompound)StateCode);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public static Factory<SqlConditionSqlState, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Passes every argument on to StateCode.Copy, so the edits apply to the nested condition,
		/// then wraps the result in a new node. The token source goes both to the nested copy and
		/// to TrackCopy. The stateCode parameter is an SqlExpr handed to the nested Copy, not a
		/// replacement for the StateCode member.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlConditionSqlState Copy(bool? sqlState = null, Option<SqlErrorStateOptionsKeyword>? value = null, SqlExpr stateCode = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			SqlConditionSqlState copy = SqlEmit.Instance.CreateConditionSqlState(StateCode.Copy(sqlState, value, stateCode, trackerTokenSource));
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node from whatever ctx returns for the single child.
			return SqlEmit.Instance.CreateConditionSqlState(ctx.Apply<SqlErrorStateCondition>(StateCode));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlConditionSqlState, Builder>
		{
			protected override SqlConditionSqlState CreateErrorNode(ref LocationInfo location)
			{
				return new SqlConditionSqlState(ref location);
			}

			protected override SqlConditionSqlState CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlConditionSqlState(text);
			}

			public override Builder CreateBuilder(SqlConditionSqlState node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SqlConditionSqlState>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The single child is written here and read back in the same position by CreateObject.
			/// </summary>
			protected override void WriteChildren(SqlConditionSqlState node, SerializerContext ctx)
			{
				ctx.Write<SqlErrorStateCondition>(node.StateCode);
			}

			protected override SqlConditionSqlState CreateObject(SerializerContext ctx)
			{
				return new SqlConditionSqlState((SqlErrorStateCondition)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlConditionSqlState>
		{
			private BaseBuilder.Member<SqlErrorStateCondition> stateCode;

			/// <summary>
			/// Preloads the origin's StateCode so that building without changes reproduces its
			/// child.
			/// </summary>
			public Builder(SqlConditionSqlState origin = null) : base(origin)
			{
				if (origin != null)
				{
					stateCode.Value = origin.StateCode;
				}
			}

			public override int TypeId => SqlConstants.ConditionSqlState;

			public SqlErrorStateCondition StateCode
			{
				get => stateCode.Value;
				// Null is rejected at assignment; an unset child is reported when BuildImpl runs.
				set => stateCode.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "StateCode value can't be null."), this);
			}

			public TBuilder GetStateCodeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlErrorStateCondition
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlErrorStateCondition, TNode, TBuilder>(factory, ref stateCode);
			}

			public void SetStateCodeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlErrorStateCondition
			{
				stateCode.SetBuilder((IAstBuilder<SqlErrorStateCondition>)builder, this);
			}

			public MemberProxy<SqlErrorStateCondition> GetStateCodeSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlErrorStateCondition>(this, builder => ref builder.stateCode);
			}

			/// <summary>
			/// There is no Origin branch here: even a builder made from an existing node builds
			/// through SqlEmit.Instance.ConditionSqlState from the current StateCode, and a missing
			/// child surfaces as the builder's missing-member exception.
			/// </summary>
			protected override SqlConditionSqlState BuildImpl()
			{
				try
				{
					return SqlEmit.Instance.ConditionSqlState(stateCode.GetValue());
				}
				catch (System.ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
