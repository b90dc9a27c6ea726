using Zenletia.Common.AST;
using System;
using System.Collections.Generic;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST 
{

	/// <summary>
	/// Grammar rule :
	/// 	<c>routineName argumentList? </c>
	/// </summary>
	public class SqlRoutineInvocation : SqlCompound, ISqlNodeWithSignatureCall
	{
		/// <summary>
		/// <c>RoutineName</c>
		/// </summary>
		public readonly SqlName RoutineName;
		/// <summary>
		/// <c>ArgumentList?</c>
		/// </summary>
		public readonly Option<SqlArgumentList> ArgumentList;

		/// <summary>Defines the constant node name, for abstract class and concrete classes.</summary>
		public new const string NodeName = "RoutineInvocation";

		/// <summary>
		/// Unique numerical identifier of the concrete class type.
		/// Used base on serialization.
		/// </summary>
		private const long uniqueKey = 639276723486385388L;


		/// <summary>
		/// Returns the arguments of the invocation, or null when there is no argument list.
		/// </summary>
		public IEnumerable<IParameterExpression> GetParameterExpressions()
		{
			// This returns null, not an empty sequence, when the optional argument list is absent.
			// Callers must tell "no list" apart from "empty list".
			return ArgumentList.Value?.Arguments;
		}

		/// <summary>
		/// Returns the name of the routine.
		/// </summary>
		public ISqlName GetName()
		{
			// The name is returned as the interface type, so callers outside the node get only
			// ISqlName access.
			return RoutineName;
		}

		#region constructors

		/// <summary>
		///  Creates an instance of SqlRoutineInvocation, represents the routineInvocation rule.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlRoutineInvocation(SqlName routineName, 
			Option<SqlArgumentList> argumentList): this(MemberValidation(routineName) ? routineName : default, 
			argumentList, 
			default) { 
		}

		/// <summary>
		/// Only RoutineName is checked, because ArgumentList is an Option and may legitimately be
		/// empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(SqlName routineName)
		{
			// The member name goes to the exception so a builder can report which member is
			// missing.
			var throwExcep = routineName == null ? "RoutineName" : null;
			if (throwExcep != null)
				throw new ArgumentNullException(throwExcep, "SqlRoutineInvocation must not contain null members.");
			return true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlRoutineInvocation"/> class.
		/// </summary>
		/// <param name="routineName"><see cref = "SqlName"/></param>
		/// <param name="argumentList"><see cref = "SqlArgumentList?"/></param>
		[ExcludeFromCodeCoverage]
		protected SqlRoutineInvocation(SqlName routineName, Option<SqlArgumentList> argumentList, int __filler): base (0) {
			// This unvalidated path is used by deserialization, so a null name read from a stream
			// is stored as is.
			this.RoutineName = routineName;
			this.ArgumentList = argumentList;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlRoutineInvocation"/> class.
		/// </summary>
		/// <param name="locationInfo"><see cref="LocationInfo"/> of the node.</param>
		/// <param name="routineName"><see cref = "SqlName"/></param>
		/// <param name="argumentList"><see cref = "SqlArgumentList?"/></param>
		[ExcludeFromCodeCoverage]
		internal SqlRoutineInvocation(SqlName routineName, 
			Option<SqlArgumentList> argumentList, ref LocationInfo locationInfo): this(ref locationInfo, 
			MemberValidation(routineName) ? routineName : default, 
			argumentList) { 
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlRoutineInvocation"/> class.
		/// </summary>
		/// <param name="locationInfo"><see cref="LocationInfo"/> of the node.</param>
		/// <param name="routineName"><see cref = "SqlName"/></param>
		/// <param name="argumentList"><see cref = "SqlArgumentList?"/></param>
		[ExcludeFromCodeCoverage]
		protected SqlRoutineInvocation(ref LocationInfo locationInfo, SqlName routineName, Option<SqlArgumentList> argumentList): base(ref locationInfo, false) {
			// The base is called with isError false. Both members are assigned after validation
			// has run in the chaining constructor.
			this.RoutineName = routineName;
			this.ArgumentList = argumentList; 
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlRoutineInvocation"/> class.
		/// </summary>
		/// <param name="locationInfo"><see cref="LocationInfo"/> of the node.</param>
		/// <param name="isError">Whether it is an Error Node</param>
		[ExcludeFromCodeCoverage]
		protected SqlRoutineInvocation(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
		} 

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlRoutineInvocation"/> class.
		/// </summary>
		/// <param name="text"><see cref="Sequence{PlainAtom}"/> of the node.</param>
		[ExcludeFromCodeCoverage]
		protected internal SqlRoutineInvocation(Sequence<PlainAtom> text): base(text) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlRoutineInvocation"/> class.
		/// </summary>
		/// <param name="locationInfo"><see cref="LocationInfo"/> of the node.</param>
		[ExcludeFromCodeCoverage]
		protected internal SqlRoutineInvocation(ref LocationInfo locationInfo): base(ref locationInfo, true) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlRoutineInvocation"/> class.
		/// </summary>
		/// <param name="node"><see cref="PlainAtom"/> of the node.</param>
		[ExcludeFromCodeCoverage]
		protected SqlRoutineInvocation(PlainAtom node): base(node) {
		}

		#endregion

		#region overrides

		/// <summary>
		/// Gets the numerical type of this Abstract Syntax Tree node.
		/// </summary>
		/// <returns>The numerical type of this Node.</returns>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.RoutineInvocation; } }

		/// <summary>
		/// Fills a <see cref="Slot"/> with the <see cref="Compound"/> or <see cref="Atom"/> node located at the given index.
		/// </summary>
		/// <param name="index">Index of the child which will be queried.</param>
		/// <param name="slot">Reference to a <see cref="Slot"/> which will be filled with child.</param>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order must match SlotCount (2) and the serializer's write order: the name
			// first, then the optional list.
			switch (index)
			{
				case 0: return slot.Fill(this.RoutineName);
				// The Option fills the slot itself, which covers the case where the argument list
				// is absent.
				case 1: return this.ArgumentList.Fill(ref slot);
			}
			// Indexes outside 0 and 1 are rejected.
			throw new ArgumentException("Index out of bounds");
		}

		/// <summary>
		/// Gets the count of child allocated in this instance.
		/// </summary>
		/// <returns>The child count.</returns>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		#endregion


		#region Factory

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlRoutineInvocation, Builder>
		{
			protected override SqlRoutineInvocation CreateErrorNode(ref LocationInfo location) {
				return new SqlRoutineInvocation(ref location);
			}
			
			protected override SqlRoutineInvocation CreateErrorNode(Sequence<PlainAtom> text) {
				return new SqlRoutineInvocation(text);
			}

			public override Builder CreateBuilder(SqlRoutineInvocation node) {
				return new Builder(node);
			}
		}

		private static NodeFactory factory;

		/// <summary>
		/// Represents the collection of factory methods of this AST node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SqlRoutineInvocation, Builder> Factory {
			// Created lazily. Racing first reads may build more than one factory, and the last
			// assignment wins.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		#endregion

		#region copy

		/// <summary>
		/// Creates a copy of SqlRoutineInvocation.
		/// </summary>
		/// <returns>An exact copy of this node.</returns>
		[ExcludeFromCodeCoverage]
		public	SqlRoutineInvocation Copy(SqlName routineName = null, Option<SqlArgumentList>? argumentList = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Both parameters are nullable so that null means "keep the current value". The
			// argument list is wrapped as Option<>? so the caller can pass an explicitly empty
			// Option to drop it, which a plain Option parameter could not express.
			var result = SqlEmit.Instance.CreateRoutineInvocation(routineName ?? this.RoutineName, argumentList ?? this.ArgumentList);
			TrackCopy(result, trackerTokenSource);
			return result; 
		}

		/// <summary>
		/// Replaces nodes with similar nodes 
		/// with help in the <see cref = "ReplacerContext" />
		/// </summary>
		/// <param name = "ctx" >Context of <see cref = "ReplacerContext" /> which has the info about
		/// what node was replaced </param>
		/// <returns > Returns the new node replaced or the node itself.
		/// Clone makes a whole copy of observed node </returns>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// The name and the optional list are both passed through the replacer, and the node is
			// always rebuilt.
			return SqlEmit.Instance.CreateRoutineInvocation(ctx.Apply(this.RoutineName), ctx.Apply(this.ArgumentList));
		}
		#endregion

		#region serialization

		/// <summary>Defines an <see cref="ISerializerDelegate"/> implemented for the node type.</summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<SqlRoutineInvocation>
		{
			/// <summary>
			/// The key ties the serialized form to this type. Changing uniqueKey makes previously
			/// written data unreadable as this node.
			/// </summary>
			public override long Key { get { return SqlRoutineInvocation.uniqueKey; } }

			protected override void WriteChildren(SqlRoutineInvocation node, SerializerContext ctx)
			{
				ctx.Write(node.RoutineName);
				// The Option writes its own presence information, and Option.Read in CreateObject
				// must consume it in the same position.
				node.ArgumentList.Serialize(ctx);
			}

			protected override SqlRoutineInvocation CreateObject(SerializerContext ctx)
			{
				// The argument order mirrors WriteChildren: the name, then the optional list. The
				// trailing 0 picks the constructor that does no validation.
				return new SqlRoutineInvocation((SqlName)ctx.Read(), Option<SqlArgumentList>.Read(ctx), 0);
			}
		}
		#endregion

		#region AST Builder

		/// <summary>
		/// Represents a builder of AST instances of SqlRoutineInvocation
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlRoutineInvocation>
		{
			private BaseBuilder.Member<SqlName> routineName;
			private BaseBuilder.Member<SqlArgumentList> argumentList;

			public Builder(SqlRoutineInvocation origin = null)
				: base(origin)
			{
				// The builder is seeded from the origin so unchanged members carry over. An absent
				// argument list leaves its member unset.
				if (Origin != null)
				{
					routineName.Value = Origin.RoutineName;
					if(Origin.ArgumentList.HasValue){
						argumentList.Value = Origin.ArgumentList.Value;
					}
				}
			}

			/// <summary>
			/// Gets the type id of the node being built.
			/// </summary>
			/// <value>The type id.</value>
			public override int TypeId { get { return SqlConstants.RoutineInvocation; } }
			/// <summary>
			/// Gets or sets the <see cref = "RoutineName"/>
			/// </summary>
			public SqlName RoutineName {
				get { return this.routineName.Value; }
				// A null name is rejected at once, matching the node's rule that RoutineName is
				// required.
				set { routineName.SetValue(value ?? throw new ArgumentNullException("value", "RoutineName value can't be null."), ((BaseBuilder)this)); }
			}

			/// <summary>
			/// Gets the existing <see cref = "RoutineName"/> builder or wraps the current value in a new builder based in the provided factory.
			/// </summary>
			/// <typeparam name="TNode">Type of the RoutineName node.</typeparam>
			/// <typeparam name="TBuilder">Type of the RoutineName builder.</typeparam>
			/// <param name="factory">Builder factory of the given type.</param>
			/// <returns>The <see cref = "RoutineName"/> builder or a new one if there was none.</returns>
			public TBuilder GetRoutineNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> 
			{
				return GetBuilder(factory, ref routineName);
			}

			/// <summary>
			/// Sets a new builder for RoutineName
			/// </summary>
			/// <param name="builder">The new builder.</param>
			public void SetRoutineNameBuilder<TNode>(IAstBuilder<TNode> builder) 
				where TNode : SqlName
			{
				routineName.SetBuilder(builder, (BaseBuilder)this);
			}

			/// <summary>
			/// Returns the proxy of RoutineName
			/// </summary>
			/// <returns> The slot value proxy.</returns>
			public MemberProxy<SqlName> GetRoutineNameSlot()
			{
				return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.routineName);
			}
			/// <summary>
			/// Gets or sets the <see cref = "ArgumentList"/>
			/// </summary>
			public SqlArgumentList ArgumentList {
				get { return this.argumentList.Value; }
				// Null is accepted here because the argument list is optional in the grammar.
				set { argumentList.SetValue(value, ((BaseBuilder)this)); }
			}

			/// <summary>
			/// Gets the existing <see cref = "ArgumentList"/> builder or wraps the current value in a new builder based in the provided factory.
			/// </summary>
			/// <typeparam name="TNode">Type of the ArgumentList node.</typeparam>
			/// <typeparam name="TBuilder">Type of the ArgumentList builder.</typeparam>
			/// <param name="factory">Builder factory of the given type.</param>
			/// <returns>The <see cref = "ArgumentList"/> builder or a new one if there was none.</returns>
			public TBuilder GetArgumentListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlArgumentList where TBuilder : BaseBuilder, IAstBuilder<TNode> 
			{
				return GetBuilder(factory, ref argumentList);
			}

			/// <summary>
			/// Gets the existing <see cref = "ArgumentList"/> builder or wraps the current value in a new builder of the same type.
			/// </summary>
			/// <returns>The <see cref = "ArgumentList"/> builder or a new one if there was none.</returns>
			public SqlArgumentList.Builder GetArgumentListBuilder()
			{
				return GetArgumentListBuilder<SqlArgumentList, SqlArgumentList.Builder>(SqlArgumentList.Factory);
			}

			/// <summary>
			/// Sets a new builder for ArgumentList
			/// </summary>
			/// <param name="builder">The new builder.</param>
			public void SetArgumentListBuilder<TNode>(IAstBuilder<TNode> builder) 
				where TNode : SqlArgumentList
			{
				argumentList.SetBuilder(builder, (BaseBuilder)this);
			}

			/// <summary>
			/// Returns the proxy of ArgumentList
			/// </summary>
			/// <returns> The slot value proxy.</returns>
			public MemberProxy<SqlArgumentList> GetArgumentListSlot()
			{
				return CreateMemberProxy<Builder, SqlArgumentList>(this, builder => ref builder.argumentList);
			}

			/// <summary>
			/// Builds the underlying node.
			/// </summary>
			/// <remarks>The builder will return the origin or a copy of the
			/// origin on each build(depending if there is any unset member or not)
			/// until further changes are made.
			/// Please, take it into account if you plan to use the Node's 
			/// settings, such as <see cref = "CopyTrackerToken" />.</remarks>
			/// <returns>The built node.</returns>
			protected override SqlRoutineInvocation BuildImpl()
			{
				if (Origin != null) {
					// A pending child builder takes priority over a stored value. When both are
					// null, Option.New wraps null; this is expected to yield an absent list, which
					// drops the origin's list rather than keeping it.
					return Origin.Copy(routineName.GetValue(), Option.New((argumentList.Builder as IBuilder<SqlArgumentList>)?.Build() ?? argumentList.Value), trackerTokenSource: CopyTrackerToken);
				}
				try
				{
					// The name has no null fallback. A missing name surfaces as an
					// ArgumentNullException, which is translated below.
					return SqlEmit.Instance.RoutineInvocation(
						routineName.GetValue(), 
						(argumentList.Builder as IBuilder<SqlArgumentList>)?.Build() ?? argumentList.Value);
				}
				catch (ArgumentNullException exp)
				{
					// The emitter's null failure is converted into the builder's missing-member
					// exception.
					throw GetMissingMemberException(exp);
				}
			}
		}
		#endregion
	}
}
