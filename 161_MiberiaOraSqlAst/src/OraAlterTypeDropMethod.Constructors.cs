/*
 * Constructs OraAlterTypeDropMethod nodes and defines their tree shape, factory, copy and replace
 * behaviour. Internal constructors check that Drop and MethodSpec are not null, then chain to
 * protected constructors that assign the three readonly members. The int-filler overload assigns
 * members without that check, and the remaining overloads make error nodes that have no members.
 * GetSlot and SlotCount expose the members to generic tree code as three slots in a fixed order.
 * Copy and Replace rebuild the node through OraEmit, and NodeFactory creates error nodes and
 * builders for the static Factory.
 */
namespace Miberia.Ora.Sql.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using System;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Miberia.AnsiSql.AST;
	using Zenletia.Common.Tools;

	[SuppressMessage("Microsoft.Style", "IDE0079", Justification = "CodeAnalysis do not like ordering directives.")]
	[SuppressMessage("Microsoft.Performance", "CA1822", Justification = "CodeAnalysis do not like AstType and SlotCount.")]
	public partial class OraAlterTypeDropMethod : SqlCompound, ISqlAlterStatementAction
	{

		#region Static constructors

		/// <summary>
		/// Validation runs inside the chained-constructor argument because no statement can come
		/// before a this(...) call. MemberValidation either throws or returns true, so drop is
		/// passed through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraAlterTypeDropMethod(SqlKeyword drop, OraCreateTypeElementSpecItem methodSpec, Option<OraAlterTypeDependentHandling> dependentHandling)
			: this(MemberValidation(drop, methodSpec) ? drop : null, methodSpec, dependentHandling, 0)
		{
		}

		[SuppressMessage("Microsoft.Usage", "CA2208", Justification = "Generated code.")]
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword drop, OraCreateTypeElementSpecItem methodSpec)
		{
			// The first null member in the order Drop, MethodSpec is reported, so if both are null
			// the exception names Drop. DependentHandling is an Option and is not checked.
			var parameterName = drop == null ? "Drop" : methodSpec == null ? "MethodSpec" : null;
			if (parameterName != null)
			{
				throw new ArgumentNullException(parameterName, "OraAlterTypeDropMethod must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// The unused int parameter only gives this overload a distinct signature. It assigns
		/// members without validation, and the serializer calls it with 0 when it rebuilds a node
		/// from read values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraAlterTypeDropMethod(SqlKeyword drop, OraCreateTypeElementSpecItem methodSpec, Option<OraAlterTypeDependentHandling> dependentHandling, int __filler)
			: base(0)
		{
			// Force static-ctor execution.
			_ = InitToken;

			Drop = drop;
			MethodSpec = methodSpec;
			DependentHandling = dependentHandling;
		}

		[ExcludeFromCodeCoverage]
		internal OraAlterTypeDropMethod(SqlKeyword drop, OraCreateTypeElementSpecItem methodSpec, Option<OraAlterTypeDependentHandling> dependentHandling, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(drop, methodSpec) ? drop : null, methodSpec, dependentHandling)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraAlterTypeDropMethod(ref LocationInfo locationInfo, SqlKeyword drop, OraCreateTypeElementSpecItem methodSpec, Option<OraAlterTypeDependentHandling> dependentHandling)
			: base(ref locationInfo, false)
		{
			// Force static-ctor execution.
			_ = InitToken;

			Drop = drop;
			MethodSpec = methodSpec;
			DependentHandling = dependentHandling;
		}

		[ExcludeFromCodeCoverage]
		protected OraAlterTypeDropMethod(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			// Force static-ctor execution.
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal OraAlterTypeDropMethod(Sequence<PlainAtom> text) : base(text)
		{
			// Force static-ctor execution.
			_ = InitToken;
		}

		/// <summary>
		/// Passing true marks the node as an error node. NodeFactory uses this overload, and Drop,
		/// MethodSpec and DependentHandling stay at their defaults.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraAlterTypeDropMethod(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			// Force static-ctor execution.
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected OraAlterTypeDropMethod(PlainAtom node) : base(node)
		{
			// Force static-ctor execution.
			_ = InitToken;
		}

		#endregion Static constructors

		#region AST definition

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.AlterTypeDropMethod; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order 0 Drop, 1 MethodSpec, 2 DependentHandling must agree with SlotCount.
			// An empty DependentHandling fills through the Option's own Fill.
			switch (index)
			{
				case 0:
					return slot.Fill(Drop);
				case 1:
					return slot.Fill(MethodSpec);
				case 2:
					return DependentHandling.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}
		#endregion AST definition

		#region Static

		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<OraAlterTypeDropMethod, Builder> Factory
		{
			// The factory is created on first access and reused afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraAlterTypeDropMethod, Builder>
		{
			protected override OraAlterTypeDropMethod CreateErrorNode(ref LocationInfo location)
			{
				return new OraAlterTypeDropMethod(ref location);
			}

			protected override OraAlterTypeDropMethod CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraAlterTypeDropMethod(text);
			}

			public override Builder CreateBuilder(OraAlterTypeDropMethod node)
			{
				return new Builder(node);
			}
		}

		#endregion Static

		#region Copy For Builder

		[ExcludeFromCodeCoverage]
		public OraAlterTypeDropMethod Copy(OraCreateTypeElementSpecItem methodSpec = null, Option<OraAlterTypeDependentHandling>? dependentHandling = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Null arguments keep this node's values, and Drop is always reused. For example,
			// passing an empty Option for dependentHandling keeps MethodSpec but removes the
			// dependent-handling part, while omitting the argument keeps the current one.
			var result = OraEmit.Instance.CreateAlterTypeDropMethod(Drop, methodSpec ?? MethodSpec, dependentHandling ?? DependentHandling);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each member passes through the replacer context, so replacements inside the children
			// are rebuilt into a new node.
			return OraEmit.Instance.CreateAlterTypeDropMethod(ctx.Apply(Drop),
			                      ctx.Apply(MethodSpec),
			                      ctx.Apply(DependentHandling));
		}

		#endregion Copy For Builder

		#region Base

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return OraLanguageServices.Instance; }
		}

		#endregion Base
	}
}
