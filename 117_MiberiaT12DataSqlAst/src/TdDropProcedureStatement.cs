/*
 * Represents a parsed DROP PROCEDURE statement as a syntax node with readonly fields for the DROP
 * and PROCEDURE keywords and the procedure name. Validating constructors reject null children
 * before any field is set. Unvalidated constructors serve deserialization and error nodes.
 * Children are exposed in a fixed slot order that the serializer repeats when writing and reading.
 * Changes go through Copy or the nested Builder, and both emit a new node through TdEmit instead
 * of altering this one.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;

using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;
namespace Miberia.T12Data.Sql.Ast
{

	[Category("DDL", true, false)]
    [GrammarElement("DROP PROCEDURE", true, false)]
	public partial class TdDropProcedureStatement : SqlDropStatement, IT12DataAst
	{
		public readonly SqlKeyword Drop;
		public readonly SqlKeyword Procedure;
		public readonly SqlName ProcedureName;
		public const string NodeName = "DropProcedureStatement";
		static readonly Nil InitToken;
		static NodeFactory factory;
		/// <summary>
		/// Returned as the serializer Key, so it identifies this node type in serialized data; it
		/// differs from the key in TdShowQueryLogging.
		/// </summary>
		const long uniqueKey = 639276723623811195L;

        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so a null child throws before
        /// the chained constructor runs. It either returns true or throws, so the conditional
        /// always forwards drop. The trailing 0 only selects the unvalidated overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal TdDropProcedureStatement(SqlKeyword drop, SqlKeyword procedure, SqlName procedureName)
			: this(MemberValidation(drop, procedure, procedureName) ? drop : null, procedure, procedureName, 0) { }

        [ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword drop, SqlKeyword procedure, SqlName procedureName)
		{
			// Checks run in declaration order and only the first null is reported: with drop set
			// and procedure null, the exception names "Procedure" whatever procedureName is.
			string parameterName =
				drop == null ? (nameof(Drop)) :
				procedure == null ? (nameof(Procedure)) :
				procedureName == null ? (nameof(ProcedureName)) :
				null;
            
            if (parameterName != null)
            {
				throw new ArgumentNullException(parameterName, "TdDropProcedureStatement must not contain null members.");
            }
            
			return true;
        }

        /// <summary>
        /// Unvalidated constructor, reached from the validating overload and from
        /// Serializer.CreateObject; it passes 0 to the base and assigns the three children as
        /// given.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected TdDropProcedureStatement(SqlKeyword drop, SqlKeyword procedure, SqlName procedureName, int __filler)
			: base(0)
		{
			// Reads the static field that the static constructor copies from
			// TdLanguageServices.InitToken; the value is discarded.
			_ = InitToken;
			
			Drop = drop;
			Procedure = procedure;
			ProcedureName = procedureName;
		}

        /// <summary>
        /// Same null validation as above, but the node also records the given source location and
        /// is marked as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal TdDropProcedureStatement(SqlKeyword drop, SqlKeyword procedure, SqlName procedureName, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(drop, procedure, procedureName) ? drop : null, procedure, procedureName) { }
        
        [ExcludeFromCodeCoverage]
		protected TdDropProcedureStatement(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword procedure, SqlName procedureName)
			: base(ref locationInfo, isError: false)
		{
			_ = InitToken;
			
			Drop = drop;
			Procedure = procedure;
			ProcedureName = procedureName;
		}

        [ExcludeFromCodeCoverage]
		protected TdDropProcedureStatement(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

        /// <summary>
        /// Error-node constructors, this one and the location-only one below, leave Drop, Procedure
        /// and ProcedureName null; NodeFactory.CreateErrorNode calls them.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected internal TdDropProcedureStatement(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

        [ExcludeFromCodeCoverage]
		protected internal TdDropProcedureStatement(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		}

        [ExcludeFromCodeCoverage]
		protected TdDropProcedureStatement(PlainAtom node) : base(node)
		{
			_ = InitToken;
        }

        static TdDropProcedureStatement()
        {
            InitToken = TdLanguageServices.InitToken;
        }
    }
    
    public partial class TdDropProcedureStatement
    {
        [ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdConstants.DropProcedureStatement; } }

        [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indices 0 to 2 follow source order and must stay in step with SlotCount of 3; any
			// other index throws ArgumentException.
			switch (index)
			{
				case 0: return slot.Fill(Drop);
				case 1: return slot.Fill(Procedure);
				case 2: return slot.Fill(ProcedureName);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

        [ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

        [ExcludeFromCodeCoverage]
		public static Factory<TdDropProcedureStatement, Builder> Factory
		{
			// Created on first access and cached in the static field.
			get { return factory ?? (factory = new NodeFactory()); }
		}

        [ExcludeFromCodeCoverage]
		public TdDropProcedureStatement Copy(
			SqlName procedureName = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Only the name can be replaced: both keywords are reused from this node, and a null
			// procedureName keeps the current one.
			var result =
				TdEmit.Instance.CreateDropProcedureStatement(
					Drop,
					Procedure,
					procedureName ?? ProcedureName);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
        [ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child passes through the replacer context before a new node is emitted, so
			// this node itself is left as it was.
			return TdEmit.Instance.CreateDropProcedureStatement(ctx.Apply(Drop), ctx.Apply(Procedure), ctx.Apply(ProcedureName));
		}
    }

    public partial class TdDropProcedureStatement
    {
        public override System.Collections.Generic.IEnumerable<ISqlName> GetObjectNames()
        {
            yield return ProcedureName;
        }

        public override ElementKind GetElementKind()
        {
            return ElementKind.DropProcedure;
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;
    }

    public partial class TdDropProcedureStatement
    {
		[ExportAttribute(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<TdDropProcedureStatement>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Writes children in slot order, and CreateObject must read them back in that same
			/// order.
			/// </summary>
			protected override void WriteChildren(TdDropProcedureStatement node, SerializerContext ctx)
			{
				ctx.Write(node.Drop);
				ctx.Write(node.Procedure);
				ctx.Write(node.ProcedureName);
			}

			protected override TdDropProcedureStatement CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the three reads return Drop, Procedure
				// and ProcedureName in write order. The filler overload means these children are
				// not null-checked.
				return new TdDropProcedureStatement((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
			}
		}
	}

	public partial class TdDropProcedureStatement
	{
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdDropProcedureStatement, Builder>
		{
			protected override TdDropProcedureStatement CreateErrorNode(ref LocationInfo location) { return new TdDropProcedureStatement(ref location); }
			protected override TdDropProcedureStatement CreateErrorNode(Sequence<PlainAtom> text) { return new TdDropProcedureStatement(text); }
			public override Builder CreateBuilder(TdDropProcedureStatement node) { return new Builder(node); }
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdDropProcedureStatement>
		{
			/// <summary>
			/// Only the procedure name is editable here; the keywords come from the origin or from
			/// TdEmit.
			/// </summary>
			Member<SqlName> procedureName;

			public Builder(TdDropProcedureStatement origin = null)
					: base(origin)
			{
				if (origin != null)
				{
					procedureName.Value = origin.ProcedureName;
				}
			}

			public override int TypeId { get { return TdConstants.DropProcedureStatement; } }

			public SqlName ProcedureName
			{
				get { return procedureName.Value; }
				// Null is rejected when set, not later at build time.
				set { procedureName.SetValue(value ?? throw new ArgumentNullException("value", "ProcedureName value can't be null."), owner: this); }
			}

			public TBuilder GetProcedureNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlName, TNode, TBuilder>(factory, ref procedureName);
			}

			public void SetProcedureNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				procedureName.SetBuilder(builder, owner: this);
			}

			public MemberProxy<SqlName> GetProcedureNameSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.procedureName);
			}

			/// <summary>
			/// With an origin, the node is copied with the current name and the tracker token, and
			/// Comments are not applied. Without an origin, a fresh node is emitted with Comments.
			/// </summary>
			protected override TdDropProcedureStatement BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						procedureName.GetValue(), CopyTrackerToken);
				}

				try
				{
					return TdEmit.Instance.DropProcedureStatement(
						procedureName.GetValue(), Comments);
				}
				catch (ArgumentNullException e)
				{
					// A missing name surfaces from TdEmit as ArgumentNullException and is rethrown
					// as the builder's missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
