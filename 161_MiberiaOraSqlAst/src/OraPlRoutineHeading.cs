/*
 * Represents an Oracle PL/SQL routine heading as an immutable syntax-tree node: a
 * procedure-or-function keyword, a required name and an optional parameter list. The internal
 * constructors check that the keyword and name are non-null through MemberValidation, then chain
 * to protected constructors that only assign fields. The serializer and error-node paths reach
 * those protected constructors directly, so they skip that check. Generic traversal sees the
 * children as three ordered slots, and the serializer writes them in the order it reads them back.
 * Changes never mutate a node: Copy, Replace and the nested Builder each produce a new node
 * through OraEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraPlRoutineHeading : OraCompound, IOraSubProgramSpecDefinition, ISqlStartRoutineDefinition
	{
		public readonly OraProcedureOrFunctionKeyword ProcedureOrFunction;
		public readonly SqlName Name;
		/// <summary>
		/// Absent when the routine has no parameter list; GetSlot, the serializer and Builder all
		/// go through Option's HasValue, Fill, Serialize and Read instead of touching a null
		/// directly.
		/// </summary>
		public readonly Option<SqlParameterList> ParametersList;
		
		public const string NodeName = "PlRoutineHeading";

		private static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key to tie serialized data to this node type.
		/// </summary>
		private const long uniqueKey = 639276723778481164L;

		#region Constructors

		[ExcludeFromCodeCoverage]
		internal OraPlRoutineHeading(
				  OraProcedureOrFunctionKeyword procedureOrFunction
				, SqlName name
				, Option<SqlParameterList> parametersList)
			: this(MemberValidation(procedureOrFunction, name) ? procedureOrFunction : null, name, parametersList, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(
				  OraProcedureOrFunctionKeyword procedureOrFunction
				, SqlName name)
		{
			// When both members are null, the keyword is checked first, so "ProcedureOrFunction"
			// is reported. ParametersList is not checked because absence is expressed through
			// Option.
			string argumentIsNull = procedureOrFunction == null ? "ProcedureOrFunction" :
				name == null ? "Name" : null;
			if (argumentIsNull != null)
				throw new ArgumentNullException(argumentIsNull, "OraPlRoutineHeading must not contain null members.");
			return true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OraPlRoutineHeading"/> class.
		/// </summary>
		/// <param name='procedureOrFunction'>
		/// Procedure or function.
		/// </param>
		/// <param name='name'>
		/// Name.
		/// </param>
		/// <param name='parametersList'>
		/// Parameters list.
		/// </param>
		[ExcludeFromCodeCoverage]
		protected OraPlRoutineHeading(
				  OraProcedureOrFunctionKeyword procedureOrFunction
				, SqlName name
				, Option<SqlParameterList> parametersList
				, int __filler)
			: base(0)
		{
			this.ProcedureOrFunction = procedureOrFunction;
			Name = name;
			ParametersList = parametersList;
		}

		[ExcludeFromCodeCoverage]
		internal OraPlRoutineHeading(
				  OraProcedureOrFunctionKeyword procedureOrFunction
				, SqlName name
				, Option<SqlParameterList> parametersList
				, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(procedureOrFunction, name) ? procedureOrFunction : null, name, parametersList)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraPlRoutineHeading(
				  ref LocationInfo locationInfo
				, OraProcedureOrFunctionKeyword procedureOrFunction
				, SqlName name
				, Option<SqlParameterList> parametersList)
			: base(ref locationInfo, false)
		{
			this.ProcedureOrFunction = procedureOrFunction;
			Name = name;
			ParametersList = parametersList;
		}

		[ExcludeFromCodeCoverage]
		protected OraPlRoutineHeading(
				  ref LocationInfo locationInfo
				, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraPlRoutineHeading(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraPlRoutineHeading(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraPlRoutineHeading(PlainAtom node)
			: base(node)
		{
		}
		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.PlRoutineHeading; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order 0 keyword, 1 name, 2 parameters matches SlotCount of 3; any other index
			// throws ArgumentException.
			switch(index)
			{
				case 0: return slot.Fill(ProcedureOrFunction);
				case 1: return slot.Fill(Name);
				// The Option fills the slot itself, which covers the case where no parameter list
				// is present.
				case 2: return ParametersList.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}

		#region Create a copy
		[ExcludeFromCodeCoverage]
		public new static Factory<OraPlRoutineHeading, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraPlRoutineHeading, Builder>
		{
			/// <inheritdoc/>
			protected override OraPlRoutineHeading CreateErrorNode(ref LocationInfo location)
			{
				return new OraPlRoutineHeading(ref location);
			}

			/// <inheritdoc />
			protected override OraPlRoutineHeading CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraPlRoutineHeading(text);
			}

			/// <inheritdoc />
			public override OraPlRoutineHeading.Builder CreateBuilder(OraPlRoutineHeading node)
			{
				return new OraPlRoutineHeading.Builder(node);
			}
		}

		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<OraPlRoutineHeading>
		{
			public override long Key { get {return OraPlRoutineHeading.uniqueKey; } }

			protected override void WriteChildren (OraPlRoutineHeading node, SerializerContext ctx)
			{
				// Must stay in the same order as the reads in CreateObject: keyword, name, then
				// the optional list.
				ctx.Write(node.ProcedureOrFunction);
				ctx.Write(node.Name);
				node.ParametersList.Serialize(ctx);
			}

			protected override OraPlRoutineHeading CreateObject (SerializerContext ctx)
			{
				// Uses the __filler constructor, so deserialized nodes get no null check from
				// MemberValidation and carry no location info.
				return new OraPlRoutineHeading(
						(OraProcedureOrFunctionKeyword)ctx.Read(),
						(SqlName)ctx.Read(),
						Option<SqlParameterList>.Read(ctx),
						0
				);
			}
		}

		/// <summary>
		/// A null argument means keep the current value, so Copy cannot set the keyword or name to
		/// null. parametersList is a nullable Option, so null keeps the list while a supplied
		/// Option replaces it. For example, Copy(name: n) keeps this node's keyword and parameters
		/// and swaps in n.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new OraPlRoutineHeading Copy(
				  OraProcedureOrFunctionKeyword procedureOrFunction = null
				, SqlName name = null
				, Option<SqlParameterList>? parametersList = null
				, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			return CopyPlRoutineHeading(procedureOrFunction, name, parametersList, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected virtual OraPlRoutineHeading CopyPlRoutineHeading(
				  OraProcedureOrFunctionKeyword procedureOrFunction
				, SqlName name
				, Option<SqlParameterList>? parametersList
				, ICopyTrackerTokenSource trackerTokenSource)
		{
			var nodeCopy = OraEmit.Instance.CreatePlRoutineHeading(
				procedureOrFunction == null ? this.ProcedureOrFunction : procedureOrFunction,
				name ?? this.Name,
				parametersList.HasValue ? parametersList.Value : this.ParametersList
			);
			// Records the copy against the token source after the new node exists, so tracking
			// refers to the returned instance.
			TrackCopy(nodeCopy, trackerTokenSource);
			return nodeCopy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
		// Each child is passed through ctx.Apply in slot order, and a fresh node is built from the
		// results.
		return OraEmit.Instance.CreatePlRoutineHeading(

				  ctx.Apply<OraProcedureOrFunctionKeyword>(this.ProcedureOrFunction)
				, ctx.Apply<SqlName>(this.Name)
				, ctx.Apply<SqlParameterList>(this.ParametersList)
		);
		}
		#endregion

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OraPlRoutineHeading>
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="Builder"/> class.
			/// </summary>
			public Builder(OraPlRoutineHeading origin = null)
				: base(origin)
			{
				// Seeds the builder from the origin. parametersList stays unset when the origin
				// has no list, so building without touching it keeps the list absent.
				if (origin != null)
				{
					procedureOrFunction = origin.ProcedureOrFunction;
					name.Value = origin.Name;
					if (origin.ParametersList.HasValue)
						parametersList.Value = origin.ParametersList.Value;
				}
			}

			OraProcedureOrFunctionKeyword procedureOrFunction;
			public OraProcedureOrFunctionKeyword ProcedureOrFunction
			{
				get
				{ 
					return procedureOrFunction;
				}
				set
				{
					// Null is rejected only when there is no origin. With an origin, BuildImpl
					// hands a null keyword to Copy, which keeps the origin's keyword.
					if (base.Origin == null && value == null)
						throw new ArgumentNullException(nameof(value), "ProcedureOrFunction value can't be null.");
					procedureOrFunction = value;
					SetModified();
				}
			}

			Member<SqlName> name;
			public SqlName Name
			{
				get { return name.Value; }
				// Unlike the keyword, the name rejects null even when the builder has an origin.
				set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
			}
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				name.SetBuilder(builder, this);
			}        

			public MemberProxy<SqlName> GetNameSlot()
			{
				// The static lambda returns a ref to the field, so the proxy reads and writes this
				// builder's member directly.
				return CreateMemberProxy<Builder, SqlName>(this, static (builder) => ref builder.name);
			}        

			Member<SqlParameterList> parametersList;
			public SqlParameterList ParametersList
			{
				get { return parametersList.Value; }
				// Accepts null, leaving the optional list empty.
				set { parametersList.SetValue(value, this); }
			}
			public TBuilder GetParametersListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlParameterList
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlParameterList, TNode, TBuilder>(factory, ref parametersList);
			}
			public SqlParameterList.Builder GetParametersListBuilder()
			{
				return GetParametersListBuilder<SqlParameterList, SqlParameterList.Builder>(SqlParameterList.Factory);
			}
			public void SetParametersListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParameterList
			{
				parametersList.SetBuilder(builder, this);
			}        

			public MemberProxy<SqlParameterList> GetParametersListSlot()
			{
				return CreateMemberProxy<Builder, SqlParameterList>(this, static (builder) => ref builder.parametersList);
			}        

			public override int TypeId { get { return OraConstants.PlRoutineHeading; } }

			protected override OraPlRoutineHeading BuildImpl ()
			{
				// With an origin, the result comes from Copy. The parameter list is taken from its
				// sub-builder when one was requested; otherwise the stored value is used. The
				// builder's copy-tracker token is passed along.
				if (Origin != null)
					return Origin.Copy(
						procedureOrFunction
						,name.GetValue()
						,Option.New(parametersList.Builder?.Build() ?? parametersList.Value)
						, CopyTrackerToken);
				// Without an origin, an ArgumentNullException from the emitter is rethrown as the
				// exception returned by GetMissingMemberException.
				try
				{
					return OraEmit.Instance.PlRoutineHeading(
						procedureOrFunction
						, name.GetValue()
						, parametersList.Builder?.Build() ?? parametersList.Value
						);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
